// Stand-in for the host graph library's Bluetooth numeric results of a basic rate and LE packet (the fields shown in a quarter of the quad view): text fields laid out by FieldMetricsDisplay in narrower columns.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class BlueTQuadViewNumericResultsBasic : BlueTBaseNumericResultsBasic {
        protected override int CellWidth {
            get { return 75; }
        }
    }
}
