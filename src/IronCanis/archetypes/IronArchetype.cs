/*
 * Builds a match entity from this archetype. Build calls constructEntity to create and place the
 * entity, then reads the ability and trigger ID lists from that new entity. It creates each one
 * through the factories on the archetypes field, under an "Abilities" child node. Subclasses hook
 * in by overriding constructEntity and the onAbilityCreated/onTriggerCreated callbacks, which
 * receive each item's list index. The archetypes field must be set before Build runs, since both
 * factories are read from it.
 */
using System.Collections.Generic;
using canis.archetypes;
using Canis;
using Canis.entities;
using Canis.utils.ids;
using Canis.triggers;
using Canis.utils.localization;
using Canis.messages;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.ai;

namespace IronCanis.archetypes
{
    public class IronArchetype : Archetype
    {
		protected ArchetypeID archetypeID;
        public static LocalizableText nopText;

        public IronArchetypes archetypes;

        public IronArchetype()
        {
        }

        public override Entity Build(Match m, PlayerEntity owner, Entity parent)
        {
            //Construct the entity, either with default information, or stacking new information on an existing entity
            var ret = constructEntity(m, owner, parent);

            // The lists are read from the constructed entity rather than from the archetype, and a
            // null default skips the loop.
            var abilityIDs = ret.GetAttributeValue<List<AbilityID>>(IronAttributes.AbilityIDs, null);
            var triggerIDs = ret.GetAttributeValue<List<EntityID>>(IronAttributes.TriggerIDs, null);

            //Build hidden abilities container node
            var abilityNode = new Entity(m, "Abilities").MoveTo(ret, 0);
            
            //Abilities
            if(abilityIDs != null)
            {
                for (int i = 0; i < abilityIDs.Count; ++i)
                {
                    AbilityID id = abilityIDs[i];

                    AbilityDefinition abil = archetypes.abilityFactory.CreateEntity(id, m, owner, abilityNode);

                    // The index is the position in abilityIDs, so a subclass can pair it with data
                    // of its own in the same order.
                    onAbilityCreated(i, abil);
                }
            }

            //Triggers
            if(triggerIDs != null)
            {
                for (int i = 0; i < triggerIDs.Count; ++i)
                {
                    EntityID id = triggerIDs[i];

                    // Triggers share the abilities node as their parent rather than getting a
                    // separate container.
                    TriggerDefinition trig = archetypes.triggerFactory.CreateEntity(id, m, owner, abilityNode);

                    onTriggerCreated(i, trig);
                }
            }
            
            return ret;
        }

        protected virtual Entity constructEntity(Match m, PlayerEntity owner, Entity parent)
        {
            // Ships are placed according to the parent region's type. Every other type is placed
            // directly under parent.
            if(GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Ship)
            {
                IronTypes regionType = parent.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None);
                
                //If the node is a land type, try to find the port in that node instead
                if(regionType == IronTypes.Land)
                {
                    // This takes the first child typed Port. A null result means the land region
                    // has no port.
                    var port = parent.Children.Find((Entity child)=>{
                        return child.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Port;
                    });

                    if(port != null)
                        return new Entity(m, owner, this, "Ship").MoveTo(port);
                    else
                    {
                        Logging.Debug.LogError("Found a ship entity being created in a land region without a port!");
                        // The error is logged and the ship still goes into the land region itself,
                        // so Build never fails here.
                        return new Entity(m, owner, this, "Ship").MoveTo(parent);
                    }
                }
                else
                    return new Entity(m, owner, this, "Ship").MoveTo(parent);
            }
            else
            {
                // The entity is named after the enum value, for example IronTypes.Port gives
                // "Port". Unlike the ship branches, this branch also copies the type attribute
                // onto the instance.
                IronTypes iType = GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None);
                var ret = new Entity(m, owner, this, iType.ToString()).MoveTo(parent);
                ret.Has<IronTypes?>(IronAttributes.IronType, iType);
                return ret;
            }
        }

        /// <summary>
        /// This restores an entity from serialized data. It does not rebuild abilities or triggers
        /// as Build does.
        /// </summary>
        public virtual Entity constructEntity(SerializedEntity se, Match m, Entity parent)
        {
            //In most cases, just construct a new serialized entity
            return new Entity(se, m, parent);
        }

        protected virtual void onAbilityCreated(int index, AbilityDefinition ability)
        {}

        protected virtual void onTriggerCreated(int index, TriggerDefinition trigger)
        {}

        public override ArchetypeID ArchetypeID
        {
            get { return archetypeID; }
        }

        /// <summary>
        /// AI combat hooks. The defaults ignore info and return 0, or else the archetype's own
        /// Swords or Fortifications attribute, with 0 when that attribute is unset.
        /// </summary>
        public virtual int cardTextValue(AICombatInformation info)
        {
            return 0;
        }

        public virtual int getSwords(AICombatInformation info)
        {
            return GetAttributeValue<int>(IronAttributes.Swords, 0);
        }

        public virtual int getFortifications(AICombatInformation info)
        {
            return GetAttributeValue<int>(IronAttributes.Fortifications, 0);
        }
    }
}
