namespace Canis.actions
{
	/// <summary>Plays a movie on the client; nothing in the rules runs it.</summary>
	public class PopupMovie : Action
	{
		public PopupMovie(Match m) : base(m) { }
	}
}
