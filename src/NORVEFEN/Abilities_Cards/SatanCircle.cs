/*
 * Two conduit abilities. SatanCircle, when played, adds a ConduitCircuitManager to the board if
 * none exists, which the spawner's conduit lookups use. SatanCircleSpawner inherits that setup
 * and, at the end of its owner's turn, fills every empty friendly slot that this card conducts for
 * with one randomly picked skeleton or zombie card.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using Pixelplacement;
using UnityEngine;

namespace NorveFen
{
    public class SatanCircle : AbilityBehaviour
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
            // Responds only while no manager exists, so a later circle does nothing on resolve
            // once one is present.
            return ConduitCircuitManager.Instance == null;
        }
        public override IEnumerator OnResolveOnBoard()
        {
            TryCreateConduitManager();
            yield break;
        }

        protected void TryCreateConduitManager()
        {
            if (ConduitCircuitManager.Instance == null)
			{
				BoardManager.Instance.gameObject.AddComponent<ConduitCircuitManager>();
			}
        }
    }

    public class SatanCircleSpawner : SatanCircle
    {
        /// <summary>
        /// The new static gives the spawner its own ability id, separate from SatanCircle.ability.
        /// </summary>
        public new static Ability ability;
        public override Ability Ability
        {
            get
            {
                return SatanCircleSpawner.ability;
            }
        }
        public override bool RespondsToTurnEnd(bool playerTurnEnd)
        {
            // True for a player card when the player's turn ends and for an opponent card when the
            // opponent's turn ends.
            return base.Card.OpponentCard != playerTurnEnd;
        }
        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            List<CardInfo> cardlist = new List<CardInfo>()
            {
                CardLoader.GetCardByName("Grimmificcus_SkeletonGreen"),
                CardLoader.GetCardByName("Grimmificcus_SkeletonOrange"),
                CardLoader.GetCardByName("Grimmificcus_SkeletonBlue"),
                CardLoader.GetCardByName("Skeleton"),
                CardLoader.GetCardByName("Zombie")
            };
            System.Random random = new System.Random();
            // One card is picked per turn end and reused for every slot filled, e.g. index 3 puts
            // a Skeleton in each qualifying slot.
            CardInfo randomcard = cardlist[random.Next(cardlist.Count)];

            List<CardSlot> slots = BoardManager.Instance.AllSlots;
            CardSlot randomslot = slots[random.Next(slots.Count)];
            bool successfulTriggerShown = false;
            List<CardSlot> list = base.Card.OpponentCard ? Singleton<BoardManager>.Instance.OpponentSlotsCopy : Singleton<BoardManager>.Instance.PlayerSlotsCopy;
            foreach (CardSlot slot in list)
            {
                // A slot qualifies when it is empty and this card is among the conduits the
                // manager returns for it.
                if (slot.Card == null && ConduitCircuitManager.Instance.GetConduitsForSlot(slot).Contains(Card))
                {
                    ViewManager.Instance.SwitchToView(View.Board, false, false);
                    yield return new WaitForSeconds(0.05f);
                    // The trigger sequence plays once per turn end, however many slots are filled.
                    if (successfulTriggerShown == false)
                        yield return base.PreSuccessfulTriggerSequence();
                    successfulTriggerShown = true;
                    yield return Singleton<BoardManager>.Instance.CreateCardInSlot(randomcard, slot, 0.15f, true);
                    yield return LearnAbility(0.5f);
                }

            }
            yield return new WaitForSeconds(0.2f);
        }
    }
}
