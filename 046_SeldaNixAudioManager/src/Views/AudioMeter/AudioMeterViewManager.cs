/*
 * Drives a level bar per ProgressBar from a DispatcherTimer on that view's own dispatcher. The
 * timers are kept in a map keyed by the view. Setting the recorderKey prop replaces the view's
 * timer. Dropping the view, or disposing the manager, stops the timer. The recorder is looked up
 * by key on every tick, so a recorder created later or deleted meanwhile just shows 0.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Threading;
using ReactNative.UIManager;
using ReactNative.UIManager.Annotations;
using SeldaNix.AudioManager.Impl;

namespace SeldaNix.AudioManager.Views.AudioMeter
{
    /// <summary>
    /// View manager of the audio meter: a level bar (0 to 1) that follows the peak level of the
    /// audio recorder named by its "recorderKey" prop while that recorder exists.
    /// </summary>
    public sealed class AudioMeterViewManager : SimpleViewManager<ProgressBar>, IDisposable
    {
        /// <summary>
        /// At 100 ms each meter reads the device level ten times a second.
        /// </summary>
        private static readonly TimeSpan RefreshInterval = TimeSpan.FromMilliseconds(100);

        private readonly AudioRecorderManager audioRecorderManager;
        private readonly Dictionary<ProgressBar, DispatcherTimer> timers = new Dictionary<ProgressBar, DispatcherTimer>();

        public AudioMeterViewManager(AudioRecorderManager audioRecorderManager)
        {
            this.audioRecorderManager = audioRecorderManager ?? throw new ArgumentNullException(nameof(audioRecorderManager));
        }

        /// <inheritdoc/>
        public override string Name => "AudioMeterView";

        /// <summary>
        /// Sets the key of the recorder whose level the meter shows.
        /// </summary>
        [ReactProp("recorderKey")]
        public void SetRecorderKey(ProgressBar view, string recorderKey)
        {
            // The old timer is stopped first so a view never has two timers, and the bar drops to
            // 0.
            StopTimer(view);
            view.Value = 0;
            // An empty key leaves the bar at 0 with no timer.
            if (string.IsNullOrEmpty(recorderKey))
            {
                return;
            }

            // The timer ticks on the view's dispatcher at Background priority, so the view can be
            // updated directly.
            var timer = new DispatcherTimer(RefreshInterval, DispatcherPriority.Background, (sender, args) =>
            {
                // A key with no recorder reads 0.
                view.Value = audioRecorderManager.GetRecorder(recorderKey)?.AudioMeterInfo.MasterPeakValue ?? 0;
            }, view.Dispatcher);
            timers[view] = timer;
            timer.Start();
        }

        /// <inheritdoc/>
        public override void OnDropViewInstance(ThemedReactContext reactContext, ProgressBar view)
        {
            StopTimer(view);
            base.OnDropViewInstance(reactContext, view);
        }

        public void Dispose()
        {
            // The keys are copied because StopTimer removes entries while the loop runs.
            foreach (var view in new List<ProgressBar>(timers.Keys))
            {
                StopTimer(view);
            }
        }

        /// <inheritdoc/>
        protected override ProgressBar CreateViewInstance(ThemedReactContext reactContext)
        {
            // The range 0 to 1 matches the peak values shown.
            return new ProgressBar { Minimum = 0, Maximum = 1 };
        }

        private void StopTimer(ProgressBar view)
        {
            if (timers.TryGetValue(view, out var timer))
            {
                timer.Stop();
                timers.Remove(view);
            }
        }
    }
}
