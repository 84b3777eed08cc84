// Stand-in for the host's PconSlotPhaseResultsTableMember: one row of the power step result table.
namespace Agilent.SA.Graph {
    public struct PconSlotPhaseResultsTableMember {
    }
}
