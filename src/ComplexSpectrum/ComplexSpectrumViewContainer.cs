/*
 * Hosts a complex spectrum measurement as a Windows Forms view that stacks a spectrum graph and an
 * IQ waveform graph in one splitter layout. It maps front-panel hard keys to soft panels and keeps
 * the marker display parameters in the measurement's data dictionary in step through change
 * handlers. The constructor's order of calls matters: the data dictionary is read first, then the
 * measurement bar is built, then parameters are fetched and events subscribed, then the soft
 * panels and finally the graphs and layout. A results-updated event only sets a pending flag, and
 * DrawResults redraws both graphs and the markers under the measurement's display lock, then
 * clears that flag. Switching the active graph window changes the Y scale type and reopens the
 * span or amplitude panel that fits the new window.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.Vsa.Data.Interop;
using Keysight.SA.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xsa.Measurement.Core;
using Xsa.Presentation.Common.Evm;
using Xsa.Presentation.Common.Spec;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
    /// <summary>
    /// An empty designer category stops Visual Studio from opening this class in the Forms
    /// designer.
    /// </summary>
    [DesignerCategory("")]
    public class ComplexSpectrumViewContainer : MeasurementViewContainer
    {
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Data dictionary of the parent measurement, from which every named parameter in this view
        /// is fetched.
        /// </summary>
        private IDataDictionary m_data = null;
        /// <summary>
        /// The constructor reads DataDictionary from this at once, so the measurement passed in
        /// must be a ComplexSpectrumMeas.
        /// </summary>
        private ComplexSpectrumMeas m_parentMeas;       //Measurement
        private CommonMeasBar m_measBar;

        /// <summary>
        /// Y unit termination provider, built in the constructor and handed to the base class as
        /// TerminationProvider.
        /// </summary>
        protected SOAppsTerminationProvider m_YUnitTermProvider;
        /// <summary>
        /// Help IDs for the frequency soft panel. InitializeHelpID must fill them before
        /// CreateSoftPanels and ProcessFrequencyKey pass them on.
        /// </summary>
        protected int[] m_freqPanelHelpID;

        private SpectrumGraphResult m_SpectrumResult;
        private IQWaveformGraphResult m_IQWaveformResult;

        /// <summary>
        /// Key under which the two-graph layout is registered. SetActiveView builds the layout only
        /// if FindLayout cannot find this key, so later calls reuse it.
        /// </summary>
        const string SPECTRUM_LAYOUT = "SpectrumLayout";

        /// <summary>
        /// Created and connected to the measurement in CreateMarkerUIAdaptor, and disconnected
        /// again in Dispose.
        /// </summary>
        private MarkerUIAdaptor m_markerUIAdaptor = null;
        private MarkerFunctionUtils _markerFuncUtils;

        private IEnumParameter m_ActiveWindow = null;
        /// <summary>
        /// Dirty flag shared between the results-updated handler, which sets it, and DrawResults,
        /// which clears it after redrawing.
        /// </summary>
        private IBooleanParameter m_PendingUpdateUI = null;

        /// <summary>
        /// m_data must be set before InitializeComponent because InitializeMeasurementBar reads IF
        /// gain parameters from it. InitializeHelpID must run before CreateSoftPanels, and the
        /// graphs are created last in SetActiveView.
        /// </summary>
        public ComplexSpectrumViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            m_parentMeas = theMeas as ComplexSpectrumMeas;
            m_data = m_parentMeas.DataDictionary;

            // This call is required by the Windows Form Designer.
            InitializeComponent();
            InitializeHelpID();

            // m_measBar exists at this point only because InitializeComponent has just called
            // CreateMeasurementBar.
            MeasurementBar = (MeasurementBar) m_measBar;
            UpdateAssociations();

            m_YUnitTermProvider = new SOAppsTerminationProvider(m_data);
            // The "Peak To Mean Ratio For Standard" amplitude case is limited to the dB-only
            // termination set.
            m_YUnitTermProvider.SpecialRelativeAmplitudeCases["Peak To Mean Ratio For Standard"] = SOAppsTerminationProvider.TermPosDbOnly;
            TerminationProvider = m_YUnitTermProvider;

            _markerFuncUtils = new MarkerFunctionUtils();

            // Establish data object and event connection manager
            InitializeDataObject();
            InitializeEventConnectionMgr();
            CreateSoftPanels();
   
            // Splitter layout mode is switched on before SetActiveView registers its
            // HorizontalSplitter layout.
            UseSplitterLayout();
            SetActiveView();
        }

        /// <summary>
        /// Besides the designer components, this undoes the ConnectEvents call made in
        /// CreateMarkerUIAdaptor, so the measurement no longer holds handlers on the adaptor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (m_markerUIAdaptor != null)
                {
                    m_markerUIAdaptor.DisconnectEvents(m_parentMeas);
                    m_markerUIAdaptor = null;
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            CreateMeasurementBar();
            this.SuspendLayout();
            // 
            // ComplexSpectrumViewContainer
            //
            Name = "ComplexSpectrumViewContainer";
            Size = new System.Drawing.Size(784, 536);
            this.ResumeLayout(false);
            InitializeMeasurementBar();
        }

        /// <summary>
        /// Virtual so a derived view can supply its own bar. It adds the bar to Controls before
        /// InitializeMeasurementBar wires its parameters.
        /// </summary>
        protected virtual void CreateMeasurementBar()
        {
            m_measBar = new CommonMeasBar(Measurement, false, false, false, false, false);
            Controls.Add(m_measBar);
        }

        /// <summary>
        /// Attaches the IF gain state and auto parameters, the phase noise option and value-changed
        /// events through the base EventConnectionManager.
        /// </summary>
        protected virtual void InitializeMeasurementBar()
        {
            IEnumParameter ifGainState = m_data.SafeGet<IEnumParameter>("SPEC_IFGainState");
            IBooleanParameter stateAuto = m_data.SafeGet<IBooleanParameter>("IFGainAuto");
            m_measBar.AddIFGainState(ifGainState, stateAuto, EventConnectionManager);
            m_measBar.AddPhaseNoiseOpt(EventConnectionManager);
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
        }

        protected virtual void InitializeHelpID()
        {
            // A single help ID is used for the frequency panel.
            m_freqPanelHelpID = new int[] { 5009 };
        }
        
        /// <summary>
        /// Fetches the active window and pending-update parameters once, so handlers and
        /// DrawResults do not look them up on every call.
        /// </summary>
        private void InitializeDataObject()
        {
            m_ActiveWindow = m_data.SafeGet<IEnumParameter>("SPEC_ActiveWindow");
            m_PendingUpdateUI = m_data.SafeGet<IBooleanParameter>("SPEC_PendingUpdateUI");
        }

        /// <summary>
        /// A single handler serves both the selected-marker index and each element of the marker
        /// mode array, because either change can alter which marker X display should be active.
        /// </summary>
        private void InitializeEventConnectionMgr()
        {
            EventHandler SelectedMarkerValueChangedEvent = new EventHandler(OnSelectedMarker_AfterValueChanged);
            IIntParameter selectedMarkerObj = m_data.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            EventConnectionManager.Add(selectedMarkerObj, SelectedMarkerValueChangedEvent);
            IEnumParameterArray markerModeObj = m_data.SafeGet<IEnumParameterArray>("SPEC_MarkerMode");
            foreach (IEnumParameter paraElem in markerModeObj)
            {
                EventConnectionManager.Add(paraElem, SelectedMarkerValueChangedEvent);
            }

            EventHandler markerXEvent = new EventHandler(OnMarkerXDisplay_AfterValueChanged);
            EventHandler bandSpanEvent = new EventHandler(OnBandSpan_AfterValueChanged);
            EventHandler bandLeftEvent = new EventHandler(OnBandLeftDisplay_AfterValueChanged);
            EventHandler bandRightEvent = new EventHandler(OnBandRightDisplay_AfterValueChanged);
            ITimeFreqParameterArray markerXDisplayObjs = m_data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValueDisplay");
            ITimeFreqParameterArray markerBandWidthObjs = m_data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandWidthDisplay");
            ITimeFreqParameterArray bandLeftDisplayObjs = m_data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandLeftDisplay");
            ITimeFreqParameterArray bandRightDisplayObjs = m_data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandRightDisplay");
            // The loop bound comes from the bandwidth display array, so the X, left and right
            // display arrays must have at least that many elements.
            for (int i = 0; i < markerBandWidthObjs.Size; ++i)
            {
                EventConnectionManager.Add(markerXDisplayObjs[i], markerXEvent);
                EventConnectionManager.Add(markerBandWidthObjs[i], bandSpanEvent);
                EventConnectionManager.Add(bandLeftDisplayObjs[i], bandLeftEvent);
                EventConnectionManager.Add(bandRightDisplayObjs[i], bandRightEvent);
            }

            // Results-updated changes only set the pending flag. Drawing waits until DrawResults.
            IBooleanParameter resultsUpdatedObj = m_data.SafeGet<IBooleanParameter>("SPEC_ResultsUpdated");
            EventConnectionManager.Add(resultsUpdatedObj, OnResultsUpdated_ValueChanged);
        }

        /// <summary>
        /// Makes the frequency panel the default, with the CF step option taken from the
        /// measurement configuration, and turns on automatic soft panel control.
        /// </summary>
        private void CreateSoftPanels()
        {
            IMeasConfig measCfg = m_data.SafeGet<IMeasConfig>("MeasConfig");
            DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo),
                m_data, measCfg.UseCFStep, false, m_freqPanelHelpID);
            InitializeSoftkeyButtonEvents();
            SetSoftPanelAutoControl(true);
        }

        private void InitializeSoftkeyButtonEvents()
        {
        }

        /// <summary>
        /// The combined IQ and spectrum window gets a linear Y scale and every other window a log
        /// scale. The window index is captured so that the panel reset posted afterwards uses the
        /// new window.
        /// </summary>
        private void OnSpectrumGraphView_ActiveResultWindowChanging(object sender, WindowEventArgs e)
        {
            int switchedActiveWindow = e.ActiveWindow;
            IEnumParameter yScaleParam = m_data.SafeGet<IEnumParameter>("Y Scale Type");
            if (yScaleParam != null)
            {
                if (switchedActiveWindow == (int)ComplexSpectrumGraphWindow.IQAndSpectrum)
                {
                    yScaleParam.Value = ScaleType.Linear;
                }
                else
                {
                    yScaleParam.Value = ScaleType.Log;
                }
            }

            MethodInvoker InputRangeDelegate = new MethodInvoker(delegate
                {
                    ResetPanelsBasedOnActiveWindow(switchedActiveWindow);
                });

            if (_resultsView != null)
            {
                // The panel reset is queued with BeginInvoke on the results view's thread. It is
                // skipped when no results view exists.
                ControlsHelper.SafeBeginInvoke(_resultsView, InputRangeDelegate);
            }
        }

        /// <summary>
        /// Opens the same frequency panel, with the same arguments, that CreateSoftPanels makes the
        /// default.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            IMeasConfig measCfg = m_data.SafeGet<IMeasConfig>("MeasConfig");
            PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(FreqPanelInfo),
                    m_data, measCfg.UseCFStep, false, m_freqPanelHelpID));
        }

        protected override void ProcessSpanKey()
        {
            DoHKEYSpan(SelectedWindow);
        }

        /// <summary>
        /// Chooses the IQ X-scale panel for the combined IQ and spectrum window and the span panel
        /// for any other window. ResetPanelsBasedOnActiveWindow reuses this choice.
        /// </summary>
        private void DoHKEYSpan(int activeWindow)
        {
            if (activeWindow == (int)ComplexSpectrumGraphWindow.IQAndSpectrum)
            {
                PanelBase.SetContext(
                    new SoftPanelActivationInfo(typeof(XScaleIQPanelInfo), m_parentMeas));
            }
            else
            {
                PanelBase.SetContext(
                    new SoftPanelActivationInfo(typeof(SpanPanelInfo), m_parentMeas));
            }
        }

        protected override void ProcessAmplitudeKey()
        {
            DoHKEYAmplitude(SelectedWindow);
        }

        /// <summary>
        /// Same window test as DoHKEYSpan, choosing between the IQ and spectrum amplitude Y-scale
        /// panels.
        /// </summary>
        private void DoHKEYAmplitude(int activeWindow)
        {
            if (activeWindow == (int)ComplexSpectrumGraphWindow.IQAndSpectrum)
            {
                PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(AmpYScalePanelInfoIQ), m_parentMeas));
            }
            else
            {
                PanelBase.SetContext(
                    new SoftPanelActivationInfo(typeof(AmpYScalePanelInfo), m_parentMeas));
            }
        }

        protected override void ProcessAutoCoupleKey()
        {
            base.ProcessAutoCoupleKey();
        }

        /// <summary>
        /// The source key does nothing in this view.
        /// </summary>
        protected override void ProcessSourceKey()
        { }

        protected override void ProcessTriggerKey()
        {
            base.ProcessTriggerKey();

            // The platform database must hold a bool under "LOCanSweep", as the unboxing cast
            // requires.
            Hashtable pdb = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            bool PDBCanSweep = (bool)pdb["LOCanSweep"];
            if (!PDBCanSweep)
            {
                // When the LO cannot sweep, the trigger panel is opened with two extra flags.
                // Otherwise it returns early so the plain trigger panel below is not also opened.
                PanelBase.SetContext(
                    new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), DataDictionary, true, false, true));
                return;
            }

            PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), m_data, true));
        }

        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(SweepControlPanelInfo), m_parentMeas));
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(TracePanelInfo), m_data));
        }

        protected override void ProcessBWKey()
        {
            PanelBase.SetContext(
               new SoftPanelActivationInfo(typeof(BwPanelInfo), m_parentMeas));
        }

        /// <summary>
        /// SPEC_SelectedMarker is 1-based, so marker 1 maps to array index 0. A marker in off mode
        /// is switched on before its panel opens, and then that marker's X display becomes the
        /// active function.
        /// </summary>
        protected override void ProcessMarkerKey()
        {
            int selectedMarker = m_data.SafeGet<IIntParameter>("SPEC_SelectedMarker").Value - 1;
            eMarkerMode markerMode = (eMarkerMode)m_data.SafeGet<IEnumParameterArray>("SPEC_MarkerMode")[selectedMarker].Value;
            if (markerMode == eMarkerMode.MARKER_MODE_OFF)
            {
                m_data.SafeGet<IBooleanParameterArray>("SPEC_MarkerState")[selectedMarker].Value = true;
            }

            PanelBase.SetContext(
               new SoftPanelActivationInfo(typeof(SPECMarkerPanelInfo)));

            ITimeFreqParameterArray markerXDisplayObjs = m_data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValueDisplay");
            ActiveFunction.SelectedObject = markerXDisplayObjs[selectedMarker];
        }

        protected override void ProcessNextMarkerKey()
        {
            PanelBase.SetContext(
               new SoftPanelActivationInfo(typeof(MarkerToPanelInfo)));
        }

        /// <summary>
        /// Opens the peak search panel and at once moves the selected marker to the maximum. The
        /// 1-based marker number is passed unchanged.
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {
            PanelBase.SetContext(
               new SoftPanelActivationInfo(typeof(PeakSearchPanelInfo), m_data));

            IIntParameter selectedMarkerObj = m_data.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            MarkerImmediate.DoMarkerMax(m_data, selectedMarkerObj.Value);
        }

        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext(
               new SoftPanelActivationInfo(typeof(SPECMarkerFunctionPanelInfo)));
        }

        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(
              new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), m_parentMeas));
        }

        /// <summary>
        /// With amplitude correction supported, the IO panel gets a custom argument array of this
        /// view and key states. Otherwise the base handler decides.
        /// </summary>
        protected override void ProcessInputOutputKey()
        {
           IMeasConfig measCfg = m_data.SafeGet<IMeasConfig>("MeasConfig");
           if (measCfg.SupportAmpcor)
           {
               object[] ioPanelArgs = new object[] { this, (KeyState)0, null, (KeyState)2, (KeyState)2, (KeyState)2, null };
               PanelBase.SetContext(
                   new SoftPanelActivationInfo(typeof(IOPanelInfo), ioPanelArgs));
           }
           else
            {
               base.ProcessInputOutputKey();
           }
        }

        private void OnSyncSourceBtnClick(object sender, EventArgs e)
        {}
        private void OnTriggerMore1of2ButtonClick(object sender, EventArgs e)
        {}
        private void OnTriggerMore2of2ButtonClick(object sender, EventArgs e)
        {}
        private void SetPreviousPanel(object sender, EventArgs e)
        {
            PanelBase.Previous();
        }
        /// <summary>
        /// Calls Previous twice to step back two soft panel levels.
        /// </summary>
        private void SetPreviousPreviousPanel(object sender, EventArgs e)
        {
            PanelBase.Previous();
            PanelBase.Previous();
        }
        #endregion

        /// <summary>
        /// The graphs are created before the marker adaptor so that CreateMarkerUIAdaptor can
        /// attach both graph controls. The spectrum control is added to the layout list ahead of
        /// the IQ control.
        /// </summary>
        protected virtual void SetActiveView()
        {
            CreateSpectrumResults();
            CreateIQTraceResults();
            CreateMarkerUIAdaptor();
            _resultsView.ActiveResultWindowChanging +=
              new WindowEventHandler(OnSpectrumGraphView_ActiveResultWindowChanging);

            List<System.Windows.Forms.Control> controlList = new List<System.Windows.Forms.Control>();

            if (!FindLayout(SPECTRUM_LAYOUT))
            {
                controlList.Add(m_SpectrumResult);
                controlList.Add(m_IQWaveformResult);
                AddLayout(SPECTRUM_LAYOUT, LayoutType.HorizontalSplitter, controlList);
            }

            ActiveLayout(SPECTRUM_LAYOUT);
            SetSize();
        }

        /// <summary>
        /// Gives the spectrum graph 60% of the client height, truncated, and the IQ graph the rest,
        /// both at full width. For a height of 536, the spectrum gets 321 and the IQ graph 215.
        /// </summary>
        protected override void SetSize()
        {
            int desiredWidth = ViewClientSize.Width;
            int desiredHeight = ViewClientSize.Height;
            int desiredSG_Height = (int)(desiredHeight * 0.6);
            int desiredIQ_Height = desiredHeight - desiredSG_Height;
            if (m_SpectrumResult != null)
            {
                m_SpectrumResult.DesiredSize = new System.Drawing.Size(desiredWidth, desiredSG_Height);
            }
            if (m_IQWaveformResult != null)
            {
                m_IQWaveformResult.DesiredSize = new System.Drawing.Size(desiredWidth, desiredIQ_Height);
            }

            // SizeLayout runs after both desired sizes are set so the layout uses the new split.
            SizeLayout();
        }

        /// <summary>
        /// When the view is hidden, each graph that exists releases its resources. Nothing is
        /// recreated here when the view becomes visible again.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (!Visible)
            {
                if (m_SpectrumResult != null)
                {
                    m_SpectrumResult.ReleaseResources();
                }
                if (m_IQWaveformResult != null)
                {
                    m_IQWaveformResult.ReleaseResources();
                }
            }
        }

        /// <summary>
        /// The marker mode is read when the event is raised, and the active-function update is
        /// posted with BeginInvoke on this control. An off marker clears the selection. Otherwise
        /// the selected marker's X display is selected, using the same 1-based-to-index step as
        /// ProcessMarkerKey.
        /// </summary>
        private void OnSelectedMarker_AfterValueChanged(object sender, EventArgs e)
        {
            IIntParameter selectedMarker = m_data.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            ITimeFreqParameterArray markerXArray = m_data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValueDisplay");
            IEnumParameterArray marrkerModeArray = m_data.SafeGet<IEnumParameterArray>("SPEC_MarkerMode");
            eMarkerMode curMarkerMode = (eMarkerMode)marrkerModeArray[selectedMarker.Value-1].Value;
            MethodInvoker SelectedMarkerValueChangedDelegate = new MethodInvoker(delegate
                {
                    if (curMarkerMode == eMarkerMode.MARKER_MODE_OFF)
                    {
                        ActiveFunction.SelectedObject = null;
                    }
                    else if (ActiveFunction != null)
                    {
                        ActiveFunction.SelectedObject = markerXArray[selectedMarker.Value - 1];
                    }
                });
            ControlsHelper.SafeBeginInvoke(this, SelectedMarkerValueChangedDelegate);
        }

        /// <summary>
        /// Each of the four display handlers hands the data dictionary to the shared
        /// MarkerFunctionUtils, which the marker adaptor also uses, to update the matching
        /// underlying marker value.
        /// </summary>
        private void OnMarkerXDisplay_AfterValueChanged(object sender, EventArgs e)
        {
            _markerFuncUtils.UpdateMarkerXOnMarkerXDisplayValueChanged(m_data);
        }

        private void OnBandSpan_AfterValueChanged(object sender, EventArgs e)
        {
            _markerFuncUtils.UpdateBandSpanOnBandSpanDisplayValueChanged(m_data);
        }

        private void OnBandLeftDisplay_AfterValueChanged(object sender, EventArgs e)
        {
             _markerFuncUtils.UpdateBandLeftOnBandLeftDisplayValueChanged(m_data);
        }

        private void OnBandRightDisplay_AfterValueChanged(object sender, EventArgs e)
        {
            _markerFuncUtils.UpdateBandRightOnBandRightDisplayValueChanged(m_data);
        }

        private void OnResultsUpdated_ValueChanged(object sender, EventArgs e)
        {
            m_PendingUpdateUI.Value = true;
        }
        /// <summary>
        /// Under the measurement's DisplaySyncRoot lock, the redraw runs only if an update is
        /// pending. Both graphs and the markers are drawn before the flag is cleared.
        /// </summary>
        protected override void DrawResults()
        {
            lock (m_parentMeas.DisplaySyncRoot)
            {
                if (m_PendingUpdateUI.Value)
                {
                    if (m_SpectrumResult != null)
                    {
                        m_SpectrumResult.DrawResults();
                    }
                    if (m_IQWaveformResult != null)
                    {
                        m_IQWaveformResult.DrawResults();
                    }
                    if( m_markerUIAdaptor != null )
                    {
                        m_markerUIAdaptor.DrawMarkers();
                    }

                    m_PendingUpdateUI.Value = false;
                }
            }
        }
        /// <summary>
        /// Creates the graph only once. Repeated SetActiveView calls keep the existing control.
        /// </summary>
        private void CreateSpectrumResults()
        {
            if (m_SpectrumResult == null)
            {
                m_SpectrumResult = new SpectrumGraphResult();
                m_SpectrumResult.ResultName = "SpectrumControl";
                m_SpectrumResult.Name = "SpectrumControl";
                m_SpectrumResult.Initialize(m_parentMeas);
            }
        }

        /// <summary>
        /// Same one-time creation as the spectrum result, for the IQ waveform control.
        /// </summary>
        private void CreateIQTraceResults()
        {
            if (m_IQWaveformResult == null)
            {
                m_IQWaveformResult = new IQWaveformGraphResult();
                m_IQWaveformResult.ResultName = "IQTraceControl";
                m_IQWaveformResult.Name = "IQTraceControl";
                m_IQWaveformResult.Initialize(m_parentMeas);
            }
        }

        /// <summary>
        /// The adaptor is created and connected to the measurement only once. Each graph reference
        /// is filled only while it is still null and its result control exists, so this must run
        /// after the result controls are created.
        /// </summary>
        private void CreateMarkerUIAdaptor()
        {
            if( m_markerUIAdaptor == null )
            {
                m_markerUIAdaptor = new MarkerUIAdaptor(m_data, _markerFuncUtils);
                m_markerUIAdaptor.ConnectEvents(m_parentMeas);
            }

            if (m_markerUIAdaptor.SpecGraph == null && m_SpectrumResult != null)
            {
                m_markerUIAdaptor.SpecGraph = m_SpectrumResult.SpectrumGraph;
            }

            if (m_markerUIAdaptor.IQGraph == null && m_IQWaveformResult != null)
            {
                m_markerUIAdaptor.IQGraph = m_IQWaveformResult.IQWaveformGraph;
            }
        }

        /// <summary>
        /// Only an open span, IQ X-scale or amplitude panel is replaced, with the variant that fits
        /// the new window. Any other current panel is left as it is.
        /// </summary>
        private void ResetPanelsBasedOnActiveWindow(int activeWindow)
        {
            SoftPanelInfo curSoftPanelInfo = PanelBase.GetCurrentInformation();
            if ((curSoftPanelInfo is SpanPanelInfo) || (curSoftPanelInfo is XScaleIQPanelInfo))
            {
                DoHKEYSpan(activeWindow);
            }
            else if ((curSoftPanelInfo is AmpYScalePanelInfo) || (curSoftPanelInfo is AmpYScalePanelInfoIQ))
            {
                DoHKEYAmplitude(activeWindow);
            }
        }
    }
}
