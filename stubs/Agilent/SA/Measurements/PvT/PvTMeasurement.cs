// Stand-in for the host's GSM/EDGE power vs time measurement: its dictionary of settings and results, and a burst's RF envelope computed from those settings.
using System;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PvT {
    public class PvTMeasurement : MeasurementBase {
        private readonly DeltaMarkerDataHandler _markers;

        /// <summary>The radio standard measured: GSM, EDGE or WiMAX.</summary>
        public MeasMode m_MeasMode;

        public PvTMeasurement() : this(MeasMode.GSM) {
        }

        public PvTMeasurement(MeasMode mode) : base("PvT") {
            m_MeasMode = mode;
            PvTParameters.Fill(this, DataDictionary);
            RememberPresets();
            ResultsGen = new PvTResultsGen(this);
            _markers = new DeltaMarkerDataHandler(DataDictionary, ResultsGen.TraceValueAt);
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
