// Stand-in for the host's PconSlotPhaseResultDisplay: the slot phase table (slot, phase, EVM, phase, frequency and magnitude errors,
// I/Q offset, discontinuity), one row a slot.
using System.Linq;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PconSlotPhaseResultDisplay : PconResultTableDisplay {
        public PconSlotPhaseResultDisplay() : base("Slot", "Slot Phase", "EVM", "Phase Error", "Freq Error", "Mag Error", "IQ Offset", "Phase Discon") {
        }

        public ListView SlotPhaseTable { get { return Table; } }

        public void AddSlotPhase(PconSlotPhaseResultsTableMember[] rows) {
            SetRows(rows.Select(r => new[] { r.SlotNumber, r.SlotPhase, r.EVM, r.PhaseError, r.FrequencyError, r.MagError, r.IQOffset, r.PhaseDiscon }));
        }
    }
}
