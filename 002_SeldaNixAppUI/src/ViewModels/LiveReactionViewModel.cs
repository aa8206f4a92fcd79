using SeldaNix.AppUI.DTOs;
using Prism.Mvvm;



namespace SeldaNix.AppUI.ViewModels
{
    // Defines the base viewmodel for producing live reaction animations.
    public class LiveReactionPanelBaseViewModel : BindableBase
    {
        private bool showBorder;
        private bool showPlaceholder;
        private bool clipAnimationsToBounds;
        private bool showDropShadowEffect;

        /// <summary>
        /// Chains to the settings constructor with null, so every flag takes its built-in default.
        /// </summary>
        public LiveReactionPanelBaseViewModel()
            : this(null)
        {
        }

        /// <summary>
        /// Each flag falls back when settings is null or that value is unset. Border, placeholder
        /// and clipping default to off, but the drop shadow defaults to on.
        /// </summary>
        public LiveReactionPanelBaseViewModel(LiveReactionSettings settings)
        {
            this.showBorder = settings?.ShowPanelBorder ?? false;
            this.showPlaceholder = settings?.ShowPlaceholder ?? false;
            this.clipAnimationsToBounds = settings?.ClipAnimationsToBounds ?? false;
            this.showDropShadowEffect = settings?.ShowDropShadow ?? true;
        }

        public bool ShowBorder
        {
            get { return this.showBorder; }
            set { this.SetProperty(ref this.showBorder, value); }
        }

        public bool ShowPlaceholder
        {
            get { return this.showPlaceholder; }
            set { this.SetProperty(ref this.showPlaceholder, value); }
        }

        public bool ClipAnimationsToBounds
        {
            get { return this.clipAnimationsToBounds; }
            set { this.SetProperty(ref this.clipAnimationsToBounds, value); }
        }

        public bool ShowDropShadowEffect
        {
            get { return this.showDropShadowEffect; }
            set { this.SetProperty(ref this.showDropShadowEffect, value); }
        }

        /// <summary>
        /// Applies only the values that are set. Unset ones keep their current state, and null
        /// settings changes nothing. Going through the property setters raises PropertyChanged only
        /// for values that actually differ.
        /// </summary>
        public virtual void UpdateSettings(LiveReactionSettings settings)
        {
            if (settings == null)
            {
                return;
            }

            if (settings.ShowPanelBorder.HasValue)
            {
                this.ShowBorder = settings.ShowPanelBorder.Value;
            }

            if (settings.ShowPlaceholder.HasValue)
            {
                this.ShowPlaceholder = settings.ShowPlaceholder.Value;
            }

            if (settings.ClipAnimationsToBounds.HasValue)
            {
                this.ClipAnimationsToBounds = settings.ClipAnimationsToBounds.Value;
            }

            if (settings.ShowDropShadow.HasValue)
            {
                this.ShowDropShadowEffect = settings.ShowDropShadow.Value;
            }
        }
    }

    /// <summary>
    /// Defines the view model used when live reactions are displayed in panel mode.
    /// </summary>
    public class LiveReactionPanelViewModel : LiveReactionPanelBaseViewModel
    {
        /// <summary>
        /// Starts with an empty collection, so Reactions is non-null unless a caller assigns null
        /// to it directly.
        /// </summary>
        private LiveReactionCollection liveReactionCollection = new LiveReactionCollection();

        /// <summary>
        /// Constructs an instance of the <see cref="LiveReactionPanelViewModel"/> class.
        /// </summary>
        public LiveReactionPanelViewModel()
            : base()
        {

        }

        /// <summary>
        /// Constructs an instance of the <see cref="LiveReactionPanelViewModel"/> class.
        /// </summary>
        /// <param name="settings">Settings used to control some display characteristics.</param>
        public LiveReactionPanelViewModel(LiveReactionSettings settings)
            : base(settings)
        {

        }

        /// <summary>
        /// Gets or sets the collection of live reactions currently being displayed.
        /// </summary>
        public LiveReactionCollection Reactions
        {
            get { return this.liveReactionCollection; }
            set { this.SetProperty(ref this.liveReactionCollection, value); }
        }

        /// <summary>
        /// Clears all live reactions from the panel.
        /// </summary>
        public void ClearReactions()
        {
            // Assigns a new instance instead of clearing the old one. This raises PropertyChanged
            // for Reactions, and any caller still holding the old collection keeps its contents.
            this.Reactions = new LiveReactionCollection();
        }

        /// <summary>
        /// Sets the live reaction collection being displayed to the passed in collection.
        /// </summary>
        /// <param name="reactionCollection">The live reaction collection to display.</param>
        public void SetOrUpdateReactions(LiveReactionCollection reactionCollection)
        {
            // A null argument is turned into an empty collection, so the panel always binds to a
            // collection.
            this.Reactions = reactionCollection ?? new LiveReactionCollection();
        }
    }
}
