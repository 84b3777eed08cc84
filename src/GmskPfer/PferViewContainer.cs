/*
 * Builds and runs the display for the Pfer measurement. The constructor reads named parameters
 * from the measurement's data dictionary and creates seven display controls. It then arranges them
 * into one of three layouts chosen by the "Current View" enum: IQ polar with results, a four-pane
 * quad, or data bits. Front-panel key callbacks point the soft-key panel at context objects, and
 * the X and Y scale panels are rebound to the scale parameters of whichever quad window is
 * current. Parameter change events go through SafeBeginInvoke to redo the layout, toggle
 * dirty-marker indicators or rewrite the PASS/FAIL cell. DrawResults runs under the measurement's
 * SyncRoot, refreshes only the active view's controls, then updates markers.
 */
namespace Agilent.SA.Measurements.GmskPfer
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application.ResourceCatalog;
    using Keysight.SA.Data;
    using Agilent.SA.Graph;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.Gtc;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;

    /// <summary>
    /// The display controls are owned by this container: they are created in AddDisplays, placed
    /// into named layouts by UpdateLayout, and disposed and nulled in Dispose.
    /// </summary>
    [DesignerCategory("")]
    public class PferViewContainer : MeasurementViewContainer
    {
        //Keep a reference to your measurement around, otherwise you always have to cast from IMeasurement
        private PferMeas m_ParentMeas;
        /// <summary>
        /// The measurement bar shown at the top of the view; its CellAB text carries the limit-test
        /// verdict written by DrawResults and UpdatePassFailOnMeasbar.
        /// </summary>
        private GsmMeasBar m_measBar;
        /// <summary>
        /// Receives the Marker and Peak Search key presses and is asked to update markers at the
        /// end of every DrawResults pass, so it must exist before the first draw.
        /// </summary>
        private PferMarkerUIHandler m_markerUiHandler;
                        
        /// <summary>
        /// The parent measurement's data dictionary; every parameter field below is looked up from
        /// it by name.
        /// </summary>
        private IDataDictionary m_data;

        /// <summary>
        /// Its value drives the DirtyMarker visibility on all seven display controls through
        /// OnDirtyMarkerFlag_ValueChanged.
        /// </summary>
        private IBooleanParameter m_dirtyMarkerFlag;
        /// <summary>
        /// Enum parameter whose value is cast to ViewSelect to choose the layout, the scale-panel
        /// bindings and which results DrawResults refreshes.
        /// </summary>
        private IEnumParameter m_viewSwitch;
        private IBooleanParameter m_isPausing;
        /// <summary>
        /// Together with m_totalPassFail this decides the CellAB text: limit test off gives a blank
        /// cell, on with a pass gives "PASS", on with a fail gives "FAIL".
        /// </summary>
        private IBooleanParameter m_limitTestState;
        private IBooleanParameter m_totalPassFail;

        /// <summary>
        /// Scale parameters for the "Phase Error" window: reference value, units per division,
        /// reference position and auto-scale flag for each axis.
        /// </summary>
        private IDoubleParameter m_yScaleRefPhaseErr;
        private IDoubleParameter m_yScaleDivPhaseErr;
        private IEnumParameter m_yScaleRefPosPhaseErr;
        private IBooleanParameter m_yScaleAutoPhaseErr;
        private IDoubleParameter m_xScaleRefPhaseErr;
        private IDoubleParameter m_xScaleDivPhaseErr;
        private IEnumParameter m_xScaleRefPosPhaseErr;
        private IBooleanParameter m_xScaleAutoPhaseErr;

        /// <summary>
        /// The same eight scale parameters for the "Phase Error w/Freq" window.
        /// </summary>
        private IDoubleParameter m_yScaleRefPhaseErrWithFreq;
        private IDoubleParameter m_yScaleDivPhaseErrWithFreq;
        private IEnumParameter m_yScaleRefPosPhaseErrWithFreq;
        private IBooleanParameter m_yScaleAutoPhaseErrWithFreq;
        private IDoubleParameter m_xScaleRefPhaseErrWithFreq;
        private IDoubleParameter m_xScaleDivPhaseErrWithFreq;
        private IEnumParameter m_xScaleRefPosPhaseErrWithFreq;
        private IBooleanParameter m_xScaleAutoPhaseErrWithFreq;

        /// <summary>
        /// Scale parameters for the "RF Envelope" window; unlike the phase-error sets, Y uses
        /// amplitude types and X uses time types.
        /// </summary>
        private IAmplitudeParameter m_yScaleRefRfEnvelope;
        private IRelativeAmplitudeParameter m_yScaleDivRfEnvelope;
        private IEnumParameter m_yScaleRefPosRfEnvelope;
        private IBooleanParameter m_yScaleAutoRfEnvelope;
        private ITimeParameter m_xScaleRefRfEnvelope;
        private ITimeParameter m_xScaleDivRfEnvelope;
        private IEnumParameter m_xScaleRefPosRfEnvelope;
        private IBooleanParameter m_xScaleAutoRfEnvelope;

        /// <summary>
        /// The data-bits results control, the only control in the DataBits layout.
        /// </summary>
        private PferDataBitsResultControl m_resultMetricsControl;
        private PferQuadResultControl m_resultMetricsControlForQuadView;
        /// <summary>
        /// Two instances of the same graph class; they are told apart by the name passed at
        /// construction and by the marker trace given to InitializeParameters.
        /// </summary>
        private PhaseErrorGraphControl m_phaseErrGraphControl;
        private PhaseErrorGraphControl m_phaseErrWithFreqGraphControl;
        private AmplitudeGraphControl m_amplitudeGraphControl;
        private PferPolarGraphControl m_polarGraphControl;
        private PferPolarResultControl m_resultMetricsControlForPolarView;

        private IContainer components;

        /// <summary>
        /// Constructor
        /// </summary>
        public PferViewContainer()
        {
            //Needed for designer support - don't remove
            InitializeComponent();
        }

        // Maps the marker trace to the graph
        public Hashtable GraphToMarkerTable
        {
            // Keys are MarkerTrace values and values are the graph objects that CreateGraphTable
            // registers.
            get
            {
                return this.m_graphToMarkerTable;
            }
        }
        /// <summary>
        /// The table is filled once in the constructor, after the display controls exist.
        /// </summary>
        private Hashtable m_graphToMarkerTable = new Hashtable();

        //Constructor & initializer
        public PferViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // The direct cast throws InvalidCastException if the measurement is not a PferMeas, so
            // this view can only host that measurement type.
            m_ParentMeas = (PferMeas)theMeas;
            m_data = m_ParentMeas.DataDictionary;

            //Needed for designer support - don't remove
            InitializeComponent();

            //Initialize data objects
            InitializeDataObjects();

            //Create and add the measurement bar
            m_measBar = new GsmMeasBar(m_ParentMeas);
            // CellAB starts as a single space, the same text used later when the limit test is
            // off.
            m_measBar.UseCellAB = true;
            m_measBar.CellAB = " ";
            Controls.Add(m_measBar);
            // The bar is added as a child control and is also registered as the container's
            // measurement bar.
            MeasurementBar = m_measBar;
            //Update associations w/new controls
            UpdateAssociations();
            // The bar's value-changed events are wired through the container's
            // EventConnectionManager, the same manager that holds the parameter subscriptions made
            // in InitializeDataObjects.
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
            CreateSoftPanels();
            // AddDisplays must run before UpdateLayout because UpdateLayout puts the control
            // fields into layouts and SetSize sizes them; reversing the two would add null entries
            // to the first layout.
            UseSplitterLayout();
            AddDisplays();
            UpdateLayout();
            // The termination provider is built over the same data dictionary the view reads from.
            this.TerminationProvider = new SOAppsTerminationProvider(this.m_data);
            InitializeDisplayContext();            

            // Populate the MarkerTable
            CreateGraphTable();
            // Created last; until this line runs, DrawResults and the marker key callbacks have no
            // handler to call.
            m_markerUiHandler = new PferMarkerUIHandler(m_ParentMeas, this, m_ParentMeas.MarkerDataHandler);

        }

        /// <summary>
        /// Runs the full two-argument constructor first, then records the soft panel to show by
        /// default.
        /// </summary>
        public PferViewContainer(IMeasurement theMeas, IApplicationView parentView, SoftPanelActivationInfo defPanel)
            : this(theMeas, parentView)
        {
            this.DefaultPanel = defPanel;
        }

        /// <summary>
        /// Must run after AddDisplays, because each entry reads a graph object through a control
        /// property; Hashtable.Add throws ArgumentException on a duplicate key, so this may only
        /// run once per instance.
        /// </summary>
        private void CreateGraphTable()
        {
            // The table holds the graph objects that exist now; replacing a control later through
            // its property setter leaves the old graph in the table.
            this.m_graphToMarkerTable.Add(MarkerTrace.IQPolarGraph, PolarGraphControl.PolarGraph);
            this.m_graphToMarkerTable.Add(MarkerTrace.PhaseError, PhaseErrGraphControl.Graph);
            this.m_graphToMarkerTable.Add(MarkerTrace.PhaseErrorWithFreq, PhaseErrWithFreqGraphControl.Graph);
            this.m_graphToMarkerTable.Add(MarkerTrace.RFEnvelope, AmplitudeGraphControl.Graph);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // With disposing false only the base class cleanup runs and none of the child controls
            // are touched.
            if (disposing)
            {
                if (components != null) components.Dispose();

                // Release references to data objects
                if (m_measBar != null)
                {
                    // The bar's active function has its selected object cleared before the bar is
                    // disposed.
                    m_measBar.ActiveFunction.SelectedObject = null;
                    m_measBar.Dispose();
                    m_measBar = null;
                }

                // Each display control is disposed and its field set to null; the null checks make
                // a second Dispose call a no-op for these controls.
                if (m_resultMetricsControl != null)
                {
                    m_resultMetricsControl.Dispose();
                    m_resultMetricsControl = null;
                }

                if (m_resultMetricsControlForQuadView != null)
                {
                    m_resultMetricsControlForQuadView.Dispose();
                    m_resultMetricsControlForQuadView = null;
                }

                if (m_phaseErrGraphControl != null)
                {
                    m_phaseErrGraphControl.Dispose();
                    m_phaseErrGraphControl = null;
                }

                if (m_phaseErrWithFreqGraphControl != null)
                {
                    m_phaseErrWithFreqGraphControl.Dispose();
                    m_phaseErrWithFreqGraphControl = null;
                }

                if (m_amplitudeGraphControl != null)
                {
                    m_amplitudeGraphControl.Dispose();
                    m_amplitudeGraphControl = null;
                }

                if (m_polarGraphControl != null)
                {
                    m_polarGraphControl.Dispose();
                    m_polarGraphControl = null;
                }

                if (m_resultMetricsControlForPolarView != null)
                {
                    m_resultMetricsControlForPolarView.Dispose();
                    m_resultMetricsControlForPolarView = null;
                }
            }

            // Base disposal runs last, after the children created here have been released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Do not modify - required for design support
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "PferViewContainer";
        }        

        /// <summary>
        /// Used to initialize data objects
        /// </summary>
        private void InitializeDataObjects()
        {
            // SafeGet looks each parameter up by its dictionary name, and the direct cast throws
            // if the stored parameter has a different type. Renaming a key here or in the
            // measurement's dictionary must be done on both sides.
            m_dirtyMarkerFlag = (IBooleanParameter)m_data.SafeGet("DirtyMarker");
            // Subscriptions are made through EventConnectionManager rather than by attaching event
            // handlers directly on the parameters.
            EventConnectionManager.Add(m_dirtyMarkerFlag, this.OnDirtyMarkerFlag_ValueChanged);
            m_viewSwitch = (IEnumParameter)m_data.SafeGet("Current View");
            EventConnectionManager.Add(m_viewSwitch, this.ViewSwitch_ValueChanged);
            // Fetched without a subscription; the same dictionary key "m_isPausing" is passed by
            // name to the sweep panel in ProcessSweepKey.
            m_isPausing = (IBooleanParameter)m_data.SafeGet("m_isPausing");

            m_limitTestState = (IBooleanParameter)m_data.SafeGet("Limit Test");
            // Both the limit-test switch and the total verdict feed the same handler, so a change
            // to either recomputes the CellAB text.
            EventConnectionManager.Add(m_limitTestState, this.PassFail_ValueChanged);

            m_totalPassFail = (IBooleanParameter)m_data.SafeGet("Total Pass Fail");
            EventConnectionManager.Add(m_totalPassFail, this.PassFail_ValueChanged);

            // Each scale key is an axis prefix plus the window name, e.g. "YScaleDiv_" + "Phase
            // Error"; the window names match the ResultName values set in AddDisplays.
            m_yScaleRefPhaseErr = (IDoubleParameter)m_data.SafeGet("YScaleRef_Phase Error");
            m_yScaleDivPhaseErr = (IDoubleParameter)m_data.SafeGet("YScaleDiv_Phase Error");
            m_yScaleRefPosPhaseErr = (IEnumParameter)m_data.SafeGet("YScaleRefPos_Phase Error");
            m_yScaleAutoPhaseErr = (IBooleanParameter)m_data.SafeGet("YScaleAuto_Phase Error");
            m_xScaleRefPhaseErr = (IDoubleParameter)m_data.SafeGet("XScaleRef_Phase Error");
            m_xScaleDivPhaseErr = (IDoubleParameter)m_data.SafeGet("XScaleDiv_Phase Error");
            m_xScaleRefPosPhaseErr = (IEnumParameter)m_data.SafeGet("XScaleRefPos_Phase Error");
            m_xScaleAutoPhaseErr = (IBooleanParameter)m_data.SafeGet("XScaleAuto_Phase Error");

            m_yScaleRefPhaseErrWithFreq = (IDoubleParameter)m_data.SafeGet("YScaleRef_Phase Error w/Freq");
            m_yScaleDivPhaseErrWithFreq = (IDoubleParameter)m_data.SafeGet("YScaleDiv_Phase Error w/Freq");
            m_yScaleRefPosPhaseErrWithFreq = (IEnumParameter)m_data.SafeGet("YScaleRefPos_Phase Error w/Freq");
            m_yScaleAutoPhaseErrWithFreq = (IBooleanParameter)m_data.SafeGet("YScaleAuto_Phase Error w/Freq");
            m_xScaleRefPhaseErrWithFreq = (IDoubleParameter)m_data.SafeGet("XScaleRef_Phase Error w/Freq");
            m_xScaleDivPhaseErrWithFreq = (IDoubleParameter)m_data.SafeGet("XScaleDiv_Phase Error w/Freq");
            m_xScaleRefPosPhaseErrWithFreq = (IEnumParameter)m_data.SafeGet("XScaleRefPos_Phase Error w/Freq");
            m_xScaleAutoPhaseErrWithFreq = (IBooleanParameter)m_data.SafeGet("XScaleAuto_Phase Error w/Freq");

            // The RF Envelope Y reference and per-division parameters are amplitude types, not
            // plain doubles, so a double-typed panel field cannot receive them through the same
            // cast.
            m_yScaleRefRfEnvelope = (IAmplitudeParameter)this.m_data.SafeGet("YScaleRef_RF Envelope");
            m_yScaleDivRfEnvelope = (IRelativeAmplitudeParameter)this.m_data.SafeGet("YScaleDiv_RF Envelope");
            m_yScaleRefPosRfEnvelope = (IEnumParameter)this.m_data.SafeGet("YScaleRefPos_RF Envelope");
            m_yScaleAutoRfEnvelope = (IBooleanParameter)this.m_data.SafeGet("YScaleAuto_RF Envelope");

            // The RF Envelope X axis is time based, so both its reference and its per-division
            // parameters are time parameters.
            m_xScaleRefRfEnvelope = (ITimeParameter)this.m_data.SafeGet("XScaleRef_RF Envelope");
            m_xScaleDivRfEnvelope = (ITimeParameter)this.m_data.SafeGet("XScaleDiv_RF Envelope");
            m_xScaleRefPosRfEnvelope = (IEnumParameter)this.m_data.SafeGet("XScaleRefPos_RF Envelope");
            m_xScaleAutoRfEnvelope = (IBooleanParameter)this.m_data.SafeGet("XScaleAuto_RF Envelope");
        }

        /// <summary>
        /// This method initializes any DisplayContextObjects
        /// </summary>
        private void InitializeDisplayContext()
        {
        }

        /// <summary>
        /// Method to create the softpanels for this view
        /// </summary>
        private void CreateSoftPanels()
        {
        }

        /// <summary>
        /// This method adds the displays of the view application
        /// </summary>
        private void AddDisplays()
        {
            //Data Bits Control
            m_resultMetricsControl = new PferDataBitsResultControl(this.m_data);
            // Name and ResultName get the same string through a chained assignment; the graph
            // windows' ResultName strings are the ones DoHKEYAmplitude and DoHKEYSpan compare
            // against.
            m_resultMetricsControl.Name = m_resultMetricsControl.ResultName = "GraphDataBits";

            // The polar graph and both result-metric controls take the data dictionary at
            // construction, as does the RF envelope control below.
            m_polarGraphControl = new PferPolarGraphControl(this.m_data);
            m_polarGraphControl.Name = m_polarGraphControl.ResultName = "GraphIqMeasuredPolarVector";
            
            m_resultMetricsControlForPolarView = new PferPolarResultControl(this.m_data);
            m_resultMetricsControlForPolarView.Name = m_resultMetricsControlForPolarView.ResultName = "GraphIqMeasuredResultMetrics";

            m_resultMetricsControlForQuadView = new PferQuadResultControl(this.m_data);
            m_resultMetricsControlForQuadView.Name = m_resultMetricsControlForQuadView.ResultName = "GraphQuadResultMetrics";

            // The constructor argument and the ResultName must both be exactly "Phase Error", or
            // the scale panels will not recognise the window.
            m_phaseErrGraphControl = new PhaseErrorGraphControl("Phase Error");
            m_phaseErrGraphControl.Name = m_phaseErrGraphControl.ResultName = "Phase Error";

            m_phaseErrWithFreqGraphControl = new PhaseErrorGraphControl("Phase Error w/Freq");
            m_phaseErrWithFreqGraphControl.Name = m_phaseErrWithFreqGraphControl.ResultName = "Phase Error w/Freq";

            // This control is bound to the data dictionary and the RF Envelope result name in one
            // call, so it needs no InitializeParameters step.
            m_amplitudeGraphControl = new AmplitudeGraphControl(this.m_data,"RF Envelope");
            m_amplitudeGraphControl.Name = m_amplitudeGraphControl.ResultName = "RF Envelope";

            // Only the two phase-error graphs get this second step, which ties each to the data
            // dictionary, its MarkerTrace index cast to int, and its result name.
            m_phaseErrGraphControl.InitializeParameters(m_data, (int)MarkerTrace.PhaseError, "Phase Error");
            m_phaseErrWithFreqGraphControl.InitializeParameters(m_data, (int)MarkerTrace.PhaseErrorWithFreq, "Phase Error w/Freq");
        }

        /// <summary>
        /// Callback for the Marker To Key
        /// </summary>
        protected override void ProcessNextMarkerKey()
        {
            // Marker To shows a blank panel built from a resource and a numeric argument; no
            // marker action is taken here.
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                                    new object[] { SoftpanelResources.MarkerTo, 14522 }));
        }

        /// <summary>
        /// Callback for the Marker Function Key
        /// </summary>
        protected override void ProcessMarkerFunctionKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                                    new object[] { SoftpanelResources.MarkerFunction, 14529 }));
        }


        protected override void ProcessMarkerKey()
        {
            // The Marker key is handed entirely to the marker UI handler.
            m_markerUiHandler.MarkerHKeyPressed();
        }

        protected override void ProcessPeakSearchKey()
        {
            // Peak Search first switches the soft-key context to a blank panel and then lets the
            // marker handler perform the key's action.
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                                    new object[] { SoftpanelResources.PeakSearch, 14547 }));

            m_markerUiHandler.PeakSearchHKeyPressed();
        }

        /// <summary>
        /// An empty override, and base is not called, so the Frequency key does nothing in this
        /// view.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
        }

        protected override void ProcessMeasSetupKey()
        {
            // The setup panel receives the measurement object itself rather than the data
            // dictionary.
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), new object[] { m_ParentMeas }));
        }

        protected override void ProcessNextWindowKey()
        {
            // The base call moves the current window first, so UpdateXorYScalePanel sees the newly
            // selected window's ResultName.
            base.ProcessNextWindowKey();
            UpdateXorYScalePanel(); //This will update both X and Y scale since all contain update XorYScalePanel()
        }

        /// <summary>
        /// Only the scale panel currently shown is rebound; if the current panel is neither scale
        /// panel, nothing changes.
        /// </summary>
        private void UpdateXorYScalePanel()
        {
            // The type test on the current panel info picks between DoHKEYAmplitude and
            // DoHKEYSpan.
            SoftPanelInfo panelInfo = PanelBase.GetCurrentInformation();

            if (panelInfo is PferAmplitudeYScalePanelInfo)
            {
                PferAmplitudeYScalePanelInfo yScale = panelInfo as PferAmplitudeYScalePanelInfo;
                this.DoHKEYAmplitude(yScale);
            }
            else if (panelInfo is PferXScalePanelInfo)
            {                
                PferXScalePanelInfo xScale = panelInfo as PferXScalePanelInfo;
                this.DoHKEYSpan(xScale);
            }
        }

        /// <summary>
        /// Callback for the Span X Scale Key
        /// </summary>
        protected override void ProcessSpanKey()
        {
            // The X scale panel is opened with this container as its only argument.
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PferXScalePanelInfo), new object[] { this }));
        }

        /// <summary>
        /// Callback for the Amplitude Y Scale Key
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            // The Y scale panel is opened the same way, with this container as its only argument.
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PferAmplitudeYScalePanelInfo), new object[] { this}));
        }

        /// <summary>
        /// Callback for the Bandwidth Key
        /// </summary>
        protected override void ProcessBWKey()
        {
            // Bandwidth and Trace each map to a blank panel built from a resource and a numeric
            // argument.
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                                    new object[] { SoftpanelResources.BandWidth, 14508 }));
        }

        /// <summary>
        /// Callback for the Trace Key
        /// </summary>
        protected override void ProcessTraceKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                                    new object[] { SoftpanelResources.TraceDetector, 14507 }));
        }

        /// <summary>
        /// Callback for the View/Display Key
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            // The View/Display panel gets this container and an extra numeric argument passed
            // unchanged to SoftPanelActivationInfo.
            this.PanelBase.SetContext(
                new SoftPanelActivationInfo(
                typeof(PanelInfoViewDisplay), 
                new object[] { this }, 
                0x00000001));

        }

        /// <summary>
        /// Callback for the Trigger Key
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            // The trigger panel uses the base class's data dictionary plus three flags passed as
            // given.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] { base._dataDictionary, true, true, true }));
        }

        /// <summary>
        /// Callback for the Sweep/Control Key
        /// </summary>
        protected override void ProcessSweepKey()
        {
            // The sweep panel is given the pause parameter by its dictionary name and two numeric
            // arguments passed unchanged.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo), new object[] { base._dataDictionary, "m_isPausing", 3273, 3290 }));
        }

        #region Response to HKEY function calls

        /// <summary>
        /// Points the four Y-scale soft keys at the parameters of the window in focus. A null panel
        /// info is ignored.
        /// </summary>
        public void DoHKEYAmplitude(PferAmplitudeYScalePanelInfo yScalePanelInfo)
        {
            if (yScalePanelInfo != null)
            {
                // The raw enum value is cast to ViewSelect; a value outside the named cases falls
                // to the default branch.
                ViewSelect viewMode = (ViewSelect)m_viewSwitch.Value;

                switch (viewMode)
                {
                    case ViewSelect.Quad:
                        {
                            // In Quad view the choice is made by the current window's ResultName
                            // string, so these literals must match the names set in AddDisplays.
                            if (CurrentView.CurrentWindow.ResultName == "Phase Error")
                            {
                                yScalePanelInfo.RefValue.Visible = true;
                                yScalePanelInfo.RefValue.SelectedDataParameter = m_yScaleRefPhaseErr;
                                yScalePanelInfo.ScalePerDiv.Visible = true;
                                yScalePanelInfo.ScalePerDiv.SelectedDataParameter = m_yScaleDivPhaseErr;
                                yScalePanelInfo.RefPosition.Visible = true;
                                yScalePanelInfo.RefPosition.SelectedEnumParameter = m_yScaleRefPosPhaseErr;
                                yScalePanelInfo.AutoScaling.Visible = true;
                                yScalePanelInfo.AutoScaling.SelectedBooleanParameter = m_yScaleAutoPhaseErr;
                            }
                            else if (CurrentView.CurrentWindow.ResultName == "Phase Error w/Freq")
                            {
                                yScalePanelInfo.RefValue.Visible = true;
                                yScalePanelInfo.RefValue.SelectedDataParameter = m_yScaleRefPhaseErrWithFreq;
                                yScalePanelInfo.ScalePerDiv.Visible = true;
                                yScalePanelInfo.ScalePerDiv.SelectedDataParameter = m_yScaleDivPhaseErrWithFreq;
                                yScalePanelInfo.RefPosition.Visible = true;
                                yScalePanelInfo.RefPosition.SelectedEnumParameter = m_yScaleRefPosPhaseErrWithFreq;
                                yScalePanelInfo.AutoScaling.Visible = true;
                                yScalePanelInfo.AutoScaling.SelectedBooleanParameter = m_yScaleAutoPhaseErrWithFreq;
                            }
                            else if (CurrentView.CurrentWindow.ResultName == "RF Envelope")
                            {
                                yScalePanelInfo.RefValue.Visible = true;
                                yScalePanelInfo.RefValue.SelectedDataParameter = m_yScaleRefRfEnvelope;
                                yScalePanelInfo.ScalePerDiv.Visible = true;
                                yScalePanelInfo.ScalePerDiv.SelectedDataParameter = m_yScaleDivRfEnvelope;
                                yScalePanelInfo.RefPosition.Visible = true;
                                yScalePanelInfo.RefPosition.SelectedEnumParameter = m_yScaleRefPosRfEnvelope;
                                yScalePanelInfo.AutoScaling.Visible = true;
                                yScalePanelInfo.AutoScaling.SelectedBooleanParameter = m_yScaleAutoRfEnvelope;
                            }
                            else
                            {
                                // The fourth quad pane, the results table, has no scale
                                // parameters, so all four keys are hidden.
                                yScalePanelInfo.RefValue.Visible = false;
                                yScalePanelInfo.ScalePerDiv.Visible = false;
                                yScalePanelInfo.RefPosition.Visible = false;
                                yScalePanelInfo.AutoScaling.Visible = false;
                            }
                        }
                        break;
                    // The polar and data-bits views offer no scale editing; the explicit cases
                    // share the default branch and hide every key.
                    case ViewSelect.IQPolarAndResults:
                    case ViewSelect.DataBits:
                    default:
                        yScalePanelInfo.RefValue.Visible = false;
                        yScalePanelInfo.ScalePerDiv.Visible = false;
                        yScalePanelInfo.RefPosition.Visible = false;
                        yScalePanelInfo.AutoScaling.Visible = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Mirrors DoHKEYAmplitude for the X axis, with the same ResultName matching and hiding
        /// rules. A null panel info is ignored.
        /// </summary>
        public void DoHKEYSpan(PferXScalePanelInfo xScalePanelInfo)
        {
            if (xScalePanelInfo != null)
            {
                ViewSelect viewMode = (ViewSelect)m_viewSwitch.Value;

                switch (viewMode)
                {
                    case ViewSelect.Quad:
                        {
                            if (CurrentView.CurrentWindow.ResultName == "Phase Error")
                            {
                                xScalePanelInfo.RefValue.Visible = true;
                                xScalePanelInfo.RefValue.SelectedDataParameter = m_xScaleRefPhaseErr;
                                xScalePanelInfo.ScalePerDiv.Visible = true;
                                xScalePanelInfo.ScalePerDiv.SelectedDataParameter = m_xScaleDivPhaseErr;
                                xScalePanelInfo.RefPosition.Visible = true;
                                xScalePanelInfo.RefPosition.SelectedEnumParameter = m_xScaleRefPosPhaseErr;
                                xScalePanelInfo.AutoScaling.Visible = true;
                                xScalePanelInfo.AutoScaling.SelectedBooleanParameter = m_xScaleAutoPhaseErr;
                            }
                            else if (CurrentView.CurrentWindow.ResultName == "Phase Error w/Freq")
                            {
                                xScalePanelInfo.RefValue.Visible = true;
                                xScalePanelInfo.RefValue.SelectedDataParameter = m_xScaleRefPhaseErrWithFreq;
                                xScalePanelInfo.ScalePerDiv.Visible = true;
                                xScalePanelInfo.ScalePerDiv.SelectedDataParameter = m_xScaleDivPhaseErrWithFreq;
                                xScalePanelInfo.RefPosition.Visible = true;
                                xScalePanelInfo.RefPosition.SelectedEnumParameter = m_xScaleRefPosPhaseErrWithFreq;
                                xScalePanelInfo.AutoScaling.Visible = true;
                                xScalePanelInfo.AutoScaling.SelectedBooleanParameter = m_xScaleAutoPhaseErrWithFreq;
                            }
                            else if (CurrentView.CurrentWindow.ResultName == "RF Envelope")
                            {
                                // For RF Envelope the reference and per-division keys are bound to
                                // time parameters.
                                xScalePanelInfo.RefValue.Visible = true;
                                xScalePanelInfo.RefValue.SelectedDataParameter = m_xScaleRefRfEnvelope;
                                xScalePanelInfo.ScalePerDiv.Visible = true;
                                xScalePanelInfo.ScalePerDiv.SelectedDataParameter = m_xScaleDivRfEnvelope;
                                xScalePanelInfo.RefPosition.Visible = true;
                                xScalePanelInfo.RefPosition.SelectedEnumParameter = m_xScaleRefPosRfEnvelope;
                                xScalePanelInfo.AutoScaling.Visible = true;
                                xScalePanelInfo.AutoScaling.SelectedBooleanParameter = m_xScaleAutoRfEnvelope;
                            }
                            else
                            {
                                xScalePanelInfo.RefValue.Visible = false;
                                xScalePanelInfo.ScalePerDiv.Visible = false;
                                xScalePanelInfo.RefPosition.Visible = false;
                                xScalePanelInfo.AutoScaling.Visible = false;
                            }
                        }
                        break;
                    // As for the Y scale, no X scale keys are shown outside Quad view.
                    case ViewSelect.IQPolarAndResults:
                    case ViewSelect.DataBits:
                    default:
                        xScalePanelInfo.RefValue.Visible = false;
                        xScalePanelInfo.ScalePerDiv.Visible = false;
                        xScalePanelInfo.RefPosition.Visible = false;
                        xScalePanelInfo.AutoScaling.Visible = false;
                        break;
                }
            }
        }

        #endregion

        #region Observation delegates

        /// <summary>
        /// Callback for when the dirty marker flag has changed.
        /// </summary>        
        private void OnDirtyMarkerFlag_ValueChanged(object sender, System.EventArgs e)
        {
            // The updates run through SafeBeginInvoke rather than directly inside the parameter's
            // change notification.
            this.SafeBeginInvoke(new MethodInvoker(
                delegate()
                {
                    // The same flag value is applied to the DirtyMarker of all seven display
                    // controls, including those not in the active layout, and each is repainted
                    // with Invalidate(false), which leaves child controls out.
                    PolarGraphControl.PolarGraph.DirtyMarker.Visible = this.m_dirtyMarkerFlag.Value;
                    PolarGraphControl.PolarGraph.Invalidate(false);

                    ResultMetricsControlForPolarView.PolarResultMetrics.DirtyMarker.Visible = this.m_dirtyMarkerFlag.Value;
                    ResultMetricsControlForPolarView.PolarResultMetrics.Invalidate(false);

                    PhaseErrGraphControl.Graph.DirtyMarker.Visible = this.m_dirtyMarkerFlag.Value;
                    PhaseErrGraphControl.Graph.Invalidate(false);

                    PhaseErrWithFreqGraphControl.Graph.DirtyMarker.Visible = this.m_dirtyMarkerFlag.Value;
                    PhaseErrWithFreqGraphControl.Graph.Invalidate(false);

                    AmplitudeGraphControl.Graph.DirtyMarker.Visible = this.m_dirtyMarkerFlag.Value;
                    AmplitudeGraphControl.Graph.Invalidate(false);

                    ResultMetricsControlForQuadView.QuadResultMetrics.DirtyMarker.Visible = this.m_dirtyMarkerFlag.Value;
                    ResultMetricsControlForQuadView.QuadResultMetrics.Invalidate(false);

                    ResultMetricsControl.ResultMetrics.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                    ResultMetricsControl.ResultMetrics.Invalidate(false);
                }));
        }

        /// <summary>
        /// Sets the layout when view is switched
        /// </summary>
        private void ViewSwitch_ValueChanged(object sender, System.EventArgs e)
        {
            // A change of "Current View" rebuilds or reactivates the layout through the same
            // SafeBeginInvoke path.
            this.SafeBeginInvoke(new MethodInvoker(
                delegate()
                {
                    //update the layout
                    this.UpdateLayout();
                }));
        }
        #endregion 

        #region Drawing methods

        /// <summary>
        /// Builds each named layout only the first time its view is chosen; later switches just
        /// reactivate the cached layout. It then resizes and rebinds any open scale panel.
        /// </summary>
        private void UpdateLayout()
        {
            // The list is only used when a layout does not exist yet; otherwise it stays empty.
            List<Control> controlList = new List<Control>();
            // The parameter is fetched again from the dictionary on every layout update, replacing
            // the field set in InitializeDataObjects.
            m_viewSwitch = (IEnumParameter)this.m_data.SafeGet("Current View");

            // There is no default case, so an unlisted view value leaves the active layout
            // unchanged but still runs SetSize and the scale-panel refresh.
            switch ((ViewSelect)m_viewSwitch.Value)
            {
                case ViewSelect.IQPolarAndResults:
                    {
                        if (!this.FindLayout("IQPolar"))
                        {
                            // The polar layout splits its area between the results table and the
                            // polar graph; SetSize later gives them 30 and 70 percent of the
                            // width.
                            controlList.Add(m_resultMetricsControlForPolarView);
                            controlList.Add(m_polarGraphControl);
                            this.AddLayout("IQPolar", LayoutType.EqualSizeHorizontal, controlList);
                        }

                        // The numeric argument is passed unchanged to ActiveLayout; the DataBits
                        // layout below is activated without one.
                        ActiveLayout("IQPolar", 0x00000002);
                    }
                    break;
                case ViewSelect.Quad:
                    {
                        if (!this.FindLayout("Quad"))
                        {
                            // Four controls fill the Complex3x2 layout: both phase-error graphs,
                            // the RF envelope graph and the quad results table.
                            controlList.Add(m_phaseErrGraphControl);
                            controlList.Add(m_phaseErrWithFreqGraphControl);
                            controlList.Add(m_amplitudeGraphControl);
                            controlList.Add(m_resultMetricsControlForQuadView);
                            this.AddLayout("Quad", LayoutType.Complex3x2, controlList);
                        }

                        ActiveLayout("Quad", 0x00000001);
                    }
                    break;
                case ViewSelect.DataBits:
                    {
                        if (!FindLayout("DataBits"))
                        {
                            // The data-bits control fills the whole client area on its own.
                            controlList.Add(m_resultMetricsControl);
                            AddLayout("DataBits", LayoutType.FillClientArea, controlList);
                        }

                        ActiveLayout("DataBits");
                    }
                    break;
            }

            // Sizing follows layout activation so that the desired sizes apply to the layout now
            // in use.
            SetSize();

            // Rebinding last makes an open X or Y scale panel reflect the new view, for example
            // hiding all keys after switching from Quad to DataBits.
            this.UpdateXorYScalePanel();
        }

        /// <summary>
        /// Sets DesiredSize on each control of the current view from the client size, then applies
        /// it with SizeLayout. Example: a 1001 x 601 client gives pferResultsWidth 300 (300.3
        /// truncated), halfWidth 500 and halfHeight 300.
        /// </summary>
        protected override void SetSize()
        {
            int width = this.ViewClientSize.Width;
            int height = this.ViewClientSize.Height;
            // The cast truncates, and the polar graph gets the remainder, so the two panes always
            // add up to the full width.
            int pferResultsWidth = (int)(width * 0.3);
            int halfWidth = width / 2;
            int halfHeight = height / 2;

            // m_viewSwitch is only assigned in InitializeDataObjects and UpdateLayout, so this
            // guard skips sizing if SetSize runs before either.
            if (m_viewSwitch == null)
            {
                return;
            }
            ViewSelect viewMode = (ViewSelect)m_viewSwitch.Value;
            switch (viewMode)
            {
                case ViewSelect.IQPolarAndResults:
                    {
                        // Each control is null-checked because Dispose nulls these fields.
                        if (m_resultMetricsControlForPolarView != null)
                        {
                            m_resultMetricsControlForPolarView.DesiredSize = new Size(pferResultsWidth, height);
                        }
                        if (m_polarGraphControl != null)
                        {
                            // With a width of 1000 the results table gets 300 pixels and the polar
                            // graph 700.
                            m_polarGraphControl.DesiredSize = new Size(width - pferResultsWidth, height);
                        }
                    }
                    break;
                case ViewSelect.Quad:
                    {
                        if (m_phaseErrGraphControl != null)
                        {
                            // The left column and top row use the rounded-down halves, and the
                            // right column and bottom row take "width - halfWidth" and "height -
                            // halfHeight". With 1001 x 601 the panes are 500 and 501 wide and 300
                            // and 301 high, so no pixel is lost to odd sizes.
                            m_phaseErrGraphControl.DesiredSize = new Size(halfWidth, halfHeight);
                        }

                        if (m_phaseErrWithFreqGraphControl != null)
                        {
                            m_phaseErrWithFreqGraphControl.DesiredSize = new Size(width - halfWidth, halfHeight);
                        }

                        if (m_amplitudeGraphControl != null)
                        {
                            m_amplitudeGraphControl.DesiredSize = new Size(halfWidth, height - halfHeight);
                        }

                        if (m_resultMetricsControlForQuadView != null)
                        {
                            m_resultMetricsControlForQuadView.DesiredSize = new Size(width - halfWidth, height - halfHeight);
                        }
                    }
                    break;
                case ViewSelect.DataBits:
                    {
                        if (m_resultMetricsControl != null)
                        {
                            m_resultMetricsControl.DesiredSize = new System.Drawing.Size(width, height);
                        }
                    }
                    break;
            }

            // SizeLayout runs even when the view value matches no case, so the layout is reapplied
            // with unchanged desired sizes.
            this.SizeLayout();            
        }
        #endregion

        #region Result Drawing methods

        /// <summary> DrawResults()
        /// Process the Get Data-UpdateGraph-DrawResults Sequence.
        /// </summary>
        protected override void DrawResults()
        {
            // The whole draw holds the measurement's SyncRoot, so code locking the same object is
            // excluded while results are read and drawn.
            lock (m_ParentMeas.SyncRoot)
            {
                // New results are drawn only when the measurement reports an update is due;
                // otherwise only the marker update below runs.
                bool needDrawResult = this.m_ParentMeas.GetStatusForUpdate();
                if (needDrawResult)
                {
                    // The same pass/fail rule as UpdatePassFailOnMeasbar, applied again on each
                    // drawn update.
                    if ((bool)m_limitTestState.Value)
                    {
                        if ((bool)m_totalPassFail.Value)
                        {
                            m_measBar.CellAB = "PASS";
                        }
                        else
                        {
                            m_measBar.CellAB = "FAIL";
                        }
                    }
                    else
                    {
                        m_measBar.CellAB = " ";
                    }

                    // This early return also skips m_markerUiHandler.UpdateMarkers for that pass.
                    if (m_viewSwitch == null)
                    {
                        return;
                    }
                    // Only the controls of the active view are refreshed; the hidden views'
                    // controls keep their previous results.
                    ViewSelect viewMode = (ViewSelect)m_viewSwitch.Value;
                    switch (viewMode)
                    {
                        case ViewSelect.IQPolarAndResults:
                            this.UpdateResults_PolarView();
                            break;
                        case ViewSelect.Quad:
                            this.UpdateResults_PferQuadView();
                            break;
                        case ViewSelect.DataBits:
                            this.UpdateResults_PferDataBitsView();
                            break;
                        default:
                            break;
                    }
                }

                // Markers are updated on every call, whether or not new results were drawn.
                m_markerUiHandler.UpdateMarkers();
            }
        }

        /// <summary>
        /// Method used to update the parameters for the DataBits View
        /// </summary>
        public void UpdateResults_PferDataBitsView()
        {
            //data bits metrics 
            ResultMetricsControl.UpdateResults();
            // The control first pulls new values with UpdateResults and is then repainted with
            // Refresh.
            ResultMetricsControl.Refresh();
        }

        /// <summary>
        /// Method used to update the parameters for the Quad View
        /// </summary>
        public void UpdateResults_PferQuadView()
        {
            // The phase-error graphs update through their GraphHandler, while the RF envelope
            // control and the results table update directly.
            PhaseErrGraphControl.GraphHandler.UpdateResults();
            PhaseErrWithFreqGraphControl.GraphHandler.UpdateResults();
            AmplitudeGraphControl.UpdateResults();
            //quad results 
            ResultMetricsControlForQuadView.UpdateResults();

            PhaseErrGraphControl.Graph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)default(RefreshType)); // Need this to be able to see the results after pause
            PhaseErrWithFreqGraphControl.Graph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)default(RefreshType)); // Need this to be able to see the results after pause
            AmplitudeGraphControl.Graph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)default(RefreshType)); // Need this to be able to see the results after pause

            // The results table is repainted after the three graphs have been refreshed.
            ResultMetricsControlForQuadView.Refresh();
        }

        /// <summary>
        /// Method used to update the parameters for the IQ Polar View
        /// </summary>
        public void UpdateResults_PolarView()
        {
            // Both polar-view controls take their new values first, and only then are both
            // repainted.
            PolarGraphControl.UpdateResults();            
            ResultMetricsControlForPolarView.UpdateResults();

            PolarGraphControl.PolarGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)default(RefreshType));
            ResultMetricsControlForPolarView.Refresh();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Shared by the "Limit Test" and "Total Pass Fail" subscriptions; the write to the bar is
        /// sent through SafeBeginInvoke.
        /// </summary>
        private void PassFail_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(
                delegate()
                {
                    UpdatePassFailOnMeasbar();
                }));
        }

        /// <summary>
        /// Example: limit test on with a total verdict of false writes "FAIL"; limit test off
        /// writes a single space regardless of the verdict.
        /// </summary>
        private void UpdatePassFailOnMeasbar()
        {
            if ((bool)m_limitTestState.Value)
            {
                if ((bool)m_totalPassFail.Value)
                {
                    m_measBar.CellAB = "PASS";
                }
                else
                {
                    m_measBar.CellAB = "FAIL";
                }
            }
            else
            {
                m_measBar.CellAB = " ";
            }
        }
        #endregion

        /// <summary>
        /// The base handler runs first, then resources are prepared when the view is shown and
        /// released when it is hidden.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                // PrepareResources has an empty body, so showing the view again does no work here.
                this.PrepareResources();
            }
            else
            {
                this.ReleaseResources();
            }
        }

        /// <summary>
        /// Only the four graph controls release resources; the three result-metric controls are not
        /// asked to.
        /// </summary>
        private void ReleaseResources()
        {
            this.PhaseErrGraphControl.ReleaseResources();
            this.PhaseErrWithFreqGraphControl.ReleaseResources();
            this.AmplitudeGraphControl.ReleaseResources();
            this.PolarGraphControl.ReleaseResources();
        }

        private void PrepareResources()
        {
        }

        #region Public properties

        /// <summary>
        /// The setters replace the field only. Layouts already built and the entries in
        /// GraphToMarkerTable keep referring to the previous control.
        /// </summary>
        public PferDataBitsResultControl ResultMetricsControl
        {
            get { return m_resultMetricsControl; }
            set { m_resultMetricsControl = value; }
        }
        public PferQuadResultControl ResultMetricsControlForQuadView
        {
            get { return m_resultMetricsControlForQuadView; }
            set { m_resultMetricsControlForQuadView = value; }
        }
        public PhaseErrorGraphControl PhaseErrGraphControl
        {
            get { return m_phaseErrGraphControl; }
            set { m_phaseErrGraphControl = value; }
        }
        public PhaseErrorGraphControl PhaseErrWithFreqGraphControl
        {
            get { return m_phaseErrWithFreqGraphControl; }
            set { m_phaseErrWithFreqGraphControl = value; }
        }
        public AmplitudeGraphControl AmplitudeGraphControl
        {
            get { return m_amplitudeGraphControl; }
            set { m_amplitudeGraphControl = value; }
        }
        public PferPolarGraphControl PolarGraphControl
        {
            get { return m_polarGraphControl; }
            set { m_polarGraphControl = value; }
        }
        public PferPolarResultControl ResultMetricsControlForPolarView
        {
            get { return m_resultMetricsControlForPolarView; }
            set { m_resultMetricsControlForPolarView = value; }
        }
        #endregion

        private delegate void VoidProcessDelegate();
    }
}
