// Stand-in for the LTE measurements' transmit antenna count enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LteNumTxAntenna {
        One,
        Two,
        Four,
        Antenna1 = One,
        Antenna2 = Two,
        Antenna4 = Four,
    }
}
