/*
 * Registers two conditional endings for a campaign match: a Stark combat win runs
 * IncrementCompleteAndEndGame with the given challenge key and numbers, and the
 * PostMarchResolution event runs EyrieStolenEndGame.
 */
using Canis;
using Canis.actions;
using System.Collections.Generic;
using Canis.events;

namespace IronCanis.match.actions.Campaign
{
    public class Campaign01Actions : Canis.actions.Action
    {
        public Campaign01Actions(Match m) : base(m)
        {
        }

        public override IEnumerable<Canis.actions.Action> execute()
        {
            Event evt = new Event("CombatWin_Stark");
            yield return new WhenAction(evt, new IncrementCompleteAndEndGame(102, 1, Match, "challenges_01_completed_take_eyrie", 101, 102), Match);
            yield return new WhenAction(new Event("PostMarchResolution"), new EyrieStolenEndGame(Match), Match);
        }
    }
}
