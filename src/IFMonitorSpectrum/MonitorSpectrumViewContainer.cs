/*
 * Shows a monitor spectrum measurement as a Windows Forms view: a spectrum graph, a frequency-scan
 * graph, a signal list table and a limits table editor, arranged into one of four layouts chosen
 * by the view type parameter in the measurement's shared data dictionary. The constructor reads
 * that dictionary, builds every control once, selects the layout and adds the measurement bar, and
 * each later step depends on the ones before it. A change of the view type runs ChangeView, which
 * builds the layout on first use, activates it and resizes the controls through SetSize.
 * DrawResults redraws only the controls in the current view under the measurement's SyncRoot, then
 * updates the PASS/FAIL cell and raises TraceRefreshed. Hardware key overrides open soft panels or
 * pass the key to the marker handler, and the limits editor state parameter binds or unbinds the
 * selected limit's lists in the editor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Agilent.SA.Graph;
using Agilent.SA.Graph.UIComponents;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.OfdmaUtilities;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph.Layers;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
    #region MonitorSpectrumViewContainer

    /// <summary>
    /// Owns its result controls and measurement bar and disposes them; the same control instances
    /// are listed in several layouts, so a view change never creates new controls.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class MonitorSpectrumViewContainer : MeasurementViewContainer
    {
        #region private member variables
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The constructor requires a MonitorSpectrumMeasurement: the as-cast yields null for any
        /// other type, and the next line dereferences it.
        /// </summary>
        private MonitorSpectrumMeasurement			    m_parentMeas;
        /// <summary>
        /// Every parameter this view reads or hooks (view type, limits, selected limit, editor
        /// state) is fetched from this dictionary by name.
        /// </summary>
        private IDataDictionary							m_data = null;
        private ApplicationBase							m_app;
        private EMICommonMeasBar						m_measBar;

        // UI Handlers
        private MarkerUIHandler							m_markerUIHandler;

        // Content controls (e.g. spectrum result)
        protected IFSpectrumFreqScanResultControl		m_IFSpecFreqScanResultControl;
        protected IFSpectrumResultControl				m_IFSpecResultControl;
        protected SignalListTableControl				m_signalListResultContol;
        protected TableEditorControl                    m_limitsTableEditorResultControl;

        // Selected Signal Load Variables
        private int counter = 0;
        /// <summary>
        /// Set by Activate and cleared after the signal list is drawn, so only the first signal
        /// list draw after activation receives true; views without the signal list leave it set.
        /// </summary>
        private bool m_updateTheme;

        /// <summary>
        /// Built from the data dictionary and assigned to the base TerminationProvider before any
        /// controls exist.
        /// </summary>
        private SOAppsTerminationProvider               m_termProvider;
        /// <summary>
        /// Only its first three entries get LimitAmplitude_ValueChanged, in InitializeDataObjects;
        /// Dispose removes the handler from the same three.
        /// </summary>
        private IAmplitudeParameterArray m_limitAmplitude;
        private IBooleanParameter m_isPausing = null;
        #endregion

        #region public events

        /// <summary>
        /// Notifies the outside worlds about new trace. It is used by Save as Image OnDemand
        /// </summary>
        public event EventHandler TraceRefreshed;

        #endregion

        #region constructors
        /// <summary>
        /// Order matters: CreateControls must run before ChangeView, which puts the controls into a
        /// layout, and before InitializeMearBar, which needs the spectrum control's graph; the
        /// marker handler is created last, so marker keys depend on construction having finished.
        /// </summary>
        public MonitorSpectrumViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            m_parentMeas = theMeas as MonitorSpectrumMeasurement;
            m_data = m_parentMeas.DataDictionary;
            m_app = parentView.Application as ApplicationBase;

            m_termProvider = new SOAppsTerminationProvider(m_data);
            TerminationProvider = m_termProvider;

            OfdmaColorUtilities theOfdmaColorUtils = new OfdmaColorUtilities();

            this.Interval = 100;

            InitializeComponent();

            InitializeDataObjects();

            // Since GPSA will call for static focus immediately after the constructor, provide the "active" function. 
            // If this isn't specified the GPSA makes one of these when the application is opened
            DefaultPanel = new SoftPanelActivationInfo(typeof(FrequencyPanelInfo), 47509, ResourceCatalog.SoftpanelResources.CFStep, m_parentMeas);

            // Layout Controls
            UseSplitterLayout();
            CreateControls();

            // Selects view layout
            ChangeView();

            // Instantiate measurement bar
            InitializeMearBar();

            // Marker UI Handler
            m_markerUIHandler = new MarkerUIHandler(m_data, this, m_parentMeas);
        }
        #endregion

        #region component designer generated code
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

        /// <summary>
        /// Child controls and the bar are disposed and nulled only when disposing is true. The
        /// dictionary parameters outlive this view, so their handlers are detached here; an
        /// attached handler would keep the parameters referencing this container and calling into
        /// it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (m_measBar != null)
                {
                    m_measBar.Dispose();
                    m_measBar = null;
                }

                if (m_IFSpecFreqScanResultControl != null)
                {
                    m_IFSpecFreqScanResultControl.Dispose();
                    m_IFSpecFreqScanResultControl = null;
                }

                if (m_IFSpecResultControl != null)
                {
                    m_IFSpecResultControl.Dispose();
                    m_IFSpecResultControl = null;
                }

                if (m_signalListResultContol != null)
                {
                    m_signalListResultContol.Dispose();
                    m_signalListResultContol = null;
                }

                if (m_limitsTableEditorResultControl != null)
                {
                    m_limitsTableEditorResultControl.Dispose();
                    m_limitsTableEditorResultControl = null;
                }
                // The array is fetched again rather than trusting the field. Removing a new
                // delegate works because delegates for the same method and target compare equal.
                m_limitAmplitude = m_data.SafeGet<IAmplitudeParameterArray>(Names.BargraphLimitAmplitude);
                for (int i = 0; i < 3; i++)
                {
                    m_limitAmplitude[i].AfterValueChanged -= new EventHandler(LimitAmplitude_ValueChanged);
                }
                #region Cleanup value handlers

                // Detaches the view type handler that InitializeDataObjects registered with
                // EventConnectionManager.
                EventConnectionManager.Remove(m_data.SafeGet<IEnumParameter>(ApplicationViewContainer.kViewType), new EventHandler(ViewDisplayType_ValueChanged), "ValueChanged");
                #endregion
            }
            // These references are dropped whether or not disposing is true, before the base class
            // disposes.
            components = null;
            m_parentMeas = null;
            m_data = null;
            m_app = null;

            base.Dispose(disposing);
        }




        #region Event Handlers

        #region Initialize

        /// <summary>
        /// Creates a interface to the data objects for this measurement. 
        /// By using the data dictionary the live cycle of the data object lyes in teh framework
        /// </summary>
        private void InitializeDataObjects()
        {
            m_isPausing = m_data.SafeGet<IBooleanParameter>("m_isPausing");
            m_limitAmplitude = m_data.SafeGet<IAmplitudeParameterArray>(Names.BargraphLimitAmplitude);

            // Hooks indices 0 to 2 only; Dispose must unhook the same range.
            for (int i = 0; i < 3; i++)
            {
                m_limitAmplitude[i].AfterValueChanged += new EventHandler(LimitAmplitude_ValueChanged);
            }
            // Any later change of the view type reaches ViewDisplayType_ValueChanged and so
            // ChangeView.
            EventConnectionManager.Add(m_data.SafeGet<IEnumParameter>(ApplicationViewContainer.kViewType), ViewDisplayType_ValueChanged);
        }

        /// <summary>
        /// Creates measurement bar object and adds to view container
        /// </summary>
        private void InitializeMearBar()
        {
            // The bar is tied to the spectrum control's graph, so this must run after
            // CreateControls.
            m_measBar = new EMICommonMeasBar(m_parentMeas, m_IFSpecResultControl.SpectrumGraph, "SPECTRUM");
            m_measBar.Dock = DockStyle.Top;
            MeasurementBar = m_measBar;
            Controls.Add(m_measBar);
            UpdateAssociations();

            // Initialize event handlers in measurement bar
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
        }

        /// <summary>
        /// Creates all graph and table controls
        /// </summary>
        private void CreateControls()
        {
            // Update result controls
            IBooleanParameter bp = m_data.SafeGet<IBooleanParameter>(Names.LimitsTableEditorState);

            m_IFSpecResultControl = new IFSpectrumResultControl(m_data, m_parentMeas);
            // The signal list must exist before the frequency-scan control, which is given its
            // SignalListAnnotation.
            m_signalListResultContol = new SignalListTableControl(m_data, m_parentMeas.SignalListDataHandler);
            m_IFSpecFreqScanResultControl = new IFSpectrumFreqScanResultControl(m_data, m_parentMeas, m_signalListResultContol.SignalListAnnotation);

            m_limitsTableEditorResultControl = new TableEditorControl(m_parentMeas);
            m_limitsTableEditorResultControl.BindStateSource(bp);
            // The editor is registered under this key, and LimitsTableEditorStateChanged and
            // LLEditParameter_ValueChanged fetch it back through the dictionary.
            m_data["LimitTableEditorControl"] = m_limitsTableEditorResultControl;
            m_limitsTableEditorResultControl.Name = "LimitTableEditorControl";
            m_limitsTableEditorResultControl.ResultName = "LimitTableEditorControl";
            // Two columns, one for each list that LimitsTableEditorStateChanged binds: the
            // selected limit's X list and its upper list.
            m_limitsTableEditorResultControl.NumberOfColumns = 2;
            m_limitsTableEditorResultControl.AllowDuplicateEntries = true;

            // Each change of the editor state parameter runs LimitsTableEditorStateChanged, which
            // binds or unbinds the limit lists.
            EventConnectionManager.Add(bp, LimitsTableEditorStateChanged);
        }

        #endregion

        #region Keystrokes

        protected override void ProcessFrequencyKey()
        {
            // Opens the same frequency panel that the constructor sets as DefaultPanel.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FrequencyPanelInfo),
                                                            47509,
                                                            ResourceCatalog.SoftpanelResources.CFStep, m_parentMeas));
        }

        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SpanPanelInfo)));
        }

        protected override void ProcessAmplitudeKey()
        {
            // The panel gets the window selected now; ProcessNextWindowKey keeps that value
            // current if the window changes while this panel is open.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AmplitudePanelInfo),
                                                             true,
                                                             true,
                                                             true,
                                                             m_parentMeas,
                                                             CurrentView.SelectedWindow));
        }

        protected override void ProcessInputOutputKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EmiIOPanelInfo),
                                                             this,
                                                             KeyState.Off,
                                                             null,
                                                             KeyState.On));
        }

        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanelInfo),
                                                             this));
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TracePanelInfo),
                                                             m_parentMeas));
        }

        protected override void ProcessMeasSetupKey()
        {
            // The measurement setup panel receives this container, the application and the signal
            // list control.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo),
                                                             this,
                                                             m_app,
                                                             m_signalListResultContol));
        }

        protected override void ProcessBWKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BWPanelInfo)));
        }

        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx),
                                                             m_data,
                                                             true,
                                                             true));
        }

        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SweepControlPanelInfo),
                                                             m_parentMeas));
        }

        protected override void ProcessMarkerKey()
        {
            // Delegated to the MarkerUIHandler created at the end of the constructor.
            m_markerUIHandler.MarkerHKeyPressed();
        }

        protected override void ProcessPeakSearchKey()
        {
            // Base peak search handling runs first, then the marker handler's own peak search.
            base.ProcessPeakSearchKey();
            m_markerUIHandler.PeakSearchHKeyPressed();
        }

        protected override void ProcessNextMarkerKey()
        {
            base.ProcessPeakSearchKey();
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerToPanelInfo), m_parentMeas));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            base.ProcessMarkerFunctionKey();
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                                             ResourceCatalog.SoftpanelResources.MarkerFunction,
                                                             7101));
        }

        protected override void ProcessNextWindowKey()
        {
            // After the base moves to the next window, an open amplitude panel is pointed at the
            // new window. Each cast is checked first, so a context that is not a CommonSoftPanel,
            // or has no current panel info, is left alone.
            base.ProcessNextWindowKey();
            if (PanelBase.CurrentContext as CommonSoftPanel != null
                && (PanelBase.CurrentContext as CommonSoftPanel).CurrentSoftPanelInfo != null
                    && ((PanelBase.CurrentContext as CommonSoftPanel).CurrentSoftPanelInfo).GetType().Equals(typeof(AmplitudePanelInfo)))
            {
                ((AmplitudePanelInfo)PanelBase.CurrentContextInfo).selectedWindow = CurrentView.SelectedWindow;
            }
        }



        #endregion

        #region Draw Results

        /// <summary>
        /// Draws the graph and table results
        /// </summary>
        protected override void DrawResults()
        {
            // The whole redraw holds the measurement's SyncRoot, so it cannot interleave with
            // other code that locks the same object.
            lock (m_parentMeas.SyncRoot)
            {
                IEnumParameter viewDisplayType = m_data.SafeGet<IEnumParameter>(ApplicationViewContainer.kViewType);
                // Only controls in the current layout are drawn. The signal list is drawn only in
                // the two views that contain it, and only those views use and clear m_updateTheme.
                switch ((ViewType)viewDisplayType.Value)
                {
                    case ViewType.Spectrum:
                        m_IFSpecResultControl.DrawResults();
                        m_signalListResultContol.DrawResults(m_updateTheme);
                        if (m_updateTheme)
                        {
                            // Later draws pass false until the next Activate sets the flag again.
                            m_updateTheme = false;
                        }
                        break;
                    case ViewType.SpectrumWithLimitsTableEditor:
                        m_IFSpecResultControl.DrawResults();
                        break;
                    case ViewType.SpectrumWithFreqScan:
                        {
                            // In views that show both graphs, the frequency-scan graph is drawn
                            // before the spectrum graph.
                            m_IFSpecFreqScanResultControl.DrawResults();
                            m_IFSpecResultControl.DrawResults();
                            m_signalListResultContol.DrawResults(m_updateTheme);
                            if (m_updateTheme)
                            {
                                m_updateTheme = false;
                            }
                            break;
                        }
                    case ViewType.SpectrumWithLimitsTableEditorWithFreqScan:
                        m_IFSpecFreqScanResultControl.DrawResults();
                        m_IFSpecResultControl.DrawResults();
                        break;
                }
                // MeterLimitTest also refreshes the bar and raises TraceRefreshed, so a single
                // DrawResults call does each of these twice.
                MeterLimitTest();
                m_measBar.Refresh();
                if (TraceRefreshed != null)
                {
                    //SaveAsImage
                    TraceRefreshed(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// For the setting keyed "Selected Signal" the arrow keys are swapped: Up runs the base
        /// Down handling. Nothing happens unless there is an active function with a selected object
        /// and a visible parameter.
        /// </summary>
        protected override void ProcessUpKey()
        {
            if (ActiveFunction != null && ActiveFunction.SelectedObject != null && ActiveFunction.ParameterVisible)
            {
                if ((ActiveFunction.SelectedObject as ISetting).Key == "Selected Signal")
                {
                    base.ProcessDownKey();
                }
                else
                {
                    base.ProcessUpKey();
                }
            }
        }
        /// <summary>
        /// Mirror of ProcessUpKey: for "Selected Signal", Down runs the base Up handling.
        /// </summary>
        protected override void ProcessDownKey()
        {
            if (ActiveFunction != null && ActiveFunction.SelectedObject != null && ActiveFunction.ParameterVisible)
            {
                if ((ActiveFunction.SelectedObject as ISetting).Key == "Selected Signal")
                {
                    base.ProcessUpKey();
                }
                else
                {
                    base.ProcessDownKey();
                }
            }
        }
        #endregion

        #region Activation
        protected override void Activate()
        {
            // Set before base.Activate, so any draw that activation causes already passes true to
            // the signal list.
            m_updateTheme = true;
            base.Activate();
            // Only the spectrum control is reactivated here, with the container's
            // EventConnectionManager; Inactivate deactivates both graph controls.
            m_IFSpecResultControl.ControlActivate(EventConnectionManager);
        }

        protected override void Inactivate()
        {
            base.Inactivate();
            m_IFSpecFreqScanResultControl.ControlInActivate();
            m_IFSpecResultControl.ControlInActivate();
        }
        #endregion

        #region Graticule Show hide
        /// <summary>
        /// Along with the base handling for rc, shows the frequency-scan graph's X grid lines as
        /// XIndeptLine when state is true and sets them to None when it is false.
        /// </summary>
        public override void SetGraticuleState(ResultControl rc, bool state)
        {
            base.SetGraticuleState(rc, state);
            if (state)
                m_IFSpecFreqScanResultControl.FreqScanSpectrumGraph.Graticule.XLineType = GridDrawType.XIndeptLine;
            else
                m_IFSpecFreqScanResultControl.FreqScanSpectrumGraph.Graticule.XLineType = GridDrawType.None;
        }
        #endregion

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // When hidden, both graph controls release their resources; nothing here recreates
            // them when the container becomes visible again.
            if (!Visible)
            {
                m_IFSpecFreqScanResultControl.ReleaseResources();
                m_IFSpecResultControl.ReleaseResources();
            }
        }
        #endregion

        #region Property Changed Handlers
        /// <summary>
        /// Is called when the user changes the view type of the display
        /// </summary>
        private void ViewDisplayType_ValueChanged(object sender, EventArgs e)
        {
            // Defers ChangeView through SafeBeginInvoke instead of running it inside the
            // parameter's change notification.
            this.SafeBeginInvoke(new MethodInvoker(() => ChangeView()));
        }

        private delegate void ChangeViewDelegate();

        /// <summary>
        /// For each view type: build the named layout from the listed controls only if FindLayout
        /// does not find it, activate it, and call NextWindow once if the spectrum control is not
        /// the current window. Detector bars are on in the two views without the limits editor and
        /// off in the two with it.
        /// </summary>
        private void ChangeView()
        {
            IEnumParameter viewDisplayType = m_data.SafeGet<IEnumParameter>(ApplicationViewContainer.kViewType);
            List<Control> cControls = new List<Control>();

            switch ((ViewType)viewDisplayType.Value)
            {
                case ViewType.Spectrum:
                    if (!FindLayout(MonitorSpectrumLayoutNames.Spectrum))
                    {
                        cControls.Add(m_IFSpecResultControl);
                        cControls.Add(m_signalListResultContol);

                        AddLayout(MonitorSpectrumLayoutNames.Spectrum, LayoutType.HorizontalSpectrumAndTable, cControls);
                    }
                    ActiveLayout(MonitorSpectrumLayoutNames.Spectrum);
                    if (_resultsView.CurrentWindow != m_IFSpecResultControl)
                    {
                        _resultsView.NextWindow();
                    }
                    m_IFSpecResultControl.TurnOnDetBars();
                    break;
                case ViewType.SpectrumWithLimitsTableEditor:

                    // Detector bars go off before the layout with the limits editor is built or
                    // activated.
                    m_IFSpecResultControl.TurnOffDetBars();
                    if (!FindLayout(MonitorSpectrumLayoutNames.SpectrumWithLimitsTableEditor))
                    {
                        cControls.Add(m_limitsTableEditorResultControl);
                        cControls.Add(m_IFSpecResultControl);

                        AddLayout(MonitorSpectrumLayoutNames.SpectrumWithLimitsTableEditor, LayoutType.VerticalTableAndSpectrum, cControls);
                    }
                    ActiveLayout(MonitorSpectrumLayoutNames.SpectrumWithLimitsTableEditor);
                    if (_resultsView.CurrentWindow != m_IFSpecResultControl)
                    {
                        _resultsView.NextWindow();
                    }
                    break;
                case ViewType.SpectrumWithFreqScan:
                    if (!FindLayout(MonitorSpectrumLayoutNames.SpectrumWithFreqScan))
                    {
                        cControls.Add(m_IFSpecFreqScanResultControl);
                        cControls.Add(m_IFSpecResultControl);
                        cControls.Add(m_signalListResultContol);

                        AddLayout(MonitorSpectrumLayoutNames.SpectrumWithFreqScan, LayoutType.HorizontalBargraphSpectrumAndTable, cControls);
                    }
                    ActiveLayout(MonitorSpectrumLayoutNames.SpectrumWithFreqScan);
                    if (_resultsView.CurrentWindow != m_IFSpecResultControl)
                    {
                        _resultsView.NextWindow();
                    }
                    m_IFSpecResultControl.TurnOnDetBars();
                    break;
                case ViewType.SpectrumWithLimitsTableEditorWithFreqScan:
                    m_IFSpecResultControl.TurnOffDetBars();
                    if (!FindLayout(MonitorSpectrumLayoutNames.SpectrumWithLimitsTableEditorWithFreqScan))
                    {
                        cControls.Add(m_limitsTableEditorResultControl);
                        cControls.Add(m_IFSpecFreqScanResultControl);
                        cControls.Add(m_IFSpecResultControl);

                        AddLayout(MonitorSpectrumLayoutNames.SpectrumWithLimitsTableEditorWithFreqScan, LayoutType.VerticalTableAndBargraphSpectrum, cControls);
                    }
                    ActiveLayout(MonitorSpectrumLayoutNames.SpectrumWithLimitsTableEditorWithFreqScan);
                    if (_resultsView.CurrentWindow != m_IFSpecResultControl)
                    {
                        _resultsView.NextWindow();
                    }
                    break;
            }
            // Sizes are recomputed on every view change, even when the layout already existed.
            SetSize();
        }

        /// <summary>
        /// Base sizing runs first. The view client area is then split as desired sizes among the
        /// controls of the current view, and SizeLayout is called last.
        /// </summary>
        protected override void SetSize()
        {
            base.SetSize();
            IEnumParameter viewDisplayType = m_data.SafeGet<IEnumParameter>(ApplicationViewContainer.kViewType);
            int x = this.ViewClientSize.Width;
            int y = this.ViewClientSize.Height;
            switch ((ViewType)viewDisplayType.Value)
            {
                case ViewType.Spectrum:
                    SizeSpectrumLayout(x, y);
                    break;
                case ViewType.SpectrumWithLimitsTableEditor:
                    SizeSpectrumWithLimitsTableEditorLayout(x, y);
                    break;
                case ViewType.SpectrumWithFreqScan:
                    SizeSpectrumWithFreqScanLayout(x, y);
                    break;
                case ViewType.SpectrumWithLimitsTableEditorWithFreqScan:
                    SizeSpectrumWithLimitsTableEditorWithFSLayout(x, y);
                    break;
            }
            SizeLayout();
        }

        private void SizeSpectrumLayout(int x, int y)
        {
            // Does nothing while either control is null, which covers calls made before
            // CreateControls has run.
            if (m_IFSpecResultControl != null && m_signalListResultContol != null)
            {
                // Example: height 600 gives the spectrum 400 and the list 200; with integer
                // division, height 601 gives 400 and 200, so one pixel is left unassigned.
                m_IFSpecResultControl.DesiredSize = new Size(x, (y * 2) / 3);
                m_signalListResultContol.DesiredSize = new Size(x, (y / 3));
            }
        }

        private void SizeSpectrumWithLimitsTableEditorLayout(int x, int y)
        {
            if (m_limitsTableEditorResultControl != null && m_IFSpecResultControl != null)
            {
                // Side by side at full height: width 900 gives the editor 300 and the spectrum
                // 600.
                m_limitsTableEditorResultControl.DesiredSize = new Size(x / 3, y);
                m_IFSpecResultControl.DesiredSize = new Size((x * 2) / 3, y);
            }
        }

        private void SizeSpectrumWithFreqScanLayout(int x, int y)
        {
            if (m_IFSpecFreqScanResultControl != null && m_IFSpecResultControl != null && m_signalListResultContol != null)
            {
                // Stacked as a quarter, a half and a quarter: height 600 gives 150, 300 and 150.
                m_IFSpecFreqScanResultControl.DesiredSize = new Size(x, (y / 4));
                m_IFSpecResultControl.DesiredSize = new Size(x, (y / 2));
                m_signalListResultContol.DesiredSize = new Size(x, (y / 4));
            }
        }

        private void SizeSpectrumWithLimitsTableEditorWithFSLayout(int x, int y)
        {
            if (m_limitsTableEditorResultControl != null && m_IFSpecFreqScanResultControl != null && m_IFSpecResultControl != null)
            {
                // The editor takes a third of the width at full height. The remaining two thirds
                // stack the scan graph over the spectrum in a 1:2 split; 900 by 600 gives 300x600,
                // 600x200 and 600x400.
                m_limitsTableEditorResultControl.DesiredSize = new Size(x / 3, y);
                m_IFSpecFreqScanResultControl.DesiredSize = new Size((x * 2) / 3, y / 3);
                m_IFSpecResultControl.DesiredSize = new Size((x * 2) / 3, (y * 2) / 3);
            }
        }

        /// <summary>
        /// These return null after Dispose.
        /// </summary>
        public IFSpectrumFreqScanResultControl IFSpecFreqScanResultControl { get { return m_IFSpecFreqScanResultControl; } }
        public IFSpectrumResultControl IFSpecResultControl { get { return m_IFSpecResultControl; } }
        public SignalListTableControl SignalListResultContol { get { return m_signalListResultContol; } }


        private void LimitAmplitude_ValueChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Trace of counter: the first call only binds or unbinds the lists and sets counter to 1.
        /// A later call with the editor on hooks EditValueChanged. A later call with it off unhooks
        /// it and returns counter to 0, so the call after that again just sets counter to 1.
        /// </summary>
        private void LimitsTableEditorStateChanged(object sender, EventArgs e)
        {
            bool retainCounter = false;
            // Parameter reads and editor rebinding happen while holding DataObject.SyncRoot.
            lock (DataObject.SyncRoot)
            {
                IBooleanParameter LimitEditorActive = m_data.SafeGet<IBooleanParameter>(Names.LimitsTableEditorState);
                if (LimitEditorActive.Value)
                {
                    IListParameter limX, limY;
                    // Editor on: the selected limit's X and upper lists become the two columns,
                    // the column count and duplicate setting are applied again, and the grid is
                    // refreshed.
                    LimitsXY(m_data, out limX, out limY);
                    m_limitsTableEditorResultControl.NumberOfColumns = 2;
                    m_limitsTableEditorResultControl.AllowDuplicateEntries = true;
                    m_limitsTableEditorResultControl.BindDataSource(new IListParameter[] { limX, limY });
                    m_limitsTableEditorResultControl.RefreshDataGrid();
                }
                else
                {
                    IListParameter limX, limY;
                    // Editor off: unbinds the lists of the limit selected at this moment.
                    LimitsXY(m_data, out limX, out limY);
                    m_limitsTableEditorResultControl.UnbindDataSource(new IListParameter[] { limX, limY });
                }
                IBooleanParameter LimitEditorActiveState = m_data.SafeGet<IBooleanParameter>(Names.LimitsTableEditorState);
                TableEditorControl LimitTableEditor = _dataDictionary.SafeGet<TableEditorControl>("LimitTableEditorControl");
                if (counter != 0)
                {
                    if (LimitEditorActiveState.Value)
                    {
                        LimitTableEditor.EditValueChanged -= new EventHandler(LLEditParameter_ValueChanged);
                        // Removing before adding leaves at most one subscription when the editor
                        // is turned on repeatedly.
                        LimitTableEditor.EditValueChanged += new EventHandler(LLEditParameter_ValueChanged);
                    }
                    else
                    {
                        LimitTableEditor.EditValueChanged -= new EventHandler(LLEditParameter_ValueChanged);
                        counter = 0;
                        retainCounter = true;

                    }
                    // Runs the edit handler directly on every state change that finds counter
                    // non-zero.
                    LLEditParameter_ValueChanged(null, null);
                }

                // retainCounter keeps counter at 0 for the call that just unhooked the handler.
                if (counter == 0 && !retainCounter)
                    counter += 1;
            }
        }

        /// <summary>
        /// Returns at once when the editor has no edit parameters. Otherwise it reads the Y offset
        /// of the selected limit, converting the 1-based SelectedLimit to an index.
        /// </summary>
        public void LLEditParameter_ValueChanged(object sender, EventArgs e)
        {
            TableEditorControl LimitTableEditor = _dataDictionary.SafeGet<TableEditorControl>("LimitTableEditorControl");
            List<INumericParameter> eP = LimitTableEditor.EditParameter;
            if (eP == null)
                return;
            int selectedLimit = m_data.SafeGet<IIntParameter>(Names.SelectedLimit).Value - 1;
            double LimitOffset = m_data.SafeGet<IRelativeAmplitudeParameterArray>(Names.LimitYOffset)[selectedLimit].Value;

        }

        /// <summary>
        /// SelectedLimit is 1-based: a value of 2 picks index 1 of both the LimitX and LimitUpper
        /// arrays. Depends only on the passed dictionary, so it is static.
        /// </summary>
        public static void LimitsXY(IDataDictionary data, out IListParameter limitX, out IListParameter limitY)
        {
            int SelLIm = data.SafeGet<IIntParameter>(Names.SelectedLimit).Value - 1;
            limitX = data.SafeGet<IListParameterArray>(Names.LimitX)[SelLIm];
            limitY = data.SafeGet<IListParameterArray>(Names.LimitUpper)[SelLIm];
        }


        /// <summary>
        /// Maps the limit handler's result to the bar's AB cell: 0 clears it, 1 shows PASS, and any
        /// other value shows FAIL. It then refreshes the bar and raises TraceRefreshed.
        /// </summary>
        private void MeterLimitTest()
        {
            int LimitTest = m_parentMeas.LimitHandler.CLimit();
            if (LimitTest == 0)
                m_measBar.CellAB = "";
            else if (LimitTest == 1)
                m_measBar.CellAB = "PASS";
            else
                m_measBar.CellAB = "FAIL";
            m_measBar.Refresh();

            if (TraceRefreshed != null)
            {
                TraceRefreshed(this, EventArgs.Empty);
            }
        }
        #endregion
    }

    #endregion

}
