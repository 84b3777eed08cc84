/*
 * Hosts an OrfsSingleOffsetDisplay that fills a ResultControl and gives it to the base class as
 * DefaultMetrics. Unlike the multi-offset controls, this control leaves the display's power
 * control level as it is and adds no resize handler.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Orfs
{
    [DesignerCategory("")]
    public class SingleOffsetMetricsControl : Agilent.SA.Application.Controls.ResultControl
    {
        private Agilent.SA.Graph.OrfsSingleOffsetDisplay m_singleOffsetMetricsWindow;

        private Container components = null;

        public Agilent.SA.Graph.OrfsSingleOffsetDisplay MetricsWindow
        {
            get { return m_singleOffsetMetricsWindow; }
        }

        public SingleOffsetMetricsControl()
        {
            InitializeComponent();
            DefaultMetrics = m_singleOffsetMetricsWindow;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The display's designer size of 856x664 does not hold, because DockStyle.Fill sizes it to
        /// this 824x200 control.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_singleOffsetMetricsWindow = new Agilent.SA.Graph.OrfsSingleOffsetDisplay();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(824, 200);
            // 
            // m_singleOffsetMetricsWindow
            // 
            this.m_singleOffsetMetricsWindow.BackColor = System.Drawing.Color.Black;
            this.m_singleOffsetMetricsWindow.CausesValidation = false;
            this.m_singleOffsetMetricsWindow.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_singleOffsetMetricsWindow.Dock = DockStyle.Fill;
            this.m_singleOffsetMetricsWindow.Location = new System.Drawing.Point(0, 0);
            this.m_singleOffsetMetricsWindow.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_singleOffsetMetricsWindow.MetricsBackColor = System.Drawing.Color.Black;
            this.m_singleOffsetMetricsWindow.MetricsRedColor = System.Drawing.Color.Red;
            this.m_singleOffsetMetricsWindow.MetricsTextColor = System.Drawing.Color.White;
            this.m_singleOffsetMetricsWindow.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_singleOffsetMetricsWindow.Name = "m_singleOffsetMetricsWindow";
            this.m_singleOffsetMetricsWindow.Size = new System.Drawing.Size(856, 664);
            this.m_singleOffsetMetricsWindow.TabIndex = 1;
            this.m_singleOffsetMetricsWindow.Theme = Agilent.SA.Types.Themes.Light;
            // 
            // SingleOffsetMetricsControl
            // 
            this.Controls.Add(this.m_singleOffsetMetricsWindow);
            this.Name = "SingleOffsetMetricsControl";
            this.Size = new System.Drawing.Size(824, 200);
            this.ResumeLayout(false);

        }
    }
}
