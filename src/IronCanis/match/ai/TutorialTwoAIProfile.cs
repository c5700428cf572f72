/*
 * Scripts the opponent for the second tutorial match by answering each selection prompt according
 * to the tutorial turn. On every call the turn is read from the playmat's OnTurn attribute, and a
 * chain of checks on selection type, prompt ID and turn selects a fixed script. Order prompts
 * place one order per call by finding the first listed node without an Order piece. March, move
 * and muster steps are driven by how many Greyjoy war pieces stand on given nodes, so repeated
 * prompts keep acting until the target counts are reached. Unmatched prompts and unscripted turns
 * fall through to StandardAIProfile.MakeChoice.
 */
namespace IronCanis.match.ai
{
    using System.Linq;
    using System;
    using System.Collections.Generic;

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

    public class TutorialTwoAIProfile : StandardAIProfile
    {
        public TutorialTwoAIProfile(IronPlayer ip, Match m) : base(ip, m)
        {
            // The explicit casts throw InvalidCastException when the match or its playmat is not
            // the Iron type, so this profile needs an IronMatch with an IronPlaymat.
            player = ip;
            match = (IronMatch)m;
            playmat = (IronPlaymat)match.Playmat;
        }
        
        public override void MakeChoice(SelectionMessage selection, AIChoiceContext context)
        {
            // OnTurn defaults to 0 when unset, which matches no case below and sends each switch
            // to its default.
            var onTurn = playmat.GetAttributeValue(TCAttributes.OnTurn, 0);
            
            if (selection is SelectionWithTargetsRequired &&
                (selection.Prompt.ID == "IronCanis.match.actions.AssignOrders" ||
                 selection.Prompt.ID == "IronCanis.match.actions.ConfirmOrders"))
            {
                var theSelection = selection as SelectionWithTargetsRequired;
                // AssignOrders and ConfirmOrders both run this switch, so confirming re-checks the
                // nodes and finishes only when each listed node holds an order.
                switch (onTurn)
                {
                    case 1:
                        // On turn 1 the orders are Sunset Sea March, Pyke ConsolidatePower and
                        // Greywater Watch March, in that order. Only the Pyke call passes true as
                        // the last argument.
                        if (!playmat.PieceExists(IronTypes.Order,playmat.GetMapNodeWithIndex(IronNodeIndex.SunsetSea)))
                            AssignOrderTo(theSelection,context,OrderTypes.March,SunsetSeaMapNode.archID,false);
                        else if (!playmat.PieceExists(IronTypes.Order,playmat.GetMapNodeWithIndex(IronNodeIndex.Pyke)))
                            AssignOrderTo(theSelection,context,OrderTypes.ConsolidatePower,PykeMapNode.archID,true);
                        else if (!playmat.PieceExists(IronTypes.Order,playmat.GetMapNodeWithIndex(IronNodeIndex.GreywaterWatch)))
                            AssignOrderTo(theSelection,context,OrderTypes.March,GreywaterWatchMapNode.archID,false);
                        else
                            DoneChoosing(theSelection,context);
                        break;
                    case 2:
                        // On turn 2 no orders are assigned: the selection is finished at once.
                        DoneChoosing(theSelection,context);
                        break;
                    case 3:
                        // On turn 3, for example, with orders already at Ironman's Bay and Pyke
                        // but none at The Golden Sound, this call requests the Raid there, and
                        // Greywater Watch waits for the next call.
                        if (!playmat.PieceExists(IronTypes.Order, playmat.GetMapNodeWithIndex(IronNodeIndex.IronmansBay)))
                            AssignOrderTo(theSelection, context,OrderTypes.Support,IronmansBayMapNode.archID,false);
                        else if (!playmat.PieceExists(IronTypes.Order, playmat.GetMapNodeWithIndex(IronNodeIndex.Pyke)))
                            AssignOrderTo(theSelection, context,OrderTypes.ConsolidatePower,PykeMapNode.archID,false);
                        else if (!playmat.PieceExists(IronTypes.Order, playmat.GetMapNodeWithIndex(IronNodeIndex.TheGoldenSound)))
                            AssignOrderTo(theSelection, context,OrderTypes.Raid,TheGoldenSoundMapNode.archID,false);
                        else if (!playmat.PieceExists(IronTypes.Order, playmat.GetMapNodeWithIndex(IronNodeIndex.GreywaterWatch)))
                            AssignOrderTo(theSelection, context, OrderTypes.March,GreywaterWatchMapNode.archID,false);
                        else
                            DoneChoosing(theSelection,context);
                        break;
                    case 4:
                        // On turn 4 the orders are Ironman's Bay Raid, Pyke Defense and Greywater
                        // Watch ConsolidatePower, requested one per call.
                        if (!playmat.PieceExists(IronTypes.Order, playmat.GetMapNodeWithIndex(IronNodeIndex.IronmansBay)))
                            AssignOrderTo(theSelection, context,OrderTypes.Raid,IronmansBayMapNode.archID,false);
                        else if (!playmat.PieceExists(IronTypes.Order, playmat.GetMapNodeWithIndex(IronNodeIndex.Pyke)))
                            AssignOrderTo(theSelection, context,OrderTypes.Defense,PykeMapNode.archID,false);
                        else if (!playmat.PieceExists(IronTypes.Order, playmat.GetMapNodeWithIndex(IronNodeIndex.GreywaterWatch)))
                            AssignOrderTo(theSelection, context,OrderTypes.ConsolidatePower,GreywaterWatchMapNode.archID,false);
                        else
                            DoneChoosing(theSelection,context);
                        break;

                    default:
                        // Later turns read attributes with defaults. An entity lacking IronType
                        // counts as None and is not rejected as an Order; one lacking OrderType
                        // gets an empty list, which never contains ConsolidatePower.
                        RandomChoiceWithFilteredTargets(theSelection,context,ent =>
                            ent.GetAttributeValue(IronAttributes.IronType, IronTypes.None) != IronTypes.Order, ent =>
                            ent.GetAttributeValue(IronAttributes.OrderType, new List<OrderTypes>()).Contains(OrderTypes.ConsolidatePower));
                        break;
                }
            } else if (selection is SelectionWithTargetsRequired &&
                     selection.Prompt.ID == "IronCanis.match.actions.CombatResolution.CardChoice")
            {
                var theSelection = selection as SelectionWithTargetsRequired;
                switch (onTurn)
                {
                    // On turns 2 and 3 a fixed tutorial card is named, Dagmer Cleftjaw and then
                    // Euron Crow's Eye.
                    case 2:
                        IgnoreFirstChooseArchetype(theSelection,
                            context, archetypes.cardArchs.Tutorial.TutorialVanillaDagmerCleftjaw.archID);
                        break;
                    
                    case 3:
                        IgnoreFirstChooseArchetype(theSelection,
                            context, archetypes.cardArchs.Tutorial.TutorialVanillaEuronCrowsEye.archID);
                        break;
                    case 4:
                        
                        // On turn 4 the script splits on whether the combat zone entity's ArchID
                        // is Pyke.
                        if (playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value.GetCombatZoneEntity(match)
                            .GetAttribute(IronAttributes.ArchID).Value == PykeMapNode.archID)
                        {
                            // When the fight is at Pyke, Balon Greyjoy is played if he is in hand;
                            // if not, the base profile decides.
                            if (player.Hand.Children.Exists(child => 
                                child.GetAttribute(IronAttributes.ArchID).Value == 
                                 archetypes.cardArchs.BalonGreyjoy.archID)) {
                                IgnoreFirstChooseArchetype(theSelection,
                                    context, archetypes.cardArchs.BalonGreyjoy.archID);
                            } else base.MakeChoice(selection, context);
                        }
                        else
                        {
                            // Away from Pyke, Asha Greyjoy is played if she is in hand. Otherwise
                            // the random pick leaves out Balon Greyjoy, so he is held for a fight
                            // at Pyke.
                            if (player.Hand.Children.Exists(child => 
                                child.GetAttribute(IronAttributes.ArchID).Value == 
                                archetypes.cardArchs.Tutorial.TutorialVanillaAshaGreyjoy.archID)) {
                                IgnoreFirstChooseArchetype(theSelection,
                                    context, archetypes.cardArchs.Tutorial.TutorialVanillaAshaGreyjoy.archID);
                            } else
                                RandomChoiceWithFilteredTargets(theSelection, context,
                                    ent => true, ent => ent.GetAttribute(IronAttributes.ArchID).Value 
                                    != archetypes.cardArchs.BalonGreyjoy.archID);
                        }

                        break;

                    default:
                        base.MakeChoice(selection, context);
                        break;
                }
             }
            else if (selection is SelectionWithTargetsRequired &&
                     selection.Prompt.ID == "IronCanis.match.actions.CombatResolution.SpotToRetreatTo")
            {
                var theSelection = selection as SelectionWithTargetsRequired;
                // On turn 2 a retreat goes to Greywater Watch; on other turns the base profile
                // decides.
                if (onTurn == 2)
                    IgnoreFirstChooseArchetype(theSelection,
                        context, GreywaterWatchMapNode.archID);
                else
                    base.MakeChoice(selection, context);
            }

            else if (selection is SelectionWithTargetsRequired
                     && selection.Prompt.ID == "IronCanis.match.actions.ActionPhase.MarchChoice"
                     && onTurn == 1)
            {
                var theSelection = selection as SelectionWithTargetsRequired;
                var goldenSound = playmat.GetMapNodeWithIndex(IronNodeIndex.TheGoldenSound);
                // Unless The Golden Sound holds exactly one Greyjoy war piece, Sunset Sea is
                // selected by node index; with exactly one there, Greywater Watch is selected.
                // Entities without an Index default to None and match neither.
                if (playmat.FriendlyWarPieces(FamilyHouses.Greyjoy, goldenSound).Count() != 1)
                {
                    FullSelection(theSelection, context, ent =>
                        true, ent => ent.GetAttributeValue(IronAttributes.Index, IronNodeIndex.None)
                        == IronNodeIndex.SunsetSea);
                }
                else
                {
                    FullSelection(theSelection, context, ent =>
                        true, ent => ent.GetAttributeValue(IronAttributes.Index, IronNodeIndex.None)
                        == IronNodeIndex.GreywaterWatch);
                }
            }
            else if (selection is MoveSelectionRequired)
            {
                var theSelection = selection as MoveSelectionRequired;
                // Move selections are scripted only on turns 1 and 3; other turns use the base
                // profile.
                switch (onTurn)
                {
                    case 1:
                        var goldenSound = playmat.GetMapNodeWithIndex(IronNodeIndex.TheGoldenSound);
                        var finger = playmat.GetMapNodeWithIndex(IronNodeIndex.FlintsFinger);
                        // One unit is requested per call. A ship goes to The Golden Sound until it
                        // holds exactly one Greyjoy war piece, then a footman goes to Flint's
                        // Finger until that node also holds exactly one, then the move is
                        // finished.
                        if (playmat.FriendlyWarPieces(FamilyHouses.Greyjoy, goldenSound).Count() != 1)
                        {
                            MoveUnitTypeTo(theSelection, context,IronTypes.Ship,TheGoldenSoundMapNode.archID,1);
                        }
                        else if (playmat.FriendlyWarPieces(FamilyHouses.Greyjoy, finger).Count() != 1)
                        {
                            MoveUnitTypeTo(theSelection, context,IronTypes.Footman,FlintsFingerMapNode.archID,1);
                        }
                        else
                        {
                            DoneChoosingMove(theSelection, context);
                        }

                        break;
                    case 3:
                        var flintsFinger = playmat.GetMapNodeWithIndex(IronNodeIndex.FlintsFinger);
                        // On turn 3 one footman is sent per call until Flint's Finger holds
                        // exactly one Greyjoy war piece.
                        if (playmat.FriendlyWarPieces(FamilyHouses.Greyjoy, flintsFinger).Count() != 1)
                        {
                            MoveUnitTypeTo(theSelection, context,IronTypes.Footman,FlintsFingerMapNode.archID,1);
                        }
                        else
                        {
                            DoneChoosingMove(theSelection, context);
                        }

                        break;
                    default:
                        base.MakeChoice(selection, context);
                        break;
                }
            }
            
            else if (selection is SelectionWithTargetsRequired
                     && selection.Prompt.ID == "IronCanis.match.actions.Muster.MusterInSeaChoice")
            {
                var theSelection = selection as SelectionWithTargetsRequired;
                switch (onTurn)
                {
                    case 1:
                        // On turn 1 the sea muster picks Ironman's Bay. Entities without an ArchID
                        // default to Bay of Ice's ID, so they never match.
                        FullSelection(theSelection, context, ent =>
                                true, ent => ent.GetAttributeValue(IronAttributes.ArchID, BayofIceMapNode.archID)
                             == IronmansBayMapNode.archID);
                        break;
                        case 3:
                            // On turn 3 the sea muster picks entities whose IronType is Port; an
                            // entity without an IronType reads as None and is not picked.
                            FullSelection(theSelection, context, ent =>
                                    true, ent => ent.GetAttributeValue(IronAttributes.IronType, IronTypes.None)
                                 == IronTypes.Port);  
                        break;
                    default:
                        base.MakeChoice(selection, context);
                        break;
                        
                }
            }
            else if (selection is CustomChoiceRequired
                     && selection.Prompt.ID == "IronCanis.match.actions.ChooseToMusterOrConsolidate"
                     && onTurn == 1)
            {
                // On turn 1 the muster-or-consolidate prompt always gets answer index 0.
                var choice = 0;

                context.match.Write(new
                        GameCustomChoice(selection.GameID, choice, selection.Counter),
                    null);
            }
            else if (selection is CustomChoiceRequired
                     && selection.Prompt.ID == "IronCanis.match.actions.Muster")
            {
                var theSelection = selection as CustomChoiceRequired;
                switch (onTurn)
                {
                    case 1:
                        // The answer is the button's position in the Buttons list, found by its
                        // ID, not a fixed index.
                        var choice =  Utils.ListUtil.FirstIndexOf(theSelection.Buttons,element =>
                            element.ID == "addShipToPort.choice");

                        context.match.Write(new
                                GameCustomChoice(selection.GameID, choice, selection.Counter),
                            null);
                        break;
                    case 3:
                        var choice2 =  Utils.ListUtil.FirstIndexOf(theSelection.Buttons,element =>
                            element.ID == "upgradeFootman.Knight.choice");
                        // FirstIndexOf gives -1 when no button matches. For example, with buttons
                        // [addShipToPort.choice, other] and no knight upgrade offered, the answer
                        // is 0, the ship choice.
                        if (choice2 == -1)
                        {
                            choice2 = Utils.ListUtil.FirstIndexOf(theSelection.Buttons,element =>
                                element.ID == "addShipToPort.choice");
                        }

                        context.match.Write(new
                                GameCustomChoice(selection.GameID, choice2, selection.Counter),
                            null);
                        break;
                    default:
                        base.MakeChoice(selection, context);
                        break;
                }
            }
            else if (selection is IntChoiceRequired
                     && (selection as IntChoiceRequired).Kind.Contains("BidOnTrack")
                     && onTurn == 3)
            {
                // On turn 3 the Iron Throne bid is 2 and every other track bid is 3. Any Kind
                // containing "BidOnTrack" reaches this branch.
                if ((selection as IntChoiceRequired).Kind.Contains("IronThrone"))
                {
                    context.match.Write(new
                            GameCustomChoice(selection.GameID, 2, selection.Counter),
                        null);
                }
                else
                {
                    context.match.Write(new
                            GameCustomChoice(selection.GameID, 3, selection.Counter),
                        null);
                }
            }
            else if (selection is CustomChoiceRequired &&
                     selection.Prompt.ID == "IronCanis.match.actions.CombatResolution.UseSword" && onTurn == 2)
            {
                // UseSword is answered with index 1 only on turn 2; other turns use the base
                // profile.
                context.match.Write(new
                        GameCustomChoice(selection.GameID, 1, selection.Counter),
                    null);
            }
            else if (selection is CustomChoiceRequired &&
                     selection.Prompt.ID ==
                     "IronCanis.match.actions.MarchResolution.DoYouWantToLeavePower"&& onTurn == 1)
            {
                // On turn 1 the leave-power prompt during march resolution gets answer index 0.
                context.match.Write(new
                        GameCustomChoice(selection.GameID, 0, selection.Counter),
                    null);
            }
            else
                base.MakeChoice(selection, context);
        }
    }
}
