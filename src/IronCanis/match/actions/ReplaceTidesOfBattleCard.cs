namespace IronCanis.match.actions {
    using System.Collections.Generic;
    using System.Linq;
    using Canis;
    using Canis.actions;
    using data;
    using data.attributes;
    using gamelib.IronCanis.entities;
    using match.entities;
    
    /// <summary>
    /// An action to replace current Tides of Battle with another card from the deck.
    /// </summary>
    public class ReplaceTidesOfBattleCard : Action {
        private readonly IronPlayer valyrianPlayer;
        
        public ReplaceTidesOfBattleCard(IronPlayer valyrianPlayer, Match m) 
                : base(m) {
            this.valyrianPlayer = valyrianPlayer;
        }

        public override IEnumerable<Action> execute() {
            // First() throws if the Tides of Battle area or the deck is empty. Discarding before
            // drawing leaves the new card as the area's only child.
            IronPlaymat ip = (IronPlaymat)this.Match.Playmat;
            
            // Return the Current card to the discard pile.
            yield return this.Targeting(new Move(ip.TidesOfBattleDiscard, this.Match), this.valyrianPlayer.TidesOfBattleArea.Children.First());
            
            // Draw a new card from the deck.
            yield return this.Targeting(new Move(this.valyrianPlayer.TidesOfBattleArea, this.Match), ip.TidesOfBattleDeck.Children.First());
            
            // Mark the sword token as Routed.
            yield return this.Targeting(new ChangeAttribute<bool?>(IronAttributes.Routed, true, this.Match), ip.SwordToken);
            
            // The flag is set on the fetched CombatInfo and then written back through
            // ChangeAttribute rather than left only on the fetched value.
            CombatInfo cI = ip.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            cI.ReplacedTidesCard = true;
            yield return this.Targeting(new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, cI, this.Match), ip);
        }
    }
}
