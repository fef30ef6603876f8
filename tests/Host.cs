/*
 * Builds a small game world for the tests to run in. Load adds both plug-in components to one
 * manager object, and only the first time it is called. ClearScene destroys every other root
 * object. NewBattle then adds the managers a battle needs and a BoardManager. Player, Opponent and
 * Play all read BoardManager.Instance, so a test calls NewBattle before them. The tests share this
 * static state, which is why the assembly turns off parallel test runs.
 */
using System.Collections;
using DiskCardGame;
using GrimoraMod;
using NorveFen;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorveFen.Tests
{
    // The host's part: BepInEx loads GrimoraMod, then NorveFen, once per test run; a battle is the game's scene.
    public static class Host
    {
        /// <summary>
        /// Static, so it lasts across every test in the process and the plug-ins are added once.
        /// </summary>
        private static bool loaded;

        public static void Load()
        {
            if (!loaded)
            {
                loaded = true;
                GameObject manager = new GameObject("BepInEx_Manager");
                manager.AddComponent<GrimoraPlugin>();
                manager.AddComponent<Plugin>();
            }
        }

        public static void Run(IEnumerator routine)
        {
            HostLoop.Run(routine);
        }

        // Everything but the plug-in loader goes, as when the game loads a new scene.
        public static void ClearScene()
        {
            Load();
            // A root's children are destroyed with it, so only parentless objects are passed to
            // Destroy, and the manager's root is spared so the plug-ins stay loaded.
            foreach (Transform root in Object.FindObjectsOfType<Transform>())
            {
                if (root.parent == null && root.name != "BepInEx_Manager")
                {
                    Object.Destroy(root.gameObject);
                }
            }
        }

        public static BoardManager NewBattle()
        {
            // Clearing first keeps the managers of an earlier test from sitting beside the new
            // ones.
            ClearScene();
            GameObject battle = new GameObject("Battle");
            battle.AddComponent<ResourcesManager>();
            battle.AddComponent<ViewManager>();
            battle.AddComponent<InteractionCursor>();
            battle.AddComponent<TurnManager>();
            battle.AddComponent<TextDisplayer>();
            battle.AddComponent<PlayerHand3D>();
            battle.AddComponent<GrimoraCardDrawPiles>();
            return new GameObject("Board").AddComponent<BoardManager>();
        }

        public static CardSlot Player(int index)
        {
            // The tests use indexes 0 to 3 on each side.
            return BoardManager.Instance.PlayerSlotsCopy[index];
        }

        public static CardSlot Opponent(int index)
        {
            return BoardManager.Instance.OpponentSlotsCopy[index];
        }

        // A pool card that carries a sigil as a mod, as a totem would give it.
        public static CardInfo WithSigil(string cardName, Ability sigil)
        {
            CardInfo info = CardLoader.GetCardByName(cardName);
            // The sigil is added as a modification, not as one of the card's base abilities.
            info.mods.Add(new CardModificationInfo(sigil));
            return info;
        }

        public static PlayableCard Play(string cardName, CardSlot slot)
        {
            return Play(CardLoader.GetCardByName(cardName), slot);
        }

        public static PlayableCard Play(CardInfo info, CardSlot slot)
        {
            // Run is given the whole creation routine, and the slot is read only after it returns.
            // Play therefore returns whatever the slot holds once the card's own sigils have
            // acted. That may be null: a Moxswain played opposite an empty slot leaves its slot
            // empty.
            Run(BoardManager.Instance.CreateCardInSlot(info, slot));
            return slot.Card;
        }
    }
}
