using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using Canis.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.ai;
using gamelib.IronCanis.entities;

namespace IronCanis.abilities
{
	/// <summary>
	/// Basic Ability that pertains to objective cards that have some interaction you can do
	/// to score VP.
	/// </summary>
	public abstract class IronObjectiveAbilityDefinition : IronAbilityDefinition
	{

		//- Constants


		//- Members


		//- Lifecycle

		/// <summary>
		/// Default IronObjectiveAbilityDefinition.
		/// </summary>
		public IronObjectiveAbilityDefinition(Match m, string name, PlayerEntity owningPlayer = null) : base(m, name, owningPlayer)
		{
			// Tags the ability as an objective score action. The serialization constructor does
			// not set this.
			Has(IronAttributes.HouseAbilityType, HouseCardAbilities.ObjectiveScoreAction);
		}

		/// <summary>
		/// Serialization Constructor
		/// </summary>
		public IronObjectiveAbilityDefinition(Canis.messages.SerializedEntity se, Match m, Canis.entities.Entity parent) : base(se, m, parent)
		{
		
		}
		
		//- Interface

		PlayerEntity GetPlayer()
		{
			// Walks three parent levels up to the owning player. Any missing level yields null
			// instead of throwing.
			return Parent?.Parent?.Parent?.OwningPlayer;
		}
		
		/// <summary>
		/// Get House that should be scored with VP.
		/// </summary>
		protected FamilyHouses GetOurHouse(Context context) 
		{
			// With no owning player, the house comes from the context target, so Target must be
			// set in that case.
			var player = GetPlayer();
			if(player == null)
				return context.Target.House();

			return player.House();
		}

		/// <inherit />
		public override IEnumerable<Action> Action(Match match, Context context)
		{
			// Houses outside the four cases keep 0 and score nothing. For example, a Stark owner
			// with AFFCStarkPoints of 2 yields one ModifyAttribute of Score by 2, aimed at the
			// player or else the context target.
			int houseValue = 0;
			
			// Get the value of the points to score
			switch(GetOurHouse(context)) 
			{
				case FamilyHouses.Arryn:
					// Requires at least two parent levels, because this path has no null guard.
					houseValue = Parent.Parent.GetAttributeValue(IronAttributes.AFFCArrynPoints, 0);
					break;
				case FamilyHouses.Baratheon:
					houseValue = Parent.Parent.GetAttributeValue(IronAttributes.AFFCBaratheonPoints, 0);
					break;
				case FamilyHouses.Lannister:
					houseValue = Parent.Parent.GetAttributeValue(IronAttributes.AFFCLannisterPoints, 0);
					break;
				case FamilyHouses.Stark:
					houseValue = Parent.Parent.GetAttributeValue(IronAttributes.AFFCStarkPoints, 0);
					break;
			} // switch
			
			// Score points
			if(houseValue > 0)
				yield return Targeting(new ModifyAttribute(IronAttributes.Score, houseValue, Match), GetPlayer() ?? context.Target);
		} // Action()
		
		/// <summary>
		/// Objectives override this to return true, and the base answers false.
		/// </summary>
		public virtual bool CloseToComplete() 
		{
			return false;
		}
	}
}
