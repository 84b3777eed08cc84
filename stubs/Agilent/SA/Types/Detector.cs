// Stand-in for the host's Detector enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum Detector {
        Normal,
        Average,
        EmiAverage,
        MsAverage,
        Peak,
        AutoPeak,
        QuasiPeak,
        Sample,
        Positive,
        EMIAverage,
        RMSAverage,
        NegativePeak,
        Error,
        Rms,
        PosPeak,
        QPeak,
        NegPeak,
        RmsAverage,
    }
}
