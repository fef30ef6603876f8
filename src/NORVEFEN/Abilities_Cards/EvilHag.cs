/*
 * An activated sigil costing 3 energy lets the player aim at a slot in the opposing row. It kills
 * the card there if that card costs under 3 bones and under 3 energy; otherwise it deals the card
 * 1 damage. Activate puts the view into slot choosing, locks it and forces the target cursor, then
 * passes three callbacks to ChooseTarget: CursorEnteredSlot moves a marker onto the hovered slot,
 * CardSelected records the slot, and InvalidTargetSelected does nothing. After the choice, the
 * marker is removed and the cursor and view are restored, whether or not a card was hit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using Pixelplacement;
using UnityEngine;

namespace NorveFen
{
    public class EvilHag : ActivatedAbilityBehaviour
    {
        public static Ability ability;
        /// <summary>
        /// The marker prefab is shared by every instance; it is loaded from the ResourceBank on the
        /// first activation and reused after that.
        /// </summary>
        public static GameObject target;
        private CardSlot recentlySelected;
        private GameObject instTarget;

        public override Ability Ability
        {
            get
            {
                return ability;
            }
        }

        public override int EnergyCost
        {
            get
            {
                return 3;
            }
        }

        public override IEnumerator Activate()
        {
            if (target == null)
                target = ResourceBank.Get<GameObject>("Prefabs/Cards/SpecificCardModels/CannonTargetIcon");
            // Cleared at each start so that a slot picked in an earlier activation cannot count as
            // this activation's choice.
            recentlySelected = null;
            ViewManager.Instance.Controller.SwitchToControlMode(BoardManager.Instance.ChoosingSlotViewMode, false);
            ViewManager.Instance.Controller.LockState = ViewLockState.Locked;
            InteractionCursor.Instance.ForceCursorType(CursorType.Target);
            // An opponent's copy aims at the player's row, and a player's copy aims at the
            // opponent's row; only occupied slots count as valid.
            List<CardSlot> slots = base.Card.OpponentCard ? BoardManager.Instance.PlayerSlotsCopy : BoardManager.Instance.OpponentSlotsCopy;
            List<CardSlot> slotsWithCards = slots.FindAll((CardSlot x) => x.Card != null);
            // The cancel condition never becomes true, so the choice offers no way out.
            yield return BoardManager.Instance.ChooseTarget(slots, slotsWithCards, CardSelected, InvalidTargetSelected, CursorEnteredSlot, () => false, CursorType.Target);
            if (instTarget != null)
                UnityEngine.Object.Destroy(instTarget);
            if (recentlySelected != null && recentlySelected.Card != null)
            {
                yield return base.PreSuccessfulTriggerSequence();
                PlayableCard victim = recentlySelected.Card;
                // Example: a card costing 2 bones and 0 energy dies, with this card as its killer.
                // A card costing 3 bones, or 3 or more energy, only takes 1 damage.
                if (victim.Info.BonesCost < 3 && victim.Info.EnergyCost < 3)
                    yield return victim.Die(false, base.Card, true);
                else
                    yield return victim.TakeDamage(1, base.Card);
                yield return base.LearnAbility(0.25f);
            }
            InteractionCursor.Instance.ClearForcedCursorType();
            ViewManager.Instance.Controller.SwitchToControlMode(BoardManager.Instance.DefaultViewMode, false);
            ViewManager.Instance.Controller.LockState = ViewLockState.Unlocked;
        }

        private void CardSelected(CardSlot slot)
        {
            recentlySelected = slot;
        }

        private void InvalidTargetSelected(CardSlot slot)
        {
        }

        private void CursorEnteredSlot(CardSlot slot)
        {
            // Only one marker exists at a time: the old one is destroyed before a new one is
            // parented to the hovered slot, 0.25 above it, with no rotation.
            if (instTarget != null)
                UnityEngine.Object.Destroy(instTarget);
            instTarget = UnityEngine.Object.Instantiate<GameObject>(target, slot.transform);
            instTarget.transform.localPosition = new Vector3(0f, 0.25f, 0f);
            instTarget.transform.localRotation = Quaternion.identity;
        }
    }
}
