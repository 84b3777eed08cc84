// Stand-in for the host's channel power result text of the channel power screens: the channel power and its density.
namespace Agilent.SA.Graph.ChannelPower {
    [System.ComponentModel.DesignerCategory("")]
    public class ChpResultDisplay : Agilent.SA.VSA.ChannelPower.ChpResultDisplay {
    }
}
