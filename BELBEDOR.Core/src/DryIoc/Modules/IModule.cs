/*
 * Contract for a unit that adds its own service registrations to a DryIoc container.
 */
using DryIoc;

namespace DryIoc.Modules
{
    public interface IModule
    {
        void Register(IRegistrator container);
    }
}
