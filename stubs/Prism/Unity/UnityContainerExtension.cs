// Stand-in for Prism.Unity's container extension (Prism library, not served by any registry): the
// Prism.Ioc faces handed on to the served Unity container.
using System;
using Prism.Ioc;
using Unity;

namespace Prism.Unity
{
    /// <summary>
    /// Registers in and resolves from a <see cref="IUnityContainer"/>.
    /// </summary>
    public class UnityContainerExtension : IContainerRegistry, IContainerProvider
    {
        /// <summary>
        /// The Unity container behind this extension.
        /// </summary>
        public IUnityContainer Instance { get; } = new UnityContainer();

        /// <inheritdoc/>
        public IContainerRegistry RegisterInstance<TInterface>(TInterface instance)
        {
            Instance.RegisterInstance<TInterface>(instance);
            return this;
        }

        /// <inheritdoc/>
        public IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom
        {
            Instance.RegisterSingleton<TFrom, TTo>();
            return this;
        }

        /// <inheritdoc/>
        public T Resolve<T>() => Instance.Resolve<T>();

        /// <summary>
        /// Resolves <paramref name="type"/>.
        /// </summary>
        public object Resolve(Type type) => Instance.Resolve(type);
    }
}
