// Stand-in for the host's McPowerResultsSelection enum: which power results the multi-carrier ACP table shows.
namespace Agilent.SA.Measurements.Acpr {
    public enum McPowerResultsSelection {
        TotalCarrierPower,
        Outer,
        OuterInner,
    }
}
