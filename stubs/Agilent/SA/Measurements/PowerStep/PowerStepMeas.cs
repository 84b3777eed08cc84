// Stand-in for the host's power step (power control) measurement: its dictionary of settings and results, and the slots' powers and phases
// computed from those settings (again whenever one of them changes).
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PowerStep {
    public class PowerStepMeas : MeasurementBase {
        public PowerStepMeas() : base("PowerStep") {
            PowerStepParameters.Fill(DataDictionary);
            RememberPresets();
            MarkerPG = new ParamGroupMarker(DataDictionary);
            ResultsGen = new PowerStepResultsGen(DataDictionary);
            foreach (string name in new[] { "Capture Interval", "Meas Type", "ReferenceLevel", "Chip Rate", "Center Frequency",
                "Meas Intvl Slot Phase", "Number Of PRACH Preamble", "Number Of PRACH Message", "PRACH Noise Floor",
                "Slot Number", "First Slot Number" })
                ((IParameter)DataDictionary[name]).AfterValueChanged += (s, e) => Compute();
            Compute();
        }

        public object SyncRoot { get { return DisplaySyncRoot; } }

        /// <summary>The marker parameters and their actions.</summary>
        public ParamGroupMarker MarkerPG { get; private set; }

        public PowerStepResultsGen ResultsGen { get; private set; }

        private void Compute() {
            lock (SyncRoot) ResultsGen.Compute();
        }

        public override void Preset() {
            base.Preset();
            Compute();
        }
    }
}
