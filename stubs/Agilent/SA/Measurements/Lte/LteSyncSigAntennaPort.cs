// Stand-in for the LTE object model's sync signal antenna port enum: the choices the code names.
namespace Agilent.SA.Measurements.LTE {
    public enum LteSyncSigAntennaPort {
        Antenna1,
        Antenna2,
        Antenna3,
        Antenna4,
        Antenna5,
    }
}
