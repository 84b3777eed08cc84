// Stand-in for the host's WiMAX OFDMA peak/average metrics display: the result fields the presentation writes
// (RCE, EVM, flatness, IQ impairments, preamble, RSSI and their pass/fail marks), laid out by FieldMetricsDisplay in named
// lines: each result's average, maximum and standard deviation (RCE in dB, EVM in % on the line below), then its marks.
using System.Linq;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PeakAverageMetrics : FieldMetricsDisplay {
        public Label AbsFlatnessMaxAbs;
        public Label AbsFlatnessMaxIndex;
        public Label AbsFlatnessMaxPassFail;
        public Label AbsFlatnessMaxRel;
        public Label AbsFlatnessMinAbs;
        public Label AbsFlatnessMinIndex;
        public Label AbsFlatnessMinPassFail;
        public Label AbsFlatnessMinRel;
        public Label DiffFlatnessMax;
        public Label DiffFlatnessMaxIndex;
        public Label DiffFlatnessMaxPassFail;
        public Label DiffFlatnessMin;
        public Label DiffFlatnessMinIndex;
        public Label DiffFlatnessMinPassFail;
        public Label FreqErrorAvg;
        public Label FreqErrorMax;
        public Label FreqErrorMaxPassFail;
        public Label FreqErrorSD;
        public Label IqGainImbAvg;
        public Label IqGainImbMax;
        public Label IqOffsetAvg;
        public Label IqOffsetAvgPassFail;
        public Label IqOffsetMax;
        public Label IqOffsetSD;
        public Label IqQuadErorMax;
        public Label IqQuadErrorAvg;
        public Label IqTimingSkewAvg;
        public Label IqTimingSkewMax;
        public Label PeakRceAvgInPercent;
        public Label PeakRceAvgIndB;
        public Label PeakRceAvgPassFail;
        public Label PeakRceMaxInPercent;
        public Label PeakRceMaxIndB;
        public Label PeakRceMaxIndex;
        public Label PeakRceMaxPassFail;
        public Label PeakRceSDInPercent;
        public Label PeakRceSDIndB;
        public Label PeakRceSDPassFail;
        public Label PilotIndicator;
        public Label PilotRceAvgInPercent;
        public Label PilotRceAvgIndB;
        public Label PilotRceAvgPassFail;
        public Label PilotRceMaxInPercent;
        public Label PilotRceMaxIndB;
        public Label PilotRceMaxPassFail;
        public Label PilotRceSDInPercent;
        public Label PilotRceSDIndB;
        public Label PilotRceSDPassFail;
        public Label PreambleBoostingAvg;
        public Label PreambleBoostingLabel;
        public Label PreambleBoostingMax;
        public Label PreambleNumErrAvg;
        public Label PreambleNumErrLabel;
        public Label PreambleNumErrMax;
        public Label PreambleNumErrPassFail;
        public Label PreamblePcinrR1Avg;
        public Label PreamblePcinrR1Max;
        public Label PreamblePcinrR1Sd;
        public Label PreamblePcinrR1Title;
        public Label PreamblePcinrR3Avg;
        public Label PreamblePcinrR3Max;
        public Label PreamblePcinrR3Sd;
        public Label PreamblePcinrR3Title;
        public Label PreamblePcinrTitle;
        public Label PreambleRCEAvgInPercent;
        public Label PreambleRCEAvgIndB;
        public Label PreambleRCEAvgPassFail;
        public Label PreambleRCEMaxInPercent;
        public Label PreambleRCEMaxIndB;
        public Label PreambleRCEMaxPassFail;
        public Label PreambleRCETitle;
        public Label RSSITitle;
        public Label RmsRceAvgInPercent;
        public Label RmsRceAvgIndB;
        public Label RmsRceAvgPassFail;
        public Label RmsRceMaxInPercent;
        public Label RmsRceMaxIndB;
        public Label RmsRceMaxPassFail;
        public Label RmsRceSDInPercent;
        public Label RmsRceSDIndB;
        public Label RmsRceSDPassFail;
        public Label RssiAvg;
        public Label RssiMax;
        public Label RssiSD;
        public Label SdTitle;
        public Label SymbolClockErrAvg;
        public Label SymbolClockErrMax;
        public Label SymbolClockErrSD;
        public Label SyncCorrAvg;
        public Label SyncCorrMax;
        public Label SyncCorrSD;
        public Label TimeOffsetAvg;
        public Label TimeOffsetMax;
        public Label TimeOffsetPassFail;
        public Label TimeOffsetSD;
        public Label TotalPowerAvg;
        public Label TotalPowerMax;
        public Label TotalPowerSD;
        public Label UnmodRceAvgInPercent;
        public Label UnmodRceAvgIndB;
        public Label UnmodRceAvgPassFail;
        public Label UnmodRceMaxInPercent;
        public Label UnmodRceMaxIndB;
        public Label UnmodRceMaxPassFail;
        public Label UnmodRceSDInPercent;
        public Label UnmodRceSDIndB;
        public Label UnmodRceSDPassFail;

        public PeakAverageMetrics() {
            Row("Flatness", Heads("Abs (dBm)", "Rel (dBc)", "Subcarrier"));
            Row("Abs Max", AbsFlatnessMaxAbs, AbsFlatnessMaxRel, AbsFlatnessMaxIndex, AbsFlatnessMaxPassFail);
            Row("Abs Min", AbsFlatnessMinAbs, AbsFlatnessMinRel, AbsFlatnessMinIndex, AbsFlatnessMinPassFail);
            Row("Diff Max", DiffFlatnessMax, new Label { Height = 18 }, DiffFlatnessMaxIndex, DiffFlatnessMaxPassFail);
            Row("Diff Min", DiffFlatnessMin, new Label { Height = 18 }, DiffFlatnessMinIndex, DiffFlatnessMinPassFail);
            SdTitle.Text = "Std Dev";
            Row(PilotIndicator, Heads("Average", "Maximum").Concat(new Control[] { SdTitle }).ToArray());
            Row("Freq Error", FreqErrorAvg, FreqErrorMax, FreqErrorSD, FreqErrorMaxPassFail);
            Row("IQ Offset", IqOffsetAvg, IqOffsetMax, IqOffsetSD, IqOffsetAvgPassFail);
            Row("IQ Timing Skew", IqTimingSkewAvg, IqTimingSkewMax);
            Row("IQ Quad Error", IqQuadErrorAvg, IqQuadErorMax);
            Row("IQ Gain Imb", IqGainImbAvg, IqGainImbMax);
            Row("Peak RCE (dB)", PeakRceAvgIndB, PeakRceMaxIndB, PeakRceSDIndB, PeakRceAvgPassFail, PeakRceMaxPassFail, PeakRceSDPassFail);
            Row("Peak EVM (%)", PeakRceAvgInPercent, PeakRceMaxInPercent, PeakRceSDInPercent, PeakRceMaxIndex);
            Row("Pilot RCE (dB)", PilotRceAvgIndB, PilotRceMaxIndB, PilotRceSDIndB, PilotRceAvgPassFail, PilotRceMaxPassFail, PilotRceSDPassFail);
            Row("Pilot EVM (%)", PilotRceAvgInPercent, PilotRceMaxInPercent, PilotRceSDInPercent);
            Row("RMS RCE (dB)", RmsRceAvgIndB, RmsRceMaxIndB, RmsRceSDIndB, RmsRceAvgPassFail, RmsRceMaxPassFail, RmsRceSDPassFail);
            Row("RMS EVM (%)", RmsRceAvgInPercent, RmsRceMaxInPercent, RmsRceSDInPercent);
            RSSITitle.Text = "RSSI";
            Row(RSSITitle, RssiAvg, RssiMax, RssiSD);
            Row("Symb Clock Err", SymbolClockErrAvg, SymbolClockErrMax, SymbolClockErrSD);
            Row("Sync Corr", SyncCorrAvg, SyncCorrMax, SyncCorrSD);
            Row("Time Offset", TimeOffsetAvg, TimeOffsetMax, TimeOffsetSD, TimeOffsetPassFail);
            Row("Total Power", TotalPowerAvg, TotalPowerMax, TotalPowerSD);
            Row("Unmod RCE (dB)", UnmodRceAvgIndB, UnmodRceMaxIndB, UnmodRceSDIndB, UnmodRceAvgPassFail, UnmodRceMaxPassFail, UnmodRceSDPassFail);
            Row("Unmod EVM (%)", UnmodRceAvgInPercent, UnmodRceMaxInPercent, UnmodRceSDInPercent);
            // the preamble lines, which the presentation shows at a base station only
            PreambleRCETitle.Text = "Preamble RCE (dB)";
            Row(PreambleRCETitle, PreambleRCEAvgIndB, PreambleRCEMaxIndB, new Label { Height = 18 }, PreambleRCEAvgPassFail, PreambleRCEMaxPassFail);
            Row(Follower(PreambleRCETitle, "Preamble EVM (%)"), PreambleRCEAvgInPercent, PreambleRCEMaxInPercent);
            PreamblePcinrTitle.Text = "Preamble PCINR";
            Row(PreamblePcinrTitle);
            PreamblePcinrR1Title.Text = "Reuse 1";
            Row(PreamblePcinrR1Title, PreamblePcinrR1Avg, PreamblePcinrR1Max, PreamblePcinrR1Sd);
            PreamblePcinrR3Title.Text = "Reuse 3";
            Row(PreamblePcinrR3Title, PreamblePcinrR3Avg, PreamblePcinrR3Max, PreamblePcinrR3Sd);
            PreambleBoostingLabel.Text = "Preamble Boost";
            Row(PreambleBoostingLabel, PreambleBoostingAvg, PreambleBoostingMax);
            PreambleNumErrLabel.Text = "Preamble Errors";
            Row(PreambleNumErrLabel, PreambleNumErrAvg, PreambleNumErrMax, new Label { Height = 18 }, PreambleNumErrPassFail);
            foreach (Label mark in new[] { AbsFlatnessMaxPassFail, AbsFlatnessMinPassFail, DiffFlatnessMaxPassFail, DiffFlatnessMinPassFail, FreqErrorMaxPassFail, IqOffsetAvgPassFail, PeakRceAvgPassFail, PeakRceMaxPassFail, PeakRceSDPassFail, PilotRceAvgPassFail, PilotRceMaxPassFail, PilotRceSDPassFail, RmsRceAvgPassFail, RmsRceMaxPassFail, RmsRceSDPassFail, TimeOffsetPassFail, UnmodRceAvgPassFail, UnmodRceMaxPassFail, UnmodRceSDPassFail, PreambleRCEAvgPassFail, PreambleRCEMaxPassFail, PreambleNumErrPassFail })
                mark.Width = 20;
            PeakRceMaxIndex.Width = 200;
        }

        private Control[] Heads(params string[] texts) {
            return texts.Select(t => (Control)new Label { Text = t, ForeColor = MetricsTextColor, Height = 18 }).ToArray();
        }

        // A second name for the lines of a result, shown and hidden with its first.
        private Label Follower(Label first, string text) {
            Label follower = new Label { Text = text, ForeColor = MetricsTextColor, Height = 18 };
            first.VisibleChanged += delegate { follower.Visible = first.Visible; };
            return follower;
        }
    }
}
