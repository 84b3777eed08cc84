// Stand-in for the host's OrfsCarrierInfoMultiOffsetDisplay: an ORFS carrier information window (a line a carrier: frequency, offset, power and reference power), drawn as text lines.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class OrfsCarrierInfoMultiOffsetDisplay : TextLinesDisplay {
        public void AddCarrierInfo(OrfsCarrierInfoTableMember[] rows) {
            foreach (OrfsCarrierInfoTableMember row in rows) SetLine(row.Name(""), row);
        }
        public string MCBtsClassText { set { SetLine("MCBTS Class", value); } }
        public bool MCBtsClassVisible { get; set; }
        public string OffsetFreqListText { set { SetLine("Offset Freq List", value); } }
        public double PowerControlLevel { set { SetLine("Power Control Level", value); } }
        public string PowerControlLevelStateText { set { SetLine("Power Control Level State", value); } }
        public bool PowerControlLevelVisible { get; set; }
        public string RefCarrierPowerLabelText { set { SetLine("Ref Carrier", value); } }
        /// <summary>The carrier row selected (kept, not a line of its own).</summary>
        public int SelectedRow { get; private set; }
        public void SelectItemInResultsTable(int index) { SelectedRow = index; }
        public string TitleLabelText { set { SetLine("Title", value); } }
        public double TotalPower { set { SetLine("Total Power", value); } }
        public string VbwRbwRatioLabelText { set { SetLine("VBW/RBW", value); } }
    }
}
