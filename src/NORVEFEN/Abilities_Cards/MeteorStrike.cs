/*
 * On entering the board, deals 2 damage to every other card in both rows, with this card as the
 * source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using Pixelplacement;
using UnityEngine;

namespace NorveFen
{
    public class MeteorStrike : AbilityBehaviour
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
            // Targets are fixed as card references before any damage is dealt, so cards that die
            // or move during the loop do not change the list.
            List<CardSlot> slots = Singleton<BoardManager>.Instance.AllSlotsCopy.FindAll((CardSlot x) => x.Card != null && x.Card != base.Card);
            List<PlayableCard> targets = slots.ConvertAll((CardSlot x) => x.Card);
            foreach (PlayableCard target in targets)
            {
                // Skips targets already killed earlier in the loop, for instance by another
                // target's death trigger.
                if (!target.Dead)
                {
                    yield return target.TakeDamage(2, base.Card);
                }
            }
            yield return base.LearnAbility(0.25f);
        }
    }
}
