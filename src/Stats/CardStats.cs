/*
 * Gives a card a variable stat equal to the number of empty slots on its owner's side of the
 * board.
 */
using System.Collections.Generic;
using DiskCardGame;
using UnityEngine;

namespace NorveFen.Stats;

public class EmptySpaceBehaviour : VariableStatBehaviour
{
    public static SpecialStatIcon ESStatIconID;

    public override SpecialStatIcon IconType => ESStatIconID;

    /// <summary>
    /// Reads the opponent's slots for an opponent card, otherwise the player's slots. With four
    /// slots and one occupied, it returns {3, 0}.
    /// </summary>
    public override int[] GetStatValues()
    {
        List<CardSlot> slots = (!base.PlayableCard.OpponentCard
            ? BoardManager.Instance.PlayerSlotsCopy
            : BoardManager.Instance.OpponentSlotsCopy);
        int emptySlots = 0;
        foreach (CardSlot cardSlot in slots)
        {
            if (cardSlot.Card == null)
            {
                emptySlots++;
            }
        }
        return new int[] { emptySlots, 0 };
    }
}
