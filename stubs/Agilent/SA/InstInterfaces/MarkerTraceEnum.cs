// Stand-in for the host's MarkerTraceEnum: the trace (from 1) a marker reads.
namespace Agilent.SA.InstInterfaces {
    public enum MarkerTraceEnum {
        TRACE_1 = 1,
        TRACE_2,
        TRACE_3,
        General,
        General2,
        General3,
        FreqScan1,
        FreqScan2,
        FreqScan3,
        Trace1,
        Trace2,
        Trace3,
        T1,
        T2,
        T3,
        FreqScanTrace1,
        FreqScanTrace2,
        FreqScanTrace3,
        Peak = TRACE_1,
        QPeak = TRACE_2,
    }
}
