// Stand-in for the waveform measurement's parameter names (its data dictionary keys).
namespace Agilent.SA.Measurements.Waveform {
    public static class ParameterNames {
        public const string IFGainAuto = "IFGainAuto";
        public const string WAV_AdcDither = "WAV_AdcDither";
        public const string WAV_AdcDitherAuto = "WAV_AdcDitherAuto";
        public const string WAV_IFGain = "WAV_IFGain";
        public const string WAV_IQTraceView = "WAV_IQTraceView";
        public const string WAV_MarkerMode = "WAV_MarkerMode";
        public const string WAV_MarkerState = "WAV_MarkerState";
        public const string WAV_MarkerXValue = "WAV_MarkerXValue";
        public const string WAV_PendingUpdateUI = "WAV_PendingUpdateUI";
        public const string WAV_ResultsUpdated = "WAV_ResultsUpdated";
        public const string WAV_RfEnvelopeControl = "WAV_RfEnvelopeControl";
        public const string WAV_RfEnvelopeTextControl = "WAV_RfEnvelopeTextControl";
        public const string WAV_SelectedMarker = "WAV_SelectedMarker";
        public const string WAV_ViewType = "WAV_ViewType";
    }
}
