/*
 * Upgrades one Baratheon Footman to a Knight at the owner's choice. Candidates come from the
 * combat zone and from the areas supporting the same side as the card carrying this ability.
 * CombatInfo supplies both the zone and the support list for that side. The gathered units feed a
 * SelectedFrom picker driving ReplaceSelectedUnit, wrapped in a SelectionAction. With no
 * candidates nothing is yielded.
 */
using System.Collections.Generic;
using System.Linq;

using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.context.targetpickers;
using Canis.entities;
using Canis.entities.ai;
using Canis.utils.ids;

using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;

using AbilityID = Canis.utils.ids.AbilityID;
using SerializedEntity = Canis.messages.SerializedEntity;

namespace IronCanis.abilities.WesterosAbilities
{
  public class RenlyBaratheonAbility : IronAbilityDefinition
  {
    public static AbilityID AbilityID = new AbilityID();
    public static string AbilityName = "RenlyBaratheonAbility";

    public override AbilityID GetAbilityID()
    {
      return AbilityID;
    }

    public RenlyBaratheonAbility(Match m, string name, PlayerEntity owningPlayer = null)
      : base(m, name, owningPlayer)
    { }

    public RenlyBaratheonAbility(SerializedEntity se, Match m, Entity parent)
      : base(se, m, parent)
    { }

    public override IEnumerable<Action> GetInternalActions(Match match, Context context)
    {
      // get necessary information
      var playmat = (IronPlaymat)Match.Playmat;
      var combatInfo = playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;

      var supportLocations = new List<EntityID>();
      if (Parent.Parent == combatInfo.GetAttackingCardEntity(match))
      {
        // Any card other than the attacking one, including the defender, reads the defending
        // support.
        supportLocations.AddRange(combatInfo.AttackingSupport.Select(a => a.location));
      }
      else
      {
        supportLocations.AddRange(combatInfo.DefendingSupport.Select(a => a.location));
      }

      // The house is fixed to Baratheon rather than taken from the owner, and the zone's units
      // come first in the list.
      var canTarget = combatInfo.GetCombatZoneEntity(match).Children.Where(child => (((ObjectAttributes)child).GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Footman && ((ObjectAttributes)child).GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None) == FamilyHouses.Baratheon)).ToList();

      foreach (var id in supportLocations)
      {
        // Each support ID is looked up in Match.Entities, and the same filter applies. For
        // example, one Footman in the zone and one in each of two support areas gives three
        // choices.
        var validTargets = Match.Entities[id].Children.Where(child => (((ObjectAttributes)child).GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Footman && ((ObjectAttributes)child).GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None) == FamilyHouses.Baratheon)).ToList();

        canTarget.AddRange(validTargets);
      }

      if (canTarget.Any())
      {
        var player = (IronPlayer)Parent.Parent.OwningPlayer;

        // Footman is the expected type and Knight the replacement; the owner is the picker's
        // context.
        var replaceUnitAction = new IronCanis.match.actions.ReplaceSelectedUnit(IronTypes.Footman, IronTypes.Knight, player, Match).Targeting((TargetPicker<Entity>)new SelectedFrom(canTarget, Match, false, 1, -1, false, null).WithPrompt("IronCanis.abilities.WesterosAbilities.RenlyBaratheonAbility").WithContext(Parent.Parent.OwningPlayer));

        yield return new SelectionAction(player, replaceUnitAction, "IronCanis.abilities.OpposingRenlyBaratheonAbility", Match);
      }
    }

    public override AIChoice Evaluate(AIChoiceContext context)
    {
      return base.Evaluate(context);
    }
  }
}
