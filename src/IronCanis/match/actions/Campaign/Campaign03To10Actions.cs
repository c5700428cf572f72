/*
 * Campaign setup and rule actions. Each `execute` is a C# iterator, so nothing runs until the
 * engine enumerates it and applies the actions it yields. Most of these classes only yield
 * `WhenAction` registrations, each of which ties a named event to one of the objective or
 * win-check actions. The setup classes change the board directly: one marks a fixed set of map
 * nodes as locked, and another creates wildfire entities on chosen nodes. `Campaign03Actions`
 * later consumes those wildfires.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.actions;
using Canis.attributes;
using Canis.entities;
using Canis.events;
using IronCanis.data;
using IronCanis.data.attributes;
using Canis.utils.ids;
using canis.archetypes;
using IronCanis.archetypes;
using IronCanis.match.entities;
using IronCanis.scenario;

namespace IronCanis.match.actions.Campaign
{
    public class Campaign04Actions : Canis.actions.Action
    {        
        public Campaign04Actions(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute()
        {                        
            // Three events re-run the same count. The count sets the objective's value rather than
            // adding to it, so a loss of units after any of these events can also take the
            // objective back out of the completed list.
            yield return new WhenAction(new Event("CombatDone"), new TotalLandUnitsCheck(Match), Match);
            yield return new WhenAction(new Event("PostMuster"), new TotalLandUnitsCheck(Match), Match);
            yield return new WhenAction(new Event("DestroyedUnits"), new TotalLandUnitsCheck(Match), Match);
        }
    }
    public class Campaign05Actions : Canis.actions.Action
    {        
        public Campaign05Actions(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute()
        {          
            // Both a combat win and a support win move the human one step up King's Court.
            // Reaching the top through `TopOfKingsCourt` is checked by a separate listener.
            yield return new WhenAction(new Event("CombatWin"), new IncreasePositionOnKingsCourt(Match), Match);
            yield return new WhenAction(new Event("SupportWin"), new IncreasePositionOnKingsCourt(Match), Match);
            yield return new WhenAction(new Event("TopOfKingsCourt"), new WinOnTopOfKingsCourt(Match), Match);
        }
    }
    public class Campaign06Actions : Canis.actions.Action
    {        
        public Campaign06Actions(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute()
        {       
            var im = Match as IronMatch;
            
            
            // The outer `break` exits after the first non-AI player in turn order, whether or not
            // a starred raid was found. Inside that player's order pool, the inner `break` flags
            // at most one order.
            foreach (IronPlayer p in im.TurnOrderedPlayers) {
                if (!p.IsAI) {
                    foreach (Entity ent in p.OrderPool.Children) {
                        // An order with no `OrderType` attribute gets an empty list, so it can
                        // never match the raid test below.
                        var type = ent.GetAttributeValue<List<OrderTypes>>(IronAttributes.OrderType, new List<OrderTypes>());

                        if (type.Contains(OrderTypes.Raid) && ent.GetAttributeValue<bool>(IronAttributes.HasStar, false)) {
                            yield return new FlipBoolAttr(IronAttributes.SpecialRaidOrder, true, Match).Targeting(ent);                            
                            break;
                        }
                    }

                    break;
                }
            }

                // This listener is yielded after the flag loop, so it is registered whether or not
                // any raid order was flagged.
                yield return new WhenAction(new Event("PostMarchResolution"), new CheckBarrelCount(Match), Match);
        }
    }
    //Seize enemy ports
    public class Campaign07Actions : Canis.actions.Action
    {        
        public Campaign07Actions(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute()
        {            
            yield return new WhenAction(new Event("PortStolen"), new StealPorts(Match) , Match);
        }
    }
    //Watch
    public class Campaign08Actions : Canis.actions.Action
    {        
        public Campaign08Actions(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute()
        {            
            // Each `NightsWatchVictory` adds one to objective 801. Once 801 is completed,
            // `IncrementAndCompleteObjective` ignores any further events.
            yield return new WhenAction(new Event("NightsWatchVictory"), new IncrementAndCompleteObjective(801, 1, Match) , Match);
                
                
        }
    }
    //Seaborne Destruction
    public class Campaign09Actions : Canis.actions.Action
    {        
        public Campaign09Actions(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute()
        {            
            yield return new WhenAction(new Event("WonSupportedBySea"), new LandBattlesSupportedBySea(Match), Match);
        }
    }
    //Winterfell Stolen
    public class Campaign10Actions : Canis.actions.Action
    {        
        public Campaign10Actions(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute(){
            // This runs after every combat, not only those at Winterfell, because
            // `WinterfellStolen` inspects the Winterfell node directly.
            yield return new WhenAction(new Event("CombatDone"), new WinterfellStolen(Match), Match);
        }
    }
    
    public class Campaign10Setup : Canis.actions.Action
    {        
        public Campaign10Setup(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute()
        {               
            var im = Match.Playmat as IronPlaymat;
            // Twelve nodes receive `LockedArea = true`. The list is walked in order, and each
            // entry yields one flip action.
            var nodeIndex = new List<IronNodeIndex>{IronNodeIndex.BayOfIce, IronNodeIndex.MoatCailin, 
            IronNodeIndex.DornishMarches, IronNodeIndex.Oldtown, IronNodeIndex.ThreeTowers,
            IronNodeIndex.PrincesPass, IronNodeIndex.Starfall,IronNodeIndex.TheBoneway, IronNodeIndex.SaltShore, 
            IronNodeIndex.Yronwood, IronNodeIndex.Sunspear, IronNodeIndex.StormsEnd};
            foreach (var idx in nodeIndex) {
                var node = im.GetMapNodeWithIndex(idx);
                yield return new FlipBoolAttr(IronAttributes.LockedArea, true, Match).Targeting(node);
            }
        }
    }
    
    public class Campaign03Setup : Canis.actions.Action
    {        
        public Campaign03Setup(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute()
        {               
            var im = Match.Playmat as IronPlaymat;
            // Eight nodes receive one wildfire each.
            var nodeIndex = new List<IronNodeIndex>{IronNodeIndex.TheArbor, IronNodeIndex.TheEyrie, IronNodeIndex.StormsEnd,
            IronNodeIndex.Yronwood, IronNodeIndex.SearoadMarches, IronNodeIndex.ThreeTowers, 
            IronNodeIndex.WidowsWatch, IronNodeIndex.CastleBlack};
            var match = (IronMatch)Match;
            
            var wildFireArch = match.Archetypes.Get(CampaignWildfireArchetype.archID);
            
            foreach (var idx in nodeIndex){
                var node = im.GetMapNodeWithIndex(idx);
                
                // The entity is only built at this point. It is yielded wrapped in `AddEntity`,
                // and that action is what puts it into the match.
                var wildFire = match.Archetypes.CreateEntity(wildFireArch, match, null, node);
                
                yield return new AddEntity(Match).Targeting(wildFire);
            }
        }
    }
    //Campaign 3 wildfire
    public class Campaign03Actions : Canis.actions.Action
    {        
        public Campaign03Actions(Canis.Match m) : base(m){}
        public override IEnumerable<Canis.actions.Action> execute()
        {  
            // Pairs with `Campaign03Setup`: the wildfires placed at setup are checked and spent
            // after every march resolution.
            yield return new WhenAction(new Event("PostMarchResolution"), new WildfireIncreaseStrength(Match), Match);
                                   
        }
    }
}
