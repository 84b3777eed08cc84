// Stand-in for the host's frequency scan meter bar: the EMI meter (one bar a detector) beside the
// scan trace.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class FreqScanMeter : Meter {
    }
}
