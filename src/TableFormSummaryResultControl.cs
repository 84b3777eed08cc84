/*
 * Wraps the designer-built grid, which has a category column and an item column. It lets callers
 * reach the grid, rename the category header and restyle the grid for a theme. The constructor
 * must run InitializeComponent before wiring the paint handler, because the grid only exists after
 * that call.
 */
namespace Agilent.SA.Measurements
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Graph;
    using Agilent.SA.Types;
        
    /// <summary>
    /// Defines the contents of the summary table.
    /// </summary>
    [DesignerCategory("")]
    public partial class TableFormSummaryResultControl : ResultControl
    {
        /// <summary>
        /// The actual table control.
        /// </summary>
        public DataGridView TableControl
        {
            get
            {
                // Returns the designer-created grid, which a table manager can use as its
                // ResultTableControl.
                return _dataGridView;
            }
        }

        /// <summary>
        /// Gets or sets the summary category column title.
        /// </summary>
        public String CategoryTitle
        {
            get
            {
                return _categoryColumn.HeaderText;
            }
            set
            {
                // Changes only the first column's header; the item column's title stays as set in
                // the designer.
                _categoryColumn.HeaderText = value;
            }
        }

        /// <summary>
        /// Constructs a new Multi-Carrier summary result visualiztion.
        /// </summary>
        public TableFormSummaryResultControl()
        {
            this.InitializeComponent();
            // The handler stays attached for the control's lifetime and runs before every row is
            // painted.
            _dataGridView.RowPrePaint += new DataGridViewRowPrePaintEventHandler(DataGridView_RowPrePaint);
        }

        /// <summary>
        /// Applies the specified SA256 theme to the control
        /// </summary>
        /// <param name="theme">The theme requested.</param>
        public void ApplyTheme(Themes theme)
        {
            // Every listed theme gets the same white background, black text and single-line header
            // border. Any other value leaves the current colours untouched.
            switch (theme)
            {
                case Themes.Dark:
                case Themes.Light:
                case Themes.Blue:
                case Themes.BlueGray:
                case Themes.Wine:
                case Themes.Elegant:
                    _dataGridView.BackgroundColor = Color.White;
                    _dataGridView.DefaultCellStyle.BackColor = Color.White;
                    _dataGridView.DefaultCellStyle.ForeColor = Color.Black;
                    _dataGridView.DefaultCellStyle.SelectionBackColor = Color.White;
                    _dataGridView.DefaultCellStyle.SelectionForeColor = Color.Black;
                    _dataGridView.ColumnHeadersDefaultCellStyle.BackColor = Color.White;
                    _dataGridView.ColumnHeadersDefaultCellStyle.ForeColor = Color.Black;
                    _dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
                    break;
            }

        }

        /// <summary>
        /// Clearing the Focus flag from PaintParts makes the grid draw the row without its focus
        /// outline, while every other part is painted as usual.
        /// </summary>
        private void DataGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // Suppress the focus rectangle.
            e.PaintParts &= ~DataGridViewPaintParts.Focus;
        }
    }
}
