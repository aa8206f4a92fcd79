/*
 * Backs a remote desktop controller bar: it holds a header text and a smart-sizing flag for
 * binding, and turns five button commands into three events that carry a fixed value, so
 * subscribers decide what the zoom, meeting-control and stop actions do. Running a command changes
 * no property here; HeaderText and SmartSizing change only through their setters.
 */
using SeldaNix.AppUI.DTOs.Collaboration;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.AppUI.Events.Collaboration;
using SeldaNix.AppUI.Events.ContentSharing;
using Prism.Commands;
using Prism.Mvvm;
using System;

namespace SeldaNix.AppUI.ViewModels
{
    public class RemoteDesktopControllerViewModel : BindableBase
    {
        #region Fields

        private String headerText;
        private Boolean? smartSizing;        

        #endregion

        #region Constructor

        public RemoteDesktopControllerViewModel(ShowControllerViewSettings settings)
        {
            // wire up commands
            this.OnExecuteSmartSizingEnabledCommand = new DelegateCommand(() => this.OnZoomExecute(true));
            this.OnExecuteSmartSizingDisabledCommand = new DelegateCommand(() => this.OnZoomExecute(false));
            this.OnExecuteShowMeetingControlsCommand = new DelegateCommand(() => this.OnMeetingControlsCommandExecute(true));
            this.OnExecuteHideMeetingControlsCommand = new DelegateCommand(() => this.OnMeetingControlsCommandExecute(false));
            this.OnExecuteStopDesktopControlCommand = new DelegateCommand(() => this.OnStopDesktopControlExecute());

            // initialize values
            this.headerText = settings?.HeaderText ?? String.Empty;
            // With no settings, or no smart-sizing value in them, the flag starts false rather
            // than null, and the header starts empty.
            this.smartSizing = settings?.SmartSizing ?? false;
        }

        #endregion

        #region Events

        public event EventHandler<ViewportEventArgs> SmartSizingEvent;
        public event EventHandler<MeetingControlsEventArgs> MeetingControlsEvent;
        public event EventHandler StopDesktopControlEvent;

        #endregion

        #region Properties

        public String HeaderText
        {
            get { return this.headerText; }
            set { this.SetProperty(ref this.headerText, value); }
        }

        public Boolean? SmartSizing
        {
            get { return this.smartSizing; }
            set { this.SetProperty(ref this.smartSizing, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each command is created once in the constructor with no CanExecute condition, so it is
        /// always enabled.
        /// </summary>
        public System.Windows.Input.ICommand OnExecuteSmartSizingEnabledCommand { get; }
        public System.Windows.Input.ICommand OnExecuteSmartSizingDisabledCommand { get; }
        public System.Windows.Input.ICommand OnExecuteShowMeetingControlsCommand { get; }
        public System.Windows.Input.ICommand OnExecuteHideMeetingControlsCommand { get; }
        public System.Windows.Input.ICommand OnExecuteStopDesktopControlCommand { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Both smart-sizing commands share this method: the enabled command passes true into
        /// ViewportEventArgs, and the disabled one passes false.
        /// </summary>
        private void OnZoomExecute(Boolean iszoomed)
        {
            this.SmartSizingEvent?.Invoke(this, new ViewportEventArgs(iszoomed));
        }

        private void OnMeetingControlsCommandExecute(Boolean showControls)
        {
            this.MeetingControlsEvent?.Invoke(this, new MeetingControlsEventArgs(showControls));
        }

        /// <summary>
        /// Events are raised synchronously on the caller's thread; with no subscriber, each command
        /// does nothing.
        /// </summary>
        private void OnStopDesktopControlExecute()
        {
            this.StopDesktopControlEvent?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
