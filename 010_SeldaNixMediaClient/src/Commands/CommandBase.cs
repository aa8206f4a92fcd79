namespace SeldaNix.MediaClient.Commands
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Basic commands support class.
    /// </summary>
    public class CommandBase
    {
        #region Properties

        /// <summary>
        /// Gets a value indicating whether this command was invoked.
        /// </summary>
        protected bool IsInvoked { get; private set; }

        /// <summary>
        /// Performance measurement timer.
        /// </summary>
        protected Stopwatch StopWatch { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Asserts IsInvoked state.
        /// </summary>
        protected void AssertIsInvoked()
        {
            // Commands are one-shot; a second invocation throws.
            if (this.IsInvoked)
            {
                throw new InvalidOperationException("Command was already invoked!");
            }
        }

        /// <summary>
        /// Sets the invoked flag.
        /// </summary>
        protected void SetInvoked()
        {
            // There is no lock, so two threads invoking at once can both pass AssertIsInvoked.
            this.IsInvoked = true;
        }
        #endregion
    }
}
