namespace Agilent.SA.TdscdmaApplication.TdscdmaTxpMeasurement {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class TdscdmaMeasSetupPanelInfo {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TdscdmaMeasSetupPanelInfo() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Agilent.SA.TdscdmaApplication.TdscdmaTxpMeasurement.TdscdmaMeasSetupPanelInfo", typeof(TdscdmaMeasSetupPanelInfo).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AverageHoldNumber_HelpContext {
            get {
                return ResourceManager.GetString("AverageHoldNumber_HelpContext", resourceCulture);
            }
        }
        
        internal static string AverageHoldNumber_LabelText1 {
            get {
                return ResourceManager.GetString("AverageHoldNumber_LabelText1", resourceCulture);
            }
        }
        
        internal static string AverageMode_HelpContext {
            get {
                return ResourceManager.GetString("AverageMode_HelpContext", resourceCulture);
            }
        }
        
        internal static string AverageMode_LabelText1 {
            get {
                return ResourceManager.GetString("AverageMode_LabelText1", resourceCulture);
            }
        }
        
        internal static string AverageType_HelpContext {
            get {
                return ResourceManager.GetString("AverageType_HelpContext", resourceCulture);
            }
        }
        
        internal static string AverageType_LabelText1 {
            get {
                return ResourceManager.GetString("AverageType_LabelText1", resourceCulture);
            }
        }
        
        internal static string BurstWidth_HelpContext {
            get {
                return ResourceManager.GetString("BurstWidth_HelpContext", resourceCulture);
            }
        }
        
        internal static string BurstWidth_LabelText1 {
            get {
                return ResourceManager.GetString("BurstWidth_LabelText1", resourceCulture);
            }
        }
        
        internal static string HelpContext {
            get {
                return ResourceManager.GetString("HelpContext", resourceCulture);
            }
        }
        
        internal static string IfGain_HelpContext {
            get {
                return ResourceManager.GetString("IfGain_HelpContext", resourceCulture);
            }
        }
        
        internal static string IfGain_LabelText1 {
            get {
                return ResourceManager.GetString("IfGain_LabelText1", resourceCulture);
            }
        }
        
        internal static string MeasInterval_HelpContext {
            get {
                return ResourceManager.GetString("MeasInterval_HelpContext", resourceCulture);
            }
        }
        
        internal static string MeasInterval_LabelText1 {
            get {
                return ResourceManager.GetString("MeasInterval_LabelText1", resourceCulture);
            }
        }
        
        internal static string MeasMethod_HelpContext {
            get {
                return ResourceManager.GetString("MeasMethod_HelpContext", resourceCulture);
            }
        }
        
        internal static string MeasMethod_LabelText1 {
            get {
                return ResourceManager.GetString("MeasMethod_LabelText1", resourceCulture);
            }
        }
        
        internal static string MeasPreset_HelpContext {
            get {
                return ResourceManager.GetString("MeasPreset_HelpContext", resourceCulture);
            }
        }
        
        internal static string MeasPreset_LabelText1 {
            get {
                return ResourceManager.GetString("MeasPreset_LabelText1", resourceCulture);
            }
        }
        
        internal static string ThresholdLevel_HelpContext {
            get {
                return ResourceManager.GetString("ThresholdLevel_HelpContext", resourceCulture);
            }
        }
        
        internal static string ThresholdLevel_LabelText1 {
            get {
                return ResourceManager.GetString("ThresholdLevel_LabelText1", resourceCulture);
            }
        }
        
        internal static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
    }
}
