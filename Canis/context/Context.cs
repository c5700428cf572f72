using Canis.entities;

namespace Canis.context
{
	/// <summary>Who acts (Source) and on what (the target: an entity or a picked value).</summary>
	public class Context
	{
		readonly object target;

		public Entity Source { get; }
		public Entity Target => target as Entity;

		public Context(Entity e) : this(e, e) { }

		Context(Entity source, object target)
		{
			Source = source;
			this.target = target;
		}

		public T GetTarget<T>() => target is T t ? t : default;

		internal Context WithTarget(object newTarget) => new Context(Source, newTarget);
	}
}
