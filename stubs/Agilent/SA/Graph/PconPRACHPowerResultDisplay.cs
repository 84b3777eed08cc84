// Stand-in for the host's PconPRACHPowerResultDisplay: the access burst table (preamble, off and on powers, time offset), one row a preamble.
using System.Linq;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PconPRACHPowerResultDisplay : PconResultTableDisplay {
        public PconPRACHPowerResultDisplay() : base("Preamble", "Pre Off Power", "On Power", "On Power Rel", "Post Off Power", "Time Offset") {
        }

        public ListView PrachPowerTable { get { return Table; } }

        public void AddPRACHPower(PconPRACHPowerResultsTableMember[] rows) {
            SetRows(rows.Select(r => new[] { r.Preamble, r.PreBurstOffPower, r.BurstOnPowerAbs, r.BurstOnPowerRel, r.PostBurstOffPower, r.TimeOffsetChips }));
        }
    }
}
