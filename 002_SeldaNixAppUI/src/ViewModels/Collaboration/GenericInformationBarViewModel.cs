/*
 * Holds the settings for a bar's left anchor, right anchor and an observable list of action
 * elements, so a bound view can lay them out. The constructor assigns all three through the public
 * setters, and each setter stores the value and raises a change notification for that property.
 */
using SeldaNix.AppUI.DTOs.Collaboration;
using SeldaNix.AppUI.DTOs.ContentSharing;
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace SeldaNix.AppUI.ViewModels.Collaboration
{
    public class GenericInformationBarViewModel : BindableBase
    {
        private ToolBarElementSettings leftAnchorSettings;

        private ToolBarElementSettings rightAnchorSettings;

        private ObservableCollection<ToolBarElementSettings> toolBarActions;

        public ToolBarElementSettings LeftAnchorSettings
        {
            get
            {
                return leftAnchorSettings;
            }
            set
            {
                leftAnchorSettings = value;
                // Raised on every assignment, even when the same instance is assigned again,
                // unlike the SetProperty helper used by the other view models.
                RaisePropertyChanged(nameof(LeftAnchorSettings));
            }
        }

        public ToolBarElementSettings RightAnchorSettings
        {
            get
            {
                return rightAnchorSettings;
            }
            set
            {
                rightAnchorSettings = value;
                RaisePropertyChanged(nameof(RightAnchorSettings));
            }
        }

        public ObservableCollection<ToolBarElementSettings> ToolBarActions
        {
            get
            {
                return toolBarActions;
            }
            set
            {
                toolBarActions = value;
                // Only replacing the whole collection goes through here; adding or removing items
                // in the current collection is reported by the ObservableCollection itself.
                RaisePropertyChanged(nameof(ToolBarActions));
            }
        }

        public GenericInformationBarViewModel(ToolBarElementSettings leftAnchorSettings, ToolBarElementSettings rightAnchorSettings, ObservableCollection<ToolBarElementSettings> toolBarActionsSettings)
        {
            this.LeftAnchorSettings = leftAnchorSettings;
            this.RightAnchorSettings = rightAnchorSettings;
            this.ToolBarActions = toolBarActionsSettings;
        }
    }
}
