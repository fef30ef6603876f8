/*
 * On entering the board, the card dies at once. It then pulls the card facing it into its own
 * emptied slot and switches that card to its own side.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using Pixelplacement;
using UnityEngine;

namespace NorveFen
{
    public class Hooker : AbilityBehaviour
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
            // The slot is saved before Die, because it is needed after the card has gone.
            CardSlot slot = base.Card.Slot;
            yield return base.Card.Die(false, null, true);
            // opposingSlot pairs the rows by column; if the facing slot is empty, only the death
            // happens.
            PlayableCard pulled = slot.opposingSlot.Card;
            if (pulled != null)
            {
                yield return Singleton<BoardManager>.Instance.AssignCardToSlot(pulled, slot, 0.1f, null, true);
                pulled.OpponentCard = base.Card.OpponentCard;
            }
            yield return base.LearnAbility(0.25f);
        }
    }
}
