// Stand-in for the host's power step (power control) measurement: its dictionary of settings and results, and the slots' powers and phases
// computed from those settings (again whenever one of them changes).
using System;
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
            IDoubleParameterArray position = (IDoubleParameterArray)DataDictionary[NameStringMarker.MarkerXPosition];
            ITimeParameterArray time = (ITimeParameterArray)DataDictionary[NameStringMarker.MarkerXValue];
            IBooleanParameterArray state = (IBooleanParameterArray)DataDictionary[NameStringMarker.MarkerState];
            IEnumParameterArray type = (IEnumParameterArray)DataDictionary[NameStringMarker.MarkerType];
            for (int i = 0; i < PowerStepParameters.Markers; i++) {
                int marker = i;
                state[i].AfterValueChanged += (s, e) => {
                    bool any = false;
                    for (int k = 0; k < state.Size; k++) any |= state[k].Value;
                    ((IBooleanParameter)DataDictionary[NameStringMarker.IsAnyMarkerOn]).Value = any;
                };
                position[i].AfterValueChanged += (s, e) => {
                    UpdateMarker(marker);
                    // A delta marker's time is read from its reference's.
                    for (int k = 0; k < PowerStepParameters.Markers; k++)
                        if (k != marker && Reference(k) == marker) UpdateMarker(k);
                };
                // A delta marker's time entered is its distance from its reference.
                time[i].AfterValueChanged += (s, e) => {
                    int r = Reference(marker);
                    double k = Math.Round(time[marker].Value / SampleInterval) + (r < 0 ? 0 : position[r].Value);
                    if (position[marker].Value != k) position[marker].Value = k;
                };
                // A marker made Delta turns its reference marker on where it stands.
                type[i].AfterValueChanged += (s, e) => {
                    int r = Reference(marker);
                    if (r >= 0 && !state[r].Value) {
                        position[r].Value = position[marker].Value;
                        state[r].Value = true;
                    }
                    UpdateMarker(marker);
                };
            }
            Compute();
        }

        private double SampleInterval { get { return ((ITimeParameter)DataDictionary[NameStringTimeFreq.SampleInterval]).Value; } }

        private static readonly EnumMarkerTraceType[] TraceOrder = {
            EnumMarkerTraceType.trace1, EnumMarkerTraceType.trace2, EnumMarkerTraceType.trace3, EnumMarkerTraceType.trace4, EnumMarkerTraceType.trace5 };

        // The reference marker (from 0, by RelativeTo) of a delta marker, else -1.
        private int Reference(int i) {
            int r = ((IIntParameterArray)DataDictionary[NameStringMarker.RelativeTo])[i].Value - 1;
            bool delta = (MarkerDepInfos.MarkerType)((IEnumParameterArray)DataDictionary[NameStringMarker.MarkerType])[i].Value == MarkerDepInfos.MarkerType.Delta;
            return delta && r != i && r >= 0 && r < PowerStepParameters.Markers ? r : -1;
        }

        // A marker at a point of its trace (MarkerXPosition): its time (a delta marker's from its reference's) and its trace's value there.
        private void UpdateMarker(int i) {
            IDoubleParameterArray position = (IDoubleParameterArray)DataDictionary[NameStringMarker.MarkerXPosition];
            IEnumParameterArray trace = (IEnumParameterArray)DataDictionary[NameStringMarker.MarkerTrace];
            SAListParameterArray<double> traces = (SAListParameterArray<double>)DataDictionary[NameStringTrace.TraceArray];
            int t = Math.Max(0, Array.IndexOf(TraceOrder, (EnumMarkerTraceType)trace[i].Value));
            double[] y = (double[])(object)traces[t].Value.ToArray();
            if (y.Length == 0) return;
            int k = Math.Max(0, Math.Min(y.Length - 1, (int)Math.Round(position[i].Value)));
            ((IDoubleParameterArray)DataDictionary[NameStringMarker.MarkerYValue])[i].Value = y[k];
            int r = Reference(i);
            ((ITimeParameterArray)DataDictionary[NameStringMarker.MarkerXValue])[i].Value = (k - (r < 0 ? 0 : Math.Round(position[r].Value))) * SampleInterval;
            ((IDoubleParameterArray)DataDictionary[NameStringMarker.MarkerXValueAbs])[i].Value = k * SampleInterval;
        }

        public object SyncRoot { get { return DisplaySyncRoot; } }

        /// <summary>The marker parameters and their actions.</summary>
        public ParamGroupMarker MarkerPG { get; private set; }

        public PowerStepResultsGen ResultsGen { get; private set; }

        private void Compute() {
            lock (SyncRoot) ResultsGen.Compute();
            for (int i = 0; i < PowerStepParameters.Markers; i++) UpdateMarker(i);
        }

        public override void Preset() {
            base.Preset();
            Compute();
        }
    }
}
