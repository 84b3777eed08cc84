/*
 * Hosts the displays of the power-versus-time measurement in WiMAX, GSM and EDGE modes. It builds
 * the measurement bar, the result graphs and text tables, and picks which of them are laid out.
 * The constructor runs a fixed order: hook data-dictionary parameters, create the bar and point
 * the active function, set up soft panels, install the Y-unit termination provider, build the
 * displays, then create the marker handler. For GSM and EDGE, the "ViewSwitch" parameter picks one
 * of three views; changing it rebuilds the layout on the UI thread and sets ResultsUpdated, so the
 * next DrawResults redraws. DrawResults holds the measurement's SyncRoot while it pushes results,
 * markers and the pass/fail cell to the controls, then raises TraceRefreshed.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
#endregion

namespace Agilent.SA.Measurements.PvT
{
    using FlickerFreeListView = Agilent.SA.Application.Controls.FlickerFreeListView;
    /// <summary>
    /// An empty designer category stops the Visual Studio designer from opening this class as a
    /// design surface.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class PvTViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// Disposed and then set to null in Dispose; nothing in this class adds components to it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Set at the very end of Dispose. A second Dispose then returns at once, OnVisibleChanged
        /// skips its work, and the UpdateResults_ methods throw ObjectDisposedException.
        /// </summary>
        bool m_isDisposed = false;

        /// <summary>
        /// The parent measurement's data dictionary, copied in InitializeDataObject. Most parameter
        /// lookups by key in this class go through it.
        /// </summary>
        IDataDictionary m_data = null;

        /// <summary>
        /// Result of an "as" cast, so it is null when the measurement is not a PvTMeasurement. The
        /// constructor dereferences it straight away in InitializeDataObject, so callers must pass
        /// a PvTMeasurement.
        /// </summary>
        PvTMeasurement m_parentMeas = null;

        /// <summary>
        /// Chooses the branch in nearly every method. Only WiMAX, GSM and EDGE are handled; any
        /// other value falls through most switches and does nothing.
        /// </summary>
        MeasMode m_measMode;

        /// <summary>
        /// Holds a WimaxMeasBar or a GsmMeasBar, chosen by mode in InitializeMeasBarAndAF. Its
        /// CellAB shows the pass/fail text set by UpdatePassFailOnMeasbar.
        /// </summary>
        MeasurementBar m_measBar;

        /// <summary>
        /// Built from m_data in the constructor and installed as this container's
        /// TerminationProvider.
        /// </summary>
        protected SOAppsTerminationProvider m_YUnitTermProvider = null;

        /// <summary>
        /// Receives the Marker and Peak Search key presses. It is created last in the constructor
        /// and disposed and set to null in Dispose.
        /// </summary>
        MarkerUIHandler m_markerHandler = null;
    
        // GSM & EDGE Multislot view
        PvTMultiSlotResultControl m_PvTGsmMultiSlotTextResult;

        /// <summary>
        /// Created only for GSM and EDGE, so it stays null in WiMAX mode; the null checks in
        /// SetSize, OnVisibleChanged and Dispose depend on that.
        /// </summary>
        PvTMultiSlotGraphControl m_PvTRfMultislotGraphControl;

        //GSM & EDGE RF Envelope view
        PvTRfEnvelopeGraphControl m_RfEnvelopeTraceResult;

        /// <summary>
        /// Holds a PvTNumericResultControl in WiMAX mode and a PvTGsmNumericResultControl in GSM
        /// and EDGE modes. The type matters, because PvTNumericResultWindow only finds a window
        /// behind the WiMAX type.
        /// </summary>
        PvTResultControlBase m_RfEnvelopeTextResult;

        // GSM & EDGE Rise/Fall view
        PvTRiseGraphControl m_RiseGraphResult;

        /// <summary>
        /// Like the rise graph, this exists only in GSM and EDGE modes and is laid out beside it at
        /// half the view width.
        /// </summary>
        PvTFallGraphControl m_FallGraphResult;

        /// <summary>
        /// A GSM numeric result control shown under the rise and fall graphs in the rise/fall
        /// layout.
        /// </summary>
        PvTResultControlBase m_RiseAndFallTextResult;
        
        /// <summary>
        /// Raised at the end of every DrawResults call, while the measurement's SyncRoot is still
        /// held.
        /// </summary>
        public event EventHandler TraceRefreshed;

        /// <summary>
        /// The call order matters: m_data must be set before the measurement bar reads "Center
        /// Frequency" and before the termination provider is built from it. The displays must exist
        /// before the marker handler is attached to this container.
        /// </summary>
        public PvTViewContainer(IMeasurement theMeas, IApplicationView parentView, MeasMode measMode) :
            base(theMeas, parentView)
        {
            // Every later step dereferences this field, so a measurement of another type fails at
            // the next line.
            m_parentMeas = theMeas as PvTMeasurement;
            m_measMode = measMode;

            // For GSM and EDGE, this also subscribes to the limit-test parameter so the pass/fail
            // cell follows it.
            InitializeDataObject();

            InitializeComponent();

            InitializeMeasBarAndAF();

            // For GSM and EDGE, this subscribes to "ViewSwitch"; for WiMAX, it sets the frequency
            // panel as default and current context.
            CreateSoftPanels();

            m_YUnitTermProvider = new SOAppsTerminationProvider(m_data);
            this.TerminationProvider = m_YUnitTermProvider;

            // Creates every result control and ends in UpdateLayout, which, for GSM and EDGE,
            // reads "ViewSwitch" to choose the first layout.
            AddDisplays(theMeas);

            m_markerHandler = new MarkerUIHandler(m_parentMeas.DataDictionary, this, m_parentMeas.MarkerDataHandler, m_measMode);
        }

        /// <summary>
        /// Runs the full constructor first and then replaces DefaultPanel. In WiMAX mode this
        /// overrides the frequency panel that CreateSoftPanels set.
        /// </summary>
        public PvTViewContainer(IMeasurement theMeas, IApplicationView parentView, MeasMode measMode,
                                SoftPanelActivationInfo defPanel) :
            this(theMeas, parentView, measMode)
        {
            // Assigned after chaining, so this value wins over anything set during construction.
            this.DefaultPanel = defPanel;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        override protected void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls harmless, because every step below runs only once.
            if (m_isDisposed)
            {
                return;
            }

            // Managed children are released only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (m_markerHandler != null)
                {
                    m_markerHandler.Dispose();
                    m_markerHandler = null;
                }

                if (m_measBar != null)
                {
                    // Detaches the active function from its parameter before disposing the bar
                    // that hosts it.
                    m_measBar.ActiveFunction.SelectedObject = null;
                    m_measBar.Dispose();
                }
                // Each result control is disposed through its public property and then set to
                // null, so the later null checks in SetSize and OnVisibleChanged skip it.
                if (PvTRfMultislotGraphControl != null)
                {
                    PvTRfMultislotGraphControl.Dispose();
                    PvTRfMultislotGraphControl = null;
                }
                if (PvTGsmMultiSlotTextResult != null)
                {
                    PvTGsmMultiSlotTextResult.Dispose();
                    PvTGsmMultiSlotTextResult = null;
                }
                if (RfEnvelopeTraceResult != null)
                {
                    RfEnvelopeTraceResult.Dispose();
                    RfEnvelopeTraceResult = null;
                }
                if (RfEnvelopeTextResult != null)
                {
                    RfEnvelopeTextResult.Dispose();
                    RfEnvelopeTextResult = null;
                }
                if (RiseGraphResult != null)
                {
                    RiseGraphResult.Dispose();
                    RiseGraphResult = null;
                }
                if (FallGraphResult != null)
                {
                    FallGraphResult.Dispose();
                    FallGraphResult = null;
                }
                if (RiseAndFallTextResult != null)
                {
                    RiseAndFallTextResult.Dispose();
                    RiseAndFallTextResult = null;
                }
            }
            // Cleared whether or not disposing is true; the flag is set only after the base class
            // has finished its own cleanup.
            components = null;
            base.Dispose(disposing);
            m_isDisposed = true;
        }

        #region Component Designer generated code
    
        /// <summary>
        /// Only sets the control name; no child controls are created here.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "PVT_ViewContainer";
        }
        #endregion

        /// <summary>
        /// Copies the data dictionary and, for GSM and EDGE only, listens to "PvT_LimitTest" so the
        /// pass/fail cell is refreshed when limit testing is turned on or off. WiMAX gets no such
        /// listener.
        /// </summary>
        private void InitializeDataObject()
        {
            m_data = m_parentMeas.DataDictionary;

            switch (m_measMode)
            {
                // Listen value change of LimitTest
                case MeasMode.GSM:
                case MeasMode.EDGE:
                    // The "as" cast yields null when the key holds a parameter of another type,
                    // and then no handler is attached.
                    IBooleanParameter limitTest = (m_data["PvT_LimitTest"] as IBooleanParameter);
                    if (limitTest != null)
                    {
                        // Registered through EventConnectionManager rather than with +=, so the
                        // connection is managed together with the container's other parameter
                        // events.
                        EventConnectionManager.Add(limitTest, new EventHandler(this.LimitTestOnOff_ValueChanged));
                    }
                    break;
            }
        }

        /// <summary>
        /// Creates the mode's measurement bar docked at the top, attaches it both as MeasurementBar
        /// and as a child control, and then calls UpdateAssociations. For any other mode no bar is
        /// created and m_measBar stays null.
        /// </summary>
        private void InitializeMeasBarAndAF()
        {
            switch (m_measMode)
            {
                case MeasMode.WiMAX:
                    m_measBar = new WimaxMeasBar(m_parentMeas, false, true, true);
                    m_measBar.BackColor = SystemColors.Control;
                    m_measBar.Dock = DockStyle.Top;
                    m_measBar.Location = new Point(0, 0);
                    m_measBar.Name = "WimaxMeasBar";

                    this.MeasurementBar = m_measBar;
                    this.Controls.Add(m_measBar);
                    // Called only after the bar is both assigned and added to Controls, matching
                    // the order the WiMAX and GSM branches share.
                    UpdateAssociations();

                    ((WimaxMeasBar)m_measBar).InitializeValueChangedEvents(EventConnectionManager);
                    break;

                case MeasMode.GSM:
                case MeasMode.EDGE:
                    m_measBar = new GsmMeasBar(m_parentMeas);
                    m_measBar.BackColor = SystemColors.Control;
                    m_measBar.Dock = DockStyle.Top;
                    m_measBar.Location = new Point(0, 0);
                    m_measBar.Name = "GsmMeasBar";

                    this.MeasurementBar = m_measBar;
                    this.Controls.Add(m_measBar);
                    UpdateAssociations();

                    ((GsmMeasBar)m_measBar).InitializeValueChangedEvents(EventConnectionManager);
                    break;
            }

            //This keeps the active function in sync with the active parameter.
            //This needs to be done after the measurement bar is added to the view container.
            ActiveFunction.SelectedObject = m_data.SafeGet<IParameter>("Center Frequency");
        }

        /// <summary>
        /// Hooks the soft-key parameter events and, in WiMAX mode only, makes the frequency panel
        /// both the default panel and the current panel context.
        /// </summary>
        private void CreateSoftPanels()
        {
            InitializeSoftkeyButtonEvents();

            if (m_measMode == MeasMode.WiMAX)
            {
                // Inside this WiMAX-only branch, the expression m_measMode != MeasMode.WiMAX is
                // always false, so the panel gets false for both flags.
                SoftPanelActivationInfo freqPanelInfo =
                    new SoftPanelActivationInfo(typeof(FreqPanelInfo), new object[] { m_parentMeas, m_measMode != MeasMode.WiMAX, false });
                this.DefaultPanel = freqPanelInfo;
                PanelBase.SetContext(freqPanelInfo);
            }
        }

        private void DisposePanels()
        {
        }

        /// <summary>
        /// For GSM and EDGE, subscribes OnViewSelectChanged to "ViewSwitch"; if the key is missing
        /// or not an enum parameter, view changes have no handler.
        /// </summary>
        private void InitializeSoftkeyButtonEvents()
        {
            if (m_measMode == MeasMode.GSM || m_measMode == MeasMode.EDGE)
            {
                IEnumParameter viewSelectParam = DataDictionary["ViewSwitch"] as IEnumParameter;
                if (viewSelectParam != null)
                {
                    EventConnectionManager.Add(viewSelectParam, new EventHandler(this.OnViewSelectChanged));
                }
            }
        }

        /// <summary>
        /// Switches to the splitter layout and creates the RF envelope graph for every mode. The
        /// matching text control is chosen by the measurement's own mode. GSM and EDGE also get
        /// rise, fall, rise/fall text, multislot graph and multislot text controls. UpdateLayout
        /// then shows the current view.
        /// </summary>
        private void AddDisplays(IMeasurement theMeas)
        {
            this.UseSplitterLayout();

            // Add views for WiMAX & GSM & EDGE RF Envelop view

            // Add Envelop trace view
            m_RfEnvelopeTraceResult = new PvTRfEnvelopeGraphControl(m_parentMeas);
            // The chained assignment gives Name and ResultName the same string.
            m_RfEnvelopeTraceResult.Name = m_RfEnvelopeTraceResult.ResultName = "RfEnvelopeTraceResult";

            // This branch reads the measurement's m_MeasMode, while the GSM/EDGE block below reads
            // this container's m_measMode. One of these two branches must match, or the text
            // control is still null when Initialize is called.
            if (m_parentMeas.m_MeasMode == MeasMode.WiMAX)
            {
                // Add Envelop text view for WiMAX
                m_RfEnvelopeTextResult = new PvTNumericResultControl(this.EventConnectionManager);
                m_RfEnvelopeTextResult.Name = m_RfEnvelopeTextResult.ResultName = "RfEnvelopeTextResult_WiMAX";
            }
            else if (m_parentMeas.m_MeasMode == MeasMode.GSM || m_parentMeas.m_MeasMode == MeasMode.EDGE)
            {
                // Add Envelop text view for GSM & EDGE
                m_RfEnvelopeTextResult = new PvTGsmNumericResultControl(this.EventConnectionManager);
                m_RfEnvelopeTextResult.Name = m_RfEnvelopeTextResult.ResultName = "RfEnvelopeTextResult_GSMEDGE";
            }
            // Both text control types get the measurement here; the rise/fall and multislot text
            // controls below are initialised the same way.
            m_RfEnvelopeTextResult.Initialize(m_parentMeas);

            // Add views for GSM and EDGE only
            if (m_measMode == MeasMode.GSM || m_measMode == MeasMode.EDGE)
            {
                // GSM and EDGE Rise view
                m_RiseGraphResult = new PvTRiseGraphControl(theMeas);
                m_RiseGraphResult.Name = m_RiseGraphResult.ResultName = "RiseGraphResult";

                // GSM and EDGE Fall view
                m_FallGraphResult = new PvTFallGraphControl(theMeas);
                m_FallGraphResult.Name = m_FallGraphResult.ResultName = "FallGraphResult";

                // GSM and EDGE Rise and Fall view
                m_RiseAndFallTextResult = new PvTGsmNumericResultControl(this.EventConnectionManager);
                m_RiseAndFallTextResult.Name = m_RiseAndFallTextResult.ResultName = "RiseAndFallTextResult";
                m_RiseAndFallTextResult.Initialize(m_parentMeas);

                // GSM and EDGE Multislot view
                m_PvTRfMultislotGraphControl = new PvTMultiSlotGraphControl(m_parentMeas);
                m_PvTRfMultislotGraphControl.Name = m_PvTRfMultislotGraphControl.ResultName = "PvTRfMultislotGraphControl";

                // Unlike the other text controls, this one takes no event connection manager in
                // its constructor.
                m_PvTGsmMultiSlotTextResult = new PvTMultiSlotResultControl();
                m_PvTGsmMultiSlotTextResult.Name = m_PvTGsmMultiSlotTextResult.ResultName = "PvTGsmMultiSlotTextResult";
                m_PvTGsmMultiSlotTextResult.Initialize(m_parentMeas);
            }
            // Chooses and activates the layout for the current mode and view, then sizes it.
            UpdateLayout();
        }

        /// <summary>
        /// Only WiMAX forwards the Mode Setup key to the base class; in GSM and EDGE, the key does
        /// nothing here.
        /// </summary>
        protected override void ProcessModeSetupKey()
        {
            switch (m_measMode)
            {
                case MeasMode.WiMAX:
                    base.ProcessModeSetupKey();
                    break;
            }
        }

        /// <summary>
        /// Only WiMAX opens the frequency panel. The second argument is false for the same reason
        /// as in CreateSoftPanels.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            switch (m_measMode)
            {
                case MeasMode.WiMAX:
                    this.PanelBase.SetContext(new SoftPanelActivationInfo
                        (typeof(FreqPanelInfo), new object[] { m_parentMeas, m_measMode != MeasMode.WiMAX, false }));
                    break;
            }
        }

        /// <summary>
        /// The panel gets this container and the mode, in every mode.
        /// </summary>
        protected override void ProcessSpanKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo), new object[] { this, m_measMode }));
        }

        /// <summary>
        /// The Y-scale panel gets this container and the mode, in every mode.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            object[] args = { this, m_measMode };
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PvTAmplitudeYScalePanelInfo), args));
        }

        protected override void ProcessAutoCoupleKey()
        {
            base.ProcessAutoCoupleKey();
        }

        /// <summary>
        /// Both branches open the same trigger panel type on the data dictionary; GSM and EDGE pass
        /// one extra true flag.
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            switch (m_measMode)
            {
                case MeasMode.WiMAX:
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] { m_data, true, true }));
                    break;

                case MeasMode.GSM:
                case MeasMode.EDGE:
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] { m_data, true, true, true}));
                    break;
            }
        }

        /// <summary>
        /// The sweep panel is told only the mode.
        /// </summary>
        protected override void ProcessSweepKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ControlSweepPanelInfo), new object[] { m_measMode }));
        }

        /// <summary>
        /// Clears the active function before the panel opens, so no parameter stays selected.
        /// OnScrollMember_Btn_Click is passed to the panel as the handler for its scroll keys.
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            ActiveFunction.SelectedObject = null;
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PvTViewDisplayPanelInfo), new Object[] { this, null, 
                this.m_measMode, new EventHandler(this.OnScrollMember_Btn_Click)}));
        }

        /// <summary>
        /// The trace/detector panel is told only the mode.
        /// </summary>
        protected override void ProcessTraceKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanelInfo), new object[] { m_measMode }));
        }

        /// <summary>
        /// The bandwidth panel is told only the mode.
        /// </summary>
        protected override void ProcessBWKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BWPanelInfo), new object[] { m_measMode }));
        }

        /// <summary>
        /// Marker handling is delegated entirely to the marker handler.
        /// </summary>
        protected override void ProcessMarkerKey()
        {
            m_markerHandler.MarkerHKeyPressed();
        }

        /// <summary>
        /// Chooses a per-mode source type for the blank "marker to" panel; it stays -1 for any mode
        /// other than the three listed.
        /// </summary>
        protected override void ProcessNextMarkerKey()
        {
            int sourceType = -1;
            switch (m_measMode)
            {
                case MeasMode.WiMAX:
                    sourceType = 20774;
                    break;

                case MeasMode.GSM:
                    sourceType = 15033;
                    break;

                case MeasMode.EDGE:
                    sourceType = 11533;
                    break;
            }

            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                                                  new object[] { SoftpanelResources.MarkerTo, sourceType }));
        }

        /// <summary>
        /// Peak search is delegated to the marker handler, which is told the mode.
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {
            m_markerHandler.PeakSearchHKeyPressed(m_measMode);
        }

        /// <summary>
        /// Same scheme as ProcessNextMarkerKey, with a separate set of per-mode source types for
        /// the marker function panel.
        /// </summary>
        protected override void ProcessMarkerFunctionKey()
        {
            int sourceType = -1;
            switch (m_measMode)
            {
                case MeasMode.WiMAX:
                    sourceType = 20775;
                    break;

                case MeasMode.GSM:
                    sourceType = 15036;
                    break;

                case MeasMode.EDGE:
                    sourceType = 11536;
                    break;
            }

            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                                                  new object[] { SoftpanelResources.MarkerFunction, sourceType }));
        }

        /// <summary>
        /// WiMAX uses the alternate setup panel, built from the data dictionary and the
        /// measurement; GSM and EDGE use the standard one built from the measurement alone. Any
        /// other mode opens nothing.
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            switch (m_measMode)
            {
                case MeasMode.WiMAX:
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AltMeasSetupPanelInfo), new object[] { this._dataDictionary, this.m_parentMeas}));
                    break;

                case MeasMode.GSM:
                case MeasMode.EDGE:
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), new object[] { m_parentMeas }));
                    break;
            }
        }

        //Update the active function when the user presses a numeric key.
        protected override void ProcessNumericKeys(Keys keyData)
        {
            // Only EDGE with one of the ten tail-bit string parameters selected gets special
            // handling: a 0 or 1 is appended and any other digit is dropped. Every other case goes
            // to the base handler.
            if (this.ActiveFunction != null && this.ActiveFunction.SelectedObject != null)
            {
                if (m_measMode == MeasMode.EDGE)
                {
                    // Converts the key code to its character so it can be matched against "0" and
                    // "1".
                    string c = HexDecimalUtility.NumericKeyCodeToString(keyData);
                    
                    // The ten tail-bit parameters are fetched fresh on every key press and
                    // compared by Key with the selected parameter.
                    IStringParameter tailbitsNormal16qam1 = (IStringParameter)DDUtil.NullCheck(m_data, "Normal16qamTailBits1");
                    IStringParameter tailbitsNormal16qam2 = (IStringParameter)DDUtil.NullCheck(m_data, "Normal16qamTailBits2");
                    IStringParameter tailbitsNormal32qam1 = (IStringParameter)DDUtil.NullCheck(m_data, "Normal32qamTailBits1");
                    IStringParameter tailbitsNormal32qam2 = (IStringParameter)DDUtil.NullCheck(m_data, "Normal32qamTailBits2");
                    IStringParameter tailbitsHsrQpsk1 = (IStringParameter)DDUtil.NullCheck(m_data, "HsrQpskTailBits1");
                    IStringParameter tailbitsHsrQpsk2 = (IStringParameter)DDUtil.NullCheck(m_data, "HsrQpskTailBits2");
                    IStringParameter tailbitsHsr16qam1 = (IStringParameter)DDUtil.NullCheck(m_data, "Hsr16qamTailBits1");
                    IStringParameter tailbitsHsr16qam2 = (IStringParameter)DDUtil.NullCheck(m_data, "Hsr16qamTailBits2");
                    IStringParameter tailbitsHsr32qam1 = (IStringParameter)DDUtil.NullCheck(m_data, "Hsr32qamTailBits1");
                    IStringParameter tailbitsHsr32qam2 = (IStringParameter)DDUtil.NullCheck(m_data, "Hsr32qamTailBits2");

                    if (this.ActiveFunction.SelectedObject.Key == tailbitsNormal16qam1.Key ||
                        this.ActiveFunction.SelectedObject.Key == tailbitsNormal16qam2.Key ||
                        this.ActiveFunction.SelectedObject.Key == tailbitsNormal32qam1.Key ||
                        this.ActiveFunction.SelectedObject.Key == tailbitsNormal32qam2.Key ||
                        this.ActiveFunction.SelectedObject.Key == tailbitsHsrQpsk1.Key ||
                        this.ActiveFunction.SelectedObject.Key == tailbitsHsrQpsk2.Key ||
                        this.ActiveFunction.SelectedObject.Key == tailbitsHsr16qam1.Key ||
                        this.ActiveFunction.SelectedObject.Key == tailbitsHsr16qam2.Key ||
                        this.ActiveFunction.SelectedObject.Key == tailbitsHsr32qam1.Key ||
                        this.ActiveFunction.SelectedObject.Key == tailbitsHsr32qam2.Key)
                    {
                        // Digits other than 0 and 1 fall out of this block without reaching the
                        // base handler, so they are ignored for tail bits.
                        if (c == "0" || c == "1")
                        {
                            IStringParameter p = (IStringParameter)this.ActiveFunction.SelectedObject;

                            // Appending stops at MaximumLength. For example, with a maximum of 3,
                            // "01" becomes "011", and the next press leaves it unchanged.
                            if (p.Value.Length < p.MaximumLength)
                            {
                                this.ActiveFunction.SelectedObject.Value += c;
                                // Input is ended after every accepted digit, so each bit takes
                                // effect as it is typed.
                                this.ActiveFunction.EndInput();
                            }
                            return;
                        }
                    }
                    else
                    {
                        base.ProcessNumericKeys(keyData);
                    }
                }
                else
                {
                    base.ProcessNumericKeys(keyData);
                }
            }
            else
            {
                base.ProcessNumericKeys(keyData);
            }
        }

        /// <summary>
        /// Mirrors ProcessNumericKeys: for an EDGE tail-bit parameter, the last character is
        /// removed directly, and the base handler is skipped.
        /// </summary>
        protected override void ProcessBackSpaceKey()
        {
            if (this.ActiveFunction != null && this.ActiveFunction.SelectedObject != null)
            {
                if (m_measMode == MeasMode.EDGE)
                {
                    IStringParameter tailbitsNormal16qam1 = (IStringParameter)DDUtil.NullCheck(m_data, "Normal16qamTailBits1");
                    IStringParameter tailbitsNormal16qam2 = (IStringParameter)DDUtil.NullCheck(m_data, "Normal16qamTailBits2");
                    IStringParameter tailbitsNormal32qam1 = (IStringParameter)DDUtil.NullCheck(m_data, "Normal32qamTailBits1");
                    IStringParameter tailbitsNormal32qam2 = (IStringParameter)DDUtil.NullCheck(m_data, "Normal32qamTailBits2");
                    IStringParameter tailbitsHsrQpsk1 = (IStringParameter)DDUtil.NullCheck(m_data, "HsrQpskTailBits1");
                    IStringParameter tailbitsHsrQpsk2 = (IStringParameter)DDUtil.NullCheck(m_data, "HsrQpskTailBits2");
                    IStringParameter tailbitsHsr16qam1 = (IStringParameter)DDUtil.NullCheck(m_data, "Hsr16qamTailBits1");
                    IStringParameter tailbitsHsr16qam2 = (IStringParameter)DDUtil.NullCheck(m_data, "Hsr16qamTailBits2");
                    IStringParameter tailbitsHsr32qam1 = (IStringParameter)DDUtil.NullCheck(m_data, "Hsr32qamTailBits1");
                    IStringParameter tailbitsHsr32qam2 = (IStringParameter)DDUtil.NullCheck(m_data, "Hsr32qamTailBits2");

                    if (this.ActiveFunction.SelectedObject.Key == tailbitsNormal16qam1.Key ||
                        this.ActiveFunction.SelectedObject.Key == tailbitsNormal16qam2.Key ||
                        this.ActiveFunction.SelectedObject.Key == tailbitsNormal32qam1.Key ||
                        this.ActiveFunction.SelectedObject.Key == tailbitsNormal32qam2.Key ||
                        this.ActiveFunction.SelectedObject.Key == tailbitsHsrQpsk1.Key ||
                        this.ActiveFunction.SelectedObject.Key == tailbitsHsrQpsk2.Key ||
                        this.ActiveFunction.SelectedObject.Key == tailbitsHsr16qam1.Key ||
                        this.ActiveFunction.SelectedObject.Key == tailbitsHsr16qam2.Key ||
                        this.ActiveFunction.SelectedObject.Key == tailbitsHsr32qam1.Key ||
                        this.ActiveFunction.SelectedObject.Key == tailbitsHsr32qam2.Key)
                    {
                        string val = (string)this.ActiveFunction.SelectedObject.Value;
                        int length = val.Length;

                        // An empty value is left alone, because Remove(-1, 1) would throw.
                        if (length != 0)
                        {
                            // For example, "0110" has length 4, so Remove(3, 1) gives "011".
                            string val2 = val.Remove(length - 1, 1);
                            // Unlike digit entry, no EndInput call follows the removal.
                            this.ActiveFunction.SelectedObject.Value = val2;
                        }
                        return;
                    }
                    else
                    {
                        base.ProcessBackSpaceKey();
                    }
                }
                else
                {
                    base.ProcessBackSpaceKey();
                }
            }
            else
            {
                base.ProcessBackSpaceKey();
            }
        }

        /// <summary>
        /// Scrolls the region power table by line, page or to either end, based on the pressed soft
        /// key. The table comes from PvTNumericResultWindow, which returns a window only when the
        /// text control is the WiMAX numeric type.
        /// </summary>
        private void OnScrollMember_Btn_Click(object sender, EventArgs e)
        {
            SoftKey theButton = sender as SoftKey;
            FlickerFreeListView list_pvtValue = PvTNumericResultWindow.RegionPowerTable;

            // Returns early for an empty table, before TopItem is read.
            int numItems = list_pvtValue.Items.Count;
            if (numItems < 1)
            {
                return;
            }

            //max number of lines that can be seen at any given time
            int clientHeight = list_pvtValue.ClientSize.Height;
            double font_height = list_pvtValue.Font.Height;
            // The font height is a double, so the division is floating point before Floor. For
            // example, 200 pixels at a font height of 16 gives floor(12.5) = 12 visible lines.
            int numVisible = (int)Math.Floor(clientHeight / font_height);

            int oldTopItemIndex = list_pvtValue.TopItem.Index; //base 0 index
            int newTopItemIndex;
            int newBottomItemIndex;
            // The method returns false only when no line fits or the table is empty; in that case
            // the list is not touched.
            bool actionPerformed = CalcItemsToShowAfterScroll(theButton, numItems, numVisible, oldTopItemIndex,
                                                            out newTopItemIndex, out newBottomItemIndex);
            if (actionPerformed == true)
            {
                //shows portion newX to newY of the visible flicker-free list
                list_pvtValue.EnsureVisible(newTopItemIndex);
                list_pvtValue.EnsureVisible(newBottomItemIndex);
            }
        }

        /// <summary>
        /// Pure arithmetic on indexes: it moves the top index by the key's step and clamps it into
        /// 0..count-1. The bottom index is the top plus the visible lines minus one, capped at the
        /// last item.
        /// </summary>
        private bool CalcItemsToShowAfterScroll(SoftKey btnPressed,
                                                        int numOfItemsInTable, int numOfLinesVisible, int oldTopItemIndex,
                                                        out int newTopItemIndex, out int newBottomItemIndex)
        {
            newTopItemIndex = 0;
            newBottomItemIndex = 0;
            if (numOfLinesVisible < 1)
            {
                return false;
            }
            if (numOfItemsInTable < 1)
            {
                return false;
            }

            // For 30 items, maxIndex is 29.
            int maxIndex = numOfItemsInTable - 1; // range: 0 through maxIndex

            if (btnPressed.ButtonData.Equals(ScrollType.Prev_Page))
            {
                // A page up from top 5 with 12 visible lines gives -7, which the clamp below turns
                // into 0.
                newTopItemIndex = oldTopItemIndex - numOfLinesVisible;
            }
            else if (btnPressed.ButtonData.Equals(ScrollType.Next_Page))
            {
                newTopItemIndex = oldTopItemIndex + numOfLinesVisible;
            }
            else if (btnPressed.ButtonData.Equals(ScrollType.Prev_Line))
            {
                newTopItemIndex = oldTopItemIndex - 1;
            }
            else if (btnPressed.ButtonData.Equals(ScrollType.Next_Line))
            {
                newTopItemIndex = oldTopItemIndex + 1;
            }
            else if (btnPressed.ButtonData.Equals(ScrollType.First))
            {
                newTopItemIndex = 0;
            }
            else if (btnPressed.ButtonData.Equals(ScrollType.Last))
            {
                // For 30 items and 12 visible lines, this gives 29 - 12 + 1 = 18, so items 18 to
                // 29 are shown. With fewer items than lines, the value goes negative and is
                // clamped to 0.
                newTopItemIndex = maxIndex - numOfLinesVisible + 1;
            }
            else
            {
                // A key with any other ButtonData keeps the current top, but the method still
                // returns true.
                newTopItemIndex = oldTopItemIndex;
            }

            // Keeps the top inside the table. For example, a Next_Line from top 29 in a 30-item
            // table gives 30, which is clamped to 29.
            newTopItemIndex = Math.Min(Math.Max(0, newTopItemIndex), maxIndex);
            // Continuing the 30-item example, top 29 with 12 lines gives 40, which the next line
            // caps at 29.
            newBottomItemIndex = (newTopItemIndex + numOfLinesVisible - 1);
            newBottomItemIndex = Math.Min(newBottomItemIndex, maxIndex);

            return true;
        }

        //updates the results and markers of the views shown for the current mode
        protected override void DrawResults()
        {
            //we want the whole GUI to be updated as a batch
            lock (m_parentMeas.SyncRoot)
            {
                // Results are pushed only when the measurement has flagged new data. Markers and
                // the active function below are refreshed on every call.
                if (m_parentMeas.ResultsUpdated)
                {
                    switch (m_measMode)
                    {
                        case MeasMode.WiMAX:
                            UpdateResults_PvTRfEnvelopeView();
                            break;

                        case MeasMode.GSM:
                        case MeasMode.EDGE:
                            // Looked up with "as" each time; if "ViewSwitch" is missing, no
                            // results are drawn for GSM or EDGE.
                            IEnumParameter viewSelectParam = DataDictionary["ViewSwitch"] as IEnumParameter;
                            if (viewSelectParam != null)
                            {
                                switch ((ViewSelect)viewSelectParam.Value)
                                {
                                    case ViewSelect.RF_ENVELOP_VIEW:
                                        UpdateResults_PvTRfEnvelopeView();
                                        break;

                                    case ViewSelect.RISE_FALL_VIEW:
                                        UpdateResults_PvTRiseAndFallView();
                                        break;

                                    case ViewSelect.MULTI_SLOT_VIEW:
                                        UpdateResults_PvTMultiSlotView();
                                        break;
                                }
                            }
                            break;
                    }

                    // Update Pass/Fail display based on limit test's result.
                    UpdatePassFailOnMeasbar();

                    // Clearing the flag makes later calls redraw only markers until the
                    // measurement, or a view switch, sets it again.
                    m_parentMeas.ResultsUpdated = false;
                }

                // If the active function is editing any marker X value, it is retargeted to the
                // currently selected marker. For example, SelectedMarker 2 maps to index 1, since
                // SelectedMarker is one-based.
                ActiveFunctionControl theAFControl = this.ActiveFunction;
                if (theAFControl != null)
                {
                    IDoubleParameterArray markerXVals = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
                    IIntParameter selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");

                    foreach (IParameter param in markerXVals)
                    {
                        if (theAFControl.SelectedObject != null && theAFControl.SelectedObject.Equals(param))
                        {
                            theAFControl.SelectedObject = markerXVals[selectedMarker.Value - 1];
                            // While the user is typing, the new target is kept but input is not
                            // ended, so the typed value is not lost.
                            if (theAFControl.InputInProgress())
                            {
                                break;
                            }

                            theAFControl.EndInput();
                            break;
                        }
                    }
                }

                // Marker updates use the same mode and view dispatch as the result updates, but
                // they run on every draw.
                switch (m_measMode)
                {
                    case MeasMode.WiMAX:
                        UpdateMarkers_PvTRfEnvelopView();
                        break;

                    case MeasMode.GSM:
                    case MeasMode.EDGE:
                        IEnumParameter viewSelectParam = DataDictionary["ViewSwitch"] as IEnumParameter;
                        if (viewSelectParam != null)
                        {
                            switch ((ViewSelect)viewSelectParam.Value)
                            {
                                case ViewSelect.RF_ENVELOP_VIEW:
                                    UpdateMarkers_PvTRfEnvelopView();
                                    break;

                                case ViewSelect.RISE_FALL_VIEW:
                                    UpdateMarkers_PvTRiseAndFallView();
                                    break;

                                case ViewSelect.MULTI_SLOT_VIEW:
                                    UpdateMarkers_PvTMultiSlotView();
                                    break;
                            }
                        }
                        break;
                }

                // Repaints invalidated areas at once, so all controls show the batch drawn under
                // the lock.
                Update();

                if (TraceRefreshed != null)
                    TraceRefreshed(this, EventArgs.Empty);
            }
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
        }

        /// <summary>
        /// May be raised from the parameter's own thread, so the refresh is queued onto this
        /// control's thread.
        /// </summary>
        private void LimitTestOnOff_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(this.UpdatePassFailOnMeasbar));
        }

        /// <summary>
        /// Public so the view-select event can reach it. After rebuilding the layout, it sets
        /// ResultsUpdated so the next DrawResults fills the newly shown controls even without new
        /// data.
        /// </summary>
        public void OnViewSelectChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate{
                this.UpdateLayout();

                // Force update 
                m_parentMeas.ResultsUpdated = true;
            }));
        }

        /// <summary>
        /// Each named layout is built only once, when FindLayout fails, and is activated on later
        /// calls. The shared controls list is filled only in that building case. SizeLayout is
        /// reached through SetSize after every switch.
        /// </summary>
        private void UpdateLayout()
        {
            List<Control> controls = new List<Control>();

            switch (m_measMode)
            {
                case MeasMode.WiMAX:
                    AddLayoutForRfEnvelop("RfEnvelopeForWiMax");
                    break;

                case MeasMode.GSM:
                case MeasMode.EDGE:

                    // Read with SafeGet, and .Value is used without a null check. "ViewSwitch"
                    // must therefore exist in GSM and EDGE modes.
                    IEnumParameter viewSelectParam = DataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
                    switch ((ViewSelect)viewSelectParam.Value)
                    {
                        case ViewSelect.RF_ENVELOP_VIEW:
                            AddLayoutForRfEnvelop("RfEnvelopViewForGSM");
                            break;

                        case ViewSelect.RISE_FALL_VIEW:
                            if (!FindLayout("RiseAndFallViewForGSM"))
                            {
                                controls.Add(m_RiseGraphResult);
                                controls.Add(m_FallGraphResult);
                                controls.Add(m_RiseAndFallTextResult);
                                // The rise/fall view uses a three-control layout: the two graphs,
                                // then the text table.
                                AddLayout("RiseAndFallViewForGSM", LayoutType.Layout3A, controls);
                            }
                            ActiveLayout("RiseAndFallViewForGSM", 1);
                            break;

                        case ViewSelect.MULTI_SLOT_VIEW:
                            if (!FindLayout("MultiSlotViewForGSM"))
                            {
                                controls.Add(m_PvTRfMultislotGraphControl);
                                controls.Add(m_PvTGsmMultiSlotTextResult);
                                AddLayout("MultiSlotViewForGSM", LayoutType.Layout1AX, controls);
                            }
                            ActiveLayout("MultiSlotViewForGSM", 1);
                            break;
                    }
                    break;
            }
            SetSize();
        }

        /// <summary>
        /// WiMAX and GSM/EDGE pass different names, so each gets its own RF envelope layout with
        /// the trace graph above the text table.
        /// </summary>
        private void AddLayoutForRfEnvelop(string rfEnvelopeLayoutName)
        {
            List<Control> controls = new List<Control>();

            if (!FindLayout(rfEnvelopeLayoutName))
            {
                controls.Add(m_RfEnvelopeTraceResult);
                controls.Add(m_RfEnvelopeTextResult);
                AddLayout(rfEnvelopeLayoutName, LayoutType.Layout1AX, controls);
            }

            ActiveLayout(rfEnvelopeLayoutName);
        }

        /// <summary>
        /// Divides the view among the shown controls and then calls SizeLayout. For an 800x600
        /// area: the half width is 400, the RF envelope and rise/fall graphs get 372 high (0.62 of
        /// 600), and their text gets the remaining 228. The multislot graph gets 450 high (0.75),
        /// and its text gets 150.
        /// </summary>
        protected override void SetSize()
        {
            int clientWidth = this.ViewClientSize.Width;
            int clientHeight = this.ViewClientSize.Height;

            int halfWidth = (int)(clientWidth * 0.5);

            int multiSlotClientHeight = (int)(clientHeight * 0.75);
            int rfEnvelopeClientHeight = (int)(clientHeight * 0.62);

            switch (m_measMode)
            {
                case MeasMode.WiMAX:
                    // Null checks cover controls never created for this mode or already cleared by
                    // Dispose.
                    if (m_RfEnvelopeTraceResult != null)
                        m_RfEnvelopeTraceResult.DesiredSize = new Size(clientWidth, rfEnvelopeClientHeight);
                    if (m_RfEnvelopeTextResult != null)
                        m_RfEnvelopeTextResult.DesiredSize = new Size(clientWidth, clientHeight - rfEnvelopeClientHeight);

                    break;

                case MeasMode.GSM:
                case MeasMode.EDGE:

                    IEnumParameter viewSelectParam = DataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
                    if (viewSelectParam != null)
                    {
                        switch ((ViewSelect)viewSelectParam.Value)
                        {
                            case ViewSelect.RF_ENVELOP_VIEW:
                                if (m_RfEnvelopeTraceResult != null)
                                    m_RfEnvelopeTraceResult.DesiredSize = new Size(clientWidth, rfEnvelopeClientHeight);
                                if (m_RfEnvelopeTextResult != null)
                                    m_RfEnvelopeTextResult.DesiredSize = new Size(clientWidth, clientHeight - rfEnvelopeClientHeight);
                                break;

                            case ViewSelect.RISE_FALL_VIEW:
                                if (m_RiseGraphResult != null)
                                    m_RiseGraphResult.DesiredSize = new Size(halfWidth, rfEnvelopeClientHeight);
                                if (m_FallGraphResult != null)
                                    m_FallGraphResult.DesiredSize = new Size(halfWidth, rfEnvelopeClientHeight);
                                if (m_RiseAndFallTextResult != null)
                                    m_RiseAndFallTextResult.DesiredSize = new Size(clientWidth, clientHeight - rfEnvelopeClientHeight);
                                break;

                            case ViewSelect.MULTI_SLOT_VIEW:
                                if (m_PvTRfMultislotGraphControl != null)
                                    m_PvTRfMultislotGraphControl.DesiredSize = new Size(clientWidth, multiSlotClientHeight);
                                if (m_PvTGsmMultiSlotTextResult != null)
                                    m_PvTGsmMultiSlotTextResult.DesiredSize = new Size(clientWidth, clientHeight - multiSlotClientHeight);
                                break;
                        }
                    }
                    break;
            }
            this.SizeLayout();
        }

        /// <summary>
        /// The base class runs first. After disposal nothing else happens. Showing the view
        /// refreshes the pass/fail cell; hiding it releases the graph resources.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (m_isDisposed)
                return;

            if (this.Visible)
            {
                UpdatePassFailOnMeasbar();
            }
            else
            {
                if (m_isDisposed)
                    return;

                if (m_RfEnvelopeTraceResult != null)
                {
                    m_RfEnvelopeTraceResult.ReleaseResources();
                }

                // The multislot graph exists only in GSM and EDGE modes.
                if (m_measMode == MeasMode.GSM || m_measMode == MeasMode.EDGE)
                {
                    if (m_PvTRfMultislotGraphControl != null)
                    {
                        m_PvTRfMultislotGraphControl.ReleaseResource();
                    }
                }
            }
        }

        /// <summary>
        /// GSM and EDGE: with limit testing off the cell is empty; with it on but no valid burst
        /// yet, it is a single space; otherwise it shows FAIL or PASS from "Calculate Climits
        /// Fail". Other modes skip the limit-test and burst checks and show FAIL or PASS from that
        /// flag directly.
        /// </summary>
        private void UpdatePassFailOnMeasbar()
        {
            switch (m_measMode)
            {
                case MeasMode.GSM:
                case MeasMode.EDGE:

                    // The value is read without a null check, so both "PvT_LimitTest" and
                    // "Calculate Climits Fail" must exist as Boolean parameters.
                    IBooleanParameter limitTest = (m_data["PvT_LimitTest"] as IBooleanParameter);
                    if (limitTest.Value)
                    {
                        if (m_parentMeas.ResultsGen.LastValidBurstFound)
                        {
                            IBooleanParameter overallFail = (m_data["Calculate Climits Fail"] as IBooleanParameter);
                            if (overallFail.Value)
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
                    else
                    {
                        m_measBar.CellAB = "";
                    }
                    break;

                default:
                    IBooleanParameter limitsFail = (m_data["Calculate Climits Fail"] as IBooleanParameter);
                    if (limitsFail.Value)
                    {
                        m_measBar.CellAB = "FAIL";
                    }
                    else
                    {
                        m_measBar.CellAB = "PASS";
                    }
                    break;
            }
        }
        
        public PvTMultiSlotResultControl PvTGsmMultiSlotTextResult
        {
            get { return m_PvTGsmMultiSlotTextResult; }
            set { m_PvTGsmMultiSlotTextResult = value; }
        }

        public PvTMultiSlotGraphControl PvTRfMultislotGraphControl
        {
            get { return m_PvTRfMultislotGraphControl; }
            set { m_PvTRfMultislotGraphControl = value; }
        }

        public PvTRfEnvelopeGraphControl RfEnvelopeTraceResult
        {
            get { return m_RfEnvelopeTraceResult; }
            set { m_RfEnvelopeTraceResult = value; }
        }

        public PvTResultControlBase RfEnvelopeTextResult
        {
            get { return m_RfEnvelopeTextResult; }
            set { m_RfEnvelopeTextResult = value; }
        }

        /// <summary>
        /// Not null only when the RF envelope text control is a PvTNumericResultControl, which
        /// AddDisplays creates only for WiMAX.
        /// </summary>
        public PvTNumericResultDisplay PvTNumericResultWindow
        {
            get 
            {
                PvTNumericResultControl rfEnvelopResultControl = m_RfEnvelopeTextResult as PvTNumericResultControl;
                if (rfEnvelopResultControl != null)
                {
                    return rfEnvelopResultControl.PvTNumericResultWindow;
                }
                return null;
            }
        }
        

        public PvTRiseGraphControl RiseGraphResult
        {
            get { return m_RiseGraphResult; }
            set { m_RiseGraphResult = value; }
        }


        public PvTFallGraphControl FallGraphResult
        {
            get { return m_FallGraphResult; }
            set { m_FallGraphResult = value; }
        }

        public PvTResultControlBase RiseAndFallTextResult
        {
            get { return m_RiseAndFallTextResult; }
            set { m_RiseAndFallTextResult = value; }
        }

        /// <summary>
        /// Throws once disposed; otherwise it updates the multislot graph and then its text. Both
        /// controls exist only in GSM and EDGE modes.
        /// </summary>
        public void UpdateResults_PvTMultiSlotView()
        {
            if (m_isDisposed)
            {
                throw new ObjectDisposedException("PvTMultiSlotView");
            }
            // GSM and EDGE Multi Slot graph and text
            m_PvTRfMultislotGraphControl.UpdateResults();
            m_PvTGsmMultiSlotTextResult.UpdateResults();
        }

        /// <summary>
        /// Used by every mode; it updates the trace before the text table.
        /// </summary>
        public void UpdateResults_PvTRfEnvelopeView()
        {
            if (m_isDisposed)
            {
                throw new ObjectDisposedException("PvTMultiSlotView");
            }
            // RF Envelop trace and text
            m_RfEnvelopeTraceResult.UpdateResults();
            m_RfEnvelopeTextResult.UpdateResults();
        }

        /// <summary>
        /// Updates both graphs and then the shared text table; all three exist only in GSM and EDGE
        /// modes.
        /// </summary>
        public void UpdateResults_PvTRiseAndFallView()
        {
            if (m_isDisposed)
            {
                throw new ObjectDisposedException("PvTRiseAndFallView");
            }
            // GSM and EDGE Rise and Fall graphs and text
            m_RiseGraphResult.UpdateResults();
            m_FallGraphResult.UpdateResults();
            m_RiseAndFallTextResult.UpdateResults();
        }

        public void UpdateMarkers_PvTMultiSlotView()
        {
            m_PvTRfMultislotGraphControl.UpdateMarkers();
        }

        /// <summary>
        /// Only the two graphs carry markers; the rise/fall text table is not touched.
        /// </summary>
        public void UpdateMarkers_PvTRiseAndFallView()
        {
            m_RiseGraphResult.UpdateMarkers();
            m_FallGraphResult.UpdateMarkers();
        }

        public void UpdateMarkers_PvTRfEnvelopView()
        {
            m_RfEnvelopeTraceResult.UpdateMarkers();
        }

        /// <summary>
        /// Raised after the base class has moved focus on the Next Window key, so handlers see the
        /// new focus.
        /// </summary>
        public event EventHandler WindowFocusChanged;

        protected override void ProcessNextWindowKey()
        {
            base.ProcessNextWindowKey();
            if (WindowFocusChanged != null)
                WindowFocusChanged(this, EventArgs.Empty);
        }
    }
}
