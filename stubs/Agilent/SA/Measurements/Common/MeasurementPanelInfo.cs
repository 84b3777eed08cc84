// Stand-in for the host's measurement panel info base (a soft panel of one measurement).
namespace Agilent.SA.Measurements.Common {
    public class MeasurementPanelInfo : Agilent.SA.Application.SoftPanelInfo {
    }
}
