// Stand-in for the host's DANAmptdCorr choices of the DisturbanceAnalyzer measurement: the members its panels name; the two spellings of a correction are one value.
namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public enum DANAmptdCorr {
        DANAmptCorr1,
        DANAmptCorr2,
        DANAmptCorr3,
        DANAmptCorr4,
        DANAmptCorr5,
        DANAmptCorr6,
        DANAmptCorr7,
        DANAmptCorr8,
        DANAmptdCorr1 = DANAmptCorr1,
        DANAmptdCorr2 = DANAmptCorr2,
        DANAmptdCorr3 = DANAmptCorr3,
        DANAmptdCorr4 = DANAmptCorr4,
        DANAmptdCorr5 = DANAmptCorr5,
        DANAmptdCorr6 = DANAmptCorr6,
        DANAmptdCorr7 = DANAmptCorr7,
        DANAmptdCorr8 = DANAmptCorr8,
    }
}
