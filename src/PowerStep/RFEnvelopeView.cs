/*
 * Hosts the RF envelope results view, with a dockable top window for the trace result and a bottom
 * window for the text result. The constructor follows a fixed order. InitializeComponent first
 * creates the two ResultControl hosts. AddControls then creates the result controls and places
 * them in those hosts. The hosts are registered as windows, and only after that are the result
 * controls initialized with the parent measurement. The result controls are stored on the shared
 * PowerStepViewContainer through the two properties at the end, so any code holding that container
 * reaches the same instances.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC;
using Agilent.SA.Vsa;
using Keysight.SA.Data;

using Agilent.SA.CommonProcessing;

namespace Agilent.SA.Measurements.PowerStep
{
	[DesignerCategory("")]
	internal class RFEnvelopeView : ResultsView
	{
		protected ResultControl _topView;
		protected ResultControl _bottomView;

		protected Control _topResult;
		protected Control _bottomResult;
		private System.ComponentModel.Container components = null;

		private PowerStepMeas m_parentMeas;
		private IDataDictionary m_data;
		private IBooleanParameter m_powerTableUpdateNeeded;
		private IEnumParameter m_MeasType;
		private PowerStepViewContainer _viewContainer;

		/// <summary>
		/// Builds only the layout; it sets no view container and no measurement.
		/// </summary>
		internal RFEnvelopeView()
		{
			this.InitializeComponent();
		}

		internal RFEnvelopeView(IMeasurement theMeas, PowerStepViewContainer viewContainer)
		{
			_viewContainer = viewContainer;
			ViewName = (string)NameStringDisplay.RFEnvelopeView;

			// Holds null when theMeas is not a PowerStepMeas.
			m_parentMeas = theMeas as PowerStepMeas;

			InitializeComponent();

            AddControls();
            AddWindow(_topView);
            AddWindow(_bottomView);
			
			// The top window is the current window at start.
			CurrentWindow = _topView;

			// These calls go through the properties, so they initialize the controls that
			// AddControls stored in the view container.
			RfEnvelopeTraceWindow.Initialize(m_parentMeas);
			RfEnvelopeTextWindow.Initialize(m_parentMeas);

			InitializeDataObjects();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RFEnvelopeView));
            this._topView = new ResultControl();
            this._bottomView = new ResultControl();
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();

            // 
            // _topView
            // 
            this._dockingManager.SetEnableDocking(this._topView, true);
			this._topView.Location = new System.Drawing.Point(1, 20);
			this._topView.Name = "_topView";
            this._topView.NextWindowOrder = 1;
            this._topView.Size = new System.Drawing.Size(894, 343);
			this._topView.TabIndex = 0;
			// 
			// _bottomView
			// 
			this._dockingManager.SetEnableDocking(this._bottomView, true);
			this._bottomView.Location = new System.Drawing.Point(1, 20);
			this._bottomView.Name = "_bottomView";
            this._bottomView.NextWindowOrder = 2;
            this._bottomView.Size = new System.Drawing.Size(894, 243);
			this._bottomView.TabIndex = 1;

            _dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            _dockingManager.SetDockLabel(_topView, "_topView");
            _dockingManager.SetDockIcon(_topView, -1);
            _dockingManager.SetFloatOnly(_topView, false);
            _dockingManager.SetAutoHideOnLoad(_topView, false);
            _dockingManager.SetHiddenOnLoad(_topView, false);
            _dockingManager.SetDockLabel(_bottomView, "_bottomView");
            _dockingManager.SetDockIcon(_bottomView, -1);
            _dockingManager.SetFloatOnly(_bottomView, false);
            _dockingManager.SetAutoHideOnLoad(_bottomView, false);
            _dockingManager.SetHiddenOnLoad(_bottomView, false);

            // 
			// RFEnvelopeView
			// 
			this.Name = "RFEnvelopeView";
			this.Size = new System.Drawing.Size(896, 632);
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

		}

		private void InitializeDataObjects()
		{
			// The measurement is accessed through its IDataContainer interface to reach its data
			// dictionary.
			IDataContainer testDataContainer = m_parentMeas;
			m_data = testDataContainer.DataDictionary;
			m_powerTableUpdateNeeded = m_data.SafeGet<IBooleanParameter>("Power Table Update Needed");
			m_MeasType = m_data.SafeGet<IEnumParameter>("Meas Type");
		}

		private void AddControls()
		{
            RfEnvelopeTraceWindow = new RFEnvelopeTraceResult();
            RfEnvelopeTextWindow = new RFEnvelopeTextResult();

			this.SuspendLayout();
			_topResult = RfEnvelopeTraceWindow;
            _topView.Clear();
			_topResult.Dock = DockStyle.Fill;
            _topView.Controls.Add(_topResult);

			this.ResumeLayout();

			// The host copies DefaultGraph only when the trace result is itself a ResultControl;
			// otherwise the host's setting is left unchanged.
			ResultControl rc = _topResult as ResultControl;
			if (rc != null)
			{
                _topView.DefaultGraph = rc.DefaultGraph;
			}

			this.SuspendLayout();
			_bottomResult = RfEnvelopeTextWindow;
            _bottomView.Clear();
			_bottomResult.Dock = DockStyle.Fill;
            _bottomView.Controls.Add(_bottomResult);

			this.ResumeLayout();

			// The bottom host takes default metrics from the text result, where the top host took
			// a default graph.
			rc = _bottomResult as ResultControl;
			if (rc != null)
			{
                _bottomView.DefaultMetrics = rc.DefaultMetrics;
			}
		}

        /// <summary>
        /// Keeps no state of its own; reads and writes go straight to the view container, so
        /// _viewContainer must be set before this property is used.
        /// </summary>
        public RFEnvelopeTraceResult RfEnvelopeTraceWindow
        {
            get
            {
                return _viewContainer.RfEnvelopeTraceWindow;
            }
            set
            {
                _viewContainer.RfEnvelopeTraceWindow = value;
            }
        }

        public RFEnvelopeTextResult RfEnvelopeTextWindow
        {
            get
            {
                return _viewContainer.RfEnvelopeTextWindow;
            }
            set
            {
                _viewContainer.RfEnvelopeTextWindow = value;
            }
        }
	}
}
