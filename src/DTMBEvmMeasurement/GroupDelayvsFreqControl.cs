/*
 * Shows one group-delay trace against subcarrier index on an IqErrorVsSymbolGraph, and keeps its
 * axes matched to parameters in the parent measurement's data dictionary. The constructor styles
 * the graph and builds the handler delegates. ControlActivate subscribes those handlers to the
 * dirty-marker parameter and to the X/Y reference, scale-per-division, reference-position and
 * auto-scaling parameters, and ControlInactivate unsubscribes them. DrawResults reads the
 * "GDvsCarrier" float list, copies it into trace 0, then runs ScaleX and ScaleY. Each scale path
 * either works out the range itself under auto-scaling, writing the results back into the
 * parameters with its own handlers detached, or applies the user's values through GraphScale.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    [DesignerCategory("")]
    public class GroupDelayvsFreqControl : ResultControl
	{
        public delegate void AdjustScale();

		#region Private Member Variables

        /// <summary>
        /// These three arrays are passed whole to CDraw in DrawResults and are read together by
        /// index: entry 0 is a line with point symbols at width 1.0, and entry 1 is a line with
        /// solid symbols at width 1.5.
        /// </summary>
        private Agilent.SA.Graph.DrawEngine.GraphDrawType[] m_GraphDrawType = new Agilent.SA.Graph.DrawEngine.GraphDrawType[] { Agilent.SA.Graph.DrawEngine.GraphDrawType.Line, Agilent.SA.Graph.DrawEngine.GraphDrawType.Line };
        private Agilent.SA.Graph.DrawEngine.SymbolDrawType[] m_SymbolDrawType = new Agilent.SA.Graph.DrawEngine.SymbolDrawType[] { Agilent.SA.Graph.DrawEngine.SymbolDrawType.Point, Agilent.SA.Graph.DrawEngine.SymbolDrawType.Solid };
        private float[] m_LineWidth = new float[] {1.0f, 1.5f};

        #endregion

        #region Constructor
        public GroupDelayvsFreqControl(IMeasurement parent, DTMBEvmViewContainer display)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = m_ParentMeas.DataDictionary;

            // InitializeComponent leaves the graph with 18 traces and an empty title, so these
            // lines run after it and replace those settings with a single titled trace and the
            // subcarrier axis caption.
            m_GDVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
            m_GDVsCarrierGraph.XAxisTitle.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_GDVsCarrierGraph.XAxisTitle.Width = 120;
            m_GDVsCarrierGraph.YMin = 0;
            m_GDVsCarrierGraph.YRange = 5;
            m_GDVsCarrierGraph.NumOfTraces = 1;
            m_GDVsCarrierGraph.YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
            m_GDVsCarrierGraph.Title = "Group Delay";

            // "F0" formats each Y-side graticule label with no decimal places, so a division value
            // of 2.5 shows as a whole number.
            for (int i = 0; i < m_GDVsCarrierGraph.Graticule.YDivision; i++)
            {
                m_GDVsCarrierGraph.Graticule.YSideAnnotation[i].FormatType = "F0";
            }

            // The handlers are built once and kept in fields, so ControlActivate,
            // ControlInactivate and the scale methods attach and detach the same delegate
            // instances.
            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

            // This runs after m_ParentDisplay and m_data are set, because InitializeParameters
            // reads both.
            InitializeParameters();
            DefaultGraph = m_GDVsCarrierGraph;
        }

        private void InitializeParameters()
        {
            // Graticule On/Off:
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            // The graticule handler is registered through the view container's
            // EventConnectionManager instead of the activate/deactivate pairing used for the scale
            // parameters.
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, OnGraticuleUpdated);
        }

		#endregion

		#region Public properties
        public Agilent.SA.Graph.IqErrorVsSymbolGraph GDVsCarrierGraph
        {
            get { return m_GDVsCarrierGraph; }
        }

		#endregion

		#region Component Designer generated code
        private Agilent.SA.Graph.IqErrorVsSymbolGraph m_GDVsCarrierGraph;
        /// <summary>
        /// Counts whether the scale handlers are attached: ControlActivate adds them only when this
        /// is 0, and ControlInactivate removes them only when it is not 0.
        /// </summary>
        private int m_eventCount;
        private EventHandler m_dirtyMarkerHandler;
        private IContainer components;
        private IMeasurement m_ParentMeas;
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;
        private DTMBEvmViewContainer m_ParentDisplay;
        /// <summary>
        /// Set by DrawResults and cleared by ControlInactivate and ReleaseResources; ScaleY skips
        /// auto-scaling while it is null.
        /// </summary>
        private SAListParameter<float> m_GDTrace = null;
        /// <summary>
        /// Number of points copied into the graph and used as the segment count; DrawResults sets
        /// it to 3779.
        /// </summary>
        private int m_traceLength;
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_XAutoScale_ChangedHandler;
        private EventHandler m_YAutoScale_ChangedHandler;
        protected IBooleanParameter m_GraticuleOn;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_GDVsCarrierGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_GDVsCarrierGraph
            // 
            this.m_GDVsCarrierGraph.AllowDrop = true;
            this.m_GDVsCarrierGraph.AnnIsLinesTopAuto = true;
            this.m_GDVsCarrierGraph.AnnotationOn = true;
            this.m_GDVsCarrierGraph.AnnXColor = System.Drawing.Color.White;
            this.m_GDVsCarrierGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
            this.m_GDVsCarrierGraph.AnnXTitle = "";
            this.m_GDVsCarrierGraph.AnnXVisible = false;
            this.m_GDVsCarrierGraph.AnnXYIsForeColor = true;
            this.m_GDVsCarrierGraph.AnnYColor = System.Drawing.Color.White;
            this.m_GDVsCarrierGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
            this.m_GDVsCarrierGraph.AnnYTitle = "";
            this.m_GDVsCarrierGraph.AnnYVisible = false;
            this.m_GDVsCarrierGraph.BackColor = System.Drawing.Color.Black;
            this.m_GDVsCarrierGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_GDVsCarrierGraph.DataAsStrings = new string[] {
        ""};
            this.m_GDVsCarrierGraph.DataCount = 18;
            this.m_GDVsCarrierGraph.DataXUnit = "";
            this.m_GDVsCarrierGraph.DataYUnit = "";
            this.m_GDVsCarrierGraph.DebugMask = 0;
            this.m_GDVsCarrierGraph.DebugName = "";
            this.m_GDVsCarrierGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_GDVsCarrierGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_GDVsCarrierGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_GDVsCarrierGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Line;
            this.m_GDVsCarrierGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_GDVsCarrierGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
            this.m_GDVsCarrierGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_GDVsCarrierGraph.DrawLineWidth = 0F;
            this.m_GDVsCarrierGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Dot;
            this.m_GDVsCarrierGraph.DrawShapeSize = 180;
            this.m_GDVsCarrierGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Rectangle;
            this.m_GDVsCarrierGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_GDVsCarrierGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Normal;
            this.m_GDVsCarrierGraph.DrawSymPilotSize = 15F;
            this.m_GDVsCarrierGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Normal;
            this.m_GDVsCarrierGraph.DrawSymStateSize = 15F;
            this.m_GDVsCarrierGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Point;
            this.m_GDVsCarrierGraph.GraticuleOn = true;
            this.m_GDVsCarrierGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_GDVsCarrierGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_GDVsCarrierGraph.GridBorderLineWidth = 2F;
            this.m_GDVsCarrierGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_GDVsCarrierGraph.GridColor = System.Drawing.Color.Gray;
            this.m_GDVsCarrierGraph.GridLineWidth = 1F;
            this.m_GDVsCarrierGraph.GridText = new string[] {
        ""};
            this.m_GDVsCarrierGraph.GridVisible = true;
            this.m_GDVsCarrierGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Line;
            this.m_GDVsCarrierGraph.GridXMaxDecades = 10D;
            this.m_GDVsCarrierGraph.GridXTicks = ((short)(10));
            this.m_GDVsCarrierGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Line;
            this.m_GDVsCarrierGraph.GridYTicks = ((short)(10));
            this.m_GDVsCarrierGraph.IsChanged = false;
            this.m_GDVsCarrierGraph.IsCustomerMarker = false;
            this.m_GDVsCarrierGraph.IsKeyTranslateEnable = false;
            this.m_GDVsCarrierGraph.IsRefreshOnChanged = true;
            this.m_GDVsCarrierGraph.Location = new System.Drawing.Point(0, 0);
            this.m_GDVsCarrierGraph.MkrColor = System.Drawing.Color.Red;
            this.m_GDVsCarrierGraph.MkrIsOnDataPoint = true;
            this.m_GDVsCarrierGraph.MkrsCount = 0;
            this.m_GDVsCarrierGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Cross;
            this.m_GDVsCarrierGraph.MkrsIsCustom = true;
            this.m_GDVsCarrierGraph.MkrVisible = false;
            this.m_GDVsCarrierGraph.Name = "m_GDVsCarrierGraph";
            this.m_GDVsCarrierGraph.NumHDisplayLines = 2;
            this.m_GDVsCarrierGraph.NumOfTraces = 18;
            this.m_GDVsCarrierGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_GDVsCarrierGraph.SclXDataMax = 10000000D;
            this.m_GDVsCarrierGraph.SclXDataMin = 1000000D;
            this.m_GDVsCarrierGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Normal;
            this.m_GDVsCarrierGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_GDVsCarrierGraph.SclYMax = 0D;
            this.m_GDVsCarrierGraph.SclYMin = -120D;
            this.m_GDVsCarrierGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Normal;
            this.m_GDVsCarrierGraph.SelectedMarker = 1;
            this.m_GDVsCarrierGraph.SelectedTrace = 1;
            this.m_GDVsCarrierGraph.Size = new System.Drawing.Size(376, 256);
            this.m_GDVsCarrierGraph.TabIndex = 2;
            this.m_GDVsCarrierGraph.Title = "";
            this.m_GDVsCarrierGraph.TitleFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.m_GDVsCarrierGraph.ValueFont = new System.Drawing.Font("Arial", 11F);
            this.m_GDVsCarrierGraph.YCenter = null;
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.s;
            this.m_GDVsCarrierGraph.YUnitConversion = unitConversion1;
            // 
            // GroupDelayvsFreqControl
            // 
            this.Controls.Add(this.m_GDVsCarrierGraph);
            this.Name = "GroupDelayvsFreqControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_GDVsCarrierGraph, 0);
            this.ResumeLayout(false);
		}

		#endregion

		#region Release Unmanaged Resource
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}				
			}
			base.Dispose( disposing );
		}
		#endregion

        #region Public Methods
        /// <summary>
        /// Drops the cached trace and the graph's trace storage, so the next DrawResults has to
        /// fetch "GDvsCarrier" again before anything is drawn.
        /// </summary>
        public void ReleaseResources()
        {
            m_GDTrace = null;

            m_GDVsCarrierGraph.Traces.ReleaseResources();
        }

        #endregion

        public void ControlActivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            // Called once by hand so the marker's visibility matches the parameter's current
            // value, without waiting for the next change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
            
            // The guard keeps repeated activations from subscribing the axis handlers more than
            // once, since each subscription would queue its own redraw per change.
            if (m_eventCount == 0)
            {
                m_eventCount++;
                var XRefValue = m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                var XScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                var XrefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                var XAutoScalingOn = m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");
                XRefValue.AfterValueChanged += m_XScale_ChangedHandler;
                XScaleDiv.AfterValueChanged += m_XScale_ChangedHandler;
                XrefPosition.AfterValueChanged += m_XScale_ChangedHandler;
                XAutoScalingOn.AfterValueChanged += m_XAutoScale_ChangedHandler;

                var YRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                var YScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                var YrefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
                var YAutoScalingOn = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");
                YRefValue.AfterValueChanged += m_YScale_ChangedHandler;
                YScaleDiv.AfterValueChanged += m_YScale_ChangedHandler;
                YrefPosition.AfterValueChanged += m_YScale_ChangedHandler;
                YAutoScalingOn.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
        }

		/// <summary>
		/// Reverses ControlActivate. The trace reference is cleared as well, so a later DrawResults
		/// that finds no "GDvsCarrier" entry has nothing to copy.
		/// </summary>
		public void ControlInactivate()
		{
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;
            m_GDTrace = null;

            if (m_eventCount != 0)
            {
                m_eventCount--;
                var XRefValue = m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                var XScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                var XrefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                var XAutoScalingOn = m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");
                XRefValue.AfterValueChanged -= m_XScale_ChangedHandler;
                XScaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;
                XrefPosition.AfterValueChanged -= m_XScale_ChangedHandler;
                XAutoScalingOn.AfterValueChanged -= m_XAutoScale_ChangedHandler;

                var YRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                var YScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                var YrefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
                var YAutoScalingOn = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");
                YRefValue.AfterValueChanged -= m_YScale_ChangedHandler;
                YScaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;
                YrefPosition.AfterValueChanged -= m_YScale_ChangedHandler;
                YAutoScalingOn.AfterValueChanged -= m_YAutoScale_ChangedHandler;
            }
		}

        public void DrawResults()
        {
            // When the key is absent, m_GDTrace keeps whatever value it had before, which may be
            // null.
            if (m_data.Contains("GDvsCarrier"))
                m_GDTrace = m_data.SafeGet<SAListParameter<float>>("GDvsCarrier");

            m_traceLength = 3779;
            // Copies the data into trace 0 before the segment count and draw styles below are
            // applied.
            OnTraceUpdated();

            m_GDVsCarrierGraph.CData[0].SegCount = m_traceLength;
            m_GDVsCarrierGraph.CDraw.SetGraphType(m_GraphDrawType);
            m_GDVsCarrierGraph.CDraw.ShapeSize = 30;
            m_GDVsCarrierGraph.CDraw.SetSymTypes(m_SymbolDrawType);
            m_GDVsCarrierGraph.CDraw.LineWidth = m_LineWidth;
            m_GDVsCarrierGraph.CScale.IsAvgCalc = true;
            m_GDVsCarrierGraph.CDraw.AvgColor = m_GDVsCarrierGraph.Themes.NormalAnnotColor;
            m_GDVsCarrierGraph.CDraw.AvgLineWidth = 1.5f;
            m_GDVsCarrierGraph.CData.PointsPerSymbol = 1;
            m_GDVsCarrierGraph.CData.XPointsPerSymbol = 1;
            
            // The valid-point count is set only when a trace was found, so without data the
            // graph's earlier count is left as it was.
            if(m_GDTrace != null)
                m_GDVsCarrierGraph.Traces[0].NumValidPoints = m_traceLength;

            // Trace 0 is shown only when the "Mode" parameter is the DTMB value, and hidden for
            // every other mode.
            if (m_data.SafeGet<IEnumParameter>("Mode").Value.Equals(DTMBModeParamStateFactory.enumMode.DTMB))
                m_GDVsCarrierGraph.Traces[0].On = true;
            else
                m_GDVsCarrierGraph.Traces[0].On = false;

            // Scaling runs last so that Y auto-scaling can use the trace fetched above.
            ScaleX();
            ScaleY();
        }

        private void OnTraceUpdated()
        {
            // Data shorter than m_traceLength is not copied at all, so the graph keeps its
            // previous contents instead of showing a partial trace.
            if (m_GDTrace != null && m_GDTrace.Value.Length >= m_traceLength)
            {
                int subArrayStart = 0;
                m_GDVsCarrierGraph.Traces[0].Update(subArrayStart, 1, m_GDTrace.Value, m_traceLength, m_traceLength);
            }
        }

        public void XScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter XAutoScalingOn = m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");
            // Auto-scaling is switched off only when the sender's string form contains "subcarr"
            // (case-sensitive). The auto handler is detached during that write so
            // XAutoScale_Changed does not also queue a ScaleX; AdjustXScale is queued directly
            // instead.
            if (sender.ToString().Contains("subcarr"))
            {
                if (XAutoScalingOn.Value)
                {
                    XAutoScalingOn.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                    XAutoScalingOn.Value = false;
                    XAutoScalingOn.AfterValueChanged += m_XAutoScale_ChangedHandler;
                }
            }

            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                AdjustXScale();
            });
        }

        /// <summary>
        /// Reruns the whole X scale path, which derives the range when auto-scaling is now on and
        /// applies the user's values when it is off.
        /// </summary>
        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                ScaleX();
            });
        }

        public void YScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter YAuto = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");
            // Same pattern as XScale_Changed, but the sender test looks for "ns". Auto-scaling is
            // cleared with its own handler detached, and only AdjustYScale is queued.
            if (sender.ToString().Contains("ns"))
            {
                if (YAuto.Value)
                {
                    YAuto.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                    YAuto.Value = false;
                    YAuto.AfterValueChanged += m_YAutoScale_ChangedHandler;
                }
            }

            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                AdjustYScale();
            });
        }

        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                ScaleY();
            });
        }

        private void ScaleX()
        {
            var XAutoScalingOn = m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");
            if (XAutoScalingOn.Value)
            {
                // Worked example: with 3779 points starting at 0, lastXVal is 3778, the scale per
                // division is 3778 / 10 = 377.8, and a reference position whose enum value is 5
                // gives a reference of 0 + 377.8 × 5 = 1889.
                int actualXNumVals = 3779;

                int firstXVal = 0;
                int lastXVal = actualXNumVals + firstXVal - 1;

                m_GDVsCarrierGraph.SetUpXRange(firstXVal, lastXVal); //x-min max scaling

                // Need to re-determine the X left and right values
                m_GDVsCarrierGraph.XLeftText.Value = firstXVal;
                m_GDVsCarrierGraph.XRightText.Value = lastXVal;
                var XRefValue = m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                var XScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                var XrefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                int RefPosition = (int)XrefPosition.Value;

                // Handlers are detached while the derived values are written, so these writes do
                // not call XScale_Changed, which could turn auto-scaling off and queue a second
                // rescale.
                XRefValue.AfterValueChanged -= m_XScale_ChangedHandler;
                XScaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;
                XScaleDiv.Value = (lastXVal - firstXVal) / 10.0;
                XRefValue.Value = firstXVal + (XScaleDiv.Value * RefPosition);
                XRefValue.AfterValueChanged += m_XScale_ChangedHandler;
                XScaleDiv.AfterValueChanged += m_XScale_ChangedHandler;
                m_GDVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Background);
                m_GDVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Graph);
            }
            else
                AdjustXScale();
        }

        private void ScaleY()
        {
            var YAutoScalingOn = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");
            m_GDVsCarrierGraph.CScale.YCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;

            // The starting max and min come from the current parameters: max = ref + div × pos and
            // min = ref − div × (10 − pos). For example, ref 0, div 2 and pos 0 give max 0 and min
            // −20. Both are then passed by reference to GraphScale.CalcYMaxMin together with the
            // trace.
            if (YAutoScalingOn.Value)
            {
                var YRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                var YScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                var YrefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");

                int Division = 10;
                var trace = m_GDTrace;

                // Without trace data the method returns before any range is set or any refresh is
                // done, so the axis stays as it was.
                if (trace == null)
                    return;

                var YRefPosition = YrefPosition.Value;
                double YMax;
                double YMin;

                YMax = YRefValue.Value + (YScaleDiv.Value * (int)YRefPosition);
                YMin = YRefValue.Value - (YScaleDiv.Value * (Division - (int)YRefPosition));

                GraphScale.CalcYMaxMin(trace, ref YMax, ref YMin, -1);

                m_GDVsCarrierGraph.SetUpYRange(YMin, YMax);
                YRefValue.AfterValueChanged -= m_YScale_ChangedHandler;
                YScaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;
                // The parameters are recomputed from the final range over 10 divisions. For
                // example, max 50 and min 10 give a division of 4, and with position 0 the
                // reference becomes 50 − 4 × 0 = 50. This matches the starting formula for max.
                YScaleDiv.Value = (YMax - YMin) / Division; // USER Perspective
                YRefValue.Value = YMax - YScaleDiv.Value * (int)YRefPosition; // USER Perspective

                YRefValue.AfterValueChanged += m_YScale_ChangedHandler;
                YScaleDiv.AfterValueChanged += m_YScale_ChangedHandler;

                UpdateYrefAnnot();
                m_GDVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Background);
                m_GDVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Graph);
            }
            else
            {
                // In manual mode the Y style is reset to Normal, and then the user's reference,
                // division and position are applied.
                m_GDVsCarrierGraph.CScale.YStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Normal;
                AdjustYScale();
            }
        }

        private void AdjustXScale()
        {
            var XRefValue = m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
            var XScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
            var XrefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");

            // The enum parameter's value is cast straight to XRefPosition, so the two enums must
            // share their underlying values.
            GraphScale.AdjustXScale(m_GDVsCarrierGraph, XRefValue.Value, XScaleDiv.Value, (XRefPosition)XrefPosition.Value);
            m_GDVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Background);
            m_GDVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Graph);
        }

        private void AdjustYScale()
        {
            var YRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
            var YScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
            var YrefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");

            m_GDVsCarrierGraph.CScale.YCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            // The coordinate type is set to linear again here because AdjustYScale is also reached
            // directly from YScale_Changed, not only through ScaleY.
            GraphScale.AdjustYScale(m_GDVsCarrierGraph, YRefValue.Value, YScaleDiv.Value, (YRefPosition)YrefPosition.Value);
            UpdateYrefAnnot();

            m_GDVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Background);
            m_GDVsCarrierGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Graph);
        }

        /// <summary>
        /// The reference annotation always shows the unit "ns" with the raw value of the linear Y
        /// reference parameter.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            var YRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");

            m_GDVsCarrierGraph.YRef.Unit = "ns";
            m_GDVsCarrierGraph.YRef.Value = YRefValue.Value;
        }

        /// <summary>
        /// The parameter is read again inside the deferred delegate, so the marker reflects its
        /// value when the delegate runs rather than when the event fired.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_GDVsCarrierGraph.DirtyMarker.Visible = dirtyMarker.Value;
                m_GDVsCarrierGraph.Invalidate(false);
            });
        }

        /// <summary>
        /// Copies the shared "Evm Graticule On" value onto the graph through
        /// ControlsHelper.SafeBeginInvoke for this control.
        /// </summary>
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                m_GDVsCarrierGraph.GraticuleOn = m_GraticuleOn.Value;
            });
        }
    }
}
