/*
 * Wraps one spec-mask result display, docked to fill the control and styled in
 * InitializeComponent, and registers it as the default metrics once it exists;
 * SpecMaskResultMetrics exposes that display read-only.
 */
using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.ChannelPower
{
	public class ChpSpecMaskResultControl : ResultControl
	{
		private System.ComponentModel.Container components = null;
		private ChpSpecMaskResultDisplay m_ChpSpecMaskResultMetrics;

		public ChpSpecMaskResultControl() 
		{
			InitializeComponent();

			DefaultMetrics = m_ChpSpecMaskResultMetrics;
		}
		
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
		
		private void InitializeComponent()
		{
            this.m_ChpSpecMaskResultMetrics = new Agilent.SA.Graph.ChannelPower.ChpSpecMaskResultDisplay();
            this.SuspendLayout();
            // 
            // m_ChpSpecMaskResultMetrics
            // 
            this.m_ChpSpecMaskResultMetrics.BackColor = System.Drawing.Color.Black;
            this.m_ChpSpecMaskResultMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ChpSpecMaskResultMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_ChpSpecMaskResultMetrics.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_ChpSpecMaskResultMetrics.MetricsBackColor = System.Drawing.Color.Black;
            this.m_ChpSpecMaskResultMetrics.MetricsRedColor = System.Drawing.Color.Red;
            this.m_ChpSpecMaskResultMetrics.MetricsTextColor = System.Drawing.Color.White;
            this.m_ChpSpecMaskResultMetrics.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_ChpSpecMaskResultMetrics.Name = "m_ChpSpecMaskResultMetrics";
            this.m_ChpSpecMaskResultMetrics.Size = new System.Drawing.Size(528, 400);
            this.m_ChpSpecMaskResultMetrics.TabIndex = 0;
            // 
            // ChpSpecMaskResultControl
            // 
            this.Controls.Add(this.m_ChpSpecMaskResultMetrics);
            this.Name = "ChpSpecMaskResultControl";
            this.Size = new System.Drawing.Size(528, 400);
            this.ResumeLayout(false);

		}

		public ChpSpecMaskResultDisplay SpecMaskResultMetrics
		{
			get {return m_ChpSpecMaskResultMetrics; }
		}
	}
}
