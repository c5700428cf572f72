/*
 * Unless the match is in FeastForCrows mode, sets each player's Score to the number of their
 * controlled nodes that the playmat reports as holding a castle or stronghold. When a non-vassal
 * reaches MaxScore, it flags the game as over.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using Canis.entities;

namespace IronCanis.match.actions
{
    public class UpdatePlayersScores : Action
    {
        public UpdatePlayersScores(Canis.Match m) : base(m) { }

        public override IEnumerable<Action> execute()
        {
            var ironMatch = (IronMatch)Match;
            var ip = (IronPlaymat)ironMatch.Playmat;

            // With FeastForCrows set, no action is yielded and every score keeps its previous
            // value.
            if(!ironMatch.FeastForCrows)
            {
                foreach(IronPlayer player in ironMatch.TurnOrderedPlayers)
                {
                    IEnumerable<Entity> ownedNodes = player.GetControlledNodes();
                    int score = ownedNodes.Count(node => ip.HasCastleOrStronghold(node));
                    yield return ActionDecorators.Targeting(new ChangeAttribute<int?>(IronAttributes.Score, score, Match), player);

                    bool isVassal = player.GetAttributeValue(IronAttributes.IsVassal, false);
                    // Checked inside the loop for each player, so several qualifying players each
                    // yield the GameOver pair. Vassals never end the game, even at or above
                    // MaxScore.
                    if (score >= ironMatch.MaxScore && !isVassal) {
                        yield return ActionDecorators.Targeting(new ChangeAttribute<bool?>(IronAttributes.GameOver, true, Match), ip);
                        yield return ActionDecorators.Targeting(new ChangeAttribute<string>(IronAttributes.GameOverReason, "match_completed_max_score", Match), Match.Playmat);
                    }
                }
            }
        }
    }
}
