using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.FrameworkStyling;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

using AMMA = Agilent.SA.Measurements.DemodMeasUtil.AWGMeasMethodId;
using SM = Obelix.SA.Measurements.SynchronizedMarkers;
using Agilent.Common.MemoryManager;

using MMath = System.Math;
using MDraw = Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Graph.Markers;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
	[DesignerCategory("")]
	public class SymbolPowerInChipResultControl : ResultControl
	{
		#region Private Member Variabled

		// Delegates used at the runtime to insure that various UI updates are only called on the GUI thread
		private delegate void TraceUpdateDel(object sender, EventArgs e);
		private delegate void ValueChangedDel(object sender, EventArgs e);
		private delegate void RefreshGraphsDel();

		private SymbolPowerGraph m_symbolPowerGraph;

		/// <summary>
		/// Index number of the Symbol Tace Graph
		/// </summary>
		public const int INDEX_SYM = 0;

		/// <summary>
		/// Index number of the Chip Trace Graph
		/// </summary>
		public const int INDEX_CHIP = 1;

		/// <summary>
		/// Number of horizintal decades
		/// </summary>
		public const double NUM_OF_DIVS = 10.0;

		/// <summary>
		/// Number of chips per code from 0.666ms slot
		/// </summary>
		public const int NUM_OF_CHIPS_PER_SLOT = 1536;

		private IContainer components = null;
		private IDataDictionary m_data;
		private IBooleanParameter m_dirtyFlag;
		private int m_traceIndex1;
		private int m_traceIndex2;

		// Required for creating the proper measurement result contents
		private bool m_isDeviceSensitive;

		private IEnumParameter<RadioDevice> m_deviceSelectionMode;
		private RadioDevice m_deviceType;

		// These Parameters are used for rescaling the trace as the user 
		// changes these parameters.
		private IDoubleParameter m_yScaleDiv;
		private IDoubleParameter m_yScaleRef;
		private IEnumParameter m_yScaleRefPos;
		private IBooleanParameter m_yScaleAuto;

		private IDoubleParameter m_xScaleDiv;
		private IDoubleParameter m_xScaleRef;
		private IEnumParameter m_xScaleRefPos;
		private IBooleanParameter m_xScaleAuto;

		private IBooleanParameter m_chipPowerComposite;

		// These Spanned Arrays are used to receive measurement data from the engine and 
		// hold the Chip Power and Symbol Pwer values
		private SpannedArray<float> m_chipPowerTrace;
		private SpannedArray<float> m_symbolPowerTraceInChip;

		// Parameter Array references needed to obtain reference to individual iqtrace parameters
		private SAListParameterArray<float> m_traceArray;
		private IIntParameter m_sresCodeLevel;
		private IIntParameter m_sresCodeNumber;
		private IIntParameter m_sresMeasOffset;
		private IIntParameter m_sresMeasInterval;

		public event EventHandler TraceRefreshed;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SymbolPowerInChipResultControl()
		{
			InitializeComponent();
			DefaultGraph = m_symbolPowerGraph; // let the presentation framework know about the graph portion of the result
		}

        #endregion

        #region Methods

        #region Clean Up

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

        #region Prepare/Release Resources

        /// <summary>
        /// This method is required by the ResultControl class.
		/// It is used to obtain the appropriate fonts and colors from the style library
        /// based on the current theme being used for the various objects on the result control.
        /// </summary>
        public void PrepareResources()
        {
        }

		/// <summary>
        /// This method is required by the ResultControl class.
		/// It is used to release any resources that were obtained in the PrepareResources() method.
        /// </summary>
		public void ReleaseResources()
        {
			m_symbolPowerTraceInChip = null;
			m_chipPowerTrace = null;

			m_symbolPowerGraph.Traces.ReleaseResources();
        }

        #endregion

        #region Initialization Methods

        /// <summary>
        /// This method is required by the presentation plugin.
        /// The Framework calls this to give the control the opportunity to initialize itself and subscribe
        /// the necessary events
        /// such as measurement start that allows the result control to refresh its data from the measurement.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="data"></param>
        /// <param name="eventConnectionMgr"></param>
        public void InitializeParameters(string name, bool isDeviceSensitive, RadioDevice deviceType,
			IDataDictionary data, EventConnectionManager eventConnectionMgr, int traceIndex1, int traceIndex2)
        {
            //////////// Get references to all necessary data parameters
            m_data = data;
			m_traceIndex1 = traceIndex1;
			m_traceIndex2 = traceIndex2;

			m_isDeviceSensitive = isDeviceSensitive;
			m_deviceSelectionMode = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
			m_deviceType = deviceType;

			m_yScaleDiv = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + name);
			m_yScaleRef = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + name);
			m_yScaleRefPos = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + name);
			m_yScaleAuto = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + name);

			m_xScaleDiv = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + name);
			m_xScaleRef = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + name);
			m_xScaleRefPos = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + name);
			m_xScaleAuto = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + name);

			m_chipPowerComposite = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.ChipPowerComposite);
			m_dirtyFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

            //////////// Initalize references to all of the result data
            InitializeResultObjects();

            //////////// Initalize all of the event handler functions
            ConnectEventsToMgr(eventConnectionMgr);

			//
			// Set the graph slot lines and colors
			//
			m_symbolPowerGraph.SlotLineOffset.Visible = true;
			m_symbolPowerGraph.SlotLineOffset.Width = NUM_OF_CHIPS_PER_SLOT;
			m_symbolPowerGraph.SlotLineOffset.X = 0;

			m_symbolPowerGraph.SlotLineInterval.Visible = true;
			m_symbolPowerGraph.SlotLineInterval.Width = NUM_OF_CHIPS_PER_SLOT;
			m_symbolPowerGraph.SlotLineInterval.X = 0;
		}

		/// <summary>
		/// Initialize all of the result objects from the result data
		/// </summary>
		private void InitializeResultObjects()
		{
			// obtain references to the result data
			m_traceArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.TraceArray);
			m_sresCodeLevel = m_data.SafeGet<IIntParameter>(NameStrings.SresCodeLevel);
			m_sresCodeNumber = m_data.SafeGet<IIntParameter>(NameStrings.SresCodeNumber);
			m_sresMeasInterval = m_data.SafeGet<IIntParameter>(NameStrings.SresMeasInterval);
			m_sresMeasOffset = m_data.SafeGet<IIntParameter>(NameStrings.SresMeasOffset);
		}

		/// <summary>
		/// Connect all of the event handlers to the framework state changed triggers
		/// </summary>
		/// <param name="eventConnectionMgr"></param>
		private void ConnectEventsToMgr(EventConnectionManager eventConnectionMgr)
		{
			// These events will cause us to rescale the Y axis based on the new ranges

			eventConnectionMgr.Add((IParameter)this.m_yScaleDiv, new EventHandler(YScaleRange_ValueChanged));
			eventConnectionMgr.Add((IParameter)this.m_yScaleRef, new EventHandler(YScaleRange_ValueChanged));
			eventConnectionMgr.Add((IParameter)this.m_yScaleRefPos, new EventHandler(YScaleAuto_ValueChanged));
			eventConnectionMgr.Add((IParameter)this.m_yScaleAuto, new EventHandler(YScaleAuto_ValueChanged));

			// These events will cause us to rescale the X axis based on the new ranges
			
			eventConnectionMgr.Add((IParameter)this.m_xScaleDiv, new EventHandler(XScaleRange_ValueChanged));
			eventConnectionMgr.Add((IParameter)this.m_xScaleRef, new EventHandler(XScaleRange_ValueChanged));
			eventConnectionMgr.Add((IParameter)this.m_xScaleRefPos, new EventHandler(XScaleRange_ValueChanged));
			eventConnectionMgr.Add((IParameter)this.m_xScaleAuto, new EventHandler(XScaleAuto_ValueChanged));

			// Dirty flag
			eventConnectionMgr.Add(this.m_dirtyFlag, new EventHandler(DirtyFlag_ValueChanged));

			// Options
			eventConnectionMgr.Add(this.m_chipPowerComposite, new EventHandler(ChipPowerComposite_ValueChanged));
		}
		#endregion

		#region Designer Generated Code

		/// <summary>
		///Required method for Designer support - do not modify
		///the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_symbolPowerGraph = new SymbolPowerGraph();
			this.SuspendLayout();

			//
			// Initialize the blue box
			//
			this._border.Name = "_border";
			this._border.Size = new System.Drawing.Size(456,320);

			//
			// Initialize the chip and symbol power graphs
			//
			this.m_symbolPowerGraph.AllowDrop = true;
			this.m_symbolPowerGraph.AnnIsLinesTopAuto = true;
			this.m_symbolPowerGraph.AnnotationOn = true;
			this.m_symbolPowerGraph.AnnXColor = System.Drawing.Color.White;
			this.m_symbolPowerGraph.AnnXNumberType = MDraw.NumberType.General;
			this.m_symbolPowerGraph.AnnXTitle = "";
			this.m_symbolPowerGraph.AnnXVisible = false;
			this.m_symbolPowerGraph.AnnXYIsForeColor = true;
			this.m_symbolPowerGraph.AnnYColor = System.Drawing.Color.White;
			this.m_symbolPowerGraph.AnnYNumberType = MDraw.NumberType.General;
			this.m_symbolPowerGraph.AnnYTitle = "";
			this.m_symbolPowerGraph.AnnYVisible = false;
			this.m_symbolPowerGraph.BackColor = System.Drawing.Color.Black;
			this.m_symbolPowerGraph.BorderStyle = MDraw.BorderType.None;
			this.m_symbolPowerGraph.DataAsStrings = new string[] {""};
			this.m_symbolPowerGraph.DataCount = 6;
			this.m_symbolPowerGraph.DataXUnit = "";
			this.m_symbolPowerGraph.DataYUnit = "";
			this.m_symbolPowerGraph.DebugMask = 0;
			this.m_symbolPowerGraph.DebugName = "";
			this.m_symbolPowerGraph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_symbolPowerGraph.DrawAltColor = System.Drawing.Color.Yellow;
			this.m_symbolPowerGraph.DrawBarType = MDraw.BarDrawType.SinglePoint;
			this.m_symbolPowerGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
			this.m_symbolPowerGraph.DrawGraphType = MDraw.GraphDrawType.LineAndDot;
			this.m_symbolPowerGraph.DrawLimit = MDraw.DrawLimitType.None;
			this.m_symbolPowerGraph.DrawLineWidth = 0F;
			this.m_symbolPowerGraph.DrawPointType = MDraw.PointDrawType.Auto;
			this.m_symbolPowerGraph.DrawShapeSize = 180;
			this.m_symbolPowerGraph.DrawShapeType = MDraw.ShapeDrawType.None;
			this.m_symbolPowerGraph.DrawSymColor = System.Drawing.Color.Lime;
			this.m_symbolPowerGraph.DrawSymPilotShape = MDraw.StateType.NO_CHANGE;
			this.m_symbolPowerGraph.DrawSymPilotSize = 15F;
			this.m_symbolPowerGraph.DrawSymStateShape = MDraw.StateType.NO_CHANGE;
			this.m_symbolPowerGraph.DrawSymStateSize = 15F;
			this.m_symbolPowerGraph.DrawSymType = MDraw.SymbolDrawType.PlusSign;
			this.m_symbolPowerGraph.GraticuleOn = true;
			this.m_symbolPowerGraph.GridBackColor = System.Drawing.Color.Black;
			this.m_symbolPowerGraph.GridBorderColor = System.Drawing.Color.Gray;
			this.m_symbolPowerGraph.GridBorderLineWidth = 2F;
			this.m_symbolPowerGraph.GridBorderStyle = MDraw.BorderType.None;
			this.m_symbolPowerGraph.GridColor = System.Drawing.Color.Gray;
			this.m_symbolPowerGraph.GridLineWidth = 1F;
			this.m_symbolPowerGraph.GridText = new string[] {""};
			this.m_symbolPowerGraph.GridVisible = true;
			this.m_symbolPowerGraph.GridXLineType = MDraw.GridDrawType.LinearLog;
			this.m_symbolPowerGraph.GridXMaxDecades = NUM_OF_DIVS;
			this.m_symbolPowerGraph.GridXTicks = ((short)(10));
			this.m_symbolPowerGraph.GridYLineType = MDraw.GridDrawType.LinearLog;
			this.m_symbolPowerGraph.GridYTicks = ((short)(10));
			this.m_symbolPowerGraph.IsChanged = false;
			this.m_symbolPowerGraph.IsCustomerMarker = false;
			this.m_symbolPowerGraph.IsKeyTranslateEnable = false;
			this.m_symbolPowerGraph.IsRefreshOnChanged = true;
			this.m_symbolPowerGraph.Location = new System.Drawing.Point(0, 0);
			this.m_symbolPowerGraph.MkrColor = System.Drawing.Color.Red;
			this.m_symbolPowerGraph.MkrIsOnDataPoint = true;
			this.m_symbolPowerGraph.MkrsCount = 0;
			this.m_symbolPowerGraph.MkrShape = MDraw.MkrShapeType.Arrow;
			this.m_symbolPowerGraph.MkrsIsAnnotVisible = true;
			this.m_symbolPowerGraph.MkrsIsCustom = true;
			this.m_symbolPowerGraph.MkrsIsKeyEnable = true;
			this.m_symbolPowerGraph.MkrsIsMouseEnable = true;
			this.m_symbolPowerGraph.MkrsLineWidth = 0F;
			this.m_symbolPowerGraph.MkrVisible = false;
			this.m_symbolPowerGraph.Name = "m_symbolPowerGraph";
			this.m_symbolPowerGraph.NumHDisplayLines = 2;
			this.m_symbolPowerGraph.SclXCoordinate = MDraw.XCoordType.Linear;
			this.m_symbolPowerGraph.SclXDataMax = 10000000;
			this.m_symbolPowerGraph.SclXDataMin = 1000000;
			this.m_symbolPowerGraph.SclXStyle = MDraw.XAxisType.Offset;
			this.m_symbolPowerGraph.SclYCoordinate = MDraw.YCoordType.Log;
            this.m_symbolPowerGraph.SclYMax = 0;
			this.m_symbolPowerGraph.SclYMin = -120;
			this.m_symbolPowerGraph.SclYStyle = MDraw.YAxisType.Offset;
			this.m_symbolPowerGraph.SelectedMarker = 1;
			this.m_symbolPowerGraph.SelectedTrace = 1;
			this.m_symbolPowerGraph.Size = new System.Drawing.Size(456,320);
			this.m_symbolPowerGraph.TabIndex = 1;
			this.m_symbolPowerGraph.Text = "symbolPowerGraph1";
			this.m_symbolPowerGraph.Title = "";
			this.m_symbolPowerGraph.TitleFont = new System.Drawing.Font("Arial", 10F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))));
			this.m_symbolPowerGraph.ValueFont = new System.Drawing.Font("Arial", 10F);

			//
			// SymbolPowerGraph
			//
			this.Controls.Add(this.m_symbolPowerGraph);
			this.Name = "SymbolPowerGraph";
			this.Size = new System.Drawing.Size(456,320);
			this.Controls.SetChildIndex(this.m_symbolPowerGraph, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);
		}

		#endregion

		#region Private & Public Methods

		/// <summary>
		/// Returns the Symbol Power Graph
		/// </summary>
		public SymbolPowerGraph SymbPowerGraph
		{
			get { return m_symbolPowerGraph; }
		}

		/// <summary>
		/// used to test if the current displayed device matches that of the result control.
		/// </summary>
		/// <returns></returns>
		private bool IsDeviceTypeOn()
		{
			if ((m_deviceSelectionMode.Value == m_deviceType) || (!m_isDeviceSensitive))
				return true;
			else
				return false;
		}

		/// <summary>
		/// SetAutoYScale
		/// </summary>
		private void SetAutoYScale()
		{
            double refPos = (double)m_yScaleRef.Value;
            double scaleDiv = (double)m_yScaleDiv.Value;
            double max, min;

			if ((YRefPosition)m_yScaleRefPos.Value == YRefPosition.Top)  
			{
                max = refPos;
				min = refPos - (scaleDiv * NUM_OF_DIVS);
			}
			else if ((YRefPosition)m_yScaleRefPos.Value == YRefPosition.Center)  
			{
				max = refPos + (scaleDiv * NUM_OF_DIVS/2);
				min = refPos - (scaleDiv * NUM_OF_DIVS/2);
			}
			else
			{
				max = refPos + (scaleDiv * NUM_OF_DIVS);
				min = refPos;
			}

			m_symbolPowerGraph.SetUpYRange(min, max);

			((TextDisplay)m_symbolPowerGraph.YRef).Value = refPos;
			m_symbolPowerGraph.YRef.UnitType = YUnitType.LINEAR;
		}

		/// <summary>
		/// SetManulYScale
		/// </summary>
		private void SetManualYScale()
		{
			int refPos = 10 - (int)m_yScaleRefPos.Value;
			double min = m_yScaleRef.Value - ((double)refPos * m_yScaleDiv.Value); 
			double max = m_yScaleRef.Value + (((double)NUM_OF_DIVS - (double)refPos) * m_yScaleDiv.Value);
            m_symbolPowerGraph.SetUpYRange(min, max);
			((TextDisplay)m_symbolPowerGraph.YRef).Value = m_yScaleRef.Value;
		}

		/// <summary>
		/// SetAutoXScale
		/// </summary>
		private void SetAutoXScale()
		{
			ListValue data = m_traceArray[m_traceIndex2].Value;

			double min = 0; 
			double max = (data.Length);
			int chipsPerSymbol = Cdma2kCommonUtil.GetChipsPerSymbolByCodeLevel ( m_sresCodeLevel.Value );

			m_symbolPowerGraph.SetUpXRange(min, max);
			m_symbolPowerGraph.XLeftText.Value = min;
			m_symbolPowerGraph.XRightText.Value = (max/chipsPerSymbol);
		}

		/// <summary>
		/// Obtain the current X Axis scale from the input control parameters
		/// </summary>
		private void SetManualXScale()
		{
			int refPos = (int)m_xScaleRefPos.Value;

			int chipsPerSymbol = Cdma2kCommonUtil.GetChipsPerSymbolByCodeLevel( m_sresCodeLevel.Value );
			double min = m_xScaleRef.Value - (refPos * m_xScaleDiv.Value);
			double max = m_xScaleRef.Value + ((NUM_OF_DIVS - refPos) * m_xScaleDiv.Value);

			double chipTempMin = min * chipsPerSymbol;
			double chipTempMax = max * chipsPerSymbol;

			chipTempMin = MMath.Floor ( chipTempMin );
			chipTempMax = MMath.Ceiling ( chipTempMax );

			m_symbolPowerGraph.SetUpXRange(chipTempMin, chipTempMax);
			m_symbolPowerGraph.XLeftText.Value = min;
			m_symbolPowerGraph.XRightText.Value = max;
		}

		/// <summary>
		/// Update the slot lines to match the current isit and phase offset state
		/// </summary>
		private void UpdateSlotLines(int measOffset, int measInterval, int tauValue)
		{
			int offsetSlots = (measOffset == 0) ? (0) : (measOffset * NUM_OF_CHIPS_PER_SLOT - 1);
			int tauSlots = (tauValue == 0) ? (0) : (((tauValue % 10) * NUM_OF_CHIPS_PER_SLOT) / 10 - 1);

			int intervalSlots = offsetSlots + tauSlots;

			this.m_symbolPowerGraph.SlotLineOffset.X = offsetSlots;
			this.m_symbolPowerGraph.SlotLineOffset.Width = NUM_OF_CHIPS_PER_SLOT;

			this.m_symbolPowerGraph.SlotLineInterval.X = intervalSlots;
			this.m_symbolPowerGraph.SlotLineInterval.Width = measInterval * NUM_OF_CHIPS_PER_SLOT;

			Refresh();
		}

		private void UpdateGraphTitle(int codeLevel, int codeIndex)
		{
			string mytitle = "Symb Power:W" + codeLevel.ToString() + "(" + codeIndex.ToString() + ")";

			this.m_symbolPowerGraph.Title = mytitle;
		}


		/// <summary>
		/// Refresh all of the graph markers
		/// </summary>
		private void RefreshGraphs()
		{
			this.m_symbolPowerGraph.SafeBeginInvoke(new MethodInvoker
				(
					delegate
					{
						this.m_symbolPowerGraph.Refresh(RefreshType.All);
						this.m_symbolPowerGraph.Refresh(RefreshType.Normal);
					}
				));
		}

		/// <summary>
		/// Event handler for trace data updates
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnTraceDataUpdate(object sender, EventArgs e)
		{
			this.SafeBeginInvoke(new MethodInvoker
			(
				delegate
				{
					UpdateGraphTitle((int)Math.Pow(2,m_sresCodeLevel.Value),m_sresCodeNumber.Value);

					// These are the Symbol Power and Chip Power traces provided by the engine.  We need to expand the number
					// of data points in the Symbol Power Data in order to match up with the number of points that we are
					// obtaining as the Chip Power Trace.  We will accomplish this by replicating the symbol power trace by a
					// factor of the codelevel value.  ( Data points per Symbol = 2^ (codelevel) )
					SAListValue<float> symbolPowerTrace = (SAListValue<float>)m_traceArray[9].Value;
					SAListValue<float> chipPowerTrace = (SAListValue<float>)m_traceArray[10].Value;

					// Return if there is nothing to do
					if ((symbolPowerTrace == null) || (symbolPowerTrace.Length == 0))
						return;

					int numSymbsolPowerTraceSamps = symbolPowerTrace.Length;
					int numChipPowerTraceSamps = chipPowerTrace.Length;
					int numChipsPerSymbol = (int)Math.Pow(2, m_sresCodeLevel.Value);

					// Verify that the engine gave us the proper amount of data
					if (numChipPowerTraceSamps < numChipsPerSymbol || numChipPowerTraceSamps < (numSymbsolPowerTraceSamps * numChipsPerSymbol))
						return;

                    ////////////////
                    if (m_chipPowerTrace == null || m_chipPowerTrace.Length != numChipPowerTraceSamps)
						m_chipPowerTrace = new SpannedArray<float>(numChipPowerTraceSamps);

					for ( int i = 0; i < numChipPowerTraceSamps; i++)
						m_chipPowerTrace[i] = (float)(Convert.ToDouble(chipPowerTrace[i]));

					////////////////
                    if (m_symbolPowerTraceInChip == null || m_symbolPowerTraceInChip.Length != numChipPowerTraceSamps)
						m_symbolPowerTraceInChip = new SpannedArray<float>(numChipPowerTraceSamps);

					if(symbolPowerTrace != null || numSymbsolPowerTraceSamps != 0)
					{
						for ( int symbolIndex = 0; symbolIndex < numSymbsolPowerTraceSamps; symbolIndex++)
						{
							int symIndexOffset = numChipsPerSymbol * symbolIndex;

							for (int i = 0; i < numChipsPerSymbol; i++)
							{
								m_symbolPowerTraceInChip[symIndexOffset + i] = (float)(Convert.ToDouble(symbolPowerTrace[symbolIndex]));
							}
						}
					}

					if( m_yScaleAuto.Value ) 
						SetAutoYScale();
					else
						SetManualYScale();

					if( m_xScaleAuto.Value ) 
						SetAutoXScale();
					else
						SetManualXScale();

					// Modify the slot lines accroding to the code number offfset and pahse offset
					UpdateSlotLines(m_sresMeasOffset.Value, m_sresMeasInterval.Value, 0 );

					// Load the symbol Power Trace and the Chip Power Trace into the graph buffers
					m_symbolPowerGraph.Traces[1].Update(0,1,m_chipPowerTrace,m_chipPowerTrace.Length,m_chipPowerTrace.Length);
					m_symbolPowerGraph.Traces[0].Update(0,1,m_symbolPowerTraceInChip,m_symbolPowerTraceInChip.Length,m_symbolPowerTraceInChip.Length);
				}
			));
		}


		/// <summary>
		/// Event handler for OnRefresh 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnRefresh(object sender, EventArgs e)
		{
			RefreshEventArgs rea = e as RefreshEventArgs;

			if(IsDeviceTypeOn() == false)
				return;

			if(rea != null) 
			{
				this.SafeBeginInvoke(new MethodInvoker
				(
					delegate
					{
						string refreshType = rea.RefreshType;
						if(refreshType == "TraceResults")
						{
							this.m_symbolPowerGraph.Refresh(RefreshType.All);
							this.m_symbolPowerGraph.Refresh(RefreshType.Normal);

							if (this.TraceRefreshed != null)
								this.TraceRefreshed(this, EventArgs.Empty);
						}
					}
				));
			}
		}

		/// <summary>
		/// Event handler for the Y Scale parameters the user may have changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void YScaleRange_ValueChanged(object sender, EventArgs e)
		{
			if(IsDeviceTypeOn() == false)
				return;
			
			this.SafeBeginInvoke(new MethodInvoker(
												delegate
												{
													if( m_yScaleAuto.Value == false ) 
														SetManualYScale();
													RefreshGraphs();
												}));
		}

		/// <summary>
		/// Event handler for the Y Scale Auto parameter that the user may have changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void YScaleAuto_ValueChanged(object sender, EventArgs e)
		{
			if(IsDeviceTypeOn() == false)
				return;

			this.SafeBeginInvoke(new MethodInvoker(
				delegate
				{
					if( m_yScaleAuto.Value ) 
						SetAutoYScale();
					RefreshGraphs();
				}));
		}

		/// <summary>
		/// Event handler for the X Scale parameters the user may have changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void XScaleRange_ValueChanged(object sender, EventArgs e)
		{
			if(IsDeviceTypeOn() == false)
				return;
			
			this.SafeBeginInvoke(new MethodInvoker(
												   delegate 
												   { 
													   if( m_xScaleAuto.Value == false ) 
														   SetManualXScale();
													   RefreshGraphs();
												   }));
		}

		/// <summary>
		/// Event handler for the X Scale Auto parameter that the user may have changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void XScaleAuto_ValueChanged(object sender, EventArgs e)
		{
			if(IsDeviceTypeOn() == false)
				return;

			this.SafeBeginInvoke(new MethodInvoker(
				delegate
				{
					if( m_xScaleAuto.Value ) 
						SetAutoXScale();
					// Calling refresh only for refreshing the graph. 
					RefreshGraphs();
				}));
		}


		public void ChipPowerComposite_ValueChanged(object sender, EventArgs e)
		{
			this.SafeBeginInvoke(new MethodInvoker(
				delegate
				{
					if (m_chipPowerComposite.Value)
						this.m_symbolPowerGraph.Traces[INDEX_CHIP].On = true;
					else
						this.m_symbolPowerGraph.Traces[INDEX_CHIP].On = false;
					RefreshGraphs();
				}
			));
		}

		/// <summary>
		/// Event handler for the Dirty Flag parameter.
		/// </summary>
		private void DirtyFlag_ValueChanged(object sender, EventArgs e)
		{
			this.SafeBeginInvoke(new MethodInvoker(
				delegate
					{
						this.m_symbolPowerGraph.DirtyMarker.Visible = m_dirtyFlag.Value;
						this.m_symbolPowerGraph.Invalidate(false);
					}));
		}

		#endregion
		#endregion
	}
}
