// Stand-in for the host's output RF spectrum (ORFS) measurement: its dictionary of settings and results, and the offsets' powers computed from those settings.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Orfs {
    public class OrfsMeasurement : MeasurementBase {
        public enum ApplyLevelOffset { No, Auto }
        public enum ViewSelection { Summary, CarrierInfo, MeasSetup }
        public enum MarkerTrace { RfEnvMod, AmpSpec, LimitMod, LimitModulation, Mod, PSum, RFEnvelope, RFEnvelopeSwitching, RMax, RfEnvSw, Sw, SwpSpecMod, SwpSpectrum, Trace3, Trace4 }

        public MeasMode m_measMode = MeasMode.Gsm;

        public OrfsMeasurement() : base("Orfs") {
            RememberPresets();
            MarkerDataHandler = new OrfsMarkerDataHandler(DataDictionary, m => new double[0], m => i => i, m => TimeFrequencyUnit.Frequency);
        }

        public OrfsMarkerDataHandler MarkerDataHandler { get; private set; }
        /// <summary>The measurement holds nothing to release.</summary>
        public void Dispose() {
        }

        public object SyncRoot { get { return DisplaySyncRoot; } }
    }
}
