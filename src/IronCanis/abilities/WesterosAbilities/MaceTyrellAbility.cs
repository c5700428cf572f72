/*
 * Removes one Footman of another house from the combat zone on behalf of the owner of the card
 * carrying this ability. The owner's house is compared against each Footman in the zone. The first
 * one of another house is handed to CombatDiscardPiece, with no player choice involved. If none
 * qualify, nothing is yielded.
 */
using System.Collections.Generic;
using System.Linq;

using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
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
  public class MaceTyrellAbility : IronAbilityDefinition
  {
    public static AbilityID AbilityID = new AbilityID();
    public static string AbilityName = "MaceTyrellAbility";

    public override AbilityID GetAbilityID()
    {
      return AbilityID;
    }

    public MaceTyrellAbility(Match m, string name, PlayerEntity owningPlayer = null)
      : base(m, name, owningPlayer)
    { }

    public MaceTyrellAbility(SerializedEntity se, Match m, Entity parent)
      : base(se, m, parent)
    { }

    public override IEnumerable<Action> GetInternalActions(Match match, Context context)
    {
      // get necessary information
      var playmat = (IronPlaymat)Match.Playmat;
      var combatInfo = playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;

      // A player without a House attribute reads as None, so every Footman with a real house
      // counts as another house.
      var myHouse = ((ObjectAttributes)Parent.Parent.OwningPlayer).GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);

      var canDiscard = combatInfo.GetCombatZoneEntity(match).Children.Where(child => (((ObjectAttributes)child).GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Footman && ((ObjectAttributes)child).GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None) != myHouse));

      if (canDiscard.Any())
      {
        // Only the first match in the zone's child order is taken, so with two qualifying Footmen
        // just one is discarded.
        yield return new lib.IronCanis.match.actions.CombatDiscardPiece((IronPlayer)Parent.Parent.OwningPlayer, Match, false).Targeting(canDiscard.First());
      }
    }

    public override AIChoice Evaluate(AIChoiceContext context)
    {
      return base.Evaluate(context);
    }
  }
}
