/*
 * Scripts the opponent for the third tutorial match. Any integer prompt whose Kind contains
 * "BidOnTrackWildling" is answered with the prompt's own amount field, and every other selection
 * goes to StandardAIProfile.MakeChoice.
 */
namespace IronCanis.match.ai
{
    using System.Linq;
    using System;

    using Canis;
    using Canis.entities;
    using Canis.entities.ai;
    using Networking.selection.messages;

    using dwd.core.match.messages.outgoing;

    using IronCanis.data;
    using IronCanis.archetypes;
    using IronCanis.match.entities;
    using IronCanis.networking.messages;
    using IronCanis.data.attributes;
    using IronCanis.scenario;
    using IronCanis.archetypes.mapArchs;
    using gamelib.IronCanis.entities;
    using Canis.attributes;
    using Canis.utils.ids;

    public class TutorialThreeAIProfile : StandardAIProfile
    {
        public TutorialThreeAIProfile(IronPlayer ip, Match m) : base(ip, m)
        {
            player = ip;
            match = (IronMatch)m;
            playmat = (IronPlaymat)match.Playmat;
        }
        
        public override void MakeChoice(SelectionMessage selection, AIChoiceContext context)
        {
            // The selection's amount is echoed back as the answer, so no bid value is worked out
            // here. This check does not read the turn, so it applies on every turn.
            if (selection is IntChoiceRequired&& (selection as IntChoiceRequired).Kind.Contains("BidOnTrackWildling")) {
                context.match.Write(new
                        GameCustomChoice(selection.GameID, (selection as IntChoiceRequired).amount, selection.Counter),
                    null);
            }
            else
                base.MakeChoice(selection, context);
        }
    }
}
