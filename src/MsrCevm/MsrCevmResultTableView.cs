using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Size = System.Drawing.Size;

namespace Agilent.SA.Measurements.MsrCevm
{
    /// <summary>
    /// Result table view of the MsrCevm measurement.
    /// </summary>
    [DesignerCategory("")]
    public class MsrCevmResultTableView : ResultsView
    {
        /// <summary>
        /// Header text shown over the category column of the result table.
        /// </summary>
        private const string CategoryTitleString = "Category";

        private System.ComponentModel.IContainer components;
        private TableFormResultResultControl _resultTableControl;

        /// <summary>
        /// Gets the result control.
        /// </summary>
        /// <value>The result control.</value>
        public TableFormResultResultControl ResultControl
        {
            get
            {
                return _resultTableControl;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MsrCevmResultTableView"/> class.
        /// </summary>
        public MsrCevmResultTableView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Set after InitializeComponent, because the control does not exist until then.
            ResultControl.CategoryTitle = CategoryTitleString;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not from the
            // finalizer path.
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
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager Resources = new System.ComponentModel.ComponentResourceManager(typeof(MsrCevmResultTableView));
            this._resultTableControl = new Agilent.SA.Measurements.TableFormResultResultControl();
            this.SuspendLayout();
            // 
            // _resultTableControl
            // 
            this._resultTableControl.Caption = "";
            this._resultTableControl.DefaultGraph = null;
            this._resultTableControl.DefaultMetrics = null;
            this._resultTableControl.DesiredSize = new Size(120, 232);
            this._resultTableControl.Dock = DockStyle.Fill;
            this._resultTableControl.Location = new Point(0, 0);
            this._resultTableControl.Name = "_resultTableControl";
            this._resultTableControl.NextWindowOrder = 1;
            this._resultTableControl.ResultName = "msrCevmResultTableControl1";
            this._resultTableControl.Size = new Size(150, 150);
            this._resultTableControl.TabIndex = 4;
            // 
            // MsrCevmResultTableView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._resultTableControl);
            this.Name = "MsrCevmResultTableView";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
