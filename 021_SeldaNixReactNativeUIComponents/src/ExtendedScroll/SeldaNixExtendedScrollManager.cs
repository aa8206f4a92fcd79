using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Collections.Generic;

using Newtonsoft.Json.Linq;

using ReactNative.Bridge;
using ReactNative.UIManager;
using ReactNative.UIManager.Events;
using ReactNative.Views.Scroll;
using ReactNative.UIManager.Annotations;
using SeldaNix.UIComponents.ExtendedScroll;

namespace SeldaNix.ReactNative.UIComponents.ExtendedScroll
{
    /// <summary>
    /// ExtendedScrollView view manager to expose Native SeldaNix ExtendedScrollViewer to React Native
    /// </summary>
    public class SeldaNixExtendedScrollManager : ViewParentManager<ExtendedScrollViewer>
    {
        #region Enums
        /// <summary>
        /// Command ids that the script layer sends to ReceiveCommand; they must match the ids used
        /// on the script side.
        /// </summary>
        private const int CommandScrollTo = 1;
        private const int CommandScrollToEnd = 2;

        /// <summary>
        /// Holds per-view state keyed by the view instance; an entry is added in CreateViewInstance
        /// and removed in OnDropViewInstance.
        /// </summary>
        private readonly IDictionary<ExtendedScrollViewer, ScrollViewerData> extendedScrollViewerData
            = new Dictionary<ExtendedScrollViewer, ScrollViewerData>();

        private class ScrollViewerData
        {
            public ScrollBarVisibility HorizontalScrollBarVisibility
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Event carrying a prebuilt payload, which Dispatch forwards to the emitter unchanged.
        /// </summary>
        private class ScrollEvent : Event
        {
            private readonly ScrollEventType evtype;
            private readonly JObject jdata;

            private String GetEventType()
            {
                return "evtype";
            }

            public ScrollEvent(int viewTag, ScrollEventType type, JObject data)
                : base(viewTag)
            {
                evtype = type;
                jdata = data;
            }

            /// <summary>
            /// These names must stay in step with GetJavaScriptEventName, because the exported
            /// constants are built from that method.
            /// </summary>
            public override string EventName
            {
                get
                {
                    switch (evtype)
                    {
                        case ScrollEventType.BeginDrag:
                            return "topScrollBeginDrag";
                        case ScrollEventType.EndDrag:
                            return "topScrollEndDrag";
                        case ScrollEventType.Scroll:
                            return "topScroll";
                        default:
                            // The parameter name reported here comes from GetEventType, a fixed
                            // string.
                            throw new ArgumentOutOfRangeException(GetEventType(), "Unknown scroll event type");
                    }
                }
            }

            public override void Dispatch(RCTEventEmitter eventEmitter)
            {
                if (eventEmitter == null)
                {
                    throw new ArgumentNullException(nameof(eventEmitter));
                }

                // jdata is sent as built in EmitScrollEvent, and ViewTag is the tag that was
                // passed to the constructor.
                eventEmitter.receiveEvent(ViewTag, EventName, jdata);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns view manager name
        /// </summary>
        public override string Name
        {
            get
            {
                // This string is the name the script layer uses to find this manager.
                return "SeldaNixExtendedScrollManager";
            }
        }

        /// <summary>
        /// return ScrollView Event Name
        /// </summary>
        private string GetJavaScriptEventName(ScrollEventType type)
        {
            switch (type)
            {
                case ScrollEventType.BeginDrag:
                    return "topScrollBeginDrag";
                case ScrollEventType.EndDrag:
                    return "topScrollEndDrag";
                case ScrollEventType.Scroll:
                    return "topScroll";
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), string.Format("Unknown scroll event type '{0}'.", type));
            }
        }

        /// <summary>
        ///  Gets the set of custom direct event types.
        /// </summary>
        [Obsolete("Use 'CustomDirectEventTypeConstants' instead.")]
        public override IReadOnlyDictionary<string, object> ExportedCustomDirectEventTypeConstants
        {
            get
            {
                // Maps each native event name to the prop name the script layer listens on, for
                // example topScroll to onScroll.
                return new Dictionary<string, object>
                {
                    { GetJavaScriptEventName(ScrollEventType.BeginDrag), new Dictionary<string, object>() { { "registrationName", "onScrollBeginDrag" } } },
                    { GetJavaScriptEventName(ScrollEventType.EndDrag), new Dictionary<string, object>() { { "registrationName", "onScrollEndDrag" } } },
                    { GetJavaScriptEventName(ScrollEventType.Scroll), new Dictionary<string, object>() { { "registrationName", "onScroll" } } },
                };
            }
        }
        #endregion

        #region Methods
        /// <summary>
        ///  Sets the background color for view.
        /// </summary>
        /// <param name="view">View to manage</param>
        /// <param name="color">set color for view</param>
        [ReactProp("backgroundColor", CustomType = "Color", DefaultUInt32 = 0x00ffffff)]
        public void SetBackgroundColor(ExtendedScrollViewer view, uint color)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            // The default 0x00ffffff has an alpha of zero, so an unset background renders as
            // transparent.
            view.Background = new SolidColorBrush(ColorHelpers.Parse(color));
        }

        /// <summary>
        /// Sets the property in view to enable scrolling or not
        /// </summary>
        /// <param name="view">View to manage</param>
        /// <param name="enabled">scroll enabled value</param>
        [ReactProp("scrollEnabled", DefaultBoolean = true)]
        public void SetEnabled(ExtendedScrollViewer view, bool enabled)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            // Turning scrolling off disables the whole control, so its content also stops taking
            // input.
            view.IsEnabled = enabled;
        }

        /// <summary>
        /// Sets the horizontal scrolling.
        /// </summary>
        /// <param name="view">The view to manage.</param>
        /// <param name="horizontal">horizontal enabled value</param>
        [ReactProp("horizontal")]
        public void SetHorizontal(ExtendedScrollViewer view, bool horizontal)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            // The chosen visibility is written both to the view and to its ScrollViewerData entry;
            // a view with no entry throws KeyNotFoundException.
            view.HorizontalScrollBarVisibility = extendedScrollViewerData[view].HorizontalScrollBarVisibility = horizontal
                ? ScrollBarVisibility.Auto : ScrollBarVisibility.Disabled;
        }

        /// <summary>
        /// Sets the show status of horizental scroll indicator.
        /// </summary>
        /// <param name="view">The view to manage.</param>
        /// <param name="showIndicator">indicator enabled value</param>
        [ReactProp("showsHorizontalScrollIndicator")]
        public void SetShowsHorizontalScrollIndicator(ExtendedScrollViewer view, bool showIndicator)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            // This writes the same property as the horizontal prop, but keeps it Disabled while
            // horizontal scrolling is off; Hidden still allows scrolling, while Disabled does not.
            view.HorizontalScrollBarVisibility = extendedScrollViewerData[view].HorizontalScrollBarVisibility == ScrollBarVisibility.Disabled
                ? ScrollBarVisibility.Disabled
                : showIndicator ? ScrollBarVisibility.Auto : ScrollBarVisibility.Hidden;
        }

        /// <summary>
        /// Sets the show status of vertical scroll indicator.
        /// </summary>
        /// <param name="view">The view to manage.</param>
        /// <param name="showIndicator">indicator enabled value</param>
        [ReactProp("showsVerticalScrollIndicator")]
        public void SetShowsVerticalScrollIndicator(ExtendedScrollViewer view, bool showIndicator)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            view.VerticalScrollBarVisibility = showIndicator ? ScrollBarVisibility.Auto : ScrollBarVisibility.Hidden;
        }
        /// <summary>
        /// Sets the minimum horizontal width to the content in view
        /// </summary>
        /// <param name="view">The view to manage</param>
        /// <param name="scrollWidth">scroll minimum width</param>
        [ReactProp("scrollWidth")]
        public void SetScrollWidth(ExtendedScrollViewer view, double scrollWidth)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            // This sets MinWidth on the viewer itself, not on its content.
            view.MinWidth = scrollWidth;
        }

        /// <summary>
        /// Sets a boolean value that determines whether mousewheel is enabled on view
        /// </summary>
        /// <param name="view">The view to manage</param>
        /// <param name="enabled">specify whether mousewheel is enabled</param>
        [ReactProp("enableMouseWheel")]
        public void SetEnableMouseWheel(ExtendedScrollViewer view, bool enabled)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            view.EnableMouseWheel = enabled;
        }

        /// <summary>
        /// Adds a child to the scroll view.
        /// </summary>
        /// <param name="parent">The parent view.</param>
        /// <param name="child">The child element.</param>
        /// <param name="index">
        /// The index parameter is unused. Currently scroll view supports only
        /// a single child.
        /// </param>
        public override void AddView(ExtendedScrollViewer parent, DependencyObject child, int index)
        {
            if (index != 0)
            {
                throw new ArgumentOutOfRangeException(nameof(index), "ExtendedScrollViewer currently only supports one child.");
            }

            if (parent == null)
            {
                throw new ArgumentNullException(nameof(parent));
            }

            if (child == null)
            {
                throw new ArgumentNullException(nameof(child));
            }

            if (parent.Content != null)
            {
                throw new InvalidOperationException("ExtendedScrollViewer already has a child element.");
            }

            // ScrollViewer will expand child to fit viewport by default unless we let
            // scroll horizontally. This is common React pattern (like with full-screen menus)
            // so we're doing the same by default.
            child.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Top);
            child.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Left);

            parent.Content = child;
        }

        /// <summary>
        /// Gets the child at the specified index.
        /// </summary>
        /// <param name="parent">The parent view.</param>
        /// <param name="index">The index.</param>
        /// <returns>The child element.</returns>
        public override DependencyObject GetChildAt(ExtendedScrollViewer parent, int index)
        {
            if (index != 0)
            {
                throw new ArgumentOutOfRangeException(nameof(index), "ScrollView currently only supports one child.");
            }
            return EnsureChild(parent);
        }

        /// <summary>
        /// Returns the number of children.
        /// </summary>
        public override int GetChildCount(ExtendedScrollViewer parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException(nameof(parent));
            }

            if (parent.Content == null)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// Removes all the children of the parent view.
        /// </summary>
        /// <param name="parent">The parent view.</param>
        public override void RemoveAllChildren(ExtendedScrollViewer parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException(nameof(parent));
            }

            parent.Content = null;
        }

        /// <summary>
        /// Removes the child at the specified index.
        /// </summary>
        /// <param name="parent">The parent view.</param>
        /// <param name="index">The index.</param>
        public override void RemoveChildAt(ExtendedScrollViewer parent, int index)
        {
            if (index != 0)
            {
                throw new ArgumentOutOfRangeException(nameof(index), "ScrollView currently only supports one child.");
            }

            // EnsureChild is called first so that removing from an empty viewer throws instead of
            // passing silently.
            EnsureChild(parent);
            RemoveAllChildren(parent);
        }


        /// <summary>
        /// Called when view is being destroyed. Override this method to do any necessary cleanup in the
        /// scroll view.
        /// </summary>
        /// <param name="reactContext">The React context.</param>
        /// <param name="view">The view instance.</param>
        public override void OnDropViewInstance(ThemedReactContext reactContext, ExtendedScrollViewer view)
        {
            if (reactContext == null)
            {
                throw new ArgumentNullException(nameof(reactContext));
            }

            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            // The dictionary entry is removed after the base cleanup, so anything the base
            // triggers can still read it.
            base.OnDropViewInstance(reactContext, view);
            extendedScrollViewerData.Remove(view);
            // Clean up listeners within the view.
            view.ScrollChanged -= OnViewChanging;
            view.ManipulationStarted -= OnDirectManipulationStarted;
            view.ManipulationCompleted -= OnDirectManipulationCompleted;
        }

        /// <summary>
        ///  Used to receive commands related to scroll view from JS layer.
        /// </summary>
        /// <param name="view">The view to be manipulated based on command</param>
        /// <param name="commandId">The command Id</param>
        /// <param name="args">The arguments for the particular command Id.</param>
        public override void ReceiveCommand(ExtendedScrollViewer view, int commandId, JArray args)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            if (args == null)
            {
                throw new ArgumentNullException(nameof(args));
            }

            double x, y;
            bool animated = false;

            switch (commandId)
            {
                case CommandScrollTo:
                    // ScrollTo expects args [x, y, animated] and ScrollToEnd expects [animated]; a
                    // shorter array throws when it is indexed.
                    x = args[0].Value<double>();
                    y = args[1].Value<double>();
                    animated = args[2].Value<bool>();
                    ScrollTo(view, x, y, animated);
                    break;

                case CommandScrollToEnd:
                    animated = args[0].Value<bool>();
                    ScrollToEnd(view, animated);
                    break;

                default:
                    throw new InvalidOperationException(
                        string.Format("Unsupported command '{0}' received by '{1}'.",
                        commandId,
                        typeof(ReactScrollViewManager)));
            }
        }

        /// <summary>
        /// Initial set up for view when it is being created.
        /// </summary>
        /// <param name="reactContext">React context.</param>
        /// <returns>The view instance.</returns>
        protected override ExtendedScrollViewer CreateViewInstance(ThemedReactContext reactContext)
        {
            // The entry has to exist before any prop setter runs, because SetHorizontal indexes
            // the dictionary without checking.
            var scrollViewerData = new ScrollViewerData();
            var extendedScrollViewer = new ExtendedScrollViewer
            {
                HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                Focusable = false
            };

            extendedScrollViewerData.Add(extendedScrollViewer, scrollViewerData);
            return extendedScrollViewer;
        }

        /// <summary>
        /// Adds event emitter to the scroll view.
        /// </summary>
        /// <param name="reactContext">React context.</param>
        /// <param name="view">view that represents the native Extended scroll view</param>
        protected override void AddEventEmitters(ThemedReactContext reactContext, ExtendedScrollViewer view)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }
            // Subscriptions are added after the base call, and OnDropViewInstance removes them.
            base.AddEventEmitters(reactContext, view);
            view.ManipulationStarted += OnDirectManipulationStarted;
            view.ManipulationCompleted += OnDirectManipulationCompleted;
            view.ScrollChanged += OnViewChanging;
        }

        /// <summary>
        ///  Handles manipulation completed event.
        /// </summary>
        private void OnDirectManipulationCompleted(object sender, object e)
        {
            var view = (ExtendedScrollViewer)sender;
            EmitScrollEvent(view, ScrollEventType.EndDrag, view.HorizontalOffset, view.VerticalOffset, 1.0);
        }

        /// <summary>
        /// Handles manipulation started event.
        /// </summary>
        private void OnDirectManipulationStarted(object sender, object e)
        {
            var view = (ExtendedScrollViewer)sender;
            EmitScrollEvent(view, ScrollEventType.BeginDrag, view.HorizontalOffset, view.VerticalOffset, 1.0);
        }

        /// <summary>
        /// Handler for scrolling changed events.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">Scroll event arguments.</param>
        private void OnViewChanging(object sender, ScrollChangedEventArgs args)
        {
            var view = (ExtendedScrollViewer)sender;
            // The offsets are read from the event arguments, which WPF fills in after the change
            // has been applied.
            EmitScrollEvent(view, ScrollEventType.Scroll, args.HorizontalOffset, args.VerticalOffset, 1.0);
        }

        /// <summary>
        /// Emits scroll event.
        /// </summary>
        /// <param name="extendedScrollViewer">The extended scroll view.</param>
        /// <param name="eventType">Type of scroll event.</param>
        /// <param name="x">Horizontal offset.</param>
        /// <param name="y">Vertical offset.</param>
        /// <param name="zoomFactor">Current zoom factor.</param>
        private void EmitScrollEvent(ExtendedScrollViewer extendedScrollViewer, ScrollEventType eventType, double x, double y, double zoomFactor)
        {
            // The tag is written both as the event's view tag and as the payload's "target".
            var tag = extendedScrollViewer.GetTag();
            var contentOffset = new JObject()
            {
                { "x", x },
                { "y", y }
            };
            // Insets are always zero, because the viewer has no content inset.
            var insets = new JObject()
            {
                { "top", 0 },
                { "bottom", 0 },
                { "left", 0 },
                { "right", 0 }
            };
            // The extent gives the content size, while ActualWidth and ActualHeight give the
            // visible viewport.
            JObject scrollableDimensions = new JObject()
            {
                { "width", extendedScrollViewer.ExtentWidth },
                { "height", extendedScrollViewer.ExtentHeight },
            };

            JObject layoutMeasurement = new JObject()
            {
                { "width", extendedScrollViewer.ActualWidth },
                { "height", extendedScrollViewer.ActualHeight }
            };

            JObject eventData = new JObject();
            {
                eventData.Add("target", tag);
                eventData.Add("responderIgnoreScroll", true);
                eventData.Add("contentInset", insets);
                eventData.Add("contentSize", scrollableDimensions);
                eventData.Add("layoutMeasurement", layoutMeasurement);
                // The zoom value passed in is always 1.0, because the viewer does not zoom.
                eventData.Add("zoomScale", zoomFactor);
                eventData.Add("contentOffset", contentOffset);
            }

            // The event is disposed once dispatch returns, so the dispatcher has to be finished
            // with the instance at that point.
            using (var scrollEvent = new ScrollEvent(tag, eventType, eventData))
            {
                extendedScrollViewer.GetReactContext()
                    .GetNativeModule<UIManagerModule>()
                    .EventDispatcher
                    .DispatchEvent(scrollEvent);
            }
        }

        /// <summary>
        /// Get child of view
        /// </summary>
        /// <param name="view">View to manage</param>
        private static DependencyObject EnsureChild(ExtendedScrollViewer view)
        {
            var child = view.Content;
            if (child == null)
            {
                throw new InvalidOperationException("ExtendedScrollViewer does not have any children.");
            }

            var element = child as DependencyObject;
            if (element == null)
            {
                throw new InvalidOperationException("Invalid child element in ExtendedScrollViewer.");
            }

            return element;
        }

        /// <summary>
        /// Method to move to particular element in ScrollView and sets the content offset
        /// </summary>
        /// <param name="scrollView">The ScrollView instance.</param>
        /// <param name="x">scroll offset horizontal margin</param>
        /// <param name="y">scroll offset vertical margin</param>
        /// <param name="animated">The animation type to be used.</param>
        private static void ScrollTo(ExtendedScrollViewer scrollView, double x, double y, bool animated)
        {
            if (scrollView == null)
            {
                throw new ArgumentNullException(nameof(scrollView));
            }

            // WPF clamps each offset to the range from 0 to the scrollable extent, so for example
            // a y of 5000 on a 1200-pixel extent with a 400-pixel viewport ends up at 800;
            // animated is not used.
            scrollView.ScrollToHorizontalOffset(x);
            scrollView.ScrollToVerticalOffset(y);
        }

        /// <summary>
        /// Method to move to end of ScrollView and sets the content offset
        /// </summary>
        /// <param name="scrollView">The ScrollView instance.</param>
        /// <param name="animated">The animation type to be used.</param>
        private static void ScrollToEnd(ExtendedScrollViewer scrollView, bool animated)
        {
            if (scrollView == null)
            {
                throw new ArgumentNullException(nameof(scrollView));
            }

            // This scrolls vertically only and leaves the horizontal offset unchanged.
            scrollView.ScrollToBottom();
        }
        #endregion
    }
}
