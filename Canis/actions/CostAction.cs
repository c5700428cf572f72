/*
 * A cost is an action that can also say whether it can be paid in a context. Then joins two costs
 * that must both be payable, and AnyCostAction accepts when any one is.
 */
using System.Linq;
using Canis.context;

namespace Canis.actions
{
	/// <summary>A condition an ability needs met before it runs.</summary>
	public abstract class CostAction : Action
	{
		protected CostAction(Match m) : base(m) { }

		public abstract bool CanBePaid(Context context);

		/// <summary>Both this and next.</summary>
		public CostAction Then(CostAction next) => new BothCosts(this, next);

		class BothCosts : CostAction
		{
			readonly CostAction first, second;

			/// <summary>
			/// The pair takes the match of its first cost.
			/// </summary>
			public BothCosts(CostAction first, CostAction second) : base(first.Match)
			{
				this.first = first;
				this.second = second;
			}

			/// <summary>
			/// Short-circuits: when the first cost fails, the second is not asked.
			/// </summary>
			public override bool CanBePaid(Context context) => first.CanBePaid(context) && second.CanBePaid(context);
		}
	}

	public class NoCostAction : CostAction
	{
		public NoCostAction(Match m) : base(m) { }

		/// <summary>
		/// Always payable.
		/// </summary>
		public override bool CanBePaid(Context context) => true;
	}

	/// <summary>Any one of the costs.</summary>
	public class AnyCostAction : CostAction
	{
		readonly CostAction[] costs;

		public AnyCostAction(Match m, params CostAction[] costs) : base(m)
		{
			this.costs = costs;
		}

		/// <summary>
		/// Gives false for an empty list, because Any finds nothing.
		/// </summary>
		public override bool CanBePaid(Context context) => costs.Any(c => c.CanBePaid(context));
	}
}
