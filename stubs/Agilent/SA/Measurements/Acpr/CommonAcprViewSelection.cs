// Stand-in for the engine's multi-carrier ACP view choice (the CommonAcprViewSelection parameter's values):
// the power results (graph and table) or the carrier information table.
namespace Agilent.SA.Measurements.Acpr {
    public enum CommonAcprViewSelection {
        AcPerformance,
        CarrierInfo,
        ChannelPower = AcPerformance,
        Carrier = CarrierInfo,
    }
}
