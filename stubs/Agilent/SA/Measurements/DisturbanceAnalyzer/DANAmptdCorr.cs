// Stand-in for the host's DANAmptdCorr choices of the DisturbanceAnalyzer measurement: the members its panels name.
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
        DANAmptdCorr1,
        DANAmptdCorr2,
        DANAmptdCorr3,
        DANAmptdCorr4,
        DANAmptdCorr5,
        DANAmptdCorr6,
        DANAmptdCorr7,
        DANAmptdCorr8,
    }
}
