// Stand-in for the host's DVB-T2 bit error results: the decoded PLP's error and total bits before LDPC, before and after
// BCH, its packets and LDPC iterations, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DVBT2BERResults : FieldMetricsDisplay {
        public Label PLPIDforDecoding, ErrBitsBLDPC, TotalBitsBLDPC, BERBeforeLDPC, ErrBitsBBCH, TotalBitsBBCH, BERBeforeBCH, ErrBitsABCH, TotalBitsABCH,
            BERAfterBCH, PacketErrNum, PacketTotalNum, PacketErrRate, AvgLDPCIterNum, CurrLDPCIterNum, MaxLDPCIterNum, MinLDPCIterNum,
            L1PreCurrLDPCIterNum, L1PostCurrLDPCIterNum;
    }
}
