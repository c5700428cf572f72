/*
 * Runs a player's mustering as a loop of Muster actions over a set of locations kept in the
 * player's FiniteSelectionOfEntities attribute. If that attribute is empty, the set is seeded from
 * GetLocationsToMuster and stored. Otherwise the loop resumes from the stored IDs. Each pass
 * either jumps to a pending NextMusterLocation or lets the player pick one of the locations that
 * CanMusterAt allows, then rereads the stored list after the Muster. The loop ends once the set is
 * empty, and a failed pick or no eligible location first clears the stored list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.context.targetpickers;
using Canis.entities;
using Canis.utils.ids;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using Utils;
using Action = Canis.actions.Action;

namespace IronCanis.match.actions
{

	public class MusterAll : Action
	{

		IronPlayer player;
		string MusterKind;
		bool onlyMusterOnce;
		bool castlesOnly;

		public MusterAll(Match m, IronPlayer player, string mk="MusterAll", bool onlyMusterOnce=false, bool castlesOnly=false) : base(m)
		{
			this.player = player;
			MusterKind=mk;
			this.onlyMusterOnce = onlyMusterOnce;
			this.castlesOnly = castlesOnly;
		}

		public override IEnumerable<Action> execute()
		{
			// isEmpty is true only when nothing was stored, so the fresh locations from
			// GetLocationsToMuster must be written back before the loop.
			var (currentSelections, isEmpty) = GetCurrentMusterLocations(Match, player, castlesOnly);

			if (isEmpty)
			{
				// Storing the seeded IDs lets every later reread of FiniteSelectionOfEntities
				// continue from this same set.
				yield return new ChangeAttribute<List<EntityID>>(IronAttributes.FiniteSelectionOfEntities, currentSelections.Select(a => a.EntityID).ToList(), Match)
					.Targeting(player);
			}

			// Ends as soon as a reread of the stored list comes back empty, even without a failed
			// selection.
			while (currentSelections.Any()) // Turn loop
			// The idea is that the player can, at any time, select another piece to command while in the middle of another command...
			{
                var commandOptions = new List<Entity>();

                // Distinct keeps a location listed twice from being offered twice. Locations
                // failing CanMusterAt stay in currentSelections but are not offered.
                foreach (var location in currentSelections.Distinct())
                {
                    if (player.CanMusterAt(location))
						commandOptions.Add(location);
                }
                
                // New feature: you can instantly switch between musterings...
				var nextMuster = player.GetAttribute(IronAttributes.NextMusterLocation);

                // A pending location wins over offering a choice. It is reset to Empty before the
                // Muster is yielded, so it is handled only once.
                if (nextMuster.Value != null && nextMuster.Value != EntityID.Empty)
                {
                    Entity nextLocation = Match.Entities[nextMuster.Value];

                    yield return new ChangeAttribute<EntityID>(IronAttributes.NextMusterLocation, EntityID.Empty, Match)
                        .Targeting(player);

                    yield return new Muster(Match, player, true, onlyMusterOnce: onlyMusterOnce).Targeting(nextLocation);

                    currentSelections = player.GetAttributeValue(IronAttributes.FiniteSelectionOfEntities, new List<EntityID>())
                        .Select(a => Match.Entities[a]).ToList();
                }
                else if (commandOptions.Any())
                {
                    // The selection runs in the vassal commander's context, so a commander can
                    // choose for a vassal's muster.
                    IronPlayer vassalCommander = player.GetVassalCommander();
                    
                    var location = new SelectedFrom(commandOptions, Match).WithKind(MusterKind);

                    location = (SelectedFrom)location.WithPrompt("IronCanis.match.actions.MusterAll").WithContext(vassalCommander);

                    yield return new Muster(Match, player, true, onlyMusterOnce: onlyMusterOnce).Targeting(location);

                    // A failed selection clears both the stored list and currentSelections, which
                    // ends the loop on the next check.
                    if (!location.Succeeded)
                    {
						yield return new ChangeAttribute<List<EntityID>>(IronAttributes.FiniteSelectionOfEntities, new List<EntityID>(), Match)
			                .Targeting(player);
				        currentSelections = new List<Entity>();
                    }
                    else
                    {
                        currentSelections = player.GetAttributeValue(IronAttributes.FiniteSelectionOfEntities, new List<EntityID>())
                            .Select(a => Match.Entities[a]).ToList();
                    }
                }
                else
                {
					// No location passed CanMusterAt and none is pending, so the stored list is
					// cleared and the loop left directly.
					yield return new ChangeAttribute<List<EntityID>>(IronAttributes.FiniteSelectionOfEntities, new List<EntityID>(), Match)
                        .Targeting(player);

                    break;
                }
            }

            // Counted once per MusterAll run, for non-AI players whose ship pool has no children
            // left after mustering.
            if (player.ShipPool.Children.IsEmpty() && !player.IsAI)
            {
                player.achievements.incrementCount(IronCanis.achievements.IronAchievements.ROYAL_FLEET, 1);
            }
		}

		/// <summary>
		/// Returns the locations to work through and whether they came from GetLocationsToMuster,
		/// for example an empty stored list yields isEmpty true. IDs in a non-empty list are
		/// resolved through Match.Entities.
		/// </summary>
		private static (List<Entity> currentSelections, bool isEmpty) GetCurrentMusterLocations(Match match, IronPlayer player, bool castlesOnly)
		{
			var currentMusterList = player.GetAttributeValue(IronAttributes.FiniteSelectionOfEntities, new List<EntityID>());
            bool isEmpty = !currentMusterList.Any();
            var currentSelections = isEmpty ? player.GetLocationsToMuster(castlesOnly).ToList() : currentMusterList.Select(a => match.Entities[a]).ToList();

			return (currentSelections, isEmpty);
		}

	}

}
