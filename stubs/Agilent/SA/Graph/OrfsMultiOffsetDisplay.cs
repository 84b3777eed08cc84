// Stand-in for the host's OrfsMultiOffsetDisplay: an ORFS text result window (offsets with their powers, limits and margins), drawn as text lines.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class OrfsMultiOffsetDisplay : TextLinesDisplay {
        /// <summary>Rows of the offset table.</summary>
        public const int OffsetRows = 32;
        // A line a row: the offset and bandwidth, then the lower and upper relative and absolute results with their margins.
        public void AddOffsetPower(OrfsOffsetTableMember[] rows) {
            SetLine("Offset Power", rows.Length);
            for (int i = 0; i < rows.Length; i++)
                SetLine("Offset " + rows[i].OffsetFrequency, rows[i].ResBw + " | " + rows[i].LowerRelResults + " dB " + rows[i].LowerAbsResults + " dBm "
                    + rows[i].LowerLimitDelta + " | " + rows[i].UpperRelResults + " dB " + rows[i].UpperAbsResults + " dBm " + rows[i].UpperLimitDelta);
        }
        public bool[] IsAbsLimitAppliedForLower { get; } = new bool[OffsetRows];
        public bool[] IsAbsLimitAppliedForUpper { get; } = new bool[OffsetRows];
        public bool IsMcsEnabled { get; set; }
        public bool IsRefPowerAuto { get; set; }
        public bool[] IsRelLimitAppliedForLower { get; } = new bool[OffsetRows];
        public bool[] IsRelLimitAppliedForUpper { get; } = new bool[OffsetRows];
        public bool IsWideband { get; set; }
        public bool[] LowerResultsPassed { get; } = new bool[OffsetRows];
        public string MCBtsClassText { set { SetLine("MCBts Class Text", value); } }
        public bool MCBtsClassVisible { get; set; }
        public string OffsetFreqListText { set { SetLine("Offset Freq List Text", value); } }
        public double PowerControlLevel { set { SetLine("Power Control Level", value); } }
        public string PowerControlLevelStateText { set { SetLine("Power Control Level State Text", value); } }
        public bool PowerControlLevelVisible { get; set; }
        public double RefCarrier { set { SetLine("Ref Carrier", value); } }
        public double RefCarrier2 { set { SetLine("Ref Carrier2", value); } }
        public double RefCarrier3 { set { SetLine("Ref Carrier3", value); } }
        public double ReferenceFreq2ForMcs { set { SetLine("Reference Freq2 For Mcs", value); } }
        public double ReferenceFreq3ForMcs { set { SetLine("Reference Freq3 For Mcs", value); } }
        public double ReferenceFreqForMcs { set { SetLine("Reference Freq For Mcs", value); } }
        public double ReferencePower { set { SetLine("Reference Power", value); } }
        public double ReferencePower2ForMcs { set { SetLine("Reference Power2 For Mcs", value); } }
        public double ReferencePower3ForMcs { set { SetLine("Reference Power3 For Mcs", value); } }
        public double ReferencePowerForMcs { set { SetLine("Reference Power For Mcs", value); } }
        public double ReferencePowerResBw { set { SetLine("Reference Power Res Bw", value); } }
        public double ReferencePowerResBw2ForMcs { set { SetLine("Reference Power Res Bw2 For Mcs", value); } }
        public double ReferencePowerResBw2ForMcs2 { set { SetLine("Reference Power Res Bw2 For Mcs2", value); } }
        public double ReferencePowerResBw3ForMcs { set { SetLine("Reference Power Res Bw3 For Mcs", value); } }
        public double ReferencePowerResBw3ForMcs2 { set { SetLine("Reference Power Res Bw3 For Mcs2", value); } }
        public double ReferencePowerResBwForMcs { set { SetLine("Reference Power Res Bw For Mcs", value); } }
        public double ReferencePowerResBwForMcs2 { set { SetLine("Reference Power Res Bw For Mcs2", value); } }
        /// <summary>The table part of the window (its rows are drawn as the window's lines); sized apart from the window.</summary>
        public System.Windows.Forms.Control ResultsTable { get; } = new System.Windows.Forms.Control();
        public string TitleLabelText { set { SetLine("Title Label Text", value); } }
        public bool[] UpperResultsPassed { get; } = new bool[OffsetRows];
        public string VbwRbwRatioLabelText { set { SetLine("Vbw Rbw Ratio Label Text", value); } }
    }
}
