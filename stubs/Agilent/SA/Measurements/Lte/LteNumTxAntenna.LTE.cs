// Stand-in for the LTE object model's transmit antenna count enum: the choices the code names.
namespace Agilent.SA.Measurements.LTE {
    public enum LteNumTxAntenna {
        Antenna1,
        Antenna2,
        Antenna4,
    }
}
