/*
 * Shows the player's regular deck and a ten-card skeleton side deck for review, and lets the
 * player click side-deck cards to change their gem colour. The colours are kept in run state under
 * "GrimoraSideDeck" as a list of GemType. A Harmony postfix on the
 * GrimoraCardDrawPiles.SideDeckData getter builds the side deck from that same list, so colours
 * chosen in the review carry into play.
 */
using System;
using System.Collections.Generic;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Saves;
using UnityEngine;
using CardLoader = DiskCardGame.CardLoader;
using ModdedSaveManager = InscryptionAPI.Saves.ModdedSaveManager;

namespace NorveFen;

public class SkelMoxDeckReviewSequencer :DeckReviewSequencer
{
    
    
    /// <summary>
    /// Runs the base deck-view entry, skipping this class's override, which only spawns the pile
    /// cards.
    /// </summary>
    public void baseEnter()
    {
        base.OnEnterDeckView(false);
    }

    /// <summary>
    /// The side pile is always given ten cards, and the regular pile gets as many as the Grimora
    /// deck holds.
    /// </summary>
    public override void OnEnterDeckView(bool lockViewOnEnter = false)
    {
        
       base.StartCoroutine(editSideDeck.GetComponentInChildren<CardPile>().SpawnCards(10, 1f));
       base.StartCoroutine(editRegularDeck.GetComponentInChildren<CardPile>().SpawnCards(SaveManager.SaveFile.grimoraData.deck.Cards.Count, 1f));
    }

    internal MainInputInteractable editRegularDeck;
    
    internal MainInputInteractable editSideDeck;

    private const string GREEN_GEM_CARD_ID = "arackulele.inscryption.grimoramod_SkeletonGreen";

    
    private const string ORANGE_GEM_CARD_ID = "arackulele.inscryption.grimoramod_SkeletonOrange";

    
    private const string BLUE_GEM_CARD_ID = "arackulele.inscryption.grimoramod_SkeletonBlue";
    
    /// <summary>
    /// Builds each card name from the stored colour, so GemType.Orange gives
    /// "Grimmificcus_SkeletonOrange".
    /// </summary>
    public void sideDeckEnter()
    {
        Plugin.log.LogMessage("Hey i choosed side deck, work bitch");
        List<CardInfo> list = new List<CardInfo>();
        List<GemType>? payload = ModdedSaveManager.RunState.GetValueAsObject<List<GemType>>(Plugin.PluginGuid, "GrimoraSideDeck");
        // The stored list needs at least ten entries, or indexing it throws.
        for (int i = 0; i < 10; i++)
        {
            list.Add(CardLoader.GetCardByName("Grimmificcus_Skeleton" + payload[i].ToString().Replace("GemType.","")));
        }
        ArrayDeck(list, delegate(SelectableCard card)
        {
            // The list is read again on every click so that colours changed by earlier clicks are
            // used. The card's index among the displayed cards matches its list position because
            // the cards were laid out in list order.
            List<GemType> sideDeck = ModdedSaveManager.RunState.GetValueAsObject<List<GemType>>(Plugin.PluginGuid, "GrimoraSideDeck");
            int index = cardArray.displayedCards.IndexOf(card);
            switch (sideDeck[index])
            {
                case GemType.Green:
                    // Flips the card face down and back up around the swap of its card info.
                    card.Anim.PlayFaceDownAnimation(true, false);
                    card.Anim.PlayFaceDownAnimation(false, false);
                    card.SetInfo(CardLoader.GetCardByName("Grimmificcus_SkeletonOrange"));
                    sideDeck[index] = GemType.Orange;
                    break;
                case GemType.Orange:
                    card.Anim.PlayFaceDownAnimation(true, false);
                    card.Anim.PlayFaceDownAnimation(false, false);
                    card.SetInfo(CardLoader.GetCardByName("Grimmificcus_SkeletonBlue"));
                    sideDeck[index] = GemType.Blue;
                    break;
                case GemType.Blue:
                    card.Anim.PlayFaceDownAnimation(true, false);
                    card.Anim.PlayFaceDownAnimation(false, false);
                    card.SetInfo(CardLoader.GetCardByName("Grimmificcus_SkeletonGreen"));
                    sideDeck[index] = GemType.Green;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Saving the list here lets the draw-pile postfix and later reviews pick up the new
            // colour.
            ModdedSaveManager.RunState.SetValueAsObject(Plugin.PluginGuid, "GrimoraSideDeck", sideDeck);

        }, false);
    }

    /// <summary>
    /// Removes the pile cards that OnEnterDeckView spawned on both edit buttons.
    /// </summary>
    public override void OnExitDeckView()
    {
        base.StartCoroutine(this.editRegularDeck.gameObject.GetComponentInChildren<CardPile>().DestroyCards(0.5f));
        base.StartCoroutine(this.editSideDeck.gameObject.GetComponentInChildren<CardPile>().DestroyCards(0.5f));
    }
}

[HarmonyPatch(typeof(GrimoraCardDrawPiles), nameof(GrimoraCardDrawPiles.SideDeckData), MethodType.Getter)]
public class DeckPatches
{
    [HarmonyPostfix]
    public static void Postfix(GrimoraCardDrawPiles __instance, ref List<CardInfo> __result)
    {
        List<CardInfo> list = new List<CardInfo>();
        List<GemType>? payload =
            ModdedSaveManager.RunState.GetValueAsObject<List<GemType>>(Plugin.PluginGuid,
                "GrimoraSideDeck");
        for (int i = 0; i < 10; i++)
        {
            list.Add(CardLoader.GetCardByName("Grimmificcus_Skeleton" + payload[i].ToString().Replace("GemType.","")));
        }

        __result = list;
    }
}
