/*
 * Builds the actions that move units and that run the muster step. MoveUnits and
 * MoveUnitsFromMoveChoice read a selection from the action context and yield MoveToDest actions,
 * or record that the player backed out or cancelled; callers read those results from properties
 * set while execute is enumerated. Muster builds parallel lists of candidate actions and localized
 * labels, then yields one custom choice that picks an action by its index, bracketed by PreMuster
 * and PostMuster events. The player's FiniteSelectionOfEntities attribute is shared state:
 * GetOurUpgradeCount reads it to size the options, and filterOutTargets consumes entries from it
 * once a choice is made.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context.targetpickers;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using IronCanis.networking.messages.outgoing;
using Networking.selection.messages.outgoing;
using Networking.selection.targetresponse;
namespace IronCanis.match.actions;
using Action=Canis.actions.Action;

/// <summary>
/// Moves a single selected unit to the first entity of the first target response.
/// </summary>
public class MoveUnits : Canis.actions.Action
{
	/// <summary>
	/// True when the response carried an entity ID, even if no move follows because an ID lookup
	/// fails.
	/// </summary>
	public bool SelectionMade { get; private set; }
	/// <summary>
	/// Set to the picked entity's ID when that entity is an Order rather than a unit; otherwise
	/// null.
	/// </summary>
	public EntityID BackedOut { get; private set; }

	public MoveUnits(Canis.Match match) : base(match) { }

	public override IEnumerable<Canis.actions.Action> execute()
	{
		// Reset on every run so a previous run's back-out is not reported again.
		BackedOut = null;
		var targetResponses = context.GetTarget<EntityIDTargetResponses>();
		if (targetResponses.entityID != null)
		{
			SelectionMade = true;
			// An unknown unit ID yields nothing, but SelectionMade stays true, so the caller sees
			// a selection with neither a move nor a back-out.
			if (Match.Entities.TryGetValue(targetResponses.entityID, out Entity unitToMove))
			{
				// Only the first target response is read, and the cast succeeds only if it is an
				// EntityListTargetResponse.
				var target = (EntityListTargetResponse)targetResponses.targetResponses.First();
				// An empty entity list, or a destination ID missing from Match.Entities, ends the
				// action without a move.
				if (target.EntityList.Any() && Match.Entities.TryGetValue(target.EntityList.First(), out var dest))
				{
					// The None default means an entity without an IronType attribute is never
					// treated as an Order.
					var targetIsOrder = unitToMove.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Order;
					if (targetIsOrder)
					{
						BackedOut = unitToMove.EntityID;
					}
					else
					{
						yield return new MoveToDest(unitToMove, dest, Match);
					}
				}
			}
		}
		else
		{
			SelectionMade = false;
		}
	}
}

/// <summary>
/// Moves several chosen units together to one destination, inside a sequence that carries the
/// computed sea path.
/// </summary>
public class MoveUnitsFromMoveChoice : Canis.actions.Action
{
	public bool SelectionMade { get; private set; }
	public EntityID BackedOut { get; private set; }
	/// <summary>
	/// True when the playmat's cancel entity is among the chosen units.
	/// </summary>
	public bool Canceled { get; private set; }

	public MoveUnitsFromMoveChoice(Canis.Match match) : base(match) { }

	public override IEnumerable<Canis.actions.Action> execute()
	{
		IronMatch ironMatch = (IronMatch) Match;
		IronPlaymat ironPlaymat = (IronPlaymat) Match.Playmat;
		// Both flags are reset each run; SelectionMade is assigned in both branches below.
		BackedOut = null;
		Canceled = false;
		var choice = context.GetTarget<MoveChoice>();
		if (choice != null)
		{
			SelectionMade = true;
            // FirstOrDefault returns null when no chosen entity is an Order, which the null checks
            // below depend on.
            var backedOutOrderId = choice.unitsToMove.FirstOrDefault(unitId => ironMatch.Entities[unitId].IronType() == IronTypes.Order);
			var cancel = choice.unitsToMove.FirstOrDefault(unitId => unitId == ironPlaymat.CancelEntity.EntityID);
			// The Order check comes before the cancel check, so a choice that contains both
			// reports BackedOut and not Canceled.
			if (backedOutOrderId != null)
			{
				BackedOut = backedOutOrderId;
			}
			else if (cancel != null)
			{
				Canceled = true;
			}
			else
			{
				var dest = ironMatch.Entities[choice.destination];
                // Find unit group
                var firstUnitToMove = ironMatch.Entities[choice.unitsToMove.First()];
                // Only the first unit's owner, house and parent node are used, so one path is
                // computed and applied to the whole group.
                var unitPlayer = (IronPlayer) firstUnitToMove.OwningPlayer;
                var unitHouse = unitPlayer.House();
                var unitMapNodeParent = firstUnitToMove.Parent;

                // Start is yielded before the moves and Stop after them, so every unit move runs
                // inside the GroupMoveUnits sequence that carries the SeaPath attribute.
                var sh = new SequenceHelper("GroupMoveUnits", Match);
                List<EntityID> seaPath = ironPlaymat.GetSeaPath(unitHouse, unitMapNodeParent, dest, new List<Entity>()).Select(a => a.EntityID).ToList();
                sh.Has(IronAttributes.SeaPath, seaPath);
                // Counted once per group move, not once per unit; for example, a path of three
                // entries increments the achievement count once.
                if (seaPath.Count >= 3) {
                    unitPlayer.achievements.incrementCount(IronCanis.achievements.IronAchievements.A_LONG_JOURNEY);
                }
                yield return sh.Start();
                foreach (var unitID in choice.unitsToMove) {
                    Entity unitToMove = ironMatch.Entities[unitID];
                    // Each unit gets 3 seconds plus 2 per path entry; a 3-entry path adds 9
                    // seconds before each move, so two units add 18 seconds.
                    yield return AddTimeForAnimations.FromSeconds(3 + seaPath.Count * 2, Match);
                    yield return new MoveToDest(unitToMove, dest, Match);
                }
                yield return sh.Stop();

			}
		}
		else
		{
			SelectionMade = false;
		}
	}
}

public class Muster : Canis.actions.Action
{
    IronPlayer player;
    /// <summary>
    /// When false, filterOutTargets returns a NoopAction, so no choice changes
    /// FiniteSelectionOfEntities or NextMusterLocation.
    /// </summary>
    bool filterTargets;
    /// <summary>
    /// When true, filtering drops every list entry that is not this location, so the other
    /// locations are discarded after this muster.
    /// </summary>
    bool onlyMusterOnce;
    public Muster(Canis.Match match, IronPlayer player, bool filterTargets = false, bool onlyMusterOnce = true) : base(match) {
        this.player = player;
        this.filterTargets = filterTargets;
        this.onlyMusterOnce = onlyMusterOnce;
    }

    public override IEnumerable<Canis.actions.Action> execute() {
        IronPlaymat ironPlaymat = (IronPlaymat) Match.Playmat;
        var actions = new List<Canis.actions.Action>();
        var localization = new List<LocalizableText>();
        // The context target must be an IronMapNode, or this cast throws.
        IronMapNode musterLocation = (IronMapNode)context.Target;
        // Muster points available here (0, 1 or 2); they decide whether two-point options are
        // offered and how many list entries Skip consumes.
        int ourUpgrades = GetOurUpgradeCount(musterLocation, player);

        FamilyHouses ourHouse = player.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
        // Any option whose VisualElements value is in this list is left out of the menu; the
        // footman addition has no such check.
        List<VisualElements> hiddenElements = player.GetAttributeValue(IronAttributes.HiddenElements, new List<VisualElements>());

        // Hidden Elements
        // ---------------
        // Footman can upgrade
        if (ironPlaymat.PieceExists(IronTypes.Footman, musterLocation))
        {
            // SiegeEngine
            if (player.SiegeEnginePool.Children.Any()
                && !hiddenElements.Contains(VisualElements.MusterOptionUpgradeSiegeEngine))
            {
                // Upgrading a footman costs one point, and spaceCheck does not gate it because the
                // unit count on the node stays the same.
                var musterWithUpgradeSiegeEngine = new ChainedAction(
                    Match,
                    new ReplaceUnit(IronTypes.Footman, IronTypes.SiegeEngine, player, musterLocation, Match),
                    filterOutTargets(musterLocation, 1)
                );

                actions.Add(musterWithUpgradeSiegeEngine);
                localization.Add(new LocalizableText("upgradeFootman.SiegeEngine.choice"));
            }

            // Knight
            if (player.KnightPool.Children.Any()
                && !hiddenElements.Contains(VisualElements.MusterOptionUpgradeKnight))
            {
                var musterWithUpgradeKnight = new ChainedAction(
                    Match,
                    new ReplaceUnit(IronTypes.Footman, IronTypes.Knight, player, musterLocation, Match),
                    filterOutTargets(musterLocation, 1)
                );
                
                actions.Add(musterWithUpgradeKnight);
                localization.Add(new LocalizableText("upgradeFootman.Knight.choice"));
            }
        }

        // Second Muster
        int supply = player.GetAttributeValue(IronAttributes.Supply, 0);
        // This supply check gates every new land unit but not upgrades or ships, which are checked
        // per sea space below.
        var spaceCheck = player.OneSupplyValidity(musterLocation);
        // Knights and siege engines cost two points, so they appear only when exactly two are
        // available, e.g. the first visit to a stronghold.
        if (ourUpgrades == 2)
        {
            // SiegeEngine
            if (player.SiegeEnginePool.Children.Any() && spaceCheck
                && !hiddenElements.Contains(VisualElements.MusterOptionSiegeEngine))
            {
                // Moves the first piece in the pool onto the muster node and then consumes two of
                // this location's entries from the selection list.
                var additionalMusterWithSiegeEngine = new ChainedAction(
                    Match,
                    Canis.actions.ActionDecorators.Targeting(
                        new Move(musterLocation, Match),
                        player.SiegeEnginePool.Children[0]
                    ),
                    filterOutTargets(musterLocation, 2),
                    AddTimeForAnimations.FromSeconds(1, Match)
                ); 

                actions.Add(additionalMusterWithSiegeEngine);
                localization.Add(new LocalizableText("addSiegeEngine.choice"));
            }

            // Knight
            if (player.KnightPool.Children.Any() && spaceCheck
                && !hiddenElements.Contains(VisualElements.MusterOptionKnight))
            {
                var additionalMusterWithKnight = new ChainedAction(
                    Match,
                    Canis.actions.ActionDecorators.Targeting(
                        new Move(musterLocation, Match),
                        player.KnightPool.Children[0]
                    ),
                    filterOutTargets(musterLocation, 2),
                    AddTimeForAnimations.FromSeconds(1, Match)
                ); 

                actions.Add(additionalMusterWithKnight);
                localization.Add(new LocalizableText("addKnight.choice"));
            }
        }

        // Footman
        if (player.FootmanPool.Children.Any() && spaceCheck)
        {
            var musterWithFootman = new ChainedAction(
                Match,
                Canis.actions.ActionDecorators.Targeting(
                    new Move(musterLocation, Match),
                    player.FootmanPool.Children[0]
                ),
                filterOutTargets(musterLocation, 1),
                AddTimeForAnimations.FromSeconds(1, Match)
            ); 

            actions.Add(musterWithFootman);
            localization.Add(new LocalizableText("addFootman.choice"));
        }
        
        // Ship
        if (player.ShipPool.Children.Any()
            && !hiddenElements.Contains(VisualElements.MusterOptionShip))
        {
            // Candidate ship spaces are the node's neighbours whose IronType is Sea, plus the
            // node's own port when HasPort is true.
            var distinctSeaSpacesNeighboringMuster = musterLocation
                .GetAttributeValue(TCAttributes.NeighborEntities, new List<EntityID>())
                .Select(a => Match.Entities[a])
                .Where(a => a.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Sea);
            if (musterLocation.GetAttributeValue(IronAttributes.HasPort, false))
            {
                var port = musterLocation.Port;
                distinctSeaSpacesNeighboringMuster = distinctSeaSpacesNeighboringMuster
                    .Append(port);
            }

            // Filter sea spaces for only spaces that the player can properly move to for now.
            var validSeaSpaces = new List<Entity>();
            foreach (var seaSpace in distinctSeaSpacesNeighboringMuster)
            {
                var isEnemyArmyPresent = ironPlaymat.EnemyWarPieceExists(ourHouse, seaSpace);
                var friendliesPresent = ironPlaymat.FriendlyWarPieces(ourHouse, seaSpace).Count();

                // The new ship joins any friendly pieces already there, so that army is checked at
                // its size plus one; e.g. 2 friendlies are checked as size 3 against supply.
                var otherArmySizes = player.GetOtherArmySizes(seaSpace);
                if (friendliesPresent > 0)
                {
                    otherArmySizes = otherArmySizes.Append(friendliesPresent + 1);
                }

                var supplyIsOk = player.validSupplyCheck(otherArmySizes.ToList(), supply);

                // If we're a port, we need to make sure there are less than 3 pieces there
                var portHasRoom = true;
                // Fewer than 3 friendly pieces means a port holds at most 3 once the new ship
                // arrives.
                if (seaSpace.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Port)
                {
                    portHasRoom = friendliesPresent < 3;
                }

                if (!isEnemyArmyPresent && supplyIsOk && portHasRoom)
                {
                    validSeaSpaces.Add(seaSpace);
                }
            }

            // With one valid space the ship moves there directly, with several the player picks
            // one, and with none no ship option is added.
            if (validSeaSpaces.Count == 1)
            {					
                var musterWithShip = new ChainedAction(
                    Match,
                    Canis.actions.ActionDecorators.Targeting(
                        new Move(validSeaSpaces.First(), Match),
                        player.ShipPool.Children[0]
                    ),
                    filterOutTargets(musterLocation, 1),
                    AddTimeForAnimations.FromSeconds(1, Match)
                ); 

                actions.Add(musterWithShip);
                localization.Add(new LocalizableText("addShipToPort.choice"));
            }
            else
            {
               if (validSeaSpaces.Count > 1)
               {
                    var picker = new SelectedFrom(validSeaSpaces, Match, true)
                        .WithPrompt("IronCanis.match.actions.Muster.MusterInSeaChoice");
                    // The picked space becomes the context target that MoveUnitAfterPickingDest
                    // reads as the ship's destination.
                    picker = (TargetPicker<Entity>) picker.WithContext(player);
                        
                    var musterWithShip = new ChainedAction(
                        Match,
                        Canis.actions.ActionDecorators.Fire(new Canis.events.Event("PreChooseSeaMusterLocation"), Match),
                        Canis.actions.ActionDecorators.Targeting(
                            new MoveUnitAfterPickingDest(player.ShipPool.Children[0], Match),
                            picker
                        ),
                        filterOutTargets(musterLocation, 1),
                        AddTimeForAnimations.FromSeconds(1, Match)
                    ); 

                    actions.Add(musterWithShip);
                    localization.Add(new LocalizableText("addShipToPort.choice"));
                }
            }
        }

        // Skip
        var skipMusterChoice = filterOutTargets(musterLocation, ourUpgrades);
        actions.Add(skipMusterChoice);
        localization.Add(new LocalizableText("skipMuster.choice"));

        // Maybe back out
        var possibleNextSpaces = player.GetAttributeValue(
            IronAttributes.FiniteSelectionOfEntities,
            new List<EntityID>()).Where(entID => entID != musterLocation.EntityID).Distinct();
        foreach (var nextSpaceID in possibleNextSpaces)
        {
            var decoratedAction = Canis.actions.ActionDecorators.Targeting(
                new ChangeAttribute<EntityID>(IronAttributes.NextMusterLocation, nextSpaceID, Match),
                player
            ); 
            actions.Add(decoratedAction);
            // The label is the entity ID converted to text, keeping both lists at the same length.
            localization.Add(new LocalizableText(nextSpaceID+""));
        }

        // We can only Muster if we have actions we can select. Otherwise, we're stuck!
        if (actions.Any())
        {
            Entity playerVassalCom = player.GetVassalCommander();

            yield return Canis.actions.ActionDecorators.Fire(new Canis.events.Event("PreMuster"), Match);

            // The custom choice returns an index, so the labels and the actions must stay in the
            // same order for each label to select its own action.
            yield return Canis.actions.ActionDecorators.Targeting(
                new CustomChoiceActions(Match, actions.ToArray()),
                ((TargetPicker<int>)new SelectedCustomChoice(Match, localization.ToArray()).WithSource(musterLocation.EntityID))
                    .WithPrompt("IronCanis.match.actions.Muster")
                    .WithKind("Muster")).WithContext(playerVassalCom);

            yield return Canis.actions.ActionDecorators.Fire(new Canis.events.Event("PostMuster"), Match);
        }
        else
        {
            Logging.Debug.LogError("We somehow attempted to call muster when we don't have any valid actions to run!");
            yield return filterOutTargets(musterLocation, ourUpgrades);
        }
    }

    /// <summary>
    /// Removes the first countToFilter occurrences of this location from the selection list; e.g.
    /// [A, B, A, A] with count 2 becomes [B, A], or just [A] when onlyMusterOnce is set.
    /// </summary>
    Action filterOutTargets(IronMapNode musterLocation, int countToFilter)
    {
        if (filterTargets)
        {
            List<EntityID> previousSelections = player.GetAttributeValue(IronAttributes.FiniteSelectionOfEntities, new List<EntityID>());
            List<EntityID> remainingSelections = new List<EntityID>();
            int leftToFilter = countToFilter;
            foreach (var entID in previousSelections)
            {
                // Once the count is used up, every remaining entry is kept, including later copies
                // of this location.
                if (leftToFilter == 0)
                {
                    remainingSelections.Add(entID);
                }
                else if (entID == musterLocation.EntityID)
                {
                    leftToFilter--;
                }
                else
                {
                    remainingSelections.Add(entID);
                }
            }

            if (onlyMusterOnce)
            {
                remainingSelections = remainingSelections.Where(entityID => entityID == musterLocation.EntityID).ToList();
            }

            // If the location still has entries, NextMusterLocation points back to it before the
            // list is written, so it is mustered again.
            if (remainingSelections.Exists(entID => entID == musterLocation.EntityID))
            {
                return new ChainedAction(
                    Match,
                    Canis.actions.ActionDecorators.Targeting(
                        new ChangeAttribute<EntityID>(IronAttributes.NextMusterLocation, musterLocation.EntityID, Match),
                        player
                    ),
                    Canis.actions.ActionDecorators.Targeting(
                        new ChangeAttribute<List<EntityID>>(IronAttributes.FiniteSelectionOfEntities, remainingSelections, Match),
                        player
                    )
                );
            }

            return Canis.actions.ActionDecorators.Targeting(
                new ChangeAttribute<List<EntityID>>(IronAttributes.FiniteSelectionOfEntities, remainingSelections, Match),
                player
            );
        }
        // A NoopAction keeps the option in the menu while leaving the player's attributes
        // unchanged.
        return new NoopAction(Match);
    }

    /// <summary>
    /// The number of times the location appears in the selection list; with no entries, a castle
    /// gives 1 and a stronghold 2.
    /// </summary>
    int GetOurUpgradeCount(Entity musterLocation, PlayerEntity player)
    {
        IronPlaymat ironPlaymat = (IronPlaymat)Match.Playmat;
        List<EntityID> prevoiusMusterLocations = player.GetAttributeValue(IronAttributes.FiniteSelectionOfEntities, new List<EntityID>());
        int musterAmount = prevoiusMusterLocations.Count(a=>a==musterLocation.EntityID);
        if (musterAmount == 0)
        {
            // The castle check runs first, so a node holding both a castle and a stronghold yields
            // 1.
            if (ironPlaymat.PieceExists(IronTypes.Castle, musterLocation))
                return 1;
            if (ironPlaymat.PieceExists(IronTypes.Stronghold, musterLocation))
                return 2;
        }
        return musterAmount;
    }
}
