/*
 * Connects the simulation panel to the widget windows. Each hook from the base view model starts a
 * background task that sends either a reaction collection or a LiveReactionSettings object
 * carrying one setting through IWidgetWindowManager. The class keeps its own copies of the four
 * display flags, which start with the same values as the base. Each flag hook flips its copy and
 * sends that, rather than reading the value argument. All sends are fire-and-forget, so callers
 * get no result or exception back, and separate calls may reach the manager in any order.
 */
using System.Threading.Tasks;
using SeldaNix.AppUI.DTOs;
using SeldaNix.AppUI.Interfaces.Widget;

namespace SeldaNix.AppUI.ViewModels
{
    public class LiveReactionsSimulationViewModel : LiveReactionsSimulationBaseViewModel
    {
        #region fields

        private bool showPanelBorder;

        private bool showPlaceholder;

        private bool clipAnimationsToBounds;

        private bool showDropShadowEffect = true;

        #endregion

        #region private properties

        /// <summary>
        /// The manager is set once by the constructor and used by every send. It is not checked for
        /// null, so a null manager fails only inside the background tasks.
        /// </summary>
        private IWidgetWindowManager WidgetWindowManager { get; }

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LiveReactionsSimulationViewModel"/> class.
        /// </summary>
        /// <param name="widgetWindowManager">
        /// The widget window manager.
        /// </param>
        public LiveReactionsSimulationViewModel(IWidgetWindowManager widgetWindowManager)
        {
            WidgetWindowManager = widgetWindowManager;
        }

        #endregion

        #region protected methods

        protected override void SetShowPanelBorderProperty(bool value)
        {
            Task.Run(async () =>
            {
                // Flips the local copy instead of using value, so the sent setting depends on how
                // many times the hook has been called. Each LiveReactionSettings carries only the
                // one flag being changed.
                showPanelBorder = !showPanelBorder;

                await WidgetWindowManager.UpdateLiveReactionsSettingsAsync(new LiveReactionSettings
                {
                    ShowPanelBorder = showPanelBorder
                }).ConfigureAwait(false);
            });
        }

        protected override void SetShowPlaceholderProperty(bool value)
        {
            Task.Run(async () =>
            {
                showPlaceholder = !showPlaceholder;

                await WidgetWindowManager.UpdateLiveReactionsSettingsAsync(new LiveReactionSettings
                {
                    ShowPlaceholder = showPlaceholder
                }).ConfigureAwait(true);
            });
        }

        protected override void SetClipAnimationsToBoundProperty(bool value)
        {
            Task.Run(async () =>
            {
                clipAnimationsToBounds = !clipAnimationsToBounds;

                await WidgetWindowManager.UpdateLiveReactionsSettingsAsync(new LiveReactionSettings
                {
                    ClipAnimationsToBounds = clipAnimationsToBounds
                }).ConfigureAwait(true);
            });
        }
        
        protected override void SetDropShadowEffectProperty(bool value)
        {
            Task.Run(async () =>
            {
                showDropShadowEffect = !showDropShadowEffect;

                await WidgetWindowManager.UpdateLiveReactionsSettingsAsync(new LiveReactionSettings
                {
                    ShowDropShadow = showDropShadowEffect
                }).ConfigureAwait(true);
            });
        }

        protected override void SendReaction(LiveReactionType reaction)
        {
            // Wraps a single reaction as a one-item collection so it takes the same send path as
            // the preset groups.
            LiveReactionCollection reactionCollection = new LiveReactionCollection
            {
                new LiveReactionItem(reaction, 1)
            };

            SendReactionCollection(reactionCollection);
        }

        protected override void SendReactionCollection(LiveReactionCollection reactionCollection)
        {
            Task.Run(async () => 
            {
                await WidgetWindowManager.UpdateLiveReactionsAsync(reactionCollection).ConfigureAwait(false);
            });
        }

        protected override void ClearReactions()
        {
            Task.Run(async () =>
            {
                // Clearing is sent as an empty collection through the same update call used for
                // reactions.
                await WidgetWindowManager.UpdateLiveReactionsAsync(new LiveReactionCollection()).ConfigureAwait(false);
            });
        }

        #endregion
    }
}
