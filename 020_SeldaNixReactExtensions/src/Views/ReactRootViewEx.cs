using System;
using System.Windows;
using ReactNative;

namespace SeldaNix.ReactExtensions.Views
{
    /// <summary>
    /// Provides strongly typed exposure to various states of React-driven UI components.
    /// </summary>
    public class ReactRootViewEx : ReactRootView
    {
        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            // Fires only when the first child arrives, not for later children.
            if (visualAdded != null && VisualChildrenCount == 1)
            {
                ReactContentLoaded?.Invoke(this, EventArgs.Empty);
            }

            // Fires only when the last child leaves, so swapping one child for another can raise
            // both events.
            if (visualRemoved != null && VisualChildrenCount == 0)
            {
                ReactContentUnloaded?.Invoke(this, EventArgs.Empty);
            }

            // The base call runs after our handlers, so handlers see the new child count but not
            // the base class's reaction.
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
        }

        /// <summary>
        /// Fires when react content is added to the underlying visual component.
        /// </summary>
        public event EventHandler ReactContentLoaded;

        /// <summary>
        /// Fires when react content is removed from the underlying visual component.
        /// </summary>
        public event EventHandler ReactContentUnloaded;
    }
}
