// Stand-in for the host's channel power result text.
using System.Drawing;

namespace Agilent.SA.Graph.ChannelPower {
    [System.ComponentModel.DesignerCategory("")]
    public class MsrChpResultDisplay : ChpResultDisplay {
    }
}
