/*
 * Offers the owner of a combat card a Replace or Pass choice, but only when that player has at
 * least two power tokens and at least two cards in hand. Replace removes two power tokens and lets
 * the player choose a house card of the same combat variety as the current card. It then moves the
 * current card to the player's discard. Pass does nothing. Evaluate only defers to the base class.
 */
namespace IronCanis.abilities.WesterosAbilities
{
    using System.Collections.Generic;

    using Canis.actions;
    using Canis.context;
    using Canis.context.targetpickers;
    using Canis.entities;
    using Canis.entities.ai;
    using Canis.utils.ids;
    using Canis.utils.localization;

    using IronCanis.match;
    using IronCanis.match.actions;
    using IronCanis.data;
    using IronCanis.data.attributes;

    using IronCanis.match.entities;

    public class AeronDamphairAbility : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "AeronDamphairAbility";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public AeronDamphairAbility(Canis.Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
            // do nothing
        }

        public AeronDamphairAbility(Canis.messages.SerializedEntity se, Canis.Match m, Entity parent)
            : base(se, m, parent)
        {
            // do nothing
        }
        
        public override IEnumerable<Action> GetInternalActions(Canis.Match match, Context context)
        {
            // The ability's parent's parent is used as the combat card; its owning player is the
            // one who pays and chooses.
            Entity parent = this.Parent.Parent;

            IronPlayer player = (IronPlayer)parent.OwningPlayer;

            // With fewer than two power tokens or fewer than two cards in hand, no choice is
            // offered and nothing is yielded.
            if (player.PowerPool.Children.Count >= 2 && player.Hand.Children.Count >= 2)
            {
                CombatInfo info = this.Match.Playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;

                // The variety is Attacking unless the card is the defending card recorded in
                // CombatInfo. The result is passed to ChooseHouseCard.
                CombatCardVariety variety = CombatCardVariety.Attacking;
                if (parent == info.GetDefendingCardEntity(match))
                {
                    variety = CombatCardVariety.Defending;
                }

                // ArchetypeID.Empty is used when the card has no ArchID attribute.
                ArchetypeID archID = this.Parent.Parent.GetAttributeValue<ArchetypeID>(IronAttributes.ArchID, ArchetypeID.Empty);

                // The first action is the Replace option and the second the Pass option, in the
                // same order as the two texts below.
                var choice = new IronCustomChoiceActions(
                    this.Match,
                    
                    new Canis.actions.ChainedAction(this.Match, 
                        new RemovePowerToken(this.Match, 2).Targeting(player),
                        new ChooseHouseCard(player, archID, variety, this.Match),
                        new Canis.actions.Move(player.Discard, match).Targeting(parent)
                    ),
                    
                    new Canis.actions.NoopAction(this.Match))
                .Targeting(
                    new SelectedCustomChoice(
                        this.Match,
                        new LocalizableText[] { new LocalizableText("AeronDamphairAbility.Replace"), new LocalizableText("AeronDamphairAbility.Pass") })
                    .WithPrompt("IronCanis.match.actions.AeronDamphairAbility")
                    .WithKind("AeronDamphairAbility"))
                .WithContext(player);

                yield return new SelectionAction(player, choice, "IronCanis.match.actions.OpponentAeronDamphairAbility", this.Match);
            }
        }

        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }
    }
}
