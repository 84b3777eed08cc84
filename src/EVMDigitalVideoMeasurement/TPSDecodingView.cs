/*
 * Results view that hosts one DecodingResultsMetrics control, docked to fill the view, and passes
 * activation, deactivation and redraw requests on to it. The constructor builds that control from
 * the parent measurement and display container, lays it out, registers it as a window and makes it
 * the current one.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using System.Drawing;
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
	[DesignerCategory("")]
	public class TPSDecodingView : Agilent.SA.Application.Controls.ResultsView
	{
		private System.ComponentModel.IContainer components;
		private Agilent.SA.Application.IMeasurement m_ParentMeas;
		private DecodingResultsMetrics m_DigitalVideoDecodingResultsMetrics;
		private EVMDigitalVideoViewContainer m_ParentDisplay;
		
		public TPSDecodingView(Agilent.SA.Application.IMeasurement parent, EVMDigitalVideoViewContainer display)
		{
			m_ParentMeas = parent;
			m_ParentDisplay= display;
			// The metrics control must exist before InitializeComponent runs, because that method
			// sets its properties and adds it to Controls; swapping the order would throw a
			// NullReferenceException.
			m_DigitalVideoDecodingResultsMetrics = new DecodingResultsMetrics(m_ParentMeas, m_ParentDisplay);		
			InitializeComponent();
			
			AddWindow(m_DigitalVideoDecodingResultsMetrics);
			
			this.CurrentWindow = m_DigitalVideoDecodingResultsMetrics;
			
		}
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TPSDecodingView));
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
			this.SuspendLayout();
			//
			// _dockingManager
			//
			this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));

			//
			// m_DigitalVideoDecodingResultsMetrics
			//
			this.m_DigitalVideoDecodingResultsMetrics.BackColor = System.Drawing.SystemColors.ControlText;
			this.m_DigitalVideoDecodingResultsMetrics.Location = new System.Drawing.Point(-3,-3);
			this.m_DigitalVideoDecodingResultsMetrics.Name = "m_DigitalVideoDecodingResultsMetrics";
			this.m_DigitalVideoDecodingResultsMetrics.TabIndex = 0;
			this.m_DigitalVideoDecodingResultsMetrics.Dock = DockStyle.Fill;
			
			this.Controls.Add(m_DigitalVideoDecodingResultsMetrics);
			this.Name = "TPSDecodingView";
			this.Size = new System.Drawing.Size(857, 541);
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
			this.ResumeLayout(false);
		}
		
		protected override void Dispose(bool disposing) 
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		
		protected override void Activate()
		{
			// The base view is activated first, then the metrics control.
			base.Activate();
			this.m_DigitalVideoDecodingResultsMetrics.ControlActivate();
			
		}
		protected override void InActivate()
		{
			base.InActivate();
			this.m_DigitalVideoDecodingResultsMetrics.ControlInactivate();

		}
		
		public DecodingResultsMetrics DigitalVideoDecodingResultsMetrics
		{
			get
			{
				return m_DigitalVideoDecodingResultsMetrics;
			}
		}
		
		public  void DrawResults()
		{
			// Always redraws, since it passes true.
			DrawResults(true);
		}

		/// <summary>
		/// Forces the metrics to update, if refresh == true.</summary>
		/// <param name="refresh">If true, redraws the decoding results metrics</param>
		public  void DrawResults(bool refresh)
		{
			// With false, nothing is drawn.
			if (refresh)
			{
				this.m_DigitalVideoDecodingResultsMetrics.DrawResults();
			}
			
		}
	}
}
