// Stand-in for the host's DetectorMAM enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum DetectorMAM {
        Off,
        Normal,
        Average,
        Peak,
        Sample,
        NegativePeak,
        QuasiPeak,
        EMIAverage,
        RMSAverage,
        AverageEMI,
        AveragePower,
        NegPeak,
        QPeak = QuasiPeak,
        EmiAvg = EMIAverage,
        EmiAverage = EMIAverage,
        RmsAvg = RMSAverage,
        RmsAverage = RMSAverage,
    }
}
