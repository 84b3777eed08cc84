namespace Agilent.SA.UI.VSA.SoftPanels {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class TraceDetectorPanelEx {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TraceDetectorPanelEx() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Agilent.SA.UI.VSA.SoftPanels.TraceDetectorPanelEx", typeof(TraceDetectorPanelEx).Assembly);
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
        
        internal static string _acp_LabelText1 {
            get {
                return ResourceManager.GetString("_acp_LabelText1", resourceCulture);
            }
        }
        
        internal static string _acpLimit_BinaryLeftText {
            get {
                return ResourceManager.GetString("_acpLimit_BinaryLeftText", resourceCulture);
            }
        }
        
        internal static string _acpLimit_BinaryRightText {
            get {
                return ResourceManager.GetString("_acpLimit_BinaryRightText", resourceCulture);
            }
        }
        
        internal static string _acpLimit_LabelText1 {
            get {
                return ResourceManager.GetString("_acpLimit_LabelText1", resourceCulture);
            }
        }
        
        internal static string _acpOn_LabelText1 {
            get {
                return ResourceManager.GetString("_acpOn_LabelText1", resourceCulture);
            }
        }
        
        internal static string _acpOn_LeftLabel {
            get {
                return ResourceManager.GetString("_acpOn_LeftLabel", resourceCulture);
            }
        }
        
        internal static string _acpOn_RightLabel {
            get {
                return ResourceManager.GetString("_acpOn_RightLabel", resourceCulture);
            }
        }
        
        internal static string _acpSetup_LabelText1 {
            get {
                return ResourceManager.GetString("_acpSetup_LabelText1", resourceCulture);
            }
        }
        
        internal static string _alpha_LabelText1 {
            get {
                return ResourceManager.GetString("_alpha_LabelText1", resourceCulture);
            }
        }
        
        internal static string _alpha_LabelText2 {
            get {
                return ResourceManager.GetString("_alpha_LabelText2", resourceCulture);
            }
        }
        
        internal static string _aperture_LabelText1 {
            get {
                return ResourceManager.GetString("_aperture_LabelText1", resourceCulture);
            }
        }
        
        internal static string _aperture_LabelText2 {
            get {
                return ResourceManager.GetString("_aperture_LabelText2", resourceCulture);
            }
        }
        
        internal static string _centroid_LabelText1 {
            get {
                return ResourceManager.GetString("_centroid_LabelText1", resourceCulture);
            }
        }
        
        internal static string _centroid_LabelText2 {
            get {
                return ResourceManager.GetString("_centroid_LabelText2", resourceCulture);
            }
        }
        
        internal static string _cfDelta_LabelText1 {
            get {
                return ResourceManager.GetString("_cfDelta_LabelText1", resourceCulture);
            }
        }
        
        internal static string _cfDelta_SupplementalText {
            get {
                return ResourceManager.GetString("_cfDelta_SupplementalText", resourceCulture);
            }
        }
        
        internal static string _channel_LabelText1 {
            get {
                return ResourceManager.GetString("_channel_LabelText1", resourceCulture);
            }
        }
        
        internal static string _copyReg_LabelText1 {
            get {
                return ResourceManager.GetString("_copyReg_LabelText1", resourceCulture);
            }
        }
        
        internal static string _copyReg_LabelText2 {
            get {
                return ResourceManager.GetString("_copyReg_LabelText2", resourceCulture);
            }
        }
        
        internal static string _data_LabelText1 {
            get {
                return ResourceManager.GetString("_data_LabelText1", resourceCulture);
            }
        }
        
        internal static string _data1_LabelText1 {
            get {
                return ResourceManager.GetString("_data1_LabelText1", resourceCulture);
            }
        }
        
        internal static string _data2_LabelText1 {
            get {
                return ResourceManager.GetString("_data2_LabelText1", resourceCulture);
            }
        }
        
        internal static string _data3_LabelText1 {
            get {
                return ResourceManager.GetString("_data3_LabelText1", resourceCulture);
            }
        }
        
        internal static string _data4_LabelText1 {
            get {
                return ResourceManager.GetString("_data4_LabelText1", resourceCulture);
            }
        }
        
        internal static string _data5_LabelText1 {
            get {
                return ResourceManager.GetString("_data5_LabelText1", resourceCulture);
            }
        }
        
        internal static string _data6_LabelText1 {
            get {
                return ResourceManager.GetString("_data6_LabelText1", resourceCulture);
            }
        }
        
        internal static string _demod_LabelText1 {
            get {
                return ResourceManager.GetString("_demod_LabelText1", resourceCulture);
            }
        }
        
        internal static string _demod_LabelText2 {
            get {
                return ResourceManager.GetString("_demod_LabelText2", resourceCulture);
            }
        }
        
        internal static string _eyeLength_LabelText1 {
            get {
                return ResourceManager.GetString("_eyeLength_LabelText1", resourceCulture);
            }
        }
        
        internal static string _format_LabelText1 {
            get {
                return ResourceManager.GetString("_format_LabelText1", resourceCulture);
            }
        }
        
        internal static string _freqUnit_LabelText1 {
            get {
                return ResourceManager.GetString("_freqUnit_LabelText1", resourceCulture);
            }
        }
        
        internal static string _freqUnit_LeftLabel {
            get {
                return ResourceManager.GetString("_freqUnit_LeftLabel", resourceCulture);
            }
        }
        
        internal static string _freqUnit_RightLabel {
            get {
                return ResourceManager.GetString("_freqUnit_RightLabel", resourceCulture);
            }
        }
        
        internal static string _noiseBW_LabelText1 {
            get {
                return ResourceManager.GetString("_noiseBW_LabelText1", resourceCulture);
            }
        }
        
        internal static string _noiseBW_LabelText2 {
            get {
                return ResourceManager.GetString("_noiseBW_LabelText2", resourceCulture);
            }
        }
        
        internal static string _obw_LabelText1 {
            get {
                return ResourceManager.GetString("_obw_LabelText1", resourceCulture);
            }
        }
        
        internal static string _obwLimit_BinaryLeftText {
            get {
                return ResourceManager.GetString("_obwLimit_BinaryLeftText", resourceCulture);
            }
        }
        
        internal static string _obwLimit_BinaryRightText {
            get {
                return ResourceManager.GetString("_obwLimit_BinaryRightText", resourceCulture);
            }
        }
        
        internal static string _obwLimit_LabelText1 {
            get {
                return ResourceManager.GetString("_obwLimit_LabelText1", resourceCulture);
            }
        }
        
        internal static string _obwSetup_LabelText1 {
            get {
                return ResourceManager.GetString("_obwSetup_LabelText1", resourceCulture);
            }
        }
        
        internal static string _offsetA_LabelText1 {
            get {
                return ResourceManager.GetString("_offsetA_LabelText1", resourceCulture);
            }
        }
        
        internal static string _offsetAlpha_LabelText1 {
            get {
                return ResourceManager.GetString("_offsetAlpha_LabelText1", resourceCulture);
            }
        }
        
        internal static string _offsetB_LabelText1 {
            get {
                return ResourceManager.GetString("_offsetB_LabelText1", resourceCulture);
            }
        }
        
        internal static string _offsetBW_LabelText1 {
            get {
                return ResourceManager.GetString("_offsetBW_LabelText1", resourceCulture);
            }
        }

        internal static string _offsetBW_LabelText2 {
            get {
                return ResourceManager.GetString("_offsetBW_LabelText2", resourceCulture);
            }
        }

        internal static string _offsetC_LabelText1 {
            get {
                return ResourceManager.GetString("_offsetC_LabelText1", resourceCulture);
            }
        }
        
        internal static string _offsetD_LabelText1 {
            get {
                return ResourceManager.GetString("_offsetD_LabelText1", resourceCulture);
            }
        }
        
        internal static string _offsetE_LabelText1 {
            get {
                return ResourceManager.GetString("_offsetE_LabelText1", resourceCulture);
            }
        }
        
        internal static string _offsetFreq_BinaryLeftText {
            get {
                return ResourceManager.GetString("_offsetFreq_BinaryLeftText", resourceCulture);
            }
        }
        
        internal static string _offsetFreq_BinaryRightText {
            get {
                return ResourceManager.GetString("_offsetFreq_BinaryRightText", resourceCulture);
            }
        }
        
        internal static string _offsetFreq_LabelText1 {
            get {
                return ResourceManager.GetString("_offsetFreq_LabelText1", resourceCulture);
            }
        }
        
        internal static string _offsetRrc_LabelText1 {
            get {
                return ResourceManager.GetString("_offsetRrc_LabelText1", resourceCulture);
            }
        }
        
        internal static string _offsetRrc_LeftLabel {
            get {
                return ResourceManager.GetString("_offsetRrc_LeftLabel", resourceCulture);
            }
        }
        
        internal static string _offsetRrc_RightLabel {
            get {
                return ResourceManager.GetString("_offsetRrc_RightLabel", resourceCulture);
            }
        }

        internal static string _offsetRrc_SupplementalText {
            get {
                return ResourceManager.GetString("_offsetRrc_SupplementalText", resourceCulture);
            }
        }

        internal static string _offsets_LabelText1 {
            get {
                return ResourceManager.GetString("_offsets_LabelText1", resourceCulture);
            }
        }
        
        internal static string _pctPower_BinaryLeftText {
            get {
                return ResourceManager.GetString("_pctPower_BinaryLeftText", resourceCulture);
            }
        }
        
        internal static string _pctPower_BinaryRightText {
            get {
                return ResourceManager.GetString("_pctPower_BinaryRightText", resourceCulture);
            }
        }
        
        internal static string _pctPower_LabelText1 {
            get {
                return ResourceManager.GetString("_pctPower_LabelText1", resourceCulture);
            }
        }
        
        internal static string _phase_LabelText1 {
            get {
                return ResourceManager.GetString("_phase_LabelText1", resourceCulture);
            }
        }
        
        internal static string _phase_LabelText2 {
            get {
                return ResourceManager.GetString("_phase_LabelText2", resourceCulture);
            }
        }
        
        internal static string _phaseOffset_LabelText1 {
            get {
                return ResourceManager.GetString("_phaseOffset_LabelText1", resourceCulture);
            }
        }
        
        internal static string _phaseOffset_LabelText2 {
            get {
                return ResourceManager.GetString("_phaseOffset_LabelText2", resourceCulture);
            }
        }
        
        internal static string _register_LabelText1 {
            get {
                return ResourceManager.GetString("_register_LabelText1", resourceCulture);
            }
        }
        
        internal static string _rrc_LabelText1 {
            get {
                return ResourceManager.GetString("_rrc_LabelText1", resourceCulture);
            }
        }
        
        internal static string _rrc_LabelText2 {
            get {
                return ResourceManager.GetString("_rrc_LabelText2", resourceCulture);
            }
        }
        
        internal static string _rrc_LeftLabel {
            get {
                return ResourceManager.GetString("_rrc_LeftLabel", resourceCulture);
            }
        }
        
        internal static string _rrc_RightLabel {
            get {
                return ResourceManager.GetString("_rrc_RightLabel", resourceCulture);
            }
        }
        
        internal static string _show2DAvg_LabelText1 {
            get {
                return ResourceManager.GetString("_show2DAvg_LabelText1", resourceCulture);
            }
        }
        
        internal static string _show2DAvg_LeftLabel {
            get {
                return ResourceManager.GetString("_show2DAvg_LeftLabel", resourceCulture);
            }
        }
        
        internal static string _show2DAvg_RightLabel {
            get {
                return ResourceManager.GetString("_show2DAvg_RightLabel", resourceCulture);
            }
        }
        
        internal static string _stateShape_CtrLabel {
            get {
                return ResourceManager.GetString("_stateShape_CtrLabel", resourceCulture);
            }
        }
        
        internal static string _stateShape_LabelText1 {
            get {
                return ResourceManager.GetString("_stateShape_LabelText1", resourceCulture);
            }
        }
        
        internal static string _stateShape_LabelText2 {
            get {
                return ResourceManager.GetString("_stateShape_LabelText2", resourceCulture);
            }
        }
        
        internal static string _stateShape_LeftLabel {
            get {
                return ResourceManager.GetString("_stateShape_LeftLabel", resourceCulture);
            }
        }
        
        internal static string _stateShape_RightLabel {
            get {
                return ResourceManager.GetString("_stateShape_RightLabel", resourceCulture);
            }
        }
        
        internal static string _stateSize_LabelText1 {
            get {
                return ResourceManager.GetString("_stateSize_LabelText1", resourceCulture);
            }
        }
        
        internal static string _stateSize_LabelText2 {
            get {
                return ResourceManager.GetString("_stateSize_LabelText2", resourceCulture);
            }
        }
        
        internal static string _statistical_LabelText1 {
            get {
                return ResourceManager.GetString("_statistical_LabelText1", resourceCulture);
            }
        }
        
        internal static string _symShape_CtrLabel {
            get {
                return ResourceManager.GetString("_symShape_CtrLabel", resourceCulture);
            }
        }
        
        internal static string _symShape_LabelText1 {
            get {
                return ResourceManager.GetString("_symShape_LabelText1", resourceCulture);
            }
        }
        
        internal static string _symShape_LeftLabel {
            get {
                return ResourceManager.GetString("_symShape_LeftLabel", resourceCulture);
            }
        }
        
        internal static string _symShape_RightLabel {
            get {
                return ResourceManager.GetString("_symShape_RightLabel", resourceCulture);
            }
        }
        
        internal static string _symTblFmt_LabelText1 {
            get {
                return ResourceManager.GetString("_symTblFmt_LabelText1", resourceCulture);
            }
        }
        
        internal static string _symTblFmt_LabelText2 {
            get {
                return ResourceManager.GetString("_symTblFmt_LabelText2", resourceCulture);
            }
        }
        
        internal static string _symTblFmt_LeftLabel {
            get {
                return ResourceManager.GetString("_symTblFmt_LeftLabel", resourceCulture);
            }
        }
        
        internal static string _symTblFmt_RightLabel {
            get {
                return ResourceManager.GetString("_symTblFmt_RightLabel", resourceCulture);
            }
        }
        
        internal static string _timeUnit_LabelText1 {
            get {
                return ResourceManager.GetString("_timeUnit_LabelText1", resourceCulture);
            }
        }
        
        internal static string _timeUnit_LeftLabel {
            get {
                return ResourceManager.GetString("_timeUnit_LeftLabel", resourceCulture);
            }
        }
        
        internal static string _timeUnit_RightLabel {
            get {
                return ResourceManager.GetString("_timeUnit_RightLabel", resourceCulture);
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
        
        internal static string _trcInd_LabelText1 {
            get {
                return ResourceManager.GetString("_trcInd_LabelText1", resourceCulture);
            }
        }
        
        internal static string _trcInd_LabelText2 {
            get {
                return ResourceManager.GetString("_trcInd_LabelText2", resourceCulture);
            }
        }
        
        internal static string _unwrapRef_LabelText1 {
            get {
                return ResourceManager.GetString("_unwrapRef_LabelText1", resourceCulture);
            }
        }
        
        internal static string _unwrapRef_LabelText2 {
            get {
                return ResourceManager.GetString("_unwrapRef_LabelText2", resourceCulture);
            }
        }
        
        internal static string Acp_Summary_Trc1 {
            get {
                return ResourceManager.GetString("Acp_Summary_Trc1", resourceCulture);
            }
        }
        
        internal static string Acp_Summary_Trc2 {
            get {
                return ResourceManager.GetString("Acp_Summary_Trc2", resourceCulture);
            }
        }
        
        internal static string Acp_Summary_Trc3 {
            get {
                return ResourceManager.GetString("Acp_Summary_Trc3", resourceCulture);
            }
        }
        
        internal static string Acp_Summary_Trc4 {
            get {
                return ResourceManager.GetString("Acp_Summary_Trc4", resourceCulture);
            }
        }
        
        internal static string Acp_Summary_Trc5 {
            get {
                return ResourceManager.GetString("Acp_Summary_Trc5", resourceCulture);
            }
        }
        
        internal static string Acp_Summary_Trc6 {
            get {
                return ResourceManager.GetString("Acp_Summary_Trc6", resourceCulture);
            }
        }
        
        internal static string AcpNotAvailable {
            get {
                return ResourceManager.GetString("AcpNotAvailable", resourceCulture);
            }
        }
        
        internal static string AcpOffsetPanel_Title {
            get {
                return ResourceManager.GetString("AcpOffsetPanel_Title", resourceCulture);
            }
        }
        
        internal static string AcpOffsetsPanel_Title {
            get {
                return ResourceManager.GetString("AcpOffsetsPanel_Title", resourceCulture);
            }
        }
        
        internal static string AcpSetupPanel_Title {
            get {
                return ResourceManager.GetString("AcpSetupPanel_Title", resourceCulture);
            }
        }
        
        internal static string Auto_Correl1 {
            get {
                return ResourceManager.GetString("Auto_Correl1", resourceCulture);
            }
        }
        
        internal static string CCDF1 {
            get {
                return ResourceManager.GetString("CCDF1", resourceCulture);
            }
        }
        
        internal static string CDF1 {
            get {
                return ResourceManager.GetString("CDF1", resourceCulture);
            }
        }
        
        internal static string Const_LabelText1 {
            get {
                return ResourceManager.GetString("Const_LabelText1", resourceCulture);
            }
        }
        
        internal static string CopiedTraceToReg {
            get {
                return ResourceManager.GetString("CopiedTraceToReg", resourceCulture);
            }
        }
        
        internal static string CopyToRegPanel_Title {
            get {
                return ResourceManager.GetString("CopyToRegPanel_Title", resourceCulture);
            }
        }
        
        internal static string D1 {
            get {
                return ResourceManager.GetString("D1", resourceCulture);
            }
        }
        
        internal static string D2 {
            get {
                return ResourceManager.GetString("D2", resourceCulture);
            }
        }
        
        internal static string D3 {
            get {
                return ResourceManager.GetString("D3", resourceCulture);
            }
        }
        
        internal static string D4 {
            get {
                return ResourceManager.GetString("D4", resourceCulture);
            }
        }
        
        internal static string D5 {
            get {
                return ResourceManager.GetString("D5", resourceCulture);
            }
        }
        
        internal static string D6 {
            get {
                return ResourceManager.GetString("D6", resourceCulture);
            }
        }
        
        internal static string DataNameOneOfNMenuPanelInfo_Title {
            get {
                return ResourceManager.GetString("DataNameOneOfNMenuPanelInfo_Title", resourceCulture);
            }
        }
        
        internal static string DemodTraceSetupPanel_Title {
            get {
                return ResourceManager.GetString("DemodTraceSetupPanel_Title", resourceCulture);
            }
        }
        
        internal static string EmptyRegister {
            get {
                return ResourceManager.GetString("EmptyRegister", resourceCulture);
            }
        }
        
        internal static string EmptyRegisterWarning {
            get {
                return ResourceManager.GetString("EmptyRegisterWarning", resourceCulture);
            }
        }
        
        internal static string EyeI_LabelText1 {
            get {
                return ResourceManager.GetString("EyeI_LabelText1", resourceCulture);
            }
        }
        
        internal static string EyeQ_LabelText1 {
            get {
                return ResourceManager.GetString("EyeQ_LabelText1", resourceCulture);
            }
        }
        
        internal static string FormatOneOfNMenuPanelInfo_Title {
            get {
                return ResourceManager.GetString("FormatOneOfNMenuPanelInfo_Title", resourceCulture);
            }
        }
        
        internal static string Gate_Time1 {
            get {
                return ResourceManager.GetString("Gate_Time1", resourceCulture);
            }
        }
        
        internal static string GroupDelay_LabelText1 {
            get {
                return ResourceManager.GetString("GroupDelay_LabelText1", resourceCulture);
            }
        }
        
        internal static string Imag_LabelText1 {
            get {
                return ResourceManager.GetString("Imag_LabelText1", resourceCulture);
            }
        }
        
        internal static string Imag_Supplemental {
            get {
                return ResourceManager.GetString("Imag_Supplemental", resourceCulture);
            }
        }
        
        internal static string Inst_Main_Time1 {
            get {
                return ResourceManager.GetString("Inst_Main_Time1", resourceCulture);
            }
        }
        
        internal static string Inst_Spec1 {
            get {
                return ResourceManager.GetString("Inst_Spec1", resourceCulture);
            }
        }
        
        internal static string IQ_LabelText1 {
            get {
                return ResourceManager.GetString("IQ_LabelText1", resourceCulture);
            }
        }
        
        internal static string LastRegister {
            get {
                return ResourceManager.GetString("LastRegister", resourceCulture);
            }
        }
        
        internal static string LinMag_LabelText1 {
            get {
                return ResourceManager.GetString("LinMag_LabelText1", resourceCulture);
            }
        }
        
        internal static string LinMag_Supplemental {
            get {
                return ResourceManager.GetString("LinMag_Supplemental", resourceCulture);
            }
        }
        
        internal static string LogMag_LabelText1 {
            get {
                return ResourceManager.GetString("LogMag_LabelText1", resourceCulture);
            }
        }
        
        internal static string LogMagLin_LabelText1 {
            get {
                return ResourceManager.GetString("LogMagLin_LabelText1", resourceCulture);
            }
        }
        
        internal static string LogMagLin_Supplemental {
            get {
                return ResourceManager.GetString("LogMagLin_Supplemental", resourceCulture);
            }
        }
        
        internal static string Main_Time1 {
            get {
                return ResourceManager.GetString("Main_Time1", resourceCulture);
            }
        }
        
        internal static string No_Data {
            get {
                return ResourceManager.GetString("No_Data", resourceCulture);
            }
        }
        
        internal static string Obw_Summary_Trc1 {
            get {
                return ResourceManager.GetString("Obw_Summary_Trc1", resourceCulture);
            }
        }
        
        internal static string Obw_Summary_Trc2 {
            get {
                return ResourceManager.GetString("Obw_Summary_Trc2", resourceCulture);
            }
        }
        
        internal static string Obw_Summary_Trc3 {
            get {
                return ResourceManager.GetString("Obw_Summary_Trc3", resourceCulture);
            }
        }
        
        internal static string Obw_Summary_Trc4 {
            get {
                return ResourceManager.GetString("Obw_Summary_Trc4", resourceCulture);
            }
        }
        
        internal static string Obw_Summary_Trc5 {
            get {
                return ResourceManager.GetString("Obw_Summary_Trc5", resourceCulture);
            }
        }
        
        internal static string Obw_Summary_Trc6 {
            get {
                return ResourceManager.GetString("Obw_Summary_Trc6", resourceCulture);
            }
        }
        
        internal static string ObwSetupPanel_Title {
            get {
                return ResourceManager.GetString("ObwSetupPanel_Title", resourceCulture);
            }
        }
        
        internal static string PDF1 {
            get {
                return ResourceManager.GetString("PDF1", resourceCulture);
            }
        }
        
        internal static string PhaseDelayPanel_Title {
            get {
                return ResourceManager.GetString("PhaseDelayPanel_Title", resourceCulture);
            }
        }
        
        internal static string PSD1 {
            get {
                return ResourceManager.GetString("PSD1", resourceCulture);
            }
        }
        
        internal static string Raw_Main_Time_I1 {
            get {
                return ResourceManager.GetString("Raw_Main_Time_I1", resourceCulture);
            }
        }
        
        internal static string Raw_Main_Time_Q1 {
            get {
                return ResourceManager.GetString("Raw_Main_Time_Q1", resourceCulture);
            }
        }
        
        internal static string Raw_Main_Time1 {
            get {
                return ResourceManager.GetString("Raw_Main_Time1", resourceCulture);
            }
        }
        
        internal static string Real_LabelText1 {
            get {
                return ResourceManager.GetString("Real_LabelText1", resourceCulture);
            }
        }
        
        internal static string Real_Supplemental {
            get {
                return ResourceManager.GetString("Real_Supplemental", resourceCulture);
            }
        }
        
        internal static string RegisterNameOneOfNMenuPanelInfo_Title {
            get {
                return ResourceManager.GetString("RegisterNameOneOfNMenuPanelInfo_Title", resourceCulture);
            }
        }
        
        internal static string Spectrum1 {
            get {
                return ResourceManager.GetString("Spectrum1", resourceCulture);
            }
        }
        
        internal static string TraceDetectorPanel_Title {
            get {
                return ResourceManager.GetString("TraceDetectorPanel_Title", resourceCulture);
            }
        }
        
        internal static string Trellis_LabelText1 {
            get {
                return ResourceManager.GetString("Trellis_LabelText1", resourceCulture);
            }
        }
        
        internal static string UnwrapPhase_LabelText1 {
            get {
                return ResourceManager.GetString("UnwrapPhase_LabelText1", resourceCulture);
            }
        }
        
        internal static string WrapPhase_LabelText1 {
            get {
                return ResourceManager.GetString("WrapPhase_LabelText1", resourceCulture);
            }
        }
    }
}
