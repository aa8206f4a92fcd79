namespace SeldaNix.AppUI.Events.Collaboration
{
    using Newtonsoft.Json.Linq;
    using ReactNative.UIManager.Events;

    /// <summary>
    /// Tells the script that a drag in a device list completed, with the dragged and target ids.
    /// </summary>
    public class DragnDropCompletedEvent : Event
    {
        private readonly JObject data;

        /// <summary>
        /// Instantiates the event for the given view tag.
        /// </summary>
        /// <param name="viewTag">The view tag.</param>
        /// <param name="data">The ids of the dragged device and the device it now stands before.</param>
        public DragnDropCompletedEvent(int viewTag, JObject data)
            : base(viewTag)
        {
            this.data = data;
        }

        /// <inheritdoc />
        public override string EventName => "dragNDropCompletedEvent";

        /// <inheritdoc />
        public override void Dispatch(RCTEventEmitter eventEmitter)
        {
            eventEmitter?.receiveEvent(ViewTag, EventName, data);
        }
    }
}
