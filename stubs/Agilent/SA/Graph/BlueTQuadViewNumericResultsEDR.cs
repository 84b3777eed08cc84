// Stand-in for the host graph library's Bluetooth numeric results of an EDR (enhanced data rate) packet (the fields shown in a quarter of the quad view): text fields laid out by FieldMetricsDisplay in narrower columns.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class BlueTQuadViewNumericResultsEDR : BlueTBaseNumericResultsEDR {
        protected override int CellWidth {
            get { return 75; }
        }
    }
}
