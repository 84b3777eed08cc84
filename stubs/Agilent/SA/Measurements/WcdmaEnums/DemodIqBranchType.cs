// Stand-in for the host's W-CDMA demodulation branch: the I branch, the Q branch, or both (I/Q combined, as QPSK).
namespace Agilent.SA.Measurements.WcdmaEnums {
    public enum DemodIqBranchType {
        I,
        Q,
        IQBranch,
        DemodIBranch = I,
        IBranch = I,
        IOnly = I,
        QBranch = Q,
        QOnly = Q,
        IqCombined = IQBranch,
        QPSK = IQBranch,
    }
}
