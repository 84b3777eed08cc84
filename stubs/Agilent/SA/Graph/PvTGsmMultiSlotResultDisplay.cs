// Stand-in for the host's PvTGsmMultiSlotResultDisplay: the per-slot powers of a multi-slot power vs time, drawn as text lines.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTGsmMultiSlotResultDisplay : TextLinesDisplay {
        public bool AutoOn { set { SetLine("PCL Auto", value); } }
        public double FirstErrorPt { set { SetLine("First Error Point", value); } }
        public bool IsMs { set { SetLine("Device", value ? "MS" : "BTS"); } }
        public bool LimitTest { set { SetLine("Limit Test", value ? "On" : "Off"); } }
        public bool LimitsFail { set { SetLine("Result", value ? "FAIL" : "PASS"); } }
        public double Pcl { set { SetLine("PCL", value); } }

        public void SetPulseShapeFilter(object filter) { SetLine("Pulse Shape Filter", filter); }

        /// <summary>The slots' modulation schemes, those set (a slot without a valid burst has none).</summary>
        public void SetModSchemeArray(string[] schemes) { SetLine("Modulation", string.Join(", ", System.Array.FindAll(schemes, s => !string.IsNullOrEmpty(s)))); }

        /// <summary>The slots' results: for each of numSlots slots, its power (results[slot]); selected is the slot shown first.</summary>
        public void SetMultiSlotBurst(int numSlots, int selected, double[] results) {
            for (int i = 0; i < numSlots; i++)
                SetLine("Slot " + i + (i == selected ? " *" : ""), results != null && i < results.Length ? results[i] : double.NaN);
        }
    }
}
