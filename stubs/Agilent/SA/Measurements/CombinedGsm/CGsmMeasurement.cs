// Stand-in for the host's combined GSM measurement: the GSM settings (those of the power vs time stand-in),
// eight carriers 200 kHz apart from the center frequency, each sending a normal burst in each of its eight
// slots at the set input level, and what the combined screen shows of them: the RF envelope of each carrier
// (magnitudes squared, a frame), the power vs time trace of each burst with its masks, the selected burst's
// average and peak power and mask verdict, and the zero span trace at the center; its summary manager lists
// the selected burst's powers and verdict and the settings.
using System;
using System.Globalization;
using Agilent.SA.Graph.SAM;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.PvT;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CombinedGsm {
    public class CGsmMeasurement : MeasurementBase {
        public const int Carriers = 8;
        public const int Markers = 12;
        public const double SymbolTime = 48e-6 / 13;
        /// <summary>A normal burst: 147 useful symbols, a ramp of 8 symbols each side, from this time of its slot.</summary>
        public const double BurstStart = 10 * SymbolTime;
        public const double BurstWidth = 147 * SymbolTime;
        public const double Ramp = 8 * SymbolTime;
        public const double SlotTime = 156.25 * SymbolTime;
        public const double OffLevel = -70;

        private readonly SAMManager _manager = new SAMManager();
        private readonly IDataDictionary _d;

        public CGsmMeasurement() : base("Combined GSM") {
            IDataDictionary d = _d = DataDictionary;
            GpsaParameters.AddAll(d, new PvTMeasurement().DataDictionary);
            AmplitudeParameter level = GpsaParameters.Amp(d, "Input Level", -10, -150, 30);
            RelativeAmplitudeParameter limit = new RelativeAmplitudeParameter("PvT Upper Limit", 4, 0, 30);
            d[limit.Name] = limit;
            GpsaParameters.Enum(d, SAMParameterNameString.ViewSelect, ViewSelect.SpecAlert);
            GpsaParameters.Bool(d, SAMParameterNameString.ShowAllSummaryItems, true);
            GpsaParameters.Bool(d, "m_isPausing", false);
            GpsaParameters.Bool(d, "DirtyMarker", false);
            GpsaParameters.Enum(d, "DiagTrace", DiagTrace.Spectrum);
            GpsaParameters.Int(d, "ViewFreqIndex", 1, 1, Carriers);
            GpsaParameters.Int(d, "ViewBurstIndex", 1, 1, 8);
            GpsaParameters.Freq(d, "SampleInterval", 500e3, 1e3, 10e6);
            GpsaParameters.Time(d, "ActualSampleInterval", SymbolTime / 4, 1e-9, 1);
            GpsaParameters.Int(d, "ActualNumOfSamples", (int)(8 * SlotTime / (SymbolTime / 4)), 2, 1000000);
            GpsaParameters.Int(d, "ViewPvTNumOfSamples", (int)(SlotTime / (SymbolTime / 4)), 2, 1000000);
            GpsaParameters.Int(d, "ViewPvTOffset", 0, 0, 1000000);
            GpsaParameters.Double(d, "YRefValue", 10, -200, 100);
            GpsaParameters.Double(d, "ZeroSpanRefValue", 10, -200, 100);
            GpsaParameters.Double(d, "ZeroSpanScalePerDiv", 10, 0.1, 20);
            GpsaParameters.Amp(d, "ViewAveragedPwr", -999, -1000, 100);
            GpsaParameters.Amp(d, "ViewCurrentMaxPwr", -999, -1000, 100);
            GpsaParameters.Time(d, "View1stErrorTime", -1, -1, 1);
            GpsaParameters.Int(d, "ViewPvtTestResult", 0, 0, 1);
            d["MarkerState"] = new BooleanParameterArray("MarkerState", Markers, false);
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", Markers, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Normal);
            d["MarkerFunctionType"] = new EnumParameterArray("MarkerFunctionType", Markers, typeof(MarkerFunctionType), MarkerFunctionType.Off);
            d["MarkerBandSpan"] = new DoubleParameterArray("MarkerBandSpan", Markers, 0, 0, 1e9);
            d["MarkerXValue"] = new TimeParameterArray("MarkerXValue", Markers, 0, -1, 1);
            d["MarkerYValue"] = new DoubleParameterArray("MarkerYValue", Markers, 0, -1e12, 1e12);
            d["ResultTraceArrayFloat"] = new SAListParameterArray<float>("ResultTraceArrayFloat", 10 + 2 * Carriers);
            for (int f = 0; f < Carriers; f++)
                foreach (string name in new[] { "PvTResultTrace_", "UpperLimitMaskTrace_", "LowerLimitMaskTrace_" })
                    d[name + f] = new SAListParameterArray<float>(name + f, 8);
            d["ZeroSpanTrace"] = GpsaParameters.Lists("ZeroSpanTrace", 1);
            // The zero span view reads the video bandwidth under this name.
            d["Video Bandwidth"] = d["Video Band Width"];

            _manager.Add(d, "Power vs Time", "Burst Average Power", i => SAMManager.ResultText(Value("ViewAveragedPwr"), "dBm"), i => Value("ViewPvtTestResult") == 0);
            _manager.Add(d, "Power vs Time", "Burst Peak Power", i => SAMManager.ResultText(Value("ViewCurrentMaxPwr"), "dBm"), null);
            _manager.ScpiCommandTable.Add(":SENSe:FREQuency:CENTer", d["Center Frequency"]);
            _manager.ScpiCommandTable.Add(":SENSe:POWer:LEVel", level);
            _manager.ScpiCommandTable.Add(":CALCulate:PVTime:LIMit:UPPer", limit);
            _manager.ScpiCommandTable.Add(":SENSe:SWEep:TIME", d["Sweep Time"]);
            foreach (IParameter parameter in _manager.ScpiCommandTable.Values) {
                _manager.ParamsUpdatedByTimer.Add(parameter);
                parameter.AfterValueChanged += (s, e) => Compute();
            }
            GpsaParameters.Int(d, SAMParameterNameString.SelectedRowNum, 1, 1, _manager.ScpiCommandTable.Count);
            foreach (string name in new[] { "ViewFreqIndex", "ViewBurstIndex", "Sweep Points" })
                ((IParameter)d[name]).AfterValueChanged += (s, e) => Compute();
            RememberPresets();
            Compute();
        }

        public SAMManager SAMManager { get { return _manager; } }

        public override void Preset() {
            base.Preset();
            Compute();
        }

        private double Value(string name) { return Convert.ToDouble(((IParameter)_d[name]).Value); }

        /// <summary>The level in dBm of carrier (from 0) at time t of a frame: each slot's burst ramps up,
        /// holds the input level less one dB a carrier, and ramps down to the off level.</summary>
        public double EnvelopeAt(int carrier, double t) {
            double level = Value("Input Level") - carrier;
            double inSlot = t - Math.Floor(t / SlotTime) * SlotTime - BurstStart;
            if (inSlot < -Ramp || inSlot > BurstWidth + Ramp) return level + OffLevel;
            if (inSlot < 0) return level + OffLevel * -inSlot / Ramp;
            if (inSlot > BurstWidth) return level + OffLevel * (inSlot - BurstWidth) / Ramp;
            return level;
        }

        /// <summary>Fills every trace from the settings, then the selected burst's metrics, and tells the views.</summary>
        public void Compute() {
            double dt = Value("ActualSampleInterval");
            int frame = (int)Value("ActualNumOfSamples"), slot = (int)Value("ViewPvTNumOfSamples");
            double upper = Value("PvT Upper Limit");
            SAListParameterArray<float> traces = (SAListParameterArray<float>)_d["ResultTraceArrayFloat"];
            for (int f = 0; f < Carriers; f++) {
                float[] magSq = new float[frame], unconverted = new float[frame];
                for (int i = 0; i < frame; i++) {
                    magSq[i] = (float)Math.Pow(10, (EnvelopeAt(f, i * dt) - Agilent.SA.Utils.IoUtils.GetVoltsSqToDbmForInput()) / 10);
                    unconverted[i] = float.NaN;
                }
                traces[18 + f].Value = magSq;
                traces[10 + f].Value = unconverted;
                // Every slot of a carrier sends the same burst: its trace and masks are worked out once.
                float[] pvt = new float[slot], up = new float[slot], low = new float[slot];
                double level = Value("Input Level") - f;
                for (int i = 0; i < slot; i++) {
                    double inSlot = i * dt - BurstStart;
                    pvt[i] = (float)EnvelopeAt(f, i * dt);
                    up[i] = (float)(inSlot >= -Ramp && inSlot <= BurstWidth + Ramp ? level + upper : level - 30);
                    low[i] = (float)(inSlot >= 0 && inSlot <= BurstWidth ? level - 1 : level + OffLevel - 30);
                }
                for (int b = 0; b < 8; b++) {
                    ((SAListParameterArray<float>)_d["PvTResultTrace_" + f])[b].Value = pvt;
                    ((SAListParameterArray<float>)_d["UpperLimitMaskTrace_" + f])[b].Value = up;
                    ((SAListParameterArray<float>)_d["LowerLimitMaskTrace_" + f])[b].Value = low;
                }
            }
            ComputeSelectedBurst(dt, upper);
            int points = (int)Value("Sweep Points");
            double sweep = Value("Sweep Time");
            ParameterList zeroSpan = new ParameterList(typeof(double));
            for (int i = 0; i < points; i++) zeroSpan.Add(EnvelopeAt(0, points > 1 ? i * sweep / (points - 1) : 0));
            ((IListParameterArray)_d["ZeroSpanTrace"])[0].Value = zeroSpan;
            _manager.UpdateResults();
        }

        // The selected burst's average (of the powers over its useful part) and peak, and the first
        // sample above its upper mask or below its lower one.
        private void ComputeSelectedBurst(double dt, double upper) {
            int f = (int)Value("ViewFreqIndex") - 1, b = (int)Value("ViewBurstIndex") - 1;
            float[] pvt = ((SAListParameterArray<float>)_d["PvTResultTrace_" + f])[b].Value;
            float[] up = ((SAListParameterArray<float>)_d["UpperLimitMaskTrace_" + f])[b].Value;
            float[] low = ((SAListParameterArray<float>)_d["LowerLimitMaskTrace_" + f])[b].Value;
            double sum = 0, peak = double.MinValue, firstError = -1;
            int count = 0;
            for (int i = 0; i < pvt.Length; i++) {
                double inSlot = i * dt - BurstStart;
                if (inSlot >= 0 && inSlot <= BurstWidth) { sum += Math.Pow(10, pvt[i] / 10); count++; }
                peak = Math.Max(peak, pvt[i]);
                if (firstError < 0 && (pvt[i] > up[i] || pvt[i] < low[i])) firstError = i * dt;
            }
            ((IParameter)_d["ViewAveragedPwr"]).Value = count > 0 ? 10 * Math.Log10(sum / count) : -999.0;
            ((IParameter)_d["ViewCurrentMaxPwr"]).Value = peak;
            ((IParameter)_d["View1stErrorTime"]).Value = firstError;
            ((IParameter)_d["ViewPvtTestResult"]).Value = firstError >= 0 ? 1 : 0;
        }
    }
}
