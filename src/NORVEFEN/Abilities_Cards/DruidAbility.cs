/*
 * When its card resolves on the board, on either side, it fills every empty slot in both rows with
 * a new copy of the card CardLoader returns for the GrimoraMod name passed below.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using Pixelplacement;
using UnityEngine;

namespace NorveFen
{
    public class DruidAbility : AbilityBehaviour
    {
        public static Ability ability;

        public override Ability Ability
        {
            get
            {
                return ability;
            }
        }

        public override bool RespondsToResolveOnBoard()
        {
            return true;
        }

        public override IEnumerator OnResolveOnBoard()
        {
            yield return base.PreSuccessfulTriggerSequence();
            // The card's own slot is occupied, so it is never replaced; slots filled earlier in
            // the loop are skipped in the same way.
            foreach (CardSlot slot in Singleton<BoardManager>.Instance.AllSlotsCopy)
            {
                if (slot.Card == null)
                {
                    // Passing true runs each new card's resolve triggers, so a created card with
                    // an on-board sigil fires inside this loop.
                    yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("arackulele.inscryption.grimoramod_DeadTree"), slot, 0.1f, true);
                }
            }
            yield return base.LearnAbility(0.25f);
        }
    }
}
