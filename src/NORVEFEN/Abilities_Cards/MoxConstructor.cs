/*
 * Activated ability, paid with 3 energy, that lets the player pick one of their own Mox cards on
 * the board and consume it to upgrade this card. Activate drives the whole flow: it switches to
 * slot choosing, hands three callbacks to BoardManager.ChooseTarget, then reads the slot that
 * CardSelected stored in recentlySelected. CursorEnteredSlot and Activate share instTarget, the
 * floating target icon cloned from the static prefab in target. A Sapphire or Fantasy Mox grants a
 * random ability from AbilityList, a Ruby adds attack and an Emerald adds health; the consumed Mox
 * then dies, and view and cursor are restored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using Pixelplacement;
using UnityEngine;

namespace NorveFen
{
    public class MoxConstructor : ActivatedAbilityBehaviour
    {
        public static Ability ability;
        /// <summary>
        /// Target icon prefab, loaded on the first activation and shared by every instance of this
        /// ability.
        /// </summary>
        public static GameObject target;
        /// <summary>
        /// Slot passed to CardSelected during ChooseTarget; Activate reads it afterwards to decide
        /// which upgrade to apply.
        /// </summary>
        private CardSlot recentlySelected;
        /// <summary>
        /// Icon currently shown over the hovered slot, replaced each time the cursor enters a new
        /// slot.
        /// </summary>
        private GameObject instTarget;
        public override Ability Ability
		{
			get
			{
				return MoxConstructor.ability;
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
            // Loaded lazily, so the resource lookup runs only while the static field is still
            // empty.
            if (target == null)
                target = ResourceBank.Get<GameObject>("Prefabs/Cards/SpecificCardModels/CannonTargetIcon");
            ViewManager.Instance.Controller.SwitchToControlMode(BoardManager.Instance.ChoosingSlotViewMode, false);
            // The lock keeps the camera in slot choosing mode until the end of Activate unlocks
            // it.
            ViewManager.Instance.Controller.LockState = ViewLockState.Locked;
            InteractionCursor.Instance.ForceCursorType(CursorType.Target);
            // Every player slot is offered, but only the slots in playerSlotsWithCards count as
            // valid targets.
            List<CardSlot> playerSlots = BoardManager.Instance.PlayerSlotsCopy;
            // A valid target holds a card with any of the four Mox abilities whose name does not
            // contain this card's name, so cards sharing this card's name, including this card
            // itself, cannot be consumed.
            var playerSlotsWithCards = BoardManager.Instance.PlayerSlotsCopy.FindAll(x => x.Card != null && (x.Card.Info.Abilities.Contains(Ability.MoxEmerald) && !x.Card.Info.name.Contains(base.Card.Info.name) ||
                     x.Card.Info.Abilities.Contains(Ability.MoxSapphire) && !x.Card.Info.name.Contains(base.Card.Info.name) ||
                     x.Card.Info.Abilities.Contains(Ability.MoxRuby) && !x.Card.Info.name.Contains(base.Card.Info.name)||
                     x.Card.Info.Abilities.Contains(Ability.MoxFantasy) && !x.Card.Info.name.Contains(base.Card.Info.name)));
            yield return BoardManager.Instance.ChooseTarget(playerSlots, playerSlotsWithCards, CardSelected, InvalidTargetSelected, CursorEnteredSlot, () => false, CursorType.Target);

            // The leftover hover icon is shrunk to zero over 0.1 seconds and then destroyed, but
            // only when Tools.GetActAsInt() returns 1.
            if (instTarget != null && Tools.GetActAsInt() == 1)
            {
                Tween.LocalScale(instTarget.transform, Vector3.zero, 0.1f, 0f, Tween.EaseIn, Tween.LoopType.None, null, delegate ()
                {
                    UnityEngine.Object.Destroy(instTarget);
                }, true);
            }
            if (recentlySelected != null)
            {
                // Sapphire and Fantasy share one outcome; each branch checks that the slot still
                // holds a card before reading its abilities.
                if (recentlySelected.Card != null && (recentlySelected.Card.Info.Abilities.Contains(Ability.MoxSapphire) || recentlySelected.Card.Info.Abilities.Contains(Ability.MoxFantasy)))
                {
                    System.Random RNG = new System.Random();
                    // Uniform index into AbilityList: with its six entries Next returns 0 to 5,
                    // e.g. 4 picks DrawCardOnKill.ability.
                    int randomNum = RNG.Next(AbilityList.Count);
                    var info = new CardModificationInfo();
                    info.abilities.Add(AbilityList[randomNum]);
                    base.Card.Anim.PlayTransformAnimation();
                    base.Card.AddTemporaryMod(info);

                    // Awaited so the Mox finishes dying after the upgrade is applied and before
                    // the next branch is checked.
                    yield return recentlySelected.Card.Die(false, null, true);
                    UnityEngine.Object.Destroy(instTarget); 
                }
                if (recentlySelected.Card != null && recentlySelected.Card.Info.Abilities.Contains(Ability.MoxRuby))
                {
                    // Attack adjustment of 1 with no health change.
                    var info = new CardModificationInfo(1, 0);
                    base.Card.Anim.PlayTransformAnimation();
                    base.Card.AddTemporaryMod(info);

                    yield return recentlySelected.Card.Die(false, null, true);
                    UnityEngine.Object.Destroy(instTarget); 
                }
                if (recentlySelected.Card != null && recentlySelected.Card.Info.Abilities.Contains(Ability.MoxEmerald))
                {
                    // Health adjustment of 1 with no attack change.
                    var info = new CardModificationInfo(0, 1);
                    base.Card.Anim.PlayTransformAnimation();
                    base.Card.AddTemporaryMod(info);

                    yield return recentlySelected.Card.Die(false, null, true);
                    UnityEngine.Object.Destroy(instTarget); 
                }
            }
            // Undoes the cursor, view mode and lock set at the start; this runs whether or not a
            // slot was chosen.
            InteractionCursor.Instance.ClearForcedCursorType();
            ViewManager.Instance.Controller.SwitchToControlMode(BoardManager.Instance.DefaultViewMode, false);
            ViewManager.Instance.Controller.LockState = ViewLockState.Unlocked;
            yield break;
        }

        private void CardSelected(CardSlot slot)
        {
            recentlySelected = slot;
        }

        /// <summary>
        /// Picking an invalid slot takes no action here.
        /// </summary>
        private void InvalidTargetSelected(CardSlot slot)
        {

        }

        private void CursorEnteredSlot(CardSlot slot)
        {
            if (instTarget != null)
            {
                // Captured in a local so the tween's completion destroys this old icon, not the
                // new one assigned to instTarget below.
                var inst = instTarget;
                Tween.LocalScale(inst.transform, Vector3.zero, 0.1f, 0f, Tween.EaseIn, Tween.LoopType.None, null, delegate ()
                {
                    UnityEngine.Object.Destroy(inst);
                }, true);
            }
            // The new icon is parented to the hovered slot, lifted 0.25 units and given no
            // rotation relative to it.
            GameObject targetIcon = UnityEngine.Object.Instantiate<GameObject>(target, slot.transform);
            targetIcon.transform.localPosition = new Vector3(0f, 0.25f, 0f);
            targetIcon.transform.localRotation = UnityEngine.Quaternion.identity;
            instTarget = targetIcon;
        }

        /// <summary>
        /// Pool for the Sapphire or Fantasy upgrade; each entry is equally likely, so adding or
        /// removing entries changes the odds.
        /// </summary>
        public static List<Ability> AbilityList = new List<Ability>()
        {
            Ability.MoxFantasy,
            Ability.SplitStrike,
            Ability.StrafeGeneric,
            Ability.StickyShell,
            DrawCardOnKill.ability,
            IceStrafe.ability
        };

    }

}
