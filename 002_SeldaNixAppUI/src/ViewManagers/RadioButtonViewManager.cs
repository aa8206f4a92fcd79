/*
 * Bridges a WPF RadioButton to React Native. It creates styled instances, passes checked and
 * unchecked changes to JavaScript as events, and applies the groupName, isChecked and circleSize
 * props. Handlers are attached in AddEventEmitters and detached in OnDropViewInstance, so the two
 * calls pair up for each view. Children live in the button's single Content slot, so the child
 * methods accept only index 0. Circle size is stored on the view as the RadioButtonCircleSize
 * attached property.
 */
namespace SeldaNix.AppUI.ViewManagers
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using AppUI.AttachedProperties;
	using AppUI.Events.RadioButton;
	using Logging;
	using Logging.Interfaces;
	using ReactNative.Bridge;
	using ReactNative.UIManager;
	using ReactNative.UIManager.Annotations;
	
	/// <summary>
	/// The RadioButton view manager.
	/// </summary>
	public class RadioButtonViewManager : ViewParentManager<RadioButton>
	{
		#region Members

		// logging object.
		private readonly ILogger logger;

		#endregion // Members

		/// <inheritdoc />
		public override string Name
		{
			get
			{
				// React Native looks up this manager by this string, so it must match the name
				// used on the JavaScript side.
				return "RadioButtonViewManager";
			}
		}

		/// <summary>
		/// Kept so the checked and unchecked handlers can reach the UIManagerModule event
		/// dispatcher long after construction.
		/// </summary>
		private ReactContext Context { get; }

		/// <summary>
		/// Creates an instance of <see cref="RadioButtonViewManager"/>.
		/// </summary>
		/// <param name="reactContext">Application's React context.</param>
		public RadioButtonViewManager(ReactContext reactContext)
		{
			if (reactContext == null)
			{
				throw new ArgumentNullException(nameof(reactContext), "Failed to create RadioButton view manager");
			}

			this.Context = reactContext;

			this.logger = new LazyLogger<RadioButtonViewManager>();
		}

		/// <summary>
		/// Create the custom <see cref="RadioButton"/> instance.
		/// </summary>
		/// <param name="reactContext">Application's React context.</param>
		/// <returns>The view instance.</returns>
		protected override RadioButton CreateViewInstance(ThemedReactContext reactContext)
		{
			try
			{
				this.logger.Info("CreateViewInstance - RadioButtonViewManager");

				// These are local values, so WPF gives them precedence over any setters in the
				// style assigned below.
				var radioButton = new RadioButton
				{
					MinHeight = 20,
					BorderBrush = new SolidColorBrush(Color.FromRgb(203, 210, 218)),
					TabIndex = 0,
					VerticalContentAlignment = VerticalAlignment.Center,
				};

				// Set RadioButton style
				var style = Application.Current.FindResource("RadioButtonStyle") as Style;
				// FindResource throws when the key is missing, which lands in the catch below;
				// this check only skips a resource that exists but is not a Style.
				if (style != null)
				{
					radioButton.Style = style;
				}

				return radioButton;
			}
			catch (Exception ex)
			{
				// The original exception's details reach only the log, because the rethrown
				// exception carries just the fixed message.
				this.logger.Error(string.Format("Failed to create 'RadioButtonViewManager' instance - {0}", ex));
				throw new InvalidOperationException("Failed to create 'RadioButtonViewManager' instance");
			}
		}

		/// <inheritdoc />
		protected override void AddEventEmitters(ThemedReactContext reactContext, RadioButton view)
		{
			if (view == null)
				return;

			// The handlers are instance methods of this manager, so each view keeps a reference to
			// it until OnDropViewInstance removes them.
			view.Checked += this.RadioButtonChecked;
			view.Unchecked += this.RadioButtonUnChecked;

			base.AddEventEmitters(reactContext, view);
		}

		///<inheritdoc />
		[Obsolete("Use 'CustomDirectEventTypeConstants' instead.")]
		public override IReadOnlyDictionary<string, object> ExportedCustomDirectEventTypeConstants
		{
			get
			{
				// Maps the names produced by RadioButtonCheckedEvent.EventName to the JavaScript
				// props onChecked and onUnChecked. A new dictionary is built on each read.
				return new Dictionary<string, object>
				{
					{  "onCheckedEvent", new Dictionary<string, object>
						{
							{ "registrationName", "onChecked" },
						}
					},
					{  "onUnCheckedEvent", new Dictionary<string, object>
						{
							{ "registrationName", "onUnChecked" },
						}
					}
				};
			}
		}

		/// <inheritdoc />
		public override void OnDropViewInstance(ThemedReactContext reactContext, RadioButton view)
		{
			if (view == null)
				return;

			// Mirrors the subscriptions made in AddEventEmitters.
			view.Checked -= this.RadioButtonChecked;
			view.Unchecked -= this.RadioButtonUnChecked;

			base.OnDropViewInstance(reactContext, view);
		}

		/// <inheritdoc />
		public override void AddView(RadioButton parent, DependencyObject child, int index)
		{
			// The index is checked before the null checks, so index 1 throws
			// ArgumentOutOfRangeException even when the parent is null.
			if (index != 0)
				throw new ArgumentOutOfRangeException(nameof(index), "RadioButton currently only supports one child.");
			if (parent == null)
				throw new ArgumentNullException(nameof(parent));
			if (child == null)
				throw new ArgumentNullException(nameof(child));

			// An existing child is never replaced silently. RemoveChildAt or RemoveAllChildren
			// must clear Content first.
			if (parent.Content != null)
				throw new InvalidOperationException("RadioButton already has a child element.");

			parent.Content = child;
		}

		/// <inheritdoc />
		public override int GetChildCount(RadioButton parent)
		{
			if (parent == null)
				throw new ArgumentNullException(nameof(parent));

			// Content holds at most one child, so the count is either 0 or 1.
			return parent.Content != null ? 1 : 0;
		}

		/// <inheritdoc />
		public override DependencyObject GetChildAt(RadioButton parent, int index)
		{
			if (index != 0)
				throw new ArgumentOutOfRangeException(nameof(index), "RadioButton currently only supports one child.");

			return EnsureChild(parent);
		}

		private static DependencyObject EnsureChild(RadioButton view)
		{
			var child = view.Content;
			if (child == null)
				throw new InvalidOperationException("RadioButton does not have any children.");

			// Content can hold any object, such as a plain string. Only DependencyObject children
			// are returned.
			if (child is DependencyObject == false)
				throw new InvalidOperationException("Invalid child element in RadioButton.");

			return (DependencyObject)child;
		}

		/// <inheritdoc />
		public override void RemoveChildAt(RadioButton parent, int index)
		{
			if (index != 0)
				throw new ArgumentOutOfRangeException(nameof(index), "RadioButton currently only supports one child.");

			if (parent != null)
			{
				// Index 0 is the only slot, so clearing Content removes the single child.
				parent.Content = null;
			}
		}

		/// <inheritdoc />
		public override void RemoveAllChildren(RadioButton parent)
		{
			if(parent != null)
			{
				parent.Content = null;
			}
		}

		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "OK")]
		private void RadioButtonChecked(object sender, RoutedEventArgs e)
		{
			if (sender != null)
			{
				RadioButton radioButton = sender as RadioButton;

				// Only views carrying a React tag dispatch events, because the tag identifies the
				// target view on the JavaScript side.
				if (radioButton.HasTag())
				{
					// Dispatch event for radio button checked
					this.Context.GetNativeModule<UIManagerModule>()
						.EventDispatcher.DispatchEvent(new RadioButtonCheckedEvent(radioButton.GetTag(), true));
				}
			}
		}

		/// <summary>
		/// When buttons share a group, checking one unchecks the other in WPF. JavaScript then
		/// receives an onChecked for one tag and an onUnChecked for the other.
		/// </summary>
		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "OK")]
		private void RadioButtonUnChecked(object sender, RoutedEventArgs e)
		{
			if (sender != null)
			{
				RadioButton radioButton = sender as RadioButton;

				if (radioButton.HasTag())
				{
					// Dispatch event for radio button unchecked
					this.Context.GetNativeModule<UIManagerModule>()
						.EventDispatcher.DispatchEvent(new RadioButtonCheckedEvent(radioButton.GetTag(), false));
				}
			}
		}

		/// <summary>
		/// Set the group name of the button.
		/// </summary>
		/// <param name="view">The view.</param>
		/// <param name="groupName">The group name property.</param>
		[ReactProp("groupName")]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "OK")]
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "OK")]
		public void SetGroupName(RadioButton view, string groupName)
		{
			if (view != null)
			{
				// WPF keeps buttons with the same GroupName mutually exclusive. Buttons without a
				// group name are grouped by their shared parent.
				view.GroupName = groupName;
			}
		}

		/// <summary>
		/// Set whether the radio button is checked.
		/// </summary>
		/// <param name="view">The view.</param>
		/// <param name="isChecked">The boolean indicating the state of the radio button.</param>
		[ReactProp("isChecked")]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "OK")]
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "OK")]
		public void SetIsChecked(RadioButton view, bool isChecked)
		{
			if (view != null)
			{
				// Changing IsChecked to a different value raises Checked or Unchecked, so a prop
				// update also sends the matching event back to JavaScript. Setting the same value
				// raises nothing.
				view.IsChecked = isChecked;
			}
		}

		/// <summary>
		/// Set the circle size of the radio button indicator.
		/// </summary>
		/// <param name="view">The view.</param>
		/// <param name="value">The circle size value.</param>
		[ReactProp("circleSize")]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "OK")]
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "OK")]
		public void SetCircleSize(RadioButton view, int value)
		{
			if (view != null)
			{
				// Views where this prop is never set report the attached property's default of 8.
				RadioButtonCircleSize.SetValue(view, value);
			}
		}

	}
}
