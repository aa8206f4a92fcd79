/*
 * Reports a failure for one native view to JavaScript: the constructor stores the view's tag, and
 * Dispatch sends the event "topGifFail" for that tag through the emitter.
 */
using ReactNative.UIManager.Events;
using Newtonsoft.Json.Linq;
using System;

namespace SeldaNix.ReactNative.UIComponents
{
    class ImageFailedEvent : Event
    {
        public ImageFailedEvent(int viewTag)
            : base(viewTag)
        {
        }

        public override string EventName
        {
            get
            {
                return "topGifFail";
            }
        }

        public override void Dispatch(RCTEventEmitter eventEmitter)
        {
            if (eventEmitter == null)
            {
                throw new ArgumentNullException("eventEmitter");
            }

            // The payload is an empty object, so JavaScript handlers get no error details.
            eventEmitter.receiveEvent(ViewTag, EventName, new JObject());
        }
    }
}
