// Stand-in for react-native-windows: the UI manager module. It holds the view managers and the event
// dispatcher, and creates, updates and drops views by tag for the host; there is no layout engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using ReactNative.UIManager.Events;

namespace ReactNative.UIManager
{
    public class UIManagerModule : ReactContextNativeModuleBase
    {
        private readonly Dictionary<int, (IViewManager manager, DependencyObject view)> views = new Dictionary<int, (IViewManager, DependencyObject)>();

        public UIManagerModule(ReactContext reactContext, IReadOnlyList<IViewManager> viewManagers) : base(reactContext)
        {
            ViewManagers = viewManagers ?? new List<IViewManager>();
            EventDispatcher = new EventDispatcher(reactContext);
        }

        public override string Name => "UIManager";

        public IReadOnlyList<IViewManager> ViewManagers { get; }

        public EventDispatcher EventDispatcher { get; }

        /// <summary>Creates a view of the named manager's kind, tags it and applies its props.</summary>
        public DependencyObject CreateView(int tag, string className, JObject props)
        {
            var manager = ViewManagers.FirstOrDefault(m => m.Name == className)
                ?? throw new InvalidOperationException($"No view manager named '{className}'.");
            var view = manager.CreateView(new ThemedReactContext(Context));
            view.SetTag(tag);
            views[tag] = (manager, view);
            if (props != null) manager.UpdateProperties(view, props);
            return view;
        }

        public void UpdateView(int tag, JObject props)
        {
            var entry = views[tag];
            entry.manager.UpdateProperties(entry.view, props);
        }

        public void DispatchViewManagerCommand(int tag, int commandId, JArray args)
        {
            var entry = views[tag];
            entry.manager.ReceiveCommand(entry.view, commandId, args);
        }

        public void DropView(int tag)
        {
            if (views.TryGetValue(tag, out var entry))
            {
                views.Remove(tag);
                entry.manager.OnDropViewInstance(entry.view.GetReactContext(), entry.view);
            }
        }
    }
}
