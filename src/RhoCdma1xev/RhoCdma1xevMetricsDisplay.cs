using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    /// <summary>
    /// The metrics table the 1xEV-DO rho views show beside their graphs: each result that a view
    /// sets on it (a public property of the derived table) is drawn as a line of its name and
    /// value, in two columns, with the time slot and the dirty marker above them.
    /// </summary>
    [DesignerCategory("")]
    public class RhoCdma1xevMetricsDisplay : MetricsDisplayBase
    {
        protected readonly IDataDictionary m_data;

        public RhoCdma1xevMetricsDisplay(IDataDictionary data)
        {
            m_data = data;
        }

        /// <summary>The verdict of each limit of the last capture (0 a pass); Fail when any failed.</summary>
        public double[] PassFail { get; set; }

        /// <summary>The location of the peak code domain error: its code, code length and I or Q axis (no line while a view sets none).</summary>
        public string PeakCDELocation { get; set; }

        public void SetPeakCdePos(int index, int length, string axis)
        {
            PeakCDELocation = axis == "---" ? "---" : index.ToString(CultureInfo.InvariantCulture) + " (" + length.ToString(CultureInfo.InvariantCulture) + ") " + axis;
        }

        // The names of the results as the one-slot metrics (RhoCdma1xev1SlotMetrics) label them; the
        // other results read their property's words.
        private static readonly Dictionary<string, string> Labels = new Dictionary<string, string>
        {
            { "MeasChType", "Measured Ch" }, { "TimeSlot", "Slot #" }, { "AvgSlot", "Slot #" }, { "NumChPilot", "P" }, { "NumChMac", "M" },
            { "NumChData", "D" }, { "RmsEVM", "EVM" }, { "PeakEVM", "EVM Peak" }, { "RmsMagError", "Magnitude Error" },
            { "RmsPhaseError", "Phase Error" }, { "RmsFreqError", "Frequency Error" }, { "RmsIqOffset", "I/Q Origin Offset" },
            { "NumActiveCh", "Active Channels" }, { "ActiveChNum", "Active Channels" }, { "PeakCDELocation", "Peak CDE at" }, { "PassFail", "Limit Test" },
        };

        private static string Label(string name)
        {
            string label;
            return Labels.TryGetValue(name, out label) ? label : System.Text.RegularExpressions.Regex.Replace(name, "(?<=[a-z0-9])(?=[A-Z])", " ");
        }

        /// <summary>The lines drawn: each readable result property of the table, by its label.</summary>
        protected virtual IEnumerable<string> Lines()
        {
            foreach (PropertyInfo p in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.DeclaringType == typeof(MetricsDisplayBase) || !p.DeclaringType.IsSubclassOf(typeof(MetricsDisplayBase)) || p.GetIndexParameters().Length > 0)
                    continue;
                object v = p.GetValue(this, null);
                if (v is double)
                    yield return Label(p.Name) + ": " + ((double)v).ToString("G5", CultureInfo.InvariantCulture);
                else if (v is double[])
                    yield return Label(p.Name) + ": " + (Array.TrueForAll((double[])v, f => f == 0) ? "Pass" : "Fail");
                else if (v is int || v is string || v is bool)
                    yield return Label(p.Name) + ": " + Convert.ToString(v, CultureInfo.InvariantCulture);
                else if (v is TextDisplay)
                    yield return ((TextDisplay)v).Text;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Font font = new Font("Arial", 8))
            {
                int x = 5, y = 5, column = Math.Max(Width / 2, 150);
                foreach (string line in Lines())
                {
                    if (y + font.Height > Height && x == 5)
                    {
                        x += column;
                        y = 5;
                    }
                    e.Graphics.DrawString(line, font, WhiteBrush, x, y);
                    y += font.Height + 1;
                }
            }
        }
    }
}
