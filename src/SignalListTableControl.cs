/*
 * Shows the measurement's signal list in a read-only grid and mirrors the same signals into the
 * annotation that the graph reads. UpdateResults is the only writer: it reads the count, selection
 * and per-signal lists from the data dictionary, rebuilds every row, refills the annotation, then
 * highlights and scrolls to the selected row. Changes to the count, the selection or the marked
 * state do not rebuild the grid directly; they hand UpdateResults to
 * ControlsHelper.SafeBeginInvoke with this control. Paging changes only the Selected Signal
 * parameter and leaves the refresh to that subscription.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// The signal list table of the EMI measurements: one row a signal of the measurement's signal
    /// list (number, frequency, level, comment, marked), the selected signal highlighted; the signal
    /// list panels page and scroll it. Its annotation carries the same signals onto the graph.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class SignalListTableControl : ResultControl, ISignalListControl
    {
        private readonly IDataDictionary m_data;
        private readonly SignalListDataHandler m_handler;
        private readonly DataGridView m_grid = new DataGridView();
        /// <summary>
        /// Filled by UpdateResults and handed out as is through SignalListAnnotation, so the graph
        /// sees the same rows as the table.
        /// </summary>
        private readonly SignalListAnnotation m_annotation = new SignalListAnnotation();

        public SignalListTableControl(IDataDictionary data, SignalListDataHandler handler)
            : base(data)
        {
            m_data = data;
            m_handler = handler;
            m_grid.Dock = DockStyle.Fill;
            m_grid.ReadOnly = true;
            m_grid.AllowUserToAddRows = false;
            m_grid.RowHeadersVisible = false;
            m_grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // The column order must match the order of the values passed to Rows.Add in
            // UpdateResults, since rows are added positionally.
            m_grid.Columns.Add("Signal", "Signal");
            m_grid.Columns.Add("Frequency", "Frequency");
            m_grid.Columns.Add("Amplitude", "Amplitude");
            m_grid.Columns.Add("Comment", "Comment");
            m_grid.Columns.Add("Marked", "Marked");
            Controls.Add(m_grid);
            ResultName = "Signal List";
            Caption = "Signal List";
            // Only count, selection and marked state are watched; a change to the frequency,
            // amplitude, comment or on-trace lists alone reaches the table through DrawResults or
            // one of these three events.
            EventConnectionManager.Add((Keysight.SA.Data.IDataObject)m_data["Signal List Number Of Signal"], OnSignalListChanged);
            EventConnectionManager.Add((Keysight.SA.Data.IDataObject)m_data["Selected Signal"], OnSignalListChanged);
            EventConnectionManager.Add((Keysight.SA.Data.IDataObject)m_data["Signal List Marked"], OnSignalListChanged);
            // Fills the table once at construction, so it is not empty until the first change
            // event.
            UpdateResults();
        }

        /// <summary>The signals as the graph annotates them.</summary>
        public SignalListAnnotation SignalListAnnotation
        {
            get { return m_annotation; }
        }

        private void OnSignalListChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateResults));
        }

        /// <summary>Reads the signal list into the rows and the annotation.</summary>
        public void UpdateResults()
        {
            int count = m_data.SafeGet<IIntParameter>("Signal List Number Of Signal").Value;
            // Selected Signal is 1-based; subtracting one gives the row index, and a value of 0
            // gives -1, meaning no row is highlighted.
            int selected = m_data.SafeGet<IIntParameter>("Selected Signal").Value - 1;
            SAListValue<double> freq = m_data.SafeGet<SAListParameter<double>>("Signal List NFrequency").Value;
            SAListValue<double> amptd = m_data.SafeGet<SAListParameter<double>>("Signal List Amptd").Value;
            SAListValue<string> comment = m_data.SafeGet<SAListParameter<string>>("Signal List Comment").Value;
            SAListValue<bool> onTrace = m_data.SafeGet<SAListParameter<bool>>("Signal List On Trace").Value;
            // Bounds the loop by the frequency list and by MaxSignals so that freq[i] and the
            // annotation arrays stay in range, e.g. a count of 12 with 10 frequencies gives 10
            // rows.
            count = Math.Min(count, Math.Min(freq.Count, SignalListAnnotation.MaxSignals));
            // Every call rebuilds all rows from scratch; no row is updated in place.
            m_grid.Rows.Clear();
            for (int i = 0; i < count; i++)
            {
                // The row shows the 1-based signal number, and the amplitude uses two decimals in
                // the invariant culture, so -23.456 becomes "-23.46 dBm" in any locale. A short
                // comment list gives an empty cell, and a null handler leaves every Marked cell
                // empty.
                m_grid.Rows.Add(i + 1, NumericStringFormatter.DoubleToFrequencyString(freq[i], 9, false) + " " + NumericStringFormatter.FreqUnitString(freq[i]), amptd[i].ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dBm",
                    i < comment.Count ? comment[i] : string.Empty,
                    m_handler != null && m_handler.IsSignalMarked(i) ? "*" : string.Empty);
                // Entries at index count and above keep older values; NumSignals is set to count
                // after the loop.
                m_annotation.Signals[i] = new PointD(freq[i], amptd[i]);
                // A signal beyond the end of the on-trace list is not shown on the graph.
                m_annotation.ShowAnnot[i] = i < onTrace.Count && onTrace[i];
            }
            m_annotation.NumSignals = count;
            m_annotation.SelectedSignal = selected;
            // Clears any highlight first, so that only the selected signal's row is highlighted,
            // and none when selected is -1 or not below count.
            m_grid.ClearSelection();
            if (selected >= 0 && selected < count)
            {
                m_grid.Rows[selected].Selected = true;
                // Scrolls so that the selected row is the first one displayed.
                m_grid.FirstDisplayedScrollingRowIndex = selected;
            }
        }

        /// <summary>Redraws the table; a theme change sets the colours again.</summary>
        public void DrawResults(bool updateTheme)
        {
            if (updateTheme)
            {
                m_grid.BackgroundColor = BackColor;
                m_grid.DefaultCellStyle.BackColor = BackColor;
                m_grid.DefaultCellStyle.ForeColor = ForeColor;
            }
            // Rows are rebuilt on every draw, whether or not the theme changed.
            UpdateResults();
        }

        public void ChangeFocusOnDataGrid()
        {
            m_grid.Focus();
        }

        /// <summary>Moves the selected signal one page of visible rows up or down.</summary>
        public void NextPageSignalList(bool up)
        {
            IIntParameter selected = m_data.SafeGet<IIntParameter>("Selected Signal");
            int count = m_data.SafeGet<IIntParameter>("Signal List Number Of Signal").Value;
            // DisplayedRowCount(false) counts only fully visible rows, and Math.Max keeps the step
            // at least 1 when none fit.
            int page = Math.Max(1, m_grid.DisplayedRowCount(false));
            int value = selected.Value + (up ? -page : page);
            // Clamps to 1..count, or to 0 with an empty list; e.g. with 8 visible rows, paging up
            // from 5 gives -3, which becomes 1, and paging down from 15 of 20 gives 23, which
            // becomes 20. The grid is not refreshed here; the Selected Signal subscription made in
            // the constructor carries the change.
            selected.Value = Math.Max(count > 0 ? 1 : 0, Math.Min(count, value));
        }

        /// <summary>Scrolls the columns one column to the left or right.</summary>
        public void ScrollSignalList(bool left)
        {
            int column = m_grid.FirstDisplayedScrollingColumnIndex + (left ? -1 : 1);
            // A step past the first or last column is ignored, so the scroll stops at either end.
            if (column >= 0 && column < m_grid.Columns.Count)
                m_grid.FirstDisplayedScrollingColumnIndex = column;
        }
    }
}
