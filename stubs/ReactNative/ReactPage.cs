// Stand-in for react-native-windows: the page that hosts a React application (bundle, packages, root view).
// There is no script engine: OnCreate reads the bundle, builds the context from the packages and starts
// the root views.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using ReactNative.Bridge;
using ReactNative.Modules.Core;

namespace ReactNative
{
    public abstract class ReactPage : Page, IDisposable
    {
        public abstract string MainComponentName { get; }

        public virtual string JavaScriptMainModuleName => "index.windows";

        public virtual string JavaScriptBundleFile => null;

        public virtual bool UseDeveloperSupport => false;

        public abstract List<IReactPackage> Packages { get; }

        /// <summary>Views for further components, each started with the main one.</summary>
        public virtual List<(ReactRootView view, string component)> GetAuxiliaryViews() => new List<(ReactRootView view, string component)>();

        public ReactInstanceManager ReactInstanceManager { get; private set; }

        public ReactContext ReactContext => ReactInstanceManager?.CurrentReactContext;

        public ReactRootView RootView { get; private set; }

        /// <summary>The bundle text that would be handed to the script engine.</summary>
        public string JavaScriptBundle { get; private set; }

        protected virtual ReactRootView CreateRootView() => new ReactRootView();

        protected virtual string LoadJavaScriptBundle() =>
            JavaScriptBundleFile == null ? null : File.ReadAllText(JavaScriptBundleFile);

        public void OnCreate()
        {
            JavaScriptBundle = LoadJavaScriptBundle();
            ReactInstanceManager = new ReactInstanceManager(Packages);
            ReactInstanceManager.CreateReactContext();
            RootView = CreateRootView();
            RootView.StartReactApplication(ReactInstanceManager, MainComponentName);
            foreach (var (view, component) in GetAuxiliaryViews())
            {
                view.StartReactApplication(ReactInstanceManager, component);
            }
            Content = RootView;
            ReactInstanceManager.OnResume();
        }

        public void OnSuspend() => ReactInstanceManager?.OnSuspend();

        public void OnResume() => ReactInstanceManager?.OnResume();

        public virtual void Dispose()
        {
            ReactInstanceManager?.OnDestroy();
        }
    }
}
