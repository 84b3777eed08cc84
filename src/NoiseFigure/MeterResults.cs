/*
 * Shows a single-row, three-column table of a frequency and two trace values at a chosen table
 * position, with a large "*" label whose visibility follows a boolean parameter. The constructor
 * resolves the data-dictionary parameters once. InitializeEvents subscribes handlers to them, and
 * Activate calls each handler directly so the display matches the current values without waiting
 * for a change. Every handler routes its control work through SafeBeginInvoke. UpdateResults()
 * first copies TablePosition into DisplayTablePosition and then redraws the row for that position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Keysight.SA.Data;
using Agilent.SA.Dsp;
using Agilent.SA.Measurements;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// NoiseFigure Results control.
    /// </summary>
    [DesignerCategory("")]
    public class MeterResults : ResultControl
    {
        
        public MeterResults (IDataDictionary dd) : base(dd)
        {  
            InitializeComponent();
            InitializeDataObjects();
            // The grid holds exactly one row, so every cell below is addressed as [column, 0];
            // column 0 is frequency and columns 1 and 2 are the two traces.
            m_DataGridView.RowCount = 1;
            m_DataGridView.SelectionChanged += new EventHandler(GridSelectionChanged);

            // Placeholders stay visible until UpdateResults finds usable frequency and trace data.
            m_DataGridView[0, 0].Value = "--";
            m_DataGridView[1, 0].Value = "--";
            m_DataGridView[2, 0].Value = "--";

            m_DirtyMarkerLabel.Visible = false;
            m_DirtyMarkerLabel.Text = "*";
            m_DirtyMarkerLabel.Font = PenBrushFontFactory.GetFont("Arial", 30);
            m_DirtyMarkerLabel.ForeColor = Color.Yellow;
        }

        /// <summary>
        /// Releases the resources used by the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit dispose, not when a finalizer
            // calls this.
            if( disposing && components != null )
                components.Dispose();
            base.Dispose(disposing);
        }

        #region DataMembers

        private IListParameter m_FreqList;
        private SAListParameterArray<double> m_TraceArray;
        private IIntParameter m_TablePosition;
        private IIntParameter m_DisplayTablePosition;
        private IEnumParameter m_Trace1DataType;
        private IEnumParameter m_Trace2DataType;
        private IBooleanParameterArray m_TraceUpdateStateArray;
        private IBooleanParameterArray m_TraceDisplayStateArray;
        private IBooleanParameter m_DirtyMarker;
        private IEnumParameter m_Themes;
        #endregion

        #region Initialize & Release

        private void InitializeDataObjects()
        {
            m_FreqList = DataDictionary.SafeGet<IListParameter>(NameStrings.DisplayFreqList);
            // Only elements 0 and 1 of this array are read; they feed grid columns 1 and 2.
            m_TraceArray = DataDictionary.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            m_TablePosition = DataDictionary.SafeGet<IIntParameter>(NameStrings.TablePosition);
            m_DisplayTablePosition = DataDictionary.SafeGet<IIntParameter>(NameStrings.DisplayTablePosition);
            m_Trace1DataType = DataDictionary.SafeGet<IEnumParameter>(NameStrings.Trace1DataType);
            m_Trace2DataType = DataDictionary.SafeGet<IEnumParameter>(NameStrings.Trace2DataType);
            m_TraceUpdateStateArray = DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceUpdateState);
            m_TraceDisplayStateArray = DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceDisplayState);
            m_DirtyMarker = DataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");
            m_Themes = DataDictionary.SafeGet<IEnumParameter>("Themes");

        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            // Both data-type parameters share one handler, which rewrites both column headers
            // whichever one changed.
            EventConnectionManager.Add(m_Trace1DataType, TraceNDataTypeValueChanged);
            EventConnectionManager.Add(m_Trace2DataType, TraceNDataTypeValueChanged);
            EventConnectionManager.Add(m_DisplayTablePosition, DisplayLocationValueChanged);
            EventConnectionManager.Add(m_DirtyMarker, DirtyMarkerValueChanged);
            EventConnectionManager.Add(m_Themes, OnThemesChanged);
        }
        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();

            // Each parameter subscribed in InitializeEvents is removed here, so the two lists must
            // be kept in step when a parameter is added.
            EventConnectionManager.Remove(m_Trace1DataType);
            EventConnectionManager.Remove(m_Trace2DataType);
            EventConnectionManager.Remove(m_DisplayTablePosition);
            EventConnectionManager.Remove(m_DirtyMarker);
            EventConnectionManager.Remove(m_Themes);
        }
        #endregion

        #region Activate & Suspend

        protected override void Activate()
        {
            base.Activate();
            // The handlers ignore sender and args, so passing nulls just replays their work
            // against the current parameter values.
            DirtyMarkerValueChanged(null, null);
            TraceNDataTypeValueChanged(null, null);
            DisplayLocationValueChanged(null, null);
            OnThemesChanged(null, null);
        }

        #endregion

        #region Internal
        public void UpdateResults()
        {
            UpdateDisplayTablePosition();
            // The redraw uses TablePosition, which was just copied into DisplayTablePosition, so
            // both paths show the same row.
            UpdateResults(m_TablePosition.Value);
        }

        private void UpdateDisplayTablePosition()
        {
            m_DisplayTablePosition.Value = m_TablePosition.Value;
        }

        /// <summary>
        /// Shows the frequency and trace values at the given table position.
        /// </summary>
        public void UpdateResults(int position)
        {
            this.SafeBeginInvoke(delegate
            {
                // get frequency and associated trace data
                DataGridView grid = m_FrequencyColumn.DataGridView;
                // Snapshots of both traces and the frequency list are taken inside the posted
                // delegate, so they reflect the values at the time it runs, not at the time of the
                // call.
                double[] d1Array = (double[])m_TraceArray[0].Value.ToArray();
                double[] d2Array = (double[])m_TraceArray[1].Value.ToArray();
                double[] freqArray = (double[])m_FreqList.Value.ToArray();

                // The position is 1-based and becomes a 0-based index here. With 5 frequencies,
                // position 3 gives index 2, position 6 gives index 5 and returns without drawing,
                // and position 0 or any negative value wraps to the last index, 4.
                --position;
                if (freqArray.Length == 0)
                {
                    return;
                }
                if (freqArray.Length <= position)
                {
                    return;
                }
                if (position < 0)
                {
                    position = freqArray.Length - 1;
                }

                // An empty trace leaves the whole row unchanged, including the frequency cell.
                if (d1Array.Length == 0 || d2Array.Length == 0)
                {
                    return;
                }

                double vald1;
                double vald2;

                // An updating trace is read at the same index as the frequency and becomes NaN if
                // it is shorter than the frequency list. A non-updating trace always shows its
                // first element, whatever the position.
                if (m_TraceUpdateStateArray[0].Value == true)
                {
                    if (position < d1Array.Length)
                    {
                        vald1 = d1Array[position];
                    }
                    else
                    {
                        vald1 = double.NaN;
                    }
                }
                else
                {
                    vald1 = d1Array[0];
                }
                if (m_TraceUpdateStateArray[1].Value == true)
                {
                    if (position < d2Array.Length)
                    {
                        vald2 = d2Array[position];
                    }
                    else
                    {
                        vald2 = double.NaN;
                    }
                }
                else
                {
                    vald2 = d2Array[0];
                }

                // display frequency
                if (freqArray.Length != 0)
                {
                    // The number string and unit string are both derived from the same raw
                    // frequency and joined with one space.
                    double freq = freqArray[position];
                    string freqstr = NumericStringFormatter.DoubleToFrequencyString(freq);
                    freqstr += " " + NumericStringFormatter.FreqUnitString(freq);
                    grid[0, 0].Value = freqstr;
                }
                else
                {
                    grid[0, 0].Value = "";
                }

                // Positive infinity and NaN show "==" in the error color; negative infinity shows
                // "---" in the normal color. Any other value is shown with three decimals in the
                // current culture, so 1.23456 appears as "1.235".
                if (Double.IsPositiveInfinity(vald1) || Double.IsNaN(vald1))
                {
                    grid[1, 0].Value = "==";
                    grid[1, 0].Style.ForeColor = NFNumericResultsColorUtil.GetErrorColor(DataDictionary, 1);

                }
                else if (Double.IsNegativeInfinity(vald1))
                {
                    grid[1, 0].Value = "---";
                    grid[1, 0].Style.ForeColor = NFNumericResultsColorUtil.GetNormalColor(DataDictionary, 1);

                }
                else
                {
                    grid[1, 0].Value = string.Format("{0:F3}", vald1);
                    grid[1, 0].Style.ForeColor = NFNumericResultsColorUtil.GetNormalColor(DataDictionary, 1);
                }

                // Same rules as trace 1, with trace index 2 passed to the color helper.
                if (Double.IsPositiveInfinity(vald2) || Double.IsNaN(vald2))
                {
                    grid[2, 0].Value = "==";
                    grid[2, 0].Style.ForeColor = NFNumericResultsColorUtil.GetErrorColor(DataDictionary, 2);

                }
                else if (Double.IsNegativeInfinity(vald2))
                {
                    grid[2, 0].Value = "---";
                    grid[2, 0].Style.ForeColor = NFNumericResultsColorUtil.GetNormalColor(DataDictionary, 2);
                }
                else
                {
                    grid[2, 0].Value = string.Format("{0:F3}", vald2);
                    grid[2, 0].Style.ForeColor = NFNumericResultsColorUtil.GetNormalColor(DataDictionary, 2);
                }

                // Text width changes with the value, and the row height is recomputed so the
                // wrapped or resized content fits.
                m_DataGridView.AutoResizeRow(0);
                m_DataGridView.Invalidate();
            });
        }
        
        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                // The label simply mirrors the boolean; its text, font and color are fixed in the
                // constructor.
                m_DirtyMarkerLabel.Visible = m_DirtyMarker.Value;
            });
        }

        private void DisplayLocationValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                // UpdateResults posts its own delegate through SafeBeginInvoke as well, so the
                // redraw is queued from inside this one. It uses DisplayTablePosition as given and
                // does not copy TablePosition over it.
                UpdateResults(m_DisplayTablePosition.Value);
            });
        }

        /// <summary>
        /// Updates the table headers when the data type changes.
        /// </summary>
        private void TraceNDataTypeValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                // Each header takes the display name of the enum member selected by the
                // parameter's current value.
                m_DataGridView.Columns[1].HeaderText = m_Trace1DataType.Members[m_Trace1DataType.Value].DisplayName;
                m_DataGridView.Columns[2].HeaderText = m_Trace2DataType.Members[m_Trace2DataType.Value].DisplayName;

                // This overload also overwrites DisplayTablePosition with TablePosition before
                // redrawing.
                UpdateResults();
            });
        }
        /// <summary>
        /// Handles the theme changing.
        /// </summary>
        private void OnThemesChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                // The value is boxed and cast to the Themes enum. Theme values not listed fall
                // through and leave the current colors in place.
                switch ((Themes)(object)m_Themes.Value)
                {
                    case Themes.Light:
                    case Themes.NewLight:
                        m_FrequencyColumn.DefaultCellStyle.ForeColor = Color.White;
                        m_FrequencyColumn.DefaultCellStyle.BackColor = Color.Black;
                        m_Data1Column.DefaultCellStyle.BackColor = Color.Black;
                        m_Data2Column.DefaultCellStyle.BackColor = Color.Black;
                        m_DataGridView.BackgroundColor = Color.Black;
                        this.BackColor = Color.Black;
                        break;
                    case Themes.Dark:
                        m_FrequencyColumn.DefaultCellStyle.ForeColor = Color.White;
                        m_FrequencyColumn.DefaultCellStyle.BackColor = Color.Black;
                        m_Data1Column.DefaultCellStyle.BackColor = Color.Black;
                        m_Data2Column.DefaultCellStyle.BackColor = Color.Black;
                        m_DataGridView.BackgroundColor = Color.Black;
                        this.BackColor = Color.Black;
                        break;
                    case Themes.White:
                    case Themes.NewWhite:
                        m_FrequencyColumn.DefaultCellStyle.ForeColor = Color.Black;
                        m_FrequencyColumn.DefaultCellStyle.BackColor = Color.White;
                        m_Data1Column.DefaultCellStyle.BackColor = Color.White;
                        m_Data2Column.DefaultCellStyle.BackColor = Color.White;
                        m_DataGridView.BackgroundColor = Color.White;
                        this.BackColor = Color.White;
                        break;
                    // This theme mixes colors: the frequency column and background are white while
                    // both data columns are black.
                    case Themes.Light1:
                        m_FrequencyColumn.DefaultCellStyle.ForeColor = Color.Black;
                        m_FrequencyColumn.DefaultCellStyle.BackColor = Color.White;
                        m_Data1Column.DefaultCellStyle.BackColor = Color.Black;
                        m_Data2Column.DefaultCellStyle.BackColor = Color.Black;
                        m_DataGridView.BackgroundColor = Color.White;
                        this.BackColor = Color.White;
                        break;

                }

                return;
            });
        }

        /// <summary>
        /// Any selection is cleared as soon as it happens, so the read-only row never appears
        /// highlighted.
        /// </summary>
        private void GridSelectionChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                m_DataGridView.ClearSelection();
            });
        }
        #endregion

        #region Properties

        /// <summary>
        /// Turning annotation off hides the frequency column and all headers, leaving only the two
        /// trace values.
        /// </summary>
        public override bool ScreenAnnotationVisible
        {
            set
            {
                base.ScreenAnnotationVisible = value;

                m_DataGridView.Columns[0].Visible = value;
                m_DataGridView.ColumnHeadersVisible = value;
            }
        }
        #endregion

        /// <summary>
        /// Builds the grid with three cell styles: 28 pt bold for column headers, 26 pt bold for
        /// cells, and a style for the hidden row headers. The header height is set from the header
        /// font. Each SetChildIndex(…, 0) moves a control to the front, so the calls leave the
        /// dirty-marker label above the border and the border above the grid.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_DataGridView = new System.Windows.Forms.DataGridView();
            this.m_FrequencyColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_Data1Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_Data2Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_DirtyMarkerLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_DataGridView)).BeginInit();
            this.SuspendLayout();
            ((System.Windows.Forms.Control)(this._border)).Size = new System.Drawing.Size(752, 471);
            // 
            // m_DataGridView
            // 
            this.m_DataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_DataGridView.BackgroundColor = System.Drawing.SystemColors.ControlText;
            this.m_DataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 28F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_DataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_DataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            this.m_DataGridView.ColumnHeadersHeight = dataGridViewCellStyle1.Font.Height + 5;
            this.m_DataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_FrequencyColumn,
            this.m_Data1Column,
            this.m_Data2Column});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_DataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.m_DataGridView.GridColor = System.Drawing.SystemColors.ControlText;
            this.m_DataGridView.Location = new System.Drawing.Point(3, 181);
            this.m_DataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.m_DataGridView.Name = "m_DataGridView";
            this.m_DataGridView.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_DataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.m_DataGridView.RowHeadersVisible = false;
            this.m_DataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.m_DataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_DataGridView.Size = new System.Drawing.Size(746, 200);
            this.m_DataGridView.TabIndex = 1;
            // 
            // m_FrequencyColumn
            // 
            this.m_FrequencyColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_FrequencyColumn.HeaderText = "Frequency";
            this.m_FrequencyColumn.Name = "FrequencyColumn";
            this.m_FrequencyColumn.ReadOnly = true;
            this.m_FrequencyColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.m_FrequencyColumn.Width = 285;
            // 
            // m_Data1Column
            // 
            this.m_Data1Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_Data1Column.HeaderText = "Data1";
            this.m_Data1Column.Name = "Data1Column";
            this.m_Data1Column.ReadOnly = true;
            this.m_Data1Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // m_Data2Column
            // 
            this.m_Data2Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_Data2Column.HeaderText = "Data2";
            this.m_Data2Column.Name = "Data2Column";
            this.m_Data2Column.ReadOnly = true;
            this.m_Data2Column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // m_DirtyMarkerLabel
            // 
            this.m_DirtyMarkerLabel.AutoSize = true;
            this.m_DirtyMarkerLabel.Location = new System.Drawing.Point(750, 50);
            this.m_DirtyMarkerLabel.Name = "m_DirtyMarkerLabel";
            this.m_DirtyMarkerLabel.Size = new System.Drawing.Size(11, 13);
            this.m_DirtyMarkerLabel.TabIndex = 5;
            this.m_DirtyMarkerLabel.Text = "*";
            this.m_DirtyMarkerLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // MeterResults
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_DataGridView);
            this.Controls.Add(this.m_DirtyMarkerLabel);
            this.Name = "MeterResults";
            this.Size = new System.Drawing.Size(752, 471);
            this.Controls.SetChildIndex(this.m_DataGridView, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_DirtyMarkerLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_DataGridView)).EndInit();
            this.ResumeLayout(false);

        }


        private Container components;
        /// <summary>
        /// The grid's three columns are created in InitializeComponent, and their order fixes the
        /// column indices used throughout.
        /// </summary>
        private System.Windows.Forms.DataGridView m_DataGridView;
        private DataGridViewTextBoxColumn m_FrequencyColumn;
        private DataGridViewTextBoxColumn m_Data1Column;
        private DataGridViewTextBoxColumn m_Data2Column;
        private Label m_DirtyMarkerLabel;
    }
}
