// Stand-in for Inscryption's own game code (DiskCardGame), part 1: cards, the card pool, saves, assets,
// scene services and card looks. Plain: only what NorveFen calls, and no game rule beyond what those calls need.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using InscryptionAPI.Card;
using UnityEngine;

namespace DiskCardGame
{
    // Named values start at 100, so that a number cast to Ability in the files names none of them.
    public enum Ability
    {
        None = 0,
        Brittle = 100,
        SplitStrike,
        GemDependant,
        Flying,
        GainGemBlue,
        GainGemGreen,
        GainGemOrange,
        GainGemTriple,
        BuffGems,
        DeathShield,
        BoneDigger,
        GemsDraw,
        IceCube,
        MoxEmerald,
        MoxRuby,
        MoxSapphire,
        MoxFantasy,
        PreventAttack,
        StickyShell,
        Strafe,
        StrafeGeneric,
        TailOnHit
    }

    public enum AbilityMetaCategory
    {
        Part1Rulebook,
        Part1Modular
    }

    public enum SpecialStatIcon
    {
        None,
        GreenGems
    }

    public enum SpecialTriggeredAbility
    {
        None,
        GreenMage
    }

    public enum CardMetaCategory
    {
        ChoiceNode,
        TraderOffer,
        Rare
    }

    public enum CardTemple
    {
        Nature,
        Undead,
        Tech,
        Wizard
    }

    public enum Trait
    {
        None,
        Uncuttable,
        Terrain
    }

    public enum GemType
    {
        Green,
        Orange,
        Blue
    }

    public enum Emotion
    {
        Neutral,
        Curious
    }

    public enum View
    {
        Default,
        Board,
        Hand
    }

    public enum ViewLockState
    {
        Unlocked,
        Locked
    }

    public enum CursorType
    {
        Default,
        Target
    }

    public class AbilityInfo : ScriptableObject
    {
        public Ability ability;
        public string rulebookName;
        public string rulebookDescription;
        public int powerLevel;
        public List<AbilityMetaCategory> metaCategories = new List<AbilityMetaCategory>();
        public bool canStack;
        public bool opponentUsable;
        public bool activated;
        public bool conduit;
    }

    public class StatIconInfo : ScriptableObject
    {
        public SpecialStatIcon iconType;
        public string rulebookName;
        public string rulebookDescription;
        public bool appliesToAttack;
        public bool appliesToHealth;
        public Texture iconGraphic;
        public List<AbilityMetaCategory> metaCategories = new List<AbilityMetaCategory>();
    }

    public static class AbilitiesUtil
    {
        public static AbilityInfo GetInfo(Ability ability)
        {
            return AbilityManager.AllAbilities.Find(a => a.Id == ability)?.Info;
        }
    }

    public class CardModificationInfo
    {
        public int attackAdjustment;
        public int healthAdjustment;
        public List<Ability> abilities = new List<Ability>();
        public Ability? fromTotem;
        public bool fromCardMerge;

        public CardModificationInfo()
        {
        }

        public CardModificationInfo(Ability ability)
        {
            abilities.Add(ability);
        }

        public CardModificationInfo(int attackAdjustment, int healthAdjustment)
        {
            this.attackAdjustment = attackAdjustment;
            this.healthAdjustment = healthAdjustment;
        }

        public bool HasAbility(Ability ability)
        {
            return abilities.Contains(ability);
        }
    }

    public class CardInfo : ScriptableObject
    {
        public string displayedName;
        public string description;
        public int baseAttack;
        public int baseHealth;
        public int cost;
        public int bonesCost;
        public int energyCost;
        public List<GemType> gemsCost = new List<GemType>();
        public List<Ability> abilities = new List<Ability>();
        public List<SpecialTriggeredAbility> specialAbilities = new List<SpecialTriggeredAbility>();
        public SpecialStatIcon specialStatIcon;
        public List<CardMetaCategory> metaCategories = new List<CardMetaCategory>();
        public List<CardAppearanceBehaviour.Appearance> appearanceBehaviour = new List<CardAppearanceBehaviour.Appearance>();
        public List<Trait> traits = new List<Trait>();
        public CardTemple temple;
        public Sprite portraitTex;
        public Sprite pixelPortrait;
        public Sprite emissivePortrait;
        public List<CardModificationInfo> mods = new List<CardModificationInfo>();

        public string DisplayedNameEnglish => displayedName;
        public int Attack => baseAttack;
        public int Health => baseHealth;
        public int BonesCost => bonesCost;
        public int EnergyCost => energyCost;
        public List<GemType> GemsCost => gemsCost;
        public List<CardModificationInfo> Mods => mods;
        public List<Ability> Abilities => abilities.Concat(mods.SelectMany(m => m.abilities)).ToList();

        public bool HasAbility(Ability ability)
        {
            return Abilities.Contains(ability);
        }

        public CardInfo Copy()
        {
            CardInfo copy = (CardInfo)MemberwiseClone();
            copy.gemsCost = new List<GemType>(gemsCost);
            copy.abilities = new List<Ability>(abilities);
            copy.specialAbilities = new List<SpecialTriggeredAbility>(specialAbilities);
            copy.metaCategories = new List<CardMetaCategory>(metaCategories);
            copy.appearanceBehaviour = new List<CardAppearanceBehaviour.Appearance>(appearanceBehaviour);
            copy.traits = new List<Trait>(traits);
            copy.mods = new List<CardModificationInfo>(mods);
            return copy;
        }
    }

    // The game's card pool; the Inscryption API adds the mods' cards to it.
    public static class CardLoader
    {
        public static readonly List<CardInfo> allData = new List<CardInfo>
        {
            new CardInfo { name = "Skeleton", displayedName = "Skeleton", baseAttack = 1, baseHealth = 1, temple = CardTemple.Undead },
            new CardInfo { name = "Zombie", displayedName = "Zombie", baseAttack = 1, baseHealth = 1, bonesCost = 2, temple = CardTemple.Undead }
        };

        public static CardInfo GetCardByName(string name)
        {
            return allData.Find(c => c.name == name)?.Copy();
        }

        public static List<CardInfo> GetUnlockedCards(CardMetaCategory category, CardTemple temple)
        {
            return allData.Where(c => c.metaCategories.Contains(category) && c.temple == temple).Select(c => c.Copy()).ToList();
        }
    }

    public class DeckInfo
    {
        public List<CardInfo> Cards = new List<CardInfo>();
    }

    public class StarterDeckInfo : ScriptableObject
    {
        public string title;
        public Sprite iconSprite;
        public List<CardInfo> cards = new List<CardInfo>();
    }

    public class GrimoraSaveData
    {
        public DeckInfo deck = new DeckInfo();
    }

    public class SaveFile
    {
        public GrimoraSaveData grimoraData = new GrimoraSaveData();
        public bool IsPart2;
        public bool IsPart3;
        public bool IsGrimora;
    }

    public static class SaveManager
    {
        public static SaveFile SaveFile = new SaveFile();
        /// <summary>
        /// The body is empty, so nothing is written. The game's SaveToFile writes the save data to
        /// disk.
        /// </summary>
        public static void SaveToFile(bool saveActiveScene = true)
        {
        }
    }

    public static class SceneLoader
    {
        public static string ActiveSceneName { get; set; } = "Start";
    }

    public static class ResourceBank
    {
        public static T Get<T>(string pathName) where T : UnityEngine.Object
        {
            return Resources.Load<T>(pathName);
        }
    }

    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Instance => FindObjectOfType<T>();
    }

    public class GameColors
    {
        public static GameColors instance = new GameColors();
        public static GameColors Instance => instance;
        public Color darkLimeGreen = new Color(0.3f, 0.5f, 0.1f);
        public Color limeGreen = new Color(0.5f, 0.9f, 0.2f);
        public Color brightRed = new Color(1f, 0.1f, 0.1f);
        public Color orange = new Color(1f, 0.55f, 0f);
        public Color blue = new Color(0.2f, 0.4f, 1f);
        public Color glowSeafoam = new Color(0.4f, 1f, 0.8f);
    }

    public class ViewController
    {
        public enum ControlMode
        {
            CardGameDefault,
            BoardChoosingSlot
        }

        public ViewLockState LockState;

        public void SwitchToControlMode(ControlMode mode, bool immediate = false)
        {
        }
    }

    public class ViewManager : Singleton<ViewManager>
    {
        public ViewController Controller = new ViewController();
        /// <summary>
        /// The body is empty, so the camera never moves. The game's SwitchToView moves it to the
        /// chosen view.
        /// </summary>
        public void SwitchToView(View view, bool immediate = false, bool lockAfter = false)
        {
        }
    }

    public class InteractionCursor : Singleton<InteractionCursor>
    {
        public void ForceCursorType(CursorType type)
        {
        }

        public void ClearForcedCursorType()
        {
        }
    }

    public class TextDisplayer : Singleton<TextDisplayer>
    {
        public readonly List<string> shownMessages = new List<string>();

        /// <summary>
        /// This only records the message and ends at once. The game's ShowUntilInput shows the text
        /// on screen and waits for the player's input before the coroutine goes on.
        /// </summary>
        public IEnumerator ShowUntilInput(string message, float effectFOVOffset = 0f, float effectEyelidIntensity = 0f, Emotion emotion = Emotion.Neutral)
        {
            shownMessages.Add(message);
            yield break;
        }
    }

    public class CardRenderInfo
    {
        public CardInfo baseInfo;
        public Texture baseTextureOverride;
        public bool forceEmissivePortrait;
        public Color defaultAbilityColor = Color.white;
    }

    public class CardAnimationController
    {
        public void PlayTransformAnimation()
        {
        }

        public void LightNegationEffect()
        {
        }

        public void PlayFaceDownAnimation(bool faceDown, bool immediate = false)
        {
        }
    }

    public class RenderStatsLayer : MonoBehaviour
    {
        public Material Material = new Material();

        public void SetEmissionColor(Color color)
        {
            Material.SetColor("_EmissionColor", color);
        }

        /// <summary>
        /// The body is empty, so nothing is drawn. The game's stats layer draws the card's portrait
        /// and stats from info.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RenderCard(CardRenderInfo info)
        {
        }
    }

    public class GravestoneRenderStatsLayer : RenderStatsLayer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RenderCard(CardRenderInfo info)
        {
        }

        public void Update()
        {
        }
    }

    public class MainInputInteractable : MonoBehaviour
    {
        public BoxCollider coll;
        public Action<MainInputInteractable> CursorSelectEnded;

        // What the game runs when the player clicks it.
        public virtual void OnCursorSelectEnd()
        {
            CursorSelectEnded?.Invoke(this);
        }
    }

    public class Card : MainInputInteractable
    {
        public CardRenderInfo renderInfo = new CardRenderInfo();
        private static readonly CardAnimationController animation = new CardAnimationController();

        public CardInfo Info { get; private set; }
        public CardRenderInfo RenderInfo => renderInfo;
        public CardAnimationController Anim => animation;
        public RenderStatsLayer StatsLayer => GetComponentInChildren<RenderStatsLayer>();

        private void Awake()
        {
            GameObject layer = new GameObject("CardBase");
            layer.AddComponent<GravestoneRenderStatsLayer>();
            layer.transform.SetParent(transform, false);
        }

        public virtual void SetInfo(CardInfo info)
        {
            Info = info;
            renderInfo.baseInfo = info;
            foreach (CardAppearanceBehaviour.Appearance appearance in info.appearanceBehaviour)
            {
                Type type = appearance == CardAppearanceBehaviour.Appearance.RareCardBackground ? typeof(RareCardBackground) : CardAppearanceBehaviourManager.AllAppearances.Find(a => a.Id == appearance)?.AppearanceBehaviour;
                if (type != null)
                {
                    ((CardAppearanceBehaviour)gameObject.AddComponent(type)).ApplyAppearance();
                }
            }
            StatsLayer.RenderCard(renderInfo);
        }
    }

    public class SelectableCard : Card
    {
    }

    public abstract class CardAppearanceBehaviour : MonoBehaviour
    {
        public enum Appearance
        {
            RareCardBackground,
            TerrainBackground
        }

        public Card Card => GetComponent<Card>();

        public abstract void ApplyAppearance();

        public virtual void ResetAppearance()
        {
        }
    }

    public class RareCardBackground : CardAppearanceBehaviour
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ApplyAppearance()
        {
            base.Card.renderInfo.baseTextureOverride = ResourceBank.Get<Texture>("Art/Cards/card_rare_background");
        }
    }

    public class SelectableCardArray : MonoBehaviour
    {
        public List<SelectableCard> displayedCards = new List<SelectableCard>();

        public void DisplayCards(List<CardInfo> cards, Action<SelectableCard> cardSelectedCallback, bool forPositionChoice = false)
        {
            ClearCards();
            foreach (CardInfo info in cards)
            {
                SelectableCard card = new GameObject("SelectableCard").AddComponent<SelectableCard>();
                card.transform.SetParent(transform, false);
                card.SetInfo(info);
                card.CursorSelectEnded = delegate (MainInputInteractable i)
                {
                    cardSelectedCallback?.Invoke(card);
                };
                displayedCards.Add(card);
            }
        }

        public void ClearCards()
        {
            displayedCards.ForEach(c => Destroy(c.gameObject));
            displayedCards.Clear();
        }
    }

    public class DeckReviewSequencer : MonoBehaviour
    {
        public SelectableCardArray cardArray;
        public Vector3 defaultPosition;

        public virtual void OnEnterDeckView(bool lockViewOnEnter = false)
        {
            ArrayDeck(SaveManager.SaveFile.grimoraData.deck.Cards, null, false);
        }

        public virtual void OnExitDeckView()
        {
            cardArray.ClearCards();
        }

        public void ArrayDeck(List<CardInfo> cards, Action<SelectableCard> selected, bool forPositionChoice)
        {
            cardArray.DisplayCards(cards, selected, forPositionChoice);
        }
    }

    public class CardPile : MainInputInteractable
    {
        public bool CanDrawFromPile;
        public List<GameObject> cards = new List<GameObject>();

        public IEnumerator SpawnCards(int numCards, float tweenLengthMulti = 1f)
        {
            cards = new List<GameObject>();
            for (int i = 0; i < numCards; i++)
            {
                GameObject card = new GameObject("PileCard");
                card.transform.SetParent(transform, false);
                cards.Add(card);
                yield return new WaitForSeconds(0.01f * tweenLengthMulti);
            }
        }

        public IEnumerator DestroyCards(float tweenLengthMulti = 1f)
        {
            cards.ForEach(Destroy);
            cards.Clear();
            yield break;
        }
    }
}
