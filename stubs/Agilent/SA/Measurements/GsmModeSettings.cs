// Stand-in for the host's GSM/EDGE mode settings that its Radio and Demod menus read and that a GSM measurement
// does not hold itself: the burst type, the modulation schemes looked for (auto or chosen), the carrier bandpass filter, burst
// alignment and search threshold, RF sync delay, AQPSK detection and SCPIR, and the EDGE Evolution licence state
// (off: never licensed here).
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements {
    public static class GsmModeSettings {
        /// <summary>Adds to the dictionary each of these settings that it lacks, at its preset.</summary>
        public static void Fill(IDataDictionary d) {
            Add(d, new EnumParameter<Agilent.SA.Types.GsmBurstType>("BurstType", Agilent.SA.Types.GsmBurstType.Normal));
            Add(d, new BooleanParameter("ModSchemeAuto", true));
            Add(d, new EnumParameter<GsmModSchemeType>("ModScheme", GsmModSchemeType.Gmsk));
            Add(d, new BooleanParameter("ModSchemeHsrAuto", true));
            Add(d, new EnumParameter<GsmHsrModSchemeType>("ModSchemeHsr", GsmHsrModSchemeType.QPSK));
            Add(d, new EnumParameter<GsmManualMethod>("ManualMethod", GsmManualMethod.ForceSynchronous));
            Add(d, new EnumParameter<GsmIncludeExclude>("AqpskAutoDet", GsmIncludeExclude.Include));
            Add(d, new RelativeAmplitudeParameter("AqpskScpir", 0, -15, 15));
            Add(d, new BooleanParameter("CarrierBandpassFilterAuto", true));
            Add(d, new EnumParameter<GsmCarrierBandpassFilter>("CarrierBandpassFilter", default(GsmCarrierBandpassFilter)));
            Add(d, new BooleanParameter("Edge Evo Enable", false));
            Add(d, new EnumParameter<GmskPfer.GsmBurstAlign>("BurstAlign", GmskPfer.GsmBurstAlign.TAIL));
            Add(d, new RelativeAmplitudeParameter("BurstSearchThreshold", -30, -200, 0));
            Add(d, new TimeParameter("RFSyncDelay", 0, -10e-3, 10e-3));
        }

        private static void Add(IDataDictionary d, Keysight.SA.Data.IParameter p) {
            if (!d.Contains(p.Name))
                d[p.Name] = p;
        }
    }
}
