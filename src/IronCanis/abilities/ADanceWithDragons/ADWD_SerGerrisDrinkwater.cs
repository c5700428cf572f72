/*
 * Reads the owning player's Fiefdom, Iron Throne and King's Court positions and builds a move to
 * position minus one for each track not already at position 0. With one candidate move, that move
 * is yielded directly. With two or more, the player picks one through a custom choice whose labels
 * follow the same order as the moves, and with none, nothing is yielded. AI evaluation falls back
 * to the base definition.
 */
using Canis;
using Canis.actions;
using Canis.context;
using Canis.context.targetpickers;
using Canis.entities;
using Canis.entities.ai;
using Canis.messages;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using System.Collections.Generic;
using System.Linq;
using IronCanis.match.entities;

namespace IronCanis.abilities.ADanceWithDragons
{
    public class ADWD_SerGerrisDrinkwater : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "ADWD_SerGerrisDrinkwater";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public ADWD_SerGerrisDrinkwater(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
        }

        public ADWD_SerGerrisDrinkwater(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
        {
        }

        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            var me = (IronPlayer)Parent.Parent.OwningPlayer;
            var actions = new List<Action>();
            var pickerChoices = new List<string>();
            // A missing position attribute defaults to 0, which the checks below treat the same as
            // already being at position 0, so that track gets no move.
            var fiefdom = me.GetAttributeValue(IronAttributes.FiefdomSpot, 0);
            var ironthrone = me.GetAttributeValue(IronAttributes.IronThroneSpot, 0);
            var kingscourt = me.GetAttributeValue(IronAttributes.KingsCourtSpot, 0);

            // Each accepted track adds a move and a label together, keeping both lists in the same
            // order so a label's index matches its action's.
            if (fiefdom != 0)
            {
                // The card, Parent.Parent, is passed as the source of the change; the target is
                // one less than the current position, e.g. Fiefdom 3 becomes 2.
                actions.Add(new ChangePositionOnTrack(me, Tracks.Fiefdom, fiefdom - 1, Match, Parent.Parent));
                pickerChoices.Add("SerGerrisDrinkwater.UpOnFiefdom");
            }
            if (ironthrone != 0)
            {
                actions.Add(new ChangePositionOnTrack(me, Tracks.IronThrone, ironthrone - 1, Match, Parent.Parent));
                pickerChoices.Add("SerGerrisDrinkwater.UpOnIronThrone");
            }
            if (kingscourt != 0)
            {
                actions.Add(new ChangePositionOnTrack(me, Tracks.KingsCourt, kingscourt - 1, Match, Parent.Parent));
                pickerChoices.Add("SerGerrisDrinkwater.UpOnKingsCourt");
            }
            // Example: Fiefdom 2, Iron Throne 0 and King's Court 3 give two moves (Fiefdom to 1,
            // King's Court to 2), so the choice branch runs; Iron Throne 1 alone would give a
            // single move yielded without asking.
            if (actions.Count == 1)
            {
                yield return actions.First();
            }
            else if (actions.Count > 1)
            {
                // Builds a custom choice over the collected moves, targeted by a selection of the
                // matching localized labels, prompted with this ability's key and scoped to the
                // owning player.
                var pickOne = new CustomChoiceActions(Match, actions.ToArray()).Targeting(new SelectedCustomChoice(Match, pickerChoices.Select(a => new LocalizableText(a)).ToArray()).WithPrompt("IronCanis.abilities.ADanceWithDragons.ADWD_SerGerrisDrinkwater").WithKind("CustomChoicePick")).WithContext(me);
                yield return new SelectionAction(me, pickOne, "IronCanis.abilities.ADanceWithDragons.OpponentADWD_SerGerrisDrinkwater", Match);
            }
        }

        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }
    }
}
