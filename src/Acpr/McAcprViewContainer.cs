/*
 * Hosts the ACPR result view: a graph plus three interchangeable result tables, of which
 * SetActiveView shows one according to the CommonAcprViewSelection and PowerResultSelection
 * parameters. The constructor subscribes to both parameters, so any change re-runs SetActiveView,
 * and UpdateLayout does the same. DrawResults follows the same selection on each redraw; it reads
 * results under the measurement's DisplaySyncRoot lock and clears the IsDataReady and
 * IsEntireDataReady flags once they are shown. Two near-identical routines refill the gate graph's
 * zero-span and unseen traces from data dictionary parameters, and key handlers open soft panels
 * bound to this view or its measurement.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using static Agilent.SA.Graph.AcprInnerOuterResultDisplay;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.SA.Spectrum.Measurements;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.Acpr
{
    /// <summary>
    /// Acpr Measurment MeasurementView class.
	/// </summary>
	public class McAcprViewContainer : AcprViewContainer
	{
        #region Fields

        /// <summary>
        /// Backing field for InnerOuterTableResultControl; null until SetupDisplays runs, which
        /// UpdateResults_AcprInnerOuterResultView checks before doing anything.
        /// </summary>
        private AcprInnerOuterTableResultControl _innerOuterTableResultControl;

        /// <summary>
        /// The table currently placed under the graph. SetActiveView sets it just before SetSize,
        /// so SetSize gives the leftover height to the right control; while it is null SetSize
        /// sizes only the graphs.
        /// </summary>
        private Application.Controls.ResultControl _currentResultTable;

        #endregion

        #region Properties

        public Application.IMeasurement TheMeas
        {
            get;
            set;
        }

        /// <summary>
        /// Soft panel opened by the Frequency key, kept from the constructor argument.
        /// </summary>
        private SoftPanelActivationInfo _freqPanelActiveInfo
        {
            get; 
            set;
        }

        /// <summary>
        /// Gets or sets the table view for inner/outer results.
        /// </summary>
        /// <value>The inner outer table result control.</value>
        protected AcprInnerOuterResultView InnerOuterResultView
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the carrier info table control.
        /// </summary>
        /// <value>The carrier info table.</value>
        public McAcprCarrierInfoResultControl CarrierInfoTable
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the inner outer table result control.
        /// </summary>
        /// <value>The inner outer table result control.</value>
        public AcprInnerOuterTableResultControl InnerOuterTableResultControl
        {
            set { _innerOuterTableResultControl = value; }
            get { return _innerOuterTableResultControl; }
        }

        #endregion		
		
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="McAcprViewContainer"/> class.
		/// </summary>
		/// <param name="theMeas">The Acpr Measurement.</param>
        /// <param name="parentView">The parent view.</param>
		/// <param name="FreqPanelActiveInfo">The Freq Panel Activation Info.</param>
		public McAcprViewContainer(Application.IMeasurement theMeas, Application.Controls.IApplicationView parentView, Application.SoftPanelActivationInfo FreqPanelActiveInfo)
            : base(theMeas, parentView)
		{
            // The frequency panel info is used twice: as the container's default panel and as the
            // target of ProcessFrequencyKey.
            TheMeas = theMeas;
			_freqPanelActiveInfo = FreqPanelActiveInfo;
            DefaultPanel = FreqPanelActiveInfo;
            
            // Set View Event handler for changing the Acpr views upon dividing the result into inner and outer
            EventConnectionManager.Add(m_data.SafeGet<IEnumParameter>("CommonAcprViewSelection"), ViewSelection_ValueChanged);
            // Both parameters are needed because the shown table depends on the pair:
            // PowerResultSelection only matters while CommonAcprViewSelection is AcPerformance.
            EventConnectionManager.Add(m_data.SafeGet<IEnumParameter>("PowerResultSelection"), PowerResultSelectionValueChanged);
		}

		#endregion

		#region Method Overrides
		/// <summary>
		/// Sets up the displays.
		/// </summary>
		protected override void SetupDisplays()
		{
			// Common displays, the graph and the ACPR table come first, then the inner/outer and
			// carrier info tables that SetActiveView can swap in; none of them is placed in a
			// layout here.
			SetupCommonDisplays();
			CreateAcprGraphResult();
			CreateAcprResultTable();

            InnerOuterTableResultControl = new AcprInnerOuterTableResultControl(m_data);
            // Name and ResultName are given the same string.
            InnerOuterTableResultControl.Name = InnerOuterTableResultControl.ResultName = "m_acprInnerOuterTableResult";

            CarrierInfoTable = new McAcprCarrierInfoResultControl(m_data, m_acprMeasurement);
            CarrierInfoTable.Name = CarrierInfoTable.ResultName = "CarrierInfoTable";
		}

		/// <summary>
		/// Creates an Acpr Graph Result Control.
		/// </summary>
		protected override void CreateAcprGraphResult()
		{
            // Replaces the base graph with the multi-carrier version; bar visibility is copied
            // from the BarGraph setting once, when the graph is built.
            m_acprGraphResult = new McAcprGraphResult(m_data, m_acprMeasurement);
            m_acprGraphResult.Name = m_acprGraphResult.ResultName = "m_acprGraphResult";
            m_acprGraphResult.m_acprGraph.Bars.Visible = m_acprMeasurement.BarGraph.Value;

			// Starting axes are fixed: Y from -100 to 0 and X from 0 to 1000.
			m_acprGraphResult.m_acprGraph.SetUpYRange(-100, 0);
			m_acprGraphResult.m_acprGraph.SetUpXRange(0, 1000);

			// Turn off some unwanted displays for this graph
            m_acprGraphResult.m_acprGraph.YCenter.Visible = false;
            m_acprGraphResult.m_acprGraph.RefOffset.Visible = false;
            m_acprGraphResult.m_acprGraph.Annotation.XAxis.FreqOffset.Visible = false;
        }

		/// <summary>
		/// Update Layout Style.
		/// </summary>
        protected override void UpdateLayout()
		{
            // Any layout refresh re-applies the current view selection, which rebuilds the layout
            // and resizes the controls.
            SetActiveView();
		}

		/// <summary>
		/// Processes Trigger Key.
		/// </summary>
        protected override void ProcessTriggerKey()
		{
			// The three flags are passed straight to the trigger panel info constructor.
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] { true, false, true }));
		}

		/// <summary>
		/// Processes Span Key.
		/// </summary>
        protected override void ProcessSpanKey()
		{            
			// The span panel receives this container as well as the measurement.
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(McAcprSpanPanelInfo), new object[] { this, m_acprMeasurement }));
		}

		/// <summary>
		/// Processes Frequency Key.
		/// </summary>
        protected override void ProcessFrequencyKey()
		{
			// Opens the panel info passed to the constructor rather than building a new one.
			PanelBase.SetContext(_freqPanelActiveInfo);
		}

		/// <summary>
		/// Processes Measurement Setup Key.
		/// </summary>
        protected override void ProcessMeasSetupKey()
		{
            // The FDD and TDD containers in LteAdvAcprViewContainer override this to open their
            // own setup panels.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(McMeasSetupPanelInfo), new object[] { m_acprMeasurement }));
		}
		
		/// <summary>
		/// Shows the ACPR view.
		/// </summary>
        protected override void ProcessViewDisplayKey()
		{
            // The view soft panel receives this container.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(McAcprViewSoftPanelInfo), new object[] { this }));
		}

		/// <summary>
		/// Handles the ValueChanged event of the ViewSelection.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="args">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void ViewSelection_ValueChanged(object sender, EventArgs args)
		{
			// Hands SetActiveView to SafeBeginInvoke instead of switching views inside the
			// parameter's change event.
			this.SafeBeginInvoke(SetActiveView);
		}
		
		/// <summary>
		/// Handles PowerResultSelection.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="args">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void PowerResultSelectionValueChanged(object sender, EventArgs args)
		{
			// Same deferred view switch as ViewSelection_ValueChanged.
			this.SafeBeginInvoke(SetActiveView);
		}

		/// <summary>
		/// Shows the selected view.
		/// </summary>
		private void SetActiveView()
        {
			var activemode = m_data.SafeGet<IEnumParameter>("CommonAcprViewSelection");
			// A value matching neither case below leaves the current layout and
			// _currentResultTable untouched.
			var commonAcprSelection = (CommonAcprViewSelection)activemode.Value;

			switch (commonAcprSelection)
			{
				case CommonAcprViewSelection.AcPerformance:
					var tempEnum = DataDictionary.SafeGet<IEnumParameter>("PowerResultSelection");
					var tempAcprView = (McPowerResultsSelection)tempEnum.Value;
					// TotalCarrierPower shows the standard ACPR table, refreshed by the base
					// UpdateResults; any other power result selection shows the inner/outer table.
					if (tempAcprView == McPowerResultsSelection.TotalCarrierPower)
					{
                        // Each call passes a gate layout name, a no-gate layout name and the table
                        // control to place.
                        AddAcprControls("McAcpGateLayout", "McAcpNoGateLayout", m_acprResultControl);
						_currentResultTable = m_acprResultControl;
						// SetSize must follow the _currentResultTable assignment so the newly
						// chosen table gets the remaining height.
						SetSize();
						base.UpdateResults(true);
					}
					else
					{
                        AddAcprControls("McAcpOuterInnerGateLayout", "McAcpOuterInnerNoGateLayout", InnerOuterTableResultControl);
						_currentResultTable = InnerOuterTableResultControl;
						SetSize();
						UpdateResults_AcprInnerOuterResultView(true);
					}
					break;

				case CommonAcprViewSelection.CarrierInfo:
                    AddAcprControls("McAcpCarrierInfoGateLayout", "McAcpCarrierInfoNoGateLayout", CarrierInfoTable);
					_currentResultTable = CarrierInfoTable;
					SetSize();
					// The carrier info view refreshes the gate trace, the table and its power
					// results at once, without waiting for the ready flags.
					UpdateTraceForCarrierInfoView();
					CarrierInfoTable.UpdateTable();
					CarrierInfoTable.UpdatePowerResults();

					break;
			}
		}

        /// <summary>
        /// Sets the size.
        /// </summary>
        protected override void SetSize()
        {
            // Nothing is resized while GateView is null. Example with height 1000 and gate on:
            // gate graph 400, graph (int)(600 * 0.55) = 330, table 1000 - 400 - 330 = 270. With
            // gate off: graph 620, table 380. The int casts truncate, and the table takes whatever
            // height remains.
            if (GateView != null)
            {
                int width = ViewClientSize.Width;
                int height = ViewClientSize.Height;
                if (GateView.Value)
                {
                    // Allocate 40% to gate graph
                    var gateHeight = (int)(height * 0.4);

                    // Allocate 55% of remaining area below gate view to graph
                    var graphHeight = (int)((height - gateHeight) * 0.55);

                    if (m_gateResultControl != null)
                    {
                        m_gateResultControl.DesiredSize = new Size(width, gateHeight);
                    }
                    if (m_acprGraphResult != null)
                    {
                        m_acprGraphResult.DesiredSize = new Size(width, graphHeight);
                    }

                    if (_currentResultTable != null)
                    {
                        // Allocate this height for results panel
                        _currentResultTable.DesiredSize = new Size(width, height - gateHeight - graphHeight);
                    }
                }
                else
                {
                    // Allocate 62% to graph
                    var graphHeight = (int)(height * 0.62);
                    if (m_acprGraphResult != null)
                    {
                        m_acprGraphResult.DesiredSize = new Size(width, graphHeight);
                    }

                    if (_currentResultTable != null)
                    {
                        // Allocate this height for results panel
                        _currentResultTable.DesiredSize = new Size(width, height - graphHeight);
                    }
                }
                // Runs once per call after all DesiredSize values are set, whenever GateView is
                // non-null.
                SizeLayout();
            }
        }

        /// <summary>
        /// Draws the results.
        /// </summary>
        protected override void DrawResults()
        {
            // Reads the same two parameters as SetActiveView, so drawing follows whatever view is
            // selected at draw time.
            var commonView = m_data.SafeGet<IEnumParameter>("CommonAcprViewSelection");
            var commonAcprSelection = (CommonAcprViewSelection)commonView.Value;

            switch (commonAcprSelection)
            {
                case CommonAcprViewSelection.AcPerformance:
                    var tempEnum = DataDictionary.SafeGet<IEnumParameter>("PowerResultSelection");
                    var tempAcprView = (McPowerResultsSelection)tempEnum.Value;

                    if (tempAcprView == McPowerResultsSelection.TotalCarrierPower)
                    {
                        // The total-carrier-power view uses the base drawing path unchanged.
                        base.DrawResults();
                    }
                    else
                    {
                        // Result reading and flag clearing happen inside one lock on
                        // DisplaySyncRoot, the same object the carrier info branch locks.
                        lock (m_acprMeasurement.DisplaySyncRoot)
                        {
                            // The view is called on every draw, with resultsUpdated true only when
                            // either ready flag is set; with false it only refreshes markers.
                            UpdateResults_AcprInnerOuterResultView(m_acprMeasurement.AcpResults.IsDataReady || m_acprMeasurement.AcpResults.IsEntireDataReady);
                            if (m_acprMeasurement.AcpResults.IsDataReady || m_acprMeasurement.AcpResults.IsEntireDataReady)
                            {
                                // Update measurement bar display
                                if (m_acprMeasurement.LimitTest.Value)
                                {
                                    // The measurement bar shows PASS or FAIL only while LimitTest
                                    // is on; otherwise it gets a single space.
                                    if (m_acprMeasurement.LimitTestResult.Value)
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

                                // Clearing both flags means the next DrawResults call treats these
                                // results as already shown and skips the table, trace and bar
                                // updates.
                                m_acprMeasurement.AcpResults.IsDataReady = false;
                                m_acprMeasurement.AcpResults.IsEntireDataReady = false;
                            }
                        }
                    }
                    break;

                case CommonAcprViewSelection.CarrierInfo:
                    lock (m_acprMeasurement.DisplaySyncRoot)
                    {
                        // The table is refreshed on every draw; only the trace, power results and
                        // measurement bar wait for the ready flags.
                        CarrierInfoTable.UpdateTable();

                        //// Because CarrierInfoTable.UpdateTable() doesn't call UpdatMarkers, let me call it here.

                        //// If carrierInfoTable use UpdateResults to update the table, we need to write a FrameWork override 
                        //// of UpdateResults so we can pass resultsUpdated flag, which should determine whether we need to call UpdateMarkers or not.
                        //// For instance, if data iteration is changed from table to graph, we need to update markers regardless of resultsUpdated flag.
                        UpdateMarkers();

                        // update table and trace when results are updated
                        if (m_acprMeasurement.AcpResults.IsDataReady || m_acprMeasurement.AcpResults.IsEntireDataReady)
                        {
                            UpdateTraceForCarrierInfoView();

                            CarrierInfoTable.UpdatePowerResults();

                            // Update measurement bar display
                            if (m_acprMeasurement.LimitTest.Value)
                            {
                                if (m_acprMeasurement.LimitTestResult.Value)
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

                            // As in the inner/outer branch, both flags are cleared once the
                            // results are shown.
                            m_acprMeasurement.AcpResults.IsDataReady = false;
                            m_acprMeasurement.AcpResults.IsEntireDataReady = false;
                        }
                    }

                    break;
            }
        }

        protected override void HookViewTraceRefreshEvent()
        {
            // Only forwards to the base implementation.
            base.HookViewTraceRefreshEvent();
        }

		/// <summary>
		/// Refills the gate graph's traces for the carrier info view, then repaints. Both the
		/// container's GateView and the data dictionary's GateView parameter must be true. A
		/// missing sweep-time or trace parameter, or a trace whose length differs from
		/// ZeroSpanTrace.DataAmount, jumps to RefreshTrace. That skips the rest of the update but
		/// not the repaint, the graph update or base.OnRefresh at the end.
		/// </summary>
		public void UpdateTraceForCarrierInfoView()
        {
			if (GateView.Value)
			{
				try
				{
					var gateView = m_acprMeasurement.DataDictionary.SafeGet<IBooleanParameter>("GateView");
					if (gateView.Value)
					{
						var gateViewSweepTime = m_acprMeasurement.DataDictionary.SafeGet("GateViewSweepTime") as ITimeParameter;
						if (gateViewSweepTime == null)
						{
							goto RefreshTrace;
						}
						var traceParam = m_acprMeasurement.DataDictionary.SafeGet("ZeroSpanTrace") as SAListParameter<float>;
						if (traceParam == null)
						{
							goto RefreshTrace;
						}

						if (traceParam.Value.Length != m_acprMeasurement.ZeroSpanTrace.DataAmount)
						{
							goto RefreshTrace;
						}

						this.GateResultControl.m_gateGraph.SweepTime = m_acprMeasurement.ZeroSpanTrace.SweepTime;

						// Zero Span Result
						if (m_acprMeasurement.ZeroSpanTrace.DataAmount == 1)
						{
							// With a single point the spacing formula would divide by zero, so the
							// point is placed at half the sweep time with zero spacing.
							this.GateResultControl.m_gateGraph.SelectedTraceData.Update(gateViewSweepTime.Value / 2, 0, traceParam.Value, m_acprMeasurement.ZeroSpanTrace.DataAmount, m_acprMeasurement.ZeroSpanTrace.NumberOfValidPoints);
						}
						else
						{
							// Points start at GateViewStartTime and are spaced so the first and
							// last span the sweep time: for example, 10 ms over 1001 points gives
							// a 10 µs step.
							this.GateResultControl.m_gateGraph.SelectedTraceData.Update(m_acprMeasurement.DataDictionary.SafeGet<ITimeParameter>("GateViewStartTime").Value, gateViewSweepTime.Value / (m_acprMeasurement.ZeroSpanTrace.DataAmount - 1), traceParam.Value, m_acprMeasurement.ZeroSpanTrace.DataAmount, m_acprMeasurement.ZeroSpanTrace.NumberOfValidPoints);
						}

						// Zero Span Unseen Trace
						if (m_acprMeasurement.ZeroSpanTrace.EnableUnseenTrace)
						{
							// Traces[1] is switched off when the unseen trace is disabled or when
							// ZeroSpanSyncTrace is missing or not a float list.
							var traceSyncParam = m_acprMeasurement.DataDictionary.SafeGet("ZeroSpanSyncTrace") as SAListParameter<float>;
							if (traceSyncParam == null)
							{
								this.GateResultControl.m_gateGraph.Traces[1].On = false;
							}
							else
							{
								this.GateResultControl.m_gateGraph.Traces[1].On = true;

								if (m_acprMeasurement.ZeroSpanTrace.DataAmount == 1)
								{
									// Unlike the main trace, this trace passes DataAmount for both
									// point counts instead of NumberOfValidPoints.
									this.GateResultControl.m_gateGraph.Traces[1].Update(gateViewSweepTime.Value / 2, 0, traceSyncParam.Value, m_acprMeasurement.ZeroSpanTrace.DataAmount, m_acprMeasurement.ZeroSpanTrace.DataAmount);
								}
								else
								{
                                    // For unseen trace we need to keep the timings the same, start time included
                                    this.GateResultControl.m_gateGraph.Traces[1].Update(m_acprMeasurement.DataDictionary.SafeGet<ITimeParameter>("GateViewStartTime").Value, gateViewSweepTime.Value / (m_acprMeasurement.ZeroSpanTrace.DataAmount - 1), traceSyncParam.Value, m_acprMeasurement.ZeroSpanTrace.DataAmount, m_acprMeasurement.ZeroSpanTrace.DataAmount);
								}
							}
						}
						else
						{
							this.GateResultControl.m_gateGraph.Traces[1].On = false;
						}
					}
				}
				catch (Exception e)
				{
					// Any exception from the update is reported through DebugAssert and swallowed,
					// after which control falls through to RefreshTrace.
					AssertUtil.DebugAssert("McAcprCarrierInfoView.UpdateTrace", false, "Couldn't update traces.", e.ToString(), null);
				}
			}

			// GateView is read again outside the try block so the gate graph is repaint-requested
			// even when the update above stopped early.
			RefreshTrace:
			if (GateView.Value)
			{
				this.GateResultControl.m_gateGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)DrawEngine.RefreshType.ImmediateTrace);
				this.GateResultControl.m_gateGraph.Invalidate(false);
			}

            // This update and base.OnRefresh run whatever the gate state.
            GraphResultWindow.UpdateGraphResultControl();

            base.OnRefresh();
		}
		
        public void ReleaseResouces()
        {
            // After disposal this does nothing; otherwise it releases the resources held by the
            // graph's traces.
            if (m_isDisposed)
                return;

            GraphResultWindow.m_acprGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Fills the inner/outer table from the measurement's AcpResults, returning at once if the
        /// table control has not been created. With resultsUpdated false only markers are
        /// refreshed. With true, the gate trace and graph are updated first, then the table is
        /// filled and the gate graph repainted.
        /// </summary>
        public virtual void UpdateResults_AcprInnerOuterResultView(bool resultsUpdated)
        {
            if (InnerOuterTableResultControl == null)
                return;

            if (resultsUpdated)
            {
                this.UpdateGateTrace_AcprInnerOuterResultView();
                this.GraphResultWindow.UpdateGraphResultControl();

                IAcpResultsHolder acpResults = this.AcprMeasurement.AcpResults;
                if (acpResults != null)
                {
                    string totalCarrierPower;
                    string refLevel;

                    if (m_data.Contains("Y Axis Unit"))
                    {

                        // Total carrier power
                        ParameterForUnitConversion.Value = acpResults.TotalCarrierPower;
                        totalCarrierPower = ParameterForUnitConversion.FormattedValue + "/";

                        // Ref Level
                        ParameterForUnitConversion.Value = acpResults.PsdReference;
                        refLevel = ParameterForUnitConversion.FormattedValue;
                    }
                    else
                    {
                        totalCarrierPower = acpResults.TotalCarrierPower.ToFourDigitsStringWithNanHandling() + " dBm/";
                        refLevel = acpResults.PsdReference.ToFourDigitsStringWithNanHandling() + " dBm";
                    }

                    // PSD mode is read from AcpMeasurementType; it selects the display's PSD unit
                    // label and is also passed into every row.
                    var isPsd = (MeasurementType)DataDictionary.SafeGet<IEnumParameter>("AcpMeasurementType").Value == MeasurementType.Psd;

                    // Outer offsets are added before inner ones, so rows keep that order; 6 is
                    // only the starting capacity.
                    var scalarResultsList = new System.Collections.Generic.List<ScalarResults>(6);

                    var outerLowerResults = acpResults.OffsetResults;
                    SetOffsetsResults(scalarResultsList, outerLowerResults, isPsd, OuterInner.OUTER);

                    var innerLowerResults = acpResults.InnerOffsetResults;
                    SetOffsetsResults(scalarResultsList, innerLowerResults, isPsd, OuterInner.INNER);

                    AcprInnerOuterResultDisplay resultDisplay = InnerOuterTableResultControl.InnerOuterResultDisplay;

                    //Set result metadata
                    resultDisplay.PsdType = CalcPsdType(isPsd);

                    //Set results
                    resultDisplay.AddScalarResults(scalarResultsList);
                    // Total carrier power is passed as a raw dBm number, while its bandwidth is
                    // formatted as text.
                    resultDisplay.TotalCarrierPowerDBm = acpResults.TotalCarrierPower;
                    resultDisplay.TotalCarrierPowerBW = acpResults.TotalCarrierWidth.ToFrequencyFourDigitsString(true);
                }

                // The gate graph is repainted only when GateView is on.
                if (GateView.Value)
                {
                    this.GateResultControl.m_gateGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)DrawEngine.RefreshType.ImmediateTrace);
                    this.GateResultControl.m_gateGraph.Invalidate(false);
                }
            }

            // Markers are refreshed on every call, whether or not results changed.
            UpdateMarkers();
        }

	    /// <summary>
	    /// Maps PSD mode to the display's unit label: NA when not in PSD mode, DBM_PER_HZ for
	    /// DbmPerHertz, and DBM_PER_MHZ for any other PSD unit.
	    /// </summary>
	    private AcprInnerOuterResultDisplay.PsdRefType CalcPsdType(bool isPsd)
	    {
	        var psdType = PsdRefType.NA;

	        if (isPsd)
	        {
                var outputType = (PowerSpectralDensityUnit)DataDictionary.SafeGet<IEnumParameter>("PSD Unit").Value;
	            if (outputType == PowerSpectralDensityUnit.DbmPerHertz)
	            {
	                psdType = PsdRefType.DBM_PER_HZ;
	            }
	            else
	            {
	                psdType = PsdRefType.DBM_PER_MHZ;
	            }
	        }
            
	        return psdType;
	    }

        /// <summary>
        /// Adds one row per offset holder in array order, each tagged with outerInner; a null array
        /// adds no rows.
        /// </summary>
        private static void SetOffsetsResults(System.Collections.Generic.List<ScalarResults> results, IOffsetResultsHolder[] offsetResults, bool isPsd, OuterInner outerInner)
	    {
	        if (offsetResults != null)
	        {
	            foreach (var offsetResult in offsetResults)
	            {
	                var tableScalarResults = new ScalarResults();

	                SetOffsetResults(offsetResult, tableScalarResults, outerInner, isPsd);

	                results.Add(tableScalarResults);
	            }

	        }
	    }

        private static void SetOffsetResults(IOffsetResultsHolder offsetResultsHolder, ScalarResults tableScalarResults, OuterInner outerInner, bool isPsd)
	    {
	        
            // Copies one offset's lower and upper values into a table row, with absolute PSD in
            // both per-Hz and per-MHz forms.
            tableScalarResults.OuterInner = outerInner;
            tableScalarResults.OffsetName = EnumUtils.GetGuiName(offsetResultsHolder.Offset);
            tableScalarResults.OffsetFreq = offsetResultsHolder.OffsetFrequency.ToFrequencyFourDigitsString(true);
            tableScalarResults.IntegBW = offsetResultsHolder.IntegBw.ToFrequencyFourDigitsString(true);

            tableScalarResults.LowerRelPowerInDBc = offsetResultsHolder.LowerDBc;
            tableScalarResults.LowerAbsPowerInDBm = offsetResultsHolder.LowerDBm;
            tableScalarResults.LowerRelPsdInDB = offsetResultsHolder.LowerRelPsdInDB;            
            tableScalarResults.LowerAbsPsdInDBmPerHz = offsetResultsHolder.LowerPsdInDBmPerHz;
            tableScalarResults.LowerAbsPsdInDBmPerMHz = offsetResultsHolder.LowerPsdInDBmPerMHz;
            
            // Reference carrier indices are copied to new arrays with LINQ ToArray.
            tableScalarResults.LowerRefCarrIndex = offsetResultsHolder.LowerReferenceCarrierIndices.ToArray();

            tableScalarResults.LowerAcpPassFail = offsetResultsHolder.LowerTestPass;
            tableScalarResults.LowerRefCarrAbsPowerInDBm = offsetResultsHolder.LowerRefPowerDBm;
            tableScalarResults.LowerRefCarrAbsPsdInDBmPerHz = offsetResultsHolder.LowerRefPsdDBmPerHz;
            tableScalarResults.LowerRefCarrAbsPsdInDBmPerMHz = offsetResultsHolder.LowerRefPsdDBmPerMHz;
            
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
            
            // Only OffsetPowerRefType.Carrier maps to STANDARD; every other reference type becomes
            // CUSTOM.
            tableScalarResults.CarrierType = offsetResultsHolder.PowerRefType == OffsetPowerRefType.Carrier ? CarrierType.STANDARD : CarrierType.CUSTOM;            
            // Because the text is upper-cased first, "on", "On" and "ON" all set the filter flag;
            // any other text clears it.
            tableScalarResults.FilterOnOff = offsetResultsHolder.Filter.ToUpper() == "ON";
	    }

		/// <summary>
        /// Updates gate trace for inner outer.
		/// </summary>
        protected void UpdateGateTrace_AcprInnerOuterResultView()
        {
            // Does the same zero-span and unseen trace refill as UpdateTraceForCarrierInfoView,
            // with three differences. It simply returns on a missing parameter or a length
            // mismatch, it reads the trace parameters from m_data, and it does no repainting;
            // UpdateResults_AcprInnerOuterResultView repaints afterwards.
            try
            {
                var gateView = DataDictionary.SafeGet<IBooleanParameter>("GateView");
                if (gateView.Value)
                {
                    var gateViewSweepTime = DataDictionary.SafeGet("GateViewSweepTime") as ITimeParameter;
                    if (gateViewSweepTime == null)
                    {                        
                        return;
                    }
                    var traceParam = m_data.SafeGet("ZeroSpanTrace") as SAListParameter<float>;
                    if (traceParam == null)
                    {
                        return;
                    }

                    if (traceParam.Value.Length != AcprMeasurement.ZeroSpanTrace.DataAmount)
                    {
                        return;
                    }

                    this.GateResultControl.m_gateGraph.SweepTime = AcprMeasurement.ZeroSpanTrace.SweepTime;

                    // Zero Span Result
                    if (AcprMeasurement.ZeroSpanTrace.DataAmount == 1)
                    {
                        this.GateResultControl.m_gateGraph.SelectedTraceData.Update(gateViewSweepTime.Value / 2, 0, traceParam.Value, AcprMeasurement.ZeroSpanTrace.DataAmount, AcprMeasurement.ZeroSpanTrace.NumberOfValidPoints);
                    }
                    else
                    {
                        // Same spacing rule as the carrier info view: sweep time divided by
                        // DataAmount - 1, starting from GateViewStartTime.
                        this.GateResultControl.m_gateGraph.SelectedTraceData.Update(m_data.SafeGet<ITimeParameter>("GateViewStartTime").Value, gateViewSweepTime.Value / (AcprMeasurement.ZeroSpanTrace.DataAmount - 1), traceParam.Value, AcprMeasurement.ZeroSpanTrace.DataAmount, AcprMeasurement.ZeroSpanTrace.NumberOfValidPoints);
                    }

                    // Zero Span Unseen Trace
                    if (AcprMeasurement.ZeroSpanTrace.EnableUnseenTrace)
                    {
                        var traceSyncParam = m_data.SafeGet("ZeroSpanSyncTrace") as SAListParameter<float>;
                        if (traceSyncParam == null)
                        {
                            this.GateResultControl.m_gateGraph.Traces[1].On = false;
                        }
                        else
                        {
                            this.GateResultControl.m_gateGraph.Traces[1].On = true;

                            if (AcprMeasurement.ZeroSpanTrace.DataAmount == 1)
                            {
                                this.GateResultControl.m_gateGraph.Traces[1].Update(gateViewSweepTime.Value / 2, 0, traceSyncParam.Value, AcprMeasurement.ZeroSpanTrace.DataAmount, AcprMeasurement.ZeroSpanTrace.DataAmount);
                            }
                            else
                            {
                                this.GateResultControl.m_gateGraph.Traces[1].Update(m_data.SafeGet<ITimeParameter>("GateViewStartTime").Value, gateViewSweepTime.Value / (AcprMeasurement.ZeroSpanTrace.DataAmount - 1), traceSyncParam.Value, AcprMeasurement.ZeroSpanTrace.DataAmount, AcprMeasurement.ZeroSpanTrace.DataAmount);
                            }
                        }
                    }
                    else
                    {
                        // Traces[1] stays off whenever the unseen trace is disabled.
                        this.GateResultControl.m_gateGraph.Traces[1].On = false;
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are reported with the exception message only and swallowed.
                AssertUtil.DebugAssert("AcprMeasurementView.UpdateGateTrace() 0: ", false, "Couldn't update gate traces.", e.Message, null);
            }
        }

        #endregion	

        }
}
