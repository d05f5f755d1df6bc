/*
 * A container module whose Register step adds no registrations.
 */
using DryIoc.Modules;

namespace BELBEDOR.Core.Services.Module
{
    internal class CoreModule : IModule
    {
        public void Register(DryIoc.IRegistrator container)
        {

        }
    }
}
