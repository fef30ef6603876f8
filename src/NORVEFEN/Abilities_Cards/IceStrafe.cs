/*
 * A strafing sigil that leaves ice behind: after each successful move, it creates the card
 * CardLoader returns for the name below in the slot just left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using Pixelplacement;
using UnityEngine;

namespace NorveFen
{
    public class IceStrafe : Strafe
    {
        public static Ability ability;

        public override Ability Ability
        {
            get
            {
                return ability;
            }
        }

        protected override IEnumerator PostSuccessfulMoveSequence(CardSlot oldSlot)
        {
            yield return base.PostSuccessfulMoveSequence(oldSlot);
            // Ice is made only if the slot left behind is still empty; the trigger effect and the
            // learning step run only in that case.
            if (oldSlot.Card == null)
            {
                yield return base.PreSuccessfulTriggerSequence();
                yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Grimmificcus_FrostSpiritIce"), oldSlot, 0.1f, true);
                yield return base.LearnAbility(0.25f);
            }
        }
    }
}
