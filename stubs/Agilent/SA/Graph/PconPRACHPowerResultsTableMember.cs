// Stand-in for the host's PconPRACHPowerResultsTableMember: one row of the power step result table.
namespace Agilent.SA.Graph {
    public struct PconPRACHPowerResultsTableMember {
    }
}
