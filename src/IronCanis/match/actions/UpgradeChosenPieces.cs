/*
 * Reads a list of piece entity IDs from the selection response. For each ID that still exists, it
 * pans the view to the piece's parent node and replaces the piece with a unit of the configured
 * type. It can then end the owning player's selection.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using IronCanis.data;
using IronCanis.match.entities;
using IronCanis.data.attributes;
using Networking;
using Networking.selection.targetresponse;
using Networking.selection.messages.outgoing;
using Canis.entities;
using gamelib.IronCanis.entities;
using IronCanis.networking.messages.effect;
using Canis.json.events;
using Canis.messages.effect;

namespace IronCanis.match.actions
{
	public class UpgradeChosenPieces : Canis.actions.Action
    {
        /// <summary>
        /// Target unit type passed to ReplaceUnit for every chosen piece.
        /// </summary>
        private IronTypes newType;
        private bool turnOffSelection;

        public UpgradeChosenPieces(IronTypes newType, Canis.Match m, bool turnOffSelection = false) : base(m)
        {
            this.newType = newType;
            this.turnOffSelection = turnOffSelection;
        }

        public override IEnumerable<Canis.actions.Action> execute()
        {
            IronPlayer player = null;
            var entityIdResponse = context.GetTarget<EntityIDTargetResponses>();

            // A null entityID yields nothing and leaves player null, so the closing
            // SelectionFinished is also skipped.
            if (entityIdResponse.entityID != null)
            {
                var entityList = (EntityListTargetResponse)entityIdResponse.targetResponses.First();
                if (entityList.EntityList.Any())
                {   
                    foreach(var entityId in entityList.EntityList)
                    {
                        Entity pieceToUpgrade;
                        // IDs that are no longer in Match.Entities are skipped without any action.
                        if (Match.Entities.TryGetValue(entityId, out pieceToUpgrade)){
                            var index = pieceToUpgrade.Parent.Index();
                            yield return ActionDecorators.Send(new EffectPlayed {
                                    EffectMessage = new PanToLocationEffect { Node = index }
                                }, Match, updateGamelog: true, animationBlocking: false);

                            var t = pieceToUpgrade.IronType();
                            // Overwritten for each piece, so player ends as the owner of the last
                            // piece found; that player's selection is the one finished below.
                            player = ((IronPlayer)pieceToUpgrade.OwningPlayer);

                            yield return ActionDecorators.Targeting(new ReplaceUnit(t, newType, player, pieceToUpgrade.Parent, Match), pieceToUpgrade);
                        }
                        pieceToUpgrade = null;
                    }
                }
            }

            // Skipped when none of the listed pieces was found, because then no owner is known.
            if(turnOffSelection && player != null){
                yield return SelectionUpdater.SelectionFinished(player, Match);
            }
        }
    }
}
