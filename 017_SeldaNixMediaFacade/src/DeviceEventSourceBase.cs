using System;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaFacade.Interfaces;

namespace SeldaNix.MediaFacade
{
    /// <summary>
    /// Defines a base event source class for device events.
    /// </summary>
    public class DeviceEventSourceBase : EventSourceBase, IDeviceEventSource
    {
        #region IEventSource

        /// <inheritdoc />
        protected override void OnSubscribe()
        {
        }

        /// <inheritdoc />
        protected override void OnUnsubscribe()
        {
        }

        #endregion

        #region IDeviceEventEmitter
        /// <summary>
        /// Media device event.
        /// </summary>
        /// <value>
        /// Args: <see cref="MediaDeviceEventArgs"/>
        /// </value>
        public event EventHandler<MediaDeviceEventArgs> MediaDeviceEvent;

        /// <summary>
        /// Raise the <see cref="MediaDeviceEvent"/>.
        /// </summary>
        /// <param name="args">The <see cref="MediaDeviceEventArgs"/> arguments.</param>
        /// <exception cref="ArgumentNullException">If the args is null.</exception>
        public virtual void RaiseMediaDeviceEvent(MediaDeviceEventArgs args)
        {
            RaiseMediaDeviceEvent(args, false);
        }

        /// <summary>
        /// Raise the <see cref="MediaDeviceEvent"/>.
        /// </summary>
        /// <param name="args">The <see cref="MediaDeviceEventArgs"/> arguments.</param>
        /// <param name="raiseAsync">Whether to raise the event asynchronously.</param>
        /// <exception cref="ArgumentNullException">If the args is null.</exception>
        public virtual void RaiseMediaDeviceEvent(MediaDeviceEventArgs args, bool raiseAsync)
        {
            // Null args are rejected before the subscription check, so they throw even when the
            // source is not subscribed.
            if (args == null)
            {
                throw new ArgumentNullException(nameof(args));
            }

            // RaiseEvent drops the event with a warning unless the source is subscribed and not
            // disposed.
            this.RaiseEvent(MediaDeviceEvent, args, raiseAsync);
        }

        /// <summary>
        /// Display device event.
        /// </summary>
        /// <value>
        /// Args: <see cref="DisplayDeviceEventArgs"/>
        /// </value>
        public event EventHandler<DisplayDeviceEventArgs> DisplayDeviceEvent;

        /// <summary>
        /// Raise the <see cref="DisplayDeviceEvent"/>.
        /// </summary>
        /// <param name="args">The <see cref="DisplayDeviceEventArgs"/> arguments.</param>
        /// <exception cref="ArgumentNullException">If the args is null.</exception>
        public virtual void RaiseDisplayDeviceEvent(DisplayDeviceEventArgs args)
        {
            RaiseDisplayDeviceEvent(args, false);
        }

        /// <summary>
        /// Raise the <see cref="DisplayDeviceEvent"/>.
        /// </summary>
        /// <param name="args">The <see cref="DisplayDeviceEventArgs"/> arguments.</param>
        /// <param name="raiseAsync">Whether to raise the event asynchronously.</param>
        /// <exception cref="ArgumentNullException">If the args is null.</exception>
        public virtual void RaiseDisplayDeviceEvent(DisplayDeviceEventArgs args, bool raiseAsync)
        {
            if (args == null)
            {
                throw new ArgumentNullException(nameof(args));
            }

            this.RaiseEvent(DisplayDeviceEvent, args, raiseAsync);
        }

        /// <summary>
        /// Hardware Audio Mute event.
        /// </summary>
        /// <value>
        /// Args: <see cref="HardwareAudioMuteEventArgs"/>
        /// </value>
        public event EventHandler<HardwareAudioMuteEventArgs> HardwareAudioMuteEvent;

        /// <summary>
        /// Raise the <see cref="HardwareAudioMuteEvent"/>.
        /// </summary>
        /// <param name="args">The <see cref="HardwareAudioMuteEventArgs"/> arguments.</param>
        /// <exception cref="ArgumentNullException">If the args is null.</exception>
        public void RaiseHardwareAudioMuteEvent(HardwareAudioMuteEventArgs args)
        {
            // The single-argument overloads raise events synchronously on the caller's thread.
            // Unlike the media and display methods, the hardware and HID raise methods are not
            // virtual, so subclasses cannot override them.
            RaiseHardwareAudioMuteEvent(args, false);
        }

        /// <summary>
        /// Raise the <see cref="HardwareAudioMuteEvent"/>.
        /// </summary>
        /// <param name="args">The <see cref="HardwareAudioMuteEventArgs"/> arguments.</param>
        /// <param name="raiseAsync">If true then the event will be raised asynchronously.</param>
        /// <exception cref="ArgumentNullException">If the args is null.</exception>
        public void RaiseHardwareAudioMuteEvent(HardwareAudioMuteEventArgs args, bool raiseAsync)
        {
            if (args == null)
            {
                throw new ArgumentNullException(nameof(args));
            }

            // Whether raised synchronously or asynchronously, handler exceptions are logged by
            // RaiseEvent and not passed to the caller.
            this.RaiseEvent(HardwareAudioMuteEvent, args, raiseAsync);
        }

        /// <summary>
        /// Hardware Audio Off hook event.
        /// </summary>
        /// <value>
        /// Args: <see cref="HardwareAudioOffHookEventArgs"/>
        /// </value>
        public event EventHandler<HardwareAudioOffHookEventArgs> HardwareAudioOffHookEvent;

        /// <summary>
        /// Raise the <see cref="HardwareAudioOffHookEvent"/>.
        /// </summary>
        /// <param name="args">The <see cref="HardwareAudioOffHookEventArgs"/> arguments.</param>
        /// <exception cref="ArgumentNullException">If the args is null.</exception>
        public void RaiseHardwareAudioOffHookEvent(HardwareAudioOffHookEventArgs args)
        {
            RaiseHardwareAudioOffHookEvent(args, false);
        }

        /// <summary>
        /// Raise the <see cref="HardwareAudioOffHookEvent"/>.
        /// </summary>
        /// <param name="args">The <see cref="HardwareAudioOffHookEventArgs"/> arguments.</param>
        /// <param name="raiseAsync">If true then the event will be raised asynchronously.</param>
        /// <exception cref="ArgumentNullException">If the args is null.</exception>
        public void RaiseHardwareAudioOffHookEvent(HardwareAudioOffHookEventArgs args, bool raiseAsync)
        {
            if (args == null)
            {
                throw new ArgumentNullException(nameof(args));
            }

            this.RaiseEvent(HardwareAudioOffHookEvent, args, raiseAsync);
        }

        /// <summary>
        /// Hardware Audio HID Subsystem Changed event.
        /// </summary>
        /// <value>
        /// Args: <see cref="HidDeviceManagerStateChangedEventArgs"/>
        /// </value>
        public event EventHandler<HidDeviceManagerStateChangedEventArgs> HidDeviceManagerStateChangedEvent;

        /// <summary>
        /// Raise the <see cref="HidDeviceManagerStateChangedEvent"/>.
        /// </summary>
        /// <param name="args">The <see cref="HidDeviceManagerStateChangedEventArgs"/> arguments.</param>
        /// <exception cref="ArgumentNullException">If the args is null.</exception>
        public void RaiseHidDeviceManagerStateChangedEvent(HidDeviceManagerStateChangedEventArgs args)
        {
            RaiseHidDeviceManagerStateChangedEvent(args, false);
        }

        /// <summary>
        /// Raise the <see cref="HidDeviceManagerStateChangedEvent"/>.
        /// </summary>
        /// <param name="args">The <see cref="HidDeviceManagerStateChangedEventArgs"/> arguments.</param>
        /// <param name="raiseAsync">If true then the event will be raised asynchronously.</param>
        /// <exception cref="ArgumentNullException">If the args is null.</exception>
        public void RaiseHidDeviceManagerStateChangedEvent(HidDeviceManagerStateChangedEventArgs args, bool raiseAsync)
        {
            if (args == null)
            {
                throw new ArgumentNullException(nameof(args));
            }

            // The HID state event follows the same rules: non-null args are required and it is
            // raised only while subscribed.
            this.RaiseEvent(HidDeviceManagerStateChangedEvent, args, raiseAsync);
        }

        #endregion
    }
}
