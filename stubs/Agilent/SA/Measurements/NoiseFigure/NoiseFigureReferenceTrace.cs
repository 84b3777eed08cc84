// Stand-in for the noise figure engine's reference trace: Trace to Memory keeps a copy of the two result
// traces and their frequencies, which the graphs draw beside the live traces.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure {
    public class NoiseFigureReferenceTrace {
        private readonly NoiseFigureMeasurement _meas;

        public NoiseFigureReferenceTrace(NoiseFigureMeasurement meas) { _meas = meas; }

        public double[] FreqList { get; private set; } = new double[0];
        public double[] RefTrace1 { get; private set; } = new double[0];
        public double[] RefTrace2 { get; private set; } = new double[0];

        /// <summary>Copies the present results of traces 1 and 2 and marks the reference valid.</summary>
        public void Save() {
            lock (_meas.SyncRoot) {
                FreqList = (double[])_meas.Frequencies.Clone();
                RefTrace1 = _meas.TraceValues(1);
                RefTrace2 = _meas.TraceValues(2);
            }
            ((IBooleanParameter)_meas.DataDictionary[NameStrings.RefTraceValid]).Value = true;
        }
    }
}
