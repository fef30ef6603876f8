/*
 * When a player card enters the board, it draws one card from the main deck and then one from the
 * side deck. Each pile is drawn from only if it still holds cards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using Pixelplacement;
using UnityEngine;

namespace NorveFen
{
    public class DrawDeckAndSide : AbilityBehaviour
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
            return !base.Card.OpponentCard;
        }

        public override IEnumerator OnResolveOnBoard()
        {
            // The trigger sequence plays before the counts are checked, so it shows even when both
            // piles are empty.
            yield return base.PreSuccessfulTriggerSequence();
            // The side deck and DrawFromSidePile exist only on the 3D piles, so the shared
            // instance is cast to reach them.
            CardDrawPiles3D piles = CardDrawPiles.Instance as CardDrawPiles3D;
            if (piles.Deck.CardsInDeck > 0)
            {
                yield return piles.DrawCardFromDeck(null, null);
            }
            if (piles.SideDeck.CardsInDeck > 0)
            {
                yield return piles.DrawFromSidePile();
            }
            yield return base.LearnAbility(0.25f);
        }
    }
}
