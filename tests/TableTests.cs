/*
 * Tests run the game's own methods (scene setup, opponent intro and outro, opponent spawning, card
 * rendering) on a fresh battle from the Host helpers. They then check the scene objects, heights,
 * turn plans and materials that the patched behaviour leaves behind. Table builds the scene shared
 * by the first three tests. Spawn builds a fixed, seeded turn plan so the card swap repeats the
 * same way each run. WithLook and Child build cards and object trees, and each test whose result
 * depends on GrimoraSaveUtil.IsGrimoraModRun sets that static flag itself first.
 */
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using GrimoraMod;
using Pixelplacement;
using UnityEngine;
using Xunit;
using static NorveFen.Tests.Host;

namespace NorveFen.Tests
{
    // The Grimora table, the boss wizards, Mox cards in encounters and the card looks, through the game's methods that the patches hook.
    public class TableTests
    {
        /// <summary>
        /// Resets the battle and creates an empty GameTable before scene initialization runs. The
        /// module is then looked up by name under GameTable, so if initialization did not put
        /// TrueMoxModule there, the .gameObject access fails with a null reference.
        /// </summary>
        private static GameObject Table()
        {
            NewBattle();
            new GameObject("GameTable");
            new GameObject("GameFlow").AddComponent<GrimoraGameFlowManager>().SceneSpecificInitialization();
            return GameObject.Find("GameTable").transform.Find("TrueMoxModule").gameObject;
        }

        [Fact]
        public void SceneInitializationSetsTheSceneryAndTheMoxModuleUnderTheTable()
        {
            GameObject module = Table();
            Assert.NotNull(module.GetComponent<GrimoraMoxModule>());
            // 0.8758 is the resting height; the later tests compare against this same value to
            // show the module has come back down.
            Assert.Equal(0.8758f, module.transform.position.y);
            // Children are checked by index, so both the order of the five props and the two
            // separate orb spawners are part of what is expected.
            Assert.Equal(new[] { "ArcheryTarget(Clone)", "MarbleColumn(Clone)", "GooBottle", "GooOrbSpawner(Clone)", "GooOrbSpawner(Clone)" },
                Enumerable.Range(0, 5).Select(i => Plugin.Patches.Parent.transform.GetChild(i).name));
            Assert.Equal("Magnificus", Plugin.Patches.MagParent.transform.GetChild(0).name);
            foreach (string name in new[] { "DirtyGemEmerald(Clone)", "DirtyGemRuby(Clone)", "DirtyGemSapphire(Clone)" })
            {
                Assert.NotNull(GameObject.Find(name));
            }
            Assert.Equal("PikeMagePrefab(Clone)", GameObject.Find("PikeParent2").transform.GetChild(0).name);
        }

        [Fact]
        public void AnOpponentsIntroRaisesTheModuleAndItsLastOutroLowersIt()
        {
            GameObject module = Table();
            DiskCardGame.Opponent opponent = new GameObject("Opponent").AddComponent<DiskCardGame.Opponent>();
            Run(opponent.IntroSequence(new EncounterData()));
            // After any opponent's intro, the module sits at 4.3372 instead of 0.8758.
            Assert.Equal(4.3372f, module.transform.position.y);
            // The first outro leaves the module raised. It only comes back to 0.8758 after
            // NumLives is set to 0 and the outro is called with true.
            Run(opponent.OutroSequence(false));
            Assert.Equal(4.3372f, module.transform.position.y);
            opponent.NumLives = 0;
            Run(opponent.OutroSequence(true));
            Assert.Equal(0.8758f, module.transform.position.y);
        }

        [Fact]
        public void TheGooWizardComesToKayceesIntroAndLeavesAtHerLastLife()
        {
            GameObject module = Table();
            // The Kaycee boss sequencer is set on TurnManager before the intro, so the intro runs
            // with it in place.
            TurnManager.Instance.SpecialSequencer = new GameObject("Sequencer").AddComponent<GrimoraModKayceeBossSequencer>();
            Part1BossOpponent kaycee = new GameObject("Kaycee").AddComponent<Part1BossOpponent>();
            Run(kaycee.IntroSequence(new EncounterData()));
            Assert.True(kaycee.introPlayed);
            Assert.Equal("GoobertPrefab(Clone)", GameObject.Find("GooParent").transform.GetChild(0).name);
            Assert.Equal("MoxGreen(Clone)", GameObject.Find("StarSurrounding(Clone)").transform.GetChild(0).name);
            // During the fight, MagParent is moved down to -1.2882; after the last life it is
            // expected back at the origin.
            Assert.Equal(-1.2882f, Plugin.Patches.MagParent.transform.position.y);
            Assert.Equal(4.3372f, module.transform.position.y);

            kaycee.NumLives = 0;
            Run(kaycee.LifeLostSequence());
            // shownMessages must hold exactly these two lines in this order, the intro line and
            // then the defeat line, both wrapped by LimeGreen.
            Assert.Equal(new[] { "Master, I will not disappoint you!".LimeGreen(), "Master, I have disappointed you! :(".LimeGreen() }, TextDisplayer.Instance.shownMessages);
            Assert.Null(GameObject.Find("GooParent"));
            Assert.Null(GameObject.Find("StarSurrounding(Clone)"));
            Assert.Equal(Vector3.zero, Plugin.Patches.MagParent.transform.position);
            Assert.Equal(0.8758f, module.transform.position.y);
        }

        /// <summary>
        /// ClearScene and the fixed seed 7 make the random card choices repeatable. Each of the
        /// four turns is Zombie, empty, Zombie, so the flattened plan has 12 entries with the empty
        /// slots at indexes 1, 4, 7 and 10.
        /// </summary>
        private static List<List<CardInfo>> Spawn(string blueprint)
        {
            ClearScene();
            UnityEngine.Random.InitState(7);
            EncounterData encounter = new EncounterData { Blueprint = new EncounterBlueprintData { name = blueprint } };
            for (int turn = 0; turn < 4; turn++)
            {
                encounter.opponentTurnPlan.Add(new List<CardInfo> { CardLoader.GetCardByName("Zombie"), null, CardLoader.GetCardByName("Zombie") });
            }
            return DiskCardGame.Opponent.SpawnOpponent(encounter).TurnPlan;
        }

        [Fact]
        public void GrimoraRunEncountersGetMoxCardsOfTheBossesSet()
        {
            GrimoraSaveUtil.IsGrimoraModRun = true;
            string[] kayceeSet = { "Grimmificcus_TriangleTemple", "Grimmificcus_TriangleUnit", "Grimmificcus_SkeletonGreen", "Grimmificcus_GreenSkelly", "Grimmificcus_Druid" };
            List<CardInfo> planned = Spawn("KayceeBoss").SelectMany(t => t).ToList();
            // Indexes where i % 3 == 1 are the planned empty slots (1, 4, 7, 10), and they must
            // stay empty after the swap.
            Assert.All(planned.Where((c, i) => i % 3 == 1), Assert.Null);
            List<string> swapped = planned.Where(c => c != null && c.name != "Zombie").Select(c => c.name).ToList();
            Assert.NotEmpty(swapped);
            // In the KayceeBoss encounter, every swapped card must come from this five-card set;
            // at least one Zombie has to be replaced.
            Assert.All(swapped, name => Assert.Contains(name, kayceeSet));
            List<string> other = Spawn("Undead").SelectMany(t => t).Where(c => c != null && c.name != "Zombie").Select(c => c.name).ToList();
            Assert.NotEmpty(other);
            // A different blueprint still gets swapped cards, checked here only by their shared
            // name prefix.
            Assert.All(other, name => Assert.StartsWith("Grimmificcus_", name));
        }

        [Fact]
        public void EncountersOutsideAGrimoraRunAreLeftAlone()
        {
            GrimoraSaveUtil.IsGrimoraModRun = false;
            // With the flag off, every card that is not empty stays a Zombie.
            Assert.All(Spawn("KayceeBoss").SelectMany(t => t).Where(c => c != null), c => Assert.Equal("Zombie", c.name));
        }

        /// <summary>
        /// Replaces the card info's appearance list with exactly the given looks before playing it,
        /// so no other look on that card takes part in the test.
        /// </summary>
        private static PlayableCard WithLook(string cardName, CardSlot slot, params CardAppearanceBehaviour.Appearance[] looks)
        {
            CardInfo info = CardLoader.GetCardByName(cardName);
            info.appearanceBehaviour = looks.ToList();
            return Play(info, slot);
        }

        [Fact]
        public void AGlowIsAppliedAndReset()
        {
            NewBattle();
            PlayableCard card = WithLook("Skeleton", Player(0), Plugin.CustomAppearences.OrangeBlueEmission);
            Material material = card.StatsLayer.Material;
            // While the glow is on, the portrait is forced emissive and a tween runs on the stats
            // layer's material, matched by instance id.
            Assert.True(card.RenderInfo.forceEmissivePortrait);
            Assert.Equal(GameColors.Instance.brightRed, material.GetColor("_EmissionColor"));
            Assert.Contains(Tween.activeTweens, t => t.targetInstanceID == material.GetInstanceID());
            // ResetAppearance must undo all three effects: forced emission off, emission back to
            // glowSeafoam, and the material's tween removed.
            card.GetComponent<Plugin.OrangeBlueGlow>().ResetAppearance();
            Assert.False(card.RenderInfo.forceEmissivePortrait);
            Assert.Equal(GameColors.instance.glowSeafoam, material.GetColor("_EmissionColor"));
            Assert.DoesNotContain(Tween.activeTweens, t => t.targetInstanceID == material.GetInstanceID());
        }

        [Fact]
        public void MoxCardbackGivesTheMoxGravestoneRareOrNot()
        {
            NewBattle();
            // The flag is off here, so the Mox gravestone is also applied outside a Grimora run.
            GrimoraSaveUtil.IsGrimoraModRun = false;
            Assert.Equal("MoxGraveStone", WithLook("Skeleton", Player(0), Plugin.CustomAppearences.MoxCardback).renderInfo.baseTextureOverride.name);
            // Skeleton gets the plain gravestone and Grimmificcus_BabaYaga gets the Rare one,
            // using the same look.
            Assert.Equal("MoxGraveStoneRare", WithLook("Grimmificcus_BabaYaga", Player(1), Plugin.CustomAppearences.MoxCardback).renderInfo.baseTextureOverride.name);
        }

        [Fact]
        public void AGemSigilCardGlowsInItsColourAndIsUncuttable()
        {
            NewBattle();
            // No look is passed here, so the colour and the trait come from the card itself.
            // DiamondTemple glows orange, CircleTemple glows blue, and a plain Zombie keeps a
            // black emission and no Uncuttable trait.
            PlayableCard orange = Play("Grimmificcus_DiamondTemple", Player(0));
            Assert.Equal(GameColors.Instance.orange, orange.StatsLayer.Material.GetColor("_EmissionColor"));
            Assert.Contains(Trait.Uncuttable, orange.Info.traits);
            Assert.Equal(GameColors.Instance.blue, Play("Grimmificcus_CircleTemple", Player(1)).StatsLayer.Material.GetColor("_EmissionColor"));
            PlayableCard plain = Play("Zombie", Player(2));
            Assert.Equal(Color.black, plain.StatsLayer.Material.GetColor("_EmissionColor"));
            Assert.DoesNotContain(Trait.Uncuttable, plain.Info.traits);
        }

        [Fact]
        public void RareCardBackgroundInAndOutsideAGrimoraRun()
        {
            NewBattle();
            GrimoraSaveUtil.IsGrimoraModRun = true;
            PlayableCard rare = WithLook("Skeleton", Player(0), CardAppearanceBehaviour.Appearance.RareCardBackground);
            // In a Grimora run the rare background turns the default ability colour black.
            Assert.Equal(Color.black, rare.renderInfo.defaultAbilityColor);
            Assert.Equal("card_rare_background", rare.renderInfo.baseTextureOverride.name);
            // When MoxCardback is also present, MoxGraveStoneRare replaces the rare background on
            // both the material and the override, and the ability colour is white instead of
            // black.
            PlayableCard mox = WithLook("Grimmificcus_BabaYaga", Player(1), CardAppearanceBehaviour.Appearance.RareCardBackground, Plugin.CustomAppearences.MoxCardback);
            Assert.Equal("MoxGraveStoneRare", mox.StatsLayer.Material.mainTexture.name);
            Assert.Equal("MoxGraveStoneRare", mox.renderInfo.baseTextureOverride.name);
            Assert.Equal(Color.white, mox.renderInfo.defaultAbilityColor);

            // Outside a run, the same rare background keeps the texture but leaves the ability
            // colour white.
            GrimoraSaveUtil.IsGrimoraModRun = false;
            PlayableCard outside = WithLook("Skeleton", Player(2), CardAppearanceBehaviour.Appearance.RareCardBackground);
            Assert.Equal(Color.white, outside.renderInfo.defaultAbilityColor);
            Assert.Equal("card_rare_background", outside.renderInfo.baseTextureOverride.name);
        }

        [Fact]
        public void TheTableMoxModuleLightsEachGemThePlayerHolds()
        {
            NewBattle();
            // The scene name is set before the module component is added.
            SceneLoader.ActiveSceneName = "Start";
            // Builds the path TrueMoxModule/MoxModule/<Colour>MoxModule/<Colour>Mox/Gem<Colour> by
            // hand for Green, Blue and Orange. Each gem gets a rock renderer, a spark particle
            // system and an arm particle system.
            GameObject module = new GameObject("TrueMoxModule");
            Transform moxModule = Child(module.transform, "MoxModule");
            Dictionary<string, GameObject> gems = new Dictionary<string, GameObject>();
            foreach (string colour in new[] { "Green", "Blue", "Orange" })
            {
                Transform part = Child(moxModule, colour + "MoxModule");
                Transform mox = Child(part, colour + "Mox");
                gems[colour] = Child(mox, "Gem" + colour).gameObject;
                gems[colour].AddComponent<MeshRenderer>();
                Child(mox, "Gem" + colour + "Rock").gameObject.AddComponent<MeshRenderer>();
                Child(part, "Spark" + colour).gameObject.AddComponent<ParticleSystem>();
                Child(part, "Arm" + colour).gameObject.AddComponent<ParticleSystem>();
            }
            // The component is added only after the whole tree exists.
            module.AddComponent<GrimoraMoxModule>();
            ResourcesManager.Instance.AddGem(GemType.Blue);
            // One host tick follows each gem change, and only after it are the emission keyword
            // and sparks expected to reflect the gems the player holds.
            HostLoop.Tick();
            Assert.True(gems["Blue"].GetComponent<MeshRenderer>().material.IsKeywordEnabled("_EMISSION"));
            Assert.False(gems["Green"].GetComponent<MeshRenderer>().material.IsKeywordEnabled("_EMISSION"));
            // Holding a blue gem lights only the blue gem and plays its spark; green stays dark.
            Assert.True(moxModule.Find("BlueMoxModule").Find("SparkBlue").GetComponent<ParticleSystem>().isPlaying);
            ResourcesManager.Instance.LoseGem(GemType.Blue);
            HostLoop.Tick();
            // After the blue gem is lost and the host ticks again, its emission is off and its
            // spark has stopped.
            Assert.False(gems["Blue"].GetComponent<MeshRenderer>().material.IsKeywordEnabled("_EMISSION"));
            Assert.False(moxModule.Find("BlueMoxModule").Find("SparkBlue").GetComponent<ParticleSystem>().isPlaying);
        }

        private static Transform Child(Transform parent, string name)
        {
            Transform child = new GameObject(name).transform;
            // Passing false keeps the child's default local transform under the new parent.
            child.SetParent(parent, false);
            return child;
        }
    }
}
