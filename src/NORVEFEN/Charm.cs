/*
 * Provides a card ability whose Ability property reports the static field, which this code never
 * assigns; both upkeep overrides simply defer to the base class.
 */
using DiskCardGame;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace NorveFen
{
    public class Charm : AbilityBehaviour
    {
        public static Ability ability;
		public override Ability Ability
		{
			get
			{
				return Charm.ability;
			}
		}
        public override bool RespondsToUpkeep(bool playerUpkeep)
        {
            return base.RespondsToUpkeep(playerUpkeep);
        }
        public override IEnumerator OnUpkeep(bool playerUpkeep)
        {
            return base.OnUpkeep(playerUpkeep);
        }
    }
}
