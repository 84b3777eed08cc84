// Stand-in for the host's GsmBurstMode: the modulation of a GSM/EDGE burst.
namespace Agilent.SA.Types {
    public enum GsmBurstMode {
        GMSK, EightPSK, QPSK, SixteenQAM, ThirtyTwoQAM,
    }
}
