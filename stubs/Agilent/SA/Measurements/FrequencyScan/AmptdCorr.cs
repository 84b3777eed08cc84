// Stand-in for the host's AmptdCorr choices of the FrequencyScan measurement: the members its panels name.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum AmptdCorr {
        Corr1,
        Corr2,
        Corr3,
        Corr4,
        Corr5,
        Corr6,
        Corr7,
        Corr8,
        Correction1,
        Correction2,
        Correction3,
        Correction4,
        Correction5,
        Correction6,
        Correction7,
        Correction8,
    }
}
