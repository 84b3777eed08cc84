// Stand-in for the host's MarkerReadOutType enum: the choices the code names.
namespace Agilent.SA.InstInterfaces {
    public enum MarkerReadOutType {
        Freq,
        InvTime,
        InvFreq,
        Time,
        FREQUENCY,
        PERIOD,
        TIME,
        INV_TIME
    }
}
