// Stand-in for the Bluetooth mode's monitor spectrum measurement: the monitor spectrum with the
// Bluetooth channel settings its screen reads (radio standard, LE physical layer, channel number,
// low/mid/high channel, geography). The channel and the centre frequency follow each other on the
// channel plan from 2402 MHz (1 MHz apart, 2 MHz for the wide standard); a low/mid/high pick sets
// the channel.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.BtModeStateFactory;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.MonitorSpectrum {
    public class BtMonitorSpecMeasurement : MonitorSpecMeasurement {
        public const double FirstChannelFrequency = 2402e6;
        private bool _coupling;

        public BtMonitorSpecMeasurement() {
            IDataDictionary d = DataDictionary;
            EnumParameter radio = Enum(d, "RadioMode", RadioStd.BASIC);
            Enum(d, "LEPhy", LEPhyEnum.One_Mbps);
            Enum(d, "Geography", Geography.Others);
            DoubleParameter channel = Double(d, "ChannelNum", 0, -1e4, 1e4);
            EnumParameter lmh = Enum(d, "LMHChannel", LMHChannel.Low);
            IFrequencyParameter center = (IFrequencyParameter)d["Center Frequency"];
            channel.AfterValueChanged += (s, e) => Couple(() => center.Value = FirstChannelFrequency + channel.Value * Spacing);
            center.AfterValueChanged += (s, e) => Couple(() => channel.Value = (center.Value - FirstChannelFrequency) / Spacing);
            lmh.AfterValueChanged += (s, e) => channel.Value = LmhChannelNumber((LMHChannel)lmh.Value);
            radio.AfterValueChanged += (s, e) => Couple(() => channel.Value = (center.Value - FirstChannelFrequency) / Spacing);
            center.Value = FirstChannelFrequency;
            channel.Value = 0;
            GpsaParameters.RememberPresets(d);
        }

        /// <summary>Channel spacing: 2 MHz for the wide standard, else 1 MHz.</summary>
        public double Spacing {
            get { return IsWide ? 2e6 : 1e6; }
        }

        /// <summary>The carrier is one channel wide.</summary>
        protected override double ChannelBandwidth { get { return Spacing; } }

        private bool IsWide {
            get { IEnumParameter radio = DataDictionary["RadioMode"] as IEnumParameter; return radio != null && RadioStd.WPAN_3_0.Equals(radio.Value); }
        }

        /// <summary>The channel of a low/mid/high pick: 0, 39, 78 (0, 20, 39 for the wide standard).</summary>
        public int LmhChannelNumber(LMHChannel pick) {
            int last = IsWide ? 39 : 78;
            switch (pick) {
                case LMHChannel.Mid: return IsWide ? 20 : 39;
                case LMHChannel.High: return last;
                default: return 0;
            }
        }

        private void Couple(Action set) {
            if (_coupling) return;
            _coupling = true;
            try { set(); }
            finally { _coupling = false; }
        }
    }
}
