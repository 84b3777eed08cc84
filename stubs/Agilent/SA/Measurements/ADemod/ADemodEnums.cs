// Stand-in for the engine's analog demod setting enums: the choices the code names.
namespace Agilent.SA.Measurements.ADemod {
    /// <summary>Post-demod high pass filter.</summary>
    public enum HPFilter {
        Off,
        F20Hz,
        F50Hz,
        F300Hz,
        F400Hz,
        Hz20 = F20Hz,
        Hz50 = F50Hz,
        Hz300 = F300Hz,
    }

    /// <summary>Post-demod low pass filter.</summary>
    public enum LPFilter {
        Off,
        F300Hz,
        F3kHz,
        F15kHz,
        F30kHz,
        F80kHz,
        F100kHz,
        F300kHz,
        Manual,
        Fixed,
        Hz300 = F300Hz,
        kHz3 = F3kHz,
        kHz15 = F15kHz,
        kHz30 = F30kHz,
        kHz80 = F80kHz,
        kHz300 = F300kHz,
        _300Hz = F300Hz,
        _3kHz = F3kHz,
        _15kHz = F15kHz,
        _30kHz = F30kHz,
        _80kHz = F80kHz,
        _300kHz = F300kHz,
        Bessel20_100KHz = F100kHz,
    }

    /// <summary>Post-demod band pass (weighting) filter.</summary>
    public enum BPFilter {
        Off,
        AWeighted,
        CCITT,
        CMessage,
        CCIRUnweighted,
        CCIR1k,
        CCIR2k,
        CWeighted,
        CCITTNoiseWeighted = CCITT,
        CCIR1kHzWeighted = CCIR1k,
        CCIR2kHzWeighted = CCIR2k,
    }

    /// <summary>Which deviation figures the metrics show.</summary>
    public enum DetectorMetricState {
        Peak,
        PosPeak,
        MidPeak,
        RMS,
        Ratio,
        Default = Peak,
        PeakPlusOnly = PosPeak,
        PeakMinusPeak = MidPeak,
        RMSOnly = RMS,
        RMSRatio = Ratio,
        MetricStatePoint = Peak,
        MetricStatePeakPlus = PosPeak,
        MetricStateQuick = MidPeak,
        MetricStatePara = RMS,
        MetricStateRMSRatio = Ratio,
        Max = Peak,
        PosPeakMidPeakRms = PosPeak,
        MidPeakMidPeak = MidPeak,
        RmsRms = RMS,
        AvgRmsAvgRms = Ratio,
    }

    /// <summary>Unit of the distortion and THD figures.</summary>
    public enum DistortionDisplay {
        DistortionDisplayDB,
        DistortionDisplayPer,
        dB = DistortionDisplayDB,
    }

    /// <summary>Unit of the carrier power figure.</summary>
    public enum CarrierPowerDisplay {
        dBm,
        Watts,
    }

    /// <summary>Unit of the PM demod waveform.</summary>
    public enum enumYAxisUnitPM {
        RAD,
        Degrees,
        deg = Degrees,
        Degree = Degrees,
        Radian = RAD,
        eYAU_degree = Degrees,
        enumYAxisUnitDeg = Degrees,
    }
}
