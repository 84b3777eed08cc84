// Stand-in for the host's McPowerResultsSelection enum: which power results the multi-carrier ACP table shows
// (the outer offsets in the total carrier power table, or the outer and inner offsets' table).
namespace Agilent.SA.Measurements.Acpr {
    public enum McPowerResultsSelection {
        TotalCarrierPower,
        OuterInner,
        Outer = TotalCarrierPower,
    }
}
