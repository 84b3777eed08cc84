// Stand-in for the host's carrier information text of the multi-carrier channel power screens: the channel power result text, one per carrier.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class CarrierInfoDisplay : Agilent.SA.Graph.ChannelPower.ChpResultDisplay {
    }
}
