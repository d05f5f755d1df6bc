// Stands in for the DryIoc package (not served): Made.Of factory-method registrations, as in
// Made.Of(r => ServiceInfo.Of<TFactory>(), f => f.Method()).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace DryIoc
{
    /// <summary>
    /// Describes how a service is made when not by a constructor.
    /// </summary>
    public class Made
    {
        private Made()
        {
        }

        /// <summary>
        /// The service is made by resolving the factory named by <paramref name="getFactoryInfo"/> and
        /// evaluating <paramref name="getService"/> on it. When the expression is a method call on the factory,
        /// the method's parameters are resolved from the container.
        /// </summary>
        public static TypedMade<TService> Of<TFactory, TService>(
            Func<Request, ServiceInfo.Typed<TFactory>> getFactoryInfo,
            Expression<Func<TFactory, TService>> getService)
        {
            var call = getService.Body as MethodCallExpression;
            if (call != null && call.Object != getService.Parameters[0])
            {
                call = null;
            }

            var compiled = new Lazy<Func<TFactory, TService>>(getService.Compile);

            return new TypedMade<TService>((container, request, path) =>
            {
                var factory = container.Resolve(getFactoryInfo(request).ServiceType, path);
                if (call == null)
                {
                    return compiled.Value((TFactory)factory);
                }

                var args = call.Method.GetParameters()
                    .Select(p => container.Resolve(p.ParameterType, path)).ToArray();
                return Invoke(() => call.Method.Invoke(factory, args));
            });
        }

        /// <summary>
        /// Runs a reflection call and lets the called code's own exception through.
        /// </summary>
        internal static object Invoke(Func<object> reflectionCall)
        {
            try
            {
                return reflectionCall();
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public sealed class TypedMade<TService> : Made
        {
            internal TypedMade(Func<Container, Request, HashSet<Factory>, object> create) => Create = create;

            internal Func<Container, Request, HashSet<Factory>, object> Create { get; }
        }
    }

    /// <summary>
    /// Names the service a factory method is called on.
    /// </summary>
    public class ServiceInfo
    {
        private ServiceInfo(Type serviceType) => ServiceType = serviceType;

        public Type ServiceType { get; }

        public static Typed<TService> Of<TService>() => new Typed<TService>();

        public sealed class Typed<TService> : ServiceInfo
        {
            internal Typed() : base(typeof(TService))
            {
            }
        }
    }

    /// <summary>
    /// The service being resolved, as passed to a Made.Of factory selector.
    /// </summary>
    public sealed class Request
    {
        internal Request(Type serviceType) => ServiceType = serviceType;

        public Type ServiceType { get; }
    }
}
