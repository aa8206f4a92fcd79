namespace SeldaNix.AppUI.Events.RadioButton
{
	using ReactNative.UIManager.Events;

	/// <summary>
	/// Defines a radio button checked event.
	/// </summary>
	public class RadioButtonCheckedEvent : Event
	{
		private readonly bool isChecked;

		/// <summary>
		/// Instantiates a checked event for the given view tag.
		/// </summary>
		/// <param name="viewTag">The view tag.</param>
		/// <param name="isChecked">If the radio button is checked.</param>
		public RadioButtonCheckedEvent(int viewTag, bool isChecked)
			: base(viewTag)
		{
			this.isChecked = isChecked;
		}

		/// <inheritdoc />
		public override string EventName
		{
			get
			{
				// The name selects which exported event the script receives and must match the
				// manager's exported keys.
				return this.isChecked ? "onCheckedEvent" : "onUnCheckedEvent";
			}
		}

		/// <inheritdoc />
		public override void Dispatch(RCTEventEmitter eventEmitter)
		{
			if (eventEmitter != null)
			{
				// No payload is sent; the checked state is carried only by the event name.
				eventEmitter.receiveEvent(ViewTag, EventName, null);
			}
		}
	}
}
