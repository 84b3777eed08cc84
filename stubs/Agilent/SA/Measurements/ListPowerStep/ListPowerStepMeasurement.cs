// Stand-in for the host's list power step measurement: the GSM settings (those of the power vs time stand-in), a
// list of 50 sweep entries (on or off, a number of steps each), and a signal computed from them: one step a
// millisecond over the entries that are on, each a dB under the one before from the input level, with a ripple
// of 0.2 dB; each step's power over its measured part (the bar, from 0.1 ms into the step) by the result type
// (RMS, maximum or minimum), the RF envelope and its mean, peak and minimum. Its summary manager holds the
// settings the parameter view lists.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.PvT;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.ListPowerStep {
    public class ListPowerStepMeasurement : MeasurementBase {
        public const int Entries = 50;
        public const int Bars = 5000;
        public const double StepTime = 1e-3;
        public const double BarStart = 0.1e-3;

        private readonly SAMManager _manager = new SAMManager();
        private readonly IDataDictionary _d;

        public ListPowerStepMeasurement() : base("List Power Step") {
            IDataDictionary d = _d = DataDictionary;
            AddAll(d, new PvTMeasurement().DataDictionary);
            AmplitudeParameter level = Amp(d, "Input Level", -10, -150, 30);
            Enum(d, SAMParameterNameString.ViewSelect, ViewType.Result);
            Bool(d, SAMParameterNameString.ShowAllSummaryItems, true);
            Bool(d, "m_isPausing", false);
            Bool(d, "DirtyMarker", false);
            Enum(d, "MeasResultCalcType", CalcType.Rms);
            BooleanParameterArray states = new BooleanParameterArray("SweepStateArray", Entries, false);
            states[0].Value = true;
            d[states.Key] = states;
            IntParameterArray steps = new IntParameterArray("NumOfStepsArray", Entries, 5, 1, 100);
            d[steps.Key] = steps;
            Time(d, "LPS_BarWidth", 0.8e-3, 1e-6, StepTime - BarStart);
            Time(d, "LPS_SampleInterval", 10e-6, 1e-8, 1e-3);
            Int(d, "LPS_ActualAcqPoints", 0, 0, 1000000);
            Time(d, "LPS_StartTime", 0, 0, 10);
            Time(d, "LPS_StopTime", 0, 0, 10);
            Freq(d, "LPS_InfoBw", 1e6, 1e3, 40e6);
            Enum(d, "LPS_IFFilterType", Agilent.SA.MAC.PhysicsEnums.RBWType.Gaussian);
            Time(d, "LPS_XRefLevel_RfEnv", 0, -1, 1);
            Time(d, "LPS_XScalePerDiv_RfEnv", 1e-3, 1e-9, 1);
            Enum(d, "LPS_XRefPosition_RfEnv", XRefPositionIQ.Left);
            Bool(d, "LPS_XAutoScale_RfEnv", true);
            Amp(d, "LPS_YRefLevel_RfEnv", 10, -250, 250);
            Rel(d, "LPS_YScalePerDiv_RfEnv", 10, 0.1, 20);
            Enum(d, "LPS_YRefPosition_RfEnv", YRefPosition.Top);
            Bool(d, "LPS_YAutoScale_RfEnv", true);
            d["LPS_BarStateArray"] = new BooleanParameterArray("LPS_BarStateArray", Bars, false);
            d["LPS_BarXStartArray"] = new TimeParameterArray("LPS_BarXStartArray", Bars, 0, 0, 10);
            d["LPS_RfEnvelopeTrace"] = new SAListParameter<float>("LPS_RfEnvelopeTrace");
            d["LPS_StepPowerTrace"] = new SAListParameter<double>("LPS_StepPowerTrace");
            foreach (string name in new[] { "LPS_MeanPwr", "LPS_MaxPwr", "LPS_MinPwr" })
                Amp(d, name, -999, -1000, 100);
            Rel(d, "LPS_PeakToMean", 0, -1000, 1000);

            _manager.ScpiCommandTable.Add(":SENSe:POWer:LEVel", level);
            _manager.ScpiCommandTable.Add(":SENSe:LPSTep:LIST:STEP", steps[0]);
            _manager.ScpiCommandTable.Add(":SENSe:LPSTep:BAR:WIDTh", d["LPS_BarWidth"]);
            // The names the parameter list shows.
            steps[0].DisplayName = "Number of Steps";
            ((TimeParameter)d["LPS_BarWidth"]).DisplayName = "Bar Width";
            foreach (IParameter parameter in _manager.ScpiCommandTable.Values)
                _manager.ParamsUpdatedByTimer.Add(parameter);
            Int(d, SAMParameterNameString.SelectedRowNum, 1, 1, _manager.ScpiCommandTable.Count);
            foreach (IParameter parameter in new IParameter[] { level, (IParameter)d["MeasResultCalcType"], (IParameter)d["LPS_BarWidth"] })
                parameter.AfterValueChanged += (s, e) => Compute();
            for (int i = 0; i < Entries; i++) {
                states[i].AfterValueChanged += (s, e) => Compute();
                steps[i].AfterValueChanged += (s, e) => Compute();
            }
            RememberPresets();
            Compute();
        }

        public SAMManager SAMManager { get { return _manager; } }

        /// <summary>Raised as each measurement completes.</summary>
        public event EventHandler ResultUpdated;

        public override void Preset() {
            base.Preset();
            Compute();
        }

        /// <summary>The signal in dBm at time t: step floor(t / StepTime), a dB a step under the input level, with its ripple.</summary>
        public double LevelAt(double t) {
            double level = ((IAmplitudeParameter)_d["Input Level"]).Value;
            return level - Math.Floor(t / StepTime) + 0.2 * Math.Sin(2 * Math.PI * t / 0.1e-3);
        }

        /// <summary>The envelope over every step of the entries that are on, each step's power over its bar, and the trace's powers.</summary>
        public void Compute() {
            IBooleanParameterArray states = (IBooleanParameterArray)_d["SweepStateArray"];
            IIntParameterArray steps = (IIntParameterArray)_d["NumOfStepsArray"];
            int total = 0;
            for (int i = 0; i < Entries; i++)
                if (states[i].Value) total += steps[i].Value;
            total = Math.Min(total, Bars);
            double dt = ((ITimeParameter)_d["LPS_SampleInterval"]).Value, barWidth = ((ITimeParameter)_d["LPS_BarWidth"]).Value;
            int points = (int)Math.Round(total * StepTime / dt);
            float[] trace = new float[points];
            double sum = 0, max = double.MinValue, min = double.MaxValue;
            for (int i = 0; i < points; i++) {
                trace[i] = (float)LevelAt(i * dt);
                sum += Math.Pow(10, trace[i] / 10);
                max = Math.Max(max, trace[i]);
                min = Math.Min(min, trace[i]);
            }
            CalcType calc = (CalcType)((IEnumParameter)_d["MeasResultCalcType"]).Value;
            double[] stepPowers = new double[total];
            IBooleanParameterArray bars = (IBooleanParameterArray)_d["LPS_BarStateArray"];
            ITimeParameterArray barStarts = (ITimeParameterArray)_d["LPS_BarXStartArray"];
            for (int s = 0; s < Bars; s++) {
                bars[s].Value = s < total;
                if (s >= total) continue;
                double start = s * StepTime + BarStart, linear = 0, hi = double.MinValue, lo = double.MaxValue;
                int first = (int)Math.Ceiling(start / dt), last = (int)Math.Floor((start + barWidth) / dt);
                for (int i = first; i <= last && i < points; i++) {
                    linear += Math.Pow(10, trace[i] / 10);
                    hi = Math.Max(hi, trace[i]);
                    lo = Math.Min(lo, trace[i]);
                }
                barStarts[s].Value = start;
                stepPowers[s] = calc == CalcType.Max ? hi : calc == CalcType.Min ? lo : 10 * Math.Log10(linear / Math.Max(1, last - first + 1));
            }
            ((SAListParameter<float>)_d["LPS_RfEnvelopeTrace"]).Value = trace;
            ((SAListParameter<double>)_d["LPS_StepPowerTrace"]).Value = stepPowers;
            ((IParameter)_d["LPS_ActualAcqPoints"]).Value = points;
            ((IParameter)_d["LPS_StopTime"]).Value = points * dt;
            double mean = points > 0 ? 10 * Math.Log10(sum / points) : -999;
            ((IParameter)_d["LPS_MeanPwr"]).Value = mean;
            ((IParameter)_d["LPS_MaxPwr"]).Value = points > 0 ? max : -999;
            ((IParameter)_d["LPS_MinPwr"]).Value = points > 0 ? min : -999;
            ((IParameter)_d["LPS_PeakToMean"]).Value = points > 0 ? max - mean : 0;
            _manager.UpdateResults();
            ResultUpdated?.Invoke(this, EventArgs.Empty);
        }
    }
}
