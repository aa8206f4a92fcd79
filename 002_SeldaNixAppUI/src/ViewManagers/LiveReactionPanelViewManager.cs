using SeldaNix.AppUI.Controls;
using SeldaNix.AppUI.DTOs;
using ReactNative.Bridge;
using ReactNative.UIManager;
using ReactNative.UIManager.Annotations;
using System;

namespace SeldaNix.AppUI.ViewManagers
{
    /// <summary>
    /// Represents C# view manager for the live reaction panel.
    /// </summary>
    public class LiveReactionPanelViewManager : SimpleViewManager<LiveReactionPanel>
    {
        /// <summary>
        /// React context.
        /// </summary>
        private ReactContext Context { get; }

        /// <summary>
        /// Initializes new instance of <see cref="LiveReactionPanelViewManager"/> class.
        /// </summary>
        /// <param name="reactContext">
        /// React context.
        /// </param>
        public LiveReactionPanelViewManager(ReactContext reactContext)
        {
            // A null context fails when the manager is constructed rather than later.
            Context = reactContext ?? throw new ArgumentNullException(nameof(reactContext), "Failed to create live reaction panel view manager");
        }

        /// <summary>
        /// Name of the view manager.
        /// </summary>
        public override string Name => nameof(LiveReactionPanelViewManager);

        /// <summary>
        /// Creates new instance of <see cref="LiveReactionPanel"/> class.
        /// </summary>
        /// <param name="reactContext">
        /// React context.
        /// </param>
        /// <returns>
        /// New instance.
        /// </returns>
        protected override LiveReactionPanel CreateViewInstance(ThemedReactContext reactContext)
        {
            return new LiveReactionPanel();
        }

        /// <inheritdoc/>
        public override void OnDropViewInstance(ThemedReactContext reactContext, LiveReactionPanel view)
        {
            // A null view is ignored and the base cleanup is skipped as well.
            if (view == null)
            {
                return;
            }

            // Reactions are cleared before the base drop runs, so the dropped panel holds none.
            view.ClearReactions();
            base.OnDropViewInstance(reactContext, view);
        }

        /// <summary>
        /// Sets collection of reactions to the view.
        /// </summary>
        /// <param name="view">
        /// The view instance.
        /// </param>
        /// <param name="value">
        /// Reactions.
        /// </param>
        [ReactProp("reactions")]
        public void SetReactions(LiveReactionPanel view, LiveReactionCollection value)
        {
            // Every prop setter below ignores a null view instead of throwing.
            if (view == null)
            {
                return;
            }

            // A null collection is replaced by a new empty one, so this setter never assigns null
            // to the view.
            view.Reactions = value ?? new LiveReactionCollection();
        }

        /// <summary>
        /// Sets feed of reactions to the view.
        /// </summary>
        /// <param name="view">
        /// The view instance.
        /// </param>
        /// <param name="value">
        /// Feed.
        /// </param>
        [ReactProp("feed")]
        public void SetFeed(LiveReactionPanel view, LiveReactionFeed value)
        {
            if (view == null)
            {
                return;
            }

            // Writes the same property as "reactions", so whichever prop is applied last wins. A
            // null feed, or a feed with null Reactions, gives an empty collection.
            view.Reactions = value?.Reactions ?? new LiveReactionCollection();
        }

        /// <summary>
        /// Sets whether reaction should have a stroke of its own color.
        /// </summary>
        /// <param name="view">
        /// The view instance.
        /// </param>
        /// <param name="value">
        /// True if the feature is enabled, otherwise false.
        /// </param>
        [ReactProp("showBorder")]
        public void SetShowBorder(LiveReactionPanel view, bool value)
        {
            if (view == null)
            {
                return;
            }

            view.ShowBorder = value;
        }

        /// <summary>
        /// Sets whether a placeholder should be shown.
        /// </summary>
        /// <param name="view">
        /// The view instance.
        /// </param>
        /// <param name="value">
        /// True if the feature is enabled, otherwise false.
        /// </param>
        [ReactProp("showPlaceholder")]
        public void SetShowPlaceholder(LiveReactionPanel view, bool value)
        {
            if (view == null)
            {
                return;
            }

            view.ShowPlaceholder = value;
        }

        /// <summary>
        /// Sets whether reaction animations are clipped to their bounds.
        /// </summary>
        /// <param name="view">
        /// The view instance.
        /// </param>
        /// <param name="value">
        /// True if the feature is enabled, otherwise false.
        /// </param>
        [ReactProp("clipAnimationsToBounds")]
        public void SetClipAnimationsToBounds(LiveReactionPanel view, bool value)
        {
            if (view == null)
            {
                return;
            }

            view.ClipAnimationsToBounds = value;
        }

        /// <summary>
        /// Sets whether reaction should have a shadow.
        /// </summary>
        /// <param name="view">
        /// The view instance.
        /// </param>
        /// <param name="value">
        /// True if the feature is enabled, otherwise false.
        /// </param>
        [ReactProp("showDropShadowEffect")]
        public void SetShowDropShadowEffect(LiveReactionPanel view, bool value)
        {
            if (view == null)
            {
                return;
            }

            view.ShowDropShadowEffect = value;
        }
    }
}
