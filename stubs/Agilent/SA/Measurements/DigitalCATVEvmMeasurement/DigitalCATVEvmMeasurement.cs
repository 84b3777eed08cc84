// Stand-in for the host's digital cable EVM measurement: the DTMB one's demodulation, traces and markers, with the
// digital cable settings the presentation reads (demodulation, equalizer, decoding, the X and Y scales of each
// graph) and its results under the names the digital cable screen gives them: the measured and ideal points, the
// EVM, magnitude and phase error and MER of each symbol with their RMS and peak, the channel response, the bit errors.
using System;
using System.Collections;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using WindowPosition = Agilent.SA.Measurements.DTMBEvmMeasurement.WindowPosition;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement {
    public class DigitalCATVEvmMeasurement : DTMBEvmMeasurement.DTMBEvmMeasurement {
        public DigitalCATVEvmMeasurement() : base("Digital CATV EVM") {
            DataDictionary d = (DataDictionary)DataDictionary;
            GpsaParameters.Enum(d, "ViewSwitch", ViewType.Polar);
            GpsaParameters.Enum(d, "Radio Std", DigitalCATVModeParamStateFactory.enumRadioStd.enumRadioStd_DVBC_US);
            GpsaParameters.Enum(d, "Demod Type", DigitalCATVModeParamStateFactory.enumDemodType.Annex_A256QAM);
            GpsaParameters.Enum(d, "QuadViewFocusWindow", WindowPosition.First);
            GpsaParameters.Enum(d, "FreqResponseViewFocusWindow", WindowPosition.First);
            GpsaParameters.Enum(d, "VecConstln", WindowPosition.First);
            GpsaParameters.Enum(d, "BERCountType", BERCountType.BeforeRs);
            GpsaParameters.Enum(d, "EvmReferenceType", enumEVMRef.RMS);
            GpsaParameters.Enum(d, "SpectrumInversionType", enumSpectrum.normal);
            GpsaParameters.Enum(d, "InterleaverLevel", enumInterleaveLevel.Level1);
            GpsaParameters.Enum(d, "PayloadType", enumPayload.Data);
            GpsaParameters.Enum(d, "MeasFilterType", MeasFilterType.RootRaisedCosine);
            GpsaParameters.Enum(d, "RefFilterType", RefFilterType.RootRaisedCosine);
            foreach (string flag in new[] { "AntiAliasingFilteringFlag", "EqualizerFlag", "RRCFilterState" })
                GpsaParameters.Bool(d, flag, true);
            foreach (string flag in new[] { "DecodingFlag", "DecodingFlagRecord", "EqualizerHoldFlag", "EqualizerResetFlag", "LowSNRFlag" })
                GpsaParameters.Bool(d, flag, false);
            GpsaParameters.Double(d, "FilterAlpha", 0.12, 0.05, 1);
            GpsaParameters.Double(d, "EqualizerAdaptationConstant", 0.005, 1e-6, 1);
            GpsaParameters.Int(d, "EqualizerLength", 16, 1, 256);
            GpsaParameters.Double(d, "BitsCountBERTarget", 1e6, 1, 1e12);
            GpsaParameters.Int(d, "NumSymbols", 1000, 10, 100000);
            GpsaParameters.Int(d, "OutputPtsPerSymbol", 1, 1, 16);
            GpsaParameters.Freq(d, "Symbol Rate", 5.360537e6, 1e3, 10e6);
            // The error graphs by symbol: X reference, per division (symbols) and position; Y reference and per division.
            foreach (string g in new[] { "Evm", "Mag", "Phase" }) {
                GpsaParameters.Int(d, "XScaleRef" + g, 0, 0, 100000);
                GpsaParameters.Int(d, "XScaleDiv" + g, 100, 1, 100000);
                GpsaParameters.Enum(d, "XScaleRefPos" + g, XRefPosition.L0Div);
                GpsaParameters.Bool(d, "XScaleAuto" + g, true);
                GpsaParameters.Double(d, "YScaleRef" + g, g == "Evm" ? 10 : 5, -1000, 1000);
                GpsaParameters.Double(d, "YScaleDiv" + g, 1, 1e-6, 1000);
                GpsaParameters.Enum(d, "YScaleRefPos" + g, YRefPosition.L0Div);
                GpsaParameters.Bool(d, "YScaleAuto" + g, true);
            }
            GpsaParameters.Double(d, "YScaleRefMer", 60, -1000, 1000);
            GpsaParameters.Double(d, "YScaleDivMer", 6, 1e-3, 1000);
            // The channel response graphs against frequency: reference, per division and position of each axis.
            foreach (string g in new[] { "AmpVsFreq", "PhaseVsFreq", "GroupDelayVsFreq" }) {
                if (g == "GroupDelayVsFreq") {
                    GpsaParameters.Freq(d, "XScaleRef" + g, 0, -1e9, 1e9);
                    GpsaParameters.Freq(d, "XScaleDiv" + g, 536e3, 1, 1e9);
                    GpsaParameters.Double(d, "YScaleRef" + g, 0, -1, 1);
                    GpsaParameters.Double(d, "YScaleDiv" + g, 10e-9, 1e-12, 1);
                } else {
                    GpsaParameters.Freq(d, "XScaleRef" + g, -2.68e6, -1e9, 1e9);
                    GpsaParameters.Freq(d, "XScaleDiv" + g, 536e3, 1, 1e9);
                    if (g == "AmpVsFreq") {
                        GpsaParameters.Rel(d, "YScaleRef" + g, 0, -1000, 1000);
                        GpsaParameters.Rel(d, "YScaleDiv" + g, 1, 0.01, 100);
                    } else {
                        GpsaParameters.Double(d, "YScaleRef" + g, 0, -360, 360);
                        GpsaParameters.Double(d, "YScaleDiv" + g, 1, 1e-3, 360);
                    }
                }
                GpsaParameters.Enum(d, "XScaleRefPos" + g, Agilent.SA.Vsa.XRefPosition.Left);
                GpsaParameters.Enum(d, "YScaleRefPos" + g, YRefPosition.L5Div);
                GpsaParameters.Bool(d, "XScaleAuto" + g, true);
                GpsaParameters.Bool(d, "YScaleAuto" + g, true);
            }
            // The impulse response against time.
            GpsaParameters.Double(d, "XScaleRefCIRAmpVsTime", 0, -1, 1);
            GpsaParameters.Double(d, "XScaleWidthCIRAmpVsTime", 10e-6, 1e-9, 1);
            GpsaParameters.Enum(d, "XScaleRefPosCIRAmpVsTime", XRefPosition.LEFT);
            GpsaParameters.Rel(d, "YScaleRefCIRAmpVsTime", 0, -1000, 1000);
            GpsaParameters.Rel(d, "YScaleDivCIRAmpVsTime", 10, 0.01, 100);
            GpsaParameters.Enum(d, "YScaleRefPosCIRAmpVsTime", YRefPosition.Top);
            GpsaParameters.Bool(d, "XScaleAutoCIRAmpVsTime", true);
            GpsaParameters.Bool(d, "YScaleAutoCIRAmpVsTime", true);
            foreach (string trace in new[] { "ResIqMeasDataV", "ResIqRefMeasDataV", "ResEvmV", "ResMagErrV", "ResPhaseErrV", "ResMerV",
                "ResAmpVsFreqV", "ResPhaseVsFreqV", "ResGroupDelayVsFreqV", "ResChannelResponseV" })
                d[trace] = new SAListParameter<float>(trace);
            foreach (string result in new[] { "ResEvmRms", "ResEvmPk", "ResMagErrRms", "ResMagErrPk", "ResPhaseErrRms", "ResPhaseErrPk",
                "ResMerRms", "ResMerPk", "ResFreqErr", "ResClkErr", "ResIqOffset", "ResGainImb", "ResQuadErr", "ResSNR", "ResChannelPower" })
                GpsaParameters.Double(d, result, 0, -1e12, 1e12);
            foreach (string result in new[] { "ResEvmPkPos", "ResMagErrPkPos", "ResPhaseErrPkPos", "ResMerPkPos", "ResInterleaverControlWord" })
                GpsaParameters.Int(d, result, 0, 0, int.MaxValue);
            foreach (string result in new[] { "ResBitNumberBeforeRS", "ResBitErrCountBeforeRS", "ResBERBeforeRS", "ResBitNumberAfterRS",
                "ResBitErrCountAfterRS", "ResBERAfterRS", "ResPacketCountBeforeRS", "ResPacketErrCountAfterRS", "ResPacketErrorRatio" })
                GpsaParameters.Double(d, result, 0, 0, 1e15);
            d["PlatformDatabase"] = GpsaParameters.CreatePlatformDatabase();
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MarkerDataHandler.MARKER_NUM, typeof(MarkerTrace), MarkerTrace.PolarTrace);
            RememberPresets();
            MarkerDataHandler = new MarkerDataHandler(d);
            Measure();
            foreach (string setting in new[] { "NumSymbols", "EqualizerLength" })
                d.SafeGet<IIntParameter>(setting).AfterValueChanged += (s, e) => Measure();
        }

        /// <summary>The equalizer's 1024 frequency points (the carriers of the capture's blocks).</summary>
        protected override int CarrierCount { get { return ((DataDictionary)DataDictionary).Contains("NumSymbols") ? 1024 : Carriers; } }

        /// <summary>Blocks of 1024 symbols enough for the set number of symbols, of which the results take that number.</summary>
        protected override int SymbolCount {
            get { return ((DataDictionary)DataDictionary).Contains("NumSymbols") ? (DataDictionary.SafeGet<IIntParameter>("NumSymbols").Value + 1023) / 1024 : base.SymbolCount; }
        }

        /// <summary>Both demodulation types are 256QAM.</summary>
        protected override int ConstellationSide() {
            return 16;
        }

        /// <summary>
        /// Demodulates as the DTMB measurement does, then gives the digital cable names their results: each measured
        /// point's error against its ideal point (EVM, magnitude and phase), their RMS and peak, the MER and the
        /// channel response.
        /// </summary>
        public override void Measure() {
            base.Measure();
            IDataDictionary d = DataDictionary;
            if (!((DataDictionary)d).Contains("ResIqMeasDataV"))
                return;
            int n = Math.Min(d.SafeGet<IIntParameter>("NumSymbols").Value, IdealPoints.Length / 2);
            float[] iq = First(d.SafeGet<SAListParameter<float>>("ResIqMeas").Value, 2 * n), reference = First(IdealPoints, 2 * n);
            float[] evm = new float[n], mag = new float[n], phase = new float[n], mer = new float[n];
            double refPower = 0;
            for (int k = 0; k < n; k++)
                refPower += reference[2 * k] * reference[2 * k] + reference[2 * k + 1] * reference[2 * k + 1];
            double refRms = Math.Sqrt(refPower / Math.Max(n, 1));
            for (int k = 0; k < n; k++) {
                double mi = iq[2 * k], mq = iq[2 * k + 1], ri = reference[2 * k], rq = reference[2 * k + 1];
                double err = Math.Sqrt((mi - ri) * (mi - ri) + (mq - rq) * (mq - rq));
                evm[k] = (float)(100 * err / Math.Max(refRms, 1e-30));
                mag[k] = (float)(100 * (Math.Sqrt(mi * mi + mq * mq) - Math.Sqrt(ri * ri + rq * rq)) / Math.Max(refRms, 1e-30));
                double dp = (Math.Atan2(mq, mi) - Math.Atan2(rq, ri)) * 180 / Math.PI;
                phase[k] = (float)(dp > 180 ? dp - 360 : dp < -180 ? dp + 360 : dp);
                mer[k] = (float)(-20 * Math.Log10(Math.Max(evm[k] / 100, 1e-15)));
            }
            d.SafeGet<SAListParameter<float>>("ResIqMeasDataV").Value = iq;
            d.SafeGet<SAListParameter<float>>("ResIqRefMeasDataV").Value = reference;
            d.SafeGet<SAListParameter<float>>("ResEvmV").Value = evm;
            d.SafeGet<SAListParameter<float>>("ResMagErrV").Value = mag;
            d.SafeGet<SAListParameter<float>>("ResPhaseErrV").Value = phase;
            d.SafeGet<SAListParameter<float>>("ResMerV").Value = mer;
            // The equalizer's 1024 frequency points, as the amplitude and phase graphs draw them.
            d.SafeGet<SAListParameter<float>>("ResAmpVsFreqV").Value = First(d.SafeGet<SAListParameter<float>>("AmpvsCarrier").Value, 1024);
            d.SafeGet<SAListParameter<float>>("ResPhaseVsFreqV").Value = First(d.SafeGet<SAListParameter<float>>("PhasevsCarrier").Value, 1024);
            // The equalizer's impulse response, a tap a symbol over the view's axis (-(taps - 1) / 2 to (taps - 1) / 2 symbols).
            int taps = d.SafeGet<IIntParameter>("EqualizerLength").Value;
            d.SafeGet<SAListParameter<float>>("ResChannelResponseV").Value = ImpulseOnSamples((taps - 1) / 2 * 2 + 1);
            // The group delay between the equalizer's 1024 frequency points (1023 values, as the channel response's first 1024 points).
            float[] delay = d.SafeGet<SAListParameter<float>>("GDvsCarrier").Value ?? new float[0];
            Array.Resize(ref delay, Math.Min(delay.Length, 1023));
            d.SafeGet<SAListParameter<float>>("ResGroupDelayVsFreqV").Value = delay;
            Summarize(d, "Evm", evm, false);
            Summarize(d, "MagErr", mag, false);
            Summarize(d, "PhaseErr", phase, false);
            double evmRms = d.SafeGet<IDoubleParameter>("ResEvmRms").Value;
            d.SafeGet<IDoubleParameter>("ResMerRms").Value = -20 * Math.Log10(Math.Max(evmRms / 100, 1e-15));
            Summarize(d, "Mer", mer, true);
            d.SafeGet<IDoubleParameter>("ResMerRms").Value = -20 * Math.Log10(Math.Max(evmRms / 100, 1e-15));
            // The signal to noise ratio (the MER), the frequency and clock errors and the power of the polar summary.
            double[] summary = { Summary[1], Summary[4], Summary[5], Summary[6] };
            string[] names = { "ResSNR", "ResFreqErr", "ResClkErr", "ResChannelPower" };
            for (int k = 0; k < names.Length; k++) d.SafeGet<IDoubleParameter>(names[k]).Value = summary[k];
            CountBitErrors(d);
        }

        // The bit errors: a symbol whose hard decision misses its ideal point's is one bit wrong; the Reed-Solomon
        // code corrects up to 8 wrong bytes (symbols here) in each 188 byte packet, and a packet with more stays wrong.
        private void CountBitErrors(IDataDictionary d) {
            float[] iq = d.SafeGet<SAListParameter<float>>("ResIqMeasDataV").Value, ideal = d.SafeGet<SAListParameter<float>>("ResIqRefMeasDataV").Value;
            int symbols = Math.Min(iq.Length, ideal.Length) / 2;
            int bits = (int)Math.Round(Math.Log(Math.Max(2, (d.SafeGet<SAListParameter<float>>("ConstelRef").Value ?? new float[0]).Length / 2), 2));
            const int PacketBits = 188 * 8, Correctable = 8;
            int perPacket = Math.Max(1, PacketBits / bits), packets = 0, packetErrors = 0, errors = 0, errorsAfter = 0;
            for (int first = 0; first < symbols; first += perPacket, packets++) {
                int wrong = 0;
                for (int k = first; k < Math.Min(symbols, first + perPacket); k++)
                    if (Nearest(iq[2 * k], iq[2 * k + 1]) != Nearest(ideal[2 * k], ideal[2 * k + 1])) wrong++;
                errors += wrong;
                if (wrong > Correctable) { packetErrors++; errorsAfter += wrong; }
            }
            double total = (double)symbols * bits;
            d.SafeGet<IDoubleParameter>("ResBitNumberBeforeRS").Value = total;
            d.SafeGet<IDoubleParameter>("ResBitErrCountBeforeRS").Value = errors;
            d.SafeGet<IDoubleParameter>("ResBERBeforeRS").Value = total > 0 ? errors / total : 0;
            d.SafeGet<IDoubleParameter>("ResBitNumberAfterRS").Value = total;
            d.SafeGet<IDoubleParameter>("ResBitErrCountAfterRS").Value = errorsAfter;
            d.SafeGet<IDoubleParameter>("ResBERAfterRS").Value = total > 0 ? errorsAfter / total : 0;
            d.SafeGet<IDoubleParameter>("ResPacketCountBeforeRS").Value = packets;
            d.SafeGet<IDoubleParameter>("ResPacketErrCountAfterRS").Value = packetErrors;
            d.SafeGet<IDoubleParameter>("ResPacketErrorRatio").Value = packets > 0 ? (double)packetErrors / packets : 0;
        }

        // The RMS of the values and the peak (the largest magnitude, or for the MER the lowest) with its symbol.
        private static float[] First(float[] values, int count) {
            float[] first = new float[Math.Min(count, values == null ? 0 : values.Length)];
            if (first.Length > 0) Array.Copy(values, first, first.Length);
            return first;
        }

        private static void Summarize(IDataDictionary d, string name, float[] values, bool lowest) {
            double sum = 0;
            int peak = 0;
            for (int k = 0; k < values.Length; k++) {
                sum += values[k] * values[k];
                if (lowest ? values[k] < values[peak] : Math.Abs(values[k]) > Math.Abs(values[peak])) peak = k;
            }
            d.SafeGet<IDoubleParameter>("Res" + name + "Rms").Value = Math.Sqrt(sum / Math.Max(values.Length, 1));
            d.SafeGet<IDoubleParameter>("Res" + name + "Pk").Value = values.Length > 0 ? values[peak] : 0;
            d.SafeGet<IIntParameter>("Res" + name + "PkPos").Value = peak;
        }

        public override void AbortAndRestart() {
            Measure();
        }

        public new MarkerDataHandler MarkerDataHandler { get; private set; }
    }
}
