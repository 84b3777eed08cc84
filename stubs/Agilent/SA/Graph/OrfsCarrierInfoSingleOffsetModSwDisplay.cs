// Stand-in for the host's OrfsCarrierInfoSingleOffsetModSwDisplay: an ORFS carrier information window (a line a carrier: frequency, offset, power and reference power), drawn as text lines.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class OrfsCarrierInfoSingleOffsetModSwDisplay : TextLinesDisplay {
        public void AddTwoCarrierInfo(OrfsCarrierInfoTableMember[] first, OrfsCarrierInfoTableMember[] second) {
            foreach (OrfsCarrierInfoTableMember row in first) SetLine(row.Name("Mod"), row);
            foreach (OrfsCarrierInfoTableMember row in second) SetLine(row.Name("Trans"), row);
        }
        public string MCBtsClassText { set { SetLine("MCBts Class Text", value); } }
        public bool MCBtsClassVisible { get; set; }
        public string ModRefCarrierPowerLabelText { set { SetLine("Mod Ref Carrier Power Label Text", value); } }
        public double OffsetFrequencyKhz { set { SetLine("Offset Frequency Khz", value); } }
        public double PowerControlLevel { set { SetLine("Power Control Level", value); } }
        public string PowerControlLevelStateText { set { SetLine("Power Control Level State Text", value); } }
        public bool PowerControlLevelVisible { get; set; }
        public void SelectItemInResultsTable(int index) { SetLine("Selected Row", index); }
        public double TotalPower { set { SetLine("Total Power", value); } }
        public string TransRefCarrierPowerLabelText { set { SetLine("Trans Ref Carrier Power Label Text", value); } }
    }
}
