/*
 * Registers the commit store, its committed-items listener and the factories for item stores and
 * envelope stores.
 */
using BELBEDOR.Core.Transport.Internal.Refresh.Store;
using BELBEDOR.Core.Transport.Internal.Items.Store.Envelope;
using BELBEDOR.Core.Transport.Internal.Items.Store.Item;
using DryIoc;
using DryIoc.Modules;
using BELBEDOR.Core.Commit;
using BELBEDOR.Core.Services.Repo;

namespace BELBEDOR.Core.Services.Module
{
    public class StoreModule : IModule
    {
        public void Register(IRegistrator container)
        {
            container.Register<ICommitStore, CommitStore>();
            // CommitStore's constructor takes an IEnumerable of IOnCommittedListener.
            // CommittedItemsPromoter, registered here, is therefore among the listeners it is
            // given.
            container.Register<IOnCommittedListener,CommittedItemsPromoter>();
            container.Register<ReadOnlyItemStoreFactory>();
            container.Register<WriteOnlyItemStoreFactory>();
            container.Register<EnvelopeStoreFactory>();
            container.Register<ItemEnvelopesFactory>();
        }
    }
}
