/*
 * Hosts a numeric-results graph that fills the control, with a black background and white, aqua,
 * yellow and red metric colours set in InitializeComponent. The graph is exposed through
 * ScalarResultsGraph so the owning view can write values, formatted strings and marker visibility
 * directly.
 */
using System.ComponentModel;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.SpotFrequency
{
    [DesignerCategory("")]   //supress code generation for designer
    public class ScalarResultControl : ResultControl
    {
        private SpotFrequencyNumericResultsGraph numericResultsGraph1;
        private System.ComponentModel.Container components;

        public ScalarResultControl()
        {
            InitializeComponent();
            // The dirty marker starts hidden; the owning view shows it when its dirty marker
            // parameter changes.
            this.numericResultsGraph1.DirtyMarker.Visible = false;
            this.DefaultMetrics = this.numericResultsGraph1;
        }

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

        private void InitializeComponent()
        {
            this.numericResultsGraph1 = new Agilent.SA.Graph.SpotFrequencyNumericResultsGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            // 
            // numericResultsGraph1
            // 
            this.numericResultsGraph1.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.numericResultsGraph1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericResultsGraph1.Location = new System.Drawing.Point(0, 0);
            this.numericResultsGraph1.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.numericResultsGraph1.MetricsBackColor = System.Drawing.Color.Black;
            this.numericResultsGraph1.MetricsRedColor = System.Drawing.Color.Red;
            this.numericResultsGraph1.MetricsTextColor = System.Drawing.Color.White;
            this.numericResultsGraph1.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.numericResultsGraph1.Name = "numericResultsGraph1";
            this.numericResultsGraph1.TabIndex = 1;
            // 
            // ScalarResultControl
            // 
            this.Controls.Add(this.numericResultsGraph1);
            this.Name = "ScalarResultControl";
            this.Controls.SetChildIndex(this.numericResultsGraph1, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        public SpotFrequencyNumericResultsGraph ScalarResultsGraph
        {
            get
            {
                return numericResultsGraph1;
            }
        }
    }
}
