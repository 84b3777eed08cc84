// Stand-in for the host's W-CDMA rho pass/fail list layout: the index of each limit test's result (0 passed, else failed).
namespace Agilent.SA.Measurements.WcdmaRho {
    public enum PassFailList {
        RhoActiveAve,
        EvmRmsAvg,
        EvmPeakAvg,
        PeakCdePowerAvg,
        TimeOffsetAve,
        PeakRCdePowerAvg,
    }
}
