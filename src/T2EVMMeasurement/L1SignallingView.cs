/*
 * Hosts one L1Signalling control, built from the parent measurement, as the only docked window of
 * a results view, filling the view. Activate and InActivate run the base view's handling first and
 * then the control's hooks. DrawResults passes straight through to the control.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
	[DesignerCategory("")]
	public class L1SignallingView : ResultsView
	{
		private System.ComponentModel.IContainer components;
		private L1Signalling m_L1SignallingControl;
		private IMeasurement m_ParentMeas;

		#region C'tors and Initialization

		public L1SignallingView(IMeasurement parent)
		{
			m_ParentMeas = parent;
			// InitializeComponent builds the child control from m_ParentMeas, so the field has to
			// be set before it runs.
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_L1SignallingControl = new Agilent.SA.Measurements.T2EVMMeasurement.L1Signalling(m_ParentMeas);
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumericResultView));
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
			this.SuspendLayout();
			this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
			this.m_L1SignallingControl.BackColor = System.Drawing.SystemColors.ControlText;
			this.m_L1SignallingControl.Location = new System.Drawing.Point(-3, -3);
			this.m_L1SignallingControl.Name = "L1SignallingControl";
			this.m_L1SignallingControl.TabIndex = 0;
			this.m_L1SignallingControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Controls.Add(this.m_L1SignallingControl);
			this.Name = "L1SignallingView";
			this.Size = new System.Drawing.Size(840, 640);
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
			this.ResumeLayout(false);
			this.AddWindow(this.m_L1SignallingControl);
			this.CurrentWindow = this.m_L1SignallingControl;
		}

		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion Dispose

		#region Activate/Inactivate/DrawResults overrides
		protected override void Activate()
		{
			base.Activate();
			// The base view activates first, then the control is told to start its own activation
			// work.
			this.m_L1SignallingControl.ControlActivate();
		}

		protected override void InActivate()
		{
			base.InActivate();
			this.m_L1SignallingControl.ControlInactivate();
		}

		public void DrawResults()
		{
			// Drawing is done entirely by the child control.
			this.m_L1SignallingControl.DrawResults();
		}
		#endregion Activate/Inactivate/DrawResults overrides

		#region Public Properties
		public L1Signalling L1SignallingControl
		{
			get
			{
				return this.m_L1SignallingControl;
			}
		}
		#endregion Public Properties
	}
}
