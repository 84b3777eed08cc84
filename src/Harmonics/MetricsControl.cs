/*
 * Shows harmonics results in a read-only grid: a THD row, then one row for each harmonic. When
 * results complete or the annotation state changes, the table is only marked dirty. Redraw then
 * rebuilds it once on the UI thread through SafeBeginInvoke, and only if it is dirty. Setting
 * YUnit rebuilds the table at once and renames the amplitude header. While screen annotation is
 * off, the grid stays empty.
 */
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Harmonics
{
    /// <summary>
    /// Metrics table of the harmonics measurement: the total harmonic distortion, then one row a
    /// measured harmonic with its frequency, its level and its level relative to the fundamental.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class MetricsControl : Application.Controls.ResultControl
    {
        /// <summary>
        /// Format shows this text in place of NaN or infinite values.
        /// </summary>
        private const string NaNString = "---";

        private readonly HarmonicsResults m_metrics;
        private readonly Keysight.SA.Data.IBooleanParameter m_annotationState;
        private readonly DataGridView m_grid;
        private YUnitType m_yUnit = YUnitType.dBm;
        /// <summary>
        /// The result and annotation events set this flag and Redraw clears it, so several events
        /// between redraws lead to a single rebuild.
        /// </summary>
        private bool m_dirty;

        public MetricsControl(IDataDictionary data)
        {
            m_grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BorderStyle = BorderStyle.None,
            };
            m_grid.Columns.Add("Harmonic", "Harmonic");
            m_grid.Columns.Add("Frequency", "Frequency");
            m_grid.Columns.Add("Amplitude", "Amplitude");
            m_grid.Columns.Add("Relative", "Relative (dBc)");
            Controls.Add(m_grid);
            m_grid.BringToFront();

            // This subscription is undone in Dispose, while the annotation handler is tracked by
            // EventConnectionManager instead.
            m_metrics = data.SafeGet<HarmonicsResults>("Metrics");
            m_metrics.ResultsComplete += Results_ResultsComplete;
            m_annotationState = data.SafeGet<Keysight.SA.Data.IBooleanParameter>("ScreenAnnotState");
            EventConnectionManager.Add(m_annotationState, AnnotationStateChanged);
            // Fills the table once at construction, so current results show before any event
            // arrives.
            UpdateResults();
        }

        /// <summary>The unit of the amplitude column.</summary>
        public YUnitType YUnit
        {
            set
            {
                m_yUnit = value;
                UpdateResults();
            }
        }

        /// <summary>The rows as shown (harmonic, frequency, amplitude, relative), for a reader of the view.</summary>
        public string[][] Rows
        {
            get
            {
                // Reads the cells back as displayed text; a null cell becomes an empty string
                // through Convert.ToString.
                string[][] rows = new string[m_grid.Rows.Count][];
                for (int r = 0; r < rows.Length; r++)
                {
                    rows[r] = new string[m_grid.Columns.Count];
                    for (int c = 0; c < rows[r].Length; c++)
                        rows[r][c] = Convert.ToString(m_grid[c, r].Value);
                }
                return rows;
            }
        }

        public void Redraw()
        {
            if (!m_dirty)
                return;
            // The flag is cleared before the rebuild is queued, so an event that arrives meanwhile
            // marks the table dirty again for the next Redraw.
            m_dirty = false;
            ControlsHelper.SafeBeginInvoke(this, UpdateResults);
        }

        public void ThemeChanged(ColorThemes theme)
        {
            BackColor = m_grid.BackgroundColor = m_grid.DefaultCellStyle.BackColor = theme.BackColor;
            ForeColor = m_grid.DefaultCellStyle.ForeColor = theme.NormalAnnotColor;
        }

        private void Results_ResultsComplete(object sender, EventArgs e)
        {
            m_dirty = true;
        }

        private void AnnotationStateChanged(object sender, EventArgs e)
        {
            m_dirty = true;
        }

        private void UpdateResults()
        {
            m_grid.Rows.Clear();
            // With annotation off the table is blank.
            if (m_annotationState != null && !m_annotationState.Value)
                return;

            // Column 2 is the amplitude column, and the unit comes from the enum name, for example
            // "Amplitude (dBm)".
            m_grid.Columns[2].HeaderText = "Amplitude (" + m_yUnit + ")";
            // The THD row leaves the frequency cell empty and shows the percent to three decimals
            // and dBc to two, so ThdPercent 0.1234 is shown as "0.123 %".
            m_grid.Rows.Add("THD", "", Format(m_metrics.ThdPercent, "F3") + " %", Format(m_metrics.ThdDbc, "F2"));
            foreach (HarmonicsResults.HarmonicData h in m_metrics.Harmonic)
            {
                // Harmonic number 1 is labelled Fundamental and has no relative value. Frequency
                // is shown in MHz, so 2.4e9 Hz becomes "2400.0000 MHz".
                m_grid.Rows.Add(h.Number == 1 ? "Fundamental" : h.Number.ToString(),
                    (h.Frequency / 1e6).ToString("F4") + " MHz",
                    Format(h.Amplitude, "F2"),
                    h.Number == 1 ? "" : Format(h.RelativeAmplitude, "F2"));
            }
        }

        private static string Format(double value, string format)
        {
            // Both NaN and infinity become "---", so a missing level never shows as a number.
            return double.IsNaN(value) || double.IsInfinity(value) ? NaNString : value.ToString(format);
        }

        protected override void Dispose(bool disposing)
        {
            // The null check covers the case where the constructor failed before m_metrics was
            // set.
            if (disposing && m_metrics != null)
                m_metrics.ResultsComplete -= Results_ResultsComplete;
            base.Dispose(disposing);
        }
    }
}
