/*
 * Carries a player's match setup, adding a starting house, an AI personality, a vassal flag and
 * two integer traits to the inherited PlayerMatchInitData, and turns it into a label for
 * analytics. Constructors forward their arguments to the base, and the ones built for a vassal or
 * given an AI level of 0 also set IsVassal. AnalyticsName reads the inherited isHuman, metadata,
 * accountID and aiLevel members, and uses getDifficulty and getPersonality to build labels for AI
 * players.
 */
using JsonFx.Json;
using System;
using Canis;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.networking.protobuf;

namespace IronCanis.match
{
    [Serializable()]
    public class IronPlayerMatchInitData : PlayerMatchInitData
    {
        [JsonName("StartingHouse")]
        public FamilyHouses StartingHouse;

        [JsonName("Personality")]
        public IronAIPlayer.Types.Personality Personality;

        /// <summary>
        /// Serialized under the JSON key "Vassal", not under the field's own name.
        /// </summary>
        [JsonName("Vassal")]
        public bool IsVassal;

        [JsonName("Agreeableness")]
        public int Agreeableness;

        [JsonName("Trustworthiness")]
        public int Trustworthiness;

        public IronPlayerMatchInitData(int ail) : base(ail, null, null) { }

        /// <summary>
        /// Constructor for Vassal
        /// </summary>
        public IronPlayerMatchInitData(bool vassal) : base(0, null, null)
        {
            // IsVassal is set true whatever the argument is, and the AI level passed to the base
            // is 0.
            IsVassal = true;
        }

        public IronPlayerMatchInitData(string n) : base(n) { }

        public IronPlayerMatchInitData(string n, AccountID aid) : base(n, aid) { }

        public IronPlayerMatchInitData(int ail, AccountID aid) : base(ail, aid, null)
        {
            // An AI level of 0 is treated as a vassal, which matches the 0 that the vassal
            // constructor passes.
            if(ail == 0)
            {
                IsVassal = true;
            }
        }

        public IronPlayerMatchInitData(PlayerMatchInitData other) : base(other) { }

        //  Analytics APi
        public string AnalyticsName(bool isOnline)
        {
            if (isOnline)
            {
                if (isHuman)
                {
                    string userid;
                    // Online humans prefer the "user_id" metadata entry and fall back to the
                    // account ID's string.
                    if (metadata.TryGetValue("user_id", out userid))
                    {
                        return userid;
                    }
                    else
                    {
                        return accountID.ToString();
                    }

                }
            }
            else
            {
                if (isHuman)
                {
                    return "local_player";
                }
            }
            // Non-human players, online or not, get "ai_<difficulty>_<personality>"; for example,
            // Hard with Aggressive gives "ai_hard_aggressive".
            return "ai_" + getDifficulty() + "_" + getPersonality();

        }

        private string getDifficulty()
        {
            switch (aiLevel)
            {
                case (int)IronAIPlayer.Types.Difficulty.Hard:
                    return "hard";
                case (int)IronAIPlayer.Types.Difficulty.Medium:
                    return "medium";
                case (int)IronAIPlayer.Types.Difficulty.Easy:
                    return "easy";
                // Any aiLevel that matches none of the three cases is labelled "vassal".
                default:
                    return "vassal";
            }
        }

        private string getPersonality()
        {
            switch (Personality)
            {
                case IronAIPlayer.Types.Personality.Aggressive:
                    return "aggressive";
                case IronAIPlayer.Types.Personality.Balanced:
                    return "balanced";
                case IronAIPlayer.Types.Personality.Defensive:
                    return "defensive";
                // Any personality other than the three listed is labelled "normal".
                default:
                    return "normal";
            }
        }
    }
}
