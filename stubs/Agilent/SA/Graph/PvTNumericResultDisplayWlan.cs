// Stand-in for the host's WLAN power vs time numeric result table: the mean power, the burst width, the ramp times and the power-on and power-down levels, drawn as text lines.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTNumericResultDisplayWlan : PvTNumericResultDisplay {
        public double MeanPowerAnnotValue { set { SetLine("Mean Power", value); } }
        public double RampUpTimeAnnotValue { set { SetLine("Ramp Up Time", value); } }
        public double RampDownTimeAnnotValue { set { SetLine("Ramp Down Time", value); } }
        public double PowerOnStartLevelAnnotValue { set { SetLine("Power On Start", value); } }
        public double PowerOnStopLevelAnnotValue { set { SetLine("Power On Stop", value); } }
        public double PowerDownStartLevelAnnotValue { set { SetLine("Power Down Start", value); } }
        public double PowerDownStopLevelAnnotValue { set { SetLine("Power Down Stop", value); } }
    }
}
