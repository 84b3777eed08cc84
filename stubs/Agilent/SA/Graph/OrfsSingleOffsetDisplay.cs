// Stand-in for the host's OrfsSingleOffsetDisplay: an ORFS text result window (offsets with their powers, limits and margins), drawn as text lines.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class OrfsSingleOffsetDisplay : TextLinesDisplay {
        public string MCBtsClassText { set { SetLine("MCBts Class Text", value); } }
        public bool MCBtsClassVisible { get; set; }
        public double ModulationAbsResultDbm { set { SetLine("Modulation Abs Result Dbm", value); } }
        public double ModulationRelResultDb { set { SetLine("Modulation Rel Result Db", value); } }
        public double ModulationResBwKhz { set { SetLine("Modulation Res Bw Khz", value); } }
        public bool ModulationResultsFailed { get; set; }
        public double OffsetFrequencyKhz { set { SetLine("Offset Frequency Khz", value); } }
        public double PowerControlLevel { set { SetLine("Power Control Level", value); } }
        public string PowerControlLevelStateText { set { SetLine("Power Control Level State Text", value); } }
        public bool PowerControlLevelVisible { get; set; }
        public bool ShowModulationResults { get; set; }
        public bool ShowSwitchingResults { get; set; }
        public double SwitchingAbsResultDbm { set { SetLine("Switching Abs Result Dbm", value); } }
        public double SwitchingRelResultDb { set { SetLine("Switching Rel Result Db", value); } }
        public double SwitchingResBwKhz { set { SetLine("Switching Res Bw Khz", value); } }
        public bool SwitchingResultsFailed { get; set; }
    }
}
