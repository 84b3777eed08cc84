// Stand-in for the host's GMSK phase and frequency error parameter set: every setting and result the screen and menus read, by name.
// The analyzer's common settings are those of the swept SA stand-in; the phase and frequency error settings and results follow.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.GmskPfer {
    internal static class PferParameters {
        public const int Markers = 12;
        /// <summary>Result traces: phase error, phase error with frequency, I, Q, RF envelope, polar vector (I,Q pairs), demodulated bits, pass/fail of the three limits.</summary>
        public const int Traces = 8;

        public static void Fill(IDataDictionary d) {
            AddAll(d, new GPSAMeasurement().DataDictionary);
            if (!d.Contains("PlatformDatabase")) FromSystem(d, "PlatformDatabase");

            // A GSM burst measurement runs free: the swept SA's "Free" trigger reads FreeRun here.
            ((IDataObject)d["TriggerSource"]).Value = TriggerSource.FreeRun;

            Bool(d, "DirtyMarker", false);
            Bool(d, "m_isPausing", false);
            Bool(d, "Limit Test", true);
            Bool(d, "Total Pass Fail", true);
            Bool(d, "BitDots", true);
            Enum(d, "Current View", ViewSelect.IQPolarGraph);
            Enum(d, "Average Type", AverageType.Average);
            Enum(d, "Burst Sync", GsmBurstSyncType.TrainingSeq);
            Enum(d, "BurstAlign", GsmBurstAlign.TAIL);
            Enum(d, "VectConstln", VecConstlnType.VecConstln);
            Enum(d, "BTSType", GsmBtsType.Bts);
            Put(d, new EnumParameter<RadioDevice>("Radio Device", RadioDevice.Bts));

            d["MarkerState"] = new BooleanParameterArray("MarkerState", Markers, false);
            d["MarkerXValue"] = new DoubleParameterArray("MarkerXValue", Markers, 0, -1e12, 1e12);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", Markers, typeof(MarkerTrace), MarkerTrace.IqPolar);
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", Markers, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.NORMAL);
            d["ReferenceTo"] = new IntParameterArray("ReferenceTo", Markers, 0, 0, Markers);
            Int(d, "SelectedMarker", 1, 1, Markers);

            // Limits (degrees and Hz): the GSM figures for a mobile and a base station.
            Double(d, "RMS Phase Error Limit for MS", 5, 0, 180);
            Double(d, "RMS Phase Error Limit for BTS", 5, 0, 180);
            Double(d, "Peak Phase Error Limit for MS", 20, 0, 180);
            Double(d, "Peak Phase Error Limit for BTS", 20, 0, 180);
            Double(d, "Frequency Error Limit for MS", 0.1, 0, 100);
            Double(d, "Frequency Error Limit for BTS", 0.05, 0, 100);
            Double(d, "Frequency Error Limit for mBTS", 0.1, 0, 100);
            Double(d, "Frequency Error Limit for pBTS", 0.1, 0, 100);

            // Results, still at their defaults until measured (NaN shown).
            foreach (string name in new[] { "Average RMS Phase Error", "Average Peak Phase Error", "Average Peak Phase Error Symbol Position",
                "Average Frequency Error", "Average T0 Offset", "I/Q Origin Offset", "Maximum RMS Phase Error", "Maximum Peak Phase Error",
                "Maximum Peak Phase Error Symbol Position", "Maximum Frequency Error", "Maximum I/Q Origin Offset", "Maximum T0 Offset" })
                Double(d, name, -999, -1e12, 1e12);
            Time(d, "TraceDelayTime", 0, -1, 1);
            Int(d, "usedBurstOffsetInSamples", 0, 0, 100000);
            Int(d, "usedBurstWidthInSamples", 0, 0, 100000);
            Int(d, "MidambleOffset", 61, 0, 1000);
            Int(d, "MidambleLength", 26, 0, 1000);
            Int(d, "TscAutoDetected", 0, 0, 7);
            d["ResultTraceArray"] = new SAListParameterArray<double>("ResultTraceArray", Traces);

            foreach (string graph in new[] { "Phase Error", "Phase Error w/Freq" }) {
                Double(d, "YScaleRef_" + graph, 0, -360, 360);
                Double(d, "YScaleDiv_" + graph, 5, 0.01, 100);
                Enum(d, "YScaleRefPos_" + graph, YRefPosition.Center);
                Bool(d, "YScaleAuto_" + graph, true);
                Double(d, "XScaleRef_" + graph, 0, -1000, 1000);
                Double(d, "XScaleDiv_" + graph, 15, 0.1, 1000);
                Enum(d, "XScaleRefPos_" + graph, YRefPosition.Top);
                Bool(d, "XScaleAuto_" + graph, true);
            }
            Amp(d, "YScaleRef_RF Envelope", 0, -250, 250);
            Rel(d, "YScaleDiv_RF Envelope", 10, 0.1, 20);
            Enum(d, "YScaleRefPos_RF Envelope", YRefPosition.Top);
            Bool(d, "YScaleAuto_RF Envelope", true);
            Time(d, "XScaleRef_RF Envelope", 0, -1, 1);
            Time(d, "XScaleDiv_RF Envelope", 60e-6, 1e-9, 1);
            Enum(d, "XScaleRefPos_RF Envelope", YRefPosition.Top);
            Bool(d, "XScaleAuto_RF Envelope", true);
        }
    }
}
