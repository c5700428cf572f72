/*
 * During a combat, offers the owner of this ability's card the chance to act against the opposing
 * combat card, or to pass. GetInternalActions reads the CombatInfo attribute from the playmat.
 * From it, it works out which side the opponent is on and which card is theirs. It then yields a
 * SelectionAction whose replace option is either ChooseHouseCard, or a direct write that empties
 * the opponent's card slot.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.context.targetpickers;
using Canis.entities;
using Canis.entities.ai;
using Canis.events;
using Canis.messages;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;

namespace IronCanis.abilities.WesterosAbilities
{
    public class TyrionLannisterAbility: IronAbilityDefinition
    {
        /// <summary>
        /// Hides the base AbilityID with new, so GetAbilityID returns this class's own ID.
        /// </summary>
        public static new Canis.utils.ids.AbilityID AbilityID = new Canis.utils.ids.AbilityID();
        public static string AbilityName = "TyrionLannisterAbility";
        public override Canis.utils.ids.AbilityID GetAbilityID()
        {
            return TyrionLannisterAbility.AbilityID;
        }

        public TyrionLannisterAbility(Match m, string name, PlayerEntity owningPlayer = null):base(m, name, owningPlayer)
        {

        }

        public TyrionLannisterAbility(SerializedEntity se, Match m, Entity parent):base(se, m, parent)
        {

        }
        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            // Parent.Parent is the card entity that holds this ability, and its owning player is
            // the one offered the choice.
            IronPlayer ourPlayer = (IronPlayer)this.Parent.Parent.OwningPlayer;
            IronPlaymat playmat = (IronPlaymat)this.Match.Playmat;
            CombatInfo currentCombat = playmat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
            IronPlayer targetPlayer = (IronPlayer)this.Match.GetPlayerEntity(currentCombat.Attacker);
            // Defaults assume this card is the defender's, so the attacker and the attacking card
            // are targeted. The if below flips all three values when this card is the attacking
            // card.
            CombatCardVariety cardVarietyToChange = CombatCardVariety.Attacking;
            Canis.utils.ids.ArchetypeID archIDToFind = currentCombat.GetAttackingCardEntity(match).GetAttributeValue<Canis.utils.ids.ArchetypeID>(IronAttributes.ArchID, Canis.utils.ids.ArchetypeID.Empty);
            // Example: if the attacking card holds this ability, the target becomes the defender,
            // the slot becomes Defending, and archIDToFind becomes the defending card's ArchID.
            // Otherwise the three defaults stand.
            if(this.Parent.Parent == currentCombat.GetAttackingCardEntity(match))
            {
                targetPlayer = (IronPlayer)this.Match.GetPlayerEntity(currentCombat.Defender);
                cardVarietyToChange = CombatCardVariety.Defending;
                archIDToFind = currentCombat.GetDefendingCardEntity(match).GetAttributeValue<Canis.utils.ids.ArchetypeID>(IronAttributes.ArchID, Canis.utils.ids.ArchetypeID.Empty);
            }
            Action chooseHouse = new ChooseHouseCard(targetPlayer, archIDToFind, cardVarietyToChange, this.Match);
            // When the target's hand has exactly one child, the ChooseHouseCard action is dropped.
            // The chosen slot in CombatInfo is instead set to the playmat's EmptyHouseCard ID.
            if(targetPlayer.Hand.Children.Count == 1)
            {
                // These assignments edit the CombatInfo object read from the playmat above. The
                // ChangeAttribute built below carries that same edited object back as the
                // attribute value.
                switch(cardVarietyToChange)
                {
                    case CombatCardVariety.Attacking:
                        currentCombat.AttackingCard = playmat.EmptyHouseCard.EntityID;
                        break;
                    case CombatCardVariety.Defending:
                        currentCombat.DefendingCard = playmat.EmptyHouseCard.EntityID;
                        break;
                }
                chooseHouse = new ChangeAttribute<CombatInfo>(IronAttributes.CombatInfo, currentCombat, this.Match).Targeting(playmat);
            }
            // The replace action and the noop line up in order with the Replace and Pass labels.
            // WithKind tags the choice with this ability's name.
            var choices = new IronCustomChoiceActions(this.Match, chooseHouse, new NoopAction(this.Match)).Targeting(
                new SelectedCustomChoice(this.Match,
                new LocalizableText("TyrionLannisterAbility.Replace"),
                new LocalizableText("TyrionLannisterAbility.Pass"))
                .WithPrompt("IronCanis.match.actions.TyrionLannisterAbility")
                .WithKind("TyrionLannisterAbility")).WithContext(ourPlayer);
            // The chooser is this card's owner, not targetPlayer. The second key is the
            // opposing-side prompt.
            yield return new SelectionAction(ourPlayer, choices, "IronCanis.match.actions.OpposingTyrionLannisterAbility", this.Match);
        }
        
        /// <summary>
        /// Adds nothing of its own. The AI evaluation is whatever the base class returns.
        /// </summary>
        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }
    }
}
