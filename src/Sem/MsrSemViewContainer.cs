/*
 * Shows spectrum emission mask results for multi-standard radio by choosing one of four lazily
 * built layouts and sizing its rows, from two inputs: the cached ViewSelection value and whether
 * the gate result is shown. The constructor subscribes to ViewSelection, CarrierAllocation and
 * NonContiguousMeasRegion, and AddDisplays subscribes to PowerReferenceType. Handlers that touch
 * controls post their work to the UI thread through SafeBeginInvoke. For the Carrier_All view,
 * DrawResults holds the measurement's SyncRoot while it reads the ResultDataReady and
 * PartialUpdateNeeded flags and clears them. UpdateCarrierResults and UpdatePowerRef fill and show
 * or hide the reference-power rows of the metrics window, based on the power reference type and
 * the measurement reference type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.Application.LayoutManager;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.Sem;
using Agilent.SA.Measurements.Msr;

namespace Agilent.SA.Measurements.Sem
{
    public class MsrSemViewContainer : SemMeasurementViewContainer
    {
        /// <summary>
        /// Text pieces that UpdateCarrierResults joins onto formatted values. For example, a value
        /// formatted as "-10.00" becomes "-10.00 dBm /" for total power and "-10.00 dBm/Hz" for
        /// PSD.
        /// </summary>
        private const string DBM_TEXT = " dBm";
        private const string SPACE_TEXT = " ";
        private const string SLASH_TEXT = "/";
        private const string HERZ_TEXT = "Hz";
        /// <summary>
        /// Layout names for the Carrier_All view, which puts the carrier info table where the
        /// metrics window would go. The first name includes the gate result and the second does
        /// not.
        /// </summary>
        const string CarrierGateLayout = "CarrierGateLayout";
        const string CarrierNoGateLayout = "CarrierNoGateLayout";
        private MsrSemCarrierInfoResultControl _carrierInfoTable;
        /// <summary>
        /// Cached ViewSelection value that UpdateLayout and SetSize switch on. DrawResults does not
        /// use this cache and reads the parameter again each time.
        /// </summary>
        private ViewSelectionEnum _selectedView;
        /// <summary>
        /// These start out null, and UpdateReferenceDataObjects checks for null. If it runs before
        /// the constructor assigns both fields, it falls back to the names without a prefix.
        /// </summary>
        private IEnumParameter _carrierAllocation;
        private IEnumParameter _nonContiguousMeasRegion;
        private const string CARRIER_TEXT = "(Carrier #";
        private const string CARRIER_END_TEXT = ")";
        private const string LEFT_TEXT = ": Left)";
        private const string RIGHT_TEXT = ": Right)";

        /// <summary>
        /// One shared instance, so that DefaultPanel and ProcessFrequencyKey activate the same
        /// panel info object.
        /// </summary>
        private SoftPanelActivationInfo FreqPanelActiveInfo { get; set; }

        public MsrSemViewContainer(IMeasurement theMeas, IApplicationView parentView, MeasMode measMode)
            : base(theMeas, parentView, measMode)
        {
            // Create instance of panel info that has the SA Mode to be activated and the info needed on it
            FreqPanelActiveInfo = new SoftPanelActivationInfo(typeof(MsrFreqPanelInfo), false);
            DefaultPanel = FreqPanelActiveInfo;

            // The selection is cached before the first UpdateViewSelection call, because
            // UpdateLayout and SetSize switch on it. This first layout pass runs synchronously,
            // while later changes arrive through ViewSelection_ValueChanged.
            _selectedView = (ViewSelectionEnum)DataDictionary.SafeGet<IEnumParameter>("ViewSelection").Value;
            EventConnectionManager.Add(DataDictionary.SafeGet<IEnumParameter>("ViewSelection"), ViewSelection_ValueChanged);
            UpdateViewSelection();

            // Both parameters are stored and subscribed before UpdateReferenceDataObjects runs
            // once, so the offset arrays match the current allocation and region from the start.
            _carrierAllocation = DataDictionary.SafeGet<IEnumParameter>("CarrierAllocation");
            EventConnectionManager.Add(_carrierAllocation, DataObjectReferences_ValueChanged);
            _nonContiguousMeasRegion = DataDictionary.SafeGet<IEnumParameter>("NonContiguousMeasRegion");
            EventConnectionManager.Add(_nonContiguousMeasRegion, DataObjectReferences_ValueChanged);
            UpdateReferenceDataObjects();
        }

        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), true, false, true));
        }

        protected override void CreateMarkerUIHandler()
        {
            // The marker handler is built on the measurement's own MarkerDataHandler, so marker
            // actions act on the SEM measurement's data.
            m_markerUIHandler = new MsrSemMarkerUIHandler(_dataDictionary, this, m_SemMeas.MarkerDataHandler);
        }

        protected override void AddDisplays()
        {
            // The base runs first, so m_spectrumResult and m_resultMetrics exist before their
            // properties are set below.
            base.AddDisplays();
            m_spectrumResult.CombinedLimitTraceAvailable = true;
            // The carrier table is created here but is placed only by UpdateLayout, inside the two
            // Carrier layouts. SetSize checks it for null in case sizing happens before this runs.
            _carrierInfoTable = new MsrSemCarrierInfoResultControl(_dataDictionary);
            _carrierInfoTable.Name = _carrierInfoTable.ResultName = "CarrierInfoTable";

            // Add in more ReferenceBars items
            m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerAnnot.Font = PenBrushFontFactory.GetFont("Arial", 14.0F, FontStyle.Bold);
            // Only the total-power annotation gets new text here. The PSD and peak annotations get
            // only the font.
            m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerAnnot.Text = "Ref Carrier Power";
            m_resultMetrics.m_MetricsWindow.CarrierPSDRefPowerAnnot.Font = PenBrushFontFactory.GetFont("Arial", 14.0F, FontStyle.Bold);
            m_resultMetrics.m_MetricsWindow.CarrierPeakRefPowerAnnot.Font = PenBrushFontFactory.GetFont("Arial", 14.0F, FontStyle.Bold);
            IEnumParameter powerRefTypeListParam = _dataDictionary.SafeGet<IEnumParameter>("PowerReferenceType");
            // Changes to the power reference type re-run UpdatePowerRef on the UI thread, which
            // toggles which carrier rows are visible.
            EventConnectionManager.Add(powerRefTypeListParam, OnPowerRefType_ValueChanged);
        }

        protected override void Activate()
        {
            base.Activate();
            // Runs after base activation, so the carrier row visibility reflects the current
            // PowerReferenceType each time the view becomes active.
            UpdatePowerRef();
        }

        protected override IFrequencyParameter CenterFrequency
        {
            get
            {
                // Centre frequency comes from the RF bandwidth centre parameter, not from the base
                // class's parameter.
                return _dataDictionary.SafeGet<IFrequencyParameter>("MsrRFBWCenterFrequency");
            }
        }

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(FreqPanelActiveInfo);
        }

        protected override void ProcessMeasSetupKey()
        {
            // Opens the meas setup panel for this measurement and passes reference channel panel
            // info nested inside it.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MsrSemMeasSetupPanelInfo), m_SemMeas,
                                    new SoftPanelActivationInfo(typeof(MsrSemRefChannelPanelInfo))));
        }

        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MsrSemViewDisplayPanelInfo),
                                    DataDictionary, this));
        }

        private void ViewSelection_ValueChanged(object sender, EventArgs args)
        {
            // This may run off the UI thread. The cache is updated right away, and the layout
            // rebuild is posted to the control's thread.
            _selectedView = (ViewSelectionEnum)DataDictionary.SafeGet<IEnumParameter>("ViewSelection").Value;
            this.SafeBeginInvoke(new MethodInvoker(UpdateViewSelection));
        }

        private void UpdateViewSelection()
        {
            // The layout must be switched and sized before FinalDisplayUpdate runs.
            UpdateLayout();
            FinalDisplayUpdate();
        }

        protected override void UpdateLayout()
        {
            // The list is filled only when a layout does not exist yet. An existing layout is
            // reused with the controls it was first built with, and this list is then discarded.
            List<Control> childControls = new List<Control>();

            // GateOnly, GateSpectrum and Spectrum share one layout in each branch, and only
            // Carrier_All swaps the metrics window for the carrier table. The gated layouts use
            // LayoutType.Panel and the ungated ones use LayoutType.Single. A selection not listed
            // here leaves the active layout unchanged.
            if (_showGate)
            {
                switch (_selectedView)
                {
                    case ViewSelectionEnum.GateOnly:
                    case ViewSelectionEnum.GateSpectrum:
                    case ViewSelectionEnum.Spectrum:
                        // check if the layout exists
                        if (!(FindLayout(GateLayout)))
                        {
                            childControls.Add(m_gateResult);
                            childControls.Add(m_spectrumResult);
                            childControls.Add(m_resultMetrics);
                            AddLayout(GateLayout, LayoutType.Panel, childControls);
                        }
                        ActiveLayout(GateLayout);
                        break;
                    case ViewSelectionEnum.Carrier_All:
                        // check if the layout exists
                        if (!(FindLayout(CarrierGateLayout)))
                        {
                            childControls.Add(m_gateResult);
                            childControls.Add(m_spectrumResult);
                            childControls.Add(_carrierInfoTable);
                            AddLayout(CarrierGateLayout, LayoutType.Panel, childControls);
                        }
                        ActiveLayout(CarrierGateLayout);
                        break;
                }
            }
            else
            {
                switch (_selectedView)
                {
                    case ViewSelectionEnum.Spectrum:
                    case ViewSelectionEnum.GateSpectrum:
                    case ViewSelectionEnum.GateOnly:
                        // check if the layout exists
                        if (!(FindLayout(NoGateLayout)))
                        {
                            childControls.Add(m_spectrumResult);
                            childControls.Add(m_resultMetrics);
                            AddLayout(NoGateLayout, LayoutType.Single, childControls);
                        }
                        ActiveLayout(NoGateLayout);
                        break;
                    case ViewSelectionEnum.Carrier_All:
                        // check if the layout exists
                        if (!(FindLayout(CarrierNoGateLayout)))
                        {
                            childControls.Add(m_spectrumResult);
                            childControls.Add(_carrierInfoTable);
                            AddLayout(CarrierNoGateLayout, LayoutType.Single, childControls);
                        }
                        ActiveLayout(CarrierNoGateLayout);
                        break;
                }
            }

            // Applies row heights to the layout that has just been activated.
            SetSize();

            IBooleanParameter resultsReady = _dataDictionary.SafeGet<IBooleanParameter>("MeasResultsReady");
            IBooleanParameter dataReady = _dataDictionary.SafeGet<IBooleanParameter>("ResultDataReady");
            // This only raises ResultDataReady from false to true, and only when results are
            // already marked ready. DrawResults clears the flag again after it uses the data.
            if ((resultsReady.Value) && (!dataReady.Value))
            {
                // update display information please - immediately if possible due to bad timing in measurement thread
                dataReady.Value = true;  // this will draw the results ASAP
            }
        }
		
		protected override void SetSize()
        {
            // With the gate shown, the rows are split 30% for the gate, then 62% of the remainder
            // for the spectrum, with the rest for the bottom control. For a height of 500, that
            // gives 150, then (int)(350 × 0.62) = 217, and 500 − 150 − 217 = 133. The bottom row
            // takes the remainder, so any rounding loss goes to it and the rows add up to the full
            // height.
            int width = ViewClientSize.Width;
            int height = ViewClientSize.Height;
            if (_showGate)
            {
                int firstRow = (int)(height * 0.30);
                int secondRow = (int)((height - firstRow) * 0.62);
                switch (_selectedView)
                {
                    case ViewSelectionEnum.GateOnly:
                    case ViewSelectionEnum.GateSpectrum:
                    case ViewSelectionEnum.Spectrum:
                        if (m_gateResult != null)
                            m_gateResult.DesiredSize = new Size(width, firstRow);
                        if (m_spectrumResult != null)
                            m_spectrumResult.DesiredSize = new Size(width, secondRow);
                        if (m_resultMetrics != null)
                            m_resultMetrics.DesiredSize = new Size(width, height - firstRow - secondRow);
                        break;
                    case ViewSelectionEnum.Carrier_All:
                        if (m_gateResult != null)
                            m_gateResult.DesiredSize = new Size(width, firstRow);
                        if (m_spectrumResult != null)
                            m_spectrumResult.DesiredSize = new Size(width, secondRow);
                        if (_carrierInfoTable != null)
                            _carrierInfoTable.DesiredSize = new Size(width, height - firstRow - secondRow);
                        break;
                }
            }
            else
            {
                // Without the gate, the spectrum gets 62% and the bottom control gets the rest.
                // For a height of 500, that is 310 and 190.
                int firstRow = (int)(height * 0.62);
                switch (_selectedView)
                {
                    case ViewSelectionEnum.GateOnly:
                    case ViewSelectionEnum.GateSpectrum:
                    case ViewSelectionEnum.Spectrum:
                        if (m_spectrumResult != null)
                            m_spectrumResult.DesiredSize = new Size(width, firstRow);
                        if (m_resultMetrics != null)
                            m_resultMetrics.DesiredSize = new Size(width, height - firstRow);
                        break;
                    case ViewSelectionEnum.Carrier_All:
                        if (m_spectrumResult != null)
                            m_spectrumResult.DesiredSize = new Size(width, firstRow);
                        if (_carrierInfoTable != null)
                            _carrierInfoTable.DesiredSize = new Size(width, height - firstRow);
                        break;
                }
            }

            // DesiredSize values only take effect once SizeLayout lays the controls out.
            SizeLayout();
        }

        protected override void DrawResults()
        {
            // Reads the selection fresh rather than from _selectedView, which may not have been
            // updated yet if the posted layout change has not run.
            ViewSelectionEnum cViewSelect = (ViewSelectionEnum)DataDictionary.SafeGet<IEnumParameter>("ViewSelection").Value;
            switch (cViewSelect)
            {
                case ViewSelectionEnum.GateOnly:
                case ViewSelectionEnum.GateSpectrum:
                case ViewSelectionEnum.Spectrum:
                    base.DrawResults();
                    break;
                case ViewSelectionEnum.Carrier_All:
                    // The whole carrier update runs while holding the measurement's SyncRoot, so
                    // other code that locks the same object cannot run alongside these reads and
                    // flag changes.
                    lock (m_SemMeas.SyncRoot)
                    {
                        IBooleanParameter resultDataReady = _dataDictionary.SafeGet<IBooleanParameter>("ResultDataReady");
                        IBooleanParameter partialUpdateNeeded = _dataDictionary.SafeGet<IBooleanParameter>("PartialUpdateNeeded");
                        // Counts, markers and the table are refreshed on every call, before any
                        // readiness check.
                        m_measBar.DrawCounts();
                        m_markerUIHandler.SpectrumGraphView_TraceRefreshed();
                        _carrierInfoTable.UpdateTable();
                        // There are three cases. If a partial update is pending and the data is
                        // not ready, only the trace is redrawn and the partial flag is cleared. If
                        // the data is not ready and no partial update is pending, nothing more
                        // happens. If the data is ready, pass/fail, the trace and the power
                        // results are all updated.
                        if (partialUpdateNeeded.Value && !resultDataReady.Value)  // partial update only
                        {
                            UpdateTrace();
                            partialUpdateNeeded.Value = false;
                            return;
                        }

                        if (!resultDataReady.Value)  //result data NOT ready, just go ahead
                            return;

                        UpdatePassFail();
                        UpdateTrace();

                        // Update the metric parameters
                        _carrierInfoTable.UpdatePowerResults();

                        // Clearing the flag makes the next call with the same data stop at the
                        // readiness check above.
                        resultDataReady.Value = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// This sets the visibility of the reference power annotations
        /// based on the Ref Channel being set to the OBW/SEM
        /// </summary>
        protected override void UpdateReferencePowerAnnotationVisible()
        {
            // CarrierTP hides every PSD and peak row. For CarrierPSD and CarrierMinMargin, the
            // second-row flags are changed only when the power reference type is SMART_Average or
            // SMART_Sweep, and otherwise they keep their earlier values.
            PowerRefTypeStateFactory.PowerRefType refType = (PowerRefTypeStateFactory.PowerRefType)_dataDictionary.SafeGet<IEnumParameter>("PowerReferenceType").Value;
            switch ((MAC.Sem.RefType)m_MeasType.Value)
            {
                case MAC.Sem.RefType.CarrierTP:
                    m_resultMetrics.m_MetricsWindow.CarrierPsdRefVisible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPeakRefVisible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPSDRefPowerAnnot.Visible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPeakRefPowerAnnot.Visible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPsdRefSecondVisible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPeakRefSecondVisible = false;
                    break;
                case MAC.Sem.RefType.CarrierPSD:
                    m_resultMetrics.m_MetricsWindow.CarrierPsdRefVisible = true;
                    m_resultMetrics.m_MetricsWindow.CarrierPeakRefVisible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPSDRefPowerAnnot.Visible = true;
                    m_resultMetrics.m_MetricsWindow.CarrierPeakRefPowerAnnot.Visible = false;

                    if (refType.Equals(PowerRefTypeStateFactory.PowerRefType.SMART_Average) ||
                        refType.Equals(PowerRefTypeStateFactory.PowerRefType.SMART_Sweep))
                    {
                        m_resultMetrics.m_MetricsWindow.CarrierPsdRefSecondVisible = true;
                        m_resultMetrics.m_MetricsWindow.CarrierPeakRefSecondVisible = false;
                    }
                    break;
                case MAC.Sem.RefType.CarrierMinMargin:
                    m_resultMetrics.m_MetricsWindow.CarrierPsdRefVisible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPeakRefVisible = true;
                    m_resultMetrics.m_MetricsWindow.CarrierPSDRefPowerAnnot.Visible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPeakRefPowerAnnot.Visible = true;

                    if (refType.Equals(PowerRefTypeStateFactory.PowerRefType.SMART_Average) ||
                        refType.Equals(PowerRefTypeStateFactory.PowerRefType.SMART_Sweep))
                    {
                        m_resultMetrics.m_MetricsWindow.CarrierPsdRefSecondVisible = false;
                        m_resultMetrics.m_MetricsWindow.CarrierPeakRefSecondVisible = true;
                    }
                    break;
            }
            // Annotations are refreshed after all the visibility flags have been set.
            UpdateMetricsAnnotations();
        }

        private void OnPowerRefType_ValueChanged(object sender, EventArgs args)
        {
            // Visibility changes touch controls, so the work is posted to the UI thread.
            this.SafeBeginInvoke(new MethodInvoker(delegate() { UpdatePowerRef(); }));
        }

        private void UpdatePowerRef()
        {
            // SMART types show the integration bandwidth, both carrier labels and the second power
            // row. They also show the second PSD or peak row that matches the measurement
            // reference type, without clearing the other one. DisplayedPeak and CustomCarrier show
            // only the left carrier. Every other type hides all of these rows.
            IEnumParameter powerRefTypeListParam = _dataDictionary.SafeGet<IEnumParameter>("PowerReferenceType");
            PowerRefTypeStateFactory.PowerRefType powerRefTypeList = (PowerRefTypeStateFactory.PowerRefType)powerRefTypeListParam.Value;
            switch (powerRefTypeList)
            {
                case PowerRefTypeStateFactory.PowerRefType.SMART_Average:
                case PowerRefTypeStateFactory.PowerRefType.SMART_Sweep:
                    m_resultMetrics.m_MetricsWindow.CarrierIntegBWVisible = true;
                    m_resultMetrics.m_MetricsWindow.CarrierPowSecondVisible = true;
                    m_resultMetrics.m_MetricsWindow.RightCarrierVisible = true;
                    m_resultMetrics.m_MetricsWindow.LeftCarrierVisible = true;
                    if (m_MeasType.Value.Equals(MAC.Sem.RefType.CarrierPSD))
                    {
                        m_resultMetrics.m_MetricsWindow.CarrierPsdRefSecondVisible = true;
                    }
                    else if (m_MeasType.Value.Equals(MAC.Sem.RefType.CarrierMinMargin))
                    {
                        m_resultMetrics.m_MetricsWindow.CarrierPeakRefSecondVisible = true;
                    }
                    break;
                case PowerRefTypeStateFactory.PowerRefType.DisplayedPeak:
                case PowerRefTypeStateFactory.PowerRefType.CustomCarrier:
                    m_resultMetrics.m_MetricsWindow.CarrierIntegBWVisible = true;
                    m_resultMetrics.m_MetricsWindow.RightCarrierVisible = false;
                    m_resultMetrics.m_MetricsWindow.LeftCarrierVisible = true;
                    m_resultMetrics.m_MetricsWindow.CarrierPowSecondVisible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPsdRefSecondVisible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPeakRefSecondVisible = false;
                    break;
                default:
                    m_resultMetrics.m_MetricsWindow.CarrierIntegBWVisible = false;
                    m_resultMetrics.m_MetricsWindow.RightCarrierVisible = false;
                    m_resultMetrics.m_MetricsWindow.LeftCarrierVisible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPowSecondVisible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPsdRefSecondVisible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPeakRefSecondVisible = false;
                    break;
            }
        }

        public override void UpdateCarrierResults()
        {
            // The first switch fills the total-power row and carrier labels from the power
            // reference type. The second switch adds PSD or minimum-margin text from the
            // measurement reference type.
            PowerRefTypeStateFactory.PowerRefType powerRefTypeList = (PowerRefTypeStateFactory.PowerRefType)_dataDictionary.SafeGet<IEnumParameter>("PowerReferenceType").Value;
            switch (powerRefTypeList)
            {
                case PowerRefTypeStateFactory.PowerRefType.SMART_Average:
                case PowerRefTypeStateFactory.PowerRefType.SMART_Sweep:
                    string SB = "";
                    // An "SB " tag is added to both carrier labels only for SMART_Sweep.
                    if (powerRefTypeList == PowerRefTypeStateFactory.PowerRefType.SMART_Sweep)
                    {
                        SB = "SB ";
                    }
                    
                    // The left carrier uses m_OffsetIntegPwr[0] and MaxCarrierPowerIndex, and the
                    // right carrier uses element [1] and MaxCarrierPowerIndexSB2.
                    m_resultMetrics.m_MetricsWindow.CarrierTPRefPower.FormatedString = m_OffsetIntegPwr[0].FormattedValue + DBM_TEXT + SPACE_TEXT + SLASH_TEXT;
                    int carrierIndex = _dataDictionary.SafeGet<IIntParameter>("MaxCarrierPowerIndex").Value;
                    // Indices are zero-based and shown plus one. For example, index 2 with
                    // SMART_Sweep gives "(Carrier #3: SB Left)". A negative index gives a NaN
                    // bandwidth and the label "(Carrier ---: SB Left)".
                    if (carrierIndex >= 0)
                    {
                        // SEM_IntegBW is divided by 1e6, so a value of 5,000,000 is shown as 5.
                        m_resultMetrics.m_MetricsWindow.CarrierIntegBW = MsrEntireCarrierInfo.MsrCarrierInfoList[carrierIndex].SEM_IntegBW / 1e6;
                        m_resultMetrics.m_MetricsWindow.LeftCarrierLabel = CARRIER_TEXT + (carrierIndex + 1).ToString() + ": " + SB + "Left)";
                    }
                    else
                    {
                        m_resultMetrics.m_MetricsWindow.CarrierIntegBW = Double.NaN;
                        m_resultMetrics.m_MetricsWindow.LeftCarrierLabel = "(Carrier ---: " + SB + "Left)";
                    }
                    m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerSecond.FormatedString = m_OffsetIntegPwr[1].FormattedValue + DBM_TEXT + SPACE_TEXT + SLASH_TEXT;
                    int sbCarrierIndex = _dataDictionary.SafeGet<IIntParameter>("MaxCarrierPowerIndexSB2").Value;
                    if (sbCarrierIndex >= 0)
                    {
                        m_resultMetrics.m_MetricsWindow.CarrierIntegBWSecond = MsrEntireCarrierInfo.MsrCarrierInfoList[sbCarrierIndex].SEM_IntegBW / 1e6;
                        m_resultMetrics.m_MetricsWindow.RightCarrierLabel = CARRIER_TEXT + (sbCarrierIndex + 1).ToString() + ": " + SB + "Right)";
                    }
                    else
                    {
                        m_resultMetrics.m_MetricsWindow.CarrierIntegBWSecond = Double.NaN;
                        m_resultMetrics.m_MetricsWindow.RightCarrierLabel = "(Carrier ---: " + SB + "Right)";
                    }
                    break;
                case PowerRefTypeStateFactory.PowerRefType.DisplayedPeak:
                    
                    // DisplayedPeak fills only the left carrier, with the same handling of
                    // negative indices but without the "Left" suffix.
                    int displayedCarrierIndexPeak = _dataDictionary.SafeGet<IIntParameter>("MaxCarrierPowerIndex").Value;
                    m_resultMetrics.m_MetricsWindow.CarrierTPRefPower.FormatedString = m_OffsetIntegPwr[0].FormattedValue + DBM_TEXT + SPACE_TEXT + SLASH_TEXT;
                    if (displayedCarrierIndexPeak >= 0)
                    {
                        m_resultMetrics.m_MetricsWindow.CarrierIntegBW = MsrEntireCarrierInfo.MsrCarrierInfoList[displayedCarrierIndexPeak].SEM_IntegBW / 1e6;
                        m_resultMetrics.m_MetricsWindow.LeftCarrierLabel = CARRIER_TEXT + (displayedCarrierIndexPeak + 1).ToString() + CARRIER_END_TEXT;
                    }
                    else
                    {
                        m_resultMetrics.m_MetricsWindow.CarrierIntegBW = Double.NaN;
                        m_resultMetrics.m_MetricsWindow.LeftCarrierLabel = "(Carrier ---" + CARRIER_END_TEXT;
                    }
                    break;
                case PowerRefTypeStateFactory.PowerRefType.CustomCarrier:
                    m_resultMetrics.m_MetricsWindow.CarrierTPRefPower.FormatedString = m_OffsetIntegPwr[0].FormattedValue + DBM_TEXT + SPACE_TEXT + SLASH_TEXT;
                    // CarrierIndex is treated as one-based. It is reduced by one to look up the
                    // list and shown unchanged, so 1 reads list entry 0 and is labelled "(Carrier
                    // #1)". This branch has no check for a negative index.
                    int theCarrierIndex = _dataDictionary.SafeGet<IIntParameter>("CarrierIndex").Value;
                    m_resultMetrics.m_MetricsWindow.CarrierIntegBW = MsrEntireCarrierInfo.MsrCarrierInfoList[theCarrierIndex - 1].SEM_IntegBW / 1e6;
                    m_resultMetrics.m_MetricsWindow.LeftCarrierLabel = CARRIER_TEXT + theCarrierIndex.ToString() + CARRIER_END_TEXT;
                    break;
                case PowerRefTypeStateFactory.PowerRefType.TotalPower:
                case PowerRefTypeStateFactory.PowerRefType.AbsolutePower:
                    // Total and absolute power show the value with no trailing slash and leave the
                    // bandwidth and labels unchanged.
                    m_resultMetrics.m_MetricsWindow.CarrierTPRefPower.FormatedString = m_OffsetIntegPwr[0].FormattedValue + DBM_TEXT;
                    break;
            }
            switch ((MAC.Sem.RefType)m_MeasType.Value)
            {
                case MAC.Sem.RefType.CarrierPSD:

                    // PSD values end in " dBm/Hz", and the second PSD value is written only for
                    // the two SMART types. CarrierTP leaves both the PSD and peak text unchanged.
                    m_resultMetrics.m_MetricsWindow.CarrierPsdRefPower.FormatedString = m_OffsetPSDLevel[0].FormattedValue + DBM_TEXT + SLASH_TEXT + HERZ_TEXT;
                    if (powerRefTypeList.Equals(PowerRefTypeStateFactory.PowerRefType.SMART_Average) ||
                        powerRefTypeList.Equals(PowerRefTypeStateFactory.PowerRefType.SMART_Sweep))
                        m_resultMetrics.m_MetricsWindow.CarrierPsdRefPowerSecond.FormatedString = m_OffsetPSDLevel[1].FormattedValue + DBM_TEXT + SLASH_TEXT + HERZ_TEXT;

                    break;
                case MAC.Sem.RefType.CarrierMinMargin:
                    m_resultMetrics.m_MetricsWindow.CarrierPeakRefPower.FormatedString = m_OffsetMinMarginLevel[0].FormattedValue + DBM_TEXT;
                    if (powerRefTypeList.Equals(PowerRefTypeStateFactory.PowerRefType.SMART_Average) ||
                        powerRefTypeList.Equals(PowerRefTypeStateFactory.PowerRefType.SMART_Sweep))
                        m_resultMetrics.m_MetricsWindow.CarrierPeakRefPowerSecond.FormatedString = m_OffsetMinMarginLevel[1].FormattedValue + DBM_TEXT;
                    break;
            }

        }

        public void UpdateTrace()
        {
            // Redraws the zero-span trace first, then the spectrum graph.
            UpdateZeroSpanTrace();

            m_spectrumResult.UpdateGraphResultControl();
        }

        protected override void UpdateReferenceDataObjects()
        {
            // The prefix "Inner" is used only for non-contiguous allocation with inner
            // interference, giving names such as "InnerOffsetStartFrequencyBTS". The integration
            // bandwidth name never takes the prefix.
            string contiguousString = "";
            if ((_carrierAllocation != null) && (_nonContiguousMeasRegion != null) &&
                ((CarrierAllocationType)_carrierAllocation.Value == CarrierAllocationType.Non_Contiguous_Carrier_Allocation) &&
                ((InterferenceRegionType)_nonContiguousMeasRegion.Value == InterferenceRegionType.Inner_Interference))
            {
                contiguousString = "Inner";
            }
            // A device index of 0 selects the BTS parameter names, and any other value selects the
            // MS names.
            if (_radioDeviceIndex.Value == 0)
            {
                m_OffsetStartFrequencyArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(contiguousString + "OffsetStartFrequencyBTS");
                m_OffsetStopFrequencyArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(contiguousString + "OffsetStopFrequencyBTS");
                m_OffsetIntegBW = _dataDictionary.SafeGet<IFrequencyParameterArray>("OffsetIntegBWBTS");
                m_OffsetState = _dataDictionary.SafeGet<IBooleanParameterArray>(contiguousString + "OffsetStateBTS");
            }
            else
            {
                m_OffsetStartFrequencyArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(contiguousString + "OffsetStartFrequencyMS");
                m_OffsetStopFrequencyArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(contiguousString + "OffsetStopFrequencyMS");
                m_OffsetIntegBW = _dataDictionary.SafeGet<IFrequencyParameterArray>("OffsetIntegBWMS");
                m_OffsetState = _dataDictionary.SafeGet<IBooleanParameterArray>(contiguousString + "OffsetStateMS");
            }
        }
    }
}
