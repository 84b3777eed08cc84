// Stand-in for the host's OrfsCarrierInfoSingleOffsetModSwDisplay: an ORFS text result window (offsets with their powers, limits and margins), drawn as text lines.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class OrfsCarrierInfoSingleOffsetModSwDisplay : TextLinesDisplay {
        public void AddTwoCarrierInfo(OrfsCarrierInfoTableMember[] first, OrfsCarrierInfoTableMember[] second) { SetLine("Carriers", first.Length); SetLine("Second Table Carriers", second.Length); }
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
