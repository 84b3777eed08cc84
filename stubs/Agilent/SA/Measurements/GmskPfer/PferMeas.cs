// Stand-in for the host's GMSK phase and frequency error measurement: its dictionary of settings and results, and a burst's
// phase error, I/Q vector and envelope computed from those settings (again whenever one of them or the view changes).
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.GmskPfer {
    public class PferMeas : MeasurementBase {
        private bool _resultsUpdated;

        public PferMeas() : base("Pfer") {
            PferParameters.Fill(DataDictionary);
            RememberPresets();
            ResultsGen = new PferResultsGen(DataDictionary);
            MarkerDataHandler = new PferMarkerDataHandler(DataDictionary, ResultsGen);
            foreach (string name in new[] { "Center Frequency", "ReferenceLevel", "Radio Device", "BTSType", "TscAutoDetected", "Limit Test",
                "RMS Phase Error Limit for MS", "RMS Phase Error Limit for BTS", "Peak Phase Error Limit for MS", "Peak Phase Error Limit for BTS",
                "Frequency Error Limit for MS", "Frequency Error Limit for BTS", "Frequency Error Limit for mBTS", "Frequency Error Limit for pBTS",
                "Current View" })
                ((IParameter)DataDictionary[name]).AfterValueChanged += (s, e) => Compute();
            Compute();
        }

        public PferMarkerDataHandler MarkerDataHandler { get; private set; }
        public PferResultsGen ResultsGen { get; private set; }

        public object SyncRoot { get { return DisplaySyncRoot; } }

        /// <summary>True once after new results: the view draws them, and the flag clears.</summary>
        public bool GetStatusForUpdate() {
            bool updated = _resultsUpdated;
            _resultsUpdated = false;
            return updated;
        }

        private void Compute() {
            lock (SyncRoot) {
                ResultsGen.Compute();
                _resultsUpdated = true;
            }
        }

        public override void Preset() {
            base.Preset();
            Compute();
        }
    }
}
