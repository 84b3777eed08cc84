// Stand-in for the host's AmptdCorr choices of the FrequencyScan measurement: the members its panels name; the two spellings of a correction are one value.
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
        Correction1 = Corr1,
        Correction2 = Corr2,
        Correction3 = Corr3,
        Correction4 = Corr4,
        Correction5 = Corr5,
        Correction6 = Corr6,
        Correction7 = Corr7,
        Correction8 = Corr8,
    }
}
