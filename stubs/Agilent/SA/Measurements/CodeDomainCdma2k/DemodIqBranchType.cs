// Stand-in for the host's cdma2000 demodulation I/Q branch: the I branch, the Q branch or both combined.
namespace Agilent.SA.Measurements.CodeDomainCdma2k {
    public enum DemodIqBranchType {
        IBranch,
        QBranch,
        IqCombined,
        I = IBranch,
        I_PART = IBranch,
        Q = QBranch,
        Q_PART = QBranch,
        IQ_PART = IqCombined,
        ComplexOnly = IqCombined,
    }
}
