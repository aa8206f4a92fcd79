namespace SeldaNix.Detector.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SeldaNix.Detector.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ToastButton_Join {
            get {
                return ResourceManager.GetString("ToastButton_Join", resourceCulture);
            }
        }
        
        internal static string ToastButton_Dismiss {
            get {
                return ResourceManager.GetString("ToastButton_Dismiss", resourceCulture);
            }
        }
        
        internal static string TrayMenu_Start_Personal_Meeting {
            get {
                return ResourceManager.GetString("TrayMenu_Start_Personal_Meeting", resourceCulture);
            }
        }
        
        internal static string TrayMenu_Today_Upcoming_Meetings {
            get {
                return ResourceManager.GetString("TrayMenu_Today_Upcoming_Meetings", resourceCulture);
            }
        }
        
        internal static string TraMenu_Tomorrow_Meetings {
            get {
                return ResourceManager.GetString("TraMenu_Tomorrow_Meetings", resourceCulture);
            }
        }
        
        internal static string TrayMenu_Recent_meetings {
            get {
                return ResourceManager.GetString("TrayMenu_Recent_meetings", resourceCulture);
            }
        }
        
        internal static string TrayMenu_SignIn {
            get {
                return ResourceManager.GetString("TrayMenu_SignIn", resourceCulture);
            }
        }
        
        internal static string TrayMenu_Join_by_Meeting_ID {
            get {
                return ResourceManager.GetString("TrayMenu_Join_by_Meeting_ID", resourceCulture);
            }
        }
        
        internal static string TrayMenu_Share_your_screen {
            get {
                return ResourceManager.GetString("TrayMenu_Share_your_screen", resourceCulture);
            }
        }
        
        internal static string TrayMenu_Open_SeldaNix {
            get {
                return ResourceManager.GetString("TrayMenu_Open_SeldaNix", resourceCulture);
            }
        }
        
        internal static string TrayMenu_Open_SeldaNix_Preferences {
            get {
                return ResourceManager.GetString("TrayMenu_Open_SeldaNix_Preferences", resourceCulture);
            }
        }
        
        internal static string TrayMenu_Quit {
            get {
                return ResourceManager.GetString("TrayMenu_Quit", resourceCulture);
            }
        }
    }
}
