using Canis.entities.ai;
using IronCanis.match.entities;
using Canis.attributes.details;
using Canis.elements.choice;
using IronCanis.match.actions;
using IronCanis.networking.selection.messages;
using Networking.selection.messages;
using Canis.entities;
using Canis.networking.logging;
using IronCanis.data.attributes;
using IronCanis.data;
using Canis.attributes;
using Canis.ai;
using Canis.utils.ids;
using IronCanis.networking.errors;
using IronCanis.abilities.WesterosAbilities;
using IronCanis.material;
using Canis.entities.actions;
using IronCanis.ai.traits;
using IronCanis.abilities;
using Canis.sessions;
using IronCanis.match.actions.placement;
using Canis.abilities.actions;
using IronCanis.match.ai;
using Canis.abilities;
using IronCanis.match.actions.combatResolution;
using IronCanis.data.meta;
using gamelib.IronCanis.entities;
using IronCanis.match.ai.dataStructures;

namespace IronCanis.match.ai
{
    public class SimpleAIHelper : AIHelperFunctions
    {
        public SimpleAIHelper(IronPlayer ip, Canis.Match m)
        {
            this.player = ip;
            this.match = (IronMatch)m;
            playmat = (IronPlaymat)m.Playmat;
        }
    }
}
