using System;
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.utils.ids;
using IronCanis.data.constants;
using Canis.actions;
using IronCanis.data.attributes;
using Canis.utils.localization;
using IronCanis.match.entities;

namespace IronCanis.match.actions
{
	/// <summary>
	/// Shows each listed player a localized selection prompt, sets the idle timer override for this
	/// phase on the playmat, then commits staged selections for every player who is selecting.
	/// </summary>
	public class TurnOnSelections : Canis.actions.Action
    {
        private readonly string loc;
        private readonly IEnumerable<IronPlayer> players;
        private readonly Dictionary<AccountID, LocalizableTextVariables> locMap;

        public TurnOnSelections(string locString, Canis.Match m) : base(m)
        {
            this.loc = locString;
            this.players = ((IronMatch)m).TurnOrderedPlayers;
        }
       
        public TurnOnSelections(string locString, Canis.Match m, IEnumerable<IronPlayer> players, Dictionary<AccountID, LocalizableTextVariables> locMap = null) : base(m)
        {
            this.loc = locString;
            this.players = players;
            this.locMap = locMap;
        }

        public override IEnumerable<Canis.actions.Action> execute()
        {   
            var im = (IronMatch)Match;
            // Set all players' selection string
            foreach (var p in players)
            {
                var selectionString = new LocalizableText(loc);
                // A per-account entry in locMap replaces the shared prompt. Players without an
                // entry, and every player when locMap is null, get loc.
                if (locMap != null && locMap.TryGetValue(p.AccountID, out var locVariables)) { 
				    selectionString = locVariables;
			    }
                yield return ActionDecorators.Targeting(new ChangeAttribute<LocalizableText>(IronAttributes.IsSelecting, selectionString, Match), p);
            }

            // Set a custom idle timer override for this selection phase on the playmat and commit the staged selections
			yield return ActionDecorators.Targeting(new ChangeAttribute<int?>(IronAttributes.IdleTimerOverride, IronSelectionInfo.getIdleTimerOverride(loc), Match), im.IronPlaymat);
          
            // This reads every turn-ordered player rather than only this action's players, so
            // anyone already selecting is committed too.
            var accountIdsToCommit = im.TurnOrderedPlayers.Where(x => x.GetAttributeValue(IronAttributes.IsSelecting, LocalizableText.Empty) != LocalizableText.Empty).Select(x => (int)x.AccountID._ID).ToList();
            // if the ID are passed back it will force an instant timeout commit
            // if anything is found to commit this should return true, so if it's false there's nothing to commit and we need to reset idle timer pauses

            if (!(im.AsmodeeMatch?.CommitStagedSelections(accountIdsToCommit) ?? true))
            {
   			    // Reached only when a commit call was made and returned false. With no
   			    // AsmodeeMatch, the ?? true skips this reset.
   			    yield return ActionDecorators.Targeting(new ChangeAttribute<int?>(IronAttributes.PauseTimerAmount, 0, Match), Match.Playmat);
            }
        }
    }
}
