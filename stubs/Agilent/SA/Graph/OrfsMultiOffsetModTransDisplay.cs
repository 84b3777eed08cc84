// Stand-in for the host's OrfsMultiOffsetModTransDisplay: an ORFS text result window (offsets with their powers, limits and margins), drawn as text lines.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class OrfsMultiOffsetModTransDisplay : TextLinesDisplay {
        /// <summary>Rows of the offset table.</summary>
        public const int OffsetRows = 32;
        public void AddModulationOffsetPower(OrfsOffsetTableMember[] rows) { AddRows("Modulation", rows); }
        public void AddSwitchingOffsetPower(OrfsOffsetTableMember[] rows) { AddRows("Switching", rows); }

        // A line a row: the offset and bandwidth, then the lower and upper relative and absolute results with their margins.
        private void AddRows(string kind, OrfsOffsetTableMember[] rows) {
            SetLine(kind + " Offset Power", rows.Length);
            for (int i = 0; i < rows.Length; i++)
                SetLine(kind + " " + rows[i].OffsetFrequency, rows[i].ResBw + " | " + rows[i].LowerRelResults + " dB " + rows[i].LowerAbsResults + " dBm "
                    + rows[i].LowerLimitDelta + " | " + rows[i].UpperRelResults + " dB " + rows[i].UpperAbsResults + " dBm " + rows[i].UpperLimitDelta);
        }
        public bool[] IsAbsLimitAppliedForModLower { get; } = new bool[OffsetRows];
        public bool[] IsAbsLimitAppliedForModUpper { get; } = new bool[OffsetRows];
        public bool[] IsAbsLimitAppliedForTransLower { get; } = new bool[OffsetRows];
        public bool[] IsAbsLimitAppliedForTransUpper { get; } = new bool[OffsetRows];
        public bool IsMcsEnabled { get; set; }
        public bool IsModRefPowerAuto { get; set; }
        public bool[] IsRelLimitAppliedForModLower { get; } = new bool[OffsetRows];
        public bool[] IsRelLimitAppliedForModUpper { get; } = new bool[OffsetRows];
        public bool[] IsRelLimitAppliedForTransLower { get; } = new bool[OffsetRows];
        public bool[] IsRelLimitAppliedForTransUpper { get; } = new bool[OffsetRows];
        public bool IsTransRefPowerAuto { get; set; }
        public bool IsWideband { get; set; }
        public bool[] LowerResultsPassedMod { get; } = new bool[OffsetRows];
        public bool[] LowerResultsPassedTrans { get; } = new bool[OffsetRows];
        public string MCBtsClassText { set { SetLine("MCBts Class Text", value); } }
        public bool MCBtsClassVisible { get; set; }
        public string OffsetFreqListText { set { SetLine("Offset Freq List Text", value); } }
        public double PowerControlLevel { set { SetLine("Power Control Level", value); } }
        public string PowerControlLevelStateText { set { SetLine("Power Control Level State Text", value); } }
        public bool PowerControlLevelVisible { get; set; }
        public double RefCarrier2 { set { SetLine("Ref Carrier2", value); } }
        public double RefCarrier3 { set { SetLine("Ref Carrier3", value); } }
        public double RefCarrierModForMcs { set { SetLine("Ref Carrier Mod For Mcs", value); } }
        public double RefCarrierTransForMcs { set { SetLine("Ref Carrier Trans For Mcs", value); } }
        public double RefPowerMod { set { SetLine("Ref Power Mod", value); } }
        public double RefPowerModForMcs { set { SetLine("Ref Power Mod For Mcs", value); } }
        public double RefPowerTrans { set { SetLine("Ref Power Trans", value); } }
        public double RefPowerTransForMcs { set { SetLine("Ref Power Trans For Mcs", value); } }
        public double RefResBwMod { set { SetLine("Ref Res Bw Mod", value); } }
        public double RefResBwModForMcs { set { SetLine("Ref Res Bw Mod For Mcs", value); } }
        public double RefResBwModForMcs2 { set { SetLine("Ref Res Bw Mod For Mcs2", value); } }
        public double RefResBwTrans { set { SetLine("Ref Res Bw Trans", value); } }
        public double RefResBwTransForMcs { set { SetLine("Ref Res Bw Trans For Mcs", value); } }
        public double RefResBwTransForMcs2 { set { SetLine("Ref Res Bw Trans For Mcs2", value); } }
        public double ReferenceFreq2ForMcs { set { SetLine("Reference Freq2 For Mcs", value); } }
        public double ReferenceFreq3ForMcs { set { SetLine("Reference Freq3 For Mcs", value); } }
        public double ReferenceFreqModForMcs { set { SetLine("Reference Freq Mod For Mcs", value); } }
        public double ReferenceFreqTransForMcs { set { SetLine("Reference Freq Trans For Mcs", value); } }
        public double ReferencePower2ForMcs { set { SetLine("Reference Power2 For Mcs", value); } }
        public double ReferencePower3ForMcs { set { SetLine("Reference Power3 For Mcs", value); } }
        public double ReferencePowerResBw2ForMcs { set { SetLine("Reference Power Res Bw2 For Mcs", value); } }
        public double ReferencePowerResBw2ForMcs2 { set { SetLine("Reference Power Res Bw2 For Mcs2", value); } }
        public double ReferencePowerResBw3ForMcs { set { SetLine("Reference Power Res Bw3 For Mcs", value); } }
        public double ReferencePowerResBw3ForMcs2 { set { SetLine("Reference Power Res Bw3 For Mcs2", value); } }
        /// <summary>The table part of the window (its rows are drawn as the window's lines); sized apart from the window.</summary>
        public System.Windows.Forms.Control SwitchingResultsTable { get; } = new System.Windows.Forms.Control();
        public bool[] UpperResultsPassedMod { get; } = new bool[OffsetRows];
        public bool[] UpperResultsPassedTrans { get; } = new bool[OffsetRows];
    }
}
