// Stand-in for the host's RF output port choices of the list sequencer's source: the connectors the bar names.
namespace Agilent.SA.Types {
    public enum RfOutputPort {
        LrfOutput,
        RfOutput1,
        RfOutput2,
        RfOutput3,
        RfOutput4,
        RfOutput5,
        IQBOutput
    }
}
