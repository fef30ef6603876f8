/*
 * When its card resolves on the board, gives shields to every friendly card with the GemDependant
 * ability, flashing a negation effect on this card first; with no such cards it does nothing and
 * the ability is not learned.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using Pixelplacement;
using UnityEngine;

namespace NorveFen
{
    public class ShieldSkeletons : AbilityBehaviour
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
            List<CardSlot> list = base.Card.OpponentCard ? Singleton<BoardManager>.Instance.OpponentSlotsCopy : Singleton<BoardManager>.Instance.PlayerSlotsCopy;
            List<CardSlot> validSlots = list.FindAll((CardSlot x) => x.Card != null && x.Card.Info.HasAbility(Ability.GemDependant));
            if (validSlots.Count > 0)
            {
                yield return new WaitForSeconds(0.25f);
				Card.Anim.LightNegationEffect();
				yield return new WaitForSeconds(0.1f);
                List<PlayableCard> validCards = new List<PlayableCard>();
                // validCards is built in the same order as validSlots, so the two lists passed to
                // AddShieldsToCards line up index by index.
                validSlots.ForEach((CardSlot x) => {validCards.Add(x.Card);});
                ShieldGeneratorItem.AddShieldsToCards(validCards, validSlots);
                yield return new WaitForSeconds(0.25f);
                yield return LearnAbility(0);
            }
            yield break;
        }

    }
}
