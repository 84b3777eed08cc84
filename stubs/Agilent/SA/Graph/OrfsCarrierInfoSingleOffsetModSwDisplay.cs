// Stand-in for the host's OrfsCarrierInfoSingleOffsetModSwDisplay: an ORFS carrier information window (a line a carrier: frequency, offset, power and reference power), drawn as text lines.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class OrfsCarrierInfoSingleOffsetModSwDisplay : TextLinesDisplay {
        public void AddTwoCarrierInfo(OrfsCarrierInfoTableMember[] first, OrfsCarrierInfoTableMember[] second) {
            foreach (OrfsCarrierInfoTableMember row in first) SetLine(row.Name("Modulation"), row);
            foreach (OrfsCarrierInfoTableMember row in second) SetLine(row.Name("Switching"), row);
        }
        public string MCBtsClassText { set { SetLine("MCBTS Class", value); } }
        public bool MCBtsClassVisible { get; set; }
        public string ModRefCarrierPowerLabelText { set { SetLine("Modulation Ref Carrier", value); } }
        public double OffsetFrequencyKhz { set { SetLine("Offset Frequency Khz", value); } }
        public double PowerControlLevel { set { SetLine("Power Control Level", value); } }
        public string PowerControlLevelStateText { set { SetLine("Power Control Level State", value); } }
        public bool PowerControlLevelVisible { get; set; }
        /// <summary>The carrier row selected (kept, not a line of its own).</summary>
        public int SelectedRow { get; private set; }
        public void SelectItemInResultsTable(int index) { SelectedRow = index; }
        public double TotalPower { set { SetLine("Total Power", value); } }
        public string TransRefCarrierPowerLabelText { set { SetLine("Switching Ref Carrier", value); } }
    }
}
