// Stand-in for the host's DVB-T2 bit error results: the decoded PLP's error and total bits before LDPC, before and after
// BCH, its packets and LDPC iterations, laid out by FieldMetricsDisplay in named lines.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DVBT2BERResults : FieldMetricsDisplay {
        public Label PLPIDforDecoding, ErrBitsBLDPC, TotalBitsBLDPC, BERBeforeLDPC, ErrBitsBBCH, TotalBitsBBCH, BERBeforeBCH, ErrBitsABCH, TotalBitsABCH,
            BERAfterBCH, PacketErrNum, PacketTotalNum, PacketErrRate, AvgLDPCIterNum, CurrLDPCIterNum, MaxLDPCIterNum, MinLDPCIterNum,
            L1PreCurrLDPCIterNum, L1PostCurrLDPCIterNum;

        public DVBT2BERResults() {
            Row("PLP ID:", PLPIDforDecoding);
            Row("", new Label { Text = "Errors", ForeColor = MetricsTextColor }, new Label { Text = "Total", ForeColor = MetricsTextColor }, new Label { Text = "Rate", ForeColor = MetricsTextColor });
            Row("Before LDPC:", ErrBitsBLDPC, TotalBitsBLDPC, BERBeforeLDPC);
            Row("Before BCH:", ErrBitsBBCH, TotalBitsBBCH, BERBeforeBCH);
            Row("After BCH:", ErrBitsABCH, TotalBitsABCH, BERAfterBCH);
            Row("Packets:", PacketErrNum, PacketTotalNum, PacketErrRate);
            Row("", new Label { Text = "Avg", ForeColor = MetricsTextColor }, new Label { Text = "Current", ForeColor = MetricsTextColor },
                new Label { Text = "Max", ForeColor = MetricsTextColor }, new Label { Text = "Min", ForeColor = MetricsTextColor });
            Row("LDPC Iter:", AvgLDPCIterNum, CurrLDPCIterNum, MaxLDPCIterNum, MinLDPCIterNum);
            Row("L1-Pre Iter:", new Label(), L1PreCurrLDPCIterNum);
            Row("L1-Post Iter:", new Label(), L1PostCurrLDPCIterNum);
        }
    }
}
