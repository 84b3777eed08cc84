// Stand-in for the host's PconPRACHPowerResultsTableMember: one row of the access burst table, its fields as shown.
namespace Agilent.SA.Graph {
    public struct PconPRACHPowerResultsTableMember {
        public string Preamble;
        public string PreBurstOffPower;
        public string BurstOnPowerAbs;
        public string BurstOnPowerRel;
        public string PostBurstOffPower;
        public string TimeOffsetChips;
    }
}
