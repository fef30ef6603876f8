/*
 * Loads the plug-ins and checks what they registered. It checks the sigils under this plug-in's
 * name prefix, keyed by rulebook name with their behaviour types, and the activated and conduit
 * flags of two of them. It also checks the Empty Spaced stat icon and the fields of a sample of
 * the forty Grimmificcus_ cards. Last come the three starter decks, their order and the blue
 * deck's cards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using GrimoraMod;
using InscryptionAPI.Card;
using Xunit;

namespace NorveFen.Tests
{
    public class LoadingTests
    {
        [Fact]
        public void AwakeRegistersSigilsStatIconCardsAndStarterDecks()
        {
            // Load does nothing when an earlier test already loaded, so this test does not depend
            // on running first.
            Host.Load();
            // ToDictionary throws if two of these sigils share a rulebook name. The Assert.Equal
            // below compares the whole dictionary, so one extra or missing sigil under this prefix
            // fails the test. LitFuse, used further down, is therefore not registered under this
            // prefix.
            Dictionary<string, Type> sigils = AbilityManager.AllAbilities
                .Where(a => a.Info.name.StartsWith("Talbelia.Inscryption.NorveFen_"))
                .ToDictionary(a => a.Info.rulebookName, a => a.AbilityBehavior);
            Assert.Equal(new Dictionary<string, Type>
            {
                ["Meteor Strike"] = typeof(MeteorStrike), ["Healer"] = typeof(SideHealing), ["Iee Strafe"] = typeof(IceStrafe),
                ["Random Mox"] = typeof(RandomMoxAbility), ["Gem Protector"] = typeof(ShieldSkeletons), ["Bone Strafe"] = typeof(BoneStrafe),
                ["Demon Circle"] = typeof(SatanCircle), ["Demon Spawner"] = typeof(SatanCircleSpawner), ["Necromancer"] = typeof(GemRevive),
                ["EvilHag"] = typeof(EvilHag), ["Side & Deck Draw"] = typeof(DrawDeckAndSide), ["Drawkill"] = typeof(DrawCardOnKill),
                ["Druid of Death"] = typeof(DruidAbility), ["Rage"] = typeof(RageAbility), ["Hooker"] = typeof(Hooker), ["Constructor"] = typeof(MoxConstructor),
            }, sigils);
            Assert.True(AbilitiesUtil.GetInfo(EvilHag.ability).activated);
            Assert.True(AbilitiesUtil.GetInfo(SatanCircleSpawner.ability).conduit);

            // Assert.Single fails on zero icons and on two icons with this name, and otherwise
            // returns the one icon.
            FullStatIcon emptySpaced = Assert.Single(StatIconManager.AllStatIcons, s => s.Info.rulebookName == "Empty Spaced");
            Assert.Equal(typeof(Stats.EmptySpaceBehaviour), emptySpaced.VariableStatBehavior);
            // The static ID must equal the registered icon's ID, because cards such as
            // Grimmificcus_EmptySkelacle store that ID as their special stat icon.
            Assert.Equal(emptySpaced.Id, Stats.EmptySpaceBehaviour.ESStatIconID);
            Assert.True(emptySpaced.Info.appliesToAttack);

            // An exact count, so adding or removing a card with this prefix fails the test.
            Assert.Equal(40, CardLoader.allData.Count(c => c.name.StartsWith("Grimmificcus_")));
            CardInfo dactyl = CardLoader.GetCardByName("Grimmificcus_MoxDactyl");
            // The tuple checks name, attack and health in one assertion.
            Assert.Equal(("Moxdactyl", 2, 1), (dactyl.DisplayedNameEnglish, dactyl.Attack, dactyl.Health));
            Assert.Equal(new[] { GemType.Orange }, dactyl.GemsCost);
            Assert.Equal(new[] { Ability.Flying }, dactyl.Abilities);
            Assert.Contains(GrimoraPlugin.GrimoraChoiceNode, dactyl.metaCategories);
            Assert.Equal(CardTemple.Undead, dactyl.temple);
            CardInfo meteor = CardLoader.GetCardByName("Grimmificcus_MeteorSkull");
            Assert.Equal((3, 4), (meteor.BonesCost, meteor.EnergyCost));
            Assert.Equal(new[] { MeteorStrike.ability }, meteor.Abilities);
            // The first sigil is compared by its raw enum value.
            Assert.Equal(new[] { (Ability)35, Ability.GainGemBlue }, CardLoader.GetCardByName("Grimmificcus_SkeletonBlue").Abilities);
            Assert.Equal(new[] { ShieldSkeletons.ability, Ability.GemDependant }, CardLoader.GetCardByName("Grimmificcus_TriangleUnit").Abilities);
            Assert.Equal(new[] { LitFuse.ability, Ability.GemDependant }, CardLoader.GetCardByName("Grimmificcus_CircleUnit").Abilities);
            Assert.Equal(Stats.EmptySpaceBehaviour.ESStatIconID, CardLoader.GetCardByName("Grimmificcus_EmptySkelacle").specialStatIcon);
            Assert.Contains(Trait.Terrain, CardLoader.GetCardByName("Grimmificcus_FrostSpiritIce").traits);

            // Order matters, so index 1 below is the BlueMox deck.
            Assert.Equal(new[] { "OrangeMox", "BlueMox", "GreenMox" }, StarterDecks.Decks.Select(d => d.title));
            StarterDeckInfo blue = StarterDecks.Decks[1];
            // Order and repeats both count here: the deck lists Grimmificcus_MoxPupil twice.
            Assert.Equal(new[] { "Grimmificcus_MoxPupil", "Grimmificcus_MoxPupil", "Grimmificcus_MorphMage", "Grimmificcus_BlueSkelly", "Grimmificcus_CircleTemple" }, blue.cards.Select(c => c.name));
            Assert.NotNull(blue.iconSprite);
        }
    }
}
