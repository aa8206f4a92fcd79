/*
 * Checks window tracking through test subclasses that replace the Win32 parts with fixed values.
 * TestWindowTracker offers a list of elements and creates TestControlTrackers with a constant
 * 200×200 bound. The first test runs Track passes and expects one add event when an enabled
 * element appears and one remove event when it is disabled. TestTrackingManager records timer
 * calls instead of running a timer and runs dispatcher actions inline. The second test uses it to
 * check that the timer starts with the first started tracking and stops only when the last running
 * one goes.
 */
namespace SeldaNix.WindowTracking.Tests
{
    using System;
    using System.Collections.Generic;

    using SeldaNix.Logging;
    using SeldaNix.MediaClient.Utilities;
    using SeldaNix.WindowTracking.DTOs;
    using SeldaNix.WindowTracking.Interfaces;
    using SeldaNix.WindowTracking.WindowTracking;

    using Xunit;

    public class WindowTrackingTests
    {
        /// <summary>
        /// A fixed handle that serves only as an identity: it is never used as a real window.
        /// </summary>
        private static readonly HWNDWrapper Window = new HWNDWrapper(new IntPtr(0x1234));

        [Fact]
        public void ElementAppearingAndGoingRaisesAddThenRemoveForItsWindow()
        {
            var element = new Element { TrackingID = Guid.NewGuid(), TrackingName = "video", TrackingEnabled = true };
            var trackings = new TrackingCollection();
            var tracking = new Tracking<Element>();
            trackings.Add(tracking);
            var events = new List<string>();
            // Each event is flattened into a string, so order, window, ID, name and element
            // identity can all be compared in one assertion.
            tracking.AddTrackable += (s, e) => events.Add($"add {e.Window} {e.TrackingID} {e.TrackingName} {e.Trackable == element}");
            tracking.RemoveTrackable += (s, e) => events.Add($"remove {e.Window} {e.TrackingID} {e.TrackingName} {e.Trackable == element}");
            var tracker = new TestWindowTracker(Window, trackings);
            // The desktop is 1920×1080 with no foreground rectangles, so the element's bounds of
            // (100,50)-(300,250) lie fully on screen and nothing covers them.
            var context = new TrackingContext { DesktopBounds = new RECT(0, 0, 1920, 1080), ForegroundRects = new List<NamedRect>() };

            tracker.Elements.Add(element);
            tracker.Track(context);
            // A second pass with the element unchanged raises no second add: the expected list
            // holds one add only.
            tracker.Track(context);
            // Disabling tracking is enough for the next pass to raise remove, even though the
            // element stays in Elements.
            element.TrackingEnabled = false;
            tracker.Track(context);

            Assert.Equal(new[] { $"add {Window} {element.TrackingID} video True", $"remove {Window} {element.TrackingID} video True" }, events);
        }

        [Fact]
        public void TimerRunsFromFirstStartedTrackingUntilLastStopped()
        {
            var manager = new TestTrackingManager();
            var first = manager.RegisterTracking<Element>();
            var second = manager.RegisterTracking<Element>();

            first.Start();
            second.Start();
            // Stopping the first tracking leaves the timer running, because the second is still
            // started.
            first.Stop();
            Assert.Equal(new[] { "start" }, manager.Timer);

            // Unregistering the last running tracking stops the timer and leaves the manager
            // inactive.
            manager.UnregisterTracking(second);
            Assert.Equal(new[] { "start", "stop" }, manager.Timer);
            Assert.False(manager.IsActive);
        }

        private class Element : ITrackableElement
        {
            public Guid TrackingID { get; set; }

            public string TrackingName { get; set; }

            public bool TrackingEnabled { get; set; }

            public object TrackingData => null;
        }

        /// <summary>
        /// A NamedRect with a constant rectangle and the name "fixed". Clone copies the same
        /// rectangle.
        /// </summary>
        private class FixedRect : NamedRect
        {
            private readonly RECT rect;

            public FixedRect(RECT rect)
            {
                this.rect = rect;
            }

            protected override RECT ComputeRect() => rect;

            protected override string ComputeName() => "fixed";

            protected override NamedRect Clone() => new FixedRect(rect);
        }

        private class TestControlTracker : ControlTracker
        {
            public TestControlTracker(HWNDWrapper window, ITrackableElement element, TrackingCollection trackings)
                : base(window, element, trackings, new DisabledLoggerFacade())
            {
            }

            protected override IEnumerable<NamedRect> GetForegroundRects() => new NamedRect[0];

            /// <summary>
            /// Bounds run from (100,50) to (300,250), which is 200×200, and the clip bounds return
            /// the same rectangle.
            /// </summary>
            protected override NamedRect GetBounds() => new FixedRect(new RECT(100, 50, 300, 250));

            protected override NamedRect GetClipBounds() => GetBounds();
        }

        private class TestWindowTracker : WindowTracker
        {
            public TestWindowTracker(HWNDWrapper window, TrackingCollection trackings)
                : base(window, trackings, new DisabledLoggerFacade())
            {
            }

            public List<ITrackableElement> Elements { get; } = new List<ITrackableElement>();

            /// <summary>
            /// Each Track pass reads this list, so the test adds or changes elements between
            /// passes.
            /// </summary>
            protected override IEnumerable<ITrackableElement> GetTrackableElements() => Elements;

            protected override ControlTracker CreateControlTracker(ITrackableElement trackableElement, TrackingCollection trackings)
                => new TestControlTracker(Window, trackableElement, trackings);

            protected override IEnumerable<NamedRect> GetForegroundRects() => new NamedRect[0];
        }

        private class TestTrackingManager : TrackingManager
        {
            public TestTrackingManager()
                : base(new DisabledLoggerFacade())
            {
            }

            public List<string> Timer { get; } = new List<string>();

            /// <summary>
            /// Timer calls are recorded as "start" and "stop" so the test can check their order and
            /// count.
            /// </summary>
            protected override void StartTrackingTimer() => Timer.Add("start");

            protected override void StopTrackingTimer() => Timer.Add("stop");

            protected override IEnumerable<NamedRect> GetForegroundRects() => new NamedRect[0];

            protected override IEnumerable<HWNDWrapper> GetApplicationWindows() => new HWNDWrapper[0];

            protected override WindowTracker CreateWindowTracker(HWNDWrapper hwnd, TrackingCollection tracking) => new TestWindowTracker(hwnd, tracking);

            /// <summary>
            /// Actions run at once on the calling thread, so their effects can be seen as soon as
            /// the call returns.
            /// </summary>
            protected override void InvokeOnDispatcher(Action action) => action();
        }
    }
}
