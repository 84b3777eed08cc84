/*
	This is a controller class for the MonitorSpecView, and can be considered the "C" in "MVC".
	
	NOTE: All routines should return as quikly as possible. Any code that will take a long time to execute should
	be placed in a separate thread in order to not cause blocking of the Windows message queue.
*/
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.Instrument;
using Agilent.SA.Utils;
using Agilent.SA.Dsp;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.NativeMemory;
using Agilent.Sa.Utilities;
using Xsa.Measurement.Core;
using Xsa.Presentation.DrawEngineBase;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.Measurement.MonitorSpectrum;
using Xsa.Common.ObjectModel;
using Agilent.SA.GpsaEngine;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    /// <summary>
    /// Summary description for MonitorSpecViewContainer.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")] //Don't list in Toolbox
    public class MonitorSpecViewContainer : MeasurementViewContainer
    {
		#region Protected Member Variables
        //Protected Member Variables
        protected MonitorSpecMeasurement m_monitorSpecMeas = null;
        /// <summary>
        /// The measurement's data dictionary, set in the constructor and read by the key handlers
        /// to build panel arguments.
        /// </summary>
        protected IDataDictionary m_data;
		protected MonitorSpecMarkerUIHandler m_markerHandler = null;
        protected CommonMeasBar m_measBar;
        protected IIntParameter m_selectedTraceParam;
        private System.ComponentModel.Container components = null;

		#endregion

		#region Public methods
		/// <summary>
		/// Parameterless constructor for the forms designer. It leaves the measurement and data
		/// fields null, and the layout and key handlers depend on those fields.
		/// </summary>
		public MonitorSpecViewContainer()
		{
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
		}
        #endregion

        /// <summary>
        /// Order matters here. InitializeComponent creates m_measBar through CreateMeasurementBar
        /// before the bar is handed to MeasurementBar. GateView must be fetched before AddDisplays
        /// and UpdateLayout read it. The marker handler is built only after the display controls
        /// exist.
        /// </summary>
        public MonitorSpecViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            m_monitorSpecMeas = (MonitorSpecMeasurement)theMeas;
            this.InitializeComponent();
            this.MeasurementBar = m_measBar;
            UpdateAssociations();
            m_data = ((IDataContainer)m_monitorSpecMeas).DataDictionary;
			GateView = m_monitorSpecMeas.DataDictionary.SafeGet<IBooleanParameter>("GateView");
			EventConnectionManager.Add(GateView, OnGateViewChanged);
			// Calling the handler directly queues a layout pass for the gate state that holds at
			// construction time, not only after a later change.
			OnGateViewChanged(this, null);
            UseSplitterLayout();
			
            AddDisplays();

            UpdateLayout();
            m_markerHandler = new MonitorSpecMarkerUIHandler(m_data, this, m_monitorSpecMeas.MarkerDataHandler);
            CreateSoftPanels();
            this.SetHelpID();
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
            m_measBar.AddGateState(EventConnectionManager);
            TerminationProvider = new SOAppsTerminationProvider(m_data);
            // The frequency panel is told whether the dictionary has "Center Frequency Step" and
            // "Frequency Offset" entries.
            DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo), Measurement, ((IDataContainer)Measurement).DataDictionary.Contains("Center Frequency Step"), ((IDataContainer)Measurement).DataDictionary.Contains("Frequency Offset"));
            m_selectedTraceParam = m_data.SafeGet<IIntParameter>(NameStrings.SelectedTrace);
            IsDynamic = true;

		}
		#region Protected methods
		/// <summary>
		/// Subclasses override this to add panels; the base version only turns on automatic
		/// soft-panel control.
		/// </summary>
		protected virtual void CreateSoftPanels()
		{
            SetSoftPanelAutoControl(true);
		}

        protected virtual void DisposePanels()
        {
        }
        /// <summary>
        /// Sets the help ID.
        /// </summary>
        protected virtual void SetHelpID()
        {
        }

        /// <summary>
        /// Adds the Diaplay results
        /// </summary>
        protected virtual void AddDisplays()
        {
			GateResultControl = new CommonGateResultControl(m_monitorSpecMeas.DataDictionary);
            GateResultControl.Name = GateResultControl.ResultName = "GateResultControl";
			SpectrumResultControl = new SpectrumResultControl(m_monitorSpecMeas);
            SpectrumResultControl.Name = SpectrumResultControl.ResultName = "SpectrumResultControl";
        }

        /// <summary>
        /// Updates the Diaplay layout
        /// </summary>
        protected virtual void UpdateLayout()
        {
            // Each layout is built once and afterwards found by name. The displays list is filled
            // only when a layout is created, so later calls just switch between layouts. With
            // gating on, the gate result comes first and the spectrum second in a split layout;
            // with gating off, the spectrum is shown alone.
            List<Control> displays = new List<Control>();

            if (GateView.Value)
            {
                if (!FindLayout("MonGateLayout"))
                {
                    displays.Add(GateResultControl);
                    displays.Add(SpectrumResultControl);
                    AddLayout("MonGateLayout", LayoutType.Split, displays);
                }
                ActiveLayout("MonGateLayout", 2);
            }
            else
            {
                if (!FindLayout("MonNoGateLayout"))
                {
                    displays.Add(SpectrumResultControl);
                    AddLayout("MonNoGateLayout", LayoutType.Single, displays);
                }
                ActiveLayout("MonNoGateLayout");
            }
            SetSize();
        }
        /// <summary>
        /// GateView is fetched again from the dictionary before sizing. With gating on, the
        /// spectrum gets 62% of the height, truncated, and the gate result gets the rest. For the
        /// 585-pixel design height, gateHeight = (int)362.7 = 362, so the spectrum is 362 high and
        /// the gate result 223. The null checks skip any control that is null, such as one cleared
        /// by Dispose.
        /// </summary>
        protected override void SetSize()
        {
            int width = ViewClientSize.Width;
            int height = ViewClientSize.Height;
            int gateHeight = (int)(height * 0.62);
			GateView = m_monitorSpecMeas.DataDictionary.SafeGet<IBooleanParameter>("GateView");
			
            if (GateView.Value)
            {
                if (GateResultControl != null)
                {
					GateResultControl.DesiredSize = new Size(width, height - gateHeight);
                }
                if (SpectrumResultControl != null)
                {
                    SpectrumResultControl.DesiredSize = new Size(width, gateHeight);
                }
            }
            else
            {
                if (SpectrumResultControl != null)
                {
                    SpectrumResultControl.DesiredSize = new Size(width, height);
                }
            }
            SizeLayout();
        }

        /// <summary>
        /// Called when the view is hidden; only the spectrum control's resources are released here.
        /// </summary>
        public void ReleaseResources()
        {
            SpectrumResultControl.ReleaseResources();
        }

        #endregion
        

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
                // The marker handler's events are disconnected before its panels are disposed, and
                // the field is nulled so the handler is not used again.
                if (m_markerHandler != null)
                {
                    m_markerHandler.DisconnectEvents();
                    m_markerHandler.DisposePanels();
                    m_markerHandler = null;
                }
                DisposePanels();
				if (m_measBar != null)
				{
					// The bar's active function is cleared before the bar itself is disposed.
					m_measBar.ActiveFunction.SelectedObject = null;
					m_measBar.Dispose();
				}
				// The result controls are nulled after disposal, so the null checks in SetSize
				// skip them.
				if (SpectrumResultControl != null)
				{
					SpectrumResultControl.Dispose();
					SpectrumResultControl = null;
				}
				if (GateResultControl != null)
				{
					GateResultControl.Dispose();
					GateResultControl = null;
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            CreateMeasurementBar();

            // 
            // MonitorSpecViewContainer
            // 
            this.SuspendLayout();
            this.Name = "MonitorSpecViewContainer";
            this.Size = new System.Drawing.Size(687, 585);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Virtual so subclasses can supply their own bar. It runs inside InitializeComponent,
        /// before the constructor assigns MeasurementBar.
        /// </summary>
        protected virtual void CreateMeasurementBar()
        {
            m_measBar = new CommonMeasBar(Measurement, false, true, true);
            this.Controls.Add(m_measBar);
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
        }


        /// <summary>
        /// Handle the VisibleChanged Event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            //Release specGraph resources when this pane is getting changing to invisible.
            if (!Visible)
            {
                ReleaseResources();
            }            
         }

		protected override void ProcessFrequencyKey()
		{
			// Built with the same two dictionary checks as DefaultPanel in the constructor.
			object[] activationArgs = {Measurement, ((IDataContainer)Measurement).DataDictionary.Contains("Center Frequency Step"), ((IDataContainer)Measurement).DataDictionary.Contains("Frequency Offset")};
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo), activationArgs));
		}

        protected override void ProcessAmplitudeKey()
        {
            object[] activationArgs = { this };
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MonSpecAmpYScalePanelInfo), activationArgs));
        }

		protected override void ProcessBWKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BwPanelInfo)));
		}

		protected override void ProcessMarkerKey()
		{
			m_markerHandler.MarkerHKeyPressed();
		}

		protected override void ProcessMarkerFunctionKey()
		{
			m_markerHandler.MarkerFunctionHKeyPressed();
		}

		protected override void ProcessMeasSetupKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), m_data, Measurement));
		}

		protected override void ProcessSpanKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SpanXScalePanelInfo), m_data, Measurement as MonitorSpecMeasurement));
		}

        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SweepControlPanelInfo)));
        }
        

		protected override void ProcessTraceKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetRootPanelInfo), m_data, Measurement));
		}

		protected override void ProcessTriggerKey()
		{
			object defaultValue = m_data.SafeGet<IEnumParameter>("TriggerSource").DefaultValue;
			// The last argument is true only when the trigger source parameter's default value is
			// Pulse, whatever the current source is.
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), true, defaultValue.Equals(TriggerSource.Pulse)));
		}

		protected override void ProcessPeakSearchKey()
		{
			// The blank Peak Search panel is shown first, then the base handling runs, and finally
			// the marker handler is told of the key press.
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.PeakSearch, 18065));
			base.ProcessPeakSearchKey();
			m_markerHandler.PeakSearchHKeyPressed();
		}

		protected override void ProcessNextMarkerKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerTo, 18066));
		}

		protected override void ProcessInputOutputKey()
		{
			KeyState ampCorrEnable = KeyState.Disabled;
			// The amplitude correction key is enabled only when the measurement configuration
			// reports ampcor support. The two trailing key states are always Disabled.
			IMeasConfig measConfig = m_data.SafeGet<IMeasConfig>("MeasConfig");

			// if ampcor is supported, enabled key will appear
			if (measConfig.SupportAmpcor)
				ampCorrEnable = KeyState.Enabled;

			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, ampCorrEnable, null, null, KeyState.Disabled, KeyState.Disabled));
		}

		protected override void ProcessViewDisplayKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanelInfo), this, new int[]{18010}));
		}

        private void MeasPresetButton_Click(object sender, EventArgs e)
        {
            m_monitorSpecMeas.Preset();
        }
        /// <summary>
        /// Runs under the measurement's SyncRoot lock so the results cannot change during a draw.
        /// ResultsUpdated is cleared only after UpdateView, so each new result set is drawn once.
        /// Markers are refreshed on every call, even when no new results arrived.
        /// </summary>
        protected override void DrawResults()
		{
			lock (m_monitorSpecMeas.SyncRoot)
			{
				if (m_monitorSpecMeas.ResultsUpdated)
				{
					UpdateView();
					m_monitorSpecMeas.ResultsUpdated = false;
				}
				UpdateMarkerHandlers();
			}
        }

        /// <summary>
        /// The gate graph takes data only when gating is on and the zero-span holder has a trace.
        /// Its second trace shows the unseen trace when EnableUnseenTrace is set and is switched
        /// off otherwise. The spectrum control is updated every time, and the gate graph is redrawn
        /// only in gate view.
        /// </summary>
        public void UpdateView()
		{
			if(GateView.Value == true)
			{
				if(m_monitorSpecMeas.ZeroSpanTraceHolder.Trace != null)
				{
					GateResultControl.m_gateGraph.SweepTime = m_monitorSpecMeas.ZeroSpanTraceHolder.SweepTime;
					GateResultControl.m_gateGraph.SelectedTraceData.Update(m_monitorSpecMeas.ZeroSpanTraceHolder.TraceIndex,
																m_monitorSpecMeas.ZeroSpanTraceHolder.Trace,
																m_monitorSpecMeas.ZeroSpanTraceHolder.DataAmount, 
																m_monitorSpecMeas.ZeroSpanTraceHolder.NumberOfValidPoints);
					if (m_monitorSpecMeas.ZeroSpanTraceHolder.EnableUnseenTrace)
					{
						GateResultControl.m_gateGraph.Traces[1].On = true;
						// The unseen trace passes DataAmount as both the data amount and the valid
						// point count.
						GateResultControl.m_gateGraph.Traces[1].Update(m_monitorSpecMeas.ZeroSpanTraceHolder.TraceIndex,
							m_monitorSpecMeas.ZeroSpanTraceHolder.UnseenTrace,
							m_monitorSpecMeas.ZeroSpanTraceHolder.DataAmount, 
							m_monitorSpecMeas.ZeroSpanTraceHolder.DataAmount);
					}
					else
					{
						GateResultControl.m_gateGraph.Traces[1].On = false;
					}
				}
			}
            SpectrumResultControl.UpdateView();
			if(GateView.Value == true)
			{
				GateResultControl.m_gateGraph.Refresh(RefreshType.Update);
				GateResultControl.m_gateGraph.Invalidate(false);
			}
        }

        protected void UpdateMarkerHandlers()
        {
            m_markerHandler.UpdateMarkers();
        }
        #endregion

        #region Handle Events
        /// <summary>
        /// SafeBeginInvoke runs UpdateLayout through the control's message queue, so a GateView
        /// change raised off the UI thread does not touch the layout directly.
        /// </summary>
        private void OnGateViewChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateLayout));
		}

        #endregion

        private SpectrumResultControl _spectrumResultControl;
        public SpectrumResultControl SpectrumResultControl
        {
            set { _spectrumResultControl = value; }
            get { return _spectrumResultControl; }
        }
		private IBooleanParameter _gateView = null;
		/// <summary>
		/// Reassigned in the constructor and again in SetSize from the "GateView" dictionary entry.
		/// </summary>
		public IBooleanParameter GateView
		{
			set {_gateView = value;}
			get {return _gateView;}
		}
		private CommonGateResultControl _gateResultControl;
		public CommonGateResultControl GateResultControl
		{
			set { _gateResultControl = value; }
			get { return _gateResultControl; }
		}
    }
}
