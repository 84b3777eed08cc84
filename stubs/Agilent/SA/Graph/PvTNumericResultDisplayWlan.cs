// Stand-in for the host's WLAN power vs time numeric result table: shows as the power vs time numeric display does.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTNumericResultDisplayWlan : PvTNumericResultDisplay {
    }
}
