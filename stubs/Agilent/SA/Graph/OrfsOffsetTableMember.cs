// Stand-in for the host's ORFS offset table row: one offset's frequency, bandwidth, results and limits as shown texts.
namespace Agilent.SA.Graph {
    public struct OrfsOffsetTableMember {
        public string AbsLimit;
        public string LowerAbsLimit;
        public string LowerAbsResults;
        public string LowerLimitDelta;
        public string LowerRelLimit;
        public string LowerRelResults;
        public string OffsetFrequency;
        public string RelLimit;
        public string ResBw;
        public string UpperAbsResults;
        public string UpperLimitDelta;
        public string UpperRelResults;
    }
}
