/*
 * Pairs a UI element with two callbacks that produce its tracking id and name. The constructor
 * rejects a null element or callback. Both values are computed by calling the callback on every
 * read, so they reflect the control's state at that moment rather than at construction.
 */
using System;
using System.Windows;

namespace SeldaNix.WindowTracking.WindowTracking
{
	#region Source code WindowTracker.TrackableControl class
	internal class TrackableControl
	{
		private readonly TrackingIDCallback trackingIDCallback = null;
		private readonly TrackingNameCallback trackingNameCallback = null;

		internal TrackableControl(UIElement control, TrackingIDCallback trackingIDCallback, TrackingNameCallback trackingNameCallback)
		{
			if (control == null)
			{
				throw new ArgumentNullException("control", "Control argument is required!");
			}
			if (trackingIDCallback == null)
			{
				throw new ArgumentNullException("trackingIDCallback", "TrackingIDCallback argument is required!");
			}
			if (trackingNameCallback == null)
			{
				throw new ArgumentNullException("trackingNameCallback", "TrackingNameCallback argument is required!");
			}

			this.Control = control;
			this.trackingIDCallback = trackingIDCallback;
			this.trackingNameCallback = trackingNameCallback;
		}

		internal UIElement Control { get; }
		internal string TrackingID
		{
			// Not cached: each read invokes the callback again, so repeated reads may return
			// different ids.
			get { return this.trackingIDCallback(this.Control); }
		}
		internal string TrackingName
		{
			get { return this.trackingNameCallback(this.Control); }
		}
	}
	#endregion
}
