namespace SeldaNix.MediaFacade.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10000")]
        public long CameraPhotoCaptureTimeoutInMilliseconds {
            get {
                return ((long)(this["CameraPhotoCaptureTimeoutInMilliseconds"]));
            }
            set {
                this["CameraPhotoCaptureTimeoutInMilliseconds"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10000")]
        public long AcquireCollaborationTokenTimeoutInMilliseconds {
            get {
                return ((long)(this["AcquireCollaborationTokenTimeoutInMilliseconds"]));
            }
            set {
                this["AcquireCollaborationTokenTimeoutInMilliseconds"] = value;
            }
        }
    }
}
