/*
 * Records one supporter's contribution to the current combat and then announces it in the game
 * log. execute reads the CombatInfo attribute from the playmat and asks it for the support amount
 * of the token's parent entity. It appends a SupportInfo to the attacking or defending list,
 * depending on supportProvidedTo, and writes the changed CombatInfo back through a ChangeAttribute
 * action. It then looks up the houses of the supporter, the supported player and the opposing
 * player, and yields the log manager's support message actions.
 */
namespace IronCanis.match.actions {
    
    using System;
    using System.Collections.Generic;
    using Canis;
    using Canis.actions;
    using Canis.entities;
    using Canis.utils.ids;
    using data;
    using data.attributes;
    using gamelib.IronCanis.entities;
    using match.entities;
    using Action = Canis.actions.Action;
    
    /// <summary>
    /// Action for current Support after following one.
    /// </summary>
    public class ProvideSupport : Action {
        /// <summary>
        /// Selects the side: 0 adds the support to the attacker and 1 to the defender. Any other
        /// value adds no SupportInfo and leaves both player variables below equal to the supporting
        /// player.
        /// </summary>
        private int supportProvidedTo;
        private Entity supportToken;
        private AccountID supportingPlayer;
        
        
        public ProvideSupport(Match m, int sPT, Entity supportToken, AccountID supportingPlayer) 
                : base(m) {
            this.supportProvidedTo = sPT;
            this.supportToken = supportToken;
            this.supportingPlayer = supportingPlayer;
        }
        
        public override IEnumerable<Action> execute() {
            IronPlaymat ip = (IronPlaymat)this.Match.Playmat;
            IronMatch im = (IronMatch)this.Match;
            
            CombatInfo cI = ip.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            int increaseAmount = cI.GetSupportAmount(this.supportToken.Parent.EntityID, this.Match, this.supportProvidedTo);
            
            // Who is being supported?
            AccountID playerBeingSupported = this.supportingPlayer;
            // Both variables start as the supporting player, so they still hold a value when
            // supportProvidedTo is neither 0 nor 1.
            AccountID playerNotBeingSupported = this.supportingPlayer;
            switch (this.supportProvidedTo) {
                case 0:
                    cI.AttackingSupport.Add(new SupportInfo(this.supportToken.Parent.EntityID, increaseAmount, this.supportingPlayer));
                    playerBeingSupported = cI.Attacker;
                    playerNotBeingSupported = cI.Defender;
                    break;
                case 1:
                    cI.DefendingSupport.Add(new SupportInfo(this.supportToken.Parent.EntityID, increaseAmount, this.supportingPlayer));
                    playerBeingSupported = cI.Defender;
                    playerNotBeingSupported = cI.Attacker;
                    break;
            }
            // The CombatInfo changed in place above is committed through a ChangeAttribute action
            // that targets the playmat.
            yield return this.Targeting(new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, cI, this.Match), ip);
            
            // Send Game Log Message
            FamilyHouses supportedHouse = ((IronPlayer)im.GetPlayerEntity(playerBeingSupported)).GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);
            // When the opposing side has no account, the log names NeutralForce. A player without
            // a House attribute is reported as None.
            FamilyHouses notSupportedHouse =  playerNotBeingSupported == null ? FamilyHouses.NeutralForce : ((IronPlayer)im.GetPlayerEntity(playerNotBeingSupported)).GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);
            FamilyHouses supporterHouse = this.supportToken.OwningPlayer.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);
            IEnumerable<Action> supportMessage = im.gameLogManager.SupportMessage(supporterHouse, supportedHouse, notSupportedHouse, cI.GetCombatZoneEntity(im));
            foreach (Action action in supportMessage) {
                yield return action;
            }

        }
    }
}
