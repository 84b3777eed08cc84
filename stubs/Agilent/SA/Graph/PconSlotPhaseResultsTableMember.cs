// Stand-in for the host's PconSlotPhaseResultsTableMember: one row of the slot phase table, its fields as shown.
namespace Agilent.SA.Graph {
    public struct PconSlotPhaseResultsTableMember {
        public string SlotNumber;
        public string SlotPhase;
        public string EVM;
        public string PhaseError;
        public string FrequencyError;
        public string MagError;
        public string IQOffset;
        public string PhaseDiscon;
    }
}
