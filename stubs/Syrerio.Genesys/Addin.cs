// Stand-in for the host application's API (the desktop modelling host is not available): the add-in
// contract of the host (ribbon attribute, command and context), with the members the add-in uses.
using System;
using Syrerio.Genesys.Client;

namespace Syrerio.Genesys.Windows.Addin
{
    public enum RibbonButtonSize
    {
        Large,
        Small
    }

    /// <summary>Places a command on the host's ribbon.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ExportToRibbonAttribute : Attribute
    {
        public ExportToRibbonAttribute(string tabName, string groupName, RibbonButtonSize size)
        {
            TabName = tabName;
            GroupName = groupName;
            Size = size;
        }

        public string TabName { get; }
        public string GroupName { get; }
        public RibbonButtonSize Size { get; }
    }

    public interface IAddinContext
    {
        /// <summary>The open project, or null.</summary>
        IProject Project { get; }
    }

    public interface IAddinCommand
    {
        string Name { get; }
        string IconUriString { get; }
        bool CanExecute(IAddinContext context);
        object Execute(IAddinContext context);
    }

    public class AddinContext : IAddinContext
    {
        public AddinContext(IProject project)
        {
            Project = project;
        }

        public IProject Project { get; }
    }
}
