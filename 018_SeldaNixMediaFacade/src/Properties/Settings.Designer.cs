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
        [global::System.Configuration.DefaultSettingValueAttribute("#00000000")]
        public string VideoPlaceholderColor {
            get {
                return ((string)(this["VideoPlaceholderColor"]));
            }
            set {
                this["VideoPlaceholderColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#00000000")]
        public string LocalVideoPlaceholderColor {
            get {
                return ((string)(this["LocalVideoPlaceholderColor"]));
            }
            set {
                this["LocalVideoPlaceholderColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#00000000")]
        public string RemoteVideoPlaceholderColor {
            get {
                return ((string)(this["RemoteVideoPlaceholderColor"]));
            }
            set {
                this["RemoteVideoPlaceholderColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#00000000")]
        public string ContentVideoPlaceholderColor {
            get {
                return ((string)(this["ContentVideoPlaceholderColor"]));
            }
            set {
                this["ContentVideoPlaceholderColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseMonochromaticVideoPlaceholderColor {
            get {
                return ((bool)(this["UseMonochromaticVideoPlaceholderColor"]));
            }
            set {
                this["UseMonochromaticVideoPlaceholderColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public long WindowTrackingFrequency {
            get {
                return ((long)(this["WindowTrackingFrequency"]));
            }
            set {
                this["WindowTrackingFrequency"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseMockLastFrame {
            get {
                return ((bool)(this["UseMockLastFrame"]));
            }
            set {
                this["UseMockLastFrame"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public long CameraCaptureTransferChunkSizeKb {
            get {
                return ((long)(this["CameraCaptureTransferChunkSizeKb"]));
            }
            set {
                this["CameraCaptureTransferChunkSizeKb"] = value;
            }
        }
    }
}
