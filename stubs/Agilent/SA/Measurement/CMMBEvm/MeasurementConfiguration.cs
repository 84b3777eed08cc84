// Stand-in for the host's CMMB measurement configuration (the presentation only names it).
namespace Agilent.SA.Measurement.CMMBEvm {
    public class MeasurementConfiguration {
    }
}
