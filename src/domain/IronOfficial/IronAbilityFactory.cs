/*
 * Registers ability constructors against each ability's static AbilityID so that abilities can be
 * created by ID. Two static groups do the registration: one for the AFFC abilities and one for the
 * vassal abilities. Most entries pass two delegates. One builds a fresh ability from a Match using
 * the class's AbilityName, and the other rebuilds it from a SerializedEntity with its Match and
 * parent entity.
 */
using Canis.context;
using Canis.entities;
using Canis.messages;
using Canis.utils.ids;
using IronCanis.abilities.AFeastForCrows.objectives;
using IronCanis.abilities.Vassals;
using IronCanis.match.ai;

namespace IronCanis.abilities
{
	/// <summary>
	/// Special Entity Factory which maps AbilityIDs to ability constructors.
	/// </summary>
	public partial class IronAbilityFactory : EntityFactory<AbilityID, AbilityDefinition>
	{

		//- Interface

		//- Lifecycle

		/// <summary>
		/// Default IronAbilityFactory.
		/// </summary>
		public IronAbilityFactory() : base()
		{

		}

		/// <inherit />
		protected override void initializeEntities()
		{
		}
		
		//- A Feast For Crows
		
		static void AFFCCodeCardAbilities()
		{
			// Registered with only the serialized-entity delegate, so this ability can be rebuilt
			// from a SerializedEntity but gets no Match-only constructor here.
			AddAbilityType(AFFCNavalSuperiorityAbility.AbilityID, (se, m, parent) => new AFFCNavalSuperiorityAbility(se, m, parent));
			
			// The Match-only delegate supplies the class's own static AbilityName as the name
			// argument, with no owning player.
			AddAbilityType(AFFCTheRavenAbility.AbilityID, (m) => new AFFCTheRavenAbility(m, AFFCTheRavenAbility.AbilityName), (se, m, parent) => new AFFCTheRavenAbility(se, m, parent));
			AddAbilityType(AFFCTheThroneAbility.AbilityID, (m) => new AFFCTheThroneAbility(m, AFFCTheThroneAbility.AbilityName), (se, m, parent) => new AFFCTheThroneAbility(se, m, parent));
			AddAbilityType(AFFCTheBladeAbility.AbilityID, (m) => new AFFCTheBladeAbility(m, AFFCTheBladeAbility.AbilityName), (se, m, parent) => new AFFCTheBladeAbility(se, m, parent));
			AddAbilityType(AFFCHoldCourtAbility.AbilityID, (m) => new AFFCHoldCourtAbility(m, AFFCHoldCourtAbility.AbilityName), (se, m, parent) => new AFFCHoldCourtAbility(se, m, parent));
			AddAbilityType(AFFCCrossingGuardAbility.AbilityID, (m) => new AFFCCrossingGuardAbility(m, AFFCCrossingGuardAbility.AbilityName), (se, m, parent) => new AFFCCrossingGuardAbility(se, m, parent));
			AddAbilityType(AFFCCavalryChargeAbility.AbilityID, (m) => new AFFCCavalryChargeAbility(m, AFFCCavalryChargeAbility.AbilityName), (se, m, parent) => new AFFCCavalryChargeAbility(se, m, parent));
			AddAbilityType(AFFCArborGoldAbility.AbilityID, (m) => new AFFCArborGoldAbility(m, AFFCArborGoldAbility.AbilityName), (se, m, parent) => new AFFCArborGoldAbility(se, m, parent));
			AddAbilityType(AFFCLandGrabAbility.AbilityID, (m) => new AFFCLandGrabAbility(m, AFFCLandGrabAbility.AbilityName), (se, m, parent) => new AFFCLandGrabAbility(se, m, parent));
			AddAbilityType(AFFCHomeInvasionAbility.AbilityID, (m) => new AFFCHomeInvasionAbility(m, AFFCHomeInvasionAbility.AbilityName), (se, m, parent) => new AFFCHomeInvasionAbility(se, m, parent));
			AddAbilityType(AFFCBackdoorPoliticsAbility.AbilityID, (m) => new AFFCBackdoorPoliticsAbility(m, AFFCBackdoorPoliticsAbility.AbilityName), (se, m, parent) => new AFFCBackdoorPoliticsAbility(se, m, parent));
			AddAbilityType(AFFCStoptheStormAbility.AbilityID, (m) => new AFFCStoptheStormAbility(m, AFFCStoptheStormAbility.AbilityName), (se, m, parent) => new AFFCStoptheStormAbility(se, m, parent));
			
			// Registered in the same way as the entries above, with a Match-only delegate and a
			// serialized-entity delegate.
			AddAbilityType(AFFCExtendYourReachAbility.AbilityID, (m) => new AFFCExtendYourReachAbility(m, AFFCExtendYourReachAbility.AbilityName), (se, m, parent) => new AFFCExtendYourReachAbility(se, m, parent));
			AddAbilityType(AFFCTaketheBlackAbility.AbilityID, (m) => new AFFCTaketheBlackAbility(m, AFFCTaketheBlackAbility.AbilityName), (se, m, parent) => new AFFCTaketheBlackAbility(se, m, parent));
		}

		/// <summary>
		/// Registers the vassal abilities, each with both the Match-only delegate and the
		/// serialized-entity delegate.
		/// </summary>
		static void VassalCodeCardAbilities()
		{
			// The Match-only delegate omits the owningPlayer argument, so BronnAbility's
			// constructor receives its default of null.
			AddAbilityType(BronnAbility.AbilityID, (m) => new BronnAbility(m, BronnAbility.AbilityName), (se, m, parent) => new BronnAbility(se, m, parent));
			AddAbilityType(JonConningtonAbility.AbilityID, (m) => new JonConningtonAbility(m, JonConningtonAbility.AbilityName), (se, m, parent) => new JonConningtonAbility(se, m, parent));
			AddAbilityType(SyrioForelAbility.AbilityID, (m) => new SyrioForelAbility(m, SyrioForelAbility.AbilityName), (se, m, parent) => new SyrioForelAbility(se, m, parent));
			AddAbilityType(VarysAbility.AbilityID, (m) => new VarysAbility(m, VarysAbility.AbilityName), (se, m, parent) => new VarysAbility(se, m, parent));
			
			// BericDondarrionAbility and JaqenHgharAbility read the playmat's CombatInfo only when
			// their actions are enumerated, so the constructors called here, whose bodies are
			// empty, do no combat work.
			AddAbilityType(BericDondarrionAbility.AbilityID, (m) => new BericDondarrionAbility(m, BericDondarrionAbility.AbilityName), (se, m, parent) => new BericDondarrionAbility(se, m, parent));
			AddAbilityType(JaqenHgharAbility.AbilityID, (m) => new JaqenHgharAbility(m, JaqenHgharAbility.AbilityName), (se, m, parent) => new JaqenHgharAbility(se, m, parent));
		}
	}
}
