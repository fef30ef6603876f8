/*
 * Strafes like the base sigil but gathers as it goes: each successful move raises a per-card count
 * and, for a player card only, adds one bone at the slot it moved to. At the cap checked below,
 * the card stops moving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using Pixelplacement;
using UnityEngine;

namespace NorveFen
{
    public class BoneStrafe : Strafe
    {
        public static Ability ability;
        private int gathered;

        public override Ability Ability
        {
            get
            {
                return ability;
            }
        }

        public override bool RespondsToTurnEnd(bool playerTurnEnd)
        {
            // Example: a 3-bone card moves at three of its turn ends and then stays put; Math.Max
            // lets a 0-bone card still move once.
            return base.RespondsToTurnEnd(playerTurnEnd) && gathered < Math.Max(1, base.Card.Info.BonesCost);
        }

        protected override IEnumerator PostSuccessfulMoveSequence(CardSlot oldSlot)
        {
            yield return base.PostSuccessfulMoveSequence(oldSlot);
            yield return base.PreSuccessfulTriggerSequence();
            gathered++;
            if (!base.Card.OpponentCard)
            {
                yield return Singleton<ResourcesManager>.Instance.AddBones(1, base.Card.Slot);
            }
            yield return base.LearnAbility(0.25f);
        }
    }
}
