/*
 * Passes only when a house's hand holds exactly a given number of cards. CanBePaid compares the
 * count, and execute yields no actions.
 */
using System.Collections.Generic;
using Canis;
using Canis.context;
using Canis.attributes;
using Canis.actions;
using Canis.utils;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.entities;

namespace gamelib.IronCanis.match.actions.CostActions
{
    public class HouseCardCount : CostAction
    {
        private FamilyHouses house;
        private int amount;

        public HouseCardCount(FamilyHouses house, int amount, Canis.Match m) : base(m)
        {
            this.house = house;
            this.amount = amount;
        }

        public override bool CanBePaid(Context context)
        {
            var match = (IronMatch)Match;
            var player = match.GetPlayerFromHouse(house);
            var hand = player.Hand;
            var handCount = hand.Children.Count;
            // The count must match exactly and is not a minimum: with amount 1, a hand of two
            // cards fails just as an empty hand does.
            return handCount == amount;
        }

        public override IEnumerable<Action> execute()
        {
            yield break;
        }
    }
}
