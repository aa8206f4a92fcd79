using System;
using SeldaNix.Spaces.React.Loader;
using SeldaNix.ReactExtensions.Abstract;
using ReactNative.Bridge;

namespace SeldaNix.Spaces.React
{
    /// <summary>
    /// A module that allows JS to import the Spaces React Native Component
    /// </summary>
    public sealed class SeldaNixSpacesReactModule : ReactNativeModuleEx
    {
        /// <summary>
        /// Instantiates the <see cref="SeldaNixSpacesReactModule"/>.
        /// </summary>
        public SeldaNixSpacesReactModule(ReactContext reactContext)
            : base(reactContext)
        {
        }

        /// <summary>
        /// The native module name.
        /// </summary>
        public override string Name
        {
            // JS finds the module by this exact string, so renaming it breaks every import of the
            // component.
            get
            {
                return "SeldaNixSpacesNativeComponent";
            }
        }

        /// <summary>
        /// JS calls the method by its C# name, so this lowercase casing is part of the interface.
        /// Each call checks the disk again.
        /// </summary>
        [ReactMethod]
        public void isInstalled(IPromise promise)
        {
            // A null promise throws here instead of resolving, so no answer reaches JS.
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            promise.Resolve(SeldaNixSpacesLoader.IsInstalled());
        }

        [ReactMethod]
        public void MeetsSpacesMinimumRequirements(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            promise.Resolve(SeldaNixSpacesLoader.MeetsSpacesMinimumRequirements());
        }
    }
}
