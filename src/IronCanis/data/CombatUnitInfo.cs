/*
 * A serializable snapshot of one combat unit as ID, unit type and strength. The entity constructor
 * reads the type and uses the Strength attribute, falling back to a per-type default when that
 * attribute has no value.
 */
using System;
using Canis.entities;
using Canis.utils.ids;
using IronCanis.data.attributes;
using JsonFx.Json;
using Utils;

namespace IronCanis.data
{
    [Serializable]
    public class CombatUnitInfo
    {
        [JsonName("id")] public EntityID ID;
        [JsonName("type")] public IronTypes Type;
        [JsonName("strength")] public int Strength;

        public CombatUnitInfo()
        {
        }

        public CombatUnitInfo(EntityID pID, IronTypes pType, int pStrength)
        {
            ID = pID;
            Type = pType;
            Strength = pStrength;
        }

        /// <summary>
        /// The defaults are Footman 1, Ship 1, Knight 2 and SiegeEngine 4, with 1 for any other
        /// type. They are used only when the entity has no Strength value: a knight without
        /// Strength gets 2, and a knight with Strength 3 gets 3.
        /// </summary>
        public CombatUnitInfo(Entity entity)
        {
            ID = entity.EntityID;
            Type = entity.GetAttributeValue(IronAttributes.IronType, IronTypes.None);
            int defaultStrength = 1;
            switch(Type)
            {
                case IronTypes.Footman:
                    defaultStrength = 1;
                    break;
                case IronTypes.Ship:
                    defaultStrength = 1;
                    break;
                case IronTypes.Knight:
                    defaultStrength = 2;
                    break;
                case IronTypes.SiegeEngine:
                    defaultStrength = 4;
                    break;
            }
            Strength = entity.GetAttributeValue(IronAttributes.Strength, defaultStrength);
        }
    }
}
