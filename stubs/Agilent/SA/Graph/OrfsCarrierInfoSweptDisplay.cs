// Stand-in for the host's OrfsCarrierInfoSweptDisplay: an ORFS carrier information window (a line a carrier: frequency, offset, power and reference power), drawn as text lines.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class OrfsCarrierInfoSweptDisplay : TextLinesDisplay {
        public void AddCarrierInfo(OrfsCarrierInfoTableMember[] rows) {
            foreach (OrfsCarrierInfoTableMember row in rows) SetLine(row.Name(""), row);
        }
        public string MCBtsClassText { set { SetLine("MCBts Class Text", value); } }
        public bool MCBtsClassVisible { get; set; }
        public double PowerControlLevel { set { SetLine("Power Control Level", value); } }
        public string PowerControlLevelStateText { set { SetLine("Power Control Level State Text", value); } }
        public bool PowerControlLevelVisible { get; set; }
        public string RefCarrierPowerLabelText { set { SetLine("Ref Carrier Power Label Text", value); } }
        public void SelectItemInResultsTable(int index) { SetLine("Selected Row", index); }
        public string TitleLabelText { set { SetLine("Title Label Text", value); } }
        public double TotalPower { set { SetLine("Total Power", value); } }
    }
}
