/*
 * Implements a connection over a named virtual channel in the current session, moving raw byte
 * arrays through WFAPI. ConnectSync creates the native wrapper once and a new cancel event,
 * records whether the session is active or connected, starts a timer that calls InvokeOnPause or
 * InvokeOnResume when that flag changes, and opens and queries the channel. DisconnectSync stops
 * the timer, sets the cancel event and closes the channel while the session is connected. SendSync
 * sends nothing, and ReceiveSync returns null, while no channel is open or the session is
 * disconnected.
 */
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Protocol.Transport.ICA.Citrix;
using System;
using System.Threading;
using System.Timers;
using Timer = System.Timers.Timer;

namespace SeldaNix.MediaClient.Protocol.Transport.ICA
{
    public class ICAConnection : ConnectionBase
    {
        /// <summary>
        /// In milliseconds: the session state is polled every five seconds.
        /// </summary>
        private const double ConnectionStateTimeout = 5000;

        private readonly string channelName;

        private IntPtr channel = IntPtr.Zero;
        private WFAPI vcLib;
        private ManualResetEvent cancelEvent;

        private Timer connectionStateTimer;
        /// <summary>
        /// Starts true and is written by the polling timer's thread; it also gates sends, reads and
        /// channel closing.
        /// </summary>
        private bool terminalConnected = true;
        /// <summary>
        /// Null until the first query, so the first state seen is always logged.
        /// </summary>
        private NativeMethods.ConnectStateClass? currentState;

        public ICAConnection(string channelName, ILoggerFacade loggerFacade)
            : base(CreateLogger(channelName, loggerFacade))
        {
            if (string.IsNullOrWhiteSpace(channelName))
            {
                throw new ArgumentException("ChannelName argument is required!", nameof(channelName));
            }

            this.channelName = channelName;
        }

        ~ICAConnection()
        {
            this.connectionStateTimer?.Dispose();
            this.connectionStateTimer = null;
        }

        protected override void ConnectSync()
        {
            this.Logger.Debug("ConnectSync");
            // The library is created once; the cancel event and state timer are created again after
            // a disconnect, and a reconnect reopens the channel.
            if (this.vcLib == null || this.connectionStateTimer == null)
            {
                this.vcLib = this.vcLib ?? new WFAPI(this.Logger);
                // A new event is needed after a disconnect, because the old one was left set and
                // would otherwise cut short reads on the reopened channel.
                this.cancelEvent = new ManualResetEvent(false);

                // Check Terminal Server connection state
                this.terminalConnected = this.GetConnectionState();

                // Register connection state monitoring
                if (this.connectionStateTimer == null)
                {
                    this.connectionStateTimer = new Timer(ConnectionStateTimeout);
                    // The handler runs on a timer thread and raises a callback only when the
                    // connected flag flips, so a steady state produces no events.
                    this.connectionStateTimer.Elapsed += (e, m) =>
                    {
                        bool connected = this.GetConnectionState();
                        if (connected != this.terminalConnected)
                        {
                            this.terminalConnected = connected;
                            if (this.terminalConnected)
                            {
                                this.InvokeOnResume(this);
                            }
                            else
                            {
                                this.InvokeOnPause(this);
                            }
                        }
                    };

                    // Started once per connect; DisconnectSync disposes it and sets it to null,
                    // which makes the next ConnectSync build a new one.
                    this.connectionStateTimer.Start();
                }
            }

            this.Logger.Debug("Connecting to the virtual channel: " + this.channelName);
            this.channel = this.vcLib.VirtualChannelOpen(WFAPI.CurrentServerHandle, WFAPI.CurrentSession, this.channelName);
            this.Logger.Debug(string.Format("VirtualChannelOpen succeeded, channel handle: {0}", this.channel));

            // A failure here throws out of ConnectSync after the channel handle has already been
            // stored.
            this.vcLib.VirtualChannelQuery(this.channel);
            this.Logger.Debug(string.Format("VirtualChannelQuery succeeded, channel handle:{0}", this.channel));
        }

        protected override void DisconnectSync()
        {
            this.Logger.Debug("DisconnectSync");

            // The timer is stopped first, so no pause or resume fires during teardown.
            this.connectionStateTimer?.Stop();
            this.connectionStateTimer?.Dispose();
            this.connectionStateTimer = null;

            // Setting the event before closing lets a read blocked in VirtualChannelRead return.
            this.cancelEvent?.Set();
            if (this.vcLib != null && this.channel != IntPtr.Zero && this.terminalConnected)
            {
                try
                {
                    this.vcLib.VirtualChannelPurgeInput(this.channel);
                    this.vcLib.VirtualChannelPurgeOutput(this.channel);
                    this.vcLib.VirtualChannelClose(this.channel);
                    this.Logger.Debug(string.Format("VirtualChannelClose succeeded, channel handle: {0}", this.channel));
                }
                finally
                {
                    // Cleared in finally, so later sends and reads skip the channel even when
                    // purge or close throws.
                    this.channel = IntPtr.Zero;
                }
            }
        }

        protected override void SendSync(byte[] data)
        {
            // Data passed while no channel is open or the session is disconnected is not sent, and
            // no error is raised.
            if (this.vcLib != null && this.channel != IntPtr.Zero && this.terminalConnected)
            {
                this.vcLib.VirtualChannelWrite(this.channel, data);
            }
        }

        protected override byte[] ReceiveSync()
        {
            if (this.channel != IntPtr.Zero && this.terminalConnected)
            {
                // A null result means no data arrived or the read was cancelled.
                return this.vcLib.VirtualChannelRead(this.channel, this.cancelEvent);
            }
            return null;
        }

        private static ILogger CreateLogger(string channelName, ILoggerFacade loggerFacade)
        {
            return new Logging.LazyLogger($"ICAConnection[{channelName}]", loggerFacade);
        }

        /// <summary>
        /// Only WFActive and WFConnected count as connected; every other state reports false. It
        /// needs vcLib to exist, so it runs only after ConnectSync has created it.
        /// </summary>
        private bool GetConnectionState()
        {
            NativeMethods.ConnectStateClass state = this.vcLib.QuerySessionState(WFAPI.CurrentServerHandle, WFAPI.CurrentSession);

            // Log session state when changes
            if (state != this.currentState)
            {
                this.currentState = state;
                this.Logger.Debug(string.Format("ConnectionState: {0}", this.currentState));
            }

            return (state == NativeMethods.ConnectStateClass.WFActive || state == NativeMethods.ConnectStateClass.WFConnected);
        }
    }
}
