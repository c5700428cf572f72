/*
 * Runs the Westeros phase as a lazily yielded sequence of actions. It announces the phase, fires a
 * per-turn event, records the top card of each present Westeros deck on the playmat, and replaces
 * Winter Is Coming cards by shuffling discards back into their pile. It then presents the cards in
 * order, handling the wildling track and a possible wildling attack once before the first card
 * resolves, and runs each card's inner ability when one exists. Finally it clears each card
 * attribute, discards every card and refills any deck left empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.entities;
using Canis.events;
using Canis.utils.ids;
using gamelib.IronCanis.match.actions;
using IronCanis;
using IronCanis.archetypes;
using cardArchs = IronCanis.archetypes.cardArchs;
using IronCanis.abilities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.match.entities;
using Canis.utils;
using PopupMovie = Canis.actions.PopupMovie;
using Action = Canis.actions.Action;

namespace IronCanis.match.actions
{
	public class WesterosPhase : Action
	{
		public WesterosPhase(Canis.Match match) :base(match)
		{}

		/// <summary>
		/// Null decks are dropped, so index i of the result is the i-th present deck rather than
		/// always deck i.
		/// </summary>
		IEnumerable<Entity> ActiveCardDecks(IronPlaymat ip){
			return new Entity[]{
				ip.WesterosPhaseOneDeck,
				ip.WesterosPhaseTwoDeck,
				ip.WesterosPhaseThreeDeck
			}.Where( a => a != null );
		}

		/// <summary>
		/// Takes the first child of each present deck as its active card; a deck with no children
		/// would throw here.
		/// </summary>
		List<Entity> GetActiveCards(){
			IronPlaymat ip = (IronPlaymat)Match.Playmat;
			return ActiveCardDecks(ip).Select( a => a.Children[0] ).ToList();
		}

		/// <summary>
		/// Does nothing unless some active card has one of the two winter archetypes. The second
		/// winter archetype uses the phase-two discard and attribute, and every other card falls
		/// back to the phase-one pair.
		/// </summary>
		IEnumerable<Action> WinterIsComingReplace(List<Entity> cards){
			IronPlaymat ip = (IronPlaymat)Match.Playmat;
			List<ArchetypeID> winterIds = new List<ArchetypeID>{
				cardArchs.WinterisComing.archID,
				cardArchs.WinterisComingTwo.archID
			};
			if(cards.Exists(card => winterIds.Contains(((ObjectAttributes)card).GetAttributeValue<ArchetypeID>(IronAttributes.ArchID, ArchetypeID.Empty)))){
				SequenceHelper sh = new SequenceHelper("ReplaceWinter", Match);
				yield return sh.Start();
				foreach( Entity card in cards ){
					ArchetypeID archId = ((ObjectAttributes)card).GetAttributeValue<ArchetypeID>(IronAttributes.ArchID, ArchetypeID.Empty);
					Entity ourDiscardToShuffleBack = ip.WesterosPhaseOneDiscard;
					AttributeDefinition<EntityID> activePileToSet = IronAttributes.WesterosCardPhaseOne;
					if(archId == cardArchs.WinterisComingTwo.archID){
						ourDiscardToShuffleBack = ip.WesterosPhaseTwoDiscard;
						activePileToSet = IronAttributes.WesterosCardPhaseTwo;
					}
					Entity parentPile = card.Parent;
					bool replaced = false;
					// Re-checks the top of the same pile after each shuffle and repeats until it
					// holds a non-winter card. Cards that are not on top of a winter pile skip the
					// loop and keep their attribute.
					while(winterIds.Contains(((ObjectAttributes)parentPile.Children.First()).GetAttributeValue<ArchetypeID>(IronAttributes.ArchID, ArchetypeID.Empty))){
						replaced = true;
						yield return new global::IronCanis.match.actions.ShuffleBackToPile(ourDiscardToShuffleBack, card.Parent, Match);
					}
					if( replaced ){
						Entity replacementCard = parentPile.Children[0];
						yield return new ChangeAttribute<EntityID>(activePileToSet, replacementCard.EntityID, Match).Targeting(ip);
					}
				}
				yield return sh.Stop();
			}
		}

		/// <summary>
		/// Maps card positions 0 to 2 to the three phase attributes; any other position gives null,
		/// which the caller skips.
		/// </summary>
		AttributeDefinition<EntityID> WesterosPhaseAttr(int i){
			switch(i){
			case 0:
				return IronAttributes.WesterosCardPhaseOne;
			case 1:
				return IronAttributes.WesterosCardPhaseTwo;
			case 2:
				return IronAttributes.WesterosCardPhaseThree;
			}
			return null;
		}

		/// <summary>
		/// Uses the same position mapping for tutorial draw events; positions beyond 2 get a no-op
		/// action so the caller can always yield a result.
		/// </summary>
		Action FireTutorialWesterosDrawEvent(int i, List<Entity> cards){
			IronMatch im = (IronMatch)Match;
			Entity card = cards[i];
			switch(i){
			case 0:
				return TutorialCampaignEventEmitter.WesterosDeckOneDraw(im, card);
			case 1:
				return TutorialCampaignEventEmitter.WesterosDeckTwoDraw(im, card);
			case 2:
				return TutorialCampaignEventEmitter.WesterosDeckThreeDraw(im, card);
			}
			return new NoopAction(im);
		}

		public override IEnumerable<Action> execute ()
		{
			IronPlaymat ip = (IronPlaymat)Match.Playmat;
			yield return AddTimeForAnimations.FromSeconds(2, Match);
			SequenceHelper popupPhaseName = new SequenceHelper("PhaseChange", Match);
			yield return popupPhaseName.Start();
			yield return new ChangeAttribute<int?>(IronAttributes.Phase, (int)IronPhases.Westeros, Match ).Targeting(ip);
			yield return popupPhaseName.Stop();
			// The sub-phase is 0 while cards are being set, 1 during the wildling step and 2 once
			// that step is done.
			yield return new ChangeAttribute<int?>(IronAttributes.ActionSubPhase, 0, Match );
			// OnTurn defaults to -1 when unset, which would give the event name "Westeros_-1".
			int onTurn = Match.Playmat.GetAttributeValue<int>(TCAttributes.OnTurn, -1);
			yield return ActionDecorators.Fire(new Event("Westeros_"+onTurn), Match);
			List<Entity> cards = GetActiveCards();
			for( int i = 0 ; i < cards.Count ; i++ ){
				AttributeDefinition<EntityID> attr = WesterosPhaseAttr(i);
				if( attr == null )
					continue; // future proof for more westeros cards
				yield return new ChangeAttribute<EntityID>(attr, cards[i].EntityID, Match ).Targeting(ip);
			}
			// Presentation index 0 comes before replacement, each card then gets i+1, and -1 at
			// the end ends the presentation.
			yield return new WesterosCardPresent(0, Match).Targeting(ip);
			foreach( Action s in WinterIsComingReplace(cards) ){
				yield return s;
			}
			// Re-read because winter replacement may have changed the top card of a deck.
			cards = GetActiveCards();
			bool firstCard = true;
			for( int i = 0 ; i < cards.Count ; i++ ){
				if( firstCard ){
					// Runs only on the first iteration but counts wildling icons across all active
					// cards. For example, two wildling cards with WildlingIndexInc of 2 raise the
					// index by 4.
					var Wildlings = cards.Where(a => ((ObjectAttributes)a).GetAttributeValue<bool>(IronAttributes.IsWildlingAttack, false)).ToArray();
					yield return new ChangeAttribute<int?>(IronAttributes.ActionSubPhase, 1, Match );
					if( Wildlings.Any()  ){
						yield return AddTimeForAnimations.FromSeconds(2, Match);
						SequenceHelper wildlingIncrement = new SequenceHelper("WildlingIncrement", Match);
						wildlingIncrement.Has(IronAttributes.TriggerIDs, Wildlings.Select( a => a.EntityID ).ToList());
						yield return wildlingIncrement.Start();
						int inc = ((IronMatchInitData)Match.matchInitData).WildlingIndexInc;
						yield return new ModifyAttribute(IronAttributes.WildlingIndex, inc * Wildlings.Length, Match).Targeting(ip);
						yield return new WesterosCardPresent(i+1, Match).Targeting(ip);
						yield return wildlingIncrement.Stop();
					} else
						yield return new WesterosCardPresent(i+1, Match).Targeting(ip);
					yield return TutorialCampaignEventEmitter.WildlingTrackIncrement((IronMatch)Match);
					// Clamps the index to the last entry of WildlingDefaultData. With 7 entries
					// and an index of 9, wildNum is 6.
					int wildNum = Math.Min(IronConstants.WildlingDefaultData.Count-1, ip.GetAttributeValue<int>(IronAttributes.WildlingIndex,0));
					if( Match.IsTutorial && wildNum >= 4 )
						yield return ActionDecorators.Fire(new Event("WildlingsAboutToAttack"), Match);
					// An attack happens when the table value is at least 12; if the attack ends
					// the game, the rest of the phase is abandoned.
					if( IronConstants.WildlingDefaultData[wildNum] >= 12 ){
						yield return new WildlingAttack(Match);
						if( Match.Playmat.GetAttributeValue<bool>(IronAttributes.GameOver, false) )
							yield break;
					}
					yield return new ChangeAttribute<int?>(IronAttributes.ActionSubPhase, 2, Match );
					firstCard = false;
				} else
					yield return new WesterosCardPresent(i+1, Match).Targeting(ip);
				yield return FireTutorialWesterosDrawEvent(i, cards);
				// The ability sits one level below the card's first child. First() throws if the
				// card itself has no children, while a missing grandchild just leaves the ability
				// null.
				Entity innerAbility = cards[i].Children.First()?.Children.FirstOrDefault();
				IronAbilityDefinition ability = innerAbility as IronAbilityDefinition;
				if( ability != null ){
					foreach( Action action in ability.Run(Match, context) ){
						yield return action;
					}
				}
				if( i == 0 )
					yield return TutorialCampaignEventEmitter.WesterosDeckOneResolved((IronMatch)Match, cards[i]);
			}
			// Cleanup uses the same position-to-deck mapping: it clears the attribute, moves the
			// card to its discard, and shuffles the discard back once the deck is empty.
			for( int i = 0 ; i < cards.Count ; i++ ){
				Entity pileToDiscardTo = ip.WesterosPhaseOneDiscard;
				Entity activeDeck = ip.WesterosPhaseOneDeck;
				AttributeDefinition<EntityID> activePileToSet = IronAttributes.WesterosCardPhaseOne;
				switch(i){
				case 1:
					pileToDiscardTo = ip.WesterosPhaseTwoDiscard;
					activeDeck = ip.WesterosPhaseTwoDeck;
					activePileToSet = IronAttributes.WesterosCardPhaseTwo;
					break;
				case 2:
					pileToDiscardTo = ip.WesterosPhaseThreeDiscard;
					activeDeck = ip.WesterosPhaseThreeDeck;
					activePileToSet = IronAttributes.WesterosCardPhaseThree;
					break;
				}
				yield return new ChangeAttribute<EntityID>(activePileToSet, EntityID.Empty, Match ).Targeting(ip);
				yield return new Move(pileToDiscardTo, Match, -1).Targeting(cards[i]);
				if( !activeDeck.Children.Any() )
					yield return new ShuffleBackToPile(pileToDiscardTo, activeDeck, Match);
			}
			yield return new WesterosCardPresent(-1, Match).Targeting(ip);
			yield return ActionDecorators.Fire(new Event("PostWesteros_"+onTurn), Match);
		}
	}
}
