// Stands in for the DryIoc package (not served): container rules, reuse kinds and the
// constructor selectors the SDK core configures its container with.
using System;
using System.Linq;
using System.Reflection;

namespace DryIoc
{
    /// <summary>
    /// What a registration does when the same service type is already registered in the same container.
    /// </summary>
    public enum IfAlreadyRegistered
    {
        /// <summary>Keeps the earlier registrations and adds this one; a single Resolve takes the last.</summary>
        AppendNotKeyed,

        /// <summary>Drops the earlier registrations of the service type.</summary>
        Replace
    }

    /// <summary>
    /// How long a created object lives.
    /// </summary>
    public interface IReuse
    {
        string Name { get; }
    }

    public static class Reuse
    {
        /// <summary>One object per container, created on first resolve and disposed with the container.</summary>
        public static readonly IReuse Singleton = new Kind("Singleton");

        /// <summary>A new object on every resolve.</summary>
        public static readonly IReuse Transient = new Kind("Transient");

        private sealed class Kind : IReuse
        {
            public Kind(string name) => Name = name;
            public string Name { get; }
            public override string ToString() => Name;
        }
    }

    /// <summary>
    /// Picks the constructor to build <paramref name="implementationType"/> with; <paramref name="canSupply"/>
    /// tells whether the container can give a value for a parameter.
    /// </summary>
    public delegate ConstructorInfo FactoryMethodSelector(Type implementationType, Func<ParameterInfo, bool> canSupply);

    public static class FactoryMethod
    {
        /// <summary>The single public constructor of the type.</summary>
        public static readonly FactoryMethodSelector Default = (type, canSupply) =>
        {
            var ctors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance);
            if (ctors.Length != 1)
            {
                throw new ContainerException(
                    $"{type} must have exactly one public constructor, it has {ctors.Length}.");
            }

            return ctors[0];
        };

        /// <summary>
        /// The constructor, public or not, with the most parameters the container can supply.
        /// </summary>
        public static readonly FactoryMethodSelector ConstructorWithResolvableArgumentsIncludingNonPublic =
            (type, canSupply) =>
            {
                var ctor = type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(c => c.GetParameters().All(canSupply))
                    .OrderByDescending(c => c.GetParameters().Length)
                    .FirstOrDefault();
                return ctor ?? throw new ContainerException(
                    $"{type} has no constructor whose arguments are all registered.");
            };
    }

    /// <summary>
    /// Immutable container settings; each With* call returns a changed copy.
    /// </summary>
    public sealed class Rules
    {
        public static readonly Rules Default =
            new Rules(FactoryMethod.Default, Reuse.Transient, false, IfAlreadyRegistered.AppendNotKeyed);

        private Rules(FactoryMethodSelector factoryMethod, IReuse defaultReuse, bool trackingDisposableTransients,
            IfAlreadyRegistered defaultIfAlreadyRegistered)
        {
            ConstructorSelector = factoryMethod;
            DefaultReuse = defaultReuse;
            TrackingDisposableTransients = trackingDisposableTransients;
            DefaultIfAlreadyRegistered = defaultIfAlreadyRegistered;
        }

        public FactoryMethodSelector ConstructorSelector { get; }

        /// <summary>The reuse of registrations that name none.</summary>
        public IReuse DefaultReuse { get; }

        /// <summary>Whether disposable transients are disposed with the container.</summary>
        public bool TrackingDisposableTransients { get; }

        public IfAlreadyRegistered DefaultIfAlreadyRegistered { get; }

        public Rules With(FactoryMethodSelector factoryMethod) =>
            new Rules(factoryMethod, DefaultReuse, TrackingDisposableTransients, DefaultIfAlreadyRegistered);

        public Rules WithTrackingDisposableTransients() =>
            new Rules(ConstructorSelector, DefaultReuse, true, DefaultIfAlreadyRegistered);

        public Rules WithDefaultReuse(IReuse reuse) =>
            new Rules(ConstructorSelector, reuse ?? Reuse.Transient, TrackingDisposableTransients, DefaultIfAlreadyRegistered);
    }

    public class ContainerException : InvalidOperationException
    {
        public ContainerException(string message) : base(message)
        {
        }
    }
}
