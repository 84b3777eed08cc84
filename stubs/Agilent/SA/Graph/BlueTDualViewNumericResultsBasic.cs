// Stand-in for the host graph library's Bluetooth numeric results of a basic rate and LE packet (the fields shown under a plot in the dual view): text fields laid out by FieldMetricsDisplay.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class BlueTDualViewNumericResultsBasic : BlueTBaseNumericResultsBasic {
    }
}
