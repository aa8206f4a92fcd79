using SeldaNix.AppUI.Controls;
using SeldaNix.AppUI.DTOs;
using ReactNative.Bridge;
using ReactNative.UIManager;
using ReactNative.UIManager.Annotations;
using System;

namespace SeldaNix.AppUI.ViewManagers
{
    /// <summary>
    /// Represents C# view manager for the live reaction strip.
    /// </summary>
    public class LiveReactionStripViewManager : SimpleViewManager<LiveReactionStrip>
    {
        /// <summary>
        /// React context.
        /// </summary>
        private ReactContext Context { get; }

        /// <summary>
        /// Initializes new instance of <see cref="LiveReactionStripViewManager"/> class.
        /// </summary>
        /// <param name="reactContext">
        /// React context.
        /// </param>
        public LiveReactionStripViewManager(ReactContext reactContext)
        {
            // A null context fails when the manager is constructed rather than later.
            Context = reactContext ?? throw new ArgumentNullException(nameof(reactContext), "Failed to create live reaction strip view manager");
        }

        /// <summary>
        /// Name of the view manager.
        /// </summary>
        public override string Name => nameof(LiveReactionStripViewManager);

        /// <summary>
        /// Creates new instance of <see cref="LiveReactionStrip"/> class.
        /// </summary>
        /// <param name="reactContext">
        /// React context.
        /// </param>
        /// <returns>
        /// New instance.
        /// </returns>
        protected override LiveReactionStrip CreateViewInstance(ThemedReactContext reactContext)
        {
            return new LiveReactionStrip();
        }

        /// <inheritdoc/>
        public override void OnDropViewInstance(ThemedReactContext reactContext, LiveReactionStrip view)
        {
            // A null view is ignored and the base cleanup is skipped as well.
            if (view == null)
            {
                return;
            }

            // The reaction is cleared before the base drop runs, so the dropped view holds no
            // reaction.
            view.ClearReaction();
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
        [ReactProp("reaction")]
        public void SetReaction(LiveReactionStrip view, string value)
        {
            // Every prop setter below ignores a null view instead of throwing.
            if (view == null)
            {
                return;
            }

            // Matching ignores case, so "None" and "none" give the same value. Null, empty or
            // unknown names become None. TryParse also accepts numeric strings, so "42" parses
            // even if 42 is not a defined member.
            if (!Enum.TryParse(value, true, out LiveReactionType reaction))
            {
                reaction = LiveReactionType.None;
            }

            view.Reaction = reaction;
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
        public void SetFeed(LiveReactionStrip view, LiveReactionFeed value)
        {
            if (view == null)
            {
                return;
            }

            // Both "reaction" and "feed" write the same property, so whichever prop is applied
            // last wins. A null feed resets the strip to None.
            view.Reaction = value?.Reaction ?? LiveReactionType.None;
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
        public void SetShowBorder(LiveReactionStrip view, bool value)
        {
            if (view == null)
            {
                return;
            }

            view.ShowBorder = value;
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
        public void SetClipAnimationsToBounds(LiveReactionStrip view, bool value)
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
        public void SetShowDropShadowEffect(LiveReactionStrip view, bool value)
        {
            if (view == null)
            {
                return;
            }

            view.ShowDropShadowEffect = value;
        }

        /// <summary>
        /// Sets X coordinate of starting point relative to the parent.
        /// </summary>
        /// <param name="view">
        /// The view instance.
        /// </param>
        /// <param name="value">
        /// X coordinate.
        /// </param>
        [ReactProp("startX")]
        public void SetStartX(LiveReactionStrip view, int value)
        {
            if (view == null)
            {
                return;
            }

            // No range check; zero or negative values reach the view unchanged.
            view.StartX = value;
        }

        /// <summary>
        /// Sets Y coordinate of starting point relative to the parent.
        /// </summary>
        /// <param name="view">
        /// The view instance.
        /// </param>
        /// <param name="value">
        /// Y coordinate.
        /// </param>
        [ReactProp("startY")]
        public void SetStartY(LiveReactionStrip view, int value)
        {
            if (view == null)
            {
                return;
            }

            // No range check; zero or negative values reach the view unchanged.
            view.StartY = value;
        }

        /// <summary>
        /// Sets the value of translation on Y axis for each reaction.
        /// </summary>
        /// <param name="view">
        /// The view instance.
        /// </param>
        /// <param name="value">
        /// Y coordinate.
        /// </param>
        [ReactProp("translateY")]
        public void SetTranslateY(LiveReactionStrip view, int value)
        {
            if (view == null)
            {
                return;
            }

            // No range check; zero or negative values reach the view unchanged.
            view.TranslateY = value;
        }

        /// <summary>
        /// Sets the scalar that is used to enlarge images that are displayed in the reaction strip.
        /// </summary>
        /// <param name="view">
        /// The view instance.
        /// </param>
        /// <param name="value">
        /// Scalar value.
        /// </param>
        [ReactProp("imageScalar")]
        public void SetImageScalar(LiveReactionStrip view, int value)
        {
            if (view == null)
            {
                return;
            }

            // Passed through as given, so a scalar of 0 or below is not rejected here.
            view.ImageScalar = value;
        }
    }
}
