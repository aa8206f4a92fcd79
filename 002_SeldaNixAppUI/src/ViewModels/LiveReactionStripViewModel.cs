namespace SeldaNix.AppUI.ViewModels
{
    using SeldaNix.AppUI.DTOs;
    using SeldaNix.Common.App;
    using SeldaNix.WebView.Core;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Prism.Commands;
    using Prism.Mvvm;
    using Prism.Services.Dialogs;
    using System.Windows.Resources;

    /// <summary>
    /// Live reaction strip view model
    /// </summary>
    public class LiveReactionStripViewModel : LiveReactionPanelBaseViewModel
    {
        /// <summary>
        /// Current reaction
        /// </summary>
        private SeldaNix.AppUI.DTOs.LiveReactionType liveReactionType;

        /// <summary>
        /// Default constructor
        /// </summary>
        public LiveReactionStripViewModel() : base()
        {
        }


        /// <summary>
        /// Parameterized constructor
        /// </summary>
        public LiveReactionStripViewModel(SeldaNix.AppUI.DTOs.LiveReactionType reaction) : this(reaction, null)
        {
        }

        /// <summary>
        /// Parameterized constructor
        /// </summary>
        public LiveReactionStripViewModel(SeldaNix.AppUI.DTOs.LiveReactionSettings settings) : this(SeldaNix.AppUI.DTOs.LiveReactionType.None, settings)
        {

        }

        /// <summary>
        /// Parameterized constructor
        /// </summary>
        public LiveReactionStripViewModel(SeldaNix.AppUI.DTOs.LiveReactionType reaction, SeldaNix.AppUI.DTOs.LiveReactionSettings settings) : base(settings)
        {
            // The field is written directly rather than through Reaction, so no change
            // notification is raised while the object is being constructed.
            this.liveReactionType = reaction;
        }

        /// <summary>
        /// Live reaction active
        /// </summary>
        public SeldaNix.AppUI.DTOs.LiveReactionType Reaction
        {
            get { return this.liveReactionType; }
            set
            {
                // SetProperty stores the new value and tells bound views that Reaction changed.
                SetProperty(ref liveReactionType, value);
            }
        }

        /// <summary>
        /// Clears the current reaction.
        /// </summary>
        public void ClearReaction()
        {
            // None is the same value the settings-only constructor starts with, so clearing
            // returns the strip to its initial state.
            Reaction = SeldaNix.AppUI.DTOs.LiveReactionType.None;
        }

        /// <summary>
        /// Sets or updates the reaction.
        /// </summary>
        /// <param name="reaction">The reaction.</param>
        public void SetOrUpdateReaction(SeldaNix.AppUI.DTOs.LiveReactionType reaction)
        {
            // This goes through Reaction rather than the field so that bound views are told of the
            // change.
            Reaction = reaction;
        }
    }
}
