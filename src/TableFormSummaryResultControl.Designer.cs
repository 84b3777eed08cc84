namespace Agilent.SA.Measurements
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Graph;
    
    partial class TableFormSummaryResultControl
    {

        /// <summary>
        /// Designer support - do not modify.
        /// </summary>
        private IContainer components = null;

        private DataGridView   _dataGridView;
        private DataGridViewTextBoxColumn _categoryColumn;
        private DataGridViewTextBoxColumn _measurementItemColumn;
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; else, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle columnHeaderCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this._dataGridView = new System.Windows.Forms.DataGridView();
            this._categoryColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._measurementItemColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(881, 156);
            // 
            // _dataGridView
            // 
            this._dataGridView.AllowUserToAddRows = false;
            this._dataGridView.AllowUserToDeleteRows = false;
            this._dataGridView.AllowUserToResizeColumns = false;
            this._dataGridView.AllowUserToResizeRows = false;
            this._dataGridView.BackgroundColor = System.Drawing.Color.Black;
            this._dataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Sunken;
            columnHeaderCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            columnHeaderCellStyle.BackColor = System.Drawing.Color.Black;
            columnHeaderCellStyle.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            columnHeaderCellStyle.ForeColor = System.Drawing.Color.White;
            columnHeaderCellStyle.SelectionBackColor = System.Drawing.Color.Black;
            columnHeaderCellStyle.SelectionForeColor = System.Drawing.Color.White;
            columnHeaderCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dataGridView.ColumnHeadersDefaultCellStyle = columnHeaderCellStyle;
            this._dataGridView.ColumnHeadersHeight = 30;
            this._dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this._dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._categoryColumn,
            this._measurementItemColumn});
            dataCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataCellStyle.BackColor = System.Drawing.Color.Black;
            dataCellStyle.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataCellStyle.ForeColor = System.Drawing.Color.White;
            dataCellStyle.SelectionBackColor = System.Drawing.Color.Black;
            dataCellStyle.SelectionForeColor = System.Drawing.Color.White;
            dataCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._dataGridView.DefaultCellStyle = dataCellStyle;
            this._dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridView.EnableHeadersVisualStyles = false;
            this._dataGridView.Location = new System.Drawing.Point(0, 0);
            this._dataGridView.Name = "_dataGridView";
            this._dataGridView.ReadOnly = true;
            this._dataGridView.RowHeadersVisible = false;
            this._dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dataGridView.Size = new System.Drawing.Size(881, 156);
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
            this._categoryColumn.Width = 400;
            // 
            // _measurementItemColumn
            // 
            this._measurementItemColumn.DataPropertyName = "Measurement";
            this._measurementItemColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._measurementItemColumn.HeaderText = "Measurement Item";
            this._measurementItemColumn.Name = "_measurementItemColumn";
            this._measurementItemColumn.ReadOnly = true;
            this._measurementItemColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // TableFormSummaryResultControl
            // 
            this.Controls.Add(this._dataGridView);
            this.Name = "TableFormViewSummaryResultControl";
            this.Size = new System.Drawing.Size(881, 156);
            this.Controls.SetChildIndex(this._dataGridView, 0);
            this.Controls.SetChildIndex(this._border, 0);
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
