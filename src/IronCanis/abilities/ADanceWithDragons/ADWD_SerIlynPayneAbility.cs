/*
 * Lets the owning player pick among the combat opponent's areas that hold at least one Footman,
 * and feeds those picks to SerIlynPayneAction with the Footman type. The opponent is whichever
 * side this card is not on: the defender when this card is the attacking card, otherwise the
 * attacker. Everything is read from the CombatInfo attribute on the playmat, so it must describe
 * the current combat before this runs. AI evaluation falls back to the base definition.
 */
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.context.targetpickers;
using Canis.entities;
using Canis.entities.ai;
using Canis.messages;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.match.actions.HouseActions;
using IronCanis.match.entities;
using System.Collections.Generic;
using System.Linq;

namespace IronCanis.abilities.ADanceWithDragons
{
    public class ADWD_SerIlynPayneAbility : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "ADWD_SerIlynPayneAbility";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public ADWD_SerIlynPayneAbility(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
        }

        public ADWD_SerIlynPayneAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
        {
        }

        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            var me = (IronPlayer)Parent.Parent.OwningPlayer;
            var ip = (IronPlaymat)Match.Playmat;
            var combat = ip.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            IronPlayer opponent;

            // Any card that is not the attacking card is treated as the defender's, so the
            // attacker becomes the opponent.
            if (Parent.Parent == combat.GetAttackingCardEntity(match))
            {
                opponent = (IronPlayer)Match.GetPlayerEntity(combat.Defender);
            }
            else
            {
                opponent = (IronPlayer)Match.GetPlayerEntity(combat.Attacker);
            }

            // Only controlled nodes with a child whose IronType is Footman qualify; a child
            // lacking the attribute counts as None and does not qualify.
            TargetPicker<Entity> target = new SelectedFrom(opponent.GetControlledNodes().Where(node => node.Children.Exists(child => child.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Footman)), Match, false, 1, -1, false, null).WithPrompt("IronCanis.abilities.ADanceWithDragons.ADWD_SerIlynPayneAbility");

            // The cast back to TargetPicker<Entity> keeps the typed picker that Targeting expects.
            target = (TargetPicker<Entity>)target.WithContext(me);

            var pickTargets = new SerIlynPayneAction(Match, IronTypes.Footman).Targeting(target);

            yield return new SelectionAction(me, pickTargets, "IronCanis.abilities.ADanceWithDragons.ADWD_SerIlynPayneAbility.Opponent", Match);
        }

        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }
    }
}
