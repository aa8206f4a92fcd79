// Stand-in for Prism.Ioc (Prism library, not served by any registry): the registration and resolving
// faces of the container, as 010 and 014 call them. UnityContainerExtension implements both.
namespace Prism.Ioc
{
    /// <summary>
    /// Registers types and instances in the container.
    /// </summary>
    public interface IContainerRegistry
    {
        /// <summary>
        /// Registers <paramref name="instance"/> as the single <typeparamref name="TInterface"/>.
        /// </summary>
        IContainerRegistry RegisterInstance<TInterface>(TInterface instance);

        /// <summary>
        /// Maps <typeparamref name="TFrom"/> to one shared <typeparamref name="TTo"/>, built on first resolve.
        /// </summary>
        IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom;
    }

    /// <summary>
    /// Resolves registered types.
    /// </summary>
    public interface IContainerProvider
    {
        /// <summary>
        /// Resolves a <typeparamref name="T"/>, building it and its constructor's dependencies.
        /// </summary>
        T Resolve<T>();
    }
}
