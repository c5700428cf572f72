/*
 * Stores a list of order archetypes as the playmat's FilteredOrders attribute. For each lock
 * effect whose order archetypes overlap that list, it plays an FX anchored by the effect's name.
 * Every effect is checked independently, so several locks can play from one call. They play in the
 * dictionary's enumeration order.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.messages.effect;
using Canis.utils.ids;
using IronCanis.archetypes;
using IronCanis.data.attributes;
using IronCanis.networking.messages.effect;

namespace IronCanis.match.actions
{
    public class FilterOutOrders : Action
    {
        /// <summary>
        /// This list replaces the playmat's FilteredOrders value rather than being merged into it.
        /// </summary>
        private List<ArchetypeID> filteredOrders;

        /// <summary>
        /// Each key is an FX anchor name, and the value lists the order archetypes that trigger it.
        /// </summary>
        private readonly Dictionary<string, List<ArchetypeID>> effects =
            new Dictionary<string, List<ArchetypeID>>
            {
                {"marchlock", new List<ArchetypeID> {MarchPlusOneArchetype.archID}},
                {
                    "powerlock",
                    new List<ArchetypeID> {ConsolidatePowerArchetype.archID, ConsolidatePowerPlusArchetype.archID}
                },
                {
                    "raidlock",
                    new List<ArchetypeID> {RaidArchetype.archID, RaidPlusArchetype.archID}
                },
                {
                    "defenselock",
                    new List<ArchetypeID> {DefenseArchetype.archID, DefensePlusArchetype.archID}
                },
                {
                    "supportlock",
                    new List<ArchetypeID> {SupportArchetype.archID, SupportPlusArchetype.archID}
                }
            };

        public FilterOutOrders(Match m, List<ArchetypeID> filteredOrders) : base(m)
        {
            this.filteredOrders = filteredOrders;
        }


        public override IEnumerable<Action> execute()
        {
            // The attribute is changed before any FX is sent, so effects play after the filter is
            // in place.
            yield return new ChangeAttribute<List<ArchetypeID>>(IronAttributes.FilteredOrders, filteredOrders, Match).Targeting(Match.Playmat);
            foreach (var effect in effects)
            {
                if (ShouldPlayEffect(effect.Key, effect.Value))
                    yield return new EffectPlayed {EffectMessage = new IronPlayFXEffect {Anchor = effect.Key}}.Send(Match);
            }
        }

        /// <summary>
        /// Returns true if any listed archetype is filtered. For example, a filter holding only
        /// RaidPlusArchetype.archID turns on "raidlock" and no other anchor.
        /// </summary>
        private bool ShouldPlayEffect(string effect, List<ArchetypeID> archetypeIds)
        {
            var shouldPlay = false;
            foreach (var archId in archetypeIds)
            {
                if (filteredOrders.Contains(archId))
                {
                    shouldPlay = true;
                    break;
                }
            }

            return shouldPlay;
        }
    }
}
