/*
 * Hosts the LTE power-versus-time measurement views and routes front-panel keys to their soft
 * panels. The constructor wires things in a fixed order: dictionary lookup, meas bar, default
 * panel and event hookups, then the RF envelope and rise-and-fall views with RF envelope made
 * active, and finally the marker handler. A change of the ViewSwitch parameter swaps the active
 * view and flags results for redraw. DrawResults, under the measurement's SyncRoot lock, refreshes
 * the selected view, the PASS/FAIL cell and the markers, then raises TraceRefreshed. A derived
 * container supplies the advanced meas bar, the frequency panel passed in and the advanced
 * bandwidth panel.
 */
#define REMOVE_CONDITIONAL
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using System.Reflection;

namespace Agilent.SA.Measurements.LtePvT
{
    using FlickerFreeListView = Agilent.SA.Application.Controls.FlickerFreeListView;
    [System.ComponentModel.DesignerCategory("")]
    public abstract class PvTViewContainer : MeasurementViewContainer
    {

        /// <summary>
        /// Raised at the end of every DrawResults pass, after the view and markers are refreshed,
        /// while the measurement's SyncRoot lock is still held.
        /// </summary>
        public event EventHandler TraceRefreshed;

        #region Constructors
        public PvTViewContainer(IMeasurement theMeas,
            IApplicationView parentView,
            SoftPanelActivationInfo frequencyPanel = null)
            : base(theMeas, parentView)
        {
            // The as-cast gives null for any other measurement type, and the steps below
            // dereference it, so theMeas must be an LtePvTMeasurement.
            m_LtePvTMeasurement = theMeas as LtePvTMeasurement;

            // InitializeDataObject has to run first, because InitializeMeasBarAndAF reads m_data
            // to pick the active function.
            InitializeDataObject();
            InitializeComponent();
            
            // CreateConcreateMeasBar is virtual and is called from this base constructor, so an
            // override runs before the derived constructor body. The override must assign
            // m_measBar, which InitializeMeasBarAndAF then adds and wires.
            InitializeMeasBarAndAF();
            CreateSoftPanels();
            SubscribeEvents();

            m_YUnitTermProvider = new SOAppsTerminationProvider(m_data);
            this.TerminationProvider = m_YUnitTermProvider;

            // The views are created before DefaultView and InitializeActiveView, both of which
            // refer to m_PvTRfEnvelopeView.
            AddDisplays();
            this.DefaultView = m_PvTRfEnvelopeView as IResultsView;
            InitializeActiveView();

            m_markerHandler = new MarkerUIHandler(m_LtePvTMeasurement.DataDictionary as IDataDictionary, this, m_LtePvTMeasurement.MarkerDataHandler);

            // Called once directly so the NCORR and Nfe meas bar cells reflect the current state
            // before any change event arrives.
            OnNoiseCorrectionStateChanged(this, null);
        }
        #endregion

        #region Cleanup
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "PVT_ViewContainer";
        }
        #endregion

        #region Fields
        private System.ComponentModel.Container components;

        protected LtePvTMeasurement m_LtePvTMeasurement;
        
        private const int TOTAL_MARKER_NUM = 12;

        protected Agilent.SA.Measurements.CommonMeasBar m_measBar;
        protected SOAppsTerminationProvider m_YUnitTermProvider;
        private IDataDictionary m_data;

        private PvTRfEnvelopeView m_PvTRfEnvelopeView;
        private PvTRiseAndFallView m_PvTRiseAndFallView;
        private MarkerUIHandler m_markerHandler;
        private IEnumParameter m_AverageType;

        #endregion

        #region Properties
        public PvTRfEnvelopeView RfEnvelopeView
        {
            get { return m_PvTRfEnvelopeView; }
        }
        public PvTRiseAndFallView RiseAndFallView
        {
            get { return m_PvTRiseAndFallView; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initializes measurement data array.
        /// </summary>
        private void InitializeDataObject()
        {
            IDataContainer container = m_LtePvTMeasurement as IDataContainer;
            m_data = container.DataDictionary;
            m_AverageType = m_data.SafeGet<IEnumParameter>("Average Type PvT");
        }

        /// <summary>
        /// Initialize the MeasurementBar and AmpFreq softkeys
        /// </summary>
        private void InitializeMeasBarAndAF()
        {
            CreateConcreateMeasBar();
            this.MeasurementBar = m_measBar;
            Controls.Add(m_measBar);

            // Associations are updated after the meas bar is added and before its value-changed
            // events are connected through the shared EventConnectionManager.
            this.UpdateAssociations();
            m_measBar.InitializeValueChangedEvents(this.EventConnectionManager);

            this.ActiveFunction.SelectedObject = m_data.SafeGet<IParameter>("Center Frequency");
        }

        protected virtual void CreateConcreateMeasBar() { }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_markerHandler.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_markerHandler.DisconnectEvents();
        }

        /// <summary>
        /// Create softkey panels by used of modal buttons
        /// </summary>
        private void CreateSoftPanels()
        {
            InitializeSoftkeyButtonEvents();

            // The two Contains results tell FreqPanelInfo whether the Center Frequency Step and
            // Frequency Offset entries exist in this measurement's dictionary.
            DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo), 
                Measurement, 
                Measurement.DataDictionary.Contains("Center Frequency Step"),
                Measurement.DataDictionary.Contains("Frequency Offset"));
        }

        private void InitializeSoftkeyButtonEvents()
        {
            IEnumParameter viewSwitch = base.DataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
            // Registered through EventConnectionManager, so OnViewSelectChanged runs whenever
            // ViewSwitch changes.
            this.EventConnectionManager.Add(viewSwitch,new EventHandler(this.OnViewSelectChanged));
        }

        /// <summary>
        /// Add PvT displays
        /// </summary>
        private void AddDisplays()
        {
            m_PvTRfEnvelopeView = new PvTRfEnvelopeView(m_LtePvTMeasurement, this.EventConnectionManager);
            m_PvTRfEnvelopeView.ViewName = "PVT_RfEnvelopeView";
            AddView(m_PvTRfEnvelopeView);

            m_PvTRiseAndFallView = new PvTRiseAndFallView(m_LtePvTMeasurement);
            m_PvTRiseAndFallView.ViewName = "PVT_RiseAndFallView";
            m_PvTRiseAndFallView.Dock = DockStyle.Fill;
            AddView(m_PvTRiseAndFallView);
        }

        /// <summary>
        /// Initialize the active view to RF Envelope view
        /// </summary>
        private void InitializeActiveView()
        {
            ActiveView(m_PvTRfEnvelopeView);
        }

        protected override void ProcessFrequencyKey()
        {
            // Rebuilds the frequency panel with the same measurement and Contains flags that
            // DefaultPanel uses.
            object[] items = new object[] {   Measurement, 
                    Measurement.DataDictionary.Contains("Center Frequency Step"),
                    Measurement.DataDictionary.Contains("Frequency Offset") as bool? ?? false };

            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo),items));
        }

        protected override void ProcessSpanKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo), this));
        }

        protected override void ProcessAmplitudeKey()
        {
            // Clears the active function before the amplitude panel opens, so no previously
            // selected parameter stays attached to the knob.
            this.ActiveFunction.SelectedObject = null;

            int[] autoFuncIds = new int[] { };
            object[] items = new object[] { this };
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PvTTddLteAmplitudeYScalePanelInfo), items));
            
        }

        protected override void ProcessSourceKey()
        {
            base.ProcessSourceKey();
            // After the base handling, a blank panel labelled Source is shown, because this
            // measurement has no source keys of its own.
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Application.BlankPanelInfo), "Source", -1));
        }


        protected override void ProcessTriggerKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), DataDictionary, true, false , true));
        }

        protected override void ProcessSweepKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ControlSweepPanelInfo)));
        }

        protected override void ProcessViewDisplayKey()
        {
            this.ActiveFunction.SelectedObject = null;
            // Hands OnScrollMember_Btn_Click to the view/display panel, so its scroll keys page
            // through the RF envelope slot table.
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PvTViewDisplayPanelInfo), this, null, new EventHandler(OnScrollMember_Btn_Click)));
            
        }

        protected override void ProcessTraceKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanelInfo), m_LtePvTMeasurement));
        }

        protected override void ProcessBWKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BWPanelInfo)));
        }

        protected override void ProcessMarkerKey()
        {
            m_markerHandler.MarkerHKeyPressed();
        }

        protected override void ProcessNextMarkerKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Application.BlankPanelInfo), SoftpanelResources.MarkerTo, 40667));
        }

        protected override void ProcessPeakSearchKey()
        {
            m_markerHandler.PeakSearchHKeyPressed();
        }

        protected override void ProcessMarkerFunctionKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Application.BlankPanelInfo), SoftpanelResources.MarkerFunction, 40666));
        }

        protected override void ProcessMeasureKey()
        {
            
        }

        protected override void ProcessMeasSetupKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), m_LtePvTMeasurement, this));
        }

        #endregion

        private void OnScrollMember_Btn_Click(object sender, EventArgs e)
        {
            // The pressed key's ButtonData holds the ScrollType that CalcItemsToShowAfterScroll
            // compares against.
            SoftKey btnPressed = sender as SoftKey;
            

            FlickerFreeListView slotTable = null; 
            slotTable = m_PvTRfEnvelopeView.PvTNumericResultWindow.SlotTable;
            




            int numOfItemsInTable = slotTable.Items.Count;

            // An empty table has no TopItem to read, so it returns here before touching it.
            if (numOfItemsInTable < 1)
            {
                return;
            }

            int tableHeight = slotTable.ClientSize.Height;
            double oneTableLineHeight = slotTable.Font.Height;
            // Visible rows are estimated as client height divided by font height, rounded down.
            // For example, 100 px over a 13 px font gives 7 rows.
            int numOfLinesVisible = (int)Math.Floor(tableHeight / oneTableLineHeight);
            int oldTopItemIndex = slotTable.TopItem.Index;

            int newTopItemIndex = 0;
            int newBottomItemIndex = 0;
            bool bRes = CalcItemsToShowAfterScroll(btnPressed, numOfItemsInTable,
                numOfLinesVisible, oldTopItemIndex,
                out newTopItemIndex, out newBottomItemIndex);
            // EnsureVisible scrolls only as far as needed, so bringing in the top row and then the
            // bottom row moves the list toward the computed window in either direction.
            if (bRes)
            {
                slotTable.EnsureVisible(newTopItemIndex);
                slotTable.EnsureVisible(newBottomItemIndex);
            }
        }

        /// <summary>
        /// Computes the new visible window from the pressed scroll key. It returns false, with both
        /// outputs 0, when no row fits or the table is empty. For example, with 20 rows, 7 visible
        /// and top 10, PageDown gives top 17 and bottom min(23, 19) = 19.
        /// </summary>
        private bool CalcItemsToShowAfterScroll(SoftKey btnPressed, int numOfItemsInTable,
            int numOfLinesVisible, int oldTopItemIndex,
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
            int lastItemIndex = numOfItemsInTable - 1;

            if (btnPressed.ButtonData.Equals(ScrollType.PageUp))
            {
                newTopItemIndex = oldTopItemIndex - numOfLinesVisible;
            }
            else if (btnPressed.ButtonData.Equals(ScrollType.PageDown))
            {
                newTopItemIndex = oldTopItemIndex + numOfLinesVisible;
            }
            else if (btnPressed.ButtonData.Equals(ScrollType.StepUp))
            {
                newTopItemIndex = oldTopItemIndex - 1;
            }
            else if (btnPressed.ButtonData.Equals(ScrollType.StepDown))
            {
                newTopItemIndex = oldTopItemIndex + 1;
            }
            else if (btnPressed.ButtonData.Equals(ScrollType.Top))
            {
                newTopItemIndex = 0;
            }
            else if (btnPressed.ButtonData.Equals(ScrollType.Bottom))
            {
                // Puts the last row at the bottom of the window. With 20 rows and 7 visible this
                // gives 19 - 7 + 1 = 13. With fewer rows than fit, it goes negative and the clamp
                // below makes it 0.
                newTopItemIndex = lastItemIndex - numOfLinesVisible + 1;
            }
            else
            {
                // Any other ButtonData keeps the current top row, and only the bottom index is
                // recomputed.
                newTopItemIndex = oldTopItemIndex;
            }

            // Clamps the top index to the range 0 to lastItemIndex, so PageUp from row 3 with 7
            // visible lands on 0 rather than -4.
            newTopItemIndex = Math.Min(Math.Max(0, newTopItemIndex), lastItemIndex);

            newBottomItemIndex = newTopItemIndex + numOfLinesVisible - 1;
            // The window is cut short at the last row, so near the end fewer than
            // numOfLinesVisible rows are spanned.
            newBottomItemIndex = Math.Min(newBottomItemIndex, lastItemIndex);

            return true;
        }

        protected override void DrawResults()
        {
            // Reading the results and clearing ResultsUpdated happen under the measurement's
            // SyncRoot, so code that locks the same object cannot interleave with them.
            lock (m_LtePvTMeasurement.SyncRoot)
            {
                IEnumParameter view = this.DataDictionary["ViewSwitch"] as IEnumParameter;
                // Results and the PASS/FAIL cell are redrawn only when the measurement has flagged
                // new data, while markers below are refreshed on every call.
                if (m_LtePvTMeasurement.ResultsUpdated)
                {
                    if (view != null)
                    {
                        switch ((ViewSelect)view.Value)
                        {
                            case ViewSelect.RfEnvelope:
                                m_PvTRfEnvelopeView.UpdateResults();
                                break;
                            case ViewSelect.RiseAndFall:
                                m_PvTRiseAndFallView.UpdateResults();
                                break;
                        }
                    }
                    UpdatePassFailOnMeasbar();
                    // Cleared after drawing, so later calls skip the redraw until the flag is set
                    // again, for example by OnViewSelectChanged.
                    m_LtePvTMeasurement.ResultsUpdated = false;
                }
                if (view != null)
                {
                    switch ((ViewSelect)view.Value)
                    {
                        case ViewSelect.RfEnvelope:
                            m_PvTRfEnvelopeView.UpdateMarkers();
                            break;
                        case ViewSelect.RiseAndFall:
                            m_PvTRiseAndFallView.UpdateMarkers();
                            break;
                    }
                }
                // Runs after both the results and the markers have been refreshed, so the control
                // repaints with both.
                Update();

                if (TraceRefreshed != null)
                {
                    TraceRefreshed(this, EventArgs.Empty);
                }
            }
        }

        private void SubscribeEvents()
        {
            this.EventConnectionManager.Add(m_LtePvTMeasurement.NoiseCorrection, OnNoiseCorrectionStateChanged);
        }

        public void OnViewSelectChanged(object sender, EventArgs e)
        {
            // The view swap is queued through SafeBeginInvoke on this control rather than run
            // inline in the parameter's event handler.
            ControlsHelper.SafeBeginInvoke(this, new System.Windows.Forms.MethodInvoker(delegate()
            {
                
                IEnumParameter view = this.DataDictionary["ViewSwitch"] as IEnumParameter;
                // A ViewSwitch value outside the two cases leaves the active view unchanged, but
                // still sets ResultsUpdated.
                switch ((ViewSelect)view.Value)
                {
                    case ViewSelect.RfEnvelope:
                        ActiveView(m_PvTRfEnvelopeView);
                        break;
                    case ViewSelect.RiseAndFall:
                        ActiveView(m_PvTRiseAndFallView);
                        break;
                }
                // Forces the next DrawResults to redraw the newly active view even if no new
                // measurement data has arrived.
                m_LtePvTMeasurement.ResultsUpdated = true;
            }));
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                UpdatePassFailOnMeasbar();
            }
            else
            {
                // Hiding the container releases resources only for the RF envelope view. The
                // rise-and-fall view is left as it is.
                m_PvTRfEnvelopeView.ReleaseResources();
            }
        }

        private void OnNoiseCorrectionStateChanged(object sender, EventArgs e)
        {
            // With noise correction on, cell B2 shows NCORR and A2 is cleared. Otherwise B2 is
            // cleared and A2 shows the Nfe label only when Nfe is ON.
            MethodInvoker action = new MethodInvoker(() =>{
                if (m_LtePvTMeasurement.NoiseCorrection.Value == true)
                {
                    m_measBar.CellB2 = "NCORR";
                    m_measBar.CellA2 = String.Empty;
                }
                else
                {
                    m_measBar.CellB2 = "";
                    IOnOffParameter nfeParameter = base.DataDictionary["NoiseCorrections"] as IOnOffParameter;
                    // When Nfe is null, A2 keeps whatever text it already held.
                    if (m_LtePvTMeasurement.Nfe != null)
                    {
                        m_measBar.CellA2 = m_LtePvTMeasurement.Nfe.Value == OnOffValue.ON ? 
                            NameStringMeasBar.Nfe : String.Empty;
                    }
                }
            });

            ControlsHelper.SafeBeginInvoke(this, action);
        }

        private void UpdatePassFailOnMeasbar()
        {
            // Called after each results redraw and whenever the container becomes visible. A true
            // fail flag shows FAIL and false shows PASS.
            var climitsFail = m_data["Calculate Climits Fail"] as IBooleanParameter;
            m_measBar.CellAB = climitsFail.Value ? "FAIL" : "PASS";
        }

    }

    [System.ComponentModel.DesignerCategory("")]
    public class LteAdvPvTViewContainer : PvTViewContainer
    {
        public LteAdvPvTViewContainer(IMeasurement theMeas, 
            IApplicationView parentView,
            SoftPanelActivationInfo frequencyPanel = null)
            : base(theMeas, parentView, frequencyPanel)
        {
            // Replaces the DefaultPanel set by the base constructor with the caller's panel, which
            // is null when none is passed.
            DefaultPanel = frequencyPanel;
        }

        protected override void CreateConcreateMeasBar()
        {
            // Runs from the base constructor, before this class's constructor body assigns
            // DefaultPanel.
            m_measBar = new Agilent.SA.Measurements.LteAdvPvtMeasBar(m_LtePvTMeasurement);
        }

        protected override void ProcessFrequencyKey()
        {
            // Reuses the panel given at construction instead of building a FreqPanelInfo as the
            // base class does.
            base.PanelBase.SetContext((SoftPanelActivationInfo)this.DefaultPanel);
        }

        protected override void ProcessBWKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AdvBWPanelInfo)));
        }
    }
}
