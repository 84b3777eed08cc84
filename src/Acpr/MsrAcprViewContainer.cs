/*
 * Lays out the Msr ACPR view: a graph, an optional gate grid and one of three tables (total power,
 * inner/outer offsets or carrier info), chosen by the "MsrAcprViewSelection" and
 * "MsrPowerResultSelection" enum parameters. A change to either parameter posts SetActiveView,
 * which picks a gate or no-gate layout, stores the chosen table in _currentResultTable, sizes
 * everything through SetSize and fills the table. DrawResults reads the same selections and, while
 * holding the measurement's DisplaySyncRoot, copies ready results into the table, sets the
 * PASS/FAIL cell and clears the data-ready flags. With gate view on, the gate graph is filled from
 * zero-span trace data.
 */
namespace Agilent.SA.Measurements.Acpr
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Graph;
    using static Agilent.SA.Graph.AcprInnerOuterResultDisplay;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;
    using Keysight.SA.Infrastructure;
    using Presentation;
    using Agilent.SA.Types;

    /// <summary>
    /// Builds on the base ACPR container and uses its inherited members (m_data, m_acprMeasurement,
    /// m_acprResultControl, m_gateResultControl, GateView, AddAcprControls), so the base must have
    /// set them up before the view methods here run.
    /// </summary>
    public class MsrAcprViewContainer : AcprViewContainer
    {
        private AcprInnerOuterTableResultControl _innerOuterTableResultControl;
        /// <summary>
        /// The table that SetActiveView last chose; SetSize gives it whatever height the graph and
        /// gate grid leave. It stays null until a view has been chosen, and SetSize then skips it.
        /// </summary>
        private ResultControl _currentResultTable;
        public IMeasurement TheMeas { get; set; }

        /// <summary>
        /// Created once in the constructor and used both as DefaultPanel and by
        /// ProcessFrequencyKey, so both paths activate the same object.
        /// </summary>
        private SoftPanelActivationInfo FreqPanelActiveInfo { get; set; }

        /// <summary>
        /// Assigned in SetupDisplays; UpdateResults_AcprInnerOuterResultView does nothing while it
        /// is still null.
        /// </summary>
        public AcprInnerOuterTableResultControl InnerOuterTableResultControl 
        {
            get { return _innerOuterTableResultControl; }
            set { _innerOuterTableResultControl = value; }
        }

        /// <summary>
        /// Set only in SetupDisplays. The Carrier paths in SetActiveView and DrawResults use it
        /// without a null check, so SetupDisplays must run before either of them.
        /// </summary>
        public MsrAcprCarrierInfoResultControl CarrierInfoTable { get; private set; }

        public MsrAcprViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            TheMeas = theMeas;

            // The frequency panel info is kept in a property so that the same instance can be
            // reused later instead of being built again.
            FreqPanelActiveInfo = new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.MsrFreqPanelInfo), false);
            DefaultPanel = FreqPanelActiveInfo;
            // Both handlers do the same thing, so changing either the view selection or the
            // power-result selection rebuilds the active view.
            EventConnectionManager.Add(m_data.SafeGet<IEnumParameter>("MsrAcprViewSelection"),
                ViewSelection_ValueChanged);
            EventConnectionManager.Add(m_data.SafeGet<IEnumParameter>("MsrPowerResultSelection"),
                PowerResultSelectionValueChanged);
        }

        /// <summary>
        /// Creates the graph and all three tables ahead of time, so SetActiveView only has to
        /// choose among existing controls. Each control's Name is set equal to its ResultName.
        /// </summary>
        protected override void SetupDisplays()
        {
            SetupCommonDisplays();
            CreateAcprGraphResult();

            CreateAcprResultTable();
            InnerOuterTableResultControl = new AcprInnerOuterTableResultControl(m_data);
            ((Control)InnerOuterTableResultControl).Name = InnerOuterTableResultControl.ResultName = "InnerOuterTableResultControl";

            CarrierInfoTable = new MsrAcprCarrierInfoResultControl(m_data, m_acprMeasurement);
            ((Control)CarrierInfoTable).Name = CarrierInfoTable.ResultName = "CarrierInfoTable";
        }

        /// <summary>
        /// Replaces the base graph with MsrAcprGraphResult and gives it fixed starting ranges, Y
        /// from -100 to 0 and X from 0 to 1000. It hides the Y-center, reference-offset and
        /// frequency-offset annotations. Bar visibility is copied from BarGraph only here, at
        /// creation.
        /// </summary>
        protected override void CreateAcprGraphResult()
        {
            m_acprGraphResult = new MsrAcprGraphResult(m_data, m_acprMeasurement);
            ((Control)m_acprGraphResult).Name = m_acprGraphResult.ResultName = "m_acprGraphResult";

            m_acprGraphResult.m_acprGraph.Bars.Visible = m_acprMeasurement.BarGraph.Value;
            m_acprGraphResult.m_acprGraph.SetUpYRange(-100.0, 0.0);
            m_acprGraphResult.m_acprGraph.SetUpXRange(0.0, 1000.0);
            m_acprGraphResult.m_acprGraph.YCenter.Visible = false;
            m_acprGraphResult.m_acprGraph.RefOffset.Visible = false;
            m_acprGraphResult.m_acprGraph.Annotation.XAxis.FreqOffset.Visible = false;

        }

        /// <summary>
        /// Rebuilds the layout from the current view selection rather than from the base layout.
        /// </summary>
        protected override void UpdateLayout()
        {
			SetActiveView();
        }


        protected override void ProcessTriggerKey()
        {
            // The trigger panel is the only panel opened here without this container or the
            // measurement being passed to it.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.TriggerPanelInfoEx)
                                        , true
                                        , false
                                        , true
                                        ));
        }

        protected override void ProcessSpanKey()
        {
            // The span panel gets both this container and the measurement.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MsrAcprSpanPanelInfo), this, m_acprMeasurement));
        }

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(FreqPanelActiveInfo);
        }

        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MsrMeasSetupPanelInfo), m_acprMeasurement));
        }

        protected override void ProcessViewDisplayKey()
        {
            // The view panel gets this container, so its soft keys can act on this view.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MsrAcprViewSoftPanelInfo), this));
        }

        /// <summary>
        /// Posts SetActiveView through ControlsHelper.SafeBeginInvoke, so the rebuild runs
        /// asynchronously on the control's thread rather than inside the parameter-change callback.
        /// </summary>
        private void ViewSelection_ValueChanged(object sender, EventArgs args)
        {
            ControlsHelper.SafeBeginInvoke(this, SetActiveView);
        }
   
        private void PowerResultSelectionValueChanged(object sender, EventArgs args)
        {
            ControlsHelper.SafeBeginInvoke(this, SetActiveView);
        }
        /// <summary>
        /// Each view has a pair of layout names, one with the gate grid and one without, and
        /// AddAcprControls takes both. _currentResultTable must be assigned before SetSize, because
        /// SetSize sizes whatever that field holds; in the other order the previously shown table
        /// would get the space. Selection values other than Table and Carrier leave the layout
        /// unchanged.
        /// </summary>
        private void SetActiveView()
        {
            var activeView = m_data.SafeGet<IEnumParameter>("MsrAcprViewSelection");
            switch ((ViewSelection)activeView.Value)
            {
                case ViewSelection.Table:
                    var resultType = DataDictionary.SafeGet<IEnumParameter>("MsrPowerResultSelection");
                    // Total shows the base ACPR table, m_acprResultControl. Any other power-result
                    // selection shows the inner/outer table.
                    if ((PowerResultsSelection)resultType.Value == PowerResultsSelection.Total)
                    {
                        AddAcprControls("MsrAcpGateLayout",
                                        "MsrAcpNoGateLayout",
                                        m_acprResultControl);
                        _currentResultTable = m_acprResultControl;
                        SetSize();
                        UpdateResults(true);
                    }
                    else
                    {
                        AddAcprControls("MsrAcpOuterInnerGateLayout",
                                        "MsrAcpOuterInnerNoGateLayout",
                                        InnerOuterTableResultControl);
                        _currentResultTable = InnerOuterTableResultControl;
                        SetSize();
                        UpdateResults_AcprInnerOuterResultView(true);
                    }
                    break;

                case ViewSelection.Carrier:
                    AddAcprControls("MsrAcpCarrierInfoGateLayout",
                                    "MsrAcpCarrierInfoNoGateLayout",
                                    CarrierInfoTable);
                    _currentResultTable = CarrierInfoTable;
                    SetSize();
                    // The traces are refreshed before the carrier table's settings and power
                    // results are filled.
                    UpdateTrace();
                    CarrierInfoTable.UpdateTable();
                    CarrierInfoTable.UpdatePowerResults();
                    break;
            }
        }


        /// <summary>
        /// Set the ResultControl sizes so that the total fits in the ViewContainer
        /// </summary>
        protected override void SetSize()
        {
            // While GateView is null nothing is sized and SizeLayout is not called.
            if (GateView != null)
            {
                int availWidth = ViewClientSize.Width;
                int availHeight = ViewClientSize.Height;

                // Gate on, availHeight 500: gateHt = 200, graphHt = (int)(300 * 0.55) = 165, table
                // = 500 - 200 - 165 = 135. The table takes the remainder after truncation, so the
                // three heights always add up to availHeight.
                if (GateView.Value)
                {
                    // allocate 40% of availHeight for the gate grid
                    int gateHt = (int)(availHeight * 0.40);
                    // the graph takes 55% of the remainder after gate grid is taken out
                    int graphHt = (int)((availHeight - gateHt) * 0.55);

                    if (m_gateResultControl != null)
                    {
                        m_gateResultControl.DesiredSize = new Size(availWidth, gateHt);
                    }

                    if (m_acprGraphResult != null)
                    {
                        m_acprGraphResult.DesiredSize = new Size(availWidth, graphHt);
                    }

                    if (_currentResultTable != null)
                    {
                        // table gets remaining space
                        _currentResultTable.DesiredSize = new Size(availWidth, availHeight - gateHt - graphHt);
                    }
                }
                else
                {
                    // allocate 62% of availHeight for the graph
                    int graphHt = (int)(availHeight * 0.62);

                    if (m_acprGraphResult != null)
                    {
                        m_acprGraphResult.DesiredSize = new Size(availWidth, graphHt);
                    }
                    if (_currentResultTable != null)
                    {
                        // table gets remaining space
                        _currentResultTable.DesiredSize = new Size(availWidth, availHeight - graphHt);
                    }
                }
                // Applies the DesiredSize values set above to the layout.
                SizeLayout();
            }
        }

        /// <summary>
        /// Table with Total defers to the base. The inner/outer and carrier views do their own
        /// drawing, and both end by clearing the data-ready flags.
        /// </summary>
        protected override void DrawResults()
        {
            var viewSelectionParameter = m_data.SafeGet<IEnumParameter>("MsrAcprViewSelection");
            var viewSelection = (ViewSelection)viewSelectionParameter.Value;

            switch (viewSelection)
            {
                                    
                case ViewSelection.Table:
                    var resultType = DataDictionary.SafeGet<IEnumParameter>("MsrPowerResultSelection");
                    if ((PowerResultsSelection)resultType.Value == PowerResultsSelection.Total)
                    {
                        base.DrawResults();
                    }
                    else
                    {
                        // Queuing up data updates using a lock due to CPI callbacks may be accessing 
                        // data at the same time SCPI thread 
                        lock (this.m_acprMeasurement.DisplaySyncRoot)
                        {
                            // Called on every draw. When no data is ready it gets false and only
                            // updates markers.
                            UpdateResults_AcprInnerOuterResultView(m_acprMeasurement.AcpResults.IsDataReady || m_acprMeasurement.AcpResults.IsEntireDataReady);
                            if (m_acprMeasurement.AcpResults.IsDataReady || m_acprMeasurement.AcpResults.IsEntireDataReady)
                            {
                                // With the limit test on, LimitTestResult picks PASS or FAIL; with
                                // it off, a single space blanks the cell.
                                if (((Agilent.SA.Measurements.IMsrAcpr)(m_acprMeasurement)).LimitTest.Value)
                                {
                                    if (((Agilent.SA.Measurements.IMsrAcpr)(m_acprMeasurement)).LimitTestResult.Value)
                                    {
                                        this.m_measBar.CellAB = "PASS";
                                    }
                                    else
                                    {
                                        this.m_measBar.CellAB = "FAIL";
                                    }
                                }
                                else
                                {
                                    this.m_measBar.CellAB = " ";
                                }
                                // Clearing both flags inside the lock marks this result set as
                                // drawn, so later draws skip the PASS/FAIL and trace updates until
                                // one of the flags is set again.
                                m_acprMeasurement.AcpResults.IsDataReady = false;
                                m_acprMeasurement.AcpResults.IsEntireDataReady = false;
                            }
                        }
                    }
                    break;


                // The carrier table settings and the markers update on every draw. The trace and
                // power results update only when a flag shows data is ready.
                case ViewSelection.Carrier:
                    // Queuing up data updates using a lock due to CPI callbacks may be accessing 
                    // data at the same time SCPI thread
                    lock (this.m_acprMeasurement.DisplaySyncRoot)
                    {
                        CarrierInfoTable.UpdateTable();
                        UpdateMarkers();
                        if (m_acprMeasurement.AcpResults.IsDataReady || m_acprMeasurement.AcpResults.IsEntireDataReady)
                        {
                            this.UpdateTrace();
                            CarrierInfoTable.UpdatePowerResults();
                            if (((Agilent.SA.Measurements.IMsrAcpr)(m_acprMeasurement)).LimitTest.Value)
                            {
                                if (((Agilent.SA.Measurements.IMsrAcpr)(m_acprMeasurement)).LimitTestResult.Value)
                                {
                                    this.m_measBar.CellAB = "PASS";
                                }
                                else
                                {
                                    this.m_measBar.CellAB = "FAIL";
                                }
                            }
                            else
                            {
                                this.m_measBar.CellAB = " ";
                            }
                            m_acprMeasurement.AcpResults.IsDataReady = false;
                            m_acprMeasurement.AcpResults.IsEntireDataReady = false;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Keeps the base hooks and adds Graph_TraceRefreshed. Each call adds one more
        /// subscription, so calling it twice would run the handler twice per event.
        /// </summary>
        protected override void HookViewTraceRefreshEvent()
        {
            base.HookViewTraceRefreshEvent();
            this.TraceRefreshed += Graph_TraceRefreshed;
        }

        /// <summary>
        /// With resultsUpdated false, only the markers are updated. With true, the gate trace and
        /// graph result window are refreshed and the inner/outer display is rebuilt from
        /// AcpResults.
        /// </summary>
        public virtual void UpdateResults_AcprInnerOuterResultView(bool resultsUpdated)
        {
            if (InnerOuterTableResultControl == null)
            {
                return;
            }

            if (resultsUpdated)
            {
                UpdateGateTrace_AcprInnerOuterResultView();
                GraphResultWindow.UpdateGraphResultControl();

                var results = AcprMeasurement.AcpResults;

                if (results != null)
                {
                    string totalCarrierPowerText;
                    string psdReferenceText;
                    if (m_data.Contains("Y Axis Unit"))
                    {
                        ParameterForUnitConversion.Value = results.TotalCarrierPower;
                        // Value is dBm so units shouldn't be appended
                        totalCarrierPowerText = ParameterForUnitConversion.FormattedValue + "/"; // FormattedValue includes "dBm"
                        
                        ParameterForUnitConversion.Value = results.PsdReference;
                        // Don't actually apply unit for psd references
                        psdReferenceText = ParameterForUnitConversion.FormattedValue; // FormattedValue includes "dBm"
                    }
                    else  // No unit conversion for table.
                    {
                        // Set up total carrier power as "total power dBm / psd reference dBm[/Hz or /MHz]"
                        totalCarrierPowerText = NumericStringFormatter.ToFourDigitsStringWithNanHandling(results.TotalCarrierPower) + " dBm/";
                        psdReferenceText = NumericStringFormatter.ToFourDigitsStringWithNanHandling(results.PsdReference) + " dBm";
                    }

                    // The number of offsets and offsets name may change when selecting different measurement type
                    var measureType = (MeasurementType)DataDictionary.SafeGet<IEnumParameter>("AcpMeasurementType").Value;
                    bool isPsd = measureType == MeasurementType.PSD; // Only enable power spectral density if in this mode.

                    // Fill scalar results
                    var outputOffsetScalarResults = new List<ScalarResults>(6);

                    var offsetResults = results.OffsetResults;
                    // Outer rows are appended before inner rows, so the display receives them in
                    // that order.
                    SetOffsetsResults(outputOffsetScalarResults, offsetResults, isPsd, OuterInner.Outer);

                    var innerOffsetResults = results.InnerOffsetResults;
                    SetOffsetsResults(outputOffsetScalarResults, innerOffsetResults, isPsd, OuterInner.Inner);

                    AcprInnerOuterResultDisplay innerOuterResultDisplay = InnerOuterTableResultControl.InnerOuterResultDisplay;
                    // PsdType stays None unless the measurement type is PSD.
                    innerOuterResultDisplay.PsdType = CalcPsdType(isPsd);
                    innerOuterResultDisplay.AddScalarResults(outputOffsetScalarResults);
                    // Total carrier power goes to the display as a raw dBm number, while the
                    // carrier bandwidth goes as a four-digit frequency string.
                    innerOuterResultDisplay.TotalCarrierPowerDBm = results.TotalCarrierPower;
                    innerOuterResultDisplay.TotalCarrierPowerBW =
                        NumericStringFormatter.ToFrequencyFourDigitsString(results.TotalCarrierWidth);
                }

                // The gate graph is refreshed and invalidated so it repaints with the trace set in
                // UpdateGateTrace_AcprInnerOuterResultView.
                if (GateView.Value)
                {
                    m_gateResultControl.m_gateGraph.Refresh(DrawEngine.RefreshType.Partial);
                    m_gateResultControl.m_gateGraph.Invalidate();
                }
            }

            // Markers update whether or not there are new results.
            UpdateMarkers();
        }

        /// <summary>
        /// Returns None when isPsd is false, whatever "PSD Unit" holds. In PSD mode, PerHz maps to
        /// PerHz and every other unit maps to PerMHz.
        /// </summary>
        private PsdRefType CalcPsdType(bool isPsd)
        {
            var psdType = PsdRefType.None;
            
            if (isPsd)
            {
                var psdUnit = (PowerSpectralDensityUnit)DataDictionary.SafeGet<IEnumParameter>("PSD Unit").Value;
                
                if (psdUnit == PowerSpectralDensityUnit.PerHz)
                {
                    psdType = PsdRefType.PerHz;
                }
                else
                {
                    psdType = PsdRefType.PerMHz;
                }
            }

            return psdType;
        }

        /// <summary>
        /// A null array adds no rows. Otherwise each element adds exactly one row, and a null
        /// element adds a row left at its ScalarResults defaults, because SetOffsetResults returns
        /// without filling it.
        /// </summary>
        private static void SetOffsetsResults(List<ScalarResults> results, IOffsetResultsHolder[] offsetResults,
            bool isPsd, OuterInner outerInner)
        {
            
			if (offsetResults != null)
			{
				foreach (var offsetResult in offsetResults)
				{
					// Output scalar results for outer and inner
					var tableScalarResults = new ScalarResults();

					SetOffsetResults(offsetResult, tableScalarResults, outerInner, isPsd);

					results.Add(tableScalarResults);
				}
			}
        }

        // Could be outer or inner
        private static void SetOffsetResults(IOffsetResultsHolder offsetResultsHolder, ScalarResults tableScalarResults,
            OuterInner outerInner, bool isPsd)
        {
            // A null holder leaves the row unfilled; the caller still adds it.
            if (offsetResultsHolder == null)
            {
                return;
            }

            tableScalarResults.OuterInner = outerInner;
            tableScalarResults.OffsetName = offsetResultsHolder.Offset.GetGuiName();
            tableScalarResults.OffsetFreq = NumericStringFormatter.ToFrequencyFourDigitsString(offsetResultsHolder.OffsetFrequency);
            tableScalarResults.IntegBW = NumericStringFormatter.ToFrequencyFourDigitsString(offsetResultsHolder.IntegBw);
            // Lower
            tableScalarResults.LowerRelPowerInDBc = offsetResultsHolder.LowerDBc;
            tableScalarResults.LowerAbsPowerInDBm = offsetResultsHolder.LowerDBm;
            tableScalarResults.LowerRelPsdInDB = offsetResultsHolder.LowerRelPsdInDB;
            tableScalarResults.LowerAbsPsdInDBmPerHz = offsetResultsHolder.LowerPsdInDBmPerHz;
            tableScalarResults.LowerAbsPsdInDBmPerMHz = offsetResultsHolder.LowerPsdInDBmPerMHz;
            // The reference carrier indices are copied into a new array for the row.
            tableScalarResults.LowerRefCarrIndex = offsetResultsHolder.LowerReferenceCarrierIndices.ToArray();
            tableScalarResults.LowerAcpPassFail = offsetResultsHolder.LowerTestPass;
            tableScalarResults.LowerRefCarrAbsPowerInDBm = offsetResultsHolder.LowerRefPowerDBm;
            tableScalarResults.LowerRefCarrAbsPsdInDBmPerHz = offsetResultsHolder.LowerRefPsdDBmPerHz;
            tableScalarResults.LowerRefCarrAbsPsdInDBmPerMHz = offsetResultsHolder.LowerRefPsdDBmPerMHz;
            // Upper
            tableScalarResults.UpperRelPowerInDBc = offsetResultsHolder.UpperDBc;
            tableScalarResults.UpperAbsPowerInDBm = offsetResultsHolder.UpperDBm;
            tableScalarResults.UpperRelPsdInDB = offsetResultsHolder.UpperRelPsdInDB;
            tableScalarResults.UpperAbsPsdInDBmPerHz = offsetResultsHolder.UpperPsdInDBmPerHz;
            tableScalarResults.UpperAbsPsdInDBmPerMHz = offsetResultsHolder.UpperPsdInDBmPerMHz;
            tableScalarResults.UpperRefCarrIndex = offsetResultsHolder.UpperReferenceCarrierIndices.ToArray();
            tableScalarResults.UpperAcpPassFail = offsetResultsHolder.UpperTestPass;
            tableScalarResults.UpperRefCarrAbsPowerInDBm = offsetResultsHolder.UpperRefPowerDBm;
            tableScalarResults.UpperRefCarrAbsPsdInDBmPerHz = offsetResultsHolder.UpperRefPsdDBmPerHz;
            tableScalarResults.UpperRefCarrAbsPsdInDBmPerMHz = offsetResultsHolder.UpperRefPsdDBmPerMHz;
            // The Adjacent power reference maps to CarrierType.Carrier; every other reference type
            // maps to Total.
            tableScalarResults.CarrierType = offsetResultsHolder.PowerRefType == OffsetPowerRefType.Adjacent ? CarrierType.Carrier : CarrierType.Total;
            // The filter match ignores case: "on" or "On" gives true, and any other text gives
            // false.
            tableScalarResults.FilterOnOff = offsetResultsHolder.Filter.ToUpper() == "ON";
        }

        /// <summary>
        /// Returns without changing the gate graph when gate view is off, when "GateViewSweepTime"
        /// or "ZeroSpanTrace" is missing, or when the trace length differs from DataAmount. Any
        /// exception is reported through DebugAssert and not rethrown.
        /// </summary>
        protected void UpdateGateTrace_AcprInnerOuterResultView()
        {
            try
            {
                IBooleanParameter displayGateView = DataDictionary.SafeGet<IBooleanParameter>("GateView");
                if (displayGateView.Value)
                {
                    var sweepTime = DataDictionary.SafeGet("GateViewSweepTime") as ITimeParameter;
                    if (sweepTime == null)
                    {
                        return;
                    }

                    var ParamGateTrace = m_data.SafeGet("ZeroSpanTrace") as SAListParameter<float>;
                    if (ParamGateTrace == null)
                    {
                        return;
                    }

                    if (ParamGateTrace.Value.Length != AcprMeasurement.ZeroSpanTrace.DataAmount)
                    {
                        return;    
                    }
                    
                    GateResultControl.m_gateGraph.SweepTime = AcprMeasurement.ZeroSpanTrace.SweepTime;
                    // A single point is placed at the middle of the sweep with zero spacing: a 10
                    // ms sweep puts it at 5 ms. Otherwise points start at GateViewStartTime and
                    // are spaced sweepTime / (N - 1): a 10 ms sweep with 11 points gives 1 ms
                    // steps, ending at start + 10 ms.
                    if (AcprMeasurement.ZeroSpanTrace.DataAmount == 1)
                    {
                        GateResultControl.m_gateGraph.SelectedTraceData.Update(sweepTime.Value / 2, 0.0, ParamGateTrace.Value,
                            AcprMeasurement.ZeroSpanTrace.DataAmount, AcprMeasurement.ZeroSpanTrace.NumberOfValidPoints);
                    }
                    else
                    {
                        GateResultControl.m_gateGraph.SelectedTraceData.Update( m_data.SafeGet<ITimeParameter>("GateViewStartTime").Value,
                            sweepTime.Value / (AcprMeasurement.ZeroSpanTrace.DataAmount - 1), ParamGateTrace.Value,
                            AcprMeasurement.ZeroSpanTrace.DataAmount, AcprMeasurement.ZeroSpanTrace.NumberOfValidPoints);
                    }

                    // update sync/unseen trace, only if chosen by SCPI
                    if (AcprMeasurement.ZeroSpanTrace.EnableUnseenTrace)
                    {
                        var paramSyncTrace = m_data.SafeGet("ZeroSpanSyncTrace") as SAListParameter<float>;
                        if (paramSyncTrace == null)
                        {
                            GateResultControl.m_gateGraph.Traces[1].On = false;
                        }
                        else
                        {

                            GateResultControl.m_gateGraph.Traces[1].On = true;
                            if (AcprMeasurement.ZeroSpanTrace.DataAmount == 1)
                            {
                                GateResultControl.m_gateGraph.Traces[1].Update(sweepTime.Value / 2, 0.0, paramSyncTrace.Value,
                                    AcprMeasurement.ZeroSpanTrace.DataAmount, AcprMeasurement.ZeroSpanTrace.DataAmount);
                            }
                            else
                            {
                                GateResultControl.m_gateGraph.Traces[1].Update(m_data.SafeGet<ITimeParameter>("GateViewStartTime").Value,
                                    sweepTime.Value / (AcprMeasurement.ZeroSpanTrace.DataAmount - 1), paramSyncTrace.Value,
                                    AcprMeasurement.ZeroSpanTrace.DataAmount, AcprMeasurement.ZeroSpanTrace.DataAmount);
                            }
                        }
                    }
                    else
                    {
                        GateResultControl.m_gateGraph.Traces[1].On = false;
                    }
                }
            }
            catch (Exception e)
            {
                AssertUtil.DebugAssert("AcprMeasurementView.UpdateGateTrace() 0: ",
                    false, "Couldn't update gate traces.", e.Message);
            }
        }        

        //updates the graph traces, gate traces and graph result window
        public void UpdateTrace()
        {

            // Fills the gate traces the same way as UpdateGateTrace_AcprInnerOuterResultView,
            // except that the time axis starts at 0.0 instead of GateViewStartTime.
            if (GateView.Value)
            {
                try
                {
                    var displayGateView = m_acprMeasurement.DataDictionary.SafeGet<IBooleanParameter>("GateView");
                    if (displayGateView.Value)
                    {
                        var sweepTime = m_acprMeasurement.DataDictionary.SafeGet("GateViewSweepTime") as ITimeParameter;
                        if (sweepTime == null)
                        {
                            // Every early exit jumps to RefreshViews, so the graph result and
                            // OnRefresh still run.
                            goto RefreshViews;
                        }

                        var ParamGateTrace = m_acprMeasurement.DataDictionary.SafeGet("ZeroSpanTrace") as SAListParameter<float>;
                        if (ParamGateTrace == null)
                        {
                            goto RefreshViews;
                        }

                        if (ParamGateTrace.Value.Length != m_acprMeasurement.ZeroSpanTrace.DataAmount)
                        {
                            goto RefreshViews;
                        }
                        
                        GateResultControl.m_gateGraph.SweepTime = m_acprMeasurement.ZeroSpanTrace.SweepTime;
                        if (m_acprMeasurement.ZeroSpanTrace.DataAmount == 1)
                        {
                            GateResultControl.m_gateGraph.SelectedTraceData.Update(sweepTime.Value / 2, 0.0, ParamGateTrace.Value,
                                                                                   m_acprMeasurement.ZeroSpanTrace.DataAmount,
                                                                                   m_acprMeasurement.ZeroSpanTrace.NumberOfValidPoints);
                        }
                        else
                        {
                            // 10 ms sweep with 11 points: x = 0, 1 ms, ..., 10 ms.
                            GateResultControl.m_gateGraph.SelectedTraceData.Update(0.0, sweepTime.Value/(m_acprMeasurement.ZeroSpanTrace.DataAmount-1),
                                                                                   ParamGateTrace.Value,
                                                                                   m_acprMeasurement.ZeroSpanTrace.DataAmount,
                                                                                   m_acprMeasurement.ZeroSpanTrace.NumberOfValidPoints);
                        }

                        // update sync/unseen trace, only if chosen by SCPI
                        if (m_acprMeasurement.ZeroSpanTrace.EnableUnseenTrace)
                        {
                            var paramSyncTrace = m_acprMeasurement.DataDictionary.SafeGet("ZeroSpanSyncTrace") as SAListParameter<float>;
                            if (paramSyncTrace == null)
                            {
                                GateResultControl.m_gateGraph.Traces[1].On = false;
                            }
                            else
                            {

                                GateResultControl.m_gateGraph.Traces[1].On = true;
                                if (m_acprMeasurement.ZeroSpanTrace.DataAmount == 1)
                                {
                                    GateResultControl.m_gateGraph.Traces[1].Update(sweepTime.Value / 2, 0.0,
                                        paramSyncTrace.Value,
                                        m_acprMeasurement.ZeroSpanTrace.DataAmount,
                                        m_acprMeasurement.ZeroSpanTrace.DataAmount);
                                }
                                else
                                {
                                    GateResultControl.m_gateGraph.Traces[1].Update(0.0,
                                        sweepTime.Value/(m_acprMeasurement.ZeroSpanTrace.DataAmount - 1),
                                        paramSyncTrace.Value,
                                        m_acprMeasurement.ZeroSpanTrace.DataAmount,
                                        m_acprMeasurement.ZeroSpanTrace.DataAmount);
                                }
                            }
                        }
                        else
                        {
                            GateResultControl.m_gateGraph.Traces[1].On = false;
                        }
                    }
                }
                catch (Exception e)
                {
                    // After a reported failure, execution falls through to RefreshViews.
                    AssertUtil.DebugAssert("MsrAcprCarrierInfoView.UpdateTrace",
                        false,
                        "Couldn't update traces.", e.ToString());
                }
            }

            // The gate graph is redrawn even when the trace update above stopped early or failed.
            RefreshViews:
            if (GateView.Value)
            {
                GateResultControl.m_gateGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Partial);
                GateResultControl.m_gateGraph.Invalidate();
            }
            // The graph result control is updated and OnRefresh is called on every call, whether
            // gate view is on or off.
            m_acprGraphResult.UpdateGraphResultControl();
            OnRefresh();
        }
   }
}
