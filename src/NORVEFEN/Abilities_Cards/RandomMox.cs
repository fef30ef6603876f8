/*
 * When its card is drawn, lifts the card above the hand and flips it, and during the flip AddMod
 * hides this ability and grants one randomly chosen Mox: Emerald, Ruby or Sapphire, each with
 * equal chance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using Pixelplacement;
using UnityEngine;

namespace NorveFen
{
    public class RandomMoxAbility : AbilityBehaviour
    {

		public static Ability ability;

		public override Ability Ability
		{
			get
			{
				return ability;
			}
		}
        public override bool RespondsToDrawn()
        {
            return true;
        }

        public override IEnumerator OnDrawn()
        {
            (PlayerHand.Instance as PlayerHand3D).MoveCardAboveHand(this.Card);
            yield return Card.FlipInHand(AddMod);
            yield return base.LearnAbility(0.5f);
            yield break;

        }

        void AddMod()
        {
            Card.Status.hiddenAbilities.Add(Ability);
            var mods = new List<Ability>(){Ability.MoxEmerald, Ability.MoxRuby, Ability.MoxSapphire};
            System.Random RNG = new System.Random();
            Ability ability = mods[RNG.Next(mods.Count)];
            var newmod = new CardModificationInfo(ability);
            // Finds the mod that granted this ability, first in the temporary mods and then in the
            // card's own mods, so the new Mox keeps its fromTotem and fromCardMerge flags; if
            // neither has it, the flags stay at their defaults.
            var fromTotem = Card.TemporaryMods.Find((CardModificationInfo x) => x.HasAbility(Ability)) ;
            if (fromTotem == null)
                fromTotem = Card.Info.Mods.Find((CardModificationInfo x) => x.HasAbility(Ability));
            if (fromTotem != null)
            {
                newmod.fromTotem = fromTotem.fromTotem;
                newmod.fromCardMerge = fromTotem.fromCardMerge;
            }
            Card.AddTemporaryMod(newmod);
        }


    }

}
