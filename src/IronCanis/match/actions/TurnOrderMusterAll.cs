/*
 * Walks the players in Iron Throne order and, for each one with somewhere to muster, brackets a
 * MusterAll selection between two playmat SelectionPhase changes (Mustering, then None), so
 * mustering prompts run one player at a time. Players with no muster location are skipped and
 * cause no phase change.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using Networking;
using Canis.context;
using Networking.selection.targetresponse;
using Networking.selection.messages.outgoing;
using gamelib.IronCanis.entities;
using IronCanis.networking.messages.effect;
using Canis.messages.effect;
using Canis.json.events;
using IronCanis.data.constants;
using IronCanis.achievements;

namespace IronCanis.match.actions
{
    public class TurnOrderMusterAll : Action
    {
        /// <summary>
        /// When true, passed to both GetLocationsToMuster and MusterAll, so only castle locations
        /// count for mustering.
        /// </summary>
        private bool castlesOnly;

        public TurnOrderMusterAll(Canis.Match m, bool castlesOnly = false) : base(m)
        {
            this.castlesOnly = castlesOnly;
        }

        public override IEnumerable<Action> execute()
        {
            var im = (IronMatch)Match;
            foreach(var p in im.IronThroneOrder())
            {
                // Checked before any phase change, so a player with nothing to muster never
                // toggles the playmat's phase.
                if(p.GetLocationsToMuster(castlesOnly).Any())
                {
                    // Set everything else to be not selectable
                    yield return ActionDecorators.Targeting(new ChangeAttribute<int?>(IronAttributes.SelectionPhase, SelectionPhases.Mustering, Match), Match.Playmat);

                    // The phase is reset to None after each player's selection, not once at the
                    // end.
                    yield return new SelectionAction(p, new MusterAll(Match, p, "MusterAll", false, castlesOnly), "IronCanis.match.actions.OpponentMusterAll", Match);
                    
                    // Set everything else to resume playable
                    yield return ActionDecorators.Targeting(new ChangeAttribute<int?>(IronAttributes.SelectionPhase, SelectionPhases.None, Match), Match.Playmat);
                }
            }
        }
    }
}
