/*
 * Shows one noise-figure result trace (trace 1 or 2) as a graph control. It follows the
 * measurement's data-dictionary parameters so the axes, units, colors and visible traces stay in
 * step with them. The constructor binds the parameters and styles the graph. InitializeEvents
 * hooks a handler to each parameter, and Activate replays those handlers so the graph matches the
 * current values. Parameter handlers and the public DrawTraces post their graph work through
 * ControlsHelper.SafeBeginInvoke. Each redraw reads the frequency list and this trace's results
 * from the dictionary, then draws the result trace, the reference trace and the limit lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MeasurementPluginAPI = Agilent.SA.Application.Controls;
using Presentation = Xsa.Presentation;
using GraphColor = Agilent.Vsa.Display.Interop;
using TraceDef = Agilent.SA.Graph;
using DataLib = Agilent.Vsa.DataLib.Interop;
using Keysight.SA.Data;
using GraphDef = Agilent.SA.Graph;
using SAGraph = Agilent.SA.Graph;
using Agilent.Vsa.Display.Interop;

using Keysight.Ccl.Api.UI;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;
using NFE = Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums;

namespace Agilent.SA.Measurements.NoiseFigure
{
	/// <summary>
	/// Summary description for NFGraphResult
	/// </summary>
	[DesignerCategory("")]
	public class NFGraphResult : MeasurementPluginAPI.ResultControl
	{
		private System.ComponentModel.Container components;

		#region Member Variables
		/// <summary>
		/// The one graph this control shows. Trace 0 holds the measured result, and the trace at
		/// index i + 2 holds limit line i. ReferenceTrace holds the stored reference data.
		/// </summary>
		private NoiseFigureGraph m_ResultGraph;
		
		
		private IDoubleParameter m_StartFreq;
		private IDoubleParameter m_StopFreq;
		/// <summary>
		/// The Y reference, scale-per-division and reference-position parameters are swapped for
		/// another set whenever the trace data type changes. Each set belongs to one data type,
		/// such as gain or effective temperature.
		/// </summary>
		private IDoubleParameter m_YRefValue;
		private IDoubleParameter m_YScalePerDiv;
		private IEnumParameter m_RefPosition;
		private IEnumParameter m_Trace1DataType;
		private IEnumParameter m_Trace2DataType;
		private IEnumParameter m_Context;
		private IBooleanParameter m_GraticuleState;
		private IBooleanParameter m_TraceUpdateState;
		private IBooleanParameter m_TraceDisplayState;
		/// <summary>
		/// Points at the same parameter as m_Trace1DataType or m_Trace2DataType, picked by
		/// m_TraceToDisplay. It is the data type that drives this graph's units and Y scaling.
		/// </summary>
		private IEnumParameter m_CurrentTraceDataType;
		private IBooleanParameter m_DirtyMarker;
		private IIntParameter m_TablePosition;
		private IIntParameter m_DisplayTablePosition;
		/// <summary>
		/// One-based trace number: 1 picks the first trace's colors and data type, and any other
		/// value picks the second. Subtracting 1 from it indexes the per-trace parameter arrays.
		/// </summary>
		private int m_TraceToDisplay;
		/// <summary>
		/// Reference data held by the measurement object. This control only reads its frequency
		/// list and per-trace arrays.
		/// </summary>
		private NoiseFigureReferenceTrace m_RefTrace;
		private IEnumParameter m_DataDisplay;
		private IBooleanParameter m_RefTraceValid;
		#endregion Member Variables

        #region Properties
        /// <summary>
        /// Gets graph.
        /// </summary>
        /// <value>The graph.</value>
        public NoiseFigureGraph Graph
        {
            get { return m_ResultGraph; }
        }

        #endregion
        #region Constructor
        /// <summary>
        /// The order matters here. The graph must exist before InitializeComponent sets its
        /// properties. The data objects must be bound before the data-type lookup and the label
        /// below. The amplitude parameters must be bound before InitAmplYScale computes a Y range
        /// from them. The cast throws if the measurement passed in is not a NoiseFigureMeasurement.
        /// </summary>
        public NFGraphResult(Application.IMeasurement theMeas, int traceToDisplay)
			: base (theMeas.DataDictionary)
		{
			m_TraceToDisplay = traceToDisplay;
			m_RefTrace = ((NoiseFigureMeasurement)theMeas).ReferenceTrace;
			m_ResultGraph = new NoiseFigureGraph();

			InitializeComponent();
			InitializeDataObjects();

			// The first trace is drawn yellow, with olive while its updates are held. Every other
			// trace number gets aqua, with deep sky blue while held. OnThemeChanged reapplies
			// these same pairs for the matching theme.
			if (m_TraceToDisplay == 1)
			{
				m_CurrentTraceDataType = DataDictionary.SafeGet<IEnumParameter>(NameStrings.Trace1DataType);

				m_ResultGraph.Traces[0].NormalColor = Color.Yellow;
				m_ResultGraph.Traces[0].ViewColor = Color.Olive;
				// The label is the display name of the data type currently selected for this
				// trace, looked up by the parameter's value.
				m_ResultGraph.ResultTypeLabel = m_Trace1DataType.Members[m_Trace1DataType.Value].DisplayName;
			}
			else
			{
				m_CurrentTraceDataType = DataDictionary.SafeGet<IEnumParameter>(NameStrings.Trace2DataType);

				m_ResultGraph.Traces[0].NormalColor = Color.Aqua;
				m_ResultGraph.Traces[0].ViewColor = Color.DeepSkyBlue;
				m_ResultGraph.ResultTypeLabel = m_Trace2DataType.Members[m_Trace2DataType.Value].DisplayName;
			}

			// The title starts in the live color. TraceUpdateStateValueChanged later switches it
			// between the normal and the view color.
			m_ResultGraph.TitleColor = m_ResultGraph.Traces[0].NormalColor;
			
			m_ResultGraph.YRef.TextColor = m_ResultGraph.TitleColor;
			m_ResultGraph.Themes.ThemeChanged += OnThemeChanged;			

			//Do the rest of the config
			InitializeDynamicAmplitudeParameters(true);
			// The units and Y range are set later, on the control's thread, because InitAmplYScale
			// posts its work through SafeBeginInvoke.
			InitAmplYScale();
            ConfigureGraph();
            ConfigRefTrace();
        }
		
        /// <summary>
        /// Disposes the designer container only on an explicit dispose. The graph itself is a child
        /// control, added to Controls in InitializeComponent.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Rebinds the three amplitude parameters to the set for the current data type. Event
        /// delivery is paused while the handlers are swapped. With skipRemoval true, as from the
        /// constructor, no old handlers are removed (the fields are still unset then) and events
        /// are not reconnected. With false, the old parameters are removed first and delivery
        /// resumes at the end.
        /// </summary>
        private void InitializeDynamicAmplitudeParameters(bool skipRemoval)
		{
            NFTraceDataType currentTraceType = (NFTraceDataType)m_CurrentTraceDataType.Value;
			EventConnectionManager.DisconnectEvents();
            if (skipRemoval == false)
			{
				EventConnectionManager.Remove(m_YRefValue);
				EventConnectionManager.Remove(m_YScalePerDiv);
				EventConnectionManager.Remove(m_RefPosition);
            }

			// Any data type not listed falls back to the noise-figure parameters. Noise factor is
			// the only set read as plain doubles, because it has no dB or kelvin unit.
			switch (currentTraceType)
			{
                    case NFTraceDataType.NFT_NOISE_FIGURE:
                    default:
						m_YRefValue = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.noiseFigureYRefValue);	
						m_YScalePerDiv = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.noiseFigureYScalePerDiv);
						m_RefPosition = DataDictionary.SafeGet<IEnumParameter>(NameStrings.noiseFigureRefPosition);
						break;
                    case NFTraceDataType.NFT_NOISE_FACTOR:
						m_YRefValue = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.noiseFactorYRefValue);	
						m_YScalePerDiv = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.noiseFactorYScalePerDiv);
						m_RefPosition = DataDictionary.SafeGet<IEnumParameter>(NameStrings.noiseFactorRefPosition);
						break;
                    case NFTraceDataType.NFT_GAIN:
						m_YRefValue = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.gainYRefValue);	
						m_YScalePerDiv = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.gainYScalePerDiv);
						m_RefPosition = DataDictionary.SafeGet<IEnumParameter>(NameStrings.gainRefPosition);
						break;
                    case NFTraceDataType.NFT_Y_FACTOR:
						m_YRefValue = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.yFactorYRefValue);	
						m_YScalePerDiv = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.yFactorYScalePerDiv);
						m_RefPosition = DataDictionary.SafeGet<IEnumParameter>(NameStrings.yFactorRefPosition);
						break;
                    case NFTraceDataType.NFT_T_EFFECTIVE:
						m_YRefValue = DataDictionary.SafeGet<ITemperatureParameter>(NameStrings.tEffectiveYRefValue);	
						m_YScalePerDiv = DataDictionary.SafeGet<ITemperatureParameter>(NameStrings.tEffectiveYScalePerDiv);
						m_RefPosition = DataDictionary.SafeGet<IEnumParameter>(NameStrings.tEffectiveRefPosition);
						break;
                    case NFTraceDataType.NFT_PHOT:
						m_YRefValue = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pHotYRefValue);	
						m_YScalePerDiv = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pHotYScalePerDiv);
						m_RefPosition = DataDictionary.SafeGet<IEnumParameter>(NameStrings.pHotRefPosition);
						break;
                    case NFTraceDataType.NFT_PCOLD:
						m_YRefValue = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pColdYRefValue);	
						m_YScalePerDiv = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pColdYScalePerDiv);
						m_RefPosition = DataDictionary.SafeGet<IEnumParameter>(NameStrings.pColdRefPosition);				
						break;
			}
            // Each of the three parameters reports to the same handler, because the Y range
            // depends on all of them together.
            EventConnectionManager.Add(m_YRefValue, new EventHandler(AmplitudeParamValueChanged));
            EventConnectionManager.Add(m_YScalePerDiv, new EventHandler(AmplitudeParamValueChanged));
            EventConnectionManager.Add(m_RefPosition, new EventHandler(AmplitudeParamValueChanged));
            if (skipRemoval == false)
            {
                EventConnectionManager.ConnectEvents();
            }
		}

        /// <summary>
        /// Sets the per-division suffix and the marker readout unit for the current data type, then
        /// recomputes the Y range. The type is read before posting, so the posted work uses the
        /// type at the time of the call. For example, effective temperature shows " K/div" and "K",
        /// noise factor shows "/div" with no unit, and every other type shows dB.
        /// </summary>
        private void InitAmplYScale()
		{
            NFTraceDataType currentTraceType = (NFTraceDataType)m_CurrentTraceDataType.Value;
			ControlsHelper.SafeBeginInvoke(this, delegate
			{
				switch (currentTraceType)
				{
                        case NFTraceDataType.NFT_NOISE_FIGURE:
                        default:
                            m_ResultGraph.Graticule.CustomPDivUnit = " dB/div";
							m_ResultGraph.MarkerReadOut.SecondLineText.Unit = "dB";
							break;
                        case NFTraceDataType.NFT_NOISE_FACTOR:
                            m_ResultGraph.Graticule.CustomPDivUnit = "/div";
							m_ResultGraph.MarkerReadOut.SecondLineText.Unit = "";
							break;
                        case NFTraceDataType.NFT_GAIN:
                            m_ResultGraph.Graticule.CustomPDivUnit = " dB/div";
                            m_ResultGraph.MarkerReadOut.SecondLineText.Unit = "dB";
							break;
                        case NFTraceDataType.NFT_Y_FACTOR:
                            m_ResultGraph.Graticule.CustomPDivUnit = " dB/div";
							m_ResultGraph.MarkerReadOut.SecondLineText.Unit = "dB";
							break;
                        case NFTraceDataType.NFT_T_EFFECTIVE:
                            m_ResultGraph.Graticule.CustomPDivUnit = " K/div";
							m_ResultGraph.MarkerReadOut.SecondLineText.Unit = "K";
							break;
                        case NFTraceDataType.NFT_PHOT:
                            m_ResultGraph.Graticule.CustomPDivUnit = " dB/div";
							m_ResultGraph.MarkerReadOut.SecondLineText.Unit = "dB";
							break;
                        case NFTraceDataType.NFT_PCOLD:
                            m_ResultGraph.Graticule.CustomPDivUnit = " dB/div";
							m_ResultGraph.MarkerReadOut.SecondLineText.Unit = "dB";
							break;
				}
				AmplitudeParamValueChanged(this, EventArgs.Empty);
			});
		}

        /// <summary>
        /// Binds the fixed parameters. Trace 1 takes element 0 of the TraceUpdateState and
        /// TraceDisplayState arrays, and trace 2 takes element 1. The start and stop frequencies
        /// bound here are later replaced in ContextValueChanged.
        /// </summary>
        private void InitializeDataObjects()
		{
			IBooleanParameterArray TraceUpdateState = 
                DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceUpdateState);
			IBooleanParameterArray TraceDisplayState = 
                DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceDisplayState);
			m_TraceUpdateState = 
                TraceUpdateState[m_TraceToDisplay - 1];
			m_TraceDisplayState = 
                TraceDisplayState[m_TraceToDisplay - 1];

            m_Context = DataDictionary.SafeGet<IEnumParameter>
				("Context");
			m_StartFreq = DataDictionary.SafeGet<IFrequencyParameter>
                ("RFFreqStart");
			m_StopFreq = DataDictionary.SafeGet<IFrequencyParameter>
                ("RFFreqStop");
			m_Trace1DataType = DataDictionary.SafeGet<IEnumParameter>
                (NameStrings.Trace1DataType);
			m_Trace2DataType = DataDictionary.SafeGet<IEnumParameter>
                (NameStrings.Trace2DataType);
			m_GraticuleState = DataDictionary.SafeGet<IBooleanParameter>
                ("GraticuleState");
			m_DirtyMarker = DataDictionary.SafeGet<IBooleanParameter>
                ("DirtyMarker");
			m_TablePosition = DataDictionary.SafeGet<IIntParameter>
                (NameStrings.TablePosition);
			m_DisplayTablePosition = DataDictionary.SafeGet<IIntParameter>
                (NameStrings.DisplayTablePosition);
			m_DataDisplay = DataDictionary.SafeGet<IEnumParameter>
                (NameStrings.DataDisplay);
            m_RefTraceValid = DataDictionary.SafeGet<IBooleanParameter>
                (NameStrings.RefTraceValid);
		}

        /// <summary>
        /// Applies fixed layout. The X range of 0 to 100 is a placeholder that the start and stop
        /// frequencies then override. The Y reference text is moved to the top and reused as the
        /// graph title.
        /// </summary>
        private void ConfigureGraph()
		{
			//Hide the Xleft and XRight Text
			m_ResultGraph.XLeftText.Visible = false;
			m_ResultGraph.XRightText.Visible = false;

			m_ResultGraph.Graticule.XMarginRight = 10;
			m_ResultGraph.Graticule.YMarginBottom = 10;
			
			m_ResultGraph.DirtyMarker.Visible = false;

			m_ResultGraph.SetUpXRange(0, 100);
			
			//Use the Ref Text for the graph title

			//Make the left reference text visible
			m_ResultGraph.YRef.Visible = true;
			// The external format means the text comes from FormatedString, which
			// AmplitudeParamValueChanged fills with the reference parameter's formatted value.
			m_ResultGraph.YRef.UseExternalFormat = true;

			//now change the location of the graph title
			m_ResultGraph.YRef.X = 150;
			m_ResultGraph.YRef.Y = 28;

			m_ResultGraph.StartFrequency = m_StartFreq.Value;
			m_ResultGraph.StopFrequency = m_StopFreq.Value;
			DefaultGraph = m_ResultGraph;
		}

        /// <summary>
        /// The reference trace is purple for trace 1 and blue otherwise. Normal and view colors are
        /// the same, so holding updates does not change its look.
        /// </summary>
        private void ConfigRefTrace()
        {
            if (m_TraceToDisplay == 1)
            {
                m_ResultGraph.ReferenceTrace.NormalColor = Color.Purple;
                m_ResultGraph.ReferenceTrace.ViewColor = Color.Purple;
            }
            else
            {
                m_ResultGraph.ReferenceTrace.NormalColor = Color.Blue;
                m_ResultGraph.ReferenceTrace.ViewColor = Color.Blue;
            }
        }
		
		/// <summary>
		/// Handlers added here run whenever the parameter changes. The amplitude handlers
		/// registered here may later be removed and replaced by
		/// InitializeDynamicAmplitudeParameters.
		/// </summary>
		protected override void InitializeEvents()
		{
            base.InitializeEvents();

            EventConnectionManager.Add(m_StartFreq, new EventHandler(StartFreqValueChanged));
            EventConnectionManager.Add(m_StopFreq, new EventHandler(StopFreqValueChanged));
            EventConnectionManager.Add(m_YRefValue, new EventHandler(AmplitudeParamValueChanged));
            EventConnectionManager.Add(m_YScalePerDiv, new EventHandler(AmplitudeParamValueChanged));
            EventConnectionManager.Add(m_RefPosition, new EventHandler(AmplitudeParamValueChanged));
            EventConnectionManager.Add(m_Context, new EventHandler(ContextValueChanged));
            EventConnectionManager.Add(m_GraticuleState, new EventHandler(GraticleStateValueChanged));
            EventConnectionManager.Add(m_TraceDisplayState, new EventHandler(TraceDisplayStateValueChanged));
            EventConnectionManager.Add(m_TraceUpdateState, new EventHandler(TraceUpdateStateValueChanged));
            EventConnectionManager.Add(m_DirtyMarker, new EventHandler(DirtyMarkerValueChanged));
            EventConnectionManager.Add(m_CurrentTraceDataType, new EventHandler(CurrentTraceDataTypeValueChanged));
            EventConnectionManager.Add(m_DataDisplay, new EventHandler(DataDisplayValueChanged));
            EventConnectionManager.Add(m_RefTraceValid, new EventHandler(RefTraceValidValueChanged));
        }

        /// <summary>
        /// Removes the registrations made in InitializeEvents, using whichever parameter objects
        /// the fields hold at the time of removal.
        /// </summary>
        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();

            EventConnectionManager.Remove(m_StartFreq);
            EventConnectionManager.Remove(m_StopFreq);
            EventConnectionManager.Remove(m_YRefValue);
            EventConnectionManager.Remove(m_YScalePerDiv);
            EventConnectionManager.Remove(m_RefPosition);
            EventConnectionManager.Remove(m_Context);
            EventConnectionManager.Remove(m_GraticuleState);
            EventConnectionManager.Remove(m_TraceDisplayState);
            EventConnectionManager.Remove(m_TraceUpdateState);
            EventConnectionManager.Remove(m_DirtyMarker);
            EventConnectionManager.Remove(m_CurrentTraceDataType);
            EventConnectionManager.Remove(m_DataDisplay);
        }
		#endregion Constructor

        #region Windows Form Designer generated code
        //Required method for Designer Support - do not modify the contents of this method with the code editor.
		private void InitializeComponent()
		{
			Agilent.SA.Graph.UnitConversion resultGraphYUnitConversion = new Agilent.SA.Graph.UnitConversion();


			this.SuspendLayout();

            _border.Size = new System.Drawing.Size(854, 245);

			this.m_ResultGraph.AllowDrop = true;
			this.m_ResultGraph.AnnIsLinesTopAuto = true;
			this.m_ResultGraph.AnnotationOn = true;
			this.m_ResultGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
			this.m_ResultGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.TYPE_NORMAL));
			this.m_ResultGraph.AnnXTitle = "";
			this.m_ResultGraph.AnnXVisible = false;
			this.m_ResultGraph.AnnXYIsForeColor = true;
			this.m_ResultGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
			this.m_ResultGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.TYPE_NORMAL));
			this.m_ResultGraph.AnnYTitle = "";
			this.m_ResultGraph.AnnYVisible = false;
			this.m_ResultGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
			this.m_ResultGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.BORDER_TYPE_NONE));
			this.m_ResultGraph.DataAsStrings = new string[] {
        ""};
			this.m_ResultGraph.DataCount = 18;
			this.m_ResultGraph.DataXUnit = "";
			this.m_ResultGraph.DataYUnit = "";
			this.m_ResultGraph.DebugMask = 0;
			this.m_ResultGraph.DebugName = "";
			this.m_ResultGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
			this.m_ResultGraph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ResultGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
			this.m_ResultGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.BAR_TYPE_NONE));
			this.m_ResultGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
			this.m_ResultGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.GRAPH_LINE));
			this.m_ResultGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.DRAW_LIMIT_OFF));
			this.m_ResultGraph.DrawLineWidth = 0F;
			this.m_ResultGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.POINT_TYPE_NONE));
			this.m_ResultGraph.DrawShapeSize = 180;
			this.m_ResultGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.SHAPE_NULL));
			this.m_ResultGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
			this.m_ResultGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.STATE_Cross));
			this.m_ResultGraph.DrawSymPilotSize = 15F;
			this.m_ResultGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.STATE_Cross));
			this.m_ResultGraph.DrawSymStateSize = 15F;
			this.m_ResultGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.SYM_STATE_PILOT));
			this.m_ResultGraph.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_ResultGraph.ForeColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.SystemColors.ButtonHighlight));
			this.m_ResultGraph.GraticuleOn = true;
			this.m_ResultGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
			this.m_ResultGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
			this.m_ResultGraph.GridBorderLineWidth = 2F;
			this.m_ResultGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.BORDER_TYPE_NONE));
			this.m_ResultGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
			this.m_ResultGraph.GridLineWidth = 1F;
			this.m_ResultGraph.GridText = new string[] {
        ""};
			this.m_ResultGraph.GridVisible = true;
			this.m_ResultGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.GRID_LINE));
			this.m_ResultGraph.GridXMaxDecades = 10;
			this.m_ResultGraph.GridXTicks = ((short)(10));
			this.m_ResultGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.GRID_LINE));
			this.m_ResultGraph.GridYTicks = ((short)(10));
			this.m_ResultGraph.IsChanged = false;
			this.m_ResultGraph.IsCustomerMarker = false;
			this.m_ResultGraph.IsKeyTranslateEnable = false;
			this.m_ResultGraph.IsRefreshOnChanged = true;
			this.m_ResultGraph.Location = new System.Drawing.Point(0, 0);
			this.m_ResultGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
			this.m_ResultGraph.MkrIsOnDataPoint = true;
			this.m_ResultGraph.MkrsCount = 0;
			this.m_ResultGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.SQUARE));
			this.m_ResultGraph.MkrsIsCustom = true;
			this.m_ResultGraph.MkrVisible = false;
			this.m_ResultGraph.Name = "m_ResultGraph";
			this.m_ResultGraph.NumHDisplayLines = 2;
			this.m_ResultGraph.NumOfTraces = 18;
			this.m_ResultGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.X_LINEAR));
			this.m_ResultGraph.SclXDataMax = 10000000D;
			this.m_ResultGraph.SclXDataMin = 1000000D;
			this.m_ResultGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.XAXIS_Absolute));
			this.m_ResultGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.Y_LIN_MAG));
			this.m_ResultGraph.SclYMax = 0D;
			this.m_ResultGraph.SclYMin = -120D;
			this.m_ResultGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.YAXIS_Absolute));
			this.m_ResultGraph.SelectedMarker = 1;
			this.m_ResultGraph.SelectedTrace = 1;
			this.m_ResultGraph.Size = new System.Drawing.Size(854, 245);
			this.m_ResultGraph.StartFrequency = 0D;
			this.m_ResultGraph.StopFrequency = 0D;
			this.m_ResultGraph.TabIndex = 1;
			this.m_ResultGraph.Title = "";
			this.m_ResultGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.m_ResultGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			//New YUnits - redesign
			resultGraphYUnitConversion.CurrentUnit = YUnitType.YUNIT_DB;
			this.m_ResultGraph.YUnitConversion = resultGraphYUnitConversion;
			this.Controls.Add(this.m_ResultGraph);
			this.DefaultGraph = this.m_ResultGraph;
			this.Name = "NFGraphResult";
			this.Size = new System.Drawing.Size(854, 245);
			this.Controls.SetChildIndex(this.m_ResultGraph, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);

		}
        #endregion

        #region Overrides
        /// <summary>
        /// Replays each handler with null arguments so the graph catches up with any changes made
        /// while it was inactive. The handlers ignore their arguments, except ContextValueChanged,
        /// which passes them on unchanged. CurrentTraceDataTypeValueChanged rebinds the amplitude
        /// parameters and redraws, so it runs near the end.
        /// </summary>
        protected override void Activate()
		{
            base.Activate();

            DirtyMarkerValueChanged(null, null);
			InitAmplYScale();
			StartFreqValueChanged(null, null);
			StopFreqValueChanged(null, null);
            AmplitudeParamValueChanged(null, null);
			ContextValueChanged(null, null);
			GraticleStateValueChanged(null, null);
			TraceDisplayStateValueChanged(null, null);
			TraceUpdateStateValueChanged(null, null);
			DirtyMarkerValueChanged(null, null);
            CurrentTraceDataTypeValueChanged(null, null);
            DataDisplayValueChanged(null, null);
		}

        #endregion
        #region Methods
        /// <summary>
        /// X values for the result trace, copied from the display frequency list parameter.
        /// </summary>
        private double[] GetDisplayFrequencyList()
        {
            IListParameter FreqList = DataDictionary.SafeGet<IListParameter>
                (NameStrings.DisplayFreqList);
            return (double[])FreqList.Value.ToArray();
        }
        
        /// <summary>
        /// Picks this control's entry from the per-trace result array. The index is the trace
        /// number minus 1.
        /// </summary>
        private double[] GetTraceResults()
        {
            SAListParameterArray<double> resultTraceArray = DataDictionary.SafeGet<SAListParameterArray<double>>
                ("ResultTraceArray");
            return (double[])resultTraceArray[m_TraceToDisplay - 1].Value.ToArray();
        }

        /// <summary>
        /// Can be called from any thread, because all the work is posted to the control. Visibility
        /// is set before the data is drawn, and the limit lines use the result trace's colors. The
        /// table position is copied for display last, just before the graph is invalidated.
        /// </summary>
        public void DrawTraces(double[] xPos, double[] yPos)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdateTracevisibility();
                DrawResultsAndRefTraces(xPos, yPos);
                DrawLimits();
                UpdateIndicator();
                UpdateDisplayTablePosition();

                m_ResultGraph.Invalidate();
            });
        }

        /// <summary>
        /// The reference trace is drawn only when the dictionary marks it valid and the display
        /// mode shows it. The per-trace array matches this control's trace number, and an empty
        /// frequency list skips it. The result trace is always updated, even when hidden.
        /// </summary>
        private void DrawResultsAndRefTraces(double[] xPos, double[] yPos)
        {
            DrawResults(xPos, yPos);
            
            NFE.DataDisplay dataDisplay = (NFE.DataDisplay)m_DataDisplay.Value;
            bool isShowingReferenceTrace = (dataDisplay == NFE.DataDisplay.ReferenceOverlay || dataDisplay == NFE.DataDisplay.ReferenceOnly);
            
            if (m_RefTraceValid.Value && isShowingReferenceTrace)
            {
                double[] referenceTrace = (m_TraceToDisplay == 1) ? m_RefTrace.RefTrace1 : m_RefTrace.RefTrace2;
                double[] refFreqList = m_RefTrace.FreqList;

                if(refFreqList.Length != 0)
                {
                    DrawRefTrace(m_RefTrace.FreqList, referenceTrace);
                }
            }
            m_ResultGraph.Refresh(GraphDef.DrawEngine.RefreshType.RefreshElements);

        }

        /// <summary>
        /// ActiveOnly follows the trace display state and hides the reference trace. ReferenceOnly
        /// shows only the reference trace. ReferenceOverlay shows both, with the result trace still
        /// following its display state. Any other mode leaves both traces as they were.
        /// </summary>
        private void UpdateTracevisibility()
        {
            NFE.DataDisplay dataDisplayType = (NFE.DataDisplay)m_DataDisplay.Value;
            bool traceIsOn = m_TraceDisplayState.Value;
            switch (dataDisplayType)
            {
                case NFE.DataDisplay.ActiveOnly:
                    m_ResultGraph.Traces[0].On = traceIsOn;
                    m_ResultGraph.ReferenceTrace.On = false;
                    break;
                case NFE.DataDisplay.ReferenceOnly:
                    m_ResultGraph.Traces[0].On = false;
                    m_ResultGraph.ReferenceTrace.On = true;
                    break;
                case NFE.DataDisplay.ReferenceOverlay:
                    m_ResultGraph.Traces[0].On = traceIsOn;
                    m_ResultGraph.ReferenceTrace.On = true;
                    break;
            }
        }

        /// <summary>
        /// NaN and negative infinity are replaced by Double.MaxValue in the array passed in, so the
        /// caller's array changes too. If the two lengths differ, nothing is drawn. A single point
        /// is drawn as a line with the span widened by 10% each side: a point at 1e9 gives 0.9e9 to
        /// 1.1e9. Otherwise the span runs from the first X to the last. With empty arrays the
        /// frequencies are left as they were.
        /// </summary>
        private void DrawResults(double[] xPos, double[] yPos)
        {
            //substitute the values that cause the graph to not updatebecause they are invalid, -infinity or NotANumber
			for (int i = 0; i < yPos.Length; i++)
			{

				if (Double.IsNaN(yPos[i]) || Double.IsNegativeInfinity(yPos[i]))
				{
					yPos[i] = Double.MaxValue;
				}
			}
			if (xPos.Length == yPos.Length)
			{
				m_ResultGraph.Traces[0].NumValidPoints = xPos.Length;
				if (xPos.Length == 1 && yPos.Length == 1)
				{
					m_ResultGraph.Traces[0].DrawMode = TraceDef.TraceDrawMode.LineMode;
					m_ResultGraph.StartFrequency = xPos[0] - xPos[0] * 0.1;
					m_ResultGraph.StopFrequency = xPos[0] + xPos[0] * 0.1;
					m_ResultGraph.Traces[0].OnePointLine = true;
					m_ResultGraph.Traces[0].Update(xPos, yPos);
				}
				else
				{
					m_ResultGraph.Traces[0].DrawMode = TraceDef.TraceDrawMode.PointMode;
					if (xPos.Length > 0)
					{
						m_ResultGraph.StartFrequency = xPos[0];
						m_ResultGraph.StopFrequency = xPos[xPos.Length - 1];
					}
					m_ResultGraph.Traces[0].OnePointLine = false;
					m_ResultGraph.Traces[0].Update(xPos, yPos);
				}
			}
        }

        /// <summary>
        /// Reads the latest frequencies and results from the dictionary and draws them. Every
        /// handler that changes what is shown ends here.
        /// </summary>
        private void RefreshTraces()
        {			
			double[] xPositions = GetDisplayFrequencyList();
			double[] yPositions = GetTraceResults();
			
			DrawTraces(xPositions, yPositions);
			m_ResultGraph.Refresh(GraphDef.DrawEngine.RefreshType.RefreshAll);
			m_ResultGraph.Refresh(GraphDef.DrawEngine.RefreshType.RefreshElements);
        }

        /// <summary>
        /// Moves the graph's indicator to the current table position.
        /// </summary>
        private void UpdateIndicator()
		{			
			m_ResultGraph.IndicatorPosition = m_TablePosition.Value;
		}

        private void UpdateDisplayTablePosition()
		{
			// Copies the table position into the display parameter each time the traces are drawn.
			// This parameter is written here and not read here.
			m_DisplayTablePosition.Value = m_TablePosition.Value;
		}

        /// <summary>
        /// Each limit i goes to graph trace i + 2, after the result and reference slots. The graph
        /// holds 18 traces, so at most 16 limits fit. A limit shows only on the control whose trace
        /// number matches LimitTrace[i] and only when LimitDisplay[i] is true. Otherwise that slot
        /// is switched off.
        /// </summary>
        private void DrawLimits()
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                IBooleanParameterArray LimitDisplay = DataDictionary.SafeGet<IBooleanParameterArray>
                    ("LimitDisplay");
                IIntParameterArray LimitTrace = DataDictionary.SafeGet<IIntParameterArray>
                    ("LimitTrace");
                IListParameterArray xList = DataDictionary.SafeGet<IListParameterArray>
                    ("LimitX");
                IListParameterArray lowerList = DataDictionary.SafeGet<IListParameterArray>
                    ("LimitLower");
                IListParameterArray upperList = DataDictionary.SafeGet<IListParameterArray>
                    ("LimitUpper");


                IEnumParameterArray LimitType = DataDictionary.SafeGet<IEnumParameterArray>
                    ("LimitType");

                for (int i = 0; i < LimitTrace.Size; i++)
                {
                    // The limit type picks the upper or lower Y list for this limit. Any type
                    // other than upper uses the lower list.
                    LimitUpperLower limitType = (LimitUpperLower)LimitType[i].Value;

                    int dataTrace = LimitTrace[i].Value;
                    bool displayTrace = LimitDisplay[i].Value;
                    double[] arrX = (double[])xList[i].Value.ToArray();

                    //get the data for upper or lower
                    double[] arrYData;
                    int traceIndex = i + 2; //zero based plus traces 1 and 2
                    if (limitType == LimitUpperLower.LIMIT_UPPERLOWER_UPPER)
                    {
                        arrYData = (double[])upperList[i].Value.ToArray();
                    }
                    else
                    {
                        arrYData = (double[])lowerList[i].Value.ToArray();
                    }
                    // X and Y are cut to the shorter list, so 5 X values with 3 Y values draw 3
                    // points.
                    int length = Math.Min(arrX.Length, arrYData.Length);
                    double[] displayX = new double[length];
                    double[] displayY = new double[length];
                    for (int j = 0; j < length; j++)
                    {
                        displayX[j] = arrX[j];
                        displayY[j] = arrYData[j];
                    }
                    if (dataTrace == m_TraceToDisplay)//on the right control
                    {
                        // A limit takes the result trace's view color and is never put in view
                        // mode, so it keeps one color whatever the update state.
                        m_ResultGraph.Traces[traceIndex].NormalColor = m_ResultGraph.Traces[0].ViewColor;
                        m_ResultGraph.Traces[traceIndex].ViewMode = false;

                        if (displayTrace == true)
                        {
                            // With no X values, the old points are cleared before the empty
                            // update, so no stale line is left.
                            if (arrX.Length == 0)
                            {
                                m_ResultGraph.Traces[traceIndex].RawData.Clear();
                            }
                            m_ResultGraph.Traces[traceIndex].On = true;
                            m_ResultGraph.Traces[traceIndex].DrawMode = TraceDef.TraceDrawMode.PointMode;                            
                            m_ResultGraph.Traces[traceIndex].OnePointLine = false;
                            m_ResultGraph.Traces[traceIndex].Update(displayX, displayY);
                        }
                        else
                        {

                            m_ResultGraph.Traces[traceIndex].On = false;
                        }
                    }
                    else
                    {
                        m_ResultGraph.Traces[traceIndex].On = false;
                    }
                }
            });
        }

        /// <summary>
        /// Uses the same rules as DrawResults: NaN and negative infinity become Double.MaxValue in
        /// the array passed, which here is the reference object's own array. A length mismatch
        /// draws nothing, and a single point is drawn as a line. Unlike DrawResults, it leaves the
        /// frequency span alone.
        /// </summary>
        private void DrawRefTrace(double[] xPos, double[] yPos)
        {

            for (int i = 0; i < yPos.Length; i++)
            {
                if (Double.IsNaN(yPos[i]) || Double.IsNegativeInfinity(yPos[i]))
                {
                    yPos[i] = Double.MaxValue;
                }
            }
            if (xPos.Length == yPos.Length)
            {
                m_ResultGraph.ReferenceTrace.NumValidPoints = xPos.Length;
                bool linemode = (xPos.Length == 1 && yPos.Length == 1);
                m_ResultGraph.ReferenceTrace.DrawMode = linemode ? TraceDef.TraceDrawMode.LineMode : TraceDef.TraceDrawMode.PointMode;
                m_ResultGraph.ReferenceTrace.OnePointLine = linemode;
                m_ResultGraph.ReferenceTrace.Update(xPos, yPos);
                m_ResultGraph.Refresh(GraphDef.DrawEngine.RefreshType.RefreshElements);
            }
        }
        #endregion Methods

        #region Event Handlers
        /// <summary>
        /// The rebinding runs on the caller's thread, before the posted work. This way the new
        /// amplitude parameters are in place when InitAmplYScale computes the Y range. The label,
        /// units and traces are then refreshed for the new type.
        /// </summary>
        private void CurrentTraceDataTypeValueChanged(object sender, EventArgs e)
        {
            InitializeDynamicAmplitudeParameters(false);
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_ResultGraph.ResultTypeLabel = m_CurrentTraceDataType.Members[m_CurrentTraceDataType.Value].DisplayName;
                InitAmplYScale();
                RefreshTraces();
            });
        }

        /// <summary>
        /// Sets both traces from the display state. The redraw then reapplies the rules in
        /// UpdateTracevisibility, so in ReferenceOnly mode the reference trace stays on and the
        /// result trace off, whatever this value is.
        /// </summary>
        private void TraceDisplayStateValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_ResultGraph.Traces[0].On = m_TraceDisplayState.Value;
                m_ResultGraph.ReferenceTrace.On = m_TraceDisplayState.Value;
                RefreshTraces();
            });
        }

        /// <summary>
        /// While updating, the title and trace use the normal color. While held, both switch to the
        /// view color, the dimmer color of each pair set in the constructor.
        /// </summary>
        private void TraceUpdateStateValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if (m_TraceUpdateState.Value)
                {
                    m_ResultGraph.TitleColor = m_ResultGraph.Traces[0].NormalColor;
                    m_ResultGraph.Traces[0].ViewMode = false;
                }
                else
                {
                    m_ResultGraph.TitleColor = m_ResultGraph.Traces[0].ViewColor;
                    m_ResultGraph.Traces[0].ViewMode = true;
                }
                RefreshTraces();
            });
        }

        private void GraticleStateValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_ResultGraph.GraticuleOn = m_GraticuleState.Value;
            });
        }

        private void StartFreqValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // DrawResults also sets the start and stop frequencies from the data, so the
                // values set here hold only until the next redraw.
                m_ResultGraph.StartFrequency = m_StartFreq.Value;
            });
        }

        private void StopFreqValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_ResultGraph.StopFrequency = m_StopFreq.Value;
            });
        }
        /// <summary>
        /// The values are read inside the posted work, so the range uses whatever the amplitude
        /// parameters hold when it runs. This matters after InitializeDynamicAmplitudeParameters
        /// swaps them.
        /// </summary>
        private void AmplitudeParamValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {

                double scalePerDiv = m_YScalePerDiv.Value;
                double refValue = m_YRefValue.Value;

                double yMin;
                double yMax;

                // The range always spans 10 divisions. For example, with a reference of 10 and 2
                // per division, Top gives -10..10, Center gives 0..20, and Bottom gives 10..30.
                switch ((NFE.RefPosition)m_RefPosition.Value)
                {
                    case NFE.RefPosition.Top:
                        yMax = refValue;
                        yMin = yMax - (scalePerDiv * 10);

                        break;
                    case NFE.RefPosition.Center:
                    // Any position other than Top or Bottom is treated as Center.
                    default:
                        yMax = refValue + (scalePerDiv * 10) / 2;
                        yMin = refValue - ((scalePerDiv * 10) / 2);

                        break;

                    case NFE.RefPosition.Bottom:
                        yMax = refValue + (scalePerDiv * 10);
                        yMin = refValue;

                        break;
                }

                m_ResultGraph.SetUpYRange(yMin, yMax);
                // This text is the title shown by the Y reference label set up in ConfigureGraph.
                m_ResultGraph.YRef.FormatedString = m_YRefValue.FormattedValue;
            });
        }

        private void ContextValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The start and stop parameters are fetched again for the new context, and their
                // events move with them. The handlers below then copy their values into the graph.
                EventConnectionManager.Remove(m_StartFreq);
                EventConnectionManager.Remove(m_StopFreq);
                m_StartFreq = NoiseFigureFunctions.GetCurrentStartFrequency(this.DataDictionary);
                m_StopFreq = NoiseFigureFunctions.GetCurrentStopFrequency(this.DataDictionary);
                EventConnectionManager.Add(m_StartFreq, new EventHandler(StartFreqValueChanged));
                EventConnectionManager.Add(m_StopFreq, new EventHandler(StopFreqValueChanged));
                // Copies the newly bound values into the graph at once, rather than waiting for a
                // change on the new parameters.
                StartFreqValueChanged(sender, e);
                StopFreqValueChanged(sender, e);
            });
        }


        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // ConfigureGraph hides the dirty marker at first. From then on this parameter
                // alone decides whether it shows.
                m_ResultGraph.DirtyMarker.Visible = m_DirtyMarker.Value;
            });
        }
        private void DataDisplayValueChanged(object sender, EventArgs e)
        {
            // The data display mode decides which traces UpdateTracevisibility shows and whether
            // the reference trace is drawn, so a full redraw follows.
            ControlsHelper.SafeBeginInvoke(this, RefreshTraces);
        }

        private void RefTraceValidValueChanged(object sender, EventArgs e)
        {
            // A change in whether the reference data is valid alters what DrawResultsAndRefTraces
            // draws, so the traces are redrawn.
            ControlsHelper.SafeBeginInvoke(this, RefreshTraces);
        }

        private void OnThemeChanged(Object sender, EventArgs e)
        {
            // Graph hast most likely changed its colors according to new theme
            // Now we only have to update our trace "on top" of the rest
            ColorThemes.Type theme = m_ResultGraph.Themes.CurrentValue;
            // The dark and black-and-white themes only change the title color, so the trace colors
            // set earlier stay. The other two themes also reset the result and reference trace
            // colors. In every theme except black-and-white, the title color still follows the
            // update state.
            if (m_TraceToDisplay == 1)
            {
                switch (theme)
                {
                    // This theme case restores the same yellow and olive pair the constructor sets
                    // for trace 1.
                    case ColorThemes.Type.eAgilent:
                        if (m_TraceUpdateState.Value)
                            m_ResultGraph.TitleColor = Color.Yellow;
                        else
                            m_ResultGraph.TitleColor = Color.Olive;
                        m_ResultGraph.Traces[0].NormalColor = Color.Yellow;
                        m_ResultGraph.Traces[0].ViewColor = Color.Olive;
                        ConfigRefTrace();
                        break;
                    case ColorThemes.Type.eDark:
                        if (m_TraceUpdateState.Value)
                            m_ResultGraph.TitleColor = Color.White;
                        else
                            m_ResultGraph.TitleColor = Color.Gray;
                        break;
                    case ColorThemes.Type.ePrint:
                        if (m_TraceUpdateState.Value)
                            m_ResultGraph.TitleColor = Color.Orange;
                        else
                            m_ResultGraph.TitleColor = Color.Olive;
                        // The print theme uses its own orange and dark yellow pair for trace 1,
                        // set from RGB values.
                        m_ResultGraph.Traces[0].NormalColor = Color.FromArgb(255, 162, 0);
                        m_ResultGraph.Traces[0].ViewColor = Color.FromArgb(165, 165, 0);
                        ConfigRefTrace();
                        break;
                    case ColorThemes.Type.eBlackAndWhite:
                        m_ResultGraph.TitleColor = Color.Black;
                        break;
                }
            }
            else
            {
                switch (theme)
                {
                    case ColorThemes.Type.eAgilent:
                        if (m_TraceUpdateState.Value)
                            m_ResultGraph.TitleColor = Color.Aqua;
                        else
                            m_ResultGraph.TitleColor = Color.DeepSkyBlue;
                        m_ResultGraph.Traces[0].NormalColor = Color.Aqua;
                        m_ResultGraph.Traces[0].ViewColor = Color.DeepSkyBlue;
                        ConfigRefTrace();
                        break;
                    case ColorThemes.Type.eDark:
                        if (m_TraceUpdateState.Value)
                            m_ResultGraph.TitleColor = Color.White;
                        else
                            m_ResultGraph.TitleColor = Color.Gray;
                        break;
                    case ColorThemes.Type.ePrint:
                        if (m_TraceUpdateState.Value)
                            m_ResultGraph.TitleColor = Color.Blue;
                        else
                            m_ResultGraph.TitleColor = Color.DeepSkyBlue;
                        // For trace 2 the print theme keeps the constructor's aqua and deep sky
                        // blue trace colors and changes only the title colors.
                        m_ResultGraph.Traces[0].NormalColor = Color.Aqua;
                        m_ResultGraph.Traces[0].ViewColor = Color.DeepSkyBlue;
                        ConfigRefTrace();
                        break;
                    case ColorThemes.Type.eBlackAndWhite:
                        m_ResultGraph.TitleColor = Color.Black;
                        break;
                }
            }
            m_ResultGraph.Refresh(GraphDef.DrawEngine.RefreshType.RefreshAll);
        }
        #endregion Event Handlers

        #region Interface Methods

        /// <summary>
        /// Releases any resources.
        /// </summary>
        public void ReleaseResources()
        {
            // Releases the graph's trace resources. This is separate from Dispose.
            m_ResultGraph.Traces.ReleaseResources();
        }
        #endregion Interface Methods
	}
}
