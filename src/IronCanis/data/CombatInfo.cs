/*
 * Holds the serializable state of one battle in a match and computes each side's strength from it.
 * It stores entity and account IDs rather than entities, so every query takes the Match and
 * resolves them through match.Entities or match.GetPlayerEntity when called. The match constructor
 * finds the defender and any neutral force in the combat zone. Cards, support lists and overrides
 * are public fields for other code to fill as the battle proceeds. AttackerScore and DefenderScore
 * add order strength, support, board power, battle card, tides card and the sword bonus, unless a
 * final override is set, which replaces that whole sum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using gamelib.IronCanis.entities;
using IronCanis.archetypes;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.entities;
using JetBrains.Annotations;
using JsonFx.Json;
using Utils;

namespace IronCanis.data
{
    /// <summary>
    /// Changing a JsonName string changes the JSON key while renaming the field does not; several
    /// keys already differ from their field names, such as "CombatPhase" and "SupportOverrides".
    /// </summary>
    [Serializable]
    public class CombatInfo
    {
        /// <summary>
        /// A public, non-readonly static instance with mutable fields, so any write to its fields
        /// is seen by every reference to Empty.
        /// </summary>
        public static CombatInfo Empty = new CombatInfo();

        /// <summary>
        /// Resolved by GetCombatZoneEntity, which casts the entity to IronMapNode.
        /// </summary>
        [JsonName("combatZone")] public EntityID combatZone;
        /// <summary>
        /// Null means no card chosen yet; the swords, fortifications and score methods skip the
        /// card term when it is null.
        /// </summary>
        [CanBeNull] [JsonName("AttackingCard")] public EntityID AttackingCard;
        [CanBeNull] [JsonName("DefendingCard")] public EntityID DefendingCard;
        /// <summary>
        /// Set only by the match constructor, when the playmat reports a neutral force;
        /// IsNeutralForceCombat treats both null and EntityID.Empty as no neutral force.
        /// </summary>
        [JsonName("NeutralForce")] public EntityID NeutralForce;
        /// <summary>
        /// AttackingUnits and DefendingUnits return null when their account is AccountID.Empty.
        /// </summary>
        [JsonName("Attacker")] public AccountID Attacker;
        [JsonName("Defender")] public AccountID Defender;
        /// <summary>
        /// Each entry's location is scored by GetSupportAmount, with flag 0 for attacking support
        /// and 1 for defending support.
        /// </summary>
        [JsonName("AttackingSupport")] public List<SupportInfo> AttackingSupport = new List<SupportInfo>();
        [JsonName("DefendingSupport")] public List<SupportInfo> DefendingSupport = new List<SupportInfo>();
        [JsonName("InitialAttackingStrength")] public int InitialAttackingStrength;
        [JsonName("InitialDefendingStrength")] public int InitialDefendingStrength;
        [JsonName("InitialDefendingSupport")] public List<SupportInfo> InitialDefendingSupport = new List<SupportInfo>();
        [JsonName("CombatPhase")] public CombatPhases combatPhase = CombatPhases.None;
        /// <summary>
        /// The match constructor sets this to the attacking-from location, so retreat goes there
        /// unless other code changes it.
        /// </summary>
        [JsonName("RetreatLocation")] public EntityID RetreatLocation;
        [JsonName("Winner")] public AccountID Winner;
        /// <summary>
        /// Raw encoded storage behind FinalAttackingOverride: 0 means no override, -1 means an
        /// override of zero, and any other value is the override itself.
        /// </summary>
        [JsonName("FinalAttackingOverride")] public int finalAttackingOverride;
        [JsonName("FinalDefendingOverride")] public int finalDefendingOverride;
        [JsonName("OverrideAffectsOpponent")] public bool OverrideAffectsOpponent;
        /// <summary>
        /// Read by both score methods, but only the side whose vassal commander holds the sword
        /// gets the +1.
        /// </summary>
        [JsonName("UsedValyrianSteelSword")] public bool UsedValyiranSteelSword;
        [JsonName("ReplacedTidesCard")] public bool ReplacedTidesCard;
        [JsonName("AttackingFromLocation")] public EntityID AttackingFromLocation;
        [JsonName("SupportOverrides")] public bool HasSupportOverrides;

        /// <summary>
        /// Decodes the sentinel stored in finalAttackingOverride. Setting null stores 0 and reads
        /// back null; setting 0 stores -1 and reads back 0; setting 7 stores 7. A stored -1 always
        /// reads back as 0.
        /// </summary>
        public int? FinalAttackingOverride
        {
            get => finalAttackingOverride == -1 ? (int?)0 : finalAttackingOverride == 0 ? null : finalAttackingOverride;
            set => finalAttackingOverride = !value.HasValue ? 0 : value == 0 ? -1 : value.Value;
        }

        /// <summary>
        /// Uses the same 0 / -1 encoding as FinalAttackingOverride, on finalDefendingOverride.
        /// </summary>
        public int? FinalDefendingOverride
        {
            get => finalDefendingOverride == -1 ? (int?)0 : finalDefendingOverride == 0 ? null : finalDefendingOverride;
            set => finalDefendingOverride = !value.HasValue ? 0 : value == 0 ? -1 : value.Value;
        }

        /// <summary>
        /// True for an override of zero as well, since zero is stored as -1.
        /// </summary>
        public bool HasAttackingOverride => FinalAttackingOverride.HasValue;

        public bool HasDefendingOverride => FinalDefendingOverride.HasValue;

        public bool IsNeutralForceCombat => NeutralForce != null && NeutralForce != EntityID.Empty;

        /// <summary>
        /// Leaves combatZone null and sets both accounts to AccountID.Empty.
        /// </summary>
        public CombatInfo()
        {
            Defender = AccountID.Empty;
            Attacker = AccountID.Empty;
        }

        /// <summary>
        /// This constructor does not chain to the parameterless one, so Defender keeps the field
        /// default unless a defending child is found.
        /// </summary>
        public CombatInfo(Match match, EntityID combatZone, AccountID attacker, EntityID attackingFrom)
        {
            this.combatZone = combatZone;
            Attacker = attacker;
            AttackingFromLocation = attackingFrom;
            RetreatLocation = attackingFrom;
            // With a null zone, neither the defender nor the neutral force is looked up.
            if (combatZone != null)
            {
                // Picks the first child of the zone that has an owning player other than the
                // attacker and a House attribute other than None.
                var defenderChild = GetCombatZoneEntity(match).Children
                                                              .FirstOrDefault(child => child.OwningPlayer != null
                                                                                       &&
                                                                                       child.OwningPlayer?.AccountID !=
                                                                                       attacker
                                                                                       &&
                                                                                       child.GetAttributeValue(
                                                                                           IronAttributes.House,
                                                                                           FamilyHouses.None) !=
                                                                                       FamilyHouses.None);
                if (defenderChild != null) Defender = defenderChild.OwningPlayer.AccountID;
                // The neutral force is found through the playmat for the zone node; a null result
                // leaves NeutralForce unset.
                var neutralForce = ((IronPlaymat) match.Playmat).GetNeutralForce(match.Entities[combatZone]);
                if (neutralForce != null) NeutralForce = neutralForce.EntityID;
            }
        }

        private CombatUnitInfo entityToCombatUnitInfo(Entity entity)
        {
            return new CombatUnitInfo(entity);
        }

        /// <summary>
        /// The cast throws InvalidCastException if the player entity is not an IronPlayer.
        /// </summary>
        public IronPlayer AttackerPlayer(Match match)
        {
            return (IronPlayer) match.GetPlayerEntity(Attacker);
        }

        public IronPlayer DefenderPlayer(Match match)
        {
            return (IronPlayer) match.GetPlayerEntity(Defender);
        }

        /// <summary>
        /// Returns the attacker house's war pieces in the combat zone, as selected by
        /// FriendlyWarPieces, or null when Attacker is Empty; callers must handle null.
        /// </summary>
        public List<Entity> AttackingUnits(Match match)
        {
            var playmat = (IronPlaymat) match.Playmat;
            return Attacker != AccountID.Empty
                    ? playmat
                             .FriendlyWarPieces(
                                 match.GetPlayerEntity(Attacker)
                                      .GetAttributeValue(IronAttributes.House, FamilyHouses.None),
                                 GetCombatZoneEntity(match)).ToList()
                    : null;
        }

        /// <summary>
        /// Same as AttackingUnits for the defender's house; returns null when Defender is Empty.
        /// </summary>
        public List<Entity> DefendingUnits(Match match)
        {
            var playmat = (IronPlaymat) match.Playmat;
            return Defender != AccountID.Empty
                    ? playmat
                             .FriendlyWarPieces(match.GetPlayerEntity(Defender)
                                                     .GetAttributeValue(IronAttributes.House, FamilyHouses.None),
                                 GetCombatZoneEntity(match)).ToList()
                    : null;
        }

        public List<EntityID> DefendingUnitIDs(Match match)
        {
            // The null-conditional passes a null unit list through as null.
            return DefendingUnits(match)?.Select(a => a.EntityID).ToList();
        }

        /// <summary>
        /// Card swords plus tides-card swords. For example, a card with 2 swords and a tides card
        /// with 1 gives 3.
        /// </summary>
        public int AttackingSwords(Match match)
        {
            var cardSwords = 0;
            if (AttackingCard != null)
                cardSwords = GetAttackingCardEntity(match).GetAttributeValue(IronAttributes.Swords, 0);
            var tidesSwords = GetTidesAttackingSwords(match);
            return cardSwords + tidesSwords;
        }

        public int DefendingSwords(Match match)
        {
            var cardSwords = 0;
            if (DefendingCard != null) cardSwords = GetDefendingCardEntity(match).GetAttributeValue(IronAttributes.Swords, 0);

            var tidesSwords = GetTidesDefendingSwords(match);
            return cardSwords + tidesSwords;
        }

        /// <summary>
        /// Card fortifications plus tides-card fortifications; the card term is 0 when
        /// AttackingCard is null.
        /// </summary>
        public int AttackingFortifications(Match match)
        {
            var cardForts = 0;
            if (AttackingCard != null)
            {
                cardForts = GetAttackingCardEntity(match).GetAttributeValue(IronAttributes.Fortifications, 0);
            }

            var tidesForts = GetTidesAttackingFortifications(match);
            return cardForts + tidesForts;
        }

        public int DefendingFortifications(Match match)
        {
            var cardForts = 0;
            if (DefendingCard != null)
                cardForts = GetDefendingCardEntity(match).GetAttributeValue(IronAttributes.Fortifications, 0);
            var tidesForts = GetTidesDefendingFortifications(match);
            return cardForts + tidesForts;
        }

        /// <summary>
        /// Reads the attribute from only the first child of the player's tides-of-battle area. It
        /// returns 0 when that area is null or empty, or when the attribute is unset.
        /// </summary>
        public int GetTidesAttr(AttributeDefinition<int?> attr, IronPlayer player)
        {
            return player.TidesOfBattleArea != null && player.TidesOfBattleArea.Children.Any()
                    ? player.TidesOfBattleArea.Children.First().GetAttributeValue(attr, 0)
                    : 0;
        }

        public int GetTidesAttackingSwords(Match match)
        {
            var thisPlayer = (IronPlayer) match.GetPlayerEntity(Attacker);
            return GetTidesAttr(IronAttributes.Swords, thisPlayer);
        }

        public int GetTidesDefendingSwords(Match match)
        {
            var thisPlayer = (IronPlayer) match.GetPlayerEntity(Defender);
            return GetTidesAttr(IronAttributes.Swords, thisPlayer);
        }

        public int GetTidesAttackingFortifications(Match match)
        {
            var thisPlayer = (IronPlayer) match.GetPlayerEntity(Attacker);
            return GetTidesAttr(IronAttributes.Fortifications, thisPlayer);
        }

        public int GetTidesDefendingFortifications(Match match)
        {
            var thisPlayer = (IronPlayer) match.GetPlayerEntity(Defender);
            return GetTidesAttr(IronAttributes.Fortifications, thisPlayer);
        }

        /// <summary>
        /// Scores one supporting node from the first Order child found there. The result is the
        /// board power for the order's house at that node plus the order's own Strength; it is 0
        /// when no order is present. The flag is 0 for attack and 1 for defense, as the callers
        /// pass it. For example, an order of strength 1 and node power 3 gives 4.
        /// </summary>
        public int GetSupportAmount(EntityID supportLocation, Match match, int attackingBlockingFlag)
        {
            var playmat = (IronPlaymat) match.Playmat;
            var supporting = match.Entities[supportLocation];
            var order = supporting.Children.Find(child =>
                child.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Order);
            if (order != null)
            {
                var house = order.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
                var limitStrength = order.GetAttributeValue(IronAttributes.Strength, 0);
                // Siege engines count only for attacking support, and only when the combat zone
                // has a castle or stronghold.
                var siegeEngineValid = attackingBlockingFlag == 0 &&
                                   playmat.HasCastleOrStronghold(GetCombatZoneEntity(match));
                var power = playmat.GetAttackPowerForNode(house, supporting, attackingBlockingFlag, siegeEngineValid,
                    false);

                return power + limitStrength;
            }

            return 0;
        }

        /// <summary>
        /// Attacker base strength: the march order at the attacking-from node, plus all attacking
        /// support, plus the attacker's board power in the combat zone. For example, a march of +1,
        /// support of 2 and power of 3 gives 6.
        /// </summary>
        public int GetAttackOrderAndSupportAmt(Match match)
        {
            var playmat = (IronPlaymat) match.Playmat;
            var house = match.GetPlayerEntity(Attacker).House();
            // Takes the first child whose order types include March; if there is none, the march
            // term stays 0.
            var marchOrder = GetAttackingFromLocationEntity(match)
                .Children.Find(child => child.OrderTypes().Contains(OrderTypes.March));
            var initMarchAmount = 0;
            if (marchOrder != null) initMarchAmount = marchOrder.Strength();
            var supportAmt = 0;
            foreach (var support in AttackingSupport) supportAmt += GetSupportAmount(support.location, match, 0);

            var combatZone = GetCombatZoneEntity(match);
            var hasCastleOrStronghold = playmat.HasCastleOrStronghold(combatZone);
            // Siege engines are allowed here only when the combat zone has a castle or stronghold.
            var initAttackPower = playmat.GetAttackPowerForNode(house, combatZone, 0, hasCastleOrStronghold, false);

            return initMarchAmount + supportAmt + initAttackPower;
        }

        /// <summary>
        /// Returns only the march order's Strength attribute, with no support or board power; it is
        /// 0 without a march order.
        /// </summary>
        public int GetAttackOrderAmt(Match match)
        {
            var marchOrder = GetAttackingFromLocationEntity(match)
                .Children.Find(child => child.OrderTypes().Contains(OrderTypes.March));
            var initMarchAmount = 0;
            if (marchOrder != null) initMarchAmount = marchOrder.GetAttributeValue(IronAttributes.Strength, 0);
            return initMarchAmount;
        }

        /// <summary>
        /// A set override wins outright through ??. An override of zero returns 0 even when the sum
        /// would be larger. Otherwise the result is battle card + march and support + sword bonus +
        /// tides strength.
        /// </summary>
        public int AttackerScore(Match match)
        {
            var thisMatch = (IronMatch) match;
            var blueToken = 0;
            var thisPlayer = (IronPlayer) match.GetPlayerEntity(Attacker);
            // Adds 1 only if the sword holder equals this player's vassal commander and the sword
            // was used in this combat.
            if (thisMatch.GetValyrianSwordPlayer() == thisPlayer.GetVassalCommander() && UsedValyiranSteelSword)
                blueToken = 1;
            var initAttackPower = GetAttackOrderAndSupportAmt(match);
            var battleCard = 0;
            if (AttackingCard != null)
                battleCard = GetAttackingCardEntity(match).Strength();

            return FinalAttackingOverride ??
                   (battleCard + initAttackPower + blueToken +
                    GetTidesAttr(IronAttributes.Strength, thisPlayer));
        }

        /// <summary>
        /// Defender base strength: defense order in the zone, plus defending support, plus the
        /// first garrison's strength, plus board power with siege engines off. For example, defense
        /// 2 + support 1 + garrison 2 + power 2 gives 7.
        /// </summary>
        public int GetDefendOrderAndSupportAmt(Match match)
        {
            var playmat = (IronPlaymat) match.Playmat;

            FamilyHouses house = FamilyHouses.None;
            // If Defender is null, the house stays None and board power is asked for
            // FamilyHouses.None.
            if (Defender != null) house = match.GetPlayerEntity(Defender).GetAttributeValue(IronAttributes.House, FamilyHouses.None);
            var defendOrder = GetCombatZoneEntity(match)
                .Children.Find(child => child.OrderTypes().Contains(OrderTypes.Defense));
            var initDefendAmt = 0;
            if (defendOrder != null) initDefendAmt = defendOrder.GetAttributeValue(IronAttributes.Strength, 0);
            var supportAmt = 0;
            foreach (var support in DefendingSupport) supportAmt += GetSupportAmount(support.location, match, 1);

            var garrisonAmt = 0;
            var gar = GetCombatZoneEntity(match).Children.Find(child => child.IronType() == IronTypes.Garrison);
            if (gar != null) garrisonAmt = gar.GetAttributeValue(IronAttributes.Strength, 0);

            var initAttackPower = playmat.GetAttackPowerForNode(house, GetCombatZoneEntity(match), 1, false, false);
            return (initDefendAmt + supportAmt + garrisonAmt + initAttackPower);
        }

        /// <summary>
        /// Mirrors AttackerScore, using FinalDefendingOverride and the defender's card, base
        /// strength and tides strength.
        /// </summary>
        public int DefenderScore(Match match)
        {
            var thisMatch = (IronMatch) match;
            var blueToken = 0;
            var thisPlayer = (IronPlayer) match.GetPlayerEntity(Defender);
            if (thisMatch.GetValyrianSwordPlayer() == thisPlayer.GetVassalCommander() && UsedValyiranSteelSword)
                blueToken = 1;
            var initDefendPower = GetDefendOrderAndSupportAmt(match);
            var battleCard = 0;
            if (DefendingCard != null)
                battleCard = GetDefendingCardEntity(match).Strength();
            return FinalDefendingOverride ??
                   (battleCard + initDefendPower + blueToken +
                    GetTidesAttr(IronAttributes.Strength, thisPlayer));
        }

        /// <summary>
        /// The as cast yields null for a non-map-node entity, and callers dereference the result
        /// directly.
        /// </summary>
        public IronMapNode GetCombatZoneEntity(Match match)
        {
            return match.Entities[combatZone] as IronMapNode;
        }

        public Entity GetAttackingFromLocationEntity(Match match)
        {
            return match.Entities[AttackingFromLocation];
        }

        /// <summary>
        /// Callers in this class check AttackingCard for null before calling this.
        /// </summary>
        public Entity GetAttackingCardEntity(Match match)
        {
            return match.Entities[AttackingCard];
        }

        public Entity GetDefendingCardEntity(Match match)
        {
            return match.Entities[DefendingCard];
        }

        /// <summary>
        /// Defaults to the attacking-from node set in the match constructor.
        /// </summary>
        public Entity GetRetreatArea(Match m)
        {
            return m.Entities[RetreatLocation];
        }
    }
}
