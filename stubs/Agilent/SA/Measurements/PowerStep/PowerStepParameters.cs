// Stand-in for the host's power step parameter set: every setting and result the screen and menus read, by name.
// The analyzer's common settings are those of the swept SA stand-in; the power step settings and results follow.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.PowerStep {
    internal static class PowerStepParameters {
        public const int Markers = 12;
        /// <summary>Result traces: RF envelope, slot power, chip phase, average chip phase, phase discontinuity.</summary>
        public const int Traces = 5;

        public static void Fill(IDataDictionary d) {
            AddAll(d, new GPSAMeasurement().DataDictionary);
            if (!d.Contains("PlatformDatabase")) FromSystem(d, "PlatformDatabase");

            // The power step measurement runs free: the swept SA's "Free" trigger reads FreeRun here.
            ((IDataObject)d["TriggerSource"]).Value = TriggerSource.FreeRun;

            Bool(d, "DirtyMarker", false);
            Bool(d, "m_isPausing", false);
            Bool(d, "Measuring Flag", false);
            Bool(d, "Phase Table Update Needed", true);
            Bool(d, "Power Table Update Needed", true);
            Bool(d, "Chip Phase Trace State", true);
            Enum(d, NameStringDisplay.ViewType, EnumViewType.AllSlot);
            Enum(d, "Meas Type", MeasTypeEnum.SlotPower);
            Enum(d, "Meas Method", MeasMethodEnum.Waveform);
            Enum(d, "Slot Format", MAC.PowerStep.SlotFormatEnum.Auto);
            Enum(d, "Slot Number", AbsRelEnum.Abs);
            Enum(d, "Symbol Boundary MS", TestModel.TestModelWcdmaMsType.None);
            Enum(d, "Transient Period", TransientType.Include);
            Freq(d, "Info BW", 5e6, 1e3, 40e6);
            Enum(d, "Filter Type", MAC.PhysicsEnums.RBWType.Gaussian);
            Bool(d, "RRC Filter Auto", true);
            Bool(d, "RRC Filter State", false);
            Double(d, "Filter Alpha", 0.22, 0.01, 1);
            Freq(d, "Chip Rate", 3.84e6, 1e6, 10e6);
            Double(d, "Capture Interval", 1, 1, 8);
            Bool(d, "Sync Start Slot State", false);
            Int(d, "Sync Start Slot", 0, 0, 14);
            Double(d, "Slot Offset", 0, 0, 15);
            Double(d, "Meas Delay", 25, 0, 100);
            Double(d, "Meas Intvl", 50, 1, 100);
            Double(d, "Meas Intvl Slot Phase", 1, 0.5, 1);
            Double(d, "PCG Length", 1, 1, 16);
            Str(d, "Scramble Code Hex", "0");
            Int(d, "Scramble Code", 0, 0, 0x1FFFFFF);
            Int(d, "Preamble Sig", 0, 0, 15);
            Bool(d, "Preamble Sig Auto", true);
            Amp(d, "PRACH Noise Floor", -60, -200, 30);
            Amp(d, "PRACH Threshold", -20, -200, 30);
            Double(d, "Preamble Length", 4096, 1, 100000);
            Time(d, "Message Length", 10e-3, 1e-3, 20e-3);
            Double(d, "Meas Offset", 25, 0, 100);
            Double(d, "Off Power Intvl", 50, 1, 100);
            Int(d, "Number Of PRACH Preamble", 3, 0, 20);
            Int(d, "Number Of PRACH Message", 1, 0, 1);
            Int(d, "Detected Preamble Sig", 0, 0, 15);
            Int(d, "Number Of Slots", 15, 0, 120);
            Int(d, "First Slot Number", 0, 0, 14);
            Int(d, NameStringDataAcq.AcqPoints, 0, 0, 1 << 20);
            Time(d, NameStringTimeFreq.CaptureTime, 10e-3, 0, 1);
            Time(d, NameStringTimeFreq.SampleInterval, 1 / 3.84e6, 0, 1);
            Time(d, NameStringTimeFreq.StartTime, 0, -1, 1);
            Time(d, NameStringTimeFreq.StopTime, 10e-3, -1, 1);
            foreach (string name in new[] { "Slot Index", "Slot Abs Results", "Slot Delta Results", "Slot Rel Results", "PRACH Power Results",
                "Slot Phase Error Results", "Slot Phase Disconinuous Results", "RMS EVM Results", "RMS Phase Error Results",
                "Frequency Error Results", "RMS Magnitude Error Results", "IQ Offset Results" })
                d[name] = new SAListParameter<double>(name);
            d[NameStringTrace.TraceArray] = new SAListParameterArray<double>(NameStringTrace.TraceArray, Traces);

            d[NameStringMarker.MarkerState] = new BooleanParameterArray(NameStringMarker.MarkerState, Markers, false);
            d[NameStringMarker.MarkerType] = new EnumParameterArray(NameStringMarker.MarkerType, Markers, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Off);
            d[NameStringMarker.MarkerTrace] = new EnumParameterArray(NameStringMarker.MarkerTrace, Markers, typeof(EnumMarkerTraceType), EnumMarkerTraceType.RFEnvelope);
            d[NameStringMarker.MarkerXPosition] = new DoubleParameterArray(NameStringMarker.MarkerXPosition, Markers, 0, 0, 1 << 20);
            d[NameStringMarker.MarkerXValueAbs] = new DoubleParameterArray(NameStringMarker.MarkerXValueAbs, Markers, 0, -1, 1);
            d[NameStringMarker.MarkerYValue] = new DoubleParameterArray(NameStringMarker.MarkerYValue, Markers, 0, -1e12, 1e12);
            d[NameStringMarker.MarkerXValue] = new TimeParameterArray(NameStringMarker.MarkerXValue, Markers, 0, -1, 1);
            d[NameStringMarker.RelativeTo] = new IntParameterArray(NameStringMarker.RelativeTo, Markers, 2, 1, Markers);
            d[NameStringMarker.FakeMarkerTrace] = new IntParameterArray(NameStringMarker.FakeMarkerTrace, Markers, 0, 0, Traces);
            Int(d, NameStringMarker.SelectedMarker, 1, 1, Markers);
            Bool(d, NameStringMarker.IsAnyMarkerOn, false);
            Bool(d, NameStringMarker.MarkerCoupleState, false);

            // The RF envelope graph (dBm over time) and the chip phase graph (degrees over time).
            foreach (string g in new[] { "RFEnv", "PhaseErr" }) {
                Time(d, "XRefValue_" + g, 0, -1, 1);
                Time(d, "XScalePerDiv_" + g, 1e-3, 1e-9, 1);
                Enum(d, "XRefPosition_" + g, EnumXRefPosition.Left);
                Bool(d, "XAutoScale_" + g, true);
                Enum(d, "YRefPosition_" + g, EnumYRefPosition.Top);
                Bool(d, "YAutoScale_" + g, true);
            }
            Amp(d, NameStringDisplay.YRefValue_RFEnv, 0, -250, 250);
            Double(d, NameStringDisplay.YScalePerDiv_RFEnv, 10, 0.1, 20);
            Double(d, NameStringDisplay.YRefValue_PhaseErr, 10, -360, 360);
            Double(d, NameStringDisplay.YScalePerDiv_PhaseErr, 2, 0.01, 100);
        }
    }
}
