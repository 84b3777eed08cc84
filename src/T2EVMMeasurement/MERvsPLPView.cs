/*
 * Hosts one MERvsPLPControl, built from the parent measurement, as the only docked window of a
 * results view, filling the view. Activate and InActivate run the base view's handling first and
 * then subscribe or unsubscribe the control's DirtyMarker handler. DrawResults passes straight
 * through to the control.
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
	public class MERvsPLPView : ResultsView
	{
		private System.ComponentModel.IContainer components;
		private MERvsPLPControl m_MERvsPLPControl;
		private IMeasurement m_ParentMeas;

		#region C'tors and Initialization

		public MERvsPLPView(IMeasurement parent)
		{
			m_ParentMeas = parent;
			// InitializeComponent passes m_ParentMeas to the control's constructor, so the field
			// has to be assigned first.
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_MERvsPLPControl = new Agilent.SA.Measurements.T2EVMMeasurement.MERvsPLPControl(m_ParentMeas);
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumericResultView));
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
			this.SuspendLayout();
			this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
			this.m_MERvsPLPControl.BackColor = System.Drawing.SystemColors.ControlText;
			this.m_MERvsPLPControl.Location = new System.Drawing.Point(-3, -3);
			this.m_MERvsPLPControl.Name = "MERvsPLPControl";
			this.m_MERvsPLPControl.TabIndex = 0;
			this.m_MERvsPLPControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Controls.Add(this.m_MERvsPLPControl);
			this.Name = "MERvsPLPView";
			this.Size = new System.Drawing.Size(840, 640);
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
			this.ResumeLayout(false);
			this.AddWindow(this.m_MERvsPLPControl);
			this.CurrentWindow = this.m_MERvsPLPControl;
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
			// This subscribes the control to DirtyMarker changes, and InActivate later removes the
			// subscription.
			this.m_MERvsPLPControl.ControlActivate();
		}

		protected override void InActivate()
		{
			base.InActivate();
			this.m_MERvsPLPControl.ControlInactivate();
		}

		public void DrawResults()
		{
			this.m_MERvsPLPControl.DrawResults();
		}
		#endregion Activate/Inactivate/DrawResults overrides

		#region Public Properties
		public MERvsPLPControl MERvsPLPControl
		{
			get
			{
				return this.m_MERvsPLPControl;
			}
		}
		#endregion Public Properties
	}
}
