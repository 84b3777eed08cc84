// Stand-in for the host graph library's Bluetooth numeric results of an EDR (enhanced data rate) packet (the fields every view of them shows): its results, each on a named line as BlueTNumericResultsDisplay lays them out.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class BlueTBaseNumericResultsEDR : BlueTNumericResultsDisplay {
        public Label avg_BER, avg_BitError, avg_DEVMpeak, avg_DEVMrms, avg_GaurdIntvl, avg_OffsetI, avg_OffsetIplusO, avg_OffsetO, avg_PwrDPSK, avg_PwrGFSK, avg_PwrRel, fail_DEVM99, fail_Max_DEVMpeak, fail_Max_DEVMrms, fail_Max_OffsetI, fail_Max_OffsetIplusO, fail_Max_OffsetO, fail_Max_PwrRel, fail_Min_OffsetI, fail_Min_OffsetIplusO, fail_Min_OffsetO, fail_Min_PwrRel, label_DEVM99Rate, max_BER, max_BitError, max_DEVMpeak, max_DEVMrms, max_GaurdIntvl, max_OffsetI, max_OffsetIplusO, max_OffsetO, max_PwrDPSK, max_PwrGFSK, max_PwrRel, min_BER, min_BitError, min_DEVMpeak, min_DEVMrms, min_GaurdIntvl, min_OffsetI, min_OffsetIplusO, min_OffsetO, min_PwrDPSK, min_PwrGFSK, min_PwrRel, value_DEVM99, value_DEVMRate, value_PacketLength, value_PacketType, value_Payload;

        public BlueTBaseNumericResultsEDR() {
            PacketLines(value_PacketType, value_PacketLength, value_Payload);
            Result("Offset ωi", "OffsetI", max_OffsetI, min_OffsetI, avg_OffsetI, fail_Max_OffsetI, fail_Min_OffsetI);
            Result("Offset ωo", "OffsetO", max_OffsetO, min_OffsetO, avg_OffsetO, fail_Max_OffsetO, fail_Min_OffsetO);
            Result("Offset ωi+ωo", "OffsetIplusO", max_OffsetIplusO, min_OffsetIplusO, avg_OffsetIplusO, fail_Max_OffsetIplusO, fail_Min_OffsetIplusO);
            Result("RMS DEVM", "DEVMrms", max_DEVMrms, min_DEVMrms, avg_DEVMrms, fail_Max_DEVMrms);
            Result("Peak DEVM", "DEVMpeak", max_DEVMpeak, min_DEVMpeak, avg_DEVMpeak, fail_Max_DEVMpeak);
            Result("GFSK Power", "PwrGFSK", max_PwrGFSK, min_PwrGFSK, avg_PwrGFSK);
            Result("DPSK Power", "PwrDPSK", max_PwrDPSK, min_PwrDPSK, avg_PwrDPSK);
            Result("Rel Power", "PwrRel", max_PwrRel, min_PwrRel, avg_PwrRel, fail_Max_PwrRel, fail_Min_PwrRel);
            Result("BER", "BER", max_BER, min_BER, avg_BER);
            Result("Bit Errors", "BitError", max_BitError, min_BitError, avg_BitError);
            Result("Guard Interval", "GaurdIntvl", max_GaurdIntvl, min_GaurdIntvl, avg_GaurdIntvl);
            Row("99% DEVM", value_DEVM99, fail_DEVM99);
            Fails(fail_DEVM99);
            label_DEVM99Rate.Text = "DEVM 99% Rate";
            Row(label_DEVM99Rate, value_DEVMRate);
        }
    }
}
