// Stand-in for the host's DTMB EVM setup choices: carrier format, EVM reference, phase noise
// optimisation, accuracy and the mode read as its carrier count.
namespace Agilent.SA.Measurements.DTMBEvmMeasurement {
    public enum DTMBCarrierFormat {
        Singlecarrier = 1,
        Multicarrier = 3780,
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
        C1 = 1,
        C3780 = 3780,
        PN = 2,
    }
}
