// Stand-in for the host's DTMB EVM setup choices: carrier format, EVM reference, phase noise
// optimisation, accuracy and the mode read as its carrier count.
namespace Agilent.SA.Measurements.DTMBEvmMeasurement {
    public enum DTMBCarrierFormat {
        Singlecarrier,
        Multicarrier,
    }

    public enum EVMRefEnum {
        RMS,
        Max,
    }

    public enum PhNoiseOptEnum {
        CloseIn,
        WideOffset,
        FastTuning,
    }

    public enum AccuracyEnum {
        Normal,
        High,
    }

    /// <summary>The DTMB mode read as its carrier count (the mode setting's values: single carrier, 3780 carriers).</summary>
    public enum DvbtMode {
        C1 = 0,
        C3780 = 1,
        PN = 2,
    }
}
