/*
 * Moves a player to a given spot on one of three tracks. Every other player whose spot lies
 * between the old and new spots shifts by one. The change of the player's own spot is wrapped in a
 * SequenceHelper, which carries a description popup when a source entity is given. Reaching spot 0
 * on King's Court fires an event, and ReorderTracksAction runs last.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context.targetpickers;
using Canis.entities;
using Canis.events;
using Canis.utils.localization;
using gamelib.IronCanis.match.actions;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;

namespace IronCanis.match.actions
{
	public class ChangePositionOnTrack : Action
	{
		private IronPlayer player;
		private Tracks track;
		private int position;
		public Entity source;

		public ChangePositionOnTrack(IronPlayer player, Tracks track, int position, Match m,Entity source = null) : base(m)
		{
			this.player = player;
			this.track = track;
			this.position = position;
			this.source = source;
		}
		
		public override IEnumerable<Action> execute()
		{
			// Any track other than IronThrone or KingsCourt falls through to the Fiefdom spot
			// attribute.
			var attr = IronAttributes.FiefdomSpot;
			switch (track)
			{
                case Tracks.IronThrone:
                    attr = IronAttributes.IronThroneSpot;
                    break;
                case Tracks.KingsCourt:
                    attr = IronAttributes.KingsCourtSpot;
                    break;
			}

			//calculate +1 or -1
			//go through player and if they are between their position and the new position 
			//move them by one
			
			var myPosition = this.player.GetAttributeValue<int>(attr, 0);
			// Lower numbers are higher on the track, so moving from 3 to 1 gives 3 - 1 = 2 ≥ 0,
			// which counts as going up. An unchanged spot also counts as up.
			var isGoingUpTrack = (myPosition - position) >= 0;
			
			var im = Match as IronMatch;
			foreach (var p in im.TurnOrderedPlayers)
            {
                var other = p.GetAttributeValue<int>(attr, 0);
	            // The moving player is skipped here because their own spot is set directly after
	            // the loop.
	            if (p.AccountID == player.AccountID) 
		            continue;
                
                // Going up from 3 to 1 shifts each other player at spots 1 to 3 by +1, so players
                // at 1 and 2 move to 2 and 3.
                if(isGoingUpTrack &&  other <= myPosition  && other >= position )
                {
                    yield return ActionDecorators.Targeting(new ModifyAttribute(attr, 1, Match), p);
                }

                // Going down from 1 to 3 shifts each other player at spots 1 to 3 by -1, so
                // players at 2 and 3 move to 1 and 2.
                if(!isGoingUpTrack && other >= myPosition && other <= position)
                {
                    yield return ActionDecorators.Targeting(new ModifyAttribute(attr, -1, Match), p);
                }
            }

			var descriptionKey = isGoingUpTrack ? "TrackPositionUp" : "TrackPositionDown";
            var abilityName = isGoingUpTrack ? "match.prompts.trackPositionUp" : "match.prompts.trackPositionDown";
            if (myPosition - position == 0)
            {
	            descriptionKey = "TrackSamePosition";
	            abilityName = "match.prompts.trackSamePosition";
            }
            
            var sh = new SequenceHelper(descriptionKey, Match);

            if (source != null)
            {
                // The source's archetype ID is attached, falling back to ArchetypeID.Empty,
                // together with a description that names the moving player.
                sh.Has(IronAttributes.ArchID, source.GetAttributeValue(IronAttributes.ArchID, Canis.utils.ids.ArchetypeID.Empty));
                var popupVariables = new TextVariables().WithObject("[player]", player.GetAttribute<LocalizableText>(TCAttributes.Name).Value);
                var descriptionLT = new LocalizableTextVariables(abilityName, popupVariables);
                sh.Has<LocalizableText>(IronAttributes.Description, descriptionLT);
            }
            
            yield return sh.Start();
			// The spot change sits between Start and Stop, so it is recorded inside the described
			// sequence.
			yield return ActionDecorators.Targeting(new ChangeAttribute<int?>(attr, position, Match), player);
			yield return sh.Stop();

			// Only King's Court at position 0 fires TopOfKingsCourt.
			if (attr == IronAttributes.KingsCourtSpot && position == 0)
			{
				yield return ActionDecorators.Fire(new Event("TopOfKingsCourt"), Match);
			}

			yield return new ReorderTracksAction(Match);
		}
	}
}
