/*
 * Shows WCDMA code-domain symbol power and chip power for one code channel on one graph whose x
 * axis counts chips. InitializeParameters binds the control to named parameters in a shared data
 * dictionary and subscribes its handlers, so it must run before any event arrives.
 * OnTraceDataUpdate reads both traces, repeats each symbol's power across that symbol's chips,
 * rescales both axes in auto or manual mode, places the two slot marker lines and loads graph
 * traces 0 and 1. The scale, composite, theme and dirty-marker handlers later adjust the same
 * graph, and each change is posted through ControlsHelper.SafeBeginInvoke.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Utilities;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasurementUI;
using Agilent.SA.Measurements.DemodMeasControls;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Measurements.WcdmaEnums;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using SpanDouble = Agilent.Common.MemoryManager.SpannedArray<double>;
using SpanFloat = Agilent.Common.MemoryManager.SpannedArray<float>;
using SpanInt = Agilent.Common.MemoryManager.SpannedArray<int>;
using SpanShort = Agilent.Common.MemoryManager.SpannedArray<short>;
using SpanSingle = Agilent.Common.MemoryManager.SpannedArray<float>;
using SpanUInt = Agilent.Common.MemoryManager.SpannedArray<uint>;
using Agilent.SA.Dsp;
namespace Agilent.SA.Measurements.CodeDomainWcdma
{
	[DesignerCategory("")]
	public class SymbolPowerInChipGraph : ResultControl
	{
		/// <summary>
		/// Raised only after a "TraceResults" refresh has redrawn the graph, and only when the
		/// device check passes.
		/// </summary>
		public event EventHandler TraceRefreshed;
		private SymbolPowerGraph m_symbolPowerGraph;
		private IContainer components;
		/// <summary>
		/// Graph trace slots: 0 holds symbol power expanded to chip resolution, and 1 holds chip
		/// power, which the composite setting switches on and off.
		/// </summary>
		public const int INDEX_SYM = 0;
		public const int INDEX_CHIP = 1;
		public const double NUM_OF_DIVS = 10; //(-120,0)/10=12
		/// <summary>
		/// Slot marker positions and widths are multiples of this chip count.
		/// </summary>
		public const int NUM_OF_CHIPS_PER_SLOT = 2560;
		public const int DEFAULT_NUM_OF_SLOTS = 15;
		/// <summary>
		/// Also used by SetManualYScale as the base for its reference offset.
		/// </summary>
		public const int DEFAULT_NUM_OF_SYMBOLS_PER_SLOT = 10;
		private IDataDictionary m_data;
		private IBooleanParameter m_dirtyFlag;
		/// <summary>
		/// m_traceIndex1 picks the symbol-power entry of the trace array and m_traceIndex2 the
		/// chip-power entry.
		/// </summary>
		private int m_traceIndex1 = 0;
		private int m_traceIndex2 = 0;
		private bool m_isDeviceSensitive = false;
		private IEnumParameter<RadioDevice> m_deviceSelectionMode;
		private RadioDevice m_deviceType;
		private IDoubleParameter m_yScaleDiv;
		private IDoubleParameter m_yScaleRef;
		private IEnumParameter m_yScaleRefPos;
		private IBooleanParameter m_yScaleAuto;
		private IDoubleParameter m_xScaleDiv;
		private IDoubleParameter m_xScaleRef;
		private IEnumParameter m_xScaleRefPos;
		private IBooleanParameter m_xScaleAuto;
		private IBooleanParameter m_chipPowerComposite;
		private IEnumParameter m_themes;
		/// <summary>
		/// Reused float buffers handed to the graph traces. ReleaseResources nulls them and the
		/// next trace update fills them again.
		/// </summary>
		private SpanSingle m_chipPowerTrace;
		private SpanSingle m_symbolPowerTraceInChip;
		private SAListParameterArray<double> m_traceArray;
		private IIntParameter m_sresCodeLevel;
		private IIntParameter m_sresCodeNumber;
		private IIntParameter m_sresMeasOffset;
		private IIntParameter m_sresMeasInterval;
		private IIntParameter m_sresTauValue;
		public SymbolPowerInChipGraph()
		{
			InitializeComponent();
			DefaultGraph = m_symbolPowerGraph;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Stores the data source and device settings, resolves every parameter and subscribes the
		/// handlers. Call it once before trace or scale events can fire.
		/// </summary>
		public void InitializeParameters(string name, bool isDeviceSensitive, RadioDevice deviceType, IDataDictionary data, int traceIndex1, int traceIndex2)
		{
			m_data = data;
			m_traceIndex1 = traceIndex1;
			m_traceIndex2 = traceIndex2;
			m_isDeviceSensitive = isDeviceSensitive;
			m_deviceSelectionMode = (IEnumParameter<RadioDevice>)m_data["Radio Device"];
			m_deviceType = deviceType;
			// Scale parameters are found by display name plus the name suffix, so each instance
			// binds to its own scale set. The composite, theme and dirty-marker parameters are not
			// suffixed.
			m_yScaleDiv = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + name);
			m_yScaleRef = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + name);
			m_yScaleRefPos = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + name);
			m_yScaleAuto = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + name);
			m_xScaleDiv = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + name);
			m_xScaleRef = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + name);
			m_xScaleRefPos = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + name);
			m_xScaleAuto = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + name);
			m_chipPowerComposite = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.ChipPowerComposite);
			m_themes = m_data.SafeGet<IEnumParameter>("Themes");
            m_dirtyFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
			// Must come after m_deviceType is set, because that field selects the tau parameter,
			// and before ConnectEventsToMgr, which subscribes to the fields resolved here.
			InitializeResultObjects();
			ConnectEventsToMgr();
			// Both slot lines start at chip 0 and one slot wide until UpdateSlotLines moves them.
			m_symbolPowerGraph.SlotLineOffset.Visible = true;
			m_symbolPowerGraph.SlotLineOffset.Width = NUM_OF_CHIPS_PER_SLOT;
			m_symbolPowerGraph.SlotLineOffset.X = 0;
			m_symbolPowerGraph.SlotLineInterval.Visible = true;
			m_symbolPowerGraph.SlotLineInterval.Width = NUM_OF_CHIPS_PER_SLOT;
			m_symbolPowerGraph.SlotLineInterval.X = 0;
		}
		private void InitializeResultObjects()
		{
			m_traceArray = m_data.SafeGet<SAListParameterArray<double>>(NameStrings.TraceArray);
			m_sresCodeLevel = m_data.SafeGet<IIntParameter>(NameStrings.SresCodeLevel);
			m_sresCodeNumber = m_data.SafeGet<IIntParameter>(NameStrings.SresCodeNumber);
			m_sresMeasInterval = m_data.SafeGet<IIntParameter>(NameStrings.SresMeasInterval);
			m_sresMeasOffset = m_data.SafeGet<IIntParameter>(NameStrings.SresMeasOffset);
			// BTS reads SresTDpch as the tau value, and every other device reads THsDpcch.
			if (m_deviceType == RadioDevice.BTS)
			{
				m_sresTauValue = m_data.SafeGet<IIntParameter>(NameStrings.SresTDpch);
			}
			else
			{
				m_sresTauValue = m_data.SafeGet<IIntParameter>(NameStrings.THsDpcch);
			}
		}
		private void ConnectEventsToMgr()
		{
			EventConnectionManager.Add(m_yScaleDiv, new EventHandler(this.YScaleRange_ValueChanged));
			EventConnectionManager.Add(m_yScaleRef, new EventHandler(this.YScaleRange_ValueChanged));
			// A change of the Y reference position is routed to both the auto and the range
			// handler, so it rescales in either mode.
			EventConnectionManager.Add(m_yScaleRefPos, new EventHandler(this.YScaleAuto_ValueChanged));
			EventConnectionManager.Add(m_yScaleRefPos, new EventHandler(this.YScaleRange_ValueChanged));
			EventConnectionManager.Add(m_yScaleAuto, new EventHandler(this.YScaleAuto_ValueChanged));
			EventConnectionManager.Add(m_xScaleDiv, new EventHandler(this.XScaleRange_ValueChanged));
			EventConnectionManager.Add(m_xScaleRef, new EventHandler(this.XScaleRange_ValueChanged));
			EventConnectionManager.Add(m_xScaleRefPos, new EventHandler(this.XScaleRange_ValueChanged));
			EventConnectionManager.Add(m_xScaleAuto, new EventHandler(this.XScaleAuto_ValueChanged));
			EventConnectionManager.Add(m_dirtyFlag, new EventHandler(this.DirtyFlag_ValueChanged));
			EventConnectionManager.Add(m_chipPowerComposite, new EventHandler(this.ChipPowerComposite_ValueChanged));
			EventConnectionManager.Add(m_themes, new EventHandler(this.Themes_ValueChanged));
		}
		private void InitializeComponent()
		{
            this.m_symbolPowerGraph = new Agilent.SA.Graph.SymbolPowerGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(456, 320);
            // 
            // m_symbolPowerGraph
            // 
            this.m_symbolPowerGraph.AllowDrop = true;
            this.m_symbolPowerGraph.AnnIsLinesTopAuto = true;
            this.m_symbolPowerGraph.AnnotationOn = true;
            this.m_symbolPowerGraph.AnnXColor = System.Drawing.Color.White;
            this.m_symbolPowerGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.GENERIC;
            this.m_symbolPowerGraph.AnnXTitle = "";
            this.m_symbolPowerGraph.AnnXVisible = false;
            this.m_symbolPowerGraph.AnnXYIsForeColor = true;
            this.m_symbolPowerGraph.AnnYColor = System.Drawing.Color.White;
            this.m_symbolPowerGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.GENERIC;
            this.m_symbolPowerGraph.AnnYTitle = "";
            this.m_symbolPowerGraph.AnnYVisible = false;
            this.m_symbolPowerGraph.BackColor = System.Drawing.Color.Black;
            this.m_symbolPowerGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.RECTANGLE;
            this.m_symbolPowerGraph.DataAsStrings = new string[] {
        ""};
            this.m_symbolPowerGraph.DataCount = 6;
            this.m_symbolPowerGraph.DataXUnit = "";
            this.m_symbolPowerGraph.DataYUnit = "";
            this.m_symbolPowerGraph.DebugMask = 0;
            this.m_symbolPowerGraph.DebugName = "";
            this.m_symbolPowerGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_symbolPowerGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.m_symbolPowerGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.FIXED;
            this.m_symbolPowerGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_symbolPowerGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.POLYLINE;
            this.m_symbolPowerGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.NONE;
            this.m_symbolPowerGraph.DrawLineWidth = 0F;
            this.m_symbolPowerGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.DOT;
            this.m_symbolPowerGraph.DrawShapeSize = 180;
            this.m_symbolPowerGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.RECT_SOLID;
            this.m_symbolPowerGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_symbolPowerGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.CIRCLE;
            this.m_symbolPowerGraph.DrawSymPilotSize = 15;
            this.m_symbolPowerGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.CIRCLE;
            this.m_symbolPowerGraph.DrawSymStateSize = 15;
            this.m_symbolPowerGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.NONE;
            this.m_symbolPowerGraph.GraticuleOn = true;
            this.m_symbolPowerGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_symbolPowerGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_symbolPowerGraph.GridBorderLineWidth = 2F;
            this.m_symbolPowerGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.RECTANGLE;
            this.m_symbolPowerGraph.GridColor = System.Drawing.Color.Gray;
            this.m_symbolPowerGraph.GridLineWidth = 1F;
            this.m_symbolPowerGraph.GridText = new string[] {
        ""};
            this.m_symbolPowerGraph.GridVisible = true;
            this.m_symbolPowerGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.LINE;
            this.m_symbolPowerGraph.GridXMaxDecades = 10;
            this.m_symbolPowerGraph.GridXTicks = 10;
            this.m_symbolPowerGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.LINE;
            this.m_symbolPowerGraph.GridYTicks = 10;
            this.m_symbolPowerGraph.IsChanged = false;
            this.m_symbolPowerGraph.IsCustomerMarker = false;
            this.m_symbolPowerGraph.IsKeyTranslateEnable = false;
            this.m_symbolPowerGraph.IsRefreshOnChanged = true;
            this.m_symbolPowerGraph.Location = new System.Drawing.Point(0, 0);
            this.m_symbolPowerGraph.MkrColor = System.Drawing.Color.Red;
            this.m_symbolPowerGraph.MkrIsOnDataPoint = true;
            this.m_symbolPowerGraph.MkrsCount = 0;
            this.m_symbolPowerGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.DIAMOND;
            this.m_symbolPowerGraph.MkrsIsAnnotVisible = true;
            this.m_symbolPowerGraph.MkrsIsCustom = true;
            this.m_symbolPowerGraph.MkrsIsKeyEnable = true;
            this.m_symbolPowerGraph.MkrsIsMouseEnable = true;
            this.m_symbolPowerGraph.MkrsLineWidth = 0F;
            this.m_symbolPowerGraph.MkrVisible = false;
            this.m_symbolPowerGraph.Name = "m_symbolPowerGraph";
            this.m_symbolPowerGraph.NumHDisplayLines = 2;
            this.m_symbolPowerGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LINEAR;
            this.m_symbolPowerGraph.SclXDataMax = 10000000D;
            this.m_symbolPowerGraph.SclXDataMin = 1000000D;
            this.m_symbolPowerGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.X_NORMAL;
            this.m_symbolPowerGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LINEAR;
            this.m_symbolPowerGraph.SclYMax = 0D;
            this.m_symbolPowerGraph.SclYMin = -120D;
            this.m_symbolPowerGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Y_NORMAL;
            this.m_symbolPowerGraph.SelectedMarker = 1;
            this.m_symbolPowerGraph.SelectedTrace = 1;
            this.m_symbolPowerGraph.Size = new System.Drawing.Size(456, 320);
            this.m_symbolPowerGraph.TabIndex = 1;
            this.m_symbolPowerGraph.Text = "symbolPowerGraph1";
            this.m_symbolPowerGraph.Title = "";
            this.m_symbolPowerGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_symbolPowerGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            // 
            // SymbolPowerGraph
            // 
            this.Controls.Add(this.m_symbolPowerGraph);
            this.Name = "SymbolPowerGraph";
            this.Size = new System.Drawing.Size(456, 320);
            this.Controls.SetChildIndex(this.m_symbolPowerGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

		}
		public SymbolPowerGraph SymbPowerGraph
		{
			get
			{
				return m_symbolPowerGraph;
			}
		}
		private bool IsDeviceTypeOn()
		{
			// True when the control ignores device selection or the selected device equals its own
			// type. Handlers that check this do nothing while another device is shown.
			if ((m_deviceSelectionMode.Value == m_deviceType) || !m_isDeviceSensitive)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Spans ten divisions from the reference. For example, with ref 0 and 10 per division, MIN
		/// gives -100..0 (reference at top), MID gives -50..50, and any other position gives 0..100
		/// (reference at bottom).
		/// </summary>
		private void SetAutoYScale()
		{
			double yRef = m_yScaleRef.Value;
			double yDiv = m_yScaleDiv.Value;
			double max;
			double min;
			if ((YRefPosition)m_yScaleRefPos.Value == YRefPosition.MIN)
			{
				max = yRef;
				min = yRef - yDiv * NUM_OF_DIVS;
			}
			else if ((YRefPosition)m_yScaleRefPos.Value == YRefPosition.MID)
			{
				max = yRef + ((yDiv * NUM_OF_DIVS) / 2);
				min = yRef - ((yDiv * NUM_OF_DIVS) / 2);
			}
			else
			{
				max = yRef + yDiv * NUM_OF_DIVS;
				min = yRef;
			}
			m_symbolPowerGraph.SetUpYRange(min, max);
			m_symbolPowerGraph.YRef.Value = yRef;
			m_symbolPowerGraph.YRef.UnitType = YUnitType.ABSOLUTE_POWER;
		}
		private void SetManualYScale()
		{
			// The offset is 10 minus the enum's integer value. A value of 0 puts the reference at
			// the top (min = ref - 10*div, max = ref), and a value of 10 puts it at the bottom.
			int refOffset = DEFAULT_NUM_OF_SYMBOLS_PER_SLOT - (int)m_yScaleRefPos.Value;
			double min = m_yScaleRef.Value - refOffset * m_yScaleDiv.Value;
			double max = m_yScaleRef.Value + (NUM_OF_DIVS - refOffset) * m_yScaleDiv.Value;
			m_symbolPowerGraph.SetUpYRange(min, max);
			m_symbolPowerGraph.YRef.Value = m_yScaleRef.Value;
		}
		private void SetAutoXScale()
		{
			// Auto X covers every chip of the chip-power trace, from index 0 to Length-1.
			ListValue xData = m_traceArray[m_traceIndex2].Value;
			double xMin = 0; // Start from zero chip
			double xMax = xData.Length - 1;
			int chipsPerSymbols = WcdmaCommonUtil.GetChipsPerSymbolByCodeLevel(m_sresCodeLevel.Value);
			m_symbolPowerGraph.SetUpXRange(xMin, xMax);
			m_symbolPowerGraph.XLeftText.Value = xMin;
			// The right label is shown in symbols. For example, if the helper returns 256 chips
			// per symbol, 38400 chips give xMax 38399 and a label of about 150.
			m_symbolPowerGraph.XRightText.Value = xMax / chipsPerSymbols;
		}
		private void SetManualXScale()
		{
			// Manual X settings are in symbols. The range is computed in symbols for the labels
			// and then multiplied to chips for the axis. For example, ref 0, position 0, 15 per
			// division and 256 chips per symbol give 0..150 symbols, shown as chips 0..38400.
			int refOffset = (int)m_xScaleRefPos.Value;
			int chipsPerSymbols = WcdmaCommonUtil.GetChipsPerSymbolByCodeLevel(m_sresCodeLevel.Value);
			double min = m_xScaleRef.Value - refOffset * m_xScaleDiv.Value;
			double max = m_xScaleRef.Value + (NUM_OF_DIVS - refOffset) * m_xScaleDiv.Value;
			double xMin = min * chipsPerSymbols;
			double xMax = max * chipsPerSymbols;
			// Rounds outward so the chip range never cuts off a partially covered chip.
			xMin = System.Math.Floor(xMin);
			xMax = System.Math.Ceiling(xMax);
			m_symbolPowerGraph.SetUpXRange(xMin, xMax);
			m_symbolPowerGraph.XLeftText.Value = min;
			m_symbolPowerGraph.XRightText.Value = max;
		}
		private void UpdateSlotLines(int measOffset, int measInterval, int tauValue)
		{
			// Offset 0 stays at chip 0, and otherwise the line sits one chip before the slot
			// boundary. For example, offset 2 gives 2*2560-1 = 5119.
			int slotOffsetLine = (measOffset == 0) ? 0 : measOffset * NUM_OF_CHIPS_PER_SLOT - 1;
			// Tau is taken modulo 10 symbols and converted at 256 chips per tenth of a slot, minus
			// one. For example, tau 3 or 13 gives 3*2560/10-1 = 767.
			int symbolIntervalOffset = (tauValue == 0) ? 0 : (tauValue % DEFAULT_NUM_OF_SYMBOLS_PER_SLOT) * NUM_OF_CHIPS_PER_SLOT / DEFAULT_NUM_OF_SYMBOLS_PER_SLOT - 1;
			int slotIntervalLine = slotOffsetLine + symbolIntervalOffset;
			m_symbolPowerGraph.SlotLineOffset.X = slotOffsetLine;
			m_symbolPowerGraph.SlotLineOffset.Width = NUM_OF_CHIPS_PER_SLOT;
			m_symbolPowerGraph.SlotLineInterval.X = slotIntervalLine;
			// The interval line spans measInterval whole slots, starting from the offset line
			// shifted by the tau part.
			m_symbolPowerGraph.SlotLineInterval.Width = measInterval * NUM_OF_CHIPS_PER_SLOT;
			Refresh();
		}

		//Display graph title as Symb Power:C(CodeLevel)(CodeIndex)
		private void UpdateGraphTitle(int codeLevel, int codeIndex)
		{
			//Display graph title as Symb Power:C(CodeLevel)(CodeIndex)
			string title = "Symb Power:C" + codeLevel.ToString() + "(" + codeIndex.ToString() + ")";
			m_symbolPowerGraph.Title = title;
		}

		private delegate void RefreshGraphsDel();

		private void RefreshGraphs()
		{
			// Redraws the data and then the image, queued onto the graph control so callers on any
			// thread can use it.
			ControlsHelper.SafeBeginInvoke(m_symbolPowerGraph,
				() =>
				{
					m_symbolPowerGraph.Refresh(RefreshType.DRAW);
					m_symbolPowerGraph.Refresh(RefreshType.IMAGE);
				}
			);
		}

		private delegate void TraceUpdateDel(object sender, EventArgs e);

		public void OnTraceDataUpdate(object sender, EventArgs e)
		{
			// All reads and graph updates run inside the posted delegate, so the parameter values
			// used are those current when it runs.
			ControlsHelper.SafeBeginInvoke(this,
			() =>
			{
				//Update the graph title
				UpdateGraphTitle((int)m_sresCodeLevel.Value, (int)m_sresCodeNumber.Value);
				// Symbol power is read from trace slot m_traceIndex1 and chip power from slot
				// m_traceIndex2.
				ListValue symPwr = m_traceArray[m_traceIndex1].Value;
				ListValue chipPwr = m_traceArray[m_traceIndex2].Value;
				if (symPwr == null || symPwr.Length == 0) { return; } //only need symbol power

				int numOfSymbolsPerSlot = symPwr.Length;
				int numOfChips = chipPwr.Length;

				int chipsPerSymbols = WcdmaCommonUtil.GetChipsPerSymbolByCodeLevel(m_sresCodeLevel.Value);
				// Rejects data where the chip trace is shorter than one symbol or than all symbols
				// at this code level's spreading, so the expansion loop below stays inside the
				// buffer.
				if ((numOfChips < chipsPerSymbols) || (numOfChips < (numOfSymbolsPerSlot * chipsPerSymbols)))
					return;

				Agilent.SA.Instrument.Shared.Utils.ListValueUtil.Copy<float>(chipPwr, ref m_chipPowerTrace);

				// Created on first use or after ReleaseResources, then resized to the chip count
				// of each update.
				if (m_symbolPowerTraceInChip == null)
				{
					m_symbolPowerTraceInChip = new SpanSingle(numOfChips);
				}
				m_symbolPowerTraceInChip.Resize(numOfChips);

				if (symPwr != null || numOfSymbolsPerSlot != 0)
				{
					// Symbol k fills chips k*chipsPerSymbols through (k+1)*chipsPerSymbols-1. For
					// example, with 4 chips per symbol, symbol 2 fills chips 8 to 11, which lines
					// it up with the chip-power trace.
					for (int k = 0; k < numOfSymbolsPerSlot; k++)
					{
						int offset = chipsPerSymbols * k;
						for (int l = 0; l < chipsPerSymbols; l++)
						{
							m_symbolPowerTraceInChip[offset + l] = System.Convert.ToSingle(symPwr[k]);
						}
					}
				}

				//Yaxis is auto 
				if (m_yScaleAuto.Value)
				{
					SetAutoYScale();
				}
				else
				{
					SetManualYScale();
				}

				//Xaxis is auto
				if (m_xScaleAuto.Value)
				{
					SetAutoXScale();
				}
				else
				{
					SetManualXScale();
				}

				// Slot lines are placed after the axes are set, and UpdateSlotLines also calls
				// Refresh on the control.
				UpdateSlotLines(m_sresMeasOffset.Value, m_sresMeasInterval.Value, m_sresTauValue.Value);

				// Both traces are loaded with their full length starting at index 0, so they share
				// one chip-indexed x axis.
				m_symbolPowerGraph.Traces[INDEX_CHIP].Update(0, 1, m_chipPowerTrace, m_chipPowerTrace.Length, m_chipPowerTrace.Length);
				m_symbolPowerGraph.Traces[INDEX_SYM].Update(0, 1, m_symbolPowerTraceInChip, m_symbolPowerTraceInChip.Length, m_symbolPowerTraceInChip.Length);
			}
			);
		}
		public void OnRefresh(object sender, EventArgs e)
		{
			RefreshEventArgs rea = e as RefreshEventArgs; //only catch TraceResults
			// The device check runs before marshaling, so inactive instances post nothing.
			if (!IsDeviceTypeOn())
			{
				return;
			}
			if (rea != null)
			{
				ControlsHelper.SafeBeginInvoke(this,
				   () =>
				   {
					   // Only the "TraceResults" refresh type is handled; other types and
					   // non-RefreshEventArgs arguments are ignored.
					   switch (rea.RefreshType)
					   {
						   case "TraceResults":
							   m_symbolPowerGraph.Refresh(RefreshType.DRAW);
								m_symbolPowerGraph.Refresh(RefreshType.IMAGE);
								if (TraceRefreshed != null)
									TraceRefreshed(this, EventArgs.Empty);
								break;
					   }
				   }
				);
			}
		}
		private delegate void ValueChangedDel(object sender, EventArgs e);
		public void YScaleRange_ValueChanged(object sender, EventArgs e)
		{
			if (!IsDeviceTypeOn())
			{
				return;
			}
			ControlsHelper.SafeBeginInvoke(this,
				() =>
				{
					// A range change applies only in manual mode. In auto mode the graph is just
					// redrawn.
					if (!m_yScaleAuto.Value)
					{
						SetManualYScale();
					}
					RefreshGraphs();
				}
			);
		}
		public void YScaleAuto_ValueChanged(object sender, EventArgs e)
		{
			if (!IsDeviceTypeOn())
			{
				return;
			}
			ControlsHelper.SafeBeginInvoke(this,
			   () =>
			   {
					// Switching auto on rescales at once. Switching it off only redraws, and the
					// manual range is applied on the next range change or trace update.
					if (m_yScaleAuto.Value)
					{
						SetAutoYScale();
					}
					RefreshGraphs();
			   }
			);
		}
		public void XScaleRange_ValueChanged(object sender, EventArgs e)
		{
			if (!IsDeviceTypeOn())
			{
				return;
			}
			ControlsHelper.SafeBeginInvoke(this,
				() =>
				{
					if (!m_xScaleAuto.Value)
					{
						SetManualXScale();
					}
					RefreshGraphs();
				}
			);
		}
		public void XScaleAuto_ValueChanged(object sender, EventArgs e)
		{
			if (!IsDeviceTypeOn())
			{
				return;
			}
			ControlsHelper.SafeBeginInvoke(this,
			   () =>
			   {
					if (m_xScaleAuto.Value)
					{
						SetAutoXScale();
					}
					RefreshGraphs();
			   }
			);
		}
		public void ChipPowerComposite_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this,
			   () =>
			   {
					// Traces[1] is INDEX_CHIP, so this shows or hides the chip-power trace. Unlike
					// the scale handlers, this one runs regardless of the device check.
					if (m_chipPowerComposite.Value)
					{
						m_symbolPowerGraph.Traces[1].On = true;
					}
					else
					{
						m_symbolPowerGraph.Traces[1].On = false;
					}
					RefreshGraphs();
			   }
			);
		}

		private void DirtyFlag_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this,
				() =>
				{
					// Invalidate schedules a repaint instead of the DRAW/IMAGE refresh used
					// elsewhere.
					m_symbolPowerGraph.DirtyMarker.Visible = m_dirtyFlag.Value;
					m_symbolPowerGraph.Invalidate();
				}
			);
		}

		private void Themes_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this,
			   () =>
			   {
				   // Only the slot line colors change. Themes not listed here leave the current
				   // colors in place.
				   switch ((Themes)m_themes.Value)
				   {
					   case Themes.Background:
					   case Themes.PreferencesBackground:
						   m_symbolPowerGraph.SlotLineOffset.LineColor = Color.Red;
						   m_symbolPowerGraph.SlotLineInterval.LineColor = Color.White;
						   break;
					   case Themes.FTZ:
						   m_symbolPowerGraph.SlotLineOffset.LineColor = Color.FromArgb(131, 131, 131);
						   m_symbolPowerGraph.SlotLineInterval.LineColor = Color.White;
						   break;
					   case Themes.PrintFriendly:
					   case Themes.PreferencesPrintFriendly:
						   m_symbolPowerGraph.SlotLineOffset.LineColor = Color.Red;
						   m_symbolPowerGraph.SlotLineInterval.LineColor = Color.Black;
						   break;
					   case Themes.PointOfSales:
						   m_symbolPowerGraph.SlotLineOffset.LineColor = Color.Black;
						   m_symbolPowerGraph.SlotLineInterval.LineColor = Color.Black;
						   break;
				   }
			   }
			);
		}

        public void PrepareResources()
        {
            // Do nothing
        }

        public void ReleaseResources()
        {
            // Drops both buffers and the graph's trace resources. A later OnTraceDataUpdate
            // allocates the symbol buffer again through its null check.
            m_symbolPowerTraceInChip = null;
            m_chipPowerTrace = null;
            m_symbolPowerGraph.Traces.ReleaseResources();
        }
    }
}
