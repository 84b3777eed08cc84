// Stand-in for the host's row of the SEM offset table: one offset's frequencies and its lower and upper results as shown.
namespace Agilent.SA.Graph {
    public struct SemOffsetTableMember {
        public string ColumnHeader;
        public string StartFreq;
        public string StopFreq;
        public string IntegBW;
        public string Column4;
        public string Column4_Margin;
        public string Column5;
        public string Column6;
        public string Column6_Margin;
        public string Column7;
    }
}
