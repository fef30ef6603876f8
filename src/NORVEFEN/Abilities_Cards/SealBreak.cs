/*
 * On its card's death, by sacrifice or otherwise, plays the trigger sequence, waits 0.3 seconds
 * and creates the TrueOuroboros card in the slot the dying card occupied, then marks the ability
 * as learned.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using Pixelplacement;
using UnityEngine;


namespace NorveFen
{
    public class SealBreak : AbilityBehaviour
    {
        public static Ability ability;
        public override Ability Ability
        {
            get
            {
                return ability;
            }
        } 

        public override IEnumerator OnDie(bool wasSacrifice, PlayableCard killer)
        {
            yield return base.PreSuccessfulTriggerSequence();
            yield return new WaitForSeconds(0.3f);
            yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("arackulele.inscryption.grimoramod_TrueOuroboros"), base.Card.Slot, 0.15f, true);
            yield return base.LearnAbility(0.5f);
            yield break;
        }

        /// <summary>
        /// Responds to every death, whatever wasSacrifice and killer are.
        /// </summary>
        public override bool RespondsToDie(bool wasSacrifice, PlayableCard killer)
        {
            return true;
        }
        
    }
}
