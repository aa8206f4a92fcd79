using System;
using ReactNative;
using SeldaNix.ReactExtensions.Views;

namespace SeldaNix.ReactExtensions
{
    /// <summary>
    /// The page that hosts the React application: its bundle, its packages and its auxiliary views.
    /// Raises <see cref="ReactContentLoaded"/> and <see cref="ReactContentUnloaded"/> as React content
    /// arrives in or leaves the main root view.
    /// </summary>
    public abstract class ReactNativeHost : ReactPage
    {
        /// <summary>
        /// Fires when react content is added to the main root view.
        /// </summary>
        public event EventHandler ReactContentLoaded;

        /// <summary>
        /// Fires when react content is removed from the main root view.
        /// </summary>
        public event EventHandler ReactContentUnloaded;

        /// <summary>
        /// Lets a host change the bundle text before it is loaded; the text is kept as given by default.
        /// </summary>
        /// <param name="bundle">The bundle text read from <see cref="ReactPage.JavaScriptBundleFile"/>.</param>
        /// <returns>The bundle text to load.</returns>
        protected virtual string ApplyChangesToBundle(string bundle)
        {
            return bundle;
        }

        /// <inheritdoc />
        protected override string LoadJavaScriptBundle()
        {
            var bundle = base.LoadJavaScriptBundle();
            return bundle == null ? null : ApplyChangesToBundle(bundle);
        }

        /// <inheritdoc />
        protected override ReactRootView CreateRootView()
        {
            var rootView = new ReactRootViewEx();
            rootView.ReactContentLoaded += (sender, args) => ReactContentLoaded?.Invoke(this, args);
            rootView.ReactContentUnloaded += (sender, args) => ReactContentUnloaded?.Invoke(this, args);
            return rootView;
        }
    }
}
