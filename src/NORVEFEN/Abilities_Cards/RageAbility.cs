/*
 * Passive ability that, whenever its card takes damage from any source, plays the trigger sequence
 * and transform animation and adds 1 attack through a temporary mod, so repeated hits stack one
 * point each.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using Pixelplacement;
using UnityEngine;

namespace NorveFen
{
    public class RageAbility : AbilityBehaviour
    {

		public static Ability ability;

		public override Ability Ability
		{
			get
			{
				return ability;
			}
		}
        public override bool RespondsToTakeDamage(PlayableCard source)
        {
            return true;
        }

        public override IEnumerator OnTakeDamage(PlayableCard source)
        {
            yield return base.PreSuccessfulTriggerSequence();
			base.Card.Anim.PlayTransformAnimation();
            base.Card.temporaryMods.Add(new CardModificationInfo(1, 0));
            yield return base.LearnAbility(0.1f);
            yield break;
        }
    }

}
