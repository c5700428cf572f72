/*
 * Holds the inputs an AI uses to weigh combat and order choices. AICombatInformation carries one
 * combat's players and areas, and falls back to the attached CombatInfo whenever an area field was
 * left null. AIConstantsRef is a set of integer weights whose JsonName attributes map each field
 * to a JSON key of the same spelling, so JsonFx can fill it from data. AIConstants keeps one
 * current weight set in a static field and a thread-safe dictionary of sets keyed by int. The code
 * here does not link the two, so callers must install a set with SetInstance before reading
 * Constants.
 */
using System.Collections.Concurrent;
using Canis.entities;
using IronCanis.match.entities;
using JsonFx.Json;

namespace IronCanis.match.ai
{
	/// <summary>
	/// Carries both sides and the two areas of one combat. The area fields act as overrides: when
	/// one is left null, the matching lookup asks combatInfo instead.
	/// </summary>
	public class AICombatInformation
	{
		public int attackingOrDefending;
		public IronCanis.data.CombatInfo combatInfo;
		public IronPlayer player;
		public IronPlayer enemy;
		public Entity attackingArea;
		public Entity attackingFromArea;

		/// <summary>
		/// Returns attackingArea when it is set, without touching combatInfo. Only when it is null
		/// is the zone looked up through combatInfo for match m, so combatInfo must be non-null in
		/// that case or the call throws NullReferenceException.
		/// </summary>
		public Entity attackingLocation( Canis.Match m )
		{
			return attackingArea ?? combatInfo.GetCombatZoneEntity( m );
		}

		/// <summary>
		/// Uses the same fallback as attackingLocation: a set attackingFromArea wins, and otherwise
		/// the origin comes from combatInfo for match m.
		/// </summary>
		public Entity attackingFrom( Canis.Match m )
		{
			return attackingFromArea ?? combatInfo.GetAttackingFromLocationEntity( m );
		}
	}

	/// <summary>
	/// Each field is a signed weight. The initializer defaults stay in place for any key a JSON
	/// source leaves out, as long as the deserializer builds the object through its constructor.
	/// </summary>
	public class AIConstantsRef
	{
		/// <summary>
		/// RaidPort_Base and SupportPort_Base have no initializer, so they are 0 unless the data
		/// supplies them. Every other field in this class has a default.
		/// </summary>
		[JsonName("RaidPort_Base")]
		public int RaidPort_Base;

		[JsonName("SupportPort_Base")]
		public int SupportPort_Base;

		[JsonName("Raid_Flat_Value")]
		public int Raid_Flat_Value = 10;

		[JsonName("Raid_Dynamic_Value")]
		public int Raid_Dynamic_Value = 2;

		[JsonName("Raid_StarBonus_Value")]
		public int Raid_StarBonus_Value = 5;

		[JsonName("RaidFromSea_Flat_Value")]
		public int RaidFromSea_Flat_Value = 9;

		[JsonName("RaidFromSea_EnemyTerritory_Value")]
		public int RaidFromSea_EnemyTerritory_Value = 1;

		[JsonName("RaidFromSea_EnemyPowerIconArea_Value")]
		public int RaidFromSea_EnemyPowerIconArea_Value = 1;

		[JsonName("RaidPort_EnemySeaSpace")]
		public int RaidPort_EnemySeaSpace = 3;

		[JsonName("Consolidate_Flat_Value")]
		public int Consolidate_Flat_Value = 8;

		/// <summary>
		/// Defaults mix positive and negative values, such as -100 here against 8 for
		/// Consolidate_Flat_Value. The sign is part of the value, and loaded JSON may change it.
		/// </summary>
		[JsonName("Consolidate_Sea_Debuff")]
		public int Consolidate_Sea_Debuff = -100;

		[JsonName("Consolidate_Crown_Scaler")]
		public int Consolidate_Crown_Scaler = 5;

		[JsonName("Consolidate_Low_Power")]
		public int Consolidate_Low_Power = 10;

		[JsonName("Consolidate_Mid_Power")]
		public int Consolidate_Mid_Power = 8;

		[JsonName("Consolidate_Super_High_Power")]
		public int Consolidate_Super_High_Power = -20;

		[JsonName("Consolidate_High_Power")]
		public int Consolidate_High_Power = -5;

		[JsonName("Consolidate_Star_Has_Castle")]
		public int Consolidate_Star_Has_Castle = 25;

		[JsonName("Consolidate_Star_Has_Stronghold")]
		public int Consolidate_Star_Has_Stronghold = 35;

		[JsonName("Consolidate_Star_No_Valid_Space")]
		public int Consolidate_Star_No_Valid_Space = -40;

		[JsonName("ConsolidatePort_Base")]
		public int ConsolidatePort_Base = 10;

		[JsonName("ConsolidatePort_Zero")]
		public int ConsolidatePort_Zero = 10;

		[JsonName("ConsolidatePort_LowPower")]
		public int ConsolidatePort_LowPower = 8;

		[JsonName("ConsolidatePort_SuperHighPower")]
		public int ConsolidatePort_SuperHighPower = -20;

		[JsonName("ConsolidatePort_HighPower")]
		public int ConsolidatePort_HighPower = -5;

		[JsonName("ConsolidatePort_EnemyOwnedSea")]
		public int ConsolidatePort_EnemyOwnedSea = -10;

		// Attacking Support
		[JsonName("Support_Base_Units_Buff")]
		public int Support_Base_Units_Buff = 3;

		[JsonName("Support_FromSea_Base")]
		public int Support_FromSea_Base = 10;

		[JsonName("SupportFromSea_FriendlyNeighbors")]
		public int SupportFromSea_FriendlyNeighbors = 1;

		[JsonName("SupportFromSea_FriendlyCastlesStrongholds")]
		public int SupportFromSea_FriendlyCastlesStrongholds = 1;

		[JsonName("Support_Knight_Buff")]
		public int Support_Knight_Buff = 6;

		[JsonName("SupportPort_FriendlySeaSpace")]
		public int SupportPort_FriendlySeaSpace = 3;

		// Defense Bonuses
		[JsonName("Defense_Has_Castle")]
		public int Defense_Has_Castle = 10;

		[JsonName("Defense_Has_Stronghold")]
		public int Defense_Has_Stronghold = 20;

		[JsonName("Defense_Crowns_Barrels_Scaler")]
		public int Defense_Crowns_Barrels_Scaler = 5;

		[JsonName("Defense_No_Enemy_Armies")]
		public int Defense_No_Enemy_Armies = 100;

		[JsonName("Defense_BetterToMove")]
		public int Defense_BetterToMove = -20;

		[JsonName("Defense_EnemySiege")]
		public int Defense_EnemySiege = 5;

		[JsonName("DefenseSea_EnemiesNearby")]
		public int DefenseSea_EnemiesNearby = 2;

		[JsonName("DefenseSea_Base")]
		public int DefenseSea_Base = 7;

		[JsonName("DefensePort_Base")]
		public int DefensePort_Base = -100;

		// March Bonuses
		[JsonName("March_Adjacent_Stronghold")]
		public int March_Adjacent_Stronghold = 5;

		[JsonName("March_More_Than_One_Unit")]
		public int March_More_Than_One_Unit = -10;

		[JsonName("March_Uncontrolled_Castle_Or_Stronghold")]
		public int March_Uncontrolled_Castle_Or_Stronghold = 40;

		[JsonName("March_WeakerCastleOrStronghold")]
		public int March_WeakerCastleOrStronghold = 30;

		[JsonName("March_SurplusForAttacking")]
		public int March_SurplusForAttacking = 2;

		// Marching To Someplace Different
		[JsonName("March_GoingToGetCrownsOrBarrels")]
		public int March_GoingToGetCrownsOrBarrels = 5;

		[JsonName("March_NoCastleOrStronghold")]
		public int March_NoCastleOrStronghold = 5;

		[JsonName("March_MoreThanThreeUnits")]
		public int March_MoreThanThreeUnits = 5;

		[JsonName("MarchSea_Base")]
		public int MarchSea_Base = 1;

		[JsonName("MarchSea_MultipleShips")]
		public int MarchSea_MultipleShips = 10;

		[JsonName("MarchSea_UnoccupiedNeighbor")]
		public int MarchSea_UnoccupiedNeighbor = 5;

		[JsonName("MarchSea_OneEnemyShip")]
		public int MarchSea_OneEnemyShip = 2;

		[JsonName("MarchPort_SupplyDebuff")]
		public int MarchPort_SupplyDebuff = -6;

		[JsonName("MarchPort_EnemyOwnedSea")]
		public int MarchPort_EnemyOwnedSea = 6;

		[JsonName("MarchPort_Base")]
		public int MarchPort_Base = 6;

		[JsonName("MarchPort_UnoccupiedNeighbor")]
		public int MarchPort_UnoccupiedNeighbor = 10;

		[JsonName("AddShipToOccupiedSea")]
		public int AddShipToOccupiedSea = 5;

		[JsonName("AddShipToEmptySea")]
		public int AddShipToEmptySea = 10;

		[JsonName("AddShipToPort")]
		public int AddShipToPort = 20;

		[JsonName("FreeSeaLocation")]
		public int FreeSeaLocation = 10;

		[JsonName("MoveShipToBetterWater")]
		public int MoveShipToBetterWater = 10;

		[JsonName("InitiateSeaBattle")]
		public int InitiateSeaBattle = 15;

		[JsonName("FeastForCrowsArrynBonus")]
		public int FeastForCrowsArrynBonus = 10;
	}

	static public class AIConstants
	{
		/// <summary>
		/// Stays null until SetInstance runs, so any reader that dereferences it earlier gets a
		/// NullReferenceException.
		/// </summary>
		static public AIConstantsRef Constants = null;

		/// <summary>
		/// Swaps the shared reference without copying or locking. Every later read of Constants
		/// sees the new object, and passing null clears it.
		/// </summary>
		static public void SetInstance( AIConstantsRef ai )
		{
			Constants = ai;
		}

		/// <summary>
		/// ConcurrentDictionary lets several threads add and read weight sets without external
		/// locks. Whoever fills it decides what the int key identifies.
		/// </summary>
		static public ConcurrentDictionary<int, AIConstantsRef> loadedContants = new ConcurrentDictionary<int, AIConstantsRef>();
	}
}
