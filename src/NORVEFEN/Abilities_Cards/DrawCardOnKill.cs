/*
 * Each time its own card kills another card, a player-side card draws the top card of the main
 * deck. Nothing happens on the opponent's side, or when the deck is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using Pixelplacement;
using UnityEngine;

namespace NorveFen
{
    public class DrawCardOnKill : AbilityBehaviour
    {
        public static Ability ability;

        public override Ability Ability
        {
            get
            {
                return ability;
            }
        }

        public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            return killer == base.Card && !base.Card.OpponentCard;
        }

        public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            // Counting first means the trigger effect and the learning step play only when there
            // is a card to draw.
            if (CardDrawPiles.Instance.Deck.CardsInDeck > 0)
            {
                yield return base.PreSuccessfulTriggerSequence();
                yield return CardDrawPiles.Instance.DrawCardFromDeck(null, null);
                yield return base.LearnAbility(0.25f);
            }
        }
    }
}
