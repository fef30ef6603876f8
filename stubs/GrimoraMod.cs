// Small working replacement for the GrimoraMod plug-in (arackulele.inscryption.grimoramod): the plug-in that
// registers its Dead Tree and the sigils NorveFen reads, its choice-node category, run flag, boss sequencers,
// starter decks, side deck, table flow and helpers.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using BepInEx;
using DiskCardGame;
using InscryptionAPI;
using InscryptionAPI.Card;
using UnityEngine;

namespace GrimoraMod
{
    [BepInPlugin(GUID, "GrimoraMod", "2.0.0")]
    [BepInDependency("cyantist.inscryption.api", BepInDependency.DependencyFlags.HardDependency)]
    public class GrimoraPlugin : BaseUnityPlugin
    {
        public const string GUID = "arackulele.inscryption.grimoramod";

        public static readonly CardMetaCategory GrimoraChoiceNode = GuidManager.GetEnumValue<CardMetaCategory>(GUID, "GrimoraModChoiceNode");

        private void Awake()
        {
            LitFuse.ability = AbilityManager.New(GUID, "Lit Fuse", "[creature] loses 1 health at the end of its owner's turn.", typeof(LitFuse), new Texture2D(1, 1)).ability;
            AreaOfEffectStrike.ability = AbilityManager.New(GUID, "Area Of Effect Strike", "[creature] also strikes the slots beside the one it faces.", typeof(AreaOfEffectStrike), new Texture2D(1, 1)).ability;
            GrimoraRandomAbility.ability = AbilityManager.New(GUID, "Random Ability", "[creature] gains a random sigil when drawn.", typeof(GrimoraRandomAbility), new Texture2D(1, 1)).ability;
            CardInfo deadTree = CardManager.New(GUID, "DeadTree", "Dead Tree", 0, 1, "A dead tree.").SetCost(0, 0, 0).SetTerrain();
            deadTree.temple = CardTemple.Undead;
            CardManager.Add(GUID, deadTree);
            Logger.LogMessage("GrimoraMod loaded");
        }
    }

    public class LitFuse : AbilityBehaviour
    {
        public static Ability ability;
        public override Ability Ability => ability;
    }

    public class AreaOfEffectStrike : AbilityBehaviour
    {
        public static Ability ability;
        public override Ability Ability => ability;
    }

    public class GrimoraRandomAbility : AbilityBehaviour
    {
        public static Ability ability;
        public override Ability Ability => ability;
    }

    public static class GrimoraSaveUtil
    {
        public static bool IsGrimoraModRun { get; set; }

        public static bool IsNotGrimoraModRun => !IsGrimoraModRun;
    }

    /// <summary>
    /// Empty in this stub; in GrimoraMod these sequencers run its boss fights.
    /// </summary>
    public class GrimoraModKayceeBossSequencer : SpecialBattleSequencer
    {
    }

    public class GrimoraModSawyerBossSequencer : SpecialBattleSequencer
    {
    }

    public class GrimoraModRoyalBossSequencer : SpecialBattleSequencer
    {
    }

    public static class StarterDecks
    {
        public static readonly List<StarterDeckInfo> Decks = new List<StarterDeckInfo>();

        public static void AddGrimoraStarterdeck(List<string> cardNames, Sprite iconSprite, string title)
        {
            Decks.Add(new StarterDeckInfo { name = title, title = title, iconSprite = iconSprite, cards = cardNames.Select(CardLoader.GetCardByName).ToList() });
        }
    }

    public static class StringExtensions
    {
        public static string LimeGreen(this string text)
        {
            return "<color=#7FFF00>" + text + "</color>";
        }

        public static string Blue(this string text)
        {
            return "<color=#5077FF>" + text + "</color>";
        }

        public static string Orange(this string text)
        {
            return "<color=#FF8C00>" + text + "</color>";
        }
    }

    public static class UnityObjectExtensions
    {
        public static bool IsNotNull(this Object obj)
        {
            return obj != null;
        }

        public static void SetAlbedoTexture(this Material material, Texture texture)
        {
            material.mainTexture = texture;
        }
    }

    public class GrimoraGameFlowManager : MonoBehaviour
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SceneSpecificInitialization()
        {
        }
    }
}

// GrimoraMod declares its draw piles in the game's namespace.
namespace DiskCardGame
{
    public class GrimoraCardDrawPiles : CardDrawPiles3D
    {
        // GrimoraMod's own side deck: ten Skeletons.
        public List<CardInfo> SideDeckData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Enumerable.Range(0, 10).Select(i => CardLoader.GetCardByName("Skeleton")).ToList(); }
        }
    }
}
