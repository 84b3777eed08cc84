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
            Enum(d, "List Seq IF Gain", ListSequencerIFGain.LowGain);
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
            Bool(d, "RF Env YAutoScaling", false);
            Enum(d, "List Seq Result Type", ListSequencerResultType.Ertms);
            Bool(d, "Display Results", true);
            Bool(d, "Trigger Timeout State", false);
            Time(d, "Trigger Timeout", 1, 1e-3, 100);
            Enum(d, "Include Source", YesNo.No);
            Bool(d, "Abort On Limit Fail", false);
            Bool(d, "Abort On Error", false);
            Bool(d, "Multiport Adapter Ready", false);
            Enum(d, "Multiport Adapter Input Mode", ListSequencerParmMode.Fixed);
            Enum(d, "Sequencer Input Mode", ListSequencerParmMode.Fixed);
            Enum(d, "RF Output Port", RfOutputPort.RfOutput1);
            Rel(d, "Min SNR Margin", 10, 0, 100);
            Rel(d, "Peak Power Margin", 3, 0, 100);
            Enum(d, "List Seq Trig Holdoff Type", ListSequencerTrigHoldoffType.Below);
            Bool(d, "List Seq Trig Holdoff State", false);
            Time(d, "List Seq Trig Holdoff Time", 0, 0, 0.5);
            foreach (string trig in new[] { "RF Burst", "Video", "Ext1", "Ext2", "Ext3", "Ext4" })
                Enum(d, "List Seq " + trig + " Trig Slope", Slope.Pos);
            foreach (string trig in new[] { "Ext1", "Ext2", "Ext3", "Ext4" })
                Double(d, "List Seq " + trig + " Trig Level", 1.2, -5, 5);
            Enum(d, "List Seq Active Radio Standard", ListSequencerRadioStandard.None);
            Enum(d, "List Seq Active Device", RadioDevice.BTS);
            Enum(d, "List Seq Acq Active Band", ListSequencerRadioBand.AWS);
            Freq(d, "List Seq Active Frequency", 1e9, 10e6, 6e9);
            Int(d, "List Seq Active Channel", 0, 0, 100000);
            d["List Seq Active Channel Key Text"] = new StringParameter("List Seq Active Channel Key Text", "0");
            Int(d, "List Seq Active Avg Number", 1, 1, 10000);
            Amp(d, "List Seq Active Peak Power", 0, -150, 30);
            Time(d, "List Seq Active Transition Time", 0, 0, 1);
            Time(d, "List Seq Active Duration", 1e-3, 1e-6, 1);
            Amp(d, "List Seq Active Trigger Level", -20, -150, 30);
            Time(d, "List Seq Active Trigger Delay", 0, -1, 1);
            Enum(d, "List Seq Active Inst Gain Enum", ListSequencerInstrumentGain.Low);
            Rel(d, "List Seq Inst Gain Low", 0, 0, 40);
            Enum(d, "List Seq Active Multiport Adapter Input Port", MultiportAdapterInputPort.Off);
            Bool(d, "List Seq Active Multiport Adapter Preamp", false);
            Enum(d, "List Seq Active Cooperation type", ListSequencerCooperationType.Normal);
            Enum(d, "List Seq Active Input Trigger", ListSequencerTriggerInput.External1);
            Enum(d, "List Seq Active Output Trigger", ListSequencerTriggerOutput.Internal);
            Enum(d, "List Seq Active Signal Input Port", RfInputPort.RFIN);
            Enum(d, "RF Half Duplex Input Port", RfHalfDuplexPort.RF3IO);
            Bool(d, "CooperationParamEnable", true);
            Int(d, "List Seq Analysis Step Active Meas Bit Map", 0, 0, int.MaxValue);
            d["List Seq Analysis Step Meas Bit Map"] = new IntParameterArray("List Seq Analysis Step Meas Bit Map", 1000, 0, 0, int.MaxValue);
            d["List Seq Number of Analysis Steps"] = new IntParameterArray("List Seq Number of Analysis Steps", 1000, 1, 0, 1000);
            Amp(d, "List Seq Analysis Step Active Expected Power", 0, -150, 30);
            Time(d, "List Seq Analysis Step Active Interval", 1e-3, 0, 1);
            Time(d, "List Seq Analysis Step Active Offset", 0, 0, 1);
            foreach (string meas in new[] { "Acp", "Cdp", "Edge Evm", "Gmsk Pfer", "Loopback Ber", "Mimo Evm", "Mod Acc", "Obw", "Orfs", "Phase Discon", "Pvt", "Qpsk Evm", "Sem",
                "Basic Discrete PAvT", "Basic EVM", "Basic IQ Data", "Basic PSD", "Basic Phase Freq Error", "Basic Transmit Power" })
                Enum(d, meas + " Active State", OnOff.Off);
            Enum(d, "BT Ibem Activate State", OnOff.Off);
            Enum(d, "BT Ibsp Activate State", OnOff.Off);
            Enum(d, "Basic Discrete PAvT Filter Type", ListSequencerDiscretePAvTFilterType.Common);
            Enum(d, "Basic Discrete PAvT Measurement Type", ListSequencerBasicDiscretePAvTMeasType.AmpPhase);
            Bool(d, "Basic Evm Burst Search Mode", false);
            Freq(d, "Basic Evm Digital IFBW", 10e6, 1e3, 160e6);
            Double(d, "Basic Evm Filter Alpha", 0.22, 0.05, 1);
            Double(d, "Basic Evm Limit Freq Error", 0.1, 0, 100);
            Double(d, "Basic Evm Limit Rms Evm", 17.5, 0, 100);
            Double(d, "Basic Evm Limit Symbol Error", 10, 0, 100);
            Int(d, "Basic Evm Meas Interval", 100, 10, 5000);
            Enum(d, "Basic Evm Modulation Format", ListSequencerBasicEvmModulationFormat.OffsetQPSK);
            Enum(d, "Basic Evm Ref Filter", ListSequencerBasicEvmRefFilter.Gaussian);
            Freq(d, "Basic Evm Symbol Rate", 1e6, 1e3, 100e6);
            Bool(d, "Basic Freq Error Limit State", false);
            Double(d, "Basic Freq Error Limit", 1, 0, 100);
            Freq(d, "Basic IQ Data Digital IF BW", 10e6, 1e3, 160e6);
            Enum(d, "Basic IQ Data Measurement Type", ListSequencerBasicIQDataMeasType.AmpPhase);
            Freq(d, "Basic PSD Integration BW", 1e6, 1e3, 160e6);
            Freq(d, "Basic PSD Span", 2e6, 1e3, 160e6);
            Freq(d, "Basic Phase Frequency Error Digital IF BW", 10e6, 1e3, 160e6);
            Bool(d, "Basic TxPower Lower Limit State", false);
            Amp(d, "Basic TxPower Lower Limit", -50, -150, 30);
            Bool(d, "Basic TxPower Upper Limit State", false);
            Amp(d, "Basic TxPower Upper Limit", 30, -150, 30);
            Enum(d, "Filter Type", ListSequencerBandwidthFilterType.Gaussian);
            Freq(d, "Filter BW", 1e6, 1e3, 160e6);
            Double(d, "Filter Alpha", 0.22, 0.01, 1);

            Int(d, "SelectedMarker", 1, 1, MarkerCount);
            Bool(d, "CoupleMarkers", false);
            BooleanParameterArray states = new BooleanParameterArray("MarkerState", MarkerCount, false);
            d["MarkerState"] = states;
            // A marker is on while its type (the marker keys write it) is other than Off.
            EnumParameterArray types = new EnumParameterArray("MarkerTypeEnum", MarkerCount, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Normal);
            d["MarkerTypeEnum"] = types;
            for (int i = 0; i < MarkerCount; i++) {
                int m = i;
                types[m].AfterValueChanged += (s, e) => states[m].Value = !MarkerDepInfos.MarkerType.Off.Equals(types[m].Value);
            }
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

        /// <summary>
        /// A marker's Y here is the nearest stored sample (x / interval, rounded and clamped to the
        /// trace), or the fixed -100 dBm when no envelope exists yet. It reads the envelope for
        /// every marker and ignores the trace the marker names.
        /// </summary>
        private double ValueAt(double x) {
            float[] trace = _envelope.RFEnvelopeTrace;
            double step = _envelope.ActualSampleInterval;
            if (trace.Length == 0 || step <= 0) return OffPower;
            return trace[Math.Max(0, Math.Min(trace.Length - 1, (int)Math.Round(x / step)))];
        }

        /// <summary>Computes the results of the set sequence: the step's power in the summary and the capture's envelope.</summary>
        public void SetupDisplayResult() {
            // Unlike a real capture, which takes its envelope from acquired data, this stub builds
            // it from the settings alone: n is the capture time over the sample interval, clamped
            // to 2..100000. For example, 1e-3 s over 1e-6 s gives n = 1000, so points 100 to 899
            // hold the input range less the mechanical attenuation, and every other point holds
            // -100 dBm. The information bandwidth is set to simply 1 / interval.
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
