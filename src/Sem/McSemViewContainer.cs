/*
 * Provides the abstract display container for multi-carrier SEM results: it arranges the spectrum,
 * optional gate view, metrics window and a carrier table into named layouts, sizes them by fixed
 * fractions and draws results. The constructor reads the view selection, subscribes to its changes
 * and lays out the view, then fetches the non-contiguous region parameter and picks the offset
 * parameter arrays that drawing reads. Changes to view selection and power reference type arrive
 * from data objects and are re-run on the UI thread through SafeBeginInvoke. Carrier reference
 * annotations follow two settings together: the power reference type and the measurement's
 * reference type in m_MeasType.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.Sem;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Msr;
using Agilent.SA.Measurements.Sem.Controls;
using Agilent.SA.Measurements.Interfaces.MultiCarrier;
using Agilent.SA.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Sem
{
    using InterferenceRegionType = Agilent.SA.MAC.Sem.InterferenceRegionType;
    /// <summary>
    /// Subclasses supply the frequency panel activation through the constructor; everything else
    /// here is shared multi-carrier SEM display behaviour.
    /// </summary>
    public abstract class McSemViewContainer : SemMeasurementViewContainer
    {
        /// <summary>
        /// Unit fragments joined after formatted values, e.g. value + " dBm" + " " + "/" gives
        /// "-12.3 dBm /", and value + " dBm" + "/" + "Hz" gives "-95.0 dBm/Hz".
        /// </summary>
        protected const string DBM_TEXT = " dBm";
        protected const string SPACE_TEXT = " ";
        protected const string SLASH_TEXT = "/";
        protected const string HERZ_TEXT = "Hz";
        /// <summary>
        /// Names under which the carrier-table layouts are cached; the other two layouts use
        /// GateLayout and NoGateLayout.
        /// </summary>
        private const string CarrierGateLayout = "CarrierGateLayout";
        private const string CarrierNoGateLayout = "CarrierNoGateLayout";
        /// <summary>
        /// Pieces of the carrier labels; a zero-based index 0 becomes "(Carrier #1: Left)" or
        /// "(Carrier #1)".
        /// </summary>
        private const string CARRIER_TEXT = "(Carrier #";
        private const string CARRIER_END_TEXT = ")";
        private const string LEFT_TEXT = ": Left)";
        private const string RIGHT_TEXT = ": Right)";
        #region Members
        /// <summary>
        /// Created in AddDisplays; layout and sizing include it only for the CarrierTable view.
        /// </summary>
        protected McSemCarrierInfoResultControl _carrierInfoTable;
        /// <summary>
        /// Cached copy of the ViewSelection parameter used by UpdateLayout and SetSize; DrawResults
        /// reads the parameter afresh instead.
        /// </summary>
        private ViewSelectionEnum _selectedView;
        protected IEnumParameter _carrierAllocation;
        /// <summary>
        /// Selects between the inner and default offset variables in UpdateReferenceDataObjects; a
        /// change re-runs the reference lookup.
        /// </summary>
        protected IEnumParameter _nonContiguousMeasRegion;
        /// <summary>
        /// Supplies whether the carrier allocation is contiguous and each carrier's SEM integration
        /// bandwidth.
        /// </summary>
        private ICommonParametersAdapter _paramsAdapter;
        #endregion
        #region Properties
        /// <summary>
        /// Used as the default panel and reopened whenever the frequency key is pressed.
        /// </summary>
        protected SoftPanelActivationInfo FreqPanelActiveInfo { get; set; }
        #endregion
        public McSemViewContainer(IMeasurement theMeas, IApplicationView parentView, MeasMode measMode, SoftPanelActivationInfo freqPanelActiveInfo)
            : base(theMeas, parentView, measMode)
        {
            FreqPanelActiveInfo = freqPanelActiveInfo;
            DefaultPanel = FreqPanelActiveInfo;
            
            // A direct cast, so an object of another type in the dictionary throws here instead of
            // yielding null.
            _paramsAdapter = (ICommonParametersAdapter)_dataDictionary.SafeGet("CommonParametersAdapterRef", true);
            // update view selection
            _selectedView = (ViewSelectionEnum)(object)DataDictionary.SafeGet<IEnumParameter>(DataNames.ViewSelection).Value;
            // Subscribing before the first UpdateViewSelection call keeps later changes from being
            // missed.
            EventConnectionManager.Add(
               DataDictionary.SafeGet<IEnumParameter>(DataNames.ViewSelection),
               ViewSelection_ValueChanged);
            UpdateViewSelection();
            // Must be fetched before UpdateReferenceDataObjects, which skips the inner-region
            // choice while this is null.
            _nonContiguousMeasRegion = DataDictionary.SafeGet<IEnumParameter>(DataNames.NonContiguousMeasRegion);
            EventConnectionManager.Add(_nonContiguousMeasRegion, DataObjectReferences_ValueChanged);
            UpdateReferenceDataObjects();
        }
        /// <summary>
        /// Opens TriggerPanelInfoEx whenever the trigger key is pressed.
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            // Set panel to the trigger panel
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx),
                true, false, true));
        }
        protected override void CreateMarkerUIHandler()
        {
            // The handler reads marker data from the SEM measurement's MarkerDataHandler and is
            // refreshed from DrawResults.
            m_markerUIHandler = new McSemMarkerUIHandler(_dataDictionary, this, m_SemMeas.MarkerDataHandler);
        }
        protected override void AddDisplays()
        {
            // The base creates the spectrum and metrics controls that the lines below configure.
            base.AddDisplays();
            // Add CombinedLimitTrace
            m_spectrumResult.CombinedLimitTraceAvailable = true;
            // The table exists only after this call, so layout code that adds it has to run after
            // AddDisplays.
            _carrierInfoTable = new McSemCarrierInfoResultControl(_dataDictionary);

            // Name and ResultName are both set to "CarrierInfoTable".
            _carrierInfoTable.Name = _carrierInfoTable.ResultName = "CarrierInfoTable";

            // do custom annotation stuff here:
            m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerAnnot.Font = PenBrushFontFactory.GetFont("Arial", 14f, FontStyle.Bold);
            m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerAnnot.Text = "Ref Carrier Power";
            m_resultMetrics.m_MetricsWindow.CarrierPSDRefPowerAnnot.Font = PenBrushFontFactory.GetFont("Arial", 14f, FontStyle.Bold);
            m_resultMetrics.m_MetricsWindow.CarrierPeakRefPowerAnnot.Font = PenBrushFontFactory.GetFont("Arial", 14f, FontStyle.Bold);

            IEnumParameter powerRefTypeDataObject = _dataDictionary.SafeGet<IEnumParameter>(DataNames.PowerReferenceType);
            // Power reference changes are handled by OnPowerRefType_ValueChanged, which refreshes
            // annotation visibility on the UI thread.
            EventConnectionManager.Add(powerRefTypeDataObject, OnPowerRefType_ValueChanged);
        }

        protected override void Activate()
        {
            base.Activate();

            // Re-applies carrier annotation visibility, since the power reference type may have
            // changed while the view was not active.
            UpdatePowerRef();
        }

        protected override void ProcessFrequencyKey()
        {
            // Returns to the frequency panel given at construction, not a fixed panel type.
            PanelBase.SetContext(FreqPanelActiveInfo);
        }

        protected override void ProcessMeasSetupKey()
        {
            // The setup panel is bound to the SEM measurement and carries a nested activation for
            // McSemRefChannelPanelInfo.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(McSemMeasSetupPanelInfo),
                              m_SemMeas, new SoftPanelActivationInfo(typeof(McSemRefChannelPanelInfo))));
        }

        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(McSemViewDisplayPanelInfo), DataDictionary, this));
        }

        private void ViewSelection_ValueChanged(object sender, EventArgs args)
        {
            // The value is read on the notifying thread; the layout work is queued to the
            // control's UI thread.
            _selectedView = (ViewSelectionEnum)(object)DataDictionary.SafeGet<IEnumParameter>(DataNames.ViewSelection).Value;
            ControlsHelper.SafeBeginInvoke(this,
                new MethodInvoker(UpdateViewSelection));
        }

        /// <summary>
        /// The layout must be active before FinalDisplayUpdate refreshes the display.
        /// </summary>
        private void UpdateViewSelection()
        {
            // Update the layout
            UpdateLayout();

            // Refresh the display
            FinalDisplayUpdate();
        }

        /// <summary>
        /// Layouts are cached by name and built only on first use, so later switches just activate
        /// them. The gate flag picks gate layouts (vertical splitter, three controls) or no-gate
        /// layouts (single, two controls); the view picks metrics or carrier table as the last
        /// control. Unlisted view values leave the active layout as it was, but sizes are still
        /// recomputed.
        /// </summary>
        protected override void UpdateLayout()
        {
            List<Control> controlList = new List<Control>();

            // With Gate or Without
            
            if (_showGate)
            {
                // The results with gate
                // Determine the view to be displayed
                switch (_selectedView)
                {
                    // These three views share one arrangement; they differ only in what is drawn
                    // into the controls.
                    case ViewSelectionEnum.LimitLineAndFailedBars:
                    case ViewSelectionEnum.Limitline:
                    case ViewSelectionEnum.SpectrumOnly:
                        {
                            // Create the layout if it has not already been created.
                            if (!FindLayout(GateLayout))
                            {
                                // Controls are added in this order; CarrierGateLayout repeats the
                                // order with the carrier table in place of the metrics.
                                controlList.Add(m_gateResult);
                                controlList.Add(m_spectrumResult);
                                controlList.Add(m_resultMetrics);
                                AddLayout(GateLayout, LayoutType.VerticalSplitter, controlList);
                            }
                            ActiveLayout(GateLayout);
                            break;
                        }
                    case ViewSelectionEnum.CarrierTable:
                        {
                            // Created once; the carrier table has to exist by now, which
                            // AddDisplays ensures.
                            if (!FindLayout(CarrierGateLayout))
                            {
                                controlList.Add(m_gateResult);
                                controlList.Add(m_spectrumResult);
                                controlList.Add(_carrierInfoTable);
                                AddLayout(CarrierGateLayout, LayoutType.VerticalSplitter, controlList);
                            }
                            ActiveLayout(CarrierGateLayout);
                            break;
                        }
                    default:
                        break;

                }
            }
            else
            {
                // The results without gate
                // Determine the view to be displayed
                switch (_selectedView)
                {
                    case ViewSelectionEnum.LimitLineAndFailedBars:
                    case ViewSelectionEnum.Limitline:
                    case ViewSelectionEnum.SpectrumOnly:
                        {
                            // Create the layout if it has not already been created.
                            if (!FindLayout(NoGateLayout))
                            {
                                // No-gate layout omits the gate result; CarrierNoGateLayout
                                // repeats this with the carrier table.
                                controlList.Add(m_spectrumResult);
                                controlList.Add(m_resultMetrics);
                                AddLayout(NoGateLayout, LayoutType.Single, controlList);
                            }
                            ActiveLayout(NoGateLayout);
                            break;
                        }
                    case ViewSelectionEnum.CarrierTable:
                        {
                            if (!FindLayout(CarrierNoGateLayout))
                            {
                                controlList.Add(m_spectrumResult);
                                controlList.Add(_carrierInfoTable);
                                AddLayout(CarrierNoGateLayout, LayoutType.Single, controlList);
                            }
                            ActiveLayout(CarrierNoGateLayout);
                            break;
                        }
                    default:
                        break;

                }
            }
            // Sizes are recomputed after every layout change because each layout splits the height
            // differently.
            SetSize();

            // Fix: initial display of instrument in BTS ACP without signal sometimes causes instrument lockup
            // if no signal is connected when sem is launched the MeasResultsReady flag is set to true
            // and markerUIHandler.SpectrumGraphView_TraceRefreshed() never executed
            IBooleanParameter measResultsReady = _dataDictionary.SafeGet<IBooleanParameter>(DataNames.MeasResultsReady);
            // Setting ResultDataReady when MeasResultsReady is already true lets the next
            // DrawResults take its full-results branch.
            IBooleanParameter _resultDataReady = _dataDictionary.SafeGet<IBooleanParameter>(DataNames.ResultDataReady);
            if (measResultsReady.Value && !_resultDataReady.Value)
            {
                // call DrawResult will set marker
                _resultDataReady.Value = true;
            }                    
        }

        /// <summary>
        /// Sets DesiredSize for each control of the active view from the client size, skipping
        /// controls that are still null, then lays them out. Integer casts truncate, and the bottom
        /// control takes whatever height is left, so the parts always sum to the full height.
        /// </summary>
        protected override void SetSize()
        {
            int w = base.ViewClientSize.Width;
            int h = base.ViewClientSize.Height;

            // Calculate the gate view height
            // The gate view will not need to adjust the height as window size changes.
            // The get view will keep its height to be 30% of the ACP view height
            if (_showGate)
            {
                // Example with h = 1000: gateH = 300, remainH = 700, spectrumH = (int)434.0 = 434,
                // leaving 1000 - 300 - 434 = 266 for the metrics or carrier table.
                int gateH = (int)(h * 0.30);
                // Calculate the remaining height
                int remainH = h - gateH;
                // Allocate 62% of the remaining height to the spectrum view
                int spectrumH = (int)(remainH * 0.62);

                // Determine the view to be displayed
                switch (_selectedView)
                {
                    case ViewSelectionEnum.LimitLineAndFailedBars:
                    case ViewSelectionEnum.Limitline:
                    case ViewSelectionEnum.SpectrumOnly:
                        {
                            if (m_gateResult != null)
                            {
                                // Set the gate result size
                                m_gateResult.DesiredSize = new Size(w, gateH);
                            }

                            if (m_spectrumResult != null)
                            {
                                // Set the size for the spectrum result view.
                                m_spectrumResult.DesiredSize = new Size(w, spectrumH);
                            }

                            if (m_resultMetrics != null)
                            {
                                // Set the size for the metric view.
                                m_resultMetrics.DesiredSize = new Size(w, h - gateH - spectrumH);
                            }
                            break;
                        }
                    // Same split as the metrics views; only the bottom control differs.
                    case ViewSelectionEnum.CarrierTable:
                        {
                            if (m_gateResult != null)
                            {
                                // Set the gate result size
                                m_gateResult.DesiredSize = new Size(w, gateH);
                            }

                            if (m_spectrumResult != null)
                            {
                                // Set the size for the spectrum result view.
                                m_spectrumResult.DesiredSize = new Size(w, spectrumH);
                            }

                            if (_carrierInfoTable != null)
                            {
                                // Set the size for the metric view.
                                _carrierInfoTable.DesiredSize = new Size(w, h - gateH - spectrumH);
                            }
                            break;
                        }
                    default:
                        break;

                }
            }
            else
            {
                // Allocate all to spectrum result (no gate view)
                int spectrumH = (int)(h * 0.62);
                // Determine the view to be displayed
                switch (_selectedView)
                {
                    case ViewSelectionEnum.LimitLineAndFailedBars:
                    case ViewSelectionEnum.Limitline:
                    case ViewSelectionEnum.SpectrumOnly:
                        {
                            if (m_spectrumResult != null)
                            {
                                // Set the spectrum result size
                                m_spectrumResult.DesiredSize = new Size(w, spectrumH);
                            }
                            if (m_resultMetrics != null)
                            {
                                // Set the size for the metric view.
                                m_resultMetrics.DesiredSize = new Size(w, h - spectrumH);
                            }
                            break;
                        }
                    case ViewSelectionEnum.CarrierTable:
                        {
                            if (m_spectrumResult != null)
                            {
                                // Set the spectrum result size
                                m_spectrumResult.DesiredSize = new Size(w, spectrumH);
                            }
                            if (_carrierInfoTable != null)
                            {
                                // Set the size for the metric view.
                                _carrierInfoTable.DesiredSize = new Size(w, h - spectrumH);
                            }
                            break;
                        }
                    default:
                        break;

                }
            }

            // Applies the desired sizes just set to the controls of the active layout.
            base.SizeLayout();
        }

        /// <summary>
        /// The spectrum views are drawn by the base. The carrier-table view draws counts, markers
        /// and the table, then does either a partial trace update or a full result update,
        /// depending on the two flags. With neither flag set, only the first three steps run.
        /// </summary>
        protected override void DrawResults()
        {
            // Read afresh, so drawing follows the parameter even if the queued layout update has
            // not run yet.
            ViewSelectionEnum _selectedViewPara = (ViewSelectionEnum)(object)DataDictionary.SafeGet<IEnumParameter>(DataNames.ViewSelection).Value;

            switch (_selectedViewPara)
            {
                case ViewSelectionEnum.LimitLineAndFailedBars:
                case ViewSelectionEnum.Limitline:
                case ViewSelectionEnum.SpectrumOnly:
                    {
                        base.DrawResults();
                        break;
                    }
                case ViewSelectionEnum.CarrierTable:
                    {
                        // The flags are read and cleared while holding the measurement's SyncRoot,
                        // so code taking the same lock cannot change them midway through a draw.
                        lock (m_SemMeas.SyncRoot)
                        {
                            IBooleanParameter resultDataReady = _dataDictionary.SafeGet<IBooleanParameter>(DataNames.ResultDataReady);
                            IBooleanParameter partialUpdateNeeded = _dataDictionary.SafeGet<IBooleanParameter>(DataNames.PartialUpdateNeeded);

                            m_measBar.DrawCounts();            // Called this way need to update the marker as well
                            m_markerUIHandler.SpectrumGraphView_TraceRefreshed();
                            _carrierInfoTable.UpdateTable();

                            // The partial branch runs only while full results are not ready; when
                            // both flags are set, the full branch below wins.
                            if (partialUpdateNeeded.Value && !resultDataReady.Value)
                            {
                                // During a ongoing measurement, the measurement can still update
                                // the partial results as they are not null.                      
                                UpdateTrace();
                                // Cleared so the same partial data is not redrawn on every pass.
                                partialUpdateNeeded.Value = false;
                            }
                            else if (resultDataReady.Value)
                            {                              
                                // update metrics data
                                UpdatePassFail();
                                UpdateTrace();       
                                // Power results in the table are refreshed only here, once
                                // complete results exist.
                                _carrierInfoTable.UpdatePowerResults();

                                // Reset flag back to original state.
                                resultDataReady.Value = false;
                            }
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows or hides the carrier PSD and peak reference entries by reference type. TotalPower
        /// hides them all, PSD shows only the PSD ones, Peak only the peak ones. The second-column
        /// entries are switched on only for Legacy or SB power references, then the metrics
        /// annotations are refreshed.
        /// </summary>
        protected override void UpdateReferencePowerAnnotationVisible()
        {
            // Update power reference annotations and values for MC ACP measurement
            PowerRefTypeStateFactory.PowerRefType state = (PowerRefTypeStateFactory.PowerRefType)(object)
                _dataDictionary.SafeGet<IEnumParameter>(DataNames.PowerReferenceType).Value;

            switch ((RefType)(object)this.m_MeasType.Value)
            {
                case RefType.TotalPower:
                    // in TP ref mode: no carrier information at all
                    m_resultMetrics.m_MetricsWindow.CarrierPsdRefVisible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPeakRefVisible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPSDRefPowerAnnot.Visible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPeakRefPowerAnnot.Visible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPsdRefSecondVisible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPeakRefSecondVisible = false;
                    break;

                case RefType.PSD:
                    m_resultMetrics.m_MetricsWindow.CarrierPsdRefVisible = true;
                    m_resultMetrics.m_MetricsWindow.CarrierPeakRefVisible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPSDRefPowerAnnot.Visible = true;
                    m_resultMetrics.m_MetricsWindow.CarrierPeakRefPowerAnnot.Visible = false;

                    // For the other power reference types the second-column flags keep whatever
                    // UpdatePowerRef last set.
                    if (state.Equals(PowerRefTypeStateFactory.PowerRefType.Legacy) ||
                       state.Equals(PowerRefTypeStateFactory.PowerRefType.SB))
                    {
                        m_resultMetrics.m_MetricsWindow.CarrierPsdRefSecondVisible = true;
                        m_resultMetrics.m_MetricsWindow.CarrierPeakRefSecondVisible = false;
                    }
                    break;

                case RefType.Peak:
                    m_resultMetrics.m_MetricsWindow.CarrierPsdRefVisible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPeakRefVisible = true;
                    m_resultMetrics.m_MetricsWindow.CarrierPSDRefPowerAnnot.Visible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPeakRefPowerAnnot.Visible = true;

                    if (state.Equals(PowerRefTypeStateFactory.PowerRefType.Legacy) ||
                       state.Equals(PowerRefTypeStateFactory.PowerRefType.SB))
                    {
                        m_resultMetrics.m_MetricsWindow.CarrierPsdRefSecondVisible = false;
                        m_resultMetrics.m_MetricsWindow.CarrierPeakRefSecondVisible = true;
                    }
                    break;

                default:
                    break;
            }

            UpdateMetricsAnnotations();
        }

        /// <summary>
        /// Queued through SafeBeginInvoke because the change notification may come from a non-UI
        /// thread.
        /// </summary>
        protected void OnPowerRefType_ValueChanged(object sender, EventArgs args)
        {
            ControlsHelper.SafeBeginInvoke(this,
                new MethodInvoker(
                    () =>
                    {
                        UpdatePowerRef();
                    }));
        }

        /// <summary>
        /// Legacy and SB show both carrier columns, plus the second PSD or peak entry matching the
        /// reference type. RMS and Peak show only the left column and clear every second entry.
        /// Surround, Carrier and any other value hide all carrier details.
        /// </summary>
        private void UpdatePowerRef()
        {
            IEnumParameter powerRefTypeDataObject = _dataDictionary.SafeGet<IEnumParameter>(DataNames.PowerReferenceType);

            switch ((PowerRefTypeStateFactory.PowerRefType)(object)powerRefTypeDataObject.Value)
            {
                case PowerRefTypeStateFactory.PowerRefType.Legacy:
                case PowerRefTypeStateFactory.PowerRefType.SB:
                    m_resultMetrics.m_MetricsWindow.CarrierIntegBWVisible = true;
                    m_resultMetrics.m_MetricsWindow.CarrierPowSecondVisible = true;
                    m_resultMetrics.m_MetricsWindow.RightCarrierVisible = true;
                    m_resultMetrics.m_MetricsWindow.LeftCarrierVisible = true;

                    // Only one second-column entry is switched on here; the one for the other
                    // reference type is left unchanged.
                    if (m_MeasType.Value.Equals(RefType.PSD))
                        m_resultMetrics.m_MetricsWindow.CarrierPsdRefSecondVisible = true;
                    else if (m_MeasType.Value.Equals(RefType.Peak))
                        m_resultMetrics.m_MetricsWindow.CarrierPeakRefSecondVisible = true;

                    break;

                case PowerRefTypeStateFactory.PowerRefType.RMS:
                case PowerRefTypeStateFactory.PowerRefType.Peak:
                    m_resultMetrics.m_MetricsWindow.CarrierIntegBWVisible = true;
                    m_resultMetrics.m_MetricsWindow.RightCarrierVisible = false;
                    m_resultMetrics.m_MetricsWindow.LeftCarrierVisible = true;
                    m_resultMetrics.m_MetricsWindow.CarrierPowSecondVisible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPsdRefSecondVisible = false;
                    m_resultMetrics.m_MetricsWindow.CarrierPeakRefSecondVisible = false;
                    break;

                case PowerRefTypeStateFactory.PowerRefType.Surround:
                case PowerRefTypeStateFactory.PowerRefType.Carrier:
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
        
        /// <summary>
        /// Writes the values behind the carrier annotations in two stages. First, by power
        /// reference type, it writes total reference power, integration bandwidth and carrier
        /// label; index 0 feeds the left column and index 1 the right. Then, by reference type, it
        /// writes the PSD or peak reference text.
        /// </summary>
        public override void UpdateCarrierResults()
        {
            // update power ref and carrier bw values for MC ACP measurement
            PowerRefTypeStateFactory.PowerRefType state = (PowerRefTypeStateFactory.PowerRefType)(object)
                _dataDictionary.SafeGet<IEnumParameter>(DataNames.PowerReferenceType).Value;

            switch (state)
            {
                case PowerRefTypeStateFactory.PowerRefType.Legacy:
                case PowerRefTypeStateFactory.PowerRefType.SB:
                    // SB adds a prefix to the side text: with maxIdx1 = 2, SB gives "(Carrier #3:
                    // SB Left)" and Legacy gives "(Carrier #3: Left)". Replace applies only to
                    // LEFT_TEXT or RIGHT_TEXT, not to the whole label.
                    string appdendText = "";
                    if (state == PowerRefTypeStateFactory.PowerRefType.SB)
                        appdendText = "SB ";

                    // Produces text such as "-10.25 dBm /" from the first integrated offset power.
                    m_resultMetrics.m_MetricsWindow.CarrierTPRefPower.FormatedString = m_OffsetIntegPwr[0].FormattedValue + DBM_TEXT + SPACE_TEXT + SLASH_TEXT;
                    int maxIdx1 = _dataDictionary.SafeGet<IIntParameter>(DataNames.MaxCarrierPowerIndex).Value;
                    // A negative index means no carrier was picked: bandwidth becomes NaN and the
                    // label reads "(Carrier ---: Left)".
                    if (maxIdx1 >= 0)
                    {
                        // The carrier's SEM integration bandwidth is divided by 1e6 before
                        // display.
                        m_resultMetrics.m_MetricsWindow.CarrierIntegBW = _paramsAdapter.CarrierSEMIntegBW(maxIdx1) / 1e6;
                        m_resultMetrics.m_MetricsWindow.LeftCarrierLabel = CARRIER_TEXT + (maxIdx1 + 1).ToString() + LEFT_TEXT
                            .Replace(": ", ": " + appdendText);
                    }
                    else
                    {
                        m_resultMetrics.m_MetricsWindow.CarrierIntegBW = double.NaN;
                        m_resultMetrics.m_MetricsWindow.LeftCarrierLabel = "(Carrier ---" + LEFT_TEXT.Replace(": ", ": " + appdendText);
                    }

                    // Second column, using the second power entry and the SB2 maximum-carrier
                    // index.
                    m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerSecond.FormatedString = m_OffsetIntegPwr[1].FormattedValue + DBM_TEXT + SPACE_TEXT + SLASH_TEXT;
                    int maxIdx2 = _dataDictionary.SafeGet<IIntParameter>(DataNames.MaxCarrierPowerIndexSB2).Value;
                    // Same negative-index rule as the left column, giving "(Carrier ---: Right)".
                    if (maxIdx2 >= 0)
                    {
                        m_resultMetrics.m_MetricsWindow.CarrierIntegBWSecond = _paramsAdapter.CarrierSEMIntegBW(maxIdx2) / 1e6;
                        m_resultMetrics.m_MetricsWindow.RightCarrierLabel = CARRIER_TEXT + (maxIdx2 + 1).ToString() + RIGHT_TEXT
                            .Replace(": ", ": " + appdendText);
                    }
                    else
                    {
                        m_resultMetrics.m_MetricsWindow.CarrierIntegBWSecond = double.NaN;
                        m_resultMetrics.m_MetricsWindow.RightCarrierLabel = "(Carrier ---" + RIGHT_TEXT.Replace(": ", ": " + appdendText);
                    }
                    break;
                    
                case PowerRefTypeStateFactory.PowerRefType.RMS:
                    // Example: maxIdx = 0 yields the label "(Carrier #1)" and the bandwidth of
                    // carrier 0.
                    int maxIdx = _dataDictionary.SafeGet<IIntParameter>(DataNames.MaxCarrierPowerIndex).Value;
                    m_resultMetrics.m_MetricsWindow.CarrierTPRefPower.FormatedString = m_OffsetIntegPwr[0].FormattedValue + DBM_TEXT + SPACE_TEXT + SLASH_TEXT;
                    if (maxIdx >= 0)
                    {
                        m_resultMetrics.m_MetricsWindow.CarrierIntegBW = _paramsAdapter.CarrierSEMIntegBW(maxIdx) / 1e6;
                        m_resultMetrics.m_MetricsWindow.LeftCarrierLabel = CARRIER_TEXT + (maxIdx + 1).ToString() + CARRIER_END_TEXT;  // append 1 as idx is zero based
                    }
                    else
                    {
                        m_resultMetrics.m_MetricsWindow.CarrierIntegBW = double.NaN;
                        m_resultMetrics.m_MetricsWindow.LeftCarrierLabel = "(Carrier ---)";
                    }
                    break;

                case PowerRefTypeStateFactory.PowerRefType.Peak:
                    m_resultMetrics.m_MetricsWindow.CarrierTPRefPower.FormatedString = m_OffsetIntegPwr[0].FormattedValue + DBM_TEXT + SPACE_TEXT + SLASH_TEXT;
                    // CarrierIndex is treated as one-based: index 2 reads the bandwidth of carrier
                    // 1 and labels it "(Carrier #2)". Unlike the other cases, there is no negative
                    // check.
                    int index = _dataDictionary.SafeGet<IIntParameter>(DataNames.CarrierIndex).Value;
                    m_resultMetrics.m_MetricsWindow.CarrierIntegBW = _paramsAdapter.CarrierSEMIntegBW(index - 1) / 1e6;
                    m_resultMetrics.m_MetricsWindow.LeftCarrierLabel = CARRIER_TEXT + (index).ToString() + CARRIER_END_TEXT;  // use as is not zero based
                    break;

                case PowerRefTypeStateFactory.PowerRefType.Surround:
                case PowerRefTypeStateFactory.PowerRefType.Carrier:
                    // These types write only the total power, with no trailing slash and no
                    // carrier label or bandwidth.
                    m_resultMetrics.m_MetricsWindow.CarrierTPRefPower.FormatedString = m_OffsetIntegPwr[0].FormattedValue + DBM_TEXT;  // no Herz here...
                    break;

                default:
                    break;

            }

            // TotalPower and unlisted reference types write no PSD or peak text.
            switch ((RefType)(object)this.m_MeasType.Value)
            {
                case RefType.TotalPower:
                default:
                    // in TP ref mode: no carrier information at all
                    break;
                    
                case RefType.PSD:
                    // Gives text like "-95.0 dBm/Hz"; the second entry is filled only when the
                    // right column is shown.
                    m_resultMetrics.m_MetricsWindow.CarrierPsdRefPower.FormatedString = m_OffsetPSDLevel[0].FormattedValue + DBM_TEXT + SLASH_TEXT + HERZ_TEXT;
                    if (state.Equals(PowerRefTypeStateFactory.PowerRefType.Legacy) ||
                       state.Equals(PowerRefTypeStateFactory.PowerRefType.SB))
                        m_resultMetrics.m_MetricsWindow.CarrierPsdRefPowerSecond.FormatedString = m_OffsetPSDLevel[1].FormattedValue + DBM_TEXT + SLASH_TEXT + HERZ_TEXT;
                    break;
                    
                case RefType.Peak:
                    // The peak reference shows the minimum-margin level, in dBm only.
                    m_resultMetrics.m_MetricsWindow.CarrierPeakRefPower.FormatedString = m_OffsetMinMarginLevel[0].FormattedValue + DBM_TEXT;
                    if (state.Equals(PowerRefTypeStateFactory.PowerRefType.Legacy) ||
                       state.Equals(PowerRefTypeStateFactory.PowerRefType.SB))
                        m_resultMetrics.m_MetricsWindow.CarrierPeakRefPowerSecond.FormatedString = m_OffsetMinMarginLevel[1].FormattedValue + DBM_TEXT;
                    break;
            }
        }

        /// <summary>
        /// Picks the data-dictionary arrays that drawing reads for offset start, stop, integration
        /// bandwidth and state. The inner variants are used only when both parameters are present,
        /// the allocation is non-contiguous and the inner region is selected. The radio device then
        /// picks the BTS or MS arrays.
        /// </summary>
        protected override void UpdateReferenceDataObjects()
        {
            string regionTag = "";       // default is not to use the special Inner variables
            if (this._carrierAllocation != null && this._nonContiguousMeasRegion != null)
            {
                if (this._paramsAdapter.IsAllocationContiguous == false &&   // referencing for NCCs only
                    (InterferenceRegionType)(object)this._nonContiguousMeasRegion.Value == InterferenceRegionType.Inner)
                {
                    // Names are built by prefixing, e.g. DataNames.Inner +
                    // DataNames.OffsetStateBTS; an empty tag keeps the default names.
                    regionTag = DataNames.Inner;  // use the special Inner variables
                }
            }

            if (this._radioDeviceIndex.Value == (int)RadioDeviceType.BTS)
            {
                m_OffsetStartFrequencyArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(regionTag + DataNames.OffsetStartFrequencyBTS);
                m_OffsetStopFrequencyArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(regionTag + DataNames.OffsetStopFrequencyBTS);
                //Read the offset integ BW as its depends on the carrier bw 
                // Fix for the segmented display error when stepping radio configurations in MC ACP
                m_OffsetIntegBW = _dataDictionary.SafeGet<IFrequencyParameterArray>(DataNames.OffsetIntegBWBTS);                
                m_OffsetState = _dataDictionary.SafeGet<IBooleanParameterArray>(regionTag + DataNames.OffsetStateBTS);
            }
            else
            {
                // Every device value other than BTS reads the MS arrays.
                m_OffsetStartFrequencyArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(regionTag + DataNames.OffsetStartFrequencyMS);
                m_OffsetStopFrequencyArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(regionTag + DataNames.OffsetStopFrequencyMS);
                m_OffsetIntegBW = _dataDictionary.SafeGet<IFrequencyParameterArray>(DataNames.OffsetIntegBWMS);
                m_OffsetState = _dataDictionary.SafeGet<IBooleanParameterArray>(regionTag + DataNames.OffsetStateMS);
            }
        }

        /// <summary>
        /// Refreshes the zero-span trace and then the spectrum graph; DrawResults calls it for
        /// partial and full updates.
        /// </summary>
        public void UpdateTrace()
        {
            this.UpdateZeroSpanTrace();
            this.m_spectrumResult.UpdateGraphResultControl();
        }

    }
}
