/*
 * Registers a card expansion for the Grimora mod at plugin load, and adds the scenery and
 * side-deck handling it needs during play. Awake loads an embedded asset bundle and applies every
 * Harmony patch in the assembly. It then registers appearance behaviours, a stat icon, abilities,
 * cards and three starter decks, in that order, because the card builders read ability and stat
 * icon IDs that earlier steps store in static fields. FixedUpdate seeds a ten-gem side deck into
 * the run save once, and in Grimora scenes it swaps the deck review sequencer for one with two
 * clickable piles. The nested patches decorate the scene, raise and lower a mox drone around
 * battles, stage a wizard with dialogue around three bosses, tint gem cards, and randomly replace
 * opponents' planned cards with this mod's cards.
 */
using BepInEx;
using BepInEx.Logging;
using BepInEx.Configuration;
using DiskCardGame;
using GrimoraMod;
using InscryptionAPI.Card;
using UnityEngine;
using System.IO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using BepInEx.Bootstrap;
using InscryptionAPI;
using Pixelplacement;
using InscryptionAPI.Saves;
using HarmonyLib;

namespace NorveFen
{
    /// <summary>
    /// HardDependency makes BepInEx load this plugin only when both the Inscryption API and the
    /// Grimora mod are present. BepInEx also loads them first, which the code below relies on for
    /// CardManager, AbilityManager, GrimoraPlugin and the Grimora abilities used on several cards.
    /// </summary>
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    [BepInDependency("cyantist.inscryption.api", BepInDependency.DependencyFlags.HardDependency)]
    [BepInDependency("arackulele.inscryption.grimoramod", BepInDependency.DependencyFlags.HardDependency)]
    public class Plugin : BaseUnityPlugin
	{
        /// <summary>
        /// The GUID keys several things: the Harmony instance, every ability, stat icon and
        /// appearance registration, and the run-save entry that holds the gem side deck. Changing
        /// it changes every one of those keys, so a side deck saved under the old GUID is no longer
        /// found.
        /// </summary>
        internal const string PluginGuid = "Talbelia.Inscryption.NorveFen";
        internal const string PluginName = "NorveFen";
        internal const string PluginVersion = "0.0.2";
        /// <summary>
        /// This prefix is passed to CardManager.New. The full names looked up later in this class
        /// have the form prefix, underscore, name, for example Grimmificcus_MoxPupil, and the
        /// encounter pool keeps only card names that contain this prefix.
        /// </summary>
        public const string modPrefix = "Grimmificcus";
        public const string modPrefix2 = "arackulele.inscryption.grimoramod";

        /// <summary>
        /// Set from the plugin's own logger in Awake and used by FixedUpdate, so it is null until
        /// Awake has run.
        /// </summary>
        public static ManualLogSource log;
        /// <summary>
        /// Loaded once in Awake. The scene setup and boss intro patches load further prefabs from
        /// it long after start-up, so it has to stay loaded for the whole session.
        /// </summary>
        public static AssetBundle MoxBundle;
        /// <summary>
        /// These three wizard prefabs are kept as templates. Each is cloned once as distant scenery
        /// during scene setup and again beside the table during the intro of its matching boss.
        /// </summary>
        public static GameObject LonelyWizard;
        public static GameObject GooWizard;
        public static GameObject PikeWizard;
        /// <summary>
        /// Cloned under the game table during scene setup, where the clone is renamed so the intro
        /// and outro patches can find it by name.
        /// </summary>
        public static GameObject GrimoraMoxDrone;
        public static GameObject RessourceManager;

        public static List<AudioClip> addedSfx = new List<AudioClip>();
        /// <summary>
        /// Replaced in Awake by a new list holding the two looping clips read from the bundle.
        /// </summary>
        public static List<AudioClip> addedLoops = new List<AudioClip>();

		private void Awake()
		{
            // Reads the bundle embedded in this assembly. The resource name must match the
            // embedded resource exactly; otherwise the stream is null and the bundle load below
            // fails, which stops the rest of Awake.
            Stream moxmanifest = Assembly.GetExecutingAssembly().GetManifestResourceStream("NorveFen.Ressources.moxbundle");
            {
                MoxBundle = AssetBundle.LoadFromStream(moxmanifest);
                // Each LoadAsset name must match an asset inside the bundle; a name that is not
                // found yields null in its place.
                addedLoops = new List<AudioClip>()
            {
                MoxBundle.LoadAsset<AudioClip>("MagnificusTheme"),
                MoxBundle.LoadAsset<AudioClip>("MoxBattle")
            };
                // Only the templates are kept here; nothing is instantiated until the patches
                // clone them.
                LonelyWizard = MoxBundle.LoadAsset<GameObject>("LonelyWizardPrefab");
                GooWizard = MoxBundle.LoadAsset<GameObject>("GoobertPrefab");
                PikeWizard = MoxBundle.LoadAsset<GameObject>("PikeMagePrefab");
                GrimoraMoxDrone = MoxBundle.LoadAsset<GameObject>("TrueMoxModule");
            }
            log = base.Logger;
            // PatchAll applies every [HarmonyPatch] class in this assembly, including the nested
            // Patches classes below. This happens before any card is registered, so the render and
            // appearance patches are already in place when cards first appear.
            var harmony = new Harmony(PluginGuid);
			harmony.PatchAll();
            // Appearance IDs are stored on CustomAppearences, where the RareCardBackground prefix
            // compares them against each card's appearance list.
            CustomAppearences.Addappearences();
            AddSpecialEmptyStatIcon();
            _AddAbilities();
            _AddCards();
            AddStarterDecks();
        }
        /// <summary>
        /// Finds the card builders by reflection instead of calling each by name. GetMethods with
        /// no arguments returns only public methods, so the internal _AddCards and _AddAbilities
        /// never match themselves. Every public method of Plugin whose name contains Add, but none
        /// of the excluded words, is then invoked. A new public card method therefore registers
        /// itself, and any other public method with Add in its name would be run as if it were a
        /// card.
        /// </summary>
        internal void _AddCards()
        {
            List<string> cardNames = new List<string>();
            // The excluded words keep the ability and stat icon registrars and AddStarterDecks out
            // of this pass, because Awake calls those itself. Reflection does not promise any
            // method order, so no card builder may rely on another card builder having run first.
            List<MethodInfo> methods = typeof(Plugin).GetMethods().ToList().FindAll(delegate (MethodInfo method)
            {
                return method.Name.Contains("Add") && !method.Name.Contains("Ability") && !method.Name.Contains("StatIcon") && !method.Name.Contains("appearences") && !method.Name.Contains("StarterDecks");
            });
            foreach (MethodInfo method in methods)
            {
                if (!method.Name.Contains("Skeleton1") || !method.Name.Contains("Skeleton2") || !method.Name.Contains("Skeleton3"))
                {
                    // Invoking with an empty argument array works only because every card builder
                    // takes no parameters; a builder with parameters would throw a parameter count
                    // exception here.
                    method.Invoke(this, new object[] { });
                    // The logged name is the method name with Add removed, so AddGlowTail is
                    // listed as GlowTail. The count is the number of methods invoked, not the
                    // number of distinct registered names.
                    cardNames.Add(method.Name.Replace("Add", ""));
                }
            }
            base.Logger.LogMessage(string.Format("Pelvenix's Expansion added {0} cards", cardNames.Count));
            base.Logger.LogMessage(string.Join(" ; ", cardNames) ?? "");
        }
        /// <summary>
        /// Uses the same reflection scheme as _AddCards, but selects public methods whose names
        /// contain Add together with Ability or StatIcon. Each selected method stores its
        /// registered ID in a static field that the card builders read, which is why Awake runs
        /// this pass before the cards.
        /// </summary>
        internal void _AddAbilities()
        {
            List<string> abilityNames = new List<string>();
            List<MethodInfo> methods = typeof(Plugin).GetMethods().ToList().FindAll(delegate (MethodInfo method)
            {
                return method.Name.Contains("Add") && (method.Name.Contains("Ability") || method.Name.Contains("StatIcon"));
            });
            foreach (MethodInfo method in methods)
            {
                method.Invoke(this, new object[] { });
                // Both Add and Ability are stripped for the log, so AddMeteoriteAbility is listed
                // as Meteorite.
                abilityNames.Add(method.Name.Replace("Add", "").Replace("Ability", ""));
            }
            base.Logger.LogMessage(string.Format("Pelvenix's Expansion added {0} abilities", abilityNames.Count));
            base.Logger.LogMessage(string.Join(" ; ", abilityNames) ?? "");
        }
        /// <summary>
        /// Runs on every physics step for the life of the plugin, so both blocks guard themselves.
        /// The side deck is written only while the run save has no entry for it, and the sequencer
        /// swap happens only while the sequencer found is not already the replacement type.
        /// </summary>
        private void FixedUpdate()
        {
            // A null read means the current run state has no side deck yet. Once the list is
            // written, this block is skipped until a run state without the key is loaded.
            if (ModdedSaveManager.RunState.GetValueAsObject<List<GemType>>(PluginGuid, "GrimoraSideDeck") == null)
            {
                // The default gem side deck has ten entries in the listed order: three Blue, three
                // Orange and four Green.
                List<GemType> newList = new List<GemType>()
                {
                    GemType.Blue,
                    GemType.Blue,
                    GemType.Blue,
                    GemType.Orange,
                    GemType.Orange,
                    GemType.Orange,
                    GemType.Green,
                    GemType.Green,
                    GemType.Green,
                    GemType.Green
                };
                // Stored under the plugin GUID and the GrimoraSideDeck key, the same pair that the
                // null check above reads.
                ModdedSaveManager.RunState.SetValueAsObject(PluginGuid, "GrimoraSideDeck", newList);
                log.LogInfo(newList);
                // Reading the value back right after writing it logs what the save manager now
                // returns for the key.
                log.LogInfo(ModdedSaveManager.RunState.GetValueAsObject<List<GemType>>(PluginGuid, "GrimoraSideDeck"));
                log.LogInfo("awesome Sidedeck moment (made by Tamsin)");
                // Writes the save to disk at once, so the seeded side deck is on file without
                // waiting for the game's next save.
                SaveManager.SaveToFile(false);
            }
            // string.Contains is ordinal and case-sensitive, so this matches only scene names
            // containing the lower-case text grimora.
            if (SceneLoader.ActiveSceneName.Contains("grimora"))
            {
                // FindObjectOfType also returns subclasses. Once the replacement is in place it is
                // the one found here, and the type test then stops the swap from repeating on the
                // next step.
                DeckReviewSequencer original = FindObjectOfType<DeckReviewSequencer>();
                if (!(original is SkelMoxDeckReviewSequencer))
                {
                    // The replacement is added to the same GameObject and takes over the
                    // original's card array and default position before the original is removed,
                    // so the review layout carries over.
                    SkelMoxDeckReviewSequencer destination = original.gameObject.AddComponent<SkelMoxDeckReviewSequencer>();

                    destination.cardArray = original.cardArray;
                    destination.defaultPosition = original.defaultPosition;

                    // DestroyImmediate removes the original at once instead of at the end of the
                    // frame. With a deferred Destroy, a second FixedUpdate in the same frame could
                    // still find the original and add another replacement.
                    DestroyImmediate(original);

                    // The side-deck pile is an empty holder at world (-2, 5, 1) with a cloned
                    // Grimora card pile as its child at zero local offset, so the pile sits
                    // exactly at the holder's position.
                    GameObject gemSideDeck = new GameObject("GemSideDeckInteractable");
                    gemSideDeck.transform.position = new Vector3(-2, 5, 1);

                    GameObject cardpile = Instantiate<GameObject>(Resources.Load<GameObject>("prefabs\\cards\\CardPile_Grimora"));
                    cardpile.transform.parent = gemSideDeck.transform;
                    cardpile.transform.localPosition = Vector3.zero;

                    // The pile is made drawable and its collider is enabled so it can receive
                    // cursor clicks. The same collider is handed to the pile's coll field.
                    destination.editSideDeck = cardpile.GetComponentInChildren<CardPile>();
                    cardpile.GetComponentInChildren<CardPile>().CanDrawFromPile = true;
                    cardpile.GetComponentInChildren<BoxCollider>().enabled = true;
                    destination.editSideDeck.coll = cardpile.GetComponentInChildren<BoxCollider>();
                    // Clicking the side pile first closes the current deck view and then opens the
                    // side-deck view. The regular pile below is wired the same way but opens the
                    // base deck view.
                    destination.editSideDeck.CursorSelectEnded = delegate (MainInputInteractable interactable)
                    {
                        destination.OnExitDeckView();
                        destination.sideDeckEnter();
                    };

                    // Mirrors the side-deck pile at world (2, 5, 1), four units to the right, and
                    // is wired to the main deck.
                    GameObject regularDeck = new GameObject("DeckInteractable");
                    regularDeck.transform.position = new Vector3(2, 5, 1);

                    GameObject cardpile2 = Instantiate<GameObject>(Resources.Load<GameObject>("prefabs\\cards\\CardPile_Grimora"));
                    cardpile2.transform.parent = regularDeck.transform;
                    cardpile2.transform.localPosition = Vector3.zero;

                    destination.editRegularDeck = cardpile2.GetComponentInChildren<CardPile>();
                    cardpile2.GetComponentInChildren<CardPile>().CanDrawFromPile = true;
                    cardpile2.GetComponentInChildren<BoxCollider>().enabled = true;
                    destination.editRegularDeck.coll = cardpile2.GetComponentInChildren<BoxCollider>();
                    destination.editRegularDeck.CursorSelectEnded = delegate (MainInputInteractable interactable)
                    {
                        destination.OnExitDeckView();
                        destination.baseEnter();
                    };
                }
            }
        }
        /// <summary>
        /// Registers a stat icon driven by EmptySpaceBehaviour. It applies to attack only, so
        /// health stays at the printed value. The returned ID is stored on the behaviour class,
        /// where AddEmptySpaceSkelacle reads it.
        /// </summary>
        public void AddSpecialEmptyStatIcon()
        {
            StatIconInfo statBase = StatIconManager.New(PluginGuid, "Empty Spaced", "The value represented with this sigil is equal to the empty Spaces on its side.", typeof(Stats.EmptySpaceBehaviour)).SetIcon(Tools.LoadTexture("EmptySpacesStaticon")).SetDefaultPart1Ability();
            statBase.appliesToAttack = true;
            statBase.appliesToHealth = false;
            Stats.EmptySpaceBehaviour.ESStatIconID = StatIconManager.Add(PluginGuid, statBase, typeof(Stats.EmptySpaceBehaviour)).Id;
        }
        /// <summary>
        /// Every ability registrar follows this pattern. AbilityManager.New creates the ability
        /// under the plugin GUID with a rulebook name, a description and a sigil texture. The
        /// fields below set its power level and where it may appear. The assigned ability ID is
        /// then copied into the behaviour class's static field, so that cards and the behaviour can
        /// refer to it.
        /// </summary>
        public void AddMeteoriteAbility()
        {
            AbilityInfo converting = AbilityManager.New(PluginGuid, "Meteor Strike", "[creature] causes every other Card on the board to take 2 damage.", typeof(MeteorStrike), Tools.LoadTexture("MeteoriteSigil"));
            converting.powerLevel = 3;
            // The Part1Rulebook and Part1Modular categories list the sigil in the rulebook and
            // allow it as a modular sigil. With canStack false, extra copies of the sigil on one
            // card do not stack.
            converting.metaCategories = [AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular];
            converting.canStack = false;
            // opponentUsable allows opponent cards to use this sigil as well.
            converting.opponentUsable = true;
            MeteorStrike.ability = converting.ability;
        }
        public void AddSideHealerAbility()
        {
            AbilityInfo converting = AbilityManager.New(PluginGuid, "Healer", "[creature] will heal adjacent creatures each turn.", typeof(SideHealing), Tools.LoadTexture("SideHealingSigil"));
            converting.powerLevel = 2;
            converting.metaCategories = [AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular];
            converting.canStack = false;
            converting.opponentUsable = true;
            SideHealing.ability = converting.ability;
        }
        public void AddIceStrafeAbility()
        {
            AbilityInfo converting = AbilityManager.New(PluginGuid, "Iee Strafe", " if [creature] strafes, it leaves behind a big hunk o' Ice.", typeof(IceStrafe), Tools.LoadTexture("IceStrafeSigil"));
            converting.powerLevel = 1;
            converting.metaCategories = [AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular];
            converting.canStack = false;
            converting.opponentUsable = true;
            IceStrafe.ability = converting.ability;
        }
        public void AddRandomMoxAbility()
        {
            AbilityInfo converting = AbilityManager.New(PluginGuid, "Random Mox", "[creature] will grant a random mox upon getting drawn.", typeof(RandomMoxAbility), Tools.LoadTexture("RandomMoxSigil"));
            converting.powerLevel = 3;
            converting.metaCategories = [AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular];
            converting.canStack = false;
            converting.opponentUsable = true;
            RandomMoxAbility.ability = converting.ability;
        }
        public void AddShieldGemDependantAbility()
        {
            AbilityInfo converting = AbilityManager.New(PluginGuid, "Gem Protector", "[creature] will give any creature with Gem Dependant Nano Shield.", typeof(ShieldSkeletons), Tools.LoadTexture("ShieldGemDependantSigil"));
            converting.powerLevel = 3;
            converting.metaCategories = [AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular];
            converting.canStack = false;
            converting.opponentUsable = true;
            ShieldSkeletons.ability = converting.ability;
        }
        public void AddBoneStrafeAbility()
        {
            AbilityInfo converting = AbilityManager.New(PluginGuid, "Bone Strafe", "[creature] Strafe until it has gathered enough Bones..", typeof(BoneStrafe), Tools.LoadTexture("BoneStrafeSigil"));
            converting.powerLevel = 3;
            converting.metaCategories = [AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular];
            converting.canStack = false;
            converting.opponentUsable = true;
            BoneStrafe.ability = converting.ability;
        }
        public void AddSatanCircleAbility()
        {
            AbilityInfo converting = AbilityManager.New(PluginGuid, "Demon Circle", "[creature] will complete a Conduit.", typeof(SatanCircle), Tools.LoadTexture("SatanicSigil"));
            converting.powerLevel = 1;
            converting.metaCategories = [AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular];
            converting.canStack = false;
            converting.opponentUsable = true;
            // Both Demon Circle and Demon Spawner set the conduit flag, which marks each of them
            // as a conduit ability for the game's conduit handling.
            converting.conduit = true;
            SatanCircle.ability = converting.ability;
        }
        public void AddSatanCircleSpawnerAbility()
        {
            AbilityInfo converting = AbilityManager.New(PluginGuid, "Demon Spawner", "[creature] will spawn undead Creatures once it completes a Conduit.", typeof(SatanCircleSpawner), Tools.LoadTexture("SatanicSpawnerSigil"));
            converting.powerLevel = 2;
            converting.metaCategories = [AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular];
            converting.canStack = false;
            converting.opponentUsable = true;
            converting.conduit = true;
            SatanCircleSpawner.ability = converting.ability;
        }
        public void AddGemNecroAbility()
        {
            AbilityInfo converting = AbilityManager.New(PluginGuid, "Necromancer", "[creature] will Necromance Creatures on recently died spaces and grant them a random Mox themed sigil.", typeof(GemRevive), Tools.LoadTexture("GemNecromancerSigil"));
            converting.powerLevel = 2;
            converting.metaCategories = [AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular];
            converting.canStack = false;
            converting.opponentUsable = true;
            GemRevive.ability = converting.ability;
        }
        public void AddEvilHagAbility()
        {
            AbilityInfo converting = AbilityManager.New(PluginGuid, "EvilHag", "upon Activation, [creature] will choose a Slot. If a card in that slot costs less than 3 bones or souls it will die, else it will take 1 damage.", typeof(EvilHag), Tools.LoadTexture("EvilHagSigil"));
            converting.powerLevel = 4;
            converting.metaCategories = [AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular];
            converting.canStack = false;
            // activated marks this as a sigil the player triggers by clicking the card, rather
            // than one that fires on its own.
            converting.activated = true;
            converting.opponentUsable = true;
            EvilHag.ability = converting.ability;
        }
        public void AddDrawDeckAndSideAbility()
        {
            AbilityInfo converting = AbilityManager.New(PluginGuid, "Side & Deck Draw", "[creature] will draw a card from your main deck and side deck upon being played", typeof(DrawDeckAndSide), Tools.LoadTexture("DrawDeckAndSide"));
            converting.powerLevel = 4;
            converting.metaCategories = [AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular];
            converting.canStack = false;
            converting.opponentUsable = true;
            DrawDeckAndSide.ability = converting.ability;
        }
        public void AddDrawCardOnKillAbility()
        {
            AbilityInfo converting = AbilityManager.New(PluginGuid, "Drawkill", "[creature] will draw from your Main Deck when it kills a card.", typeof(DrawCardOnKill), Tools.LoadTexture("DrawDeckOnKill"));
            converting.powerLevel = 2;
            converting.metaCategories = [AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular];
            converting.canStack = false;
            converting.opponentUsable = true;
            DrawCardOnKill.ability = converting.ability;
        }
        public void AddDruidAbility()
        {
            AbilityInfo converting = AbilityManager.New(PluginGuid, "Druid of Death", "When [creature] is played, Dead Trees are created on every empty space. A Dead Tree is defined as 0 power, 1 health.", typeof(DruidAbility), Tools.LoadTexture("DruidAbility"));
            converting.powerLevel = 2;
            converting.metaCategories = [AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular];
            converting.canStack = false;
            converting.opponentUsable = true;
            DruidAbility.ability = converting.ability;
        }
        public void AddRageAbility()
        {
            AbilityInfo converting = AbilityManager.New(PluginGuid, "Rage", "[creature] will gain +1/0 uppon getting hit.", typeof(RageAbility), Tools.LoadTexture("RageAbility"));
            converting.powerLevel = 2;
            converting.metaCategories = [AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular];
            converting.canStack = false;
            converting.opponentUsable = true;
            RageAbility.ability = converting.ability;
        }
        public void AddHookerAbility()
        {
            AbilityInfo converting = AbilityManager.New(PluginGuid, "Hooker", "When [creature] is played, this card will die and the opposing creature will be pulled into it's space.", typeof(Hooker), Tools.LoadTexture("HookerAbility"));
            converting.powerLevel = 4;
            converting.metaCategories = [AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular];
            converting.canStack = false;
            converting.opponentUsable = true;
            Hooker.ability = converting.ability;
        }
        public void AddMoxConstructAbility()
        {
            AbilityInfo converting = AbilityManager.New(PluginGuid, "Constructor", "Upon activation, [creature] willl choose a Card with any Gain Mox Sigil to strengthen itself. If said card has the Blue Gem [creature] will get a sigil. Orange and green raise its attack and heallth respectively.", typeof(MoxConstructor), Tools.LoadTexture("MoxConstructSigil"));
            converting.powerLevel = 4;
            converting.metaCategories = new List<AbilityMetaCategory>() { AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular };
            converting.canStack = false;
            // This is the only ability registered here with opponentUsable false, so the flag
            // excludes it from opponent use.
            converting.opponentUsable = false;
            converting.activated = true;
            MoxConstructor.ability = converting.ability;
        }

        //Tale of the Skeleton

        public void AddGlowTail()
        {
            // Card builders share one shape. CardManager.New takes the prefix, internal name,
            // display name, attack, health and description. SetCost follows in the API's blood,
            // bones, energy order, with an optional gem list. Portraits, meta categories and
            // abilities come next, and CardManager.Add comes last. For example, Glow Tail is a 1/1
            // costing 2 bones and 2 energy.
            CardInfo Skeletonglowtail = CardManager.New(modPrefix, "GlowTail", "Glow Tail", 1, 1, "Its glowing tail weakens the opponent");
            Skeletonglowtail.SetCost(0, 2, 2);
            Skeletonglowtail.AddAbilities((Ability)83);
            Skeletonglowtail.SetPortrait(Tools.LoadTexture("GlowTailLizard"));
            Skeletonglowtail.SetEmissivePortrait(Tools.LoadTexture("GlowTailLizard_e"));
            // ChoiceNode and TraderOffer are base game offer pools, and GrimoraChoiceNode is the
            // Grimora mod's own pool. AddToEncounter builds its random pool from unlocked cards
            // that carry GrimoraChoiceNode and the Undead temple, so both settings decide whether
            // a card can show up on opponents.
            Skeletonglowtail.AddMetaCategories(CardMetaCategory.ChoiceNode,CardMetaCategory.TraderOffer,GrimoraPlugin.GrimoraChoiceNode);
            Skeletonglowtail.SetDefaultPart1Card();
            Skeletonglowtail.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, Skeletonglowtail);
        }
        public void AddMurderOfCrows()
        {
            CardInfo Skeletoncrowlicker = CardManager.New(modPrefix, "MurderOfCrows", "Murder Of Crows", 1, 1, "a ton of Crows leaving nothing behind.");
            Skeletoncrowlicker.SetCost(0, 4, 0);
            // Murder of Crows is a 1/1 for 4 bones with Brittle; it has no custom sigil and so
            // depends on no registrar.
            Skeletoncrowlicker.AddAbilities(Ability.Brittle);
            Skeletoncrowlicker.SetPortrait(Tools.LoadTexture("MurderOfCrows"));
            Skeletoncrowlicker.SetEmissivePortrait(Tools.LoadTexture("MurderOfCrows_e"));
            Skeletoncrowlicker.AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer, GrimoraPlugin.GrimoraChoiceNode);
            Skeletoncrowlicker.SetDefaultPart1Card();
            Skeletoncrowlicker.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, Skeletoncrowlicker);
        }
        public void AddMangledSkeleton()
        {
            // Mangled Skeleton has no sigil at all, only a 1/1 body for 2 bones.
            CardInfo Skeletonmangled = CardManager.New(modPrefix, "MangledSkeleton", "Mangled Skeleton", 1, 1, "Its twisted and deformed Body is a relentless attacker");
            Skeletonmangled.SetCost(0, 2, 0);
            Skeletonmangled.SetPortrait(Tools.LoadTexture("MangledSkeleton"));
            Skeletonmangled.SetEmissivePortrait(Tools.LoadTexture("MangledSkeleton_e"));
            Skeletonmangled.AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer, GrimoraPlugin.GrimoraChoiceNode);
            Skeletonmangled.SetDefaultPart1Card();
            Skeletonmangled.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, Skeletonmangled);
        }
        public void AddFrostSpiritIce()
        {
            // The Ice card gets no meta categories, so it is in no offer pool and is not in the
            // encounter pool. SetTerrain marks it as terrain. Its rare background is set without
            // the Rare category.
            CardInfo SpiritFrostIce = CardManager.New(modPrefix, "FrostSpiritIce", "Ice", 0, 1, "Frozen Spirit leaving behind a trail of Ice, iam sure Kaycee would enjoy this ones company");
            SpiritFrostIce.SetCost(0, 0, 0);
            SpiritFrostIce.AddAbilities((Ability)83);
            SpiritFrostIce.SetPortrait(Tools.LoadTexture("FrostSpiritIce"));
            SpiritFrostIce.SetEmissivePortrait(Tools.LoadTexture("FrostSpiritIce_e"));
            SpiritFrostIce.AddAppearances(CardAppearanceBehaviour.Appearance.RareCardBackground);
            SpiritFrostIce.SetTerrain();
            SpiritFrostIce.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, SpiritFrostIce);
        }
        // This is for the actual spawnable card and not the impostor one. i need to use this one as the spawner for the other cards.
        public void AddFrostSpirit()
        {
            // Frost Spirit costs 6 energy and carries IceStrafe, whose ID must already have been
            // set by AddIceStrafeAbility. The Rare category plus the rare background place it
            // among rare choices rather than regular offers.
            CardInfo IceSigilIceSpawner = CardManager.New(modPrefix, "FrostSpirit", "Frost Spirit", 1, 1, "Frozen Spirit leaving behind a trail of Ice, iam sure Kaycee would enjoy this ones company");
            IceSigilIceSpawner.SetCost(0,0,6);
            IceSigilIceSpawner.AddAbilities(IceStrafe.ability);
            IceSigilIceSpawner.SetPortrait(Tools.LoadTexture("FrostSpirit"));
            IceSigilIceSpawner.SetEmissivePortrait(Tools.LoadTexture("FrostSpirit_e"));
            IceSigilIceSpawner.AddMetaCategories(CardMetaCategory.Rare, GrimoraPlugin.GrimoraChoiceNode);
            IceSigilIceSpawner.AddAppearances(CardAppearanceBehaviour.Appearance.RareCardBackground);
            IceSigilIceSpawner.SetDefaultPart1Card();
            IceSigilIceSpawner.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, IceSigilIceSpawner);
        }
        public void AddEmptySpaceSkelacle()
        {
            // Base attack is 0 because the Empty Spaced stat icon supplies the attack value.
            // SetStatIcon reads the ID that AddSpecialEmptyStatIcon stored, and Awake runs that
            // before this pass.
            CardInfo Transieticskelacle = CardManager.New(modPrefix, "EmptySkelacle", "Transient Skelacle", 0, 1, "Tentacles with no Bones!");
            Transieticskelacle.SetCost(0,4,4);
            Transieticskelacle.SetPortrait(Tools.LoadTexture("EmptySkelacle"));
            Transieticskelacle.AddMetaCategories(CardMetaCategory.TraderOffer, CardMetaCategory.ChoiceNode, GrimoraPlugin.GrimoraChoiceNode);
            Transieticskelacle.SetStatIcon(Stats.EmptySpaceBehaviour.ESStatIconID);
            Transieticskelacle.SetDefaultPart1Card();
            Transieticskelacle.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, Transieticskelacle);
        }
        public void AddSkeletonWorm()
        {
            CardInfo Skeletonwormy = CardManager.New(modPrefix, "SkeletonWorm", "Skeleton Worm", 2, 2, "How strange, worms dont have Skeletons!");
            Skeletonwormy.SetCost(0, 4, 0);
            // Skeleton Worm is a 2/2 for 4 bones with Split Strike.
            Skeletonwormy.AddAbilities(Ability.SplitStrike);
            Skeletonwormy.SetPortrait(Tools.LoadTexture("BoneShark"));
            Skeletonwormy.SetEmissivePortrait(Tools.LoadTexture("BoneShark_e"));
            Skeletonwormy.AddMetaCategories(CardMetaCategory.TraderOffer, CardMetaCategory.ChoiceNode, GrimoraPlugin.GrimoraChoiceNode);
            Skeletonwormy.SetDefaultPart1Card();
            Skeletonwormy.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, Skeletonwormy);
        }
        public void AddMeteorSkull()
        {
            CardInfo METEORSKELAAA = CardManager.New(modPrefix, "MeteorSkull", "Meteor Skull", 1, 1, "A skull crashing down at incredible Speeds");
            METEORSKELAAA.SetCost(0, 3, 4);
            // MeteorStrike.ability is set by AddMeteoriteAbility. The card costs 3 bones and 4
            // energy.
            METEORSKELAAA.AddAbilities(MeteorStrike.ability);
            METEORSKELAAA.SetPortrait(Tools.LoadTexture("MeteoriteSkull"));
            METEORSKELAAA.SetEmissivePortrait(Tools.LoadTexture("MeteoriteSkull_e"));
            METEORSKELAAA.AddMetaCategories(CardMetaCategory.TraderOffer, CardMetaCategory.ChoiceNode, GrimoraPlugin.GrimoraChoiceNode);
            METEORSKELAAA.SetDefaultPart1Card();
            METEORSKELAAA.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, METEORSKELAAA);
        }
        public void AddMoxPupil()
        {
            // The Pupil is a free 1/1 with Gem Dependant, and it appears twice in each of the
            // three starter decks below.
            CardInfo SkeletonPupilAAAAAAAAAAAAA = CardManager.New(modPrefix, "MoxPupil", "Pupil", 1, 1, "One of his students. Most don't last long before they end up here.");
            SkeletonPupilAAAAAAAAAAAAA.SetCost(0, 0, 0);
            SkeletonPupilAAAAAAAAAAAAA.AddAbilities(Ability.GemDependant);
            SkeletonPupilAAAAAAAAAAAAA.SetPortrait(Tools.LoadTexture("MoxPupil"));            
            SkeletonPupilAAAAAAAAAAAAA.SetPixelPortrait(Tools.LoadTexture("MoxPupilPixel"));
            SkeletonPupilAAAAAAAAAAAAA.SetEmissivePortrait(Tools.LoadTexture("MoxPupil_e"));
            SkeletonPupilAAAAAAAAAAAAA.AddMetaCategories(CardMetaCategory.TraderOffer, CardMetaCategory.ChoiceNode, GrimoraPlugin.GrimoraChoiceNode);
            SkeletonPupilAAAAAAAAAAAAA.SetDefaultPart1Card();
            SkeletonPupilAAAAAAAAAAAAA.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, SkeletonPupilAAAAAAAAAAAAA);
        }
        public void AddMoxDactyl()
        {
            // Gem costs go in the fourth SetCost argument as a list. The collection expression
            // [GemType.Orange] builds a one-element list, so the Moxdactyl costs one Orange gem
            // and nothing else.
            CardInfo baseinfo = CardManager.New(modPrefix, "MoxDactyl", "Moxdactyl", 2, 1, "A once extinct skeleton, brought back to life with the power of orange gems.").SetCost(0,0,0,[GemType.Orange]);
            var orangecardbase = baseinfo.SetPortrait(Tools.LoadTexture("Orange"));
            orangecardbase.SetPixelPortrait(Tools.LoadTexture("MoxDactylPixel"));
            orangecardbase.SetEmissivePortrait(Tools.LoadTexture("Orange_e"));
            CardInfo OrangeclassicSkeleton = orangecardbase.AddAbilities(Ability.Flying);
            orangecardbase.AddMetaCategories(CardMetaCategory.TraderOffer, CardMetaCategory.ChoiceNode, GrimoraPlugin.GrimoraChoiceNode);
            orangecardbase.SetDefaultPart1Card();
            orangecardbase.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, OrangeclassicSkeleton);
        }
        public void AddCircleTemple()
        {
            // The three temples are all 0/3, and each pairs a second sigil with a Gain Gem sigil
            // of its own colour. The Blue Temple costs 2 energy, while the Orange and Green
            // Temples cost 3 bones and 4 energy.
            CardInfo encounterTemple1Undead = CardManager.New(modPrefix, "CircleTemple", "Blue Temple", 0, 3, "Temple used to channel the power of Blue Moxes.");
            encounterTemple1Undead.SetCost(0, 0, 2);
            encounterTemple1Undead.AddAbilities((Ability)52, Ability.GainGemBlue);
            encounterTemple1Undead.SetPortrait(Tools.LoadTexture("CircleTemple"));   
            encounterTemple1Undead.SetPixelPortrait(Tools.LoadTexture("CircleTemplePixel"));
            encounterTemple1Undead.SetEmissivePortrait(Tools.LoadTexture("CircleTemple_e"));
            encounterTemple1Undead.AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer, GrimoraPlugin.GrimoraChoiceNode);
            encounterTemple1Undead.SetDefaultPart1Card();
            encounterTemple1Undead.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, encounterTemple1Undead);
        }
        public void AddDiamondTemple()
        {
            CardInfo encounterTemple2Undead = CardManager.New(modPrefix, "DiamondTemple", "Orange Temple", 0, 3, "Temple used to channel the power of Orange Moxes.");
            encounterTemple2Undead.SetCost(0, 3, 4);
            encounterTemple2Undead.AddAbilities((Ability)12, Ability.GainGemOrange);
            encounterTemple2Undead.SetPortrait(Tools.LoadTexture("DiamondTemple"));
            encounterTemple2Undead.SetPixelPortrait(Tools.LoadTexture("DiamondTemplePixel"));
            encounterTemple2Undead.SetEmissivePortrait(Tools.LoadTexture("DiamondTemple_e"));
            encounterTemple2Undead.AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer, GrimoraPlugin.GrimoraChoiceNode);
            encounterTemple2Undead.SetDefaultPart1Card();
            encounterTemple2Undead.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, encounterTemple2Undead);
        }
        public void AddTriangleTemple()
        {
            CardInfo encounterTemple3Undead = CardManager.New(modPrefix, "TriangleTemple", "Green Temple", 0, 3, "Temple used to channel the power of Green Moxes.");
            encounterTemple3Undead.SetCost(0, 3, 4);
            // The Green Temple pairs Buff Gems with Gain Gem Green.
            encounterTemple3Undead.AddAbilities(Ability.BuffGems, Ability.GainGemGreen);
            encounterTemple3Undead.SetPortrait(Tools.LoadTexture("TriangleTemple"));
            encounterTemple3Undead.SetPixelPortrait(Tools.LoadTexture("TriangleTemplePixel"));
            encounterTemple3Undead.SetEmissivePortrait(Tools.LoadTexture("TriangleTemple_e"));
            encounterTemple3Undead.AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer, GrimoraPlugin.GrimoraChoiceNode);
            encounterTemple3Undead.SetDefaultPart1Card();
            encounterTemple3Undead.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, encounterTemple3Undead);
        }
        public void AddCircleUnit()
        {
            // Exploding Skeleton is a 1/2 for one Blue gem. It takes LitFuse from the Grimora mod,
            // which is already registered because that mod loads first, together with Gem
            // Dependant.
            CardInfo Circleunit = CardManager.New(modPrefix, "CircleUnit", "Exploding Skeleton", 1, 2, "An unexperienced Skeleton attempting to use a blue Mox... Poor soul will not last long.").SetCost(0, 0, 0, [GemType.Blue]);
            CardInfo Circleunit1 = Circleunit.SetPortrait(Tools.LoadTexture("CircleUnit"));
            var CircleUnitBase = Circleunit1.SetEmissivePortrait(Tools.LoadTexture("CircleUnit_e"));
            CircleUnitBase.AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer, GrimoraPlugin.GrimoraChoiceNode);
            CardInfo CircleUnit = CircleUnitBase.AddAbilities(GrimoraMod.LitFuse.ability, Ability.GemDependant);
            CircleUnit.SetDefaultPart1Card();
            CircleUnit.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, CircleUnit);
        }
        public void AddDiamondUnit()
        {
            // Recurring Skeleton is a 1/1 for one Orange gem with Gem Dependant and a second sigil
            // given as a raw number.
            CardInfo diamondUnit = CardManager.New(modPrefix, "DiamondUnit", "Recurring Skeleton", 1, 1, "a Skeleton seemingly unable to die.").SetCost(0, 0, 0, [GemType.Orange]);
            var DiamondUnit1 = diamondUnit.SetPortrait(Tools.LoadTexture("DiamondNecromancedUnit"));
            DiamondUnit1.SetPixelPortrait(Tools.LoadTexture("DiamonUnitPixel"));
            var DiamondUnit2 = DiamondUnit1.SetEmissivePortrait(Tools.LoadTexture("DiamondNecromancedUnit_e"));
            DiamondUnit2.AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer, GrimoraPlugin.GrimoraChoiceNode);
            CardInfo DiamondUnit = DiamondUnit2.AddAbilities((Ability)14, Ability.GemDependant);
            DiamondUnit.SetDefaultPart1Card();
            DiamondUnit.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, DiamondUnit);
        }
        public void AddDiamondPhantom()
        {
            CardInfo diamondPhantom = CardManager.New(modPrefix, "DiamondPhantom", "Ghostly Phantom", 2, 1, "a flying Creature whose face ressembles a Skull.").SetCost(0, 0, 0, [GemType.Orange]);
            CardInfo DiamondPhantom1 = diamondPhantom.SetPortrait(Tools.LoadTexture("DiamondPhantom"));
            var DiamondPhantom2 = DiamondPhantom1.SetEmissivePortrait(Tools.LoadTexture("DiamondPhantom_e"));
            DiamondPhantom2.AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer, GrimoraPlugin.GrimoraChoiceNode);
            CardInfo DiamondPhantom = DiamondPhantom2.AddAbilities(Ability.Flying);
            DiamondPhantom.SetDefaultPart1Card();
            DiamondPhantom.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, DiamondPhantom);
        }
        public void AddTriangleUnit()
        {
            // Costs 2 bones plus one Green gem. ShieldSkeletons.ability must already have been set
            // by AddShieldGemDependantAbility.
            CardInfo triangleUnit = CardManager.New(modPrefix, "TriangleUnit", "Skeleton Protector", 0, 3, "A Skeleton using the power of green moxes to protect Skeletons.").SetCost(0, 2, 0, [GemType.Green]);
            var tri1 = triangleUnit.SetPortrait(Tools.LoadTexture("TriangleUnit"));
            tri1.SetPixelPortrait(Tools.LoadTexture("TriangleUnitPixel"));
            var tri2 = tri1.SetEmissivePortrait(Tools.LoadTexture("TriangleUnit_e"));
            tri2.AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer, GrimoraPlugin.GrimoraChoiceNode);
            CardInfo triangleUnitWindowed = tri2.AddAbilities(ShieldSkeletons.ability, Ability.GemDependant);
            triangleUnitWindowed.SetDefaultPart1Card();
            triangleUnitWindowed.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, triangleUnitWindowed);
        }
        public void AddDiamondNecromancedUnit()
        {
            // Costs one Orange gem plus 2 energy and carries Death Shield and Bone Digger.
            CardInfo diamondUnitNecromanced = CardManager.New(modPrefix, "DiamondNecromancedUnit", "Necromanced Skeleton", 1, 1, "Once brittle Skeleton brought back to life without brittle bones.").SetCost(0, 0, 2, [GemType.Orange]);
            var DiamondUnitNecromanced1 = diamondUnitNecromanced.SetPortrait(Tools.LoadTexture("DiamondUnit"));
            var DiamondUnitNecromanced2 = DiamondUnitNecromanced1.SetEmissivePortrait(Tools.LoadTexture("DiamondUnit_e"));
            DiamondUnitNecromanced2.AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer, GrimoraPlugin.GrimoraChoiceNode);
            CardInfo DiamondUnitNecromanced = DiamondUnitNecromanced2.AddAbilities(Ability.DeathShield, Ability.BoneDigger);
            DiamondUnitNecromanced.SetDefaultPart1Card();
            DiamondUnitNecromanced.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, DiamondUnitNecromanced);
        }
        public void AddHandSkull()
        {
            CardInfo HandSkully = CardManager.New(modPrefix, "HandSkull", "Hand Skull", 1, 1, "a Skull being held up by an Arm, it has a tendency to scream with such a high frequency that it hurts others around it.");
            HandSkully.SetCost(0, 4, 0);
            HandSkully.SetPortrait(Tools.LoadTexture("HandSkull"));
            HandSkully.SetEmissivePortrait(Tools.LoadTexture("HandSkull_e"));
            HandSkully.AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer, GrimoraPlugin.GrimoraChoiceNode);
            // AreaOfEffectStrike is not registered in this class. The Grimora mod is a hard
            // dependency that BepInEx loads first, so its ID is available here.
            CardInfo AOEAttacker = HandSkully.AddAbilities(AreaOfEffectStrike.ability);
            AOEAttacker.SetDefaultPart1Card();
            AOEAttacker.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, AOEAttacker);
        }
        public void AddHealingGem()
        {
            // Healing Gem is a 1/1 for one Green gem carrying SideHealing, which
            // AddSideHealerAbility registers.
            CardInfo HealingAbility = CardManager.New(modPrefix, "HealingGem", "Healing Gem", 1, 1, "One of the mystical moxes, altough this one seems to heal creatures.").SetCost(0,0,0,[GemType.Green]);
            var HealingAbility1 = HealingAbility.SetPortrait(Tools.LoadTexture("HealingGem"));
            var HealingAbility2 = HealingAbility1.SetEmissivePortrait(Tools.LoadTexture("HealingGem_e"));
            HealingAbility2.AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer, GrimoraPlugin.GrimoraChoiceNode);
            CardInfo HealingAbility3 = HealingAbility2.AddAbilities(SideHealing.ability);
            HealingAbility3.SetDefaultPart1Card();
            HealingAbility3.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, HealingAbility3);
        }
        public void AddBlueSkeleton()
        {
            // Blue Skeleton is a 0/2 for one Blue gem with Gems Draw.
            CardInfo bluecardbase = CardManager.New(modPrefix, "BlueSkelly", "Blue Skeleton", 0, 2, "A Skeleton wielding blue gems, capable of turning Moxes into Cards.").SetCost(0, 0, 0, [GemType.Blue]);
            var bluecardbase1 = bluecardbase.SetPortrait(Tools.LoadTexture("BlueSkeleton"));
            bluecardbase1.SetPixelPortrait(Tools.LoadTexture("BlueSkellyPixel"));
            var bluecardbase2 = bluecardbase1.SetEmissivePortrait(Tools.LoadTexture("BlueSkeleton_e"));
            bluecardbase2.AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer, GrimoraPlugin.GrimoraChoiceNode);
            CardInfo BlueProducer = bluecardbase2.AddAbilities(Ability.GemsDraw);
            BlueProducer.SetDefaultPart1Card();
            BlueProducer.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, BlueProducer);
        }
        public void AddOrangeSkeleton()
        {
            CardInfo orangeinfo = CardManager.New(modPrefix, "OrangeSkelly", "Orange Skeleton", 0, 3, "A Skeleton wielding orange gems, strengthening Moxes around it.").SetCost(0, 0, 0, [GemType.Orange]);
            var orangeinfo1 = orangeinfo.SetPortrait(Tools.LoadTexture("OrangeSkeleton"));
            var orangeinfo2 = orangeinfo1.SetEmissivePortrait(Tools.LoadTexture("OrangeSkeleton_e"));
            orangeinfo2.AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer, GrimoraPlugin.GrimoraChoiceNode);
            // Orange Skeleton is a 0/3 for one Orange gem with Buff Gems.
            CardInfo OrangeProducer = orangeinfo2.AddAbilities(Ability.BuffGems);
            OrangeProducer.SetDefaultPart1Card();
            OrangeProducer.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, OrangeProducer);
        }
        public void AddGreenSkeleton()
        {
            CardInfo Greenbasecard = CardManager.New(modPrefix, "GreenSkelly", "Green Skeleton", 0, 2, "A Skeleton wielding green gems, using the Power of green Gems to attack.").SetCost(0, 0, 0, [GemType.Green]);
            var Greenbasecard1 = Greenbasecard.SetPortrait(Tools.LoadTexture("GreenSkeleton"));
            Greenbasecard1.SetPixelPortrait(Tools.LoadTexture("GreenSkellyPixel"));
            var Greenbasecard2 = Greenbasecard1.SetEmissivePortrait(Tools.LoadTexture("GreenSkeleton_e"));
            Greenbasecard2.AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer, GrimoraPlugin.GrimoraChoiceNode);
            // Green Skeleton's attack comes from the GreenGems special stat icon and the GreenMage
            // special ability instead of a printed value, which is why its base attack is 0.
            CardInfo Greenfinal = Greenbasecard2.AddSpecialAbilities(SpecialTriggeredAbility.GreenMage);
            Greenfinal.SetStatIcon(SpecialStatIcon.GreenGems);
            Greenfinal.SetDefaultPart1Card();
            Greenfinal.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, Greenfinal);
        }
        public void AddTripleMoxSkelly()
        {
            // Costs 4 bones and 3 energy with no gem. It carries Gain Gem Triple and, like Frost
            // Spirit, is offered only as a rare.
            CardInfo TriMox = CardManager.New(modPrefix, "TriMoxSkelly", "Magnus Skeleton", 0, 1, "a Mystical Skeleton capable of channeling the power of all three Gems.").SetCost(0, 4, 3);
            var Moxy1 = TriMox.SetPortrait(Tools.LoadTexture("TripleMox"));
            var Moxy2 = Moxy1.SetEmissivePortrait(Tools.LoadTexture("TripleMox_e"));
            Moxy2.AddAppearances(CardAppearanceBehaviour.Appearance.RareCardBackground);
            Moxy2.AddMetaCategories(CardMetaCategory.Rare, GrimoraPlugin.GrimoraChoiceNode);
            CardInfo MagnusSkelly = Moxy2.AddAbilities(Ability.GainGemTriple);
            MagnusSkelly.SetDefaultPart1Card();
            MagnusSkelly.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, MagnusSkelly);
        }
        public void AddGhoul()
        {
            // The card is registered as Grimmificcus_Shade, but _AddCards logs it as Ghoul because
            // the log name comes from the method name.
            CardInfo BaseGhoul = CardManager.New(modPrefix, "Shade", "Shade", 1, 3, "Each of us leaves an imprint of something when we die. A stain on the world.").SetCost(0, 0, 0, [GemType.Green]);
            CardInfo BaseGhoul1 = BaseGhoul.SetPortrait(Tools.LoadTexture("Ghoul"));
            var BaseGhoul2 = BaseGhoul1.SetEmissivePortrait(Tools.LoadTexture("Ghoul_e"));
            BaseGhoul2.AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer, GrimoraPlugin.GrimoraChoiceNode);
            CardInfo UndeadPlaguebearer = BaseGhoul2.AddAbilities((Ability)83, (Ability)34);
            UndeadPlaguebearer.SetDefaultPart1Card();
            UndeadPlaguebearer.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, UndeadPlaguebearer);
        }
        public void AddSkeleton1()
        {
            // The three Mox Skeletons are free 1/1 Uncuttable cards with no meta categories and no
            // temple, so neither offers nor the encounter pool include them. In this class they
            // are reached only through the name lookups in AddToEncounter's themed lists.
            CardInfo BaseMoxSkeleton1 = CardManager.New(modPrefix, "SkeletonBlue", "Mox Skeleton", 1, 1, "Blue Gem.").SetCost(0, 0, 0).SetPortrait(Tools.LoadTexture("MoxSkeleton_B")).SetEmissivePortrait(Tools.LoadTexture("MoxSkeleton_Blue")).AddTraits(Trait.Uncuttable);
            BaseMoxSkeleton1.AddAbilities((Ability)35, Ability.GainGemBlue);
            CardManager.Add(modPrefix, BaseMoxSkeleton1);
        }
        public void AddSkeleton2()
        {
            CardInfo BaseMoxSkeleton2 = CardManager.New(modPrefix, "SkeletonGreen", "Mox Skeleton", 1, 1, "Green Gem.").SetCost(0, 0, 0).SetPortrait(Tools.LoadTexture("MoxSkeleton_G")).SetEmissivePortrait(Tools.LoadTexture("MoxSkeleton_Green")).AddTraits(Trait.Uncuttable);
            BaseMoxSkeleton2.AddAbilities((Ability)35, Ability.GainGemGreen);
            CardManager.Add(modPrefix, BaseMoxSkeleton2);
        }
        public void AddSkeleton3()
        {
            CardInfo BaseMoxSkeleton3 = CardManager.New(modPrefix, "SkeletonOrange", "Mox Skeleton", 1, 1, "Orange Gem.").SetCost(0, 0, 0).SetPortrait(Tools.LoadTexture("MoxSkeleton_O")).SetEmissivePortrait(Tools.LoadTexture("MoxSkeleton_Orange")).AddTraits(Trait.Uncuttable);
            BaseMoxSkeleton3.AddAbilities((Ability)35, Ability.GainGemOrange);
            CardManager.Add(modPrefix, BaseMoxSkeleton3);
        }
        public void AddGourDemon()
        {
            CardInfo BaseGourMageDemon = CardManager.New(modPrefix, "GourDemon", "Gluttonous Demon", 0, 2, "The Gluttonous Demon,having been powered up by a green gem, it is always out to eat more.").SetCost(0, 0, 0, [GemType.Green]);
            CardInfo BaseGourMageDemon1 = BaseGourMageDemon.SetPortrait(Tools.LoadTexture("GourMageDemon"));
            var BaseGourMageDemon2 = BaseGourMageDemon1.SetEmissivePortrait(Tools.LoadTexture("GourMageDemon_e"));
            BaseGourMageDemon2.AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer, GrimoraPlugin.GrimoraChoiceNode);
            // Gluttonous Demon is a 0/2 for one Green gem with Prevent Attack.
            CardInfo GourMageDemon = BaseGourMageDemon2.AddAbilities(Ability.PreventAttack);
            GourMageDemon.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, GourMageDemon);
        }
        public void AddGemNecromancer()
        {
            CardInfo GemNecroMancer = CardManager.New(modPrefix, "GemNecromancer", "Necromancer", 1, 2, "Magician using forbidden Magic to bring back Skeletons and infuse them with Magic");
            // Costs 6 bones plus 2 energy. GemRevive must already have been set by
            // AddGemNecroAbility.
            GemNecroMancer.SetCost(0, 6, 2);
            GemNecroMancer.SetPortrait(Tools.LoadTexture("GemNecromancer"));
            GemNecroMancer.SetEmissivePortrait(Tools.LoadTexture("GemNecromancer_e"));
            GemNecroMancer.AddAppearances(CardAppearanceBehaviour.Appearance.RareCardBackground);
            GemNecroMancer.AddMetaCategories(CardMetaCategory.Rare, GrimoraPlugin.GrimoraChoiceNode);
            CardInfo NecroMancer = GemNecroMancer.AddAbilities(GemRevive.ability);
            NecroMancer.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, NecroMancer);
        }
        public void AddBabaYaga()
        {
            // Baba Yaga costs one Orange gem and is marked rare three ways: the rare background,
            // the Rare category and SetRare. It carries EvilHag.
            CardInfo WinterMask = CardManager.New(modPrefix, "BabaYaga", "Baba Yaga", 1, 2, "Magician using forbidden Magic to bring back Skeletons and infuse them with Magic").SetCost(0, 0, 0, [GemType.Orange]);
            CardInfo WinterMask1 = WinterMask.SetPortrait(Tools.LoadTexture("BabaYaga"));
            var WinterMask2 = WinterMask1.SetEmissivePortrait(Tools.LoadTexture("BabaYaga_e"));
            WinterMask2.AddAppearances(CardAppearanceBehaviour.Appearance.RareCardBackground);
            WinterMask2.AddMetaCategories(CardMetaCategory.Rare, GrimoraPlugin.GrimoraChoiceNode);
            WinterMask2.SetRare();
            CardInfo BabaYaga = WinterMask2.AddAbilities(EvilHag.ability);
            BabaYaga.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, BabaYaga);
        }
        public void AddOrlu()
        {
            // The gem list holds Blue and Orange, so the card needs both gems. It carries
            // DrawCardOnKill.
            CardInfo MasterOrlu1 = CardManager.New(modPrefix, "MasterOrlu", "Master Orlu", 1, 2, "Magician using forbidden Magic to bring back Skeletons and infuse them with Magic").SetCost(0, 0, 0, [GemType.Blue,GemType.Orange]);
            var MasterOrlu2 = MasterOrlu1.SetPortrait(Tools.LoadTexture("MasterOrlu"));
            var MasterOrlu3 = MasterOrlu2.SetEmissivePortrait(Tools.LoadTexture("MasterOrlu_e"));
            MasterOrlu3.AddAppearances(CardAppearanceBehaviour.Appearance.RareCardBackground);
            MasterOrlu3.AddMetaCategories(CardMetaCategory.Rare, GrimoraPlugin.GrimoraChoiceNode);
            CardInfo MasterOrlu4 = MasterOrlu3.AddAbilities(DrawCardOnKill.ability);
            MasterOrlu4.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, MasterOrlu4);
        }
        public void AddBleene()
        {
            // The gem list holds Green and Blue. It carries DrawDeckAndSide, which draws from both
            // the main deck and the side deck.
            CardInfo MasterBleene1 = CardManager.New(modPrefix, "MasterBleene", "Master Bleene", 1, 2, "Magician using forbidden Magic to bring back Skeletons and infuse them with Magic").SetCost(0, 0, 0, [GemType.Green, GemType.Blue]);
            var MasterBleene2 = MasterBleene1.SetPortrait(Tools.LoadTexture("MasterBleene"));
            var MasterBleene3 = MasterBleene2.SetEmissivePortrait(Tools.LoadTexture("MasterBleene_e"));
            MasterBleene3.AddAppearances(CardAppearanceBehaviour.Appearance.RareCardBackground);
            MasterBleene3.AddMetaCategories(CardMetaCategory.Rare, GrimoraPlugin.GrimoraChoiceNode);
            CardInfo MasterBleene4 = MasterBleene3.AddAbilities(DrawDeckAndSide.ability);
            MasterBleene4.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, MasterBleene4);
        }
        public void AddGoranj()
        {
            // Master Goranj is the strongest master at 4/2 and needs Green and Orange gems. It
            // carries only Gem Dependant.
            CardInfo MasterGoranj1 = CardManager.New(modPrefix, "MasterGoranj", "Master Goranj", 4, 2, "Magician using forbidden Magic to bring back Skeletons and infuse them with Magic").SetCost(0, 0, 0, [GemType.Green, GemType.Orange]);
            var MasterGoranj2 = MasterGoranj1.SetPortrait(Tools.LoadTexture("MasterGoranj"));
            var MasterGoranj3 = MasterGoranj2.SetEmissivePortrait(Tools.LoadTexture("MasterGoranj_e"));
            MasterGoranj3.AddAppearances(CardAppearanceBehaviour.Appearance.RareCardBackground);
            MasterGoranj3.AddMetaCategories(CardMetaCategory.Rare, GrimoraPlugin.GrimoraChoiceNode);
            CardInfo MasterGoranj4 = MasterGoranj3.AddAbilities(Ability.GemDependant);
            MasterGoranj4.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, MasterGoranj4);
        }
        public void AddMorphMage()
        {
            // Morph Mage has an empty description and takes GrimoraRandomAbility from the Grimora
            // mod. It is offered through ChoiceNode and GrimoraChoiceNode but not TraderOffer, as
            // are the other mages below.
            CardInfo MoxMXSMagee1 = CardManager.New(modPrefix, "MorphMage", "Morph Mage", 1, 1, "").SetCost(0,0,0,[GemType.Blue]);
            var MoxMXSMage2 = MoxMXSMagee1.SetPortrait(Tools.LoadTexture("MorphMage"));
            MoxMXSMage2.SetPixelPortrait(Tools.LoadTexture("MorphMagePixel"));
            var MoxMXSMage3 = MoxMXSMage2.SetEmissivePortrait(Tools.LoadTexture("MorphMage_e"));
            MoxMXSMage3.AddMetaCategories(CardMetaCategory.ChoiceNode, GrimoraPlugin.GrimoraChoiceNode);
            CardInfo MoxMXSMage = MoxMXSMage3.AddAbilities(GrimoraRandomAbility.ability);
            MoxMXSMage.SetDefaultPart1Card();
            MoxMXSMage.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, MoxMXSMage);
        }
        public void AddMerMage()
        {
            CardInfo MoxMMermage = CardManager.New(modPrefix, "Mermage", "Mermage", 1, 1, "").SetCost(0, 0, 0, [GemType.Blue]);
            var Mermage2 = MoxMMermage.SetPortrait(Tools.LoadTexture("MerMage"));
            var Mermage3 = Mermage2.SetEmissivePortrait(Tools.LoadTexture("MerMage_e"));
            Mermage3.AddMetaCategories(CardMetaCategory.ChoiceNode, GrimoraPlugin.GrimoraChoiceNode);
            CardInfo MoxMMermage2 = Mermage3.AddAbilities(Ability.TailOnHit);
            MoxMMermage2.SetDefaultPart1Card();
            MoxMMermage2.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, MoxMMermage2);
        }
        public void AddDruid()
        {
            CardInfo MoxDruid = CardManager.New(modPrefix, "Druid", "Druid", 1, 1, "").SetCost(0, 0, 0, [GemType.Green]);
            var MoxDruid2 = MoxDruid.SetPortrait(Tools.LoadTexture("Druid"));
            var MoxDruid3 = MoxDruid2.SetEmissivePortrait(Tools.LoadTexture("Druid_e"));
            MoxDruid3.AddMetaCategories(CardMetaCategory.ChoiceNode, GrimoraPlugin.GrimoraChoiceNode);
            // DruidAbility.ability is set by AddDruidAbility before this builder runs.
            CardInfo MoxDruid4 = MoxDruid3.AddAbilities(DruidAbility.ability);
            MoxDruid4.SetDefaultPart1Card();
            MoxDruid4.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, MoxDruid4);
        }
        public void AddRageMage()
        {
            CardInfo RageMage1 = CardManager.New(modPrefix, "RageMage", "Rage Mage", 0, 4, "").SetCost(0, 0, 0, [GemType.Orange]);
            var RageMage2 = RageMage1.SetPortrait(Tools.LoadTexture("RageMage"));
            var RageMage3 = RageMage2.SetEmissivePortrait(Tools.LoadTexture("RageMage_e"));
            RageMage3.AddMetaCategories(CardMetaCategory.ChoiceNode, GrimoraPlugin.GrimoraChoiceNode);
            // Rage Mage is a 0/4 for one Orange gem. It carries RageAbility, so its attack grows
            // from hits taken rather than from a printed value.
            CardInfo RageMage4 = RageMage3.AddAbilities(RageAbility.ability);
            RageMage4.SetDefaultPart1Card();
            RageMage4.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, RageMage4);
        }
        public void AddMoxswain()
        {
            CardInfo Moxswain1 = CardManager.New(modPrefix, "Moxswain", "Moxswain", 1, 1, "").SetCost(0, 0, 0, [GemType.Orange]);
            var Moxswain2 = Moxswain1.SetPortrait(Tools.LoadTexture("Moxswain"));
            var Moxswain3 = Moxswain2.SetEmissivePortrait(Tools.LoadTexture("Moxswain_e"));
            Moxswain3.AddMetaCategories(CardMetaCategory.ChoiceNode, GrimoraPlugin.GrimoraChoiceNode);
            // Moxswain carries the Hooker sigil registered by AddHookerAbility and costs one
            // Orange gem.
            CardInfo Moxswain4 = Moxswain3.AddAbilities(Hooker.ability);
            Moxswain4.SetDefaultPart1Card();
            Moxswain4.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, Moxswain4);
        }
        public void AddMoxConstruct()
        {
            // Construct is a free 0/1 whose only sigil is the activated MoxConstructor, which is
            // usable by the player only.
            CardInfo MoxConstruct = CardManager.New(modPrefix, "MoxConstruct", "Construct", 0, 1, "");
            MoxConstruct.SetCost(0,0,0);
            MoxConstruct.SetPortrait(Tools.LoadTexture("MoxConstruct"));
            MoxConstruct.SetEmissivePortrait(Tools.LoadTexture("MoxConstruct_e"));
            MoxConstruct.AddMetaCategories(CardMetaCategory.ChoiceNode, GrimoraPlugin.GrimoraChoiceNode);
            CardInfo MoxConstruct1 = MoxConstruct.AddAbilities(MoxConstructor.ability);
            MoxConstruct1.SetDefaultPart1Card();
            MoxConstruct1.temple = CardTemple.Undead;
            CardManager.Add(modPrefix, MoxConstruct1);
        }
        /// <summary>
        /// Each starter deck is five card names: two Pupils plus three cards of one gem colour. The
        /// names must equal prefix_name as built by CardManager.New, so renaming a card's internal
        /// name breaks its deck. The deck sprite is converted from a texture, and the last argument
        /// names the deck.
        /// </summary>
        public void AddStarterDecks()
        {
            // The Orange deck adds Moxdactyl, Recurring Skeleton and Orange Temple to the two
            // Pupils.
            StarterDecks.AddGrimoraStarterdeck(new List<string>()
            {
                "Grimmificcus_MoxPupil",
                "Grimmificcus_MoxPupil",
                "Grimmificcus_MoxDactyl",
                "Grimmificcus_DiamondUnit",
                "Grimmificcus_DiamondTemple"
            }, Tools.ConvertToStarterDeckSprite(Tools.LoadTexture("OrangeDeck")), "OrangeMox");
            // The Blue deck adds Morph Mage, Blue Skeleton and Blue Temple to the two Pupils.
            StarterDecks.AddGrimoraStarterdeck(new List<string>()
            {
                "Grimmificcus_MoxPupil",
                "Grimmificcus_MoxPupil",
                "Grimmificcus_MorphMage",
                "Grimmificcus_BlueSkelly",
                "Grimmificcus_CircleTemple"
            }, Tools.ConvertToStarterDeckSprite(Tools.LoadTexture("BlueDeck")), "BlueMox");
            // The Green deck adds Skeleton Protector, Green Skeleton and Green Temple to the two
            // Pupils.
            StarterDecks.AddGrimoraStarterdeck(new List<string>()
            {
                "Grimmificcus_MoxPupil",
                "Grimmificcus_MoxPupil",
                "Grimmificcus_TriangleUnit",
                "Grimmificcus_GreenSkelly",
                "Grimmificcus_TriangleTemple"
            }, Tools.ConvertToStarterDeckSprite(Tools.LoadTexture("GreenDeck")), "GreenMox");
        }
        /// <summary>
        /// Holds the IDs the API assigns to the five appearance behaviours below. The
        /// RareCardBackground prefix compares a card's appearance list against MoxCardback.
        /// </summary>
        public class CustomAppearences
        {
            public static CardAppearanceBehaviour.Appearance GreenOrangeEmission;

            public static CardAppearanceBehaviour.Appearance OrangeBlueEmission;

            public static CardAppearanceBehaviour.Appearance BlueGreenEmission;

            public static CardAppearanceBehaviour.Appearance TriEmission;

            public static CardAppearanceBehaviour.Appearance MoxCardback;

            /// <summary>
            /// Each Add call registers a behaviour type under the plugin GUID and keeps only the
            /// returned Id. Cards can list these IDs only after this method has run.
            /// </summary>
            public static void Addappearences()
            {
                GreenOrangeEmission = CardAppearanceBehaviourManager.Add(PluginGuid, "GreenOrangeEmission", typeof(GreenOrangeGlow)).Id;
                OrangeBlueEmission = CardAppearanceBehaviourManager.Add(PluginGuid, "OrangeBlueEmission", typeof(OrangeBlueGlow)).Id;
                BlueGreenEmission = CardAppearanceBehaviourManager.Add(PluginGuid, "BlueGreenEmission", typeof(BlueGreenGlow)).Id;
                TriEmission = CardAppearanceBehaviourManager.Add(PluginGuid, "TriEmission", typeof(TriMoxGlow)).Id;
                MoxCardback = CardAppearanceBehaviourManager.Add(PluginGuid, "MoxCardback", typeof(MoxCardback)).Id;
            }
        }
        /// <summary>
        /// Rare and non-rare cards get different gravestone base textures. The same choice is
        /// repeated in BlueGreenGlow and in the RareCardBackground prefix.
        /// </summary>
        public class MoxCardback : CardAppearanceBehaviour
		{
			public override void ApplyAppearance()
			{
                if (base.Card.Info.metaCategories.Contains(CardMetaCategory.Rare))
                {
                    base.Card.renderInfo.baseTextureOverride = Tools.LoadTexture("MoxGraveStoneRare");
                }
                else
                {
                    base.Card.renderInfo.baseTextureOverride = Tools.LoadTexture("MoxGraveStone");
                }
			}
		}
        /// <summary>
        /// Loops the stats layer emission between darkLimeGreen and brightRed. Each half-second
        /// tween's completion callback starts the other one, so the cycle repeats every second
        /// until ResetAppearance stops all tweens on the material.
        /// </summary>
        public class GreenOrangeGlow : CardAppearanceBehaviour
        {
			public override void ApplyAppearance()
			{
				base.Card.renderInfo.forceEmissivePortrait = true;
				// The first tween also targets darkLimeGreen, the colour just set here, so the
				// first half second shows no change before the move to brightRed.
				base.Card.StatsLayer.SetEmissionColor(GameColors.Instance.darkLimeGreen);
				TweenGreenToOrange();
			}

            private void TweenGreenToOrange()
			{
				// The arguments are the shader property _EmissionColor, the end colour, a 0.5
				// second duration, no delay, ease in-out, no loop and no start callback. Next
				// comes the completion callback that starts the next leg, and the final true makes
				// the tween follow the time scale.
				Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.darkLimeGreen, 0.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, TweenOrangeToGreen, true);
			}

            private void TweenOrangeToGreen()
			{
				Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.brightRed, 0.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, TweenGreenToOrange, true);
			}

            /// <summary>
            /// Tween.Stop with the material's instance ID ends whichever leg is running and so
            /// breaks the callback chain; without it the loop would keep going after the reset.
            /// </summary>
            public override void ResetAppearance()
			{
				base.Card.RenderInfo.forceEmissivePortrait = false;
				base.Card.StatsLayer.SetEmissionColor(GameColors.instance.glowSeafoam);
				Tween.Stop(base.Card.StatsLayer.Material.GetInstanceID());
			}
		}
        /// <summary>
        /// Uses the same ping-pong as GreenOrangeGlow, between brightRed and blue. Its first leg
        /// also targets the colour that was just set.
        /// </summary>
        public class OrangeBlueGlow : CardAppearanceBehaviour
        {

            public override void ApplyAppearance()
            {
                base.Card.renderInfo.forceEmissivePortrait = true;
                base.Card.StatsLayer.SetEmissionColor(GameColors.Instance.brightRed);
                TweenOrangeToBlue();
            }

            private void TweenOrangeToBlue()
            {
                Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.brightRed, 0.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, TweenBlueToOrange, true);
            }

            private void TweenBlueToOrange()
            {
                Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.blue, 0.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, TweenOrangeToBlue, true);
            }

            public override void ResetAppearance()
            {
                base.Card.RenderInfo.forceEmissivePortrait = false;
                base.Card.StatsLayer.SetEmissionColor(GameColors.instance.glowSeafoam);
                Tween.Stop(base.Card.StatsLayer.Material.GetInstanceID());
            }
        }
        /// <summary>
        /// Combines MoxCardback's gravestone texture choice with a loop between blue and
        /// darkLimeGreen. ResetAppearance reapplies the texture, so the gravestone stays while the
        /// glow is removed.
        /// </summary>
        public class BlueGreenGlow : CardAppearanceBehaviour
        {
			public override void ApplyAppearance()
			{
                if (base.Card.Info.metaCategories.Contains(CardMetaCategory.Rare))
                {
                    base.Card.renderInfo.baseTextureOverride = Tools.LoadTexture("MoxGraveStoneRare");
                }
                else
                {
                    base.Card.renderInfo.baseTextureOverride = Tools.LoadTexture("MoxGraveStone");
                }
                base.Card.renderInfo.forceEmissivePortrait = true;
				base.Card.StatsLayer.SetEmissionColor(GameColors.Instance.blue);
				TweenBlueToGreen();
			}

            private void TweenBlueToGreen()
			{
				Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.blue, 0.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, TweenGreenToBlue, true);
			}

            private void TweenGreenToBlue()
			{
				Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.darkLimeGreen, 0.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, TweenBlueToGreen, true);
			}

            public override void ResetAppearance()
			{
                if (base.Card.Info.metaCategories.Contains(CardMetaCategory.Rare))
                {
                    base.Card.renderInfo.baseTextureOverride = Tools.LoadTexture("MoxGraveStoneRare");
                }
                else
                {
                    base.Card.renderInfo.baseTextureOverride = Tools.LoadTexture("MoxGraveStone");
                }
                base.Card.RenderInfo.forceEmissivePortrait = false;
				base.Card.StatsLayer.SetEmissionColor(GameColors.instance.glowSeafoam);
				Tween.Stop(base.Card.StatsLayer.Material.GetInstanceID());
			}
		}
        /// <summary>
        /// Cycles through three colours: from brightRed to blue, then to darkLimeGreen, then back
        /// to brightRed. Each leg takes half a second, so one full cycle takes 1.5 seconds.
        /// </summary>
        public class TriMoxGlow: CardAppearanceBehaviour
		{
			public override void ApplyAppearance()
			{
				base.Card.renderInfo.forceEmissivePortrait = true;
				base.Card.StatsLayer.SetEmissionColor(GameColors.Instance.brightRed);
				TriMox();
			}

            private void TriMox()
			{
				Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.blue, 0.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, TriMox2, true);
			}

            private void TriMox2()
			{
				Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.darkLimeGreen, 0.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, TriMox3, true);
			}

            private void TriMox3()
			{
				Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.brightRed, 0.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, TriMox, true);
			}

            public override void ResetAppearance()
			{
				base.Card.RenderInfo.forceEmissivePortrait = false;
				base.Card.StatsLayer.SetEmissionColor(GameColors.instance.glowSeafoam);
				Tween.Stop(base.Card.StatsLayer.Material.GetInstanceID());
			}
		}


        /// <summary>
        /// Holds every Harmony patch of the plugin. Parent and MagParent are created by the scene
        /// setup prefix and used by the boss intro and outro patches, which therefore assume scene
        /// setup has already run in the current scene.
        /// </summary>
        [HarmonyPatch]
        public class Patches
        {
            public static GameObject Parent;
            /// <summary>
            /// Parent of the Magnificus model. Boss intros move it aside, and the outro returns it
            /// to the origin, where it was created.
            /// </summary>
            public static GameObject MagParent;
            [HarmonyPatch(typeof(RareCardBackground), "ApplyAppearance")]
            public class CardAppearanceBehaviourPatch
            {
                /// <summary>
                /// A prefix that returns true lets RareCardBackground.ApplyAppearance run, and one
                /// that returns false skips it. Outside a Grimora mod run it always returns true,
                /// leaving the base game unchanged.
                /// </summary>
                [HarmonyPrefix]
                public static bool CorrectBehaviourForGrimora(ref RareCardBackground __instance)
                {
                    if (GrimoraSaveUtil.IsNotGrimoraModRun)
                    {
                        return true;
                    }

                    // For cards with the MoxCardback appearance, the gravestone albedo is set
                    // directly and the original is skipped, so the rare background is not drawn
                    // over it. If such a card has no gravestone stats layer, nothing is changed,
                    // but the original is still skipped.
                    if (__instance.Card.Info.appearanceBehaviour.Contains(CustomAppearences.MoxCardback))
                    {
                        GravestoneRenderStatsLayer graveStone = __instance.Card.GetComponentInChildren<GravestoneRenderStatsLayer>();
                        if (graveStone != null)
                        {
                            if (__instance.Card.Info.metaCategories.Contains(CardMetaCategory.Rare))
                            {
                                graveStone.Material.SetAlbedoTexture(Tools.LoadTexture("MoxGraveStoneRare"));
                            }
                            else
                            {
                                graveStone.Material.SetAlbedoTexture(Tools.LoadTexture("MoxGraveStone"));
                            }
                        }
                        return false;

                    }
                    // Every other card in a Grimora run gets a black default ability colour before
                    // the original rare background is applied.
                    __instance.Card.renderInfo.defaultAbilityColor = Color.black;
                    return true;
                }
            }

            [HarmonyPatch(typeof(GravestoneRenderStatsLayer), "RenderCard")]
            public static class MoxColoredEmissionsPatch
            {
                /// <summary>
                /// Runs after each gravestone render. The first gem-gaining sigil found, checked
                /// orange, then blue, then green, picks the emission colour, so a card with both
                /// orange and blue glows orange. A card with none of them, such as the Magnus
                /// Skeleton with Gain Gem Triple, keeps the colour the original set.
                /// </summary>
                [HarmonyPostfix]
                public static void ColorEmissionByGem(GravestoneRenderStatsLayer __instance, ref CardRenderInfo info)
                {
                    if (info.baseInfo.Abilities.Contains(Ability.GainGemOrange))
                    {
                        __instance.SetEmissionColor(GameColors.Instance.orange);
                        // Adds the Uncuttable trait to the card's base info whenever a gem-gaining
                        // card is rendered. Update is then called so the new emission colour
                        // shows.
                        info.baseInfo.AddTraits(Trait.Uncuttable);
                        __instance.Update();
                    }
                    else if (info.baseInfo.Abilities.Contains(Ability.GainGemBlue))
                    {
                        __instance.SetEmissionColor(GameColors.Instance.blue);
                        info.baseInfo.AddTraits(Trait.Uncuttable);
                        __instance.Update();
                    }
                    else if (info.baseInfo.Abilities.Contains(Ability.GainGemGreen))
                    {
                        __instance.SetEmissionColor(GameColors.Instance.limeGreen);
                        info.baseInfo.AddTraits(Trait.Uncuttable);
                        __instance.Update();
                    }
                }
            }

            [HarmonyPatch(typeof(GrimoraGameFlowManager), "SceneSpecificInitialization")]
            public static class OnGameFlowManager_patch
            {
                /// <summary>
                /// This prefix returns void, so it never blocks the original scene initialisation.
                /// Each time it runs it creates a fresh set of scenery, three distant wizards, gem
                /// props and the mox drone.
                /// </summary>
                [HarmonyPrefix]
                public static void Prefix()
                {
                    // Both parents start at the origin with no rotation and unit scale, so the
                    // world positions given to Instantiate for their children equal the children's
                    // local positions.
                    Parent = new GameObject("Parent");
                    MagParent = new GameObject("MagParent");
                    // Instantiate with a position, a rotation and a parent places each clone at
                    // that world position under Parent.
                    GameObject targetboi = UnityEngine.Object.Instantiate<GameObject>(ResourceBank.Get<GameObject>("Art/Assets3D/WizardBattle/PracticeMage/ArcheryTarget"), new Vector3(38.2154f, 1.5766f, -43.2963f), Quaternion.Euler(0f, 320f, 0f), Parent.transform);
                    GameObject objectAboveTable = UnityEngine.Object.Instantiate<GameObject>(ResourceBank.Get<GameObject>("Prefabs/FinaleMagnificus/MarbleColumn"), new Vector3(-3.9745f, 4.7718f, 5.4400f), Quaternion.Euler(0f, 240f, 0f),Parent.transform);
                    GameObject wizardBox = UnityEngine.Object.Instantiate<GameObject>(ResourceBank.Get<GameObject>("Prefabs/CabinIndoors/GooWizardBottle"), new Vector3(4.7481f, 5.0057f, 1.6509f), Quaternion.Euler(0f, 300f, 0f), Parent.transform);
                    // The bottle is activated, renamed GooBottle and then deactivated, so it
                    // exists in the scene under that name but stays hidden.
                    wizardBox.SetActive(value: true);
                    wizardBox.name = "GooBottle";
                    wizardBox.SetActive(value: false);
                    GameObject gooplane3D = UnityEngine.Object.Instantiate<GameObject>(ResourceBank.Get<GameObject>("Prefabs/FactoryIndoors/Gooplane3D/GooOrbSpawner"), new Vector3(0.1001f, 1.2882f, 5.2255f), Quaternion.Euler(0f, 300f, 0f), Parent.transform);
                    gooplane3D.SetActive(value: true);
                    GameObject gooplane3D2 = UnityEngine.Object.Instantiate<GameObject>(ResourceBank.Get<GameObject>("Prefabs/FactoryIndoors/Gooplane3D/GooOrbSpawner"), new Vector3(0.1001f, 1.2882f, 5.2255f), Quaternion.Euler(0f, 300f, 0f), Parent.transform);
                    gooplane3D2.SetActive(value: true);
                    gooplane3D.SetActive(value: true);
                    GameObject magniWizard = UnityEngine.Object.Instantiate<GameObject>(ResourceBank.Get<GameObject>("Prefabs/Opponents/Magnificus/MagnificusAnim"), new Vector3(3.3819f, 1.2882f, 5.3819f), Quaternion.Euler(0, 195.4337f, 1.1182f), MagParent.transform);
                    magniWizard.SetActive(value: true);
                    magniWizard.name = "Magnificus";
                    targetboi.SetActive(value: true);
                    objectAboveTable.SetActive(value: true);
                    // The gem props are cloned without a parent at about a tenth of their imported
                    // scale, and no field keeps a reference to them.
                    GameObject moxstone1 = UnityEngine.Object.Instantiate<GameObject>(MoxBundle.LoadAsset<GameObject>("DirtyGemEmerald"));
                    moxstone1.transform.localScale = new Vector3(0.09f, 0.09f, 0.09f);
                    moxstone1.transform.position = new Vector3(37.8863f, 2.3039f, -12.9416f);
                    moxstone1.transform.rotation = Quaternion.Euler(7.7037f, 180.329f, 0f);
                    GameObject moxstone2 = UnityEngine.Object.Instantiate<GameObject>(MoxBundle.LoadAsset<GameObject>("DirtyGemRuby"));
                    moxstone2.transform.localScale = new Vector3(0.09f, 0.09f, 0.09f);
                    moxstone2.transform.position = new Vector3(-47.0881f, 2.2675f, -39.9891f);
                    GameObject moxstone3 = UnityEngine.Object.Instantiate<GameObject>(MoxBundle.LoadAsset<GameObject>("DirtyGemSapphire"));
                    moxstone3.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                    moxstone3.transform.position = new Vector3(-43.9718f, 3.373f, 29.0674f);
                    // These background wizard parents are named with a trailing 2. The outro finds
                    // GooParent, LonelyParent and PikeParent by exact name, so these copies are
                    // never matched or destroyed there.
                    GameObject GooParent = new GameObject("GooParent2");
                    GooParent.transform.position = new Vector3(-75.8400f, 7.7600f, -26.0000f);
                    GooParent.transform.localScale = new Vector3(5f, 5f, 5f);
                    GooParent.transform.rotation = Quaternion.Euler(0, 180f, 0);
                    // Instantiate with only a parent keeps the prefab's local transform, so the
                    // parent's position, 5x scale and 180 degree turn decide where the wizard
                    // stands and how large it is.
                    GameObject GooWizardBad = UnityEngine.Object.Instantiate<GameObject>(GooWizard, GooParent.transform);
                    GameObject LonelyParent = new GameObject("LonelyParent2");
                    LonelyParent.transform.position = new Vector3(30.2500f, 7.4691f, 65.6364f);
                    LonelyParent.transform.localScale = new Vector3(3, 3, 3);
                    LonelyParent.transform.rotation = Quaternion.Euler(0, 180, 0);
                    GameObject LonelyWizardBad = UnityEngine.Object.Instantiate<GameObject>(LonelyWizard, LonelyParent.transform);
                    GameObject PikeParent = new GameObject("PikeParent2");
                    PikeParent.transform.position = new Vector3(39.2100f, 2.4500f, -40f);
                    PikeParent.transform.localScale = new Vector3(5, 5, 5);
                    PikeParent.transform.rotation = Quaternion.Euler(0, 0f, 0);
                    GameObject PikeWizardBad = UnityEngine.Object.Instantiate<GameObject>(PikeWizard, PikeParent.transform);
                    // Unity names clones with a (Clone) suffix, so the drone is renamed
                    // TrueMoxModule to let the intro and outro patches find it as that child of
                    // GameTable. It rests at a height of 0.8758 until an intro raises it.
                    GameObject MoxDrone = UnityEngine.Object.Instantiate<GameObject>(GrimoraMoxDrone, GameObject.Find("GameTable").transform);
                    MoxDrone.transform.position = new Vector3(0.5295f, 0.8758f, 22.4786f);
                    MoxDrone.name = "TrueMoxModule";
                    MoxDrone.AddComponent<GrimoraMoxModule>();
                }
            }

            [HarmonyPatch(typeof(Part1BossOpponent), "IntroSequence")]
            public class IntroPatches
            {
                /// <summary>
                /// This is a Harmony pass-through postfix: its first parameter receives the
                /// original IntroSequence enumerator, and the iterator it returns replaces that
                /// enumerator. The wizard entrance therefore plays first, and the original intro
                /// runs afterwards at the final yield return enumerator.
                /// </summary>
                [HarmonyPostfix]
                public static IEnumerator KayceeIntroPatch(IEnumerator enumerator, EncounterData encounter, Part1BossOpponent __instance)
                {
                    // Raises the drone from a height of 0.8758 to 4.3372 over 3 seconds. The tween
                    // runs on its own while the coroutine continues.
                    GameObject GrimgorMox = GameObject.Find("GameTable").transform.Find("TrueMoxModule").gameObject;
                    Tween.Position(GrimgorMox.transform, new Vector3(0.5295f, 4.3372f, 22.4786f), 3, 0f, null, Tween.LoopType.None, null, null, true);

                    // The boss is identified by the type of the turn manager's special sequencer.
                    // If none of the three types matches, only the drone moves and the original
                    // intro follows.
                    if (Singleton<TurnManager>.Instance.SpecialSequencer is GrimoraModKayceeBossSequencer && Singleton<TurnManager>.Instance.SpecialSequencer != null)
                    {
                        // The name GooParent is the one the outro searches for. Magnificus's
                        // parent drops to a height of -1.2882 over one second, and the wait lets
                        // that finish. The goo wizard then appears with a star backdrop and a
                        // green mox, rises to 6.54 and speaks.
                        GameObject GooParent = new GameObject("GooParent");
                        GooParent.transform.position = new Vector3(4.1310f, 3.4737f, 4.7837f);
                        GooParent.transform.localScale = new Vector3(3, 3, 3);
                        GooParent.transform.rotation = Quaternion.Euler(0, 294.6954f, 1.1182f);
                        Tween.Position(MagParent.transform, new Vector3(3.3819f, -1.2882f, 5.3819f), 1f, 0f, null, Tween.LoopType.None, null, null, true);
                        yield return new WaitForSeconds(1f);
                        GameObject GooWizardGood = UnityEngine.Object.Instantiate<GameObject>(GooWizard, GooParent.transform);
                        GameObject background = UnityEngine.Object.Instantiate<GameObject>(MoxBundle.LoadAsset<GameObject>("StarSurrounding"));
                        GameObject background2 = UnityEngine.Object.Instantiate<GameObject>(MoxBundle.LoadAsset<GameObject>("MoxGreen"), background.transform);
                        Tween.Position(GooParent.transform, new Vector3(3.4982f, 6.5400f, 5.6000f), 1f, 0f, null, Tween.LoopType.None, null, null, true);
                        yield return GooSpeech();
                    }
                    else if (Singleton<TurnManager>.Instance.SpecialSequencer is GrimoraModSawyerBossSequencer && Singleton<TurnManager>.Instance.SpecialSequencer != null)
                    {
                        // The outro finds this wizard by the name LonelyParent; under any other
                        // name it would be left in place after the fight. The backdrop carries a
                        // blue mox.
                        GameObject LonelyParent = new GameObject("LonelyParent");
                        LonelyParent.transform.position = new Vector3(4.1310f, 3.4737f, 4.7837f);
                        LonelyParent.transform.localScale = new Vector3(2, 2, 2);
                        LonelyParent.transform.rotation = Quaternion.Euler(0, 190f, 1.1182f);
                        Tween.Position(MagParent.transform, new Vector3(3.3819f, -1.2882f, 5.3819f), 1f, 0f, null, Tween.LoopType.None, null, null, true);
                        yield return new WaitForSeconds(1f);
                        GameObject LonelyWizardGood = UnityEngine.Object.Instantiate<GameObject>(LonelyWizard, LonelyParent.transform);
                        GameObject background = UnityEngine.Object.Instantiate<GameObject>(MoxBundle.LoadAsset<GameObject>("StarSurrounding"));
                        GameObject background2 = UnityEngine.Object.Instantiate<GameObject>(MoxBundle.LoadAsset<GameObject>("MoxBlue"), background.transform);
                        Tween.Position(LonelyParent.transform, new Vector3(2.9382f, 6.2418f, 4.5745f), 1f, 0f, null, Tween.LoopType.None, null, null, true);
                        yield return LonelySpeech();
                    }
                    else if (Singleton<TurnManager>.Instance.SpecialSequencer is GrimoraModRoyalBossSequencer && Singleton<TurnManager>.Instance.SpecialSequencer != null)
                    {
                        // The pike wizard starts two units lower than the other two wizards, and
                        // the backdrop carries a red mox.
                        GameObject PikeParent = new GameObject("PikeParent");
                        PikeParent.transform.position = new Vector3(4.1310f, 1.4737f, 4.7837f);
                        PikeParent.transform.localScale = new Vector3(3, 3, 3);
                        PikeParent.transform.rotation = Quaternion.Euler(0, 294.6954f, 1.1182f);
                        // For the royal boss, Magnificus is moved to a spot beside the wizard
                        // rather than dropped below the table.
                        Tween.Position(MagParent.transform, new Vector3(2.5982f, 3.7855f, 3.1764f), 1f, 0f, null, Tween.LoopType.None, null, null, true);
                        yield return new WaitForSeconds(1f);
                        GameObject PikeWizardGood = UnityEngine.Object.Instantiate<GameObject>(PikeWizard, PikeParent.transform);
                        GameObject background = UnityEngine.Object.Instantiate<GameObject>(MoxBundle.LoadAsset<GameObject>("StarSurrounding"));
                        GameObject background2 = UnityEngine.Object.Instantiate<GameObject>(MoxBundle.LoadAsset<GameObject>("MoxRed"), background.transform);
                        Tween.Position(PikeParent.transform, new Vector3(3.0946f, 4.0127f, 2.7982f), 1f, 0f, null, Tween.LoopType.None, null, null, true);
                        yield return PikeSpeech();
                    }
                    yield return enumerator;
                }
                /// <summary>
                /// Shows the line until the player gives input and then waits two more seconds. The
                /// intro coroutine waits for both before the original intro continues.
                /// </summary>
                public static IEnumerator GooSpeech()
                {
                    yield return Singleton<TextDisplayer>.Instance.ShowUntilInput(StringExtensions.LimeGreen("Master, I will not disappoint you!"), -2.5f, 0.5f, Emotion.Curious);
                    yield return new WaitForSeconds(2f);
                }
                public static IEnumerator LonelySpeech()
                {
                    yield return Singleton<TextDisplayer>.Instance.ShowUntilInput(StringExtensions.Blue("Amazing! Finally some   S T I M U L A T I O N"), -2.5f, 0.5f, Emotion.Curious);
                    yield return new WaitForSeconds(2f);
                }
                public static IEnumerator PikeSpeech()
                {
                    yield return Singleton<TextDisplayer>.Instance.ShowUntilInput(StringExtensions.Orange("Hmph! You wouldn't know how to fight if your life- wait... Uh... ship depended on it!"), -2.5f, 0.5f, Emotion.Curious);
                    yield return new WaitForSeconds(2f);
                }
            }

            [HarmonyPatch(typeof(Part1BossOpponent), "LifeLostSequence")]
            public class KayceeOutroPatches
            {
                /// <summary>
                /// Uses the same pass-through shape, so the wizard exit runs before the original
                /// life-lost sequence. Everything here acts only when NumLives is zero or less,
                /// that is, once the boss has no lives left.
                /// </summary>
                [HarmonyPostfix]
                public static IEnumerator KayceeOutroPatch(IEnumerator enumerator, Part1BossOpponent __instance)
                {
                    if (!(__instance.NumLives > 0))
                    {
                        // Lowers the drone back to its resting height of 0.8758 over 1.5 seconds.
                        GameObject GrimgorMox = GameObject.Find("GameTable").transform.Find("TrueMoxModule").gameObject;
                        Tween.Position(GrimgorMox.transform, new Vector3(0.5295f, 0.8758f, 22.4786f), 1.5f, 0f, null, Tween.LoopType.None, null, null, true);
                    }
                    // The wizard present is identified by finding its parent by exact name. Each
                    // boss intro creates only one of GooParent, LonelyParent or PikeParent, so at
                    // most one branch applies.
                    if (UnityObjectExtensions.IsNotNull(GameObject.Find("GooParent")) && !(__instance.NumLives > 0))
                    {
                        GameObject GooParent = GameObject.Find("GooParent");
                        // The backdrop is found by its clone name: Unity appends (Clone) to the
                        // instantiated StarSurrounding, so this string has to follow the bundle
                        // asset's name.
                        GameObject background = GameObject.Find("StarSurrounding(Clone)");
                        yield return Singleton<TextDisplayer>.Instance.ShowUntilInput(StringExtensions.LimeGreen("Master, I have disappointed you! :("), -2.5f, 0.5f, Emotion.Curious);
                        Tween.Position(GooParent.transform, new Vector3(3.3819f, 1.2882f, 10f), 1f, 0f, null, Tween.LoopType.None, null, null, true);
                        yield return new WaitForSeconds(1f);
                        // Destroying the backdrop also removes the mox model cloned under it, and
                        // destroying the parent removes the wizard beneath it.
                        UnityEngine.Object.Destroy(background);
                        UnityEngine.Object.Destroy(GooParent);
                        // MagParent returns to the origin, its creation position, which puts
                        // Magnificus back where scene setup placed him.
                        Tween.Position(MagParent.transform, new Vector3(0f, 0f, 0f), 1f, 0f, null, Tween.LoopType.None, null, null, true);
                    }
                    else if (UnityObjectExtensions.IsNotNull(GameObject.Find("LonelyParent")) && !(__instance.NumLives > 0))
                    {
                        GameObject LonelyParent = GameObject.Find("LonelyParent");
                        GameObject background = GameObject.Find("StarSurrounding(Clone)");
                        yield return Singleton<TextDisplayer>.Instance.ShowUntilInput(StringExtensions.Blue("Do I Really have to go back to the Dark void???"), -2.5f, 0.5f, Emotion.Curious);
                        Tween.Position(LonelyParent.transform, new Vector3(3.3819f, 1.2882f, 10f), 1f, 0f, null, Tween.LoopType.None, null, null, true);
                        yield return new WaitForSeconds(1f);
                        UnityEngine.Object.Destroy(background);
                        UnityEngine.Object.Destroy(LonelyParent);
                        Tween.Position(MagParent.transform, new Vector3(0f, 0f, 0f), 1f, 0f, null, Tween.LoopType.None, null, null, true);
                    }
                    else if (UnityObjectExtensions.IsNotNull(GameObject.Find("PikeParent")) && !(__instance.NumLives > 0))
                    {
                        GameObject PikeParent = GameObject.Find("PikeParent");
                        GameObject background = GameObject.Find("StarSurrounding(Clone)");
                        yield return Singleton<TextDisplayer>.Instance.ShowUntilInput(StringExtensions.Orange("Hmph! You have shown that you are stronger than me!"), -2.5f, 0.5f, Emotion.Curious);
                        Tween.Position(PikeParent.transform, new Vector3(3.3819f, 1.2882f, 10f), 1f, 0f, null, Tween.LoopType.None, null, null, true);
                        yield return new WaitForSeconds(1f);
                        UnityEngine.Object.Destroy(background);
                        UnityEngine.Object.Destroy(PikeParent);
                        Tween.Position(MagParent.transform, new Vector3(0f, 0f, 0f), 1f, 0f, null, Tween.LoopType.None, null, null, true);
                    }
                    yield return enumerator;
                }


            }


            [HarmonyPatch(typeof(Opponent), "IntroSequence")]
            public class IntroPatch
            {
                /// <summary>
                /// A void postfix on a method that returns an iterator runs when IntroSequence is
                /// called and hands back its iterator, before any intro step plays. The drone
                /// therefore starts rising at that moment.
                /// </summary>
                [HarmonyPostfix]
                public static void IntroPatchy(Opponent __instance)
                {
                    GameObject GrimgorMox = GameObject.Find("GameTable").transform.Find("TrueMoxModule").gameObject;
                    Tween.Position(GrimgorMox.transform, new Vector3(0.5295f, 4.3372f, 22.4786f), 3, 0f, null, Tween.LoopType.None, null, null, true);
                }
            }


            [HarmonyPatch(typeof(Opponent), "OutroSequence")]
            public class Outropatch
            {
                /// <summary>
                /// Lowers the drone to its resting height when OutroSequence is called for an
                /// opponent with no lives left.
                /// </summary>
                [HarmonyPostfix]
                public static void Outropatchy(Opponent __instance)
                {
                    if (!(__instance.NumLives > 0))
                    {

                        GameObject GrimgorMox = GameObject.Find("GameTable").transform.Find("TrueMoxModule").gameObject;
                        Tween.Position(GrimgorMox.transform, new Vector3(0.5295f, 0.8758f, 22.4786f), 1.5f, 0f, null, Tween.LoopType.None, null, null, true);
                    }
                }
            }

            /// <summary>
            /// This postfix on SpawnOpponent is declared on the method itself. __result is the
            /// opponent just created, and its planned waves are rewritten right after spawning.
            /// Outside a Grimora mod run it returns at once, leaving the plan unchanged.
            /// </summary>
            [HarmonyPatch(typeof(Opponent), "SpawnOpponent")]
            [HarmonyPostfix]
            public static void AddToEncounter(ref Opponent __result)
            {
                if (GrimoraSaveUtil.IsNotGrimoraModRun)
                {
                    return;
                }
                // Themed replacement lists for the three bosses. Each holds a temple, a gem unit,
                // a Mox Skeleton, a gem skeleton and a mage listed twice. GetCardByName looks up
                // prefix_name, so each entry must match a registered card.
                List<CardInfo> greentk = new List<CardInfo>
                {
                    CardLoader.GetCardByName("Grimmificcus_TriangleTemple"),
                    CardLoader.GetCardByName("Grimmificcus_TriangleUnit"),
                    CardLoader.GetCardByName("Grimmificcus_SkeletonGreen"),
                    CardLoader.GetCardByName("Grimmificcus_GreenSkelly"),
                    CardLoader.GetCardByName("Grimmificcus_Druid"),
                    CardLoader.GetCardByName("Grimmificcus_Druid")
                };
                List<CardInfo> orangecc = new List<CardInfo>
                {
                CardLoader.GetCardByName("Grimmificcus_DiamondTemple"),
                CardLoader.GetCardByName("Grimmificcus_DiamondUnit"),
                CardLoader.GetCardByName("Grimmificcus_SkeletonOrange"),
                CardLoader.GetCardByName("Grimmificcus_OrangeSkelly"),
                CardLoader.GetCardByName("Grimmificcus_RageMage"),
                CardLoader.GetCardByName("Grimmificcus_RageMage")
                };
                List<CardInfo> bluecc = new List<CardInfo>
                {
                CardLoader.GetCardByName("Grimmificcus_CircleTemple"),
                CardLoader.GetCardByName("Grimmificcus_CircleUnit"),
                CardLoader.GetCardByName("Grimmificcus_SkeletonBlue"),
                CardLoader.GetCardByName("Grimmificcus_BlueSkelly"),
                CardLoader.GetCardByName("Grimmificcus_MorphMage"),
                CardLoader.GetCardByName("Grimmificcus_MorphMage")
                };
                // Pool for every other opponent: unlocked cards with GrimoraChoiceNode and the
                // Undead temple whose names contain the prefix. This leaves out the Mox Skeletons
                // and the Ice card, which lack that category.
                List<CardInfo> moxoutcome = CardLoader.GetUnlockedCards(GrimoraPlugin.GrimoraChoiceNode, CardTemple.Undead).Where((CardInfo x) => x.name.Contains(modPrefix)).ToList();
                // The opponent is matched by a substring of its blueprint name: Kaycee gets green
                // cards, Sawyer blue and Royal orange. Any other opponent draws from the general
                // pool.
                if (__result.Blueprint.name.Contains("Kaycee"))
                {
                    foreach (List<CardInfo> wave in __result.TurnPlan)
                    {
                        for (int i = 0; i < wave.Count; i++)
                        {
                            // Empty slots stay empty; only cards already planned can be replaced.
                            if (wave[i] != null)
                            {
                                // Integer Random.Range excludes its upper bound, so Range(0, 2)
                                // returns 0 or 1, and each planned card is replaced with a 50
                                // percent chance.
                                if (UnityEngine.Random.Range(0, 2) == 0)
                                {
                                    // With six entries, Range(0, Count - 1) is Range(0, 5), giving
                                    // indexes 0 to 4. The mage sits at both index 4 and index 5,
                                    // so each of the five distinct cards has a one in five chance.
                                    wave[i] = greentk[UnityEngine.Random.Range(0, greentk.Count - 1)];
                                }
                            }
                        }
                    }
                }
                else if (__result.Blueprint.name.Contains("Sawyer"))
                {
                    foreach (List<CardInfo> wave in __result.TurnPlan)
                    {
                        for (int i = 0; i < wave.Count; i++)
                        {
                            if (wave[i] != null)
                            {
                                if (UnityEngine.Random.Range(0, 2) == 0)
                                {
                                    // The blue list is drawn from with the same bounds as the
                                    // green one: indexes 0 to 4 out of six entries.
                                    wave[i] = bluecc[UnityEngine.Random.Range(0, bluecc.Count - 1)];
                                }
                            }
                        }
                    }
                }
                else if (__result.Blueprint.name.Contains("Royal"))
                {
                    foreach (List<CardInfo> wave in __result.TurnPlan)
                    {
                        for (int i = 0; i < wave.Count; i++)
                        {
                            if (wave[i] != null)
                            {
                                if (UnityEngine.Random.Range(0, 2) == 0)
                                {
                                    wave[i] = orangecc[UnityEngine.Random.Range(0, orangecc.Count - 1)];
                                }
                            }
                        }
                    }
                }
                else
                {
                    foreach (List<CardInfo> wave in __result.TurnPlan)
                    {
                        for (int i = 0; i < wave.Count; i++)
                        {
                            if (wave[i] != null)
                            {
                                if (UnityEngine.Random.Range(0, 2) == 0)
                                {
                                    // Here the upper bound is the full count, so every card in the
                                    // pool can be drawn with equal chance.
                                    wave[i] = moxoutcome[UnityEngine.Random.Range(0, moxoutcome.Count)];
                                }
                            }
                        }
                    }
                }
                
                
            }
        }
    }
}
