/*
 * Two Westeros abilities that act on the war pieces of the targeted player's house.
 * CrowKillersAbility0 does nothing once the playmat's GameOver flag is set. Otherwise it lets the
 * player pick footmen in play to upgrade to knights, capped at two and also by the footmen
 * available and the knights left in the player's KnightPool. CrowKillersAbility1 turns that
 * player's knights in play into footmen through ReplaceUnit. When the FootmanPool does not hold
 * more footmen than there are knights, it also discards any knights still found in play
 * afterwards. Each replacement or discard is preceded by a camera pan to the piece's node.
 */
namespace IronCanis.abilities.WesterosAbilities
{
    using System;
    using System.Linq;
    using Canis.entities;
    using System.Collections.Generic;
    using IronCanis.data;
    using Canis;
    using IronCanis.match;
    using Canis.utils.ids;
    using Canis.attributes;
    using IronCanis.data.attributes;
    using Canis.actions;
    using Canis.messages.effect;
    using Networking.selection.messages.outgoing;
    using IronCanis.networking.messages.effect;
    using IronCanis.match.entities;
    using match.actions;
    using gamelib.IronCanis.entities;

    /**
     * CHOOSE UP TO 2 TARGETS
     */
    public class CrowKillersAbility0 : IronAbilityDefinition
    {
      public override AbilityID GetAbilityID()
      {
        return AbilityID;
      }

      public CrowKillersAbility0(Canis.Match m, string name, Canis.entities.PlayerEntity owningPlayer = null) : base(m, name, owningPlayer) {}
      public CrowKillersAbility0(Canis.messages.SerializedEntity se, Canis.Match m, Canis.entities.Entity parent) : base(se, m, parent) {}


      public static AbilityID AbilityID = new AbilityID();
      public static string AbilityName = "CrowKillersAbility0";

      public override IEnumerable<Canis.actions.Action> GetInternalActions(Canis.Match match, Canis.context.Context context)
      {
        // Ends the enumeration without yielding anything when the playmat reports the game as
        // over. The attribute defaults to false when absent.
        if(match.Playmat.GetAttributeValue<bool>(IronAttributes.GameOver, false))
          yield break;
        
        IronPlayer player = (IronPlayer) context.Target;
        IronPlaymat playmat = (IronPlaymat) Match.Playmat;

        // A player with no House attribute falls back to FamilyHouses.None.
        IronCanis.data.FamilyHouses abilityUserHouse = player.GetAttributeValue<IronCanis.data.FamilyHouses>(IronAttributes.House, IronCanis.data.FamilyHouses.None); 

        IEnumerable<Entity> footmenInPlay = playmat.GetWarPiecesInPlay(abilityUserHouse, false).Where(piece => piece.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Footman);
        // The number of picks is the smallest of 2, the footmen in play and the knights left in
        // the pool. For example, 3 footmen and 1 pool knight give 1, and 1 footman with 4 pool
        // knights also gives 1.
        int minSelections = System.Math.Min(2, footmenInPlay.Count());
        minSelections = System.Math.Min(minSelections, player.KnightPool.Children.Count);

        Dictionary<EntityID, Networking.selection.targetinformation.TargetInformation[]> targetInformation = new Dictionary<EntityID, Networking.selection.targetinformation.TargetInformation[]>
        {
          {player.EntityID, new Networking.selection.targetinformation.TargetInformation[]{new Networking.selection.targetinformation.EntityListTargetInformation() {
            // NumberToSelect and MinimumToSelect share the same value, so the selection asks for
            // exactly minSelections of the listed footmen.
            Forced = false,
            ValidTargets = footmenInPlay.Select(a => a.EntityID).ToArray(),
            NumberToSelect = minSelections,
            MinimumToSelect = minSelections,
            TargetPrompt = new Canis.utils.localization.LocalizableTextVariables("IronCanis.abilities.WesterosAbilities.CrowKillersAbility0")
          }}}
        };

        var pieceTargetPicker = new IronCanis.match.targetpickers.SelectTargetsFrom(targetInformation, Match, false, true, true).WithKind("OptionalMultiSelect").WithPrompt("");
        var targetPicker = (TargetPicker<EntityIDTargetResponses>) pieceTargetPicker.WithContext(player);

        // With no footman in play or no knight in the pool the count is 0, and neither the camera
        // effect nor the selection is yielded.
        if(minSelections > 0)
        {
          yield return new EffectPlayed
          {
            EffectMessage = new GeneralCenterCameraEffect(){house = abilityUserHouse}
          }.Send(Match);
          Canis.actions.Action action = new UpgradeChosenPieces(IronTypes.Knight, Match, false).Targeting(targetPicker);
            
          yield return new SelectionAction(player, action, "IronCanis.abilities.WesterosAbilities.OpponentCrowKillersAbility0", Match);

            
        }
      }

      
      public override CostAction Cost(Canis.Match match, Canis.context.Context context)
      {
          return new NoCostAction(match);
      }

    }

    /**
   * REPLACE ALL KNIGHTS YOU COMMAND WITH FOOTMEN
   * IF THERE ARE NOT ENOUGH FOOTMEN, DISCARD YOUR REMAINING KNIGHTS
   */
    public class CrowKillersAbility1 : IronAbilityDefinition
    {
      public override AbilityID GetAbilityID()
      {
        return AbilityID;
      }

      public CrowKillersAbility1(Canis.Match m, string name, Canis.entities.PlayerEntity owningPlayer = null) : base(m, name, owningPlayer) {}
      public CrowKillersAbility1(Canis.messages.SerializedEntity se, Canis.Match m, Canis.entities.Entity parent) : base(se, m, parent) {}


      public static AbilityID AbilityID = new AbilityID();
      public static string AbilityName = "CrowKillersAbility1";

      public override IEnumerable<Canis.actions.Action> GetInternalActions(Canis.Match match, Canis.context.Context context)
      {
        IronPlayer player = (IronPlayer) context.Target;
        IronPlaymat playmat = player.IronMatch.IronPlaymat;
        IronCanis.data.FamilyHouses house = player.House();
        
        IEnumerable<Entity> piecesInPlay = playmat.GetWarPiecesInPlay(house, false);
        int footmanCount = player.FootmanPool.Children.Count;
        // ToList takes a snapshot of the knights before any replacement is yielded, so the loops
        // below walk a fixed list even while the board changes.
        List<Entity> knights = piecesInPlay.Where(piece => piece.IronType() == IronTypes.Knight).ToList();
        
       // Takes the first branch only when the pool holds strictly more footmen than there are
       // knights. For example, 3 footmen and 2 knights go here, while 2 and 2, or 1 and 3, go to
       // the else branch.
       if(footmanCount - knights.Count > 0)
       {
          foreach(Entity piece in knights)
          {
            // The node holding the knight is looked up before ReplaceUnit acts on it, and the pan
            // targets that node.
            IronNodeIndex destinationIndex = piece.Parent.Index();
            yield return new EffectPlayed
            {
              EffectMessage = new PanToLocationEffect(){Node = destinationIndex}
            }.Send(Match);
            yield return new ReplaceUnit(IronTypes.Knight, IronTypes.Footman, player, piece.Parent, Match);
          }
        }else{
          //Swap as many as possible
          foreach(Entity piece in knights)
          {
            IronNodeIndex destinationIndex = piece.Parent.Index();
            yield return new EffectPlayed
            {
              EffectMessage = new PanToLocationEffect(){Node = destinationIndex}
            }.Send(Match);
            yield return new ReplaceUnit(IronTypes.Knight, IronTypes.Footman, player, piece.Parent, Match);
          }
          //Discard the rest
          IEnumerable<Entity> knightsRemainingInPlay = playmat.GetWarPiecesInPlay(house, false).Where(x => x.IronType() == IronTypes.Knight);
          foreach(Entity piece in knightsRemainingInPlay)
          {
            IronNodeIndex destinationIndex = piece.Parent.Index();
            yield return new EffectPlayed
            {
              EffectMessage = new PanToLocationEffect(){Node = destinationIndex}
            }.Send(Match);
            yield return new DiscardPiece(Match).Targeting(piece);
          }
        }
      }

      
      public override CostAction Cost(Canis.Match match, Canis.context.Context context)
      {
          return new NoCostAction(match);
      }
    }
}
