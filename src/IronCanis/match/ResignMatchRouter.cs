/*
 * Handles the ResignPBMGame message by forfeiting the match's Asmodee game.
 */
using Canis;
using Canis.messageRouters;
using Canis.utils.ids;

namespace IronCanis.match
{
    // A player resigns: their online game is forfeited.
    public class ResignMatchRouter : MessageRouter
    {
        public ResignMatchRouter(Match match) : base(match)
        {
        }

        protected override bool handle(object response, string messageName, AccountID accountID = null)
        {
            var asmodeeMatch = ((IronMatch)match).AsmodeeMatch;
            // Returning false for other names, or when the match has no AsmodeeMatch, lets the
            // caller report the message as unhandled.
            if (messageName != "ResignPBMGame" || asmodeeMatch == null)
                return false;

            asmodeeMatch.Forfeit();
            return true;
        }
    }
}
