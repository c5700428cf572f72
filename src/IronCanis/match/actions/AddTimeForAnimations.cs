/*
 * Adds an animation pause by increasing the playmat's PauseTimerAmount, and only does so in live
 * games. Instances come from the factories, which express the pause in milliseconds.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using IronCanis.data.attributes;
using IronCanis.match.entities;

namespace IronCanis.match.actions
{
  public class AddTimeForAnimations : Action
  {
    private readonly int _milliseconds;
    private AddTimeForAnimations(int milliseconds, Canis.Match m) : base(m)
    {
      _milliseconds = milliseconds;
    }

    public static AddTimeForAnimations FromSeconds(int seconds, Canis.Match m)
    {
      // For example, 2 seconds becomes 2000 ms.
      return new AddTimeForAnimations(seconds * 1000, m);
    }

    public static AddTimeForAnimations FromMillis(int milliseconds, Canis.Match m)
    {
      return new AddTimeForAnimations(milliseconds, m);
    }

    public override IEnumerable<Action> execute( )
    {
      // When there is no linked match object, the null-conditional yields false, and execute then
      // yields nothing.
      var isLiveGame = ((IronMatch)Match).AsmodeeMatch?.IsLiveGame ?? false;
      if( isLiveGame )
      {
        yield return new ModifyAttribute(IronAttributes.PauseTimerAmount, _milliseconds, Match)
          .Target(Match.Playmat);
      }
    }
  }
}
