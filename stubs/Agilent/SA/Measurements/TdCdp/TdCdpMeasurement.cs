// Stand-in for the host's TD-SCDMA code domain measurement: the TD-SCDMA EVM measurement's chips, slot code domain,
// powers and marker searches, with the settings and results under the names the code domain screen reads: the code
// domain error of each code, the symbol power and demodulated bits of the code channel asked for (its spreading code
// length and channel number), and the scale settings of each graph.
using System;
using System.Linq;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.TdCdp {
    public class TdCdpMeasurement : TdEvm.TdEvmMeasurement, ICdpMeasurement {
        public TdCdpMeasurement() {
            IDataDictionary d = DataDictionary;
            Enum(d, "ViewSwitch", ViewSelect.CdpView);
            Enum(d, "Demod Bits Format", DemodBitsFormatType.Binary);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MarkerCount, typeof(MarkerTrace), MarkerTrace.CodePower);
            Bool(d, "Composite", false);
            Bool(d, "Actural Flag", true);
            Bool(d, "GraticuleState", true);
            foreach (string key in new[] { "FullVector", "Interpolation", "DirtyMarker" })
                if (!d.Contains(key)) Bool(d, key, false);
            Int(d, "Cdp Spread Code Len", 16, 1, 16);
            Int(d, "Cdp Code Channel", 1, 1, 16);
            Int(d, "Display Spread Code Length", 16, 1, 16);
            Int(d, "Mode Detection", 0, 0, 1);
            foreach (string g in new[] { "Cde", "Cdp2", "Cdp3" }) {
                Int(d, "XScaleDiv" + g, Codes, 1, Codes);
                Int(d, "XScaleRef" + g, 0, 0, Codes);
                Enum(d, "XScaleRefPos" + g, XRefPositionIQ.Left);
                Rel(d, "YScaleDiv" + g, 10, 0.1, 20);
                Double(d, "YScaleRef" + g, 0, -250, 250);
                Enum(d, "YScaleRefPos" + g, Agilent.SA.Types.YRefPosition.Top);
                Bool(d, "YScaleAuto" + g, true);
            }
            foreach (string g in new[] { "Cdsp", "Cdsp2", "Evm", "Mag", "Phase" }) {
                bool power = g.StartsWith("Cdsp");
                Double(d, "XScaleDiv" + g, power ? 4.4 : 86.4, 0.1, 1e4);
                Double(d, "XScaleRef" + g, 0, -1e4, 1e4);
                Enum(d, "XScaleRefPos" + g, XRefPositionIQ.Left);
                Bool(d, "XScaleAuto" + g, true);
                Put(d, new RelativeAmplitudeParameter("YScaleDiv" + g, power ? 10 : g == "Phase" ? 5 : 2, 0.01, 100));
                // The symbol power graph hangs from its 0 dB reference at Top; the error graphs read the positions as Top,
                // Center, Bottom, and draw about a centred 0.
                Double(d, "YScaleRef" + g, 0, -250, 250);
                if (power)
                    Enum(d, "YScaleRefPos" + g, Agilent.SA.Types.YRefPosition.Top);
                else
                    Enum(d, "YScaleRefPos" + g, Agilent.SA.Measurements.YRefPosition.Center);
                Bool(d, "YScaleAuto" + g, true);
            }
            foreach (string key in new[] { "Display CDE Vector", "Symbol Power Display Vector", "Demod Bits Vector", "Midamble Shift Vector" })
                d[key] = new SAListParameter<double>(key);
            // A delta marker's code reads from its reference (either side); each marker's reference starts at the next marker.
            d["MarkerXValue"] = new DoubleParameterArray("MarkerXValue", MarkerCount, 0, -20000, 20000);
            // A marker's type follows its state: an off marker is Off (the views draw the selected marker's reference unless
            // it is Off), one turned on Normal.
            var references = (IIntParameterArray)d["ReferenceTo"];
            var types = (IEnumParameterArray)d["MarkerTypeEnum"];
            var states = (IBooleanParameterArray)d["MarkerState"];
            for (int i = 0; i < MarkerCount; i++) {
                int marker = i, next = (i + 1) % MarkerCount + 1;
                references[i].Value = next;
                MarkerDataHandler.SetMarkerReference(i, next);
                types[i].Value = MarkerDepInfos.MarkerType.Off;
                types[i].AfterValueChanged += (s, e) => {
                    if (MarkerDataHandler.GetMarkerType(marker) == MarkerDepInfos.MarkerType.Off) states[marker].Value = false;
                    DeltaChanged(marker);
                };
                states[i].AfterValueChanged += (s, e) => {
                    if (states[marker].Value != (MarkerDataHandler.GetMarkerType(marker) != MarkerDepInfos.MarkerType.Off))
                        types[marker].Value = states[marker].Value ? MarkerDepInfos.MarkerType.Normal : MarkerDepInfos.MarkerType.Off;
                };
            }
            RememberPresets();
            MeasureCodes();
            // After each measurement of the slot (the settings that measure it anew), its codes.
            foreach (string key in new[] { "Cdp Spread Code Len", "Cdp Code Channel", "MeasInterval", "ChipOffset", "Alpha", "IFGain", "Analysis TimeSlot",
                "QpskEvmResultIqOffsetFp", "IqChips", "Center Frequency", "Radio Device", "Normalize" })
                ((IDataObject)d[key]).AfterValueChanged += (s, e) => MeasureCodes();
        }

        /// <summary>A marker that turns Delta puts its reference marker on, on its trace and at its point, so it reads 0 there
        /// until it moves; one that turns back reads its own value.</summary>
        private void DeltaChanged(int marker) {
            IDataDictionary d = DataDictionary;
            int reference = ((IIntParameterArray)d["ReferenceTo"])[marker].Value - 1;
            if (MarkerDataHandler.GetMarkerType(marker) == MarkerDepInfos.MarkerType.Delta && reference >= 0 && reference < MarkerCount && reference != marker) {
                var traces = (IEnumParameterArray)d["MarkerTraceEnum"];
                if (!Equals(traces[reference].Value, traces[marker].Value)) traces[reference].Value = traces[marker].Value;
                var x = (IDoubleParameterArray)d["MarkerAbsX"];
                x[reference].Value = x[marker].Value;
                if (MarkerDataHandler.GetMarkerType(reference) == MarkerDepInfos.MarkerType.Off) MarkerDataHandler.MarkerTypeDataArray[reference].Value = MarkerDepInfos.MarkerType.Normal;
                MarkerDataHandler.MarkerStateDataArray[reference].Value = true;
                MarkerImmediate.Write(reference, d, MarkerDataHandler);
            }
            MarkerImmediate.Write(marker, d, MarkerDataHandler);
        }

        private static double[] Get(IDataDictionary d, string name) {
            return ((SAListParameter<double>)d[name]).Value.ToArray();
        }

        private static void Set(IDataDictionary d, string name, double[] values) {
            ((SAListParameter<double>)d[name]).Value = new SAListValue<double>(values);
        }

        /// <summary>The result list of each marker trace (by its value): the error traces, the code domain power and error,
        /// the asked channel's symbol power and the polar points' magnitude; the others read the EVM.</summary>
        protected override string[] MarkerTraceLists {
            get {
                string[] lists = Enumerable.Repeat("EVM Vector", 22).ToArray();
                lists[(int)MarkerTrace.MagError] = "Mag Error Vector";
                lists[(int)MarkerTrace.PhaseError] = "Phase Error Vector";
                lists[(int)MarkerTrace.CodePower] = "Display CDP Vector";
                lists[(int)MarkerTrace.RawTrace1] = "Display CDE Vector";
                lists[(int)MarkerTrace.SymbolPower] = "Symbol Power Display Vector";
                lists[(int)MarkerTrace.Polar] = "Polar Magnitude Vector";
                return lists;
            }
        }

        /// <summary>Restore Meas Defaults: the settings back to their presets, then the results computed anew (the presets hold none).</summary>
        public override void Preset() {
            base.Preset();
            MeasureCodes();
        }

        /// <summary>
        /// The code domain error (each code's power against the slot's EVM floor), and the asked code channel's symbols
        /// (the slot's chips despread by the channel's code of the asked spreading code length): their powers and bits.
        /// </summary>
        private void MeasureCodes() {
            IDataDictionary d = DataDictionary;
            lock (SyncRoot) {
                double shift = CodePowerShift;
                double[] cdp = Get(d, "Display CDP Vector").Select(v => v - shift).ToArray(), i = Get(d, "I Polar Trace"), q = Get(d, "Q Polar Trace");
                double evmFloor = 20 * Math.Log10(Math.Max(1e-6, Get(d, "EVM Vector").DefaultIfEmpty(0).Average() / 100));
                double[] cde = cdp.Select(v => Math.Min(v, evmFloor) - 10).ToArray();
                Set(d, "Display CDE Vector", cde.Select(v => v + shift).ToArray());
                int sf = ((IIntParameter)d["Cdp Spread Code Len"]).Value, channel = Math.Min(((IIntParameter)d["Cdp Code Channel"]).Value, sf);
                ((IIntParameter)d["Display Spread Code Length"]).Value = sf;
                int symbols = i.Length / Math.Max(1, sf);
                double[] power = new double[symbols], bits = new double[2 * symbols];
                for (int s = 0; s < symbols; s++) {
                    double si = 0, sq = 0;
                    for (int k = 0; k < sf; k++) {
                        double sign = ((k * channel) & 1) == 0 ? 1 : -1;
                        si += sign * i[s * sf + k]; sq += sign * q[s * sf + k];
                    }
                    si /= sf; sq /= sf;
                    power[s] = 10 * Math.Log10(Math.Max(1e-10, si * si + sq * sq));
                    bits[2 * s] = si < 0 ? 1 : 0;
                    bits[2 * s + 1] = sq < 0 ? 1 : 0;
                }
                Set(d, "Symbol Power Display Vector", power);
                Set(d, "Demod Bits Vector", bits);
                Set(d, "Midamble Shift Vector", new double[] { 0 });
                // The scalar results as the code domain screen reads them (24 values): the asked channel's EVM, magnitude and
                // phase error (RMS, peak, position), its absolute and relative power and error, the active channels and the
                // slot's power, the peak error of the active and of all codes (value, code length, code), the midamble shifts.
                double[] evm = Get(d, "EVM Vector"), mag = Get(d, "Mag Error Vector"), phase = Get(d, "Phase Error Vector"), flags = Get(d, "Display CD Active Flag Vector");
                Func<double[], double> rms = v => Math.Sqrt(v.Select(x => x * x).DefaultIfEmpty(0).Average());
                Func<double[], double> peak = v => v.Select(Math.Abs).DefaultIfEmpty(0).Max();
                // A peak's position: the symbol of the asked channel that holds its chip.
                Func<double[], double> at = v => Math.Floor(Array.IndexOf(v.Select(Math.Abs).ToArray(), peak(v)) / (double)Math.Max(1, sf));
                double total = Get(d, "Total Power Vector").DefaultIfEmpty(0).First();
                int code = Math.Max(0, channel - 1) % Math.Max(1, cdp.Length);
                int activeCode = Array.IndexOf(flags, 1.0), peakCode = Array.IndexOf(cde, cde.DefaultIfEmpty(0).Max());
                double[] list = { rms(evm), peak(evm), at(evm), rms(mag), peak(mag), at(mag), rms(phase), peak(phase), at(phase), 0,
                    flags.Count(f => f > 0), total, total + cdp[code], cdp[code], 0, cde[code],
                    activeCode < 0 ? double.NegativeInfinity : cde[activeCode], Codes, activeCode < 0 ? double.NegativeInfinity : activeCode,
                    cde[peakCode], Codes, peakCode, 8, ((IIntParameter)d["Mode Detection"]).Value };
                Set(d, "Scalar Results", list);
                // The channel table's error: that of each listed code.
                Set(d, "Channel List Cde In Db Vector", Get(d, "Channel List Code Index Vector").Select(c => cde[(int)c]).ToArray());
                FillMarkerTraces();
            }
        }
    }
}
