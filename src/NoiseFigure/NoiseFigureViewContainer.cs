/*
 * Hosts the noise figure measurement's result views and keeps the displayed layout matched to a
 * set of data-dictionary parameters. The constructor builds the measurement bar, the dialog
 * display, the cached parameter references and all result controls, then calls SwitchLayout once
 * to pick the first layout. Parameter change handlers pass SwitchLayout to
 * ControlsHelper.SafeBeginInvoke. SwitchLayout picks or builds a named layout from the layout,
 * overlay, strip-chart, marker-table and four table-editor flags, moves event connections to the
 * new controls through SynchronizeEvents, and sizes them through SetSize. DrawResults runs under
 * the measurement's SyncRoot, pushes the latest traces into the controls that layout shows, and
 * sets the PASS/FAIL cell. The m_ChangingViews and m_UpdateAfterLayoutChanged flags are the state
 * shared between layout switching and drawing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Physics;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Container class for Noise Figure Meas Applet...
    /// </summary>
    [System.ComponentModel.DesignerCategory("")] // this line is needed, otherwise VS adds code you don't want in InitializeComponent .
    
    public partial class NoiseFigureViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// Shows the measurement's dialogs. Its events are connected in the constructor and
        /// disconnected in Dispose, so it lives exactly as long as this container.
        /// </summary>
        private NFDialogDisplay m_DialogDisplay;

        /// <summary>
        /// Each of these views is placed alone in a ResultsOnly layout by its Show method. The
        /// layout is built the first time that method runs and is reused after that.
        /// </summary>
        private DUTSetupControl m_DutSetupControl;
        private UncertaintyCalculatorControl m_UncertaintyCalcControl;
        /// <summary>
        /// Created in CreateControls only when the 2FP license parameter is true at that moment.
        /// ShowUncertaintyCalc then shows it in place of m_UncertaintyCalcControl.
        /// </summary>
        private NFUncertCalculatorResultControl m_NewCalculatorResult;
        private ExtLOSetupControl m_ExtLOSetupControl;
        

        /// <summary>
        /// Upper and lower graphs used by the Split layout when overlaid traces is On.
        /// DrawSplitLayoutResults gives trace 1 to the upper graph and trace 2 to the lower one.
        /// </summary>
        private NFGraphResult m_SplitLayoutUpperResult;
        private NFGraphResult m_SplitLayoutLowerResult;
        /// <summary>
        /// Settings strip that every results layout puts under its result controls. The size
        /// methods always give it a height of 75 pixels.
        /// </summary>
        private DataDisplayControl m_SettingPanel;

        /// <summary>
        /// Single graph used by the Split layout when overlaid traces is Off.
        /// DrawCombinedLayoutResults gives it both traces together.
        /// </summary>
        private NFCombineGraphResult m_CombineLayoutResult;

        /// <summary>
        /// Result control for the Table layout; DrawTableLayoutResults refreshes it.
        /// </summary>
        private TableResults m_TableLayoutResult;

        /// <summary>
        /// Result control for the Meter layout when strip chart view is off.
        /// </summary>
        private MeterResults m_MeterLayoutResult;

        /// <summary>
        /// Result control for the Meter layout when strip chart view is on. It is fed the meter
        /// trace through GetMeterViewTrace.
        /// </summary>
        private NoiseFigureStripChartMeterResult m_StripChartLayoutResult;

        /// <summary>
        /// One editor shared by the frequency, ENR, loss and limit tables.
        /// BindTableEditorDataSource chooses which lists it edits, and ShowTableEditorLayout sets
        /// its column count and duplicate rule.
        /// </summary>
        private TitledTableEditorControl m_TableEditorResult;

        /// <summary>
        /// Simple marker table paired with the split graphs when overlay is On. The complex table
        /// below is paired with the combined graph when overlay is Off.
        /// </summary>
        private MarkerTableControl m_MarkerTable;
        private MarkerComplexTableControl m_MarkerComplexTable;
        /// <summary>
        /// Last value returned by LimitHandler.CLimit, so the PASS/FAIL cell is rewritten only when
        /// the result changes. Starting at -1 means the first draw sees a change for any result
        /// other than -1.
        /// </summary>
        private int m_OldLimitResult = -1;

        /// <summary>
        /// Index of the limit whose table is edited. The editor title adds one to it, so index 0 is
        /// shown as "Limit 1".
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_SelectedLimit;
        private NoiseFigureMeasBar m_MeasBar;
        private NoiseFigureMeasurement m_NoiseFigureMeas;
        private NoiseFigureMarkerUIHandler m_MarkerHandler;
        /// <summary>
        /// Frequency and value lists for the measurement and calibration ENR tables and for loss
        /// before and after the DUT. They are always bound to the editor in pairs: a frequency list
        /// together with its value list.
        /// </summary>
        private IListParameter m_MeasENRFrequencies;
        private IListParameter m_MeasENRValues;
        private IListParameter m_CalENRFrequencies;
        private IListParameter m_CalENRValues;
        private IListParameter m_LossBeforeDUTFrequencies;
        private IListParameter m_LossBeforeDUTValues;
        private IListParameter m_LossAfterDUTFrequencies;
        private IListParameter m_LossAfterDUTValues;
        /// <summary>
        /// The four editor states. IsShowEditorLayout is true when any of them is true. When
        /// several are on, SwitchLayout and BindTableEditorDataSource take them in this order:
        /// frequency, then ENR, then loss, then limit.
        /// </summary>
        private IBooleanParameter m_EnrTableEditorState;
        private IBooleanParameter m_LossTableEditorState;
        private IBooleanParameter m_FreqTableEditorState;
        private IBooleanParameter m_LimitTableEditorState;
        /// <summary>
        /// When this turns true, ShowDUTSetup is requested; when it turns false, SwitchLayout is
        /// requested. CloseDUTSetup clears it to leave the DUT setup view.
        /// </summary>
        private IBooleanParameter m_ShowDutSetupDlg;
        private IBooleanParameter m_ShowMarkerTable;
        /// <summary>
        /// BindFreqListDataSource uses m_UserFrequencyList for a DUT that is not downconverting.
        /// For a downconverting DUT it uses the RF, IF or LO list chosen by m_SelectedFreqList.
        /// </summary>
        private IListParameter m_UserFrequencyList;
        private IListParameter m_RFUserFreqList;
        private IListParameter m_IFUserFreqList;
        private IListParameter m_LOUserFreqList;
        /// <summary>
        /// Element 0 holds trace 1 and element 1 holds trace 2. DrawResults reads both; when both
        /// are empty it does not raise TraceRefreshed.
        /// </summary>
        private SAListParameterArray<Double> m_TraceArray;
        private IEnumParameter m_SelectedTrace;
        private IEnumParameter m_SelectedFreqList;
        private IEnumParameter m_DUT;
        private IEnumParameter m_Layout;
        /// <summary>
        /// Set at the end of SwitchLayout so that the next DrawResults redraws into the new layout
        /// even if the measurement has no new results.
        /// </summary>
        private bool m_UpdateAfterLayoutChanged = false;
        /// <summary>
        /// True while a layout change is pending or running. DrawResults does nothing while it is
        /// set and leaves its update flags untouched, so the skipped draw runs once SwitchLayout
        /// clears it.
        /// </summary>
        private bool m_ChangingViews = false;
        /// <summary>
        /// Zoom2 and Zoom4 zoom the graph in; any other value unzooms it. See BwccZoomValueChanged
        /// and DoZoom.
        /// </summary>
        private IEnumParameter m_BWCCZoom;
        private IOnOffParameter m_OverlayedTraces;
        private IStringParameter m_MeasSerialNumber;
        private IStringParameter m_MeasModelID;
        private IStringParameter m_CalSerialNumber;
        private IStringParameter m_CalModelID;
        /// <summary>
        /// Theme choice from the system data service. It stays null when that service is not found,
        /// and then ThemeChanged is never attached.
        /// </summary>
        private IEnumParameter m_themes;
        private IBooleanParameter m_StripChartViewEnabled;
        /// <summary>
        /// License flag that decides which uncertainty calculator control and which softkey panel
        /// ShowUncertaintyCalc uses.
        /// </summary>
        private IBooleanParameter m_2FPLicensed;
        /// <summary>
        /// Controls whose ResultControl events are connected right now. SynchronizeEvents
        /// disconnects every one of them before it connects the next set.
        /// </summary>
        private List<Control> m_ActiveControls = new List<Control>();
        /// <summary>
        /// Raised at the end of DrawResults whenever either trace holds data, even on a pass where
        /// nothing was redrawn.
        /// </summary>
        public event EventHandler TraceRefreshed;

        /// <summary>
        /// Constructor creates container class on which the result is displayed.
        /// </summary>
        public NoiseFigureViewContainer(IMeasurement theMeas, IApplicationView parentView) : 
            base(theMeas, parentView)
        {
            // Casts the measurement straight to NoiseFigureMeasurement, so passing any other
            // measurement type throws InvalidCastException here.
            m_NoiseFigureMeas = (NoiseFigureMeasurement)theMeas;

            // InitializeComponent creates m_MeasBar, which is assigned to MeasurementBar a few
            // lines below, so this call has to come first.
            InitializeComponent();

            // Builds the dialog display from the measurement's dialog helper, a message box
            // adapter on this control, a progress bar adapter and a dialog factory, then connects
            // it. Dispose disconnects it again.
            NFDialogHelper dialogHelper = m_NoiseFigureMeas.DialogHelper;
            INFMsgBoxAdapter msgBoxAdapter = new NFMsgBoxWfmAdapter(this);
            INFProgressBarAdapter ProgressBarAdapter = new NFProgressBarWfmAdapter();
            NFDialogFactory NFDialogFactory = new NFDialogFactory(Measurement);
            m_DialogDisplay = new NFDialogDisplay(dialogHelper, NFDialogFactory, msgBoxAdapter, ProgressBarAdapter);
            m_DialogDisplay.ConnectEvents();

            MeasurementBar = m_MeasBar;
            TerminationProvider = new NoiseFigureTerminations(DataDictionary);

            UpdateAssociations();

            // Must run before CreateControls and SwitchLayout: CreateControls reads
            // m_2FPLicensed.Value, and SwitchLayout reads the layout, overlay and editor
            // parameters cached here.
            InitializeDataObjects();

            // The marker handler has to exist before CreateControls, because CreateControls
            // registers the split graphs and the combined graph with it.
            m_MarkerHandler = new NoiseFigureMarkerUIHandler(DataDictionary, this, m_NoiseFigureMeas.MarkerDataHandler);

            // _resultsView has to exist before SwitchLayout, which walks its NextWindowList to
            // move event connections to the new layout.
            _resultsView = new NFResultsView(DataDictionary);
            UseSplitterLayout();
            CreateControls();
            // Chooses the first layout from the current parameters. This also sets
            // m_UpdateAfterLayoutChanged, so the first DrawResults draws even before new results
            // arrive.
            SwitchLayout();
            _resultsView.IsDynamic = false;

            // Attached here rather than in ConnectEvents, and DisconnectEvents does not remove it.
            m_SelectedLimit.AfterValueChanged += SelectedLimitChanged;
            DefaultPanel = new SoftPanelActivationInfo(
                typeof(FrequencyPanelInfo), this);

            var dataservice = InstrumentServiceProvider.GetService<ISystemDataService>();
            if (dataservice != null)
            {
                // The "Themes" entry is cast to IEnumParameter; ThemeChanged casts its value to
                // Themes.
                m_themes = (IEnumParameter)dataservice["Themes"];
                m_themes.AfterValueChanged += new EventHandler(ThemeChanged);
                // Called directly once so the current theme is applied to the graph that
                // CreateControls has just built.
                ThemeChanged(this, null);
            }
        }

        /// <summary>
        /// Creates and inializes the result panel controls and adds them to the event manager.
        /// </summary>
        private void CreateControls()
        {
            // The graphs, table, meter, strip chart, editor and marker tables are always created
            // new here. The DUT setup, uncertainty, new calculator and external LO controls are
            // created only when their field is still null.
            m_SettingPanel = new DataDisplayControl(DataDictionary);
            m_SplitLayoutUpperResult = new NFGraphResult(m_NoiseFigureMeas, 1);
            // The upper and lower split graphs differ only in the second constructor argument, 1
            // versus 2.
            m_SplitLayoutLowerResult = new NFGraphResult(m_NoiseFigureMeas, 2);
            m_CombineLayoutResult = new NFCombineGraphResult(m_NoiseFigureMeas);
            // Both the split graphs and the combined graph are registered with the marker handler,
            // so marker actions can reach whichever set the active layout shows.
            m_MarkerHandler.AddSplitGraphs(new NoiseFigureGraph[] { m_SplitLayoutUpperResult.Graph, m_SplitLayoutLowerResult.Graph});
            m_MarkerHandler.AddCombinedGraphs(m_CombineLayoutResult.Graph);
            m_TableLayoutResult = new TableResults(DataDictionary, this);
            m_MeterLayoutResult = new MeterResults(DataDictionary);
            m_StripChartLayoutResult = new NoiseFigureStripChartMeterResult(DataDictionary);
            m_TableEditorResult = new TitledTableEditorControl(m_NoiseFigureMeas, DataDictionary);
            m_TableEditorResult.Name = "TableEditor";
            // Name and ResultName are set by hand, since this editor is not created through a
            // layout.
            m_TableEditorResult.ResultName = "TableEditorResult";

            if (m_DutSetupControl == null)
            {
                m_DutSetupControl = new DUTSetupControl(DataDictionary, this);
            }

            if (m_UncertaintyCalcControl == null)
            {
                m_UncertaintyCalcControl = new UncertaintyCalculatorControl(DataDictionary, this);
            }

            // The license is checked only here. If it is false at construction time,
            // m_NewCalculatorResult stays null for the life of this container.
            if (m_NewCalculatorResult == null && m_2FPLicensed.Value)
            {
                m_NewCalculatorResult = NewCalculatorResult();
            }
            
            if(m_ExtLOSetupControl == null)
            {
                m_ExtLOSetupControl = new ExtLOSetupControl(DataDictionary);
            }

            m_MarkerTable = new MarkerTableControl(DataDictionary);
            // The complex marker table also takes the measurement's MarkerDataHandler, which it
            // shares with m_MarkerHandler.
            m_MarkerComplexTable = new MarkerComplexTableControl(DataDictionary, m_NoiseFigureMeas.MarkerDataHandler);
        }

        private NFUncertCalculatorResultControl NewCalculatorResult()
        {
            return new NFUncertCalculatorResultControl(m_NoiseFigureMeas.Calculator, this);
        }

        /// <summary>
        /// Dispose overrides
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Events are disconnected only on an explicit dispose. DisconnectEvents also clears
            // any open table-editor state.
            if (disposing)
            {
                DisconnectEvents();
                m_DialogDisplay.DisconnectEvents();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize the data objects.
        /// </summary>
        private void InitializeDataObjects()
        {
            // Looks up and caches every parameter by name, so the handlers and the draw path read
            // fields instead of searching the dictionary each time. Some names are NameStrings
            // constants and some are string literals.
            m_DUT = DataDictionary.SafeGet<IEnumParameter>("DUT");
            m_RFUserFreqList = DataDictionary.SafeGet<IListParameter>(NameStrings.RFUserFreqList);
            m_IFUserFreqList = DataDictionary.SafeGet<IListParameter>(NameStrings.IFUserFreqList);
            m_LOUserFreqList = DataDictionary.SafeGet<IListParameter>(NameStrings.LOUserFreqList);
            m_SelectedFreqList = DataDictionary.SafeGet<IEnumParameter>(NameStrings.SelectedFreqList);
            m_MeasENRFrequencies = DataDictionary.SafeGet<IListParameter>(NameStrings.MeasENRFrequencies);
            m_MeasENRValues = DataDictionary.SafeGet<IListParameter>(NameStrings.MeasENRValues);
            m_CalENRFrequencies = DataDictionary.SafeGet<IListParameter>(NameStrings.CalENRFrequencies);
            m_CalENRValues = DataDictionary.SafeGet<IListParameter>(NameStrings.CalENRValues);
            m_LossBeforeDUTFrequencies = DataDictionary.SafeGet<IListParameter>(NameStrings.LossBeforeDUTFrequencies);
            m_LossBeforeDUTValues = DataDictionary.SafeGet<IListParameter>(NameStrings.LossBeforeDUTValues);
            m_LossAfterDUTFrequencies = DataDictionary.SafeGet<IListParameter>(NameStrings.LossAfterDUTFrequencies);
            m_LossAfterDUTValues = DataDictionary.SafeGet<IListParameter>(NameStrings.LossAfterDUTValues);
            m_UserFrequencyList = DataDictionary.SafeGet<IListParameter>(NameStrings.UserFrequencyList);
            // The trace array is typed SAListParameterArray<double>. Its elements 0 and 1 hold the
            // two traces read by GetTrace1Results and GetTrace2Results.
            m_TraceArray = DataDictionary.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            m_BWCCZoom = DataDictionary.SafeGet<IEnumParameter>(NameStrings.BWCC_Zoom);
            m_StripChartViewEnabled = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.StripChartViewEnabled);
            m_2FPLicensed = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.NF2FPLicense);
            m_EnrTableEditorState = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.NFEnrTableEditorState);
            m_LossTableEditorState = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.NFLossTableEditorState);
            m_FreqTableEditorState = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.NFFreqTableEditorState);
            m_LimitTableEditorState = DataDictionary.SafeGet<IBooleanParameter>("LimitsTableEditorState");
            m_OverlayedTraces = DataDictionary.SafeGet<IOnOffParameter>(NameStrings.OverlayedTraces);
            m_Layout = DataDictionary.SafeGet<IEnumParameter>(NameStrings.Layout);
            m_MeasModelID = DataDictionary.SafeGet<IStringParameter>(NameStrings.MeasENRModelID);
            m_MeasSerialNumber = DataDictionary.SafeGet<IStringParameter>(NameStrings.MeasENRSerialNumer);
            m_CalModelID = DataDictionary.SafeGet<IStringParameter>(NameStrings.CalENRModelID);
            m_CalSerialNumber = DataDictionary.SafeGet<IStringParameter>(NameStrings.CalENRSerialNumer);
            m_SelectedLimit = DataDictionary.SafeGet<IIntParameter>("SelectedLimit");
            m_SelectedTrace = DataDictionary.SafeGet<IEnumParameter>(NameStrings.SelectedTrace);
            m_ShowMarkerTable = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.MarkerTable);
            m_ShowDutSetupDlg = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.ShowDutSetupDialog);
        }

        /// <summary>
        /// Returns the table editor result control.
        /// </summary>
        public TableEditorControl GetTableEditorResult()
        {
            return m_TableEditorResult;
        }
 
        /// <summary>
        /// connect Events for buttons
        /// </summary>
        protected override void ConnectEvents()
        {
            // Layout and overlay changes share one handler, LayoutChanged, because both affect
            // which graphs SwitchLayout shows. The three PanelInfoCreated handlers each check
            // their own layout before doing anything.
            base.ConnectEvents();
            m_StripChartViewEnabled.AfterValueChanged += StripChartViewEnabledValueChanged;
            m_Layout.AfterValueChanged += LayoutChanged;
            m_OverlayedTraces.AfterValueChanged += LayoutChanged;
            m_BWCCZoom.AfterValueChanged += BwccZoomValueChanged;
            m_EnrTableEditorState.AfterValueChanged += EnrTableEditorStateChanged;
            m_LimitTableEditorState.AfterValueChanged += LimitTableStateChanged;
            m_FreqTableEditorState.AfterValueChanged += FreqTableEditorStateChanged;
            m_LossTableEditorState.AfterValueChanged += LossTableEditorStateChanged;
            m_ShowMarkerTable.AfterValueChanged += ShowMarkerTableValueChanged;
            m_ShowDutSetupDlg.AfterValueChanged += ShowDUTSetupDlgValueChanged;
            // Every new softkey panel raises PanelInfoCreated. The three Close handlers use it to
            // leave their special view when the new panel is unrelated to that view.
            PanelBase.PanelInfoCreated += CloseDUTSetup;
            PanelBase.PanelInfoCreated += CloseUncertaintyCalc;
            PanelBase.PanelInfoCreated += CloseExtLOSetup;
        }

        /// <summary>
        /// Disconnect events
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Each field is null-checked, since Dispose can run before InitializeDataObjects has
            // assigned them.
            if (m_StripChartViewEnabled != null)
            {
                m_StripChartViewEnabled.AfterValueChanged -= StripChartViewEnabledValueChanged;
            }
            if (m_Layout != null)
            {
                m_Layout.AfterValueChanged -= LayoutChanged;
            }
            if (m_OverlayedTraces != null)
            {
                m_OverlayedTraces.AfterValueChanged -= LayoutChanged;
            }
            if (m_BWCCZoom != null)
            {
                m_BWCCZoom.AfterValueChanged -= BwccZoomValueChanged;
            }
            if (PanelBase != null)
            {
                PanelBase.PanelInfoCreated -= CloseDUTSetup;
                PanelBase.PanelInfoCreated -= CloseUncertaintyCalc;
                PanelBase.PanelInfoCreated -= CloseExtLOSetup;
            }
            // An open editor state is set back to false while its change handler is still
            // attached, and only after that is the handler removed.
            if (m_EnrTableEditorState != null)
            {
                if (m_EnrTableEditorState.Value)
                {
                    m_EnrTableEditorState.Value = false;
                }
                m_EnrTableEditorState.AfterValueChanged -= EnrTableEditorStateChanged;
            }
            if (m_LimitTableEditorState != null)
            {
                if (m_LimitTableEditorState.Value)
                {
                    m_LimitTableEditorState.Value = false;
                }
                m_LimitTableEditorState.AfterValueChanged -= LimitTableStateChanged;
            }
            if (m_FreqTableEditorState != null)
            {
                if (m_FreqTableEditorState.Value)
                {
                    m_FreqTableEditorState.Value = false;
                }
                m_FreqTableEditorState.AfterValueChanged -= FreqTableEditorStateChanged;
            }
            if (m_LossTableEditorState != null)
            {
                if (m_LossTableEditorState.Value)
                {
                    m_LossTableEditorState.Value = false;
                }
                m_LossTableEditorState.AfterValueChanged -= LossTableEditorStateChanged;
            }
            if (m_ShowMarkerTable != null)
            {
                m_ShowMarkerTable.AfterValueChanged -= ShowMarkerTableValueChanged;
            }
            if (m_ShowDutSetupDlg != null)
            {
                m_ShowDutSetupDlg.AfterValueChanged -= ShowDUTSetupDlgValueChanged;
            }
        }

	/// <summary>
        /// Returns the double array of frequencies that should be displayed for this measurement.
        /// </summary>
        /// <returns>The displayed frequency list.</returns>
        private double[] GetDisplayFrequencyList()
        {
            // The display frequency list is looked up by name on every call, and its ListValue is
            // cast to double[].
            IListParameter FreqList = DataDictionary.SafeGet<IListParameter>(NameStrings.DisplayFreqList);
            return (double[])((ListValue)FreqList.Value).ToArray();
        }

        /// <summary>
        /// Returns the double array of results stored in the first element of TraceArray.
        /// </summary>
        /// <returns>The result 1 trace.</returns>
        private double[] GetTrace1Results()
        {
            // Copies element 0 of the trace array into a double[].
            double[] traceArray = (double[])m_TraceArray[0].Value.ToArray();
            return traceArray;
        }
        /// <summary>
        /// Returns the double array of results stored in the second element of TraceArray.
        /// </summary>
        /// <returns>The result 2 trace.</returns>
        private double[] GetTrace2Results()
        {
            // Same as GetTrace1Results, but for element 1.
            double[] traceArray = (double[])m_TraceArray[1].Value.ToArray();
            return traceArray;
        }

        /// <summary>
        /// Returns the trace with the value selected to be displayed in the meter panel
        /// </summary>
        /// <returns>Result with value for the meter panel based on the measurement selection</returns>
        private double[] GetMeterViewTrace()
        {
            // The meter trace parameter is looked up by name on every call; its value is copied to
            // a double[] for the strip chart.
            SAListParameter<Double> result = DataDictionary.SafeGet<SAListParameter<Double>>(NameStrings.NfigMeterTrace);
            double[] traceArray = (double[])result.Value.ToArray();
            return traceArray;
        }

        /// <summary>
        /// Add meas specific components.
        /// </summary>
        private void InitializeComponent()
        {
            // Creates the MeasBar
            m_MeasBar = new NoiseFigureMeasBar(m_NoiseFigureMeas);
            m_MeasBar.Parent = this;
            m_MeasBar.InitializeValueChangedEvents(EventConnectionManager);

            //
            // NoiseFigureViewContainer is the main
            //   panel for the Noise Figure Meas.
            //
            SuspendLayout();
            Controls.Add(m_MeasBar);
            Name = "NoiseFigureViewContainer";
            Size = new System.Drawing.Size(687, 585);
            ResumeLayout(false);
        }

        /// <summary>
        /// show DUTSetup View from DUT S softkey.
        /// </summary>
        public void ShowDUTSetup()
        {
            // If DUT setup is already showing, only the flag is set. The handler for that flag
            // calls ShowDUTSetup again, and this early return stops that call from rebuilding the
            // view.
            if (ActiveLayoutName == NoiseFigureLayoutNames.DUTSetupLayout)
            {
                m_ShowDutSetupDlg.Value = true;
                return;
            }

            // Before the DUT setup view is shown, MarkAllPending is called on the measurement's
            // DependencyResolver.
            m_NoiseFigureMeas.DependencyResolver.MarkAllPending();

            var controls = new List<Control>();

            // The layout is built once under its name and reused after that; FindLayout reports
            // whether it already exists.
            if (!FindLayout(NoiseFigureLayoutNames.DUTSetupLayout))
            {
                controls.Add(m_DutSetupControl);
                AddLayout(NoiseFigureLayoutNames.DUTSetupLayout, LayoutType.ResultsOnly, controls);
            }

            // The layout is activated before focus and size are set, so FocusFirstControl and
            // SetSize act on the DUT setup control as it is now placed.
            ActiveLayout(NoiseFigureLayoutNames.DUTSetupLayout);
            m_DutSetupControl.FocusFirstControl();
            SetSize();
            // Setting the flag last keeps it true for as long as the view is shown. CloseDUTSetup
            // clears it when an unrelated panel opens.
            m_ShowDutSetupDlg.Value = true;
        }

        /// <summary>
        /// close DUTSetup View when other softkey is selected.
        /// </summary>
        private void CloseDUTSetup(object sender, PanelInfoCreatedEventArgs args)
        {
            SoftPanelInfo info = args.SoftPanelInfo;
            // The handler runs for every new softkey panel, so it ignores the event unless DUT
            // setup is the active layout.
            if (ActiveLayoutName != NoiseFigureLayoutNames.DUTSetupLayout)
            {
                return;
            }

            // These panel types belong to the DUT setup flow and keep the view open. Any other
            // panel falls through and closes it.
            if (info is ContextPanelInfo
                || info is DiagramPanelInfo
                || info is DUTPanelInfo
                || info is LOControlPanelInfo
                || info is ExtLOPowerPanelInfo
                || info is LOFreqModePanelInfo
                || info is SidebandPanelInfo
                || info is SysDownConvPanelInfo
                || info is FrequencyModePanelInfo
                || info is FixedFrequencyPanelInfo
                || info is StartFrequencyPanelInfo
                || info is StopFrequencyPanelInfo
                || info is TermPanelInfo)
            {
                return;
            }
            // Clearing the flag does not switch layout here. ShowDUTSetupDlgValueChanged reacts to
            // the change by requesting SwitchLayout.
            m_ShowDutSetupDlg.Value = false;
        }

        /// <summary>
        /// show unceratinty calc view from uncert calc button softkey.
        /// </summary>
        public void ShowUncertaintyCalc()
        {
            // The licensed calculator opens on the DUT NF panel; the unlicensed one opens on the
            // uncertainty calculator panel.
            if (!m_2FPLicensed.Value)
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UncertaintyCalculatorPanelInfo)));
            }
            else
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DutNFPanelInfo)));
            }

            var controls = new List<Control>();
            // The license is tested again when the layout is first built. After that the cached
            // layout keeps whichever control it was built with.
            if (!FindLayout(NoiseFigureLayoutNames.UncertaintyCalcLayout))
            {
                if (m_2FPLicensed.Value)
                {
                    controls.Add(m_NewCalculatorResult);
                }
                else
                {
                    controls.Add(m_UncertaintyCalcControl);
                }
                AddLayout(NoiseFigureLayoutNames.UncertaintyCalcLayout, LayoutType.ResultsOnly, controls);
            }

            ActiveLayout(NoiseFigureLayoutNames.UncertaintyCalcLayout);

            // Only the unlicensed control gets FocusFirstControl. In the licensed case, event
            // connections are moved by hand to the ResultControls in the results view's
            // NextWindowList.
            if (!m_2FPLicensed.Value)
            {
                m_UncertaintyCalcControl.FocusFirstControl();
            }
            else
            {
                //synchronize events, because FocusFirstControl was not called
                List<Control> synchronizeControls = new List<Control>();
                // Entries that are null, or that are not ResultControl, are skipped. Only
                // ResultControl instances take part in SynchronizeEvents.
                foreach (KeyValuePair<int, IResultControl> control in _resultsView.NextWindowList)
                {
                    if (control.Value != null)
                    {
                        ResultControl resControl = control.Value as ResultControl;
                        if (resControl != null)
                        {
                            synchronizeControls.Add(resControl);
                        }
                    }
                }
                SynchronizeEvents(synchronizeControls);
            }

            SetSize();
        }

        /// <summary>
        /// close unceratinty calc view when other softkeys are selected.
        /// </summary>
        private void CloseUncertaintyCalc(object sender, PanelInfoCreatedEventArgs args)
        {
            SoftPanelInfo info = args.SoftPanelInfo;
            // Ignores the event unless the uncertainty calculator is the active layout.
            if (ActiveLayoutName != NoiseFigureLayoutNames.UncertaintyCalcLayout)
            {
                return;
            }

            // These are the calculator's own panels plus a few shared ones; any of them keeps the
            // view open. Any other panel returns to the normal results layout.
            if (info is UncertaintyCalculatorNoiseSourcePanelInfo
                || info is UncertaintyCalculatorPanelInfo
                || info is UncertaintyCalculatorUserDefinedPanelInfo
                || info is UpdatePanelInfo
                || info is TermPanelInfo
                || info is UncertaintyCalcDutPanelInfo
                || info is UncertaintyCalcInstPanelInfo
                || info is UncertaintyCalcNoiseSourcePanelInfo
                || info is UncertaintyCalcInstFreqPanelInfo
                || info is UncertaintyCalcNSFreqPanelInfo
                || info is DutNFPanelInfo
                || info is DutGainPanelInfo
                || info is DutInputMatchPanelInfo
                || info is DutOutputMatchPanelInfo
                || info is NSEnrUncertaintyPanelInfo
                || info is NSMatchPanelInfo
                || info is AutomateSettingsPanelInfo
                || info is InstNFPanelInfo
                || info is InstNFUncertaintyPanelInfo
                || info is InstGainUncertaintyPanelInfo
                || info is InstMatchPanelInfo
                || info is InstNfeImprvPanelInfo
                || info is SpecStylePanelInfo
                || info is DistributionPanelInfo
                || info is SweepParameterPanelInfo
                || info is SweepLowerValuePanelInfo
                || info is SweepPointsPanelInfo
                || info is SweepUpperValuePanelInfo
                || info is ExtPreampNFPanelInfo
                || info is ExtPreampGainPanelInfo
                || info is ExtPreampMatchPanelInfo
                || info is UncertCalcExtPreampPanelInfo)
            {
                return;
            }
            // SwitchLayout is called directly here, not passed to ControlsHelper.SafeBeginInvoke
            // as the parameter change handlers do.
            SwitchLayout();
        }

        /// <summary>
        /// Show the External LO Setup View.
        /// </summary>
        public void ShowExtLOSetupView()
        {
            // The multi external LO configuration panel is opened first, then the view that goes
            // with it.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MultiExtLOConfigPanelInfo), this));

            var controls = new List<Control>();
            // Built once under its name and reused; the controls list stays empty when the layout
            // already exists.
            if (!FindLayout(NoiseFigureLayoutNames.ExtLOSetupLayout))
            {
                controls.Add(m_ExtLOSetupControl);
                AddLayout(NoiseFigureLayoutNames.ExtLOSetupLayout, LayoutType.ResultsOnly, controls);
            }

            ActiveLayout(NoiseFigureLayoutNames.ExtLOSetupLayout);

            // Synchronize events
            var synchronizeControls = new List<Control>();
            // Only the external LO setup control takes part in the event move.
            synchronizeControls.Add(m_ExtLOSetupControl);
            SynchronizeEvents(synchronizeControls);

            SetSize();
            // Focus and the form refresh come after SetSize, so they run against the control at
            // its final size.
            m_ExtLOSetupControl.SetListViewFocus();
            m_ExtLOSetupControl.UpdateForm();
        }


        /// <summary>
        /// Close the External LO Setup View when other softkeys are selected.
        /// </summary>
        /// <param name="sender">Typically the calling object.</param>
        /// <param name="args">PanelInfo containing the newly created panel info.</param>
        private void CloseExtLOSetup(object sender, PanelInfoCreatedEventArgs args)
        {
            /// determine if we need to switch the view
            SoftPanelInfo info = args.SoftPanelInfo;
            if (ActiveLayoutName != NoiseFigureLayoutNames.ExtLOSetupLayout)
            {
                return;
            }

            // These external LO panels, plus the termination panel, keep the view open; any other
            // panel restores the normal layout.
            if (info is MultiExtLOAddExtLOPanelInfo
                || info is MultiExtLOConfigPanelInfo
                || info is MultiExtLOGpibAddressPanelInfo
                || info is MultiExtLOGpibPanelInfo
                || info is MultiExtLOLanAddressPanelInfo
                || info is MultiExtLOLanPanelInfo
                || info is MultiExtLOCtlSetupPanelInfo
                || info is MultiExtLOUsbPanelInfo
                || info is ExtLOCustomCommandsPanelInfo
                || info is TermPanelInfo
                || info is MultiExtLOSetupPanelInfo)
            {
                return;
            }

            SwitchLayout();
        }

        /// <summary>
        /// Draws the trace according to the current selected view.
        ///</summary>         
        protected override void DrawResults()
        {
            // Everything, including the TraceRefreshed check, runs under the measurement's
            // SyncRoot, so the traces and the ResultsUpdated flag are read together.
            lock (m_NoiseFigureMeas.SyncRoot)
            {
                // A redraw happens only when the measurement has new results or a layout switch
                // asked for one.
                if (m_NoiseFigureMeas.ResultsUpdated == true || m_UpdateAfterLayoutChanged)
                {
                    // While a layout switch is pending or running, nothing is drawn and both flags
                    // stay set, so the draw happens on a later pass.
                    if (m_ChangingViews == false)
                    {
                        // Split draws the two split graphs when overlay is On and the combined
                        // graph when it is Off. Meter draws the strip chart or the meter. Table
                        // refreshes the table. Any other value draws no graph.
                        NoiseFigureEnums.Layout selectedLayout = (NoiseFigureEnums.Layout)m_Layout.Value;
                        switch (selectedLayout)
                        {
                            case NoiseFigureEnums.Layout.Split:
                                if (m_OverlayedTraces.Value == OnOffValue.On)
                                {
                                    DrawSplitLayoutResults(GetDisplayFrequencyList(), GetTrace1Results(),
                                        GetTrace2Results());
                                }
                                else
                                {
                                    DrawCombinedLayoutResults(GetDisplayFrequencyList(), GetTrace1Results(),
                                        GetTrace2Results());
                                }
                                break;
                            case NoiseFigureEnums.Layout.Meter:
                                // The strip chart draws from the meter trace, not from the two
                                // result traces.
                                if (IsStripChartViewEnabled())
                                {
                                    DrawStripChartLayoutResults(GetMeterViewTrace());
                                }
                                else
                                {
                                    DrawMeterLayoutResults();
                                }
                                break;
                            case NoiseFigureEnums.Layout.Table:
                                DrawTableLayoutResults();
                                break;
                        }
                        // The marker table is refreshed after the graphs, so it reads marker
                        // values from the traces just drawn.
                        if (m_ShowMarkerTable.Value)
                        {
                            DrawMarkerTableResults();
                        }

                        // CLimit result 0 clears the cell, 1 shows "PASS" and any other value
                        // shows "FAIL". For example, a run going 1, 1, 2 writes "PASS" once and
                        // then "FAIL".
                        int limitResult = m_NoiseFigureMeas.LimitHandler.CLimit();
                        if (limitResult != m_OldLimitResult)
                        {
                            m_OldLimitResult = limitResult;
                            switch (limitResult)
                            {
                                case 0:
                                    m_MeasBar.CellAB = "";
                                    break;
                                case 1:
                                    m_MeasBar.CellAB = "PASS";
                                    break;
                                default:
                                    m_MeasBar.CellAB = "FAIL";
                                    break;
                            }
                        }
                        // A result of 0 blanks the cell on every draw, even when it has not
                        // changed.
                        if (limitResult == 0)
                        {
                            m_MeasBar.CellAB = "";
                        }
                        // Both flags are cleared only after a real draw, so a skipped pass leaves
                        // them set for the next one.
                        m_NoiseFigureMeas.ResultsUpdated = false;
                        m_UpdateAfterLayoutChanged = false;
                    }
                }
                // This check runs on every call, including calls where nothing was drawn. The
                // event is raised unless both traces are empty.
                bool drawResults = true;
                if (m_TraceArray[0].Value.Length == 0 && m_TraceArray[1].Value.Length == 0)
                {
                    drawResults = false;
                }
                if (TraceRefreshed != null && drawResults == true)
                {
                    TraceRefreshed(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Called from MainThread.
        /// Updates the meter based on the differences between the data objects on the GUI 
        ///  thread and those on the MainThread.
        /// </summary>
        private void DrawMeterLayoutResults()
        {
            // The meter reads its values itself through UpdateResults; no trace is passed in.
            m_MeterLayoutResult.UpdateResults();
        }

        /// <summary>
        ///  Draws the strip chart pane
        /// </summary>
        private void DrawStripChartLayoutResults(double[] trace)
        {
            m_StripChartLayoutResult.DrawResults(trace);
        }

        /// <summary>
        /// Called from MainThread.
        /// Updates the table with the new results.
        /// </summary>
        private void DrawTableLayoutResults()
        {
            m_TableLayoutResult.UpdateResults();
        }

        /// <summary>
        /// Called from MainThread.
        /// Updates the graphs with the new traces.
        /// </summary>
        /// <param name="displayFreqList">The frequency list</param>
        /// <param name="resultAGraphResults">Frequency List matching result A</param>
        /// <param name="resultBGraphResults">Frequency List mathing result B</param>
        private void DrawCombinedLayoutResults(double[] displayFreqList, double[] resultAGraphResults, double[] resultBGraphResults)
        {
            // Both traces go to the one combined graph together with the shared frequency axis.
            m_CombineLayoutResult.DrawTraces(displayFreqList, resultAGraphResults, resultBGraphResults);
        }

        /// <summary>
        /// Called from MainThread.
        /// Updates the graph with the new Result X and Result Y traces.
        /// </summary>
        /// <param name="displayFreqList">The frequency list</param>
        /// <param name="resultAGraphResults">Frequency List matching result A</param>
        /// <param name="resultBGraphResults">Frequency List mathing result B</param>
        private void DrawSplitLayoutResults(double[] displayFreqList, double[] resultAGraphResults, double[] resultBGraphResults)
        {
            // Both graphs share the same frequency list; each gets one trace.
            m_SplitLayoutUpperResult.DrawTraces(displayFreqList, resultAGraphResults);
            m_SplitLayoutLowerResult.DrawTraces(displayFreqList, resultBGraphResults);
        }

        /// <summary>
        /// Updates the marker table results
        /// </summary>
        private void DrawMarkerTableResults()
        {
            // Overlay On pairs with the simple marker table and the split graphs; Off pairs with
            // the complex table and the combined graph. This matches the layouts SwitchLayout
            // builds.
            if (m_OverlayedTraces.Value == OnOffValue.On)
            {
                m_MarkerTable.UpdateMarkerTable(this, EventArgs.Empty);
            }
            else
            {
                m_MarkerComplexTable.UpdateMarkerTable(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// On Intercepting FREQUENCY Key, switch to FrequencyPanelInfo.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            // The frequency panel is given this container as its argument.
            PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(FrequencyPanelInfo), this));
        }

        /// <summary>
        /// On Intercepting AMPLITUDE Key, switch to AmplitudePanelInfo.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            // The amplitude panel is given PanelBase as its argument, not this container.
            PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(AmplitudePanelInfo), PanelBase));
        }

        /// <summary>
        /// On Intercepting BW Key, switch to BWPanelInfo.
        /// </summary>
        protected override void ProcessBWKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(BWPanelInfo)));
        }

        /// <summary>
        /// On Intercepting SOURCE Key, switch to SourcePanelInfo.
        /// </summary>
        protected override void ProcessSourceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(SourcePanelInfo)));
        }

        /// <summary>
        /// On Intercepting SWEEP Key, switch to SweepPanelInfo.
        /// </summary>
        protected override void ProcessSweepKey()
        {
            // The sweep panel is given the measurement as its argument.
            PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(SweepPanelInfo), Measurement));
        }

        /// <summary>
        /// ProcessTraceKey method override. Provides NF Meas Trace Detector Menu.
        /// </summary>
        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(
               typeof(TraceDetectorPanelInfo)));
        }

        /// <summary>
        /// On Intercepting VIEW/DISPLAY Key, switch to ViewDisplayPanelInfo.
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(ViewDisplayPanelInfo), this));
        }

        /// <summary>
        /// MARKER Key. In the meter layout a blank marker menu is shown,
        /// otherwise the marker handler processes the key.
        /// </summary>
        protected override void ProcessMarkerKey()
        {
            // The Meter layout has no graph for markers, so it gets a blank panel titled "Marker".
            // Every other layout passes the key to the marker handler.
            if ((NoiseFigureEnums.Layout)m_Layout.Value == NoiseFigureEnums.Layout.Meter)
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), "Marker"));
            }
            else
            {
                m_MarkerHandler.MarkerHKeyPressed();
            }
        }

        /// <summary>
        /// MeasSetup Key. handle the Meas Setup Key because it is a
        /// hardkey in PCDisplayServer. This will open the
        /// Meas Setup Softkey if the Meas Setup hardkey is pressed.
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            // The Meas Setup panel gets both the measurement and this container, and it is set
            // before the base handler runs.
            PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(MeasSetupPanelInfo), m_NoiseFigureMeas, this)
                );
            base.ProcessMeasSetupKey();
        }

        /// <summary>
        /// PeakSearch Key. Opens the peak search menu and performs
        /// the search selected by the peak search type.
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {
            // These softkey IDs are passed in order to NFPeakSearchPanelInfo together with the
            // click handlers below and the continuous-search parameter.
            int skMaxId = 27580;
            int skNextPeakId = 27581;
            int skRightSearchId = 27582;
            int skLeftSearchId = 27583;
            int skNextLowerPeakId = 27584;
            int skPeakToPeakId = 27585;
            int skMinSearchId = 27586;
            int skMarkerDeltaId = 27587;
            int skPeakSearchId = 27591;

            var peakSearchMode = DataDictionary.SafeGet<IEnumParameter>(NameStrings.PeakSearchType);
            var continuousSearch = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.ContinuousPkSearch);
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(NFPeakSearchPanelInfo),
                skMaxId,
                skNextPeakId,
                skRightSearchId,
                skLeftSearchId,
                skNextLowerPeakId,
                skPeakToPeakId,
                skMinSearchId,
                skMarkerDeltaId,
                new EventHandler(this.NextLowerButtonClick),
                new EventHandler(this.NextRightButtonClick),
                new EventHandler(this.NextLeftButtonClick),
                new EventHandler(this.MarkerDeltaButtonClick),
                continuousSearch,
                new EventHandler(this.PkToPkSearchButtonClick),
                new EventHandler(this.MinSearchButtonClick),
                true,
                skPeakSearchId,
                typeof(NFPeakCriteriaPanelInfo)));

            // After the panel is set and the base handler has run, the key also performs one
            // search of the currently selected type.
            base.ProcessPeakSearchKey();

            // Min and PkToPk have their own calls. Max and any other value both do a Max search.
            switch ((PeakSearchType)peakSearchMode.Value)
            {
                case PeakSearchType.Max:
                    m_MarkerHandler.PeakSearchHKeyPressed(MarkerPeakSearchType.Max);
                    break;
                case PeakSearchType.Min:
                    m_MarkerHandler.PeakSearchHKeyPressed(MarkerPeakSearchType.Min);
                    break;
                case PeakSearchType.PkToPk:
                    m_MarkerHandler.DoPkToPkSearch();
                    break;
                default:
                    m_MarkerHandler.PeakSearchHKeyPressed(MarkerPeakSearchType.Max);
                    break;
            }
        }

        /// <summary>
        /// Span Key. handle the Span Key because it is a
        /// hardkey in PCDisplayServer. This will open the 
        /// Span Softkey if the Span hardkey is pressed once.
        /// </summary>
        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(SpanPanelInfo)));
        }

        /// <summary>
        /// On Intercepting AUTO COUPLE Key, couples sweep time and resolution bandwidth.
        /// </summary>
        protected override void ProcessAutoCoupleKey()
        {
            // After the base auto couple, both sweep time and resolution bandwidth are set back to
            // auto.
            base.ProcessAutoCoupleKey();
            IBooleanParameter sweepTimeAuto = DataDictionary.SafeGet<IBooleanParameter>("Sweep Time Auto");
            sweepTimeAuto.Value = true;
            IBooleanParameter rbwAuto = DataDictionary.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto");
            rbwAuto.Value = true;
        }

        /// <summary>
        /// On Intercepting Input Output Key, switch to NFIOPanelInfo.
        /// </summary>
        protected override void ProcessInputOutputKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(NFIOPanelInfo)));
        }

        /// <summary>
        /// On Intercepting TRIGGER Key, switch to TriggerPanelInfo.
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(TriggerPanelInfo)));
        }

        /// <summary>
        /// On Intercepting Next Marker Key, switch to NextMarkerPanelInfo.
        /// </summary>
        protected override void ProcessNextMarkerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(NextMarkerPanelInfo)));
        }

        /// <summary>
        /// On Intercepting Marker Function Key, switch to MarkerFunctionPanelInfo.
        /// </summary>
        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerFunctionPanelInfo)));
        }

        /// <summary>
        /// Switches the displayed panel to the selected layout.
        /// </summary>
        private void SwitchLayout()
        {
            // Set first, so a DrawResults running during the switch skips drawing. The flag is
            // cleared at the end once the new layout is ready.
            m_ChangingViews = true;

            if (m_Layout == null)
            {
                return;
            }

            NoiseFigureEnums.Layout selectedLayout = (NoiseFigureEnums.Layout)m_Layout.Value;
            List<Control> synchronizeControls = new List<Control>();
            string tableEditorLayout = string.Empty;
            // The editor and marker table flags are read once, so every branch below uses the same
            // snapshot.
            bool isShowEditorTable = IsShowEditorLayout();
            bool isShowMarkerTable = m_ShowMarkerTable.Value;
            switch (selectedLayout)
            {
                case NoiseFigureEnums.Layout.Split:
                    // Overlay On uses the two split graphs and the simple marker table; Off uses
                    // the combined graph and the complex marker table.
                    if (m_OverlayedTraces.Value == OnOffValue.On)
                    {
                        if (isShowEditorTable)
                        {
                            // These result controls sit beside the editor and get their events
                            // moved along with it. ShowTableEditorLayout also adds them to the
                            // layout when it first builds it.
                            synchronizeControls.Add(m_SplitLayoutUpperResult);
                            synchronizeControls.Add(m_SplitLayoutLowerResult);
                            synchronizeControls.Add(m_SettingPanel);
                            // Since isShowEditorTable is true, one of these four branches always
                            // sets a name. Frequency wins over ENR, then loss, then limit.
                            if (m_FreqTableEditorState.Value)
                            {
                                tableEditorLayout = isShowMarkerTable
                                    ? NoiseFigureLayoutNames.FreqTableEditorSplitMarkerTableLayout
                                    : NoiseFigureLayoutNames.FreqTableEditorSplitLayout;
                            }
                            else if (m_EnrTableEditorState.Value)
                            {
                                tableEditorLayout = isShowMarkerTable
                                    ? NoiseFigureLayoutNames.EnrTableEditorSplitMarkerTableLayout
                                    : NoiseFigureLayoutNames.EnrTableEditorSplitLayout;
                            }
                            else if (m_LossTableEditorState.Value)
                            {
                                tableEditorLayout = isShowMarkerTable
                                    ? NoiseFigureLayoutNames.LossTableEditorSplitMarkerTableLayout
                                    : NoiseFigureLayoutNames.LossTableEditorSplitLayout;
                            }
                            else if (m_LimitTableEditorState.Value)
                            {
                                tableEditorLayout = isShowMarkerTable
                                    ? NoiseFigureLayoutNames.LimitTableEditorSplitMarkerTableLayout
                                    : NoiseFigureLayoutNames.LimitTableEditorSplitLayout;
                            }
                            // With overlay On, the layout type is ResultsEditorMarkerTable without
                            // a marker table and SplitGraphEditorMarkerTable with one.
                            LayoutType layoutType = LayoutType.ResultsEditorMarkerTable;
                            if (isShowMarkerTable)
                            {
                                layoutType = LayoutType.SplitGraphEditorMarkerTable;
                            }
                            // The marker table flag is passed on, so the cached layout also gets
                            // the marker table that matches the overlay setting.
                            ShowTableEditorLayout(tableEditorLayout, layoutType, synchronizeControls, isShowMarkerTable);
                        }
                        else
                        {
                            // Without an editor, the split layout is chosen with or without its
                            // marker table.
                            if (!isShowMarkerTable)
                            {
                                ShowSplitLayout();
                            }
                            else
                            {
                                ShowSplitMarkerTableLayout();
                            }
                        }
                    }
                    else
                    {
                        // Same editor selection as the overlay-On branch, but using the combined
                        // graph and the Combined layout names.
                        if (isShowEditorTable)
                        {
                            synchronizeControls.Add(m_CombineLayoutResult);
                            synchronizeControls.Add(m_SettingPanel);
                            if (m_FreqTableEditorState.Value)
                            {
                                tableEditorLayout = isShowMarkerTable
                                    ? NoiseFigureLayoutNames.FreqTableEditorCombinedMarkerTableLayout
                                    : NoiseFigureLayoutNames.FreqTableEditorCombinedLayout;
                            }
                            else if (m_EnrTableEditorState.Value)
                            {
                                tableEditorLayout = isShowMarkerTable
                                    ? NoiseFigureLayoutNames.EnrTableEditorCombinedMarkerTableLayout
                                    : NoiseFigureLayoutNames.EnrTableEditorCombinedLayout;
                            }
                            else if (m_LossTableEditorState.Value)
                            {
                                tableEditorLayout = isShowMarkerTable
                                    ? NoiseFigureLayoutNames.LossTableEditorCombinedMarkerTableLayout
                                    : NoiseFigureLayoutNames.LossTableEditorCombinedLayout;
                            }
                            else if (m_LimitTableEditorState.Value)
                            {
                                tableEditorLayout = isShowMarkerTable
                                    ? NoiseFigureLayoutNames.LimitTableEditorCombinedMarkerTableLayout
                                    : NoiseFigureLayoutNames.LimitTableEditorCombinedLayout;
                            }
                            // With overlay Off, the layout type is ResultsEditor without a marker
                            // table and ResultsEditorMarkerTable with one.
                            LayoutType layoutType;
                            if (isShowMarkerTable)
                            {
                                layoutType = LayoutType.ResultsEditorMarkerTable;
                            }
                            else
                            {
                                layoutType = LayoutType.ResultsEditor;
                            }
                            ShowTableEditorLayout(tableEditorLayout, layoutType, synchronizeControls, isShowMarkerTable);
                        }
                        else
                        {
                            if (!isShowMarkerTable)
                            {
                                ShowCombinedLayout();
                            }
                            else
                            {
                                ShowCombinedMarkerTableLayout();
                            }
                        }
                    }
                    break;
                case NoiseFigureEnums.Layout.Table:
                    // Table and Meter never show a marker table, so ShowTableEditorLayout gets the
                    // default false for it.
                    if (isShowEditorTable)
                    {
                        synchronizeControls.Add(m_TableLayoutResult);
                        synchronizeControls.Add(m_SettingPanel);
                        if (m_FreqTableEditorState.Value)
                        {
                            tableEditorLayout = NoiseFigureLayoutNames.FreqTableEditorTableLayout;
                        }
                        else if (m_EnrTableEditorState.Value)
                        {
                            tableEditorLayout = NoiseFigureLayoutNames.EnrTableEditorTableLayout;
                        }
                        else if (m_LossTableEditorState.Value)
                        {
                            tableEditorLayout = NoiseFigureLayoutNames.LossTableEditorTableLayout;
                        }
                        else if (m_LimitTableEditorState.Value)
                        {
                            tableEditorLayout = NoiseFigureLayoutNames.LimitTableEditorTableLayout;
                        }
                        ShowTableEditorLayout(tableEditorLayout, LayoutType.ResultsEditor,
                            synchronizeControls);
                    }
                    else
                    {
                        ShowTableLayout();
                    }
                    break;
                case NoiseFigureEnums.Layout.Meter:
                    // Strip chart view is checked before the editor flags, so in Meter layout it
                    // decides the main control first; the editor choice comes after.
                    if (IsStripChartViewEnabled())
                    {
                        if (isShowEditorTable)
                        {
                            synchronizeControls.Add(m_StripChartLayoutResult);
                            synchronizeControls.Add(m_SettingPanel);
                            if (m_FreqTableEditorState.Value)
                            {
                                tableEditorLayout = NoiseFigureLayoutNames.FreqTableEditorStripChartLayout;
                            }
                            else if (m_EnrTableEditorState.Value)
                            {
                                tableEditorLayout = NoiseFigureLayoutNames.EnrTableEditorStripChartLayout;
                            }
                            else if (m_LossTableEditorState.Value)
                            {
                                tableEditorLayout = NoiseFigureLayoutNames.LossTableEditorStripChartLayout;
                            }
                            else if (m_LimitTableEditorState.Value)
                            {
                                tableEditorLayout = NoiseFigureLayoutNames.LimitTableEditorStripChartLayout;
                            }
                            ShowTableEditorLayout(tableEditorLayout, LayoutType.ResultsEditor,
                                synchronizeControls);
                        }
                        else
                        {
                            ShowStripChartLayout();
                        }
                    }
                    else if (isShowEditorTable)
                    {
                        // With strip chart view off, the editor is shown beside the meter and the
                        // settings panel.
                        synchronizeControls.Add(m_MeterLayoutResult);
                        synchronizeControls.Add(m_SettingPanel);
                        if (m_FreqTableEditorState.Value)
                        {
                            tableEditorLayout = NoiseFigureLayoutNames.FreqTableEditorMeterLayout;
                        }
                        else if (m_EnrTableEditorState.Value)
                        {
                            tableEditorLayout = NoiseFigureLayoutNames.EnrTableEditorMeterLayout;
                        }
                        else if (m_LossTableEditorState.Value)
                        {
                            tableEditorLayout = NoiseFigureLayoutNames.LossTableEditorMeterLayout;
                        }
                        else if (m_LimitTableEditorState.Value)
                        {
                            tableEditorLayout = NoiseFigureLayoutNames.LimitTableEditorMeterLayout;
                        }
                        ShowTableEditorLayout(tableEditorLayout, LayoutType.ResultsEditor,
                            synchronizeControls);
                    }
                    else
                    {
                        ShowMeterLayout();
                    }
                    break;
            }
            //move result controls events to controls in the new layout
            List<Control> synchronizeControlsNextWindow = new List<Control>();
            // Event connections are moved to whatever result controls the results view lists for
            // the new layout. This replaces the list built above, which was used only to build
            // editor layouts.
            foreach (System.Collections.Generic.KeyValuePair<int, IResultControl> result in _resultsView.NextWindowList)
            {
                if (result.Value != null)
                {
                    ResultControl resControl = result.Value as ResultControl;
                    if (resControl != null)
                    {
                        synchronizeControlsNextWindow.Add(resControl);
                    }
                }
            }
            SynchronizeEvents(synchronizeControlsNextWindow);
            // Sizing runs after the event move, so the connected controls get their final sizes in
            // the same pass.
            SetSize();
            // The switching flag is cleared and a redraw requested only at the end, after the new
            // layout is active, synchronized and sized, so a draw cannot run against a half-built layout.
            m_ChangingViews = false;
            m_UpdateAfterLayoutChanged = true;
        }

        /// <summary>
        /// After 'dispose' of previous control's actions, we need to force the new controls to update theirs state
        /// for that we call ConnectEvents and DisconnectEvents in proper order
        /// </summary>
        private void SynchronizeEvents(List<Control> newControls)
        {
            // Every control connected for the previous layout is disconnected first. Otherwise a
            // control that stays on screen in the new layout would be connected twice.
            foreach (Control ctrlInList in m_ActiveControls)
            {
                ResultControl resultCtrl = ctrlInList as ResultControl;
                if (resultCtrl != null)
                {
                    resultCtrl.DoDisconnectEvents();
                }
            }

            // Non-ResultControl entries are also tracked in the list, but they are never connected
            // or disconnected.
            m_ActiveControls.Clear();

            // The new set becomes the active list, so the next SynchronizeEvents call disconnects
            // exactly these controls.
            foreach (Control ctrlInList in newControls)
            {
                m_ActiveControls.Add(ctrlInList);
                ResultControl resultCtrl = ctrlInList as ResultControl;
                if (resultCtrl != null)
                {
                    resultCtrl.DoConnectEvents();
                }
 
            }
        }

        /// <summary>
        /// Shows the meter layout.
        /// </summary>
        private void ShowMeterLayout()
        {
            // Meter, strip chart, table and combined layouts all pair their result control with
            // the settings panel in a ResultsWithSettings layout, built once and reused.
            if (!FindLayout(NoiseFigureLayoutNames.MeterViewLayout))
            {
                List<Control> controls = new List<Control>();
                controls.Add(m_MeterLayoutResult);
                controls.Add(m_SettingPanel);
                AddLayout(NoiseFigureLayoutNames.MeterViewLayout, LayoutType.ResultsWithSettings, controls);
            }
            ActiveLayout(NoiseFigureLayoutNames.MeterViewLayout);
        }

        /// <summary>
        /// Shows the strip chart layout.
        /// </summary>
        private void ShowStripChartLayout()
        {
            if (!FindLayout(NoiseFigureLayoutNames.StripChartLayout))
            {
                List<Control> controls = new List<Control>();
                controls.Add(m_StripChartLayoutResult);
                controls.Add(m_SettingPanel);
                AddLayout(NoiseFigureLayoutNames.StripChartLayout, LayoutType.ResultsWithSettings, controls);
            }
            ActiveLayout(NoiseFigureLayoutNames.StripChartLayout);
        }
        
        /// <summary>
        /// Shows the table layout
        /// </summary>
        private void ShowTableLayout()
        {
            if (!FindLayout(NoiseFigureLayoutNames.TableLayout))
            {
                List<Control> controls = new List<Control>();
                controls.Add(m_TableLayoutResult);
                controls.Add(m_SettingPanel);
                AddLayout(NoiseFigureLayoutNames.TableLayout, LayoutType.ResultsWithSettings, controls);
            }
            ActiveLayout(NoiseFigureLayoutNames.TableLayout);
        }

        /// <summary>
        /// Shows the Combined Layout.
        /// </summary>
        private void ShowCombinedLayout()
        {
            if (!FindLayout(NoiseFigureLayoutNames.CombinedLayout))
            {
                List<Control> controls = new List<Control>();
                controls.Add(m_CombineLayoutResult);
                controls.Add(m_SettingPanel);
                AddLayout(NoiseFigureLayoutNames.CombinedLayout, LayoutType.ResultsWithSettings, controls);
            }
            ActiveLayout(NoiseFigureLayoutNames.CombinedLayout);

        }

        /// <summary>
        /// Shows the combined layout with Marker Table.
        /// </summary>
        private void ShowCombinedMarkerTableLayout()
        {
            // The combined graph with the complex marker table uses the
            // CombinedGraphSmallMarkerTable layout type.
            if (!FindLayout(NoiseFigureLayoutNames.CombinedMarkerTableLayout))
            {
                List<Control> controls = new List<Control>();
                controls.Add(m_CombineLayoutResult);
                controls.Add(m_SettingPanel);
                controls.Add(m_MarkerComplexTable);
                AddLayout(NoiseFigureLayoutNames.CombinedMarkerTableLayout, LayoutType.CombinedGraphSmallMarkerTable, controls);
            }
            ActiveLayout(NoiseFigureLayoutNames.CombinedMarkerTableLayout);

        }

        /// <summary>
        /// Shows the split layout.
        /// </summary>
        private void ShowSplitLayout()
        {
            if (!FindLayout(NoiseFigureLayoutNames.SplitLayout))
            {
                List<Control> controls = new List<Control>();
                controls.Add(m_SplitLayoutUpperResult);
                controls.Add(m_SplitLayoutLowerResult);
                controls.Add(m_SettingPanel);
                // The plain split layout is also built with the CombinedGraphSmallMarkerTable
                // type.
                AddLayout(NoiseFigureLayoutNames.SplitLayout, LayoutType.CombinedGraphSmallMarkerTable, controls);
            }
            // The pane to activate follows the selected trace: Result1 gives pane 1 (the upper
            // graph); any other value gives pane 2.
            int pane = (NoiseFigureEnums.MarkerTraceEnum)m_SelectedTrace.Value == NoiseFigureEnums.MarkerTraceEnum.Result1 ? 1 : 2;
            ActiveLayout(NoiseFigureLayoutNames.SplitLayout, pane);
        }

        /// <summary>
        /// Shows the split layout with marker table
        /// </summary>
        private void ShowSplitMarkerTableLayout()
        {
            if (!FindLayout(NoiseFigureLayoutNames.SplitMarkerTableLayout))
            {
                List<Control> controls = new List<Control>();
                controls.Add(m_SplitLayoutUpperResult);
                controls.Add(m_SplitLayoutLowerResult);
                controls.Add(m_SettingPanel);
                controls.Add(m_MarkerTable);
                // Here the layout type is SplitGraphMarkerTable, and the simple marker table is
                // the fourth control.
                AddLayout(NoiseFigureLayoutNames.SplitMarkerTableLayout, LayoutType.SplitGraphMarkerTable, controls);
            }
            int pane = (NoiseFigureEnums.MarkerTraceEnum)m_SelectedTrace.Value == NoiseFigureEnums.MarkerTraceEnum.Result1 ? 1 : 2;
            ActiveLayout(NoiseFigureLayoutNames.SplitMarkerTableLayout, pane);
        }

        /// <summary>
        /// Shows the table editor
        /// </summary>
        private void ShowTableEditorLayout(string name, LayoutType layoutType, List<Control> results, bool showMarkerTable = false)
        {
            var controls = new List<Control>();
            // The editor always comes first in a new layout, followed by the given results and
            // then, if asked for, the marker table that matches the overlay setting.
            if (!FindLayout(name))
            {
                controls.Add(m_TableEditorResult);
                for (int i = 0; i < results.Count; i++)
                {
                    controls.Add(results[i]);
                }
                if (showMarkerTable)
                {
                    if (m_OverlayedTraces.Value == OnOffValue.On)
                    {
                        controls.Add(m_MarkerTable);
                    }
                    else
                    {
                        controls.Add(m_MarkerComplexTable);
                    }
                }
                AddLayout(name, layoutType, controls);
            }
            // The editor occupies pane 1. With split graphs shown, pane 2 is the upper graph and
            // pane 3 the lower, chosen by the selected trace; every other layout activates pane 2.
            int pane;
            if (((NoiseFigureEnums.Layout)m_Layout.Value == NoiseFigureEnums.Layout.Split) &&
                (m_OverlayedTraces.Value == OnOffValue.On))
            {
                pane = (NoiseFigureEnums.MarkerTraceEnum)m_SelectedTrace.Value == NoiseFigureEnums.MarkerTraceEnum.Result1 ? 2 : 3;
            }
            else
            {
                pane = 2;
            }
            ActiveLayout(name, pane);
            // The frequency list has one column; the ENR, loss and limit tables have two,
            // frequency and value.
            m_TableEditorResult.NumberOfColumns = m_FreqTableEditorState.Value ? 1 : 2;
            // Duplicate entries are allowed only when a downconverting DUT's frequency list is
            // being edited.
            m_TableEditorResult.AllowDuplicateEntries = (DUTTypes)m_DUT.Value == DUTTypes.Downconverting && m_FreqTableEditorState.Value;
            // The data source is bound again on every call, even when the layout was reused, so
            // the editor follows the current table selection and DUT type.
            BindTableEditorDataSource();
            m_TableEditorResult.RefreshDataGrid();
        }

        /// <summary>
        /// Wrapper function of binding Active Table information
        /// </summary>
        private void BindTableEditorDataSource()
        {
            // Uses the same order as SwitchLayout: frequency, then ENR, then loss, then limit. The
            // first state that is on decides what is bound.
            if (m_FreqTableEditorState.Value)
            {
                BindFreqListDataSource();
                m_TableEditorResult.SetTableTitle("Frequency List");
            }
            else if (m_EnrTableEditorState.Value)
            {
                // The current ENR table parameter picks the calibration lists and identity; any
                // value other than CalTable binds the measurement table.
                var selectedENRTable = DataDictionary.SafeGet<IEnumParameter>("CurrentENRTable");
                NoiseFigureEnums.ENRTables currentENRTable = (NoiseFigureEnums.ENRTables)selectedENRTable.Value;
                if (m_EnrTableEditorState.Value)
                {
                    IListParameter enrFrequencyList, enrValueList;
                    string prefix1, prefix2, prefix3;
                    if (currentENRTable == NoiseFigureEnums.ENRTables.CalTable)
                    {
                        enrFrequencyList = m_CalENRFrequencies;
                        enrValueList = m_CalENRValues;
                        prefix1 = NameStrings.CalTable;
                        // The title parts are the table name plus the model ID and serial number
                        // text appended to their NameStrings labels.
                        prefix2 = NameStrings.NoiseSourceId + m_CalModelID.Value;
                        prefix3 = NameStrings.NoiseSourceSerial + m_CalSerialNumber.Value;
                    }
                    else
                    {
                        enrFrequencyList = m_MeasENRFrequencies;
                        enrValueList = m_MeasENRValues;
                        prefix1 = NameStrings.MeasTable;
                        prefix2 = NameStrings.NoiseSourceId + m_MeasModelID.Value;
                        prefix3 = NameStrings.NoiseSourceSerial + m_MeasSerialNumber.Value;
                    }
                    m_TableEditorResult.BindDataSource(enrFrequencyList, enrValueList);
                    m_TableEditorResult.SetTableTitle(prefix1, prefix2, prefix3);
                }
            }
            else if (m_LossTableEditorState.Value)
            {
                // LossBeforeDUT binds the before-DUT lists; any other comp type binds the
                // after-DUT lists.
                var currentLossCompType = DataDictionary.SafeGet<IEnumParameter>("CurrentLossCompType");
                NoiseFigureEnums.LossCompType currentCompType = (NoiseFigureEnums.LossCompType)currentLossCompType.Value;
                IListParameter lossFrequencyList;
                IListParameter lossValueList;
                string prefix1 = NameStrings.LossCompensation;
                string prefix2;
                if (currentCompType == NoiseFigureEnums.LossCompType.LossBeforeDUT)
                {
                    lossFrequencyList = m_LossBeforeDUTFrequencies;
                    lossValueList = m_LossBeforeDUTValues;
                    prefix2 = NameStrings.BeforeDUT;
                }
                else
                {
                    lossFrequencyList = m_LossAfterDUTFrequencies;
                    lossValueList = m_LossAfterDUTValues;
                    prefix2 = NameStrings.AfterDUT;
                }
                m_TableEditorResult.BindDataSource(lossFrequencyList, lossValueList);
                m_TableEditorResult.SetTableTitle(prefix1, prefix2);
            }
            else if (m_LimitTableEditorState.Value)
            {
                IListParameterArray limitArray;
                string prefix1 = NameStrings.Limits;
                // For example, with selected limit 2 the title part reads NameStrings.Limit
                // followed by " 3".
                string prefix2 = NameStrings.Limit + " " + (m_SelectedLimit.Value + 1);
                // The selected limit's type decides whether the upper or the lower limit array
                // gives the value column. The X array always gives the first column.
                LimitUpperLower limitType =
                    (LimitUpperLower)DataDictionary.SafeGet<IEnumParameterArray>("LimitType")[m_SelectedLimit.Value].Value;
                if (limitType == LimitUpperLower.Upper)
                {
                    limitArray = DataDictionary.SafeGet<IListParameterArray>("LimitUpper");
                }
                else
                {
                    limitArray = DataDictionary.SafeGet<IListParameterArray>("LimitLower");
                }
                m_TableEditorResult.BindDataSource(DataDictionary.SafeGet<IListParameterArray>("LimitX")[m_SelectedLimit.Value],
                                            limitArray[m_SelectedLimit.Value]);
                m_TableEditorResult.SetTableTitle(prefix1, prefix2);
            }
        }


        /// <summary>
        /// Bind the frequency list
        /// </summary>
        private void BindFreqListDataSource()
        {
            // Any DUT that is not downconverting uses the single user frequency list.
            if ((DUTTypes)m_DUT.Value != DUTTypes.Downconverting)
            {
                m_TableEditorResult.BindDataSource(m_UserFrequencyList);
                return;
            }

            // For a downconverting DUT, the RF, LO or IF list is bound according to
            // m_SelectedFreqList. A value outside these three binds nothing.
            switch ((NoiseFigureEnums.SelectedFreqList)m_SelectedFreqList.Value)
            {
                case NoiseFigureEnums.SelectedFreqList.RFFreqList:
                    m_TableEditorResult.BindDataSource(m_RFUserFreqList);
                    break;
                case NoiseFigureEnums.SelectedFreqList.LOFreqList:
                    m_TableEditorResult.BindDataSource(m_LOUserFreqList);
                    break;
                case NoiseFigureEnums.SelectedFreqList.IFFreqList:
                    m_TableEditorResult.BindDataSource(m_IFUserFreqList);
                    break;
            }
        }

        /// <summary>
        /// Sizes the result controls of the selected layout.
        /// </summary>
        protected override void SetSize()
        {
            // The base sizing runs first. The branches below follow the same decision tree as
            // SwitchLayout, so both must be changed together to keep each layout's controls sized.
            base.SetSize();

            if (m_Layout == null)
            {
                return;
            }

            NoiseFigureEnums.Layout selectedLayout = (NoiseFigureEnums.Layout)m_Layout.Value;
            bool isShowEditorTable = IsShowEditorLayout();
            bool isShowMarkerTable = m_ShowMarkerTable.Value;
            switch (selectedLayout)
            {
                case NoiseFigureEnums.Layout.Split:
                    if (m_OverlayedTraces.Value == OnOffValue.On)
                    {
                        if (isShowEditorTable)
                        {
                            if (!isShowMarkerTable)
                            {
                                SetTableEditorSplitLayoutSize();
                            }
                            else
                            {
                                SetTableEditorSpliltMarkerTableLayoutSize();
                            }
                        }
                        else
                        {
                            if (!isShowMarkerTable)
                            {
                                SetSplitLayoutSize();
                            }
                            else
                            {
                                SetSplitMarkerTableLayoutSize();
                            }
                        }
                    }
                    else
                    {
                        if (isShowEditorTable)
                        {
                            if (!isShowMarkerTable)
                            {
                                SetTableEditorCombinedLayoutSize();
                            }
                            else
                            {
                                SetTableEditorCombinedMarkerTableLayoutSize();
                            }
                        }
                        else
                        {
                            if (!isShowMarkerTable)
                            {
                                SetCombinedLayoutSize();
                            }
                            else
                            {
                                SetCombinedMarkerTableLayoutSize();
                            }
                        }
                    }
                    break;
                case NoiseFigureEnums.Layout.Table:
                    if (isShowEditorTable)
                    {
                        SetTableEditorTableLayoutSize();
                    }
                    else
                    {
                        SetTableLayoutSize();
                    }
                    break;
                case NoiseFigureEnums.Layout.Meter:
                    if (IsStripChartViewEnabled())
                    {
                        if (isShowEditorTable)
                        {
                            SetTableEditorStripChartLayoutSize();
                        }
                        else
                        {
                            SetStripChartLayoutSize();
                        }
                    }
                    else if (isShowEditorTable)
                    {
                        SetTableEditorMeterLayout();
                    }
                    else
                    {
                        SetMeterLayoutSize();
                    }
                    break;
            }
            // SizeLayout runs after every DesiredSize has been set for the current layout.
            SizeLayout();
        }

        #region Set Size Methods
        /// <summary>
        /// Set combined layout with table editor view size
        /// </summary>
        private void SetTableEditorCombinedMarkerTableLayoutSize()
        {
            if (m_CombineLayoutResult != null && m_SettingPanel != null && m_MarkerComplexTable != null)
            {
                int width = this.ViewClientSize.Width;
                int height = this.ViewClientSize.Height;
                // Height minus 176 leaves room for the 75-pixel settings panel and the 101-pixel
                // marker table. For example, a 900 x 600 view gives the graph 600 x 424 and the
                // editor 300 x 600.
                m_CombineLayoutResult.DesiredSize = new System.Drawing.Size((int)(width * 2 / 3), height - 176);
                m_SettingPanel.DesiredSize = new System.Drawing.Size((int)(width * 2 / 3), 75);
                m_MarkerComplexTable.DesiredSize = new System.Drawing.Size((int)(width * 2 / 3), 101);
            }
            SetTableEditorControlSize();
        }

        /// <summary>
        /// Set split layout with table editor view size
        /// </summary>
        private void SetTableEditorSpliltMarkerTableLayoutSize()
        {
            int width = this.ViewClientSize.Width;
            int height = this.ViewClientSize.Height;
            if (m_SplitLayoutUpperResult != null && m_SplitLayoutLowerResult != null && m_SettingPanel != null && m_MarkerTable != null)
            {
                // The two graphs split the remaining height evenly. For a height of 600 each gets
                // (600 - 176) / 2 = 212, next to the 75 and 101 pixel panels.
                m_SplitLayoutUpperResult.DesiredSize = new System.Drawing.Size((int)(width * 2 / 3), (height - 176) / 2);
                m_SplitLayoutLowerResult.DesiredSize = new System.Drawing.Size((int)(width * 2 / 3), (height - 176) / 2);
                m_SettingPanel.DesiredSize = new System.Drawing.Size((int)(width * 2 / 3), 75);
                m_MarkerTable.DesiredSize = new System.Drawing.Size((int)(width * 2 / 3), 101);
            }
            SetTableEditorControlSize();
        }

        /// <summary>
        /// Set combined layout size
        /// </summary>
        private void SetCombinedMarkerTableLayoutSize()
        {
            int width = this.ViewClientSize.Width;
            int height = this.ViewClientSize.Height;
            if (m_CombineLayoutResult != null && m_SettingPanel != null && m_MarkerComplexTable != null)
            {
                // Without the editor, the graph, settings panel and complex marker table each use
                // the full width.
                m_CombineLayoutResult.DesiredSize = new System.Drawing.Size(width, height - 176);
                m_SettingPanel.DesiredSize = new System.Drawing.Size(width, 75);
                m_MarkerComplexTable.DesiredSize = new System.Drawing.Size(width, 101);
            }
        }


        /// <summary>
        /// Set split layout height
        /// </summary>
        private void SetSplitMarkerTableLayoutSize()
        {
            int width = this.ViewClientSize.Width;
            int height = this.ViewClientSize.Height;
            if (m_SplitLayoutUpperResult != null && m_SplitLayoutLowerResult != null && m_SettingPanel != null 
                && m_MarkerTable != null)
            {
                m_SplitLayoutUpperResult.DesiredSize = new System.Drawing.Size(width, (height - 176)/2);
                m_SplitLayoutLowerResult.DesiredSize = new System.Drawing.Size(width, (height - 176)/2);
                m_SettingPanel.DesiredSize = new System.Drawing.Size(width, 75);
                m_MarkerTable.DesiredSize = new System.Drawing.Size(width, 101);
            }
        }

        /// <summary>
        /// sets the size of the table layout results
        /// </summary>
        private void SetTableLayoutSize()
        {
            if (m_TableLayoutResult != null && m_SettingPanel != null)
            {
                int width = this.ViewClientSize.Width;
                int height = this.ViewClientSize.Height;
                // The table gets everything above the 75-pixel settings panel: with a height of
                // 600, it is 525 high.
                m_TableLayoutResult.DesiredSize = new System.Drawing.Size(width, height-75);
                m_SettingPanel.DesiredSize = new System.Drawing.Size(width, 75);
            }
        }
        /// <summary>
        /// sets the size of the table layout results with table editor
        /// The width is adjusted to be 2/3 of the full right hand panel.
        /// </summary>
        private void SetTableEditorTableLayoutSize()
        {
            if (m_TableLayoutResult != null && m_SettingPanel != null)
            {
                int width = this.ViewClientSize.Width;
                int height = this.ViewClientSize.Height;
                // width * 2 / 3 is done in integer math before the cast, so with a width of 1000
                // the results get 666 and the editor gets 333, one pixel short of the whole width.
                m_TableLayoutResult.DesiredSize = new System.Drawing.Size((int)(width * 2/ 3), height-75);
                m_SettingPanel.DesiredSize = new System.Drawing.Size((int)(width * 2 / 3), 75);
            }
            SetTableEditorControlSize();
        }

        /// <summary>
        /// Set combined layout size
        /// </summary>
        private void SetCombinedLayoutSize()
        {
            if (m_CombineLayoutResult != null && m_SettingPanel != null)
            {
                int width = this.ViewClientSize.Width;
                int height = this.ViewClientSize.Height;
                m_CombineLayoutResult.DesiredSize = new System.Drawing.Size(width, height - 75);
                m_SettingPanel.DesiredSize = new System.Drawing.Size(width, 75);
            }
        }

        /// <summary>
        /// Set combined layout with table editor view size.
        /// The width is adjusted to be 2/3 of the full right hand panel.
        /// </summary>
        private void SetTableEditorCombinedLayoutSize()
        {
            if (m_CombineLayoutResult != null && m_SettingPanel != null)
            {
                int width = this.ViewClientSize.Width;
                int height = this.ViewClientSize.Height;
                m_CombineLayoutResult.DesiredSize = new System.Drawing.Size((int)(width * 2 / 3), height - 75);
                m_SettingPanel.DesiredSize = new System.Drawing.Size((int)(width * 2 / 3), 75);
            }
            SetTableEditorControlSize();
        }

        /// <summary>
        /// Set split layout height
        /// </summary>
        private void SetSplitLayoutSize()
        {
            int width = this.ViewClientSize.Width;
            int height = this.ViewClientSize.Height;
            if (m_SplitLayoutUpperResult != null && m_SplitLayoutLowerResult != null && m_SettingPanel != null)
            {
                // Each graph gets half of what remains above the settings panel. With a height of
                // 600: (600 - 75) / 2 = 262, and integer division drops the remaining pixel.
                m_SplitLayoutUpperResult.DesiredSize = new System.Drawing.Size(width, (height - 75) / 2);
                m_SplitLayoutLowerResult.DesiredSize = new System.Drawing.Size(width, (height - 75) / 2);
                m_SettingPanel.DesiredSize = new System.Drawing.Size(width, 75);
            }
        }

        /// <summary>
        /// Set split layout with table editor view height.
        /// The width is adjusted to be 2/3 of the full right hand panel. 
        /// </summary>
        private void SetTableEditorSplitLayoutSize()
        {
            int width = this.ViewClientSize.Width;
            int height = this.ViewClientSize.Height;
            if (m_SplitLayoutUpperResult != null && m_SplitLayoutLowerResult != null && m_SettingPanel != null)
            {
                m_SplitLayoutUpperResult.DesiredSize = new System.Drawing.Size((int)(width * 2 / 3), (height - 75) / 2);
                m_SplitLayoutLowerResult.DesiredSize = new System.Drawing.Size((int)(width * 2 / 3), (height - 75) / 2);
                m_SettingPanel.DesiredSize = new System.Drawing.Size((int)(width * 2 / 3), 75);
            }
            SetTableEditorControlSize();
        }

        /// <summary>
        /// sets the size of the meter layout results
        /// </summary>
        private void SetMeterLayoutSize()
        {
            if (m_MeterLayoutResult != null && m_SettingPanel != null)
            {
                int width = this.ViewClientSize.Width;
                int height = this.ViewClientSize.Height;
                m_MeterLayoutResult.DesiredSize = new System.Drawing.Size(width, height-75);
                m_SettingPanel.DesiredSize = new System.Drawing.Size(width, 75);
            }
        }

        /// <summary>
        /// Sets the size of the meter layout results with table editor view.
        /// The width is adjusted to be 2/3 of the full right hand panel.
        /// </summary>
        private void SetTableEditorMeterLayout()
        {
            if (m_MeterLayoutResult != null && m_SettingPanel != null)
            {
                int width = this.ViewClientSize.Width;
                int height = this.ViewClientSize.Height;
                m_MeterLayoutResult.DesiredSize = new System.Drawing.Size((int)(width * 2 / 3), height - 75);
                m_SettingPanel.DesiredSize = new System.Drawing.Size((int)(width * 2 / 3), 75);
            }
            SetTableEditorControlSize();
        }

        /// <summary>
        /// Sets the size of the meter strip chart results
        /// </summary>
        private void SetStripChartLayoutSize()
        {
            if (m_StripChartLayoutResult != null && m_SettingPanel != null)
            {
                int width = this.ViewClientSize.Width;
                int height = this.ViewClientSize.Height;
                m_StripChartLayoutResult.DesiredSize = new System.Drawing.Size(width, height - 75);
                m_SettingPanel.DesiredSize = new System.Drawing.Size(width, 75);
            }
        }

        /// <summary>
        /// Sets the size of the strip chart meter layout with table editor
        /// </summary>
        private void SetTableEditorStripChartLayoutSize()
        {
            if (m_StripChartLayoutResult != null && m_SettingPanel != null)
            {
                int width = this.ViewClientSize.Width;
                int height = this.ViewClientSize.Height;
                m_StripChartLayoutResult.DesiredSize = new System.Drawing.Size((int)(width * 2 / 3), height - 75);
                m_SettingPanel.DesiredSize = new System.Drawing.Size((int)(width * 2 / 3), 75);
            }
            SetTableEditorControlSize();
        }

        /// <summary>
        /// Sets the table editor view.
        /// Table editor takes up 1/3 of the full right hand panel.
        /// </summary>
        private void SetTableEditorControlSize()
        {
            if (m_TableEditorResult == null)
            {
                return;
            }

            int width = this.ViewClientSize.Width;
            int height = this.ViewClientSize.Height;

            if (IsShowEditorLayout())
            {
                // The editor gets one third of the width and the full height beside the results.
                // It is sized only while some editor state is on.
                m_TableEditorResult.DesiredSize = new System.Drawing.Size(width / 3, height - 0);
            }
        }
        #endregion

        /// <summary>
        /// Checks state of editor controls
        /// </summary>
        /// <returns>Returns true is one of editor control is opening</returns>
        private bool IsShowEditorLayout()
        {
            // True when any of the four editor states is on. SwitchLayout, SetSize and
            // SetTableEditorControlSize all use it.
            return m_FreqTableEditorState.Value || m_EnrTableEditorState.Value
                  || m_LimitTableEditorState.Value || m_LossTableEditorState.Value;
        }

        /// <summary>
        /// ShowDUTSetupDlgValueChanged event handler
        /// </summary>
        private void ShowDUTSetupDlgValueChanged(object sender, EventArgs e)
        {
            // A true value requests ShowDUTSetup and a false one requests SwitchLayout, both
            // through ControlsHelper.SafeBeginInvoke on this control.
            if (m_ShowDutSetupDlg.Value)
            {
                ControlsHelper.SafeBeginInvoke(this, ShowDUTSetup);
            }
            else
            {
                //Close DUT setup view
                ControlsHelper.SafeBeginInvoke(this, SwitchLayout);
            }
        }

        /// <summary>
        /// ShowMarkerTableValueChanged event handler
        /// </summary>
        private void ShowMarkerTableValueChanged(object sender, EventArgs e)
        {
            // Showing or hiding the marker table changes the layout name, so the layout is rebuilt
            // or reused by SwitchLayout.
            ControlsHelper.SafeBeginInvoke(this, SwitchLayout);
        }

        /// <summary>
        /// Markers delta button click event handler
        /// </summary>
        private void MarkerDeltaButtonClick(object sender, EventArgs e)
        {
            m_MarkerHandler.SetMarkerDelta();
        }

        /// <summary>
        /// Sets the table based on the selection of the limit
        /// </summary>
        private void SelectedLimitChanged(object sender, EventArgs e)
        {
            // Returns while the frequency, ENR or loss editor is open. Otherwise the editor is
            // rebound to the chosen limit, even when the limit editor itself is closed.
            if (m_FreqTableEditorState.Value || m_EnrTableEditorState.Value || m_LossTableEditorState.Value)
            {
                return;
            }
            IListParameter limitArray;
            // As in BindTableEditorDataSource, the limit type picks the upper or lower array, and
            // the X array gives the first column.
            LimitUpperLower limitType =
                    (LimitUpperLower)DataDictionary.SafeGet<IEnumParameterArray>("LimitType")[m_SelectedLimit.Value].Value;
            if (limitType == LimitUpperLower.Upper)
            {
                limitArray = DataDictionary.SafeGet<IListParameterArray>("LimitUpper")[m_SelectedLimit.Value];
            }
            else
            {
                limitArray = DataDictionary.SafeGet<IListParameterArray>("LimitLower")[m_SelectedLimit.Value];
            }
            m_TableEditorResult.BindDataSource(DataDictionary.SafeGet<IListParameterArray>("LimitX")[m_SelectedLimit.Value],
                                        limitArray);
            m_TableEditorResult.BindDataSource(DataDictionary.SafeGet<IListParameterArray>("LimitX")[
                m_SelectedLimit.Value], limitArray);
        }

        /// <summary>
        ///  When strip chart view is enabled/disabled, adjust to the new layout.  
        ///  This has the real benefit of preventing the draw results from starting when setting this parameter.
        ///  When multiple parameters are being set in automation, this speeds performance.
        /// </summary>
        private void StripChartViewEnabledValueChanged(object sender, EventArgs e)
        {
            // Goes through LayoutChanged, so m_ChangingViews is set and DrawResults pauses until
            // the new layout is ready.
            ControlsHelper.SafeBeginInvoke(this, () => LayoutChanged(null, null));
        }

        /// <summary>
        /// Layout changed event handler
        /// </summary>
        private void LayoutChanged(object sender, EventArgs e)
        {
            // Set at once, before SwitchLayout runs, so DrawResults stops drawing into a layout
            // that no longer matches the parameters.
            m_ChangingViews = true;
            // While DUT setup is showing, no switch is requested. The flag stays set, and drawing
            // stays paused until a later SwitchLayout clears it.
            if (ActiveLayoutName != NoiseFigureLayoutNames.DUTSetupLayout)
            {
                ControlsHelper.SafeBeginInvoke(this, SwitchLayout);
            }
        }

        /// <summary>
        /// ValueChanged event handler
        /// </summary>
        private void EnrTableEditorStateChanged(object sender, EventArgs e)
        {
            // Each editor state change rebuilds the layout through SwitchLayout, passed to
            // ControlsHelper.SafeBeginInvoke.
            ControlsHelper.SafeBeginInvoke(this, SwitchLayout);
        }

        /// <summary>
        /// ValueChanged event handler
        /// </summary>
        private void FreqTableEditorStateChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, SwitchLayout);
        }

        /// <summary>
        /// ValueChanged event handler
        /// </summary>
        private void LossTableEditorStateChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, SwitchLayout);
        }
        /// <summary>
        /// ValueChanged event handler
        /// </summary>
        private void LimitTableStateChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, SwitchLayout);
        }

        /// <summary>
        /// Event handler to switch the color for results based on style chosen
        /// </summary>
        void ThemeChanged(object sender, EventArgs e)
        {
            // The theme is applied only to the upper split graph, and the measurement bar copies
            // its detector colors from that graph. Before CreateControls the graph is null, so
            // nothing is applied.
            if (m_SplitLayoutUpperResult != null)
            {
                ThemeUpdate.Execute(m_SplitLayoutUpperResult.Graph, (Themes)m_themes.Value);
                m_MeasBar.UpdateDetectorColorTheme(m_SplitLayoutUpperResult.Graph);
            }
        }

        # region Peak Search softkeys event handler

        /// <summary>
        /// Minimum Search 
        /// </summary>
        private void MinSearchButtonClick(object sender, EventArgs e)
        {
            // These softkey handlers are passed to NFPeakSearchPanelInfo in ProcessPeakSearchKey;
            // each starts one search on the marker handler.
            m_MarkerHandler.PeakSearchHKeyPressed(MarkerPeakSearchType.Min);
        }

        /// <summary>
        /// Next Lower Search 
        /// </summary>
        private void NextLowerButtonClick(object sender, EventArgs e)
        {
            m_MarkerHandler.PeakSearchHKeyPressed(MarkerPeakSearchType.Lower);
        }

        /// <summary>
        /// Next Right Search 
        /// </summary>
        private void NextRightButtonClick(object sender, EventArgs e)
        {
            m_MarkerHandler.PeakSearchHKeyPressed(MarkerPeakSearchType.Right);
        }

        /// <summary>
        /// Next Left Search 
        /// </summary>
        private void NextLeftButtonClick(object sender, EventArgs e)
        {
            m_MarkerHandler.PeakSearchHKeyPressed(MarkerPeakSearchType.Left);
        }

        /// <summary>
        /// Peak to Peak Search 
        /// </summary>
        private void PkToPkSearchButtonClick(object sender, EventArgs e)
        {
            m_MarkerHandler.DoPkToPkSearch();
        }

        #endregion

        /// <summary>
        /// BWCC Zoom change event handler
        /// </summary>
        private void BwccZoomValueChanged(object sender, EventArgs e)
        {
            // Zoom2 and Zoom4 both zoom in; any other zoom value unzooms.
            switch ((NoiseFigureEnums.BWCCZoomEnum)m_BWCCZoom.Value)
            {
                case NoiseFigureEnums.BWCCZoomEnum.Zoom2:
                    DoZoom(true);
                    break;
                case NoiseFigureEnums.BWCCZoomEnum.Zoom4:
                    DoZoom(true);
                    break;
                default:
                    DoZoom(false);
                    break;
            }
        }

        /// <summary>
        /// Zoom in the graph with the marker at the center.
        /// </summary>
        /// <param name="zoom">Zoom in when true; unzoom when false.</param>
        private void DoZoom(bool zoom)
        {
            // The zoom value is read again inside the invoked action, so the trace switch uses the
            // value current when the action runs.
            ControlsHelper.SafeBeginInvoke(this,
              () =>
              {
                  // Use the marker with selected trace setting
                  switch ((NoiseFigureEnums.BWCCZoomEnum)m_BWCCZoom.Value)
                  {
                      // Zoom4 moves the selected trace from Result2 to Result1.
                      case NoiseFigureEnums.BWCCZoomEnum.Zoom4:
                          if ((NoiseFigureEnums.MarkerTraceEnum)m_SelectedTrace.Value == NoiseFigureEnums.MarkerTraceEnum.Result2)
                          {
                              m_SelectedTrace.Value = NoiseFigureEnums.MarkerTraceEnum.Result1;
                          }
                          break;
                      // Zoom2 moves the selected trace from Result1 to Result2.
                      case NoiseFigureEnums.BWCCZoomEnum.Zoom2:
                          if ((NoiseFigureEnums.MarkerTraceEnum)m_SelectedTrace.Value == NoiseFigureEnums.MarkerTraceEnum.Result1)
                          {
                              m_SelectedTrace.Value = NoiseFigureEnums.MarkerTraceEnum.Result2;
                          }
                          break;
                  }
                  // The selected trace is changed before Zoom runs, so the zoom uses the marker on
                  // the trace just selected.
                  this.Zoom(zoom);
              });
        }

        /// <summary>
        /// When the view becomes invisible, release the resources/controls of the old layout.
        /// The Visibility is only changed when changing measurements
        /// </summary>
        /// <param name="e">Not used.</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Resources are released only when the view becomes hidden; becoming visible again
            // does nothing here.
            if (!Visible)
            {
                //When the view is being removed, release the resources/controls of the split/combined
                //graphs that are no longer being used.
                ReleaseResources();
            }
        }

        /// <summary>
        /// Release resources in the result controls that will never be used again.
        /// </summary>
        private void ReleaseResources()
        {
            // Only the four graph and strip chart controls release resources here. The table,
            // meter and editor controls are left as they are.
            if (m_SplitLayoutUpperResult != null)
                m_SplitLayoutUpperResult.ReleaseResources();
            if (m_SplitLayoutLowerResult != null)
                m_SplitLayoutLowerResult.ReleaseResources();
            if (m_StripChartLayoutResult != null)
                m_StripChartLayoutResult.ReleaseResources();
            if (m_CombineLayoutResult != null)
                m_CombineLayoutResult.ReleaseResources();
        }
        /// <summary>
        /// Gets the selected bool
        /// </summary>
        private bool IsStripChartViewEnabled()
        {
            // Reads the cached strip chart parameter on each call, so SwitchLayout, SetSize and
            // DrawResults always see its current value.
            return m_StripChartViewEnabled.Value;
        }
    }
}
