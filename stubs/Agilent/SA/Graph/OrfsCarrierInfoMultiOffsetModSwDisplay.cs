// Stand-in for the host's OrfsCarrierInfoMultiOffsetModSwDisplay: an ORFS carrier information window (a line a carrier: frequency, offset, power and reference power), drawn as text lines, each under the name of its table (modulation, switching) and each value after its name.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class OrfsCarrierInfoMultiOffsetModSwDisplay : TextLinesDisplay {
        public void AddTwoCarrierInfo(OrfsCarrierInfoTableMember[] first, OrfsCarrierInfoTableMember[] second) {
            foreach (OrfsCarrierInfoTableMember row in first) SetLine(row.Name("Modulation"), row);
            foreach (OrfsCarrierInfoTableMember row in second) SetLine(row.Name("Switching"), row);
        }
        public string MCBtsClassText { set { SetLine("MCBTS Class", value); } }
        public bool MCBtsClassVisible { get; set; }
        public string ModRefCarrierPowerLabelText { set { SetLine("Modulation Ref Carrier", value); } }
        public string OffsetFreqListText { set { SetLine("Offset Freq List", value); } }
        public double PowerControlLevel { set { SetLine("Power Control Level", value); } }
        public string PowerControlLevelStateText { set { SetLine("Power Control Level State", value); } }
        public bool PowerControlLevelVisible { get; set; }
        /// <summary>The carrier row selected (kept, not a line of its own).</summary>
        public int SelectedRow { get; private set; }
        public void SelectItemInResultsTable(int index) { SelectedRow = index; }
        public double TotalPower { set { SetLine("Total Power", value); } }
        public string TransRefCarrierPowerLabelText { set { SetLine("Switching Ref Carrier", value); } }
        public string VbwRbwRatioLabelTextForMod { set { SetLine("Modulation", value); } }
        public string VbwRbwRatioLabelTextForSw { set { SetLine("Switching", value); } }
    }
}
