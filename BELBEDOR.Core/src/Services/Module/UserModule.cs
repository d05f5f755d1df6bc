using System;
using DryIoc;
using DryIoc.Modules;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Transport;
using BELBEDOR.Core.Transport.Internal;
using BELBEDOR.Core.Transport.Internal.Items;
using BELBEDOR.Core.Transport.Internal.Refresh;

namespace BELBEDOR.Core.Services.Module
{
  /// <summary>
  /// Registers user-side services and picks the native items provider and updater from
  /// SharedOptions.
  /// </summary>
  internal class UserModule : IModule
  {
    private readonly SharedOptions _options;
    private readonly Lazy<ItemMapper> _itemMapper;

    public UserModule(SharedOptions options, Lazy<ItemMapper> itemMapper)
    {
      _options = Preconditions.CheckNotNull(options, "Argument can't be null");
      _itemMapper = Preconditions.CheckNotNull(itemMapper, "Argument can't be null");
    }

    public void Register(IRegistrator container)
    {
      container.Register<UsernameProvider>();

      container.Register<NativeItemsUpdaterWrapper>();
      // Both are registered as fixed instances chosen once, when the module registers.
      container.RegisterInstance(ProvideNativeItemsProviderV2());
      container.RegisterInstance(ProvideNativeItemsUpdater());
    }

    /// <summary>
    /// Precedence: a V2 updater from options wins, then a V1 updater wrapped to V2, and with
    /// neither the internal V2 updater is used.
    /// </summary>
    private NativeItemsUpdaterAdapter ProvideNativeItemsUpdater()
    {
      if (_options.NativeItemsUpdaterV2 != null)
      {
        return NativeItemsUpdaterFromV2(_options.NativeItemsUpdaterV2);
      }

      if (_options.NativeItemsUpdater == null)
      {
        return NativeItemsUpdaterFromV2(new InternalNativeItemsUpdaterV2());
      }
      else
      {
        return NativeItemsUpdaterFromV1(_options.NativeItemsUpdater);
      }
    }

    /// <summary>
    /// Adapts a V2 updater; after Handle runs, correlation ids are looked up from the same
    /// envelopes passed in.
    /// </summary>
    public NativeItemsUpdaterAdapter NativeItemsUpdaterFromV2(INativeItemsUpdaterV2 updaterV2)
    {
      return new NativeItemsUpdaterAdapter((RefreshOptions o, IItemRefreshSupport s, ItemEnvelopes e) =>
      {
        updaterV2.Handle(o, s, e);
        return new Func<ItemLocator, string>(e.GetCorrelationId);
      });
    }

    public NativeItemsUpdaterAdapter NativeItemsUpdaterFromV1(INativeItemsUpdater nativeItemsUpdater)
    {
      // The item mapper is only created here, so it is never built when a V2 updater is used.
      return new NativeItemsUpdaterAdapter(new NativeItemsUpdaterV1ToV2Wrapper(nativeItemsUpdater, _itemMapper.Value).Handle);
    }

    public INativeItemsProviderV2 NativeItemsProviderFromV1(INativeItemsProvider optionsNativeItemsProvider)
    {
      return new NativeItemsProviderV1ToV2Wrapper(optionsNativeItemsProvider);
    }

    /// <summary>
    /// Precedence: the V2 provider from options, then a wrapped V1 provider, else an empty provider
    /// so callers never get null.
    /// </summary>
    private INativeItemsProviderV2 ProvideNativeItemsProviderV2()
    {
      if (_options.NativeItemsProviderV2 != null)
      {
        return _options.NativeItemsProviderV2;
      }
      else if (_options.NativeItemsProvider != null)
      {
        return NativeItemsProviderFromV1(_options.NativeItemsProvider);
      }
      else
      {
        return new EmptyNativeItemsProvider();
      }
    }
  }
}
