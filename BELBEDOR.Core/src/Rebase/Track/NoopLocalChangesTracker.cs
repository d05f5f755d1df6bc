/*
 * Tracker that records nothing; Find returns its argument, so each item is its own override.
 */
using BELBEDOR.Core.Dto;

namespace BELBEDOR.Core.Rebase.Track
{
    public class NoopLocalChangesTracker : ILocalChangesTracker
    {
        public void TrackChange(Item local, Item merged)
        {
        }

        public Item Find(Item local)
        {
            return local;
        }
    }
}
