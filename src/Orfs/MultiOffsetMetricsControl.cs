/*
 * Hosts an OrfsMultiOffsetDisplay that fills a ResultControl. The constructor builds the display,
 * hides its power control level, and gives it to the base class as DefaultMetrics. Only then does
 * it subscribe to the display's SizeChanged event. The handler keeps the results table's width and
 * sets its height to 130 pixels less than the display's.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Orfs
{
    [DesignerCategory("")]
    public class MultiOffsetMetricsControl : Agilent.SA.Application.Controls.ResultControl
    {
        private Agilent.SA.Graph.OrfsMultiOffsetDisplay m_multiOffsetMetricsWindow;

        private Container components = null;

        public Agilent.SA.Graph.OrfsMultiOffsetDisplay MetricsWindow
        {
            get { return m_multiOffsetMetricsWindow; }
        }

        public MultiOffsetMetricsControl()
        {
            InitializeComponent();

            m_multiOffsetMetricsWindow.PowerControlLevelVisible = false;

            DefaultMetrics = m_multiOffsetMetricsWindow;
            // This is subscribed after InitializeComponent, so the sizes set during designer setup
            // do not run the handler.
            m_multiOffsetMetricsWindow.SizeChanged += new System.EventHandler(this.Window_SizeChanged);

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

        private void InitializeComponent()
        {
            this.m_multiOffsetMetricsWindow = new Agilent.SA.Graph.OrfsMultiOffsetDisplay();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(824, 664);
            // 
            // m_multiOffsetMetricsWindow
            // 
            this.m_multiOffsetMetricsWindow.BackColor = System.Drawing.Color.Black;
            this.m_multiOffsetMetricsWindow.CausesValidation = false;
            this.m_multiOffsetMetricsWindow.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_multiOffsetMetricsWindow.Dock = DockStyle.Fill;
            this.m_multiOffsetMetricsWindow.Location = new System.Drawing.Point(0, 0);
            this.m_multiOffsetMetricsWindow.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_multiOffsetMetricsWindow.MetricsBackColor = System.Drawing.Color.Black;
            this.m_multiOffsetMetricsWindow.MetricsRedColor = System.Drawing.Color.Red;
            this.m_multiOffsetMetricsWindow.MetricsTextColor = System.Drawing.Color.White;
            this.m_multiOffsetMetricsWindow.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_multiOffsetMetricsWindow.Name = "m_multiOffsetMetricsWindow";
            this.m_multiOffsetMetricsWindow.Size = new System.Drawing.Size(856, 664);
            this.m_multiOffsetMetricsWindow.TabIndex = 1;
            this.m_multiOffsetMetricsWindow.Theme = Agilent.SA.Types.Themes.Light;
            // 
            // MultiOffsetMetricsControl
            // 
            this.Controls.Add(this.m_multiOffsetMetricsWindow);
            this.Name = "MultiOffsetMetricsControl";
            this.Size = new System.Drawing.Size(824, 664);
            this.Controls.SetChildIndex(this.m_multiOffsetMetricsWindow, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        private void Window_SizeChanged(object sender, System.EventArgs e)
        {
            int width = m_multiOffsetMetricsWindow.ResultsTable.Width;
            int height = m_multiOffsetMetricsWindow.Size.Height;
            // A display 664 pixels high gives a table 534 pixels high.
            m_multiOffsetMetricsWindow.ResultsTable.Size = new Size(width, height - 130);

            m_multiOffsetMetricsWindow.Invalidate();
        }
    }
}
