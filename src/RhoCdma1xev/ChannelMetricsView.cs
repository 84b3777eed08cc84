/*
 * Shows one channel-metrics results control in a docking results view, built from the shared data
 * dictionary. The constructor creates and lays out the control, registers it as a window and makes
 * it current. DrawResults passes result updates on to it.
 */
using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Applications.Shared;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
	[DesignerCategory("")]
	public class ChannelMetricsView : ResultsView
	{
		public ChannelMetricsView(IDataDictionary data)
			: base(data)
		{
			// This must be set before InitializeComponent, which passes _data to the control's
			// constructor; otherwise the control would get null.
			_data = data;
			InitializeComponent();
            AddWindow(m_ResultMetricsControl);
            m_ResultMetricsControl.NextWindowOrder = 1;
            CurrentWindow = m_ResultMetricsControl;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The field is nulled after disposal, so a repeated Dispose call skips the control.
			if( disposing && m_ResultMetricsControl != null)
			{
				m_ResultMetricsControl.Dispose();
				m_ResultMetricsControl = null;
			}
			base.Dispose( disposing );
		}

        private void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager(typeof(ChannelMetricsView));
            this.m_ResultMetricsControl = new Agilent.SA.Measurements.RhoCdma1xev.RhoCdma1xevChannelMetricsControl(_data);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_ResultMetricsControl, "RhoCdma1xevChannelMetricsControl");
            this.m_ResultMetricsControl.Caption = "";
            this.m_ResultMetricsControl.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_ResultMetricsControl, true);
            this.m_ResultMetricsControl.Location = new System.Drawing.Point(1, 21);
            this.m_ResultMetricsControl.Name = "m_ResultMetricsControl";
            this.m_ResultMetricsControl.ResultName = "RhoWcdmaResultMetricsAllResultControl";
            this.m_ResultMetricsControl.Size = new System.Drawing.Size(148, 128);
            this.m_ResultMetricsControl.TabIndex = 0;
            this.Name = "ChannelMetricsView";
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
        }

	    public void DrawResults()
		{
			// The view only forwards the update; the control redraws itself.
			m_ResultMetricsControl.OnResultsUpdated();
        }
        public RhoCdma1xevChannelMetricsControl RhoCdma1xevChannelMetricsControl
		{
			get
			{
                return m_ResultMetricsControl;
			}
		}

		private Agilent.SA.Measurements.RhoCdma1xev.RhoCdma1xevChannelMetricsControl m_ResultMetricsControl;
		private IDataDictionary _data;
	}
}
