using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.WlanPvT
{
	/// <summary>
	/// An empty category keeps the designer from opening this class as a designable component.
	/// </summary>
	[DesignerCategory("")]
	public class PvTRfEnvelopeView : ResultsView
	{
		private System.ComponentModel.Container components = null;
		protected ResultControl _topView = null, _bottomView = null;

		//////////////////////////////////////////////////////////////////////////
		// Constructor
		//////////////////////////////////////////////////////////////////////////
		public PvTRfEnvelopeView()
		{
                        // As the ctor needs to provide a default contructor for designer to work.
                        InitializeComponent();
		}

		public PvTRfEnvelopeView(IMeasurement theMeas, EventConnectionManager eventConnectionMgr)
		{
			this.ViewName = "PVT_RfEnvelopeView";

            // The cast yields null when theMeas is not a WlanPvTMeasurement; AddControls and
            // InitializeDataObjects then run with a null measurement, and InitializeDataObjects
            // dereferences it.
            m_parentMeas = theMeas as WlanPvTMeasurement;
			
			InitializeComponent();

			// Must run after InitializeComponent, which creates _topView and _bottomView, and
			// before AddWindow and the Initialize calls, which use the controls it builds.
			AddControls(eventConnectionMgr);

			AddWindow(_topView);
			AddWindow(_bottomView);

			// Focus starts on the graph window; AddWindow must have registered it first.
			CurrentWindow = _topView;

            //update the result objects if any
            m_RfEnvelopeTraceResult.Initialize(m_parentMeas);
            m_RfEnvelopeTextResult.Initialize(m_parentMeas);

            // Runs last so the data dictionary is read after the result controls are initialized.
            InitializeDataObjects();
		}


		/// Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PvTRfEnvelopeView));
			_topView = new Agilent.SA.Application.Controls.ResultControl();
			_bottomView = new Agilent.SA.Application.Controls.ResultControl();
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();

			// 
			//_dockingManager
			// 
			this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));

			// 
			//_dockingManager.Controls
			// 
			this._dockingManager.SetDockLabel(this._topView, "_topView");
			this._dockingManager.SetDockLabel(this._bottomView, "_bottomView");

			// 
			//_topView
			// 
			this._topView.Caption = "";
			this._topView.DefaultGraph = null;
			this._topView.DefaultMetrics = null;
			this._topView.DesiredSize = new System.Drawing.Size(120, 232);
			_dockingManager.SetEnableDocking(this._topView, true);
			this._topView.Location = new System.Drawing.Point(1, 21);
			this._topView.Name = "_topView";
			this._topView.NextWindowOrder = 1;
			this._topView.ResultName = "_topView";
			this._topView.Size = new System.Drawing.Size(894, 373);
			this._topView.TabIndex = 0;
			// 
			//_bottomView
			// 
			this._bottomView.Caption = "";
			this._bottomView.DefaultGraph = null;
			this._bottomView.DefaultMetrics = null;
			this._bottomView.DesiredSize = new System.Drawing.Size(120, 232);
			_dockingManager.SetEnableDocking(this._bottomView, true);
			this._bottomView.Location = new System.Drawing.Point(1, 21);
			this._bottomView.Name = "_bottomView";
			this._bottomView.NextWindowOrder = 2;
			this._bottomView.ResultName = "_bottomView";
			this._bottomView.Size = new System.Drawing.Size(894, 211);
			this._bottomView.TabIndex = 1;
			// 
			// PvTRfEnvelopeView
			// 
			this.Name = "PvTRfEnvelopeView";
			this.Size = new System.Drawing.Size(896, 632);

			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

		}
		#endregion

		#region Member Vars
		PvTRfEnvelopeGraphControl       m_RfEnvelopeTraceResult;
        PvTNumericResultControl         m_RfEnvelopeTextResult = null;

		protected Control			_topResult, _bottomResult;
        ///////////////////////////////////////////////////////////////////////////
        // member variables
        ///////////////////////////////////////////////////////////////////////////
        private WlanPvTMeasurement m_parentMeas = null;
        private IDataDictionary m_data = null;      // data dictionary
        #endregion
        #region initialization
        void InitializeDataObjects()
		{
            IDataContainer dataMeas = m_parentMeas;
			m_data = dataMeas.DataDictionary;
		}

		private void AddControls(EventConnectionManager eventConnectionMgr)
		{
			// Instantiate the RfEnvelope graph control
			m_RfEnvelopeTraceResult = new PvTRfEnvelopeGraphControl(m_parentMeas, eventConnectionMgr);
			m_RfEnvelopeTextResult = new PvTNumericResultControl(eventConnectionMgr);
			
			SuspendLayout();

			_topResult = m_RfEnvelopeTraceResult;

			// Clear all attached control objects from the _topView
			_topView.Clear();
			_topResult.Dock = DockStyle.Fill;
			_topView.Controls.Add(_topResult);
			ResumeLayout();

			// Only a ResultControl exposes DefaultGraph; the window keeps its null default
			// otherwise.
			ResultControl resControl = _topResult as ResultControl;
			if (resControl != null)  // if it exists, change it
				_topView.DefaultGraph = resControl.DefaultGraph;

			SuspendLayout();

			// Create the result controls used in the window.
			_bottomResult = m_RfEnvelopeTextResult;

			// Clear all attached control objects from the _bottomView
			_bottomView.Clear();
			_bottomResult.Dock = DockStyle.Fill;
			_bottomView.Controls.Add(_bottomResult);
			ResumeLayout();

			// Same rule for the bottom window: DefaultMetrics is copied only when the numeric
			// control is a ResultControl.
			resControl = _bottomResult as ResultControl;
			if (resControl != null)  // if it exists, change it
				_bottomView.DefaultMetrics = resControl.DefaultMetrics;

            
        }
		#endregion

		#region Public Methods
		/// <summary>
		/// This method gets called when a result is computed. Use it to update the result values 
		/// displayed by the your result controls, which can be a graph or any other control type 
		/// derived from System.Windows.Forms.Control.
		/// Call UpdateResults for all the controls used in the window
		/// </summary>
		public void UpdateResults()
		{
			m_RfEnvelopeTraceResult.UpdateResults();
			m_RfEnvelopeTextResult.UpdateResults();
		}

        // Update the markers on only graph controls
        public void UpdateMarkers()
        {
            m_RfEnvelopeTraceResult.UpdateMarkers();

        }

		public void ReleaseResources()
		{
            // Only the graph control holds resources released here; the numeric control is left to
            // Dispose.
            m_RfEnvelopeTraceResult.ReleaseResources();
        }

		/// <summary>
		/// Override to raise the window focus changed event.
		/// </summary>
		protected override void DoNextWindow()
		{
			base.DoNextWindow();

			// Raise the window changed event.
			if( WindowFocusChanged != null )
				WindowFocusChanged(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Event that is raised when the focus moves to another control. 
        /// </summary>
        public event System.EventHandler WindowFocusChanged;
        #endregion
        #region Property Accessors
        /// <summary>
        /// Throws if called on an instance made by the parameterless constructor, since the
        /// controls are only created by AddControls.
        /// </summary>
        public PvTRFEnvelopeGraphWlan       RfEnvelopeGraph   { get { return m_RfEnvelopeTraceResult.RfEnvelopeTraceGraph;   } }
        public PvTNumericResultDisplayWlan  PvTNumericResultWindow   { get { return m_RfEnvelopeTextResult.PvTNumericResultWindow;   } }

        #endregion
    }
}
