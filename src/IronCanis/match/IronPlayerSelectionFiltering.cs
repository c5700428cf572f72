/*
 * Builds scripted selection filters that narrow or force the choices offered in a match's
 * selection prompts. Each SelectionFilter factory near the end creates an IronSelectionFilter from
 * a round, one or more prompt identifiers, a Func<bool> validity check and a function that turns
 * the incoming NetworkMessageEvent into attributes. These attributes come from the protected
 * helpers above them. Entity predicates (Func<Entity, bool>) pick which IDs in the message's
 * target maps match, and board conditions (Func<bool>) read the playmat lazily. The And, Or and
 * True helpers let callers combine those conditions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.attributes;
using Canis.entities;
using Canis.json.events;
using Canis.utils;
using Canis.utils.ids;
using canis.archetypes;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.networking.messages;
using IronCanis.networking.messages.outgoing;
using Networking.selection.messages;
using Networking.selection.targetinformation;
using Utils;

namespace IronCanis.match {
    public class IronPlayerSelectionFiltering : PlayerSelectionFiltering {
        /// <summary>
        /// Entity created in the constructor with no owning player and no archetype, and moved onto
        /// the match's playmat. The name passed to the constructor becomes its name.
        /// </summary>
        public Entity selectionAttrsEnt;

        public int round { get; set; }

        /// <summary>
        /// The entity is created and placed on the playmat before any filter is built, so it exists
        /// for the lifetime of this object.
        /// </summary>
        public IronPlayerSelectionFiltering(Match m, string name) : base(m) =>
            selectionAttrsEnt = new Entity(m, (PlayerEntity)null, (Archetype)null, name).MoveTo(match.Playmat);

        /// <summary>
        /// Scans the selection's target map keys in enumeration order and stops at the first entity
        /// the filter accepts. It returns a one-element ForceSelectionStepOne attribute for that
        /// ID. If the event is not a SelectionWithTargetsRequired, or nothing matches, it returns
        /// an empty sequence.
        /// </summary>
        protected IEnumerable<IAttribute> ForceSelectionStepOne(NetworkMessageEvent evt,
            Func<Entity, bool> filter) {
            switch (evt) {
                case SelectionWithTargetsRequired selectionW: {
                    foreach (EntityID entityID in selectionW.TargetMap.Keys) {
                        // Indexing match.Entities assumes every ID in the target map is a known
                        // entity.
                        Entity entity = match.Entities[entityID];
                        if (filter(entity)) {
                            return new[]
                                {IronAttributes.ForceSelectionStepOne.Factory(entityID)};
                        }
                    }

                    break;
                }
            }

            return Array.Empty<IAttribute>();
        }

        /// <summary>
        /// Works like ForceSelectionStepOne but emits FilterSelectionStepOne and also handles move
        /// prompts. For a MoveSelectionRequired, every entity ID of every MoveKey is tested in
        /// order. Because of the early return, the result is always either empty or holds exactly
        /// one attribute.
        /// </summary>
        protected IEnumerable<IAttribute> FilterSelectionStepOne(NetworkMessageEvent evt,
            Func<Entity, bool> filter) {
            switch (evt) {
                case MoveSelectionRequired moveSelection: {
                    foreach (MoveKey key in moveSelection.TargetMap) {
                        foreach (EntityID entID in key.entityIds) {
                            Entity entity = match.Entities[entID];
                            if (filter(entity)) {
                                return new[]
                                    {IronAttributes.FilterSelectionStepOne.Factory(entID)};
                            }
                        }
                    }

                    break;
                }
                case SelectionWithTargetsRequired selectionW: {
                    foreach (EntityID entityID in selectionW.TargetMap.Keys) {
                        Entity entity = match.Entities[entityID];
                        if (filter(entity)) {
                            return new[]
                                {IronAttributes.FilterSelectionStepOne.Factory(entityID)};
                        }
                    }

                    break;
                }
                default: break;
            }

            return Array.Empty<IAttribute>();
        }

        /// <summary>
        /// Picks a destination reached by the move that carries the most units, then filters both
        /// steps at once. For each valid target that passes the filter, the map keeps the MoveKey
        /// with the largest entityIds array. A later key replaces the stored one only when it is
        /// strictly longer, so on equal lengths the earlier key stays.
        /// </summary>
        protected IEnumerable<IAttribute> FilterSelectionMoveAll(NetworkMessageEvent evt, Func<Entity, bool> filter) {
            Dictionary<EntityID, MoveKey> filteredTargets = new Dictionary<EntityID, MoveKey>();

            if (evt is MoveSelectionRequired moveSelection) {
                foreach (MoveKey key in moveSelection.TargetMap) {
                    if (key.targetInfo is EntityListTargetInformation entityListTargetInformation) {
                        foreach (EntityID target in entityListTargetInformation.ValidTargets) {
                            // num is the unit count of the move already stored for this target, or
                            // 0 if none is stored yet. Any key with at least one entity can then
                            // claim a new target.
                            int num = 0;
                            if (filteredTargets.TryGetValue(target, out MoveKey currentMove)) {
                                num = currentMove.entityIds.Length;
                            }
                            Entity entity = match.Entities[target];
                            // Example: key A moves 2 units and lists X; key B moves 3 units and
                            // also lists X. When B is reached, 3 > 2, so X maps to B. A third key
                            // with 3 units would not replace B.
                            if (key.entityIds.Length > num && filter(entity)) {
                                filteredTargets[target] = key;
                            }
                        }
                    }
                }
            }

            // Take(1) limits the output to a single dictionary entry. The result is two
            // attributes: the group of units to select first (FilterManySelectionStepOne) and the
            // destination (FilterSelectionStepTwo). An empty map yields an empty sequence.
            return filteredTargets.Take(1).SelectMany(kvp => {
                (EntityID target, MoveKey key) = kvp;
                return new IAttribute[] {
                    IronAttributes.FilterManySelectionStepOne.Factory(key.entityIds),
                    IronAttributes.FilterSelectionStepTwo.Factory(target)
                };
            });
        }

        /// <summary>
        /// Finds the first source entity accepted by selectionOne, then the first of its valid
        /// targets accepted by selectionTwo. It returns ForceSelectionStepTwo for that target ID.
        /// If a matching source has no matching target, the search moves on to the next source.
        /// </summary>
        protected IEnumerable<IAttribute> ForceSelectionStepTwo(NetworkMessageEvent evt,
            Func<Entity, bool> selectionOne, Func<Entity, bool> selectionTwo) {
            switch (evt) {
                case SelectionWithTargetsRequired selection: {
                    foreach (KeyValuePair<EntityID, TargetInformation[]> selectionMap in selection.TargetMap) {
                        Entity entity = match.Entities[selectionMap.Key];
                        if (selectionOne(entity)) {
                            EntityListTargetInformation targetList =
                                (EntityListTargetInformation) selectionMap.Value.First();
                            foreach (EntityID entityID in targetList.ValidTargets) {
                                Entity two = match.Entities[entityID];
                                if (selectionTwo(two)) {
                                    return new[]
                                        {IronAttributes.ForceSelectionStepTwo.Factory(entityID)};
                                }
                            }
                        }
                    }

                    break;
                }
            }

            return Array.Empty<IAttribute>();
        }

        /// <summary>
        /// Two-step version of FilterSelectionStepOne that returns the first second-step target
        /// matching selectionTwo. For move prompts the candidates are the ValidTargets of the same
        /// MoveKey that holds the accepted unit. For selection prompts they come from the first
        /// TargetInformation of the accepted source.
        /// </summary>
        protected IEnumerable<IAttribute> FilterSelectionStepTwo(NetworkMessageEvent evt,
            Func<Entity, bool> selectionOne, Func<Entity, bool> selectionTwo) {
            switch (evt) {
                case MoveSelectionRequired moveSelection: {
                    foreach (MoveKey key in moveSelection.TargetMap) {
                        foreach (EntityID entityID in key.entityIds) {
                            Entity one = match.Entities[entityID];
                            if (selectionOne(one)) {
                                // The cast throws if an accepted unit's MoveKey carries target
                                // information of another kind.
                                EntityListTargetInformation targetList = (EntityListTargetInformation) key.targetInfo;
                                foreach (EntityID two in targetList.ValidTargets) {
                                    Entity entity = match.Entities[two];
                                    if (selectionTwo(entity)) {
                                        return new[]
                                            {IronAttributes.FilterSelectionStepTwo.Factory(two)};
                                    }
                                }
                            }
                        }
                    }

                    break;
                }
                case SelectionWithTargetsRequired selectionW: {
                    foreach (KeyValuePair<EntityID, TargetInformation[]> selectionMap in selectionW.TargetMap) {
                        Entity entity = match.Entities[selectionMap.Key];
                        if (selectionOne(entity)) {
                            EntityListTargetInformation targetList =
                                (EntityListTargetInformation) selectionMap.Value.First();
                            foreach (EntityID entityID in targetList.ValidTargets) {
                                Entity two = match.Entities[entityID];
                                if (selectionTwo(two)) {
                                    return new[]
                                        {IronAttributes.FilterSelectionStepTwo.Factory(entityID)};
                                }
                            }
                        }
                    }

                    break;
                }
                default: break;
            }

            return Array.Empty<IAttribute>();
        }

        /// <summary>
        /// Emits FilterDone set to true; the event is not inspected.
        /// </summary>
        protected IEnumerable<IAttribute> DoneSelection() => new MutableAttribute<bool?>[] {
            IronAttributes.FilterDone.Factory(true)
        };

        /// <summary>
        /// Answers a reorder prompt by pushing the human player's entity to the front of every tie
        /// group, leaving all other entries in place. The human is the first non-AI player in turn
        /// order. First() throws InvalidOperationException if every player is AI.
        /// </summary>
        protected IEnumerable<IAttribute> TieBreakerSelection(NetworkMessageEvent evt) {
            switch (evt) {
                case ReorderTargetsRequired reordering: {
                    IronMatch ironMatch = (IronMatch)match;
                    IronPlayer human = ironMatch.TurnOrderedPlayers.First(player => !player.IsAI);
                    List<EntityID> order = new List<EntityID>();
                    for (int i = 0; i < reordering.targetList.Count; i++) {
                        // The sort key is false for the human's ID and true otherwise, and false
                        // sorts first. OrderBy is stable, so other IDs keep their order. Example:
                        // group [B, H, C] with human H becomes [H, B, C].
                        foreach (EntityID entID in reordering.targetList[i].OrderBy(
                                     entID => entID != human.EntityID)) {
                            order.Add(entID);
                        }
                    }

                    // IDs are converted to strings, flattened group by group, and wrapped as a
                    // single ForceSelectionList attribute.
                    return IronAttributes.ForceSelectionList.Factory(
                        order.Select(a => a.ToString()).ToList()
                    ).Only();
                }
            }

            return Array.Empty<IAttribute>();
        }

        protected IEnumerable<IAttribute> ForceDoneSelection() => new MutableAttribute<bool?>[] {
            IronAttributes.ForceDone.Factory(true)
        };

        protected IEnumerable<IAttribute> ForceIntChoice(int choice) => new MutableAttribute<int?>[] {
            IronAttributes.ForceIntChoice.Factory(choice)
        };

        protected IEnumerable<IAttribute> FilterIntChoice(int choice) => new MutableAttribute<int?>[] {
            IronAttributes.FilterIntChoice.Factory(choice)
        };

        /// <summary>
        /// Converts a button ID into its position in the prompt's button list and filters on that
        /// index. Example: buttons [a, b, c] with choice "b" give FilterIntChoice(1). When the
        /// lookup reports -1, or the event is not a CustomChoiceRequired, nothing is emitted.
        /// </summary>
        protected IEnumerable<IAttribute> FilterCustomChoice(NetworkMessageEvent evt, string choice) {
            switch (evt) {
                case CustomChoiceRequired custom: {
                    int index = custom.Buttons.FirstIndexOf(button => button.ID == choice);
                    if (index != -1) {
                        return new MutableAttribute<int?>[] {
                            IronAttributes.FilterIntChoice.Factory(index),
                        };
                    }

                    break;
                }
                default: break;
            }

            return Array.Empty<IAttribute>();
        }

        protected Func<Entity, bool> SelectArchetype(ArchetypeID archID) => ent =>
            ent.GetAttributeValue(IronAttributes.ArchID) == archID;

        /// <summary>
        /// Matches entities whose Index attribute equals the given node index.
        /// </summary>
        protected Func<Entity, bool> SelectNodeWithIndex(IronNodeIndex index) => ent => ent.GetAttributeValue(IronAttributes.Index) == index;

        /// <summary>
        /// Entities with no IronType attribute default to None, so they never count as ports.
        /// </summary>
        protected Func<Entity, bool> SelectPort() => ent => ent.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Port;

        /// <summary>
        /// Matches pieces of the given type located at the source node. A piece normally counts as
        /// at the source when its parent carries the source index. If the parent is a port, the
        /// port's parent is checked instead, so a piece in a port counts as at the port's node.
        /// </summary>
        protected Func<Entity, bool> SelectType(IronTypes ironType, IronNodeIndex source) => ent => {
            bool isType = ent.GetAttributeValue(IronAttributes.IronType) == ironType;
            bool atSource = ent.Parent.GetAttributeValue(IronAttributes.Index) == source;
            if (ent.Parent.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Port) {
                atSource = ent.Parent.Parent.GetAttributeValue(IronAttributes.Index) == source;
            }

            return isType && atSource;
        };

        protected Func<Entity, bool> TrueSelection() => ent => true;

        /// <summary>
        /// The node is looked up once when this method is called, but its children are inspected
        /// only each time the returned function runs. The result therefore tracks later board
        /// changes. With not set, it reports that no Order child is present.
        /// </summary>
        protected Func<bool> OrderPlacedAt(IronNodeIndex index, bool not = false) {
            IronPlaymat ip = (IronPlaymat)match.Playmat;
            Entity node = ip.GetMapNodeWithIndex(index);
            return () => {
                if (not) {
                    return !node.Children.Exists(
                        child => child.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Order);
                }

                return node.Children.Exists(
                    child => child.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Order);
            };
        }

        /// <summary>
        /// Same check as OrderPlacedAt, but looks at the children of the node's Port. The cast to
        /// IronMapNode requires that the index refers to a map node with a port.
        /// </summary>
        protected Func<bool> OrderPlacedAtPort(IronNodeIndex index, bool not = false) {
            IronPlaymat ip = (IronPlaymat)match.Playmat;
            IronMapNode node = (IronMapNode)ip.GetMapNodeWithIndex(index);
            return () => {
                if (not) {
                    return !node.Port.Children.Exists(
                        child => child.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Order);
                }

                return node.Port.Children.Exists(
                    child => child.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Order);
            };
        }

        /// <summary>
        /// Condition that is always met; it serves as the neutral value for And.
        /// </summary>
        protected Func<bool> True() => () => true;

        /// <summary>
        /// Both combinators evaluate lazily and short-circuit, so b runs only when a does not
        /// already decide the result.
        /// </summary>
        protected Func<bool> And(Func<bool> a, Func<bool> b) => () => a() && b();

        protected Func<bool> Or(Func<bool> a, Func<bool> b) => () => a() || b();

        /// <summary>
        /// Compares the count of the house's friendly war pieces on the node with amount,
        /// re-counting on every call. With not, any count except amount passes.
        /// </summary>
        protected Func<bool> NumUnitsAt(FamilyHouses house, IronNodeIndex index, int amount, bool not = false) {
            IronPlaymat ip = (IronPlaymat)match.Playmat;
            Entity node = ip.GetMapNodeWithIndex(index);
            return () => {
                if (not) return ip.FriendlyWarPieces(house, node).Count() != amount;
                return ip.FriendlyWarPieces(house, node).Count() == amount;
            };
        }

        /// <summary>
        /// Checks whether a piece of the given type exists on the node at evaluation time; not
        /// inverts the answer.
        /// </summary>
        protected Func<bool> BattleUnitsAt(IronNodeIndex index, IronTypes ironType, bool not = false) {
            IronPlaymat ip = (IronPlaymat)match.Playmat;
            Entity node = ip.GetMapNodeWithIndex(index);
            return () => {
                if (not) return !ip.PieceExists(ironType, node);
                return ip.PieceExists(ironType, node);
            };
        }

        protected Func<bool> UnitOfTypeAt(IronNodeIndex index, IronTypes ironType, bool not = false) {
            IronPlaymat ip = (IronPlaymat)match.Playmat;
            Entity node = ip.GetMapNodeWithIndex(index);
            return () => {
                if (not) return !ip.PieceExists(ironType, node);
                return ip.PieceExists(ironType, node);
            };
        }

        /// <summary>
        /// Reads the playmat's Phase attribute, using -1 when it is absent. Any non-negative phase
        /// therefore fails until the attribute is set.
        /// </summary>
        protected Func<bool> PhaseIs(int phase) => () =>
            match.Playmat.GetAttributeValue(IronAttributes.Phase, -1) == phase;

        /// <summary>
        /// During the card-choice prompt, any source is accepted and the card whose archetype
        /// matches archID is filtered as the second step.
        /// </summary>
        protected SelectionFilter ChooseCombatCard(int round, ArchetypeID archID) =>
            new IronSelectionFilter(match, round,
                "IronCanis.match.actions.CombatResolution.CardChoice".Only().ToArray(),
                () => true,
                (NetworkMessageEvent evt) => FilterSelectionStepTwo(evt, TrueSelection(), SelectArchetype(archID))
            );

        protected SelectionFilter MusterOrConsolidate(int round, int choice = 0) => new IronSelectionFilter(
            match, round, "IronCanis.match.actions.ChooseToMusterOrConsolidate".Only().ToArray(),
            () => true,
            (NetworkMessageEvent evt) => FilterIntChoice(choice));

        /// <summary>
        /// Carries the round and prompt but always returns no attributes.
        /// </summary>
        protected SelectionFilter ClearChoices(int round, string prompt) => new IronSelectionFilter(match, round,
            prompt.Only().ToArray(), () => true, (NetworkMessageEvent evt) => Array.Empty<IAttribute>());

        /// <summary>
        /// Filters, or forces, selection of the location node as step one and the given order
        /// archetype on it as step two. The filter stays valid only while no order sits at the
        /// location and additionalValidCheck passes. When forceSSTwo is false and order is null, no
        /// step-two attribute is added.
        /// </summary>
        protected SelectionFilter AssignOrders(int round, IronNodeIndex location, ArchetypeID order,
            Func<bool> additionalValidCheck, bool forceSSOne = false, bool forceSSTwo = false) => new IronSelectionFilter(
            match, round, new[] {"IronCanis.match.actions.AssignOrders", "IronCanis.match.actions.ConfirmOrders"},
            () => OrderPlacedAt(location, not: true)() && additionalValidCheck(),
            evt => {
                IEnumerable<IAttribute> attrs = Array.Empty<IAttribute>();
                if (forceSSOne) {
                    attrs = attrs.Concat(ForceSelectionStepOne(evt, SelectNodeWithIndex(location)));
                } else {
                    attrs = attrs.Concat(FilterSelectionStepOne(evt, SelectNodeWithIndex(location)));
                }

                if (forceSSTwo) {
                    attrs = attrs.Concat(ForceSelectionStepTwo(evt, SelectNodeWithIndex(location),
                        SelectArchetype(order)));
                } else if (order != null) {
                    attrs = attrs.Concat(FilterSelectionStepTwo(evt, SelectNodeWithIndex(location),
                        SelectArchetype(order)));
                }
                return attrs;
            });

        /// <summary>
        /// Port variant of AssignOrders. Selection uses any entity of type Port rather than the
        /// location's index, while the validity check looks at orders on the port of the given
        /// location.
        /// </summary>
        protected SelectionFilter AssignOrderToPort(int round, IronNodeIndex location, ArchetypeID order,
            Func<bool> additionalValidCheck, bool forceSSOne = false, bool forceSSTwo = false) => new IronSelectionFilter(
            match, round, new[] { "IronCanis.match.actions.AssignOrders", "IronCanis.match.actions.ConfirmOrders" },
            () => OrderPlacedAtPort(location, not: true)() && additionalValidCheck(),
            evt => {
                IEnumerable<IAttribute> attrs = Array.Empty<IAttribute>();
                if (forceSSOne) {
                    attrs = attrs.Concat(ForceSelectionStepOne(evt, SelectPort()));
                } else {
                    attrs = attrs.Concat(FilterSelectionStepOne(evt, SelectPort()));
                }

                if (forceSSTwo) {
                    attrs = attrs.Concat(ForceSelectionStepTwo(evt, SelectPort(),
                        SelectArchetype(order)));
                } else if (order != null) {
                    attrs = attrs.Concat(FilterSelectionStepTwo(evt, SelectPort(),
                        SelectArchetype(order)));
                }
                return attrs;
            });

        /// <summary>
        /// Filters the Muster prompt to the button whose ID equals choice, through
        /// FilterCustomChoice.
        /// </summary>
        protected SelectionFilter Muster(int round, string choice, Func<bool> additionalValidCheck) =>
            new IronSelectionFilter(match, round,
                "IronCanis.match.actions.Muster".Only().ToArray(), additionalValidCheck,
                (NetworkMessageEvent evt) => FilterCustomChoice(evt, choice)
            );

        /// <summary>
        /// Steers the sea-muster prompt to the node with the given index as the second step,
        /// accepting any source.
        /// </summary>
        protected SelectionFilter MusterInSea(int round, IronNodeIndex index) =>
            new IronSelectionFilter(match, round,
                "IronCanis.match.actions.Muster.MusterInSeaChoice".Only().ToArray(), () => true,
                (NetworkMessageEvent evt) => FilterSelectionStepTwo(evt, TrueSelection(), SelectNodeWithIndex(index))
            );

        protected SelectionFilter MarchChoice(int round, IronNodeIndex index, Func<bool> additionalValidCheck) =>
            new IronSelectionFilter(match, round,
                "IronCanis.match.actions.ActionPhase.MarchChoice".Only().ToArray(),
                additionalValidCheck,
                (NetworkMessageEvent evt) => FilterSelectionStepTwo(evt, TrueSelection(), SelectNodeWithIndex(index))
            );

        /// <summary>
        /// Same as MarchChoice, but the second step picks the first port target rather than a
        /// specific node.
        /// </summary>
        protected SelectionFilter MarchChoiceFromPort(int round, Func<bool> additionalValidCheck) =>
            new IronSelectionFilter(match, round,
                "IronCanis.match.actions.ActionPhase.MarchChoice".Only().ToArray(),
                additionalValidCheck,
                (NetworkMessageEvent evt) => FilterSelectionStepTwo(evt, TrueSelection(), SelectPort())
            );

        /// <summary>
        /// Filters step one to a piece of ironType at the source, then step two to the destination
        /// node reachable from such a piece. Both attribute lists are concatenated, so either part
        /// may be empty independently.
        /// </summary>
        protected SelectionFilter MarchResolution(int round, IronTypes ironType, IronNodeIndex destination,
            IronNodeIndex source, Func<bool> additionalValidCheck) =>
            new IronSelectionFilter(match, round,
                new [] { "IronCanis.match.actions.MarchResolution", "IronCanis.match.actions.ConfirmMarch" }, additionalValidCheck,
                (NetworkMessageEvent evt) => FilterSelectionStepOne(evt, SelectType(ironType, source))
                    .Concat(FilterSelectionStepTwo(evt,
                        SelectType(ironType, source),
                        SelectNodeWithIndex(destination)))
            );

        /// <summary>
        /// Delegates to FilterSelectionMoveAll, which chooses the largest group of units that can
        /// reach the destination.
        /// </summary>
        protected SelectionFilter MarchAllResolution(int round, IronNodeIndex destination,
            Func<bool> additionalValidCheck) =>
            new IronSelectionFilter(match, round,
                new [] { "IronCanis.match.actions.MarchResolution", "IronCanis.match.actions.ConfirmMarch" }, additionalValidCheck,
                (NetworkMessageEvent evt) => FilterSelectionMoveAll(evt, SelectNodeWithIndex(destination))
            );

        protected SelectionFilter MarchResolutionDone(int round, Func<bool> additionalValidCheck) =>
            new IronSelectionFilter(match, round,
                new []{"IronCanis.match.actions.MarchResolution", "IronCanis.match.actions.ConfirmMarch"}, additionalValidCheck,
                (NetworkMessageEvent evt) => DoneSelection()
            );

        /// <summary>
        /// Emits FilterDone or, when forced, ForceDone on the confirm-orders prompt.
        /// </summary>
        protected SelectionFilter AssignOrdersDone(int round, Func<bool> additionalValidCheck, bool forced = false) =>
            new IronSelectionFilter(match, round, "IronCanis.match.actions.ConfirmOrders".Only().ToArray(),
                () => additionalValidCheck(),
                (NetworkMessageEvent evt) => !forced ? DoneSelection() : ForceDoneSelection()
            );

        protected SelectionFilter MusterAll(int round, IronNodeIndex placeToMuster, Func<bool> additionalValidCheck) => new IronSelectionFilter(
            match, round, "IronCanis.match.actions.MusterAll".Only().ToArray(), () => additionalValidCheck(),
            (NetworkMessageEvent evt) => FilterSelectionStepTwo(evt, TrueSelection(), SelectNodeWithIndex(placeToMuster)));

        protected SelectionFilter BidOnTrack(int round, Tracks track, int amount) => new IronSelectionFilter(
            match, round, $"IronCanis.match.actions.BidOnTrack{track}".Only().ToArray(), () => true,
            (NetworkMessageEvent evt) => FilterIntChoice(amount)
        );

        /// <summary>
        /// Bids the full power of the first non-AI player in turn order, measured as the number of
        /// children in that player's PowerPool. If every player is AI, nothing is emitted.
        /// </summary>
        protected SelectionFilter BidMaxOnTrack(int round, Tracks track) => new IronSelectionFilter(
            match, round, $"IronCanis.match.actions.BidOnTrack{track}".Only().ToArray(), () => true,
            (NetworkMessageEvent evt) => {
                foreach (IronPlayer player in ((IronMatch)match).TurnOrderedPlayers) {
                    if (!player.IsAI) {
                        return FilterIntChoice(player.PowerPool.Children.Count);
                    }
                }

                return Array.Empty<IAttribute>();
            }
        );

        /// <summary>
        /// TieBreakerSelection is passed directly as the attribute function, so the human is placed
        /// first in every tie group.
        /// </summary>
        protected SelectionFilter SkipTieBreaking(int round, Tracks track) => new IronSelectionFilter(
            match, round, $"IronCanis.match.actions.BreakTies{track}".Only().ToArray(), () => true, TieBreakerSelection);

        /// <summary>
        /// A missing additionalValidCheck counts as passing because of the null-conditional call
        /// with a fallback of true. doLeave is sent as the integer choice.
        /// </summary>
        protected SelectionFilter LeavePowerBehind(int round, int doLeave = 0, Func<bool> additionalValidCheck = null) =>
            new IronSelectionFilter(match, round,
                "IronCanis.match.actions.MarchResolution.DoYouWantToLeavePower".Only().ToArray(),
                () => additionalValidCheck?.Invoke() ?? true,
                (NetworkMessageEvent evt) => FilterIntChoice(doLeave)
            );
        
        /// <summary>
        /// Always filters the sword prompt to integer choice 0. The validity check defaults to true
        /// as in LeavePowerBehind.
        /// </summary>
        protected SelectionFilter UseValyrianBlade(int round, Func<bool> additionalValidCheck = null) =>
            new IronSelectionFilter(match, round,
                "IronCanis.match.actions.CombatResolution.UseSword".Only().ToArray(),
                () => additionalValidCheck?.Invoke() ?? true,
                (NetworkMessageEvent evt) => FilterIntChoice(0)
            );

        /// <summary>
        /// Selects the source node as step one and the destination node as the raid target in step
        /// two. The source predicate is reused to find the matching step-one entry for step two.
        /// </summary>
        protected SelectionFilter RaidChoice(int round, IronNodeIndex source, IronNodeIndex destination) =>
            new IronSelectionFilter(match, round,
                "IronCanis.match.actions.ActionPhase.RaidChoice".Only().ToArray(), () => true,
                (NetworkMessageEvent evt) => FilterSelectionStepOne(evt, SelectNodeWithIndex(source))
                    .Concat(FilterSelectionStepTwo(evt, SelectNodeWithIndex(source),
                        SelectNodeWithIndex(destination)))
            );
    }
}
