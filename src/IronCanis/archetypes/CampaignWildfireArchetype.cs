/*
 * Gives the archetype with ID 120 the Wildfire value for its IronType attribute, all set up in its
 * constructor.
 */
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes
{
    public class CampaignWildfireArchetype : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(120);


        public CampaignWildfireArchetype()
        {
            archetypeID = archID;

            Has(IronAttributes.IronType, IronTypes.Wildfire);
        }
    }

}
