// Stand-in for the host's common message catalog: the strings MeasPresentation reads, from CommonResources.resx beside this file.
using System.Globalization;
using System.Resources;

namespace Agilent.SA.Application.ResourceCatalog.files.Common {
    public class CommonResources {
        protected CommonResources() { }

        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new ResourceManager(typeof(CommonResources));
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture { get; set; }

        public static string ERROR_OPTION_NOT_FOUND { get { return ResourceManager.GetString("ERROR_OPTION_NOT_FOUND", Culture); } }
        public static string RF_RATCHETED_ATTENUATOR_NOT_PRESENT { get { return ResourceManager.GetString("RF_RATCHETED_ATTENUATOR_NOT_PRESENT", Culture); } }
        public static string SettingsConflictMsg { get { return ResourceManager.GetString("SettingsConflictMsg", Culture); } }
        public static string UnsupportedOptionForBashMode { get { return ResourceManager.GetString("UnsupportedOptionForBashMode", Culture); } }
        public static string SetLaterInSweepType { get { return ResourceManager.GetString("SetLaterInSweepType", Culture); } }
        public static string FunctionNotAvailableInCurrentState { get { return ResourceManager.GetString("FunctionNotAvailableInCurrentState", Culture); } }
        public static string ESG_UnsupportedDisplay { get { return ResourceManager.GetString("ESG_UnsupportedDisplay", Culture); } }
        public static string AntennaModeMeasurementRestricted { get { return ResourceManager.GetString("AntennaModeMeasurementRestricted", Culture); } }
        public static string ClickTargetGraphMsg { get { return ResourceManager.GetString("ClickTargetGraphMsg", Culture); } }
        public static string Attenuator { get { return ResourceManager.GetString("Attenuator", Culture); } }
        public static string AveragingIsNotAvailable { get { return ResourceManager.GetString("AveragingIsNotAvailable", Culture); } }
        public static string CanNotUseSignalTrackInManualMode { get { return ResourceManager.GetString("CanNotUseSignalTrackInManualMode", Culture); } }
        public static string ChangeNotAllowedInTheCurrentState { get { return ResourceManager.GetString("ChangeNotAllowedInTheCurrentState", Culture); } }
        public static string CoupledMarkersAreOn { get { return ResourceManager.GetString("CoupledMarkersAreOn", Culture); } }
        public static string ElecAttenDisable { get { return ResourceManager.GetString("ElecAttenDisable", Culture); } }
        public static string ElecAttenDisable_InternalPreamp { get { return ResourceManager.GetString("ElecAttenDisable_InternalPreamp", Culture); } }
        public static string ElecAttenNoneAvailable { get { return ResourceManager.GetString("ElecAttenNoneAvailable", Culture); } }
        public static string ElecAttenuatorDisabled { get { return ResourceManager.GetString("ElecAttenuatorDisabled", Culture); } }
        public static string ElecAttenuatorDisabledAtFreq { get { return ResourceManager.GetString("ElecAttenuatorDisabledAtFreq", Culture); } }
        public static string GateMethodFFTIsNotAvailable { get { return ResourceManager.GetString("GateMethodFFTIsNotAvailable", Culture); } }
        public static string GateMethodLOIsNotAvailable { get { return ResourceManager.GetString("GateMethodLOIsNotAvailable", Culture); } }
        public static string GateMethodVideoIsNotAvailable { get { return ResourceManager.GetString("GateMethodVideoIsNotAvailable", Culture); } }
        public static string GrayInputScaleNotApplicable { get { return ResourceManager.GetString("GrayInputScaleNotApplicable", Culture); } }
        public static string IndirectlySetInBitmapView { get { return ResourceManager.GetString("IndirectlySetInBitmapView", Culture); } }
        public static string KeyNotAvailable { get { return ResourceManager.GetString("KeyNotAvailable", Culture); } }
        public static string MarkerCountMaximum { get { return ResourceManager.GetString("MarkerCountMaximum", Culture); } }
        public static string MarkerDisabledForBandPower { get { return ResourceManager.GetString("MarkerDisabledForBandPower", Culture); } }
        public static string MarkerYAxisDisabledforNormState { get { return ResourceManager.GetString("MarkerYAxisDisabledforNormState", Culture); } }
        public static string MeasureAtMarker_DisabledSpectrogram { get { return ResourceManager.GetString("MeasureAtMarker_DisabledSpectrogram", Culture); } }
        public static string Msg_CMKeyNotValidOnDelta { get { return ResourceManager.GetString("Msg_CMKeyNotValidOnDelta", Culture); } }
        public static string Msg_CMKeyNotValidOnOff { get { return ResourceManager.GetString("Msg_CMKeyNotValidOnOff", Culture); } }
        public static string Msg_DKeyNotValidOnOff { get { return ResourceManager.GetString("Msg_DKeyNotValidOnOff", Culture); } }
        public static string NotApplCurrentOptions { get { return ResourceManager.GetString("NotApplCurrentOptions", Culture); } }
        public static string NotApplicableInFftAnalysisMode { get { return ResourceManager.GetString("NotApplicableInFftAnalysisMode", Culture); } }
        public static string NotAvailable { get { return ResourceManager.GetString("NotAvailable", Culture); } }
        public static string NotAvailableForConfigRbw { get { return ResourceManager.GetString("NotAvailableForConfigRbw", Culture); } }
        public static string OOM_Res_Feature_Measure_Not_Supported { get { return ResourceManager.GetString("OOM_Res_Feature_Measure_Not_Supported", Culture); } }
        public static string PanelLocked { get { return ResourceManager.GetString("PanelLocked", Culture); } }
        public static string PowerSPSoftkeyMsg { get { return ResourceManager.GetString("PowerSPSoftkeyMsg", Culture); } }
        public static string Preamp_Not_Supported_With_Electrical_Atten_On { get { return ResourceManager.GetString("Preamp_Not_Supported_With_Electrical_Atten_On", Culture); } }
        public static string PreselFreqs { get { return ResourceManager.GetString("PreselFreqs", Culture); } }
        public static string PreselGeneric { get { return ResourceManager.GetString("PreselGeneric", Culture); } }
        public static string PreselNotUsed { get { return ResourceManager.GetString("PreselNotUsed", Culture); } }
        public static string PreselectorInBand0 { get { return ResourceManager.GetString("PreselectorInBand0", Culture); } }
        public static string Preselector_Not_Supported_In_Microwave_Path_Or_Applications { get { return ResourceManager.GetString("Preselector_Not_Supported_In_Microwave_Path_Or_Applications", Culture); } }
        public static string PropertyControlNoProperty { get { return ResourceManager.GetString("PropertyControlNoProperty", Culture); } }
        public static string RelatedContextNotAvailable { get { return ResourceManager.GetString("RelatedContextNotAvailable", Culture); } }
        public static string RequiresHardwareOption { get { return ResourceManager.GetString("RequiresHardwareOption", Culture); } }
        public static string RestoreModeDefaults_message { get { return ResourceManager.GetString("RestoreModeDefaults_message", Culture); } }
        public static string SoftkeyDisabledBaseBandIfMode { get { return ResourceManager.GetString("SoftkeyDisabledBaseBandIfMode", Culture); } }
        public static string SoftkeyOptionNotAvailable { get { return ResourceManager.GetString("SoftkeyOptionNotAvailable", Culture); } }
        public static string SoftkeyTurnedOff { get { return ResourceManager.GetString("SoftkeyTurnedOff", Culture); } }
        public static string StateIsOffAndCantBeChanged { get { return ResourceManager.GetString("StateIsOffAndCantBeChanged", Culture); } }
        public static string SweepDisabledDuringGateCapture { get { return ResourceManager.GetString("SweepDisabledDuringGateCapture", Culture); } }
        public static string SweepSetupNotAvailableErrMsg { get { return ResourceManager.GetString("SweepSetupNotAvailableErrMsg", Culture); } }
        public static string TrigHoldoffDColon { get { return ResourceManager.GetString("TrigHoldoffDColon", Culture); } }
        public static string Warning_caption { get { return ResourceManager.GetString("Warning_caption", Culture); } }
        public static string iDPM_Off_Preselector_Centered { get { return ResourceManager.GetString("iDPM_Off_Preselector_Centered", Culture); } }
        public static string RequiresSourceLic { get { return ResourceManager.GetString("RequiresSourceLic", Culture); } }
            public static string NotAvailableCurrentSettings { get { return ResourceManager.GetString("NotAvailableCurrentSettings", Culture); } }
        public static string NotAvailableMeasModLinked { get { return ResourceManager.GetString("NotAvailableMeasModLinked", Culture); } }
        public static string CommonPanelEscOpt { get { return ResourceManager.GetString("CommonPanelEscOpt", Culture); } }
            public static string FeatureNotSupportedInPvtView { get { return ResourceManager.GetString("FeatureNotSupportedInPvtView", Culture); } }
        public static string SpectrogramTraceCantChange { get { return ResourceManager.GetString("SpectrogramTraceCantChange", Culture); } }
        public static string NotAllowInPvtWindow { get { return ResourceManager.GetString("NotAllowInPvtWindow", Culture); } }
        public static string ERR_SOURCE_NOT_AVAIL { get { return ResourceManager.GetString("ERR_SOURCE_NOT_AVAIL", Culture); } }
        public static string MSG_NO_TRACKING_GENERATOR { get { return ResourceManager.GetString("MSG_NO_TRACKING_GENERATOR", Culture); } }
        public static string ID_NeedSweptFramesLicense { get { return ResourceManager.GetString("ID_NeedSweptFramesLicense", Culture); } }
        public static string AvailableInSeqAnlSysLkr { get { return ResourceManager.GetString("AvailableInSeqAnlSysLkr", Culture); } }
        public static string CannotLoadAmptd { get { return ResourceManager.GetString("CannotLoadAmptd", Culture); } }
        public static string DirectoryNotExist { get { return ResourceManager.GetString("DirectoryNotExist", Culture); } }
        public static string PressRunContinueToProceed { get { return ResourceManager.GetString("PressRunContinueToProceed", Culture); } }
        public static string FreeRunTriggerErrorMsg { get { return ResourceManager.GetString("FreeRunTriggerErrorMsg", Culture); } }
        public static string LimitLineLicense { get { return ResourceManager.GetString("LimitLineLicense", Culture); } }
        public static string MessageCodeText0858 { get { return ResourceManager.GetString("MessageCodeText0858", Culture); } }
        public static string LimitLinesOn { get { return ResourceManager.GetString("LimitLinesOn", Culture); } }
        public static string Lines { get { return ResourceManager.GetString("Lines", Culture); } }
        public static string On { get { return ResourceManager.GetString("On", Culture); } }
        public static string RunScreenCapture { get { return ResourceManager.GetString("RunScreenCapture", Culture); } }
        public static string Screen { get { return ResourceManager.GetString("Screen", Culture); } }
        public static string Capture { get { return ResourceManager.GetString("Capture", Culture); } }
        public static string SignalZoomFullScale { get { return ResourceManager.GetString("SignalZoomFullScale", Culture); } }
        public static string Zoom { get { return ResourceManager.GetString("Zoom", Culture); } }
        public static string Full { get { return ResourceManager.GetString("Full", Culture); } }
        public static string Scale { get { return ResourceManager.GetString("Scale", Culture); } }
        public static string SignalZoomOutFullScale { get { return ResourceManager.GetString("SignalZoomOutFullScale", Culture); } }
        public static string Out { get { return ResourceManager.GetString("Out", Culture); } }
        public static string ShutInlicNotInstalled { get { return ResourceManager.GetString("ShutInlicNotInstalled", Culture); } }
        public static string IncompatibleSettings { get { return ResourceManager.GetString("IncompatibleSettings", Culture); } }
        public static string NoPreampPresent { get { return ResourceManager.GetString("NoPreampPresent", Culture); } }
        public static string InvalidMixerProtAttACoupState { get { return ResourceManager.GetString("InvalidMixerProtAttACoupState", Culture); } }
        public static string TheOperationCouldNotBePerformed { get { return ResourceManager.GetString("TheOperationCouldNotBePerformed", Culture); } }
        public static string DistributionZoomAlreadyInEffect { get { return ResourceManager.GetString("DistributionZoomAlreadyInEffect", Culture); } }
        public static string CommonResources_DIRECTION_CANNOT_COMPLETE { get { return ResourceManager.GetString("CommonResources_DIRECTION_CANNOT_COMPLETE", Culture); } }
        public static string RestoreModeDefaultsAlertTitle { get { return ResourceManager.GetString("RestoreModeDefaultsAlertTitle", Culture); } }
        public static string RestoreModeDefaultAlertMsg { get { return ResourceManager.GetString("RestoreModeDefaultAlertMsg", Culture); } }
        public static string ConfirmMSOperation { get { return ResourceManager.GetString("ConfirmMSOperation", Culture); } }
        public static string ConfirmRestoreModeDefaults { get { return ResourceManager.GetString("ConfirmRestoreModeDefaults", Culture); } }
        public static string Common_MeasurementNotAvailable { get { return ResourceManager.GetString("Common_MeasurementNotAvailable", Culture); } }
        public static string AmptdRequiresSingleStatusBlock { get { return ResourceManager.GetString("AmptdRequiresSingleStatusBlock", Culture); } }
    }
}
