/*
 * Fired when a hint icon is clicked: it carries the view's tag and, when dispatched, sends
 * onClickEvent without a payload, skipping a null emitter.
 */
using ReactNative.UIManager.Events;

namespace SeldaNix.AppUI.ViewManagers.Hint
{
    public class HintIconClickEvent : Event
    {
        public HintIconClickEvent(int viewTag) : base(viewTag) { }

        public override string EventName
        {
            get { return "onClickEvent"; }
        }

        public override void Dispatch(RCTEventEmitter eventEmitter)
        {
            if (eventEmitter != null)
            {
                eventEmitter.receiveEvent(this.ViewTag, this.EventName, null);
            }
        }
    }
}
