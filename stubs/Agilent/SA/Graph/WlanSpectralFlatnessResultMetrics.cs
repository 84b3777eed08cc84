// Stand-in for the host's WLAN spectral flatness metrics display: for each section (1: the inner subcarriers,
// 2: the outer ones) the largest value against the upper limit and the smallest against the lower limit, with
// the subcarrier, the distance to the limit and pass or fail, laid out as FieldMetricsDisplay does.
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanSpectralFlatnessResultMetrics : FieldMetricsDisplay {
        public Label RadioFormat;
        public Label MaxA, MaxDeltaA, MaxAIndex, MaxATest;
        public Label MinA, MinDeltaA, MinAIndex, MinATest;
        public Label MaxB, MaxDeltaB, MaxBIndex, MaxBFail;
        public Label MinB, MinDeltaB, MinBIndex, MinBTest;

        /// <summary>The radio standard of the results (its number), or -1: no valid result.</summary>
        public int SetRadioFormatInfo {
            set { RadioFormat.Text = value < 0 ? "Radio Std: ---" : "Radio Std: " + System.Text.RegularExpressions.Regex.Replace(((Agilent.SA.Types.WLANRadioStandard)value).ToString(), "^(IEEE802_?|Standard80211|Ofdm)(11)?", "802.11").Replace('_', ' '); }
        }

        public double SetMaxAValueIndB { set { MaxA.Text = "Sect 1 Max: " + Db(value); } }
        public double SetMaxDeltaAIndB { set { MaxDeltaA.Text = "Delta to Upper: " + Db(value); } }
        public int SetMaxAIndex { set { MaxAIndex.Text = "at Carrier " + value; } }
        public bool SetMaxAPass { set { Test(MaxATest, value); } }
        public double SetMinAValueIndB { set { MinA.Text = "Sect 1 Min: " + Db(value); } }
        public double SetMinDeltaAIndB { set { MinDeltaA.Text = "Delta to Lower: " + Db(value); } }
        public int SetMinAIndex { set { MinAIndex.Text = "at Carrier " + value; } }
        public bool SetMinAPass { set { Test(MinATest, value); } }
        public double SetMaxBValueIndB { set { MaxB.Text = "Sect 2 Max: " + Db(value); } }
        public double SetMaxDeltaBIndB { set { MaxDeltaB.Text = "Delta to Upper: " + Db(value); } }
        public int SetMaxBIndex { set { MaxBIndex.Text = "at Carrier " + value; } }
        public bool SetMaxBPass { set { Test(MaxBFail, value); } }
        public double SetMinBValueIndB { set { MinB.Text = "Sect 2 Min: " + Db(value); } }
        public double SetMinDeltaBIndB { set { MinDeltaB.Text = "Delta to Lower: " + Db(value); } }
        public int SetMinBIndex { set { MinBIndex.Text = "at Carrier " + value; } }
        public bool SetMinBPass { set { Test(MinBTest, value); } }

        private static string Db(double value) {
            return double.IsNaN(value) ? "---" : value.ToString("F2") + " dB";
        }

        private static void Test(Label label, bool pass) {
            label.Text = pass ? "Pass" : "Fail";
            label.ForeColor = pass ? Color.Lime : Color.Red;
        }
    }
}
