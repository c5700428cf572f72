/*
 * Checks an inbound selection message against a fixed turn, a whitelist of prompt IDs and a
 * caller-supplied predicate, and supplies attributes for matching messages through a
 * caller-supplied function. Every setting is fixed at construction, and IsValid reads only the
 * playmat's OnTurn attribute and the message, so one instance can be tested against many messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.entities;
using Canis.json.events;
using Networking.selection.messages;
using Networking.selection.messages.outgoing;
using Utils;
using IronCanis.networking.messages;

namespace IronCanis.match {
    /// <summary>
    /// This filter is used to see if a custom selection is valid or if the selection should be dropped.
    /// </summary>
    public class IronSelectionFilter : SelectionFilter
    {
        /// <summary>
        /// A value of -1 makes the filter match on any turn.
        /// </summary>
        private readonly int turn;
        private readonly string[] prompts;
        private readonly Match match;
        private readonly Func<bool> isValid;
        private readonly GetAttrsFunc attrs;

        public IronSelectionFilter(Match m, int turn, string[] prompts, Func<bool> isValid, GetAttrsFunc attrs)
        {
            this.match = m;
            this.turn = turn;
            this.prompts = prompts;
            this.isValid = isValid;
            this.attrs = attrs;
        }

        public override bool IsValid(NetworkMessageEvent evt)
        {
            // Falls back to 0 when the playmat has no OnTurn value.
            var onTurn = match.Playmat.GetAttributeValue(TCAttributes.OnTurn, 0);
            // Messages of other types, or ones with no prompt, give an empty ID, which matches
            // only if prompts itself holds an empty string.
            var prompt = evt switch
            {
                SelectionWithTargetsRequired msg => msg.Prompt?.ID ?? string.Empty,
                CustomChoiceRequired msg => msg.Prompt?.ID ?? string.Empty,
                IntChoiceRequired msg => msg.Prompt?.ID ?? string.Empty,
                ReorderTargetsRequired msg => msg.Prompt?.ID ?? string.Empty,
                MoveSelectionRequired msg => msg.Prompt?.ID ?? string.Empty,
                _ => ""
            };
            // The && chain short-circuits, so isValid runs only after both the turn and prompt
            // checks pass.
            return (onTurn == turn || turn == -1)
                && prompts.Contains(prompt)
                && isValid();
        }

        public override IEnumerable<IAttribute> GetAttributes(NetworkMessageEvent evt)
        {
            return attrs(evt);
        }
    }
}
