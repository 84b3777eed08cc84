/*
 * Holds the average and peak hold results as properties set from outside, builds them into named
 * rows (Rows) and text lines (Lines), and paints both as a table whose font shrinks until it fits.
 * IsSubType23 decides which channel rows are listed and whether the data channel line appears: the
 * ST23 properties for subtypes 2/3, the others otherwise. OnPaint reads Rows and Lines on every
 * paint, so the properties should be set before the control is invalidated. The limit test line
 * depends on PassFail from the base class and is left out when that is null.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.RhoCdma1xev;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    /// <summary>
    /// The average and peak hold metrics of the 1xEV-DO reverse link rho channel view: rho, EVM, errors and offsets, and the power of each reverse link channel absolute and relative to the pilot (subtypes 0/1 or 2/3), with the limit verdicts. It is drawn as a table, a result a row with its average and
    /// peak hold, the channels of the subtype shown alone.
    /// </summary>
    [DesignerCategory("")]
    public class RhoCdma1xevPeakAvgMetrics : RhoCdma1xevMetricsDisplay
    {
        /// <summary>
        /// The data dictionary is only passed on to the base.
        /// </summary>
        public RhoCdma1xevPeakAvgMetrics(IDataDictionary data) : base(data)
        {
        }

        /// <summary>
        /// Text shown after "Slot #:" on the first painted line.
        /// </summary>
        public string AvgSlot { get; set; }

        /// <summary>
        /// Picks the ST23 set of channel rows and adds the data channel line.
        /// </summary>
        public bool IsSubType23 { get; set; }

        public string DataInfoStrST23 { get; set; }

        /// <summary>
        /// Appended after "at" in the max inactive channel line.
        /// </summary>
        public string PeakMaxInactiveChLocation { get; set; }

        public string PeakPeakCDELocation { get; set; }

        public double AvgACKPower { get; set; }

        public double AvgACKPower2Pilot { get; set; }

        public double AvgACKPower2PilotST23 { get; set; }

        public double AvgACKPowerST23 { get; set; }

        public double AvgAuxPilotPower2PilotST23 { get; set; }

        public double AvgAuxPilotPowerST23 { get; set; }

        public double AvgDRCPower { get; set; }

        public double AvgDRCPower2Pilot { get; set; }

        public double AvgDRCPower2PilotST23 { get; set; }

        public double AvgDRCPowerST23 { get; set; }

        public double AvgDSCPower2PilotST23 { get; set; }

        public double AvgDSCPowerST23 { get; set; }

        public double AvgDataPower { get; set; }

        public double AvgDataPower2Pilot { get; set; }

        public double AvgDataPower2PilotST23 { get; set; }

        public double AvgDataPowerST23 { get; set; }

        public double AvgPeakCDE { get; set; }

        public double AvgPeakEVM { get; set; }

        public double AvgPilotOffset { get; set; }

        public double AvgPilotRRI { get; set; }

        public double AvgPilotRRIRatio { get; set; }

        public double AvgPilotST23 { get; set; }

        public double AvgRRIPower2PilotST23 { get; set; }

        public double AvgRRIPowerST23 { get; set; }

        public double AvgRho { get; set; }

        public double AvgRmsEVM { get; set; }

        public double AvgRmsFreqError { get; set; }

        public double AvgRmsIqOffset { get; set; }

        public double AvgRmsMagError { get; set; }

        public double AvgRmsPhaseError { get; set; }

        public double PeakACKPower { get; set; }

        public double PeakACKPower2Pilot { get; set; }

        public double PeakACKPower2PilotST23 { get; set; }

        public double PeakACKPowerST23 { get; set; }

        public double PeakAuxPilotPower2PilotST23 { get; set; }

        public double PeakAuxPilotPowerST23 { get; set; }

        public double PeakDRCPower { get; set; }

        public double PeakDRCPower2Pilot { get; set; }

        public double PeakDRCPower2PilotST23 { get; set; }

        public double PeakDRCPowerST23 { get; set; }

        public double PeakDSCPower2PilotST23 { get; set; }

        public double PeakDSCPowerST23 { get; set; }

        public double PeakDataPower { get; set; }

        public double PeakDataPower2Pilot { get; set; }

        public double PeakDataPower2PilotST23 { get; set; }

        public double PeakDataPowerST23 { get; set; }

        public double PeakMaxInactiveCh { get; set; }

        public double PeakPeakCDE { get; set; }

        public double PeakPeakEVM { get; set; }

        public double PeakPilotOffset { get; set; }

        public double PeakPilotRRI { get; set; }

        public double PeakPilotRRIRatio { get; set; }

        public double PeakPilotST23 { get; set; }

        public double PeakRRIPower2PilotST23 { get; set; }

        public double PeakRRIPowerST23 { get; set; }

        public double PeakRho { get; set; }

        public double PeakRmsEVM { get; set; }

        public double PeakRmsFreqError { get; set; }

        public double PeakRmsIqOffset { get; set; }

        public double PeakRmsMagError { get; set; }

        public double PeakRmsPhaseError { get; set; }

        /// <summary>The rows of the table: each result's name, average and peak hold, the channels those of the subtype shown.</summary>
        public IEnumerable<KeyValuePair<string, double[]>> Rows()
        {
            var rows = new List<KeyValuePair<string, double[]>>();
            // Each call adds one row with [avg, peak]; the call order is the display order.
            System.Action<string, double, double> row = (name, avg, peak) => rows.Add(new KeyValuePair<string, double[]>(name, new[] { avg, peak }));
            // These nine rows appear for every subtype.
            row("Rho", AvgRho, PeakRho);
            row("EVM", AvgRmsEVM, PeakRmsEVM);
            row("EVM Peak", AvgPeakEVM, PeakPeakEVM);
            row("Magnitude Error", AvgRmsMagError, PeakRmsMagError);
            row("Phase Error", AvgRmsPhaseError, PeakRmsPhaseError);
            row("Peak CDE", AvgPeakCDE, PeakPeakCDE);
            row("Frequency Error", AvgRmsFreqError, PeakRmsFreqError);
            row("I/Q Origin Offset", AvgRmsIqOffset, PeakRmsIqOffset);
            row("Pilot Offset", AvgPilotOffset, PeakPilotOffset);
            // Subtypes 2/3 add 13 channel rows (22 in all), and the other branch adds 8 (17 in
            // all).
            if (IsSubType23)
            {
                row("Pilot", AvgPilotST23, PeakPilotST23);
                row("RRI", AvgRRIPowerST23, PeakRRIPowerST23);
                row("RRI/Pilot", AvgRRIPower2PilotST23, PeakRRIPower2PilotST23);
                row("ACK", AvgACKPowerST23, PeakACKPowerST23);
                row("ACK/Pilot", AvgACKPower2PilotST23, PeakACKPower2PilotST23);
                row("DSC", AvgDSCPowerST23, PeakDSCPowerST23);
                row("DSC/Pilot", AvgDSCPower2PilotST23, PeakDSCPower2PilotST23);
                row("DRC", AvgDRCPowerST23, PeakDRCPowerST23);
                row("DRC/Pilot", AvgDRCPower2PilotST23, PeakDRCPower2PilotST23);
                row("Aux Pilot", AvgAuxPilotPowerST23, PeakAuxPilotPowerST23);
                row("Aux Pilot/Pilot", AvgAuxPilotPower2PilotST23, PeakAuxPilotPower2PilotST23);
                row("Data", AvgDataPowerST23, PeakDataPowerST23);
                row("Data/Pilot", AvgDataPower2PilotST23, PeakDataPower2PilotST23);
            }
            else
            {
                row("Pilot/RRI", AvgPilotRRI, PeakPilotRRI);
                row("Pilot/RRI Ratio", AvgPilotRRIRatio, PeakPilotRRIRatio);
                row("ACK", AvgACKPower, PeakACKPower);
                row("ACK/Pilot", AvgACKPower2Pilot, PeakACKPower2Pilot);
                row("DRC", AvgDRCPower, PeakDRCPower);
                row("DRC/Pilot", AvgDRCPower2Pilot, PeakDRCPower2Pilot);
                row("Data", AvgDataPower, PeakDataPower);
                row("Data/Pilot", AvgDataPower2Pilot, PeakDataPower2Pilot);
            }
            return rows;
        }

        /// <summary>The lines under the table: the slots averaged, the locations, the data channel of subtype 2/3, the limit test.</summary>
        protected override IEnumerable<string> Lines()
        {
            // G5 gives at most five significant digits.
            yield return "Max Inactive Ch: " + PeakMaxInactiveCh.ToString("G5", CultureInfo.InvariantCulture) + " at " + PeakMaxInactiveChLocation;
            yield return "Peak CDE at: " + PeakPeakCDELocation;
            if (IsSubType23)
                yield return "Data Channel: " + DataInfoStrST23;
            // The test passes only if every entry is zero; an empty array also counts as a pass,
            // because TrueForAll returns true for it.
            if (PassFail != null)
                yield return "Limit Test: " + (System.Array.TrueForAll(PassFail, f => f == 0) ? "Pass" : "Fail");
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The background is cleared here rather than by a base paint call.
            e.Graphics.Clear(BackColor);
            var rows = new List<KeyValuePair<string, double[]>>(Rows());
            var lines = new List<string>(Lines());
            // Tries font sizes from 8 pt down in 0.5 pt steps; the using block disposes each
            // discarded font on continue.
            for (float size = 8; ; size -= 0.5f)
            {
                using (Font font = new Font("Arial", size))
                {
                    int step = font.Height + 1;
                    // The two extra lines are the slot and header lines, and 10 px is the margin.
                    // Below about 6 pt the check is skipped, so the loop always ends and draws
                    // even if the table overflows. For example, 22 rows, 3 lines and 2 headers at
                    // a 14 px step need 388 px.
                    if (size > 6 && (rows.Count + lines.Count + 2) * step + 10 > Height) continue;
                    float name = 0;
                    // The name column is as wide as the longest row name.
                    foreach (var r in rows) name = System.Math.Max(name, e.Graphics.MeasureString(r.Key, font).Width);
                    // Avg starts 15 px after the name column; Peak Hold starts after the width of
                    // a sample value text plus 10 px.
                    float avg = 15 + name, peak = avg + e.Graphics.MeasureString("-000.000 ", font).Width + 10;
                    int y = 5;
                    e.Graphics.DrawString("Slot #: " + AvgSlot, font, WhiteBrush, 5, y);
                    y += step;
                    e.Graphics.DrawString("Avg", font, WhiteBrush, avg, y);
                    e.Graphics.DrawString("Peak Hold", font, WhiteBrush, peak, y);
                    y += step;
                    foreach (var r in rows)
                    {
                        e.Graphics.DrawString(r.Key, font, WhiteBrush, 5, y);
                        e.Graphics.DrawString(r.Value[0].ToString("G5", CultureInfo.InvariantCulture), font, WhiteBrush, avg, y);
                        e.Graphics.DrawString(r.Value[1].ToString("G5", CultureInfo.InvariantCulture), font, WhiteBrush, peak, y);
                        y += step;
                    }
                    foreach (string line in lines)
                    {
                        e.Graphics.DrawString(line, font, WhiteBrush, 5, y);
                        y += step;
                    }
                    // Returns after drawing with the first size that fits.
                    return;
                }
            }
        }
    }
}
