// Stand-in for the host's IF monitor limit lines: the six EMI limit lines, tested against the IF
// monitor's traces as the frequency scan's are.
using System;

namespace Agilent.SA.Measurements.IFMonitorSpectrum {
    public class MonitorSpectrumLimitHandler : FrequencyScan.FreqScanLimitHandler {
        public MonitorSpectrumLimitHandler(Func<int, double, double> traceValueAt) : base(traceValueAt) {
        }

        public int NumLimits { get { return Length; } }
    }
}
