// Stand-in for the host's trace choice with All (save): spectrum traces 1-6, All, then the PvT traces after one unused value.
namespace Agilent.SA.Types {
    public enum TraceWAll {
        Trace1, Trace2, Trace3, Trace4, Trace5, Trace6, All,
        PvtTrace1 = 8, PvtTrace2, PvtTrace3, PvtTrace4, PvtTrace5, PvtTrace6
    }
}
