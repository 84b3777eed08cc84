/*
 * Hosts a single ChpShoulderResultDisplay that fills an 879 by 100 result control. It shows left,
 * right and overall shoulder attenuation, plus frequency readouts that start at zero with "Hz" and
 * "dB" units, and it is registered as the control's default metrics.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Vsa;
using Agilent.SA.Graph;
using Agilent.SA.Graph.ChannelPower;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class ISDBTChpShoulderResultControl : Agilent.SA.Application.Controls.ResultControl
    {
        private ChpShoulderResultDisplay m_ChpShoulderResultMetrics;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ISDBTChpShoulderResultControl()
        {
            // This call must come first because it creates the display that the next line hands to
            // DefaultMetrics.
            InitializeComponent();
            this.DefaultMetrics = this.m_ChpShoulderResultMetrics;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose; the base class is disposed in
            // both cases.
            if (disposing && this.components != null)
            {
                components.Dispose();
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
            this.m_ChpShoulderResultMetrics = new ChpShoulderResultDisplay();
            this.SuspendLayout();
            // 
            // border
            // 
            this._border.Size = new System.Drawing.Size(879, 100);
            // 
            // m_ChpShoulderResultMetrics
            // 
            this.m_ChpShoulderResultMetrics.AnnotationOn = true;
            this.m_ChpShoulderResultMetrics.BackColor = System.Drawing.Color.Black;
            this.m_ChpShoulderResultMetrics.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_ChpShoulderResultMetrics.Dock = DockStyle.Fill;
            this.m_ChpShoulderResultMetrics.LeftFreqUnit = "Hz";
            this.m_ChpShoulderResultMetrics.LeftMaxShouFreq = 0;
            this.m_ChpShoulderResultMetrics.LeftMaxShouUnit = "@";
            this.m_ChpShoulderResultMetrics.LeftShoulderAtten = 0;
            this.m_ChpShoulderResultMetrics.LeftShoulderUnit = "dB";
            this.m_ChpShoulderResultMetrics.Location = new Point(0, 0);
            this.m_ChpShoulderResultMetrics.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_ChpShoulderResultMetrics.MetricsBackColor = System.Drawing.Color.Black;
            this.m_ChpShoulderResultMetrics.MetricsRedColor = System.Drawing.Color.Red;
            this.m_ChpShoulderResultMetrics.MetricsTextColor = System.Drawing.Color.White;
            this.m_ChpShoulderResultMetrics.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_ChpShoulderResultMetrics.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_ChpShoulderResultMetrics.Name = "m_ChpShoulderResultMetrics";
            this.m_ChpShoulderResultMetrics.OverallShoulderAtten = 0;
            this.m_ChpShoulderResultMetrics.RightFreqUnit = "Hz";
            this.m_ChpShoulderResultMetrics.RightMaxShouFreq = 0;
            this.m_ChpShoulderResultMetrics.RightMaxShouUnit = "@";
            this.m_ChpShoulderResultMetrics.RightShoulderAtten = 0;
            this.m_ChpShoulderResultMetrics.RightShoulderUnit = "dB";
            this.m_ChpShoulderResultMetrics.ShoulderUnit = "dB";
            this.m_ChpShoulderResultMetrics.Size = new System.Drawing.Size(879, 100);
            this.m_ChpShoulderResultMetrics.TabIndex = 0;
            this.m_ChpShoulderResultMetrics.Theme = Agilent.SA.Types.Themes.Themes_Normal;
            this.m_ChpShoulderResultMetrics.Load += new System.EventHandler(this.m_ChpShoulderResultMetrics_Load);
            // 
            // ISDBTChpShoulderResultControl
            // 
            this.Controls.Add(this.m_ChpShoulderResultMetrics);
            this.Name = "ISDBTChpShoulderResultControl";
            this.Size = new System.Drawing.Size(879, 100);
            this.Controls.SetChildIndex(this.m_ChpShoulderResultMetrics, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets and sets ResultMetrics.
        /// </summary>
        public ChpShoulderResultDisplay ResultMetrics
        {
            get { return this.m_ChpShoulderResultMetrics; }
            // This replaces only the field. DefaultMetrics and the hosted child control keep the
            // instance created in the constructor.
            set { this.m_ChpShoulderResultMetrics = value; }
        }

        #endregion
                
        private void m_ChpShoulderResultMetrics_Load(object sender, EventArgs e)
        {

        }
    }
}
