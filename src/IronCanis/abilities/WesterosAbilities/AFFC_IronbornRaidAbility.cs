/*
 * Defines a no-cost ability that walks the match's players in turn order and lowers the score by
 * one for each player holding two or more scored objectives, never below zero. The actions are
 * produced lazily, so each player's score is read only when the enumeration reaches that player.
 */
namespace IronCanis.abilities.WesterosAbilities
{
    using System.Collections.Generic;

    using Canis.actions;
    using Canis.context;
    using Canis.entities;
    using Canis.utils.ids;

    using IronCanis.match;
    using IronCanis.match.entities;
    using IronCanis.data;
    using IronCanis.data.attributes;

    using Action = Canis.actions.Action;

    public class AFFC_IronbornRaidAbility : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();

        public static string AbilityName = "AFFC_IronbornRaidAbility";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public AFFC_IronbornRaidAbility(Canis.Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
            // do nothing
        }

        public AFFC_IronbornRaidAbility(Canis.messages.SerializedEntity se, Canis.Match m, Entity parent)
            : base(se, m, parent)
        {
            // do nothing
        }

        public override IEnumerable<Action> GetInternalActions(Canis.Match match, Context context)
        {
            IronMatch im = (IronMatch)this.Match;

            foreach (IronPlayer player in im.TurnOrderedPlayers)
            {
                // Players with fewer than two scored objectives get no action.
                if (player.ScoredObjectives.Children.Count >= 2)
                {
                    // Math.Max clamps at zero, so a score of 3 becomes 2 and a score of 0 stays 0.
                    // A missing Score attribute is read as 0.
                    int newScore = System.Math.Max(player.GetAttributeValue<int>(IronAttributes.Score, 0) - 1, 0);
                    yield return new Canis.actions.ChangeAttribute<int?>(IronAttributes.Score, newScore, this.Match).Targeting(player);
                }
            }
        }

        public override Canis.actions.CostAction Cost(Canis.Match match, Canis.context.Context context)
        {
            return new Canis.actions.NoCostAction(match);
        }
    }
}
