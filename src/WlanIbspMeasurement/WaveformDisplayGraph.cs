/*
 * Extends the IQ waveform graph with three vertical marker lines for guard start, sync start and
 * FFT stop. The lines are drawn in the graph's pre-data pass using its coordinate mapping. They
 * are positioned through write-only time setters and shown or hidden together by LineVisible.
 * Guard start and FFT stop are pink and sync start is green-yellow, all with a width of 2.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO.Ports;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Measurements.WlanIbspMeasurement
{
	[System.ComponentModel.DesignerCategory("")]
	public class WaveformDisplayGraph : Agilent.SA.Graph.IQWaveformOrgGraph
	{
		private Agilent.SA.Graph.VertDisplayLine	m_GuardStartLine;
		private Agilent.SA.Graph.VertDisplayLine	m_syncStartLine;
		private Agilent.SA.Graph.VertDisplayLine	m_fftStopLine;
		private System.ComponentModel.Container components = null;

		public WaveformDisplayGraph()
		{

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_GuardStartLine = new Agilent.SA.Graph.VertDisplayLine();
			m_syncStartLine = new Agilent.SA.Graph.VertDisplayLine();
			m_fftStopLine = new Agilent.SA.Graph.VertDisplayLine();

			m_GuardStartLine.LineColor = System.Drawing.Color.Pink;
			m_GuardStartLine.LineWidth = 2F;

			m_syncStartLine.LineColor = System.Drawing.Color.GreenYellow;
			m_syncStartLine.LineWidth = 2F;

			m_fftStopLine.LineColor = System.Drawing.Color.Pink;
			m_fftStopLine.LineWidth = 2F;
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
		/// Each line is drawn only while it is visible, using the base class coordinate system,
		/// before the trace data is drawn.
		/// </summary>
		protected override void OnDrawBeforeData(DrawTraceEventArgs e)
		{
			base.OnDrawBeforeData(e);
			if (m_GuardStartLine.Visible)
			{
				m_GuardStartLine.Draw(base.Coordinate, e.Graphics, true, -1);
			}
			if (m_syncStartLine.Visible)
			{
				m_syncStartLine.Draw(base.Coordinate, e.Graphics, true, -1);
			}
			if (m_fftStopLine.Visible)
			{
				m_fftStopLine.Draw(base.Coordinate, e.Graphics, true, -1);
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion

		/// <summary>
		/// Write-only; there is no way to show or hide one line by itself.
		/// </summary>
		public bool LineVisible
		{
			set 
			{
				m_GuardStartLine.Visible = value;
				m_syncStartLine.Visible = value;
				m_fftStopLine.Visible = value;
			}
		}

		/// <summary>
		/// Sets the line's Value, which is its position on the graph's X axis as used by Draw.
		/// </summary>
		public double GuardStartTime
		{
			set
			{
				m_GuardStartLine.Value = value;
			}
		}
		public double SyncStartTime
		{
			set
			{
				m_syncStartLine.Value = value;
			}
		}
		public double FftStopTime
		{
			set
			{
				m_fftStopLine.Value = value;
			}
		}
	}
}
