/*
 * Predicts whether this AI's house would win the current combat and returns true for a win.
 * Replace reads the combat through the AIProfile's playmat and takes the enemy house from the
 * combat zone. It then builds both scores in one of three ways: the goToZero case, the extraPower
 * case, or adding the card value from GetBestCard. Both sides then get the fiefdom adjustment
 * before the scores are compared.
 */
using System.Linq;
using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using IronCanis.archetypes;
using IronCanis.match.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using gamelib.IronCanis.entities;

namespace IronCanis.match.ai
{
    public class ReplaceCardToWinChoice
    {
        AIProfile aip;
        public ReplaceCardToWinChoice(AIProfile aip)
        {
            this.aip = aip;
        }

        /// <summary>
        /// goToZero takes precedence. extraPower is used only when goToZero is false and extraPower
        /// is positive, and a zero or negative value falls to the best-card case.
        /// </summary>
        public bool Replace(bool goToZero = false, int extraPower = 0)
        {
            IronPlayer player = aip.player;
            IronPlaymat playmat = aip.playmat;
            IronMatch match = aip.match;
            FamilyHouses ourHouse = aip.GetHouse();
            CombatInfo combatInfo = playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            Entity fromArea = combatInfo.GetAttackingFromLocationEntity(match);
            IronMapNode toArea = combatInfo.GetCombatZoneEntity(match);
            // The enemy is the first child of the combat zone whose house is neither None nor
            // ours; First throws if there is no such child.
            FamilyHouses enemyHouse = toArea.Children.Where(child => child.House() != FamilyHouses.None && child.House() != ourHouse).First().House();

            IronPlayer enemy = match.GetPlayerFromHouse(enemyHouse);
            AICombatInformation combatInfoAI = new AICombatInformation();
            combatInfoAI.player = player;
            combatInfoAI.enemy = enemy;
            combatInfoAI.attackingArea = toArea;
            combatInfoAI.attackingOrDefending = 0;
            combatInfoAI.attackingFromArea = fromArea;

            int ourFiefdom = playmat.GetFiefdomIndex(ourHouse);
            int enemyFiefdom = playmat.GetFiefdomIndex(enemyHouse);

            bool routed = playmat.SwordToken.Routed();

            int ourScore = 0;
            int theirScore = 0;

            bool isPlayerAttacking = player.AccountID == combatInfo.Attacker;

            if (goToZero)
            {
                if (isPlayerAttacking)
                {
                    ourScore = combatInfo.AttackerScore(match);
                    theirScore = combatInfo.GetDefendOrderAndSupportAmt(match);
                } else
                {
                    theirScore = combatInfo.GetAttackOrderAndSupportAmt(match);
                    ourScore = combatInfo.DefenderScore(match);
                }

            } else if (extraPower > 0)
            {
                if (isPlayerAttacking)
                {
                    ourScore = combatInfo.AttackerScore(match) + extraPower;
                    theirScore = combatInfo.DefenderScore(match);

                } else
                {
                    ourScore = combatInfo.DefenderScore(match) + extraPower;
                    theirScore = combatInfo.AttackerScore(match);
                }
            } else
            {
                if (isPlayerAttacking)
                {
                    ourScore = combatInfo.AttackerScore(match) + aip.GetBestCard(player, combatInfoAI);
                    theirScore = combatInfo.DefenderScore(match);
                    
                }
                else
                {
                    theirScore = combatInfo.AttackerScore(match);
                    // attackingOrDefending stays 0 except in this defender branch, where it
                    // becomes 1 before GetBestCard reads it.
                    combatInfoAI.attackingOrDefending = 1;
                    ourScore = combatInfo.DefenderScore(match) + aip.GetBestCard(player, combatInfoAI);
                    
                }
            }
            
            // A side that holds fiefdom index 0 gets 1 extra point, but only while the sword token
            // is not routed.
            if(ourFiefdom == 0 && !routed)
            {
                ourScore += 1;
            }
            if (enemyFiefdom == 0 && !routed)
            {
                theirScore += 1;
            }


            // A tie goes to the house with the lower fiefdom index. For example, our 4 at index 0,
            // unrouted, becomes 5 against their 5 at index 2; the tie plus 0 < 2 gives true.
            return (ourFiefdom < enemyFiefdom && ourScore >= theirScore) || ourScore > theirScore;
        }
    }
}
