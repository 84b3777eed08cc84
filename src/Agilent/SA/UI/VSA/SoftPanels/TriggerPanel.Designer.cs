namespace Agilent.SA.UI.VSA.SoftPanels {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class TriggerPanel {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TriggerPanel() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Agilent.SA.UI.VSA.SoftPanels.TriggerPanel", typeof(TriggerPanel).Assembly);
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
        
        internal static string _ext1_LabelText1 {
            get {
                return ResourceManager.GetString("_ext1_LabelText1", resourceCulture);
            }
        }
        
        internal static string _freeRun_LabelText1 {
            get {
                return ResourceManager.GetString("_freeRun_LabelText1", resourceCulture);
            }
        }
        
        internal static string _ifEnv_LabelText1 {
            get {
                return ResourceManager.GetString("_ifEnv_LabelText1", resourceCulture);
            }
        }
        
        internal static string _level_LabelText1 {
            get {
                return ResourceManager.GetString("_level_LabelText1", resourceCulture);
            }
        }
        
        internal static string _trigDelay_BinaryLeftText {
            get {
                return ResourceManager.GetString("_trigDelay_BinaryLeftText", resourceCulture);
            }
        }
        
        internal static string _trigDelay_BinaryRightText {
            get {
                return ResourceManager.GetString("_trigDelay_BinaryRightText", resourceCulture);
            }
        }
        
        internal static string _trigDelay_LabelText1 {
            get {
                return ResourceManager.GetString("_trigDelay_LabelText1", resourceCulture);
            }
        }
        
        internal static string _trigDispLine_LabelText1 {
            get {
                return ResourceManager.GetString("_trigDispLine_LabelText1", resourceCulture);
            }
        }
        
        internal static string _trigDispLine_LabelText2 {
            get {
                return ResourceManager.GetString("_trigDispLine_LabelText2", resourceCulture);
            }
        }
        
        internal static string _trigDispLine_LeftLabel {
            get {
                return ResourceManager.GetString("_trigDispLine_LeftLabel", resourceCulture);
            }
        }
        
        internal static string _trigDispLine_RightLabel {
            get {
                return ResourceManager.GetString("_trigDispLine_RightLabel", resourceCulture);
            }
        }
        
        internal static string _trigHoldoff_BinaryLeftText {
            get {
                return ResourceManager.GetString("_trigHoldoff_BinaryLeftText", resourceCulture);
            }
        }
        
        internal static string _trigHoldoff_BinaryRightText {
            get {
                return ResourceManager.GetString("_trigHoldoff_BinaryRightText", resourceCulture);
            }
        }
        
        internal static string _trigHoldoff_LabelText1 {
            get {
                return ResourceManager.GetString("_trigHoldoff_LabelText1", resourceCulture);
            }
        }
        
        internal static string _trigHoldType_LabelText1 {
            get {
                return ResourceManager.GetString("_trigHoldType_LabelText1", resourceCulture);
            }
        }
        
        internal static string _trigLevel_LabelText1 {
            get {
                return ResourceManager.GetString("_trigLevel_LabelText1", resourceCulture);
            }
        }
        
        internal static string _trigSlope_LabelText1 {
            get {
                return ResourceManager.GetString("_trigSlope_LabelText1", resourceCulture);
            }
        }
        
        internal static string _trigSlope_LeftLabel {
            get {
                return ResourceManager.GetString("_trigSlope_LeftLabel", resourceCulture);
            }
        }
        
        internal static string _trigSlope_RightLabel {
            get {
                return ResourceManager.GetString("_trigSlope_RightLabel", resourceCulture);
            }
        }
        
        internal static string _video_LabelText1 {
            get {
                return ResourceManager.GetString("_video_LabelText1", resourceCulture);
            }
        }
        
        internal static string _video_SupplementalText {
            get {
                return ResourceManager.GetString("_video_SupplementalText", resourceCulture);
            }
        }
        
        internal static string ExtTriggerPanel_Title {
            get {
                return ResourceManager.GetString("ExtTriggerPanel_Title", resourceCulture);
            }
        }
        
        internal static string IfEnvTriggerPanel_Title {
            get {
                return ResourceManager.GetString("IfEnvTriggerPanel_Title", resourceCulture);
            }
        }
        
        internal static string LevelTriggerPanel_Title {
            get {
                return ResourceManager.GetString("LevelTriggerPanel_Title", resourceCulture);
            }
        }
        
        internal static string PlaybackTriggerPanel_Title {
            get {
                return ResourceManager.GetString("PlaybackTriggerPanel_Title", resourceCulture);
            }
        }
        
        internal static string TriggerHoldoffType_Above {
            get {
                return ResourceManager.GetString("TriggerHoldoffType_Above", resourceCulture);
            }
        }
        
        internal static string TriggerHoldoffType_Below {
            get {
                return ResourceManager.GetString("TriggerHoldoffType_Below", resourceCulture);
            }
        }
        
        internal static string TriggerHoldoffType_Conventional {
            get {
                return ResourceManager.GetString("TriggerHoldoffType_Conventional", resourceCulture);
            }
        }
        
        internal static string TriggerPanel_Title {
            get {
                return ResourceManager.GetString("TriggerPanel_Title", resourceCulture);
            }
        }
        
        internal static string VideoTriggerPanel_Title {
            get {
                return ResourceManager.GetString("VideoTriggerPanel_Title", resourceCulture);
            }
        }
    }
}
