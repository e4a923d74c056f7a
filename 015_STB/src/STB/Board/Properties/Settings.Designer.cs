namespace STB.Board.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800, 600")]
        public global::System.Drawing.Size MySize {
            get {
                return ((global::System.Drawing.Size)(this["MySize"]));
            }
            set {
                this["MySize"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point MyLoc {
            get {
                return ((global::System.Drawing.Point)(this["MyLoc"]));
            }
            set {
                this["MyLoc"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState MyState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["MyState"]));
            }
            set {
                this["MyState"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool OptimiseAI_DeleteLocalDepartingAI {
            get {
                return ((bool)(this["OptimiseAI_DeleteLocalDepartingAI"]));
            }
            set {
                this["OptimiseAI_DeleteLocalDepartingAI"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool OptimiseAI_DeleteLocalTaxis {
            get {
                return ((bool)(this["OptimiseAI_DeleteLocalTaxis"]));
            }
            set {
                this["OptimiseAI_DeleteLocalTaxis"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool OptimiseAI_DeleteRemoteParkedAI {
            get {
                return ((bool)(this["OptimiseAI_DeleteRemoteParkedAI"]));
            }
            set {
                this["OptimiseAI_DeleteRemoteParkedAI"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool OptimiseAI_DeleteRemoteAirbourneAI {
            get {
                return ((bool)(this["OptimiseAI_DeleteRemoteAirbourneAI"]));
            }
            set {
                this["OptimiseAI_DeleteRemoteAirbourneAI"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OptimiseAI_DepartureMinutes {
            get {
                return ((string)(this["OptimiseAI_DepartureMinutes"]));
            }
            set {
                this["OptimiseAI_DepartureMinutes"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public int SelectedTab {
            get {
                return ((int)(this["SelectedTab"]));
            }
            set {
                this["SelectedTab"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public int SelectedTextTable {
            get {
                return ((int)(this["SelectedTextTable"]));
            }
            set {
                this["SelectedTextTable"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultTextFilePath {
            get {
                return ((string)(this["DefaultTextFilePath"]));
            }
            set {
                this["DefaultTextFilePath"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool CustomFilter_SameATC {
            get {
                return ((bool)(this["CustomFilter_SameATC"]));
            }
            set {
                this["CustomFilter_SameATC"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool CustomFilter_FlightType {
            get {
                return ((bool)(this["CustomFilter_FlightType"]));
            }
            set {
                this["CustomFilter_FlightType"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public uint CustomFilter_FlightTypeChoice {
            get {
                return ((uint)(this["CustomFilter_FlightTypeChoice"]));
            }
            set {
                this["CustomFilter_FlightTypeChoice"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public uint User_FlightType {
            get {
                return ((uint)(this["User_FlightType"]));
            }
            set {
                this["User_FlightType"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public uint User_DepartureScheduleType {
            get {
                return ((uint)(this["User_DepartureScheduleType"]));
            }
            set {
                this["User_DepartureScheduleType"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public int User_DepartureScheduleOffset {
            get {
                return ((int)(this["User_DepartureScheduleOffset"]));
            }
            set {
                this["User_DepartureScheduleOffset"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultTextPath {
            get {
                return ((string)(this["DefaultTextPath"]));
            }
            set {
                this["DefaultTextPath"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public uint User_AirportsType {
            get {
                return ((uint)(this["User_AirportsType"]));
            }
            set {
                this["User_AirportsType"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string User_ArrivalAirport {
            get {
                return ((string)(this["User_ArrivalAirport"]));
            }
            set {
                this["User_ArrivalAirport"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public uint User_ArrivalScheduleType {
            get {
                return ((uint)(this["User_ArrivalScheduleType"]));
            }
            set {
                this["User_ArrivalScheduleType"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public uint User_FlightTime {
            get {
                return ((uint)(this["User_FlightTime"]));
            }
            set {
                this["User_FlightTime"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string User_DepartureAirport {
            get {
                return ((string)(this["User_DepartureAirport"]));
            }
            set {
                this["User_DepartureAirport"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Compile_SupressInvalidWarning {
            get {
                return ((bool)(this["Compile_SupressInvalidWarning"]));
            }
            set {
                this["Compile_SupressInvalidWarning"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MakeRunways_SupressWarning {
            get {
                return ((bool)(this["MakeRunways_SupressWarning"]));
            }
            set {
                this["MakeRunways_SupressWarning"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OptimiseAI_DeleteRemoteTaxiAI {
            get {
                return ((bool)(this["OptimiseAI_DeleteRemoteTaxiAI"]));
            }
            set {
                this["OptimiseAI_DeleteRemoteTaxiAI"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int UpdateLastCheckedDay {
            get {
                return ((int)(this["UpdateLastCheckedDay"]));
            }
            set {
                this["UpdateLastCheckedDay"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AirportCount_SupressWarrning {
            get {
                return ((bool)(this["AirportCount_SupressWarrning"]));
            }
            set {
                this["AirportCount_SupressWarrning"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CustomFilter_IsPaxEnabled {
            get {
                return ((bool)(this["CustomFilter_IsPaxEnabled"]));
            }
            set {
                this["CustomFilter_IsPaxEnabled"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CustomFilter_IsCargoEnabled {
            get {
                return ((bool)(this["CustomFilter_IsCargoEnabled"]));
            }
            set {
                this["CustomFilter_IsCargoEnabled"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CustomFilter_IsMilitaryEnabled {
            get {
                return ((bool)(this["CustomFilter_IsMilitaryEnabled"]));
            }
            set {
                this["CustomFilter_IsMilitaryEnabled"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CustomFilter_IsGaEnabled {
            get {
                return ((bool)(this["CustomFilter_IsGaEnabled"]));
            }
            set {
                this["CustomFilter_IsGaEnabled"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ArrivalsSortColumn {
            get {
                return ((int)(this["ArrivalsSortColumn"]));
            }
            set {
                this["ArrivalsSortColumn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ArrivalsSortOrder {
            get {
                return ((int)(this["ArrivalsSortOrder"]));
            }
            set {
                this["ArrivalsSortOrder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DeparturesSortOrder {
            get {
                return ((int)(this["DeparturesSortOrder"]));
            }
            set {
                this["DeparturesSortOrder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DeparturesSortColumn {
            get {
                return ((int)(this["DeparturesSortColumn"]));
            }
            set {
                this["DeparturesSortColumn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int GridConfig {
            get {
                return ((int)(this["GridConfig"]));
            }
            set {
                this["GridConfig"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AllFlightsSortColumn {
            get {
                return ((int)(this["AllFlightsSortColumn"]));
            }
            set {
                this["AllFlightsSortColumn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AllFlightsSortOrder {
            get {
                return ((int)(this["AllFlightsSortOrder"]));
            }
            set {
                this["AllFlightsSortOrder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ApproachNowType {
            get {
                return ((int)(this["ApproachNowType"]));
            }
            set {
                this["ApproachNowType"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ApproachNowFPDistance {
            get {
                return ((string)(this["ApproachNowFPDistance"]));
            }
            set {
                this["ApproachNowFPDistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ViewAiDeploy_Warning {
            get {
                return ((bool)(this["ViewAiDeploy_Warning"]));
            }
            set {
                this["ViewAiDeploy_Warning"] = value;
            }
        }
    }
}
