// Stand-in for the host's IF monitor spectrum measurement: the swept measurement's settings around the
// centre frequency, with the EMI meters, signal list, markers and limit test of the receiver.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.FrequencyScan;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.IFMonitorSpectrum {
    public class MonitorSpectrumMeasurement : GPSAMeasurement {
        public const int MARKER_NUM = MarkerGroup.Count;
        public const int TRACE_NUM = 3;
        private const int Points = 1001;

        public MonitorSpectrumMeasurement() {
            IDataDictionary d = DataDictionary;
            SignalListDataHandler = new SignalListDataHandler(d);
            MarkerDataHandler = new MarkerDataHandler(d, TraceValueAt);
            LimitHandler = new FreqScanLimitHandler(TraceValueAt);
            Freq(d, "Center Frequency UI", 100e6, 0, 50e9);
            Freq(d, "IF Span", 1e6, 10, 40e6);
            Freq(d, "IF RBW", 10e3, 1, 8e6);
            Rel(d, "IF Attenuation", 10, 0, 70);
            MeasAtCfStateFactory = new MeasAtCfStateFactory(d, TraceValueAt);
            RememberPresets(d);
        }

        public SignalListDataHandler SignalListDataHandler { get; private set; }
        public MarkerDataHandler MarkerDataHandler { get; private set; }
        public FreqScanLimitHandler LimitHandler { get; private set; }
        public MeasAtCfStateFactory MeasAtCfStateFactory { get; private set; }
        /// <summary>Set when new results came in.</summary>
        public bool ResultsUpdated { get; set; }

        private double Center { get { return DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI").Value; } }
        private double Span { get { return DataDictionary.SafeGet<IFrequencyParameter>("IF Span").Value; } }

        /// <summary>The level a trace (from 0) reads at a frequency inside the span: the receiver noise in
        /// the RBW raised by the attenuation; the quasi-peak and average traces read 3 and 6 dB lower.</summary>
        public double TraceValueAt(int trace, double frequency) {
            if (Math.Abs(frequency - Center) > Span / 2) return double.NaN;
            if (_cleared[Math.Max(0, Math.Min(TRACE_NUM - 1, trace))]) return double.NaN;
            double rbw = DataDictionary.SafeGet<IFrequencyParameter>("IF RBW").Value;
            double atten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("IF Attenuation").Value;
            return -174 + 30 + 10 * Math.Log10(rbw) + 10 + atten - 3 * trace + _offset[Math.Max(0, Math.Min(TRACE_NUM - 1, trace))];
        }

        private readonly bool[] _cleared = new bool[TRACE_NUM];
        private readonly double[] _offset = new double[TRACE_NUM];

        /// <summary>The number of x points of the traces (the display points across the span).</summary>
        public int SyncAndGetTraceXLength() { return Points; }
        public int GetTraceYLength(int trace) { return _cleared[trace] ? 0 : Points; }

        /// <summary>Trace 'to' takes trace 'from's levels.</summary>
        public void CopyTrace(MarkerTraceEnum from, MarkerTraceEnum to) {
            int f = Index(from), t = Index(to);
            _cleared[t] = _cleared[f];
            _offset[t] = _offset[f] + 3 * (t - f);
            ResultsUpdated = true;
        }

        private static int Index(MarkerTraceEnum trace) {
            switch (trace) {
                case MarkerTraceEnum.T2: case MarkerTraceEnum.Trace2: case MarkerTraceEnum.TRACE_2: return 1;
                case MarkerTraceEnum.T3: case MarkerTraceEnum.Trace3: case MarkerTraceEnum.TRACE_3: return 2;
                default: return 0;
            }
        }

        /// <summary>Drops the traces' results until the next sweep.</summary>
        public void ClearTraces() {
            for (int i = 0; i < TRACE_NUM; i++) { _cleared[i] = true; _offset[i] = 0; }
            ResultsUpdated = true;
        }

        /// <summary>Empties the signal list and starts again: the traces measure anew.</summary>
        public void ClearListAndRestart() {
            SignalListDataHandler.DeleteAll(false);
            for (int i = 0; i < TRACE_NUM; i++) _cleared[i] = false;
            ResultsUpdated = true;
        }
    }

    /// <summary>The measure-at-centre-frequency action: the meters read each detector at the centre.</summary>
    public class MeasAtCfStateFactory {
        public MeasAtCfStateFactory(IDataDictionary data, Func<int, double, double> traceValueAt) {
            AmplitudeParameterArray values = new AmplitudeParameterArray("MeasAtCfValue", MonitorSpectrumMeasurement.TRACE_NUM, double.NaN, -1000, 1000);
            data["MeasAtCfValue"] = values;
            MeasureAtCf = new ImmediateAction("MeasureAtCf", new Action(() => {
                double cf = data.SafeGet<IFrequencyParameter>("Center Frequency UI").Value;
                for (int i = 0; i < values.Size; i++)
                    values[i].Value = traceValueAt(i, cf);
            }));
        }

        public ImmediateAction MeasureAtCf { get; private set; }
    }
}
