/*
 * Connects the flexible capture measurement's result table and RF envelope graph to its data
 * dictionary parameters and front-panel keys. The view container builds both views, the
 * measurement bar and a marker UI handler. It switches views when the view-select parameter
 * changes, and it redraws whichever view is current in DrawResults. On every RF envelope redraw
 * the marker handler copies marker parameter state (mode, position, trace, readout) onto the
 * graph. In the other direction, graph events for marker selection and dragging write back to the
 * SelectedMarker and MarkerXPosition parameters. The selected-marker parameter is 1-based while
 * the marker arrays are 0-based, so each array lookup subtracts one.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
	/// <summary>
	/// Keeps the twelve graph markers in step with the marker parameters; it must be disposed to
	/// unhook the two graph events it subscribes to.
	/// </summary>
	public class FlexCapRFEnvelopeMarkerUIHandler : IDisposable
	{
		/// <summary>
		/// Every loop below runs over indexes 0 to 11, so the graph's Markers collection and each
		/// marker parameter array must hold at least this many entries.
		/// </summary>
		private const int MARKER_NUM = 12;
		private IDataDictionary m_data;
		private FlexCapRFEnvelopeMarkerDataHandler m_dataHandler;
		private FlexibleCaptureMeasViewContainer m_viewContainer;
		private Graph.FlexCapRFEnvelopeGraph m_graph;

		IDoubleParameterArray m_markerXArray;
		IDoubleParameterArray m_markerXIndexArray;
		IAmplitudeParameterArray m_markerYArray;
		IIntParameter m_selectedMarker;
		IEnumParameterArray m_markerTypeArray;
		IEnumParameterArray m_markerTraceArray;
		IIntParameterArray m_relativeToArray;
		IBooleanParameterArray m_markerStateArray;
		IBooleanParameter m_markerCoupling;

		public FlexCapRFEnvelopeMarkerUIHandler(IDataDictionary dataContainer, FlexibleCaptureMeasViewContainer parentMeasView, FlexCapRFEnvelopeMarkerDataHandler markerDataHandler)
		{
			m_data = dataContainer;
			m_dataHandler = markerDataHandler;
			m_viewContainer = parentMeasView;
			// Needs the RF envelope view to exist already; the container calls CreateViews before
			// Initialize, which is where this handler is constructed.
			m_graph = m_viewContainer.RFEnvelopeView.RFEnvelopeControl.RFEnvelopeGraph;

			// Each marker starts on the first trace with a reference number one above its own
			// 1-based number, wrapping at the end: index 0 (marker 1) refers to 2, index 10
			// (marker 11) refers to 12, and index 11 (marker 12) refers to 1. UpdateMarkers
			// overwrites RefNumber for markers of Reference type.
			for (int i = 0; i < MARKER_NUM; i++)
			{
				m_graph.Markers[i].TraceData = m_graph.Traces[0];
				if (i != MARKER_NUM - 1)
				{
					m_graph.Markers[i].RefNumber = i + 2;
				}
				else
				{
					m_graph.Markers[i].RefNumber = 1;
				}
			}

			// These handlers write graph-side changes back into the parameters; DisconnectEvents
			// removes them on dispose.
			m_graph.SelectMarkerNumChanged += Graph_SelectMarkerNumChanged;

			m_graph.SelectMarkerXChanged += Graph_SelectMarkerXChanged;

			// Parameters are looked up by name, so these strings must match the entries registered
			// in the measurement's data dictionary.
			m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
			m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
			m_markerYArray = m_data.SafeGet<IAmplitudeParameterArray>("MarkerYValue");
			m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
			m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
			m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
			m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
			m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
			m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
		}

		/// <summary>
		/// Stops reacting to marker changes made on the graph
		/// </summary>
		private void DisconnectEvents()
		{
			if (m_graph != null)
			{
				m_graph.SelectMarkerNumChanged -= Graph_SelectMarkerNumChanged;
				m_graph.SelectMarkerXChanged -= Graph_SelectMarkerXChanged;
			}
		}

		/// <summary>
		/// Shows a blank peak-search panel, then asks the data handler to move the marker it
		/// reports as selected to the maximum.
		/// </summary>
		public void PeakSearchHKeyPressed()
		{
			m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[]{ResourceCatalog.SoftpanelResources.PeakSearch, 35258}));
			m_dataHandler.MarkerMax(m_dataHandler.GetSelectedMarker());
		}

		/// <summary>
		/// Opens the marker panel, points the active function at the selected marker's X parameter
		/// and turns that marker on if it is off. With SelectedMarker at 3, for example, index 2 is
		/// both edited and enabled.
		/// </summary>
		public void MarkerHKeyPressed()
		{
			m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerPanelInfo), new object[]{
				new int[] { 35265, 35247, 35248, 35249, 35256, 35257 },
				new int[]{ 35250 }, new int[]{ 35246, 35246, 35246, 35246, 35246, 35246, 35246, 35246, 35246, 35246, 35246, 35246, 35246 }, 
				new int[]{ 35251, 35251, 35251, 35251, 35251, 35251, 35251, 35251, 35251, 35251, 35251, 35251, 35251 }, typeof(FlexCapMarkerTracePanel), true, 35252}));

			m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];

			if (m_markerStateArray[m_selectedMarker.Value - 1].Value != true)
			{
				m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
			}
		}

		/// <summary>
		/// Copies the graph's selection straight into the parameter; SyncPanelsToDataObjects writes
		/// it back the same way, so both sides share the same numbering.
		/// </summary>
		private void Graph_SelectMarkerNumChanged(object sender, EventArgs e)
		{
			m_selectedMarker.Value = m_graph.SelectedMarker;
		}

		private void Graph_SelectMarkerXChanged(object sender, EventArgs e)
		{
			// Stores the dragged marker's index on the trace, not its X value, in MarkerXPosition
			// for the selected marker.
			m_markerXIndexArray[m_selectedMarker.Value - 1].Value = (double)m_graph.Markers[m_selectedMarker.Value - 1].XIndex;
		}

		/// <summary>
		/// Called after UpdateMarkers(), to ensure that tickmark selections match what was configured in the panel.
		/// </summary>
		private void SyncPanelsToDataObjects()
		{
			lock (Keysight.SA.Data.DataObject.SyncRoot)
			{
				ActiveFunctionControl activeFunction = m_viewContainer.ActiveFunction;
				if (activeFunction != null)  // can be null if a function is not currently shown
				{
					foreach (IParameter markerX in m_markerXArray)
					{
						if (activeFunction.SelectedObject != null && activeFunction.SelectedObject.Equals(markerX))
						{
							activeFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
							break;
						}
					}
				}

				// Runs between the two checks, so the second check sees the active function after
				// the graph selection has been applied.
				m_graph.SelectedMarker = m_selectedMarker.Value;

				foreach (IDoubleParameter markerX in m_markerXArray)
				{
					if (activeFunction != null && m_viewContainer.ActiveFunction.SelectedObject != null && m_viewContainer.ActiveFunction.SelectedObject.Equals(markerX))
					{
						m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
						break;
					}
				}

				m_graph.Invalidate(false);
			}
		}

		/// <summary>
		/// Called from DrawResults under the result manager lock. For each marker that is on, it
		/// sets the graph mode from the marker type, the absolute X and Y from the data handler,
		/// and the trace from the trace enum. Markers that are off get mode None.
		/// </summary>
		public void UpdateMarkers()
		{
			for (int i = 0; i < MARKER_NUM; i++)
			{
				if (m_markerStateArray[i].Value == true)
				{
					if (m_dataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.Delta)
					{
						m_graph.Markers[i].Mode = Graph.MarkerMode.Delta;
					}
					else if (m_dataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.Reference)
					{
						// Only Reference markers take the data handler's reference number; other
						// types keep the value set in the constructor or an earlier update.
						m_graph.Markers[i].RefNumber = m_dataHandler.GetMarkerReference(i);
						m_graph.Markers[i].Mode = Graph.MarkerMode.Reference;
					}
					else
					{
						m_graph.Markers[i].Mode = Graph.MarkerMode.Normal;
					}

					m_graph.Markers[i].X = m_dataHandler.GetMarkerAbsXPosition(i);
					m_graph.Markers[i].Y = m_dataHandler.GetMarkerAbsYPosition(i);

					// The trace enum value is 1-based: a value of 2 selects Traces[1].
					m_graph.Markers[i].TraceData = m_graph.Traces[(int)m_markerTraceArray[i].Value - 1];
				}
				else
				{
					m_graph.Markers[i].Mode = Graph.MarkerMode.None;
				}
			}

		    // Ends the active function's input only when no input is in progress, so a value the
		    // user is still typing is left alone.
		    if (m_viewContainer.ActiveFunction != null && !m_viewContainer.ActiveFunction.InputInProgress())
				m_viewContainer.ActiveFunction.EndInput();


			// The readout is filled only while some marker is on. It shows the selected marker's X
			// value and a Y string that MarkerUtilities builds differently for Reference markers.
			if (m_dataHandler.IsAnyMarkerOn)
			{
				int selectedMarker = m_selectedMarker.Value - 1;
				m_graph.MarkerReadOut.FirstLineText.Value = m_markerXArray[selectedMarker].Value;

				string yString = MarkerUtilities.ConstructMarkerYReadoutString(m_markerYArray[selectedMarker], m_markerTypeArray[selectedMarker].Value.Equals(MarkerDepInfos.MarkerType.Reference));
				m_graph.MarkerReadOut.SecondLineText.FormatedString = yString;
			}

			m_graph.Invalidate(false);

			// Runs last, so panel selection is matched to a graph whose markers have already been
			// updated.
			SyncPanelsToDataObjects();
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}

		bool _disposed = false;
		/// <summary>
		/// Graph events are unhooked only on an explicit Dispose; _disposed makes later calls do
		/// nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
				{
					DisconnectEvents();
				}
			}
			_disposed = true;
		}

		#endregion
	}

	/// <summary>
	/// This class has view management and all other mesurement specific views for Flexible Capture Measurement
	/// </summary>
	[DesignerCategory("")]
	public class FlexibleCaptureMeasViewContainer : MeasurementViewContainer
	{
		/// <summary>
		/// The cast in the constructor throws InvalidCastException if the measurement is not a
		/// FlexibleCaptureMeasurement.
		/// </summary>
		FlexibleCaptureMeasurement m_meas;
        IDataDictionary m_data;

		FlexCapMeasBar m_measBar;

		// Control variables
		IEnumParameter m_ViewType;

		// Views
		SAMResultView m_ResultTableView;
		FlexCapRfEnvelopeView m_RfEnvelopeView;

		// Measbar data
		IDoubleParameter m_PassFail;

		/// <summary>
		/// Enabled only while the RF envelope view is selected; SwitchView toggles it.
		/// </summary>
		protected FlexCapRFEnvelopeResultManager m_RfEnvelopeResultMgr;
		protected SAMManager m_SAMTableResultMgr;

		/// <summary>
		/// Created in Initialize and used by the peak search, marker and redraw paths while the RF
		/// envelope view is current.
		/// </summary>
		private FlexCapRFEnvelopeMarkerUIHandler m_markerHandler;
		
		private System.ComponentModel.IContainer components = null;

		public SAMResultView ResultTableView
		{
			get { return m_ResultTableView; }
		}

		public FlexCapRfEnvelopeView RFEnvelopeView
		{
			get { return m_RfEnvelopeView; }
		}

		/// <summary>
		/// Passed as the help context to the blank panels shown by the key handlers below.
		/// </summary>
		protected int m_helpContext = -1;

		/// <summary>
		/// Order matters: the views must exist before Initialize creates the marker handler, and
		/// Initialize assigns m_PassFail and m_ViewType before the event subscriptions use them.
		/// The view type is hooked to both value-changed and data-touched, so SwitchView also runs
		/// on a data-touched notification.
		/// </summary>
		public FlexibleCaptureMeasViewContainer(IMeasurement theMeas, IApplicationView parentView) : base(theMeas, parentView)
		{
			m_meas = (FlexibleCaptureMeasurement)theMeas;
			m_data = theMeas.DataDictionary;

			m_RfEnvelopeResultMgr = m_meas.RFEnvelopeResultManager;

			m_SAMTableResultMgr = m_meas.SAMManager;

			SuspendLayout();
			InitializeComponent();
			CreateViews();
			Initialize();
			CreateSoftPanels();

			EventConnectionManager.Add(m_PassFail, OnPassFail_ValueChanged);
            EventConnectionManager.Add(m_ViewType, OnViewSelect_ValueChanged);
            EventConnectionManager.AddToDataTouched(m_ViewType, OnViewSelect_ValueChanged);

			ResumeLayout(false);

			DefaultPanel = typeof(FlexCapMeasSetupPanelInfo);
			// Matches the view that CreateViews activates.
			DefaultView = m_ResultTableView;
		}
		
		private void Initialize()
		{
			SOAppsTerminationProvider terminationProvider = new SOAppsTerminationProvider(m_data);
			// Gives this relative-amplitude parameter name the TermPosDbOnly case in the
			// termination provider.
			terminationProvider.SpecialRelativeAmplitudeCases["List Seq Mech Atten"] = SOAppsTerminationProvider.TermPosDbOnly;
			TerminationProvider = terminationProvider;

			m_measBar = new FlexCapMeasBar(m_data);
			m_measBar.InitializeValueChangedEvents(EventConnectionManager);
			MeasurementBar = m_measBar;
			m_measBar.Dock = DockStyle.Top;
			// Docked to the top, above the views.
			this.Controls.Add(m_measBar);

			UpdateAssociations();

			m_markerHandler = new FlexCapRFEnvelopeMarkerUIHandler(Measurement.DataDictionary, this, m_meas.MarkerDataHandler);

			// "as" yields null if this entry is not an IEnumParameter.
			m_ViewType = Measurement.DataDictionary["List Seq View Select"] as IEnumParameter;

			m_PassFail = DataDictionary.SafeGet<IDoubleParameter>("SequencePassFail");
		}
		
		/// <summary>
		/// MeasurementSetup key
		/// </summary>
		protected override void ProcessMeasSetupKey()
		{
			base.ProcessMeasSetupKey();

			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FlexCapMeasSetupPanelInfo)));
		}

		/// <summary>
		/// View/Display key
		/// </summary>
		protected override void ProcessViewDisplayKey()
		{
			// Passes this container to the view/display panel as its argument.
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FlexCapViewDisplayPanelInfo), new object[]{this}, 1));
		}	

		protected override void ProcessInputOutputKey()
		{			
			// The IO panel receives this container and a list of key states: the first key is
			// popped and the remaining six are grayed out.
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), new object[]{this,
				KeyState.POPPED,
				KeyState.GRAYED_OUT,
				KeyState.GRAYED_OUT,
				KeyState.GRAYED_OUT,
				KeyState.GRAYED_OUT,
				KeyState.GRAYED_OUT,
				KeyState.GRAYED_OUT}));
		}
		
		protected override void ProcessTraceKey()
		{
			// Only the RF envelope view has a trace/detector panel; the table view gets a blank
			// panel.
			if (CurrentView == m_RfEnvelopeView)
			{
				this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FlexCapRFEnvelopeTraceDetectorPanelInfo), null));
			}
			else
			{
				this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[]{ResourceCatalog.SoftpanelResources.TraceDetector, m_helpContext}));
			}
		}

		protected override void ProcessPeakSearchKey()
		{
			// The base handling runs first in both views; the panel set below replaces whatever
			// context it set.
			base.ProcessPeakSearchKey();
			
			if (CurrentView == m_RfEnvelopeView)
			{
				m_markerHandler.PeakSearchHKeyPressed();
			}
			else
			{
				this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[]{ResourceCatalog.SoftpanelResources.PeakSearch, m_helpContext}));
			}
		}

		protected override void ProcessMarkerKey()
		{
			if (CurrentView == m_RfEnvelopeView)
			{
				m_markerHandler.MarkerHKeyPressed();
			}
			else
			{
				this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[]{"Marker", m_helpContext}));
			}
		}

		protected override void ProcessAmplitudeKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FlexCapAmplitudePanelInfo)));
		}

		protected override void ProcessNextMarkerKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[]{ResourceCatalog.SoftpanelResources.MarkerTo, m_helpContext}));
		}

		protected override void ProcessMarkerFunctionKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[]{ResourceCatalog.SoftpanelResources.MarkerFunction, m_helpContext}));
		}

		protected override void ProcessFrequencyKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[]{"Frequency", m_helpContext}));
		}

		protected override void ProcessSpanKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[]{ResourceCatalog.SoftpanelResources.Span, m_helpContext}));
		}

		protected override void ProcessBWKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[]{ResourceCatalog.SoftpanelResources.BandWidth, m_helpContext}));
		}

		protected override void ProcessTriggerKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[]{"Trigger", m_helpContext}));
		}

		protected override void ProcessSweepKey()
		{
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[]{ResourceCatalog.SoftpanelResources.SweepControl, m_helpContext}));
		}

		/// <summary>
		/// The base class handles the key first. PageUp and PageDown then scroll the result table
		/// whichever view is current.
		/// </summary>
		public override void ProcessKeys(Keys e)
		{
			base.ProcessKeys(e);

			switch (e)
			{
				case Keys.PageUp:
					ResultTablePageUp();
					break;
				case Keys.PageDown:
					ResultTablePageDown();
					break;
			}
		}

		/// <summary>	
		/// Trap the mouse wheel.
		/// </summary>
		public override void DoMouseWheel(MouseEventArgs e)
		{
			if (CurrentView == m_ResultTableView)
			{
				if (e.Delta > 0)
				{
					ResultTablePageUp();
				}
				else
				{
					ResultTablePageDown();
				}
			}
			else if (CurrentView == m_RfEnvelopeView)
			{
				base.DoMouseWheel(e);
			}
			else
			{
				AssertUtil.DebugAssert("SequenceAnalyzer", false, "Current View is invalid.", "", null);
			}

		}
		
		private void CreateSoftPanels()
		{
		}

		/// <summary>
		/// views initializations
		/// </summary>
		private void CreateViews()
		{
			// Both views are registered before either can be activated; the table is shown first.
			m_RfEnvelopeView = new FlexCapRfEnvelopeView(Measurement);
			m_RfEnvelopeView.ViewName = "FlexCapRfEnvelopeView";

			// Table view
			m_ResultTableView = new SAMResultView(m_SAMTableResultMgr);
			m_ResultTableView.ViewName = "FlexCapResultView";
			m_ResultTableView.Dock = DockStyle.Fill;

			AddView(m_RfEnvelopeView);
			AddView(m_ResultTableView);
			ActiveView(m_ResultTableView);
		}

		/// <summary>
		/// Clears the active function's selection before changing views, so no marker parameter
		/// stays selected across the switch. Table disables the RF envelope result manager;
		/// RFEnvelope enables it and runs the IQ data check. Any other value leaves the view
		/// unchanged.
		/// </summary>
		protected virtual void SwitchView()
		{
			switch ((FlexCapViewSelect)m_ViewType.Value)
			{
				case FlexCapViewSelect.Table:
					ActiveFunction.SelectedObject = null;
					ActiveView(m_ResultTableView);
					m_RfEnvelopeResultMgr.Enabled = false;
					break;

				case FlexCapViewSelect.RFEnvelope:
					ActiveFunction.SelectedObject = null;
					ActiveView(m_RfEnvelopeView);
					m_RfEnvelopeResultMgr.Enabled = true;
                    FlexCapCommonFunctions.checkBasicIQDataRfEnvelope();
					break;
			}
		}

		/// <summary>
		/// In the table view, under the table manager's UI lock, a set redraw flag rebuilds the
		/// control and a set update flag redraws the results, and each flag is cleared once
		/// handled. In the RF envelope view, markers are updated on every call, new results are
		/// loaded first only when flagged, and the graph is redrawn after the lock is released.
		/// </summary>
		protected override void DrawResults()
		{
			if (CurrentView == m_ResultTableView)
			{
				lock (m_SAMTableResultMgr.UIUpdateSyncRoot)
				{
					//Call SetupDisplayResult(), since InfoChanged is not handled earlier, then ResultRedraw is not true, then UpdateCallResultControl
					//is not called when change some params on the panel(Such as MaskRef...),we need update it here.
					m_meas.SetupDisplayResult();

					if (m_SAMTableResultMgr.ResultsRedraw)
					{
						m_ResultTableView.ResultControl.UpdateSamResultControl();
						m_SAMTableResultMgr.ResultsRedraw = false;
					}
					if (m_SAMTableResultMgr.ResultsUpdated)
					{
						// Table
						m_ResultTableView.ResultControl.DrawResults();
						m_SAMTableResultMgr.ResultsUpdated = false;
					}
				}
			}
			else if (CurrentView == m_RfEnvelopeView)
			{
				if (m_RfEnvelopeResultMgr.ResultsUpdated)
				{
					lock (m_RfEnvelopeResultMgr.ResultManagerSync)
					{
						// Results are loaded before the markers so that marker positions are read
						// against the new data.
						m_RfEnvelopeView.UpdateResults();
						m_markerHandler.UpdateMarkers();
					}
				}
				else
				{
					lock (m_RfEnvelopeResultMgr.ResultManagerSync)
					{
						m_markerHandler.UpdateMarkers();
					}
				}
				m_RfEnvelopeView.UpdateGraph();
			}
		}

		public void ResultTablePageUp()
		{
			m_ResultTableView.ResultControl.ScrollPageUp();
		}

		public void ResultTablePageDown()
		{
			m_ResultTableView.ResultControl.ScrollPageDown();		
		}

		private void OnViewSelect_ValueChanged(object sender, EventArgs e)
		{
			// Queues SwitchView to run asynchronously on this control's thread instead of within
			// the notifier's call.
			ControlsHelper.SafeBeginInvoke(this, delegate
			{
				SwitchView();
			});
		}

		private void OnPassFail_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate
			{
				UpdatePassFailOnMeasbar();
			});
		}

		/// <summary>
		/// A value of 0 shows PASS and 1 shows FAIL; any other value, such as 2 or -1, clears the
		/// cell.
		/// </summary>
		private void UpdatePassFailOnMeasbar()
		{
			if (m_PassFail.Value == 0)
			{
                m_measBar.CellAB = "PASS";
			}
			else if (m_PassFail.Value == 1)
			{
				m_measBar.CellAB = "FAIL";
			}
			else
			{
                m_measBar.CellAB = "";
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose; the base class is then
			// disposed in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();

			// 
			// FlexibleCaptureMeasViewContainer
			// 
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
	}
}
