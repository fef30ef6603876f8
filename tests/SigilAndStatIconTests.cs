/*
 * Each test calls NewBattle, places pool cards with Play or draws them from the deck, and checks
 * the board, hand or stats afterwards. Construct sets up the Constructor cases. It plays the
 * constructor at player slot 0 and a gem card at slot 1, then fixes the target so that the
 * activated ability always picks slot 1. The tests share the board through BoardManager.Instance,
 * so each Constructor case starts with a fresh NewBattle.
 */
using System.Linq;
using DiskCardGame;
using Xunit;
using static NorveFen.Tests.Host;

namespace NorveFen.Tests
{
    // Random Mox, Gem Protector, the Demon Circles, Rage, the Constructor and the Empty Spaced stat icon, through cards of the pool on the stand-in board.
    public class SigilAndStatIconTests
    {
        [Fact]
        public void RandomMoxGivesOneMoxSigilWhenDrawn()
        {
            NewBattle();
            // The sigil only acts on draw, so the card goes into the deck and is drawn rather than
            // played.
            CardDrawPiles.Instance.Deck.Cards.Add(WithSigil("Skeleton", RandomMoxAbility.ability));
            Run(CardDrawPiles.Instance.DrawCardFromDeck());
            PlayableCard drawn = Assert.Single(PlayerHand.Instance.CardsInHand);
            // Exactly one of the three Mox sigils, added as a temporary mod. The Random Mox sigil
            // itself is then hidden.
            Assert.Single(drawn.TemporaryMods.SelectMany(m => m.abilities), a => a == Ability.MoxEmerald || a == Ability.MoxRuby || a == Ability.MoxSapphire);
            Assert.Contains(RandomMoxAbility.ability, drawn.Status.hiddenAbilities);
        }

        [Fact]
        public void GemProtectorShieldsTheGemDependantCardsOfItsSide()
        {
            NewBattle();
            PlayableCard pupil = Play("Grimmificcus_MoxPupil", Player(0));
            PlayableCard skeleton = Play("Skeleton", Player(1));
            PlayableCard foe = Play("Grimmificcus_MoxPupil", Opponent(0));
            // The protector is played last, so this checks that cards already on the board get
            // shields. The protector carries GemDependant, so it shields itself. The Skeleton and
            // the opposing pupil get no shield, because only this side's gem-dependant cards are
            // shielded.
            PlayableCard protector = Play("Grimmificcus_TriangleUnit", Player(2));
            Assert.True(pupil.HasShield() && protector.HasShield());
            Assert.False(skeleton.HasShield() || foe.HasShield());
        }

        [Fact]
        public void DemonCirclesCompleteAConduitOverTheSlotsBetween()
        {
            NewBattle();
            PlayableCard left = Play(WithSigil("Skeleton", SatanCircle.ability), Player(0));
            Assert.NotNull(ConduitCircuitManager.Instance);
            // A single circle makes no conduit.
            Assert.Empty(ConduitCircuitManager.Instance.GetConduitsForSlot(Player(1)));
            PlayableCard right = Play(WithSigil("Skeleton", SatanCircle.ability), Player(3));
            // Circles at slots 0 and 3 give slot 2 a conduit made of both cards. The opposing slot
            // across from it stays outside the circuit.
            Assert.Equal(new[] { left, right }, ConduitCircuitManager.Instance.GetConduitsForSlot(Player(2)));
            Assert.Empty(ConduitCircuitManager.Instance.GetConduitsForSlot(Opponent(2)));
        }

        [Fact]
        public void DemonSpawnerFillsTheEmptySlotsOfItsConduitAtItsOwnersTurnEnd()
        {
            NewBattle();
            Play(WithSigil("Skeleton", SatanCircle.ability), Player(0));
            Play(WithSigil("Skeleton", SatanCircleSpawner.ability), Player(3));
            // The turn end passed false spawns nothing. The one passed true fills slots 1 and 2,
            // the empty slots between the two conduit ends.
            Run(TurnManager.Instance.DoTurnEnd(false));
            Assert.Null(Player(1).Card);
            Run(TurnManager.Instance.DoTurnEnd(true));
            // Any of these five may appear in each slot, so the test checks membership rather than
            // one name.
            string[] spawnable = { "Grimmificcus_SkeletonGreen", "Grimmificcus_SkeletonOrange", "Grimmificcus_SkeletonBlue", "Skeleton", "Zombie" };
            Assert.Contains(Player(1).Card.Info.name, spawnable);
            Assert.Contains(Player(2).Card.Info.name, spawnable);
            Assert.All(BoardManager.Instance.OpponentSlotsCopy, s => Assert.Null(s.Card));
        }

        [Fact]
        public void RageGainsOneAttackEachTimeItIsHit()
        {
            NewBattle();
            PlayableCard rage = Play("Grimmificcus_RageMage", Player(0));
            Run(rage.TakeDamage(1, null));
            Run(rage.TakeDamage(1, null));
            // Two hits of 1 damage leave Attack at 2.
            Assert.Equal(2, rage.Attack);
        }

        private static PlayableCard Construct(string gemCard, Ability gem)
        {
            PlayableCard construct = Play("Grimmificcus_MoxConstruct", Player(0));
            Play(gem == Ability.None ? CardLoader.GetCardByName(gemCard) : WithSigil(gemCard, gem), Player(1));
            // Three energy is given before activating, and the chooser always returns slot 1.
            ResourcesManager.Instance.PlayerEnergy = 3;
            BoardManager.Instance.targetChooser = (all, valid) => Player(1);
            Run(construct.GetComponent<ActivatedAbilityBehaviour>().OnActivatedAbility());
            return construct;
        }

        [Fact]
        public void ConstructorConsumesASapphireCardForASigil()
        {
            NewBattle();
            PlayableCard construct = Construct("Skeleton", Ability.MoxSapphire);
            // The sapphire card is consumed, and the constructor gains one sigil from its list
            // while its stats stay at 0 attack and 1 health.
            Assert.Null(Player(1).Card);
            Assert.Contains(Assert.Single(construct.TemporaryMods.SelectMany(m => m.abilities)), MoxConstructor.AbilityList);
            Assert.Equal((0, 1), (construct.Attack, construct.Health));
        }

        [Fact]
        public void ConstructorGemBranches()
        {
            NewBattle();
            PlayableCard ruby = Construct("Skeleton", Ability.MoxRuby);
            // A ruby adds 1 attack: 1/1.
            Assert.Equal((1, 1), (ruby.Attack, ruby.Health));
            NewBattle();
            PlayableCard emerald = Construct("Skeleton", Ability.MoxEmerald);
            // An emerald adds 1 health: 0/2.
            Assert.Equal((0, 2), (emerald.Attack, emerald.Health));
            NewBattle();
            // A Fantasy Mox is consumed like a sapphire and gives one sigil.
            PlayableCard fantasy = Construct("Skeleton", Ability.MoxFantasy);
            Assert.Null(Player(1).Card);
            Assert.Single(fantasy.TemporaryMods.SelectMany(m => m.abilities));
            NewBattle();
            // Grimmificcus_SkeletonBlue carries GainGemBlue and no Mox sigil. It stays in its
            // slot, and the constructor gets no mods.
            PlayableCard plain = Construct("Grimmificcus_SkeletonBlue", Ability.None);
            Assert.NotNull(Player(1).Card);
            Assert.Empty(plain.TemporaryMods);
        }

        [Fact]
        public void EmptySpacedAttackIsTheEmptySlotsOfItsOwnSide()
        {
            NewBattle();
            PlayableCard skelacle = Play("Grimmificcus_EmptySkelacle", Player(0));
            Play("Skeleton", Opponent(0));
            Play("Skeleton", Opponent(1));
            // Three of the player's four slots are empty, and the opposing Skeletons are not
            // counted, so the attack is 3.
            Assert.Equal(3, skelacle.Attack);
            Play("Skeleton", Player(3));
            // Filling player slot 3 leaves two empty slots, so the attack is 2.
            Assert.Equal(2, skelacle.Attack);
            CardDrawPiles.Instance.Deck.Cards.Add(CardLoader.GetCardByName("Grimmificcus_EmptySkelacle"));
            Run(CardDrawPiles.Instance.DrawCardFromDeck());
            // A copy in hand also counts the two empty slots on the player's board.
            Assert.Equal(2, Assert.Single(PlayerHand.Instance.CardsInHand).Attack);
        }
    }
}
