/*
 * Shows results as a read-only three-column grid of category, measurement item and result inside a
 * ResultControl; callers fill rows through TableControl and can rename the first header through
 * CategoryTitle. The grid starts in dark colours, ApplyTheme switches it between dark and light
 * palettes, and a row pre-paint hook strips the focus rectangle from rows. Selection colours equal
 * the normal colours in both palettes, so full-row selection shows no highlight.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.Application.Controls;
using Agilent.SA.Types;
using System.Diagnostics;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Makes the designer open this class as code instead of as a designable component.
    /// </summary>
    [System.ComponentModel.DesignerCategory("Code")]
    public class TableFormResultResultControl : ResultControl
    {
        // Adds a _dataGridView DataGridView control named _dataGridView to the container.
        private System.Windows.Forms.DataGridView _dataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn _categoryColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn _measurementItemColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn _resultColumn;

        #region Properties

        /// <summary>
        /// Exposes the inner grid itself, so callers add rows and change styles directly on it.
        /// </summary>
        public System.Windows.Forms.DataGridView TableControl
        {
            get { return _dataGridView; }
        }

        /// <summary>
        /// Reads and writes the first column's header, which is "Measurement" after
        /// InitializeComponent; its DataPropertyName stays unchanged.
        /// </summary>
        public String CategoryTitle
        {
            get
            {
                return _categoryColumn.HeaderText;
            }
            set
            {
                _categoryColumn.HeaderText = value;
            }
        }

        #endregion

        public TableFormResultResultControl()
        {
            // Must run before the hook below, because it creates _dataGridView.
            InitializeComponent();
            //
            // _dataGridView
            //
            _dataGridView.RowPrePaint += DataGridView_RowPrePaint;
        }

        /// <summary>
        /// Only the three dark and three light themes recolour the grid; any other value keeps the
        /// colours from the last call, or the dark defaults. Dark headers get a sunken border and
        /// light ones a single line; fonts are not changed.
        /// </summary>
        public void ApplyTheme(Themes theme)
        {
            switch (theme)
            {
                case Themes.DarkText:
                case Themes.DarkTextColorful:
                case Themes.DarkTextSimple:
                    _dataGridView.BackgroundColor = Color.Black;
                    _dataGridView.DefaultCellStyle.BackColor = Color.Black;
                    _dataGridView.DefaultCellStyle.ForeColor = Color.White;
                    _dataGridView.DefaultCellStyle.SelectionBackColor = Color.Black;
                    _dataGridView.DefaultCellStyle.SelectionForeColor = Color.White;
                    _dataGridView.ColumnHeadersDefaultCellStyle.BackColor = Color.Black;
                    _dataGridView.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
                    _dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Sunken;
                    break;
                case Themes.LightText:
                case Themes.LightTextColorful:
                case Themes.LightTextSimple:
                    _dataGridView.BackgroundColor = Color.White;
                    _dataGridView.DefaultCellStyle.BackColor = Color.White;
                    _dataGridView.DefaultCellStyle.ForeColor = Color.Black;
                    _dataGridView.DefaultCellStyle.SelectionBackColor = Color.White;
                    _dataGridView.DefaultCellStyle.SelectionForeColor = Color.Black;
                    _dataGridView.ColumnHeadersDefaultCellStyle.BackColor = Color.White;
                    _dataGridView.ColumnHeadersDefaultCellStyle.ForeColor = Color.Black;
                    _dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Attached only to this grid, as the assert checks; clearing Focus from PaintParts leaves
        /// every other part of the row painted.
        /// </summary>
        private void DataGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            Debug.Assert(sender == _dataGridView);
            e.PaintParts &= ~DataGridViewPaintParts.Focus;     // to remove the line of red dash box on row selection
        }

        // Release all resources - if we were asked to 
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

    	#region Component Designer generated code

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this._dataGridView = new System.Windows.Forms.DataGridView();
            this._categoryColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._measurementItemColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._resultColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _dataGridView
            // 
            this._dataGridView.AllowUserToAddRows = false;
            this._dataGridView.AllowUserToDeleteRows = false;
            this._dataGridView.AllowUserToResizeColumns = false;
            this._dataGridView.AllowUserToResizeRows = false;
            this._dataGridView.BackgroundColor = System.Drawing.Color.Black;
            this._dataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Sunken;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._dataGridView.ColumnHeadersHeight = 30;
            this._dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this._dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._categoryColumn,
            this._measurementItemColumn,
            this._resultColumn});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._dataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this._dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridView.EnableHeadersVisualStyles = false;
            this._dataGridView.Location = new System.Drawing.Point(0, 0);
            this._dataGridView.Name = "_dataGridView";
            this._dataGridView.ReadOnly = true;
            this._dataGridView.RowHeadersVisible = false;
            this._dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dataGridView.Size = new System.Drawing.Size(150, 150);
            this._dataGridView.TabIndex = 1;
            // 
            // _categoryColumn
            //
            this._categoryColumn.DataPropertyName = "Measurement";
            this._categoryColumn.Frozen = true;
            this._categoryColumn.HeaderText = "Measurement";
            this._categoryColumn.Name = "_categoryColumn";
            this._categoryColumn.ReadOnly = true;
            this._categoryColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this._categoryColumn.Width = 260;
            // 
            // _measurementItemColumn
            // 
            this._measurementItemColumn.DataPropertyName = "Measurement Item";
            this._measurementItemColumn.Frozen = true;
            this._measurementItemColumn.HeaderText = "Measurement Item";
            this._measurementItemColumn.Name = "_measurementItemColumn";
            this._measurementItemColumn.ReadOnly = true;
            this._measurementItemColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this._measurementItemColumn.Width = 400;
            // 
            // _resultColumn
            // 
            this._resultColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._resultColumn.DataPropertyName = "Result";
            this._resultColumn.HeaderText = "Result";
            this._resultColumn.Name = "_resultColumn";
            this._resultColumn.ReadOnly = true;
            this._resultColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // TableFormViewResultResultControl
            // 
            this.Controls.Add(this._dataGridView);
            this.Name = "TableFormViewResultResultControl";
            this.Controls.SetChildIndex(this._dataGridView, 0);
            this.Controls.SetChildIndex(this._border, 0);
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
