// Stand-in for the host's PconSlotPowerResultDisplay: the slot power table (slot, power, step, relative power), one row a slot.
using System.Linq;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PconSlotPowerResultDisplay : PconResultTableDisplay {
        public PconSlotPowerResultDisplay() : base("Slot", "Slot Power", "Step", "Relative Power") {
        }

        public ListView SlotPowerTable { get { return Table; } }

        public void AddSlotPower(PconSlotPowerResultsTableMember[] rows) {
            SetRows(rows.Select(r => new[] { r.SlotNumber, r.SlotPowerResult, r.DeltaAdjPower, r.RelativePower }));
        }
    }
}
