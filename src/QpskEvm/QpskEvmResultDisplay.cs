/*
 * Holds the QPSK EVM results as plain settable properties, turns them into text rows through Rows,
 * and paints those rows as a label column with Avg and Max columns when AnnotationOn is set. Rows
 * is rebuilt on every read, so each paint uses the current property values; setting a property
 * does not repaint by itself. QpskEvmResultDisplay2 adds nothing and draws the same table.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.QpskEvm
{
    /// <summary>
    /// The QPSK EVM metrics table: each result's average and maximum in a row.
    /// </summary>
    [DesignerCategory("")]
    public class QpskEvmResultDisplay : MetricsDisplayBase, IQpskEvmResultDisplay
    {
        public double RmsEvmMax { get; set; }
        public double RmsEvmAvg { get; set; }
        public double PeakEvmMax { get; set; }
        public double PeakEvmAvg { get; set; }
        public double MagErrorMax { get; set; }
        public double MagErrorAvg { get; set; }
        public double PhaseErrorMax { get; set; }
        public double PhaseErrorAvg { get; set; }
        public double FreqErrorMax { get; set; }
        public double FreqErrorAvg { get; set; }
        public double IqOffset { get; set; }

        /// <summary>The rows drawn: label, average, maximum (null where the result has one value) and unit.</summary>
        public string[][] Rows
        {
            get
            {
                // Each row is [label, avg, max, unit]; only I/Q Offset has null in the max slot.
                return new string[][]
                {
                    Row("EVM", RmsEvmAvg, RmsEvmMax, "%"),
                    Row("Peak EVM", PeakEvmAvg, PeakEvmMax, "%"),
                    Row("Mag Error", MagErrorAvg, MagErrorMax, "%"),
                    Row("Phase Error", PhaseErrorAvg, PhaseErrorMax, "deg"),
                    Row("Freq Error", FreqErrorAvg, FreqErrorMax, "Hz"),
                    new string[] { "I/Q Offset", IqOffset.ToString("F2", CultureInfo.InvariantCulture), null, "dB" },
                };
            }
        }

        private static string[] Row(string label, double avg, double max, string unit)
        {
            // Both values use two decimals in the invariant culture.
            return new string[] { label, avg.ToString("F2", CultureInfo.InvariantCulture), max.ToString("F2", CultureInfo.InvariantCulture), unit };
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!AnnotationOn)
                return;
            Font font = Font;
            // Rows are spaced by the font height plus 4 px.
            float line = font.GetHeight(e.Graphics) + 4;
            // A column is a fifth of the width but at least 60 px; for example, a width of 400
            // gives 80, which places Avg at 160 and Max at 240.
            float col = Math.Max(60, Width / 5f);
            using (Brush text = new SolidBrush(MetricsTextColor))
            {
                e.Graphics.DrawString("Avg", font, text, col * 2, 4);
                e.Graphics.DrawString("Max", font, text, col * 3, 4);
                float y = 4 + line;
                foreach (string[] row in Rows)
                {
                    e.Graphics.DrawString(row[0], font, text, 4, y);
                    // The unit follows each value.
                    e.Graphics.DrawString(row[1] + " " + row[3], font, text, col * 2, y);
                    // A null max is skipped, so I/Q Offset shows only one value.
                    if (row[2] != null)
                        e.Graphics.DrawString(row[2] + " " + row[3], font, text, col * 3, y);
                    y += line;
                }
            }
        }
    }

    /// <summary>
    /// The metrics table of the quad view, the same results in its smaller pane.
    /// </summary>
    [DesignerCategory("")]
    public class QpskEvmResultDisplay2 : QpskEvmResultDisplay
    {
    }
}
