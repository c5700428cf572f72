/*
 * Holds the settings a match starts from, with each field bound to a JSON name through JsonName.
 * Raw string lists are turned into ArchetypeID lists by the properties. When a list is unset, they
 * fall back to StandardDecks defaults picked by the expansion flags and the player count. The copy
 * constructor and Clone copy every serialized field by reference. IronMatchModel is an empty
 * serializable class.
 */
using Canis;
using Canis.utils.ids;
using Google.Protobuf.Collections;
using IronCanis.data;
using JsonFx.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace IronCanis.match
{
    [Serializable]
    public class IronMatchInitData : MatchInitData
    {
        [JsonName("scenarioID")]
        public String scenarioID;

        [JsonName("WesterosDecksToUse")]
        public int WesterosDecksToUse = 3;

        [JsonName("archsForGame")]
        public List<String> archsForGame;

        [JsonName("WesterosDeckOneStacking")]
        public int WesterosDeckOneStacking;
        [JsonName("westerosDeckOne")]
        public List<String> westerosDeckOne;

        [JsonName("WesterosDeckTwoStacking")]
        public int WesterosDeckTwoStacking;
        [JsonName("westerosDeckTwo")]
        public List<String> westerosDeckTwo;

        [JsonName("WesterosDeckThreeStacking")]
        public int WesterosDeckThreeStacking;
        [JsonName("westerosDeckThree")]
        public List<String> westerosDeckThree;

        [JsonName("WildlingDeckStacking")]
        public int WildlingDeckStacking;
        [JsonName("wildlingDeck")]
        public List<String> wildlingDeck;

        [JsonName("tracksToBidOn")]
        public List<Tracks> tracksToBidOn;

        [JsonName("CastlesToWin")]
        public int CastlesToWin = 7;

        [JsonName("ironPlayers")]
        public List<IronPlayerMatchInitData> ironPlayers;

        [JsonName("SkipRavenChoice")]
        public bool SkipRavenChoice;

        [JsonName("MaxRounds")]
        public int MaxRounds = 10;

        [JsonName("startingHiddenElements")]
        public List<VisualElements> startingHiddenElements;

        [JsonName("WildlingIndexInc")]
        public int WildlingIndexInc = 1;

        /// <summary>
        /// Copied by reference in the copy constructor, so a clone shares this same array.
        /// </summary>
        [JsonName("ironGameState")]
        public byte[] ironGameState;

        [JsonName("DanceWithDragons")]
        public bool DanceWithDragons;

        [JsonName("FeastForCrows")]
        public bool FeastForCrows;

        [JsonName("TidesOfBattle")]
        public bool TidesOfBattle;

        [JsonName("CreatedBy")]
        public Int64 CreatedBy;

        [JsonName("IsRanked")]
        public bool IsRanked;

        [JsonName("IsLiveGame")]
        public bool IsLiveGame;

        /// <summary>
        /// Left out of the copy constructor, so a clone starts with null here whatever the source
        /// held.
        /// </summary>
        [NonSerialized]
        public RepeatedField<String> GameActionsSnapshot = null;

        /// <summary>
        /// Also not copied, so a clone always starts with false.
        /// </summary>
        [NonSerialized]
        public bool IsReconnect;

        public IronMatchInitData(GameID gID) : base(gID)
        {
        }

        /// <summary>
        /// Shallow copy. Lists and the byte array are shared, so adding a player or card through
        /// one instance shows up in the other. The base class copies its own part first.
        /// </summary>
        public IronMatchInitData(IronMatchInitData other) : base(other)
        {
            scenarioID = other.scenarioID;
            WesterosDecksToUse = other.WesterosDecksToUse;
            WesterosDeckOneStacking = other.WesterosDeckOneStacking;
            westerosDeckOne = other.westerosDeckOne;
            WesterosDeckTwoStacking = other.WesterosDeckTwoStacking;
            westerosDeckTwo = other.westerosDeckTwo;
            WesterosDeckThreeStacking = other.WesterosDeckThreeStacking;
            westerosDeckThree = other.westerosDeckThree;
            tracksToBidOn = other.tracksToBidOn;
            CastlesToWin = other.CastlesToWin;
            wildlingDeck = other.wildlingDeck;
            WildlingDeckStacking = other.WildlingDeckStacking;
            ironPlayers = other.ironPlayers;
            archsForGame = other.archsForGame;
            SkipRavenChoice = other.SkipRavenChoice;
            MaxRounds = other.MaxRounds;
            startingHiddenElements = other.startingHiddenElements;
            WildlingIndexInc = other.WildlingIndexInc;
            ironGameState = other.ironGameState;
            DanceWithDragons = other.DanceWithDragons;
            FeastForCrows = other.FeastForCrows;
            TidesOfBattle = other.TidesOfBattle;
            CreatedBy = other.CreatedBy;
            IsRanked = other.IsRanked;
            IsLiveGame = other.IsLiveGame;
        }

        /// <summary>
        /// Returns a shallow copy via the copy constructor; see its rules on shared lists.
        /// </summary>
        public IronMatchInitData Clone()
        {
            return new IronMatchInitData(this);
        }

        /// <summary>
        /// Creates the list on first use so callers need not set ironPlayers beforehand. Duplicates
        /// are not checked.
        /// </summary>
        public void AddIronPlayer(IronPlayerMatchInitData player)
        {
            if (ironPlayers == null)
            {
                ironPlayers = new List<IronPlayerMatchInitData>();
            }
            ironPlayers.Add(player);
        }

        /// <summary>
        /// Converts the stored strings into a fresh ArchetypeID list on each call. Only when
        /// archsForGame is empty does it choose a StandardDecks list instead, returning that list
        /// object itself rather than a copy.
        /// </summary>
        public List<ArchetypeID> ArchsForGame
        {
            get
            {
                if (ListUtil.IsEmpty(this.archsForGame))
                {
                    // DanceWithDragons is checked before FeastForCrows, so with both flags set the
                    // Dance list wins.
                    if (DanceWithDragons)
                    {
                        return StandardDecks.danceWithDragonsArchetypes;
                    }
                    else if (FeastForCrows)
                    {
                        return StandardDecks.feastForCrowsArchetypes;
                    }
                    // Reaching this point requires ironPlayers to be non-null. Two and three
                    // players share the three-player list. Any other count, such as 6 or 1, gets
                    // the standard list.
                    switch (ironPlayers.Count)
                    {
                        case 2:
                        case 3: return StandardDecks.threePlayerGame;
                        case 4: return StandardDecks.fourPlayerGame;
                        case 5: return StandardDecks.fivePlayerGame;
                        default: return StandardDecks.standardGameArchetypes;
                    }
                }
                else
                {
                    return this.archsForGame.Select(a => new ArchetypeID(a)).ToList();
                }
            }
        }

        public List<ArchetypeID> WesterosDeckOne
        {
            get
            {
                // Only FeastForCrows changes the phase one default; DanceWithDragons has no effect
                // on this deck.
                if (this.westerosDeckOne == null || ListUtil.IsEmpty(this.westerosDeckOne))
                {
                    if (FeastForCrows)
                    {
                        return StandardDecks.AFFCWesterosPhaseOneDeck;
                    }
                    else
                    {
                        return StandardDecks.westerosPhaseOneDeck;
                    }
                }
                else
                {
                    return this.westerosDeckOne.Select(a => new ArchetypeID(a)).ToList();
                }
            }
        }

        public List<ArchetypeID> WesterosDeckTwo
        {
            get
            {
                // Phase two, phase three and wildling decks have one default each, regardless of
                // expansion flags.
                if (this.westerosDeckTwo == null || ListUtil.IsEmpty(this.westerosDeckTwo))
                {
                    return StandardDecks.westerosPhaseTwoDeck;
                }
                else
                {
                    return this.westerosDeckTwo.Select(a => new ArchetypeID(a)).ToList();
                }
            }
        }

        public List<ArchetypeID> WesterosDeckThree
        {
            get
            {
                if (this.westerosDeckThree == null || ListUtil.IsEmpty(this.westerosDeckThree))
                {
                    return StandardDecks.westerosPhaseThreeDeck;
                }
                else
                {
                    return this.westerosDeckThree.Select(a => new ArchetypeID(a)).ToList();
                }
            }
        }

        public List<ArchetypeID> WildlingDeck
        {
            get
            {
                if (this.wildlingDeck == null || ListUtil.IsEmpty(this.wildlingDeck))
                {
                    return StandardDecks.wildlingDeck;
                }
                else
                {
                    return this.wildlingDeck.Select(a => new ArchetypeID(a)).ToList();
                }
            }
        }

        public List<Tracks> TracksToBidOn
        {
            get
            {
                // Unlike the archetype lists, a stored list is returned as the same object, so a
                // caller's edits change this data.
                if (this.tracksToBidOn == null || ListUtil.IsEmpty(this.tracksToBidOn))
                {
                    // A new default list is built on each call, in the order IronThrone, Fiefdom,
                    // KingsCourt.
                    return new List<Tracks> { Tracks.IronThrone, Tracks.Fiefdom, Tracks.KingsCourt };
                }
                else
                {
                    return this.tracksToBidOn;
                }
            }
        }

        public List<VisualElements> StartingHiddenElements
        {
            get
            {
                // Only null is replaced. A stored empty list is returned as is, meaning nothing
                // starts hidden either way.
                if (this.startingHiddenElements == null)
                {
                    return new List<VisualElements>();
                }
                else
                {
                    return this.startingHiddenElements;
                }
            }
        }

        /// <summary>
        /// Expansion flags override the MaxRounds field. DanceWithDragons gives 6 even when
        /// FeastForCrows is also set. FeastForCrows alone gives 10000. Otherwise MaxRounds is
        /// returned, which is 10 unless it was set.
        /// </summary>
        public int GetMaxRounds()
        {
            if (DanceWithDragons)
            {
                return 6;
            }
            else if (FeastForCrows)
            {
                return 10000;
            }
            return MaxRounds;
        }
    }

    /// <summary>
    /// Has only a parameterless constructor and no state here.
    /// </summary>
    [Serializable]
    public class IronMatchModel
    {
        public IronMatchModel()
        {
        }
    }
}
