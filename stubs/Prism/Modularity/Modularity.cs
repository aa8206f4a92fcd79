// Stand-in for Prism.Modularity (Prism library, not served by any registry): modules, the module
// catalog and its exception, as 010 and 014 use them. PrismApplication initializes the modules.
using System;
using System.Collections.Generic;
using Prism.Ioc;

namespace Prism.Modularity
{
    /// <summary>
    /// A module: registers its types, then is told that the container is ready.
    /// </summary>
    public interface IModule
    {
        /// <summary>
        /// Registers the module's types.
        /// </summary>
        void RegisterTypes(IContainerRegistry containerRegistry);

        /// <summary>
        /// Called after <see cref="RegisterTypes"/>.
        /// </summary>
        void OnInitialized(IContainerProvider containerProvider);
    }

    /// <summary>
    /// The modules an application loads, in the order added.
    /// </summary>
    public interface IModuleCatalog
    {
        /// <summary>
        /// Adds the module type <typeparamref name="T"/> under <paramref name="moduleName"/>.
        /// </summary>
        IModuleCatalog AddModule<T>(string moduleName) where T : IModule;

        /// <summary>
        /// The module types, in the order added.
        /// </summary>
        IEnumerable<Type> Modules { get; }
    }

    /// <summary>
    /// A list of module types.
    /// </summary>
    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<KeyValuePair<string, Type>> modules = new List<KeyValuePair<string, Type>>();

        /// <inheritdoc/>
        public IModuleCatalog AddModule<T>(string moduleName) where T : IModule
        {
            modules.Add(new KeyValuePair<string, Type>(moduleName, typeof(T)));
            return this;
        }

        /// <inheritdoc/>
        public IEnumerable<Type> Modules
        {
            get
            {
                foreach (KeyValuePair<string, Type> module in modules)
                {
                    yield return module.Value;
                }
            }
        }
    }

    /// <summary>
    /// Thrown when a module fails to initialize.
    /// </summary>
    public class ModuleInitializeException : Exception
    {
        /// <summary>
        /// Creates the exception with a message.
        /// </summary>
        public ModuleInitializeException(string message)
            : base(message)
        {
        }
    }
}
