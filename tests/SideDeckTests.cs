/*
 * The tests set a scene name and a saved value, then let HostLoop.Tick drive the plug-in. The side
 * deck is saved as a list of GemType under the plug-in's GUID with the key GrimoraSideDeck.
 * SideDeck reads it back as card names through a new GrimoraCardDrawPiles. Skeletons builds the
 * expected names from gem names.
 */
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Saves;
using UnityEngine;
using Xunit;
using static NorveFen.Tests.Host;

namespace NorveFen.Tests
{
    // The Mox side deck that a tick saves, GrimoraMod's side deck that follows it, and its editor.
    public class SideDeckTests
    {
        /// <summary>
        /// The key space that ModdedSaveManager keeps these run-state values under. The plug-in
        /// reads the same values under this GUID.
        /// </summary>
        private const string Guid = "Talbelia.Inscryption.NorveFen";

        private static IEnumerable<string> SideDeck()
        {
            // Each call builds a new component, so it reads whatever is saved at that moment. The
            // cycling test relies on this after every click. ClearScene removes these objects at
            // the start of the next test.
            return new GameObject("Piles").AddComponent<GrimoraCardDrawPiles>().SideDeckData.Select(c => c.name);
        }

        private static string[] Skeletons(params string[] gems)
        {
            // For example, "Blue" becomes "Grimmificcus_SkeletonBlue".
            return gems.Select(g => "Grimmificcus_Skeleton" + g).ToArray();
        }

        [Fact]
        public void ATickSavesTheDefaultSideDeckThatGrimoraModDraws()
        {
            ClearScene();
            // The scene name is set before the tick so that the plug-in acts on the Start scene
            // during it.
            SceneLoader.ActiveSceneName = "Start";
            // Saving null leaves no side deck, so the tick writes the default: three blue, three
            // orange and four green, ten in all, in that order.
            ModdedSaveManager.RunState.SetValueAsObject(Guid, "GrimoraSideDeck", null);
            HostLoop.Tick();
            Assert.Equal(Skeletons("Blue", "Blue", "Blue", "Orange", "Orange", "Orange", "Green", "Green", "Green", "Green"), SideDeck());
        }

        [Fact]
        public void ATickKeepsASavedSideDeck()
        {
            ClearScene();
            SceneLoader.ActiveSceneName = "Start";
            // A saved list is kept as it is. Ten orange gems give ten orange skeletons, not the
            // default mix.
            ModdedSaveManager.RunState.SetValueAsObject(Guid, "GrimoraSideDeck", Enumerable.Repeat(GemType.Orange, 10).ToList());
            HostLoop.Tick();
            Assert.Equal(Enumerable.Repeat("Grimmificcus_SkeletonOrange", 10), SideDeck());
        }

        [Fact]
        public void TheEditorCyclesTheGemsOfTheSideDeckAndOpensTheMainDeck()
        {
            ClearScene();
            ModdedSaveManager.RunState.SetValueAsObject(Guid, "GrimoraSideDeck", null);
            // Two main-deck cards, so the main pile shows a count of 2 below.
            SaveManager.SaveFile.grimoraData.deck.Cards = new List<CardInfo> { CardLoader.GetCardByName("Zombie"), CardLoader.GetCardByName("Grimmificcus_Druid") };
            GameObject review = new GameObject("DeckReviewSequencer");
            // A plain sequencer with a card array. After the tick, FindObjectOfType returns the
            // subclass, so the plain one has been replaced.
            review.AddComponent<DeckReviewSequencer>().cardArray = review.AddComponent<SelectableCardArray>();
            SceneLoader.ActiveSceneName = "finale_grimora";
            HostLoop.Tick();
            DeckReviewSequencer sequencer = Object.FindObjectOfType<DeckReviewSequencer>();
            Assert.IsType<SkelMoxDeckReviewSequencer>(sequencer);
            CardPile sidePile = GameObject.Find("GemSideDeckInteractable").GetComponentInChildren<CardPile>();
            CardPile mainPile = GameObject.Find("DeckInteractable").GetComponentInChildren<CardPile>();

            sequencer.OnEnterDeckView();
            // Ten cards for the default side deck and two for the main deck.
            Assert.Equal((10, 2), (sidePile.cards.Count, mainPile.cards.Count));
            // Choosing the side pile empties both piles and lays out the ten skeletons in saved
            // order.
            sidePile.OnCursorSelectEnd();
            Assert.Equal((0, 0), (sidePile.cards.Count, mainPile.cards.Count));
            Assert.Equal(Skeletons("Blue", "Blue", "Blue", "Orange", "Orange", "Orange", "Green", "Green", "Green", "Green"), sequencer.cardArray.displayedCards.Select(c => c.Info.name));

            // Index 6 is the first green card, since indexes 0–2 are blue and 3–5 are orange.
            SelectableCard seventh = sequencer.cardArray.displayedCards[6];
            List<string> cycle = new List<string>();
            for (int i = 0; i < 3; i++)
            {
                // Each click moves the gem on, Green to Orange to Blue to Green, and saves it at
                // once, so SideDeck shows the change straight away.
                seventh.OnCursorSelectEnd();
                cycle.Add(seventh.Info.name + "/" + SideDeck().ElementAt(6));
            }
            Assert.Equal(Skeletons("Orange/Grimmificcus_SkeletonOrange", "Blue/Grimmificcus_SkeletonBlue", "Green/Grimmificcus_SkeletonGreen"), cycle);
            // Card 0 is blue, so one click turns it green, as the saved list then shows.
            sequencer.cardArray.displayedCards[0].OnCursorSelectEnd();
            Assert.Equal(GemType.Green, ModdedSaveManager.RunState.GetValueAsObject<List<GemType>>(Guid, "GrimoraSideDeck")[0]);

            // The main pile shows the main deck's cards in deck order.
            mainPile.OnCursorSelectEnd();
            Assert.Equal(new[] { "Zombie", "Grimmificcus_Druid" }, sequencer.cardArray.displayedCards.Select(c => c.Info.name));
        }
    }
}
