/*
 * Keeps the marker parameters in the data dictionary and the markers drawn on a spectrum graph and
 * a frequency-scan spectrum graph in step. The constructor links each graph marker to its graph's
 * first trace and sets default reference numbers. It then looks up the per-marker parameter arrays
 * by name and subscribes to graph and parameter events. Dragging or selecting a marker on either
 * graph writes back to the parameters, and each trace refresh redraws the markers from the marker
 * data handler and then refreshes both graphs. The hard-key handlers open a panel and, when no
 * marker is on yet, choose a trace for the selected marker first.
 */
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
	public class MarkerUIHandler
	{
		/// <summary>
		/// Loops here use this count for the marker slots. Marker numbers are 1-based, so code
		/// indexes the arrays with number minus one.
		/// </summary>
		public static readonly int MARKER_NUM = MonitorSpectrumMeasurement.MARKER_NUM;

		private IDataDictionary m_data;

		private MonitorSpectrumViewContainer m_viewContainer;

		private MonitorSpectrumMeasurement m_meas;

		private MarkerDataHandler m_markerDataHandler;

		private SpectrumGraphwithMeters m_spectrumGraph;

		private FreqScanSpectrum m_freqScanSpecgraph;

		/// <summary>
		/// Per-marker X values indexed from 0. A normal marker stores its absolute X, while other
		/// non-fixed types store the offset from their reference marker (see SelectMarkerXChanged).
		/// </summary>
		private IDoubleParameterArray m_markerXArray;

		private IDoubleParameterArray m_markerXIndexArray;

		private IEnumParameterArray m_markerTypeArray;

		private IEnumParameterArray m_markerTraceArray;

		private IIntParameterArray m_relativeToArray;

		/// <summary>
		/// Per-marker on/off flags. A marker that is off is cleared from both graphs on each
		/// update.
		/// </summary>
		private IBooleanParameterArray m_markerStateArray;

		private IBooleanParameter m_markerCoupling;

		private IIntParameter m_selectedMarker;

		public MarkerUIHandler(IDataDictionary data, MonitorSpectrumViewContainer viewContainer, MonitorSpectrumMeasurement meas)
		{
			m_data = data;
			m_viewContainer = viewContainer;
			m_meas = meas;
			m_markerDataHandler = meas.MarkerDataHandler;
			m_spectrumGraph = m_viewContainer.IFSpecResultControl.SpectrumGraph;
			m_freqScanSpecgraph = m_viewContainer.IFSpecFreqScanResultControl.FreqScanSpectrumGraph;
			// Default reference chain: index i refers to marker number i + 2, and the last slot
			// wraps to marker 1. With four slots, for example, this gives 1→2, 2→3, 3→4 and 4→1.
			// UpdateMarkerText later replaces these with the handler's references.
			for (int i = 0; i < MARKER_NUM; i++)
			{
				m_spectrumGraph.Markers[i].TraceData = m_spectrumGraph.Traces[0];
				m_freqScanSpecgraph.Markers[i].TraceData = m_freqScanSpecgraph.Traces[0];
				if (i != MARKER_NUM - 1)
				{
					m_spectrumGraph.Markers[i].RefNumber = i + 2;
					m_freqScanSpecgraph.Markers[i].RefNumber = i + 2;
				}
				else
				{
					m_spectrumGraph.Markers[i].RefNumber = 1;
					m_freqScanSpecgraph.Markers[i].RefNumber = 1;
				}
			}
			// External format lets UpdateMarkerText write the readout's second line itself for
			// normal markers.
			m_spectrumGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
			m_spectrumGraph.MarkerReadOut.ThirdLineText.UseExternalFormat = true;
			// Spectrum graph events go through the connection manager, while the frequency-scan
			// graph's events are subscribed directly. Both route to the same handlers, which take
			// the marker from the sender.
			viewContainer.EventConnectionManager.Add(m_spectrumGraph, SelectMarkerXChanged, "SelectMarkerXChanged");
			viewContainer.EventConnectionManager.Add(m_spectrumGraph, SelectMarkerNumChanged, "SelectMarkerNumChanged");
			m_freqScanSpecgraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
			m_freqScanSpecgraph.MarkerReadOut.ThirdLineText.UseExternalFormat = true;
			m_freqScanSpecgraph.SelectMarkerXChanged += SelectMarkerXChanged;
			m_freqScanSpecgraph.SelectMarkerNumChanged += SelectMarkerNumChanged;
			m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
			m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
			m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
			m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
			m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
			m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
			m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
			m_viewContainer.EventConnectionManager.Add(m_viewContainer, GraphView_TraceRefreshed, "TraceRefreshed");
			m_viewContainer.EventConnectionManager.Add(m_selectedMarker, SelectedMarkerValueChanged);
			EventHandler onValueChanged = OnMarkerTypeValueChanged;
			// A type change on any marker makes that marker's X value the active function.
			for (int j = 0; j < MonitorSpectrumMeasurement.MARKER_NUM; j++)
			{
				m_viewContainer.EventConnectionManager.Add(m_markerTypeArray[j], onValueChanged);
			}
		}

		public void MarkerHKeyPressed()
		{
			m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerPanelInfo), new int[6]
			{
				47512,
				47514,
				47515,
				47516,
				47521,
				47522
			}, new int[1]
			{
				47517
			}, new int[13]
			{
				47513,
				47513,
				47513,
				47513,
				47513,
				47513,
				47513,
				47513,
				47513,
				47513,
				47513,
				47513,
				47513
			}, new int[13]
			{
				47519,
				47519,
				47519,
				47519,
				47519,
				47519,
				47519,
				47519,
				47519,
				47519,
				47519,
				47519,
				47519
			}, typeof(MarkerTracePanelInfo), true, 47520));
			// When no marker is on, pick the trace for the selected marker. Frequency-scan trace 1
			// is chosen only in the frequency-scan view with window 1 selected; every other case
			// uses spectrum trace 1.
			int index = m_selectedMarker.Value - 1;
			if (!m_markerDataHandler.IsAnyMarkerOn)
			{
				ViewType viewType = (ViewType)m_data.SafeGet<IEnumParameter>("ViewType").Value;
				if (viewType != ViewType.FreqScanSpectrum)
				{
					m_markerTraceArray[index].Value = MarkerTraceEnum.Trace1;
				}
				else if (m_viewContainer.CurrentView.SelectedWindow - 1 == 0)
				{
					m_markerTraceArray[index].Value = MarkerTraceEnum.FreqScanTrace1;
				}
				else
				{
					m_markerTraceArray[index].Value = MarkerTraceEnum.Trace1;
				}
			}
			int index2 = m_selectedMarker.Value - 1;
			// Only when no marker was on: the selected marker is turned on and its X is seeded
			// from its trace. Either way, its X value then becomes the active function.
			if (!m_markerDataHandler.IsAnyMarkerOn)
			{
				m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
				m_markerDataHandler.InitializeXArrayFromMarkerTrace(index2);
			}
			m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[index2];
		}

		public void PeakSearchHKeyPressed()
		{
			m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PeakSearchPanelInfo), m_viewContainer, m_meas));
			int index = m_selectedMarker.Value - 1;
			if (!m_markerDataHandler.IsAnyMarkerOn)
			{
				ViewType viewType = (ViewType)m_data.SafeGet<IEnumParameter>("ViewType").Value;
				if (viewType != ViewType.FreqScanSpectrum)
				{
					m_markerTraceArray[index].Value = MarkerTraceEnum.Trace1;
				}
				else if (m_viewContainer.CurrentView.SelectedWindow - 1 == 0)
				{
					m_markerTraceArray[index].Value = MarkerTraceEnum.FreqScanTrace1;
				}
				else
				{
					m_markerTraceArray[index].Value = MarkerTraceEnum.Trace1;
				}
			}
			// PeakSearchMax receives the 1-based marker number, not the index.
			int selectedMarker = m_selectedMarker.Value;
			m_markerDataHandler.PeakSearchMax(selectedMarker);
		}

		private void SelectMarkerXChanged(object sender, EventArgs e)
		{
			DisplayBase displayBase = (DisplayBase)sender;
			int markerIndex = displayBase.SelectedMarker - 1;
			// Fixed markers ignore dragging. For a delta marker dragged to 1.5e6 whose reference
			// sits at 1.0e6, the stored value is 0.5e6.
			if ((MarkerDepInfos.MarkerType)m_markerTypeArray[markerIndex].Value == MarkerDepInfos.MarkerType.FixedMarker)
			{
				return;
			}
			double x = displayBase.SelectedMarkerData.X;
			if ((MarkerDepInfos.MarkerType)m_markerTypeArray[markerIndex].Value == MarkerDepInfos.MarkerType.NormalMarker)
			{
				m_markerXArray[markerIndex].Value = x;
				return;
			}
			int refMarkerIndex = m_markerDataHandler.GetMarkerReference(markerIndex) - 1;
			m_markerXArray[markerIndex].Value = x - m_markerXArray[refMarkerIndex].Value;
		}

		private void SelectMarkerNumChanged(object sender, EventArgs e)
		{
			DisplayBase displayBase = (DisplayBase)sender;
			m_selectedMarker.Value = displayBase.SelectedMarker;
			int markerIndex = displayBase.SelectedMarker - 1;
			// The active function edits the marker's X only when the marker is on; otherwise it is
			// cleared.
			if (m_markerStateArray[markerIndex].Value)
			{
				m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[markerIndex];
			}
			else
			{
				m_viewContainer.ActiveFunction.SelectedObject = null;
			}
		}

		private void SelectedMarkerValueChanged(object sender, EventArgs e)
		{
			// The X value is made active first and is replaced by null if the marker is off. For
			// an on marker, the display name follows its type: index 2 as a delta gives "Marker 3
			// Δ". Other types keep their current name.
			int markerIndex = m_selectedMarker.Value - 1;
			m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[markerIndex];
			if (m_markerStateArray[m_selectedMarker.Value - 1].Value)
			{
				if ((MarkerDepInfos.MarkerType)m_markerTypeArray[markerIndex].Value == MarkerDepInfos.MarkerType.NormalMarker)
				{
					m_markerXArray[markerIndex].DisplayName = "Marker " + (markerIndex + 1);
				}
				else if ((MarkerDepInfos.MarkerType)m_markerTypeArray[markerIndex].Value == MarkerDepInfos.MarkerType.DeltaMarker)
				{
					m_markerXArray[markerIndex].DisplayName = "Marker " + (markerIndex + 1) + " Δ";
				}
			}
			else
			{
				m_viewContainer.ActiveFunction.SelectedObject = null;
			}
		}

		private void OnMarkerTypeValueChanged(object sender, EventArgs args)
		{
			// FindIndex maps the parameter that raised the event back to its marker slot.
			int markerIndex = m_markerTypeArray.FindIndex(sender);
			m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[markerIndex];
		}

		private void GraphView_TraceRefreshed(object sender, EventArgs e)
		{
			// With no marker on, every slot is cleared. Either way, both graphs are then refreshed
			// with Auto.
			if (m_markerDataHandler.IsAnyMarkerOn)
			{
				UpdateMarker();
			}
			else
			{
				for (int i = 0; i < MARKER_NUM; i++)
				{
					ClearMarker(i);
				}
			}
			RefreshType refreshType = RefreshType.Auto;
			RefreshMarker(refreshType);
		}

		public void UpdateMarker()
		{
			// Runs under the shared DataObject.SyncRoot lock while marker parameters are read and
			// written to the graphs.
			lock (DataObject.SyncRoot)
			{
				int markerIndex = m_selectedMarker.Value - 1;
				// Other on markers are drawn first and off markers are cleared. The selected
				// marker is drawn last, so SetMarkerPointer leaves it as each graph's selected
				// marker and its value is the last one written to the readout.
				for (int i = 0; i < MARKER_NUM; i++)
				{
					if (m_markerStateArray[i].Value)
					{
						if (i != markerIndex)
						{
							UpdateMarkerText(i);
						}
						continue;
					}
					ClearMarker(i);
				}
				if (m_markerStateArray[markerIndex].Value)
				{
					// Cleared on both graphs first, because UpdateMarkerText sets the mode on only
					// one of them.
					ClearMarker(markerIndex);
					UpdateMarkerText(markerIndex);
				}
				if (!m_viewContainer.ActiveFunction.InputInProgress())
				{
					m_viewContainer.ActiveFunction.EndInput();
				}
			}
		}

		private void ClearMarker(int index)
		{
			m_spectrumGraph.Markers[index].Mode = MarkerMode.NoMarker;
			m_freqScanSpecgraph.Markers[index].Mode = MarkerMode.NoMarker;
		}

		private void RefreshMarker(RefreshType refreshType)
		{
			// The local RefreshType is converted through its integer value, so both enums must
			// keep matching numbers.
			m_spectrumGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)(int)refreshType);
			m_freqScanSpecgraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)(int)refreshType);
		}

		/// <summary>
		/// Writes yList[0] into the MarkerY slot of the handler's selected marker, along with the
		/// current unit and impedance.
		/// </summary>
		private void GetMarkerAbsYValue(Keysight.Ccl.Api.UI.ListValue yList)
		{
			IMarkerYParameterArray markerYParameterArray = m_data.SafeGet<IMarkerYParameterArray>("MarkerY");
			IImpedanceParameter impedanceParameter = m_data.SafeGet<IImpedanceParameter>("Impedance");
			IAmplitudeUnitParameter amplitudeUnitParameter = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
			IAmplitudeParameterArray amplitudeParameterArray = m_data.SafeGet<IAmplitudeParameterArray>(NameStrings.MarkerYScpi);
			int markerIndex = m_markerDataHandler.GetSelectedMarker() - 1;
			markerYParameterArray[markerIndex].AmplitudeUnit = amplitudeUnitParameter;
			markerYParameterArray[markerIndex].Impedance = impedanceParameter;
			markerYParameterArray[markerIndex].Value = (float)yList[0];
			// Normal markers on a linear, non-decibel Y unit get a format string that appends the
			// unit name.
			if (m_markerDataHandler.GetMarkerType(markerIndex) == MarkerDepInfos.MarkerType.NormalMarker && m_viewContainer.IFSpecResultControl.SpectrumGraph.IsYLinUnit() && EmiUtilities.GetYUnitType(amplitudeUnitParameter) != YUnitType.Decibels)
			{
				markerYParameterArray[markerIndex].FormatString = "{0:A4} " + amplitudeUnitParameter;
			}
		}

		/// <summary>
		/// markerNum is a 0-based index. The trace value chooses the graph: values up to Trace3
		/// draw on the spectrum graph and later ones on the frequency-scan graph. This relies on
		/// the enum order, and unlisted values fall back to spectrum trace 1.
		/// </summary>
		private void UpdateMarkerText(int markerNum)
		{
			MarkerDepInfos.MarkerType markerType = m_markerDataHandler.GetMarkerType(markerNum);
			MarkerTraceEnum markerTraceEnum = (MarkerTraceEnum)m_markerDataHandler.GetMarkerTrace(markerNum);
			m_spectrumGraph.Markers[markerNum].RefNumber = m_markerDataHandler.GetMarkerReference(markerNum);
			m_freqScanSpecgraph.Markers[markerNum].RefNumber = m_markerDataHandler.GetMarkerReference(markerNum);
			switch (markerTraceEnum)
			{
			default:
				m_spectrumGraph.Markers[markerNum].TraceData = m_spectrumGraph.Traces[0];
				break;
			case MarkerTraceEnum.Trace2:
				m_spectrumGraph.Markers[markerNum].TraceData = m_spectrumGraph.Traces[1];
				break;
			case MarkerTraceEnum.Trace3:
				m_spectrumGraph.Markers[markerNum].TraceData = m_spectrumGraph.Traces[2];
				break;
			case MarkerTraceEnum.FreqScanTrace1:
				m_freqScanSpecgraph.Markers[markerNum].TraceData = m_freqScanSpecgraph.Traces[0];
				break;
			case MarkerTraceEnum.FreqScanTrace2:
				m_freqScanSpecgraph.Markers[markerNum].TraceData = m_freqScanSpecgraph.Traces[1];
				break;
			case MarkerTraceEnum.FreqScanTrace3:
				m_freqScanSpecgraph.Markers[markerNum].TraceData = m_freqScanSpecgraph.Traces[2];
				break;
			}
			if (markerTraceEnum <= MarkerTraceEnum.Trace3)
			{
				SetMarkerPointer(m_spectrumGraph, markerNum, markerType);
				m_spectrumGraph.Markers[markerNum].X = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
				m_spectrumGraph.Markers[markerNum].Y = m_markerDataHandler.GetMarkerAbsYPosition(markerNum);
				GetMarkerAbsYValue(m_markerDataHandler.GetMarkerYList(markerNum));
				IMarkerYParameterArray markerYParameterArray = m_data.SafeGet<IMarkerYParameterArray>("MarkerY");
				if (markerYParameterArray == null)
				{
					return;
				}
				// Normal markers put the formatted Y text on the readout's second line. Delta
				// markers pass the raw value so the readout applies its own format. Other types
				// leave the readout unchanged.
				switch (m_markerDataHandler.GetMarkerType(markerNum))
				{
				case MarkerDepInfos.MarkerType.NormalMarker:
					m_spectrumGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
					m_spectrumGraph.MarkerReadOut.SecondLineText.FormatedString = "";
					m_spectrumGraph.MarkerReadOut.SecondLineText.FormatedString += markerYParameterArray[markerNum].FormattedValue;
					break;
				case MarkerDepInfos.MarkerType.DeltaMarker:
					m_spectrumGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
					m_spectrumGraph.MarkerReadOut.SecondLineText.Value = markerYParameterArray[markerNum].Value;
					break;
				}
			}
			else
			{
				SetMarkerPointer(m_freqScanSpecgraph, markerNum, markerType);
				m_freqScanSpecgraph.Markers[markerNum].X = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
				m_freqScanSpecgraph.Markers[markerNum].Y = m_markerDataHandler.GetMarkerAbsYPosition(markerNum);
				GetMarkerAbsYValue(m_markerDataHandler.GetMarkerYList(markerNum));
				IMarkerYParameterArray markerYParameterArray2 = m_data.SafeGet<IMarkerYParameterArray>("MarkerY");
				if (markerYParameterArray2 == null)
				{
					return;
				}
				switch (m_markerDataHandler.GetMarkerType(markerNum))
				{
				case MarkerDepInfos.MarkerType.NormalMarker:
					m_freqScanSpecgraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
					m_freqScanSpecgraph.MarkerReadOut.SecondLineText.FormatedString = "";
					m_freqScanSpecgraph.MarkerReadOut.SecondLineText.FormatedString += markerYParameterArray2[markerNum].FormattedValue;
					break;
				case MarkerDepInfos.MarkerType.DeltaMarker:
					m_freqScanSpecgraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
					m_freqScanSpecgraph.MarkerReadOut.SecondLineText.Value = markerYParameterArray2[markerNum].Value;
					break;
				}
			}
		}

		/// <summary>
		/// Maps the marker type to a draw mode, hiding any other type, and makes this marker the
		/// graph's selected one (1-based).
		/// </summary>
		private void SetMarkerPointer(DisplayBase graph, int markerNum, MarkerDepInfos.MarkerType markerType)
		{
			switch (markerType)
			{
			case MarkerDepInfos.MarkerType.NormalMarker:
				graph.Markers[markerNum].Mode = MarkerMode.Normal;
				break;
			case MarkerDepInfos.MarkerType.DeltaMarker:
				graph.Markers[markerNum].Mode = MarkerMode.Delta;
				break;
			default:
				graph.Markers[markerNum].Mode = MarkerMode.NoMarker;
				break;
			}
			graph.SelectedMarker = markerNum + 1;
		}

		/// <summary>
		/// Scales to the largest unit whose threshold the magnitude reaches and keeps two decimals.
		/// For example, 2500000 gives "2.50MHz" and -1500 gives "-1.50KHz".
		/// </summary>
		private string GetFormattedX(double val)
		{
			if (Math.Abs(val) >= 1000000000.0)
			{
				val *= 1E-09;
				return val.ToString("F2") + "GHz";
			}
			if (Math.Abs(val) >= 1000000.0)
			{
				val *= 1E-06;
				return val.ToString("F2") + "MHz";
			}
			if (Math.Abs(val) >= 1000.0)
			{
				val *= 0.001;
				return val.ToString("F2") + "KHz";
			}
			return val.ToString("F2") + "Hz";
		}
	}
}
