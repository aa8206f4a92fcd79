using System;
using System.Windows;

namespace SeldaNix.MediaClient.WPF.WindowTracking
{
    /// <summary>
    /// TrackableControl
    ///     Represents a UI control that can be tracked by TraceOverlaps 
    /// </summary>
    internal class TrackableControl 
    {
        /// <summary>
        /// The ID and name are read through the callbacks on every access, so they reflect the
        /// control's current state instead of a snapshot.
        /// </summary>
        private readonly TrackingIDCallback trackingIDCallback;
        private readonly TrackingNameCallback trackingNameCallback;

        internal TrackableControl(
                UIElement control,
                TrackingIDCallback trackingIDCallback,
                TrackingNameCallback trackingNameCallback)
        {
            if (control == null)
            {
                throw new ArgumentNullException(nameof(control), "Control argument is required!");
            }

            if (trackingIDCallback == null)
            {
                throw new ArgumentNullException(nameof(trackingIDCallback), "TrackingIDCallback argument is required!");
            }

            if (trackingNameCallback == null)
            { 
                throw new ArgumentNullException(nameof(trackingNameCallback), "TrackingNameCallback argument is required!");
            }

            this.Control = control;
            this.trackingIDCallback = trackingIDCallback;
            this.trackingNameCallback = trackingNameCallback;
        }

        /// <summary>
        /// Control
        ///     UI control that can be tracked 
        /// </summary>
        internal UIElement Control { get; }

        /// <summary>
        /// TrackingID
        ///    Unique ID of a control that used by TraceOverlaps for control identification. 
        /// It can be set in XAML via x:Uid property or programmatically via control manager.
        /// </summary>
        internal string TrackingID => trackingIDCallback(Control);

        /// <summary>
        /// TrackingName
        /// </summary>
        internal string TrackingName => trackingNameCallback(Control);
    }
}
