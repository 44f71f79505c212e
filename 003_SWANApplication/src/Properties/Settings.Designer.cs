namespace SWANApplication.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public Settings() {
        }
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DKP10")]
        public string ProductId {
            get {
                return ((string)(this["ProductId"]));
            }
            set {
                this["ProductId"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1.01")]
        public string ProductVersion {
            get {
                return ((string)(this["ProductVersion"]));
            }
            set {
                this["ProductVersion"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("desk shot")]
        public string ProductName {
            get {
                return ((string)(this["ProductName"]));
            }
            set {
                this["ProductName"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CameraSettings_IsAntiFlicker50 {
            get {
                return ((bool)(this["CameraSettings_IsAntiFlicker50"]));
            }
            set {
                this["CameraSettings_IsAntiFlicker50"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CameraSettings_IsGridVisible {
            get {
                return ((bool)(this["CameraSettings_IsGridVisible"]));
            }
            set {
                this["CameraSettings_IsGridVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SaveSettings_ColorMode {
            get {
                return ((int)(this["SaveSettings_ColorMode"]));
            }
            set {
                this["SaveSettings_ColorMode"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SaveSettings_FormatType {
            get {
                return ((int)(this["SaveSettings_FormatType"]));
            }
            set {
                this["SaveSettings_FormatType"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SaveSettings_FileSizeType {
            get {
                return ((int)(this["SaveSettings_FileSizeType"]));
            }
            set {
                this["SaveSettings_FileSizeType"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SaveSettings_FolderPath {
            get {
                return ((string)(this["SaveSettings_FolderPath"]));
            }
            set {
                this["SaveSettings_FolderPath"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int SaveSettings_FileNameType {
            get {
                return ((int)(this["SaveSettings_FileNameType"]));
            }
            set {
                this["SaveSettings_FileNameType"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1150")]
        public double DefaultWindowWidth {
            get {
                return ((double)(this["DefaultWindowWidth"]));
            }
            set {
                this["DefaultWindowWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("921")]
        public double DefaultWindowHeight {
            get {
                return ((double)(this["DefaultWindowHeight"]));
            }
            set {
                this["DefaultWindowHeight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public double WindowWidth {
            get {
                return ((double)(this["WindowWidth"]));
            }
            set {
                this["WindowWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public double WindowHeight {
            get {
                return ((double)(this["WindowHeight"]));
            }
            set {
                this["WindowHeight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public double WindowPosX {
            get {
                return ((double)(this["WindowPosX"]));
            }
            set {
                this["WindowPosX"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public double WindowPosY {
            get {
                return ((double)(this["WindowPosY"]));
            }
            set {
                this["WindowPosY"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int ImageSettings_BinResolution {
            get {
                return ((int)(this["ImageSettings_BinResolution"]));
            }
            set {
                this["ImageSettings_BinResolution"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.1")]
        public double ImageSettings_PerimeterAdjustment {
            get {
                return ((double)(this["ImageSettings_PerimeterAdjustment"]));
            }
            set {
                this["ImageSettings_PerimeterAdjustment"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int ImageSettings_EdgeBinThreshold {
            get {
                return ((int)(this["ImageSettings_EdgeBinThreshold"]));
            }
            set {
                this["ImageSettings_EdgeBinThreshold"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int ImageSettings_EdgeGaussianFilterSize {
            get {
                return ((int)(this["ImageSettings_EdgeGaussianFilterSize"]));
            }
            set {
                this["ImageSettings_EdgeGaussianFilterSize"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ImageSettings_DebugPreviewWaitTime {
            get {
                return ((int)(this["ImageSettings_DebugPreviewWaitTime"]));
            }
            set {
                this["ImageSettings_DebugPreviewWaitTime"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProductVersionDate {
            get {
                return ((string)(this["ProductVersionDate"]));
            }
            set {
                this["ProductVersionDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int DocMode_FindSquares_BinResolution {
            get {
                return ((int)(this["DocMode_FindSquares_BinResolution"]));
            }
            set {
                this["DocMode_FindSquares_BinResolution"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("200")]
        public double DocMode_FindSquares_CannyThreshold1 {
            get {
                return ((double)(this["DocMode_FindSquares_CannyThreshold1"]));
            }
            set {
                this["DocMode_FindSquares_CannyThreshold1"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public double DocMode_FindSquares_CannyThreshold2 {
            get {
                return ((double)(this["DocMode_FindSquares_CannyThreshold2"]));
            }
            set {
                this["DocMode_FindSquares_CannyThreshold2"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int DocMode_FindSquares_CannyApertureSize {
            get {
                return ((int)(this["DocMode_FindSquares_CannyApertureSize"]));
            }
            set {
                this["DocMode_FindSquares_CannyApertureSize"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.1")]
        public double DocMode_FindSquares_PerimeterAdjustment {
            get {
                return ((double)(this["DocMode_FindSquares_PerimeterAdjustment"]));
            }
            set {
                this["DocMode_FindSquares_PerimeterAdjustment"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("131")]
        public int DocMode_FindSquares_EdgeAvgBinThreshold {
            get {
                return ((int)(this["DocMode_FindSquares_EdgeAvgBinThreshold"]));
            }
            set {
                this["DocMode_FindSquares_EdgeAvgBinThreshold"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DocMode_FindSquares_SmoothGaussianParam1 {
            get {
                return ((int)(this["DocMode_FindSquares_SmoothGaussianParam1"]));
            }
            set {
                this["DocMode_FindSquares_SmoothGaussianParam1"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DocMode_FindSquares_SmoothGaussianParam2 {
            get {
                return ((int)(this["DocMode_FindSquares_SmoothGaussianParam2"]));
            }
            set {
                this["DocMode_FindSquares_SmoothGaussianParam2"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int DocMode_FindSquares_SmoothGaussianParam3 {
            get {
                return ((int)(this["DocMode_FindSquares_SmoothGaussianParam3"]));
            }
            set {
                this["DocMode_FindSquares_SmoothGaussianParam3"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DocMode_FindSquares_SmoothGaussianParam4 {
            get {
                return ((int)(this["DocMode_FindSquares_SmoothGaussianParam4"]));
            }
            set {
                this["DocMode_FindSquares_SmoothGaussianParam4"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("512")]
        public string HDDLowerLimitCapacityMB {
            get {
                return ((string)(this["HDDLowerLimitCapacityMB"]));
            }
            set {
                this["HDDLowerLimitCapacityMB"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public string PhotographResultCountMax {
            get {
                return ((string)(this["PhotographResultCountMax"]));
            }
            set {
                this["PhotographResultCountMax"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("369")]
        public double ImageSettings_CurvatureDistance {
            get {
                return ((double)(this["ImageSettings_CurvatureDistance"]));
            }
            set {
                this["ImageSettings_CurvatureDistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8")]
        public double ImageSettings_CurvatureThreshold {
            get {
                return ((double)(this["ImageSettings_CurvatureThreshold"]));
            }
            set {
                this["ImageSettings_CurvatureThreshold"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("256")]
        public string MemoryLowerLimitCapacityMB {
            get {
                return ((string)(this["MemoryLowerLimitCapacityMB"]));
            }
            set {
                this["MemoryLowerLimitCapacityMB"] = value;
            }
        }
    }
}
