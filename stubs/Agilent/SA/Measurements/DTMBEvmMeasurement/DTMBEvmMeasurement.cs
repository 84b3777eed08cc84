// Stand-in for the host's DTMB EVM measurement: its data dictionary holds the settings the presentation's
// DTMB panels read (averaging, demodulation setup, the shown view and window, the X and Y scale of each
// trace), under the DTMB mode's dictionary.
using System;
using System.Linq;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement {
    /// <summary>A window of a multi-window view, by its position (first = 0).</summary>
    public enum WindowPosition {
        First,
        Second,
        Third,
        Fourth,
    }

    public class DTMBEvmMeasurement : MeasurementBase {
        public DTMBEvmMeasurement() : this("DTMB EVM") {
        }

        /// <summary>A measurement of this kind under another name (the other digital video EVM measurements build on it).</summary>
        protected DTMBEvmMeasurement(string name) : base(name) {
            DataDictionary d = (DataDictionary)DataDictionary;
            d.Parent = new DataDictionary("DTMB");
            GpsaParameters.Bool(d, "Average State", true);
            GpsaParameters.Int(d, "Average Number", 10, 1, 10000);
            GpsaParameters.Enum(d, "Average Mode", ExpRepeatParameter.ExpRepeat.Repeat);
            GpsaParameters.Enum(d, "Mode", DTMBModeParamStateFactory.enumMode.DTMB);
            GpsaParameters.Enum(d, "Header Type", DTMBModeParamStateFactory.enumHeaderType.C420);
            GpsaParameters.Enum(d, "EVMRef", EVMRefEnum.RMS);
            GpsaParameters.Enum(d, "SIRef", EVMRefEnum.RMS);
            GpsaParameters.Enum(d, "Accuracy", AccuracyEnum.Normal);
            GpsaParameters.Int(d, "Phase Noise Opt", 0, 0, 2);
            GpsaParameters.Int(d, "NumDemodSymbols", 10, 1, 200);
            foreach (string flag in new[] { "MERLimitState", "EqualizationFlag", "PNPhaseChangeFlag", "SymbolRateState",
                "OutofBandFilteringFlag", "MirrorSpecFlag", "IFGainAuto", "IFGain" })
                GpsaParameters.Bool(d, flag, flag == "EqualizationFlag" || flag == "IFGainAuto");
            GpsaParameters.Enum(d, "DispViewType", ViewType.EVM);
            // The window of each multi-window view that has the focus, by position (the views read it as their own window enum).
            GpsaParameters.Enum(d, "WindowFocus_IQ", WindowPosition.First);
            GpsaParameters.Enum(d, "WindowFocus_FR", WindowPosition.First);
            GpsaParameters.Enum(d, "WindowFocus_SF", WindowPosition.First);
            GpsaParameters.Enum(d, "XScaleType", XScaleType.SubCarr);
            GpsaParameters.Enum(d, "YScaleType", ScaleType.Log);
            GpsaParameters.Int(d, "SelectedMarker", 1, 1, 12);
            // The X scale of each trace: reference value, per division, reference position, auto scaling.
            foreach (string trace in new[] { "AmpVsSubcarr", "MERVsSubcarr", "PhaseVsSubcarr", "GDVsSubcarr" }) {
                GpsaParameters.Double(d, "XRefValue" + trace, 0, -10000, 10000);
                GpsaParameters.Double(d, "XScaleDiv" + trace, 378, 1, 10000);
                GpsaParameters.Enum(d, "XRefPosition" + trace, XRefPosition.Left);
                GpsaParameters.Bool(d, "XAutoScaling" + trace, true);
            }
            GpsaParameters.Freq(d, "XRefValueMERVsFreq", -3.78e6, -1e9, 1e9);
            GpsaParameters.Freq(d, "XScaleDivMERVsFreq", 756e3, 1, 1e9);
            GpsaParameters.Freq(d, "XRefValueSpectrum", -4e6, -1e9, 1e9);
            GpsaParameters.Freq(d, "XScaleDivSpectrum", 800e3, 1, 1e9);
            GpsaParameters.Enum(d, "XRefPositionSpectrum", XRefPosition.Left);
            GpsaParameters.Bool(d, "XAutoScalingSpectrum", true);
            GpsaParameters.Time(d, "XRefValueErrVsTime", 0, -1, 1);
            GpsaParameters.Time(d, "XScaleDivErrVsTime", 5.55e-6, 1e-9, 1);
            GpsaParameters.Enum(d, "XRefPositionErrVsTime", XRefPosition.Left);
            GpsaParameters.Bool(d, "XAutoScalingErrVsTime", true);
            // The Y scale of each trace.
            foreach (string trace in new[] { "LogAMPVsSubcarr", "LogMERVsSubcarr", "LinEVMVsSubcarr", "LinPhaseVsSubcarr",
                "LinGDVsSubcarr", "LogAMPVsTime", "LogSpectrum" }) {
                GpsaParameters.Double(d, "YRefValue" + trace, trace.StartsWith("Lin") ? 0 : 10, -1000, 1000);
                GpsaParameters.Double(d, "YScaleDiv" + trace, 10, 0.01, 100);
                GpsaParameters.Enum(d, "YRefPosition" + trace, YRefPosition.Top);
                GpsaParameters.Bool(d, "YAutoScaling" + trace, true);
            }
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", 12, typeof(MarkerTrace), MarkerTrace.IqPolarTrace);
            // The markers: state (on while its type is not off), type, X, trace index, values and reference.
            BooleanParameterArray states = new BooleanParameterArray("MarkerState", MarkerDataHandler.MARKER_NUM, false);
            d["MarkerState"] = states;
            EnumParameterArray types = new EnumParameterArray("MarkerTypeEnum", MarkerDataHandler.MARKER_NUM, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Off);
            d["MarkerTypeEnum"] = types;
            for (int i = 0; i < MarkerDataHandler.MARKER_NUM; i++) {
                int m = i;
                types[m].AfterValueChanged += (s, e) => states[m].Value = !MarkerDepInfos.MarkerType.Off.Equals(types[m].Value);
            }
            d["MarkerXValue"] = new DoubleParameterArray("MarkerXValue", MarkerDataHandler.MARKER_NUM, 0, -1e12, 1e12);
            d["MarkerXPosition"] = new DoubleParameterArray("MarkerXPosition", MarkerDataHandler.MARKER_NUM, 0, -1e12, 1e12);
            d["MarkerYValue"] = GpsaParameters.Lists("MarkerYValue", MarkerDataHandler.MARKER_NUM);
            // Each marker is relative to marker 1, and marker 1 to marker 2 (a marker is never relative to itself).
            IntParameterArray references = new IntParameterArray("ReferenceTo", MarkerDataHandler.MARKER_NUM, 1, 1, MarkerDataHandler.MARKER_NUM);
            references[0].Value = 2;
            d["ReferenceTo"] = references;
            GpsaParameters.Bool(d, "DirtyMarker", false);
            GpsaParameters.Bool(d, "CoupleMarkers", false);
            // The front end the measurement bar shows, and the displays' own switches and limits.
            GpsaParameters.Freq(d, "Center Frequency", 474e6, 10e6, 3.6e9);
            GpsaParameters.Freq(d, "SymbolRate", 7.56e6, 1e6, 10e6);
            CommonMeasParameters.Fill(d);
            GpsaParameters.Enum(d, "ModType", DTMBModeParamStateFactory.enumModType.QAM16);
            GpsaParameters.Enum(d, "Device Type", DTMBModeParamStateFactory.enumDeviceType.Common);
            // The digital video modes tune by channel: the analog channel table, each standard's band plan, the channel.
            GpsaParameters.Enum(d, "DVB Channel Table", DVBCommonStateFactory.enumChannelTable.NTSC_M);
            GpsaParameters.Enum(d, "DVB NTSC-M Table", DVBCommonStateFactory.enumNTSCMTable.DVBChannel_Air);
            GpsaParameters.Enum(d, "DVB NTSC-J Table", DVBCommonStateFactory.enumNTSCJTable.Air);
            GpsaParameters.Enum(d, "DVB NTSC-B Table", DVBCommonStateFactory.enumNTSCBTable.VHF_2_4);
            GpsaParameters.Enum(d, "DVB Pal-M Table", DVBCommonStateFactory.enumPALMTable.AIR);
            GpsaParameters.Enum(d, "DVB Pal-I Table", DVBCommonStateFactory.enumPALITable.DVBChannelI2);
            GpsaParameters.Enum(d, "DVB Pal-B/G Table", DVBCommonStateFactory.enumPALBGTable.DVBChannelB3);
            GpsaParameters.Enum(d, "DVB Pal-D/K Table", DVBCommonStateFactory.enumPALDKTable.DVBChannelD);
            GpsaParameters.Double(d, "DVB Channel Number", 21, 0, 200);
            foreach (string flag in new[] { "Evm Graticule On", "GraticuleState", "ScreenAnnotState", "SystemAnnotations", "IsResultsUpdated" })
                GpsaParameters.Bool(d, flag, true);
            foreach (string flag in new[] { "DisplayLineState", "LimitTest", "PeakExcursionOn", "PeakTableOn", "PeakThreshLineState",
                "PeakThresholdOn", "_EnforceAutoAtten", "m_isPausing" })
                GpsaParameters.Bool(d, flag, false);
            GpsaParameters.Rel(d, "DisplayLineValue", -20, -200, 100);
            GpsaParameters.Rel(d, "MERLimit", 30, 0, 100);
            GpsaParameters.Rel(d, "PeakExcursion", 6, 0, 100);
            GpsaParameters.Rel(d, "PeakThreshold", -90, -200, 100);
            GpsaParameters.Enum(d, "MERTest", Types.LimitTestResult.Off);
            GpsaParameters.Enum(d, "MaxFlatnessTest", Types.LimitTestResult.Off);
            GpsaParameters.Enum(d, "MinFlatnessTest", Types.LimitTestResult.Off);
            GpsaParameters.Enum(d, "VecAndConstln", PolarDrawing.Constellation);
            GpsaParameters.Put(d, new ModAccuracyMeasurement.PeakSortEnumParam("PeakSort", Types.PkSortType.PkSortAmpl));
            GpsaParameters.Put(d, new ModAccuracyMeasurement.PeakReadoutEnumParam("PeakReadout", Types.PkTblReadoutType.All));
            d["PeakListX"] = new TimeFreqParameterArray("PeakListX", 10, 0, -1e12, 1e12);
            d["PeakListY"] = new RelativeAmplitudeParameterArray("PeakListY", 10, -200, -400, 400);
            GpsaParameters.Int(d, "StartCarrNum", 0, 0, Carriers - 1);
            GpsaParameters.Int(d, "StopCarrNum", Carriers - 1, 0, Carriers - 1);
            GpsaParameters.Double(d, "ResSpectrumRBW", 10e3, 1, 1e9);
            GpsaParameters.Double(d, "dtmbEVM", 0, 0, 100);
            if (name == "DTMB EVM") GpsaParameters.Double(d, "dtmbMER", 0, -1e15, 1e15);
            foreach (string trace in new[] { "ResIqMeas", "ResIqMeasCenterCarrier", "ResIqMeasCenterCarrierRef", "ConstelRef", "MERvsCarrier",
                "EVMvsCarrier", "AmpvsCarrier", "PhasevsCarrier", "GDvsCarrier", "Spectrum", "AmpvsTime" })
                d[trace] = new SAListParameter<float>(trace);
            RememberPresets();
            MarkerDataHandler = new MarkerDataHandler(d);
            Measure();
            foreach (string setting in new[] { "NumDemodSymbols", "Mode", "ModType", "MERLimitState", "MERLimit", "XRefValueErrVsTime", "XScaleDivErrVsTime" })
                ((IParameter)d[setting]).AfterValueChanged += (s, e) => Measure();
        }

        /// <summary>Subcarriers of a DTMB symbol.</summary>
        public const int Carriers = 3780;

        /// <summary>Symbols a capture holds (the demodulated symbols set, unless a standard sets its own).</summary>
        protected virtual int SymbolCount { get { return DataDictionary.SafeGet<IIntParameter>("NumDemodSymbols").Value; } }

        /// <summary>The number the views give the first subcarrier (below 0 where they number from the middle one).</summary>
        protected virtual int FirstCarrier { get { return 0; } }

        /// <summary>Subcarriers a symbol of the measured signal holds (the DTMB symbol's, unless a standard sets its own).</summary>
        protected virtual int CarrierCount { get { return Carriers; } }

        // The index of the reference point (ConstelRef) nearest to a point: the hard decision.
        protected int Nearest(float i, float q) {
            float[] reference = DataDictionary.SafeGet<SAListParameter<float>>("ConstelRef").Value ?? new float[0];
            int best = 0;
            double bestDist = double.MaxValue;
            for (int k = 0; k + 1 < reference.Length; k += 2) {
                double dist = (reference[k] - i) * (reference[k] - i) + (reference[k + 1] - q) * (reference[k + 1] - q);
                if (dist < bestDist) { bestDist = dist; best = k / 2; }
            }
            return best;
        }

        /// <summary>The points on a side of the modulation's square grid (32QAM: 6, without the corners).</summary>
        protected virtual int ConstellationSide() {
            DTMBModeParamStateFactory.enumModType type = (DTMBModeParamStateFactory.enumModType)DataDictionary.SafeGet<IEnumParameter>("ModType").Value;
            return type == DTMBModeParamStateFactory.enumModType.QAM64 ? 8 : type == DTMBModeParamStateFactory.enumModType.QAM32 ? 6
                : type == DTMBModeParamStateFactory.enumModType.QAM16 ? 4 : 2;
        }

        /// <summary>The side of a subcarrier's modulation (where a standard modulates its subcarriers apart), else the measurement's.</summary>
        protected virtual int ConstellationSide(int carrier) {
            return ConstellationSide();
        }

        // The ideal points of a modulation, I and Q in turn, at unit mean power (32QAM: a 6 by 6 grid without its corners).
        private static float[] Constellation(int side) {
            System.Collections.Generic.List<float> points = new System.Collections.Generic.List<float>();
            for (int q = 0; q < side; q++)
                for (int i = 0; i < side; i++) {
                    bool corner = side == 6 && (i == 0 || i == 5) && (q == 0 || q == 5);
                    if (!corner) { points.Add(2 * i - side + 1); points.Add(2 * q - side + 1); }
                }
            double power = 0;
            foreach (float v in points) power += v * v;
            float scale = (float)Math.Sqrt(points.Count / 2 / power);
            for (int k = 0; k < points.Count; k++) points[k] *= scale;
            return points.ToArray();
        }
        /// <summary>Each measured point's ideal point (I and Q in turn), from the last measurement.</summary>
        public float[] IdealPoints { get; private set; } = new float[0];


        /// <summary>
        /// Demodulates the symbols the setup asks for: each subcarrier carries a point of its modulation of the data sequence, taken with
        /// the analyzer's noise added; the error, MER and channel response of each subcarrier, the spectrum across the
        /// shown span and the channel impulse response over the shown time follow from those points.
        /// </summary>
        public virtual void Measure() {
            IDataDictionary d = DataDictionary;
            int symbols = SymbolCount, carriers = CarrierCount;
            float[] reference = Constellation(ConstellationSide());
            float[][] bySide = new float[17][];
            Random data = new Random(1), noise = new Random(2);
            float[] iq = new float[symbols * carriers * 2], ideal = new float[iq.Length];
            IdealPoints = ideal;
            double[] errPower = new double[carriers], refPower = new double[carriers], re = new double[carriers], im = new double[carriers];
            double totalErr = 0, totalRef = 0, measPower = 0;
            double[] magErr = new double[carriers], phaseErr = new double[carriers];
            double[,] phaseSum = new double[2, 2], axes = new double[2, 7];
            for (int n = 0; n < symbols * carriers; n++) {
                int c = n % carriers, side = ConstellationSide(c);
                float[] points = bySide[side] ?? (bySide[side] = Constellation(side));
                int k = data.Next(points.Length / 2);
                double i0 = points[2 * k], q0 = points[2 * k + 1];
                double ei = 0.01 * (noise.NextDouble() - 0.5) * Math.Sqrt(12), eq = 0.01 * (noise.NextDouble() - 0.5) * Math.Sqrt(12);
                iq[2 * n] = (float)(i0 + ei);
                iq[2 * n + 1] = (float)(q0 + eq);
                ideal[2 * n] = (float)i0;
                ideal[2 * n + 1] = (float)q0;
                errPower[c] += ei * ei + eq * eq;
                refPower[c] += i0 * i0 + q0 * q0;
                double dm = Math.Sqrt((i0 + ei) * (i0 + ei) + (q0 + eq) * (q0 + eq)) - Math.Sqrt(i0 * i0 + q0 * q0);
                double dp = Math.Atan2(q0 + eq, i0 + ei) - Math.Atan2(q0, i0);
                dp = dp > Math.PI ? dp - 2 * Math.PI : dp < -Math.PI ? dp + 2 * Math.PI : dp;
                magErr[c] += dm * dm;
                phaseErr[c] += dp * dp;
                phaseSum[n / carriers % 2, c < carriers / 2 ? 0 : 1] += dp;
                double[] terms = { (i0 + ei) * i0, i0 * i0, (i0 + ei) * q0, q0 * q0, (q0 + eq) * i0, (q0 + eq) * q0, i0 * q0 };
                for (int t = 0; t < terms.Length; t++) axes[c < carriers / 2 ? 0 : 1, t] += terms[t];
                measPower += (i0 + ei) * (i0 + ei) + (q0 + eq) * (q0 + eq);
                // The channel's response: the measured point over the ideal one.
                double m = i0 * i0 + q0 * q0;
                re[c] += ((i0 + ei) * i0 + (q0 + eq) * q0) / m;
                im[c] += ((q0 + eq) * i0 - (i0 + ei) * q0) / m;
            }
            float[] mer = new float[carriers], evm = new float[carriers], amp = new float[carriers], phase = new float[carriers], gd = new float[carriers];
            double spacing = d.SafeGet<IFrequencyParameter>("SymbolRate").Value / carriers;
            for (int c = 0; c < carriers; c++) {
                totalErr += errPower[c];
                totalRef += refPower[c];
                mer[c] = (float)(10 * Math.Log10(refPower[c] / Math.Max(errPower[c], 1e-30)));
                evm[c] = (float)(100 * Math.Sqrt(errPower[c] / Math.Max(refPower[c], 1e-30)));
                amp[c] = (float)(20 * Math.Log10(Math.Sqrt(re[c] * re[c] + im[c] * im[c]) / Math.Max(1, symbols)));
                phase[c] = (float)(Math.Atan2(im[c], re[c]) * 180 / Math.PI);
            }
            // The group delay (ns): the phase's turn over the aperture's subcarriers about each one, over their frequency span.
            int aperture = ((DataDictionary)d).Contains("Aperture") ? Math.Max(1, (int)d.SafeGet<IDoubleParameter>("Aperture").Value) : 1;
            for (int c = 0; c < carriers; c++) {
                int lo = Math.Max(0, Math.Min(c - aperture / 2, carriers - 1 - aperture)), hi = Math.Min(carriers - 1, lo + aperture);
                gd[c] = hi > lo ? (float)(-(phase[hi] - phase[lo]) / 360 / ((hi - lo) * spacing) * 1e9) : 0;
            }
            ((IDoubleParameter)d["dtmbEVM"]).Value = 100 * Math.Sqrt(totalErr / Math.Max(totalRef, 1e-30));
            // The polar summary: each error's RMS over the points and its worst subcarrier; the frequency error is the
            // mean phase turn from even to odd symbols over a symbol's time, the clock error the difference of that turn
            // between the upper and lower half of the subcarriers over their distance; the power the points' mean power
            // at the spectrum's level.
            double meanRef = Math.Max(totalRef / Math.Max(1, symbols * carriers), 1e-30), turn = 0, spread = 0;
            for (int half = 0; half < 2; half++) {
                double odd = phaseSum[1, half] / Math.Max(1, symbols / 2 * carriers / 2), even = phaseSum[0, half] / Math.Max(1, (symbols + 1) / 2 * carriers / 2);
                turn += (odd - even) / 2;
                spread += half == 0 ? even - odd : odd - even;
            }
            Summary = new double[] { d.SafeGet<IDoubleParameter>("dtmbEVM").Value, -20 * Math.Log10(Math.Max(Math.Sqrt(totalErr / Math.Max(totalRef, 1e-30)), 1e-15)),
                100 * Math.Sqrt(magErr.Sum() / Math.Max(1, symbols * carriers) / meanRef), Math.Sqrt(phaseErr.Sum() / Math.Max(1, symbols * carriers)) * 180 / Math.PI,
                turn / 2 / Math.PI * spacing, spread / 2 / Math.PI * spacing / Math.Max(1, carriers / 2) * d.SafeGet<IFrequencyParameter>("SymbolRate").Value / spacing,
                10 * Math.Log10(Math.Max(measPower / Math.Max(1, symbols * carriers), 1e-30)) - 10 };
            SummaryPeaks = new double[4, 2];
            for (int c = 0; c < carriers; c++) {
                double[] errors = { evm[c], -mer[c], 100 * Math.Sqrt(magErr[c] / Math.Max(1, symbols) / meanRef), Math.Sqrt(phaseErr[c] / Math.Max(1, symbols)) * 180 / Math.PI };
                for (int k = 0; k < 4; k++)
                    if (c == 0 || errors[k] > (k == 1 ? -SummaryPeaks[k, 0] : SummaryPeaks[k, 0])) { SummaryPeaks[k, 0] = k == 1 ? -errors[k] : errors[k]; SummaryPeaks[k, 1] = c; }
            }
            // The I/Q imbalance: the measured points against the ideal ones as m = A * ideal (least squares), A's columns
            // the images of the I and Q axes: the gain imbalance is the ratio of
            // their lengths, the quadrature error their angle less 90 degrees; the timing skew is the turn of that angle
            // from the lower to the upper half of the subcarriers over the frequency between them.
            double[] quad = new double[3], all = new double[7];
            for (int half = 0; half < 3; half++) {
                for (int t = 0; t < 7; t++) if (half < 2) all[t] += axes[half, t];
                Func<int, double> sum = t => half < 2 ? axes[half, t] : all[t];
                double det = Math.Max(sum(1) * sum(3) - sum(6) * sum(6), 1e-30);
                double a = (sum(0) * sum(3) - sum(2) * sum(6)) / det, b = (sum(2) * sum(1) - sum(0) * sum(6)) / det;
                double cc = (sum(4) * sum(3) - sum(5) * sum(6)) / det, dd = (sum(5) * sum(1) - sum(4) * sum(6)) / det;
                quad[half] = Math.Atan2(dd, b) - Math.Atan2(cc, a) - Math.PI / 2;
                if (half == 2) IqImbalance = new[] { 20 * Math.Log10(Math.Sqrt(a * a + cc * cc) / Math.Max(Math.Sqrt(b * b + dd * dd), 1e-30)), quad[2] * 180 / Math.PI,
                    (quad[1] - quad[0]) / (2 * Math.PI * Math.Max(1, carriers / 2) * spacing) };
            }
            // The spectral flatness: the highest and lowest subcarrier of the channel's amplitude response.
            int high = 0, low = 0;
            for (int c = 1; c < carriers; c++) {
                if (amp[c] > amp[high]) high = c;
                if (amp[c] < amp[low]) low = c;
            }
            Result(d, "ResAmpvsFreqMaxSubCF", amp[high]);
            Result(d, "ResAmpvsFreqMinSubCF", amp[low]);
            Position(d, "ResAmpvsFreqMaxPos", high + FirstCarrier);
            Position(d, "ResAmpvsFreqMinPos", low + FirstCarrier);
            if (((DataDictionary)d).Contains("dtmbMER")) {
                Summarize("dtmb", "RmsFreqErr", "clkError");
                NameImbalance("AI", "QE", null);
                // The frame: a header (a PN sequence of BPSK points, as long as the header type) before each frame body
                // of the subcarriers; its system information on 36 subcarriers spread over the body, the user data on the others.
                DTMBModeParamStateFactory.enumHeaderType header = (DTMBModeParamStateFactory.enumHeaderType)d.SafeGet<IEnumParameter>("Header Type").Value;
                int length = header == DTMBModeParamStateFactory.enumHeaderType.C420 ? 420 : header == DTMBModeParamStateFactory.enumHeaderType.C595 ? 595 : 945;
                float[] pn = new float[symbols * length * 2], pnIdeal = new float[pn.Length];
                for (int k = 0; k < pn.Length; k += 2) {
                    pnIdeal[k] = data.Next(2) == 0 ? -1 : 1;
                    pn[k] = (float)(pnIdeal[k] + 0.01 * (noise.NextDouble() - 0.5) * Math.Sqrt(12));
                    pn[k + 1] = (float)(0.01 * (noise.NextDouble() - 0.5) * Math.Sqrt(12));
                }
                int siStep = carriers / 36;
                string[][] parts = { new[] { "Header", null }, new[] { "SI", "si" }, new[] { "UI", "ui" } };
                foreach (string[] part in parts) {
                    double[] e = part[1] == null ? PointErrors(pn, pnIdeal, 1, (s, c) => true)
                        : PointErrors(iq, ideal, carriers, (s, c) => (c % siStep == 0 && c / siStep < 36) == (part[1] == "si"));
                    Result(d, part[0] + "RmsEvm", e[0]);
                    Result(d, part[0] + "MER", e[1]);
                    Result(d, part[0] + "MagErr", e[2]);
                    Result(d, part[0] + "PhaseErr", e[3]);
                }
            }
            // The MER test: every subcarrier's MER at or above the limit, while the limit is on.
            float worst = float.MaxValue;
            foreach (float m in mer) worst = Math.Min(worst, m);
            ((IEnumParameter)d["MERTest"]).Value = !d.SafeGet<IBooleanParameter>("MERLimitState").Value ? Types.LimitTestResult.Off
                : worst >= d.SafeGet<IRelativeAmplitudeParameter>("MERLimit").Value ? Types.LimitTestResult.Pass : Types.LimitTestResult.Fail;
            // The spectral flatness passes while neither of its limit tests fails.
            d.SafeGet<IBooleanParameter>("LimitTest").Value = !Types.LimitTestResult.Fail.Equals(d.SafeGet<IEnumParameter>("MaxFlatnessTest").Value)
                && !Types.LimitTestResult.Fail.Equals(d.SafeGet<IEnumParameter>("MinFlatnessTest").Value);
            float[] center = new float[symbols * 2], centerRef = new float[symbols * 2];
            for (int s = 0; s < symbols; s++) {
                int n = s * carriers + carriers / 2;
                center[2 * s] = iq[2 * n]; center[2 * s + 1] = iq[2 * n + 1];
                centerRef[2 * s] = ideal[2 * n]; centerRef[2 * s + 1] = ideal[2 * n + 1];
            }
            // The spectrum on the FFT's bins (the symbol rate over 4096) across 10 MHz about the centre, as the spectrum view
            // plots it: the occupied band at the signal's level, and the noise floor the measured error stands for outside it.
            double level = 10 * Math.Log10(Math.Max(totalRef / Math.Max(1, symbols * carriers), 1e-30)) - 10;
            double floor = level - 10 * Math.Log10(Math.Max(totalRef, 1e-30) / Math.Max(totalErr, 1e-30));
            double bin = d.SafeGet<IFrequencyParameter>("SymbolRate").Value / 4096;
            float[] spectrum = new float[(int)(10e6 / bin) + 1];
            for (int p = 0; p < spectrum.Length; p++)
                spectrum[p] = (float)(Math.Abs((p - spectrum.Length / 2) * bin) <= carriers * spacing / 2 ? level : floor);
            // The impulse response over the shown time: the channel's one path at zero delay, the error's floor elsewhere.
            double t0 = d.SafeGet<IDoubleParameter>("XRefValueErrVsTime").Value, tw = 10 * d.SafeGet<IDoubleParameter>("XScaleDivErrVsTime").Value;
            float[] impulse = new float[1001];
            for (int p = 0; p < impulse.Length; p++)
                impulse[p] = Math.Abs(t0 + tw * p / (impulse.Length - 1)) < tw / (impulse.Length - 1) / 2 ? 0 : (float)(floor - level);
            Set("ResIqMeas", iq);
            Set("ConstelRef", reference);
            Set("ResIqMeasCenterCarrier", center);
            Set("ResIqMeasCenterCarrierRef", centerRef);
            Set("MERvsCarrier", mer);
            Set("EVMvsCarrier", evm);
            Set("AmpvsCarrier", amp);
            Set("PhasevsCarrier", phase);
            Set("GDvsCarrier", gd);
            Set("Spectrum", spectrum);
            Set("AmpvsTime", impulse);
        }

        /// <summary>
        /// The impulse response on the FFT's samples (a standard's impulse response view plots one a sample, zero delay in
        /// the middle): the channel's one path at zero delay at 0 dB, the measured error's floor (the MER below) elsewhere.
        /// </summary>
        protected float[] ImpulseOnSamples(int samples) {
            float floor = (float)(20 * Math.Log10(Math.Max(Summary[0] / 100, 1e-15)));
            float[] impulse = new float[Math.Max(0, samples)];
            for (int p = 0; p < impulse.Length; p++) impulse[p] = p == samples / 2 ? 0 : floor;
            return impulse;
        }

        /// <summary>The last polar summary: EVM (%), MER (dB), magnitude error (%), phase error (deg) RMS, frequency and clock error (Hz), channel power (dBm).</summary>
        protected double[] Summary { get; private set; }

        /// <summary>The worst subcarrier's EVM, MER, magnitude and phase error, and its index.</summary>
        protected double[,] SummaryPeaks { get; private set; }

        /// <summary>
        /// Gives the last polar summary the names a view reads: prefix + EVM, MER, MagErms and PErms, their peaks (EVMpk,
        /// MERpk, MagEpk, PEpk) with the subcarrier of each (+ "Pos"), the frequency error and clock error under the names
        /// given (none where null) and ChannelPower; each is made on first use.
        /// </summary>
        protected void Summarize(string prefix, string freqErr, string clockErr) {
            DataDictionary d = (DataDictionary)DataDictionary;
            string[] names = { "EVM", "MER", "MagE", "PE" };
            for (int k = 0; k < 4; k++) {
                string rms = prefix + names[k] + (k < 2 ? "" : "rms"), pk = prefix + names[k] + "pk";
                Result(d, rms, Summary[k]);
                Result(d, pk, SummaryPeaks[k, 0]);
                Position(d, pk + "Pos", (int)SummaryPeaks[k, 1] + FirstCarrier);
            }
            string[] errors = { freqErr, clockErr };
            for (int k = 0; k < errors.Length; k++)
                if (errors[k] != null) {
                    if (!d.Contains(errors[k])) GpsaParameters.Freq(d, errors[k], 0, -1e12, 1e12);
                    d.SafeGet<IDoubleParameter>(errors[k]).Value = Summary[4 + k];
                }
            if (!d.Contains("ChannelPower")) GpsaParameters.Amp(d, "ChannelPower", 0, -1000, 1000);
            d.SafeGet<IDoubleParameter>("ChannelPower").Value = Summary[6];
        }

        /// <summary>The last I/Q imbalance: gain imbalance (dB), quadrature error (deg), timing skew (s).</summary>
        protected double[] IqImbalance { get; private set; }

        /// <summary>Gives the last I/Q imbalance the names a view reads (none where null); each is made on first use.</summary>
        protected void NameImbalance(string gain, string quad, string skew) {
            DataDictionary d = (DataDictionary)DataDictionary;
            if (gain != null) Result(d, gain, IqImbalance[0]);
            if (quad != null) Result(d, quad, IqImbalance[1]);
            if (skew != null) {
                if (!d.Contains(skew)) GpsaParameters.Time(d, skew, 0, -1, 1);
                d.SafeGet<ITimeParameter>(skew).Value = IqImbalance[2];
            }
        }

        /// <summary>
        /// The errors over the points (I and Q in turn, <paramref name="carriers"/> a symbol) that <paramref name="takes"/>
        /// takes by symbol and subcarrier: EVM (%), MER (dB), magnitude error (%) and phase error (deg) RMS, then the
        /// peak EVM (%), the lowest MER (dB), the peak magnitude error (%) and phase error (deg) of a point; -999 each where it takes none.
        /// </summary>
        protected static double[] PointErrors(float[] iq, float[] ideal, int carriers, Func<int, int, bool> takes) {
            double err = 0, reference = 0, mag = 0, phase = 0, peakErr = 0, peakMag = 0, peakPhase = 0;
            int count = 0;
            for (int n = 0; 2 * n + 1 < iq.Length && 2 * n + 1 < ideal.Length; n++) {
                if (!takes(n / carriers, n % carriers)) continue;
                double i0 = ideal[2 * n], q0 = ideal[2 * n + 1], i1 = iq[2 * n], q1 = iq[2 * n + 1];
                double e = (i1 - i0) * (i1 - i0) + (q1 - q0) * (q1 - q0);
                double dm = Math.Sqrt(i1 * i1 + q1 * q1) - Math.Sqrt(i0 * i0 + q0 * q0), dp = Math.Atan2(q1, i1) - Math.Atan2(q0, i0);
                dp = dp > Math.PI ? dp - 2 * Math.PI : dp < -Math.PI ? dp + 2 * Math.PI : dp;
                err += e; reference += i0 * i0 + q0 * q0; mag += dm * dm; phase += dp * dp; count++;
                peakErr = Math.Max(peakErr, e); peakMag = Math.Max(peakMag, Math.Abs(dm)); peakPhase = Math.Max(peakPhase, Math.Abs(dp));
            }
            if (count == 0) return new double[] { -999, -999, -999, -999, -999, -999, -999, -999 };
            double meanRef = Math.Max(reference / count, 1e-30), toDeg = 180 / Math.PI;
            err = Math.Max(err, 1e-30);
            return new[] { 100 * Math.Sqrt(err / count / meanRef), 10 * Math.Log10(reference / err), 100 * Math.Sqrt(mag / count / meanRef), Math.Sqrt(phase / count) * toDeg,
                100 * Math.Sqrt(peakErr / meanRef), -10 * Math.Log10(Math.Max(peakErr, 1e-30) / meanRef), 100 * peakMag / Math.Sqrt(meanRef), peakPhase * toDeg };
        }

        /// <summary>Sets the result name, made on first use.</summary>
        protected static void Result(IDataDictionary d, string name, double value) {
            if (!d.Contains(name)) GpsaParameters.Double(d, name, 0, -1e15, 1e15);
            d.SafeGet<IDoubleParameter>(name).Value = value;
        }

        /// <summary>Sets the position (a subcarrier or symbol) name, made on first use.</summary>
        protected static void Position(IDataDictionary d, string name, int value) {
            if (!d.Contains(name)) GpsaParameters.Int(d, name, 0, -int.MaxValue, int.MaxValue);
            d.SafeGet<IIntParameter>(name).Value = value;
        }

        public override void AbortAndRestart() {
            Measure();
        }

        /// <summary>Restore Meas Defaults, then the results measured anew from the preset settings.</summary>
        public override void Preset() {
            base.Preset();
            AbortAndRestart();
        }

        private void Set(string name, float[] values) {
            DataDictionary.SafeGet<SAListParameter<float>>(name).Value = values;
        }

        public MarkerDataHandler MarkerDataHandler { get; private set; }
    }
}
