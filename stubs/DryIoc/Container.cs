// Stands in for the DryIoc package (not served): the container, its interfaces and child containers,
// with constructor injection, Lazy<T> and IEnumerable<T> arguments, singletons and tracked disposables.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DryIoc
{
    public interface IResolver
    {
        /// <summary>
        /// Returns the service registered last for the type in this container or, when it has none, in the
        /// nearest parent that has; Lazy&lt;T&gt; and IEnumerable&lt;T&gt; are made for registered T, and the
        /// container gives itself for IResolver, IRegistrator and IContainer.
        /// </summary>
        object Resolve(Type serviceType);
    }

    public interface IRegistrator
    {
        void Register(Factory factory, Type serviceType, IfAlreadyRegistered? ifAlreadyRegistered);
    }

    public interface IContainer : IRegistrator, IResolver, IDisposable
    {
        Rules Rules { get; }

        /// <summary>
        /// A container that sees this one's registrations and the singletons it has already made; what is
        /// registered or made in the child stays there. With <paramref name="withDisposables"/> the child
        /// also disposes what this container tracks so far.
        /// </summary>
        IContainer CreateChild(IfAlreadyRegistered? newIfAlreadyRegistered = null, Rules newRules = null,
            bool withDisposables = false);
    }

    /// <summary>
    /// How one registration gives its service.
    /// </summary>
    public sealed class Factory
    {
        private Factory(Func<Container, Request, HashSet<Factory>, object> create, IReuse reuse, bool madeByContainer)
        {
            Create = create;
            Reuse = reuse;
            MadeByContainer = madeByContainer;
        }

        internal Func<Container, Request, HashSet<Factory>, object> Create { get; }

        /// <summary>Null until registered, then the container's default when none was named.</summary>
        internal IReuse Reuse { get; set; }

        /// <summary>False for given instances and mappings: the container neither reuses nor disposes those.</summary>
        internal bool MadeByContainer { get; }

        internal static Factory OfConstructor(Type implementationType, IReuse reuse)
        {
            if (implementationType.IsAbstract || implementationType.IsInterface)
            {
                throw new ContainerException($"{implementationType} can't be built: register an implementation.");
            }

            return new Factory((c, _, path) => c.Construct(implementationType, path), reuse, true);
        }

        internal static Factory OfMade(Func<Container, Request, HashSet<Factory>, object> create, IReuse reuse) =>
            new Factory(create, reuse, true);

        internal static Factory OfInstance(object instance) => new Factory((_, _, _) => instance, null, false);

        internal static Factory OfMapping(Type registeredType) =>
            new Factory((c, _, path) => c.Resolve(registeredType, path), null, false);
    }

    public sealed class Container : IContainer
    {
        private static readonly MethodInfo CreateLazyMethod =
            typeof(Container).GetMethod(nameof(CreateLazy), BindingFlags.NonPublic | BindingFlags.Instance);

        private readonly Container _parent;

        // One lock for a container and all its children, so a singleton is made once.
        private readonly object _sync;
        private readonly Dictionary<Type, List<Factory>> _registry = new Dictionary<Type, List<Factory>>();
        private readonly Dictionary<Factory, object> _singletons = new Dictionary<Factory, object>();
        private readonly List<IDisposable> _disposables = new List<IDisposable>();
        private bool _disposed;

        public Container(Func<Rules, Rules> configure = null)
            : this(null, configure == null ? Rules.Default : configure(Rules.Default), false)
        {
        }

        private Container(Container parent, Rules rules, bool withDisposables)
        {
            _parent = parent;
            _sync = parent?._sync ?? new object();
            Rules = rules;
            if (withDisposables)
            {
                lock (_sync)
                {
                    _disposables.AddRange(parent._disposables);
                }
            }
        }

        public Rules Rules { get; }

        public IContainer CreateChild(IfAlreadyRegistered? newIfAlreadyRegistered = null, Rules newRules = null,
            bool withDisposables = false)
        {
            return new Container(this, newRules ?? Rules, withDisposables);
        }

        public void Register(Factory factory, Type serviceType, IfAlreadyRegistered? ifAlreadyRegistered)
        {
            lock (_sync)
            {
                if (factory.MadeByContainer && factory.Reuse == null)
                {
                    factory.Reuse = Rules.DefaultReuse;
                }

                if (!_registry.TryGetValue(serviceType, out var factories))
                {
                    _registry.Add(serviceType, factories = new List<Factory>());
                }

                if ((ifAlreadyRegistered ?? Rules.DefaultIfAlreadyRegistered) == IfAlreadyRegistered.Replace)
                {
                    factories.Clear();
                }

                factories.Add(factory);
            }
        }

        public object Resolve(Type serviceType)
        {
            lock (_sync)
            {
                if (_disposed)
                {
                    throw new ContainerException("The container is disposed.");
                }

                return Resolve(serviceType, new HashSet<Factory>());
            }
        }

        /// <summary>
        /// <paramref name="path"/> holds the registrations being made on this call chain, to report cycles.
        /// </summary>
        internal object Resolve(Type serviceType, HashSet<Factory> path)
        {
            var factories = FindFactories(serviceType);
            if (factories != null)
            {
                return Get(factories[factories.Count - 1], serviceType, path);
            }

            if (IsSelf(serviceType))
            {
                return this;
            }

            if (serviceType.IsGenericType)
            {
                var definition = serviceType.GetGenericTypeDefinition();
                var argument = serviceType.GetGenericArguments()[0];
                if (definition == typeof(Lazy<>) && CanResolve(argument))
                {
                    return CreateLazyMethod.MakeGenericMethod(argument).Invoke(this, null);
                }

                if (definition == typeof(IEnumerable<>))
                {
                    var all = FindFactories(argument) ?? new List<Factory>();
                    var services = Array.CreateInstance(argument, all.Count);
                    for (var i = 0; i < all.Count; i++)
                    {
                        services.SetValue(Get(all[i], argument, path), i);
                    }

                    return services;
                }
            }

            throw new ContainerException($"Unable to resolve {serviceType}: it is not registered.");
        }

        /// <summary>
        /// Builds <paramref name="implementationType"/> with the constructor the rules pick; a parameter the
        /// container can't supply but which has a default value gets that value.
        /// </summary>
        internal object Construct(Type implementationType, HashSet<Factory> path)
        {
            var ctor = Rules.ConstructorSelector(implementationType, p => p.IsOptional || CanResolve(p.ParameterType));
            var args = ctor.GetParameters()
                .Select(p => p.IsOptional && !CanResolve(p.ParameterType) ? p.DefaultValue : Resolve(p.ParameterType, path))
                .ToArray();
            return Made.Invoke(() => ctor.Invoke(args));
        }

        public void Dispose()
        {
            IDisposable[] tracked;
            lock (_sync)
            {
                if (_disposed)
                {
                    return;
                }

                _disposed = true;
                tracked = _disposables.ToArray();
                _disposables.Clear();
                _singletons.Clear();
            }

            // Last made first, so an object is disposed before what it was built from.
            for (var i = tracked.Length - 1; i >= 0; i--)
            {
                tracked[i].Dispose();
            }
        }

        /// <summary>
        /// The resolving container itself is given for its own interfaces.
        /// </summary>
        private static bool IsSelf(Type serviceType) =>
            serviceType == typeof(IResolver) || serviceType == typeof(IRegistrator) || serviceType == typeof(IContainer);

        private Lazy<T> CreateLazy<T>() => new Lazy<T>(() => (T)Resolve(typeof(T)));

        private bool CanResolve(Type serviceType)
        {
            if (FindFactories(serviceType) != null || IsSelf(serviceType))
            {
                return true;
            }

            if (!serviceType.IsGenericType)
            {
                return false;
            }

            var definition = serviceType.GetGenericTypeDefinition();
            return definition == typeof(IEnumerable<>)
                   || definition == typeof(Lazy<>) && CanResolve(serviceType.GetGenericArguments()[0]);
        }

        /// <summary>
        /// The registrations of the nearest container, this one first, that has any for the type.
        /// </summary>
        private List<Factory> FindFactories(Type serviceType)
        {
            for (var container = this; container != null; container = container._parent)
            {
                if (container._registry.TryGetValue(serviceType, out var factories) && factories.Count > 0)
                {
                    return factories;
                }
            }

            return null;
        }

        private object Get(Factory factory, Type serviceType, HashSet<Factory> path)
        {
            var singleton = factory.MadeByContainer && factory.Reuse == Reuse.Singleton;
            if (singleton)
            {
                for (var container = this; container != null; container = container._parent)
                {
                    if (container._singletons.TryGetValue(factory, out var existing))
                    {
                        return existing;
                    }
                }
            }

            if (!path.Add(factory))
            {
                throw new ContainerException($"Recursive dependency while resolving {serviceType}.");
            }

            object service;
            try
            {
                service = factory.Create(this, new Request(serviceType), path);
            }
            finally
            {
                path.Remove(factory);
            }

            if (!factory.MadeByContainer)
            {
                return service;
            }

            if (singleton)
            {
                _singletons[factory] = service;
            }

            // A factory method may hand back an object already tracked; it is disposed once.
            if (service is IDisposable disposable && (singleton || Rules.TrackingDisposableTransients)
                                                  && !_disposables.Contains(disposable))
            {
                _disposables.Add(disposable);
            }

            return service;
        }
    }
}
