// Stand-in for the host's W-CDMA rho mobile sync types: the uplink channel the demodulator synchronizes to.
namespace Agilent.SA.Measurements.WcdmaEnums {
    public enum DemodSyncTypeMs {
        Dpcch,
        PrachMessage,
        EDpcch,
        PrachPreamble,
        Epsch,
        PschPrachMsg,
        PrachPat = PrachPreamble,
        PreamblePrach = PrachPreamble,
    }
}
