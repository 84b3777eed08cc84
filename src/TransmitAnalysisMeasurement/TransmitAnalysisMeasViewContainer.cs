/*
 * Hosts the display for a Bluetooth transmit analysis measurement: a measurement bar on top and
 * three layouts (quad, dual horizontal and numeric). The layouts share one set of result controls
 * for RF envelope, demodulated waveform, polar, RF spectrum and numeric metrics. The ViewSelect
 * and radio-standard parameters decide which controls go into which layout slots; SwitchView does
 * the placing, and DrawResults refreshes only the controls of the chosen view, both under the same
 * lock. Parameter change handlers post their work onto the UI thread before touching controls.
 * WindowChanged turns the focused control into a window number from 1 to 4, and the hard-key
 * overrides open the matching soft panels.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using Agilent.Vsa.DataLib;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.LimitTest;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstIntegration;
using Agilent.SA.InstInterfaces;
using Agilent.Vsa.Utilities;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.BtLocalMeasurement;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Calibration.Interop;
using Keysight.SA.Calibration;
using Keysight.SA.Data;
using Keysight.TMFramework;
using Keysight.SA.Instruments.UI;
using Keysight.Ccl.Api.UI;
using System.Linq;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    [DesignerCategory("")]
    public class TransmitAnalysisMeasViewContainer
        : MeasurementViewContainer
    {
        protected SOAppsTerminationProvider m_YUnitTermProvider;
        TransmitAnalysisMeasurement m_meas;
        IDataDictionary m_data;
        IBooleanParameter m_isDirty;
        TXBTMeasBar m_measBar;
        BluetoothMarkerUIHandler m_MarkerUIHandler;

        /// <summary>
        /// Window number of the focused result control, as set by WindowChanged: 1 is the envelope,
        /// 2 the demod waveform or polar control, 3 the spectrum and 4 the metrics. It starts at 1,
        /// matching the envelope control that the quad view focuses first.
        /// </summary>
        private int m_currentWindow = 1;
        protected BtTerminationProvider m_soAppsTerminationProvider;
        /// <summary>
        /// Lock shared by DrawResults, SwitchView and PacketTypeView, so controls are not moved
        /// between layout slots while they are being redrawn.
        /// </summary>
        object m_DisplaySync = new object();

        //Graph data
        DisplayBase[] m_Graphs;
        DualHorzResultView m_dualResultsView;
        QuadResultsView m_quadResultsView;
        NumericResultView m_numericResultsView;
         
        DemodWaveformControl m_demodWaveformControl;
        RfEnvelopeControl m_rfEnvelopeControl; 
        RfSpectrumControl m_RfSpectrumControl;        
        PolarControl m_PolarControl;
        NumericResultsMetricControl m_MetricsControl;

        public event EventHandler ResultWindowChanged;
       
        public event EventHandler TraceRefreshed;

        public int CurrentWindow { get { return m_currentWindow; } }
        public DemodWaveformControl DemodWaveformControl
        {
            get { return m_demodWaveformControl; }
        }
        public RfEnvelopeControl RfEnvelopeControl
        {
            get { return m_rfEnvelopeControl; }
        }
        public RfSpectrumControl RfSpectrumControl
        {
            get { return m_RfSpectrumControl; }
        }

        public PolarControl PolarControl
        {
            get { return m_PolarControl; }
        }

        IEnumParameter m_ViewSelect;
        IBooleanParameter m_displayEnable;
        
        IBooleanParameter m_CalcClimitsFail;
        IBooleanParameter m_LimitTestState;

        IEnumParameter m_packetType;
        IEnumParameter m_radioStd;

        public TransmitAnalysisMeasViewContainer(IMeasurement theMeas, IApplicationView parentView
            )
            : base(theMeas, parentView)
        {
            // The cast requires a TransmitAnalysisMeasurement. m_meas and m_data must be set
            // before the steps below, which build controls from them.
            m_meas = (TransmitAnalysisMeasurement)theMeas;
            m_data = ((IDataContainer)theMeas).DataDictionary;

            SuspendLayout();
            InitializeComponent();
            // Data objects are looked up before Initialize because Initialize calls SwitchView,
            // which reads the radio-standard and view parameters and then calls WindowChanged.
            InitializeDataObjects();
            Initialize();

            // The termination provider is installed only after the controls exist, and layout then
            // resumes without forcing an immediate layout pass.
            m_soAppsTerminationProvider = new BtTerminationProvider(m_data);
            TerminationProvider = m_soAppsTerminationProvider;

            ResumeLayout(false);

            DefaultPanel = new SoftPanelActivationInfo(typeof(BtFrequencyPanelInfo), m_data, _measurement);
            DefaultView = m_quadResultsView;            
            
            // If the system data service is not available, m_displayEnable stays null.
            ISystemDataService sys = InstrumentServiceProvider.GetService<ISystemDataService>();
            if (sys != null)
            {
                m_displayEnable = sys["DisplayEnable"] as IBooleanParameter;
            }
   
        }
         
        private void Initialize()
        {
            //Measurement Bar on top center of the application.
            m_measBar = new TXBTMeasBar(m_meas, "UIacketType");
            // The bar's value-changed events are tied to this container's EventConnectionManager.
            // CellAB starts blank and later shows PASS or FAIL through UpdatePassFailOnMeasbar.
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
            m_measBar.Dock = DockStyle.Top;
            m_measBar.UseCellAB = true;
            m_measBar.CellAB = " ";
            Controls.Add(m_measBar);
            
            MeasurementBar = m_measBar;
            UpdateAssociations();

            m_demodWaveformControl = new DemodWaveformControl(m_data);
            m_rfEnvelopeControl = new RfEnvelopeControl(m_data);
            m_RfSpectrumControl = new RfSpectrumControl(m_data);
            m_PolarControl = new PolarControl(m_data);
            m_MetricsControl = new NumericResultsMetricControl(m_meas);

            m_dualResultsView = new DualHorzResultView();
            m_quadResultsView = new QuadResultsView();
            m_dualResultsView.BottomHeight = 170;
            
            m_numericResultsView = new NumericResultView();

            // All three layouts report focus changes to WindowChanged, which keeps m_currentWindow
            // and ResultWindowChanged in step with whichever layout is active.
            m_quadResultsView.ActiveResultWindowChanged += WindowChanged;
            m_dualResultsView.ActiveResultWindowChanged += WindowChanged;
            m_numericResultsView.ActiveResultWindowChanged += WindowChanged;

            AddView(m_quadResultsView);
            AddView(m_dualResultsView);
            AddView(m_numericResultsView);

            // Each SwitchView call fills the slots of one layout, so calling it for Numeric,
            // DualTopPlot and PacketAnalysis gives all three layouts their controls. DualTopPlot
            // falls to the final branch and puts the RF envelope on top of the dual view. The quad
            // view is then left active.
            SwitchView(ViewSelect.Numeric);//Init
            SwitchView(ViewSelect.DualTopPlot);
            SwitchView(ViewSelect.PacketAnalysis);
            ActiveView(m_quadResultsView);

            // Created last, after the views exist, and given this container and the measurement's
            // marker data handler.
            m_MarkerUIHandler = new BluetoothMarkerUIHandler(m_data, this , m_meas.MarkerDataHandler);
        }

        private void InitializeDataObjects()
        {
            // The limit-test, packet-type, radio-standard and view parameters are read later
            // without null checks. Both pass/fail parameters share one handler, which recomputes
            // the bar cell from both values.
            m_isDirty = m_data.SafeGet<IBooleanParameter>(BluetoothDataNames.DirtyMarker.ToString());
            m_ViewSelect = m_data.SafeGet<IEnumParameter>(SAMParameterNameString.ViewSelect);
            m_CalcClimitsFail = (IBooleanParameter)m_data.SafeGet("Calculate Climits Fail");
            m_LimitTestState = (IBooleanParameter)m_data.SafeGet(BluetoothDataNames.LimitTestState.ToString());
            m_packetType = (IEnumParameter)m_data.SafeGet(BluetoothDataNames.DetectPacketType.ToString());
            m_radioStd = (IEnumParameter)m_data.SafeGet(BluetoothDataNames.RadioMode.ToString());
            EventConnectionManager.Add(m_CalcClimitsFail, PassFail_ValueChanged);
            EventConnectionManager.Add(m_LimitTestState, PassFail_ValueChanged);
            EventConnectionManager.Add(m_isDirty, DirtyMarkerChanged);
        }

        protected override void ProcessAmplitudeKey()
        {
            base.ProcessAmplitudeKey();
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AmplitudePanel), this));
        }

        protected override void ProcessSpanKey()
        {
            base.ProcessSpanKey();
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SpanPanel), this));
        }
        /// <summary>
        /// Unlike most key handlers here, this one does not call the base handler first; it opens
        /// the frequency panel directly.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BtFrequencyPanelInfo), _dataDictionary, _measurement));
            return;
        }

        protected override void ProcessBWKey()
        {
            // The BW, Next Marker and Trace keys each open a BlankPanelInfo panel given only a
            // resource string and a number.
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.BandWidth, 36367));
        }

        protected override void ProcessSweepKey()
        {
            base.ProcessSweepKey();
            base.PanelBase.SetContext(typeof(SweepControlPanel));
        }

        protected override void ProcessTriggerKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), m_data,true,true,true));
        }

        protected override void ProcessInputOutputKey()
        {
            // The key state passed to the I/O panel depends on MeasConfig.SupportAmpcor: eUnknown
            // when it is set, eReset when it is not.
            if (m_meas.MeasConfig.SupportAmpcor)
                base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, KeyState.eUnknown));
            else
                base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, KeyState.eReset));
        }

        protected override void ProcessViewDisplayKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanel), new object[] { this }, 1));
        }

        protected override void ProcessMarkerKey()
        {
            // Base marker handling runs first, then the marker UI handler is notified of the key.
            base.ProcessMarkerKey();
            m_MarkerUIHandler.MarkerHKeyPressed();
        }

        protected override void ProcessNextMarkerKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerTo, 36395));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            m_MarkerUIHandler.MarkerFunctionHKeyPressed();
        }

        protected override void ProcessPeakSearchKey()
        {
            base.ProcessPeakSearchKey();
            m_MarkerUIHandler.PeakSearchHKeyPressed();
        }

        /// <summary>
        /// Measurement Parameters
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            base.ProcessMeasSetupKey();
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanel)));
        }

        protected override void ProcessTraceKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.TraceDetector, 36480));
        }

        /// <summary>
        /// Initial the Graph collection from MeasurementViewContainer
        /// </summary>
        /// <param name="views"></param>
        private void CreateGraphTables(IGraphContainer[] views)
        {
            ArrayList tableList = new ArrayList();
            for (int i = 0; i < views.Length; i++)
            {
                tableList.AddRange(views[i].Graphs);
            }
            m_Graphs = (DisplayBase[])tableList.ToArray(typeof(DisplayBase));
        }

        /// <summary>
        /// Draw results if results are updated.
        /// </summary>
        protected override void DrawResults()
        {
            base.DrawResults(); // We need to draw the meas bar.

            // The lock keeps SwitchView from swapping controls mid-draw. Nothing is redrawn unless
            // ResultsUpdated is set, either by the measurement or by SwitchView after a layout
            // change.
            lock (m_DisplaySync)
            {
                if (m_meas.ResultsUpdated)
                {
                    ViewSelect view = (ViewSelect)m_ViewSelect.Value;
                    if (view == ViewSelect.PacketAnalysis)
                    {
                        m_RfSpectrumControl.UpdateResults();

                        // BDR and BT4_LE_LR use the demodulated waveform control; every other
                        // radio standard uses the polar control, matching what SwitchView placed
                        // in the quad view's upper right slot.
                        if (((BtModeStateFactory.RadioStd)m_radioStd.Value == BtModeStateFactory.RadioStd.BDR) || ((BtModeStateFactory.RadioStd)m_radioStd.Value == BtModeStateFactory.RadioStd.BT4_LE_LR))
                        {
                            m_demodWaveformControl.UpdateResults();
                        }
                        else
                        {
                            m_PolarControl.UpdateResults();
                        }
                        m_rfEnvelopeControl.UpdateResults();
                        m_MetricsControl.DrawResults();
                    }
                    else if (view == ViewSelect.Numeric)
                    {
                        ((NumericResultsMetricControl)m_numericResultsView.Result).DrawResults();
                    }
                    else
                    {
                        ((BaseGraphControl)m_dualResultsView.TopResult).UpdateResults();
                        ((NumericResultsMetricControl)m_dualResultsView.BottomResult).DrawResults();
                    }


                    // The flag is cleared after drawing, so later calls skip the redraw until new
                    // results or a layout change set it again.
                    m_meas.ResultsUpdated = false;
                }
                // TraceRefreshed is raised on every call, even when no results were redrawn.
                if (TraceRefreshed != null)
                {
                    TraceRefreshed(this, EventArgs.Empty);
                }
            }

        }

        protected override void Activate()
        {
            base.Activate();
            // The metrics control is activated after the base container; Inactivate likewise
            // inactivates it after the base.
            m_MetricsControl.ControlActivate();
        }

        protected override void Inactivate()
        {
            base.Inactivate();
            m_MetricsControl.ControlInactivate();
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Each graph control and the marker handler hook their own events here. A
            // radio-standard change also goes through ViewChanged, because it decides between
            // demod waveform and polar in the layouts.
            m_demodWaveformControl.ConnectEvents();
            m_rfEnvelopeControl.ConnectEvents();
            m_RfSpectrumControl.ConnectEvents();
            m_PolarControl.ConnectEvents();
            m_MarkerUIHandler.ConnectEvents();
            m_ViewSelect.AfterValueChanged += ViewChanged;
            m_packetType.AfterValueChanged += PactetTypeChanged;
            m_radioStd.AfterValueChanged += ViewChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // The null checks let this run after Dispose has cleared the control fields. The
            // parameter subscriptions below are removed with the same handlers that ConnectEvents
            // added.
            if (m_demodWaveformControl != null)
            {
                m_demodWaveformControl.DisconnectEvents();
            }
            if (m_rfEnvelopeControl != null)
            {
                m_rfEnvelopeControl.DisconnectEvents();
            }
            if (m_RfSpectrumControl != null)
            {
                m_RfSpectrumControl.DisconnectEvents();
            }
            if (m_PolarControl != null)
            {
                m_PolarControl.DisconnectEvents();
            }
            if (m_MarkerUIHandler != null)
            {
                m_MarkerUIHandler.DisconnectEvents();
            }
            m_ViewSelect.AfterValueChanged -= ViewChanged;
            m_packetType.AfterValueChanged -= PactetTypeChanged;
            m_radioStd.AfterValueChanged -= ViewChanged;
        }

        /// <summary>
        /// Updates the pass/fail indication on the measurement bar when the limit test values change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PassFail_ValueChanged(object sender, EventArgs e)
        {
            // The update is posted through ControlsHelper.SafeBeginInvoke, so the bar is changed
            // on this control's thread.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                UpdatePassFailOnMeasbar();
            });
        }

        private void UpdatePassFailOnMeasbar()
        {
            // PASS or FAIL shows only while limit testing is on. For example, limit test on with
            // Calculate Climits Fail true gives FAIL; limit test off gives a blank cell whatever
            // the fail flag says.
            if (m_LimitTestState.Value == true)
            {
                if (m_CalcClimitsFail.Value == true)
                {
                    m_measBar.CellAB = "FAIL";
                }
                else
                {
                    m_measBar.CellAB = "PASS";
                }
            }
            else
            {
                m_measBar.CellAB = " ";
            }
        }

        private void DirtyMarkerChanged(object sender,EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                // Shows or hides the polar graph's dirty marker to match the parameter, then
                // repaints the polar control without its child controls.
                m_PolarControl.Graph.DirtyMarker.Visible = m_isDirty.Value;
                m_PolarControl.Invalidate(false);
            });
        }

        private void PactetTypeChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                // PacketTypeView reassigns only the quad view's upper right slot, instead of
                // rebuilding the whole layout as SwitchView does.
                PacketTypeView((ViewSelect)m_ViewSelect.Value);
            });
        } 

        private void PacketTypeView(ViewSelect view)
        {
            lock (m_DisplaySync)
            {
                SuspendLayout();
                // In views other than packet analysis nothing is reassigned here; the dual view's
                // top slot is set again on the next SwitchView.
                if (view == ViewSelect.PacketAnalysis)
                {
                    if (((BtModeStateFactory.RadioStd)m_radioStd.Value == BtModeStateFactory.RadioStd.BDR) || ((BtModeStateFactory.RadioStd)m_radioStd.Value == BtModeStateFactory.RadioStd.BT4_LE_LR))
                    {
                        m_quadResultsView.RightTopResult = m_demodWaveformControl;
                    }
                    else
                    {
                        m_quadResultsView.RightTopResult = m_PolarControl;
                    }
                }
                ResumeLayout();
            }
        }


        private void ViewChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                SwitchView((ViewSelect)m_ViewSelect.Value);
            });
        }

        private void SwitchView(ViewSelect view)
        {
            lock (m_DisplaySync)
            {
                SuspendLayout();
                // Quad layout: envelope top left, demod waveform or polar top right by radio
                // standard, spectrum bottom left and metrics bottom right, with focus starting on
                // the envelope.
                if (view == ViewSelect.PacketAnalysis)
                {
                    m_quadResultsView.LeftTopResult = m_rfEnvelopeControl;
                    if (((BtModeStateFactory.RadioStd)m_radioStd.Value == BtModeStateFactory.RadioStd.BDR) || ((BtModeStateFactory.RadioStd)m_radioStd.Value == BtModeStateFactory.RadioStd.BT4_LE_LR))
                    {
                        m_quadResultsView.RightTopResult = m_demodWaveformControl;
                    }
                    else
                    {
                        m_quadResultsView.RightTopResult = m_PolarControl;
                    }
                    m_quadResultsView.LeftBottomResult = m_RfSpectrumControl;
                    m_quadResultsView.RightBottomResult = m_MetricsControl;

                    this.ActiveView(m_quadResultsView);
                    m_quadResultsView.CurrentWindow = (IResultControl)m_quadResultsView.LeftTopResult;
                }
                else if (view == ViewSelect.Numeric)
                {
                    // The numeric layout shows only the metrics control.
                    m_numericResultsView.Result = m_MetricsControl;

                    this.ActiveView(m_numericResultsView);
                }
                else
                {
                    // Dual layout: DualBottomPlot puts demod waveform or polar on top,
                    // DualSpectrum puts the spectrum there, and any other value, such as
                    // DualTopPlot, puts the RF envelope there. Metrics always fill the bottom.
                    if (view == ViewSelect.DualBottomPlot)
                    {
                        if (((BtModeStateFactory.RadioStd)m_radioStd.Value == BtModeStateFactory.RadioStd.BDR) || ((BtModeStateFactory.RadioStd)m_radioStd.Value == BtModeStateFactory.RadioStd.BT4_LE_LR))
                        {
                            m_dualResultsView.TopResult = m_demodWaveformControl;
                        }
                        else
                        {
                            m_dualResultsView.TopResult = m_PolarControl;
                        }
                    }
                    else if (view == ViewSelect.DualSpectrum)
                    {
                        m_dualResultsView.TopResult = m_RfSpectrumControl;
                    }
                    else
                    {
                        m_dualResultsView.TopResult = m_rfEnvelopeControl;
                    }

                    m_dualResultsView.BottomResult = m_MetricsControl;
                    // The dual view takes the quad view's location before it becomes active.
                    m_dualResultsView.Location = m_quadResultsView.Location;
                   
                    this.ActiveView(m_dualResultsView);
                    m_dualResultsView.CurrentWindow = (IResultControl)m_dualResultsView.TopResult;
                }

                // After any layout change, the metrics control refreshes its graph and
                // ResultsUpdated forces the next DrawResults to redraw the new arrangement. Window
                // 1 is then selected before WindowChanged recomputes m_currentWindow.
                m_MetricsControl.UpdateGraphforNumericControl();
                //controls window change so that LAyoutController.cs can force DrawResult() to be called again.
                m_meas.ResultsUpdated = true;
                _activeView.SelectedWindow = 1;
                WindowChanged(this, EventArgs.Empty);
                ResumeLayout();
            }
        }

        private void WindowChanged(object sender, EventArgs e)
        {
            // Maps the active layout's focused control to a window number. For example, leaving
            // the quad view with the envelope focused (window 1) for DualSpectrum focuses the
            // spectrum, gives 3 and raises ResultWindowChanged. A control not listed here returns
            // early and keeps the old number.
            int oldWindow = m_currentWindow;
            IResultControl currentWindow = _activeView.CurrentWindow;
            if (currentWindow == m_rfEnvelopeControl)
            {
                m_currentWindow = 1;
            }
            else if (currentWindow == m_demodWaveformControl)
            {
                m_currentWindow = 2;
            }
            else if (currentWindow == m_PolarControl)
            {
                m_currentWindow = 2;
            }
            else if (currentWindow == m_RfSpectrumControl)
            {
                m_currentWindow = 3;
            }
            else if (currentWindow == m_MetricsControl)
            {
                m_currentWindow = 4;
            }
            else
            {
                return; //No change
            }

            // The event fires only when the number actually changes, so switching between the
            // demod waveform and polar controls, both window 2, raises nothing.
            if (oldWindow != m_currentWindow)
            {
                if (ResultWindowChanged != null)
                {
                    ResultWindowChanged(this, EventArgs.Empty);
                }
            }
        }
   

        protected virtual void OnDisplayValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Cleanup all managed objects.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Result controls are disposed before the layouts that host them. Each layout is
            // unsubscribed from WindowChanged before it is disposed, so its teardown does not call
            // back into this container.
            if (disposing)
            {
                if (m_demodWaveformControl != null)
                {
                    m_demodWaveformControl.Dispose();
                }
                if (m_PolarControl != null)
                {
                    m_PolarControl.Dispose();
                }
                if (m_RfSpectrumControl != null)
                {
                    m_RfSpectrumControl.Dispose();
                }
                if (m_rfEnvelopeControl != null)
                {
                    m_rfEnvelopeControl.Dispose();
                }
                if (m_MetricsControl != null)
                {
                    m_MetricsControl.Dispose();
                }
                                if (m_dualResultsView != null)
                {
                    m_dualResultsView.ActiveResultWindowChanged -= WindowChanged;
                    m_dualResultsView.Dispose();
                }
                if (m_quadResultsView != null)
                {
                    m_quadResultsView.ActiveResultWindowChanged -= WindowChanged;
                    m_quadResultsView.Dispose();
                }
                if (m_numericResultsView != null)
                {
                    m_numericResultsView.ActiveResultWindowChanged -= WindowChanged;
                    m_numericResultsView.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                } 
                if (m_MarkerUIHandler != null)
                {
                    m_MarkerUIHandler.DisconnectEvents();
                }
            }
            // The fields are cleared whether or not disposing is true, which also lets
            // DisconnectEvents skip them; the base class is disposed last.
            m_demodWaveformControl = null;
            m_PolarControl = null;
            m_RfSpectrumControl = null;
            m_rfEnvelopeControl = null;
            m_MetricsControl = null;
            m_dualResultsView = null;
            m_quadResultsView = null;
            m_numericResultsView = null;
            components = null;
            m_MarkerUIHandler = null;
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
