/*
 * Hosts an OrfsMultiOffsetModTransDisplay that fills a ResultControl. The constructor builds the
 * display, hides its power control level, and gives it to the base class as DefaultMetrics. Only
 * then does it listen to the display's SizeChanged event. On each resize the handler keeps the
 * switching results table's width, sets its height to 470 pixels less than the display's, and
 * repaints the display.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Orfs
{
    [DesignerCategory("")]
    public class MultiOffsetModTransMetricsControl : Agilent.SA.Application.Controls.ResultControl
    {
        private Agilent.SA.Graph.OrfsMultiOffsetModTransDisplay m_multiOffsetModTransMetricsWindow;

        private Container components = null;

        public Agilent.SA.Graph.OrfsMultiOffsetModTransDisplay MetricsWindow
        {
            get { return m_multiOffsetModTransMetricsWindow; }
        }

        public MultiOffsetModTransMetricsControl()
        {
            InitializeComponent();

            m_multiOffsetModTransMetricsWindow.PowerControlLevelVisible = false;

            DefaultMetrics = m_multiOffsetModTransMetricsWindow;
            m_multiOffsetModTransMetricsWindow.SizeChanged += new System.EventHandler(this.Window_SizeChanged);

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
        /// Moving the display to index 0 and then _border to index 0 leaves _border in front of the
        /// docked display.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_multiOffsetModTransMetricsWindow = new Agilent.SA.Graph.OrfsMultiOffsetModTransDisplay();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(824, 664);
            // 
            // m_multiOffsetMetricsWindow
            // 
            this.m_multiOffsetModTransMetricsWindow.BackColor = System.Drawing.Color.Black;
            this.m_multiOffsetModTransMetricsWindow.CausesValidation = false;
            this.m_multiOffsetModTransMetricsWindow.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_multiOffsetModTransMetricsWindow.Dock = DockStyle.Fill;
            this.m_multiOffsetModTransMetricsWindow.Location = new System.Drawing.Point(0, 0);
            this.m_multiOffsetModTransMetricsWindow.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_multiOffsetModTransMetricsWindow.MetricsBackColor = System.Drawing.Color.Black;
            this.m_multiOffsetModTransMetricsWindow.MetricsRedColor = System.Drawing.Color.Red;
            this.m_multiOffsetModTransMetricsWindow.MetricsTextColor = System.Drawing.Color.White;
            this.m_multiOffsetModTransMetricsWindow.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_multiOffsetModTransMetricsWindow.Name = "m_multiOffsetMetricsWindow";
            this.m_multiOffsetModTransMetricsWindow.Size = new System.Drawing.Size(856, 664);
            this.m_multiOffsetModTransMetricsWindow.TabIndex = 1;
            this.m_multiOffsetModTransMetricsWindow.Theme = Agilent.SA.Types.Themes.Light;
            // 
            // MultiOffsetModTransMetricsControl
            // 
            this.Controls.Add(this.m_multiOffsetModTransMetricsWindow);
            this.Name = "MultiOffsetModTransMetricsControl";
            this.Size = new System.Drawing.Size(824, 664);
            this.Controls.SetChildIndex(this.m_multiOffsetModTransMetricsWindow, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        private void Window_SizeChanged(object sender, System.EventArgs e)
        {
            int width = m_multiOffsetModTransMetricsWindow.SwitchingResultsTable.Width;
            int height = m_multiOffsetModTransMetricsWindow.Size.Height;
            // At the designer height of 664 this gives 194 pixels for the switching table.
            m_multiOffsetModTransMetricsWindow.SwitchingResultsTable.Size = new Size(width, height - 470);

            m_multiOffsetModTransMetricsWindow.Invalidate();
        }
    }
}
