/*
 * Hosts a ChpShoulderResultDisplay that fills the control, starts all of its shoulder values at
 * zero with dB and Hz units, and registers it as the control's default metrics once
 * InitializeComponent has created it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Graph;
using Agilent.SA.Graph.ChannelPower;
namespace Agilent.SA.Measurements.ChannelPower
{
    public class DTMBChpShoulderResultControl : Agilent.SA.Application.Controls.ResultControl
    {
        #region Private member

        private ChpShoulderResultDisplay m_ChpShoulderResultMetrics;
        private System.ComponentModel.Container components = null;
        #endregion

        #region Constructor and Dispose
        /// <summary>
        /// Create the result metric.
        /// </summary>
        public DTMBChpShoulderResultControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Set the metris to the chpresult graph
            DefaultMetrics = m_ChpShoulderResultMetrics;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal, and the base class is
            // always disposed afterwards.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the control.
        /// </summary>
        private void InitializeComponent()
        {
            m_ChpShoulderResultMetrics = new ChpShoulderResultDisplay();
            SuspendLayout();

            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(879, 236);

            // 
            // shoulderResultMetrics 
            //
            this.m_ChpShoulderResultMetrics.AnnotationOn = true;
            this.m_ChpShoulderResultMetrics.BackColor = System.Drawing.Color.Black;
            this.m_ChpShoulderResultMetrics.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_ChpShoulderResultMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ChpShoulderResultMetrics.LeftFreqUnit = "Hz";
            this.m_ChpShoulderResultMetrics.LeftMaxShouFreq = 0D;
            this.m_ChpShoulderResultMetrics.LeftMaxShouUnit = "@";
            this.m_ChpShoulderResultMetrics.LeftShoulderAtten = 0D;
            this.m_ChpShoulderResultMetrics.LeftShoulderUnit = "dB";
            this.m_ChpShoulderResultMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_ChpShoulderResultMetrics.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_ChpShoulderResultMetrics.MetricsBackColor = System.Drawing.Color.Black;
            this.m_ChpShoulderResultMetrics.MetricsRedColor = System.Drawing.Color.Red;
            this.m_ChpShoulderResultMetrics.MetricsTextColor = System.Drawing.Color.White;
            this.m_ChpShoulderResultMetrics.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_ChpShoulderResultMetrics.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_ChpShoulderResultMetrics.Name = "m_ChpShoulderResultMetrics";
            this.m_ChpShoulderResultMetrics.OverallShoulderAtten = 0D;
            this.m_ChpShoulderResultMetrics.RightFreqUnit = "Hz";
            this.m_ChpShoulderResultMetrics.RightMaxShouFreq = 0D;
            this.m_ChpShoulderResultMetrics.RightMaxShouUnit = "@";
            this.m_ChpShoulderResultMetrics.RightShoulderAtten = 0D;
            this.m_ChpShoulderResultMetrics.RightShoulderUnit = "dB";
            this.m_ChpShoulderResultMetrics.ShoulderUnit = "dB";
            this.m_ChpShoulderResultMetrics.Size = new System.Drawing.Size(879, 236);
            this.m_ChpShoulderResultMetrics.TabIndex = 0;
            this.m_ChpShoulderResultMetrics.Theme = Agilent.SA.Types.Themes.Default;
            
            //
            // DTMBChpShoulderResultControl
            // 
            this.Controls.Add(this.m_ChpShoulderResultMetrics);
            this.Controls.SetChildIndex(this.m_ChpShoulderResultMetrics, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.Name = "DTMBChpShoulderResultControl";
            this.Size = new System.Drawing.Size(879, 236);

            ResumeLayout(false);
        }
        #endregion

        #region Properties
        public ChpShoulderResultDisplay ResultMetrics
        {
            get
            {
                return m_ChpShoulderResultMetrics;
            }
            set
            {
                // Replaces only this field; the child control and DefaultMetrics keep the display
                // created in InitializeComponent.
                m_ChpShoulderResultMetrics = value;
            }
        }
        #endregion
    }
}
