// Stand-in for the LTE measurements' TDD ACK/NACK feedback mode enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LteTddAckNackFeedbackModeType {
        Bundling,
        Multiplexing,
    }
}
