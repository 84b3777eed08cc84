/*
 * Shows third-order intercept results from a ToiResults object in two read-only grids: a four-row
 * detail table (frequency, amplitude, relative amplitude and TOI for the lower product, both tones
 * and the upper product) and a two-row summary of TOI and Δ. The results event and the
 * annotation-state event only set a dirty flag; a later Redraw call clears it and passes
 * UpdateResults to ControlsHelper.SafeBeginInvoke. Amplitude values go through one shared
 * amplitude parameter. Its formatted text is split into a number for the cells and a unit for the
 * column headers. When annotation is hidden, every value is blanked.
 */
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Toi
{
    [System.ComponentModel.DesignerCategory("")]
    public class MetricsControl : Application.Controls.ResultControl
    {
        private IDataDictionary m_data;
        private ToiResults m_metrics;
        private bool m_dirty;

        /// <summary>
        /// Engineering-prefix labels indexed by the base-10 exponent of the lower tone divided by
        /// three, so index 0 covers 1 Hz up to 999 Hz, index 1 covers kHz, and so on.
        /// </summary>
        private readonly string[] units = { "(Hz)", "(kHz)", "(MHz)", "(GHz)", "(THz)" };
        private Agilent.SA.Types.YUnitType m_yUnit;
        /// <summary>
        /// Shared by every amplitude and TOI value: each use writes Value and then reads
        /// FormattedValue right away, so the two steps must stay paired.
        /// </summary>
        private Keysight.SA.Data.IAmplitudeParameter m_yUnitConvertor;

        private Keysight.SA.Data.IBooleanParameter m_annotationState;
        /// <summary>
        /// Cached copy of m_annotationState.Value that UpdateResults reads; it stays false until
        /// AnnotationStateChanged runs.
        /// </summary>
        bool m_annotVisible;

        private const string NaNString = "---";

        /// <summary>
        /// Order matters here: m_metrics must be fetched before the YUnit setter runs, because the
        /// setter reads m_metrics.Toi. AnnotationStateChanged must also run before the first
        /// UpdateResults, or the default false would blank the tables.
        /// </summary>
        public MetricsControl(IDataDictionary data)
        {
            InitializeComponent();

            detailGrid.BorderStyle = BorderStyle.FixedSingle;
            detailGrid.AdvancedRowHeadersBorderStyle.All = DataGridViewAdvancedCellBorderStyle.None;
            detailGrid.AdvancedColumnHeadersBorderStyle.All = DataGridViewAdvancedCellBorderStyle.None;
            detailGrid.AdvancedCellBorderStyle.All = DataGridViewAdvancedCellBorderStyle.None;
            // DataGridViewAdvancedBorderStyle is a class, so this is the grid's own border object,
            // and setting Left and Right here changes the grid directly.
            DataGridViewAdvancedBorderStyle borders = detailGrid.AdvancedCellBorderStyle;
            borders.Left = borders.Right = DataGridViewAdvancedCellBorderStyle.Single;

            // The grid has exactly four rows; every loop below and UpdateResults assume indices 0
            // to 3.
            detailGrid.Rows.Add(4);

            // Set the table column headers
            detailGrid.Columns[0].HeaderText = "Frequency" + Environment.NewLine + "(MHz)";
            m_yUnitConvertor = data.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("UnitConversionForYAxisUnit");
            // Relative amplitude is always shown in dBc; the headers of columns 1 and 3 are
            // rewritten later from the converter's unit.
            detailGrid.Columns[2].HeaderText = "Amplitude" + Environment.NewLine + "(dBc)";

            // Create table structure
            detailGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            detailGrid.Rows[0].HeaderCell.Value = "Lower 3rd";

            detailGrid.Rows[1].HeaderCell.Value = "Lower Tone";

            detailGrid.Rows[2].HeaderCell.Value = "Upper Tone";

            detailGrid.Rows[3].HeaderCell.Value = "Upper 3rd";
            for (int row = 0; row < 4; row++)
            {
                // The rows for the two third-order products are made taller by 10/6. Multiplying
                // first keeps integer precision: a height of 22 becomes 220, then 36.
                if (row == 0 || row == 3)
                {
                    int height = detailGrid.Rows[row].Height;
                    height *= 10;
                    height /= 6;
                    detailGrid.Rows[row].Height = height;
                }
                for (int col = 0; col < 4; col++)
                {
                    // The cast throws unless the cell is a CustomCell.
                    CustomCell cell = (CustomCell) detailGrid[col, row];
                    // Together these borders outline the block: a left edge on every cell, a right
                    // edge on the last column, a top edge on the first row and a bottom edge on
                    // the last row.
                    cell.BorderStyle.Left = DataGridViewAdvancedCellBorderStyle.Single;
                    if (col == 3)
                    {
                        cell.BorderStyle.Right = DataGridViewAdvancedCellBorderStyle.Single;
                    }
                    if (row == 0)
                    {
                        cell.BorderStyle.Top = DataGridViewAdvancedCellBorderStyle.Single;
                    }
                    else if (row == 3)
                    {
                        cell.BorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.Single;
                    }
                    cell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
            }
            // Runs after the row heights change, so the enlarged rows are counted in the grid
            // height.
            SizeGrid(detailGrid);

            ResultGrid.Rows.Add(2);
            ResultGrid.Rows[0].HeaderCell.Value = " TOI";
            ResultGrid.Rows[0].Height = 40;
            ResultGrid.Rows[1].HeaderCell.Value = "   Δ";
            ResultGrid.Rows[1].Height = 40;
            SizeGrid(ResultGrid);
            ResultGrid[0, 0].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            ResultGrid[0, 1].Style.Alignment = DataGridViewContentAlignment.MiddleRight;

            m_data = data;
            m_metrics = m_data.SafeGet<ToiResults>("Metrics");
            // Removed again in Dispose.
            m_metrics.ResultsComplete += ToiResults_ResultsComplete;

            m_annotationState = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("ScreenAnnotState");
            EventConnectionManager.Add(m_annotationState, AnnotationStateChanged);
            // A direct call sets m_annotVisible from the current parameter value, without waiting
            // for the first change event.
            AnnotationStateChanged(m_annotationState, EventArgs.Empty);

            YUnit = YUnitType.dBm;
            UpdateResults();
        }
        /// <summary>
        /// Does nothing unless an event has marked the data stale. The flag is cleared before
        /// queuing, so a change during the queued update sets it again for the next Redraw.
        /// </summary>
        public void Redraw()
        {
            if (!m_dirty)
                return;

            m_dirty = false;
            ControlsHelper.SafeBeginInvoke(this, UpdateResults);
        }
        public void ThemeChanged(ColorThemes theme)
        {
            Color fore = theme.NormalAnnotColor;
            Color back = theme.BackColor;

            this.BackColor = back;
            this.ForeColor = fore;
            SetGridColors(detailGrid, fore, back);
            SetGridColors(ResultGrid, fore, back);
        }
        protected void AnnotationStateChanged(object sender, EventArgs e)
        {
            m_annotVisible = m_annotationState.Value;
            m_dirty = true;
        }
        /// <summary>
        /// The selection colours equal the normal colours, so a selected cell looks the same as any
        /// other cell.
        /// </summary>
        private static void SetGridColors(DataGridView grid, Color fore, Color back)
        {
            grid.BackgroundColor = back;
            grid.ForeColor = fore;

            grid.DefaultCellStyle.BackColor = back;
            grid.DefaultCellStyle.ForeColor = fore;
            grid.DefaultCellStyle.SelectionBackColor = back;
            grid.DefaultCellStyle.SelectionForeColor = fore;

            grid.ColumnHeadersDefaultCellStyle.BackColor = back;
            grid.ColumnHeadersDefaultCellStyle.ForeColor = fore;

            grid.RowHeadersDefaultCellStyle.BackColor = back;
            grid.RowHeadersDefaultCellStyle.ForeColor = fore;
        }
        /// <summary>
        /// Fits the grid to its content so no scroll area appears. For ResultGrid, with headers
        /// hidden, height is 1 + 40 + 40 + 2 = 83 and width is 50 + 120 + 2 = 172.
        /// </summary>
        private static void SizeGrid(DataGridView grid)
        {
            int size = grid.ColumnHeadersVisible ? grid.ColumnHeadersHeight : 1;
            for (int i = 0; i < grid.RowCount; i++)
                size += grid.Rows[i].Height;
            grid.Height = size + 2; // borders

            size = grid.RowHeadersVisible ? grid.RowHeadersWidth : 0;
            for (int i = 0; i < grid.ColumnCount; i++)
                size += grid.Columns[i].Width;
            grid.Width = size + 2; // borders
        }
        /// <summary>
        /// Handles row-header cells only (ColumnIndex -1, RowIndex 0 or more). It paints the
        /// background and then the label text itself, centered vertically. Setting Handled stops
        /// the default header drawing.
        /// </summary>
        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex != -1 || e.RowIndex <= -1)
                return;

            e.PaintBackground(e.CellBounds, true);
            e.Handled = true;

            if (e.Value == null)
                return;

            // Using a brush allows us to change the color to the cell forecolor
            using (SolidBrush br = new SolidBrush(e.CellStyle.ForeColor))
            {
                StringFormat format = new StringFormat { LineAlignment = StringAlignment.Center };
                e.Graphics.DrawString(e.Value.ToString(), e.CellStyle.Font, br, e.CellBounds, format);
            }
        }
        /// <summary>
        /// Only marks the display stale; values are shown on the next Redraw.
        /// </summary>
        private void ToiResults_ResultsComplete(object sender, EventArgs e)
        {
            m_dirty = true;
        }
        /// <summary>
        /// Fills both grids from m_metrics. When annotation is hidden, it blanks every value and
        /// the frequency header but leaves the other headers as they are.
        /// </summary>
        private void UpdateResults()
        {
            if (!m_annotVisible)
            {
                detailGrid.Columns[0].HeaderText = string.Empty;
                for (int row = 0; row < 4; row++)
                {
                    DataGridViewCell cell = detailGrid[0, row];
                    DataGridViewCell cell1 = detailGrid[1, row];
                    DataGridViewCell cell2 = detailGrid[2, row];
                    DataGridViewCell cell3 = detailGrid[3, row];

                    cell3.Value = cell2.Value = cell1.Value = cell.Value = string.Empty;
                }
                {
                    DataGridViewCell cell = ResultGrid[0, 0];
                    DataGridViewCell cell1 = ResultGrid[0, 1];

                    cell1.Value = cell.Value = string.Empty;
                }
                return;
            }

            // The lower tone sets one scale for all four frequencies. Values below 1, and NaN,
            // give exponent 0 and Hz.
            double tone = m_metrics.Tone[1].Frequency;
            int exp = tone >= 1 ? (int)Math.Log10(tone) : 0;
            int index = exp / 3;
            string newText = "Frequency" + Environment.NewLine + units[index];
            if (detailGrid.Columns[0].HeaderText != newText)
                detailGrid.Columns[0].HeaderText = "Frequency" + Environment.NewLine + units[index];

            // Example: a tone of 1.5e9 gives exp 9, index 3 (GHz), a multiplier of 1e9 and exp2 0,
            // so the format is F6 and the text is "1.500000". A tone of 250e6 gives MHz, exp2 2
            // and format F4, so the text is "250.0000".
            double multiplier = Math.Pow(10, 3 * index);
            int exp2 = tone >= 1  ? (int)Math.Log10(tone / multiplier) : 0;
            string format = "F" + (6 - exp2);
            for (int row = 0; row < 4; row++)
            {
                double freq = m_metrics.Tone[row].Frequency;
                if (double.IsNaN(freq))
                {
                    detailGrid[0, row].Value = NaNString;
                }
                else
                {
                    detailGrid[0, row].Value = (freq / multiplier).ToString(format);
                }

                if (double.IsNaN(m_metrics.Tone[row].Amplitude))
                {
                    detailGrid[1, row].Value = NaNString;
                }
                else
                {
                    m_yUnitConvertor.Value = m_metrics.Tone[row].Amplitude;
                    // The formatted text is expected to be a number, a space and a unit. With
                    // "-10.00 dBm", the cell gets "-10.00" and the header gets "(dBm)".
                    string[] split = m_yUnitConvertor.FormattedValue.Split(' ');
                    detailGrid[1, row].Value = split[0];
                    detailGrid.Columns[1].HeaderText = "Amplitude" + Environment.NewLine + "(" + split[1] + ")";
                }

                // Only the third-order product rows have relative-amplitude and TOI cells; in the
                // tone rows those cells are never written.
                if (row == 0 || row == 3)
                {
                    detailGrid[2, row].Value = double.IsNaN(m_metrics.Tone[row].RelativeAmplitude) ? NaNString : m_metrics.Tone[row].RelativeAmplitude.ToString("F2");
                    if (double.IsNaN(m_metrics.Tone[row].Toi))
                    {
                        detailGrid[3, row].Value = NaNString;
                    }
                    else
                    {
                        m_yUnitConvertor.Value = m_metrics.Tone[row].Toi;
                        string[] split = m_yUnitConvertor.FormattedValue.Split(' ');
                        detailGrid[3, row].Value = split[0];
                        detailGrid.Columns[3].HeaderText = "TOI" + Environment.NewLine + "(" + split[1] + ")";
                    }
                }
            }

            if (double.IsNaN(m_metrics.Toi))
            {
                ResultGrid[0, 0].Value = NaNString;
            }
            else
            {
                m_yUnitConvertor.Value = m_metrics.Toi;
                // The summary cell keeps the whole formatted string, unit included.
                ResultGrid[0, 0].Value = m_yUnitConvertor.FormattedValue;
            }
            ResultGrid[0, 1].Value = double.IsNaN(m_metrics.Delta) ? NaNString : m_metrics.Delta.ToString("F2") + " dBc ";
        }
        /// <summary>
        /// When TOI is NaN, the amplitude and TOI headers show the enum name. Otherwise they show
        /// the unit from the converter's own formatting, which does not read m_yUnit. Either way,
        /// UpdateResults then refreshes the values.
        /// </summary>
        public Agilent.SA.Types.YUnitType YUnit
        {
            set
            {
                m_yUnit = value;
                if (double.IsNaN(m_metrics.Toi))
                {
                    detailGrid.Columns[1].HeaderText = "Amplitude" + Environment.NewLine + "(" + m_yUnit.ToString() + ")";
                    detailGrid.Columns[3].HeaderText = "TOI" + Environment.NewLine + "(" + m_yUnit.ToString() + ")";
                }
                else
                {
                    m_yUnitConvertor.Value = m_metrics.Toi;
                    ResultGrid[0, 0].Value = m_yUnitConvertor.FormattedValue;
                    string[] split = m_yUnitConvertor.FormattedValue.Split(' ');
                    detailGrid.Columns[1].HeaderText = "Amplitude" + Environment.NewLine + "(" + split[1] + ")";
                    detailGrid.Columns[3].HeaderText = "TOI" + Environment.NewLine + "(" + split[1] + ")";
                }
                    UpdateResults();
            }
        }
        /// <summary>
        /// Unhooking ResultsComplete stops the results object from calling back into a disposed
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (m_metrics != null)
                {
                    m_metrics.ResultsComplete -= ToiResults_ResultsComplete;
                }
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView detailGrid;
        private System.Windows.Forms.DataGridView ResultGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn Result;
        private CustomColumn Frequency;
        private CustomColumn Amplitude;
        private CustomColumn RelativeAmplitude;
        private CustomColumn TOI;
        

        /// <summary>
        /// Designer layout. The header texts and the sizes set here are replaced at runtime by the
        /// constructor, SizeGrid and UpdateResults. Both grids share Grid_CellPainting.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.detailGrid = new System.Windows.Forms.DataGridView();
            this.Frequency = new Agilent.SA.Measurements.Toi.CustomColumn();
            this.Amplitude = new Agilent.SA.Measurements.Toi.CustomColumn();
            this.RelativeAmplitude = new Agilent.SA.Measurements.Toi.CustomColumn();
            this.TOI = new Agilent.SA.Measurements.Toi.CustomColumn();
            this.ResultGrid = new System.Windows.Forms.DataGridView();
            this.Result = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.detailGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ResultGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(813, 285);
            // 
            // detailGrid
            // 
            this.detailGrid.AllowUserToAddRows = false;
            this.detailGrid.AllowUserToDeleteRows = false;
            this.detailGrid.AllowUserToResizeColumns = false;
            this.detailGrid.AllowUserToResizeRows = false;
            this.detailGrid.BackgroundColor = System.Drawing.SystemColors.ControlText;
            this.detailGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.detailGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.detailGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.detailGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.detailGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Frequency,
            this.Amplitude,
            this.RelativeAmplitude,
            this.TOI});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.detailGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.detailGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.detailGrid.EnableHeadersVisualStyles = false;
            this.detailGrid.Location = new System.Drawing.Point(3, 3);
            this.detailGrid.Name = "detailGrid";
            this.detailGrid.ReadOnly = true;
            this.detailGrid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.detailGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.detailGrid.RowHeadersWidth = 100;
            this.detailGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.detailGrid.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.detailGrid.Size = new System.Drawing.Size(502, 214);
            this.detailGrid.TabIndex = 1;
            this.detailGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
            // 
            // Frequency
            // 
            this.Frequency.HeaderText = "Frequency";
            this.Frequency.Name = "Frequency";
            this.Frequency.ReadOnly = true;
            this.Frequency.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Amplitude
            // 
            this.Amplitude.HeaderText = "(dBm)";
            this.Amplitude.Name = "Amplitude";
            this.Amplitude.ReadOnly = true;
            this.Amplitude.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // RelativeAmplitude
            // 
            this.RelativeAmplitude.HeaderText = "(dBc)";
            this.RelativeAmplitude.Name = "RelativeAmplitude";
            this.RelativeAmplitude.ReadOnly = true;
            this.RelativeAmplitude.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // TOI
            // 
            this.TOI.HeaderText = "(dBm)";
            this.TOI.Name = "TOI";
            this.TOI.ReadOnly = true;
            this.TOI.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ResultGrid
            // 
            this.ResultGrid.AllowUserToAddRows = false;
            this.ResultGrid.AllowUserToDeleteRows = false;
            this.ResultGrid.AllowUserToResizeColumns = false;
            this.ResultGrid.AllowUserToResizeRows = false;
            this.ResultGrid.BackgroundColor = System.Drawing.SystemColors.WindowText;
            this.ResultGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ResultGrid.ColumnHeadersVisible = false;
            this.ResultGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Result});
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ResultGrid.DefaultCellStyle = dataGridViewCellStyle4;
            this.ResultGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.ResultGrid.EnableHeadersVisualStyles = false;
            this.ResultGrid.Location = new System.Drawing.Point(540, 26);
            this.ResultGrid.Name = "ResultGrid";
            this.ResultGrid.ReadOnly = true;
            this.ResultGrid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ResultGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.ResultGrid.RowHeadersWidth = 50;
            this.ResultGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.ResultGrid.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.ResultGrid.Size = new System.Drawing.Size(227, 150);
            this.ResultGrid.TabIndex = 3;
            this.ResultGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
            // 
            // Result
            // 
            this.Result.HeaderText = "Result";
            this.Result.Name = "Result";
            this.Result.ReadOnly = true;
            this.Result.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Result.Width = 120;
            // 
            // MetricsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.WindowText;
            this.Controls.Add(this.detailGrid);
            this.Controls.Add(this.ResultGrid);
            this.Name = "MetricsControl";
            this.Size = new System.Drawing.Size(813, 285);
            this.Controls.SetChildIndex(this.ResultGrid, 0);
            this.Controls.SetChildIndex(this.detailGrid, 0);
            this.Controls.SetChildIndex(this._border, 0);
            ((System.ComponentModel.ISupportInitialize)(this.detailGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ResultGrid)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion
    }
}
