/*
 * Registers the module type, resolves it from the container, then lets the resolved module add its
 * own registrations.
 */
using DryIoc;
using DryIoc.Modules;

namespace DryIoc.Modules
{
    public static class Extensions
    {
        public static void RegisterModule<TModule>(this IContainer container)
            where TModule : IModule
        {
            container.Register<TModule>();
            var module = container.Resolve<TModule>();
            module.Register(container);
        }
    }

}
