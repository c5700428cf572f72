/*
 * Builds the actions for this ability. A DrawCardsPerEffect sequence helper is filled with the
 * grandparent's archetype ID, the Stark house, a localized title and a prompt that names the
 * owning player. A ShuffleBackToPile action over that player's discard and hand is yielded between
 * the helper's Start and Stop actions. Finally, DiscardAfterPlay is set to false on the
 * grandparent entity, wrapped in Until with the CombatDone event. The actions are yielded lazily,
 * in the order written.
 */
namespace IronCanis.abilities.WesterosAbilities 
{
    using math = System.Math;

    using UnityEngine;

    using System;
    using System.Collections;
    using System.Collections.Generic;


    
    using Canis;
    using Canis.actions;
    using Action = Canis.actions.Action;
    using Canis.attributes;
    using Canis.entities;
    using Canis.entities.ai;
    using Canis.events;
    using Canis.json;
    using Canis.json.events;
    using Canis.messages;
    using Canis.messages.effect;
    using Canis.utils;
	using Canis.utils.ids;
    using Canis.utils.localization;
	
    using Canis.context;				 
using gamelib.IronCanis;
using IronCanis.abilities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;

    public class RooseBoltonAbility: IronAbilityDefinition 
    {
        /// <summary>
        /// Static ID that GetAbilityID returns, shared by every instance of this class.
        /// </summary>
        public static AbilityID AbilityID = new AbilityID();
        public static string AbilityName = "RooseBoltonAbility";

        #region Template

		public override AbilityID GetAbilityID()
			{ 
				return AbilityID; 
			}

        public RooseBoltonAbility(Match m, string name, PlayerEntity owningPlayer = null): base(m, name, owningPlayer) {}

        public RooseBoltonAbility(SerializedEntity se, Match m, Entity parent) : base(se, m, parent) {}

		
		public override IEnumerable<Action> GetInternalActions(Match match, Context context)
		{
            
			// The cast requires the grandparent's owning player to be an IronPlayer; any other
			// player type throws InvalidCastException here.
			IronPlayer player = (IronPlayer)Parent.Parent.OwningPlayer;

            var sh = new SequenceHelper(IronSequenceNames.DrawCardsPerEffect, Match);
            // If the grandparent has no ArchID, ArchetypeID.Empty is passed to the sequence
            // instead.
            sh.Has(IronAttributes.ArchID, Parent.Parent.GetAttributeValue(IronAttributes.ArchID, ArchetypeID.Empty));
            sh.Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Stark);
            sh.Has(IronAttributes.Description, new LocalizableText("roosebolton.title"));
            
            // The "[player]" placeholder in the prompt text is filled with the player's Name
            // attribute value.
            var text = new TextVariables().WithObject("[player]", player.GetAttribute<LocalizableText>(TCAttributes.Name).Value);
            sh.Has<LocalizableText>(IronAttributes.Description2, new LocalizableTextVariables("prompts.returnHouseCards", text));
            
            // Start and Stop bracket the shuffle, so the sequence covers exactly that one action.
            yield return sh.Start();
            yield return new ShuffleBackToPile(player.Discard, player.Hand, Match);
            yield return sh.Stop();

            // Targeting points the flag change at the grandparent, and Until ties it to the
            // CombatDone event.
            yield return ActionDecorators.Until(ActionDecorators.Targeting(new FlipBoolAttr(IronAttributes.DiscardAfterPlay, false, Match), Parent.Parent), new Event("CombatDone"));
        }
        
        public override AIChoice Evaluate(AIChoiceContext context)
        {
            return base.Evaluate(context);
        }

		#endregion
    }
}
