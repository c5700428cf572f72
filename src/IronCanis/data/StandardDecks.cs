/*
 * Defines, as fixed lists of archetype IDs, the decks and house sets used to set up a game. The
 * lists are built once, when the static class is first used. An ID that appears more than once
 * stands for that many separate entries, so a list's length counts cards, not distinct kinds.
 * Every field is a public, non-readonly static list. All readers therefore share one instance, and
 * any change made through a field is seen by every later reader.
 */
using System.Collections.Generic;
using Canis.utils.ids;
using IronCanis.archetypes.cardArchs;
using IronCanis.archetypes.cardArchs.AFeastForCrows;
using IronCanis.archetypes.cardArchs.AFeastForCrows.objectives;
using IronCanis.archetypes.cardArchs.Vassals;
using IronCanis.archetypes.houseArchs;
using IronCanis.archetypes.houseArchs.ADanceWithDragons;
using IronCanis.archetypes.houseArchs.AFeastForCrows;

namespace IronCanis.data {
    public static class StandardDecks {
        /// <summary>
        /// Nine entries, and each ID appears only once.
        /// </summary>
        public static List<ArchetypeID> wildlingDeck = new List<ArchetypeID>() {
            CrowKillers.archID, 
            TheHordeDescends.archID, 
            SilenceattheWall.archID, 
            AKingBeyondtheWall.archID, 
            PreemptiveRaid.archID, 
            SkinchangerScout.archID,
            MammothRiders.archID, 
            MassingontheMilkwater.archID, 
            RattleshirtsRaiders.archID
        };
        
        /// <summary>
        /// Ten entries from five distinct IDs: Supply and Mustering appear three times each,
        /// AThroneofBlades twice, and LastDaysofSummer and WinterisComing once, giving 3+3+2+1+1 =
        /// 10.
        /// </summary>
        public static List<ArchetypeID> westerosPhaseOneDeck = new List<ArchetypeID>() {
            LastDaysofSummer.archID, 
            Supply.archID, 
            Supply.archID, 
            Supply.archID, 
            AThroneofBlades.archID, 
            AThroneofBlades.archID, 
            WinterisComing.archID,
            Mustering.archID, 
            Mustering.archID, 
            Mustering.archID
        };

        /// <summary>
        /// Ten entries, the same size as westerosPhaseOneDeck: AFFCShiftingAmbitions,
        /// AFFCTheBurdenofPower and AFFCRallytheMen appear twice each, and four other IDs once,
        /// giving 6+4 = 10.
        /// </summary>
        public static List<ArchetypeID> AFFCWesterosPhaseOneDeck = new List<ArchetypeID>() {
            AFFCShiftingAmbitions.archID, 
            AFFCShiftingAmbitions.archID, 
            AFFCNewInformation.archID, 
            AFFCIronbornRaid.archID, 
            AFFCTheBurdenofPower.archID, 
            AFFCTheBurdenofPower.archID, 
            AFFCFamine.archID,
            AFFCRallytheMen.archID, 
            AFFCRallytheMen.archID, 
            AFFCMustering.archID
        };
        
        /// <summary>
        /// Ten entries: ClashofKings and GameofThrones appear three times each, DarkWingsDarkWords
        /// twice, and WinterisComingTwo and LastDaysofSummerTwo once, giving 3+3+2+1+1 = 10.
        /// </summary>
        public static List<ArchetypeID> westerosPhaseTwoDeck = new List<ArchetypeID>() {
            WinterisComingTwo.archID, 
            ClashofKings.archID,
            ClashofKings.archID,
            ClashofKings.archID,
            LastDaysofSummerTwo.archID,
            GameofThrones.archID,
            GameofThrones.archID,
            GameofThrones.archID,
            DarkWingsDarkWords.archID,
            DarkWingsDarkWords.archID
        };
        
        /// <summary>
        /// Ten entries: WildlingsAttack appears three times, PuttotheSword twice, and five other
        /// IDs once each, giving 3+2+5 = 10.
        /// </summary>
        public static List<ArchetypeID> westerosPhaseThreeDeck = new List<ArchetypeID>() {
            WildlingsAttack.archID, 
            WildlingsAttack.archID, 
            WildlingsAttack.archID,
            PuttotheSword.archID,
            PuttotheSword.archID,
            FeastforCrows.archID,
            StormofSwords.archID,
            SeaofStorms.archID,
            RainsofAutumn.archID,
            WebofLies.archID
        };

        /// <summary>
        /// Six house IDs, each listed once; the three player-count lists below are subsets of this
        /// list and keep its relative order.
        /// </summary>
        public static List<ArchetypeID> standardGameArchetypes = new List<ArchetypeID>() {
            HouseStark.archID, 
            HouseMartell.archID, 
            HouseGreyjoy.archID, 
            HouseLannister.archID, 
            HouseTyrell.archID, 
            HouseBaratheon.archID
        };
        
        /// <summary>
        /// Six entries, each ID listed once.
        /// </summary>
        public static List<ArchetypeID> danceWithDragonsArchetypes = new List<ArchetypeID>() {
            ADWDStark.archID,
            ADWDTyrell.archID,
            ADWDGreyjoy.archID,
            ADWDMartell.archID,
            ADWDBaratheon.archID,
            ADWDLannister.archID
        };
        
        /// <summary>
        /// Four entries, each ID once, so this set is two shorter than the two six-entry house
        /// lists above.
        /// </summary>
        public static List<ArchetypeID> feastForCrowsArchetypes = new List<ArchetypeID>() {
            AFFCArryn.archID, 
            AFFCBaratheon.archID,
            AFFCLannister.archID,
            AFFCStark.archID
        };
        
        /// <summary>
        /// This is standardGameArchetypes with HouseMartell removed and the remaining five IDs in
        /// the same order.
        /// </summary>
        public static List<ArchetypeID> fivePlayerGame = new List<ArchetypeID>() {
            HouseStark.archID,
            HouseGreyjoy.archID,
            HouseLannister.archID,
            HouseTyrell.archID,
            HouseBaratheon.archID
        };
        
        /// <summary>
        /// This is fivePlayerGame with HouseTyrell removed, leaving four IDs.
        /// </summary>
        public static List<ArchetypeID> fourPlayerGame = new List<ArchetypeID>() {
            HouseStark.archID,
            HouseGreyjoy.archID,
            HouseLannister.archID,
            HouseBaratheon.archID
        };
        
        /// <summary>
        /// This is fourPlayerGame with HouseGreyjoy removed, leaving three IDs.
        /// </summary>
        public static List<ArchetypeID> threePlayerGame = new List<ArchetypeID>() {
            HouseStark.archID,
            HouseLannister.archID,
            HouseBaratheon.archID
        };


        /// <summary>
        /// Seven entries, each ID listed once.
        /// </summary>
        public static List<ArchetypeID> VassalDeck = new List<ArchetypeID>() {
            Varys.archID, 
            JaqenHghar.archID, 
            SyrioForel.archID,
            JanosSlynt.archID, 
            JonConnington.archID, 
            BericDondarrion.archID,
            Bronn.archID
        };

        /// <summary>
        /// Twenty-eight entries, each ID appearing exactly once.
        /// </summary>
        public static List<ArchetypeID> AFFCObjectivesDeck = new List<ArchetypeID>() {
            AFFCFriendlyConfines.archID, 
            AFFCAStalwardPosition.archID, 
            AFFCARiperFruit.archID,
            AFFCAFirmGrip.archID,
            AFFCAMountainousTask.archID, 
            AFFCSpreadingtheWealth.archID, 
            AFFCThePeoplesChosen.archID,
            AFFCProtecttheNeck.archID, 
            AFFCTheFinalHour.archID, 
            AFFCNothingbutGhosts.archID,
            AFFCSupporttheCrowns.archID, 
            AFFCMercantileVentures.archID,
            AFFCAmpleHarvest.archID,
            AFFCPulltheWeeds.archID, 
            AFFCNavalSuperiority.archID, 
            AFFCTheRaven.archID, 
            AFFCTheThrone.archID, 
            AFFCTheBlade.archID, 
            AFFCHoldCourt.archID, 
            AFFCCrossingGuard.archID, 
            AFFCCavalryCharge.archID, 
            AFFCArborGold.archID,
            AFFCLandGrab.archID, 
            AFFCHomeInvasion.archID, 
            AFFCBackdoorPolitics.archID, 
            AFFCStoptheStorm.archID,
            AFFCExtendYourReach.archID, 
            AFFCTaketheBlack.archID
        };
    }
}
