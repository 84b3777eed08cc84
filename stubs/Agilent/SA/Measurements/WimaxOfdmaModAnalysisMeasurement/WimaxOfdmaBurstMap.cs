// Stand-in for the host's WiMAX OFDMA zone and burst map detection: the map the measurement finds in the
// frame it analyses, worked out from its own settings (FFT size, radio device, preamble index or uplink
// permbase, subchannel group bitmask, frame duration and downlink ratio), and the map results the zone
// map, the zone list and the data burst list read (the cells of the zone analysed, the cell ID, segment
// and PRBS seed, and each burst's power, pilot power, EVM and modulation from the signal at the input).
using System;
using System.Collections.Generic;
using Agilent.SA.Types;
using Keysight.SA.Data;
using IDataDictionary = Agilent.SA.InstInterfaces.IDataDictionary;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    internal static class WimaxOfdmaBurstMap {
        /// <summary>An OFDMA symbol with its 1/8 cyclic prefix at the profiles' sampling rate (28/25 of 10 MHz a 1024 points): 102.857 us at any FFT size.</summary>
        private const double SymbolTime = 1.125 * 1024 / (28.0 / 25 * 10e6);
        /// <summary>The receiver's noise in one subcarrier (10.94 kHz, 10 dB noise figure), dBm, before the attenuator.</summary>
        private const double SubcarrierNoise = -174 + 40.4 + 10;
        private const int DataSubcarriersPerSubchannel = 24;

        // The settings the map is detected from and the analysis settings the map results follow.
        private static readonly string[] Settings = { "Radio Device", "WimaxOfdmaFFTSize", "SetupPreambleIndex", "SetupPermBase",
            "SetupSubChanGroupBitMask", "WimaxOfdmaFrameDuration", "WimaxOfdmaDownlinkRatio", "SetupZoneNumber", "SetupBurstAnalysisMethod",
            "SetupBurstMapSelect", "SetupZoneOffset", "SetupZoneInterval", "Mechanical Atten", "Electrical Atten", "Electrical Atten State",
            "SetupSingleBurstSubChanOffsetBs", "SetupSingleBurstSubChanIntervalBs", "SetupSingleBurstSymbolOffsetBs", "SetupSingleBurstSymbolIntervalBs",
            "SetupSingleBurstSubChanOffsetMs", "SetupSingleBurstSubChanIntervalMs", "SetupSingleBurstSymbolOffsetMs", "SetupSingleBurstSymbolIntervalMs",
            "SetupSingleBurstModTypeBs", "SetupSingleBurstModTypeMs", "SetupUniformZoneModTypeBs", "SetupUniformZoneModTypeMs" };

        // The detected zone's bursts: modulation, its rate and boost (dB).
        private static readonly VsaOFDMADataToneModFmt[] Mods = { VsaOFDMADataToneModFmt.Qpsk, VsaOFDMADataToneModFmt.Qpsk, VsaOFDMADataToneModFmt.Qam16 };
        private static readonly string[] Rates = { "QPSK 1/2", "QPSK 3/4", "16QAM 1/2" };
        private static readonly double[] Boosts = { 0, 3, 0 };

        /// <summary>
        /// Sets the radio device the map is detected for (a base station's; the measurement holds the 1024-point, 5 ms frame), detects
        /// the map, starts the custom map as a copy of it, and has every setting change call detect.
        /// </summary>
        internal static void Attach(IDataDictionary d, Action detect) {
            ((IEnumParameter<RadioDevice>)d["Radio Device"]).Value = RadioDevice.BS;
            IBooleanParameterArray groups = (IBooleanParameterArray)d["MuiSubchGroupBitMask"];
            EventHandler bitmask = (s, e) => {
                object[] bits = new object[groups.Size];
                for (int i = 0; i < bits.Length; i++) bits[i] = groups[i].Value;
                Set(d, "SetupSubChanGroupBitMask", bits);
            };
            for (int i = 0; i < groups.Size; i++) groups[i].AfterValueChanged += bitmask;
            bitmask(null, EventArgs.Empty);
            Detect(d);
            CopyMap(d, "", "Manual");
            ((IStringParameter)d["ManualDemodOfdmaMap_Name"]).Value = "Custom";
            // The single burst and uniform zone analyses start on the detected zone.
            int[] zone = Zone(d, "DL_");
            ((IIntParameter)d["SetupZoneOffset"]).Value = zone[0];
            ((IIntParameter)d["SetupZoneInterval"]).Value = zone[1];
            Detect(d);
            foreach (string name in Settings) ((IParameter)d[name]).AfterValueChanged += (s, e) => detect();
        }

        /// <summary>Detects the map of the frame the settings give and works out the results of the map in use.</summary>
        internal static void Detect(IDataDictionary d) {
            lock (DataObject.SyncRoot) {
                int fft = Int(d, "WimaxOfdmaFFTSize");
                int index = Int(d, "SetupPreambleIndex");
                int segment = index < 96 ? index / 32 : (index - 96) % 3;
                int cell = index < 96 ? index % 32 : index - 96;
                double frame = ((ITimeParameter)d["WimaxOfdmaFrameDuration"]).Value;
                double ratio = ((IDoubleParameter)d["WimaxOfdmaDownlinkRatio"]).Value;
                // The symbols of the frame less the transmit/receive gaps (one symbol), the downlink's preamble first.
                int symbols = Math.Max(8, (int)(frame / SymbolTime) - 1);
                int dlSymbols = Math.Min(symbols - 3, Math.Max(3, (int)(symbols * ratio / 100)));
                int dlLength = (dlSymbols - 1) / 2 * 2, ulLength = (symbols - dlSymbols) / 3 * 3;
                ((IIntParameter)d["DemodOfdmaMap_Count"]).Value = 1;
                ((IStringParameter)d["DemodOfdmaMap_Name"]).Value = "Auto Detected";
                PutZone(d, "DL_", Used(d, fft, segment).Count, 1, dlLength, 2, cell, segment);
                PutZone(d, "UL_", UplinkSubchannels(fft), dlSymbols, ulLength, 3, Int(d, "SetupPermBase"), 0);
                Results(d, fft, segment);
            }
        }

        // A zone of one map (PUSC, all subchannels the bitmask leaves), with three bursts: the first half of
        // its symbols split between two bursts by subchannel, the second half one burst.
        private static void PutZone(IDataDictionary d, string link, int subchannels, int offset, int length, int slot, int cell, int segment) {
            int half = length >= 2 * slot ? length / (2 * slot) * slot : length;
            int[] subOffsets = { 0, subchannels / 2, 0 }, subCounts = { subchannels / 2, subchannels - subchannels / 2, subchannels };
            int[] symOffsets = { offset, offset, offset + half }, symCounts = { half, half, length - half };
            bool downlink = link == "DL_";
            string p = "DemodOfdmaMap_" + link;
            Set(d, p + "ZoneCount", 1);
            Set(d, p + "BurstCount", Mods.Length);
            Set(d, p + "ZoneActive", true);
            Set(d, p + "AmcType", VsaOFDMAZoneAMCType.Ampsk);
            Set(d, p + "IDCell", cell);
            Set(d, p + "IDCellCouple", downlink);
            Set(d, p + "Gap", 0);
            Set(d, p + "Len", length);
            Set(d, p + "Locked", false);
            Set(d, p + "ZoneName", "PUSC");
            Set(d, p + "PrbsID", segment);
            Set(d, p + "SymOffset", offset);
            Set(d, p + "UseAllSC", false);
            Set(d, p + "WrapType", VsaOFDMAWrapType.WrapOff);
            Set(d, p + "ZoneType", downlink ? (object)VsaOFDMADownlinkZoneType.Conventional : VsaOFDMAUplinkZoneType.Full);
            Set(d, p + "StcType", VsaOFDMADownlinkZoneStcType.None);
            Set(d, p + "StcMatrix", VsaOFDMADownlinkZoneStcMatrix.None);
            List<object>[] bursts = new List<object>[12];
            for (int f = 0; f < bursts.Length; f++) bursts[f] = new List<object>();
            for (int b = 0; b < Mods.Length; b++) {
                object[] fields = { true, VsaOFDMABurstAllocType.Upper, Boosts[b], downlink ? (object)VsaOFDMADownlinkBurstType.Ctc : VsaOFDMAUplinkBurstType.Amc,
                    b + 1, Mods[b], Rates[b], "Burst " + (b + 1), subOffsets[b], subCounts[b], symOffsets[b], symCounts[b] };
                for (int f = 0; f < fields.Length; f++) bursts[f].Add(fields[f]);
            }
            string[] names = { "BurstActive", "AllocType", "Boost", "BurstType", "ColorIndex", "ModType", "ModTypeWithRate", "BurstName",
                "SubchannelOffset", "SubchannelInterval", "SymbolOffset", "SymbolInterval" };
            for (int f = 0; f < names.Length; f++) Set(d, p + names[f], bursts[f].ToArray());
            Set(d, p + "StcMode", Repeat(VsaOFDMAUplinkBurstStcMode.None, Mods.Length));
            Set(d, p + "PilotPattern", Repeat(0, Mods.Length));
        }

        // The map results of the map in use (the custom one when chosen), on the link analysed and in its zone
        // (Zone Num): the cells of each burst, or the single burst or uniform zone set up; the status values and
        // each active burst's power, pilot power, EVM and modulation.
        private static void Results(IDataDictionary d, int fft, int segment) {
            bool bs = ((IEnumParameter<RadioDevice>)d["Radio Device"]).Value == RadioDevice.BS;
            string link = bs ? "DL_" : "UL_", p = Prefix(d) + "DemodOfdmaMap_" + link, ms = bs ? "Bs" : "Ms";
            int subchannels = bs ? fft * 30 / 1024 : UplinkSubchannels(fft);
            List<int> used = bs ? Used(d, fft, segment) : Range(0, subchannels);
            object method = ((IEnumParameter)d["SetupBurstAnalysisMethod"]).Value;
            List<int> sub = new List<int>(), sym = new List<int>(), index = new List<int>(), lengths = new List<int>(), active = new List<int>();
            List<double> power = new List<double>(), widths = new List<double>();
            List<QamModType> mods = new List<QamModType>();
            double level = WimaxOfdmaResults.InputPower;
            if (method.Equals(BurstAnalysisMethod.BurstMap)) {
                int zone = Int(d, "SetupZoneNumber") - 1, first = 0;
                ParameterList counts = List(d, p + "BurstCount");
                for (int z = 0; z < zone && z < counts.Count; z++) first += Convert.ToInt32(counts[z]);
                int bursts = zone >= 0 && zone < counts.Count ? Convert.ToInt32(counts[zone]) : 0;
                for (int b = 0; b < bursts; b++) {
                    int i = first + b, count = 0;
                    int so = Field(d, p + "SubchannelOffset", i), sc = Field(d, p + "SubchannelInterval", i);
                    for (int s = Field(d, p + "SymbolOffset", i); s < Field(d, p + "SymbolOffset", i) + Field(d, p + "SymbolInterval", i); s++)
                        for (int c = so; c < so + sc && c < used.Count; c++) { sym.Add(s); sub.Add(used[c]); index.Add(b); count++; }
                    lengths.Add(count);
                    if (!Convert.ToBoolean(List(d, p + "BurstActive")[i])) continue;
                    active.Add(b);
                    widths.Add(Math.Max(1, sc));
                    power.Add(level + 10 * Math.Log10(Math.Max(1, sc) / (double)Math.Max(1, used.Count)) + Convert.ToDouble(List(d, p + "Boost")[i]));
                    mods.Add(Convert.ToInt32(List(d, p + "ModType")[i]) == (int)VsaOFDMADataToneModFmt.Qam16 ? QamModType.QAM16 : QamModType.QPSK);
                }
                ((IIntParameter)d["SetupScpiNumberOfBursts"]).Value = bursts;
            } else if (method.Equals(BurstAnalysisMethod.SingleBurst) || method.Equals(BurstAnalysisMethod.UniformZone)) {
                bool single = method.Equals(BurstAnalysisMethod.SingleBurst);
                int start = Int(d, "SetupZoneOffset") + (single ? Int(d, "SetupSingleBurstSymbolOffset" + ms) : 0);
                int length = single ? Int(d, "SetupSingleBurstSymbolInterval" + ms) : Int(d, "SetupZoneInterval");
                int so = single ? Int(d, "SetupSingleBurstSubChanOffset" + ms) : 0, sc = single ? Int(d, "SetupSingleBurstSubChanInterval" + ms) : subchannels;
                for (int s = start; s < start + length; s++)
                    for (int c = so; c < so + sc && c < subchannels; c++) { sym.Add(s); sub.Add(c); index.Add(0); }
                lengths.Add(sub.Count);
                active.Add(0);
                widths.Add(Math.Max(1, Math.Min(sc, subchannels - so)));
                power.Add(level + 10 * Math.Log10(widths[0] / subchannels));
                string mod = ((IEnumParameter)d[(single ? "SetupSingleBurstModType" : "SetupUniformZoneModType") + ms]).Value.ToString();
                mods.Add(mod.StartsWith("QAM64") ? QamModType.QAM64 : mod.StartsWith("QAM16") ? QamModType.QAM16 : QamModType.QPSK);
                ((IIntParameter)d["SetupScpiNumberOfBursts"]).Value = 1;
            }
            Set(d, "MapBurstSubchannelList", sub.ToArray());
            Set(d, "MapBurstSymbolList", sym.ToArray());
            Set(d, "MapBurstIndexList", index.ToArray());
            Set(d, "MapBurstActualLengthList", lengths.ToArray());
            Set(d, "MapBurstCollidedSymbolList", new int[0]);
            Set(d, "MapBurstCollidedSubchList", new int[0]);
            ((IIntParameter)d["MapZoneNumSubchannel"]).Value = subchannels;
            int idCell = List(d, p + "IDCell").Count > 0 ? Convert.ToInt32(List(d, p + "IDCell")[0]) : 0;
            ((IIntParameter)d["ResCellId"]).Value = idCell;
            ((IIntParameter)d["ResSegment"]).Value = bs ? segment : 0;
            // The downlink PRBS is seeded with 1111, the segment plus one (2 bits) and the cell ID (5 bits).
            ((IIntParameter)d["ResPrbsSeed"]).Value = (0xF << 7) | ((segment + 1) << 5) | (idCell & 0x1F);
            ((IBooleanParameter)d["ResPrbsSeedDetected"]).Value = bs;
            // Each active burst's power as the squared volts into 50 ohms, its pilots' power (a third of the
            // uplink tile's cells, a seventh of the downlink cluster's, 2.5 dB up) and its EVM from its
            // subcarriers' noise and the transmitter's modulation error.
            int n = power.Count;
            float[] v2 = new float[n], pilots = new float[n], evm = new float[n], fmt = new float[n], indices = new float[n];
            for (int i = 0; i < n; i++) {
                double snr = power[i] - 10 * Math.Log10(widths[i] * DataSubcarriersPerSubchannel) - SubcarrierNoise - WimaxOfdmaResults.Attenuation(d);
                v2[i] = (float)(Math.Pow(10, (power[i] - 30) / 10) * 50);
                pilots[i] = (float)(Math.Pow(10, (power[i] + 2.5 - 30 - 10 * Math.Log10(bs ? 7 : 3)) / 10) * 50);
                evm[i] = (float)(100 * Math.Sqrt(Math.Pow(10, -snr / 10) + Math.Pow(10, WimaxOfdmaResults.TransmitterRce / 10)));
                fmt[i] = (int)mods[i];
                indices[i] = active[i];
            }
            Set(d, "ResActiveBurstIndex", indices);
            Set(d, "ResBebopBurstPowerV", v2);
            Set(d, "ResBebopBurstPilotPowerV", pilots);
            Set(d, "ResBebopEvmBurstV", evm);
            Set(d, "DataBurstModFmt", fmt);
            // The burst selection holds a flag for each burst of the zone, new bursts selected.
            ParameterList select = List(d, "SetupDataBurstSelect");
            if (select.Count < lengths.Count) {
                object[] flags = new object[lengths.Count];
                for (int i = 0; i < flags.Length; i++) flags[i] = i < select.Count ? select[i] : true;
                Set(d, "SetupDataBurstSelect", flags);
            }
        }

        // The downlink subchannels the zone uses: those of the groups the bitmask leaves on, and always the
        // group of the preamble's segment (0, 2 or 4). Groups 0, 2 and 4 hold a fifth of the subchannels
        // each (a third when the FFT size is 512 or less, when the odd groups are empty), 1, 3 and 5 the rest.
        private static List<int> Used(IDataDictionary d, int fft, int segment) {
            int total = fft * 30 / 1024, even = fft > 512 ? total / 5 : total / 3, odd = fft > 512 ? (total - 3 * even) / 3 : 0;
            ParameterList mask = List(d, "SetupSubChanGroupBitMask");
            List<int> used = new List<int>();
            for (int g = 0, first = 0; g < 6; first += g % 2 == 0 ? even : odd, g++)
                if (g == 2 * segment || (g < mask.Count && Convert.ToBoolean(mask[g])))
                    used.AddRange(Range(first, g % 2 == 0 ? even : odd));
            return used;
        }

        private static int UplinkSubchannels(int fft) { return fft * 35 / 1024; }

        // The symbol offset and length of the map's first zone on a link.
        private static int[] Zone(IDataDictionary d, string link) {
            return new[] { Field(d, "DemodOfdmaMap_" + link + "SymOffset", 0), Field(d, "DemodOfdmaMap_" + link + "Len", 0) };
        }

        private static string Prefix(IDataDictionary d) {
            object selection = ((IEnumParameter)d["SetupBurstMapSelect"]).Value;
            return selection.Equals(BurstMapSelection.CustomMap) ? "Manual" : "";
        }

        private static void CopyMap(IDataDictionary d, string from, string to) {
            ((IIntParameter)d[to + "DemodOfdmaMap_Count"]).Value = ((IIntParameter)d[from + "DemodOfdmaMap_Count"]).Value;
            ((IntParameter)d[to + "DemodOfdmaMap_Count"]).DefaultValue = ((IIntParameter)d[from + "DemodOfdmaMap_Count"]).Value;
            foreach (string name in ((DataDictionary)d).Names)
                if (name.StartsWith(from + "DemodOfdmaMap_DL_") || name.StartsWith(from + "DemodOfdmaMap_UL_"))
                    Set(d, to + name.Substring(from.Length), List(d, name).ToArray());
        }

        // A list set to the values given, its defaults (the map as first set) with it.
        private static void Set(IDataDictionary d, string name, Array values) {
            ((IDataObject)d[name]).Value = values;
            ListParameter list = d[name] as ListParameter;
            if (list != null) list.DefaultValue = Rows(values);
        }

        private static void Set(IDataDictionary d, string name, object value) { Set(d, name, new[] { value }); }

        private static ParameterList Rows(Array values) {
            ParameterList rows = new ParameterList(values.GetType().GetElementType());
            foreach (object value in values) rows.Add(value);
            return rows;
        }

        private static object[] Repeat(object value, int count) {
            object[] values = new object[count];
            for (int i = 0; i < count; i++) values[i] = value;
            return values;
        }

        private static List<int> Range(int first, int count) {
            List<int> values = new List<int>();
            for (int i = 0; i < count; i++) values.Add(first + i);
            return values;
        }

        private static ParameterList List(IDataDictionary d, string name) { return ((IListParameter)d[name]).Value; }

        private static int Field(IDataDictionary d, string name, int i) {
            ParameterList rows = List(d, name);
            return i < rows.Count ? Convert.ToInt32(rows[i]) : 0;
        }

        private static int Int(IDataDictionary d, string name) { return ((IIntParameter)d[name]).Value; }
    }
}
