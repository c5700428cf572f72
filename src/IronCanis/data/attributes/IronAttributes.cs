/*
 * Declares the game's attribute definitions as public static fields, each an
 * AttributeDefinition<T> that pairs a value type with an integer key, and exposes them through one
 * lookup built by reflection. The nested lookup gathers every public static field of
 * IronAttributes whose type implements IAttributeDefinition, then appends the lists from
 * TCAttributes and CoreAttributes. It indexes them by key, and the first definition seen for a key
 * wins. Callers use Definitions to resolve a key to its definition or value type, to enumerate
 * every collected definition, or to map an IronAttributes definition back to its field name. The
 * lookup depends on every definition field being assigned before Definitions is initialized.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;

using IronCanis.achievements;
using IronCanis.match;
using IronCanis.scenario;

namespace IronCanis.data.attributes
{
	/// <summary>
	/// Holds no instance state. Static field initializers run in textual order, so every definition
	/// field is assigned before Definitions is constructed further down.
	/// </summary>
	public static class IronAttributes
	{
		/// <summary>
		/// The constructor argument of each field is its key, and the lookup indexes by that key.
		/// If this key is shared with another field here or in TCAttributes or CoreAttributes, only
		/// one of those definitions can be reached by key. Value-type attributes are declared as
		/// Nullable&lt;T&gt; so that their value type admits null.
		/// </summary>
		public static readonly AttributeDefinition<Nullable<int>>					AILevel							= new AttributeDefinition<Nullable<int>>(400000);
		public static readonly AttributeDefinition<Nullable<int>>					Supply							= new AttributeDefinition<Nullable<int>>(400001);
		public static readonly AttributeDefinition<Nullable<int>>					Power							= new AttributeDefinition<Nullable<int>>(400002);		
		public static readonly AttributeDefinition<Nullable<IronTypes>>				IronType						= new AttributeDefinition<Nullable<IronTypes>>(400003);		
		public static readonly AttributeDefinition<ArchetypeID>						ArchID							= new AttributeDefinition<ArchetypeID>(400004);
		public static readonly AttributeDefinition<Nullable<IronNodeIndex>>			Index							= new AttributeDefinition<Nullable<IronNodeIndex>>(400005);
		public static readonly AttributeDefinition<Nullable<bool>>					HasPort							= new AttributeDefinition<Nullable<bool>>(400006);
		public static readonly AttributeDefinition<Nullable<bool>>					HasStronghold					= new AttributeDefinition<Nullable<bool>>(400007);
		public static readonly AttributeDefinition<Nullable<bool>>					HasCastle						= new AttributeDefinition<Nullable<bool>>(400008);
		public static readonly AttributeDefinition<List<AbilityID>>					AbilityIDs						= new AttributeDefinition<List<AbilityID>>(400009);
		public static readonly AttributeDefinition<List<EntityID>>					TriggerIDs						= new AttributeDefinition<List<EntityID>>(400010);
		public static readonly AttributeDefinition<Nullable<FamilyHouses>>			House							= new AttributeDefinition<Nullable<FamilyHouses>>(400011);
		public static readonly AttributeDefinition<Nullable<int>>					Score							= new AttributeDefinition<Nullable<int>>(400012);
		public static readonly AttributeDefinition<Dictionary<int, List<int>>>		SupplyData						= new AttributeDefinition<Dictionary<int, List<int>>>(400013);
		public static readonly AttributeDefinition<Nullable<int>>					WildlingIndex					= new AttributeDefinition<Nullable<int>>(400014);
		public static readonly AttributeDefinition<List<int>>						WildlingData					= new AttributeDefinition<List<int>>(400015);
		public static readonly AttributeDefinition<Nullable<int>>					Round							= new AttributeDefinition<Nullable<int>>(400016);
		public static readonly AttributeDefinition<List<FamilyHouses>>				IronThroneTrack					= new AttributeDefinition<List<FamilyHouses>>(400017);
		public static readonly AttributeDefinition<List<FamilyHouses>>				FiefdomTrack					= new AttributeDefinition<List<FamilyHouses>>(400018);
		public static readonly AttributeDefinition<List<FamilyHouses>>				KingsCourtTrack					= new AttributeDefinition<List<FamilyHouses>>(400019);
		public static readonly AttributeDefinition<List<int>>						KingsCourtData					= new AttributeDefinition<List<int>>(400020);
        /// <summary>
        /// Keys follow their own sequence rather than field position. These starting-unit arrays
        /// use 400021 to 400023, while the siege-engine and power-token arrays of the same type
        /// further down use 400066 and 400067.
        /// </summary>
        public static readonly AttributeDefinition<IronNodeIndex []>	            StartingFootmen			        = new AttributeDefinition<IronNodeIndex []>(400021);
        public static readonly AttributeDefinition<IronNodeIndex []>	            StartingShips			        = new AttributeDefinition<IronNodeIndex []>(400022);
        public static readonly AttributeDefinition<IronNodeIndex []>                StartingKnights			        = new AttributeDefinition<IronNodeIndex []>(400023);
		public static readonly AttributeDefinition<Nullable<int>>                   IronThroneSpot                  = new AttributeDefinition<Nullable<int>>(400024);
		public static readonly AttributeDefinition<Nullable<int>>                   FiefdomSpot                     = new AttributeDefinition<Nullable<int>>(400025);
		public static readonly AttributeDefinition<Nullable<int>>                   KingsCourtSpot                  = new AttributeDefinition<Nullable<int>>(400026);
		public static readonly AttributeDefinition<Nullable<int>>                   Strength                        = new AttributeDefinition<Nullable<int>>(400027);
		public static readonly AttributeDefinition<List<ArchetypeID>>				Deck                            = new AttributeDefinition<List<ArchetypeID>>(400028);
        public static readonly AttributeDefinition<LocalizableText>				    Description						= new AttributeDefinition<LocalizableText>(400029);
		public static readonly AttributeDefinition<Nullable<int>>					Fortifications					= new AttributeDefinition<Nullable<int>>(400030);
		public static readonly AttributeDefinition<Nullable<int>>					Swords							= new AttributeDefinition<Nullable<int>>(400031);
		public static readonly AttributeDefinition<Nullable<int>>					Phase							= new AttributeDefinition<Nullable<int>>(400032);
		public static readonly AttributeDefinition<Nullable<CardFrames>>			CardFrame						= new AttributeDefinition<Nullable<CardFrames>>(400033);
		public static readonly AttributeDefinition<Nullable<bool>>					IsWildlingAttack				= new AttributeDefinition<Nullable<bool>>(400034);
		public static readonly AttributeDefinition<Nullable<int>>					MaxPlayers						= new AttributeDefinition<Nullable<int>>(400035);
		public static readonly AttributeDefinition<Nullable<int>>					MinPlayers						= new AttributeDefinition<Nullable<int>>(400036);
		public static readonly AttributeDefinition<List<ArchetypeID>>				GarrisonID						= new AttributeDefinition<List<ArchetypeID>>(400037);
        public static readonly AttributeDefinition<List<OrderTypes>>				OrderType						= new AttributeDefinition<List<OrderTypes>>(400038);
        public static readonly AttributeDefinition<Nullable<bool>>					HasStar							= new AttributeDefinition<Nullable<bool>>(400039);
		public static readonly AttributeDefinition<List<AccountID>>					VisibleToAccounts				= new AttributeDefinition<List<AccountID>>(400040);
		public static readonly AttributeDefinition<EntityID>						WildlingCard					= new AttributeDefinition<EntityID>(400041);
		public static readonly AttributeDefinition<Nullable<bool>>					GameOver						= new AttributeDefinition<Nullable<bool>>(400042);
		public static readonly AttributeDefinition<CombatInfo>						CombatInfo						= new AttributeDefinition<CombatInfo>(400043);
		public static readonly AttributeDefinition<Nullable<bool>>					Routed							= new AttributeDefinition<Nullable<bool>>(400044);
        public static readonly AttributeDefinition<EntityID>                        WesterosCardPhaseOne            = new AttributeDefinition<EntityID>(400045);
        public static readonly AttributeDefinition<EntityID>                        WesterosCardPhaseTwo            = new AttributeDefinition<EntityID>(400046);
        public static readonly AttributeDefinition<EntityID>                        WesterosCardPhaseThree          = new AttributeDefinition<EntityID>(400047);
        public static readonly AttributeDefinition<List<EntityID>>                  FiniteSelectionOfEntities       = new AttributeDefinition<List<EntityID>>(400048);
        public static readonly AttributeDefinition<List<ArchetypeID>>               FilteredOrders                  = new AttributeDefinition<List<ArchetypeID>>(400049);
        public static readonly AttributeDefinition<Nullable<int>>                   BidAmount                       = new AttributeDefinition<Nullable<int>>(400050);
        public static readonly AttributeDefinition<Nullable<HouseCardAbilities>>    HouseAbilityType                = new AttributeDefinition<Nullable<HouseCardAbilities>>(400051);
        public static readonly AttributeDefinition<Nullable<bool>>                  SkipCasualties                  = new AttributeDefinition<Nullable<bool>>(400052);
        public static readonly AttributeDefinition<AccountID>                       RetreatPlayer                   = new AttributeDefinition<AccountID>(400053);
        public static readonly AttributeDefinition<List<AccountID>>                 SimultaneousWildlingLosers      = new AttributeDefinition<List<AccountID>>(400054);
        public static readonly AttributeDefinition<Nullable<bool>>                  SimultaneousWildlingLoss        = new AttributeDefinition<Nullable<bool>>(400055);
        public static readonly AttributeDefinition<List<AccountID>>                 FilteredFromWildlingBidding     = new AttributeDefinition<List<AccountID>>(400056);
		public static readonly AttributeDefinition<ArchetypeID>						PortSeaDirection				= new AttributeDefinition<ArchetypeID>(400057);
        public static readonly AttributeDefinition<LocalizableText>                 IsSelecting                     = new AttributeDefinition<LocalizableText>(400058);
        public static readonly AttributeDefinition<Nullable<bool>>                  IsActive                        = new AttributeDefinition<Nullable<bool>>(400059);
        public static readonly AttributeDefinition<LocalizableText>                 Description2                    = new AttributeDefinition<LocalizableText>(400060);
        public static readonly AttributeDefinition<MarchInfo>                       MarchInfo                       = new AttributeDefinition<MarchInfo>(400061);
		public static readonly AttributeDefinition<string>							Image							= new AttributeDefinition<string>(400062);
        public static readonly AttributeDefinition<Nullable<int>>					SelectionPhase					= new AttributeDefinition<Nullable<int>>(400063);
		public static readonly AttributeDefinition<List<VisualElements>>			HiddenElements					= new AttributeDefinition<List<VisualElements>>(400064);
        public static readonly AttributeDefinition<Nullable<bool>>					HasBeenSupportedByPlayer		= new AttributeDefinition<Nullable<bool>>(400065);
        public static readonly AttributeDefinition<IronNodeIndex []>				StartingSiegeEngines		    = new AttributeDefinition<IronNodeIndex []>(400066);
        public static readonly AttributeDefinition<IronNodeIndex []>				StartingPowerTokens		        = new AttributeDefinition<IronNodeIndex []>(400067);
        public static readonly AttributeDefinition<List<LocalizableText>>           WinConditionDescription         = new AttributeDefinition<List<LocalizableText>>(400068);
        public static readonly AttributeDefinition<List<LocalizableText>>           SpecialRules                    = new AttributeDefinition<List<LocalizableText>>(400069);
		public static readonly AttributeDefinition<Objective[]>						Objectives					    = new AttributeDefinition<Objective[]>(400070);
		public static readonly AttributeDefinition<int[]>				            CompletedObjectives		        = new AttributeDefinition<int[]>(400071);
		public static readonly AttributeDefinition<Nullable<bool>>					CompletedScenarioTasks 		    = new AttributeDefinition<Nullable<bool>>(400072);
		public static readonly AttributeDefinition<Nullable<bool>>					SpecialRaidOrder			    = new AttributeDefinition<Nullable<bool>>(400073);
		public static readonly AttributeDefinition<Nullable<bool>>					LockedArea					    = new AttributeDefinition<Nullable<bool>>(400074);
        public static readonly AttributeDefinition<EntityID>						ForceSelectionStepOne		    = new AttributeDefinition<EntityID>(400075);
        public static readonly AttributeDefinition<EntityID>						ForceSelectionStepTwo		    = new AttributeDefinition<EntityID>(400076);
        public static readonly AttributeDefinition<EntityID>						FilterSelectionStepOne		    = new AttributeDefinition<EntityID>(400077);
        public static readonly AttributeDefinition<EntityID>						FilterSelectionStepTwo		    = new AttributeDefinition<EntityID>(400078);
        public static readonly AttributeDefinition<Nullable<int>>					ForceIntChoice				    = new AttributeDefinition<Nullable<int>>(400079);
        public static readonly AttributeDefinition<Nullable<int>>					FilterIntChoice				    = new AttributeDefinition<Nullable<int>>(400080);
		public static readonly AttributeDefinition<Nullable<bool>>					FilterDone					    = new AttributeDefinition<Nullable<bool>>(400081);
		public static readonly AttributeDefinition<Nullable<bool>>					ForceDone					    = new AttributeDefinition<Nullable<bool>>(400082);
		public static readonly AttributeDefinition<EntityID>						NextMusterLocation			    = new AttributeDefinition<EntityID>(400083);
		public static readonly AttributeDefinition<List<string>>					ForceSelectionList			    = new AttributeDefinition<List<string>>(400084);
        public static readonly AttributeDefinition<Nullable<bool>>					DiscardAfterPlay				= new AttributeDefinition<Nullable<bool>>(400085);
        public static readonly AttributeDefinition<Nullable<FamilyHouses>>			HomeArea						= new AttributeDefinition<Nullable<FamilyHouses>>(400086);
        public static readonly AttributeDefinition<Nullable<bool>>     				IgnoreText						= new AttributeDefinition<Nullable<bool>>(400087);
        public static readonly AttributeDefinition<Nullable<int>>					Skulls							= new AttributeDefinition<Nullable<int>>(400088);
        public static readonly AttributeDefinition<List<LocalizableText>>           SpecialRulesTitle              = new AttributeDefinition<List<LocalizableText>>(400089);
        /// <summary>
        /// Key 400090 is not assigned in this list. The lookup only needs keys to be distinct, not
        /// contiguous.
        /// </summary>
        public static readonly AttributeDefinition<EntityID []>						FilterManySelectionStepOne	    = new AttributeDefinition<EntityID []>(400091);
        public static readonly AttributeDefinition<Nullable<int>>					ActionSubPhase				    = new AttributeDefinition<Nullable<int>>(400092);
        public static readonly AttributeDefinition<EntityID []>						PlayedOrders					= new AttributeDefinition<EntityID []>(400093);
		public static readonly AttributeDefinition<Dictionary<IronAchievements, int>> AchievementCounts				= new AttributeDefinition<Dictionary<IronAchievements, int>>(400094);
		public static readonly AttributeDefinition<ArchetypeID>						 HouseObjective					= new AttributeDefinition<ArchetypeID>(400095);
		public static readonly AttributeDefinition<Nullable<int>>					AFFCArrynPoints					= new AttributeDefinition<Nullable<int>>(400096);
		public static readonly AttributeDefinition<Nullable<int>>					AFFCBaratheonPoints				= new AttributeDefinition<Nullable<int>>(400097);
		public static readonly AttributeDefinition<Nullable<int>>					AFFCLannisterPoints				= new AttributeDefinition<Nullable<int>>(400098);
		public static readonly AttributeDefinition<Nullable<int>>					AFFCStarkPoints					= new AttributeDefinition<Nullable<int>>(400099);
		public static readonly AttributeDefinition<string>							GameOverReason					= new AttributeDefinition<string>(400100);
		public static readonly AttributeDefinition<Nullable<bool>>					IsVassal						= new AttributeDefinition<Nullable<bool>>(400101);
		public static readonly AttributeDefinition<AccountID>						IsVassalTo						= new AttributeDefinition<AccountID>(400102);
		public static readonly AttributeDefinition<List<AccountID>>					CommandsVassals					= new AttributeDefinition<List<AccountID>>(400103);
		public static readonly AttributeDefinition<AccountID>						SelectingForVassal				= new AttributeDefinition<AccountID>(400104);
		public static readonly AttributeDefinition<Nullable<bool>>					HasPassed						= new AttributeDefinition<Nullable<bool>>(400105);
		public static readonly AttributeDefinition<Nullable<int>>					VassalChooseCount				= new AttributeDefinition<Nullable<int>>(400106);
        public static readonly AttributeDefinition<Nullable<Tracks>>				CurrentlyBiddingOnTrack			= new AttributeDefinition<Nullable<Tracks>>(400107);
		public static readonly AttributeDefinition<Nullable<int>>					ActiveWesterosCard				= new AttributeDefinition<Nullable<int>>(400108);
		public static readonly AttributeDefinition<Nullable<int>>					SupplyAfterReconciliation		= new AttributeDefinition<Nullable<int>>(400109);
		public static readonly AttributeDefinition<Nullable<int>>					MaxRounds						= new AttributeDefinition<Nullable<int>>(400110);
        /// <summary>
        /// Restore uses 400199 instead of the next number in sequence, and 400111 is left
        /// unassigned here. Neither matters to the lookup, which only checks whether a key was
        /// already taken.
        /// </summary>
        public static readonly AttributeDefinition<Nullable<bool>>                  Restore                         = new AttributeDefinition<Nullable<bool>>(400199);

		public static readonly AttributeDefinition<Nullable<LogTypes>>				LogType							= new AttributeDefinition<Nullable<LogTypes>>(400112);
		public static readonly AttributeDefinition<List<GameLogMessage>>			GameLogs						= new AttributeDefinition<List<GameLogMessage>>(400113);
		public static readonly AttributeDefinition<LocalizableTextVariables>		LogText							= new AttributeDefinition<LocalizableTextVariables>(400114);
		public static readonly AttributeDefinition<Nullable<int>>					GameLogID						= new AttributeDefinition<Nullable<int>>(400115);
		public static readonly AttributeDefinition<AccountID>						GameLogRequester				= new AttributeDefinition<AccountID>(400116);
		public static readonly AttributeDefinition<AccountID>						GameLogReceiver					= new AttributeDefinition<AccountID>(400117);
		public static readonly AttributeDefinition<string>							GameLogFlavor					= new AttributeDefinition<string>(400118);
		public static readonly AttributeDefinition<List<EntityID>>					SeaPath							= new AttributeDefinition<List<EntityID>>(400119);
		public static readonly AttributeDefinition<AccountID>						InteractionPlayer1				= new AttributeDefinition<AccountID>(400120);
		public static readonly AttributeDefinition<AccountID>						InteractionPlayer2				= new AttributeDefinition<AccountID>(400121);
		public static readonly AttributeDefinition<string>							AsmodeeUserID					= new AttributeDefinition<string>(400122);
		public static readonly AttributeDefinition<AccountID>						OverrideWinner					= new AttributeDefinition<AccountID>(400123);
		public static readonly AttributeDefinition<Nullable<bool>>					UsedImmediateAction				= new AttributeDefinition<Nullable<bool>>(400124);
		public static readonly AttributeDefinition<Nullable<bool>>					IsReconnect						= new AttributeDefinition<Nullable<bool>>(400125);
		public static readonly AttributeDefinition<List<IronNodeIndex>>				AFFCObjectiveAreas				= new AttributeDefinition<List<IronNodeIndex>>(400126);
		public static readonly AttributeDefinition<string>							OnlineFeature					= new AttributeDefinition<string>(400127);
		public static readonly AttributeDefinition<List<IronNodeIndex>>				AFFCObjectiveAreas2				= new AttributeDefinition<List<IronNodeIndex>>(400128);
		public static readonly AttributeDefinition<Nullable<bool>>					RequiresSelfSupportSelection	= new AttributeDefinition<Nullable<bool>>(400129);
		public static readonly AttributeDefinition<Nullable<int>>					TotalLandAreaControlled			= new AttributeDefinition<Nullable<int>>(400130);
		public static readonly AttributeDefinition<Nullable<int>>					DifficultySwitcher				= new AttributeDefinition<Nullable<int>>(400131);
		public static readonly AttributeDefinition<EntityID>						ScoredCard						= new AttributeDefinition<EntityID>(400132);
		public static readonly AttributeDefinition<List<AFFCObjectiveTags>>			ObjectiveTags					= new AttributeDefinition<List<AFFCObjectiveTags>>(400133);
		public static readonly AttributeDefinition<List<FamilyHouses>>				GameLogPlayers					= new AttributeDefinition<List<FamilyHouses>>(400134);
		public static readonly AttributeDefinition<Nullable<int>>					GameLogVersion					= new AttributeDefinition<Nullable<int>>(400135);
		public static readonly AttributeDefinition<Nullable<bool>>					ObjectivesButtonActive			= new AttributeDefinition<Nullable<bool>>(400136);
		public static readonly AttributeDefinition<Nullable<int>>					IdleTimerOverride				= new AttributeDefinition<Nullable<int>>(400137);
		public static readonly AttributeDefinition<Nullable<int>>					PauseTimerAmount				= new AttributeDefinition<Nullable<int>>(400138);

		/// <summary>
		/// These two keys lie outside the 400000 sequence. They are still public static fields of
		/// this class, so the reflection scan collects them in the same way as the fields above.
		/// </summary>
		public static readonly AttributeDefinition<AbilityID>						AbilityIDAttribute				= new AttributeDefinition<AbilityID>(989898);
		public static readonly AttributeDefinition<EntityID>						EntityIDAttribute				= new AttributeDefinition<EntityID>(979797);


		#region Meta
		/// <summary>
		/// This must stay after every definition field. If it were moved above them, the reflection
		/// scan would read null for fields not yet assigned, and the constructor would fail when it
		/// reads def.Key.
		/// </summary>
		public static readonly IAttributeDefinitions Definitions = new _Lookup();

		/// <summary>
		/// Returns the deduplicated key set. The cast relies on Definitions holding a _Lookup,
		/// which is the only value this readonly field is ever given.
		/// </summary>
		public static IEnumerable<int> Keys { get { return ((_Lookup)Definitions).Keys; } }

		/// <summary>
		/// Keeps two views of the same definitions. The list holds every collected definition,
		/// duplicates included, and is used for enumeration. The dictionary holds one definition
		/// per key and is used for lookup by key.
		/// </summary>
		private class _Lookup : IAttributeDefinitions
		{
			/// <summary>
			/// Order is IronAttributes fields, then TCAttributes, then CoreAttributes. That order
			/// decides which definition takes the dictionary slot when a key is shared.
			/// </summary>
			private readonly List<IAttributeDefinition>				list;
			private readonly Dictionary<int, IAttributeDefinition>	definitions;

			public _Lookup()
			{
				// Keeps only public static fields whose declared type implements
				// IAttributeDefinition, then reads each value with a null target because the
				// fields are static. GetFields does not guarantee declaration order, so the order
				// among this class's own fields is not fixed by the language.
				list = typeof(IronAttributes).GetFields(BindingFlags.Public | BindingFlags.Static)
					.Where(a => typeof(IAttributeDefinition).IsAssignableFrom(a.FieldType))
					.Select(a => a.GetValue(null) as IAttributeDefinition)
					.ToList();

				// Appended after this class's own fields, so for a key defined in both places the
				// IronAttributes definition wins.
				list.AddRange(TCAttributes.DefinitionsList());
				// CoreAttributes comes last, so it only fills keys that neither source before it
				// has already taken.
				list.AddRange(CoreAttributes.DefinitionsList());

				definitions = new Dictionary<int, IAttributeDefinition>();

				// Walks the list in its built order, so precedence between sources follows the
				// AddRange order above.
				foreach (IAttributeDefinition def in list)
				{
					// The first definition for a key wins. A later one with the same key is
					// skipped silently rather than throwing, and it stays in the list. Enumeration
					// can therefore yield two definitions for one key while lookup returns only
					// the first. Example: if CoreAttributes also defined key 400000, this[400000]
					// would still return AILevel.
					if (!definitions.ContainsKey(def.Key))
					{
						definitions[def.Key] = def;
					}
				}
			}

			/// <summary>
			/// Taken from the dictionary, so each key appears once even when the list holds
			/// duplicates.
			/// </summary>
			public IEnumerable<int> Keys { get { return definitions.Keys; } }

			/// <summary>
			/// TryGetValue leaves def as null when the key is absent. An unknown key therefore
			/// yields null instead of throwing KeyNotFoundException.
			/// </summary>
			public IAttributeDefinition this[int key] { get { IAttributeDefinition def; definitions.TryGetValue(key, out def); return def; } }

			/// <summary>
			/// Resolves a key to the value type its attribute carries. For example, 400001 maps to
			/// Supply, whose ValueType is Nullable&lt;int&gt;.
			/// </summary>
			public Type GetAttributeType(int key)
			{
				var def = this[key];
				// Falls back to typeof(object) for an unknown key, so callers always get a
				// non-null Type.
				if (null == def)
					return typeof(object);
				return def.ValueType;
			}

			/// <summary>
			/// Rescans this class's public static fields on every call, a linear search.
			/// Definitions appended from TCAttributes or CoreAttributes are not fields of
			/// IronAttributes. For them, as for any definition not stored here, the result stays
			/// null.
			/// </summary>
			public string GetName(IAttributeDefinition definition)
			{
				string result = null;

				foreach(FieldInfo fi in typeof(IronAttributes).GetFields(BindingFlags.Public | BindingFlags.Static))
				{
					// Both operands are typed as object, so == compares references. Only the exact
					// instance stored in a field matches, not another definition with the same
					// key.
					if (fi.GetValue(null) == definition)
					{
						// Yields the C# field name, for example "Supply" for the definition stored
						// in Supply. The break keeps the first matching field.
						result = fi.Name;
						break;
					}
				}

				return result;
			}

			/// <summary>
			/// Both enumerators walk the list rather than the dictionary. They include definitions
			/// whose keys were shadowed by an earlier source, in the order they were collected.
			/// </summary>
			IEnumerator<IAttributeDefinition> IEnumerable<IAttributeDefinition>.GetEnumerator() { return list.GetEnumerator(); }
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
		}
		#endregion
	}
}
