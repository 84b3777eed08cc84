/*
 * Shows the measurement's results in a single AmpvsTimeControl that fills the whole view, and
 * passes lifecycle calls on to it. The constructor stores the measurement and display container,
 * then builds the control from both. Activation, drawing and resource release all reach the hosted
 * control through this view.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;


namespace Agilent.SA.Measurements.T2EVMMeasurement
{
	[DesignerCategory("")]
	public class ChannelImpulseRespView : ResultsView
	{
		private System.ComponentModel.IContainer components;
		private AmpvsTimeControl m_AmpvsTimeControl;
		private IMeasurement m_ParentMeas;
		private T2EVMViewContainer m_ParentDisplay;

		public ChannelImpulseRespView(IMeasurement parent, T2EVMViewContainer display) 
		{
			InitializeComponent();
			// These references must be stored before AssignResultControls runs, because the
			// control is built from them.
			m_ParentMeas = parent;
			m_ParentDisplay = display;
		
			AssignResultControls();
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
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

		protected override void Activate()
		{
			base.Activate();
			// The base view is activated first, then the hosted control.
			m_AmpvsTimeControl.ControlActivate();
		}

		protected override void InActivate()
		{
			base.InActivate();
			m_AmpvsTimeControl.ControlInactivate();
		}

		private void AssignResultControls()
		{
			//AmpvsTimeControl
			m_AmpvsTimeControl = new AmpvsTimeControl(m_ParentMeas, m_ParentDisplay);
			// BeginInit and SuspendLayout pair with EndInit and ResumeLayout(false) below, so
			// docking and layout settle once, after every property has been set.
			this._dockingManager.BeginInit();
			this.SuspendLayout();

			//AmpvsTimeControl
			this.m_AmpvsTimeControl.BackColor = System.Drawing.SystemColors.ControlText;
			this.m_AmpvsTimeControl.Location = new System.Drawing.Point(-3, -3);
			this.m_AmpvsTimeControl.Name = "m_DigitalVideoDecodingResultsMetrics";
			this.m_AmpvsTimeControl.TabIndex = 0;
			this.m_AmpvsTimeControl.Dock = System.Windows.Forms.DockStyle.Fill;
			//AmpvsTimeControl
			this.Controls.Add(this.m_AmpvsTimeControl);
			this.Name = "AmpvsTimeControl";
			this.Size = new System.Drawing.Size(857, 541);
			
			this._dockingManager.EndInit();
			this.ResumeLayout(false);
			// The control is registered as a window and made current only after layout has
			// resumed.
			AddWindow(this.m_AmpvsTimeControl);
			this.CurrentWindow = this.m_AmpvsTimeControl;
		}

		public AmpvsTimeControl AmpvsTimeControl
		{
			get {return this.m_AmpvsTimeControl;}
		}
		
		#region IResultControl Members

		public void DrawResults()
		{
			m_AmpvsTimeControl.DrawResults();
		}

		/// <summary>
		/// Nothing is prepared here, since the control already exists after construction.
		/// </summary>
		public void PrepareResources()
		{
		}

		public void ReleaseResources()
		{
			m_AmpvsTimeControl.ReleaseResources();
		}

		#endregion
	}
}
