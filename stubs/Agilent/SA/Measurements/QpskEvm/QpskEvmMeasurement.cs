// Stand-in for the host's QPSK EVM measurement: its settings in the data dictionary, and the symbol,
// error and metric results computed from them: a QPSK chip sequence (seeded by the chip offset) over
// the measurement interval, impaired by noise that grows with the filter alpha's distance from 0.22
// and with the low IF gain, and by an I/Q offset; EVM, magnitude and phase errors are taken chip by
// chip against the ideal points.
using System;
using System.Linq;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.WcdmaEnums;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.QpskEvm {
    public class QpskEvmMeasurement : MeasurementBase, IEvmMeasurement {
        public QpskEvmMeasurement() : this("QpskEvm") { }

        public QpskEvmMeasurement(string name) : base(name) {
            IDataDictionary d = DataDictionary;
            Freq(d, "Center Frequency", 1e9, 10e6, 6e9);
            Freq(d, "ChipRate", 3.84e6, 1e6, 10e6);
            Freq(d, "InfoBw", 5e6, 1e3, 40e6);
            Enum(d, "FilterType", IFFilterShape.Gaussian);
            Double(d, "Alpha", 0.22, 0.05, 1);
            Int(d, "MeasInterval", 2560, 10, 20000);
            Int(d, "ChipOffset", 0, 0, 38400);
            Int(d, "IqChips", 256, 1, 20000);
            Enum(d, "SpectralInversion", Spectrum.Normal);
            Bool(d, "Average State", false);
            Int(d, "Average Number", 10, 1, 20001);
            d["Average Mode"] = new ExpRepeatParameter("Average Mode", ExpRepeatParameter.ExpRepeat.Exp);
            Double(d, "RmsEvmLimit", 17.5, 0, 100);
            Freq(d, "FreqErrorLimit", 0.1e3, 0, 1e6);
            Int(d, "CDMA1XEVDO_OI_START", 0, 0, 38400);
            Int(d, "CDMA1XEVDO_OI_LENGTH", 2560, 1, 38400);
            Bool(d, "IFGain", false);
            Bool(d, "IFGainAuto", true);
            Bool(d, "Interpolation", false);
            Bool(d, "FullVector", false);
            Bool(d, "45DegRot", false);
            Double(d, "X Delta", 1, 0.25, 1);
            Enum(d, "VecAndConstln", VecConstlnEnum.LineAndDots);
            Enum(d, "QpskEvmResultIqOffsetFp", EvmResultIqOffsetType.Std);
            Enum(d, "ViewSwitch", ViewSelect.QPSK_EVM_IQ_POLORGRAM_GRAPH_VIEW);
            Bool(d, "DirtyMarker", false);
            Bool(d, "m_isPausing", false);
            foreach (string g in new[] { "Evm", "Mag", "Phase" }) {
                Double(d, "XScaleDiv" + g, 256, 1, 20000);
                Double(d, "XScaleRef" + g, 0, -20000, 20000);
                Enum(d, "XScaleRefPos" + g, XRefPosition.LeftEdge);
                Bool(d, "XScaleAuto" + g, true);
                Double(d, "YScaleDiv" + g, g == "Phase" ? 5 : 2, 0.01, 100);
                Double(d, "YScaleRef" + g, 0, -1000, 1000);
                Enum(d, "YScaleRefPos" + g, YRefPosition.Center);
                Bool(d, "YScaleAuto" + g, true);
            }
            CommonMeasParameters.Fill(d);

            // Results.
            foreach (string key in new[] { "QPSK EVM EVM Vector", "QPSK EVM Mag Error Vector", "QPSK EVM Phase Error Vector", "QPSK EVM IQ Trace Vector",
                                            "QPSK EVM IQ Compensated Vector", "I Polar Trace", "Q Polar Trace", "I Full Polar Vector", "Q Full Polar Vector" })
                d[key] = new SAListParameter<double>(key);
            d["QPSK EVM Scalar Results"] = new ScalarResultsParameter("QPSK EVM Scalar Results");
            Bool(d, "QPSK EVM Pass/Fail Result", true);
            d["MEAS/READ/FETC Results"] = new SAListParameterArray<double>("MEAS/READ/FETC Results", 4);

            // Markers (x in chips).
            Int(d, "SelectedMarker", 1, 1, MarkerCount);
            d["MarkerState"] = new BooleanParameterArray("MarkerState", MarkerCount, false);
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", MarkerCount, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Normal);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MarkerCount, typeof(MarkerTrace), MarkerTrace.IQPolar);
            // MarkerXValue also holds a readout's I, which may be negative (TD-SCDMA).
            foreach (string key in new[] { "MarkerChip", "MarkerAbsX", "MarkerXValue", "MarkerXPosition" })
                d[key] = new DoubleParameterArray(key, MarkerCount, 0, key == "MarkerXValue" ? -20000 : 0, 20000);
            d["MarkerYValue"] = new AmplitudeParameterArray("MarkerYValue", MarkerCount, 0, -1000, 1000);
            // Each marker is relative to marker 1, and marker 1 to marker 2 (a marker is never relative to itself).
            d["ReferenceTo"] = new IntParameterArray("ReferenceTo", MarkerCount, 1, 1, MarkerCount);
            ((IIntParameterArray)d["ReferenceTo"])[0].Value = 2;
            MarkerDataHandler = new MarkerDataHandlerQpskEvm(MarkerCount, d);
            QpskEvmPeakSearchHandler = new PeakSearchHandlerBase(MarkerDataHandler, d);
            var results = (SAListParameterArray<double>)d["MEAS/READ/FETC Results"];
            // The error traces by their marker trace (from 1): magnitude, phase, EVM.
            MarkerDataHandler.ResultTraces = new SAListParameter[] { results[1], results[2], results[3] };
            RememberPresets();
            Measure();
            foreach (string key in new[] { "MeasInterval", "ChipOffset", "Alpha", "IFGain", "QpskEvmResultIqOffsetFp", "IqChips" })
                ((IDataObject)d[key]).AfterValueChanged += (s, e) => Measure();
        }

        private readonly object _syncRoot = new object();
        private bool _resultsUpdated;

        public object SyncRoot { get { return _syncRoot; } }

        /// <summary>True once after each new result.</summary>
        public bool GetStatusForUpdate() {
            bool updated = _resultsUpdated;
            _resultsUpdated = false;
            return updated;
        }

        private static void Set(IDataDictionary d, string name, double[] values) {
            ((SAListParameter<double>)d[name]).Value = new SAListValue<double>(values);
        }

        /// <summary>Restore Meas Defaults: the settings back to their presets, then the results computed anew (the presets hold none).</summary>
        public override void Preset() {
            base.Preset();
            Measure();
        }

        /// <summary>Measures the chips of the interval against the ideal QPSK points.</summary>
        public void Measure() {
            IDataDictionary d = DataDictionary;
            int chips = ((IIntParameter)d["MeasInterval"]).Value;
            var random = new Random(((IIntParameter)d["ChipOffset"]).Value);
            double noise = 0.01 + Math.Abs(((IDoubleParameter)d["Alpha"]).Value - 0.22) * 0.2 + (((IBooleanParameter)d["IFGain"]).Value ? 0 : 0.005);
            bool excludeOffset = EvmResultIqOffsetType.Exclude.Equals(((IEnumParameter)d["QpskEvmResultIqOffsetFp"]).Value);
            const double offset = 0.003;
            double s = Math.Sqrt(0.5);
            double[] i = new double[chips], q = new double[chips], evm = new double[chips], mag = new double[chips], phase = new double[chips], iq = new double[2 * chips], comp = new double[2 * chips];
            for (int k = 0; k < chips; k++) {
                double ri = random.Next(2) == 0 ? s : -s, rq = random.Next(2) == 0 ? s : -s;
                double ni = noise * (random.NextDouble() * 2 - 1), nq = noise * (random.NextDouble() * 2 - 1);
                i[k] = ri + ni + offset; q[k] = rq + nq + offset;
                double ci = excludeOffset ? i[k] - offset : i[k], cq = excludeOffset ? q[k] - offset : q[k];
                evm[k] = 100 * Math.Sqrt((ci - ri) * (ci - ri) + (cq - rq) * (cq - rq));
                mag[k] = 100 * (Math.Sqrt(ci * ci + cq * cq) - 1);
                phase[k] = (Math.Atan2(cq, ci) - Math.Atan2(rq, ri)) * 180 / Math.PI;
                iq[2 * k] = i[k]; iq[2 * k + 1] = q[k]; comp[2 * k] = ci; comp[2 * k + 1] = cq;
            }
            double rmsEvm = Math.Sqrt(evm.Sum(e => e * e) / chips), peakEvm = evm.Max();
            double rmsMag = Math.Sqrt(mag.Sum(e => e * e) / chips), rmsPhase = Math.Sqrt(phase.Sum(e => e * e) / chips);
            double offsetDb = 20 * Math.Log10(offset * Math.Sqrt(2));
            lock (_syncRoot) {
                Set(d, "QPSK EVM EVM Vector", evm);
                Set(d, "QPSK EVM Mag Error Vector", mag);
                Set(d, "QPSK EVM Phase Error Vector", phase);
                Set(d, "QPSK EVM IQ Trace Vector", iq);
                Set(d, "QPSK EVM IQ Compensated Vector", comp);
                Set(d, "I Polar Trace", i);
                Set(d, "Q Polar Trace", q);
                var results = (SAListParameterArray<double>)d["MEAS/READ/FETC Results"];
                results[0].Value = new SAListValue<double>(evm);
                results[1].Value = new SAListValue<double>(mag);
                results[2].Value = new SAListValue<double>(phase);
                results[3].Value = new SAListValue<double>(evm);
                ((SAListParameter<double>)d["QPSK EVM Scalar Results"]).Value = new SAListValue<double>(new[] {
                    rmsEvm, rmsEvm, peakEvm, peakEvm, rmsMag, rmsMag, rmsPhase, rmsPhase, 0, 0, offsetDb });
                ((IBooleanParameter)d["QPSK EVM Pass/Fail Result"]).Value = rmsEvm <= ((IDoubleParameter)d["RmsEvmLimit"]).Value;
                MarkerDataHandler.PolarI = i;
                MarkerDataHandler.PolarQ = q;
                _resultsUpdated = true;
            }
        }

        public const int MarkerCount = 12;

        public MarkerDataHandlerQpskEvm MarkerDataHandler { get; private set; }

        public PeakSearchHandlerBase QpskEvmPeakSearchHandler { get; private set; }

        /// <summary>The kind of QPSK EVM measurement: the plain EVM, a burst EVM, or the conformance test.</summary>
        public MeasMode QpskMeasMode { get; set; } = MeasMode.Evm;
    }
}
