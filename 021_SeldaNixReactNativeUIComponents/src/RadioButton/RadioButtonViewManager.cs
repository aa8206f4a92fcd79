using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;

using Newtonsoft.Json.Linq;

using ReactNative.Bridge;
using ReactNative.UIManager;
using ReactNative.UIManager.Events;
using ReactNative.UIManager.Annotations;
using SeldaNix.ReactNative.UIComponents.AttachedProperties;
using SeldaNix.ReactNative.UIComponents.Events.RadioButton;

namespace SeldaNix.ReactNative.UIComponents.RadioButton
{
    /// <summary>
    /// Manager for exposing a Native RadioButton class to React Native
    /// </summary>
    public class RadioButtonViewManager : ViewParentManager<System.Windows.Controls.RadioButton>
    {
        /// <summary>
        /// Optional style applied as FocusVisualStyle to every RadioButton this manager creates;
        /// when null, the WPF default focus visual is left in place.
        /// </summary>
        private readonly Style _focusStyle;

        // The Name property.
        public override string Name
        {
            get
            {
                // This string is the name the script layer uses to find this manager, so renaming
                // it breaks every script that refers to it.
                return "RadioButtonViewManager";
            }
        }

        /// <summary>
        /// The extension context
        /// </summary>
        private ReactContext Context { get; }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="RadioButtonViewManager" /> class.
        /// </summary>
        /// <param name="reactContext">The React context.</param>
        /// <param name="focusStyle">RadioButton focus style</param>
        public RadioButtonViewManager(ReactContext reactContext, Style focusStyle = null)
        {
            // A context is required because the Checked and Unchecked handlers get the
            // UIManagerModule from it to dispatch events.
            Context = reactContext ?? throw new ArgumentNullException(nameof(reactContext), "Failed to create RadioButton view manager");
            _focusStyle = focusStyle;
        }

        /// <summary>
        /// Color scheme to style mapping
        /// </summary>
        private Dictionary<String, String> ColorSchemeStyleMap { get; set; } = new Dictionary<string, string>
        {
            { "FORREST", "RadioButtonForrestStyle"},
            { "TRUEBLUE", "RadioButtonTrueBlueStyle"}
        };
        
        /// <summary>
        /// Called when view is being created.
        /// </summary>
        /// <param name="reactContext">React context.</param>
        /// <returns>The view instance.</returns>
        protected override System.Windows.Controls.RadioButton CreateViewInstance(ThemedReactContext reactContext)
        {
            try
            {
                // MinHeight 20 keeps a button with no content tall enough to show its circle, and
                // centred content lines a child label up with the circle.
                var radioButton = new System.Windows.Controls.RadioButton()
                {
                    MinHeight = 20,
                    TabIndex = 0,
                    VerticalContentAlignment = VerticalAlignment.Center
                };
                // The WPF default focus visual is replaced only when a style was passed to the
                // constructor.
                if (_focusStyle != null)
                {
                    radioButton.FocusVisualStyle = _focusStyle;
                }
                return radioButton;
            }
            catch (Exception)
            {
                // Any construction failure is rethrown as InvalidOperationException, and the
                // original exception is not kept as its inner exception.
                throw new InvalidOperationException($"Failed to create '{nameof(RadioButtonViewManager)}' instance");
            }
        }
        
        /// <summary>
        /// Adds event emitter to the RadioButton
        /// </summary>
        /// <param name="reactContext">React context.</param>
        /// <param name="view">The RadioButton instance</param>
        protected override void AddEventEmitters(ThemedReactContext reactContext, System.Windows.Controls.RadioButton view)
        {
            if (view == null)
            {
                return;
            }
            // These handlers are instance methods, so OnDropViewInstance must detach the same two
            // delegates or the view stays referenced by this manager.
            view.Checked += RadioButtonChecked;
            view.Unchecked += RadioButtonUnChecked;
            base.AddEventEmitters(reactContext, view);
        }
        
        /// <summary>
        /// Called when the element needs to be exported.
        /// </summary>
        public override JObject CustomDirectEventTypeConstants
        {
            get
            {
                // The keys must match the event names produced by RadioButtonCheckedEvent; the
                // script layer then receives them as the onChecked and onUnChecked props.
                return new JObject
                {
                    {
                        "onCheckedEvent",
                        new JObject
                        {
                            { "registrationName", "onChecked" },
                        }
                    },
                    {
                        "onUnCheckedEvent",
                        new JObject
                        {
                            { "registrationName", "onUnChecked" },
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Unsubscribes from RadioButton instance events
        /// </summary>
        public override void OnDropViewInstance(ThemedReactContext reactContext, System.Windows.Controls.RadioButton view)
        {
            if (view == null)
            {
                return;
            }
            // Detached before the base cleanup, so a drop that changes IsChecked can no longer
            // dispatch an event for a tag that is being removed.
            view.Checked -= RadioButtonChecked;
            view.Unchecked -= RadioButtonUnChecked;
            base.OnDropViewInstance(reactContext, view);
        }
        
        /// <summary>
        /// Adds a child to the RadioButton instance.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="child">The child element.</param>
        /// <param name="index">
        /// The index parameter is unused. Currently this view can have
        /// a single child.
        /// </param>
        public override void AddView(System.Windows.Controls.RadioButton parent, DependencyObject child, int index)
        {
            // Only index 0 is accepted, which matches the single Content slot of a WPF
            // ContentControl.
            if (index != 0)
            {
                throw new ArgumentOutOfRangeException(nameof(index), $"{nameof(RadioButton)} currently only supports one child.");
            }
            if (parent == null)
            {
                throw new ArgumentNullException(nameof(parent));
            }
            if (child == null)
            {
                throw new ArgumentNullException(nameof(child));
            }
            // A second child is rejected rather than replacing the first, so the script side has
            // to remove the old child before adding a new one.
            if (parent.Content != null)
            {
                throw new InvalidOperationException($"{nameof(RadioButton)} already has a child element.");
            }
            parent.Content = child;
        }
        
        /// <summary>
        /// Returns the number of children.
        /// </summary>
        public override int GetChildCount(System.Windows.Controls.RadioButton parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException(nameof(parent));
            }
            // Reports either 0 or 1, following whether Content is set.
            if (parent.Content == null)
            {
                return 0;
            }
            return 1;
        }
        
        /// <summary>
        /// Gets the child at the specified index.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="index">The index.</param>
        /// <returns>The child dependency object.</returns>
        public override DependencyObject GetChildAt(System.Windows.Controls.RadioButton parent, int index)
        {
            if (index != 0)
            {
                throw new ArgumentOutOfRangeException(nameof(index), $"{nameof(RadioButton)} currently only supports one child.");
            }
            return EnsureChild(parent);
        }

        /// <summary>
        /// Content can hold any object, such as a string set from elsewhere, and only a
        /// DependencyObject can be handed back to the view hierarchy.
        /// </summary>
        private static DependencyObject EnsureChild(System.Windows.Controls.RadioButton view)
        {
            var child = view.Content;
            if (child == null)
            {
                throw new InvalidOperationException($"{nameof(RadioButton)} does not have any children.");
            }
            var element = child as DependencyObject;
            if (element == null)
            {
                throw new InvalidOperationException($"Invalid child element in {nameof(RadioButton)}.");
            }
            return element;
        }
        
        /// <summary>
        /// Removes the child as `index`
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="index">The index.</param>
        public override void RemoveChildAt(System.Windows.Controls.RadioButton parent, int index)
        {
            if (index != 0)
            {
                throw new ArgumentOutOfRangeException(nameof(index), $"{nameof(RadioButton)} currently only supports one child.");
            }
            // A null parent is ignored here, while AddView and GetChildCount throw for it.
            if (parent != null)
            {
               parent.Content = null;
            }
        }

        /// <summary>
        ///  Removes all the children in RadioButton view.
        /// </summary>
        /// <param name="parent">The parent.</param>
        public override void RemoveAllChildren(System.Windows.Controls.RadioButton parent)
        {
            if (parent != null)
            {
                parent.Content = null;
            }
        }

        /// <summary>
        /// Emits RadioButton checked event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButtonChecked(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                // If sender is not a RadioButton, the as-cast yields null and HasTag would then be
                // called on null.
                var radioButton = sender as System.Windows.Controls.RadioButton;
                // Only views with a React tag produce events, because an event with no tag cannot
                // be routed to a script component.
                if (radioButton.HasTag())
                {
                    Context.GetNativeModule<UIManagerModule>().EventDispatcher.DispatchEvent(new RadioButtonCheckedEvent(radioButton.GetTag(), true));
                }
            }
        }

        /// <summary>
        /// Emits RadioButton unchecked event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButtonUnChecked(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                var radioButton = sender as System.Windows.Controls.RadioButton;
                if (radioButton.HasTag())
                {
                    // The same event type is used for both states and only the boolean differs, so
                    // the script side has to read the flag rather than rely on the event name.
                    Context.GetNativeModule<UIManagerModule>().EventDispatcher.DispatchEvent(new RadioButtonCheckedEvent(radioButton.GetTag(), false));
                }
            }
        }

        /// <summary>
        /// Sets the color scheme of the RadioButton instance
        /// </summary>
        /// <param name="view">The view instance.</param>
        /// <param name="colorScheme">The new color scheme</param>
        [ReactProp("colorScheme")]
        public void SetColorScheme(System.Windows.Controls.RadioButton view, string colorScheme = "trueblue")
        {
            // An unknown scheme leaves this null, which clears any earlier Style and falls back to
            // the WPF default RadioButton look.
            Style radioButtonStyle = null;
            
            // Matching ignores case, so "trueblue" and "TRUEBLUE" both map to
            // RadioButtonTrueBlueStyle; a null colorScheme leaves the default look.
            if (colorScheme != null && ColorSchemeStyleMap.TryGetValue(colorScheme.ToUpper(), out string styleKeyName))
            {
                // default style
                radioButtonStyle = Application.Current.TryFindResource(styleKeyName) as Style;
            }
            // This prop and xamlStyle both write view.Style, so whichever prop is applied last
            // wins.
            view.Style = radioButtonStyle;
        }

        /// <summary>
        /// Sets the xaml style of the RadioButton instance
        /// </summary>
        /// <param name="view">The view instance.</param>
        /// <param name="xamlStyle">The new xaml style</param>
        [ReactProp("xamlStyle")]
        public void SetXamlStyle(System.Windows.Controls.RadioButton view, string xamlStyle)
        {
            // A key that is not found yields null and resets the view to the default style.
            var style = xamlStyle != null ? Application.Current.TryFindResource(xamlStyle) as Style : null;
            view.Style = style;
        }

        /// <summary>
        /// Sets the group name of the RadioButton instance
        /// </summary>
        /// <param name="view">The view instance.</param>
        /// <param name="groupName">The new group name of the RadioButton</param>
        [ReactProp("groupName")]
        public void SetGroupName(System.Windows.Controls.RadioButton view, string groupName)
        {
            if (view != null)
            {
                // WPF unchecks the other buttons that share this GroupName within the same parent
                // scope, and each of them then raises Unchecked.
                view.GroupName = groupName;
            }
        }

        /// <summary>
        /// Sets the isEnabled property of the RadioButton instance
        /// </summary>
        /// <param name="view">The view instance.</param>
        /// <param name="disabled">The disabled prop</param>
        [ReactProp("disabled")]
        public void SetIsEnabled(System.Windows.Controls.RadioButton view, bool disabled)
        {
            if (view != null)
            {
                // The prop is inverted: disabled=true sets IsEnabled=false.
                view.IsEnabled = !disabled;
            }
        }

        /// <summary>
        /// Sets the IsChecked property of the RadioButton instance
        /// </summary>
        /// <param name="view">The view instance.</param>
        /// <param name="isChecked">The isChecked prop</param>
        [ReactProp("isChecked")]
        public void SetIsChecked(System.Windows.Controls.RadioButton view, bool isChecked)
        {
            if (view != null)
            {
                // Setting the prop raises Checked or Unchecked, so a prop update from the script
                // layer echoes back as an onChecked or onUnChecked event.
                view.IsChecked = isChecked;
            }
        }


        /// <summary>
        /// Sets the circle size of the RadioButton instance
        /// </summary>
        /// <param name="view">The view instance.</param>
        /// <param name="value">The circle size</param>
        [ReactProp("circleSize")]
        public void SetCircleSize(System.Windows.Controls.RadioButton view, int value)
        {
            if (view != null)
            {
                // The value is stored in an attached property, which templates can bind to in
                // order to size the circle.
                RadioButtonCircleSize.SetValue(view, value);
            }
        }
    }
}
