/*
 * Hosts one shoulder-result display that fills the control, gets its colors, units, zeroed results
 * and font in InitializeComponent, and becomes the default metrics in the constructor.
 * ResultMetrics lets callers read or replace the display instance, and replacing it changes only
 * the field, not the child control already added.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.Types;
using Agilent.SA.Graph;
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.ChannelPower
{
	/// <summary>
	/// This is a UserControl class for ChpShoulderResult
	/// </summary>
	public class ChpShoulderResultControl : ResultControl
	{	
		private ChpShoulderResultDisplay m_ChpShoulderResultMetrics;
		
		private System.ComponentModel.Container components = null;
        
	    /// <summary>
		/// Constructor
		/// </summary>
		public ChpShoulderResultControl() 
		{
			InitializeComponent();

            // Must follow InitializeComponent, which creates the display; before that call the
            // field is null.
            DefaultMetrics = m_ChpShoulderResultMetrics;
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_ChpShoulderResultMetrics = new Agilent.SA.Graph.ChannelPower.ChpShoulderResultDisplay();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(879, 100);
            // 
            // m_ChpShoulderResultMetrics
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
            this.m_ChpShoulderResultMetrics.Size = new System.Drawing.Size(879, 100);
            this.m_ChpShoulderResultMetrics.TabIndex = 0;
            this.m_ChpShoulderResultMetrics.Theme = Agilent.SA.Types.Themes.None;
            this.m_ChpShoulderResultMetrics.Load += new System.EventHandler(this.m_ChpShoulderResultMetrics_Load);
            // 
            // ChpShoulderResultControl
            // 
            this.Controls.Add(this.m_ChpShoulderResultMetrics);
            this.Name = "ChpShoulderResultControl";
            this.Size = new System.Drawing.Size(879, 100);
            this.Controls.SetChildIndex(this.m_ChpShoulderResultMetrics, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

		}

        public ChpShoulderResultDisplay ResultMetrics
        {
            get { return m_ChpShoulderResultMetrics; }
            set { m_ChpShoulderResultMetrics = value; }
        }

        private void m_ChpShoulderResultMetrics_Load(object sender, EventArgs e)
        {

        }       
    }
}
