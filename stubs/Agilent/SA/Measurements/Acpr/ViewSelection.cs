// Stand-in for the engine's MSR ACP view choice (the MsrAcprViewSelection parameter's values): the power results
// (graph and table) or the carrier information table.
namespace Agilent.SA.Measurements.Acpr {
    public enum ViewSelection {
        PowerResults,
        CarrierInfo,
        Table = PowerResults,
        Carrier = CarrierInfo,
    }
}
