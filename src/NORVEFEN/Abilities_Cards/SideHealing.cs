/*
 * At the start of its owner's turn, heals 1 damage from each neighbouring card, left or right,
 * that has taken damage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using Pixelplacement;
using UnityEngine;

namespace NorveFen
{
    public class SideHealing : AbilityBehaviour
    {
        public static Ability ability;

        public override Ability Ability
        {
            get
            {
                return ability;
            }
        }

        public override bool RespondsToUpkeep(bool playerUpkeep)
        {
            // A player card answers when playerUpkeep is true, and an opponent card when it is
            // false.
            return base.Card.OpponentCard != playerUpkeep;
        }

        public override IEnumerator OnUpkeep(bool playerUpkeep)
        {
            List<CardSlot> hurt = Singleton<BoardManager>.Instance.GetAdjacentSlots(base.Card.Slot).FindAll((CardSlot x) => x.Card != null && x.Card.Status.damageTaken > 0);
            // With no hurt neighbour nothing plays, so the sigil neither shows nor gets learned on
            // idle turns.
            if (hurt.Count > 0)
            {
                yield return base.PreSuccessfulTriggerSequence();
                foreach (CardSlot slot in hurt)
                {
                    slot.Card.HealDamage(1);
                }
                yield return base.LearnAbility(0.25f);
            }
        }
    }
}
