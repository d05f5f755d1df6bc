/*
 * Closed set of strategy choices: each nested subclass's Create returns a new instance of one
 * RebaseStrategy, so callers can pick a strategy without constructing it.
 */
using BELBEDOR.Core.Rebase.Strategy;

namespace BELBEDOR.Core.Rebase
{
    public abstract class RebaseStrategyType
    {
        public class AcceptYours : RebaseStrategyType
        {
            public override RebaseStrategy Create()
            {
                return new AcceptYoursStrategy();
            }
        }

        public class AcceptTheirs : RebaseStrategyType
        {
            public override RebaseStrategy Create()
            {
                return new AcceptTheirsStrategy();
            }
        }

        public abstract RebaseStrategy Create();
    }
}
