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
            // The analyzer's and the GSM radio's common settings, as the power vs time stand-in holds them.
            DataDictionary common = (DataDictionary)new Agilent.SA.Measurements.PvT.PvTMeasurement().DataDictionary;
            foreach (string name in new System.Collections.Generic.List<string>(common.Names))
                DataDictionary[name] = common[name];
            IDataDictionary d = DataDictionary;
            GpsaParameters.Enum(d, "MeasType", Agilent.SA.MAC.Orfs.MeasType.ModAndSwitch);
            GpsaParameters.Enum(d, "MeasMethod", Agilent.SA.MAC.Orfs.MeasMethod.MultiOffset);
            GpsaParameters.Enum(d, "MultiOffsetFreqList", Agilent.SA.MAC.Orfs.MultiOffsetFreqencyList.Standard);
            GpsaParameters.Enum(d, "ViewSelection", ViewSelection.Summary);
            GpsaParameters.Bool(d, "ResultDataReady", true);
            GpsaParameters.Bool(d, "PartialUpdateNeeded", false);
            GpsaParameters.Bool(d, "DirtyMarker", false);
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
