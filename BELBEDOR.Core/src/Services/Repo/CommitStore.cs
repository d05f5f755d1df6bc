/*
 * Tracks commits per channel in two phases. Save records only a draft id. Get asks CommitService
 * whether that draft is committed; if it is, Get promotes it to the confirmed id and notifies
 * listeners. Both repositories share one Store but use separate bucket names, so a draft and a
 * confirmed id for the same channel never overwrite each other.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BELBEDOR.Core.Commit;
using BELBEDOR.Core.Rest;
using BELBEDOR.Persistence.KV;

namespace BELBEDOR.Core.Services.Repo
{
    public class CommitStore : ICommitStore
    {
        private readonly CommitKVRepository _commitRepo;
        private readonly CommitKVRepository _draftRepo;
        private readonly CommitService _commitService;
        private readonly List<IOnCommittedListener> _listeners = new List<IOnCommittedListener>();

        /// <param name="store">The store for storing commits</param>
        /// <param name="service">The commit service to check from production hub</param>
        /// <param name="listeners">The commit listeners</param>
        public CommitStore(Store store, CommitService service, IEnumerable<IOnCommittedListener> listeners)
        {
            _commitRepo = new CommitKVRepository(store, "__sdk/repository/commits");
            _draftRepo = new CommitKVRepository(store, "__sdk/repository/commits/drafts");
            _commitService = Preconditions.CheckNotNull(service, "Argument can't be null");
            // Each listener goes through AddListener, so a null element throws.
            foreach (var l in listeners)
            {
                AddListener(l);
            }
        }

        public async Task<string> Get(string channelId)
        {
            var draftCommit = _draftRepo.Get(channelId);
            if (draftCommit != null)
            {
                // Every Get makes this remote check while a draft exists. If the draft is not yet
                // committed, it stays pending and the older confirmed id is returned below.
                if (await _commitService.IsCommitted(channelId, draftCommit))
                {
                    // Used when the channel has no confirmed commit yet. For example, a first
                    // draft "c1" on channel "A" notifies ("A", "genesis", "c1").
                    var previousCommitId = _commitRepo.Get(channelId)?? "genesis";
                    
                    //finish committing
                    _commitRepo.Save(channelId, draftCommit);
                    // The confirmed id is saved before the draft is deleted. If the delete never
                    // happens, the next Get finds the draft and promotes it again.
                    _draftRepo.Delete(channelId);

                    // Listeners run synchronously after both writes. A throwing listener ends Get
                    // after the promotion is already stored.
                    NotifyListeners(channelId, previousCommitId, draftCommit);
                    
                    return draftCommit;
                }
            }
            
            return _commitRepo.Get(channelId);
        }

        public Task Save(string channelId, string commitId)
        {
            // Only the draft is written; Get returns this id only after the service confirms it.
            _draftRepo.Save(channelId, commitId);
            return Task.CompletedTask;
        }

        public Task Delete(string channelId)
        {
            // Clears both the pending and the confirmed id for the channel.
            _draftRepo.Delete(channelId);
            _commitRepo.Delete(channelId);
            return Task.CompletedTask;
        }

        public Task Truncate()
        {
            _draftRepo.Truncate();
            _commitRepo.Truncate();

            return Task.CompletedTask;
        }

        public void NotifyListeners(string channelId, string previousCommitId, string newCommitId)
        {
            // Listeners are called in the order they were added.
            foreach (var listener in _listeners)
            {
                listener.OnCommitted(channelId, previousCommitId, newCommitId);
            }
        }

        public void AddListener(IOnCommittedListener listener)
        {
            _listeners.Add(Preconditions.CheckNotNull(listener, "Argument can't be null"));
        }

        public CommitStore AddListeners(IEnumerable<IOnCommittedListener> listeners)
        {
            foreach (var l in listeners)
            {
                AddListener(l);
            }

            // Returns this store so calls can be chained.
            return this;
        }
    }
}
