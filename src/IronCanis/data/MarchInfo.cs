/*
 * Records one marching order: the order token, the region it sits in, and the war units found
 * there when the object is built. GetCombatZone and CombatStarted scan those units, reading each
 * unit's Parent at call time, so they see where the units are now.
 */
using Canis.entities;
using gamelib.IronCanis.entities;
using IronCanis.match.entities;
using System.Linq;

namespace IronCanis.data {
    public class MarchInfo
    {
        public readonly Entity[] entities;
        public readonly Entity startingRegion;
        public readonly Entity orderToken;
        private readonly IronPlaymat playmat;

        /// <summary>
        /// Leaves every field null. Either method then throws when it iterates the null entities
        /// array.
        /// </summary>
        public MarchInfo()
        {

        }
        
        public MarchInfo(Entity orderToken, IronPlaymat playmat)
        {
            startingRegion = orderToken.Parent;
            // ToArray takes a snapshot: units that join the region later are not included.
            // Garrisons and tokens are left out.
            entities = startingRegion.Children.Where(child =>
            {
            var type = child.IronType();
            switch (type)
            {
            case IronTypes.Footman:
            case IronTypes.Knight:
            case IronTypes.SiegeEngine:
            case IronTypes.Ship:
              return true;
            default:
              return false;
            }
            }).ToArray();
            this.orderToken = orderToken;
            this.playmat = playmat;
        }

        public Entity GetCombatZone()
        {
            var house = orderToken.House();
            foreach (var entity in this.entities)
            {
                // Matches the first other-house garrison, unit or neutral force token. The result
                // follows the order of the entities array.
                if(entity.Parent.Children.Find(child =>
                {
                    if (child.House() == house) return false;
                    var type = child.IronType();
                    bool found = false;
                    switch (type)
                    {
                        case IronTypes.Garrison:
                        case IronTypes.Footman:
                        case IronTypes.Knight:
                        case IronTypes.SiegeEngine:
                        case IronTypes.Ship:
                        case IronTypes.NeutralForceToken:
                            found = true;
                            break;
                    }
                    return found;
                }) != null)
                    return entity.Parent;
            }
            return null;
        }

        /// <summary>
        /// Answers through the playmat helpers rather than by scanning children, and returns true
        /// on the first unit whose region matches either one.
        /// </summary>
        public bool CombatStarted()
        {
            var house = this.orderToken.House();
            foreach (var entity in entities)
            {
                if (playmat.EnemyWarPieceExists(house, entity.Parent) 
                    || playmat.GetNeutralForce(entity.Parent) != null)
                    return true;
            }
            return false;
        }
    }
}
