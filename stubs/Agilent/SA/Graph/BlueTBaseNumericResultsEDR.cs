// Stand-in for the host graph library's Bluetooth numeric results of an EDR (enhanced data rate) packet (the fields every view of them shows): text fields laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class BlueTBaseNumericResultsEDR : FieldMetricsDisplay {
        public Label avg_BER, avg_BitError, avg_DEVMpeak, avg_DEVMrms, avg_GaurdIntvl, avg_OffsetI, avg_OffsetIplusO, avg_OffsetO, avg_PwrDPSK, avg_PwrGFSK, avg_PwrRel, fail_DEVM99, fail_Max_DEVMpeak, fail_Max_DEVMrms, fail_Max_OffsetI, fail_Max_OffsetIplusO, fail_Max_OffsetO, fail_Max_PwrRel, fail_Min_OffsetI, fail_Min_OffsetIplusO, fail_Min_OffsetO, fail_Min_PwrRel, label_DEVM99Rate, max_BER, max_BitError, max_DEVMpeak, max_DEVMrms, max_GaurdIntvl, max_OffsetI, max_OffsetIplusO, max_OffsetO, max_PwrDPSK, max_PwrGFSK, max_PwrRel, min_BER, min_BitError, min_DEVMpeak, min_DEVMrms, min_GaurdIntvl, min_OffsetI, min_OffsetIplusO, min_OffsetO, min_PwrDPSK, min_PwrGFSK, min_PwrRel, value_DEVM99, value_DEVMRate, value_PacketLength, value_PacketType, value_Payload;
    }
}
