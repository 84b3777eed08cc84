/*
 * Hosts a result display that fills the control and registers it as the default metrics, so the
 * channel power view writes its readout values through ResultMetrics.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.ChannelPower;

namespace Agilent.SA.Measurements.ChannelPower
{
    [System.ComponentModel.DesignerCategory("")]
    public class ChpResultControl : ResultControl
    {
        #region Constructor / Destructor

        public ChpResultControl()
        {
            InitializeComponent();
            // DefaultMetrics is assigned after InitializeComponent because the display does not
            // exist until that call creates it.
            DefaultMetrics = m_ChpResultMetrics;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer Code
        protected virtual void InitializeComponent()
        {
            this.m_ChpResultMetrics = new Agilent.SA.Graph.ChannelPower.ChpResultDisplay();
            this.SuspendLayout();
            // 
            // m_ChpResultMetrics
            // 
            this.m_ChpResultMetrics.BackColor = System.Drawing.Color.Black;
            this.m_ChpResultMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ChpResultMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_ChpResultMetrics.Name = "m_ChpResultMetrics";
            this.m_ChpResultMetrics.Size = new System.Drawing.Size(776, 144);
            this.m_ChpResultMetrics.TabIndex = 0;
            this.Controls.Add(this.m_ChpResultMetrics);
            this.Name = "ChpResultControl";
            this.Size = new System.Drawing.Size(776, 144);
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties

        public ChpResultDisplay ResultMetrics
        {
            get { return m_ChpResultMetrics; }
            // Setting this replaces only the reference, and the display added to Controls stays
            // the original one.
            set { m_ChpResultMetrics = value; }
        }
        protected ChpResultDisplay m_ChpResultMetrics;
        private System.ComponentModel.Container components;
        #endregion
    }
}
