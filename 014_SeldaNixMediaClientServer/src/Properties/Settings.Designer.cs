namespace SeldaNix.MediaClient.Server.Properties {
    
    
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
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AllowDebuggerToAttach {
            get {
                return ((bool)(this["AllowDebuggerToAttach"]));
            }
            set {
                this["AllowDebuggerToAttach"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowMainWindow {
            get {
                return ((bool)(this["ShowMainWindow"]));
            }
            set {
                this["ShowMainWindow"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnableExceptionViewer {
            get {
                return ((bool)(this["EnableExceptionViewer"]));
            }
            set {
                this["EnableExceptionViewer"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool EnableExceptionViewerAutoClose {
            get {
                return ((bool)(this["EnableExceptionViewerAutoClose"]));
            }
            set {
                this["EnableExceptionViewerAutoClose"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int ExceptionViewerAutoCloseIntervalSeconds {
            get {
                return ((int)(this["ExceptionViewerAutoCloseIntervalSeconds"]));
            }
            set {
                this["ExceptionViewerAutoCloseIntervalSeconds"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("7")]
        public int MaxDiagnosticsFileAgeInDays {
            get {
                return ((int)(this["MaxDiagnosticsFileAgeInDays"]));
            }
            set {
                this["MaxDiagnosticsFileAgeInDays"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OverrideAppVersion {
            get {
                return ((bool)(this["OverrideAppVersion"]));
            }
            set {
                this["OverrideAppVersion"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AppVersionOverride {
            get {
                return ((string)(this["AppVersionOverride"]));
            }
            set {
                this["AppVersionOverride"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ApplicationBaseDataPath {
            get {
                return ((string)(this["ApplicationBaseDataPath"]));
            }
            set {
                this["ApplicationBaseDataPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SeldaNix")]
        public string BrandingShortName {
            get {
                return ((string)(this["BrandingShortName"]));
            }
            set {
                this["BrandingShortName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SeldaNix Network, Inc.")]
        public string BrandingLongName {
            get {
                return ((string)(this["BrandingLongName"]));
            }
            set {
                this["BrandingLongName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LoggingEnabled {
            get {
                return ((bool)(this["LoggingEnabled"]));
            }
            set {
                this["LoggingEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TRACE")]
        public string LoggingProvider {
            get {
                return ((string)(this["LoggingProvider"]));
            }
            set {
                this["LoggingProvider"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Info")]
        public string LoggingLevel {
            get {
                return ((string)(this["LoggingLevel"]));
            }
            set {
                this["LoggingLevel"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LoggingOutputDirectory {
            get {
                return ((string)(this["LoggingOutputDirectory"]));
            }
            set {
                this["LoggingOutputDirectory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LoggingOutputFileName {
            get {
                return ((string)(this["LoggingOutputFileName"]));
            }
            set {
                this["LoggingOutputFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool EnableMediaLogging {
            get {
                return ((bool)(this["EnableMediaLogging"]));
            }
            set {
                this["EnableMediaLogging"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SeldaNix-Win-Media")]
        public string MediaLogFilePrefix {
            get {
                return ((string)(this["MediaLogFilePrefix"]));
            }
            set {
                this["MediaLogFilePrefix"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool EnableMediaCrashHandling {
            get {
                return ((bool)(this["EnableMediaCrashHandling"]));
            }
            set {
                this["EnableMediaCrashHandling"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MediaCrashDumpOutputDirectory {
            get {
                return ((string)(this["MediaCrashDumpOutputDirectory"]));
            }
            set {
                this["MediaCrashDumpOutputDirectory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnableMediaCrashReporting {
            get {
                return ((bool)(this["EnableMediaCrashReporting"]));
            }
            set {
                this["EnableMediaCrashReporting"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MediaCrashReporterAppDirectory {
            get {
                return ((string)(this["MediaCrashReporterAppDirectory"]));
            }
            set {
                this["MediaCrashReporterAppDirectory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MediaCrashReporterAppFileName {
            get {
                return ((string)(this["MediaCrashReporterAppFileName"]));
            }
            set {
                this["MediaCrashReporterAppFileName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MediaCrashReporterConfiguration {
            get {
                return ((string)(this["MediaCrashReporterConfiguration"]));
            }
            set {
                this["MediaCrashReporterConfiguration"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AllowServerPortOverride {
            get {
                return ((bool)(this["AllowServerPortOverride"]));
            }
            set {
                this["AllowServerPortOverride"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ServerPortOverride {
            get {
                return ((int)(this["ServerPortOverride"]));
            }
            set {
                this["ServerPortOverride"] = value;
            }
        }
    }
}
