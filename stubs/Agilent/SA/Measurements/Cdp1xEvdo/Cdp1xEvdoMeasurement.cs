// Stand-in for the host's 1xEV-DO forward link code domain measurement: its settings (measurement
// offset and interval, channel type, MAC position, active set threshold, I/Q branch, code order,
// measurement type, demodulated bits, long code masks, predefined channels of the reverse link
// subtypes, view and scale choices) and the results of one slot computed from them: the power and
// error of each code of the set Walsh code length (the channels of the set channel type above the
// active set threshold), each code's level, the symbols of the set Walsh code in I/Q, the symbol
// power, the power of each slot of the capture, its demodulated bits, and the symbol EVM, magnitude and phase error.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public class Cdp1xEvdoMeasurement : CdmaDemodMeasurement {
        /// <summary>The number of result traces in TraceArray.</summary>
        public const int TraceCount = 24;

        public Cdp1xEvdoMeasurement() : this("Cdp1xEvdo") {
            Start();
        }

        protected Cdp1xEvdoMeasurement(string name) : base(name) {
            IDataDictionary d = DataDictionary;
            GpsaParameters.Double(d, "ActiveSetThreshold", -20, -60, 0);
            GpsaParameters.Double(d, "FilterAlpha", 0.2, 0.01, 1);
            GpsaParameters.Double(d, "ChipRate", 1.2288e6, 1e6, 1.5e6);
            GpsaParameters.Double(d, "PreambleLength", 64, 0, 1024);
            GpsaParameters.Int(d, "WalshCodeLength", 16, 4, 128);
            GpsaParameters.Int(d, "WalshCodeNum", 0, 0, 127);
            GpsaParameters.Int(d, "MeasInterval", 1, 1, 32);
            GpsaParameters.Double(d, "CaptureInterval", 16, 1, 32); // slots: one frame
            GpsaParameters.Int(d, "MeasOffset", 0, 0, 31);
            GpsaParameters.Double(d, "ILongCodeMask", 0, 0, 4.398e12);
            GpsaParameters.Double(d, "QLongCodeMask", 0, 0, 4.398e12);
            GpsaParameters.Put(d, new EnumParameter<Agilent.SA.Types.RadioDevice>("Radio Device", Agilent.SA.Types.RadioDevice.BTS));
            ScaleSettings("ChipPower", "CodeDomainError", "CodeDomainPower1", "CodeDomainPower2", "CodeDomainPower3",
                "CodeDomainPower4", "SlotPower1", "SlotPower2", "SymbolPower1", "SymbolPower2");
            GpsaParameters.Int(d, "CodeSpanStartCodeNumber", 0, 0, 127);
            GpsaParameters.Int(d, "CodeSpanStopCodeNumber", 15, 0, 127);
            Add("B", "IFGainAuto", "IFGain", "ActiveSetFlag", "IQCombined", "DemodBitsTriState", "DirtyMarker", "PreambleSetFlag", "MarkerCoupling", "IsAnyMarkerOn", "SyncStartFlag", "ActiveThresholdAuto", "ConsolidatedMarker", "ChipPowerComposite", "PilotRRIChan", "Sub01ACKChan", "Sub01DRCChan", "Sub01DataChan", "Sub23PilotChan", "Sub23ACKDSCChan", "Sub23DRCChan", "Sub23RRIChan", "Sub23AuxPilotChan", "FreqCompensation", "PhaseCompensation");
            Add("D", "ActiveSetThreshold", "FilterAlpha", "ChipRate", "PreambleLength", "SresSymbolEvmRms", "SresSymbolEvmPeak", "SresSymbolMagError", "SresSymbolPhaseError", "SresTotalPowerByChip", "SresAvgChannelPower", "PNOffset", "SyncStartSlot", "CaptureInterval");
            Choices("MarkerTrace", MarkerTrace.CdpError);
            Choices("MarkerType", MarkerDepInfos.MarkerType.Off);
            Add("I", "SelectedMarker", "FirstSlotNum", "MeasOffset", "FrameOffset", "MeasInterval", "WalshCodeNum", "SresModScheme", "WalshCodeLength", "FirstPcgIndex");
            Add("F", "Preselector Adjust", "Center Frequency");
            Add("R", "TotalAtten");
            d["TraceArray"] = new SAListParameterArray<double>("TraceArray", TraceCount);
            Add("D[]", "MarkerXPosition", "MarkerAbsXPosition", "MarkerXIndex", "MarkerYPosition", "MarkerInSymbol");
            FakeTraces("MarkerTrace", "FakeMarkerTrace");
            d["MarkerRefTrace"] = NextMarkers("MarkerRefTrace");
            Add("B[]", "MarkerState", "ContinuousPeakSearch");
            Add("S", "IHexString", "QHexString");
            Choice("ActiveCodeChannel", RLActiveCodeChan.Auto);
            Choice("CDMA1XEVDO_Mode_Physical Layer SubType", Agilent.SA.Application.CDMA1XEVDO.Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType._0_1);
            Choice("DemodBitsFormat", DemodBitsFormatType.Binary);
            Choice("ChannelType", BurstType.Pilot);
            Choice("IQBranch", IQBranch.I);
            Choice("MacPosition", MacPosition.FullSlot);
            Choice("ViewSwitch", ViewSelect.CdpAndMetric);
            // The paging request the tables read (the panels set the project's own PagingType into it).
            Choice("PageAction", Misc.TdscdmaPagingEventArgs.PagingType.PREVIOUS);
            Choice("MeasType", MeasResultsType.RelativeLog);
            Choice("CodeOrder", CodeOrder.Hadamard);
            Choice("DataModScheme", DataModSchemeType.Auto);
            Choice("ActiveDataChannel", OnOffValue.Off);
            Choice("FreqErrTolerance", RLFreqTolerance.Normal);
            Choice("Spcetrum", Cdma2kRho.SpectrumType.Normal);
            Choice("SyncType", RLSyncType.Pilot);
            Choice("Sub23DataChan", DataPreDefine.OFF);
            foreach (string n in new[] { "TraceSymbolWidth", "TraceSlotBitLength" })
                d[n] = new SAListParameter<double>(n);
        }

        public event MarkerStateFactory.PeakSearchDelegate OnMarkerMax, OnMarkerMin, OnMarkerNextHigher, OnMarkerNextLower,
            OnMarkerNextLeft, OnMarkerNextRight, OnMarkerPkToPk;
        public event MarkerStateFactory.MarkerDespreadDelegate OnMarkerDespread;

        /// <summary>Runs the peak search the host's marker command names on the given marker (1 to 12).</summary>
        public void PeakSearch(MarkerPeakSearchType type, int marker) {
            MarkerStateFactory.PeakSearchDelegate handler;
            switch (type) {
                case MarkerPeakSearchType.MinimumPeak: handler = OnMarkerMin; break;
                case MarkerPeakSearchType.NextHigher: handler = OnMarkerNextHigher; break;
                case MarkerPeakSearchType.NextLower: handler = OnMarkerNextLower; break;
                case MarkerPeakSearchType.NextLeft: handler = OnMarkerNextLeft; break;
                case MarkerPeakSearchType.NextRight: handler = OnMarkerNextRight; break;
                case MarkerPeakSearchType.PeakToPeak: handler = OnMarkerPkToPk; break;
                default: handler = OnMarkerMax; break;
            }
            if (handler != null) handler(marker);
        }

        /// <summary>Despreads the code under the given marker (1 to 12).</summary>
        public void MarkerDespread(int marker) {
            if (OnMarkerDespread != null) OnMarkerDespread(marker);
        }

        /// <summary>The scale settings of each graph, named by the graph's view.</summary>
        protected void ScaleSettings(params string[] views) {
            IDataDictionary d = DataDictionary;
            foreach (string view in views) {
                foreach (string axis in new[] { "X", "Y" }) {
                    // The code domain graphs open on their own scale (the reference at the top, 10 dB a division).
                    GpsaParameters.Bool(d, axis + "ScaleAuto" + view, !(axis == "Y" && view.StartsWith("CodeDomain", StringComparison.Ordinal)));
                    GpsaParameters.Bool(d, axis + "ScaleAutoChangeable" + view, true);
                    GpsaParameters.Double(d, axis + "ScaleDiv" + view, axis == "X" ? 1 : 10, 1e-3, 1e6);
                    GpsaParameters.Double(d, axis + "ScaleRef" + view, 0, -1e6, 1e6);
                }
                Choice("XScaleRefPos" + view, XRefPosition.Left);
                Choice("YScaleRefPos" + view, YRefPosition.Top);
            }
        }

        /// <summary>Remembers the presets and computes the first results; each setting that the results follow recomputes them.</summary>
        protected void Start() {
            RememberPresets();
            foreach (string n in new[] { "ActiveSetThreshold", "FilterAlpha", "WalshCodeLength", "WalshCodeNum", "MeasOffset", "MeasInterval",
                "ChannelType", "IQBranch", "Center Frequency", "MacPosition", "Sub23DataChan", "IQCombined", "CaptureInterval" })
                ((IDataObject)DataDictionary[n]).AfterValueChanged += (s, e) => Compute();
            Compute();
            IDoubleParameterArray found = (IDoubleParameterArray)DataDictionary["MarkerXIndex"];
            for (int i = 0; i < MarkerCount; i++) {
                int marker = i;
                found[i].AfterValueChanged += (s, e) => MarkerFound(marker);
            }
            FollowAnyMarkerOn();
            FollowDeltaMarkers("MarkerType", "MarkerRefTrace", "MarkerTrace", "MarkerXIndex", MarkerFound);
        }

        /// <summary>
        /// A marker's search found the point at its trace index (MarkerXIndex, in the trace its marker trace names): the
        /// marker's value is that point and its position that index (a code: while I and Q are apart, the code traces hold
        /// each code's I and Q in turn), a delta marker's both from those of its reference marker (the polar marker keeps
        /// its own).
        /// </summary>
        private void MarkerFound(int marker) {
            WriteMarkerPoint(marker, "MarkerType", "MarkerRefTrace", "MarkerYPosition", "MarkerXPosition", "MarkerAbsXPosition", Point);
        }

        /// <summary>The position and value of the point of its trace a marker stands on; false for none (or a polar marker).</summary>
        private bool Point(int marker, out double x, out double y) {
            IDataDictionary d = DataDictionary;
            x = y = 0;
            object trace = ((IEnumParameterArray)d["MarkerTrace"])[marker].Value;
            int index = (int)Math.Round(((IDoubleParameterArray)d["MarkerXIndex"])[marker].Value), t = Convert.ToInt32(trace);
            double[] values = ((SAListParameterArray<double>)d["TraceArray"])[t].Value;
            if (trace.ToString().Contains("Polar") || values == null || index < 0 || index >= values.Length) return false;
            bool apart = t <= 1 && !((IBooleanParameter)d["IQCombined"]).Value;
            y = values[index];
            x = apart ? index / 2.0 : index;
            return true;
        }

        protected void Set(string name, object value) {
            ((IDataObject)DataDictionary[name]).Value = value;
        }

        /// <summary>The relative power (dB) of each code of the given length: the channels the set channel type carries, the rest at the noise floor.</summary>
        protected virtual double[] CodePowers(int codes, double floor) {
            double[] p = new double[codes];
            for (int c = 0; c < codes; c++) p[c] = floor;
            int type = Convert.ToInt32(((IParameter)DataDictionary["ChannelType"]).Value);
            // Pilot: all power on code 0; MAC: the MAC indexes on the odd codes, 3 dB apart;
            // data and preamble: the traffic spread over all codes, preamble on code 0 first.
            switch (type) {
                case (int)BurstType.Pilot: p[0] = 0; break;
                case (int)BurstType.MAC: for (int c = 1; c < codes; c += 2) p[c] = -6 - 3 * (c / 2); p[0] = -3; break;
                case (int)BurstType.Preamble: p[0] = 0; for (int c = 1; c < codes; c++) p[c] = floor; break;
                default: for (int c = 0; c < codes; c++) p[c] = -10 * Math.Log10(codes); break;
            }
            return p;
        }

        /// <summary>The power of each slot of the capture (dBm): the codes' powers together at the total power, each slot with its noise.</summary>
        private double[] SlotPower(double[] cdp, Random rnd) {
            double total = 0;
            foreach (double p in cdp) total += Math.Pow(10, p / 10);
            double[] slots = new double[(int)Number("CaptureInterval")];
            for (int k = 0; k < slots.Length; k++)
                slots[k] = Number("ReferenceLevel") - 10 + 10 * Math.Log10(total) + 0.5 * (rnd.NextDouble() - 0.5);
            return slots;
        }

        /// <summary>Lets a link put the symbols' results where its own graphs read them: the forward link's chip power graph reads
        /// trace 6, the power of each chip of the capture's slots (2048 a slot), the total power with the chip noise.</summary>
        protected virtual void Place(double[][] lists, double[] polar, double[] symbolPower, double[] bits, ref double[] slotBits, double totalPower, int codes, Random rnd) {
            double[] chips = new double[2048 * (int)Number("CaptureInterval")];
            for (int c = 0; c < chips.Length; c++)
                chips[c] = 10 * Math.Log10(totalPower) + 20 * Math.Log10(1 + 0.1 * (rnd.NextDouble() - 0.5));
            lists[6] = chips;
        }

        /// <summary>The trace the I/Q graphs read each code's error from.</summary>
        protected virtual int ErrorTraceIndex { get { return 8; } }

        // Each value twice, the I branch's then the Q branch's, offset by the given dB.
        private static double[] Branches(double[] values, double offset) {
            double[] pairs = new double[2 * values.Length];
            for (int c = 0; c < values.Length; c++) pairs[2 * c] = pairs[2 * c + 1] = values[c] + offset;
            return pairs;
        }

        /// <summary>Restore Meas Defaults: the settings back to their presets, then the results computed anew (the presets hold none).</summary>
        public override void Preset() {
            base.Preset();
            Compute();
        }

        /// <summary>Measures the slot at the set offset and the results that follow from its settings.</summary>
        public void Compute() {
            lock (DisplaySyncRoot) {
                int codes = (int)Number("WalshCodeLength"), code = (int)Number("WalshCodeNum") % codes;
                double sigma = 0.02 * (1 + Number("FilterAlpha"));
                double floor = -40 + 20 * Math.Log10(1 + 10 * sigma);
                double[] cdp = CodePowers(codes, floor), cde = new double[codes], level = new double[codes], width = new double[codes], active = new double[codes];
                double threshold = Number("ActiveSetThreshold");
                for (int c = 0; c < codes; c++) {
                    cde[c] = floor - 3 + (c % 4);
                    level[c] = codes;
                    width[c] = 1;
                    active[c] = cdp[c] >= threshold ? 1 : 0;
                }
                // The symbols of the selected code over the set measurement interval: QPSK points
                // with the chip error, the code's power the symbol's.
                int symbols = 50 * (int)Number("MeasInterval");
                Random rnd = new Random((int)Number("MeasOffset") * 977 + code);
                double amp = Math.Pow(10, cdp[code] / 20), sumEvm = 0, peakEvm = 0, sumMag = 0, sumPhase = 0;
                double[] polar = new double[2 * symbols], symbolPower = new double[symbols], evm = new double[symbols], mag = new double[symbols], phase = new double[symbols];
                double[] bits = new double[2 * symbols];
                for (int k = 0; k < symbols; k++) {
                    int bi = rnd.Next(2), bq = rnd.Next(2);
                    double ei = sigma * (rnd.NextDouble() * 2 - 1), eq = sigma * (rnd.NextDouble() * 2 - 1);
                    double mi = (bi == 0 ? 0.7071 : -0.7071) + ei, mq = (bq == 0 ? 0.7071 : -0.7071) + eq;
                    polar[2 * k] = mi * amp;
                    polar[2 * k + 1] = mq * amp;
                    symbolPower[k] = cdp[code] + 10 * Math.Log10(mi * mi + mq * mq);
                    evm[k] = Math.Sqrt(ei * ei + eq * eq) * 100;
                    mag[k] = (Math.Sqrt(mi * mi + mq * mq) - 1) * 100;
                    phase[k] = (Math.Atan2(mq, mi) - Math.Atan2(bq == 0 ? 0.7071 : -0.7071, bi == 0 ? 0.7071 : -0.7071)) * 180 / Math.PI;
                    bits[2 * k] = bi;
                    bits[2 * k + 1] = bq;
                    sumEvm += evm[k] * evm[k];
                    peakEvm = Math.Max(peakEvm, evm[k]);
                    sumMag += mag[k] * mag[k];
                    sumPhase += phase[k] * phase[k];
                }
                SAListParameterArray<double> t = (SAListParameterArray<double>)DataDictionary["TraceArray"];
                double[][] lists = new double[TraceCount][];
                lists[0] = cdp;
                lists[1] = active;
                lists[2] = cdp;
                lists[3] = Array.ConvertAll(level, l => Number("ChipRate") / l); // each code's symbol rate
                lists[4] = level;
                lists[5] = polar;
                lists[6] = evm;
                lists[7] = SlotPower(cdp, rnd);
                lists[8] = cde;
                lists[9] = bits;
                lists[10] = bits;
                lists[11] = new double[] { Convert.ToInt32(((IParameter)DataDictionary["DataModScheme"]).Value) };
                lists[12] = new double[] { 0 };
                lists[13] = new double[] { bits.Length };
                lists[14] = new double[] { 0 };
                lists[15] = new double[] { bits.Length };
                lists[16] = new double[] { Number("PreambleLength") };
                lists[17] = new double[] { code };
                // Each measured slot's channel, as the bits tables name it: a MAC code's an RPC or DRCLock channel (2), the
                // data slots' the forward traffic channel (6).
                lists[18] = new double[(int)Number("MeasInterval")];
                for (int s = 0; s < lists[18].Length; s++)
                    lists[18][s] = Convert.ToInt32(((IParameter)DataDictionary["ChannelType"]).Value) == (int)BurstType.MAC ? 2 : 6;
                lists[19] = mag;
                lists[20] = phase;
                lists[21] = width;
                lists[22] = cde;
                lists[23] = active;
                // With I/Q not combined, the code traces hold each code's I and Q branch in turn, each branch at half the code's power.
                if (!((IBooleanParameter)DataDictionary["IQCombined"]).Value) {
                    lists[1] = Branches(active, 0);
                    // The code power marker trace holds the points the I/Q graphs draw.
                    lists[0] = lists[2] = Branches(cdp, -3.01);
                    lists[4] = Branches(level, 0);
                    lists[ErrorTraceIndex] = Branches(cde, -3.01);
                    width = Branches(width, 0);
                }
                double[] slotBits = new double[] { bits.Length };
                Place(lists, polar, symbolPower, bits, ref slotBits, Math.Pow(10, (Number("ReferenceLevel") - 10) / 10), codes, rnd);
                for (int i = 0; i < TraceCount; i++)
                    ((IDataObject)t[i]).Value = lists[i];
                ((IDataObject)DataDictionary["TraceSymbolWidth"]).Value = width;
                ((IDataObject)DataDictionary["TraceSlotBitLength"]).Value = slotBits;
                Set("SresSymbolEvmRms", Math.Sqrt(sumEvm / symbols));
                Set("SresSymbolEvmPeak", peakEvm);
                Set("SresSymbolMagError", Math.Sqrt(sumMag / symbols));
                Set("SresSymbolPhaseError", Math.Sqrt(sumPhase / symbols));
                Set("SresAvgChannelPower", cdp[code]);
                Set("SresTotalPowerByChip", Number("ReferenceLevel") - 10);
                if (DataDictionary.Contains("MarkerXIndex"))
                    for (int m = 0; m < MarkerCount; m++) MarkerFound(m);
            }
        }
    }
}
