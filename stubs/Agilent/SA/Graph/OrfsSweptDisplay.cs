// Stand-in for the host's OrfsSweptDisplay: an ORFS text result window (offsets with their powers, limits and margins), drawn as text lines.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class OrfsSweptDisplay : TextLinesDisplay {
        public bool IsMcsEnabled { get; set; }
        public bool IsNumOfExceptionsVisible { get; set; }
        public bool IsRefPowerAuto { get; set; }
        public string MCBtsClassText { set { SetLine("MCBts Class Text", value); } }
        public bool MCBtsClassVisible { get; set; }
        public double NumOfExceptions { set { SetLine("Num Of Exceptions", value); } }
        public double PowerControlLevel { set { SetLine("Power Control Level", value); } }
        public string PowerControlLevelStateText { set { SetLine("Power Control Level State Text", value); } }
        public bool PowerControlLevelVisible { get; set; }
        public double RefCarrier { set { SetLine("Ref Carrier", value); } }
        public double ReferenceFreqForMcs { set { SetLine("Reference Freq For Mcs", value); } }
        public double ReferencePowerForMcs { set { SetLine("Reference Power For Mcs", value); } }
        public double ReferencePowerResBw { set { SetLine("Reference Power Res Bw", value); } }
        public double ReferencePowerResBwForMcs { set { SetLine("Reference Power Res Bw For Mcs", value); } }
        public double ResAbsolutePowerDbm { set { SetLine("Res Absolute Power Dbm", value); } }
        public double ResDeltaFromLimitDb { set { SetLine("Res Delta From Limit Db", value); } }
        public double ResDeltaFromReferenceDb { set { SetLine("Res Delta From Reference Db", value); } }
        public double ResOffsetFrequencyKhz { set { SetLine("Res Offset Frequency Khz", value); } }
        public double ResReferencePower { set { SetLine("Res Reference Power", value); } }
        public double ResWorstFrequencyMhz { set { SetLine("Res Worst Frequency Mhz", value); } }
        public bool ResultFailed { get; set; }
        public string TitleLabelText { set { SetLine("Title Label Text", value); } }
    }
}
