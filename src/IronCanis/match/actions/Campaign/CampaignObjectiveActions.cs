/*
 * Tracks objective progress and runs the per-campaign win checks. Progress lives in two playmat
 * attributes: `Objectives`, an array of entries with `id`, `current` and `max`, and
 * `CompletedObjectives`, an array of ids. `IncrementAndCompleteObjective` and
 * `SetAndCompleteObjective` write these attributes by yielding `ChangeAttribute` actions, and they
 * fire completion events. The other actions yield one of these two (or test the board directly)
 * and then read `CompletedObjectives`. If the objective is done, they set `GameOver`,
 * `GameOverReason` and usually `OverrideWinner` to the human player. Because that read comes after
 * the yield, it sees the new value only if the yielded action has been applied by the time
 * enumeration resumes.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.attributes;
using Canis.entities;
using Canis.events;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using Canis.actions;


namespace IronCanis.match.actions.Campaign
{
    /// <summary>
    /// Adds to one objective's counter and marks it complete once the counter reaches its `max`. An
    /// objective that is already completed is left untouched.
    /// </summary>
    public class IncrementAndCompleteObjective : Canis.actions.Action
    {
        private readonly int objectiveID;
        private readonly int incrementAmount;
        public IncrementAndCompleteObjective(int obj, int incrementAmount, Canis.Match m) : base(m){
            this.objectiveID = obj;
            this.incrementAmount = incrementAmount;
        }
        public override IEnumerable<Canis.actions.Action> execute()
        {  
            // `ToArray` gives a separate array, so the array stored on the playmat is not changed
            // by the slot write below. The edited array is published only through
            // `ChangeAttribute`.
            var objectives = Match.Playmat.GetAttributeValue<IronCanis.scenario.Objective[]>(IronAttributes.Objectives, new IronCanis.scenario.Objective[]{}).ToArray();
            var completedObjectives = Match.Playmat.GetAttributeValue<int[]>(IronAttributes.CompletedObjectives, new int[]{});
                
            for (int i = 0; i < objectives.Length; i++) {
                        
                var objective = objectives[i];

                    
                // Only the first entry with a matching id is handled; the `break` below ends the
                // loop. Example: with `max` 3, `current` 2 and an increment of 1, `prevAmt` is 2
                // and 2 + 1 >= 3, so the objective completes.
                if (objective.id == objectiveID && !objectiveCompleted(completedObjectives, objective.id)) {
                    var prevAmt = objective.current;
                    
                    objective.current += incrementAmount;

                    // The edited entry is written back at index `i` before the whole array is
                    // published.
                    objectives[i] = objective;
                            
                    yield return new ChangeAttribute<IronCanis.scenario.Objective[]>(IronAttributes.Objectives, objectives, Match).Targeting(Match.Playmat); 

                    // `prevAmt + incrementAmount` equals the new `current`, so this tests the
                    // updated counter against `max`.
                    if (prevAmt + incrementAmount >= objective.max) { 
                        completedObjectives = completedObjectives.Append(objectiveID).ToArray();
                        yield return new ChangeAttribute<int[]>(IronAttributes.CompletedObjectives, completedObjectives, Match).Targeting(Match.Playmat);                                
                        // Two events are fired: a generic one, and an id-specific one such as
                        // `Objective_Completed_801`, so a listener can wait for a single
                        // objective.
                        yield return ActionDecorators.Fire(new Event("Objective_Completed"), Match); 
                        yield return ActionDecorators.Fire(new Event($"Objective_Completed_{objectiveID}"), Match);
                            
                        // The scenario counts as complete when the two arrays have the same
                        // length. Example: with two objectives listed and both ids in the
                        // completed list, 2 == 2 sets the flag.
                        if (objectives.Length == completedObjectives.Length) {
                            yield return new ChangeAttribute<bool?>(IronAttributes.CompletedScenarioTasks, true, Match).Targeting(Match.Playmat);
                        }
                    }
                    
                    break;
                }
            }
        }
        
        /// <summary>
        /// A linear scan of the completed ids. An empty array returns false.
        /// </summary>
        private bool objectiveCompleted(int[] ids, int objID) {
            foreach (int id in ids) {
                if (id == objID) {
                    return true;
                }
            }

            return false;
        }
    }
    /// <summary>
    /// Sets an objective's counter to an absolute value. Unlike the increment version, it also runs
    /// for objectives that are already completed, so a value that drops below `max` removes the
    /// completion.
    /// </summary>
    public class SetAndCompleteObjective : Canis.actions.Action
    {
        private readonly int objectiveID;
        private readonly int newAmount;
        public SetAndCompleteObjective(int obj, int newAmount, Canis.Match m) : base(m){
            this.objectiveID = obj;
            this.newAmount = newAmount;
        }
        public override IEnumerable<Canis.actions.Action> execute()
        {  
            var objectives = Match.Playmat.GetAttributeValue<IronCanis.scenario.Objective[]>(IronAttributes.Objectives, new IronCanis.scenario.Objective[]{}).ToArray();
            var completedObjectives = Match.Playmat.GetAttributeValue<int[]>(IronAttributes.CompletedObjectives, new int[]{});
                
            for (int i = 0; i < objectives.Length; i++) {
                        
                var objective = objectives[i];

                if (objective.id == objectiveID) {
                    objective.current = newAmount;

                    objectives[i] = objective;
                            
                    yield return new ChangeAttribute<IronCanis.scenario.Objective[]>(IronAttributes.Objectives, objectives, Match).Targeting(Match.Playmat); 

                    // Example: with `max` 10, a value of 12 completes the objective once. A later
                    // value of 8 takes the `else` branch and drops the id from the completed list.
                    // Only the generic completion event is fired here.
                    if (newAmount >= objective.max) {
                        if (!objectiveCompleted(completedObjectives, objective.id)) {
                            completedObjectives = completedObjectives.Append(objectiveID).ToArray();
                            yield return new ChangeAttribute<int[]>(IronAttributes.CompletedObjectives, completedObjectives, Match).Targeting(Match.Playmat);                                
                            yield return ActionDecorators.Fire(new Event("Objective_Completed"), Match); 
                                
                            if (objectives.Length == completedObjectives.Length) {
                                yield return new ChangeAttribute<bool?>(IronAttributes.CompletedScenarioTasks, true, Match).Targeting(Match.Playmat);
                            }
                        }
                    }
                    else if (objectiveCompleted(completedObjectives, objective.id)) {
                        // Removes every occurrence of the id, which leaves the other completed ids
                        // in their original order.
                        var remaining = completedObjectives.Where(id => id != objectiveID).ToArray();
                        yield return new ChangeAttribute<int[]>(IronAttributes.CompletedObjectives, remaining, Match).Targeting(Match.Playmat);
                    }
                    
                    break;
                }
            }
        }
        
        private bool objectiveCompleted(int[] ids, int objID) {
            foreach (int id in ids) {
                if (id == objID) {
                    return true;
                }
            }

            return false;
        }
    }
    /// <summary>
    /// Increments one objective, then ends the game with the human as winner once every id in
    /// `completedCheck` is present in `CompletedObjectives`.
    /// </summary>
    public class IncrementCompleteAndEndGame : Canis.actions.Action
    {
        private readonly int objectiveID;
        private readonly int incrementAmount;
        private readonly int[] completedCheck;
        private readonly string completedText;
        /// <summary>
        /// `completed` is a `params` array. If it is empty, `All` is vacuously true, and the game
        /// ends right after the increment.
        /// </summary>
        public IncrementCompleteAndEndGame(int obj, int incrementAmount, Canis.Match m, string ct, params int[] completed ) : base(m){
            this.objectiveID = obj;
            this.incrementAmount = incrementAmount;
            this.completedCheck = completed;
            this.completedText = ct;
        }
        public override IEnumerable<Canis.actions.Action> execute()
        {     
            yield return new IncrementAndCompleteObjective(objectiveID, incrementAmount, Match);
            
                
            // The attribute is read again for each id, after the increment above has been yielded.
            if (completedCheck.All(id => Match.Playmat.GetAttributeValue<int[]>(IronAttributes.CompletedObjectives, new int[]{}).Contains(id)))
            {
                var playmat = Match.Playmat as IronPlaymat;
                var humanPlayer = playmat.GetHumanPlayer();
                
                yield return new ChangeAttribute<bool?>(IronAttributes.GameOver, true, Match).Targeting(playmat);
                yield return new ChangeAttribute<AccountID>(IronAttributes.OverrideWinner, humanPlayer.AccountID, Match).Targeting(Match.Playmat);
                yield return new ChangeAttribute<string>(IronAttributes.GameOverReason, completedText, Match).Targeting(Match.Playmat);
            }
        }
    }
    
    //Take 3 castles/strongholds
    public class TakeThreeCastles : Canis.actions.Action
    {        
        public TakeThreeCastles(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute()
        {  
            var im = (IronPlaymat)Match.Playmat;
            var combatInfo = Match.Playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            
            // The objective counts only when the current combat zone holds a castle or a
            // stronghold piece.
            if(im.PieceExists(IronTypes.Castle, combatInfo.GetCombatZoneEntity(Match)) || im.PieceExists(IronTypes.Stronghold, combatInfo.GetCombatZoneEntity(Match)))
            {
                yield return new IncrementAndCompleteObjective(1 ,1, Match);
                // This branch sets `GameOver` and its reason but, unlike the other checks, sets no
                // `OverrideWinner`.
                if (Match.Playmat.GetAttributeValue<int[]>(IronAttributes.CompletedObjectives, new int[]{}).Contains(1))
                {                                                              
                    yield return new ChangeAttribute<bool?>(IronAttributes.GameOver, true, Match).Targeting(Match.Playmat);
                    yield return new ChangeAttribute<string>(IronAttributes.GameOverReason, "tutorial_1_completed_take_3_castles", Match).Targeting(Match.Playmat);
                }
            }
        }
    }
    
    //TUTORIAL 2
    //Take the Eyrie
    public class EyrieStolenEndGame : Canis.actions.Action
    {        
        public EyrieStolenEndGame(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute()
        {             
            var im = (IronPlaymat)Match.Playmat;
                        
            var eyrie = im.GetMapNodeWithIndex(IronNodeIndex.TheEyrie);
            
            // Any Lannister piece at the Eyrie counts, since the threshold is a count greater than
            // 0.
            if (im.FriendlyPieceCountGreaterThanExists(FamilyHouses.Lannister, 0, eyrie))
            {
                yield return new IncrementAndCompleteObjective(101 , 1, Match);
                // Both 101 and 102 must be complete. Only 101 is advanced in this class.
                if (Match.Playmat.GetAttributeValue<int[]>(IronAttributes.CompletedObjectives, new int[]{}).Contains(101) 
                && Match.Playmat.GetAttributeValue<int[]>(IronAttributes.CompletedObjectives, new int[]{}).Contains(102)){
                    
                    var human = im.GetHumanPlayer();
                        
                    yield return new ChangeAttribute<bool?>(IronAttributes.GameOver, true, Match).Targeting(im);
                    yield return new ChangeAttribute<AccountID>(IronAttributes.OverrideWinner, human.AccountID, Match).Targeting(Match.Playmat);
                    yield return new ChangeAttribute<string>(IronAttributes.GameOverReason, "challenges_01_completed_take_eyrie", Match).Targeting(Match.Playmat);
                    
                }
            }
        }
    }
    
    public class PykeStolenEndGame : Canis.actions.Action
    {        
        public PykeStolenEndGame(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute()
        {             
            var im = (IronPlaymat)Match.Playmat;
                        
            var pyke = im.GetMapNodeWithIndex(IronNodeIndex.Pyke);
            
            // A missing Pyke node yields nothing. Otherwise any child with `House == Stark` ends
            // the game, whatever the child's type.
            if (pyke != null) {
                var hasStark = pyke.Children.Exists(child => child.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None) == FamilyHouses.Stark);
            
                if (hasStark)
                {                                
                    yield return new ChangeAttribute<bool?>(IronAttributes.GameOver, true, Match).Targeting(im);
                    yield return new ChangeAttribute<string>(IronAttributes.GameOverReason, "tutorial_2_completed_pyke_taken", Match).Targeting(Match.Playmat);
                
                }
            }
        }
    }
    //Muster a footman at the combat zone
    public class MusterUnitAtCombatZone : Canis.actions.Action
    {
        IronTypes unitType;
        public MusterUnitAtCombatZone(Canis.Match m, IronTypes unitType) : base(m){
            this.unitType = unitType;
        }
        public override IEnumerable<Canis.actions.Action> execute()
        {   
            // The action's target must be an `IronPlayer`. It is read from `context`, not passed
            // to the constructor.
            var player = context.Target as IronPlayer;
            var combatInfo = Match.Playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            var cz = combatInfo.GetCombatZoneEntity(Match);
            
            // Only `Footman` is handled; every other unit type yields nothing.
            switch (unitType)
            {
            case IronTypes.Footman:
                // The first piece in the footman pool is moved, and only if the pool is non-empty
                // and `OneSupplyValidity` allows the combat zone.
                if (player.FootmanPool.Children.Any() && player.OneSupplyValidity(cz)) {
                    yield return new Move(cz, Match).Targeting(player.FootmanPool.Children[0]);
                    yield return ActionDecorators.Fire(new Event("MusterUnitAtCombatZone"), Match);
                }
                break;         
            default:
                break;
            }
        }
    }
    
    //Checks all owned barrels for total supply amount.
    //If total is at least 10, complete objective
    public class CheckBarrelCount : Canis.actions.Action
    {        
        public CheckBarrelCount(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute()
        {                       
            var im = (IronPlaymat)Match.Playmat;                      

            var human = im.GetHumanPlayer();

            // Adds up `Supply` over every node the human controls; a node without the attribute
            // adds 0. Example: three nodes with 2, 3 and 5 give 10.
            var totalNum = human.GetControlledNodes().Sum(node => node.GetAttributeValue<int>(IronAttributes.Supply, 0));
            


                
            // Sets the counter rather than incrementing it, so losing nodes lowers the value and
            // can undo completion of 601.
            yield return new SetAndCompleteObjective(601, totalNum, Match);

                
            var com = Match.Playmat.GetAttributeValue<int[]>(IronAttributes.CompletedObjectives, new int[]{});                
                
                
            if (com.Contains(601)) {
                
                yield return new ChangeAttribute<bool?>(IronAttributes.GameOver, true, Match).Targeting(Match.Playmat);
                yield return new ChangeAttribute<AccountID>(IronAttributes.OverrideWinner, human.AccountID, Match).Targeting(Match.Playmat);
                yield return new ChangeAttribute<string>(IronAttributes.GameOverReason, "challenge_6_completed_control_10_barrels" , Match).Targeting(Match.Playmat);
            }
        }
    }
    
    //Campagign5
    /*
        Win: Increase position on King's Court
        Support Win: Increase position on King's Court
        If at the top of King's Court, you now win the campaign
    */
    public class IncreasePositionOnKingsCourt : Canis.actions.Action
    {        
        public IncreasePositionOnKingsCourt(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute()
        {               
            var im = Match.Playmat as IronPlaymat; 
            
            IronPlayer human = null;
            
            // The human is the first non-AI player in turn order.
            foreach (var player in (Match as IronMatch).TurnOrderedPlayers) {
                if (!player.IsAI) {
                    human = player;
                    break;
                }
            }
            
            var houseType = human.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);
                        
            
            
            var curr = im.GetKingsCourtIndex(houseType); 
            
            
            // A position of 1 or lower ends the game without moving. Example: at 3 the player
            // moves to 2, and at 1 the game is won.
            if (curr <= 1) {
                yield return new ChangeAttribute<bool?>(IronAttributes.GameOver, true, Match).Targeting(im);
                yield return new ChangeAttribute<AccountID>(IronAttributes.OverrideWinner, human.AccountID, Match).Targeting(Match.Playmat);   
                yield return new ChangeAttribute<string>(IronAttributes.GameOverReason, "challenge_5_completed_top_kings_court", Match).Targeting(Match.Playmat);
            }
            else {
                yield return new ChangePositionOnTrack(human, Tracks.KingsCourt, curr - 1, Match);     

                // The event fires only when the move goes from position 5 to 4.
                if (curr == 5) {
                    yield return ActionDecorators.Fire(new Event("Campaign05First"), Match);
                }    
            }                               
            
        }
    }        
    
    //Seize 3 enemy ports
    public class StealPorts : Canis.actions.Action
    {        
        public StealPorts(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute()
        {               
            
            // Each stolen port adds one to objective 701. The win follows once that objective is
            // in the completed list.
            yield return new IncrementAndCompleteObjective(701, 1, Match);
                
            var com = Match.Playmat.GetAttributeValue<int[]>(IronAttributes.CompletedObjectives, new int[]{});                
                
                
            if (com.Contains(701)) {
                
                yield return new ChangeAttribute<bool?>(IronAttributes.GameOver, true, Match).Targeting(Match.Playmat);
                yield return new ChangeAttribute<AccountID>(IronAttributes.OverrideWinner, (Match.Playmat as IronPlaymat).GetHumanPlayer().AccountID, Match).Targeting(Match.Playmat);
                yield return new ChangeAttribute<string>(IronAttributes.GameOverReason, "challenge_7_completed_take_3_enemy_ports" , Match).Targeting(Match.Playmat);
            }
        }
    }
    
    //Campagign9
    /*
        Win land batte with sea support
        increment counter
    */
    
    public class LandBattlesSupportedBySea : Canis.actions.Action
    {        
        public LandBattlesSupportedBySea(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute()
        {          
            var playmat = Match.Playmat as IronPlaymat;
            
            
            // Each land win with sea support adds one to objective 901.
            yield return new IncrementAndCompleteObjective(901, 1, Match);
            
            var com = playmat.GetAttributeValue<int[]>(IronAttributes.CompletedObjectives, new int[]{});                
                
                
            if (com.Contains(901)) {
                
                var human = playmat.GetHumanPlayer();
                
                yield return new ChangeAttribute<bool?>(IronAttributes.GameOver, true, Match).Targeting(playmat);
                yield return new ChangeAttribute<AccountID>(IronAttributes.OverrideWinner, human.AccountID, Match).Targeting(Match.Playmat);                                            
                yield return new ChangeAttribute<string>(IronAttributes.GameOverReason, "challenge_9_completed_won_3_land_battles_supported_by_sea" , Match).Targeting(Match.Playmat);
            }
        }
    }

    //Campaign4
    //Counts the human's land units for the objective; completing it wins
    public class TotalLandUnitsCheck : Canis.actions.Action
    {        
        public TotalLandUnitsCheck(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute()
        {          
            var playmat = Match.Playmat as IronPlaymat;
            var human = playmat.GetHumanPlayer();
            var house = human.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);
            // Counts the human house's war pieces in play whose type is not `Ship`. A piece with
            // no type reads as `None`, which still counts.
            var total = playmat.GetWarPiecesInPlay(house).Count(unit => unit.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) != IronTypes.Ship);

            // Uses set semantics, so losses in later combats can take 401 back out of the
            // completed list.
            yield return new SetAndCompleteObjective(401, total, Match);

            if (playmat.GetAttributeValue<int[]>(IronAttributes.CompletedObjectives, new int[]{}).Contains(401)) {
                yield return new ChangeAttribute<bool?>(IronAttributes.GameOver, true, Match).Targeting(playmat);
                yield return new ChangeAttribute<AccountID>(IronAttributes.OverrideWinner, human.AccountID, Match).Targeting(playmat);
                yield return new ChangeAttribute<string>(IronAttributes.GameOverReason, "challenge_4_completed_total_land_units", Match).Targeting(playmat);
            }
        }
    }

    //Campaign5
    //The human reached the top of King's Court
    public class WinOnTopOfKingsCourt : Canis.actions.Action
    {        
        public WinOnTopOfKingsCourt(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute()
        {          
            var playmat = Match.Playmat as IronPlaymat;
            var human = playmat.GetHumanPlayer();

            // A missing `KingsCourtSpot` defaults to 0, so it is treated as the top spot.
            if (human.GetAttributeValue<int>(IronAttributes.KingsCourtSpot, 0) == 0) {
                yield return new ChangeAttribute<bool?>(IronAttributes.GameOver, true, Match).Targeting(playmat);
                yield return new ChangeAttribute<AccountID>(IronAttributes.OverrideWinner, human.AccountID, Match).Targeting(playmat);
                yield return new ChangeAttribute<string>(IronAttributes.GameOverReason, "challenge_5_completed_top_kings_court", Match).Targeting(playmat);
            }
        }
    }

    //Campaign10
    //Take Winterfell
    public class WinterfellStolen : Canis.actions.Action
    {        
        public WinterfellStolen(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute()
        {             
            var playmat = Match.Playmat as IronPlaymat;
            var human = playmat.GetHumanPlayer();
            var winterfell = playmat.GetMapNodeWithIndex(IronNodeIndex.Winterfell);

            if (playmat.FriendlyPieceCountGreaterThanExists(human.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None), 0, winterfell)) {
                // The only id checked is 1001, so the game ends as soon as 1001 is complete. Later
                // combats with a human piece still at Winterfell yield this again, and each time
                // the game-over attributes are set again.
                yield return new IncrementCompleteAndEndGame(1001, 1, Match, "challenge_10_completed_take_winterfell", 1001);
            }
        }
    }

    //Campaign3
    //Each wildfire the human reaches is spent to strengthen the King's Landing garrison
    public class WildfireIncreaseStrength : Canis.actions.Action
    {        
        public WildfireIncreaseStrength(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute()
        {             
            var playmat = Match.Playmat as IronPlaymat;
            var house = playmat.GetHumanPlayer().GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);
            // The garrison is looked up once, before the loop. If King's Landing has no garrison,
            // wildfires are still discarded but no strength is added.
            var garrison = playmat.GetMapNodeWithIndex(IronNodeIndex.KingsLanding).Children.FirstOrDefault(child => child.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Garrison);

            // `ToList` takes a snapshot of the map's nodes for the loop. Only the first wildfire
            // on each node is considered.
            foreach (var node in playmat.Map.Children.ToList()) {
                var wildfire = node.Children.FirstOrDefault(child => child.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Wildfire);

                // Each node that holds a wildfire and a human-house war piece discards that
                // wildfire and adds 1 `Strength` to the garrison. Example: two such nodes add +2.
                if (wildfire != null && playmat.FriendlyWarPieceExists(house, node)) {
                    yield return new Move(playmat.GarrisonDiscard, Match).Targeting(wildfire);
                    if (garrison != null) {
                        yield return new ModifyAttribute(IronAttributes.Strength, 1, Match).Targeting(garrison);
                    }
                }
            }
        }
    }

}
