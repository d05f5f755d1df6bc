// Does the desktop host's part in starting the add-in: opens a project, finds the ribbon command, runs it.
// Usage: dotnet build examples/AddinHost, then mono examples/AddinHost/bin/Debug/net48/AddinHost.exe (on Windows: AddinHost.exe)
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Syrerio.Genesys.Client.InMemory;
using Syrerio.Genesys.Common;
using Syrerio.Genesys.Windows.Addin;

namespace AddinHost
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            // The open project: a digital-thread package with a few requirements in it.
            var project = new InMemoryProject(Guid.NewGuid(), InMemorySchema.CreateDefault());
            var package = project.CreateEntity(project.GetFolder(EntityDefinitionConstants.DigitalThreadPackage), "Thread");
            foreach (var name in new[] { "Range", "Payload", "Endurance" })
            {
                var requirement = project.CreateEntity(project.GetFolder(EntityDefinitionConstants.Requirement), name);
                project.CreateRelationship(project.Schema.GetRelationDefinition(RelationDefinitionConstants.packages), package, requirement);
            }

            // The host loads the add-in and finds its command: the IAddinCommand class with [ExportToRibbon].
            var addin = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Syrerio.Addin.BELBEDOR.dll"));
            Type[] types;
            try { types = addin.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types; } // without WPF (Mono) its window types do not load
            var type = types.Single(t => t != null && t.IsDefined(typeof(ExportToRibbonAttribute)) && typeof(IAddinCommand).IsAssignableFrom(t));
            var command = (IAddinCommand)Activator.CreateInstance(type);
            Console.WriteLine($"Ribbon tab \"{type.GetCustomAttribute<ExportToRibbonAttribute>().TabName}\": {command.Name} ({type.FullName})");
            Console.WriteLine($"CanExecute without a project: {command.CanExecute(new AddinContext(null))}");
            var context = new AddinContext(project);
            Console.WriteLine($"CanExecute with the project open: {command.CanExecute(context)}");
            try
            {
                // Opens the wizard and returns when it closes.
                command.Execute(context);
            }
            catch (Exception e)
            {
                Console.WriteLine($"Execute could not open the wizard: {e.Message}");
            }
        }
    }
}
