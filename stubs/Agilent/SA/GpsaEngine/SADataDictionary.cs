// Stand-in for the host's swept SA dictionary names: the keys under which the measurement keeps its settings.
namespace Agilent.SA.GpsaEngine {
    public static class SADataDictionary {
        public const string CENTER_FREQUENCY = "Center Frequency";
        public const string CENTER_FREQUENCY_UI = "Center Frequency UI";
        public const string SPAN = "Span";
        public const string PLATFORM_DATABASE = "PlatformDatabase";
        public const string AVG_COUNT = "Average Counter";
        public const string AVG_NUMBER = "Average Number";
        public const string AVG_STATE = "Average State";
        public const string AVG_TYPE = "Average Type";
        public const string AVG_TYPE_AUTO = "Average Type Auto";
        public const string BBIQ_SIGNAL_INPUT = "BBIQ SignalInput";
        public const string ELECTRICAL_ATTEN = "Electrical Atten";
        public const string EXT_GAIN_PREAMP_DB = "ExtGainPreampDb";
        public const string FFT_IF_GAIN = "FftIFGain";
        public const string FFT_IF_GAIN_AUTO = "FftIFGainAuto";
        public const string GATE_METHOD = "GateMethod";
        public const string GATE_STATE = "GateState";
        public const string INPUT_PORT = "Input Port";
        public const string INTERNAL_PREAMP_MODE = "Internal Preamp Mode";
        public const string LEGACYMODEL = "LegacyModel";
        public const string MECH_ATTEN_AUTO = "Mechanical Atten Auto";
        public const string MICROWAVE_PATH_CONTROL = "Microwave Path Control";
        public const string PHASE_NOISE_OPT = "Phase Noise Opt";
        public const string PHASE_NOISE_OPT_AUTO = "Phase Noise Opt Auto";
        public const string PHASE_NOISE_OPT_AVAIL = "PhaseNoiseOptAvail";
        public const string RANGE_IN_DBM = "RangeInDbm";
        public const string RF_SIGNAL_INPUT = "RF Signal Input";
        public const string SIGNAL_TRACK_STATE = "SignalTrackState";
        public const string SINGLE_ATTENUATOR = "SingleAttenuator";
        public const string SOURCE_TRIGGER_TYPE = "SourceTriggerType";
        public const string SWEEP_TYPE = "SweepTypeHW";
        public const string SWEPT_IF_GAIN = "Swept IF Gain";
        public const string SWEPT_IF_GAIN_AUTO = "Swept IF Gain Auto";
        public const string TOTAL_ATTEN = "TotalAtten";
        public const string TRIGGER_DELAY = "Trigger Delay";
        public const string TRIGGER_DELAY_STATE = "Trigger Delay State";
        public const string TRIGGER_SOURCE = "TriggerSource";
    }
}
