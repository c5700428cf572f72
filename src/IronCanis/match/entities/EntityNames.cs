/*
 * Collects string names for match entities: board pieces, decks with their discard piles, unit and
 * token pools, and objective areas. Most values equal their constant's name. Because const strings
 * are compiled into each caller, renaming a value means rebuilding every user.
 */
namespace IronCanis.match.entities {
    public static class EntityNames {
        public const string Castle = "Castle";
        public const string Map = "Map";
        public const string Node = "Node";
        public const string Playmat = "Playmat";
        public const string Player = "Player";
        public const string Port = "Port";
        public const string Stronghold = "Stronghold";
        public const string Unit = "Unit";

        public const string Hand = "Hand";
        public const string Discard = "Discard";

        public const string ShipPool = "ShipPool";
        public const string KnightPool = "KnightPool";
        public const string FootmanPool = "FootmanPool";
        public const string SiegeEnginePool = "SiegeEnginePool";
        public const string PowerPool = "PowerPool";
        public const string OrderPool = "OrderPool";
        /// <summary>
        /// Wildling and each Westeros phase pair a deck name with a discard name; the Westeros
        /// names differ only by the phase word.
        /// </summary>
        public const string WildlingDeck = "WildlingDeck";
        public const string WildlingDiscard = "WildlingDiscard";
        public const string WesterosPhaseOneDeck = "WesterosPhaseOneDeck";
        public const string WesterosPhaseOneDiscard = "WesterosPhaseOneDiscard";
        public const string WesterosPhaseTwoDeck = "WesterosPhaseTwoDeck";
        public const string WesterosPhaseTwoDiscard = "WesterosPhaseTwoDiscard";
        public const string WesterosPhaseThreeDeck = "WesterosPhaseThreeDeck";
        public const string WesterosPhaseThreeDiscard = "WesterosPhaseThreeDiscard";

        public const string PowerTokenPool = "PowerTokenPool";
        public const string RavenToken = "RavenToken";
        public const string SwordToken = "SwordToken";
        public const string IronThroneToken = "IronThroneToken";

        public const string GarrisonDiscard = "GarrisonDiscard";

        public const string CancelEntity = "CancelEntity";

        /// <summary>
        /// This value differs from its constant's name, so a text search for SelectionFilter will
        /// not find the entity name itself.
        /// </summary>
        public const string SelectionFilter = "SelectionAttrsEnt";

        public const string TidesOfBattleDeck = "TidesOfBattleDeck";
        public const string TidesOfBattleDiscard = "TidesOfBattleDiscard";
        /// <summary>
        /// Tides of battle has a third name, Pile, besides its deck and discard.
        /// </summary>
        public const string TidesOfBattlePile = "TidesOfBattlePile";

        public const string ObjectivesHand = "ObjectivesHand";
        public const string ScoredObjectives = "ScoredObjectives";
        public const string ObjectiveDeck = "ObjectiveDeck";
        public const string ObjectiveDisplayArea = "ObjectiveDisplayArea";

        public const string VassalDeck = "VassalDeck";
    }
}
