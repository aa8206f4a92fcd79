using Newtonsoft.Json.Linq;
using ReactNative.UIManager.Events;

namespace SeldaNix.ReactNative.UIComponents.Events.RadioButton
{
    /// <summary>
    /// Represents a checked/unchecked event.
    /// </summary>
    public class RadioButtonCheckedEvent : Event
    {
        private readonly bool isChecked;

        /// <summary>
        /// Instantiates a new <see cref="RadioButtonCheckedEvent"/>.
        /// </summary>
        /// <param name="viewTag"></param>
        /// <param name="isChecked"></param>
        public RadioButtonCheckedEvent(int viewTag, bool isChecked)
            : base(viewTag)
        {
            this.isChecked = isChecked;
        }

        /// <summary>
        /// The name of the event.
        /// </summary>
        public override string EventName
        {
            get
            {
                // The event name depends on the checked state at construction time, so checking
                // and unchecking reach separate JavaScript handlers.
                return isChecked ? "onCheckedEvent" : "onUnCheckedEvent";
            }
        }

        /// <inheritdoc/>
        public override void Dispatch(RCTEventEmitter eventEmitter)
        {
            // The event carries no payload. A null emitter is skipped rather than causing a throw.
            eventEmitter?.receiveEvent(ViewTag, EventName, null);
        }
    }
}
