// Stand-in for the host's DVBT2MERvsPLPTableMember: one PLP's row of the MER by PLP table, its fields as shown.
namespace Agilent.SA.Graph {
    public struct DVBT2MERvsPLPTableMember {
        public string ID, AvgMER, PeakMER, AvgNum;
    }
}
