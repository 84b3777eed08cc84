// Stand-in for the host's PconSlotPowerResultsTableMember: one row of the power step result table.
namespace Agilent.SA.Graph {
    public struct PconSlotPowerResultsTableMember {
    }
}
