// Stand-in for the host's EDGE EVM measurement: its dictionary of settings and results, and the bursts' EVM, magnitude and
// phase error per symbol, metrics, demodulated symbols and limit verdicts computed from those settings (again whenever one
// of them changes).
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.EdgeEvm {
    public class EdgeEvmMeasurement : MeasurementBase {
        private bool _resultsUpdated;

        public EdgeEvmMeasurement() : base("EDGE EVM") {
            Fill(DataDictionary);
            RememberPresets();
            ResultsGen = new EdgeEvmResultsGen(DataDictionary);
            MarkerDataHandler = new EdgeEvmMarkerDataHandler(DataDictionary, ResultsGen);
            foreach (string name in EdgeEvmResultsGen.Settings)
                ((IParameter)DataDictionary[name]).AfterValueChanged += (s, e) => Compute();
            foreach (string name in new System.Collections.Generic.List<string>(((DataDictionary)DataDictionary).Names))
                if (System.Text.RegularExpressions.Regex.IsMatch(name, "^Limit(Evm|IqOffset|FreqErr|PhaseErr)"))
                    ((IParameter)DataDictionary[name]).AfterValueChanged += (s, e) => Compute();
            Compute();
        }

        public EdgeEvmMarkerDataHandler MarkerDataHandler { get; private set; }
        public EdgeEvmResultsGen ResultsGen { get; private set; }

        /// <summary>True once after new results: the view draws them, and the flag clears.</summary>
        public bool GetStatusForUpdate() {
            bool updated = _resultsUpdated;
            _resultsUpdated = false;
            return updated;
        }

        private void Compute() {
            lock (SyncRoot) {
                ResultsGen.Compute();
                _resultsUpdated = true;
            }
        }

        public override void Preset() {
            base.Preset();
            Compute();
        }

        private static void Fill(IDataDictionary d) {
            AddAll(d, new GPSAMeasurement().DataDictionary);
            if (!d.Contains("PlatformDatabase")) FromSystem(d, "PlatformDatabase");
            ((IDataObject)d["TriggerSource"]).Value = TriggerSource.FreeRun;

            Bool(d, "DirtyMarker", false);
            Bool(d, "m_isPausing", false);
            Enum(d, "ViewSwitch", ViewSelectType.ViewEvmIQPolar);
            Bool(d, "Average State", false);
            Int(d, "Average Number", 10, 1, 10000);
            Put(d, new ExpRepeatParameter("Average Mode", ExpRepeatParameter.ExpRepeat.Repeat));
            Enum(d, "Burst Sync", GsmBurstSyncType.TrainingSeq);
            Enum(d, "BurstType", GsmBurstType.Normal);
            Enum(d, "ModScheme", GsmModSchemeType.Epsk);
            Enum(d, "ModSchemeHsr", GsmHsrModSchemeType.QAM16);
            Int(d, "TSC", 0, 0, 7);
            Bool(d, "TSCStateAutoDet", false);
            Enum(d, "BTSType", GsmBtsType.Bts);
            Put(d, new EnumParameter<RadioDevice>("Radio Device", RadioDevice.Bts));
            Bool(d, "IFGainAuto", true);
            Bool(d, "IFGain", false);
            Bool(d, "DroopComp", true);
            Enum(d, "FreqErrorTolRange", FreqErrorTolRange.Narrow);
            Bool(d, "PolarModAlign", false);

            Bool(d, "LimistTest", true);
            Enum(d, "TestCondition", TestConditionType.Normal);
            // Limits (% EVM, dB origin offset, ppm frequency error, degrees of GMSK phase error) of a base station and a mobile.
            foreach (string dev in new[] { "Bts", "Ms" })
                foreach (string cond in new[] { "Normal", "Extreme" }) {
                    bool bts = dev == "Bts", normal = cond == "Normal";
                    double rms = (bts ? 7 : 9) + (normal ? 0 : 1);
                    foreach (string scheme in new[] { "", "HsrQpsk", "HsrQam16", "HsrQam32", "NsrQam16", "NsrQam32" })
                        Double(d, "LimitEvmRms" + dev + cond + scheme, scheme == "" ? rms : rms - 2, 0, 100);
                    if (bts) {
                        Double(d, "LimitEvmRmsBtsNormalNsrAqpsk".Replace("Normal", cond), rms - 1, 0, 100);
                        Double(d, "LimitEvmRmsBtsNormalNsrAqpskScpirHigh".Replace("Normal", cond), rms, 0, 100);
                    }
                    Double(d, "LimitEvmPeak" + dev + cond, bts ? 22 : 30, 0, 100);
                    Double(d, "LimitEvm95percent" + dev + cond, bts ? 11 : 15, 0, 100);
                    Double(d, "LimitIqOffset" + dev + cond, bts ? -35 : -30, -100, 0);
                    Double(d, "LimitPhaseErrRms" + dev + cond + "Gmsk", normal ? 5 : 7, 0, 180);
                    Double(d, "LimitPhaseErrPeak" + dev + cond + "Gmsk", normal ? 20 : 25, 0, 180);
                    Double(d, "LimitFreqErr" + dev + cond, bts ? 0.05 : 0.1, 0, 100);
                    if (bts) Double(d, "LimitFreqErrBtsPico" + cond, 0.1, 0, 100);
                }

            Bool(d, "MaxHoldState", false);
            Bool(d, "MinHoldState", false);
            Bool(d, "SymbolDots", true);
            Bool(d, "IqSymbolDerotation", false);
            Enum(d, "VectConstln", VecConstlnType.Both);
            Enum(d, "TimeOffsetUnit", TimeOffsetUnitType.Symbols);
            Int(d, "DispPointsPerSymbol", 1, 1, 10);

            d["MarkerState"] = new BooleanParameterArray("MarkerState", EdgeEvmMarkerDataHandler.MARKER_NUM, false);
            d["MarkerXValue"] = new DoubleParameterArray("MarkerXValue", EdgeEvmMarkerDataHandler.MARKER_NUM, 0, -1e6, 1e6);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", EdgeEvmMarkerDataHandler.MARKER_NUM, typeof(MarkerTrace), MarkerTrace.IqPolar);
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", EdgeEvmMarkerDataHandler.MARKER_NUM, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Off);
            d["ReferenceTo"] = new IntParameterArray("ReferenceTo", EdgeEvmMarkerDataHandler.MARKER_NUM, 0, 0, EdgeEvmMarkerDataHandler.MARKER_NUM);
            Int(d, "SelectedMarker", 1, 1, EdgeEvmMarkerDataHandler.MARKER_NUM);
            Bool(d, "CoupleMarkers", false);

            // Results, measured by EdgeEvmResultsGen.
            foreach (string name in new[] { "SresEvm95th", "SresEvmRms", "SresEvmRmsMax", "SresEvmPeak", "SresEvmPeakMax", "SresEvmPeakSym",
                "SresMagErr", "SresMagErrMax", "SresPhaseErrRms", "SresPhaseErrRmsMax", "SresPhaseErrPeak", "SresPhaseErrPeakMax",
                "SresPhaseErrPeakSym", "SresFreqErr", "SresFreqErrMax", "SresIqOffset", "SresIqOffsetMax", "SresAmpDroop", "SresT0Offset",
                "SresTsc", "SresAMPMOffset", "SresT0OffsetSym", "SresAMPMOffsetSym", "SresMidambleOffset", "SresMidambleLength" })
                Double(d, name, double.NaN, double.MinValue, double.MaxValue);
            Str(d, "SresModScheme", "");
            d["TraceArray"] = new SAListParameterArray<double>("TraceArray", EdgeEvmResultsGen.Traces);

            // Scales of the three error graphs (percent, percent, degrees; symbols across): EVM from 0 up, the others about 0.
            foreach (string graph in new[] { "EvmWindow", "MagErrorWindow", "PhaseErrorWindow" }) {
                bool evm = graph == "EvmWindow";
                Double(d, "YScaleRef" + graph, 0, -1000, 1000);
                Double(d, "YScaleDiv" + graph, graph == "PhaseErrorWindow" ? 1 : 2, 0.001, 100);
                Enum(d, "YScaleRefPos" + graph, evm ? YRefPositionIQ.Top : YRefPositionIQ.Center);
                Bool(d, "YScaleAuto" + graph, true);
                Double(d, "XScaleRef" + graph, 0, -1000, 1000);
                Double(d, "XScaleDiv" + graph, 15, 0.1, 1000);
                Enum(d, "XScaleRefPos" + graph, XRefPositionIQ.Left);
                Bool(d, "XScaleAuto" + graph, true);
            }
        }
    }
}
