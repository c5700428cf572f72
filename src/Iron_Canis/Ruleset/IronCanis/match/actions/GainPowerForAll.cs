using Canis;
using Canis.actions;

namespace IronCanis.match.actions
{
    public class GainPowerForAll : Action
    {
        private readonly bool runPowerEffect;

        public GainPowerForAll(Match m, bool runPowerEffect = false) : base(m)
        {
            this.runPowerEffect = runPowerEffect;
        }
    }
}
