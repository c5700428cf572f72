/*
 * Walks the players recorded on the playmat as simultaneous wildling losers, in ascending
 * IronThroneSpot order, and has each one discard from hand. A player with more than one card gets
 * a camera effect centered on their house, then picks a card to discard through
 * ChooseCardToDiscard, with the card at Parent.Parent as the source. A player with one card or
 * none gets a described "noCardToDiscard" sequence instead and keeps their hand. No cost is
 * charged.
 */
#pragma warning disable IDE1006
#pragma warning disable IDE0051
#pragma warning disable IDE0052
using System.Collections.Generic;
using System.Linq;

using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;

using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.entities;
using Canis.events;
using Canis.messages;
using Canis.messages.effect;
using Canis.json.events;
using System;
using Canis.utils.ids;
using Canis.utils.localization;
using Action = Canis.actions.Action;


namespace IronCanis.abilities.WesterosAbilities
{
    public class MassingontheMilkwaterAbility2 : IronAbilityDefinition
    {
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "MassingontheMilkwaterAbility2";

        public override AbilityID GetAbilityID()
        {
            return AbilityID;
        }

        public MassingontheMilkwaterAbility2(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
        {
        }

        public MassingontheMilkwaterAbility2(SerializedEntity se, Match m, Entity parent) : base(se, m, parent)
        {
        }

        public override IEnumerable<Action> GetInternalActions(Match match, Context context)
        {
            IronMatch MyMatch = Match as IronMatch;

            // A missing attribute defaults to an empty list, so no player is processed. Unset
            // IronThroneSpot counts as 0, so spots 2 and 0 are handled as 0 first, then 2.
            List<IronPlayer> simultaneousLosers = (Match.Playmat).GetAttributeValue(IronAttributes.SimultaneousWildlingLosers, new List<AccountID>()).Select(a => Match.GetPlayerEntity(a) as IronPlayer).OrderBy(a => a.GetAttributeValue(IronAttributes.IronThroneSpot, 0)).ToList();

			foreach (IronPlayer player in simultaneousLosers)
			{
				if (player.Hand.Children.Count > 1)
				{
					FamilyHouses house = player.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);
					// Sent before the choice, so the view centers on this player's house before
					// they pick.
					yield return ActionDecorators.Send(new EffectPlayed
					{ EffectMessage = new GeneralCenterCameraEffect{house=house} }, Match, true, false);

                    yield return new ChooseCardToDiscard(player: player, pile: player.Hand, prompt: "IronCanis.abilities.WesterosAbilities.MassingontheMilkwaterAbility2", m: Match, excludedCards: null, source: Parent.Parent);
                }
				else
				{
					// Covers both a one-card hand and an empty hand. Start and Stop with nothing
					// between them only present the description with the card name, player name
					// and ArchID.
					SequenceHelper sh = new SequenceHelper("DiscardCardsPerEffect", Match);

					var variables = new TextVariables()
						.WithObject("[card1]", Parent.Parent.GetAttribute(TCAttributes.Name).Value.ToString())
						.WithObject("[player]", player.GetAttribute(TCAttributes.Name).Value.ToString());

					var descriptionVariables = new LocalizableTextVariables("match.prompts.noCardToDiscard", variables);

					sh.Has(IronAttributes.Description, descriptionVariables);
					sh.Has(IronAttributes.ArchID, Parent.Parent.GetAttributeValue(IronAttributes.ArchID, ArchetypeID.Empty));
					yield return sh.Start();
					yield return sh.Stop();
				}
			}
		}

        public override CostAction Cost(Match match, Context context)
        {
            return new NoCostAction(match);
        }
    }
}
