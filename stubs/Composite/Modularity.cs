// Stand-in for the Composite Application Library's module contracts and catalog, written from
// this project's callers.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Composite.Modularity
{
    public interface IModule
    {
        void Initialize();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ModuleAttribute : Attribute
    {
        public string ModuleName { get; set; }
    }

    /// <summary>
    /// A module known by name and by its assembly-qualified type name, so that non-public module
    /// classes can be listed.
    /// </summary>
    public class ModuleInfo
    {
        public ModuleInfo(string moduleName, string moduleType)
        {
            ModuleName = moduleName;
            ModuleType = moduleType;
        }

        public string ModuleName { get; private set; }

        public string ModuleType { get; private set; }
    }

    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<ModuleInfo> m_Modules = new List<ModuleInfo>();

        public IEnumerable<ModuleInfo> Modules
        {
            get { return m_Modules; }
        }

        public ModuleCatalog AddModule(string moduleName, string moduleType)
        {
            m_Modules.Add(new ModuleInfo(moduleName, moduleType));
            return this;
        }
    }
}
