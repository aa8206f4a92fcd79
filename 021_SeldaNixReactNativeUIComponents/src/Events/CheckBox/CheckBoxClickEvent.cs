using Newtonsoft.Json.Linq;
using ReactNative.UIManager.Events;

namespace SeldaNix.ReactNative.UIComponents.Events.CheckBox
{
    /// <summary>
    /// Represents a click event.
    /// </summary>
    public class CheckBoxClickEvent : Event
    {
        /// <summary>
        /// Instantiates a new <see cref="CheckBoxClickEvent"/>.
        /// </summary>
        /// <param name="viewTag"></param>
        public CheckBoxClickEvent(int viewTag)
            : base(viewTag)
        {
        }

        /// <summary>
        /// The name of the event.
        /// </summary>
        public override string EventName
        {
            get
            {
                // This name must match the key exported in the checkbox manager's
                // CustomDirectEventTypeConstants, which maps it to onClick.
                return "onClickEvent";
            }
        }

        /// <inheritdoc/>
        public override void Dispatch(RCTEventEmitter eventEmitter)
        {
            // There is no payload, so JavaScript learns only that a toggle happened and must read
            // the new state itself.
            eventEmitter?.receiveEvent(ViewTag, EventName, null);
        }
    }
}
