/*
 * Builds a fixed, ordered script of selection filters for one AI player. The script is chosen by
 * three things: that player's house, whether the match has FeastForCrows set, and the player's
 * DifficultySwitcher value. The constructor stores the match and the player, and init later reads
 * both to pick one hard-coded list and publish it through aiFilters, while filters is reset to an
 * empty list. Each list first places orders on named areas by archetype ID. It then walks march
 * choices and resolutions area by area, and some lists end with power and muster steps. Any
 * combination without a scripted list leaves aiFilters empty.
 */
#region

using System.Collections.Generic;
using Canis;
using Canis.attributes;
using Canis.entities;
using IronCanis.archetypes;
using IronCanis.data;
using IronCanis.data.attributes;
using static IronCanis.data.IronNodeIndex;
using static IronCanis.data.IronTypes;
using static IronCanis.data.FamilyHouses;

#endregion

namespace IronCanis.match {
	/// <summary>
	/// The base class receives the match and the filter name; this subclass adds the player whose
	/// attributes select the script.
	/// </summary>
	public class IronPlayerHardSelectionFilters : IronPlayerSelectionFiltering {
		/// <summary>
		/// The player's House and DifficultySwitcher attributes pick the list in init, so this must
		/// be set before init runs.
		/// </summary>
		public PlayerEntity player;
		/// <summary>
		/// init casts this to IronMatch to read FeastForCrows, so it must hold an IronMatch or init
		/// throws InvalidCastException.
		/// </summary>
		public Match match;

		/// <summary>
		/// The fields are assigned only after the base constructor returns, so anything run inside
		/// the base constructor would still see player and match as null.
		/// </summary>
		public IronPlayerHardSelectionFilters(Match m, PlayerEntity p, string filterName) : base(m, filterName) {
			player=p;
			match=m;
		}

		/// <summary>
		/// Resets filters to an empty list and replaces aiFilters with the selected script; calling
		/// it again builds a fresh list from the current attribute values.
		/// </summary>
		public override void init() {
			filters=new List<SelectionFilter>();
			// Starts empty, so an unmatched house, FeastForCrows setting or DifficultySwitcher
			// value leaves aiFilters as an empty list rather than null.
			List<SelectionFilter> x=new List<SelectionFilter>();
			// Defaults to 0 when the attribute is absent; only 0 and 1 have scripts, so a value of
			// 2, for example, leaves x empty.
			int slantVar=player.GetAttributeValue<int>(IronAttributes.DifficultySwitcher,0);
			// Defaults to None, which matches no case below and so yields no script.
			FamilyHouses house=player.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);
			// This is a direct cast, so a match that is not an IronMatch throws here before any
			// list is built.
			IronMatch m=(IronMatch) match;
			// Each house case picks at most one list; the two slant checks are separate ifs, but
			// slantVar holds one value, so only one of them can match.
			switch(house) {
			case Stark: {
				// Stark is the only house scripted when FeastForCrows is true, and it has lists
				// for both slant values in that mode.
				if(m.FeastForCrows) {
					// Orders go on the Winterfell port and on four land areas; the port march is
					// resolved before the Winterfell land march, and the footman move to
					// FlintsFinger checks for 2 Stark units at Winterfell.
					if(slantVar==0) {
						x=new List<SelectionFilter>() {
							AssignOrderToPort(1,Winterfell,MarchNegOneArchetype.archID,True()),
							AssignOrders(1,Winterfell,MarchZeroArchetype.archID,True()),
							AssignOrders(1,Seagard,ConsolidatePowerArchetype.archID,True()),
							AssignOrders(1,MoatCailin,DefenseArchetype.archID,True()),
							AssignOrders(1,WhiteHarbor,SupportArchetype.archID,True()),
							MarchChoiceFromPort(1,OrderPlacedAtPort(Winterfell)),
							MarchResolution(1,Ship,BayOfIce,Winterfell,OrderPlacedAtPort(Winterfell)),
							MarchResolutionDone(1,OrderPlacedAtPort(Winterfell)),
							MarchChoice(1,Winterfell,OrderPlacedAt(Winterfell)),
							MarchResolution(1,Footman,FlintsFinger,Winterfell,NumUnitsAt(Stark,Winterfell,2)),
						};
					}
					// Each marching area follows the same pattern: a MarchChoice gated on its
					// order being placed, one or more MarchResolution entries, then
					// MarchResolutionDone. Here the knight move from Seagard to Riverrun has no
					// unit-count guard.
					if(slantVar==1) {
						x=new List<SelectionFilter>() {
							AssignOrderToPort(1,Winterfell,ConsolidatePowerArchetype.archID,True()),
							AssignOrders(1,Winterfell,ConsolidatePowerArchetype.archID,True()),
							AssignOrders(1,TheShiveringSea,MarchZeroArchetype.archID,True()),
							AssignOrders(1,Seagard,MarchNegOneArchetype.archID,True()),
							AssignOrders(1,WhiteHarbor,SupportArchetype.archID,True()),
							AssignOrders(1,MoatCailin,RaidArchetype.archID,True()),
							MarchChoice(1,TheShiveringSea,OrderPlacedAt(TheShiveringSea)),
							MarchResolution(1,Ship,TheNarrowSea,TheShiveringSea,NumUnitsAt(Stark,TheShiveringSea,1)),
							MarchResolutionDone(1,OrderPlacedAt(TheShiveringSea)),
							MarchChoice(1,Seagard,OrderPlacedAt(Seagard)),
							MarchResolution(1,Knight,Riverrun,Seagard,True()),
							MarchResolutionDone(1,OrderPlacedAt(Seagard)),
							LeavePowerBehind(1,0),
						};
					}
				} else {
					// Without FeastForCrows, the Stark lists close order placement with
					// AssignOrdersDone and add muster steps after the marches. Here the ship
					// muster at BayOfIce is gated by NumUnitsAt with the extra true argument, and
					// the footman muster is unconditional.
					if(slantVar==0) {
						x=new List<SelectionFilter>() {
							AssignOrders(1,Winterfell,ConsolidatePowerPlusArchetype.archID,True()),
							AssignOrders(1,WhiteHarbor,MarchZeroArchetype.archID,True()),
							AssignOrders(1,TheShiveringSea,MarchPlusOneArchetype.archID,True()),
							AssignOrdersDone(1,True()),
							MarchChoice(1,TheShiveringSea,OrderPlacedAt(TheShiveringSea)),
							MarchResolution(1,Ship,TheNarrowSea,TheShiveringSea,NumUnitsAt(Stark,TheShiveringSea,1)),
							MarchResolutionDone(1,OrderPlacedAt(TheShiveringSea)),
							MarchChoice(1,WhiteHarbor,OrderPlacedAt(WhiteHarbor)),
							MarchResolution(1,Footman,WidowsWatch,WhiteHarbor,NumUnitsAt(Stark,WhiteHarbor,1)),
							MarchResolutionDone(1,True()),
							LeavePowerBehind(1,0),
							MusterOrConsolidate(1),
							Muster(1,"addShipToPort.choice",NumUnitsAt(Stark,BayOfIce,1,true)),
							MusterInSea(1,BayOfIce),
							Muster(1,"addFootman.choice",True()),
						};
					}
					// Differs from slant 0 by consolidating at WhiteHarbor instead of marching
					// from it, so only the TheShiveringSea march is scripted before mustering.
					if(slantVar==1) {
						x=new List<SelectionFilter>() {
							AssignOrders(1,Winterfell,ConsolidatePowerPlusArchetype.archID,True()),
							AssignOrders(1,WhiteHarbor,ConsolidatePowerArchetype.archID,True()),
							AssignOrders(1,TheShiveringSea,MarchPlusOneArchetype.archID,True()),
							AssignOrdersDone(1,True()),
							MarchChoice(1,TheShiveringSea,OrderPlacedAt(TheShiveringSea)),
							MarchResolution(1,Ship,TheNarrowSea,TheShiveringSea,NumUnitsAt(Stark,TheShiveringSea,1)),
							MarchResolutionDone(1,OrderPlacedAt(TheShiveringSea)),
							MusterOrConsolidate(1),
							Muster(1,"addFootman.choice",NumUnitsAt(Stark,Winterfell,2)),
							Muster(1,"addShipToPort.choice",True()),
							MusterInSea(1,TheShiveringSea),
						};
					}
				}
			}
			break;
			case Baratheon: {
				// Baratheon and every house after it have lists only when FeastForCrows is false;
				// when it is set, x stays empty for them.
				if(!m.FeastForCrows) {
					// Two units march out of Dragonstone: the knight entry checks for 2 Baratheon
					// units there and the footman entry for 1, so the required counts descend in
					// the order the moves are listed.
					if(slantVar==0) {
						x=new List<SelectionFilter>() {
							AssignOrders(1,Kingswood,SupportArchetype.archID,True()),
							AssignOrders(1,ShipbreakerBay,MarchZeroArchetype.archID,True()),
							AssignOrders(1,Dragonstone,MarchPlusOneArchetype.archID,True()),
							AssignOrdersDone(1,True()),
							MarchChoice(1,ShipbreakerBay,OrderPlacedAt(ShipbreakerBay)),
							MarchResolution(1,Ship,BlackwaterBay,ShipbreakerBay,NumUnitsAt(Baratheon,ShipbreakerBay,2)),
							MarchResolutionDone(1,OrderPlacedAt(ShipbreakerBay)),
							MarchChoice(1,Dragonstone,OrderPlacedAt(Dragonstone)),
							MarchResolution(1,Knight,Kingswood,Dragonstone,NumUnitsAt(Baratheon,Dragonstone,2)),
							MarchResolution(1,Footman,KingsLanding,Dragonstone,NumUnitsAt(Baratheon,Dragonstone,1)),
							MarchResolutionDone(1,OrderPlacedAt(Dragonstone)),
						};
					}
					// This ship resolution is guarded by a count at BlackwaterBay with the extra
					// true flag, unlike slant 0, which checks ShipbreakerBay. The later ship
					// muster is gated on NumUnitsAt(Baratheon,ShipbreakerBay,0).
					if(slantVar==1) {
						x=new List<SelectionFilter>() {
							AssignOrders(1,Kingswood,ConsolidatePowerArchetype.archID,True()),
							AssignOrders(1,ShipbreakerBay,MarchZeroArchetype.archID,True()),
							AssignOrders(1,Dragonstone,ConsolidatePowerPlusArchetype.archID,True()),
							AssignOrdersDone(1,True()),
							MarchChoice(1,ShipbreakerBay,OrderPlacedAt(ShipbreakerBay)),
							MarchResolution(1,Ship,BlackwaterBay,ShipbreakerBay,NumUnitsAt(Baratheon,BlackwaterBay,2,true)),
							MarchResolutionDone(1,OrderPlacedAt(ShipbreakerBay)),
							MusterOrConsolidate(1),
							Muster(1,"addShipToPort.choice",NumUnitsAt(Baratheon,ShipbreakerBay,0)),
							MusterInSea(1,ShipbreakerBay),
							Muster(1,"addFootman.choice",True()),
						};
					}
				}
			}
			break;
			case Martell: {
				if(!m.FeastForCrows) {
					// Marches from SeaOfDorne, then SaltShore. The ship move checks for 1 unit at
					// SeaOfDorne, while the footman move from SaltShore to Starfall is
					// unconditional.
					if(slantVar==0) {
						x=new List<SelectionFilter>() {
							AssignOrders(1,SeaOfDorne,MarchPlusOneArchetype.archID,True()),
							AssignOrders(1,SaltShore,MarchZeroArchetype.archID,True()),
							AssignOrders(1,Sunspear,ConsolidatePowerPlusArchetype.archID,True()),
							AssignOrdersDone(1,True()),
							MarchChoice(1,SeaOfDorne,OrderPlacedAt(SeaOfDorne)),
							MarchResolution(1,Ship,EastSummerSea,SeaOfDorne,NumUnitsAt(Martell,SeaOfDorne,1)),
							MarchResolutionDone(1,OrderPlacedAt(SeaOfDorne)),
							MarchChoice(1,SaltShore,OrderPlacedAt(SaltShore)),
							MarchResolution(1,Footman,Starfall,SaltShore,True()),
							MarchResolutionDone(1,OrderPlacedAt(SaltShore)),
							LeavePowerBehind(1,0),
							MusterOrConsolidate(1),
							Muster(1,"addShipToPort.choice",NumUnitsAt(Martell,SeaOfDorne,0)),
							MusterInSea(1,SeaOfDorne),
							Muster(1,"addFootman.choice",True()),
						};
					}
					// This list has no LeavePowerBehind step and no footman muster; its only
					// muster is a ship into SeaOfDorne.
					if(slantVar==1) {
						x=new List<SelectionFilter>() {
							AssignOrders(1,SeaOfDorne,MarchPlusOneArchetype.archID,True()),
							AssignOrders(1,SaltShore,ConsolidatePowerArchetype.archID,True()),
							AssignOrders(1,Sunspear,ConsolidatePowerPlusArchetype.archID,True()),
							AssignOrdersDone(1,True()),
							MarchChoice(1,SeaOfDorne,OrderPlacedAt(SeaOfDorne)),
							MarchResolution(1,Ship,EastSummerSea,SeaOfDorne,NumUnitsAt(Martell,SeaOfDorne,1)),
							MarchResolutionDone(1,OrderPlacedAt(SeaOfDorne)),
							MusterOrConsolidate(1),
							Muster(1,"addShipToPort.choice",NumUnitsAt(Martell,SeaOfDorne,100,true)),
							MusterInSea(1,SeaOfDorne)
						};
					}
				}
			}
			break;
			case Tyrell: {
				if(!m.FeastForCrows) {
					// Highgarden sends a knight to Oldtown and a footman to TheReach, then
					// RedwyneStraits moves a ship to WestSummerSea; no muster or LeavePowerBehind
					// steps follow.
					if(slantVar==0) {
						x=new List<SelectionFilter>() {
							AssignOrders(1,Highgarden,MarchZeroArchetype.archID,True()),
							AssignOrders(1,RedwyneStraits,MarchNegOneArchetype.archID,True()),
							AssignOrders(1,DornishMarches,ConsolidatePowerArchetype.archID,True()),
							AssignOrdersDone(1,True()),
							MarchChoice(1,Highgarden,OrderPlacedAt(Highgarden)),
							MarchResolution(1,Knight,Oldtown,Highgarden,NumUnitsAt(Tyrell,Highgarden,2)),
							MarchResolution(1,Footman,TheReach,Highgarden,NumUnitsAt(Tyrell,Highgarden,1)),
							MarchResolutionDone(1,OrderPlacedAt(Highgarden)),
							MarchChoice(1,RedwyneStraits,OrderPlacedAt(RedwyneStraits)),
							MarchResolution(1,Ship,WestSummerSea,RedwyneStraits,NumUnitsAt(Tyrell,RedwyneStraits,1)),
							MarchResolutionDone(1,OrderPlacedAt(RedwyneStraits)),
						};
					}
					// Uses the same orders as slant 0; only the footman target changes, to
					// TheArbor, and its guard combines the unit count with
					// OrderPlacedAt(Highgarden) through And.
					if(slantVar==1) {
						x=new List<SelectionFilter>() {
							AssignOrders(1,Highgarden,MarchZeroArchetype.archID,True()),
							AssignOrders(1,RedwyneStraits,MarchNegOneArchetype.archID,True()),
							AssignOrders(1,DornishMarches,ConsolidatePowerArchetype.archID,True()),
							AssignOrdersDone(1,True()),
							MarchChoice(1,Highgarden,OrderPlacedAt(Highgarden)),
							MarchResolution(1,Knight,Oldtown,Highgarden,NumUnitsAt(Tyrell,Highgarden,2)),
							MarchResolution(1,Footman,TheArbor,Highgarden,And(
                                    NumUnitsAt(Tyrell, Highgarden, 1),
                                    OrderPlacedAt(Highgarden))),
							MarchResolutionDone(1,OrderPlacedAt(Highgarden)),
							MarchChoice(1,RedwyneStraits,OrderPlacedAt(RedwyneStraits)),
                            MarchResolution(1,Ship,WestSummerSea,RedwyneStraits,NumUnitsAt(Tyrell,RedwyneStraits,1)),
							MarchResolutionDone(1,OrderPlacedAt(RedwyneStraits)),
						};
					}
				}
			}
			break;
			case Lannister: {
				if(!m.FeastForCrows) {
					// Lannisport sends both units to StoneySept, then StoneySept has three
					// resolution entries guarded by counts of 3, 2 and 1. The Lannister lists are
					// the only ones that pass 1 rather than 0 as LeavePowerBehind's second
					// argument.
					if(slantVar==0) {
						x=new List<SelectionFilter>() {
							AssignOrderToPort(1,Lannisport,ConsolidatePowerArchetype.archID,True()),
							AssignOrders(1,TheGoldenSound,SupportPlusArchetype.archID,True()),
							AssignOrders(1,StoneySept,MarchPlusOneArchetype.archID,True()),
							AssignOrders(1,Lannisport,MarchZeroArchetype.archID,True()),
							AssignOrdersDone(1,True()),
							MarchChoice(1,Lannisport,OrderPlacedAt(Lannisport)),
							MarchResolution(1,Knight,StoneySept,Lannisport,NumUnitsAt(Lannister,Lannisport,2)),
							MarchResolution(1,Footman,StoneySept,Lannisport,NumUnitsAt(Lannister,Lannisport,1)),
							MarchResolutionDone(1,OrderPlacedAt(Lannisport)),
							MarchChoice(1,StoneySept,OrderPlacedAt(StoneySept)),
							MarchResolution(1,Knight,Riverrun,StoneySept,NumUnitsAt(Lannister,StoneySept,3)),
							MarchResolution(1,Footman,Riverrun,StoneySept,NumUnitsAt(Lannister,StoneySept,2)),
							MarchResolution(1,Footman,Harrenhal,StoneySept,NumUnitsAt(Lannister,StoneySept,1)),
							MarchResolutionDone(1,OrderPlacedAt(StoneySept)),
							LeavePowerBehind(1,1),
						};
					}
					// Marches a ship from TheGoldenSound and a footman from StoneySept, then
					// musters. The ship muster is gated by BattleUnitsAt and the siege engine
					// muster by a count at TheGoldenSound, while the upgrade entry is
					// unconditional.
					if(slantVar==1) {
						x=new List<SelectionFilter>() {
							AssignOrderToPort(1,Lannisport,ConsolidatePowerArchetype.archID,True()),
							AssignOrders(1,TheGoldenSound,MarchZeroArchetype.archID,True()),
							AssignOrders(1,StoneySept,MarchPlusOneArchetype.archID,True()),
							AssignOrders(1,Lannisport,ConsolidatePowerPlusArchetype.archID,True()),
							AssignOrdersDone(1,True()),
							MarchChoice(1,TheGoldenSound,OrderPlacedAt(TheGoldenSound)),
							MarchResolution(1,Ship,SunsetSea,TheGoldenSound,NumUnitsAt(Lannister,TheGoldenSound,1)),
							MarchResolutionDone(1,OrderPlacedAt(TheGoldenSound)),
							MarchChoice(1,StoneySept,OrderPlacedAt(StoneySept)),
							MarchResolution(1,Footman,Riverrun,StoneySept,NumUnitsAt(Lannister,StoneySept,1)),
							MarchResolutionDone(1,OrderPlacedAt(StoneySept)),
							LeavePowerBehind(1,1),
							MusterOrConsolidate (1),
							Muster(1,"addShipToPort.choice",BattleUnitsAt(TheGoldenSound,Ship,true)),
                            MusterInSea(1,TheGoldenSound),
                            Muster(1,"addSiegeEngine.choice",NumUnitsAt(Lannister,TheGoldenSound,1,true)),
                            Muster(1,"upgradeFootman.SiegeEngine.choice",True())
						};
					}
				}
			}
			break;
			case Greyjoy: {
				if(!m.FeastForCrows) {
					// Places a consolidate order on the Pyke port and a march on Pyke itself. The
					// land march sends a knight to Riverrun and a footman to Seagard, each gated
					// on the unit count left at Pyke.
					if(slantVar==0) {
						x=new List<SelectionFilter>() {
							AssignOrderToPort(1,Pyke,ConsolidatePowerArchetype.archID,True()),
							AssignOrders(1,Pyke,MarchNegOneArchetype.archID,True()),
							AssignOrders(1,IronmansBay,MarchZeroArchetype.archID,True()),
							AssignOrders(1,GreywaterWatch,ConsolidatePowerArchetype.archID,True()),
							AssignOrdersDone(1,True()),
							MarchChoice(1,Pyke,OrderPlacedAt(Pyke)),
							MarchResolution(1,Knight,Riverrun,Pyke,NumUnitsAt(Greyjoy,Pyke,2)),
							MarchResolution(1,Footman,Seagard,Pyke,NumUnitsAt(Greyjoy,Pyke,1)),
							MarchResolutionDone(1,OrderPlacedAt(Pyke)),
							MarchChoice(1,IronmansBay,OrderPlacedAt(IronmansBay)),
							MarchResolution(1,Ship,TheGoldenSound,IronmansBay,NumUnitsAt(Greyjoy,IronmansBay,1)),
							MarchResolutionDone(1,OrderPlacedAt(IronmansBay)),
						};
					}
					// The GreywaterWatch march lists four resolutions. The MoatCailin entry is the
					// only guard here that reads other houses' units, combining Stark at
					// MoatCailin and Lannister at Riverrun with Or.
					if(slantVar==1) {
						x=new List<SelectionFilter>() {
							AssignOrderToPort(1,Pyke,ConsolidatePowerArchetype.archID,True()),
							AssignOrders(1,Pyke,MarchNegOneArchetype.archID,True()),
							AssignOrders(1,GreywaterWatch,MarchZeroArchetype.archID,True()),
							AssignOrders(1,IronmansBay,SupportArchetype.archID,True()),
							AssignOrdersDone(1,True()),
							MarchChoice(1,Pyke,OrderPlacedAt(Pyke)),
							MarchResolution(1,Knight,GreywaterWatch,Pyke,NumUnitsAt(Greyjoy,Pyke,2)),
							MarchResolution(1,Footman,GreywaterWatch,Pyke,NumUnitsAt(Greyjoy,Pyke,1)),
							MarchResolutionDone(1,OrderPlacedAt(Pyke)),
							MarchChoice(1,GreywaterWatch,OrderPlacedAt(GreywaterWatch)),
							MarchResolution(1,Knight,Riverrun,GreywaterWatch,NumUnitsAt(Greyjoy,GreywaterWatch,3)),
							MarchResolution(1,Footman,Seagard,GreywaterWatch,NumUnitsAt(Greyjoy,GreywaterWatch,2)),
							MarchResolution(1,Footman,MoatCailin,GreywaterWatch,Or(NumUnitsAt(Stark,MoatCailin,0),NumUnitsAt(Lannister,Riverrun,0))),
							MarchResolution(1,Footman,FlintsFinger,GreywaterWatch,NumUnitsAt(Greyjoy,GreywaterWatch,1)),
							MarchResolutionDone(1,OrderPlacedAt(GreywaterWatch)),
							LeavePowerBehind(1,0),
						};
					}
				}
			}
			break;
			}
			// Assigned after the switch for every path, so aiFilters is replaced even when x is
			// still the empty list it started as.
			aiFilters=x;
		}
	}
}
