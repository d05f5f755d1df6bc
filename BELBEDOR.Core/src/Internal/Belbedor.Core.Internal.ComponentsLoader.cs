using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;

namespace BELBEDOR.Core.Internal
{
    public class ComponentsLoader
    {
        private readonly IEnumerable<string> _belbedorAssemblies;

        public ComponentsLoader()
        {
            // Files are matched by a lowercased name that must start with "belbedor.", so case
            // does not matter. Only the base directory is searched, not its subdirectories.
            _belbedorAssemblies = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll")
                                      .Where(x => Path.GetFileName(x).ToLower().StartsWith("belbedor."));

        }

        public List<E> LoadBelbedorTypes<E>() where E : class
        {
            // Each concrete type found is created with its parameterless constructor; a type
            // without one makes Activator throw.
            return GetBelbedorAssemblies()
                .SelectMany((x) => x.GetTypes())
                .Where((x) => x != null && !x.IsInterface && !x.IsAbstract)
                .Where((x) => typeof(E).IsAssignableFrom(x))
                .Select((x) => Activator.CreateInstance(x) as E)
                .Where((x) => x != null)
                .ToList();
        }

        private IEnumerable<Assembly> GetBelbedorAssemblies()
        {
            // Loading by assembly name gives the default load context, so each assembly is loaded
            // at most once however often this is called.
            return _belbedorAssemblies.Select((x) => Assembly.Load(AssemblyName.GetAssemblyName(x))).ToArray();
        }
    }
}
