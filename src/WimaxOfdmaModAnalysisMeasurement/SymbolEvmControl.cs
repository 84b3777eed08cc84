/*
 * Draws a per-symbol error trace for one zone as a colored point graph, taking its results and its
 * scale settings from the parent measurement's data dictionary. DrawResults calls OnTraceUpdated,
 * which reads the symbol-major error vector and limits the symbol count to whole symbols. It then
 * builds a color for each element through SymbolColorMapUpdate and reorders values and colors into
 * subcarrier-major order before updating trace 0. After that it applies the segment and draw
 * settings and runs ScaleX and ScaleY. ControlActivate subscribes handlers to the scale and
 * DirtyMarker parameters and ControlInactivate removes the same ones, so the two calls must be
 * paired. Whenever scaling code writes a parameter back, it detaches its own handler first, so the
 * write does not queue another rescale.
 */
using Agilent.Common.MemoryManager;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    using XRefPositionIQ = Agilent.SA.Types.XRefPositionIQ;
    using YRefPosition = Agilent.SA.Types.YRefPosition;
    using ScaleType = Agilent.SA.Types.ScaleType;
	[DesignerCategory("")] // avoid ambiguity with resource control
	public class SymbolEvmControl : ResultControl
	{
		/// <summary>
		/// The one-element color arrays and empty spans give OnTraceUpdated and
		/// SymbolColorMapUpdate something to compare lengths against on the first draw. The handler
		/// delegates are stored in fields so that ControlActivate and ControlInactivate add and
		/// remove the same instances.
		/// </summary>
		public SymbolEvmControl(IMeasurement parent, WimaxOfdmaModAnalysisViewContainer display)
		{
			InitializeComponent();
			m_ParentMeas = parent;
			m_ParentDisplay = display;
			m_data = m_ParentMeas.DataDictionary;

			m_SubcarrSymbolColorData = new short[1];
			m_colorVec = new short[1];
			m_SubcarrEvmVec = new SpannedArray<float>(0);
			m_traceVec = new SpannedArray<float>(0);

			m_measuredSymbols = 0;

			// Starting Y range of 0 to 5, used until ScaleY runs in the first DrawResults.
			m_ErrorVsSymbolGraph.YMin = 0;
			m_ErrorVsSymbolGraph.YRange = 5;
			m_ErrorVsSymbolGraph.NumOfTraces = 2;

			m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
			m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
			m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
			m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);
			m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

			DefaultGraph = m_ErrorVsSymbolGraph;
		}

		private IqErrorVsSymbolGraph m_ErrorVsSymbolGraph;
		private IContainer components = null;

		private IMeasurement m_ParentMeas = null;
		private WimaxOfdmaModAnalysisViewContainer m_ParentDisplay = null;
		private IDataDictionary m_data; // for short name

		/// <summary>
		/// Copy of ResSymbolErrorVec in its own symbol-major order, where the index is symbol *
		/// subcarriers + sub.
		/// </summary>
		private SpannedArray<float> m_SubcarrEvmVec;
		/// <summary>
		/// The same values reordered to subcarrier-major; this is the buffer handed to trace 0.
		/// </summary>
		private SpannedArray<float> m_traceVec;
		/// <summary>
		/// Burst id for each element of the zone, in the same symbol-major order as the error
		/// vector.
		/// </summary>
		private int[] m_DataBurstV;

		/// <summary>
		/// Number of symbols drawn. It is the region interval clamped to the number of whole
		/// symbols the result vector holds, and DrawResults uses it as the segment count.
		/// </summary>
		private int m_measuredSymbols;

		/// <summary>
		/// Color index for each element in symbol-major order. OnTraceUpdated copies it into
		/// m_colorVec in transposed order.
		/// </summary>
		private short[] m_SubcarrSymbolColorData;
		private short[] m_colorVec;

		/// <summary>
		/// Line colors, draw type and symbol shapes that DrawResults passes to CDraw on every draw.
		/// </summary>
		private Color[] m_SegmentLineColor = new Color[] { Color.Red, Color.Red};
		private GraphDrawType[] m_GraphDrawType = new GraphDrawType[] { GraphDrawType.Segpoint };
		private SymbolDrawType[] m_SymbolDrawType = new SymbolDrawType[] { SymbolDrawType.Square, SymbolDrawType.Inverted };

		private EventHandler m_XScale_ChangedHandler;
		private EventHandler m_YScale_ChangedHandler;
		private EventHandler m_XAutoScale_ChangedHandler;
		private EventHandler m_YAutoScale_ChangedHandler;

		private EventHandler m_dirtyMarkerHandler;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Replaces the buffers with empty ones. The next OnTraceUpdated and SymbolColorMapUpdate
		/// see the length mismatch and allocate again.
		/// </summary>
		public void ReleaseResources()
		{
			// release the custom resources here
			m_traceVec = new SpannedArray<float>(0);
			m_SubcarrEvmVec = new SpannedArray<float>(0);
			m_DataBurstV = new int[0];
			m_ErrorVsSymbolGraph.Traces.ReleaseResources();
		}

		public void ControlActivate()
		{
			// Subscribe to the DirtyMarker event
			var dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
			// The handler is also called once at once, so marker visibility matches the current
			// value without waiting for a change.
			dirtyMarkerParam.AfterValueChanged += m_dirtyMarkerHandler;
			dirtyMarker_ValueChanged(this, EventArgs.Empty);

			// Update graph based on scale params.
			var xRefParam = m_data["XRefValueErrVsSymbol"] as IDoubleParameter;
			var xDivParam = m_data["XScaleDivErrVsSymbol"] as IDoubleParameter;
			var xRefPositionParam = m_data["XRefPositionErrVsSymbol"] as IEnumParameter;
			var xAutoParam = m_data["XAutoScalingErrVsSymbol"] as IBooleanParameter;

			// Changes to ref, division or position go to the manual path, AdjustXScale, while the
			// auto flag goes to ScaleX.
			xRefParam.AfterValueChanged += m_XScale_ChangedHandler;
			xDivParam.AfterValueChanged += m_XScale_ChangedHandler;
			xRefPositionParam.AfterValueChanged += m_XScale_ChangedHandler;
			xAutoParam.AfterValueChanged += m_XAutoScale_ChangedHandler;

			var ylinRefParam = m_data["YRefValueLinErrVsSymbol"] as IDoubleParameter;
			var ylinDivParam = m_data["YScaleDivLinErrVsSymbol"] as IDoubleParameter;
			var ylinRefPositionParam = m_data["YRefPositionLinErrVsSymbol"] as IEnumParameter;
			var ylinAutoParam = m_data["YAutoScalingLinErrVsSymbol"] as IBooleanParameter;

			var yscaletypeParam = m_data["YScaleTypeErrVsSymbol"] as IEnumParameter;

			var ylogRefParam = m_data["YRefValueLogErrVsSymbol"] as IDoubleParameter;
			var ylogDivParam = m_data["YScaleDivLogErrVsSymbol"] as IDoubleParameter;
			var ylogRefPositionParam = m_data["YRefPositionLogErrVsSymbol"] as IEnumParameter;
			var ylogAutoParam = m_data["YAutoScalingLogErrVsSymbol"] as IBooleanParameter;

			// The linear set, the log set and the scale type are all subscribed whatever the
			// current scale type is, so switching between linear and log needs no new
			// subscription. Calling ControlActivate twice without ControlInactivate would attach
			// every handler twice.
			ylinRefParam.AfterValueChanged += m_YScale_ChangedHandler;
			ylinDivParam.AfterValueChanged += m_YScale_ChangedHandler;
			ylinRefPositionParam.AfterValueChanged += m_YScale_ChangedHandler;
			ylinAutoParam.AfterValueChanged += m_YAutoScale_ChangedHandler;

			yscaletypeParam.AfterValueChanged += m_YScale_ChangedHandler;
			ylogRefParam.AfterValueChanged += m_YScale_ChangedHandler;
			ylogDivParam.AfterValueChanged += m_YScale_ChangedHandler;
			ylogRefPositionParam.AfterValueChanged += m_YScale_ChangedHandler;
			ylogAutoParam.AfterValueChanged += m_YAutoScale_ChangedHandler;
		}

		public void ControlInactivate()
		{
			// Unsubscribe from the DirtyMarker event
			var dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
			// Mirrors ControlActivate one for one; any parameter added there must also be detached
			// here.
			dirtyMarkerParam.AfterValueChanged -= m_dirtyMarkerHandler;


			// Clean event handers.
			var xRefParam = m_data["XRefValueErrVsSymbol"] as IDoubleParameter;
			var xDivParam = m_data["XScaleDivErrVsSymbol"] as IDoubleParameter;
			var xRefPositionParam = m_data["XRefPositionErrVsSymbol"] as IEnumParameter;
			var xAutoParam = m_data["XAutoScalingErrVsSymbol"] as IBooleanParameter;

			xRefParam.AfterValueChanged -= m_XScale_ChangedHandler;
			xDivParam.AfterValueChanged -= m_XScale_ChangedHandler;
			xRefPositionParam.AfterValueChanged -= m_XScale_ChangedHandler;
			xAutoParam.AfterValueChanged -= m_XAutoScale_ChangedHandler;

			var ylinRefParam = m_data["YRefValueLinErrVsSymbol"] as IDoubleParameter;
			var ylinDivParam = m_data["YScaleDivLinErrVsSymbol"] as IDoubleParameter;
			var ylinRefPositionParam = m_data["YRefPositionLinErrVsSymbol"] as IEnumParameter;
			var ylinAutoParam = m_data["YAutoScalingLinErrVsSymbol"] as IBooleanParameter;

			var yscaletypeParam = m_data["YScaleTypeErrVsSymbol"] as IEnumParameter;

			var ylogRefParam = m_data["YRefValueLogErrVsSymbol"] as IDoubleParameter;
			var ylogDivParam = m_data["YScaleDivLogErrVsSymbol"] as IDoubleParameter;
			var ylogRefPositionParam = m_data["YRefPositionLogErrVsSymbol"] as IEnumParameter;
			var ylogAutoParam = m_data["YAutoScalingLogErrVsSymbol"] as IBooleanParameter;

			ylinRefParam.AfterValueChanged -= m_YScale_ChangedHandler;
			ylinDivParam.AfterValueChanged -= m_YScale_ChangedHandler;
			ylinRefPositionParam.AfterValueChanged -= m_YScale_ChangedHandler;
			ylinAutoParam.AfterValueChanged -= m_YAutoScale_ChangedHandler;

			yscaletypeParam.AfterValueChanged -= m_YScale_ChangedHandler;
			ylogRefParam.AfterValueChanged -= m_YScale_ChangedHandler;
			ylogDivParam.AfterValueChanged -= m_YScale_ChangedHandler;
			ylogRefPositionParam.AfterValueChanged -= m_YScale_ChangedHandler;
			ylogAutoParam.AfterValueChanged -= m_YAutoScale_ChangedHandler;

		}

	    public delegate void AdjustScale();
		
		/// <summary>
		/// The four handlers below do no work themselves. They hand a scaling method to
		/// ControlsHelper.SafeBeginInvoke so the graph is changed through the control.
		/// </summary>
		private void XScale_Changed(object sender, EventArgs e)
		{
			// Update graph.
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(AdjustXScale));
		}

		private void XAutoScale_Changed(object sender, EventArgs e)
		{
			// Update graph.
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(ScaleX));
		}

		private void YScale_Changed(object sender, EventArgs e)
		{
			// Update graph.
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(AdjustYScale));
		}

		private void YAutoScale_Changed(object sender, EventArgs e)
		{
			// Update graph.
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(ScaleY));
		}

		/// <summary>
		/// In auto mode the X range spans the setup zone. For example, an offset of 0 and an
		/// interval of 20 give XMin 0 and XMax 19, so the division is 1.9 and the ref is XMin + 1.9
		/// * refPosition.
		/// </summary>
		private void ScaleX()
		{
			var xAutoParam = m_data["XAutoScalingErrVsSymbol"] as IBooleanParameter;

			if (xAutoParam.Value)
			{

				var setupZoneOffsetParam = m_data["SetupZoneOffset"] as IIntParameter;
				var setupZoneIntervalParam = m_data["SetupZoneInterval"] as IIntParameter;
				var xRefParam = m_data["XRefValueErrVsSymbol"] as IDoubleParameter;
				var xDivParam = m_data["XScaleDivErrVsSymbol"] as IDoubleParameter;
				var xRefPositionParam = m_data["XRefPositionErrVsSymbol"] as IEnumParameter;

				double XMin = setupZoneOffsetParam.Value;
				double XMax = setupZoneOffsetParam.Value + setupZoneIntervalParam.Value - 1;

				// With an interval of 5 and a minimum division of 1, (4 - 0) / 10 = 0.4 is below
				// the minimum, so XMax becomes 0 + 10 = 10 and the division written back is 1.
				if ((XMax - XMin) / 10 < xDivParam.MinValue)
				{
					// fix Max so that the user does not see an unexpected update
					XMax = XMin + (int)(xDivParam.MinValue * 10);
				}

				m_ErrorVsSymbolGraph.SetUpXRange(XMin, XMax);
				m_ErrorVsSymbolGraph.XLeftText.Value = XMin;
				m_ErrorVsSymbolGraph.XRightText.Value = XMax;

				int refPosition = (int)xRefPositionParam.Value;
				// Without detaching, these writes would queue AdjustXScale, which turns auto
				// scaling off.
				xRefParam.AfterValueChanged -= m_XScale_ChangedHandler;
				xDivParam.AfterValueChanged -= m_XScale_ChangedHandler;

				xDivParam.Value = (XMax - XMin) / 10;
				// The numeric value of the position enum counts divisions up from XMin, using the
				// division just written.
				xRefParam.Value = XMin + xDivParam.Value * refPosition;

				xRefParam.AfterValueChanged += m_XScale_ChangedHandler;
				xDivParam.AfterValueChanged += m_XScale_ChangedHandler;
			}
			else
			{
				AdjustXScale();
			}
		}

		/// <summary>
		/// Coordinate type and scale factor are set first in both branches, because auto mode then
		/// reads the range back from CScale.
		/// </summary>
		private void ScaleY()
		{
			IBooleanParameter yAutoParam;

			var yscaletypeParam = m_data["YScaleTypeErrVsSymbol"] as IEnumParameter;

			if ((ScaleType)yscaletypeParam.Value == ScaleType.Linear)
			{
				yAutoParam = m_data["YAutoScalingLinErrVsSymbol"] as IBooleanParameter;
				m_ErrorVsSymbolGraph.CScale.YCoordinate = YCoordType.Linear;
				m_ErrorVsSymbolGraph.CScale.YScaleFactor = 100.0;	// underlying percent
			}
			else
			{
				yAutoParam = m_data["YAutoScalingLogErrVsSymbol"] as IBooleanParameter;
				m_ErrorVsSymbolGraph.CScale.YCoordinate = YCoordType.DB;
				m_ErrorVsSymbolGraph.CScale.YScaleFactor = 1.0;		// underlying dB
			}

			if (yAutoParam.Value)
			{
				IDoubleParameter yRefParam;
				IDoubleParameter yDivParam;
				IEnumParameter yRefPositionParam;
				if ((ScaleType)yscaletypeParam.Value == ScaleType.Linear)
				{
					yRefParam = m_data["YRefValueLinErrVsSymbol"] as IDoubleParameter;
					yDivParam = m_data["YScaleDivLinErrVsSymbol"] as IDoubleParameter;
					yRefPositionParam = m_data["YRefPositionLinErrVsSymbol"] as IEnumParameter;
				}
				else
				{
					yRefParam = m_data["YRefValueLogErrVsSymbol"] as IDoubleParameter;
					yDivParam = m_data["YScaleDivLogErrVsSymbol"] as IDoubleParameter;
					yRefPositionParam = m_data["YRefPositionLogErrVsSymbol"] as IEnumParameter;
				}
				// After switching to auto style the range is taken from CScale.YMax and
				// CScale.YMin and not from any parameter.
				m_ErrorVsSymbolGraph.CScale.YStyle = YAxisType.Auto;
				double YMax = m_ErrorVsSymbolGraph.CScale.YMax;
				double YMin = m_ErrorVsSymbolGraph.CScale.YMin;

				m_ErrorVsSymbolGraph.SetUpYRange(YMin, YMax);

				int refPosition = (int)yRefPositionParam.Value;
				yRefParam.AfterValueChanged -= m_YScale_ChangedHandler;
				yDivParam.AfterValueChanged -= m_YScale_ChangedHandler;

				yDivParam.Value = (YMax - YMin) / 10;
				// Unlike X, the Y ref counts divisions down from the top. For example, YMin 0,
				// YMax 5 and refPosition 0 give a division of 0.5 and a ref of 5.
				yRefParam.Value = YMax - yDivParam.Value * refPosition;

				yRefParam.AfterValueChanged += m_YScale_ChangedHandler;
				yDivParam.AfterValueChanged += m_YScale_ChangedHandler;
				UpdateYrefAnnot();
			}
			else
			{
				m_ErrorVsSymbolGraph.CScale.YStyle = YAxisType.Manual;
				AdjustYScale();
			}
		}

		/// <summary>
		/// If ResBebopZoneNumSubcarriers is 0 or less, symCount is 0 and nothing is drawn. If the
		/// result vector is missing, m_measuredSymbols keeps the raw interval value and the trace
		/// is left unchanged.
		/// </summary>
		private void OnTraceUpdated()
		{
			// Draw data with for loop operation instead of copy
			var Work1 = m_data.SafeGet<SAListParameter<float>>("ResSymbolErrorVec");
			var ParamRegionIntervalInSymbol = m_data["ParamRegionIntervalInSymbol"] as IIntParameter;
			var ResBebopZoneNumSubCarriers = m_data["ResBebopZoneNumSubcarriers"] as IIntParameter;
		    m_measuredSymbols = ParamRegionIntervalInSymbol.Value;

			if (null != Work1)
			{
				int symCount;

				if (ResBebopZoneNumSubCarriers.Value > 0)
				{
					// Integer division drops a trailing partial symbol. A length of 100 with 12
					// subcarriers gives 8 symbols, so an interval of 10 is clamped to 8.
					symCount = Work1.Value.Length / ResBebopZoneNumSubCarriers.Value;
				}
				else
				{
					symCount = 0;
				}

				if (m_measuredSymbols > symCount)
				{
					m_measuredSymbols = symCount;
				}

			}


			if (Work1 != null && m_measuredSymbols > 0)
			{
				// nrTrace covers only whole symbols, so it can be shorter than the full error
				// vector copied below.
				int nrTrace = m_measuredSymbols * ResBebopZoneNumSubCarriers.Value;
				if (m_traceVec.Length != nrTrace)
				{
                    m_traceVec = new SpannedArray<float>(nrTrace);
				}

				if (m_SubcarrEvmVec.Length != Work1.Value.Length)
				{
					m_SubcarrEvmVec = new SpannedArray<float>(Work1.Value.Length);
				}

				for (int i = 0; i < Work1.Value.Length; i++)
				{
					m_SubcarrEvmVec[i] = Convert.ToSingle(Work1.Value[i]);
				}

				// Must run before the transpose loop, which reads m_SubcarrSymbolColorData.
				SymbolColorMapUpdate(m_measuredSymbols);

				int index;
				int newIndex;
				// Transposes symbol-major to subcarrier-major. With 3 subcarriers and 2 symbols,
				// element (symbol 1, sub 0) moves from index 3 to 0 * 2 + 1 = 1. Each run of
				// m_measuredSymbols points is then one subcarrier across all symbols, which
				// matches the SegCount set in DrawResults.
				for (int symbol = 0; symbol < m_measuredSymbols; symbol++)
				{
					for (int sub = 0; sub < ResBebopZoneNumSubCarriers.Value; sub++)
					{
						index = symbol * ResBebopZoneNumSubCarriers.Value + sub;
						newIndex = sub * m_measuredSymbols + symbol;
						m_traceVec[newIndex] = m_SubcarrEvmVec[index];
						m_colorVec[newIndex] = m_SubcarrSymbolColorData[index];
					}
				}

				int SymOffset = Utilities.GetSymbolOffsetForSymbolTraceAxis(m_data);
				// The first argument is the shared symbol-axis offset, and nrTrace is passed as
				// both counts.
				m_ErrorVsSymbolGraph.Traces[0].Update((double)SymOffset, 1, m_traceVec, nrTrace, nrTrace);
			}
		}

		/// <summary>
		/// Applies the manual ref, division and position. A manual edit made while auto is on
		/// switches auto off, and the auto handler is detached for that write so that no ScaleX is
		/// queued.
		/// </summary>
		private void AdjustXScale()
		{
			var xRefParam = m_data["XRefValueErrVsSymbol"] as IDoubleParameter;
			var xDivParam = m_data["XScaleDivErrVsSymbol"] as IDoubleParameter;
			var xRefPositionParam = m_data["XRefPositionErrVsSymbol"] as IEnumParameter;
			var xAutoParam = m_data["XAutoScalingErrVsSymbol"] as IBooleanParameter;
			GraphScale.AdjustXScale(m_ErrorVsSymbolGraph, xRefParam.Value, xDivParam.Value, (XRefPositionIQ)xRefPositionParam.Value);
			if (xAutoParam.Value)
			{
				xAutoParam.AfterValueChanged -= m_XAutoScale_ChangedHandler;
				xAutoParam.Value = false;
				xAutoParam.AfterValueChanged += m_XAutoScale_ChangedHandler;
			}
		}

		/// <summary>
		/// Same flow as AdjustXScale, but it uses the linear or log parameter set chosen by the
		/// scale type and also refreshes the ref annotation.
		/// </summary>
		private void AdjustYScale()
		{
			IDoubleParameter yRefParam;
			IDoubleParameter  yDivParam;
			IEnumParameter yRefPositionParam;
			IBooleanParameter yAutoParam;

			var yscaletypeParam = m_data["YScaleTypeErrVsSymbol"] as IEnumParameter;

			if ((ScaleType)yscaletypeParam.Value == ScaleType.Linear)
			{
				yRefParam = m_data["YRefValueLinErrVsSymbol"] as IDoubleParameter;
				yDivParam = m_data["YScaleDivLinErrVsSymbol"] as IDoubleParameter;
				yRefPositionParam = m_data["YRefPositionLinErrVsSymbol"] as IEnumParameter;
				yAutoParam = m_data["YAutoScalingLinErrVsSymbol"] as IBooleanParameter;
				m_ErrorVsSymbolGraph.CScale.YCoordinate = YCoordType.Linear;
				m_ErrorVsSymbolGraph.CScale.YScaleFactor = 100.0;	// underlying percent
			}
			else
			{
				yRefParam = m_data["YRefValueLogErrVsSymbol"] as IDoubleParameter;
				yDivParam = m_data["YScaleDivLogErrVsSymbol"] as IDoubleParameter;
				yRefPositionParam = m_data["YRefPositionLogErrVsSymbol"] as IEnumParameter;
				yAutoParam = m_data["YAutoScalingLogErrVsSymbol"] as IBooleanParameter;
				m_ErrorVsSymbolGraph.CScale.YCoordinate = YCoordType.DB;
				m_ErrorVsSymbolGraph.CScale.YScaleFactor = 1.0;		// underlying dB
			}

			GraphScale.AdjustYScale(m_ErrorVsSymbolGraph, yRefParam.Value, yDivParam.Value, (YRefPosition)yRefPositionParam.Value);
			UpdateYrefAnnot();
			if (yAutoParam.Value)
			{
				yAutoParam.AfterValueChanged -= m_YAutoScale_ChangedHandler;
				yAutoParam.Value = false;
				yAutoParam.AfterValueChanged += m_YAutoScale_ChangedHandler;
			}
		}

		/// <summary>
		/// Shows the ref value of the active scale type, with percent or dB units to match.
		/// </summary>
		private void UpdateYrefAnnot()
		{
			var yscaletypeParam = m_data["YScaleTypeErrVsSymbol"] as IEnumParameter;
			IDoubleParameter yRefParam;
			if ((ScaleType)yscaletypeParam.Value == ScaleType.Linear)
			{
				yRefParam = m_data["YRefValueLinErrVsSymbol"] as IDoubleParameter;
				m_ErrorVsSymbolGraph.YRef.UnitType = YUnitType.unitPERCENT;
			}
			else
			{
				yRefParam = m_data["YRefValueLogErrVsSymbol"] as IDoubleParameter;
				m_ErrorVsSymbolGraph.YRef.UnitType = YUnitType.unitDB;
			}
			m_ErrorVsSymbolGraph.YRef.Value = yRefParam.Value;
		}

		/// <summary>
		/// Builds one color index for each of numSymbols * subcarriers elements in symbol-major
		/// order. The loop reads m_DataBurstV up to numZoneSubcarr, so ResBebopDataBurstV is
		/// expected to hold at least that many entries.
		/// </summary>
		private void SymbolColorMapUpdate(int numSymbols)
		{
			// parameter data array
			var paramDataBurstV = m_data.SafeGet<IListParameter>("ResBebopDataBurstV");
			var paramSubEvm = m_data.SafeGet<SAListParameter<float>>("ResSymbolErrorVec");
			var paramSubcarrSyms = m_data["ResBebopZoneNumSubcarriers"] as IIntParameter;

			// temp array for color map data
			int numZoneSubcarr = numSymbols * paramSubcarrSyms.Value;
			if (m_SubcarrSymbolColorData == null || m_SubcarrSymbolColorData.Length != numZoneSubcarr)
			{
				m_SubcarrSymbolColorData = new short[numZoneSubcarr];
			}

		    if (m_colorVec == null || m_colorVec.Length != numZoneSubcarr)
		    {
		        m_colorVec = new short[paramDataBurstV.Value.Length];
		    }

            if (m_DataBurstV == null || m_DataBurstV.Length != paramDataBurstV.Value.Length)
            {
                m_DataBurstV = new int[paramDataBurstV.Value.Length];
            }

			paramDataBurstV.Value.CopyTo(m_DataBurstV, 0);


			// color map index
			IListParameter colormapData = Utilities.getColorIndex(m_data);

			// The fill flag is set only when the burst analysis method is Auto and is passed on to
			// GetColor.
			bool fillColor = false;
			var paramAnalysisMode = m_data["SetupBurstAnalysisMethod"] as IEnumParameter;
			if (paramAnalysisMode.Value.Equals(BurstAnalysisMethod.Auto))
			{
				fillColor = true;
			}

			// Burst to use, rendered by OFDMA-BEBOP algorithm
			int offset = Utilities.GetBurstOffset(m_data);

			// A burst id k from 1 to the active list length is mapped through the active list as
			// value[k - 1] + 1. With id 3 and an active list of [5, 2, 7], burstIndex is 8.
			var paramActiveBurst = m_data.SafeGet<IListParameter>("ResActiveBurstIndex");
			for (int currCarrSymIndex = 0; currCarrSymIndex < numZoneSubcarr; currCarrSymIndex++)
			{
				int burstIndex = 1;

				// current symbol color map index
				if(paramActiveBurst != null && paramActiveBurst.Value.Length >= m_DataBurstV[currCarrSymIndex] && m_DataBurstV[currCarrSymIndex] > 0)
				{
					burstIndex = (int)paramActiveBurst.Value[m_DataBurstV[currCarrSymIndex] - 1] + 1;
				}
				else
				{
					// Ids of 0 or less, ids past the active list, and the case of no active list
					// use the raw burst id.
					burstIndex = m_DataBurstV[currCarrSymIndex];
				}

				// The burst offset is added only to positive indices, so 0 stays 0. With an offset
				// of 2, a burstIndex of 8 becomes 10.
				if (burstIndex > 0)
				{
				    burstIndex = burstIndex + offset;
				}

				m_SubcarrSymbolColorData[currCarrSymIndex] = SymbolColorMap.GetColor(
				    burstIndex, fillColor, colormapData);
			}
		}

		private void dirtyMarker_ValueChanged(object sender, EventArgs e)
		{
			// The parameter is read when the queued work runs, not when the event fires, so the
			// latest value is shown.
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
			{
				var paramDirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
				m_ErrorVsSymbolGraph.DirtyMarker.Visible = paramDirtyMarker.Value;
				m_ErrorVsSymbolGraph.Invalidate(false);
			}));
		}

		/// <summary>
		/// Trace data must be updated first, because SegCount and Segs below use m_measuredSymbols
		/// and m_colorVec. Scaling runs last, so auto Y reads a range that reflects the new data.
		/// </summary>
		public void DrawResults()
		{
			OnTraceUpdated();

			var yscaletypeParam = m_data["YScaleTypeErrVsSymbol"] as IEnumParameter;

			// Draw the red segment lines
			m_ErrorVsSymbolGraph.CData[0].SegCount = m_measuredSymbols;
			// These colors are the transposed per-element colors from OnTraceUpdated, and the
			// color table they index comes from SymbolColorMap.
			m_ErrorVsSymbolGraph.CData.Segs = m_colorVec;
			m_ErrorVsSymbolGraph.CDraw.SetSegColors(SymbolColorMap.GetColorTable(m_ErrorVsSymbolGraph));

			m_ErrorVsSymbolGraph.CDraw.SetColor(m_SegmentLineColor);
			m_ErrorVsSymbolGraph.CDraw.SetGraphType(m_GraphDrawType);

			m_ErrorVsSymbolGraph.CDraw.ShapeSize = 30;
			m_ErrorVsSymbolGraph.CDraw.SetSymTypes(m_SymbolDrawType);

			// Annotation
			m_ErrorVsSymbolGraph.CScale.IsAvgCalc = true;
			m_ErrorVsSymbolGraph.CDraw.AvgColor = m_ErrorVsSymbolGraph.Themes.NormalAnnotColor;
			m_ErrorVsSymbolGraph.CDraw.AvgLineWidth = 1.5f;

			m_ErrorVsSymbolGraph.CData.PointsPerSymbol = 1;
			m_ErrorVsSymbolGraph.CData.XPointsPerSymbol = 1;

			// The number of valid points comes from the buffer length. When no data arrived, the
			// length from the previous draw is kept.
			m_ErrorVsSymbolGraph.Traces[0].NumValidPoints = m_traceVec.Length;
			m_ErrorVsSymbolGraph.Traces[0].On = true;

			ScaleX();
			ScaleY();
			m_ErrorVsSymbolGraph.Refresh();
		}

		public IqErrorVsSymbolGraph ErrorVsSymbGraph
		{
			get { return m_ErrorVsSymbolGraph; }
		}

		#region Component Designer generated code

		/// <summary>
		/// Designer layout that docks the graph to fill the control. The constructor later
		/// overrides the initial Y minimum, the Y range and the trace count.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_ErrorVsSymbolGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
			this.SuspendLayout();
			// 
			// _border
			// 
			this._border.Name = "_border";
			this._border.Size = new System.Drawing.Size(376, 256);
			// 
			// m_ErrorVsSymbolGraph
			// 
			this.m_ErrorVsSymbolGraph.AllowDrop = true;
			this.m_ErrorVsSymbolGraph.AnnIsLinesTopAuto = true;
			this.m_ErrorVsSymbolGraph.AnnotationOn = true;
			this.m_ErrorVsSymbolGraph.AnnXColor = System.Drawing.Color.White;
			this.m_ErrorVsSymbolGraph.AnnXNumberType = default(Agilent.SA.Graph.DrawEngine.NumberType);
			this.m_ErrorVsSymbolGraph.AnnXTitle = "";
			this.m_ErrorVsSymbolGraph.AnnXVisible = false;
			this.m_ErrorVsSymbolGraph.AnnXYIsForeColor = true;
			this.m_ErrorVsSymbolGraph.AnnYColor = System.Drawing.Color.White;
			this.m_ErrorVsSymbolGraph.AnnYNumberType = default(Agilent.SA.Graph.DrawEngine.NumberType);
			this.m_ErrorVsSymbolGraph.AnnYTitle = "";
			this.m_ErrorVsSymbolGraph.AnnYVisible = false;
			this.m_ErrorVsSymbolGraph.BackColor = System.Drawing.Color.Black;
			this.m_ErrorVsSymbolGraph.BorderStyle = default(Agilent.SA.Graph.DrawEngine.BorderType);
			this.m_ErrorVsSymbolGraph.DataAsStrings = new string[] {
        ""};
			this.m_ErrorVsSymbolGraph.DataCount = 6;
			this.m_ErrorVsSymbolGraph.DataXUnit = "";
			this.m_ErrorVsSymbolGraph.DataYUnit = "";
			this.m_ErrorVsSymbolGraph.DebugMask = 0;
			this.m_ErrorVsSymbolGraph.DebugName = "";
			this.m_ErrorVsSymbolGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
			this.m_ErrorVsSymbolGraph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ErrorVsSymbolGraph.DrawAltColor = System.Drawing.Color.Red;
			this.m_ErrorVsSymbolGraph.DrawBarType = default(Agilent.SA.Graph.DrawEngine.BarDrawType);
			this.m_ErrorVsSymbolGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
			this.m_ErrorVsSymbolGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Point;
			this.m_ErrorVsSymbolGraph.DrawLimit = default(Agilent.SA.Graph.DrawEngine.DrawLimitType);
			this.m_ErrorVsSymbolGraph.DrawLineWidth = 0F;
			this.m_ErrorVsSymbolGraph.DrawPointType = default(Agilent.SA.Graph.DrawEngine.PointDrawType);
			this.m_ErrorVsSymbolGraph.DrawShapeSize = 180;
			this.m_ErrorVsSymbolGraph.DrawShapeType = default(Agilent.SA.Graph.DrawEngine.ShapeDrawType);
			this.m_ErrorVsSymbolGraph.DrawSymColor = System.Drawing.Color.Lime;
			this.m_ErrorVsSymbolGraph.DrawSymPilotShape = default(Agilent.SA.Graph.DrawEngine.StateType);
			this.m_ErrorVsSymbolGraph.DrawSymPilotSize = 15F;
			this.m_ErrorVsSymbolGraph.DrawSymStateShape = default(Agilent.SA.Graph.DrawEngine.StateType);
			this.m_ErrorVsSymbolGraph.DrawSymStateSize = 15F;
			this.m_ErrorVsSymbolGraph.DrawSymType = default(Agilent.SA.Graph.DrawEngine.SymbolDrawType);
			this.m_ErrorVsSymbolGraph.GraticuleOn = true;
			this.m_ErrorVsSymbolGraph.GridBackColor = System.Drawing.Color.Black;
			this.m_ErrorVsSymbolGraph.GridBorderColor = System.Drawing.Color.Gray;
			this.m_ErrorVsSymbolGraph.GridBorderLineWidth = 2F;
			this.m_ErrorVsSymbolGraph.GridBorderStyle = default(Agilent.SA.Graph.DrawEngine.BorderType);
			this.m_ErrorVsSymbolGraph.GridColor = System.Drawing.Color.Gray;
			this.m_ErrorVsSymbolGraph.GridLineWidth = 1F;
			this.m_ErrorVsSymbolGraph.GridText = new string[] {
        ""};
			this.m_ErrorVsSymbolGraph.GridVisible = true;
			this.m_ErrorVsSymbolGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dot;
			this.m_ErrorVsSymbolGraph.GridXMaxDecades = 10D;
			this.m_ErrorVsSymbolGraph.GridXTicks = ((short)(10));
			this.m_ErrorVsSymbolGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dot;
			this.m_ErrorVsSymbolGraph.GridYTicks = ((short)(10));
			this.m_ErrorVsSymbolGraph.IsChanged = false;
			this.m_ErrorVsSymbolGraph.IsCustomerMarker = false;
			this.m_ErrorVsSymbolGraph.IsKeyTranslateEnable = false;
			this.m_ErrorVsSymbolGraph.IsRefreshOnChanged = true;
			this.m_ErrorVsSymbolGraph.Location = new System.Drawing.Point(0, 0);
			this.m_ErrorVsSymbolGraph.MkrColor = System.Drawing.Color.Red;
			this.m_ErrorVsSymbolGraph.MkrIsOnDataPoint = true;
			this.m_ErrorVsSymbolGraph.MkrsCount = 0;
			this.m_ErrorVsSymbolGraph.MkrShape = default(Agilent.SA.Graph.DrawEngine.MkrShapeType);
			this.m_ErrorVsSymbolGraph.MkrsIsAnnotVisible = true;
			this.m_ErrorVsSymbolGraph.MkrsIsCustom = true;
			this.m_ErrorVsSymbolGraph.MkrsIsKeyEnable = true;
			this.m_ErrorVsSymbolGraph.MkrsIsMouseEnable = true;
			this.m_ErrorVsSymbolGraph.MkrsLineWidth = 0F;
			this.m_ErrorVsSymbolGraph.MkrVisible = false;
			this.m_ErrorVsSymbolGraph.Name = "m_ErrorVsSymbolGraph";
			this.m_ErrorVsSymbolGraph.NumHDisplayLines = 2;
			this.m_ErrorVsSymbolGraph.SclXCoordinate = default(Agilent.SA.Graph.DrawEngine.XCoordType);
			this.m_ErrorVsSymbolGraph.SclXDataMax = 10000000D;
			this.m_ErrorVsSymbolGraph.SclXDataMin = 1000000D;
			this.m_ErrorVsSymbolGraph.SclXStyle = default(Agilent.SA.Graph.DrawEngine.XAxisType);
			this.m_ErrorVsSymbolGraph.SclYCoordinate = default(Agilent.SA.Graph.DrawEngine.YCoordType);
			this.m_ErrorVsSymbolGraph.SclYMax = 0D;
			this.m_ErrorVsSymbolGraph.SclYMin = -120D;
			this.m_ErrorVsSymbolGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Manual;
			this.m_ErrorVsSymbolGraph.SelectedMarker = 1;
			this.m_ErrorVsSymbolGraph.SelectedTrace = 1;
			this.m_ErrorVsSymbolGraph.Size = new System.Drawing.Size(376, 256);
			this.m_ErrorVsSymbolGraph.TabIndex = 1;
			this.m_ErrorVsSymbolGraph.Text = "iqErrorVsSymbolGraph1";
			this.m_ErrorVsSymbolGraph.Title = "";
			this.m_ErrorVsSymbolGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.m_ErrorVsSymbolGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
			this.m_ErrorVsSymbolGraph.YCenter = null;
			// 
			// SymbolEvmControl
			// 
			this.Controls.Add(this.m_ErrorVsSymbolGraph);
			this.Name = "SymbolEvmControl";
			this.Size = new System.Drawing.Size(376, 256);
			this.Controls.SetChildIndex(this.m_ErrorVsSymbolGraph, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);
		}

		#endregion
    }
}
