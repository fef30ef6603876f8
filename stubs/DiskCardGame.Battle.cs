// Stand-in for Inscryption's own game code (DiskCardGame), part 2: the battle surface. A board of four
// slots a side, cards that get one behaviour per sigil (the type registered for it), the triggers that the
// game's own actions fire, draw piles and hand, resources, target choice, opponents. Plain: no combat,
// no AI, no animation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using InscryptionAPI.Card;
using UnityEngine;

namespace DiskCardGame
{
    public abstract class TriggerReceiver : MonoBehaviour
    {
        public virtual bool RespondsToResolveOnBoard() { return false; }
        public virtual IEnumerator OnResolveOnBoard() { yield break; }
        public virtual bool RespondsToTakeDamage(PlayableCard source) { return false; }
        public virtual IEnumerator OnTakeDamage(PlayableCard source) { yield break; }
        public virtual bool RespondsToDie(bool wasSacrifice, PlayableCard killer) { return false; }
        public virtual IEnumerator OnDie(bool wasSacrifice, PlayableCard killer) { yield break; }
        public virtual bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer) { return false; }
        public virtual IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer) { yield break; }
        public virtual bool RespondsToDrawn() { return false; }
        public virtual IEnumerator OnDrawn() { yield break; }
        public virtual bool RespondsToTurnEnd(bool playerTurnEnd) { return false; }
        public virtual IEnumerator OnTurnEnd(bool playerTurnEnd) { yield break; }
        public virtual bool RespondsToUpkeep(bool playerUpkeep) { return false; }
        public virtual IEnumerator OnUpkeep(bool playerUpkeep) { yield break; }
    }

    public abstract class AbilityBehaviour : TriggerReceiver
    {
        public abstract Ability Ability { get; }

        public PlayableCard Card => GetComponent<PlayableCard>();

        /// <summary>
        /// Empty in this stub, as is LearnAbility below; in the game, these show the sigil firing
        /// and mark the sigil as learned.
        /// </summary>
        public IEnumerator PreSuccessfulTriggerSequence()
        {
            yield break;
        }

        public IEnumerator LearnAbility(float startDelay = 0f)
        {
            yield break;
        }
    }

    public abstract class ActivatedAbilityBehaviour : AbilityBehaviour
    {
        public virtual int EnergyCost => 0;

        public abstract IEnumerator Activate();

        // What the game runs when the player clicks the sigil: the energy is paid, then the sigil acts.
        public IEnumerator OnActivatedAbility()
        {
            // Only energy is checked and spent in this stub; the game's activated sigils also
            // check a bone cost and whether the sigil can activate.
            if (ResourcesManager.Instance.PlayerEnergy < EnergyCost)
            {
                yield break;
            }
            ResourcesManager.Instance.PlayerEnergy -= EnergyCost;
            yield return Activate();
        }
    }

    // The game's Strafe: at its owner's turn end the card moves one slot, turning at the edge or when blocked.
    public class Strafe : AbilityBehaviour
    {
        protected bool movingLeft;

        public override Ability Ability => Ability.Strafe;

        public override bool RespondsToTurnEnd(bool playerTurnEnd)
        {
            return base.Card.OpponentCard != playerTurnEnd;
        }

        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            CardSlot toLeft = BoardManager.Instance.GetAdjacent(base.Card.Slot, true);
            CardSlot toRight = BoardManager.Instance.GetAdjacent(base.Card.Slot, false);
            bool canLeft = toLeft != null && toLeft.Card == null;
            bool canRight = toRight != null && toRight.Card == null;
            if (movingLeft ? !canLeft : !canRight)
            {
                movingLeft = !movingLeft;
            }
            CardSlot destination = movingLeft ? toLeft : toRight;
            if (destination != null && destination.Card == null)
            {
                CardSlot oldSlot = base.Card.Slot;
                yield return BoardManager.Instance.AssignCardToSlot(base.Card, destination);
                yield return PostSuccessfulMoveSequence(oldSlot);
            }
        }

        protected virtual IEnumerator PostSuccessfulMoveSequence(CardSlot oldSlot)
        {
            yield break;
        }
    }

    public abstract class SpecialCardBehaviour : TriggerReceiver
    {
        public PlayableCard PlayableCard => GetComponent<PlayableCard>();
    }

    public abstract class VariableStatBehaviour : SpecialCardBehaviour
    {
        public abstract SpecialStatIcon IconType { get; }

        public abstract int[] GetStatValues();
    }

    public class PlayableCardStatus
    {
        public int damageTaken;
        public bool lostShield;
        public List<Ability> hiddenAbilities = new List<Ability>();
    }

    public class PlayableCard : Card
    {
        public CardSlot Slot;
        public PlayableCardStatus Status = new PlayableCardStatus();
        public List<CardModificationInfo> temporaryMods = new List<CardModificationInfo>();
        public bool Dead;

        public bool OpponentCard { get; set; }
        public List<CardModificationInfo> TemporaryMods => temporaryMods;
        public int MaxHealth => base.Info.Health + temporaryMods.Sum(m => m.healthAdjustment);
        public int Health => MaxHealth - Status.damageTaken;

        public int Attack
        {
            get
            {
                VariableStatBehaviour variable = GetComponent<VariableStatBehaviour>();
                bool variableAttack = variable != null && StatIconManager.AllStatIcons.Find(s => s.Id == variable.IconType)?.Info.appliesToAttack == true;
                int baseAttack = variableAttack ? variable.GetStatValues()[0] : base.Info.Attack;
                return Math.Max(0, baseAttack + temporaryMods.Sum(m => m.attackAdjustment));
            }
        }

        public List<Ability> Abilities => base.Info.Abilities.Concat(temporaryMods.SelectMany(m => m.abilities)).ToList();

        // A card as the game makes it: one behaviour for each of its sigils and for its special stat icon.
        public static PlayableCard Create(CardInfo info, bool opponentCard)
        {
            PlayableCard card = new GameObject(info.name).AddComponent<PlayableCard>();
            card.OpponentCard = opponentCard;
            card.SetInfo(info);
            return card;
        }

        public override void SetInfo(CardInfo info)
        {
            base.SetInfo(info);
            Type statType = StatIconManager.AllStatIcons.Find(s => s.Id == info.specialStatIcon && info.specialStatIcon != SpecialStatIcon.None)?.VariableStatBehavior;
            if (statType != null)
            {
                gameObject.AddComponent(statType);
            }
            GiveBehaviours();
        }

        private void GiveBehaviours()
        {
            foreach (Ability ability in Abilities.Distinct())
            {
                Type type = ability == Ability.Strafe ? typeof(Strafe) : AbilityManager.AllAbilities.Find(a => a.Id == ability)?.AbilityBehavior;
                if (type != null && !gameObject.components.Any(c => c.GetType() == type))
                {
                    gameObject.AddComponent(type);
                }
            }
        }

        public bool HasAbility(Ability ability)
        {
            return Abilities.Contains(ability);
        }

        public bool HasShield()
        {
            return HasAbility(Ability.DeathShield) && !Status.lostShield;
        }

        public void AddTemporaryMod(CardModificationInfo mod)
        {
            temporaryMods.Add(mod);
            GiveBehaviours();
        }

        public void HealDamage(int amount)
        {
            Status.damageTaken = Math.Max(0, Status.damageTaken - amount);
        }

        public IEnumerator FlipInHand(Action midFlipCallback)
        {
            // The callback runs at once in this stub; the game calls it partway through the card's
            // flip animation.
            midFlipCallback();
            yield break;
        }

        public IEnumerator TakeDamage(int damage, PlayableCard attacker)
        {
            if (HasShield())
            {
                Status.lostShield = true;
                yield break;
            }
            Status.damageTaken += damage;
            yield return Trigger(r => r.RespondsToTakeDamage(attacker), r => r.OnTakeDamage(attacker));
            if (Health <= 0)
            {
                yield return Die(false, attacker);
            }
        }

        public IEnumerator Die(bool wasSacrifice, PlayableCard killer = null, bool playSound = true)
        {
            if (Dead)
            {
                yield break;
            }
            Dead = true;
            CardSlot deathSlot = Slot;
            yield return Trigger(r => r.RespondsToDie(wasSacrifice, killer), r => r.OnDie(wasSacrifice, killer));
            if (deathSlot != null && deathSlot.Card == this)
            {
                deathSlot.Card = null;
            }
            yield return TriggerOnBoard(r => r.RespondsToOtherCardDie(this, deathSlot, killer != null, killer), r => r.OnOtherCardDie(this, deathSlot, killer != null, killer));
            Destroy(gameObject);
        }

        internal IEnumerator Trigger(Func<TriggerReceiver, bool> responds, Func<TriggerReceiver, IEnumerator> respond)
        {
            foreach (TriggerReceiver receiver in gameObject.components.OfType<TriggerReceiver>().ToList())
            {
                if (responds(receiver))
                {
                    yield return respond(receiver);
                }
            }
        }

        internal static IEnumerator TriggerOnBoard(Func<TriggerReceiver, bool> responds, Func<TriggerReceiver, IEnumerator> respond)
        {
            foreach (PlayableCard card in BoardManager.Instance.AllSlots.Select(s => s.Card).Where(c => c != null).ToList())
            {
                yield return card.Trigger(responds, respond);
            }
        }
    }

    public class CardSlot : MonoBehaviour
    {
        public PlayableCard Card;
        public bool IsPlayerSlot;
        public int Index;
        public CardSlot opposingSlot;
    }

    public class BoardManager : Singleton<BoardManager>
    {
        private readonly List<CardSlot> playerSlots = new List<CardSlot>();
        private readonly List<CardSlot> opponentSlots = new List<CardSlot>();

        // Stand-in only: the player's choice of a slot, set by the host.
        public Func<List<CardSlot>, List<CardSlot>, CardSlot> targetChooser;

        public List<CardSlot> PlayerSlotsCopy => new List<CardSlot>(playerSlots);
        public List<CardSlot> OpponentSlotsCopy => new List<CardSlot>(opponentSlots);
        public List<CardSlot> AllSlots => playerSlots.Concat(opponentSlots).ToList();
        public List<CardSlot> AllSlotsCopy => AllSlots;
        public ViewController.ControlMode ChoosingSlotViewMode => ViewController.ControlMode.BoardChoosingSlot;
        public ViewController.ControlMode DefaultViewMode => ViewController.ControlMode.CardGameDefault;

        private void Awake()
        {
            for (int i = 0; i < 4; i++)
            {
                playerSlots.Add(NewSlot("PlayerSlot" + i, true, i));
                opponentSlots.Add(NewSlot("OpponentSlot" + i, false, i));
                playerSlots[i].opposingSlot = opponentSlots[i];
                opponentSlots[i].opposingSlot = playerSlots[i];
            }
        }

        private CardSlot NewSlot(string slotName, bool isPlayerSlot, int index)
        {
            CardSlot slot = new GameObject(slotName).AddComponent<CardSlot>();
            slot.transform.SetParent(transform, false);
            slot.IsPlayerSlot = isPlayerSlot;
            slot.Index = index;
            return slot;
        }

        public CardSlot GetAdjacent(CardSlot slot, bool adjacentOnLeft)
        {
            List<CardSlot> row = slot.IsPlayerSlot ? playerSlots : opponentSlots;
            int index = slot.Index + (adjacentOnLeft ? -1 : 1);
            return index >= 0 && index < row.Count ? row[index] : null;
        }

        public List<CardSlot> GetAdjacentSlots(CardSlot slot)
        {
            return new List<CardSlot> { GetAdjacent(slot, true), GetAdjacent(slot, false) }.FindAll(s => s != null);
        }

        public IEnumerator CreateCardInSlot(CardInfo info, CardSlot slot, float transitionLength = 0.1f, bool resolveTriggers = true)
        {
            PlayableCard card = PlayableCard.Create(info, !slot.IsPlayerSlot);
            yield return AssignCardToSlot(card, slot, transitionLength, null, resolveTriggers);
        }

        // Puts a card in a slot; a card that comes to the board (from nowhere or the hand) resolves on it.
        public IEnumerator AssignCardToSlot(PlayableCard card, CardSlot slot, float transitionDuration = 0.1f, Action tweenCompleteCallback = null, bool resolveTriggers = true)
        {
            bool toBoard = card.Slot == null;
            if (card.Slot != null && card.Slot.Card == card)
            {
                card.Slot.Card = null;
            }
            else if (PlayerHand.Instance != null)
            {
                PlayerHand.Instance.CardsInHand.Remove(card);
            }
            card.Slot = slot;
            slot.Card = card;
            card.transform.SetParent(slot.transform, false);
            tweenCompleteCallback?.Invoke();
            if (toBoard && resolveTriggers)
            {
                yield return card.Trigger(r => r.RespondsToResolveOnBoard(), r => r.OnResolveOnBoard());
            }
        }

        public IEnumerator ChooseTarget(List<CardSlot> allTargets, List<CardSlot> validTargets, Action<CardSlot> targetSelectedCallback, Action<CardSlot> invalidTargetCallback, Action<CardSlot> slotCursorEnterCallback, Func<bool> cancelCondition, CursorType cursorType)
        {
            CardSlot choice = targetChooser?.Invoke(allTargets, validTargets);
            if (choice == null || cancelCondition())
            {
                yield break;
            }
            slotCursorEnterCallback?.Invoke(choice);
            if (validTargets.Contains(choice))
            {
                targetSelectedCallback(choice);
            }
            else
            {
                invalidTargetCallback?.Invoke(choice);
            }
        }
    }

    public class ConduitCircuitManager : Singleton<ConduitCircuitManager>
    {
        // The nearest conduit card on each side of the slot in its row, when both exist.
        public List<PlayableCard> GetConduitsForSlot(CardSlot slot)
        {
            List<CardSlot> row = slot.IsPlayerSlot ? BoardManager.Instance.PlayerSlotsCopy : BoardManager.Instance.OpponentSlotsCopy;
            PlayableCard left = row.Take(slot.Index).Select(s => s.Card).LastOrDefault(IsConduit);
            PlayableCard right = row.Skip(slot.Index + 1).Select(s => s.Card).FirstOrDefault(IsConduit);
            return left != null && right != null ? new List<PlayableCard> { left, right } : new List<PlayableCard>();
        }

        private static bool IsConduit(PlayableCard card)
        {
            return card != null && card.Abilities.Any(a => AbilitiesUtil.GetInfo(a)?.conduit == true);
        }
    }

    public static class ShieldGeneratorItem
    {
        public static void AddShieldsToCards(List<PlayableCard> cards, List<CardSlot> slots)
        {
            foreach (PlayableCard card in cards)
            {
                if (!card.HasShield())
                {
                    card.Status.lostShield = false;
                    card.AddTemporaryMod(new CardModificationInfo(Ability.DeathShield));
                }
            }
        }
    }

    public class ResourcesManager : Singleton<ResourcesManager>
    {
        public int PlayerBones;
        public int PlayerEnergy;
        public readonly List<GemType> gems = new List<GemType>();

        public bool HasGem(GemType gem)
        {
            return gems.Contains(gem);
        }

        public void AddGem(GemType gem)
        {
            gems.Add(gem);
        }

        public void LoseGem(GemType gem)
        {
            gems.Remove(gem);
        }

        public IEnumerator AddBones(int amount, CardSlot slot = null)
        {
            // Bones are added at once in this stub, without the game's animation of bone tokens
            // coming from the given slot.
            PlayerBones += amount;
            yield break;
        }
    }

    public class Deck
    {
        public List<CardInfo> Cards = new List<CardInfo>();

        public int CardsInDeck => Cards.Count;

        public CardInfo Draw()
        {
            CardInfo top = Cards.FirstOrDefault();
            Cards.Remove(top);
            return top;
        }
    }

    public class PlayerHand : Singleton<PlayerHand>
    {
        public readonly List<PlayableCard> CardsInHand = new List<PlayableCard>();
    }

    public class PlayerHand3D : PlayerHand
    {
        public void MoveCardAboveHand(PlayableCard card)
        {
        }
    }

    public class CardDrawPiles : Singleton<CardDrawPiles>
    {
        public Deck Deck = new Deck();

        public IEnumerator DrawCardFromDeck(CardInfo specificCard = null, Action<PlayableCard> cardDrawnCallback = null)
        {
            yield return DrawToHand(specificCard ?? Deck.Draw(), cardDrawnCallback);
        }

        // A drawn card goes into the player's hand, and its Drawn triggers run.
        protected IEnumerator DrawToHand(CardInfo info, Action<PlayableCard> cardDrawnCallback)
        {
            if (info == null)
            {
                yield break;
            }
            PlayableCard card = PlayableCard.Create(info, false);
            card.transform.SetParent(PlayerHand.Instance.transform, false);
            PlayerHand.Instance.CardsInHand.Add(card);
            yield return card.Trigger(r => r.RespondsToDrawn(), r => r.OnDrawn());
            cardDrawnCallback?.Invoke(card);
        }
    }

    public class CardDrawPiles3D : CardDrawPiles
    {
        public Deck SideDeck = new Deck();

        public IEnumerator DrawFromSidePile()
        {
            yield return DrawToHand(SideDeck.Draw(), null);
        }
    }

    public class SpecialBattleSequencer : MonoBehaviour
    {
    }

    public class TurnManager : Singleton<TurnManager>
    {
        public SpecialBattleSequencer SpecialSequencer { get; set; }

        // Host calls: a turn ends, a turn starts.
        public IEnumerator DoTurnEnd(bool playerTurnEnd)
        {
            yield return PlayableCard.TriggerOnBoard(r => r.RespondsToTurnEnd(playerTurnEnd), r => r.OnTurnEnd(playerTurnEnd));
        }

        public IEnumerator DoUpkeepPhase(bool playerUpkeep)
        {
            yield return PlayableCard.TriggerOnBoard(r => r.RespondsToUpkeep(playerUpkeep), r => r.OnUpkeep(playerUpkeep));
        }
    }

    public class EncounterBlueprintData : ScriptableObject
    {
    }

    public class EncounterData
    {
        public EncounterBlueprintData Blueprint;
        public List<List<CardInfo>> opponentTurnPlan = new List<List<CardInfo>>();
    }

    public class Opponent : MonoBehaviour
    {
        public EncounterBlueprintData Blueprint;
        public List<List<CardInfo>> TurnPlan;
        public int NumLives { get; set; } = 1;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Opponent SpawnOpponent(EncounterData encounterData)
        {
            Opponent opponent = new GameObject("Opponent").AddComponent<Opponent>();
            opponent.Blueprint = encounterData.Blueprint;
            opponent.TurnPlan = encounterData.opponentTurnPlan.Select(turn => new List<CardInfo>(turn)).ToList();
            return opponent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerator IntroSequence(EncounterData encounter)
        {
            yield break;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerator OutroSequence(bool wasDefeated)
        {
            yield break;
        }
    }

    public class Part1BossOpponent : Opponent
    {
        public bool introPlayed;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IEnumerator IntroSequence(EncounterData encounter)
        {
            introPlayed = true;
            yield break;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerator LifeLostSequence()
        {
            yield break;
        }
    }
}
