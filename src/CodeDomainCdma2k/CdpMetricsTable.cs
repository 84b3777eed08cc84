using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// The code domain metrics under the code domain power graph: total power, pilot power, the
    /// number of active channels, their average and maximum power, and the sync channel's power;
    /// each a label and its value, one line each while visible.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class CdpMetricsTable : MetricsDisplayBase
    {
        public TextDisplay LabelTotalPower { get; } = new TextDisplay("Total Power: ", "dBm") { Visible = true, FormatType = "F2", Value = double.NaN };
        public TextDisplay LabelPilotPower { get; } = new TextDisplay("Pilot Power: ", "dB") { Visible = true, FormatType = "F2", Value = double.NaN };
        public TextDisplay LabelNumOfActiveCh { get; } = new TextDisplay("Active Channels: ", "") { Visible = true, FormatType = "F0", Value = double.NaN };
        public TextDisplay LabelAvgCh { get; } = new TextDisplay("Avg Active Channel: ", "dB") { Visible = true, FormatType = "F2", Value = double.NaN };
        public TextDisplay LabelMaxCh { get; } = new TextDisplay("Max Active Channel: ", "dB") { Visible = true, FormatType = "F2", Value = double.NaN };
        public TextDisplay LabelPsch { get; } = new TextDisplay("Paging Channel: ", "dB") { Visible = true, FormatType = "F2", Value = double.NaN };
        public TextDisplay LabelSsch { get; } = new TextDisplay("Sync Channel: ", "dB") { Visible = true, FormatType = "F2", Value = double.NaN };

        /// <summary>
        /// Shows the metrics of a capture: the total power, and from the power of each code (dB
        /// relative to the total) and its active state (1 active), the pilot (code 0), the number
        /// of active channels, their average and maximum power, and the paging (code 1) and sync
        /// (code 32) channels. Nothing is shown before a capture.
        /// </summary>
        public void Show(double totalPower, ListValue power, ListValue active)
        {
            if (power == null || active == null || power.Length == 0 || active.Length < power.Length)
                return;
            int count = 0;
            double sum = 0, max = double.NegativeInfinity;
            for (int k = 0; k < power.Length; k++)
            {
                if (active[k] < 1) continue;
                count++;
                sum += Math.Pow(10, power[k] / 10);
                max = Math.Max(max, power[k]);
            }
            LabelTotalPower.Value = totalPower;
            LabelPilotPower.Value = power[0];
            LabelNumOfActiveCh.Value = count;
            LabelAvgCh.Value = count > 0 ? 10 * Math.Log10(sum / count) : double.NaN;
            LabelMaxCh.Value = max;
            LabelPsch.Value = power.Length > 1 ? power[1] : double.NaN;
            LabelSsch.Value = power.Length > 32 ? power[32] : double.NaN;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = 5;
            using (Font font = new Font("Arial", 9))
            {
                foreach (TextDisplay t in new[] { LabelTotalPower, LabelPilotPower, LabelNumOfActiveCh, LabelAvgCh, LabelMaxCh, LabelPsch, LabelSsch })
                {
                    if (!t.Visible) continue;
                    e.Graphics.DrawString(t.Text, font, WhiteBrush, 5, y);
                    y += font.Height + 2;
                }
            }
        }
    }
}
