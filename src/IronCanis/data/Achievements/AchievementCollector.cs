/*
 * Tracks one player's achievement progress as a dictionary of counts, stored on the player under
 * the AchievementCounts attribute. Every update reads that dictionary, or a fresh empty one,
 * changes it and writes it back with Has, so the counts live only on the player. updateWinTriggers
 * and KingInTheNorthCheck do nothing for AI players. CompletedAchievements compares the stored
 * counts with a fixed table of thresholds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IronCanis.match.entities;
using IronCanis.data.attributes;
using IronCanis.achievements;

namespace IronCanis.data.Achievements
{
    public class AchievementCollector
    {
        private IronPlayer player;

        public AchievementCollector(IronPlayer player)
        {
            this.player = player;
        }

        public void incrementCount(IronAchievements key, int amt = 1)
        {
            // If the attribute is absent, a new empty dictionary is used, and only the Has call
            // below stores it. For example, the first incrementCount(THE_SWIFT) adds an entry of
            // 1, and a second call makes it 2. A negative amt lowers the count, with no clamping.
            Dictionary<IronAchievements, int> container = player.GetAttributeValue<Dictionary<IronAchievements, int>>(IronAttributes.AchievementCounts, new Dictionary<IronAchievements, int>());

            int val;
            if (container.TryGetValue(key, out val))
            {
                container[key] = val + amt;
            }
            else
            {
                container.Add(key, amt);
            }
            player.Has<Dictionary<IronAchievements, int>>(IronAttributes.AchievementCounts, container);
            
        }

        public void setCount(IronAchievements key, int amt = 0)
        {
            // The stored value is overwritten whether or not the key exists, so calling with the
            // default amt of 0 resets a count.
            Dictionary<IronAchievements, int> container = player.GetAttributeValue<Dictionary<IronAchievements, int>>(IronAttributes.AchievementCounts, new Dictionary<IronAchievements, int>());

            int val;
            if (container.TryGetValue(key, out val))
            {
                container[key] = amt;
            }
            else
            {
                container.Add(key, amt);
            }
            player.Has<Dictionary<IronAchievements, int>>(IronAttributes.AchievementCounts, container);

        }


        /// <summary>
        /// Each call credits the achievement tied to the player's House attribute, plus THE_SWIFT
        /// when round is 4 or less. Arryn, None and any unlisted house add nothing here.
        /// </summary>
        public void updateWinTriggers(int round)
        {
            if (!player.IsAI)
            {
                //king achievement
                FamilyHouses myHouse = player.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);
                
                switch (myHouse)
                {
                    //stannis
                    case FamilyHouses.Baratheon:
                        incrementCount(IronAchievements.OURS_IS_THE_FURY);
                        break;
                    //balon
                    case FamilyHouses.Greyjoy:
                        incrementCount(IronAchievements.WE_DO_NOT_SOW);
                        break;
                    //doran
                    case FamilyHouses.Martell:
                        incrementCount(IronAchievements.UNBOWED_UNBENT_UNBROKEN);
                        break;
                    //robb
                    case FamilyHouses.Stark:
                        incrementCount(IronAchievements.WINTER_IS_COMING);
                        break;
                    //renly
                    case FamilyHouses.Tyrell:
                        incrementCount(IronAchievements.GROWING_STRONG);
                        break;
                    //joff
                    case FamilyHouses.Lannister:
                        incrementCount(IronAchievements.HEAR_ME_ROAR);
                        break;
                    //none
                    case FamilyHouses.Arryn:
                        break;
                }

                
                // The limit is inclusive. A Stark player calling with round 4 gets
                // WINTER_IS_COMING and THE_SWIFT, while with round 5 only WINTER_IS_COMING is
                // added.
                if (round <= 4)
                {
                    incrementCount(IronAchievements.THE_SWIFT);

                }
            }
        
        }

        /// <summary>
        /// Two independent checks run. KING_IN_THE_NORTH needs every one of the eleven listed nodes
        /// in the controlled set, and THE_KINGSROAD needs ten or more controlled nodes. One call
        /// can credit both, and repeated calls keep adding to the counts.
        /// </summary>
        public void KingInTheNorthCheck(IronPlaymat ip)
        {
            if (!player.IsAI)
            {
                var myRegions = player.GetControlledNodes();
                
                var requiredList = new List<IronNodeIndex>();
                requiredList.Add(IronNodeIndex.FlintsFinger);
                requiredList.Add(IronNodeIndex.GreywaterWatch);
                requiredList.Add(IronNodeIndex.MoatCailin);
                requiredList.Add(IronNodeIndex.TheStonyShore);
                requiredList.Add(IronNodeIndex.Winterfell);
                requiredList.Add(IronNodeIndex.WhiteHarbor);
                requiredList.Add(IronNodeIndex.WidowsWatch);
                requiredList.Add(IronNodeIndex.CastleBlack);
                requiredList.Add(IronNodeIndex.Karhold);

                requiredList.Add(IronNodeIndex.TheShiveringSea);
                requiredList.Add(IronNodeIndex.BayOfIce);

                bool success = true;

                // The loop stops at the first listed node that is missing from the controlled set.
                foreach(var requirement in requiredList)
                {
                    var reg = ip.GetMapNodeWithIndex(requirement);
                    if (!myRegions.Contains(reg))
                    {
                        success = false;
                        break;
                    }
                }

                if (success)
                {
                    incrementCount(IronAchievements.KING_IN_THE_NORTH);
                }

                // This count covers all controlled nodes, not just the listed ones.
                if (myRegions.Count() >= 10)
                {
                    incrementCount(IronAchievements.THE_KINGSROAD);
                }
            }
        }

        /// <summary>
        /// The result lists only achievements that have a stored count and an entry in the
        /// threshold table. A key missing from either one is never returned.
        /// </summary>
        public List<IronAchievements> CompletedAchievements()
        {
            var ret = new List<IronAchievements>();
            Dictionary<IronAchievements, int> container = player.GetAttributeValue<Dictionary<IronAchievements, int>>(IronAttributes.AchievementCounts, new Dictionary<IronAchievements, int>());
            // Thresholds are rebuilt on each call. Most need a count of 1, DEFENDER_OF_THE_WALL
            // and CONQUEROR need 2, and WHAT_IS_DEAD_MAY_NEVER_DIE needs 5.
            Dictionary<IronAchievements, int> requirements = new Dictionary<IronAchievements,int>(){
                //Campaign
                {IronAchievements.WAR_OF_THE_FIVE_KINGS, 1},
                {IronAchievements.OURS_IS_THE_FURY, 1},
                {IronAchievements.WE_DO_NOT_SOW, 1},
                {IronAchievements.UNBOWED_UNBENT_UNBROKEN, 1},
                {IronAchievements.WINTER_IS_COMING, 1},
                {IronAchievements.GROWING_STRONG, 1},
                {IronAchievements.HEAR_ME_ROAR, 1},
                {IronAchievements.DEFENDER_OF_THE_WALL, 2},
                {IronAchievements.WHAT_IS_DEAD_MAY_NEVER_DIE, 5},
                {IronAchievements.KING_IN_THE_NORTH, 1},
                {IronAchievements.THE_KRAKENS_GRASP, 1},
                {IronAchievements.THE_KINGSROAD, 1},
                {IronAchievements.ALLIANCE, 1},
                {IronAchievements.BATTERING_CREW, 1},
                {IronAchievements.WELL_STOCKED, 1},
                {IronAchievements.CONQUEROR, 2},
                {IronAchievements.THE_SWIFT, 1},
                {IronAchievements.INFLUENTIAL, 1},
                {IronAchievements.ROYAL_FLEET, 1},
                {IronAchievements.A_LONG_JOURNEY, 1},
                };

            foreach (var val in container)
            {
                int requiredCount;
                // A count of 1 for DEFENDER_OF_THE_WALL fails the check, while 2 or more passes.
                // The result follows the stored dictionary's enumeration order.
                if (requirements.TryGetValue(val.Key, out requiredCount) && val.Value >= requiredCount)
                {
                    ret.Add(val.Key);
                }
            }

            return ret;
        }
    }
}
