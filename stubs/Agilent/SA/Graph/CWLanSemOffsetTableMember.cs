// Stand-in for the host's row of the combined WLAN / fixed WiMAX transmit output spectrum table: one offset's texts.
namespace Agilent.SA.Graph {
    public struct CWLanSemOffsetTableMember {
        public string RefBurstNo, RefTotalPower, RefPeakPSD, StartFreq, StopFreq, LimitStart, LimitStop;
        public string Column4, Column4_Margin, Column5, Column6, Column6_Margin, Column7;
    }
}
