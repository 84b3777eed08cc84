namespace Agilent.SA.UI.VSA.SoftPanels {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AmptdPanel {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AmptdPanel() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Agilent.SA.UI.VSA.SoftPanels.AmptdPanel", typeof(AmptdPanel).Assembly);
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
        
        internal static string _autoScale_LabelText1 {
            get {
                return ResourceManager.GetString("_autoScale_LabelText1", resourceCulture);
            }
        }
        
        internal static string _autoScale_SupplementalText {
            get {
                return ResourceManager.GetString("_autoScale_SupplementalText", resourceCulture);
            }
        }
        
        internal static string _bbiqRange_LabelText1 {
            get {
                return ResourceManager.GetString("_bbiqRange_LabelText1", resourceCulture);
            }
        }
        
        internal static string _copyScale_Complete {
            get {
                return ResourceManager.GetString("_copyScale_Complete", resourceCulture);
            }
        }
        
        internal static string _copyScale_LabelText1 {
            get {
                return ResourceManager.GetString("_copyScale_LabelText1", resourceCulture);
            }
        }
        
        internal static string _couple_LabelText1 {
            get {
                return ResourceManager.GetString("_couple_LabelText1", resourceCulture);
            }
        }
        
        internal static string _couple_LabelText2 {
            get {
                return ResourceManager.GetString("_couple_LabelText2", resourceCulture);
            }
        }
        
        internal static string _couple_LeftLabel {
            get {
                return ResourceManager.GetString("_couple_LeftLabel", resourceCulture);
            }
        }
        
        internal static string _couple_RightLabel {
            get {
                return ResourceManager.GetString("_couple_RightLabel", resourceCulture);
            }
        }
        
        internal static string _logRatio_LabelText1 {
            get {
                return ResourceManager.GetString("_logRatio_LabelText1", resourceCulture);
            }
        }
        
        internal static string _perDiv_LabelText1 {
            get {
                return ResourceManager.GetString("_perDiv_LabelText1", resourceCulture);
            }
        }
        
        internal static string _range_LabelText1 {
            get {
                return ResourceManager.GetString("_range_LabelText1", resourceCulture);
            }
        }
        
        internal static string _refLine_LabelText1 {
            get {
                return ResourceManager.GetString("_refLine_LabelText1", resourceCulture);
            }
        }
        
        internal static string _refLine_LeftLabel {
            get {
                return ResourceManager.GetString("_refLine_LeftLabel", resourceCulture);
            }
        }
        
        internal static string _refLine_RightLabel {
            get {
                return ResourceManager.GetString("_refLine_RightLabel", resourceCulture);
            }
        }
        
        internal static string _refPos_CtrLabel {
            get {
                return ResourceManager.GetString("_refPos_CtrLabel", resourceCulture);
            }
        }
        
        internal static string _refPos_LabelText1 {
            get {
                return ResourceManager.GetString("_refPos_LabelText1", resourceCulture);
            }
        }
        
        internal static string _refPos_LeftLabel {
            get {
                return ResourceManager.GetString("_refPos_LeftLabel", resourceCulture);
            }
        }
        
        internal static string _refPos_RightLabel {
            get {
                return ResourceManager.GetString("_refPos_RightLabel", resourceCulture);
            }
        }
        
        internal static string _refValue_LabelText1 {
            get {
                return ResourceManager.GetString("_refValue_LabelText1", resourceCulture);
            }
        }
        
        internal static string _trace_LabelText1 {
            get {
                return ResourceManager.GetString("_trace_LabelText1", resourceCulture);
            }
        }
        
        internal static string _trace_ReadBack1 {
            get {
                return ResourceManager.GetString("_trace_ReadBack1", resourceCulture);
            }
        }
        
        internal static string _trace1_LabelText1 {
            get {
                return ResourceManager.GetString("_trace1_LabelText1", resourceCulture);
            }
        }
        
        internal static string _trace1_ReadBack1 {
            get {
                return ResourceManager.GetString("_trace1_ReadBack1", resourceCulture);
            }
        }
        
        internal static string _traces_LabelText1 {
            get {
                return ResourceManager.GetString("_traces_LabelText1", resourceCulture);
            }
        }
        
        internal static string _unitPref_LabelText1 {
            get {
                return ResourceManager.GetString("_unitPref_LabelText1", resourceCulture);
            }
        }
        
        internal static string _unitPref_LabelText2 {
            get {
                return ResourceManager.GetString("_unitPref_LabelText2", resourceCulture);
            }
        }
        
        internal static string _uWPathCtrl_LabelText1 {
            get {
                return ResourceManager.GetString("_uWPathCtrl_LabelText1", resourceCulture);
            }
        }
        
        internal static string _vectCtr_LabelText1 {
            get {
                return ResourceManager.GetString("_vectCtr_LabelText1", resourceCulture);
            }
        }
        
        internal static string _vectCtr_LabelText2 {
            get {
                return ResourceManager.GetString("_vectCtr_LabelText2", resourceCulture);
            }
        }
        
        internal static string AmptdPanel_Title {
            get {
                return ResourceManager.GetString("AmptdPanel_Title", resourceCulture);
            }
        }
        
        internal static string CopyYScalePanel_Title {
            get {
                return ResourceManager.GetString("CopyYScalePanel_Title", resourceCulture);
            }
        }
        
        internal static string MicrowavePathEnum_Full {
            get {
                return ResourceManager.GetString("MicrowavePathEnum_Full", resourceCulture);
            }
        }
        
        internal static string MicrowavePathEnum_Lnp {
            get {
                return ResourceManager.GetString("MicrowavePathEnum_Lnp", resourceCulture);
            }
        }
        
        internal static string MicrowavePathEnum_Mpb {
            get {
                return ResourceManager.GetString("MicrowavePathEnum_Mpb", resourceCulture);
            }
        }
        
        internal static string MicrowavePathEnum_Std {
            get {
                return ResourceManager.GetString("MicrowavePathEnum_Std", resourceCulture);
            }
        }
        
        internal static string YUnitOneOfNMenuPanelInfo_Title {
            get {
                return ResourceManager.GetString("YUnitOneOfNMenuPanelInfo_Title", resourceCulture);
            }
        }
        
        internal static string YUnitType_Auto {
            get {
                return ResourceManager.GetString("YUnitType_Auto", resourceCulture);
            }
        }
        
        internal static string YUnitType_MilliRms {
            get {
                return ResourceManager.GetString("YUnitType_MilliRms", resourceCulture);
            }
        }
        
        internal static string YUnitType_Peak {
            get {
                return ResourceManager.GetString("YUnitType_Peak", resourceCulture);
            }
        }
        
        internal static string YUnitType_Power {
            get {
                return ResourceManager.GetString("YUnitType_Power", resourceCulture);
            }
        }
        
        internal static string YUnitType_Rms {
            get {
                return ResourceManager.GetString("YUnitType_Rms", resourceCulture);
            }
        }
    }
}
