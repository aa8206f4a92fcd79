using ReactNative.Bridge;
using ReactNative.Modules.Core;
using ReactNative.UIManager;
using SeldaNix.ReactNative.UIComponents.CheckBox;
using SeldaNix.ReactNative.UIComponents.ExtendedScroll;
using SeldaNix.ReactNative.UIComponents.RadioButton;
using SeldaNix.ReactNative.UIComponents.ShadowView;
using SeldaNix.ReactNative.UIComponents.ViewManagers;
using System;
using System.Collections.Generic;
using System.Windows;

namespace SeldaNix.ReactNative.UIComponents
{
    /// <summary>
    /// Core SeldaNix UI Components package.
    /// </summary>
    public sealed class SeldaNixUIComponentsPackage : IReactPackage
    {
        /// <summary>
        /// Shared by the radio button and check box managers. Null is allowed and means they get no
        /// focus style.
        /// </summary>
        private readonly Style focusStyle;

        /// <summary>
        /// Constructor for the core package
        /// </summary>
        /// <param name="focusStyle">Optional style applied to controls when focused</param>
        public SeldaNixUIComponentsPackage(Style focusStyle = null)
        {
            this.focusStyle = focusStyle;
        }

        /// <summary>
        /// Creates the JavaScript modules for this package.
        /// </summary>
        /// <returns>The JavaScript modules.</returns>
        public IReadOnlyList<Type> CreateJavaScriptModulesConfig()
        {
            // This package adds no JavaScript modules or native modules. It contributes only the
            // view managers below.
            return new List<Type>();
        }

        /// <summary>
        /// Creates the native modules for this package.
        /// </summary>
        /// <param name="reactContext">The react application context.</param>
        /// <returns>The list of native modules.</returns>
        public IReadOnlyList<INativeModule> CreateNativeModules(ReactContext reactContext)
        {
            return new List<INativeModule>();
        }

        /// <summary>
        /// Creates the view managers for this package.
        /// </summary>
        /// <param name="reactContext">The react application context.</param>
        /// <returns>The list of view managers.</returns>
        public IReadOnlyList<IViewManager> CreateViewManagers(ReactContext reactContext)
        {
            // Each call builds fresh manager instances. Only the radio button and check box
            // managers receive the focus style, and the spinner gets the context alone. The shadow
            // manager is registered through its subclass, under that subclass's own name.
            return new List<IViewManager>
            {
                new SeldaNixExtendedScrollManager(),
                new SeldaNixShadowViewManager(),
                new ReactWinGifViewManager(),
                new LinearGradientManager(),
                new RadioButtonViewManager(reactContext, focusStyle),
                new CheckBoxViewManager(reactContext, focusStyle),
                new SpinnerIndicatorViewManager(reactContext),
            };
        }
    }
}
