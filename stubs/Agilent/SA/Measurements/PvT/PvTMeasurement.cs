// Stand-in for the host's GSM/EDGE power vs time measurement: its dictionary of settings and results, and a burst's RF envelope computed from those settings.
using System;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PvT {
    public class PvTMeasurement : MeasurementBase {
        private readonly MarkerDataHandler _markers;

        public PvTMeasurement() : base("PvT") {
            PvTParameters.Fill(this, DataDictionary);
            RememberPresets();
            ResultsGen = new PvTResultsGen(this);
            _markers = new MarkerDataHandler(DataDictionary, ResultsGen.TraceValueAt);
            ResultsGen.Compute();
        }

        public MarkerDataHandler MarkerDataHandler { get { return _markers; } }
        public PvTResultsGen ResultsGen { get; private set; }

        /// <summary>Set when new results are there; the view clears it once it has drawn them.</summary>
        public bool ResultsUpdated { get; set; } = true;

        public object SyncRoot { get { return DisplaySyncRoot; } }

        public override void Preset() {
            base.Preset();
            ResultsGen.Compute();
        }
    }
}
