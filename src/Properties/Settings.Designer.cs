namespace ThirdOrderIntercept.Properties {
    /// <summary>
    ///   The user settings, each kept per user and loaded with its default until first saved.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool dontShowIntroPage {
            get {
                return ((bool)(this["dontShowIntroPage"]));
            }
            set {
                this["dontShowIntroPage"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool askToSaveSetup {
            get {
                return ((bool)(this["askToSaveSetup"]));
            }
            set {
                this["askToSaveSetup"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool showHoverHelp {
            get {
                return ((bool)(this["showHoverHelp"]));
            }
            set {
                this["showHoverHelp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127.0.0.1")]
        public string ipAddress {
            get {
                return ((string)(this["ipAddress"]));
            }
            set {
                this["ipAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5025")]
        public int portNumber {
            get {
                return ((int)(this["portNumber"]));
            }
            set {
                this["portNumber"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string configurationFileDirectoryTargetPath {
            get {
                return ((string)(this["configurationFileDirectoryTargetPath"]));
            }
            set {
                this["configurationFileDirectoryTargetPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string exportFileDirectoryTargetPath {
            get {
                return ((string)(this["exportFileDirectoryTargetPath"]));
            }
            set {
                this["exportFileDirectoryTargetPath"] = value;
            }
        }
    }
}
