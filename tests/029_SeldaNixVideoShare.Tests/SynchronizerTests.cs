/*
 * Checks how the Synchronizer turns session events into PlayChanged and Stopped signals for the
 * player controllers. A fake session stands in for the media client's session manager: its Raise
 * methods set State and Position, then fire the matching event. The first test follows session
 * play and pause through to PlayChanged, with the session as sender and the synchronizer's
 * Duration attached. The second covers Sync, which reports the session's current state with the
 * synchronizer as sender, and Close, which raises Stopped. It also checks that nothing arrives
 * once the synchronizer is disposed.
 */
using System;
using System.Collections.Generic;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.VideoShare.Player;
using SeldaNix.VideoShare.Player.DTOs;
using SeldaNix.VideoShare.Player.Events;
using Xunit;

namespace SeldaNix.VideoShare.Tests
{
    /// <summary>
    /// The controllers' signaler over the video share session. (The controllers themselves drive the
    /// WPF PlayerControl and can't be loaded here.)
    /// </summary>
    public class SynchronizerTests
    {
        /// <summary>The session as the media client hands it out: raises the engine's commands.</summary>
        private sealed class Session : IVideoShareSessionManager
        {
            public event EventHandler<VideoShareSessionOpenEventArgs> Open;
            public event EventHandler<VideoShareSessionCloseEventArgs> Close;
            public event EventHandler<VideoShareSessionPlayEventArgs> Play;
            public event EventHandler<VideoShareSessionPauseEventArgs> Pause;
            public VideoShareSessionState State { get; set; }
            public double Position { get; set; }

            /// <summary>
            /// State and Position are set before the event fires, so a handler that reads the
            /// session back sees the new values.
            /// </summary>
            public void RaisePlay(double position) { State = VideoShareSessionState.Playing; Position = position; Play?.Invoke(this, new VideoShareSessionPlayEventArgs { Position = position }); }
            public void RaisePause(double position) { State = VideoShareSessionState.Paused; Position = position; Pause?.Invoke(this, new VideoShareSessionPauseEventArgs { Position = position }); }
            /// <summary>
            /// Close carries no position and leaves State unchanged.
            /// </summary>
            public void RaiseClose() => Close?.Invoke(this, new VideoShareSessionCloseEventArgs());
        }

        [Fact]
        public void SessionPlayAndPauseReachTheControllerAsPlayChangedFromTheSession()
        {
            var session = new Session();
            var signals = new List<Tuple<object, PlayEventArgs>>();
            // Duration is set on the synchronizer rather than on the session, and it is copied
            // into every PlayEventArgs (checked below).
            using (var synchronizer = new Synchronizer(session) { Duration = TimeSpan.FromMinutes(2) })
            {
                synchronizer.PlayChanged += (s, e) => signals.Add(Tuple.Create(s, e));

                session.RaisePlay(12.5);
                session.RaisePause(20);

                Assert.Equal(2, signals.Count);
                // Signals raised by session events carry the session as sender, while Sync
                // (checked in the next test) sends the synchronizer itself.
                Assert.Same(session, signals[0].Item1);
                Assert.Equal(PlayStatus.Playing, signals[0].Item2.Status);
                // Positions arrive in seconds as doubles and come out as TimeSpans: 12.5 becomes
                // 12.5 s.
                Assert.Equal(TimeSpan.FromSeconds(12.5), signals[0].Item2.CurrentPosition);
                Assert.Equal(TimeSpan.FromMinutes(2), signals[0].Item2.Duration);
                Assert.Equal(PlayStatus.Paused, signals[1].Item2.Status);
                Assert.Equal(TimeSpan.FromSeconds(20), signals[1].Item2.CurrentPosition);
            }
        }

        [Fact]
        public void SyncSendsTheSessionsStateFromTheSynchronizerAndNothingOnceDisposed()
        {
            var session = new Session();
            var signals = new List<Tuple<object, PlayEventArgs>>();
            var stopped = 0;
            var synchronizer = new Synchronizer(session);
            synchronizer.PlayChanged += (s, e) => signals.Add(Tuple.Create(s, e));
            synchronizer.Stopped += (s, e) => stopped++;

            // The new session still has its default State, and Sync raises nothing for it.
            synchronizer.Sync();
            Assert.Empty(signals);

            session.RaisePlay(3);
            // The signal raised by RaisePlay itself is dropped, so only the one from Sync is
            // counted.
            signals.Clear();
            synchronizer.Sync();
            // Exactly one signal comes from Sync, and it names the synchronizer as sender.
            Assert.Same(synchronizer, Assert.Single(signals).Item1);
            Assert.Equal(PlayStatus.Playing, signals[0].Item2.Status);
            Assert.Equal(TimeSpan.FromSeconds(3), signals[0].Item2.CurrentPosition);

            // A session close raises Stopped once.
            session.RaiseClose();
            Assert.Equal(1, stopped);

            // After Dispose the synchronizer no longer responds to the session: the pause and
            // close below leave one signal and one stop.
            synchronizer.Dispose();
            session.RaisePause(4);
            session.RaiseClose();
            Assert.Single(signals);
            Assert.Equal(1, stopped);
        }
    }
}
