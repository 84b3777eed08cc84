/*
 * Hosts a SemResultDisplay as a result control. The constructor builds the display for the given
 * number of offsets, docks it to fill this control and makes it the default metrics. A SizeChanged
 * handler keeps the display's offset power window in step with the display's height, and Dispose
 * unhooks it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.Sem;

namespace Agilent.SA.Measurements.Sem
{

    //========================================================================
    // Tail  window for Result windows
    //========================================================================
    [DesignerCategory("")]
    public class SemResultMetricsControl : ResultControl
    {
        public SemResultMetricsControl(int numOfOffsets)
        {
            // The display must exist before InitializeComponent, which sets its properties and
            // adds it to Controls.
            m_MetricsWindow = new Agilent.SA.Graph.SemResultDisplay(numOfOffsets);

            InitializeComponent();

            this.DefaultMetrics = m_MetricsWindow;

            m_MetricsWindow.SizeChanged += new EventHandler(m_MetricsWindow_SizeChanged);
        }
  
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_MetricsWindow != null)
                {
                    // A new delegate for the same target and method compares equal, so this
                    // removes the handler added in the constructor.
                    m_MetricsWindow.SizeChanged -= new EventHandler(m_MetricsWindow_SizeChanged);
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void  InitializeComponent()
        {
            this.SuspendLayout();

            //m_MetricsWindow
            this.m_MetricsWindow.BackColor = System.Drawing.Color.Black;
            this.m_MetricsWindow.CarrierIntegBW = 0;
            this.m_MetricsWindow.CausesValidation = false;
            this.m_MetricsWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_MetricsWindow.Location = new System.Drawing.Point(0, 0);
            this.m_MetricsWindow.Name = "m_MetricsWindow";
            this.m_MetricsWindow.CarrierPsdRefVisible = true;
            this.m_MetricsWindow.Size = new System.Drawing.Size(824, 216);
            this.m_MetricsWindow.TabIndex = 0;
            this.Controls.Add(this.m_MetricsWindow);
                      
            this.Name = "SemResultMetricsControl";
            this.Size = new System.Drawing.Size(824, 216);

            this.ResumeLayout(false);
        }
        private void m_MetricsWindow_SizeChanged(object sender, EventArgs e)
        {
            int newWidth = m_MetricsWindow.SemOffsetPowerWindow.Width;
            int newHeight = m_MetricsWindow.Size.Height;

            // Width is kept and 60 pixels are left below, so a 216-high display gives an offset
            // window 156 high.
            m_MetricsWindow.SemOffsetPowerWindow.Size = new Size(newWidth, newHeight - 60);
        }

        public SemResultDisplay m_MetricsWindow;
        private Container components = null;
    }

}
