// Stand-in for the host's power step names of the display settings in the measurement's dictionary.
namespace Agilent.SA.Measurements.PowerStep {
    public static class NameStringDisplay {
        public const string PhaseErrMetricsControl = "PhaseErrMetricsControl";
        public const string PhaseErrorView = "PhaseErrorView";
        public const string PowerStepViewContainer = "PowerStepViewContainer";
        public const string RFEnvelopeView = "RFEnvelopeView";
        public const string ViewType = "ViewType";
        public const string XAutoScale_PhaseErr = "XAutoScale_PhaseErr";
        public const string XAutoScale_RFEnv = "XAutoScale_RFEnv";
        public const string XRefPosition_PhaseErr = "XRefPosition_PhaseErr";
        public const string XRefPosition_RFEnv = "XRefPosition_RFEnv";
        public const string XRefValue_PhaseErr = "XRefValue_PhaseErr";
        public const string XRefValue_RFEnv = "XRefValue_RFEnv";
        public const string XScalePerDiv_PhaseErr = "XScalePerDiv_PhaseErr";
        public const string XScalePerDiv_RFEnv = "XScalePerDiv_RFEnv";
        public const string YAutoScale_PhaseErr = "YAutoScale_PhaseErr";
        public const string YAutoScale_RFEnv = "YAutoScale_RFEnv";
        public const string YRefPosition_PhaseErr = "YRefPosition_PhaseErr";
        public const string YRefPosition_RFEnv = "YRefPosition_RFEnv";
        public const string YRefValue_PhaseErr = "YRefValue_PhaseErr";
        public const string YRefValue_RFEnv = "YRefValue_RFEnv";
        public const string YScalePerDiv_PhaseErr = "YScalePerDiv_PhaseErr";
        public const string YScalePerDiv_RFEnv = "YScalePerDiv_RFEnv";
    }
}
