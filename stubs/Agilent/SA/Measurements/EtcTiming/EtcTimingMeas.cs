// Stand-in for the host's timing measurement of an amplitude-keyed burst: a Manchester-coded
// on/off keyed envelope at the set symbol rate, points per symbol and result length; its peak
// power, amplitude and time ratios, threshold and modulation indexes are computed from that
// trace after every change of a setting.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.EtcTiming {
    public class EtcTimingMeas : MeasurementBase {
        /// <summary>Carrier level during an "on" chip, dBm, and the keying depth (off level / on level).</summary>
        public const double OnLevel = -10, OffRatio = 0.25;

        public EtcTimingMeas() : base("EtcTiming") {
            IDataDictionary d = DataDictionary;
            GpsaParameters.Enum(d, "TIM_ViewType", Enums.ViewType.Timing);
            GpsaParameters.Bool(d, "TIM_ResultsUpdated", false);
            GpsaParameters.Bool(d, "TIM_DirtyMarker", false);
            GpsaParameters.Bool(d, "TIM_YAutoScale_Timing", true);
            GpsaParameters.Enum(d, "TIM_YRefPosition_Timing", Agilent.SA.Types.YRefPosition.Top);
            GpsaParameters.Amp(d, "TIM_YRefLevel_Timing", 0, -170, 30);
            GpsaParameters.Rel(d, "TIM_YScalePerDiv_Timing", 10, 0.1, 20);
            d["TIM_ConnectDisplayPoints"] = new OnOffParameter("TIM_ConnectDisplayPoints", OnOffValue.On);
            GpsaParameters.Int(d, "TIM_PointsPerSymbol", 8, 1, 64);
            GpsaParameters.Freq(d, "TIM_SymbolRate", 1.024e6, 1e3, 10e6);
            GpsaParameters.Int(d, "TIM_ResultLength", 64, 8, 4096);
            GpsaParameters.Freq(d, "Center Frequency", 5.8e9, 0, 26.5e9);
            CommonMeasParameters.Fill(d);
            if (d["Average State"] == null) GpsaParameters.Bool(d, "Average State", false);
            if (d["Average Number"] == null) GpsaParameters.Int(d, "Average Number", 10, 1, 10000);
            if (d["Average Counter"] == null) GpsaParameters.Int(d, "Average Counter", 0, 0, 10000);
            if (d["Average Mode"] == null) d["Average Mode"] = new ExpRepeatParameter("Average Mode", ExpRepeatParameter.ExpRepeat.Exponential);
            foreach (string name in new[] { "TIM_AmplitudeRatio", "TIM_TimeRatio", "TIM_Threshold", "TIM_ModulationIndexInner",
                                            "TIM_ModulationIndexOuter", "TIM_OnOffRatioInnerDB", "TIM_OnOffRatioOuterDB", "TIM_PeakPower_dBm" })
                GpsaParameters.Double(d, name, 0, -1e9, 1e9);
            d["TIM_TimingTrace"] = new SAListParameter<double>("TIM_TimingTrace");
            RememberPresets();
            foreach (string name in new[] { "TIM_PointsPerSymbol", "TIM_SymbolRate", "TIM_ResultLength" }) {
                IDataObject p = d[name] as IDataObject;
                p.AfterValueChanged += (s, e) => Measure();
            }
            Measure();
        }

        public object SyncRoot { get { return DisplaySyncRoot; } }

        private double Number(string name) { return Convert.ToDouble(((IDataObject)DataDictionary[name]).Value); }
        private void Set(string name, double value) { ((IDataObject)DataDictionary[name]).Value = value; }

        /// <summary>Builds the envelope (linear amplitude a point) and its metrics from the present settings.</summary>
        public void Measure() {
            lock (SyncRoot) {
                int pps = (int)Number("TIM_PointsPerSymbol"), symbols = (int)Number("TIM_ResultLength");
                double on = Math.Pow(10, OnLevel / 20), off = on * OffRatio;
                double[] trace = new double[pps * symbols];
                int high = 0;
                for (int i = 0; i < trace.Length; i++) {
                    int symbol = i / pps;
                    // Manchester chips: each bit (a pseudo-random pattern) is a high-low or low-high pair of halves.
                    bool bit = ((symbol * 7 + 3) % 5) < 2;
                    bool firstHalf = (i % pps) < pps / 2.0;
                    bool isOn = bit == firstHalf;
                    if (isOn) high++;
                    trace[i] = isOn ? on : off;
                }
                ((IDataObject)DataDictionary["TIM_TimingTrace"]).Value = trace;
                double max = on, min = off;
                Set("TIM_PeakPower_dBm", 20 * Math.Log10(max));
                Set("TIM_AmplitudeRatio", max / min);
                Set("TIM_Threshold", 20 * Math.Log10((max + min) / 2));
                Set("TIM_TimeRatio", trace.Length == 0 ? 0 : (double)high / trace.Length);
                double index = (max - min) / (max + min), ratio = 20 * Math.Log10(max / min);
                Set("TIM_ModulationIndexInner", index);
                Set("TIM_ModulationIndexOuter", index);
                Set("TIM_OnOffRatioInnerDB", ratio);
                Set("TIM_OnOffRatioOuterDB", ratio);
                ((IDataObject)DataDictionary["TIM_DirtyMarker"]).Value = true;
                ((IDataObject)DataDictionary["TIM_ResultsUpdated"]).Value = true;
            }
        }
    }
}
