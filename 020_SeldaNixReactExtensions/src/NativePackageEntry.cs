using ReactNative.Modules.Core;

namespace SeldaNix.ReactExtensions
{
    /// <summary>
    /// Provides metadata which describes the implementation of a React Native
    /// native package as used in the ReactNative system.
    /// </summary>
    public sealed class NativePackageEntry
    {
        /// <summary>
        /// Only a name and a package instance are held here; neither is checked for null.
        /// </summary>
        public string PackageName { get; set; }
        public IReactPackage Package { get; set; }
    }
}
