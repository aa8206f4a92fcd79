/*
 * Runs an action once after a quiet period; each Restart call starts the countdown again, so only
 * the last call of a burst leads to the action.
 */
using System;
using System.Timers;

namespace SeldaNix.MediaClient.Utilities
{
    public class DebounceTimer
    {
        private Timer timer;
        private double milliseconds;
        private Action action;

        public DebounceTimer(double milliseconds, Action action)
        {
            // System.Timers.Timer accepts only intervals above zero and up to Int32.MaxValue, so
            // out-of-range values fail here rather than in Init.
            this.milliseconds = milliseconds > 0 && milliseconds <= int.MaxValue
                ? milliseconds
                : throw new ArgumentOutOfRangeException(nameof(milliseconds));

            this.action = action ?? throw new ArgumentNullException(nameof(action));

            this.Init();
        }

        protected void Init()
        {
            this.timer = new Timer(this.milliseconds) { AutoReset = false };
            this.timer.Elapsed += (sender, args) => this.action.Invoke();
        }

        public void Restart()
        {
            if (this.timer != null)
            {
                // Disposing and rebuilding the timer restarts the full interval: with 300 ms,
                // Restart at 0 ms and again at 200 ms runs the action at 500 ms.
                this.timer.Dispose();
                this.timer = null;
            }

            this.Init();
            this.timer.Start();
        }

        public bool IsActive()
        {
            // False before the first Restart; a non-repeating timer clears Enabled when it fires,
            // so this is true only while a countdown is pending.
            return this.timer != null && this.timer.Enabled;
        }
    }
}
