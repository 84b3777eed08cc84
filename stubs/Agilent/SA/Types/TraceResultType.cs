// Stand-in for the host's kind of result a trace holds.
namespace Agilent.SA.Types {
    public enum TraceResultType {
        SpectrumTrace,
        PvtTrace
    }
}
