// Stand-in for the host's WLAN channel power measurement: the channel power of a WLAN signal with the
// WLAN radio standard, and for the two-segment (80+80 MHz) standards each segment's carrier frequency
// and the power and density measured in 80 MHz around it, each failing while its limit is on and exceeded.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ChannelPower {
    public class WlanChpMeasurement : ChpMeasurement {
        private const double SegmentBw = 80e6;
        private static readonly string[] Segments = { "First", "Second" };

        public WlanChpMeasurement() : base(MeasMode.Wlan, 200e6, 18e6) {
            IDataDictionary d = DataDictionary;
            GpsaParameters.Enum(d, "WLANRadioStd", WLANRadioStandard.IEEE802_11a);
            double center = ((IFrequencyParameter)d["Center Frequency"]).Value;
            GpsaParameters.Freq(d, "CarrierFreqSegment1", center - SegmentBw / 2, 0, 50e9);
            GpsaParameters.Freq(d, "CarrierFreqSegment2", center + SegmentBw / 2, 0, 50e9);
            foreach (string s in Segments) {
                GpsaParameters.Double(d, "Wlan" + s + "ChannelPower", double.NaN, double.MinValue, double.MaxValue).Unit = "dBm";
                GpsaParameters.Double(d, "Wlan" + s + "ChannelPsd", double.NaN, double.MinValue, double.MaxValue).Unit = "dBm";
                GpsaParameters.Bool(d, "Wlan" + s + "PowerFail", false);
                GpsaParameters.Bool(d, "Wlan" + s + "PsdFail", false);
            }
            Start();
        }

        protected override bool IsResult(string name) {
            return base.IsResult(name) || name.EndsWith("ChannelPower", StringComparison.Ordinal) || name.EndsWith("ChannelPsd", StringComparison.Ordinal);
        }

        protected override void ComputeResults(double[] dbm, double start, double span) {
            base.ComputeResults(dbm, start, span);
            IDataDictionary d = DataDictionary;
            if (d["CarrierFreqSegment1"] == null) return;
            for (int i = 0; i < Segments.Length; i++) {
                double c = ((IFrequencyParameter)d["CarrierFreqSegment" + (i + 1)]).Value;
                double power = BandPower(dbm, start, span, c - SegmentBw / 2, c + SegmentBw / 2);
                double psd = Psd(power, SegmentBw);
                ((IDoubleParameter)d["Wlan" + Segments[i] + "ChannelPower"]).Value = power;
                ((IDoubleParameter)d["Wlan" + Segments[i] + "ChannelPsd"]).Value = psd;
                ((IBooleanParameter)d["Wlan" + Segments[i] + "PowerFail"]).Value = On("Power Limit State") && power > Level("Power Limit");
                ((IBooleanParameter)d["Wlan" + Segments[i] + "PsdFail"]).Value = On("PSD Limit State") && power - 10 * Math.Log10(SegmentBw / 1e6) > Level("PSD Limit");
            }
        }

        private bool On(string name) { return ((IBooleanParameter)DataDictionary[name]).Value; }
        private double Level(string name) { return ((IAmplitudeParameter)DataDictionary[name]).Value; }
    }
}
