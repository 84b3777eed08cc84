// Stand-in for the host's MarkerReadOutType enum: the choices the code names. The marker table
// and the X axis scale panel name the same four readouts two ways (1/f is the period).
namespace Agilent.SA.InstInterfaces {
    public enum MarkerReadOutType {
        Freq,
        InvTime,
        InvFreq,
        Time,
        FREQUENCY = Freq,
        PERIOD = InvFreq,
        TIME = Time,
        INV_TIME = InvTime
    }
}
