// Stands in for the DryIoc package (not served): the registration and resolution calls the SDK core
// makes on IRegistrator, IContainer and IResolver.
using System;
using System.Linq;

namespace DryIoc
{
    public static class Registrator
    {
        /// <summary>
        /// Registers <typeparamref name="TService"/> built by its own constructor.
        /// </summary>
        public static void Register<TService>(this IRegistrator registrator, IReuse reuse = null,
            IfAlreadyRegistered? ifAlreadyRegistered = null) =>
            registrator.Register(Factory.OfConstructor(typeof(TService), reuse), typeof(TService), ifAlreadyRegistered);

        public static void Register<TService, TImplementation>(this IRegistrator registrator, IReuse reuse = null,
            IfAlreadyRegistered? ifAlreadyRegistered = null) where TImplementation : TService =>
            registrator.Register(Factory.OfConstructor(typeof(TImplementation), reuse), typeof(TService),
                ifAlreadyRegistered);

        /// <summary>
        /// Registers <typeparamref name="TService"/> made as <paramref name="made"/> says (Made.Of).
        /// </summary>
        public static void Register<TService>(this IRegistrator registrator, Made.TypedMade<TService> made,
            IReuse reuse = null, IfAlreadyRegistered? ifAlreadyRegistered = null) =>
            registrator.Register(Factory.OfMade(made.Create, reuse), typeof(TService), ifAlreadyRegistered);

        /// <summary>
        /// Registers the given object under its static type <typeparamref name="TService"/>; it is handed out as
        /// is and never disposed by the container.
        /// </summary>
        public static void RegisterInstance<TService>(this IRegistrator registrator, TService instance,
            IfAlreadyRegistered? ifAlreadyRegistered = null) =>
            registrator.Register(Factory.OfInstance(instance), typeof(TService), ifAlreadyRegistered);

        /// <summary>
        /// Resolving <typeparamref name="TService"/> gives what resolving <typeparamref name="TRegisteredService"/>
        /// gives, the same singleton included.
        /// </summary>
        public static void RegisterMapping<TService, TRegisteredService>(this IRegistrator registrator,
            IfAlreadyRegistered? ifAlreadyRegistered = null)
        {
            if (!typeof(TService).IsAssignableFrom(typeof(TRegisteredService)))
            {
                throw new ContainerException($"{typeof(TRegisteredService)} is not a {typeof(TService)}.");
            }

            registrator.Register(Factory.OfMapping(typeof(TRegisteredService)), typeof(TService), ifAlreadyRegistered);
        }

        /// <summary>
        /// One registration of <typeparamref name="TImplementation"/> under itself and each interface it
        /// implements outside the System namespaces, so all of them give the same singleton.
        /// </summary>
        public static void RegisterMany<TImplementation>(this IRegistrator registrator, IReuse reuse = null)
        {
            var implementationType = typeof(TImplementation);
            var factory = Factory.OfConstructor(implementationType, reuse);
            var serviceTypes = new[] { implementationType }.Concat(implementationType.GetInterfaces()
                .Where(i => !(i.Namespace ?? "").Split('.')[0].Equals("System", StringComparison.Ordinal)));
            foreach (var serviceType in serviceTypes)
            {
                registrator.Register(factory, serviceType, null);
            }
        }
    }

    public static class Resolver
    {
        public static TService Resolve<TService>(this IResolver resolver) =>
            (TService)resolver.Resolve(typeof(TService));
    }
}
