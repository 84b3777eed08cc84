/*
 * Hosts one OfdmPreFreqErrResults control in a docking layout and forwards view activation,
 * deactivation and draw requests to it, so the control listens to parameter changes only while the
 * view is active.
 */
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.Ccl.Api.UI.Core;

namespace Agilent.SA.Measurements.WlanEvm
{
	[DesignerCategory("")]
	public class OfdmPreFreqErrView : ResultsView
	{
		private readonly IMeasurement m_parentMeas;

		public OfdmPreFreqErrView(IMeasurement parent)
		{
			// Assigned before InitializeComponent, which passes it to the results control.
			m_parentMeas = parent;
			InitializeComponent();
			AddWindow(OfdmPreFreqErrorControl);
			CurrentWindow = OfdmPreFreqErrorControl;
		}

		private void InitializeComponent()
		{
			var resources = new ResourceManager(typeof(WlanNumericResultView));
			OfdmPreFreqErrorControl = new OfdmPreFreqErrResults(m_parentMeas);
			((ISupportInitialize) _dockingManager).BeginInit();
			_dockingManager.DockLayoutStream = (MemoryStream)resources.GetObject("_dockingManager.DockLayoutStream");
			_dockingManager.SetDockLabel(OfdmPreFreqErrorControl, "OFDMPreFreqErrGraph");
			OfdmPreFreqErrorControl.BackColor = SystemColors.ControlText;
			OfdmPreFreqErrorControl.Location = new Point(-3, -3);
			OfdmPreFreqErrorControl.Name = "OFDMPreFreqErrorControl";
			OfdmPreFreqErrorControl.TabIndex = 0;
			OfdmPreFreqErrorControl.Dock = DockStyle.Fill;
			Controls.Add(OfdmPreFreqErrorControl);
			Name = "OfdmPreFreqErrView";
			Size = new Size(888, 688);
			((ISupportInitialize) _dockingManager).EndInit();
			ResumeLayout(false);

		}

		protected override void Activate()
		{
			base.Activate();
			OfdmPreFreqErrorControl.ControlActivate();
		}

		protected override void InActivate()
		{
			base.InActivate();
			OfdmPreFreqErrorControl.ControlInactivate();
		}

		public void DrawResults()
		{
			OfdmPreFreqErrorControl.DrawResults();
		}

		public OfdmPreFreqErrResults OfdmPreFreqErrorControl { get; private set; }
	}
}
