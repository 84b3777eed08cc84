// Stand-in for the host's flexible capture measurement: its data dictionary (the list sequencer settings, the RF
// envelope scales and hold switches, markers, the view choice, the common input settings), its summary manager
// (each analysis step's channel power from the input range less the step's mechanical attenuation) and the RF
// envelope of a capture: a burst at that power from 10 % to 90 % of the capture, the noise floor around it.
using System;
using Agilent.SA.Graph.SAM;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement {
    public class FlexibleCaptureMeasurement : MeasurementBase {
        public const int MarkerCount = 12;
        private const double OffPower = -100;
        private readonly SAMManager _manager = new SAMManager();
        private readonly FlexCapRFEnvelopeResultManager _envelope = new FlexCapRFEnvelopeResultManager();
        private readonly FlexCapRFEnvelopeMarkerDataHandler _markers;

        public FlexibleCaptureMeasurement() : base("Flexible Capture") {
            IDataDictionary d = DataDictionary;
            CommonMeasParameters.Fill(d);
            Freq(d, "Center Frequency", 1e9, 10e6, 6e9);
            Bool(d, "Average State", false);
            Int(d, "Average Number", 10, 1, 20001);
            Enum(d, "List Seq View Select", FlexCapViewSelect.Table);
            Double(d, "SequencePassFail", 1, 0, 1);
            Bool(d, "DirtyMarker", false);
            Bool(d, "Preparing Status", false);
            Bool(d, "Auto Set RF Levels", false);
            Enum(d, "Auto Set Rf Level Rules", ListSequencerAutoRfLevelRules.IncludeMechanicalAttens);
            Rel(d, "List Seq Mech Atten", 10, 0, 70);
            Enum(d, "List Seq IF Gain", IfGainState.Low);
            Int(d, "List Seq Number of Acquisitions", 1, 1, 1000);
            Int(d, "List Seq Acq Active", 1, 1, 1000);
            Int(d, "List Seq Analysis Step Active", 1, 1, 1000);
            Int(d, "List Seq Number of Analysis Steps Active", 1, 1, 1000);
            Int(d, "TotalAnalysisSteps", 1, 1, 1000);
            Time(d, "Sequence Capture Time", 1e-3, 1e-6, 1);
            Time(d, "Sequence Sample Interval", 1e-6, 1e-9, 1e-3);
            Bool(d, "RF Env MaxHoldState", false);
            Bool(d, "RF Env MinHoldState", false);
            Amp(d, "YRefValue", 10, -250, 250);
            Rel(d, "YScalePerDiv", 10, 0.1, 20);
            Enum(d, "YRefPosition", Agilent.SA.Types.YRefPosition.Top);

            Int(d, "SelectedMarker", 1, 1, MarkerCount);
            Bool(d, "CoupleMarkers", false);
            d["MarkerState"] = new BooleanParameterArray("MarkerState", MarkerCount, false);
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", MarkerCount, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Normal);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MarkerCount, typeof(FLexCapMarkerTraceType), FLexCapMarkerTraceType.Average);
            d["MarkerXValue"] = new TimeParameterArray("MarkerXValue", MarkerCount, 0, 0, 1);
            d["MarkerXPosition"] = new DoubleParameterArray("MarkerXPosition", MarkerCount, 0, 0, 1e7);
            d["MarkerYValue"] = new AmplitudeParameterArray("MarkerYValue", MarkerCount, 0, -1000, 1000);
            d["ReferenceTo"] = new IntParameterArray("ReferenceTo", MarkerCount, 0, 0, MarkerCount);
            _markers = new FlexCapRFEnvelopeMarkerDataHandler(d, (trace, x) => ValueAt(x));

            MeasurementInfo info = new MeasurementInfo("Analysis Step 1", "Channel Power");
            info.CategoryEnableData = Bool(d, "SAM Analysis Step 1 On", true);
            info.MeasEnableData = Bool(d, "SAM Channel Power On", true);
            info.UpdateResultHandler = i => StepPower().ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dBm";
            _manager.Add(info);
            foreach (string name in new[] { "List Seq Mech Atten", "RangeInDbm", "Sequence Capture Time", "Sequence Sample Interval" }) {
                _manager.ScpiCommandTable.Add(name, d[name]);
                ((IDataObject)d[name]).AfterValueChanged += (s, e) => SetupDisplayResult();
            }
            Int(d, SAMParameterNameString.SelectedRowNum, 1, 1, _manager.ScpiCommandTable.Count);
            RememberPresets();
            SetupDisplayResult();
        }

        public SAMManager SAMManager { get { return _manager; } }
        public FlexCapRFEnvelopeResultManager RFEnvelopeResultManager { get { return _envelope; } }
        public FlexCapRFEnvelopeMarkerDataHandler MarkerDataHandler { get { return _markers; } }

        private double Number(string name) { return Convert.ToDouble(((IDataObject)DataDictionary[name]).Value); }

        private double StepPower() { return Number("RangeInDbm") - Number("List Seq Mech Atten"); }

        private double ValueAt(double x) {
            float[] trace = _envelope.RFEnvelopeTrace;
            double step = _envelope.ActualSampleInterval;
            if (trace.Length == 0 || step <= 0) return OffPower;
            return trace[Math.Max(0, Math.Min(trace.Length - 1, (int)Math.Round(x / step)))];
        }

        /// <summary>Computes the results of the set sequence: the step's power in the summary and the capture's envelope.</summary>
        public void SetupDisplayResult() {
            double interval = Number("Sequence Sample Interval");
            int n = Math.Max(2, Math.Min(100000, (int)(Number("Sequence Capture Time") / interval)));
            float[] envelope = new float[n];
            for (int i = 0; i < n; i++)
                envelope[i] = (float)(i >= n / 10 && i < n * 9 / 10 ? StepPower() : OffPower);
            _envelope.Update(envelope, interval, 1 / interval);
            _manager.UpdateResults();
        }
    }
}
