// Stand-in for the host's real-time spectrum analyzer measurement: the swept measurement with the
// RTSA settings added (views, windows, density, PvT, bandwidth choices); the density result is
// counted from the swept traces, cell by cell across the set span and the shown levels.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SAApps.RSA.MeasureSpectrum;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.Rtsa {
    public class RtsaMeasurement : GPSAMeasurement {
        /// <summary>The number of display updates in the last second (RtsaDisplayUpdates).</summary>
        public class UpdateInfo {
            public int updates;
        }

        private const int DensityColumns = 100, DensityRows = 50;
        private readonly RtsaResults _results = new RtsaResults();

        public RtsaMeasurement() {
            IDataDictionary d = DataDictionary;
            // The RTSA settings sit in the measurement's own dictionary, which is also its RTSA sub-dictionary.
            d["RTSA"] = d;
            d["NUM_SPECTRUM_TRACES"] = TraceCount;
            d["RtsaResults"] = _results;
            Str(d, "ActiveWindowName", "SweptMeasResultControl");
            Enum(d, "RtsaViewMenu", RtsaViewMenu.NormView);
            Enum(d, "RtsaDisplayLayout", RtsaDisplayLayoutType.kLayoutSingle);
            Enum(d, "RtsaColorPalette", RtsaColorPalette.Cool);
            Enum(d, "RtsaRBWs", RtsaBWType.Type1);
            Enum(d, "RtsaRBWShape", RtsaFilterType.Kaiser);
            double[] rbws = { 1e6, 500e3, 200e3, 100e3, 50e3, 20e3 };
            for (int i = 0; i < rbws.Length; i++)
                Freq(d, "RtsaRbwOnKeys" + (i + 1), rbws[i], 1, 10e6);
            Enum(d, "RtsDetector", Detector.Peak);
            Enum(d, "PvtDetector", Detector.Peak);
            Bool(d, "PvtDetectorAuto", true);
            Amp(d, "PvtReferenceLevelUI", 0, -170, 30);
            Rel(d, "PvtScalePerDivison", 10, 0.1, 20);
            Bool(d, "PvtXAutoScale", true);
            Enum(d, "PvtXRefPosition", XRefPositionIQ.XRef0);
            Time(d, "PvtXRefValue", 0, -10, 10);
            Time(d, "PvtXScalePerDiv", 1e-3, 1e-9, 1);
            Int(d, "SelectedTracePVT", 1, 1, TraceCount);
            Int(d, "SelectedTraceRTS", 1, 1, TraceCount);
            Int(d, "RtsaSaveTrace", 1, 1, TraceCount + 1);
            Int(d, "RtsaRecallTrace", 1, 1, TraceCount);
            Enum(d, "TraceSave", TraceWAll.Trace1);
            Enum(d, "TraceRecall", TraceWOAll.Trace1);
            d["TraceResultType"] = new EnumParameterArray("TraceResultType", TraceCount, typeof(TraceResultType), TraceResultType.SpectrumTrace);
            Bool(d, "SpectrogramViewOn", false);
            Bool(d, "SweptMeasViewOn", true);
            Bool(d, "SweptDensityActive", false);
            Bool(d, "LimitSpectrogramUpdate", false);
            Bool(d, "MaxPersistence", false);
            Time(d, "Persistence", 0.3, 0, 10);
            Time(d, "MinSignalDuration", 0, 0, 1);
            Double(d, "HistogramHuePosition", 100, 0, 100);
            Double(d, "HistogramBottomHuePosition", 0, 0, 100);
            Double(d, "HistogramWeight", 0, -10, 10);
            Int(d, "UpdateFrequency", 20, 1, 100);
            Bool(d, "UpdateFrequencyAuto", true);
            Bool(d, "ResumeIO", false);
            Bool(d, "m_isPausing", false);
            d["AutoDensityLevels"] = new ImmediateAction("AutoDensityLevels", new Action(AutoDensityLevels));
            GpsaParameters.RememberPresets(d);
            Engine.SweepCompleted += (s, e) => CountDensity();
        }

        /// <summary>The highest and lowest hue follow the hits counted so far.</summary>
        private void AutoDensityLevels() {
            ((IDoubleParameter)DataDictionary["HistogramHuePosition"]).Value = 100;
            ((IDoubleParameter)DataDictionary["HistogramBottomHuePosition"]).Value = 0;
        }

        // Each swept point adds a hit to the cell of its frequency column and its level row
        // (ten divisions down from the reference level).
        private void CountDensity() {
            double[] trace = Engine.Traces[0].Data;
            if (trace == null || trace.Length == 0)
                return;
            IAmplitudeParameter refLevel = DataDictionary["ReferenceLevel"] as IAmplitudeParameter;
            IRelativeAmplitudeParameter perDiv = DataDictionary["YScalePerDiv"] as IRelativeAmplitudeParameter;
            double top = refLevel != null ? refLevel.Value : 0, div = perDiv != null ? perDiv.Value : 10;
            float[,] density = _results.Density ?? new float[DensityColumns, DensityRows];
            for (int i = 0; i < trace.Length; i++) {
                int col = Math.Min(DensityColumns - 1, i * DensityColumns / trace.Length);
                int row = (int)((trace[i] - (top - 10 * div)) / (10 * div) * DensityRows);
                if (row >= 0 && row < DensityRows)
                    density[col, row]++;
            }
            _results.Density = density;
            _results.EditionUncleared++;
        }
    }
}
