// Stand-in for the host's trace choice without All (recall): spectrum traces 1-6, then the PvT traces after one unused value.
namespace Agilent.SA.Types {
    public enum TraceWOAll {
        Trace1, Trace2, Trace3, Trace4, Trace5, Trace6,
        PvtTrace1 = 7, PvtTrace2, PvtTrace3, PvtTrace4, PvtTrace5, PvtTrace6
    }
}
