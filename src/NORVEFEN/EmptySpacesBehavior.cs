/*
 * Gives a card an attack stat equal to the number of empty slots on both sides of the board, and
 * builds the stat icon that carries it. InitStatIconAndAbility makes the icon info, loads its
 * sprite from a PNG under the plugin directory and wraps both in a NewSpecialAbility. It then
 * stores the resulting icon type in the static field read by IconType, which keeps its default
 * until that method has run.
 */
using APIPlugin;
using DiskCardGame;
using System.Collections.Generic;
using System.IO;
using Unity;
using UnityEngine;

namespace NorveFen
{
    public class EmptySpaceBehavior : VariableStatBehaviour
    {
		public override int[] GetStatValues()
        {
			int statInt = 0;
			foreach (CardSlot slot in Singleton<BoardManager>.Instance.OpponentSlotsCopy)
			{
				// A null slot or a slot without a card counts as empty; with four slots per side
				// and three cards down, attack is 5.
				PlayableCard playableCard = ((slot != null) ? slot.Card : null);
                if (!(bool)playableCard)
                {
					statInt++;
                }
			}
			foreach (CardSlot slot in Singleton<BoardManager>.Instance.PlayerSlotsCopy)
			{
				PlayableCard playableCard = ((slot != null) ? slot.Card : null);
				if (!(bool)playableCard)
				{
					statInt++;
				}
			}
			// The first value is attack and the second is health, matching appliesToAttack true
			// and appliesToHealth false.
			return new int[]
			{
				statInt,
				0
			};
		}
		
		private static SpecialStatIcon specialStatIcon;

		public override SpecialStatIcon IconType
		{
			get
			{
				return specialStatIcon;
			}
		}

        public static NewSpecialAbility InitStatIconAndAbility()
        {
            StatIconInfo statIconInfo = ScriptableObject.CreateInstance<StatIconInfo>();
            statIconInfo.appliesToAttack = true;
            statIconInfo.appliesToHealth = false;
            statIconInfo.rulebookName = "Empty Spaced";
            statIconInfo.gbcDescription = "[creature] will attack based on the amount of empty Spaces on the Board.";

			var imageData = File.ReadAllBytes(Path.Combine(Plugin.Directory, "Artwork/EmptySpacesStatIcon.png"));

			// LoadImage resizes this 2x2 texture to the PNG's own dimensions.
			Texture2D myTexture = new Texture2D(2, 2);
			myTexture.LoadImage(imageData);
			List<Texture> list = new List<Texture>();
			list.Add(myTexture);
			myTexture.filterMode = FilterMode.Point;
			// Uses the full texture with a centred pivot at 100 pixels per unit.
			Sprite mySprite = Sprite.Create(myTexture, new Rect(0, 0, myTexture.width, myTexture.height), new Vector2(0.5f, 0.5f), 100f);

			statIconInfo.pixelIconGraphic = mySprite;

			SpecialAbilityIdentifier ability = SpecialAbilityIdentifier.GetID("example_modder.Inscryption.NorveFen", statIconInfo.rulebookName);
			NewSpecialAbility newabilitystatus = new NewSpecialAbility(typeof(EmptySpaceBehavior), ability, statIconInfo);

			specialStatIcon = newabilitystatus.statIconInfo.iconType;

			return newabilitystatus;
        }

    }
}
