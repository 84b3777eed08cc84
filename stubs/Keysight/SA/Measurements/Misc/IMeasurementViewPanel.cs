// Stand-in for the host's view panel interface: a result panel that knows the view container and the measurement it shows.
namespace Keysight.SA.Measurements.Misc {
    public interface IMeasurementViewPanel {
        Agilent.SA.Application.Controls.MeasurementViewContainer ParentDisplay { get; set; }
        Agilent.SA.Application.IMeasurement ParentMeas { get; set; }
    }
}
