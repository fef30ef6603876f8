using System.Collections.Generic;
using DiskCardGame;
using UnityEngine;

namespace NorveFen.Stats;

public class EmptySpaceBehaviour : VariableStatBehaviour
{
    public static SpecialStatIcon ESStatIconID;

    public override SpecialStatIcon IconType => ESStatIconID;

    public override int[] GetStatValues()
    {
        List<CardSlot> list = (!base.PlayableCard.OpponentCard
            ? BoardManager.Instance.PlayerSlotsCopy
            : BoardManager.Instance.OpponentSlotsCopy);
        int num = 0;
        foreach (CardSlot cardSlot in list)
        {
            if (cardSlot.Card == null)
            {
                num++;
            }
        }
        return new int[] { num, 0 };
    }
}
