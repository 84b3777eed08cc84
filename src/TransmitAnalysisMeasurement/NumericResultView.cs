/*
 * Hosts one result control inside a docked ResultControl window. The constructor builds the inner
 * _View, registers it as this view's window and makes it current. The Result setter then places
 * any given control into that window. When the given control is itself a ResultControl, its name,
 * default graph and default metrics are copied to _View so the hosting window reports them.
 * Dispose releases the designer container and the inner window.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Resources;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class NumericResultView : ResultsView
    {
        private System.ComponentModel.IContainer components;

        public NumericResultView()
        {
            InitializeComponent();

            // AddWindow has to follow InitializeComponent, because _View is only created there.
            AddWindow(_View);
            CurrentWindow = _View;
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NumericResultView));

            this._View = new Agilent.SA.Application.Controls.ResultControl();

            // suspend the docking manager
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));

            /*
             *  ViewControl
             */
            this._dockingManager.SetDockLabel(this._View, "_View");
            this._View.BackColor = System.Drawing.SystemColors.ControlText;
            this._View.Location = new System.Drawing.Point(-3, -3);
            this._View.NextWindowOrder = 1;
            this._View.Name = "m_ResultMetricsSummary";
            this._View.TabIndex = 0;
            this._View.Dock = DockStyle.Fill;
            this.Controls.Add(_View);

            /*
             *  NumericResultView
             */
            this.Name = "NumericResultView";
            this.Size = new System.Drawing.Size(888, 688);

            // resume the docking manager
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

        }		

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // _Result is only dereferenced here, not disposed directly.
                _Result = null;

                if (_View != null)
                {
                    _View.Dispose();
                    _View = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The single result view for this display
        /// </summary>
        public System.Windows.Forms.Control Result
        {
            get
            {
                return _Result;
            }
            set
            {
                // A null value is ignored, and the previously shown result stays in place.
                if (value != null)
                {
                    SuspendLayout();

                    _Result = value;
                    // Clearing first means _View holds only the newly assigned result, not an
                    // accumulation of earlier ones.
                    _View.Clear();
                    _Result.Dock = DockStyle.Fill;
                    _View.Controls.Add(_Result);
                    // The name is copied only when the value is a ResultControl, as the check
                    // below also allows for other controls.
                    if (_Result is ResultControl)
                        _View.ResultName = ((ResultControl)_Result).ResultName;

                    ResumeLayout();

                    // DefaultGraph and DefaultMetrics are copied after ResumeLayout, and only when
                    // the value is a ResultControl; other controls leave _View's defaults
                    // unchanged.
                    ResultControl rc = value as ResultControl;
                    if (rc != null)
                    {
                        _View.DefaultGraph = rc.DefaultGraph;
                        _View.DefaultMetrics = rc.DefaultMetrics;
                    }
                }
            }
        }

        protected System.Windows.Forms.Control _Result;

        protected ResultControl _View;
    }
}
