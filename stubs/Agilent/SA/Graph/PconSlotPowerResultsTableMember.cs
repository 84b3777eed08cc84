// Stand-in for the host's PconSlotPowerResultsTableMember: one row of the slot power table, its fields as shown.
namespace Agilent.SA.Graph {
    public struct PconSlotPowerResultsTableMember {
        public string SlotNumber;
        public string SlotPowerResult;
        public string DeltaAdjPower;
        public string RelativePower;
    }
}
