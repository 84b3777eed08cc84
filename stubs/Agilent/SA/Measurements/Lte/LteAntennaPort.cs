// Stand-in for the LTE object model's antenna port enum: the choices the code names.
namespace Agilent.SA.Measurements.LTE {
    public enum LteAntennaPort {
        Antenna1,
        Antenna2,
        Antenna3,
        Antenna4,
    }
}
