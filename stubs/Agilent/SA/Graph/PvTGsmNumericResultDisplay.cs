// Stand-in for the host's PvTGsmNumericResultDisplay: the GSM/EDGE power vs time metrics (mean transmit power, min and max power, burst width, mask reference, pass/fail), drawn as text lines.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTGsmNumericResultDisplay : TextLinesDisplay {
        public bool AutoOn { set { SetLine("PCL Auto", value); } }
        public double FirstErrorPt { set { SetLine("First Error Point", value); } }
        public bool IsMs { set { SetLine("Device", value ? "MS" : "BTS"); } }
        public bool LimitTest { set { SetLine("Limit Test", value ? "On" : "Off"); } }
        public bool LimitsFail { set { SetLine("Result", value ? "FAIL" : "PASS"); } }
        public double Pcl { set { SetLine("PCL", value); } }

        public void SetPulseShapeFilter(object filter) { SetLine("Pulse Shape Filter", filter); }
        public double BurstWidth { set { SetLine("Burst Width", value); } }
        public bool CurrentMeanPowerOn { get; set; }
        public double DetectedTscVamos { set { SetLine("Detected TSC", value); } }
        public double EstimatedCarrierPower { set { SetLine("Estimated Carrier Power", value); } }
        public bool EstimatedCarrierPowerOn { get; set; }
        public bool IsEdge { get; set; }
        public bool IsTSequence { set { SetLine("Burst Sync", value ? "TSeq" : "RF Amptd"); } }
        public double MaskRefPwrMidamble { set { SetLine("Mask Ref Power", value); } }
        public double MaxPower { set { SetLine("Max Power", value); } }
        public double MeanTransmitCurrentPower { set { SetLine("Current Mean Power", value); } }
        public double MeanTransmitPower { set { SetLine("Mean Transmit Power", value); } }
        public double MidambleStart { set { SetLine("Midamble Start", value); } }
        public double MidambleStop { set { SetLine("Midamble Stop", value); } }
        public double MinPower { set { SetLine("Min Power", value); } }
        public string ModScheme { set { SetLine("Modulation", value); } }
        public bool TailbitsPowerOn { get; set; }
    }
}
