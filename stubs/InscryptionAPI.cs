// Small working replacement for the Inscryption API plug-in (cyantist.inscryption.api): ids per (guid, name),
// the registries of new cards, sigils, stat icons and card looks, the card extension methods that NorveFen
// calls, and the modded run state.
using System;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using UnityEngine;

namespace InscryptionAPI
{
    public static class GuidManager
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        // The same id for the same (guid, name); new ids lie past the game's own values.
        public static T GetEnumValue<T>(string guid, string value) where T : Enum
        {
            string key = typeof(T).Name + "|" + guid + "_" + value;
            if (!ids.TryGetValue(key, out int id))
            {
                // One counter serves every enum type here, so the first key of any type gets 1000
                // and the next key of another type gets 1001; ids live only in memory, unlike the
                // API, which keeps the ids it hands out in its modded save data so they stay the
                // same after a restart.
                id = 1000 + ids.Count;
                ids[key] = id;
            }
            return (T)Enum.ToObject(typeof(T), id);
        }
    }
}

namespace InscryptionAPI.Card
{
    public static class CardManager
    {
        public static CardInfo New(string modPrefix, string name, string displayName, int attack, int health, string description = null)
        {
            // In this stub New only builds the card, unlike the API's New, which also adds it to
            // the card pool, so here Add must still be called.
            return new CardInfo { name = modPrefix + "_" + name, displayedName = displayName, baseAttack = attack, baseHealth = health, description = description };
        }

        public static void Add(string modPrefix, CardInfo newCard)
        {
            // In this stub modPrefix is ignored and the card keeps its name as given, unlike the
            // API, which puts the prefix in front of the name when it is not already there.
            CardLoader.allData.Add(newCard);
        }
    }

    public class FullAbility
    {
        public Ability Id;
        public AbilityInfo Info;
        public Type AbilityBehavior;
    }

    public static class AbilityManager
    {
        public static readonly List<FullAbility> AllAbilities = new List<FullAbility>();

        public static AbilityInfo New(string guid, string rulebookName, string rulebookDescription, Type behavior, Texture tex)
        {
            // In this stub tex is ignored, unlike the API, which uses it as the sigil's icon.
            Ability id = GuidManager.GetEnumValue<Ability>(guid, rulebookName);
            AbilityInfo info = new AbilityInfo { ability = id, rulebookName = rulebookName, rulebookDescription = rulebookDescription, name = guid + "_" + rulebookName };
            AllAbilities.RemoveAll(a => a.Id == id);
            AllAbilities.Add(new FullAbility { Id = id, Info = info, AbilityBehavior = behavior });
            return info;
        }
    }

    public class FullStatIcon
    {
        public SpecialStatIcon Id;
        public StatIconInfo Info;
        public Type VariableStatBehavior;
    }

    public static class StatIconManager
    {
        public static readonly List<FullStatIcon> AllStatIcons = new List<FullStatIcon>();

        public static StatIconInfo New(string guid, string rulebookName, string rulebookDescription, Type behavior)
        {
            StatIconInfo info = new StatIconInfo { rulebookName = rulebookName, rulebookDescription = rulebookDescription, name = guid + "_" + rulebookName };
            return Add(guid, info, behavior).Info;
        }

        public static FullStatIcon Add(string guid, StatIconInfo info, Type behavior)
        {
            info.iconType = GuidManager.GetEnumValue<SpecialStatIcon>(guid, info.rulebookName);
            FullStatIcon icon = new FullStatIcon { Id = info.iconType, Info = info, VariableStatBehavior = behavior };
            AllStatIcons.RemoveAll(s => s.Id == icon.Id);
            AllStatIcons.Add(icon);
            return icon;
        }
    }

    public class FullCardAppearanceBehaviour
    {
        public CardAppearanceBehaviour.Appearance Id;
        public Type AppearanceBehaviour;
    }

    public static class CardAppearanceBehaviourManager
    {
        public static readonly List<FullCardAppearanceBehaviour> AllAppearances = new List<FullCardAppearanceBehaviour>();

        public static FullCardAppearanceBehaviour Add(string guid, string abilityName, Type behavior)
        {
            FullCardAppearanceBehaviour appearance = new FullCardAppearanceBehaviour { Id = GuidManager.GetEnumValue<CardAppearanceBehaviour.Appearance>(guid, abilityName), AppearanceBehaviour = behavior };
            AllAppearances.RemoveAll(a => a.Id == appearance.Id);
            AllAppearances.Add(appearance);
            return appearance;
        }
    }

    public static class CardExtensions
    {
        private static Sprite ToSprite(Texture2D texture)
        {
            return Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }

        public static CardInfo SetCost(this CardInfo info, int? bloodCost = null, int? bonesCost = null, int? energyCost = null, List<GemType> gemsCost = null)
        {
            info.cost = bloodCost ?? info.cost;
            info.bonesCost = bonesCost ?? info.bonesCost;
            info.energyCost = energyCost ?? info.energyCost;
            info.gemsCost = gemsCost ?? info.gemsCost;
            return info;
        }

        public static CardInfo SetPortrait(this CardInfo info, Texture2D portrait)
        {
            info.portraitTex = ToSprite(portrait);
            return info;
        }

        public static CardInfo SetEmissivePortrait(this CardInfo info, Texture2D portrait)
        {
            info.emissivePortrait = ToSprite(portrait);
            return info;
        }

        public static CardInfo SetPixelPortrait(this CardInfo info, Texture2D portrait)
        {
            info.pixelPortrait = ToSprite(portrait);
            return info;
        }

        public static CardInfo AddAbilities(this CardInfo info, params Ability[] abilities)
        {
            info.abilities.AddRange(abilities);
            return info;
        }

        public static CardInfo AddSpecialAbilities(this CardInfo info, params SpecialTriggeredAbility[] abilities)
        {
            info.specialAbilities.AddRange(abilities);
            return info;
        }

        public static CardInfo AddMetaCategories(this CardInfo info, params CardMetaCategory[] categories)
        {
            info.metaCategories.AddRange(categories.Where(c => !info.metaCategories.Contains(c)));
            return info;
        }

        public static CardInfo AddAppearances(this CardInfo info, params CardAppearanceBehaviour.Appearance[] appearances)
        {
            info.appearanceBehaviour.AddRange(appearances.Where(a => !info.appearanceBehaviour.Contains(a)));
            return info;
        }

        public static CardInfo AddTraits(this CardInfo info, params Trait[] traits)
        {
            info.traits.AddRange(traits.Where(t => !info.traits.Contains(t)));
            return info;
        }

        public static CardInfo SetStatIcon(this CardInfo info, SpecialStatIcon statIcon)
        {
            info.specialStatIcon = statIcon;
            return info;
        }

        // A card that Part 1 offers: at choice nodes and the trader.
        public static CardInfo SetDefaultPart1Card(this CardInfo info)
        {
            return info.AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer);
        }

        public static CardInfo SetRare(this CardInfo info)
        {
            return info.AddMetaCategories(CardMetaCategory.Rare).AddAppearances(CardAppearanceBehaviour.Appearance.RareCardBackground);
        }

        public static CardInfo SetTerrain(this CardInfo info)
        {
            return info.AddTraits(Trait.Terrain).AddAppearances(CardAppearanceBehaviour.Appearance.TerrainBackground);
        }

        public static StatIconInfo SetIcon(this StatIconInfo info, Texture2D icon)
        {
            info.iconGraphic = icon;
            return info;
        }

        public static StatIconInfo SetDefaultPart1Ability(this StatIconInfo info)
        {
            if (!info.metaCategories.Contains(AbilityMetaCategory.Part1Rulebook))
            {
                info.metaCategories.Add(AbilityMetaCategory.Part1Rulebook);
            }
            return info;
        }
    }
}

namespace InscryptionAPI.Saves
{
    public class ModdedSaveData
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public T GetValueAsObject<T>(string guid, string key)
        {
            return values.TryGetValue(guid + "|" + key, out object value) && value is T typed ? typed : default(T);
        }

        public void SetValueAsObject(string guid, string key, object value)
        {
            values[guid + "|" + key] = value;
        }
    }

    public static class ModdedSaveManager
    {
        /// <summary>
        /// In this stub the run state lives only in memory and is never written out, unlike the
        /// API, which saves it with the game's save file.
        /// </summary>
        public static ModdedSaveData RunState = new ModdedSaveData();
    }
}
