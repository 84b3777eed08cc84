/*
 * Hosts one shoulder-attenuation result display that fills the control, and exposes it as the
 * control's default metrics and through ResultMetrics. The designer code sets the display's
 * starting values, units, colors and theme.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.ChannelPower;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.ChannelPower
{
	/// <summary>
	/// Summary description for ChpShoulderResultControl.
	/// </summary>
	public class CMMBChpShoulderResultControl : ResultControl
	{
		private Agilent.SA.Graph.ChannelPower.ChpShoulderResultDisplay m_ChpShoulderResultMetrics;
		private System.ComponentModel.Container components = null;

		#region Constructor, Dispose()
		public CMMBChpShoulderResultControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Must come after InitializeComponent, which creates the display being assigned.
			this.DefaultMetrics = this.m_ChpShoulderResultMetrics;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null) )
				components.Dispose();
			base.Dispose( disposing );		
		}
 		#endregion

		#region Designer generated code
		private void InitializeComponent()
		{
			this.m_ChpShoulderResultMetrics = new Agilent.SA.Graph.ChannelPower.ChpShoulderResultDisplay();
			this.SuspendLayout();
			// 
			// _border
			// 
			this._border.Size = new System.Drawing.Size(879, 236);
			// 
			// m_ChpShoulderResultMetrics
			// 
			this.m_ChpShoulderResultMetrics.AnnotationOn = true;
			this.m_ChpShoulderResultMetrics.BackColor = System.Drawing.Color.Black;
			this.m_ChpShoulderResultMetrics.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
			this.m_ChpShoulderResultMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ChpShoulderResultMetrics.LeftFreqUnit = "Hz";
			this.m_ChpShoulderResultMetrics.LeftMaxShouFreq = 0;
			this.m_ChpShoulderResultMetrics.LeftMaxShouUnit = "@";
			this.m_ChpShoulderResultMetrics.LeftShoulderAtten = 0;
			this.m_ChpShoulderResultMetrics.LeftShoulderUnit = "dB";
			this.m_ChpShoulderResultMetrics.Location = new System.Drawing.Point(0, 0);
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
			this.m_ChpShoulderResultMetrics.Size = new System.Drawing.Size(879, 236);
			this.m_ChpShoulderResultMetrics.TabIndex = 0;
			this.m_ChpShoulderResultMetrics.Theme = Agilent.SA.Types.Themes.TraditionalDark;
			this.m_ChpShoulderResultMetrics.Load += new System.EventHandler(this.m_ChpShoulderResultMetrics_Load);
			// 
			// CMMBChpShoulderResultControl
			// 
			this.Controls.Add(this.m_ChpShoulderResultMetrics);
			this.Name = "CMMBChpShoulderResultControl";
			this.Size = new System.Drawing.Size(879, 236);
			this.Controls.SetChildIndex(this.m_ChpShoulderResultMetrics, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The setter only swaps the field; it neither adds the new display to Controls nor updates
		/// DefaultMetrics.
		/// </summary>
		public Agilent.SA.Graph.ChannelPower.ChpShoulderResultDisplay ResultMetrics
		{
			get { return m_ChpShoulderResultMetrics; }
			set { m_ChpShoulderResultMetrics = value; }
		}

		/// <summary>
		/// The designer wires this to the display's Load event, and it does nothing.
		/// </summary>
		private void m_ChpShoulderResultMetrics_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
