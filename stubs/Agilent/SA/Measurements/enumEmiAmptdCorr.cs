// Stand-in for the host's enumEmiAmptdCorr enum: the six EMI amplitude corrections.
namespace Agilent.SA.Measurements {
    public enum enumEmiAmptdCorr {
        Corr1,
        Corr2,
        Corr3,
        Corr4,
        Corr5,
        Corr6,
    }
}
