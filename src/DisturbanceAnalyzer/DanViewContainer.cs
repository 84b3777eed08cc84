/*
 * Hosts the disturbance-analyzer measurement's screen: a result view (graph or analysis result), a
 * setup-table view, a result-setup view and the measurement bar. The constructor reads shared
 * parameters from the measurement's data dictionary, subscribes to their value changes, builds the
 * views and makes the result view active. On each refresh, DrawResults updates the result controls
 * and may run click analysis once. It then sets the pass/fail cell, copies marker state onto the
 * graph and raises TraceRefreshed. Front-panel key overrides open soft panels, and the two setup
 * views share previousView so the view shown before them can be restored when an unrelated panel
 * is created.
 */
namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Agilent.SA.Utils;
	using Agilent.SA.Types;
	using Agilent.SA.InstInterfaces;
	using Keysight.SA.Data;
	using Agilent.SA.Application;
	using Agilent.SA.Application.Actions;
	using Agilent.SA.Application.Controls;
	using Agilent.SA.Application.Commands;
	using Agilent.SA.Measurements;
	using Agilent.SA.Graph.DrawEngine;
	using Agilent.SA.Analysis;

	[DesignerCategory("")]
	public partial class DanViewContainer : MeasurementViewContainer
	{
		/// <summary>
		/// Measurement this container draws; marker, click-analysis and settling state are all read
		/// from or written to it.
		/// </summary>
		private DanMeasurement m_danMeas;
		private IDataDictionary m_data;
		private DanMeasBar m_measBar;
		private DanResultView m_danResultView;
		private DanTerminationProvider m_yUnitTermProvider;
		private IBooleanParameter m_isPausing;
		private IBooleanParameter m_showAnalysisGraph;

		private IBooleanParameter m_isStart;
		private IBooleanParameter m_displaySetupTable;
		/// <summary>
		/// View to return to when the setup table or result setup view closes; it is stored just
		/// before either of those views is activated.
		/// </summary>
		private ResultsView previousView;
		private MeasSetupView m_measSetupView;
		private IEnumParameter m_view;
		private MeasResultSetupView m_measResultSetupView;
		private DanMarkerUIHandler _markerUiHandler;
	    /// <summary>
	    /// Raised at the end of every DrawResults, after markers have been synced onto the graph.
	    /// </summary>
	    public event EventHandler TraceRefreshed;

		public DanViewContainer(IMeasurement theMeas, IApplicationView parentView)
			: base(theMeas, parentView)
		{
			// The data dictionary is taken from the measurement through its IDataContainer
			// interface, so the parameters below are the measurement's own.
			m_danMeas = theMeas as DanMeasurement;
			IDataContainer danCon = m_danMeas as IDataContainer;
			m_data = danCon.DataDictionary;
			m_isPausing = m_data["m_isPausing"] as IBooleanParameter;

			m_showAnalysisGraph = m_data[NameStrings.ShowAnalysisGraph] as IBooleanParameter; 

			m_isStart = m_data[NameStrings.m_isStart] as IBooleanParameter;
			// Handlers are registered through EventConnectionManager, which is also handed to the
			// measurement bar and result view below.
			EventConnectionManager.Add(m_isStart, IsStart_ValueChanged);

			// add the View Display event connection and call event to draw Analysis Result View after active
			m_view = m_data[NameStrings.View] as IEnumParameter;
			EventConnectionManager.Add(m_view, ViewDisplay_ValueChanged);

			m_displaySetupTable = m_data[NameStrings.DisplaySetupTable] as IBooleanParameter;
			EventConnectionManager.Add(m_displaySetupTable, DisplaySetupTable_ValueChanged);

			InitializeComponent();
			SetHelpID();

			// The bar is docked to the top and becomes the base class's MeasurementBar, so
			// DrawResults can refresh it and set its CellAB text.
			m_measBar = new DanMeasBar(theMeas, false, false, false, false);

			MeasurementBar = m_measBar;
			m_measBar.Dock = DockStyle.Top;
			Controls.Add(m_measBar);
				
			UpdateAssociations();

			m_measBar.InitializeValueChangedEvents(EventConnectionManager);

			Interval = 100;   //0.1 sec

			// Three views are added; the result view is made active and default below, while the
			// two setup views are shown only on demand.
			m_danResultView = new DanResultView(theMeas, EventConnectionManager);
			m_danResultView.ViewName = "DanResultView";
			AddView(m_danResultView);
			
			m_measSetupView = new MeasSetupView(_dataDictionary, this, m_danMeas);
			m_measSetupView.ViewName = "MeasSetupView";
			AddView(m_measSetupView);

			m_measResultSetupView = new MeasResultSetupView(_dataDictionary, this, m_danMeas);
			m_measResultSetupView.ViewName = "MeasResultSetupView";
			AddView(m_measResultSetupView);

			// The termination provider is built from the same data dictionary and becomes the
			// container's TerminationProvider.
			m_yUnitTermProvider = new DanTerminationProvider(m_data);
			TerminationProvider = m_yUnitTermProvider;

			// The default soft panel is the measurement setup panel, built with the measurement
			// and this container as arguments.
			DefaultPanel = new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), new object[] { m_danMeas, this });

			ActiveView(m_danResultView);

			DefaultView = m_danResultView;

			// Created last, after the result view exists; UpdateMarkers asks it for the marker Y
			// text.
			_markerUiHandler = new DanMarkerUIHandler(this, DataDictionary);
		}

		public DanResultView DanResultView
		{
			get
			{
				return m_danResultView;
			}
		}

		private void SetHelpID()
		{
		}

		/// <summary>
		/// Opens a soft panel of the given type, always passing the measurement and this container
		/// as its construction arguments.
		/// </summary>
		private void SetContext(Type type)
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(type, new object[] { m_danMeas, this}));
		}

		/// <summary>
		/// Called from DrawResults so that markers follow the newly drawn trace.
		/// </summary>
		private void Graph_TraceRefreshed()
		{
			UpdateMarkers();
		}

		/// <summary>
		/// Copies each of the MARKER_NUM markers from the measurement's marker handler onto the
		/// graph, then fills in the marker result readout for the selected marker.
		/// </summary>
		private void UpdateMarkers()
		{
			for (int i = 0; i < DanMeasurement.MARKER_NUM; i++)
			{
				if (m_danMeas.MarkerDataHandler.GetMarkerState(i))
				{
					// Delta markers skip the Y value sync; the other types resync their Y value
					// before being drawn.
					if (m_danMeas.MarkerDataHandler.GetMarkerType(i) != MarkerDepInfos.MarkerType.delta)
					{
						m_danMeas.MarkerDataHandler.SyncYSCPIandValue(i);
					}

					switch (m_danMeas.MarkerDataHandler.GetMarkerType(i))
					{
						case MarkerDepInfos.MarkerType.normal:
							m_danResultView.DanGraph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Normal;
							break;
						case MarkerDepInfos.MarkerType.deltaTrace:
							m_danResultView.DanGraph.Markers[i].RefNumber = m_danMeas.MarkerDataHandler.GetMarkerReference(i);
							m_danResultView.DanGraph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Delta;
							break;
                        // A marker of type delta is drawn as inactive on this graph, while
                        // deltaTrace is drawn in delta mode against its reference marker.
                        case MarkerDepInfos.MarkerType.delta:
							m_danResultView.DanGraph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Inactive;
							break;
					}
					m_danResultView.DanGraph.Markers[i].X = m_danMeas.MarkerDataHandler.GetMarkerAbsXPosition(i);
				    m_danResultView.DanGraph.Markers[i].Y = m_danMeas.MarkerDataHandler.GetMarkerAbsYPosition(i);
                    // The marker trace number from the handler is used directly as an index into
                    // the graph's Traces.
                    m_danResultView.DanGraph.Markers[i].TraceData = m_danResultView.DanGraph.Traces[m_danMeas.MarkerDataHandler.GetMarkerTrace(i)];
				}
				else
				{
					m_danResultView.DanGraph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Inactive;
				}
			}

            //WPF Scan Part : don't display marker in DAN window.
		    var isAnnotOn = m_data.SafeGet<IBooleanParameter>(NameStrings.ScreenAnnotState);
            // When screen annotation is off, every marker is forced inactive after the loop, which
            // overrides the modes set above.
            if (isAnnotOn.Value == false)
                for (int i = 0; i < DanMeasurement.MARKER_NUM; i++)
                    m_danResultView.DanGraph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Inactive;

			// EndInput is called only when no input is in progress.
			if (!ActiveFunction.InputInProgress())
			{
				ActiveFunction.EndInput();
			}

			// The selected marker number is 1-based, so the lookups below subtract 1; selected
			// marker 1 reads index 0.
			m_danResultView.DanGraph.SelectedMarker = m_danMeas.MarkerDataHandler.GetSelectedMarker(); 

            //WPF Scan Part : don't display marker in DAN window.
			if (m_danMeas.MarkerDataHandler.IsAnyMarkerOn && isAnnotOn.Value)
			{
				string markerYText = _markerUiHandler.GetMarkerAbsYValue();
				IMarkerYParameterArray temp = DataDictionary["MarkerY"] as IMarkerYParameterArray;
				if (temp != null)
                {		
				    // Only normal and deltaTrace types fill the readout; for a delta marker the
				    // readout is left as it was.
				    switch(m_danMeas.MarkerDataHandler.GetMarkerType(m_danResultView.DanGraph.SelectedMarker - 1))
					{
						case MarkerDepInfos.MarkerType.normal:
							m_danResultView.DanGraph.MarkerResults.IsDelta = false;
							m_danResultView.DanGraph.MarkerResults.Result.UseExternalFormat = true;
							// The string is cleared before markerYText is appended, so the readout
							// ends up as exactly markerYText.
							m_danResultView.DanGraph.MarkerResults.Result.FormatedString = "";
			
							m_danResultView.DanGraph.MarkerResults.Result.FormatedString += markerYText;
							break;
						case MarkerDepInfos.MarkerType.deltaTrace:
							// Delta-trace readouts use the numeric MarkerY value with the graph's
							// own formatting instead of the external string.
							m_danResultView.DanGraph.MarkerResults.Result.Value = temp[m_danResultView.DanGraph.SelectedMarker - 1].Value;
							m_danResultView.DanGraph.MarkerResults.Result.UseExternalFormat = false;
							m_danResultView.DanGraph.MarkerResults.IsDelta = true;
							break;
					}
                }
			}
            // One repaint after all marker fields are set.
            m_danResultView.DanGraph.Invalidate(false);
		}

		/// <summary>
		/// Maps the click test result onto the measurement bar cell: 0 leaves it empty, 1 shows
		/// PASS, and any other value, such as 2 or -1, shows FAIL.
		/// </summary>
		private void UpdateClickTestResult ()
		{
			if (m_danMeas.DanClickAnalysis.ClickTestResult == 0)
			{
				m_measBar.CellAB = "";
			}
			else if (m_danMeas.DanClickAnalysis.ClickTestResult == 1)
			{
				m_measBar.CellAB = "PASS";
			}
			else
			{
				m_measBar.CellAB = "FAIL";
			}
		}

		/// <summary>
		/// Sizes the analysis result control. With the measurement bar visible its height equals
		/// the result control's height. Without the bar it is 45 taller, so a result control of 300
		/// gives 345. Its width always follows the list table control.
		/// </summary>
		private void UpdateAnalysisResultControlSize ()
		{
			// adjust the width and height of DanAnlaysisResult
			if (m_data.SafeGet<IBooleanParameter>(NameStrings.MeasBarVisible).Value)
			{
                m_danResultView.DanAnalysisResultControl.DanAnlysisResult.Height = m_danResultView.DanResultControl.Height;
			}
			else
			{
                m_danResultView.DanAnalysisResultControl.DanAnlysisResult.Height = m_danResultView.DanResultControl.Height + 45;
			}
            m_danResultView.DanAnalysisResultControl.DanAnlysisResult.Width = m_danResultView.DistListTableControl.Width;
		}

		/// <summary>
		/// Knob rotation on the center frequency clears the EMI initial settling mode and flags the
		/// change as knob-initiated before the base class applies the rotation.
		/// </summary>
		public override void DoRpg(int rpgCount)
		{	
			if (ActiveFunction == null)
				return;

			if (ActiveFunction.SelectedObject != null)
				if (ActiveFunction.ParameterVisible == true)
					if (((ISetting)ActiveFunction.SelectedObject).Key == NameStrings.Description.CenterFrequencyUI)
					{
						m_danMeas.EMIDetInitialSettlingMode = false; 
						m_danMeas.IsRPGInitiated = true;
						// The physical center frequency is marked as out of step only when it
						// differs from the parameter's current value.
						if (m_danMeas.PhysicsCF != (double)((Keysight.SA.Data.IDataObject)ActiveFunction.SelectedObject).Value)
							m_danMeas.IsPhysicsCFMatchUI = false;
					}
			base.DoRpg(rpgCount);
		}

		#region Function Panel Key Processing
		/// <summary>
		/// The frequency panel gets the measurement and two false flags instead of this container.
		/// </summary>
		protected override void ProcessFrequencyKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo), new object[]{m_danMeas, false, false}));
		}

		protected override void ProcessSpanKey()
		{
			SetContext(typeof(XScalePanelInfo));
		}

		protected override void ProcessInputOutputKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DanIOPanelInfo), new object[] {this, KeyState.NotUsed, KeyState.NormalVisible, KeyState.NormalVisible}));
		}

		/// <summary>
		/// The base handling runs first, then the peak search panel opens and a peak search runs
		/// for the selected marker.
		/// </summary>
		protected override void ProcessPeakSearchKey()
		{
			base.ProcessPeakSearchKey();
			SetContext(typeof(PeakSearchPanelInfo));
			m_danMeas.PeakSearchStateFactory.DoPeak(m_danMeas.MarkerDataHandler.GetSelectedMarker());
		}

		protected override void ProcessAmplitudeKey()
		{
            base.ProcessAmplitudeKey();
			SetContext(typeof(AmplitudePanelInfo));
		}

		/// <summary>
		/// Up and Down act only when a visible parameter is selected. For the selected-disturbance
		/// parameter the directions are swapped, so Up runs the base Down handling and returns.
		/// </summary>
		protected override void ProcessUpKey()
		{
			if (ActiveFunction == null)
				return;

			if ((ActiveFunction.SelectedObject != null) && (ActiveFunction.ParameterVisible == true))
			{
				if (((ISetting)ActiveFunction.SelectedObject).Key == NameStrings.Description.CenterFrequencyUI)
					m_danMeas.EMIDetInitialSettlingMode = false; 

				m_danResultView.DanResultControl.DanGraph.EnableScrollBar(false);

				if (((ISetting)ActiveFunction.SelectedObject).Key == NameStrings.SelectedDist)
				{
					base.ProcessDownKey();
					return;
				}

				base.ProcessUpKey();
			}
		}

		protected override void ProcessDownKey()
		{
			if (ActiveFunction == null)
				return;

			if ((ActiveFunction.SelectedObject != null) && (ActiveFunction.ParameterVisible == true))
			{
				if (((ISetting)ActiveFunction.SelectedObject).Key == NameStrings.Description.CenterFrequencyUI)
					m_danMeas.EMIDetInitialSettlingMode = false; 

				m_danResultView.DanResultControl.DanGraph.EnableScrollBar(false);

				if (((ISetting)ActiveFunction.SelectedObject).Key == NameStrings.SelectedDist)
				{
					base.ProcessUpKey();
					return;
				}

				base.ProcessDownKey();
			}
		}

		/// <summary>
		/// Unlike Up and Down, Left and Right always disable the graph scroll bar and call the base
		/// handler once ActiveFunction exists, whether or not a parameter is selected.
		/// </summary>
		protected override void ProcessLeftKey()
		{
			if (ActiveFunction == null)
				return;

			if ((ActiveFunction.SelectedObject != null) && (ActiveFunction.ParameterVisible == true))
				if (((ISetting)ActiveFunction.SelectedObject).Key == NameStrings.Description.CenterFrequencyUI)
					m_danMeas.EMIDetInitialSettlingMode = false; 

			m_danResultView.DanResultControl.DanGraph.EnableScrollBar(false);

			base.ProcessLeftKey();
		}

		protected override void ProcessRightKey()
		{
			if (ActiveFunction == null)
				return;

			if ((ActiveFunction.SelectedObject != null) && (ActiveFunction.ParameterVisible == true))
				if (((ISetting)ActiveFunction.SelectedObject).Key == NameStrings.Description.CenterFrequencyUI)
					m_danMeas.EMIDetInitialSettlingMode = false; 

			m_danResultView.DanResultControl.DanGraph.EnableScrollBar(false);

			base.ProcessRightKey();
		}
		#endregion

		protected override void ProcessTraceKey()
		{
			base.ProcessTraceKey();
			SetContext(typeof(TracePanelInfo));
		}

		protected override void ProcessBWKey()
		{
			base.ProcessBWKey();
			SetContext(typeof(BWPanelInfo));
		}

		protected override void ProcessTriggerKey()
		{
			// Trigger and Source open a blank panel that carries only a title and a numeric
			// argument.
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[]{"Trigger", 47097}));
		}

		protected override void ProcessSourceKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[]{"Source", 3551}));
		}

		protected override void ProcessMeasSetupKey()
		{
			SetContext(typeof(MeasSetupPanelInfo));
		}

		protected override void ProcessSweepKey()
		{
			base.ProcessBWKey();
			SetContext(typeof(SweepControlPanelInfo));
		}

		/// <summary>
		/// If every marker is off, the selected marker is switched on first. Its X parameter then
		/// becomes the active function's selected object, so entries edit that marker's position.
		/// </summary>
		protected override void ProcessMarkerKey()
		{
			SetContext(typeof(MarkerPanelInfo));

			if (m_danMeas.MarkerDataHandler.IsAnyMarkerOn == false)
			{
				IBooleanParameterArray tmp = DataDictionary["MarkerState"] as IBooleanParameterArray;
				if (tmp != null)
				{
					(tmp[m_danMeas.MarkerDataHandler.GetSelectedMarker() - 1] as IParameter<bool>).Value = true;
				}
			}
			IDoubleParameterArray temp1 = DataDictionary["MarkerXValue"] as IDoubleParameterArray;
			if (temp1 != null)
			{
				// The index is the 1-based selected marker minus 1, matching the parameter arrays.
				ActiveFunction.SelectedObject = temp1[m_danMeas.MarkerDataHandler.GetSelectedMarker() - 1] as IParameter;
			}
		}

		/// <summary>
		/// Same marker activation and X-parameter selection as the Marker key, but with the marker
		/// function panel.
		/// </summary>
		protected override void ProcessMarkerFunctionKey()
		{
			SetContext(typeof(MarkerFunctionPanelInfo));

			if (m_danMeas.MarkerDataHandler.IsAnyMarkerOn == false)
			{
				IBooleanParameterArray tmp = DataDictionary["MarkerState"] as IBooleanParameterArray;
				if (tmp != null)
				{
					(tmp[m_danMeas.MarkerDataHandler.GetSelectedMarker() - 1] as IParameter<bool>).Value = true;
				}
			}
			IDoubleParameterArray temp1 = DataDictionary["MarkerXValue"] as IDoubleParameterArray;
			if (temp1 != null)
			{
				ActiveFunction.SelectedObject = temp1[m_danMeas.MarkerDataHandler.GetSelectedMarker() - 1] as IParameter;
			}
		}

		protected override void ProcessNextMarkerKey()
		{
			SetContext(typeof(MarkerToPanelInfo));
		}

		protected override void ProcessViewDisplayKey()
		{
			base.ProcessMeasSetupKey();
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanelInfo), new object[] { this }));
		}

		protected override void ProcessRestartKey()
		{
			SetContext(typeof(SweepControlPanelInfo));
		}

		protected override void ProcessContinuousKey()
		{
			SetContext(typeof(SweepControlPanelInfo));
		}

		protected override void ProcessSingleKey()
		{
			SetContext(typeof(SweepControlPanelInfo));
		}

		/// <summary>
		/// After the base class commits the entry, an edit to hours, minutes or seconds is clamped
		/// to at most 2:00:00. The three parameters are fetched before the ActiveFunction check.
		/// </summary>
		protected override void ProcessEnterKey()
		{
			bool hoursReset = false;

			IIntParameter hours = _dataDictionary.SafeGet<IIntParameter>(NameStrings.Hours);
			IIntParameter minutes = _dataDictionary.SafeGet<IIntParameter>(NameStrings.Minutes);
			IIntParameter seconds = _dataDictionary.SafeGet<IIntParameter>(NameStrings.Seconds);

			if (ActiveFunction == null)
				return;

			base.ProcessEnterKey();
			//for Hours field
			if (ActiveFunction.SelectedObject != null)
				if (ActiveFunction.ParameterVisible == true)
					if (((ISetting)ActiveFunction.SelectedObject).Key == NameStrings.Description.Hours ||
						((ISetting)ActiveFunction.SelectedObject).Key == NameStrings.Description.Minutes ||
						((ISetting)ActiveFunction.SelectedObject).Key == NameStrings.Description.Seconds)
					{
						// Either the old or the new hours value above 2 resets hours to 2; for
						// example, entering 3 leaves 2 and shows the warning.
						if (hours.PreviousValue > 2 || hours.Value >2)
						{
							hours.Value = 2;
							hoursReset = true;
						}

						// At 2 hours, any nonzero minutes or seconds are zeroed; entering 2 h 15
						// min leaves 2 h 0 min and shows the warning.
						if (hours.Value == 2)
						{
							if (minutes.Value != 0)
							{
								minutes.Value = 0;
								if (hoursReset == false)
									hoursReset = true;
							}

							if (seconds.Value != 0)
							{
								seconds.Value = 0;
								if (hoursReset == false)
									hoursReset = true;
							}
						}

						// One warning box is shown however many of the fields were clamped.
						if(hoursReset == true)
						{
							string message = "Input time exceeds maximum allowable duration";
							DialogResult result = MessageBox.Show(message,"Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
						}
					}
		}

		/// <summary>
		/// Per-refresh drawing: the graph and result controls are redrawn first, then optional
		/// analysis, the pass/fail cell, the measurement bar, markers and the TraceRefreshed event,
		/// in that order.
		/// </summary>
		protected override void DrawResults()
		{
			m_danResultView.DanResultControl.UpdateGraphDomestic();
             
             	
			m_danResultView.DanResultControl.UpdateResults();
			m_danResultView.DanAnalysisResultControl.UpdateResults();
			m_danResultView.DistListTableControl.DrawResults();  

            // The flag works as a one-shot request: the analysis runs, the analysis view is shown,
            // and the flag is cleared so later refreshes do not repeat it.
            if (m_showAnalysisGraph.Value == true)
			{	
				m_danMeas.DanClickAnalysis.DoAnalysis();
				// refresh result
				ShowAnalysisResult();
				m_showAnalysisGraph.Value = false;
				// Setting the View parameter also fires ViewDisplay_ValueChanged, which shows the
				// analysis result again on the UI thread.
				m_view.Value = View.Analysis;
						
				UpdateAnalysisResultControlSize();
			}

			UpdateClickTestResult();
			
			m_measBar.Refresh();

			// Markers are synced only after the trace and results have been redrawn.
			Graph_TraceRefreshed();

		    if (TraceRefreshed != null)
		        TraceRefreshed(this, EventArgs.Empty);
		}

		/// <summary>
		/// When the container becomes hidden, the result view releases its draw engines; nothing in
		/// this method recreates them when it is shown again.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
            base.OnVisibleChanged(e);
            if (!Visible)
            {
                // release all drawEngine
                m_danResultView.ReleaseResources();
            }
		}

		/// <summary>
		/// Screen annotation visibility is only forwarded to the result view.
		/// </summary>
		public override bool ScreenAnnotationVisible
		{
			set
			{

				m_danResultView.ScreenAnnotationVisible = value;
			}
		}

		/// <summary>
		/// The two close handlers are attached to PanelInfoCreated here and removed in
		/// DisconnectEvents, so the two overrides must stay paired.
		/// </summary>
		protected override void ConnectEvents()
		{			
			base.ConnectEvents();
			PanelBase.PanelInfoCreated += CloseMeasSetupControl;
			PanelBase.PanelInfoCreated += CloseMeasResultSetup;
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			PanelBase.PanelInfoCreated -= CloseMeasSetupControl;
			PanelBase.PanelInfoCreated -= CloseMeasResultSetup;
		}

		#region properties
		/// <summary>
		/// Fixed help context number returned for auto couple.
		/// </summary>
		public override int AutoCoupleHelpContext
		{
			get
			{
				return 47004;
			}
		}
		#endregion

		/// <summary>
		/// Activates the result view, switches it to the graph and records the choice in the View
		/// parameter, which also triggers ViewDisplay_ValueChanged.
		/// </summary>
		public void ShowGraph()
		{
			ActiveView(m_danResultView);
			m_danResultView.ShowGraph();
			m_view.Value = View.Graph;
		}

		public void ShowAnalysisResult()
		{
			m_danResultView.ShowAnalysisResult();
			m_view.Value = View.Analysis;
		}

		/// <summary>
		/// Only a change to true is handled; setting the start flag to false leaves the current
		/// display as it is.
		/// </summary>
		private void IsStart_ValueChanged(object sender, EventArgs e)
		{
			if (m_isStart.Value == true)
			{
				m_danResultView.ShowGraph();
			}
		}

		/// <summary>
		/// Marshalled onto the control's thread; any View value other than Analysis shows the
		/// graph.
		/// </summary>
		private void ViewDisplay_ValueChanged (object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this,
				delegate { if (m_view.Value.Equals(View.Analysis)) 
								m_danResultView.ShowAnalysisResult();
							else
								m_danResultView.ShowGraph();
				});
		}

		/// <summary>
		/// When the flag turns on, the current view is remembered as a ResultsView and the setup
		/// view is activated and focused. When it turns off, the remembered view is restored if one
		/// was stored.
		/// </summary>
		private void DisplaySetupTable_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this,
				delegate { if (m_displaySetupTable.Value == true)
							{
								previousView = (ResultsView)CurrentView;
								ActiveView(m_measSetupView);
								m_measSetupView.FocusFirstControl();
							}
							else
							{
								if (previousView != null)
									ActiveView(previousView);
							}
					}
				);
		}

		/// <summary>
		/// Acts only when the setup table flag is on and the setup view is not already current, so
		/// previousView is never overwritten with the setup view itself.
		/// </summary>
		public void ShowMeasSetupControl()
		{
		    if (m_displaySetupTable.Value == true)
		    {
		        if (CurrentView != m_measSetupView)
		        {
		            previousView = (ResultsView) CurrentView;
		            ActiveView(m_measSetupView);
		            m_measSetupView.FocusFirstControl();
		        }
		    }
		}

		// According to the definition in guilde line:
		// The Setup Display appears when any "softkey" pertaining to setup parameters are selected. 
		// It disappears when any key related to setup is pressed again or when the parameter modification is complete.
		private void CloseMeasSetupControl(object sender, PanelInfoCreatedEventArgs args)
		{
			// Acts only while the setup view is showing. Creating any panel outside the listed
			// setup, save and screen-image panels switches back to previousView. The save panel is
			// matched by name, the others by exact type.
			if (CurrentView == m_measSetupView)
			{
				if ((args.SoftPanelInfo.GetType() != typeof (FreqPanelInfo)) &&
					(args.SoftPanelInfo.GetType() != typeof (TermPanelInfo)) &&
					(args.SoftPanelInfo.GetType() != typeof (DurationPanelInfo)) &&
					(args.SoftPanelInfo.GetType() != typeof (FactorFPanelInfo)) &&
					(args.SoftPanelInfo.GetType() != typeof (TerminalPanelInfo)) &&
					(args.SoftPanelInfo.GetType() != typeof (SetupTablePanelInfo)) &&
					(args.SoftPanelInfo.GetType() != typeof (SetupTableFreqPanelInfo)) &&
					(args.SoftPanelInfo.Name != "SavePanel") &&
					(args.SoftPanelInfo.GetType() != typeof (ScreenImagePanelInfo)) &&
					(args.SoftPanelInfo.GetType() != typeof (ScreenImageThemesPanelInfo)))
				{
					ActiveView(previousView);
				}
			}
		}

		/// <summary>
		/// Remembers the current view, then activates, focuses and refreshes the result setup view.
		/// Unlike ShowMeasSetupControl it does not check which view is current.
		/// </summary>
		public void ShowMeasResultSetup()
		{
			previousView = (ResultsView)CurrentView;
			ActiveView(m_measResultSetupView);
			m_measResultSetupView.FocusFirstControl();
            m_measResultSetupView.UpdateInfo();
		}

		/// <summary>
		/// While the result setup view is showing, any panel other than the export, header-edit,
		/// save and screen-image panels restores previousView.
		/// </summary>
		private void CloseMeasResultSetup(object sender, PanelInfoCreatedEventArgs args)
		{
			if (CurrentView == m_measResultSetupView)
			{
				if ((args.SoftPanelInfo.GetType() != typeof (DanExportMeasResultPanelInfo)) &&
					(args.SoftPanelInfo.GetType() != typeof (MeasResultEditHeaderPanelInfo)) &&
					(args.SoftPanelInfo.Name != "SavePanel") &&
					(args.SoftPanelInfo.GetType() != typeof (ScreenImagePanelInfo)) &&
					(args.SoftPanelInfo.GetType() != typeof (ScreenImageThemesPanelInfo)))
				{
					ActiveView(previousView);
				}
			}
		}
	}
}
