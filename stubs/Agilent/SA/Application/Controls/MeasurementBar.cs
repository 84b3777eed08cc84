// Stand-in for the host framework's Agilent.SA.Application.Controls.MeasurementBar (not part of this product's source).
namespace Agilent.SA.Application.Controls {
    public class MeasurementBar {
    }
}
