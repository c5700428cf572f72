/*
 * Supplies an AIHelperFunctions instance with a player, match and playmat, so the scorers in
 * IronAIChoiceContext can create one on each call.
 */
using Canis.entities.ai;
using IronCanis.match.entities;
using IronCanis.match.actions;
using Networking.selection.messages;
using Canis.entities;
using IronCanis.data.attributes;
using IronCanis.data;
using Canis.attributes;
using Canis.utils.ids;
using IronCanis.abilities.WesterosAbilities;
using IronCanis.abilities;
using IronCanis.match.ai;
using gamelib.IronCanis.entities;

namespace IronCanis.match.ai
{
    public class SimpleAIHelper : AIHelperFunctions
    {
        /// <summary>
        /// Both casts throw InvalidCastException unless the match is an IronMatch whose playmat is
        /// an IronPlaymat.
        /// </summary>
        public SimpleAIHelper(IronPlayer ip, Canis.Match m)
        {
            this.player = ip;
            this.match = (IronMatch)m;
            playmat = (IronPlaymat)m.Playmat;
        }
    }
}
