// Stand-in for the host's occupied bandwidth power reference: what the percentage of power is taken of.
namespace Agilent.SA.Measurements.OccupiedBW {
    public enum PowerRef {
        TotalPower,
        ObwPower,
        Ndbc,
        Noc,
        OBWPower = ObwPower,
    }
}
