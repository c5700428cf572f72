/*
 * Makes a player choose and destroy a number of their own war pieces, capped at how many they
 * have. When the strongholds-or-castle flag is set, the candidates are first limited to those
 * pieces. If too few are found, the whole board is used instead. The choice is a forced selection
 * sent to that player. It resolves through DiscardChosenPiece in kill mode, and then scores are
 * updated and a "DestroyedUnits" event fires.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using IronCanis.match.targetpickers;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;

namespace IronCanis.match.actions
{
    public class DestroyUnits : Action
    {
        private int amt;
        private IronPlayer player;
        /// <summary>
        /// When true, candidates come first from the restricted set returned by GetWarPiecesInPlay
        /// with this flag.
        /// </summary>
        private readonly bool strongholdsOrCastle;

        public DestroyUnits(Match m, int amount, IronPlayer player, bool strongholdsOrCastle = false) : base(m)
        {
            amt = amount;
            this.player = player;
            this.strongholdsOrCastle = strongholdsOrCastle;
        }

        public override IEnumerable<Action> execute()
        {
            var playmat = (IronPlaymat)Match.Playmat;
            
            // The house read here belongs to the player passed in, so the pieces offered below are
            // that player's own.
            var enemyFamily = player.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
            
            var warPieces = playmat.GetWarPiecesInPlay(enemyFamily, strongholdsOrCastle);

            // If 2 pieces must go but only 1 qualifies under the restriction, the pool widens to
            // all of the house's pieces in play.
            if (strongholdsOrCastle && warPieces.Count() < amt)
            {
                // Not enough pieces to destroy
                warPieces = playmat.GetWarPiecesInPlay(enemyFamily, false);
            }

            // The count is capped at the available pieces. With 3 pieces and amt 5 the player
            // picks 3, and with no pieces the player picks 0.
            var amountToDiscard = System.Math.Min(warPieces.Count(), amt);

            // DiscardChosenPiece is built with kill set and no source, so each chosen piece goes
            // through CombatDiscardPiece.
            yield return new SelectionAction(
                player,
                new DiscardChosenPiece(Match, true).Targeting(
                    (TargetPicker<EntityIDTargetResponses>) new SelectTargetsFrom(
                        new Dictionary<EntityID, TargetInformation[]>()
                        {
                            {
                                player.EntityID,
                                new[]
                                {
                                    new EntityListTargetInformation
                                    {
                                        // Forced, with minimum equal to number, means the player
                                        // must pick exactly amountToDiscard pieces.
                                        Forced = true,
                                        ValidTargets = warPieces.Select(a => a.EntityID).ToArray(),
                                        NumberToSelect = amountToDiscard,
                                        MinimumToSelect = amountToDiscard,
                                        TargetPrompt = new LocalizableTextVariables("IronCanis.match.actions.DestroyUnits.ChooseUnits"),
                                        OverrideKind = "DestroyUnits"
                                    }
                                }
                            }
                        },
                        Match, false, true, true
                    ).WithPrompt("IronCanis.match.actions.DestroyUnits.ChooseUnits")
                        .WithContext(player)), "IronCanis.match.actions.DestroyUnits.OpponentChooseUnits", Match);
            // Scores are recomputed only after the selection action has been yielded, so they
            // reflect the removed pieces.
            yield return new UpdatePlayersScores(Match);
            yield return new Canis.events.Event("DestroyedUnits").Fire(Match);
        }
    }
}
