/*
 * Lets callers swap individual shared services without touching the factory they customize. The
 * constructor takes over every resource of the copied factory, opens a child container beneath its
 * container and reads the SharedOptions registered there. Each With method registers a replacement
 * instance in that child and returns the same object, so the calls chain. Because
 * CreateChildContainer is overridden to branch off the child, containers built later through the
 * factory resolve these overrides instead of the parent's registrations.
 */
using DryIoc;
using BELBEDOR.Core.Transport;
using BELBEDOR.Core.Types;

namespace BELBEDOR.Core.Services
{
    public class CustomizedSharedServicesFactory : SharedServicesFactory
    {
        private readonly IContainer _customContainer;
        private SharedOptions _sharedOptions;

        internal CustomizedSharedServicesFactory(SharedServicesFactory copy) : base(copy)
        {
            // The explicit base call takes a child of the copied factory's root container; the
            // override below would dereference the still unassigned _customContainer.
            _customContainer = base.CreateChildContainer();
            // SharedOptions is resolved through the child from the parent's registration, so
            // customizing starts from the original options.
            _sharedOptions = _customContainer.Resolve<SharedOptions>();
        }

        public CustomizedSharedServicesFactory WithDataSourceType(DataSourceType dataSourceType)
        {
            // Replace lets a later call overwrite an earlier one instead of adding a second
            // registration.
            _customContainer.RegisterInstance(dataSourceType, ifAlreadyRegistered: IfAlreadyRegistered.Replace);
            return this;
        }

        public CustomizedSharedServicesFactory WithNativeItemsUpdater(INativeItemsUpdater nativeItemsUpdater)
        {
            // The with expression copies the stored options and changes one property, so
            // successive With calls accumulate on the latest copy.
            return ReRegisterOptions(_sharedOptions with { NativeItemsUpdater = nativeItemsUpdater });
        }

        public CustomizedSharedServicesFactory WithNativeItemsUpdater(INativeItemsUpdaterV2 nativeItemsUpdater)
        {
            return ReRegisterOptions(_sharedOptions with { NativeItemsUpdaterV2 = nativeItemsUpdater });
        }

        public CustomizedSharedServicesFactory WithReadinessService(IReadinessService readinessService)
        {
            _customContainer.RegisterInstance(readinessService, ifAlreadyRegistered: IfAlreadyRegistered.Replace);
            return this;
        }

        public CustomizedSharedServicesFactory WithNativeItemsProvider(INativeItemsProvider nativeItemsProvider)
        {
            return ReRegisterOptions(_sharedOptions with {NativeItemsProvider = nativeItemsProvider});
        }

        public CustomizedSharedServicesFactory WithNativeItemsProvider(INativeItemsProviderV2 nativeItemsProvider)
        {
            return ReRegisterOptions(_sharedOptions with {NativeItemsProviderV2 = nativeItemsProvider});
        }

        internal override IContainer CreateChildContainer()
        {
            return _customContainer.CreateChild();
        }

        private CustomizedSharedServicesFactory ReRegisterOptions(SharedOptions sharedOptions)
        {
            // Storing the copy is what lets the next With call build on this change instead of the
            // original options.
            this._sharedOptions = sharedOptions;
            _customContainer.RegisterInstance(_sharedOptions, ifAlreadyRegistered: IfAlreadyRegistered.Replace);

            return this;
        }
    }
}
