/*
 * Hosts one TableFormSummaryResultControl docked to fill the view and exposes it through
 * ResultControl. All settings are applied in InitializeComponent, which the constructor calls
 * once.
 */
namespace Agilent.SA.Measurements
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Common;
    using Agilent.SA.Graph;

    /// <summary>
    /// Multi-carrier summary table window.
    /// TableFormSummaryView was cloned from MultiCarrierCommon
    /// </summary>
    [DesignerCategory("")]
    public class TableFormSummaryView : ResultsView
    {
        private IContainer components = null;

        /// <summary>
        /// Created in InitializeComponent and never replaced, so ResultControl always returns this
        /// one instance.
        /// </summary>
        private TableFormSummaryResultControl _resultTableControl;
        /// <summary>
        /// Gets reference to the result control.
        /// </summary>
        public TableFormSummaryResultControl ResultControl
        {
            get { return _resultTableControl; }
        }

        /// <summary>
        /// Constructs cloned MultiCarrier Results View.
        /// </summary>
        public TableFormSummaryView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            // Only the components container is disposed here; the child control is disposed by the
            // base class through its Controls collection.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Child properties are set between SuspendLayout and ResumeLayout(false), so no layout
        /// runs until the view is next laid out.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableFormResultView));
            this._resultTableControl = new Agilent.SA.Measurements.TableFormSummaryResultControl();
            this.SuspendLayout();
            // 
            // _resultTableControl
            // 
            this._resultTableControl.Caption = "";
            this._resultTableControl.DefaultGraph = null;
            this._resultTableControl.DefaultMetrics = null;
            this._resultTableControl.DesiredSize = new System.Drawing.Size(120, 232);
            this._resultTableControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._resultTableControl.Location = new System.Drawing.Point(0, 0);
            this._resultTableControl.Name = "_resultTableControl";
            this._resultTableControl.NextWindowOrder = 1;
            this._resultTableControl.ResultName = "msrCevmResultTableControl1";
            this._resultTableControl.Size = new System.Drawing.Size(150, 150);
            this._resultTableControl.TabIndex = 4;
            // 
            // TableFormSummaryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._resultTableControl);
            this.Name = "MsrCevmResultTableView";
            this.ResumeLayout(false);
        }
    }
}
