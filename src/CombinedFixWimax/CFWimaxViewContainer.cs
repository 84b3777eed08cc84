using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CombinedFixWimax
{
	/// <summary>
	/// Summary description for CFWimaxViewContainer.
	/// </summary>
	[DesignerCategory("")]
	public class CFWimaxViewContainer : MeasurementViewContainer
	{
		/// <summary>
		/// Help context ids for the blank panels below; none of them is assigned in this class, so
		/// each keeps its default of zero unless set elsewhere.
		/// </summary>
		int m_helpContext_BW;
		int m_helpContext_FreqChannel;
		int m_helpContext_Marker;
		int m_helpContext_MarkerFunction;
		int m_helpContext_MarkerTo;
		int m_helpContext_MeasSetup;
		int m_helpContext_PeakSearch;
		int m_helpContext_TraceDetector;
		int m_helpContext_SweepControl;

		private Container components;
		private CombinedFixWimaxMeasurement m_ParentMeas;
		private IDataDictionary m_data;
		private CFWimaxMeasBar m_measBar;

		private SAMManager m_manager;
		private IEnumParameter m_viewSwitch;
		private IBooleanParameter m_enforceAtten;
		private IBooleanParameter m_intPreampOnOff;
		private IEnumParameter m_intPreampBand;
		private IBooleanParameter m_isPausing;

		private CFWimaxRfEnvelopeView m_RfEnvelopeView;
		private CFWimaxPowerView m_CFWimaxPowerView;
		private SAMResultView m_resultView;
		private SAMParameterView m_parameterView;
		private AdvancedTableEditorView m_parameterEditorView;

		#region .ctor

		/// <summary>
		/// The measurement bar reads the dictionary, so the data objects come first; the soft
		/// panels are made before the views.
		/// </summary>
		public CFWimaxViewContainer(IMeasurement theMeas, IApplicationView parentView)
			: base(theMeas, parentView)
		{
			m_ParentMeas = (CombinedFixWimaxMeasurement)theMeas;
			m_data = m_ParentMeas.DataDictionary;
			m_manager = m_ParentMeas.SAMManager;
			InitializeDataObjects();
			EventConnectionManager.Add(m_data.SafeGet<IIntParameter>(SAMParameterNameString.SelectedRowNum), SelectedRowNum_ValueChanged);

			m_measBar = new CFWimaxMeasBar(m_ParentMeas, false, false, true);
			this.Controls.Add(m_measBar);
			MeasurementBar = m_measBar;
			UpdateAssociations();
			m_measBar.InitializeValueChangedEvents(this.EventConnectionManager);

			SetupHelpContext();
			InitializeDisplayContext();
			CreateSoftPanels();
			CreateViews();
		}

		#endregion

		#region dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (null != components)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region ObjectCreation

		private void InitializeDataObjects()
		{
			// SafeGet's result is cast directly, so a stored object of another type throws
			// InvalidCastException here.
			m_viewSwitch = (IEnumParameter)m_data.SafeGet("View Selection");
			// The handler is registered for both value changes and touches, so re-selecting the
			// current view still re-runs SwitchView.
			this.EventConnectionManager.Add(m_viewSwitch, ViewSwitch_ValueChanged);
			this.EventConnectionManager.AddToDataTouched(m_viewSwitch, ViewSwitch_ValueChanged);
			m_isPausing = (IBooleanParameter)m_data.SafeGet("m_isPausing");

			m_enforceAtten = (IBooleanParameter)m_data.SafeGet("_EnforceAutoAtten");

			// Internal Preamp
			m_intPreampOnOff = (IBooleanParameter)m_data.SafeGet("Internal Preamp");
			m_intPreampBand = (IEnumParameter)m_data.SafeGet("Internal Preamp Band");
		}

		private void SetupHelpContext()
		{
		}

		#endregion

		#region ManageViews

		/// <summary>
		/// Initializes the display context strings
		/// </summary>
		private void InitializeDisplayContext()
		{
		}
        #endregion

        #region Panel Office
        private void CreateSoftPanels()
        {
            // Both the default panel and the View/Display key use the same display panel info,
            // with this container as its argument.
            base.DefaultPanel = new SoftPanelActivationInfo(typeof(CFixWimaxViewDisplayPanelInfo), new object[] { this }, 1);
        }
        #endregion

        /// <summary>
        /// Views are created once and added in a fixed order, and the result view is shown first.
        /// The key, knob and draw handlers compare against these fields, so those handlers must not
        /// run before this method does.
        /// </summary>
        private void CreateViews()
        {
            m_resultView = new SAMResultView(m_manager);
            m_resultView.ViewName = "Result View";
            m_resultView.Dock = DockStyle.Fill;
            AddView(m_resultView);

            m_RfEnvelopeView = new CFWimaxRfEnvelopeView(m_data);
            m_RfEnvelopeView.ViewName = "RF Envelope";
            m_RfEnvelopeView.Dock = DockStyle.Fill;
            AddView(m_RfEnvelopeView);

            m_parameterEditorView = new AdvancedTableEditorView(m_ParentMeas);
            m_parameterEditorView.ViewName = "Parameter Editor View";
            m_parameterEditorView.Dock = DockStyle.Fill;
            AddView(m_parameterEditorView);

            m_parameterView = new SAMParameterView(m_ParentMeas);
            m_parameterView.ViewName = "Parameter View";
            m_parameterView.Dock = DockStyle.Fill;
            AddView(m_parameterView);

            m_CFWimaxPowerView = new CFWimaxPowerView(m_data);
            m_CFWimaxPowerView.ViewName = "Power View";
            m_CFWimaxPowerView.Dock = DockStyle.Fill;
            AddView(m_CFWimaxPowerView);
            
            ActiveView(m_resultView);
        }

        #region StochasticKeyHandling

        /// <summary>
        /// Process Up Key to change control function which is base class 
        /// control only.
        /// </summary>
        protected override void ProcessUpKey()
        {
            // In the result and parameter views, Up scrolls the table one line back. Every other
            // view keeps the base behaviour.
            if (CurrentView == m_resultView)
            {
                m_resultView.ResultControl.ScrollLine(-1);
            }
            else if (CurrentView == m_parameterView)
            {
                m_parameterView.ResultControl.ScrollLine(-1);
            }
            else
                base.ProcessUpKey();
        }
        /// <summary>
        /// Process Down Key to change control function which is base class 
        /// control only.
        /// </summary>
        protected override void ProcessDownKey()
        {
            if (CurrentView == m_resultView)
            {
                m_resultView.ResultControl.ScrollLine(1);
            }
            else if (CurrentView == m_parameterView)
            {
                m_parameterView.ResultControl.ScrollLine(1);
            }
            else
                base.ProcessDownKey();
        }
        /// <summary>
        /// Process Right Key to change control function which is base class 
        /// control only.
        /// </summary>
        protected override void ProcessRightKey()
        {
            // Only the result view treats Right as a scroll forward. The parameter view leaves
            // Left and Right to the base class.
            if (CurrentView == m_resultView)
            {
                m_resultView.ResultControl.ScrollLine(1);
            }
            else
                base.ProcessRightKey();
        }
        /// <summary>
        /// Process Left Key to change control function which is base class 
        /// control only.
        /// </summary>
        protected override void ProcessLeftKey()
        {
            if (CurrentView == m_resultView)
            {
                m_resultView.ResultControl.ScrollLine(-1);
            }
            else
                base.ProcessLeftKey();
        }
        /// <summary>
        /// Invoke function so we can deal with RPG in a different thread.
        /// All of parent class control passes through function DoRpg of
        /// GlobalKeyAcceleratorDispatcher class will  be invoked is this 
        /// method.
        /// /// </summary>
        /// <param name="rpgCount">The conut of  RPG has changed</param>
        public override void DoRpg(int rpgCount)
        {
            // Knob events are marshalled onto the UI thread before any view is touched.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                if (CurrentView == m_resultView)
                {
                    // The result table moves one line per two knob counts, rounded toward negative
                    // infinity. For example, 3 gives 1 and -3 gives -2, so one count forward does
                    // nothing, while one count back scrolls a line.
                    m_resultView.ResultControl.ScrollLine((int)Math.Floor(rpgCount / 2.0));
                }
                else if (CurrentView == m_parameterView)
                {
                    base.DoRpg(rpgCount);
                }
                else
                {
                    base.DoRpg(rpgCount);
                }
            }));
        }
        /// <summary>
        /// Invoke function so we can deal with the Mouse wheel. this function corresponds to
        /// MouseWheelDispatcher class and WM_MOUSEWHEEL message.
        /// If parent class control, which is base class in control hierarchy, is needed, 
        /// must invoke parent class function like this.
        /// </summary>
        public override void DoMouseWheel(MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }
        #endregion

        #region Panel Office
        protected override void ProcessNextMarkerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                SoftpanelResources.MarkerTo, m_helpContext_MarkerTo));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                SoftpanelResources.MarkerFunction, m_helpContext_MarkerFunction));
        }

        protected override void ProcessMarkerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                "Marker", m_helpContext_Marker));
        }

        protected override void ProcessPeakSearchKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                SoftpanelResources.PeakSearch, m_helpContext_PeakSearch));
        }

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
               "Freq Channel", m_helpContext_FreqChannel));
        }

        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                SoftpanelResources.MeasSetup, m_helpContext_MeasSetup));
        }

        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                SoftpanelResources.SweepControl, m_helpContext_SweepControl));
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                SoftpanelResources.TraceDetector, m_helpContext_TraceDetector));
        }

        /// <summary>
        /// After the base class moves focus to the next window, the amplitude keys are shown again
        /// if the Y-scale panel is open.
        /// </summary>
        protected override void ProcessNextWindowKey()
        {
            base.ProcessNextWindowKey();
            UpdateXorYScalePanel();
        }
        private void UpdateXorYScalePanel()
        {
            SoftPanelInfo currentPanelInfo = PanelBase.GetCurrentInformation();
            if (currentPanelInfo is RFEnvAmpYScalePanelInfo)
            {
                RFEnvAmpYScalePanelInfo xPanelInfo = currentPanelInfo as RFEnvAmpYScalePanelInfo;

                DoHKEYAmplitude(xPanelInfo);
            }
        }
        /// <summary>
        /// This help context is a fixed number, while the other keys use fields.
        /// </summary>
        protected override void ProcessSourceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                "Source", 3551));
        }

        protected override void ProcessSpanKey()
        {
            // Span and Amplitude open their real menus only when the view selection is the RF
            // envelope. Every other view gets a blank panel.
            if (ActiveViewIsRfEnvelope())
                PanelBase.SetContext(new SoftPanelActivationInfo(new RfEnvXScaleInfo(m_data)));
            else
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                    SoftpanelResources.Span, 31569));
        }

        protected override void ProcessAmplitudeKey()
        {
            if (ActiveViewIsRfEnvelope())
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RFEnvAmpYScalePanelInfo), this, ActiveViewIsRfEnvelope()));
            else
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                    SoftpanelResources.AmplitudeYScale, 31551));
        }

        protected override void ProcessBWKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
               SoftpanelResources.BandWidth, m_helpContext_BW));
        }

        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CFixWimaxViewDisplayPanelInfo), new object[] { this }, 1));
        }

        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(
                 typeof(TriggerPanelInfoEx), m_data, true, true, true));
        }

        private bool ActiveViewIsRfEnvelope()
        {
            bool retValue = false;

            // The check reads the selection parameter rather than CurrentView, so it follows the
            // requested view even before the queued switch has run.
            if ((ViewSelect)m_viewSwitch.Value == ViewSelect.RFSpectrumEnvelopeView)
                retValue = true;

            return retValue;
        }

        /// <summary>
        /// A null panel is ignored.
        /// </summary>
        internal void DoHKEYAmplitude(RFEnvAmpYScalePanelInfo yScalePanelInfo)
        {
            if (yScalePanelInfo != null)
            {
                yScalePanelInfo.RefValue.Visible = true;
                yScalePanelInfo.ScalePerDiv.Visible = true;
                yScalePanelInfo.RefPosition.Visible = true;
                yScalePanelInfo.AutoScaling.Visible = true;
            }
        }

        internal void DoHKEYSpan(RfEnvXScaleInfo xScalePanelInfo)
        {
        }
        #endregion

        #region ChildView

        private delegate void VoidProcessDelegate();

        /// <summary>
        /// Switches the active view when the view selection changes
        /// </summary>
        private void ViewSwitch_ValueChanged(object sender, EventArgs e)
        {
            // Parameter events can arrive off the UI thread, so the switch is queued onto it.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                SwitchView();
            }));
        }

        private void SwitchView()
        {
            ViewSelect viewSelect = (ViewSelect)m_viewSwitch.Value;

            switch (viewSelect)
            {
                case ViewSelect.ResultView:
                    this.ActiveView(m_resultView);
                    break;
                case ViewSelect.RFSpectrumEnvelopeView:
                    this.ActiveView(m_RfEnvelopeView);
                    break;
                // The parameter-editor selection shows m_parameterView, not m_parameterEditorView.
                // It also opens the soft panel for the selected row.
                case ViewSelect.ParameterEditorView:
                {
                    this.ActiveView(m_parameterView);

                    IIntParameter selectNum = m_data.SafeGet<IIntParameter>(SAMParameterNameString.SelectedRowNum);
                    // SelectedRowNum counts from 1, and the table is indexed from 0. For example,
                    // row 1 maps to index 0.
                    object rowInfo = m_manager.ScpiCommandTable.GetByIndex(selectNum.Value - 1);
                    object rowKey = m_manager.ScpiCommandTable.GetKey(selectNum.Value - 1);
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SAMParamViewSoftPanel), m_data, rowInfo, rowKey));
                }
                    break;
            }
        }

        /// <summary>
        /// This methos is called in order to display results. Using the basic
        /// concpet of one object can only be manipulated on one thread in Window,
        /// one real-time thread that updates results will freeze the graph and
        /// user control update. Solution for this is to sync UI with Measrement
        /// object (Inside measurement). This is actually the first step to solve
        /// the update delay issue. In addition, the button or another UI state
        /// may need an update notification. This is a second step.
        /// 
        /// And this method is aimed at the drawing of of results.
        /// </summary>
        protected override void DrawResults()
        {
            // The first step is to sync the UI update with the measurement's real-time proc
            // From that, don't need a sync from Measurement object.
            lock (m_ParentMeas.SyncRoot)
            {
                ViewSelect viewSelect;

                // Before InitializeDataObjects has run there is no selection, so nothing is drawn.
                if (null != m_viewSwitch)
                {
                    // disply the view active now
                    viewSelect = (ViewSelect)m_viewSwitch.Value;
                }
                else
                    return;

                // For a partial result data, a extra update is needed,
                // Since the GetStatusForUpdate retrives atomic reading,
                // It's easy to just call GetStatusForUpdate to see if
                // there are some partial updates.
                bool isPartResult = m_ParentMeas.GetStatusForUpdate();

                if (isPartResult) // Got partial result
                {
                    switch (viewSelect)
                    {
                        case ViewSelect.ResultView:
                            m_resultView.ResultControl.DrawResults();
                            break;
                        case ViewSelect.RFSpectrumEnvelopeView:
                            m_RfEnvelopeView.UpdateResults();
                            break;
                        case ViewSelect.ParameterEditorView:
                            m_parameterView.ResultControl.DrawValues();
                            break;
                    }
                }

                // The result table refreshes on every draw, even when no partial result has come
                // in.
                if (viewSelect == ViewSelect.ResultView)
                    m_resultView.ResultControl.UpdateTable();
            }
        }

        #endregion ChildView

        /// <summary>
        /// Toggle this value to make measurement bar invisible
        /// </summary>
        public override bool MeasBarVisible
        {
            set
            {
                base.MeasBarVisible = value;
            }
        }

        public override bool ScreenAnnotationVisible
        {
            set
            {
                base.ScreenAnnotationVisible = value;
            }
        }

        public override bool TraceAnnotationVisible
        {
            set
            {
                base.TraceAnnotationVisible = value;
            }
        }


        private void SelectedRowNum_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                // The row panel is rebuilt only while it is the active context. It is cleared
                // first, together with the selected active function, and then opened again for the
                // new row.
                if (PanelBase.CurrentContextInfo is SAMParamViewSoftPanel)
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankKeyInfo), null));
                    ActiveFunction.SelectedObject = null;
                    
                    IIntParameter selectNum = m_data.SafeGet<IIntParameter>(SAMParameterNameString.SelectedRowNum);
                    object rowInfo = m_manager.ScpiCommandTable.GetByIndex(selectNum.Value - 1);
                    object rowKey = m_manager.ScpiCommandTable.GetKey(selectNum.Value - 1);
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SAMParamViewSoftPanel), m_data, rowInfo, rowKey));
                }
            }));
        }

        /// <summary>
        /// The RF envelope and power views take resources only while the container is visible and
        /// release them when it is hidden. The base handler is called first.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                this.PrepareResources();
            }
            else
            {
                this.ReleaseResources();
            }
        }

        private void ReleaseResources()
        {
            this.m_RfEnvelopeView.ReleaseResources();
            this.m_CFWimaxPowerView.ReleaseResources();
        }

        private void PrepareResources()
        {
            this.m_RfEnvelopeView.PrepareResources();
            this.m_CFWimaxPowerView.PrepareResources();
        }
    }

}
