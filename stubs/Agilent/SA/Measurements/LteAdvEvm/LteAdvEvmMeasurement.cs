// Stand-in for the host's LTE-Advanced modulation analysis measurement: a VSA measurement with the
// LTE demodulation settings of each component carrier (a data dictionary of its own per carrier),
// its duplex mode, the carriers' user mappings, the Copy To choice of the carriers counted and the
// trace update switch the view presets use.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Measurements.LteAdvCommon;
using Agilent.SA.Measurements.VSA;
using Agilent.Vsa.LTE;
using Keysight.SA.Data;
using LteDuplexMode = Agilent.SA.Measurements.Lte.LteDuplexMode;

namespace Agilent.SA.Measurements.LteAdvEvm {
    public class LteAdvEvmMeasurement : VsaMeasurementBaseEx {
        private readonly LteAdvParameterSetSerializer _serializer = new LteAdvParameterSetSerializer(LteAdvEvmNameStrings.MaxComponentCarriers);
        private readonly LteAdvSAMManager _samManager = new LteAdvSAMManager();

        public LteAdvEvmMeasurement() : this("LTE-Advanced Mod Analysis") {
        }

        public LteAdvEvmMeasurement(string name) : base(name) {
            // The carrier and averaging settings of the Meas Setup menu and its Copy To menu.
            IDataDictionary d = DataDictionary;
            GpsaParameters.Enum(d, "LteAdvEvmSelectedComponentCarrier", LteAdvComponentCarrier.CC0);
            GpsaParameters.Enum(d, "Auto Range For CC", LteAdvExtendedCarrier.All);
            GpsaParameters.Enum(d, "DemodLTELinkType", Agilent.SA.Types.LteLinkType.Downlink);
            GpsaParameters.Enum(d, "LteAdvAcquisitionMode", LteAdvAcquisitionMode.Sequenced);
            GpsaParameters.Int(d, "LteAdvEvmNumberOfAverages", 10, 1, 10000);
            GpsaParameters.Bool(d, "LteAdvEvmAvgEnable", false);
            GpsaParameters.Int(d, "NumComponentCarriers", 2, 1, LteAdvEvmNameStrings.MaxComponentCarriers);
            GpsaParameters.Put(d, new CopyToComponentCarrierParameter("EvmCopyToComponentCarrier", (IIntParameter)d["NumComponentCarriers"], (IEnumParameter)d["LteAdvEvmSelectedComponentCarrier"]));
            RememberPresets();
        }

        public LteDuplexMode DuplexMode { get; set; }
        public LteAdvSAMManager SAMManager { get { return _samManager; } }
        public LteAdvParameterSetSerializer FormatParameterSetSerializer { get { return _serializer; } }
        public IMessageService MessageService { get { return InstrumentServiceProvider.GetService<IMessageService>(); } }
        public bool IsRecalling { get; set; }
        public bool ProgressChanged { get; set; }

        /// <summary>True while a preset runs.</summary>
        public bool _inPreset;

        public override void Preset() {
            _inPreset = true;
            try { base.Preset(); } finally { _inPreset = false; }
        }

        /// <summary>While false, trace changes are not drawn; FireUpdateTraceFromName draws them at once.</summary>
        public bool EnableUpdateTrace { get; set; } = true;

        public void FireUpdateTraceFromName() {
            if (EnableUpdateTrace) Update();
        }

        public void AbortAndRestart() {
            Update();
        }

        /// <summary>The highest resource block index of a channel bandwidth.</summary>
        public static int GetMaxRbIndex(LteBandwidthType bandwidth) {
            switch (bandwidth) {
                case LteBandwidthType.Nrb_6: return 5;
                case LteBandwidthType.Nrb_15: return 14;
                case LteBandwidthType.Nrb_25: return 24;
                case LteBandwidthType.Nrb_50: return 49;
                case LteBandwidthType.Nrb_75: return 74;
                default: return 99;
            }
        }

        /// <summary>Whether a subframe may carry MBSFN: never 0 and 5 in FDD; in TDD only 3, 4, 7, 8 and 9.</summary>
        public static bool IsMbsfnSubframeAvailable(int subframe, LteDuplexMode mode) {
            if (mode == LteDuplexMode.Tdd) return subframe == 3 || subframe == 4 || subframe >= 7;
            return subframe != 0 && subframe != 5;
        }
    }
}
