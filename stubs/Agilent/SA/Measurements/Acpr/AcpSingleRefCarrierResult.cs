// Stand-in for the engine's reference carrier of one side of a multi-carrier ACP measurement: its index (from 0, -1 none).
namespace Agilent.SA.Measurements.Acpr {
    public class AcpSingleRefCarrierResult {
        public int RefIndex { get; set; } = -1;
    }
}
