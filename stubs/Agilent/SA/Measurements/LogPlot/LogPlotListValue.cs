// Stand-in for the host's log plot trace value: one trace's levels (dBc/Hz) at points spaced evenly
// in log frequency, with the start and stop offsets it was taken over.
namespace Agilent.SA.Measurements.LogPlot {
    public class LogPlotListValue : Keysight.SA.Data.ParameterList {
        public LogPlotListValue(double[] values) : this(values, 0, 0, false) {
        }

        public LogPlotListValue(double[] values, double startOffset, double stopOffset, bool isDanlTrace) : base(typeof(double)) {
            AddRange(values);
            StartOffset = startOffset;
            StopOffset = stopOffset;
            IsDanlTrace = isDanlTrace;
        }

        public double StartOffset { get; private set; }
        public double StopOffset { get; private set; }
        /// <summary>The trace holds the analyzer's noise floor (DANL) rather than the signal's phase noise.</summary>
        public bool IsDanlTrace { get; private set; }
    }
}
