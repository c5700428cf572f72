/*
 * Declares effect messages for game events: node-based effects, combat steps and results, wildling
 * and bidding outcomes, Westeros cards, achievements, HUD visibility and FX playback. Each class
 * only adds JSON-named data on top of EffectMessage, or PlayFXUnit for the FX effect, and
 * BidAmount's constructor is the only logic.
 */
using System.Collections.Generic;
using IronCanis.data;
using Networking;
using JsonFx.Json;
using Canis.json;
using Canis.messages.effect;

namespace IronCanis.networking.messages.effect {
    [DwdJsonEffect]
    public class GameOverEffect : EffectMessage {
        [JsonName("winner")] public Canis.utils.ids.AccountID winner;
    }

    [DwdJsonEffect]
    public class PanToLocationEffect : EffectMessage {
        /// <summary>
        /// PanToLocationEffect, ShowDoinkerEffect and PulseRegionEffect each hold just an
        /// IronNodeIndex under the key "node", declared as a property rather than a field.
        /// </summary>
        [JsonName("node")] public IronNodeIndex Node { get; set; }
    }

    [DwdJsonEffect]
    public class ShowDoinkerEffect : EffectMessage {
        [JsonName("node")] public IronNodeIndex Node { get; set; }
    }

    [DwdJsonEffect]
    public class PulseRegionEffect : EffectMessage {
        [JsonName("node")] public IronNodeIndex Node { get; set; }
    }

    /// <summary>
    /// This class and the four combat classes after it carry no DwdJsonEffect attribute, unlike the
    /// other effects in this file.
    /// </summary>
    public class CombatInitiatedEffect : EffectMessage { }

    public class CombatStartedEffect : EffectMessage { }

    public class CombatPostCardsEffect : EffectMessage { }

    public class CombatPostValyrianSteelEffect : EffectMessage { }

    public class CombatPostSupportEffect : EffectMessage {
        [JsonName("eligibleSupporters")] public List<Canis.utils.ids.AccountID> EligibleSupporters;
    }

    [DwdJsonEffect]
    public class CombatResolutionEffect : EffectMessage {
        /// <summary>
        /// Names the winning account, whereas NeutralForceCombatResolutionEffect below reports its
        /// outcome through an attackerWins flag instead.
        /// </summary>
        [JsonName("winner")] public Canis.utils.ids.AccountID winner;
        [JsonName("attackerScore")] public int attackerScore;
        [JsonName("defenderScore")] public int defenderScore;
    }

    [DwdJsonEffect]
    public class CombatDismissEffect : EffectMessage { }

    [DwdJsonEffect]
    public class SetHudVisibilityEffect : EffectMessage {
        [JsonName("visible")] public bool Visible;
    }

    [DwdJsonEffect]
    public class GenericCombatCardEffect : EffectMessage {
        [JsonName("entityID")] public Canis.utils.ids.EntityID entityID;
    }

    [DwdJsonEffect]
    public class WildlingResolutionEffect : EffectMessage {
        [JsonName("nightsWatchWon")] public bool nightsWatchWon;
        [JsonName("wildlingCard")] public Canis.utils.ids.EntityID wildlingCard;
        /// <summary>
        /// Maps each account ID to an int score.
        /// </summary>
        [JsonName("playerScores")] public Dictionary<Canis.utils.ids.AccountID, int> playerScores;
        [JsonName("isTiebreak")] public bool isTiebreak;
    }

    [DwdJsonEffect]
    public class WildlingTiebreakEffect : EffectMessage {
        [JsonName("nightsWatchWon")] public bool nightsWatchWon;
        [JsonName("chosenPlayer")] public Canis.utils.ids.AccountID chosenPlayer;
        [JsonName("tieBreakingText")] public Canis.utils.localization.LocalizableText tieBreakingText;
    }

    [DwdJsonEffect]
    public class GeneralCenterCameraEffect : EffectMessage {
        /// <summary>
        /// Takes a FamilyHouses value rather than a node index, unlike the node-based effects
        /// above.
        /// </summary>
        [JsonName("house")] public FamilyHouses house;
    }

    [DwdJsonEffect]
    public class BiddingResolutionEffect : EffectMessage {
        [JsonName("track")] public Tracks track;
        /// <summary>
        /// Each BidAmount pairs one house with its bid.
        /// </summary>
        [JsonName("orderedHouses")] public List<BidAmount> orderedHouses;
        [JsonName("willHaveTiebreak")] public bool willHaveTiebreak;
    }

    [System.Serializable]
    public class BidAmount {
        [JsonName("FamilyHouse")] public FamilyHouses FamilyHouse;
        [JsonName("Amount")] public int Amount;
        /// <summary>
        /// The only constructor sets both fields, and the class declares no parameterless
        /// constructor.
        /// </summary>
        public BidAmount(FamilyHouses house, int amt) {
            this.FamilyHouse = house;
            this.Amount = amt;
        }
    }

    [DwdJsonEffect]
    public class NeutralForceCombatResolutionEffect : EffectMessage {
        [JsonName("attackerWins")] public bool attackerWins;
        [JsonName("attackerScore")] public int attackerScore;
        [JsonName("defenderScore")] public int defenderScore;
    }

    [DwdJsonEffect]
    public class NoObjectivesScoredEffect : EffectMessage { }

    [DwdJsonEffect]
    public class WesterosCardEffect : EffectMessage {
        [JsonName("attr")]  public int attr;
    }

    [DwdJsonEffect]
    public class MatchIntroductionEffect : EffectMessage { }

    [DwdJsonEffect]
    public class AchievementsCompletedEffect : EffectMessage {
        [JsonName("accountID")] public Canis.utils.ids.AccountID accountID;
        /// <summary>
        /// Pairs one account ID with the list of IronAchievements it completed.
        /// </summary>
        [JsonName("completedAchievements")] public List<IronCanis.achievements.IronAchievements> completedAchievements;
    }

    [DwdJsonEffect]
    public class IronPlayFXEffect : PlayFXUnit {
        [JsonName("anchor")] public string Anchor;
        /// <summary>
        /// Starts as EntityID.Empty rather than null when nothing assigns a player.
        /// </summary>
        [JsonName("playerID")] public Canis.utils.ids.EntityID PlayerID = Canis.utils.ids.EntityID.Empty;
    }

}
