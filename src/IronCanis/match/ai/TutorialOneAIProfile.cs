/*
 * Scripts the opponent for the first tutorial match by answering each selection prompt according
 * to the tutorial turn. The turn is read from the playmat's OnTurn attribute on every call, and
 * the if/else chain tests the selection's runtime type, its prompt ID and that turn to pick a
 * fixed answer. Order-assignment prompts are answered one order per call, so repeated prompts
 * place orders node by node until every listed node has one. Combat card choice weighs the combat
 * zone, the first objective and the cards in hand. Anything not matched falls through to
 * StandardAIProfile.MakeChoice.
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

    public class TutorialOneAIProfile : StandardAIProfile
    {
        public TutorialOneAIProfile(IronPlayer ip, Match m) : base(ip, m)
        {
            // The fields are set again after the base constructor; the explicit casts throw
            // InvalidCastException if the match is not an IronMatch or its playmat is not an
            // IronPlaymat.
            player = ip;
            match = (IronMatch)m;
            playmat = (IronPlaymat)match.Playmat;
        }
        
        public override void MakeChoice(SelectionMessage selection, AIChoiceContext context)
        {
            // The default of 0 matches no scripted turn number, so when OnTurn is unset the switch
            // falls to its default and the turn-gated branches below are skipped.
            var onTurn = playmat.GetAttributeValue(TCAttributes.OnTurn, 0);

            // AssignOrders and ConfirmOrders share this script, so confirming re-runs the same
            // node checks and finishes only once every listed node holds an order.
            if (selection is SelectionWithTargetsRequired &&
                (selection.Prompt.ID == "IronCanis.match.actions.AssignOrders" ||
                 selection.Prompt.ID == "IronCanis.match.actions.ConfirmOrders"))
            {
                var theSelection = selection as SelectionWithTargetsRequired;
                switch (onTurn)
                {
                    case 1:
                        // Each call acts on the first node in the chain with no Order piece. For
                        // example, on turn 1 with an order already at Flint's Finger but none at
                        // Seagard, only the March order for Seagard is requested; once both exist,
                        // DoneChoosing ends the selection.
                        if (!playmat.PieceExists(IronTypes.Order,playmat.GetMapNodeWithIndex(IronNodeIndex.FlintsFinger)))
                            AssignOrderTo(theSelection, context,OrderTypes.March,FlintsFingerMapNode.archID,false);
                        else if (!playmat.PieceExists(IronTypes.Order,playmat.GetMapNodeWithIndex(IronNodeIndex.Seagard)))
                            AssignOrderTo(theSelection, context, OrderTypes.March,SeagardMapNode.archID,false);
                        else
                            DoneChoosing(theSelection,context);
                        break;
                    case 2:
                        if (!playmat.PieceExists(IronTypes.Order, playmat.GetMapNodeWithIndex(IronNodeIndex.FlintsFinger)))
                            AssignOrderTo(theSelection, context,OrderTypes.ConsolidatePower,FlintsFingerMapNode.archID,false);
                        else if (!playmat.PieceExists(IronTypes.Order, playmat.GetMapNodeWithIndex(IronNodeIndex.GreywaterWatch)))
                            AssignOrderTo(theSelection, context, OrderTypes.ConsolidatePower,GreywaterWatchMapNode.archID,false);
                        else if (!playmat.PieceExists(IronTypes.Order, playmat.GetMapNodeWithIndex(IronNodeIndex.Seagard)))
                            AssignOrderTo(theSelection, context,OrderTypes.ConsolidatePower,SeagardMapNode.archID,false);
                        else
                            DoneChoosing(theSelection,context);
                        break;

                    default:
                        // From turn 3 on, the first predicate rejects entities whose IronType is
                        // Order and the second matches entities whose order types include
                        // ConsolidatePower.
                        RandomChoiceWithFilteredTargets(theSelection,context,ent =>
                            ent.IronType() != IronTypes.Order, ent =>
                            ent.OrderTypes().Contains(OrderTypes.ConsolidatePower));
                        break;
                }
            }
            else if (selection is SelectionWithTargetsRequired 
                && selection.Prompt.ID == "IronCanis.match.actions.ActionPhase.MarchChoice"
                && onTurn == 1)
            {
                var theSelection = selection as SelectionWithTargetsRequired;
                var gw = playmat.GetMapNodeWithIndex(IronNodeIndex.GreywaterWatch);
                // Flint's Finger is picked only while Greywater Watch holds no Greyjoy war pieces;
                // with any piece there, the base profile decides.
                if (playmat.FriendlyWarPieces(FamilyHouses.Greyjoy, gw).Count() == 0)
                {
                    IgnoreFirstChooseArchetype(theSelection,
                        context, FlintsFingerMapNode.archID);
                }
                else
                    base.MakeChoice(selection, context);
            }
            else if (selection is MoveSelectionRequired && onTurn == 1)
            {
                var theSelection = selection as MoveSelectionRequired;
                var gw = playmat.GetMapNodeWithIndex(IronNodeIndex.GreywaterWatch);
                // One footman is requested per call until Greywater Watch holds exactly two
                // Greyjoy war pieces: with a count of 0 or 1 another footman is sent, and at 2 the
                // move is finished.
                if (playmat.FriendlyWarPieces(FamilyHouses.Greyjoy, gw).Count() != 2)
                {
                    MoveUnitTypeTo(theSelection, context,IronTypes.Footman,GreywaterWatchMapNode.archID,1);
                }
                else
                {
                    DoneChoosingMove(theSelection, context);
                }
            }
            else if (selection is SelectionWithTargetsRequired &&
                     selection.Prompt.ID == "IronCanis.match.actions.MusterAll")
            {
                var theSelection = selection as SelectionWithTargetsRequired;
                // Musters are always declined by finishing the selection straight away, whatever
                // the turn.
                DoneChoosing(theSelection, context);
            }
            else if (selection is SelectionWithTargetsRequired &&
                     selection.Prompt.ID == "IronCanis.match.actions.CombatResolution.CardChoice")
            {
                var theSelection = selection as SelectionWithTargetsRequired;
                // On turn 2 the Dagmer Cleftjaw card is named; on any other turn the choice
                // depends on combat state and hand.
                if (onTurn == 2)
                    IgnoreFirstChooseArchetype(theSelection,
                        context, archetypes.cardArchs.Tutorial.TutorialVanillaDagmerCleftjaw.archID);
                else
                {
                    var combatInfo =
                        playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;

                    var objs = playmat
                        .GetAttributeValue(IronAttributes.Objectives, new Objective[] { });

                    var isAttacker = false;

                    // With no objectives, the AI counts as defender. Otherwise it is the attacker
                    // only when the first objective's current value is exactly 1.
                    if (objs.Any())
                    {
                        isAttacker = objs.First().current == 1;
                    }
                    
                    // Euron Crow's Eye is played only when three things hold together: the combat
                    // zone has a castle or stronghold, the AI is the attacker and Euron is in
                    // hand.
                    if (playmat.HasCastleOrStronghold(combatInfo.GetCombatZoneEntity(match)) && isAttacker
                        && player.Hand.Children.Exists(child => child.GetAttribute(IronAttributes.ArchID).Value == archetypes.cardArchs.Tutorial.TutorialEuronCrowsEye.archID))
                    {
                        IgnoreFirstChooseArchetype(theSelection,
                            context, archetypes.cardArchs.Tutorial.TutorialEuronCrowsEye.archID);
                    }
                    else if (player.Hand.Children.Count == 1)
                        base.MakeChoice(selection, context);
                    else
                    {
                        // With a single card in hand the base profile picks. Otherwise the second
                        // predicate leaves out Euron, so he is held back for a combat that meets
                        // the three conditions above.
                        RandomChoiceWithFilteredTargets(theSelection, context,
                            ent => true, ent => ent.GetAttribute(IronAttributes.ArchID).Value 
                                != archetypes.cardArchs.Tutorial.TutorialEuronCrowsEye.archID);
                    }
                }
            }
            
            else if (selection is SelectionWithTargetsRequired &&
                     selection.Prompt.ID == "IronCanis.match.actions.CombatResolution.SpotToRetreatTo")
            {
                var theSelection = selection as SelectionWithTargetsRequired;
                // On turn 2 a retreat goes to Flint's Finger; on other turns the base profile
                // chooses.
                if (onTurn == 2)
                    IgnoreFirstChooseArchetype(theSelection,
                        context, FlintsFingerMapNode.archID);
                else
                    base.MakeChoice(selection, context);
            }
            else if (selection is IntChoiceRequired
                     && (selection as IntChoiceRequired).Kind.Contains("BidOnTrack") &&
                     onTurn == 4)
            {
                // On turn 4 any prompt whose Kind contains "BidOnTrack" is answered with the fixed
                // value 4, whichever track it names.
                context.match.Write(new
                        GameCustomChoice(selection.GameID, 4, selection.Counter),
                    null);
            }
            else if (selection is CustomChoiceRequired &&
                     selection.Prompt.ID == "IronCanis.match.actions.CombatResolution.UseSword")
            {
                // Every UseSword prompt gets answer index 1 on every turn.
                var choice = 1;

                context.match.Write(new
                        GameCustomChoice(selection.GameID, choice, selection.Counter),
                    null);
            }
            else
                base.MakeChoice(selection, context);
        }
        
    }
}
