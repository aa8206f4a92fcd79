using SeldaNix.ReactNative.UIComponents.AttachedProperties;
using SeldaNix.ReactNative.UIComponents.Events.CheckBox;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using ReactNative.UIManager;
using ReactNative.UIManager.Annotations;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNix.ReactNative.UIComponents.CheckBox
{
    /// <summary>
    /// Represents the view manager of a react native checkbox.
    /// </summary>
    public class CheckBoxViewManager : ViewParentManager<System.Windows.Controls.CheckBox>
    {
        private readonly Style focusStyle;

        /// <inheritdoc/>
        public override string Name
        {
            get
            {
                // This is the native component name that JavaScript requires by.
                return "CheckBoxViewManager";
            }
        }

        private ReactContext Context { get; }

        /// <summary>
        /// Keys are upper case because the incoming scheme name is upper-cased before lookup.
        /// </summary>
        private Dictionary<string, string> ColorSchemeStyleMap { get; set; } = new Dictionary<string, string>()
        {
            { "FORREST",  "CheckBoxForrestStyle" },
            { "TRUEBLUE",  "CheckBoxTrueBlueStyle" },
        };

        /// <summary>
        /// Instantiates a new <see cref="CheckBoxViewManager"/>.
        /// </summary>
        public CheckBoxViewManager(ReactContext reactContext, Style focusStyle = null)
        {
            Context = reactContext ?? throw new ArgumentNullException("reactContext", "Failed to create CheckBox view manager");
            this.focusStyle = focusStyle;
        }

        /// <summary>
        /// Creates the CheckBox view instance.
        /// </summary>
        /// <param name="reactContext">The react context.</param>
        /// <returns>
        /// The view instance.
        /// </returns>
        protected override System.Windows.Controls.CheckBox CreateViewInstance(ThemedReactContext reactContext)
        {
            try
            {
                var checkBox = new System.Windows.Controls.CheckBox
                {
                    MinHeight = 20,
                    TabIndex = 0,
                    VerticalContentAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Left
                };

                if (focusStyle != null)
                {
                    // A custom focus visual is applied only when one was supplied; otherwise the
                    // WPF default stays.
                    checkBox.FocusVisualStyle = focusStyle;
                }

                return checkBox;
            }
            catch (Exception)
            {
                throw new InvalidOperationException("Failed to create 'CheckBoxViewManager' instance");
            }
        }

        /// <summary>
        /// Adds event emitter to the view.
        /// </summary>
        /// <param name="reactContext">The react context.</param>
        /// <param name="view">The view instance.</param>
        protected override void AddEventEmitters(ThemedReactContext reactContext, System.Windows.Controls.CheckBox view)
        {
            if (view is null) return;

            // Both toggles raise the same click event, so JavaScript sees one event per state
            // change.
            view.Checked += CheckBoxCheckedHandler;
            view.Unchecked += CheckBoxUncheckedHandler;

            base.AddEventEmitters(reactContext, view);
        }

        /// <summary>
        /// The react native constants set by the view.
        /// </summary>
        /// <returns>
        /// The exported custom direct event types constants.
        /// </returns>
        public override JObject CustomDirectEventTypeConstants
        {
            get
            {
                // This maps the native "onClickEvent" name to the JavaScript "onClick" prop. It
                // must stay in sync with CheckBoxClickEvent.EventName.
                return new JObject
                {
                    {
                        "onClickEvent",
                        new JObject
                        {
                            { "registrationName", "onClick" },
                        }
                    },
                };
            }
        }

        /// <summary>
        /// Called when view is detached from view manager.
        /// </summary>
        /// <param name="reactContext">The React context to use when creating the native view.</param>
        /// <param name="view">The view.</param>
        public override void OnDropViewInstance(ThemedReactContext reactContext, System.Windows.Controls.CheckBox view)
        {
            // Ignore if the instance is null
            if (view is null) return;

            // The handlers are detached on drop so the manager no longer receives events from
            // views it has released.
            view.Checked -= CheckBoxCheckedHandler;
            view.Unchecked -= CheckBoxUncheckedHandler;

            base.OnDropViewInstance(reactContext, view);
        }

        /// <summary>
        /// Adds a child of type <see cref="DependencyObject"/> to 
        /// the parent <see cref="System.Windows.Controls.CheckBox"/> at the given index.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="child">The child to add at the given index.</param>
        /// <param name="index">The index.</param>
        public override void AddView(System.Windows.Controls.CheckBox parent, DependencyObject child, int index)
        {
            if (index != 0)
            {
                throw new ArgumentOutOfRangeException("index", "RadioButton currently only supports one child.");
            }

            if (parent is null)
            {
                throw new ArgumentNullException("parent");
            }

            if (child is null)
            {
                throw new ArgumentNullException("child");
            }

            // Content holds only one child; a second add must go through RemoveChildAt first.
            if (parent.Content != null)
            {
                throw new InvalidOperationException("RadioButton already has a child element.");
            }

            parent.Content = child;
        }

        /// <summary>
        /// Gets the child count.
        /// </summary>
        /// <param name="parent">The parent <see cref="System.Windows.Controls.CheckBox"/>.</param>
        /// <returns>The child count.</returns>
        public override int GetChildCount(System.Windows.Controls.CheckBox parent)
        {
            if (parent is null)
            {
                throw new ArgumentNullException("parent");
            }

            // Only a DependencyObject child is reported; empty or non-visual content counts as
            // no child.
            return parent.Content is DependencyObject ? 1 : 0;
        }

        /// <summary>
        /// Gets a child at the given index.
        /// </summary>
        /// <param name="parent">The parent <see cref="System.Windows.Controls.CheckBox"/>.</param>
        /// <param name="index">The index.</param>
        /// <returns>The child at the given index.</returns>
        public override DependencyObject GetChildAt(System.Windows.Controls.CheckBox parent, int index)
        {
            if (index != 0)
            {
                throw new ArgumentOutOfRangeException("index", "CheckBox currently only supports one child.");
            }

            return EnsureChild(parent);
        }

        private static DependencyObject EnsureChild(System.Windows.Controls.CheckBox view)
        {
            var content = view.Content;
            if (content is null)
            {
                throw new InvalidOperationException("CheckBox does not have any children.");
            }

            if (!(content is DependencyObject child))
            {
                throw new InvalidOperationException("Invalid child element in CheckBox.");
            }

            return child;
        }

        /// <summary>
        /// Removes the child at the given index from the container.
        /// </summary>
        /// <param name="parent">The parent <see cref="System.Windows.Controls.CheckBox"/>.</param>
        /// <param name="index">The index.</param>
        public override void RemoveChildAt(System.Windows.Controls.CheckBox parent, int index)
        {
            if (index != 0)
            {
                throw new ArgumentOutOfRangeException("index", "CheckBox currently only supports one child.");
            }

            if (parent != null)
            {
                parent.Content = null;
            }
        }

        /// <summary>
        /// Removes all children from the container.
        /// </summary>
        /// <param name="parent">The parent <see cref="System.Windows.Controls.CheckBox"/>.</param>
        public override void RemoveAllChildren(System.Windows.Controls.CheckBox parent)
        {
            if (parent != null)
            {
                parent.Content = null;
            }
        }

        private void CheckBoxUncheckedHandler(object sender, RoutedEventArgs e)
        {
            DispatchClickEvent(sender);
        }

        private void CheckBoxCheckedHandler(object sender, RoutedEventArgs e)
        {
            DispatchClickEvent(sender);
        }

        [ReactProp("isChecked")]
        public void SetIsChecked(System.Windows.Controls.CheckBox view, bool isChecked)
        {
            if (view is null)
                return;

            // Setting IsChecked from a prop raises Checked or Unchecked. The flag suppresses the
            // click event during this assignment so that only user toggles reach JavaScript. The
            // flag must be cleared after the assignment.
            IgnoreCheckedHandlers.SetValue(view, true);
            view.IsChecked = isChecked;
            IgnoreCheckedHandlers.SetValue(view, false);
        }

        [ReactProp("content")]
        public void SetContent(System.Windows.Controls.CheckBox view, object content)
        {
            if (view is null)
                return;

            view.Content = content;
        }

        [ReactProp("isEnabled")]
        public void SetIsEnabled(System.Windows.Controls.CheckBox view, bool isEnabled)
        {
            if (view is null)
                return;

            view.IsEnabled = isEnabled;
        }

        [ReactProp("isTabStop")]
        public void SetIsTabStop(System.Windows.Controls.CheckBox view, bool isTabStop)
        {
            if (view is null) return;

            view.IsTabStop = isTabStop;
        }

        [ReactProp("fill")]
        public void SetFill(System.Windows.Controls.CheckBox view, string fill)
        {
        }

        [ReactProp("colorScheme")]
        public void SetColorScheme(System.Windows.Controls.CheckBox view, string colorScheme)
        {
            Style style = null;
            // A null or unknown scheme clears the style back to the default.
            if (colorScheme != null && this.ColorSchemeStyleMap.TryGetValue(colorScheme.ToUpper(), out string resourceKey))
            {
                // This returns null if the resource is missing, which also resets the style.
                style = Application.Current.TryFindResource(resourceKey) as Style;
            }

            view.Style = style;
        }

        [ReactProp("xamlStyle")]
        public void SetXamlStyle(System.Windows.Controls.CheckBox view, string xamlStyle)
        {
            // A null or unknown key sets the style to null, so the default checkbox style is restored.
            Style style = xamlStyle != null ? Application.Current.TryFindResource(xamlStyle) as Style : null;
            view.Style = style;
        }

        private void DispatchClickEvent(object sender)
        {
            if (sender is null) return;

            if (!(sender is System.Windows.Controls.CheckBox c))
            {
                return;
            }

            // The event is sent only for views registered with the UI manager (tagged) and not
            // during a programmatic IsChecked change.
            if (c.HasTag() && !IgnoreCheckedHandlers.GetValue(c))
            {
                Context.GetNativeModule<UIManagerModule>().EventDispatcher.DispatchEvent(new CheckBoxClickEvent(c.GetTag()));
            }
        }
    }
}
