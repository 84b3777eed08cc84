// Stand-in for the host's occupied bandwidth measurement: from the swept trace, the band holding
// the set percentage of the total power (its edges, the transmit frequency error), and the band
// where the level stays within x dB of the peak.
using System;
using Agilent.SA.Measurements.ChannelPower;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.OccupiedBW {
    public class ObwMeasurement : ChpMeasurementBase {
        public ObwMeasurement() : this(MeasMode.Spectrum) {
        }

        public ObwMeasurement(MeasMode mode) : base(mode, 10e6, 2e6) {
            IDataDictionary d = DataDictionary;
            GpsaParameters.Double(d, "OBW Percent Pwr", 99, 10, 99.99);
            GpsaParameters.Rel(d, "x DB", -26, -100, -0.1);
            GpsaParameters.Bool(d, "x dB Boundaries", false);
            GpsaParameters.Bool(d, "Max Hold", false);
            GpsaParameters.Enum(d, "OBW View", ObwView.GraphAndResults);
            GpsaParameters.Enum(d, "Boundary Frequency", BoundaryFrequencyType.Offset);
            GpsaParameters.Enum(d, "Power Ref Type", PowerRef.TotalPower);
            GpsaParameters.Freq(d, "Limit", 10e6, 0, 10e9);
            GpsaParameters.Bool(d, "ObwLimitBWAutoMan", true);
            GpsaParameters.Bool(d, "ObwSpanAutoMan", true);
            GpsaParameters.Int(d, "ActiveCarriers", 1, 1, 12);
            GpsaParameters.FillLteAdvCarrier(d);
            GpsaParameters.Freq(d, "ObwActualCenterFrequency", 1e9, GpsaParameters.MinFrequency, GpsaParameters.MaxFrequency);
            GpsaParameters.Freq(d, "ObwActualSpan", 10e6, 0, GpsaParameters.MaxFrequency);
            foreach (string side in new[] { "Lower", "Upper" }) {
                foreach (string what in new[] { "Obw", "XdB" }) {
                    GpsaParameters.Freq(d, side + what + "AbsFrequency", 0, double.MinValue, double.MaxValue);
                    GpsaParameters.Freq(d, side + what + "OffsetFrequency", 0, double.MinValue, double.MaxValue);
                    GpsaParameters.Amp(d, side + what + "AbsPower", 0, -1000, 1000);
                }
                GpsaParameters.Double(d, side + "ObwRelPower", 0, -1000, 1000);
            }
            GpsaParameters.Freq(d, "XdBReferencePowerAbsFrequency", 0, double.MinValue, double.MaxValue);
            GpsaParameters.Freq(d, "XdBReferencePowerOffsetFrequency", 0, double.MinValue, double.MaxValue);
            GpsaParameters.Amp(d, "MaxPower", 0, -1000, 1000);
            GpsaParameters.Double(d, "CenterOfOBWRange", 0, double.MinValue, double.MaxValue);
            GpsaParameters.Double(d, "CenterOfXdBRange", 0, double.MinValue, double.MaxValue);
            GpsaParameters.Freq(d, "OccupiedBWResult", 0, 0, double.MaxValue);
            GpsaParameters.Amp(d, "TotalPowerResult", 0, -1000, 1000);
            GpsaParameters.Freq(d, "TransmitFrequencyErrorResult", 0, double.MinValue, double.MaxValue);
            GpsaParameters.Freq(d, "XdbBandwidthResult", 0, 0, double.MaxValue);
            // LTE-Advanced TDD: the uplink/downlink allocation of each component carrier.
            if (mode == MeasMode.Lte)
                d["ModeUlDlAlloc"] = new EnumParameterArray("ModeUlDlAlloc", 5, typeof(LteUlDlAllocationType), LteUlDlAllocationType.Type0Config);
            // Multi-standard radio: the carrier configuration its frequency panel sets up; the sweep is centred on the carrier reference.
            if (mode == MeasMode.Msr) {
                Agilent.SA.Measurements.Msr.MsrCarrierParameters.Fill(d, 12);
                IFrequencyParameter carrierRef = (IFrequencyParameter)d["CarrierRefFreq"];
                carrierRef.AfterValueChanged += (s, e) => ((IFrequencyParameter)d["Center Frequency"]).Value = carrierRef.Value;
            }
            // Bluetooth: the channel settings of its frequency panel; the channel sets the center on the plan from 2402 MHz, 1 MHz apart.
            if (mode == MeasMode.BT) {
                GpsaParameters.Enum(d, "RadioMode", BtModeStateFactory.RadioStd.BASIC);
                GpsaParameters.Enum(d, "LEPhy", BtModeStateFactory.LEPhyEnum.One_Mbps);
                GpsaParameters.Enum(d, "Geography", BtModeStateFactory.Geography.Others);
                GpsaParameters.Enum(d, "LMHChannel", BtModeStateFactory.LMHChannel.Low);
                DoubleParameter channel = GpsaParameters.Double(d, "ChannelNum", 0, 0, 78);
                IFrequencyParameter center = (IFrequencyParameter)d["Center Frequency"];
                channel.AfterValueChanged += (s, e) => center.Value = 2402e6 + channel.Value * 1e6;
                center.Value = 2402e6;
            }
            // The remote results: element 3 is the per-carrier list, its first value the number of carriers.
            d["MEAS/READ/FETC Results"] = new SAListParameterArray<double>("MEAS/READ/FETC Results", 4);
            Engine.Signal = Carrier;
            Start();
        }

        /// <summary>The OBW graph calls a normal marker TraceData and a delta marker Reference.</summary>
        protected override Agilent.SA.Measurements.ChannelPower.ChpMarkerDataHandler CreateMarkerHandler() {
            return new Agilent.SA.Measurements.ChannelPower.ChpMarkerDataHandler(this, MarkerDepInfos.MarkerType.TraceData, MarkerDepInfos.MarkerType.Reference);
        }

        /// <summary>The measurement of the mode named modeName (the name of its dictionary's parent, the mode's own).</summary>
        public ObwMeasurement(MeasMode mode, string modeName) : this(mode) {
            ((DataDictionary)DataDictionary).Parent = new DataDictionary(modeName);
        }

        protected override bool IsResult(string name) {
            return base.IsResult(name) || name.EndsWith("AbsFrequency", StringComparison.Ordinal) || name.EndsWith("OffsetFrequency", StringComparison.Ordinal)
                || name.EndsWith("AbsPower", StringComparison.Ordinal) || name.EndsWith("RelPower", StringComparison.Ordinal)
                || name == "MaxPower" || name.StartsWith("CenterOf", StringComparison.Ordinal) || name.StartsWith("ObwActual", StringComparison.Ordinal);
        }

        protected override void ComputeResults(double[] dbm, double start, double span) {
            base.ComputeResults(dbm, start, span);
            IDataDictionary d = DataDictionary;
            int n = dbm.Length;
            if (n < 2) return;
            double step = span / (n - 1), center = ((IFrequencyParameter)d["Center Frequency"]).Value;
            double[] cumulative = new double[n];
            double total = 0;
            for (int i = 0; i < n; i++) cumulative[i] = total += Math.Pow(10, dbm[i] / 10);
            double share = ((IDoubleParameter)d["OBW Percent Pwr"]).Value / 100;
            int lo = 0, hi = n - 1;
            while (lo < n - 1 && cumulative[lo] < total * (1 - share) / 2) lo++;
            while (hi > 0 && cumulative[hi - 1] > total * (1 + share) / 2) hi--;
            int peak = 0;
            for (int i = 1; i < n; i++) if (dbm[i] > dbm[peak]) peak = i;
            double xdb = ((IDoubleParameter)d["x DB"]).Value;
            int xlo = peak, xhi = peak;
            while (xlo > 0 && dbm[xlo - 1] >= dbm[peak] + xdb) xlo--;
            while (xhi < n - 1 && dbm[xhi + 1] >= dbm[peak] + xdb) xhi++;
            double totalDbm = BandPower(dbm, start, span, start, start + span);
            Set(d, "LowerObwAbsFrequency", start + lo * step);
            Set(d, "UpperObwAbsFrequency", start + hi * step);
            Set(d, "LowerObwOffsetFrequency", start + lo * step - center);
            Set(d, "UpperObwOffsetFrequency", start + hi * step - center);
            Set(d, "LowerObwAbsPower", dbm[lo]);
            Set(d, "UpperObwAbsPower", dbm[hi]);
            Set(d, "LowerObwRelPower", dbm[lo] - totalDbm);
            Set(d, "UpperObwRelPower", dbm[hi] - totalDbm);
            Set(d, "LowerXdBAbsFrequency", start + xlo * step);
            Set(d, "UpperXdBAbsFrequency", start + xhi * step);
            Set(d, "LowerXdBOffsetFrequency", start + xlo * step - center);
            Set(d, "UpperXdBOffsetFrequency", start + xhi * step - center);
            Set(d, "LowerXdBAbsPower", dbm[xlo]);
            Set(d, "UpperXdBAbsPower", dbm[xhi]);
            Set(d, "XdBReferencePowerAbsFrequency", start + peak * step);
            Set(d, "XdBReferencePowerOffsetFrequency", start + peak * step - center);
            Set(d, "MaxPower", dbm[peak]);
            Set(d, "OccupiedBWResult", (hi - lo) * step);
            Set(d, "TotalPowerResult", totalDbm);
            Set(d, "TransmitFrequencyErrorResult", start + (lo + hi) * step / 2 - center);
            Set(d, "XdbBandwidthResult", (xhi - xlo) * step);
            Set(d, "ObwActualCenterFrequency", center);
            Set(d, "ObwActualSpan", span);
            Set(d, "CenterOfOBWRange", start + (lo + hi) * step / 2);
            Set(d, "CenterOfXdBRange", start + (xlo + xhi) * step / 2);
            int carriers = ((IIntParameter)d["ActiveCarriers"]).Value;
            SAListParameterArray<double> results = (SAListParameterArray<double>)d["MEAS/READ/FETC Results"];
            results[0].Value = new[] { (hi - lo) * step, totalDbm, start + (lo + hi) * step / 2 - center, (xhi - xlo) * step };
            results[3].Value = new double[] { carriers, (hi - lo) * step, totalDbm };
        }

        private static void Set(IDataDictionary d, string name, double value) {
            ((IDoubleParameter)d[name]).Value = value;
        }
    }
}
