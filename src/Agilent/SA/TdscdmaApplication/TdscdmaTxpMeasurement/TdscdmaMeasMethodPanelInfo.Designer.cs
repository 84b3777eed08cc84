namespace Agilent.SA.TdscdmaApplication.TdscdmaTxpMeasurement {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class TdscdmaMeasMethodPanelInfo {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TdscdmaMeasMethodPanelInfo() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Agilent.SA.TdscdmaApplication.TdscdmaTxpMeasurement.TdscdmaMeasMethodPanelInfo", typeof(TdscdmaMeasMethodPanelInfo).Assembly);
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
        
        internal static string AboveThresholdLevel_HelpContext {
            get {
                return ResourceManager.GetString("AboveThresholdLevel_HelpContext", resourceCulture);
            }
        }
        
        internal static string AboveThresholdLevel_LabelText1 {
            get {
                return ResourceManager.GetString("AboveThresholdLevel_LabelText1", resourceCulture);
            }
        }
        
        internal static string AboveThresholdLevel_LabelText2 {
            get {
                return ResourceManager.GetString("AboveThresholdLevel_LabelText2", resourceCulture);
            }
        }
        
        internal static string HelpContext {
            get {
                return ResourceManager.GetString("HelpContext", resourceCulture);
            }
        }
        
        internal static string MeasuredBurstWidth_HelpContext {
            get {
                return ResourceManager.GetString("MeasuredBurstWidth_HelpContext", resourceCulture);
            }
        }
        
        internal static string MeasuredBurstWidth_LabelText1 {
            get {
                return ResourceManager.GetString("MeasuredBurstWidth_LabelText1", resourceCulture);
            }
        }
        
        internal static string MeasuredBurstWidth_LabelText2 {
            get {
                return ResourceManager.GetString("MeasuredBurstWidth_LabelText2", resourceCulture);
            }
        }
        
        internal static string SingleTimeSlot_HelpContext {
            get {
                return ResourceManager.GetString("SingleTimeSlot_HelpContext", resourceCulture);
            }
        }
        
        internal static string SingleTimeSlot_LabelText1 {
            get {
                return ResourceManager.GetString("SingleTimeSlot_LabelText1", resourceCulture);
            }
        }
        
        internal static string SingleTimeSlot_LabelText2 {
            get {
                return ResourceManager.GetString("SingleTimeSlot_LabelText2", resourceCulture);
            }
        }
        
        internal static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
    }
}
