/*
 * Defines a variable-stat card behaviour whose attack equals the number of empty opponent board
 * slots, alongside a class holding a static directory string.
 */
using HarmonyLib;
using System.IO;
using BepInEx;
using DiskCardGame;
using GrimoraMod;
using UnityEngine;
using InscryptionAPI.Card;

namespace NorveFen
{
    public class plugin
    {
        public static string Directory;
        private static SpecialStatIcon specialStatIcon;


    }

    public class EmptySpaceBehaviour : VariableStatBehaviour
    {
        public override SpecialStatIcon IconType => EmptySpaceBehaviour.exampleStatIconType;
        private static SpecialStatIcon exampleStatIconType;

        public override int[] GetStatValues()
        {
            int numSlotsPlayerCanTake = 0;
            // Counts opponent slots holding no card; with two of four slots filled the count is 2.
            foreach (CardSlot cardSlot in BoardManager.Instance.OpponentSlotsCopy)
            {
                if (cardSlot.Card == null)
                {
                    numSlotsPlayerCanTake++;
                }
            }
            // The first entry is the attack value and the second the health value, which stays 0.
            return new int[]
                {
                   numSlotsPlayerCanTake,
                   0
                }
                    ;
        }

    }
}
