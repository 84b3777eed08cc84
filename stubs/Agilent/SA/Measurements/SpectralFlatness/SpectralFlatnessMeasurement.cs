// Stand-in for the host's WLAN spectral flatness measurement: its data dictionary (every name the spectral
// flatness presentation and the WLAN bar read) and its marker data handler. The result is the flatness of an
// ideal OFDM burst of the set radio standard as the analyzer's IF filter passes it: each subcarrier's level
// (the Gaussian filter's roll-off across the digital IF bandwidth, none through the flat top) less the mean of
// all subcarriers, held against the upper and lower limits of section 1 (the inner subcarriers) and section 2
// (the outer ones).
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.WLAN;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.SpectralFlatness {
    public class SpectralFlatnessMeasurement : MeasurementBase {
        public const int MarkerCount = 12;

        public SpectralFlatnessMeasurement() : base("Spectral Flatness") {
            IDataDictionary d = DataDictionary;
            CommonMeasParameters.Fill(d);
            WlanEvm.WlanEvmMeasurement.FillRadio(d);
            Freq(d, "Center Frequency", 2.412e9, 10e6, 6e9);
            Freq(d, "CarrierFreqSegment1", 5.21e9, 10e6, 6e9);
            Freq(d, "CarrierFreqSegment2", 5.69e9, 10e6, 6e9);
            Enum(d, WlanEvm.NameStrings.IfGainLevel, IfGainState.Low);
            Rel(d, WlanEvm.NameStrings.IfGainValue, 0, -20, 40);
            Bool(d, "DirtyMarker", false);
            Bool(d, "m_isPausing", false);
            Bool(d, "Average State", true);
            Int(d, "Average Number", 10, 1, 10000);
            d["Average Mode"] = new ExpRepeatParameter("Average Mode", ExpRepeatParameter.ExpRepeat.Repet);
            Put(d, new TimeFreqParameter(NameStrings.TimeSearchLength, 1e-3, 1e-6, 1)).InternalUnit = Agilent.SA.Types.TimeFrequencyUnit.Time;
            Double(d, NameStrings.TimeAdj, -3.125, -100, 0);
            Enum(d, NameStrings.SycnSequence, VsaWlanMeasurementInfo.SyncTraininType.Short);
            Enum(d, NameStrings.MirrorSpectrum, VsaWlanMeasurementInfo.MirrorSpectrum.Normal);
            Enum(d, NameStrings.FilterType, Agilent.SA.MAC.PhysicsEnums.RBWType.Gaussian);
            Freq(d, NameStrings.InfoBw, 21.1e6, 1e3, 200e6);
            Rel(d, NameStrings.UpperLimitA, 2, -100, 100);
            Rel(d, NameStrings.LowerLimitA, -2, -100, 100);
            Rel(d, NameStrings.UpperLimitB, 2, -100, 100);
            Rel(d, NameStrings.LowerLimitB, -4, -100, 100);
            d[NameStrings.LimitLineName] = new OnOffParameter(NameStrings.LimitLineName, OnOffValue.On);
            Rel(d, NameStrings.YRefLevel_RfEnv, 0, -100, 100);
            Rel(d, NameStrings.YScalePerDiv_RfEnv, 1, 0.01, 20);
            Enum(d, NameStrings.YRefPosition_RfEnv, YRefPosition.ReferenceAtCenter);
            Bool(d, NameStrings.YAutoScale_RfEnv, true);
            Double(d, NameStrings.XRefLevel_RfEnv, -26, -10000, 10000);
            Double(d, NameStrings.XScalePerDiv_RfEnv, 5.2, 0.01, 10000);
            Enum(d, NameStrings.XRefPosition_RfEnv, XRefPositionIQ.Left);
            Bool(d, NameStrings.XAutoScale_RfEnv, true);
            // Results.
            Bool(d, NameStringDisplay.ResultUpdate, false);
            Bool(d, NameStrings.PassFail, true);
            Int(d, NameStrings.OFDMRaidoInfo, 0, -1, 10000);
            Int(d, NameStrings.OFDMStdOut, 0, -1, 10000);
            Double(d, NameStrings.MaxDeviation, double.NaN, double.MinValue, double.MaxValue);
            foreach (string s in new[] { "A", "B" }) {
                Double(d, "MaxValueInUpper" + s, double.NaN, double.MinValue, double.MaxValue);
                Double(d, "MaxDeltaToUpper" + s, double.NaN, double.MinValue, double.MaxValue);
                Int(d, "MaxIndexInUpper" + s, 0, -10000, 10000);
                Bool(d, "Max" + s + "Pass", true);
                Double(d, "MinValueInLower" + s, double.NaN, double.MinValue, double.MaxValue);
                Double(d, "MinDeltaToLower" + s, double.NaN, double.MinValue, double.MaxValue);
                Int(d, "MinIndexInLower" + s, 0, -10000, 10000);
                Bool(d, "Min" + s + "Pass", true);
            }
            d[NameStrings.SpectralFlatnessResult] = new SAListParameter<float>(NameStrings.SpectralFlatnessResult);
            d["UpperLimitTrace"] = new SAListParameter<float>("UpperLimitTrace");
            d["LowerLimitTrace"] = new SAListParameter<float>("LowerLimitTrace");
            // Markers.
            Int(d, NameStrings.MarkerSelected, 1, 1, MarkerCount);
            Bool(d, NameStrings.MarkerCouple, false);
            d[NameStrings.MarkerState] = new BooleanParameterArray(NameStrings.MarkerState, MarkerCount, false);
            d[NameStrings.MarkerType] = new EnumParameterArray(NameStrings.MarkerType, MarkerCount, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Normal);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MarkerCount, typeof(MarkerTrace), MarkerTrace.Flatness);
            d["MarkerXValue"] = new DoubleParameterArray("MarkerXValue", MarkerCount, 0, -10000, 10000);
            d[NameStrings.MarkerXPos] = new DoubleParameterArray(NameStrings.MarkerXPos, MarkerCount, 0, -10000, 10000);
            d[NameStrings.MarkerYValue] = new AmplitudeParameterArray(NameStrings.MarkerYValue, MarkerCount, 0, -1000, 1000);
            IntParameterArray referenceTo = new IntParameterArray(NameStrings.MarkerRelativeTo, MarkerCount, 1, 1, MarkerCount);
            for (int i = 0; i < MarkerCount; i++) referenceTo[i].Value = (i + 1) % MarkerCount + 1;
            d[NameStrings.MarkerRelativeTo] = referenceTo;
            MarkerDataHandler = new SpectralFlatnessMarkerDataHandler(MarkerCount, d);
            RememberPresets();
            foreach (string name in new[] { "WLANRadioStd", NameStrings.FilterType, NameStrings.UpperLimitA, NameStrings.LowerLimitA,
                NameStrings.UpperLimitB, NameStrings.LowerLimitB, NameStrings.XAutoScale_RfEnv, NameStrings.YAutoScale_RfEnv })
                ((IDataObject)d[name]).AfterValueChanged += (s, e) => Compute();
            Compute();
        }

        public SpectralFlatnessMarkerDataHandler MarkerDataHandler { get; private set; }

        public override void Preset() {
            base.Preset();
            Compute();
        }

        /// <summary>The highest subcarrier of the standard and the subcarrier spacing.</summary>
        private static int Edge(WLANRadioStandard std, out double spacing) {
            // The name without "802", so that the bandwidth numbers in it stand alone.
            string name = std.ToString().Replace("802", "");
            spacing = name.Contains("11p_10") ? 156.25e3 : name.Contains("11p_5") ? 78.125e3 : name.Contains("11ah") ? 31.25e3 : 312.5e3;
            if (name.Contains("160")) return 250;
            if (name.Contains("80")) return 122;
            if (name.Contains("40")) return 58;
            if (name.Contains("11ah_1")) return 13;
            if (name.Contains("11n") || name.Contains("11ac") || name.Contains("11ax") || name.Contains("11ah")) return 28;
            return 26;
        }

        private T Value<T>(string name) { return (T)((IDataObject)DataDictionary[name]).Value; }

        public void Compute() {
            IDataDictionary d = DataDictionary;
            WLANRadioStandard std = (WLANRadioStandard)((IEnumParameter)d["WLANRadioStd"]).Value;
            double spacing;
            int edge = Edge(std, out spacing);
            // The digital IF bandwidth: the occupied subcarriers and a quarter more.
            double bw = 1.25 * 2 * (edge + 1) * spacing;
            ((IFrequencyParameter)d[NameStrings.InfoBw]).Value = bw;
            bool gaussian = (Agilent.SA.MAC.PhysicsEnums.RBWType)((IEnumParameter)d[NameStrings.FilterType]).Value == Agilent.SA.MAC.PhysicsEnums.RBWType.Gaussian;
            int n = 2 * edge + 1, inner = (int)Math.Round(edge * 16.0 / 26);
            double[] level = new double[n];
            double mean = 0;
            for (int k = -edge; k <= edge; k++) {
                double x = 2 * k * spacing / bw;
                level[k + edge] = gaussian ? -10 * Math.Log10(Math.E) * Math.Log(2) * x * x : 0;
                if (k != 0) mean += level[k + edge] / (n - 1);
            }
            double upperA = Value<double>(NameStrings.UpperLimitA), lowerA = Value<double>(NameStrings.LowerLimitA);
            double upperB = Value<double>(NameStrings.UpperLimitB), lowerB = Value<double>(NameStrings.LowerLimitB);
            float[] flat = new float[n], upper = new float[n], lower = new float[n];
            double[] max = { double.MinValue, double.MinValue }, min = { double.MaxValue, double.MaxValue };
            int[] maxAt = new int[2], minAt = new int[2];
            double deviation = 0;
            for (int k = -edge; k <= edge; k++) {
                int s = Math.Abs(k) <= inner ? 0 : 1;
                // The DC subcarrier carries nothing: it reads as the mean of its neighbours.
                double v = k == 0 ? (level[edge - 1] + level[edge + 1]) / 2 - mean : level[k + edge] - mean;
                flat[k + edge] = (float)v;
                upper[k + edge] = (float)(s == 0 ? upperA : upperB);
                lower[k + edge] = (float)(s == 0 ? lowerA : lowerB);
                if (k == 0) continue;
                deviation = Math.Max(deviation, Math.Abs(v));
                if (v > max[s]) { max[s] = v; maxAt[s] = k; }
                if (v < min[s]) { min[s] = v; minAt[s] = k; }
            }
            bool pass = true;
            string[] sections = { "A", "B" };
            double[] uppers = { upperA, upperB }, lowers = { lowerA, lowerB };
            for (int s = 0; s < 2; s++) {
                string x = sections[s];
                ((IDoubleParameter)d["MaxValueInUpper" + x]).Value = max[s];
                ((IDoubleParameter)d["MaxDeltaToUpper" + x]).Value = max[s] - uppers[s];
                ((IIntParameter)d["MaxIndexInUpper" + x]).Value = maxAt[s];
                ((IBooleanParameter)d["Max" + x + "Pass"]).Value = max[s] <= uppers[s];
                ((IDoubleParameter)d["MinValueInLower" + x]).Value = min[s];
                ((IDoubleParameter)d["MinDeltaToLower" + x]).Value = min[s] - lowers[s];
                ((IIntParameter)d["MinIndexInLower" + x]).Value = minAt[s];
                ((IBooleanParameter)d["Min" + x + "Pass"]).Value = min[s] >= lowers[s];
                pass &= max[s] <= uppers[s] && min[s] >= lowers[s];
            }
            ((IDoubleParameter)d[NameStrings.MaxDeviation]).Value = deviation;
            ((IIntParameter)d[NameStrings.OFDMRaidoInfo]).Value = (int)std;
            ((IIntParameter)d[NameStrings.OFDMStdOut]).Value = (int)std;
            ((SAListParameter<float>)d[NameStrings.SpectralFlatnessResult]).Value = new SAListValue<float>(flat);
            ((SAListParameter<float>)d["UpperLimitTrace"]).Value = new SAListValue<float>(upper);
            ((SAListParameter<float>)d["LowerLimitTrace"]).Value = new SAListValue<float>(lower);
            if (Value<bool>(NameStrings.XAutoScale_RfEnv)) {
                ((IDoubleParameter)d[NameStrings.XRefLevel_RfEnv]).Value = -edge;
                ((IDoubleParameter)d[NameStrings.XScalePerDiv_RfEnv]).Value = edge / 5.0;
                ((IEnumParameter)d[NameStrings.XRefPosition_RfEnv]).Value = XRefPositionIQ.Left;
            }
            if (Value<bool>(NameStrings.YAutoScale_RfEnv)) {
                ((IRelativeAmplitudeParameter)d[NameStrings.YRefLevel_RfEnv]).Value = 0;
                ((IEnumParameter)d[NameStrings.YRefPosition_RfEnv]).Value = YRefPosition.ReferenceAtCenter;
            }
            ((IBooleanParameter)d[NameStrings.PassFail]).Value = pass;
            ((IBooleanParameter)d[NameStringDisplay.ResultUpdate]).Value = true;
        }
    }
}
