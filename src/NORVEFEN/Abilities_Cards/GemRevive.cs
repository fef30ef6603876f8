/*
 * Brings fallen allies back at the end of the owner's turn, each with one random Mox sigil.
 * OnOtherCardDie records the info and death slot of every other card on the same side. At the
 * owner's turn end, each recorded card whose slot is still empty is recreated there with a
 * temporary mod adding Emerald, Ruby or Sapphire Mox. The record is then cleared whether or not
 * anything came back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using Pixelplacement;
using UnityEngine;

namespace NorveFen
{
    public class GemRevive : AbilityBehaviour
    {
        public static Ability ability;
        private List<KeyValuePair<CardInfo, CardSlot>> dead = new List<KeyValuePair<CardInfo, CardSlot>>();

        public override Ability Ability
        {
            get
            {
                return ability;
            }
        }

        public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            return card != base.Card && card.OpponentCard == base.Card.OpponentCard;
        }

        public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            dead.Add(new KeyValuePair<CardInfo, CardSlot>(card.Info, deathSlot));
            yield break;
        }

        public override bool RespondsToTurnEnd(bool playerTurnEnd)
        {
            // An opponent card answers at the opponent's turn end and a player card at the
            // player's, and only if a death was recorded.
            return base.Card.OpponentCard != playerTurnEnd && dead.Count > 0;
        }

        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            List<KeyValuePair<CardInfo, CardSlot>> revive = dead.FindAll((KeyValuePair<CardInfo, CardSlot> x) => x.Value.Card == null);
            if (revive.Count > 0)
            {
                yield return base.PreSuccessfulTriggerSequence();
                List<Ability> mox = new List<Ability>() { Ability.MoxEmerald, Ability.MoxRuby, Ability.MoxSapphire };
                System.Random RNG = new System.Random();
                foreach (KeyValuePair<CardInfo, CardSlot> entry in revive)
                {
                    // Checked again because two entries can share a slot: if a card died, was
                    // replaced, and the replacement died too, the first revival fills that slot
                    // and the second entry is skipped.
                    if (entry.Value.Card == null)
                    {
                        yield return Singleton<BoardManager>.Instance.CreateCardInSlot(entry.Key, entry.Value, 0.1f, true);
                        entry.Value.Card.AddTemporaryMod(new CardModificationInfo(mox[RNG.Next(mox.Count)]));
                    }
                }
                yield return base.LearnAbility(0.25f);
            }
            // Deaths whose slots were taken are dropped here too, so they are never retried on a
            // later turn.
            dead.Clear();
        }
    }
}
