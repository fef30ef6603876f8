/*
 * Each test calls NewBattle, plays or draws pool cards that carry one sigil, and triggers it. The
 * triggers used are playing the card, a turn end, an upkeep, damage with or without an attacker,
 * or an activation aimed through BoardManager's target chooser. It then checks slots, health,
 * bones, energy or the hand. The player's side and the opponent's side are tested apart, since
 * most of these sigils act only on their owner's side or turn.
 */
using System.Linq;
using DiskCardGame;
using Xunit;
using static NorveFen.Tests.Host;

namespace NorveFen.Tests
{
    // Meteor Strike, Healer, the strafes, Necromancer, EvilHag, the draws, Druid and Hooker, each through a card that carries it, on the stand-in board.
    public class SigilTests
    {
        /// <summary>
        /// A revived card must carry exactly one of these.
        /// </summary>
        private static readonly Ability[] MoxSigils = { Ability.MoxEmerald, Ability.MoxRuby, Ability.MoxSapphire };

        [Fact]
        public void MeteorStrikeDamagesEveryOtherCardOnTheBoard()
        {
            NewBattle();
            PlayableCard ally = Play("Grimmificcus_TriangleTemple", Player(2));
            PlayableCard foe = Play("Grimmificcus_TriangleTemple", Opponent(1));
            Play("Skeleton", Opponent(3));
            // The meteor is played last, so its strike on entry hits the cards already placed.
            // Each TriangleTemple ends at 1 health, and the opposing Skeleton dies.
            PlayableCard meteor = Play("Grimmificcus_MeteorSkull", Player(0));
            Assert.Equal((1, 1, 1), (ally.Health, foe.Health, meteor.Health));
            Assert.Null(Opponent(3).Card);
        }

        [Fact]
        public void HealerHealsDamagedNeighboursAtItsOwnersUpkeep()
        {
            NewBattle();
            PlayableCard left = Play("Grimmificcus_TriangleTemple", Player(0));
            Play("Grimmificcus_HealingGem", Player(1));
            PlayableCard right = Play("Grimmificcus_TriangleTemple", Player(2));
            PlayableCard far = Play("Grimmificcus_TriangleTemple", Player(3));
            foreach (PlayableCard card in new[] { left, right, far })
            {
                // Each TriangleTemple takes 2 damage and drops to 1 health.
                Run(card.TakeDamage(2, null));
            }
            // An upkeep passed false leaves the healer idle, so left still has 1 health.
            Run(TurnManager.Instance.DoUpkeepPhase(false));
            Assert.Equal(1, left.Health);
            Run(TurnManager.Instance.DoUpkeepPhase(true));
            // On the owner's upkeep, neighbours at slots 0 and 2 heal by 1, from 1 to 2. The card
            // at slot 3 is not next to the healer and stays at 1.
            Assert.Equal((2, 2, 1), (left.Health, right.Health, far.Health));
        }

        [Fact]
        public void IceStrafeLeavesIceWhereItWas()
        {
            NewBattle();
            PlayableCard spirit = Play("Grimmificcus_FrostSpirit", Player(1));
            // The spirit moves from slot 1 to slot 2 and leaves a Grimmificcus_FrostSpiritIce card
            // behind.
            Run(TurnManager.Instance.DoTurnEnd(true));
            Assert.Same(spirit, Player(2).Card);
            Assert.Equal("Grimmificcus_FrostSpiritIce", Player(1).Card.Info.name);
        }

        [Fact]
        public void StrafeTurnsAtTheEdgeAndWhenBlockedAndWaitsForItsOwnersTurn()
        {
            NewBattle();
            PlayableCard spirit = Play("Grimmificcus_FrostSpirit", Player(3));
            // The turn end passed false does not move it.
            Run(TurnManager.Instance.DoTurnEnd(false));
            Assert.Same(spirit, Player(3).Card);
            // At the right edge it turns and moves from 3 to 2, leaving ice at 3.
            Run(TurnManager.Instance.DoTurnEnd(true));
            Assert.Same(spirit, Player(2).Card);
            Play("Skeleton", Player(0));
            // It moves from 2 to 1 and leaves ice at 2.
            Run(TurnManager.Instance.DoTurnEnd(true));
            Assert.Same(spirit, Player(1).Card);
            // At slot 1 the Skeleton fills slot 0 and the ice fills slot 2, so the spirit has
            // nowhere to go and stays put.
            Run(TurnManager.Instance.DoTurnEnd(true));
            Assert.Same(spirit, Player(1).Card);
        }

        [Fact]
        public void BoneStrafeGathersABonePerMoveUntilItsBonesCost()
        {
            NewBattle();
            PlayableCard zombie = Play(WithSigil("Zombie", BoneStrafe.ability), Player(0));
            for (int i = 0; i < 3; i++)
            {
                Run(TurnManager.Instance.DoTurnEnd(true));
            }
            // After three of the player's turn ends the zombie sits at slot 2 with 2 player bones
            // gathered.
            Assert.Same(zombie, Player(2).Card);
            Assert.Equal(2, ResourcesManager.Instance.PlayerBones);

            PlayableCard free = Play(WithSigil("Skeleton", BoneStrafe.ability), Opponent(0));
            Run(TurnManager.Instance.DoTurnEnd(false));
            Run(TurnManager.Instance.DoTurnEnd(false));
            Assert.Same(free, Opponent(1).Card);
            // Two opposing turn ends move the opposing strafer to slot 1, and the player's bone
            // count stays at 2.
            Assert.Equal(2, ResourcesManager.Instance.PlayerBones);
        }

        [Fact]
        public void NecromancerRevivesItsSidesDeadWithAMoxSigil()
        {
            NewBattle();
            Play("Grimmificcus_GemNecromancer", Player(0));
            // One damage kills the Skeleton, which leaves slot 1 empty for the turn end.
            Run(Play("Skeleton", Player(1)).TakeDamage(1, null));
            Run(TurnManager.Instance.DoTurnEnd(true));
            PlayableCard revived = Player(1).Card;
            Assert.Equal("Skeleton", revived.Info.name);
            // The same card returns with exactly one Mox sigil as a temporary mod.
            Assert.Single(revived.TemporaryMods.SelectMany(m => m.abilities), MoxSigils.Contains);
        }

        [Fact]
        public void NecromancerLeavesTheOtherSideAndFilledSlotsAlone()
        {
            NewBattle();
            Play("Grimmificcus_GemNecromancer", Player(0));
            Run(Play("Skeleton", Opponent(1)).Die(false));
            Run(Play("Skeleton", Player(2)).Die(false));
            PlayableCard filler = Play("Zombie", Player(2));
            Run(TurnManager.Instance.DoTurnEnd(true));
            // A card that died on the opposing side is not revived.
            Assert.Null(Opponent(1).Card);
            // A filled slot is left alone, so the Zombie is not replaced.
            Assert.Same(filler, Player(2).Card);
            Run(filler.Die(false));
            Run(TurnManager.Instance.DoTurnEnd(true));
            // Once the filler dies, the next turn end revives a Zombie in slot 2.
            Assert.Equal("Zombie", Player(2).Card.Info.name);
        }

        [Fact]
        public void EvilHagKillsACheapChosenCard()
        {
            NewBattle();
            PlayableCard hag = Play("Grimmificcus_BabaYaga", Player(0));
            Play("Skeleton", Opponent(2));
            ResourcesManager.Instance.PlayerEnergy = 3;
            BoardManager.Instance.targetChooser = (all, valid) => Opponent(2);
            Run(hag.GetComponent<ActivatedAbilityBehaviour>().OnActivatedAbility());
            Assert.Null(Opponent(2).Card);
            // The Skeleton dies and all three energy are spent.
            Assert.Equal(0, ResourcesManager.Instance.PlayerEnergy);
        }

        [Fact]
        public void EvilHagWoundsADearCardAndRefusesAnEmptySlot()
        {
            NewBattle();
            EvilHag hag = Play("Grimmificcus_BabaYaga", Player(0)).GetComponent<EvilHag>();
            PlayableCard dear = Play("Grimmificcus_GemNecromancer", Opponent(1));
            ResourcesManager.Instance.PlayerEnergy = 6;
            BoardManager.Instance.targetChooser = (all, valid) => Opponent(1);
            Run(hag.OnActivatedAbility());
            // The Necromancer target is not killed and is left at 1 health.
            Assert.Equal(1, dear.Health);
            BoardManager.Instance.targetChooser = (all, valid) => Opponent(3);
            Run(hag.OnActivatedAbility());
            // Aiming at an empty slot does nothing: the slot stays empty and the earlier target
            // keeps 1 health.
            Assert.Null(Opponent(3).Card);
            Assert.Equal(1, dear.Health);
        }

        [Fact]
        public void SideAndDeckDrawTakesACardFromEachPile()
        {
            NewBattle();
            CardDrawPiles3D piles = (CardDrawPiles3D)CardDrawPiles.Instance;
            piles.Deck.Cards.Add(CardLoader.GetCardByName("Zombie"));
            piles.SideDeck.Cards.Add(CardLoader.GetCardByName("Grimmificcus_SkeletonBlue"));
            Play("Grimmificcus_MasterBleene", Player(0));
            // One card from the deck, then one from the side deck, in that order.
            Assert.Equal(new[] { "Zombie", "Grimmificcus_SkeletonBlue" }, PlayerHand.Instance.CardsInHand.Select(c => c.Info.name));
        }

        [Fact]
        public void SideAndDeckDrawSkipsAnEmptyPileAndTheOpponentsCard()
        {
            NewBattle();
            CardDrawPiles.Instance.Deck.Cards.Add(CardLoader.GetCardByName("Zombie"));
            Play("Grimmificcus_MasterBleene", Opponent(0));
            // An opposing copy draws nothing for the player.
            Assert.Empty(PlayerHand.Instance.CardsInHand);
            Play("Grimmificcus_MasterBleene", Player(0));
            // The side deck is empty here, so only the Zombie from the deck is drawn.
            Assert.Equal(new[] { "Zombie" }, PlayerHand.Instance.CardsInHand.Select(c => c.Info.name));
        }

        [Fact]
        public void DrawkillDrawsWhenItsCardKills()
        {
            NewBattle();
            CardDrawPiles.Instance.Deck.Cards.Add(CardLoader.GetCardByName("Zombie"));
            CardDrawPiles.Instance.Deck.Cards.Add(CardLoader.GetCardByName("Skeleton"));
            PlayableCard orlu = Play("Grimmificcus_MasterOrlu", Player(0));
            Run(Play("Skeleton", Opponent(0)).TakeDamage(1, null));
            // A death with no attacker draws nothing.
            Assert.Empty(PlayerHand.Instance.CardsInHand);
            Run(Play("Skeleton", Opponent(1)).TakeDamage(1, orlu));
            // A kill with the Drawkill card as attacker draws one card, the Zombie.
            Assert.Equal("Zombie", Assert.Single(PlayerHand.Instance.CardsInHand).Info.name);
        }

        [Fact]
        public void DruidFillsEveryEmptySlotWithADeadTree()
        {
            NewBattle();
            PlayableCard foe = Play("Skeleton", Opponent(2));
            PlayableCard druid = Play("Grimmificcus_Druid", Player(0));
            // Eight slots minus the foe and the druid leaves six empty slots. Each gets a dead
            // tree, and the occupied slots keep their cards.
            Assert.Equal(6, BoardManager.Instance.AllSlots.Count(s => s.Card != null && s.Card.Info.name == "arackulele.inscryption.grimoramod_DeadTree"));
            Assert.Same(foe, Opponent(2).Card);
            Assert.Same(druid, Player(0).Card);
        }

        [Fact]
        public void HookerDiesAndPullsTheOpposingCardToItsSide()
        {
            NewBattle();
            PlayableCard foe = Play("Grimmificcus_TriangleTemple", Opponent(1));
            Play("Grimmificcus_Moxswain", Player(1));
            // The Moxswain dies, and the opposing card moves into its slot and changes sides.
            Assert.Same(foe, Player(1).Card);
            Assert.False(foe.OpponentCard);
            Assert.Null(Opponent(1).Card);

            Play("Grimmificcus_Moxswain", Player(2));
            // With nothing opposite, the Moxswain still dies, and its slot stays empty.
            Assert.Null(Player(2).Card);
        }
    }
}
