/*
 * Hosts a single docked TdEvmResultMetrics4 window that shows numeric results. The parameterized
 * constructor stores the measurement and display before InitializeComponent, because the metrics
 * control is built there and receives them in its own constructor. It then registers that window
 * and selects it. DrawResults raises TraceUpdateEvent, which the metrics control subscribes to in
 * order to refresh its values.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.MarkersImpl;
using Agilent.SA.Graph.Drawing;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Keysight.SA.Data.Gtc;
using MarkerAt = Agilent.SA.GpsaTypes.MarkerAt;
using Agilent.SA.Measurements;
using Xsa.Measurements.TdEvm;

namespace Agilent.SA.Measurements.TdEvm
{
	/// <summary>
	/// Summary description for TdEvmNumericResultView.
	/// </summary>
	[DesignerCategory("")]
	public class TdEvmNumericResultView : ResultsView
	{
		TdEvmResultMetrics4 m_tdEvmResultMetrics41;

		private System.ComponentModel.Container components = null;
		readonly IEvmMeasurement m_parentMeas = null;
		readonly IEvmViewContainer m_parentDisplay = null;

		#region TraceUpdateEvent

		public event EventHandler TraceUpdateEvent;

        #endregion

        /// <summary>
        /// Unlike the parameterized constructor, this one sets no window order and does not add or
        /// select the metrics window.
        /// </summary>
        public TdEvmNumericResultView()
        {
            InitializeComponent();
        }
		public TdEvmNumericResultView(IEvmMeasurement parent, IEvmViewContainer display)
		{
			// These must be assigned before InitializeComponent, since the metrics control
			// constructed there receives them. They are readonly, so only a constructor can set
			// them.
			m_parentMeas = parent;
			m_parentDisplay = display;
			InitializeComponent();

			// specify order of result windows
			m_tdEvmResultMetrics41.NextWindowOrder = 1;

			//add result windows
			this.AddWindow(m_tdEvmResultMetrics41);


			// select current window
			this.CurrentWindow = m_tdEvmResultMetrics41;

			this.Name = "Numeric Results View";
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( m_tdEvmResultMetrics41 != null)
				{
					m_tdEvmResultMetrics41.Dispose();
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		public void DrawResults()
		{
			// When nothing is subscribed the event is null, and the call does nothing.
			if ( TraceUpdateEvent != null )
			{
				TraceUpdateEvent(this, EventArgs.Empty);
			}
		}

		void InitializeComponent()
		{
			System.Resources.ResourceManager resources =
				new System.Resources.ResourceManager(typeof(TdEvmNumericResultView));

			this.m_tdEvmResultMetrics41 = new TdEvmResultMetrics4(
				m_parentMeas,m_parentDisplay,this);
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();

			this._dockingManager.DockLayoutStream =
				(System.IO.MemoryStream)resources.GetObject("_dockingManager.DockLayoutStream");
			this._dockingManager.SetDockLabel(this.m_tdEvmResultMetrics41, "TdEvmResultMetrics1");

			this.m_tdEvmResultMetrics41.BackColor = Color.Black;
			this.m_tdEvmResultMetrics41.Caption = "";
			this.m_tdEvmResultMetrics41.CausesValidation = false;
			this.m_tdEvmResultMetrics41.DefaultGraph = null;
			this.m_tdEvmResultMetrics41.DesiredSize = new System.Drawing.Size(120, 232);
			this._dockingManager.SetEnableDocking(this.m_tdEvmResultMetrics41, true);
			this.m_tdEvmResultMetrics41.Location = new System.Drawing.Point(1, 21);
			this.m_tdEvmResultMetrics41.Name = "tdEvmResultMetrics41";
			this.m_tdEvmResultMetrics41.ResultName = "TdEvmResultMetrics1";
			this.m_tdEvmResultMetrics41.Size = new System.Drawing.Size(758, 514);
			this.m_tdEvmResultMetrics41.TabIndex = 0;
			this.Name = "TdEvmNumericResultView";
			this.Size = new System.Drawing.Size(760, 536);

			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
		}

        #region prepare/release free operation on close note. Large static memory not expected. So release not reqquired
        /// <summary>
        /// For releasing non-essential resources - like static traces.
        /// </summary>
        public void PrepareResources()
        {
        }

        /// <summary>
        /// Both methods are empty, so calling them in any order has no effect.
        /// </summary>
        public void ReleaseResources()
        {
        }
        #endregion

    }

}
