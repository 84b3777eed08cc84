// Stand-in for the host's ISDB-T EVM measurement: the DTMB one's demodulation, traces and markers, with the ISDB-T
// settings the presentation reads (radio standard, mode, guard interval, layers A to C with their segments and
// modulations, super segments, TMCC decoding, normalize, X and Y scales) under the ISDB-T mode's dictionary, and its
// results: the EVM and MER of the data, pilot, TMCC and AC carriers, by layer, segment and super segment, and the
// TMCC and transmission configuration decoded from the layer settings.
using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Std = Agilent.SA.Measurements.ISDBTModeParamStateFactory;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement {
    public class ISDBTEvmMeasurement : DTMBEvmMeasurement.DTMBEvmMeasurement {
        /// <summary>A super segment's kind: one of more segments (with layers), or within one segment.</summary>
        public enum SuperSegType {
            OnePlus,
            Within1Seg,
        }

        /// <summary>Segments of an ISDB-T channel.</summary>
        public const int Segments = 13;

        public ISDBTEvmMeasurement() : base("ISDB-T EVM") {
            DataDictionary d = (DataDictionary)DataDictionary;
            d.Parent = new DataDictionary("ISDBT");
            GpsaParameters.Enum(d, "Radio Std", Std.enumRadioStd.ISDBT);
            GpsaParameters.Enum(d, "Radio BW", Std.enumRadioBW.BW6MHz);
            GpsaParameters.Enum(d, "Mode", IsdbtEvmMode.Mode3);
            GpsaParameters.Enum(d, "FFT Size", FFTEnum.Size8192);
            GpsaParameters.Enum(d, "GI", Std.enumGI.GI1_8);
            GpsaParameters.Enum(d, "FFTStartPos", FFTStartPosEnum.CpPosition4_of_8);
            GpsaParameters.Enum(d, "MirrorSpectrum", SpectrumEnum.Normal);
            GpsaParameters.Enum(d, "DispViewType", ViewType.IQPolar);
            GpsaParameters.Enum(d, "XScaleType", XScaleType.SubCarrier);
            GpsaParameters.Enum(d, "YScaleType", ScaleType.Log);
            GpsaParameters.Enum(d, "XScaleTypeForCirView", XScaleTypeForCIR.Time);
            GpsaParameters.Enum(d, "LayerIndex", LayerEnum.ALL);
            GpsaParameters.Enum(d, "LayerSegSelect", LayerSegEnum.All);
            GpsaParameters.Enum(d, "AdjustNormalizeAmptdYAxisFlag", AdjustNormalizeYRefValueEnum.Hide);
            d["Y Axis Unit"] = new AmplitudeUnitParameter("Y Axis Unit", AntennaAmplitudeUnit.DBm);
            d["Impedance"] = new ImpedanceParameter("Impedance", 50, 50, 75);
            // The log traces' Y scales are relative amplitudes (the amplitude axis adapter reads them so).
            foreach (string trace in new[] { "LogAMPVsSubcarr", "LogMERVsSubcarr", "LogAMPVsTime", "LogSpectrum" }) {
                GpsaParameters.Rel(d, "YRefValue" + trace, 10, -1000, 1000);
                GpsaParameters.Rel(d, "YScaleDiv" + trace, 10, 0.01, 100);
            }
            // The layers: segments and modulation of A, B and C (ISDB-T and ISDB-Tsb).
            int[] counts = { 1, 12, 0 };
            Std.enumModType[] mods = { Std.enumModType.QPSK, Std.enumModType.QAM64, Std.enumModType.QAM16 };
            for (int l = 0; l < 3; l++) {
                string layer = "Layer " + (char)('A' + l);
                GpsaParameters.Int(d, layer + " Segment Count", counts[l], 0, Segments);
                GpsaParameters.Enum(d, layer + " Mod Type", mods[l]);
                GpsaParameters.Int(d, layer + " Segment Count Tsb", l == 0 ? 1 : 0, 0, 3);
                if (l < 2) GpsaParameters.Enum(d, layer + " Mod Type Tsb", mods[l]);
            }
            GpsaParameters.Int(d, "Segment Num", Segments, 1, 33);
            GpsaParameters.Int(d, "SuperSeg Num", 1, 1, 33);
            GpsaParameters.Int(d, "SuperSegIndex", 0, 0, 32);
            GpsaParameters.Int(d, "TmmConfigSuperSegIndex", 0, 0, 32);
            GpsaParameters.Int(d, "SegIndex", 0, 0, 32);
            GpsaParameters.Int(d, "NormalizeRefPosition", 5, 0, 10);
            GpsaParameters.Rel(d, "NormalizeRefLevel", 0, -100, 100);
            GpsaParameters.Double(d, "NormalizeYRefValueReg", 0, -1000, 1000);
            GpsaParameters.Double(d, "Aperture", 16, 1, 1000);
            GpsaParameters.Freq(d, "ClockRate", 512e6 / 63, 1e6, 100e6);
            foreach (string flag in new[] { "BlindEqualizationFlag", "ClockRateeState", "TMCCState", "DecodingStateAutoStart", "AutoDetectFlag",
                "NormalizeState", "RefTraceDisplay", "PartialReception", "Bar Graph On" })
                GpsaParameters.Bool(d, flag, flag == "ClockRateeState");
            // The X and Y scales the impulse response adds to the DTMB ones.
            GpsaParameters.Enum(d, "XRefPositionAmpVsTime", XRefPosition.Left);
            GpsaParameters.Time(d, "XRefValueAmpVsTime", 0, -1, 1);
            GpsaParameters.Time(d, "XScaleDivAmpVsTime", 12.6e-6, 1e-9, 1);
            GpsaParameters.Bool(d, "XAutoScalingAmpVsTime", true);
            GpsaParameters.Double(d, "XRefValueAmpVsDistance", 0, -1e6, 1e6);
            GpsaParameters.Double(d, "XScaleDivAmpVsDistance", 3780, 1, 1e6);
            foreach (string result in new[] { "EVM", "MER", "MERvsData", "MERvsPilot", "MERvsAC1", "MERvsTMCC", "EVMvsData", "EVMvsPilot",
                "EVMvsAC1", "EVMvsTMCC", "EVMpk", "MERpk", "PkToPkAmptdVsFreq", "PkToPkPhaseVsFreq", "PkToPkGroupDelayVsFreq" })
                GpsaParameters.Double(d, result, 0, -1e12, 1e12);
            GpsaParameters.Int(d, "EVMpkPos", 0, 0, int.MaxValue);
            GpsaParameters.Int(d, "MERpkPos", 0, 0, int.MaxValue);
            GpsaParameters.Str(d, "InfoTypeBits", "");
            foreach (string trace in new[] { "IqMeas", "IqRef", "IqAllRef", "ResIqMeasData", "ChanelAmpResponse", "RefCFRTraceStore", "SegConfigV", "SegRefLen",
                "MERvsLayer", "MERvsSegment", "MERvsSuperSegment", "PEvsLayer", "PEvsSegment", "PEvsSuperSegment", "PkMERvsLayer", "PkMERvsSegment",
                "PkMERvsSuperSegment", "MagEvsLayer", "MagEvsSegment", "MagEvsSuperSegment", "PkMagEvsLayer", "PkMagEvsSegment", "PkMagEvsSuperSegment", "PkPEvsLayer", "PkPEvsSegment", "PkPEvsSuperSegment",
                "Vector-Center Frequency Difference" })
                d[trace] = new SAListParameter<float>(trace);
            foreach (string list in new[] { "Modulation Per Seg", "Modulation Per Layer", "SuperSeg Type", "Vector-Center SubChannel", "Vector-Seg Num Per Layer", "Vector-Seg Num Per SuperSeg" })
                d[list] = new SAListParameter<int>(list);
            d["Vector-Partial Reception"] = new SAListParameter<bool>("Vector-Partial Reception");
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MarkerDataHandler.MARKER_NUM, typeof(MarkerTrace), MarkerTrace.Constellation);
            RememberPresets();
            MarkerDataHandler = new MarkerDataHandler(d);
            Measure();
            foreach (string setting in new[] { "Radio Std", "Mode", "FFT Size", "GI", "Layer A Segment Count", "Layer B Segment Count", "Layer C Segment Count",
                "Layer A Mod Type", "Layer B Mod Type", "Layer C Mod Type", "PartialReception", "Layer A Segment Count Tsb", "Layer B Segment Count Tsb",
                "Layer C Segment Count Tsb", "Layer A Mod Type Tsb", "Layer B Mod Type Tsb" })
                ((IParameter)d[setting]).AfterValueChanged += (s, e) => Measure();
        }

        public AutoDetectProgress AutoDetectProgressDialog { get; set; }

        // The layers' segment counts and modulations as set (ISDB-Tsb reads its own, layer C keeps the ISDB-T modulation), and
        // the channel's segments: ISDB-Tsb's layers' (1 or 3), ISDB-T's 13.
        private int Layers(out int[] counts, out int[] mods) {
            IDataDictionary d = DataDictionary;
            bool tsb = d.SafeGet<IEnumParameter>("Radio Std").Value.Equals(Std.enumRadioStd.TSB);
            counts = new int[3];
            mods = new int[3];
            for (int l = 0; l < 3; l++) {
                string layer = "Layer " + (char)('A' + l);
                counts[l] = d.SafeGet<IIntParameter>(layer + " Segment Count" + (tsb ? " Tsb" : "")).Value;
                mods[l] = (int)d.SafeGet<IEnumParameter>(layer + " Mod Type" + (tsb && l < 2 ? " Tsb" : "")).Value;
            }
            return tsb ? Math.Max(1, counts[0] + counts[1] + counts[2]) : Segments;
        }

        /// <summary>The carriers of a symbol: each segment's in the mode (108, 216 or 432), and the last continual pilot.</summary>
        protected override int CarrierCount {
            get {
                if (!((DataDictionary)DataDictionary).Contains("Layer C Mod Type")) return Carriers;
                int[] counts, mods;
                return Layers(out counts, out mods) * (108 << ((int)DataDictionary.SafeGet<IEnumParameter>("Mode").Value - 1)) + 1;
            }
        }

        // Each segment's modulation (its layer's) and carriers, while a measurement runs.
        private int[] _segmentMods;
        private int _segmentCarriers;

        /// <summary>Each segment's carriers carry its layer's modulation (the last continual pilot the last segment's).</summary>
        protected override int ConstellationSide(int carrier) {
            if (_segmentMods == null) return base.ConstellationSide(carrier);
            int mod = _segmentMods[Math.Min(_segmentMods.Length - 1, carrier / _segmentCarriers)];
            return mod == (int)Std.enumModType.QAM64 ? 8 : mod == (int)Std.enumModType.QAM16 ? 4 : 2;
        }

        /// <summary>
        /// Demodulates as the DTMB measurement does, then gives the ISDB-T names their results: the points, the EVM and MER of
        /// each carrier kind, the MER and errors of each layer, segment and super segment, and the configuration decoded
        /// from the layer settings (TMCC current and next, the segments' modulation and the super segments).
        /// </summary>
        public override void Measure() {
            IDataDictionary d = DataDictionary;
            if (((DataDictionary)d).Contains("IqMeas")) {
                int[] layerCounts, layerMods;
                _segmentMods = new int[Layers(out layerCounts, out layerMods)];
                _segmentCarriers = Math.Max(1, CarrierCount / _segmentMods.Length);
                for (int s = 0, layer = 0, used = 0; s < _segmentMods.Length; s++, used++) {
                    while (layer < 2 && used >= layerCounts[layer]) { layer++; used = 0; }
                    _segmentMods[s] = layerMods[layer];
                }
            }
            base.Measure();
            _segmentMods = null;
            if (!((DataDictionary)d).Contains("IqMeas"))
                return;
            float[] mer = List("MERvsCarrier"), evms = List("EVMvsCarrier"), amp = List("AmpvsCarrier");
            SetList("IqMeas", List("ResIqMeas"));
            SetList("ResIqMeasData", List("ResIqMeas"));
            SetList("IqRef", ReferenceStates());
            SetList("IqAllRef", IdealPoints);
            SetList("ChanelAmpResponse", ImpulseOnSamples(2048 << (int)d.SafeGet<IEnumParameter>("FFT Size").Value));
            double evm = d.SafeGet<IDoubleParameter>("dtmbEVM").Value, merAll = -20 * Math.Log10(Math.Max(evm / 100, 1e-15));
            foreach (string kind in new[] { "", "vsData", "vsPilot", "vsAC1", "vsTMCC" }) {
                d.SafeGet<IDoubleParameter>("EVM" + kind).Value = evm;
                d.SafeGet<IDoubleParameter>("MER" + kind).Value = merAll;
            }
            int worstEvm = 0, worstMer = 0;
            for (int c = 1; c < evms.Length; c++) {
                if (evms[c] > evms[worstEvm]) worstEvm = c;
                if (mer[c] < mer[worstMer]) worstMer = c;
            }
            d.SafeGet<IDoubleParameter>("EVMpk").Value = evms.Length > 0 ? evms[worstEvm] : 0;
            d.SafeGet<IIntParameter>("EVMpkPos").Value = worstEvm;
            d.SafeGet<IDoubleParameter>("MERpk").Value = mer.Length > 0 ? mer[worstMer] : 0;
            d.SafeGet<IIntParameter>("MERpkPos").Value = worstMer;
            d.SafeGet<IDoubleParameter>("PkToPkAmptdVsFreq").Value = Spread(amp);
            d.SafeGet<IDoubleParameter>("PkToPkPhaseVsFreq").Value = Spread(List("PhasevsCarrier"));
            d.SafeGet<IDoubleParameter>("PkToPkGroupDelayVsFreq").Value = Spread(List("GDvsCarrier"));
            Summarize("", "FrequencyError", "ClockError");
            NameImbalance("AIdB", "QE", null);
            // Every subcarrier carries data here (as EVMvsData): the data points' errors are the signal's.
            foreach (string[] n in new[] { new[] { "DataMERpk", "MERpk" }, new[] { "DataEVMpk", "EVMpk" }, new[] { "DataMagE", "MagErms" },
                new[] { "DataMagEpk", "MagEpk" }, new[] { "DataPhaseE", "PErms" }, new[] { "DataPhaseEpk", "PEpk" } })
                Result(d, n[0], d.SafeGet<IDoubleParameter>(n[1]).Value);
            // The segments: each takes its share of the subcarriers; the layers hold their counts of segments in turn.
            // ISDB-Tsb reads its own layer settings (layer C keeps the ISDB-T modulation), and its channel is those layers'
            // segments (1 or 3); ISDB-T's is 13.
            int[] counts, mods;
            int segments = Layers(out counts, out mods);
            d.SafeGet<IIntParameter>("Segment Num").Value = segments;
            int perSeg = Math.Max(1, mer.Length / segments);
            float[] segMer = new float[segments], segPk = new float[segments], segMag = new float[segments], segPhase = new float[segments], segMagRms = new float[segments], segPhaseRms = new float[segments];
            int[] segMod = new int[segments];
            float[] segConfig = new float[4 * segments];
            for (int s = 0, layer = 0, used = 0; s < segments; s++) {
                while (layer < 2 && used >= counts[layer]) { layer++; used = 0; }
                used++;
                segMod[s] = mods[layer];
                // The segment's configuration, four entries a segment: its layer (1 for A to 3 for C) and modulation first.
                segConfig[4 * s] = layer + 1;
                segConfig[4 * s + 1] = mods[layer];
                double sum = 0, squares = 0; float low = float.MaxValue, high = 0;
                for (int c = s * perSeg; c < (s + 1) * perSeg && c < mer.Length; c++) {
                    sum += mer[c]; low = Math.Min(low, mer[c]); high = Math.Max(high, evms[c]); squares += evms[c] * evms[c];
                }
                segMagRms[s] = (float)Math.Sqrt(squares / perSeg / 2);
                segPhaseRms[s] = (float)(Math.Asin(Math.Min(1, segMagRms[s] / 100.0)) * 180 / Math.PI);
                segMer[s] = (float)(sum / perSeg);
                segPk[s] = low;
                segMag[s] = high / (float)Math.Sqrt(2);
                segPhase[s] = (float)(Math.Asin(Math.Min(1, high / 100.0)) * 180 / Math.PI);
            }
            float[] layerMer = new float[3], layerPk = new float[3], layerMag = new float[3], layerPhase = new float[3], layerMagRms = new float[3], layerPhaseRms = new float[3];
            for (int l = 0, first = 0; l < 3; first += counts[l], l++) {
                layerPk[l] = float.MaxValue;
                for (int s = first; s < first + counts[l] && s < segments; s++) {
                    layerMer[l] += segMer[s] / counts[l];
                    layerMagRms[l] = (float)Math.Sqrt(layerMagRms[l] * layerMagRms[l] + segMagRms[s] * segMagRms[s] / counts[l]);
                    layerPhaseRms[l] = (float)Math.Sqrt(layerPhaseRms[l] * layerPhaseRms[l] + segPhaseRms[s] * segPhaseRms[s] / counts[l]);
                    layerPk[l] = Math.Min(layerPk[l], segPk[s]);
                    layerMag[l] = Math.Max(layerMag[l], segMag[s]);
                    layerPhase[l] = Math.Max(layerPhase[l], segPhase[s]);
                }
                // A layer with no segment has no result.
                if (counts[l] == 0) layerMer[l] = layerPk[l] = layerMag[l] = layerPhase[l] = layerMagRms[l] = layerPhaseRms[l] = float.NaN;
            }
            SetList("MERvsSegment", segMer); SetList("PkMERvsSegment", segPk); SetList("PkMagEvsSegment", segMag); SetList("PkPEvsSegment", segPhase); SetList("PEvsSegment", segPhaseRms);
            SetList("MagEvsSegment", segMagRms); SetList("MagEvsLayer", layerMagRms);
            SetList("MagEvsSuperSegment", new[] { (float)d.SafeGet<IDoubleParameter>("MagErms").Value });
            SetList("MERvsLayer", layerMer); SetList("PkMERvsLayer", layerPk); SetList("PkMagEvsLayer", layerMag); SetList("PkPEvsLayer", layerPhase); SetList("PEvsLayer", layerPhaseRms);
            // One super segment: the whole channel, of layers A to C.
            SetList("MERvsSuperSegment", new[] { (float)merAll }); SetList("PkMERvsSuperSegment", new[] { mer.Length > 0 ? mer[worstMer] : 0f });
            SetList("PkMagEvsSuperSegment", new[] { Max(segMag) }); SetList("PkPEvsSuperSegment", new[] { Max(segPhase) }); SetList("PEvsSuperSegment", new[] { (float)d.SafeGet<IDoubleParameter>("PErms").Value });
            d.SafeGet<SAListParameter<int>>("Modulation Per Seg").Value = segMod;
            d.SafeGet<SAListParameter<int>>("Modulation Per Layer").Value = mods;
            SetList("SegConfigV", segConfig);
            d.SafeGet<SAListParameter<int>>("SuperSeg Type").Value = new[] { (int)SuperSegType.OnePlus };
            d.SafeGet<SAListParameter<int>>("Vector-Seg Num Per SuperSeg").Value = new[] { segments };
            d.SafeGet<SAListParameter<int>>("Vector-Seg Num Per Layer").Value = counts;
            d.SafeGet<SAListParameter<int>>("Vector-Center SubChannel").Value = new[] { 22 };
            d.SafeGet<SAListParameter<bool>>("Vector-Partial Reception").Value = new[] { d.SafeGet<IBooleanParameter>("PartialReception").Value };
            d.SafeGet<SAListParameter<float>>("Vector-Center Frequency Difference").Value = new[] { 0f };
            d.SafeGet<IIntParameter>("SuperSeg Num").Value = 1;
            // The TMCC decoding: the current and next configuration are the layers as set.
            for (int l = 0; l < 3; l++) {
                string layer = "L" + (char)('A' + l);
                string mod = counts[l] == 0 ? "--" : ((Std.enumModType)mods[l]).ToString();
                foreach (string when in new[] { "Current", "Next" }) {
                    Text(layer + "ModScheme" + when, mod);
                    Text(layer + "CodeRate" + when, counts[l] == 0 ? "--" : "3/4");
                    Text(layer + "InterleavingLen" + when, counts[l] == 0 ? "--" : "2");
                }
                Text(layer + "SegsCurr", counts[l].ToString());
                Text(layer + "SegsNext", counts[l].ToString());
            }
            Text("PartialReceptionCurrent", d.SafeGet<IBooleanParameter>("PartialReception").Value ? "On" : "Off");
            Text("PartialReceptionNext", d.SafeGet<IBooleanParameter>("PartialReception").Value ? "On" : "Off");
            Text("SystemID", d.SafeGet<IEnumParameter>("Radio Std").Value.ToString());
            Text("Guard Interval", "1/" + (int)d.SafeGet<IEnumParameter>("GI").Value);
            Text("SegNumTmm", segments.ToString());
            // The transmission parameters switch counts down from 15 ahead of a change: the next configuration is the
            // current one, so it stays at 15; no emergency alarm starts (the AC's start flag below); the phase correction
            // of connected transmission is unused (all ones) but for ISDB-Tsb.
            bool same = true;
            for (int l = 0; l < 3; l++) {
                string layer = "L" + (char)('A' + l);
                foreach (string field in new[] { "ModScheme", "CodeRate", "InterleavingLen" })
                    same &= d.SafeGet<IStringParameter>(layer + field + "Current").Value == d.SafeGet<IStringParameter>(layer + field + "Next").Value;
            }
            Text("Indicator_TransParaSwitch", same ? "1111" : "1110");
            DecodeAc(List("ResIqMeas"));
            Text("StartupControl", d.SafeGet<IStringParameter>("StartStopFlagBits").Value == "00" ? "On" : "Off");
            Text("PhaseCorrection", d.SafeGet<IEnumParameter>("Radio Std").Value.Equals(Std.enumRadioStd.TSB) ? "000" : "111");
        }

        // The AC (auxiliary channel) decoding: 204 bits, B0 the reference, each bit the sign of the I of an AC cell's
        // measured point, the cells spread evenly over the capture; each field's bits and its value as a number, the
        // detailed emergency information (B56 on) when the info type bit is 1, else the area information.
        private void DecodeAc(float[] iq) {
            int cells = iq.Length / 2, step = Math.Max(1, cells / 204);
            char[] bits = new char[204];
            for (int k = 0; k < bits.Length; k++) bits[k] = k * step < cells && iq[2 * k * step] >= 0 ? '1' : '0';
            string all = new string(bits);
            Func<int, int, string> field = (from, to) => all.Substring(from, to - from + 1);
            Text("ACBits1to64", field(1, 64)); Text("ACBits65to128", field(65, 128)); Text("ACBits129to192", field(129, 192)); Text("ACBits193to203", field(193, 203));
            string[][] fields = { new[] { "SignalType", "1", "3" }, new[] { "StartStopFlag", "17", "18" }, new[] { "UpdateFlag", "19", "20" },
                new[] { "Identification", "21", "23" }, new[] { "InfoType", "55", "55" }, new[] { "EarthquakeInfoNum", "56", "56" },
                new[] { "EarthquakeInfoID", "57", "57" }, new[] { "AlarmID", "58", "66" }, new[] { "AlarmState", "67", "67" },
                new[] { "EarthquakeDepth", "91", "100" }, new[] { "OccurTime", "101", "110" } };
            foreach (string[] f in fields) {
                string value = field(int.Parse(f[1]), int.Parse(f[2]));
                Text(f[0] + "Bits", value);
                Text(f[0] == "EarthquakeInfoID" ? "EarthquakeInfoIdentification" : f[0] == "AlarmID" ? "AlarmIdentification" : f[0], Convert.ToInt64(value, 2).ToString());
            }
            Text("CurrTime", Convert.ToInt64(field(24, 54), 2).ToString());
            Text("Position", Convert.ToInt64(field(68, 90), 2).ToString());
            Text("AreaInfo", "0x" + Convert.ToInt64(field(56, 111), 2).ToString("X"));
        }

        /// <summary>Copies the measured channel amplitude response into the normalize reference trace.</summary>
        public void DoCopyTrace() {
            SetList("RefCFRTraceStore", List("AmpvsCarrier"));
        }

        private float[] List(string name) {
            return (float[])DataDictionary.SafeGet<SAListParameter<float>>(name).Value ?? new float[0];
        }

        // The ideal states of every ISDB-T modulation, I and Q in turn, in the order the views read them: the pilots'
        // BPSK (+-4/3), then QPSK, 16QAM and 64QAM, each at unit mean power.
        private static float[] ReferenceStates() {
            List<float> states = new List<float> { 4f / 3, 0, -4f / 3, 0 };
            foreach (int side in new[] { 2, 4, 8 }) {
                float scale = (float)Math.Sqrt(1.5 / (side * side - 1));
                for (int q = 0; q < side; q++)
                    for (int i = 0; i < side; i++) { states.Add((2 * i - side + 1) * scale); states.Add((2 * q - side + 1) * scale); }
            }
            return states.ToArray();
        }

        private void SetList(string name, float[] values) {
            DataDictionary.SafeGet<SAListParameter<float>>(name).Value = values;
        }

        private void Text(string name, string value) {
            DataDictionary d = (DataDictionary)DataDictionary;
            if (!d.Contains(name)) GpsaParameters.Str(d, name, value);
            else d.SafeGet<IStringParameter>(name).Value = value;
        }

        private static float Max(float[] values) {
            float max = 0;
            foreach (float v in values) max = Math.Max(max, v);
            return max;
        }

        private static double Spread(float[] values) {
            if (values == null || values.Length == 0) return 0;
            float min = float.MaxValue, max = float.MinValue;
            foreach (float v in values) { min = Math.Min(min, v); max = Math.Max(max, v); }
            return max - min;
        }

        public override void AbortAndRestart() {
            Measure();
        }

        public new MarkerDataHandler MarkerDataHandler { get; private set; }
    }
}
