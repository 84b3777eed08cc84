// Stand-in for the host's occupied bandwidth power reference: what the percentage of power is taken of.
namespace Agilent.SA.Measurements.OccupiedBW {
    public enum PowerRef {
        TotalPower,
        ObwPower,
        OBWPower = ObwPower,
        // The screen's names: the percentage of the total power, or of the power in the occupied band.
        Ndbc = TotalPower,
        Noc = ObwPower,
    }
}
