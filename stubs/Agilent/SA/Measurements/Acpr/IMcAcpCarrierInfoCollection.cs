// Stand-in for the engine's multi-carrier ACP carrier information: the carriers as the measurement uses them now.
namespace Agilent.SA.Measurements.Acpr {
    public interface IMcAcpCarrierInfoCollection {
        McAcpCarrierInfo CurrentCarrierInfo { get; }
    }
}
