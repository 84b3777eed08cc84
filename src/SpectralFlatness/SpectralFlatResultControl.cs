/*
 * Plots the spectral flatness of each subcarrier, plus upper and lower limit traces, on one graph
 * inside a result control. Initialize binds the control to its measurement, reads parameters from
 * the measurement's data dictionary, sets the first axis ranges and registers change listeners.
 * Axis, limit-line and dirty-marker changes are queued onto the control's UI thread with
 * SafeBeginInvoke before they touch the graph. UpdateResults reads list parameters that Initialize
 * fetches, so it must run after Initialize. Trace 0 holds flatness, trace 1 the upper limit and
 * trace 2 the lower limit, and every method here relies on that index order.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Graph;

using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.SpectralFlatness
{
    [DesignerCategory("")]
    public class SpectralFlatResultControl : ResultControl
    {
        /// <summary>
        /// Nothing shown assigns this container, so Dispose disposes it only if something has set
        /// it to a non-null value.
        /// </summary>
        private Container components = null;
        Agilent.SA.InstInterfaces.IDataDictionary m_data;
        SpectralFlatnessMeasurement m_parentMeas;
        private IqErrorVsSymbolGraph m_ofdmaSpectralFlatnessGraphAbs;
        IEnumParameter m_RadioStd;
        /// <summary>
        /// These three list parameters supply the y values for traces 0, 2 and 1; UpdateResults
        /// reads them again on each call.
        /// </summary>
        SAListParameter<float> m_SpectFlatnessResult;
        SAListParameter<float> m_UpperLimitTrace;
        SAListParameter<float> m_LowerLimitTrace;
        IBooleanParameter m_IsPassed;
        IIntParameter m_OFDMStdOut;
        IOnOffParameter m_LimitLine;

        IRelativeAmplitudeParameter m_YRefLevel, m_YScalePerDiv;
        IEnumParameter m_YRefPosition;
        IBooleanParameter m_YAutoScale;
        IDoubleParameter m_XScaleDiv, m_XRefValue;
        IEnumParameter m_XRefPos;
        IBooleanParameter m_XAutoScaling;

        private EventHandler m_yScaleChanged;
        private EventHandler m_xScaleChanged;
        private EventHandler m_limitLineChanged;
        private EventHandler m_dirtyMarkerHandler;


        /// <summary>
        /// The title is set after InitializeComponent because the graph object is created inside
        /// that call.
        /// </summary>
        public SpectralFlatResultControl()
        {
            InitializeComponent();
            m_ofdmaSpectralFlatnessGraphAbs.XAxisTitle.Text = "Sub Carrier";
            m_ofdmaSpectralFlatnessGraphAbs.XAxisTitle.Height = 50;
            m_ofdmaSpectralFlatnessGraphAbs.XAxisTitle.Width = 180;
            m_ofdmaSpectralFlatnessGraphAbs.XAxisTitle.Font = new Font("Arial", 14, FontStyle.Bold);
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
        /// The cast uses as, so a measurement of another type leaves m_parentMeas null, and
        /// InitializeDataObject then fails when it reads the data dictionary. Parameters must be
        /// fetched before the event manager registers listeners on them.
        /// </summary>
        public void Initialize(Agilent.SA.Application.IMeasurement theMeas)
        {
            m_parentMeas = theMeas as SpectralFlatnessMeasurement;
            InitializeDataObject();
            InitializeEventConnectionMgr();
        }

        /// <summary>
        /// Creates three traces whose indexes the update methods use directly: 0 for flatness, 1
        /// for the upper limit and 2 for the lower limit.
        /// </summary>
        private void InitializeComponent()
        {
            m_ofdmaSpectralFlatnessGraphAbs = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_ofdmaSpectralFlatnessGraphAbs
            // 
            this.m_ofdmaSpectralFlatnessGraphAbs.AllowDrop = true;
            this.m_ofdmaSpectralFlatnessGraphAbs.AnnIsLinesTopAuto = true;
            this.m_ofdmaSpectralFlatnessGraphAbs.AnnotationOn = true;
            this.m_ofdmaSpectralFlatnessGraphAbs.AnnXColor = System.Drawing.Color.White;
            this.m_ofdmaSpectralFlatnessGraphAbs.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Fixed;
            this.m_ofdmaSpectralFlatnessGraphAbs.AnnXTitle = "";
            this.m_ofdmaSpectralFlatnessGraphAbs.AnnXVisible = false;
            this.m_ofdmaSpectralFlatnessGraphAbs.AnnXYIsForeColor = true;
            this.m_ofdmaSpectralFlatnessGraphAbs.AnnYColor = System.Drawing.Color.White;
            this.m_ofdmaSpectralFlatnessGraphAbs.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Fixed;
            this.m_ofdmaSpectralFlatnessGraphAbs.AnnYTitle = "";
            this.m_ofdmaSpectralFlatnessGraphAbs.AnnYVisible = false;
            this.m_ofdmaSpectralFlatnessGraphAbs.BackColor = System.Drawing.Color.Black;
            this.m_ofdmaSpectralFlatnessGraphAbs.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Plain;
            this.m_ofdmaSpectralFlatnessGraphAbs.DataAsStrings = new string[] {
        ""};
            this.m_ofdmaSpectralFlatnessGraphAbs.DataCount = ((short)(6));
            this.m_ofdmaSpectralFlatnessGraphAbs.DataXUnit = "";
            this.m_ofdmaSpectralFlatnessGraphAbs.DataYUnit = "";
            this.m_ofdmaSpectralFlatnessGraphAbs.DebugMask = ((short)(0));
            this.m_ofdmaSpectralFlatnessGraphAbs.DebugName = "";
            this.m_ofdmaSpectralFlatnessGraphAbs.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_ofdmaSpectralFlatnessGraphAbs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ofdmaSpectralFlatnessGraphAbs.DrawAltColor = System.Drawing.Color.Red;
            this.m_ofdmaSpectralFlatnessGraphAbs.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Bar;
            this.m_ofdmaSpectralFlatnessGraphAbs.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_ofdmaSpectralFlatnessGraphAbs.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
            this.m_ofdmaSpectralFlatnessGraphAbs.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_ofdmaSpectralFlatnessGraphAbs.DrawLineWidth = 0F;
            this.m_ofdmaSpectralFlatnessGraphAbs.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Line;
            this.m_ofdmaSpectralFlatnessGraphAbs.DrawShapeSize = ((short)(180));
            this.m_ofdmaSpectralFlatnessGraphAbs.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Box;
            this.m_ofdmaSpectralFlatnessGraphAbs.DrawSymColor = System.Drawing.Color.Lime;
            this.m_ofdmaSpectralFlatnessGraphAbs.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            this.m_ofdmaSpectralFlatnessGraphAbs.DrawSymPilotSize = 15F;
            this.m_ofdmaSpectralFlatnessGraphAbs.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            this.m_ofdmaSpectralFlatnessGraphAbs.DrawSymStateSize = 15F;
            this.m_ofdmaSpectralFlatnessGraphAbs.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Hexagon;
            this.m_ofdmaSpectralFlatnessGraphAbs.GraticuleOn = true;
            this.m_ofdmaSpectralFlatnessGraphAbs.GridBackColor = System.Drawing.Color.Black;
            this.m_ofdmaSpectralFlatnessGraphAbs.GridBorderColor = System.Drawing.Color.Gray;
            this.m_ofdmaSpectralFlatnessGraphAbs.GridBorderLineWidth = 2F;
            this.m_ofdmaSpectralFlatnessGraphAbs.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Plain;
            this.m_ofdmaSpectralFlatnessGraphAbs.GridColor = System.Drawing.Color.Gray;
            this.m_ofdmaSpectralFlatnessGraphAbs.GridLineWidth = 1F;
            this.m_ofdmaSpectralFlatnessGraphAbs.GridText = new string[] {
        ""};
            this.m_ofdmaSpectralFlatnessGraphAbs.GridVisible = true;
            this.m_ofdmaSpectralFlatnessGraphAbs.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dot;
            this.m_ofdmaSpectralFlatnessGraphAbs.GridXMaxDecades = 10;
            this.m_ofdmaSpectralFlatnessGraphAbs.GridXTicks = ((short)(10));
            this.m_ofdmaSpectralFlatnessGraphAbs.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dot;
            this.m_ofdmaSpectralFlatnessGraphAbs.GridYTicks = ((short)(10));
            this.m_ofdmaSpectralFlatnessGraphAbs.IsChanged = false;
            this.m_ofdmaSpectralFlatnessGraphAbs.IsCustomerMarker = false;
            this.m_ofdmaSpectralFlatnessGraphAbs.IsKeyTranslateEnable = false;
            this.m_ofdmaSpectralFlatnessGraphAbs.IsRefreshOnChanged = true;
            this.m_ofdmaSpectralFlatnessGraphAbs.Location = new System.Drawing.Point(0, 0);
            this.m_ofdmaSpectralFlatnessGraphAbs.MkrColor = System.Drawing.Color.Red;
            this.m_ofdmaSpectralFlatnessGraphAbs.MkrIsOnDataPoint = true;
            this.m_ofdmaSpectralFlatnessGraphAbs.MkrsCount = 0;
            this.m_ofdmaSpectralFlatnessGraphAbs.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Diamond;
            this.m_ofdmaSpectralFlatnessGraphAbs.MkrsIsAnnotVisible = true;
            this.m_ofdmaSpectralFlatnessGraphAbs.MkrsIsCustom = true;
            this.m_ofdmaSpectralFlatnessGraphAbs.MkrsIsKeyEnable = true;
            this.m_ofdmaSpectralFlatnessGraphAbs.MkrsIsMouseEnable = true;
            this.m_ofdmaSpectralFlatnessGraphAbs.MkrsLineWidth = 0F;
            this.m_ofdmaSpectralFlatnessGraphAbs.MkrVisible = false;
            this.m_ofdmaSpectralFlatnessGraphAbs.Name = "m_ofdmaSpectralFlatnessGraphAbs";
            this.m_ofdmaSpectralFlatnessGraphAbs.NumHDisplayLines = 2;
            this.m_ofdmaSpectralFlatnessGraphAbs.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Data;
            this.m_ofdmaSpectralFlatnessGraphAbs.SclXDataMax = 10000000;
            this.m_ofdmaSpectralFlatnessGraphAbs.SclXDataMin = 1000000;
            this.m_ofdmaSpectralFlatnessGraphAbs.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            this.m_ofdmaSpectralFlatnessGraphAbs.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Data;
            this.m_ofdmaSpectralFlatnessGraphAbs.SclYMax = 0D;
            this.m_ofdmaSpectralFlatnessGraphAbs.SclYMin = -120D;
            this.m_ofdmaSpectralFlatnessGraphAbs.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
            this.m_ofdmaSpectralFlatnessGraphAbs.SelectedMarker = 1;
            this.m_ofdmaSpectralFlatnessGraphAbs.SelectedTrace = 1;
            this.m_ofdmaSpectralFlatnessGraphAbs.Size = new System.Drawing.Size(376, 256);
            this.m_ofdmaSpectralFlatnessGraphAbs.TabIndex = 1;
            this.m_ofdmaSpectralFlatnessGraphAbs.Title = "";
            this.m_ofdmaSpectralFlatnessGraphAbs.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_ofdmaSpectralFlatnessGraphAbs.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_ofdmaSpectralFlatnessGraphAbs.YCenter = null;
            this.m_ofdmaSpectralFlatnessGraphAbs.YRef.X = 50;
            this.m_ofdmaSpectralFlatnessGraphAbs.YRef.Y = (m_ofdmaSpectralFlatnessGraphAbs.Graticule.YMarginTop - 2) * 2 / 3 - 5;

            this.m_ofdmaSpectralFlatnessGraphAbs.DrawLineWidth = 7;
            this.m_ofdmaSpectralFlatnessGraphAbs.TabIndex = 1;
            this.m_ofdmaSpectralFlatnessGraphAbs.Text = "Spectral Flatness";
            this.m_ofdmaSpectralFlatnessGraphAbs.CDraw.LineWidth = new float[] {
                1.5F, 1.2F, 1.2F};
            this.m_ofdmaSpectralFlatnessGraphAbs.CDraw.SymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Diamond;
            this.m_ofdmaSpectralFlatnessGraphAbs.CDraw.SymColor = System.Drawing.Color.Blue;
            this.m_ofdmaSpectralFlatnessGraphAbs.CDraw.ShapeSize = ((short)(70));


            this.m_ofdmaSpectralFlatnessGraphAbs.NumOfTraces = 3;
            this.m_ofdmaSpectralFlatnessGraphAbs.Traces[0].NormalColor = Color.Yellow;
            this.m_ofdmaSpectralFlatnessGraphAbs.Traces[0].Label.Name = "Flatness ";
            this.m_ofdmaSpectralFlatnessGraphAbs.Traces[0].Label.Visible = true;

            this.m_ofdmaSpectralFlatnessGraphAbs.Traces[1].NormalColor = Color.LightGreen;
            this.m_ofdmaSpectralFlatnessGraphAbs.Traces[1].Label.Name = "UpperLimit ";
            this.m_ofdmaSpectralFlatnessGraphAbs.Traces[1].Label.Visible = true;


            this.m_ofdmaSpectralFlatnessGraphAbs.Traces[2].NormalColor = Color.LightGreen;
            this.m_ofdmaSpectralFlatnessGraphAbs.Traces[2].Label.Name = "LowerLimit ";
            this.m_ofdmaSpectralFlatnessGraphAbs.Traces[2].Label.Visible = true;

            // 
            // SpectralFlatResultControl
            // 
            this.Controls.Add(this.m_ofdmaSpectralFlatnessGraphAbs);
            this.Name = "Spectral Flatness Graph";
            this.Size = new System.Drawing.Size(680, 140);
            this.Controls.SetChildIndex(this.m_ofdmaSpectralFlatnessGraphAbs, 0);
            this.Controls.SetChildIndex(this._border, 0);

            this.ResumeLayout(false);
        }

        void InitializeDataObject()
        {
            Agilent.SA.InstInterfaces.IDataContainer container = m_parentMeas;
            m_data = container.DataDictionary;
            m_RadioStd = m_data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_SpectFlatnessResult = m_data.SafeGet<SAListParameter<float>>(NameStrings.SpectralFlatnessResult);
            m_UpperLimitTrace = m_data.SafeGet<SAListParameter<float>>("UpperLimitTrace");
            m_LowerLimitTrace = m_data.SafeGet<SAListParameter<float>>("LowerLimitTrace");
            m_IsPassed = m_data.SafeGet<IBooleanParameter>(NameStrings.PassFail);
            m_LimitLine = m_data.SafeGet<IOnOffParameter>(NameStrings.LimitLineName);
            m_OFDMStdOut = m_data.SafeGet<IIntParameter>(NameStrings.OFDMStdOut);

            m_YRefLevel = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.YRefLevel_RfEnv);
            m_YAutoScale = m_data.SafeGet<IBooleanParameter>(NameStrings.YAutoScale_RfEnv);
            m_YScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.YScalePerDiv_RfEnv);
            m_YRefPosition = m_data.SafeGet<IEnumParameter>(NameStrings.YRefPosition_RfEnv);
            m_XRefValue = m_data.SafeGet<IDoubleParameter>(NameStrings.XRefLevel_RfEnv);
            m_XScaleDiv = m_data.SafeGet<IDoubleParameter>(NameStrings.XScalePerDiv_RfEnv);
            m_XRefPos = m_data.SafeGet<IEnumParameter>(NameStrings.XRefPosition_RfEnv);
            m_XAutoScaling = m_data.SafeGet<IBooleanParameter>(NameStrings.XAutoScale_RfEnv);

            m_yScaleChanged = new EventHandler(OnYScaleChanged);
            m_xScaleChanged = new EventHandler(OnXScaleChanged);
            m_limitLineChanged = new EventHandler(OnLimitLinedChanged);
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);
            // DirtyMarker is subscribed directly rather than through EventConnectionManager. The
            // handler is then called once so the marker matches the parameter's current value
            // before any change arrives.
            IBooleanParameter m_DirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_DirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // The axis ranges are applied at once from current values. UpdateYScale computes the Y
            // range again and also sets the Y reference readout.
            CalculateYRange(m_YRefLevel.Value, m_YScalePerDiv.Value, (Agilent.SA.Types.YRefPosition)m_YRefPosition.Value);
            CalculateXRange(m_XRefValue.Value, m_XScaleDiv.Value, (Agilent.SA.Types.XRefPositionIQ)m_XRefPos.Value);
            UpdateXScale();
            UpdateYScale();
        }

        /// <summary>
        /// Each axis uses one handler for all of its parameters. For example, changing the
        /// auto-scale flag also recomputes the range from the reference level and scale per
        /// division.
        /// </summary>
        void InitializeEventConnectionMgr()
        {
            // Add listener for Y axis change
            EventConnectionManager.Add(m_YRefLevel, m_yScaleChanged);
            EventConnectionManager.Add(m_YScalePerDiv, m_yScaleChanged);
            EventConnectionManager.Add(m_YRefPosition, m_yScaleChanged);
            EventConnectionManager.Add(m_YAutoScale, m_yScaleChanged);

            // Add listener for X axis change
            EventConnectionManager.Add(m_XRefValue, m_xScaleChanged);
            EventConnectionManager.Add(m_XScaleDiv, m_xScaleChanged);
            EventConnectionManager.Add(m_XRefPos, m_xScaleChanged);
            EventConnectionManager.Add(m_XAutoScaling, m_xScaleChanged);

            // Add listener for LimitLine changed
            EventConnectionManager.Add(this.m_LimitLine, m_limitLineChanged);
        }

        /// <summary>
        /// Only queues the work; the graph is changed later on the control's thread, so the handler
        /// can be raised from any thread.
        /// </summary>
        void OnYScaleChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(UpdateYScale));
        }

        private void UpdateYScale()
        {
            CalculateYRange(m_YRefLevel.Value, m_YScalePerDiv.Value, (Agilent.SA.Types.YRefPosition)m_YRefPosition.Value);
            m_ofdmaSpectralFlatnessGraphAbs.YRef.UnitType = Agilent.SA.Types.YUnitType.Dbm;
            m_ofdmaSpectralFlatnessGraphAbs.YRef.Value = m_YRefLevel.Value;
        }

        /// <summary>
        /// Maps a reference level and ten divisions onto bottom and top values. Example: ref -10,
        /// 10 per division. Top gives -110 to -10. Center gives -60 to 40. Bottom gives -10 to 90.
        /// </summary>
        void CalculateYRange(double refLevel, double scalePerDiv, Agilent.SA.Types.YRefPosition yRefPos)
        {
            double topVal, botVal;
            switch (yRefPos)
            {
                case Agilent.SA.Types.YRefPosition.Top:
                    topVal = refLevel;
                    botVal = refLevel - 10 * scalePerDiv;
                    break;
                case Agilent.SA.Types.YRefPosition.Center:
                    topVal = refLevel + 5 * scalePerDiv;
                    botVal = refLevel - 5 * scalePerDiv;
                    break;
                case Agilent.SA.Types.YRefPosition.Bottom:
                    topVal = refLevel + 10 * scalePerDiv;
                    botVal = refLevel;
                    break;
                default:
                    // Any YRefPosition value other than Top, Center or Bottom throws here, and no
                    // Y range is set.
                    throw new System.Exception("No valid YRefPositionRfEnv exists in SpectralFlatAbsTraceView.cs");
            }

            // SetUpYRange takes the bottom value first, then the top.
            m_ofdmaSpectralFlatnessGraphAbs.SetUpYRange(botVal, topVal);
        }

        void OnXScaleChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(UpdateXScale));
        }

        private void UpdateXScale()
        {
            CalculateXRange(m_XRefValue.Value, m_XScaleDiv.Value, (Agilent.SA.Types.XRefPositionIQ)m_XRefPos.Value);
        }

        /// <summary>
        /// Same ten-division rule on the X axis. Example: ref 0, 5 per division. Left gives 0 to
        /// 50. Center gives -25 to 25. Right gives -50 to 0.
        /// </summary>
        void CalculateXRange(double refLevel, double scalePerDiv, Agilent.SA.Types.XRefPositionIQ xRefPos)
        {
            double leftVal, rightVal;
            switch (xRefPos)
            {
                case Agilent.SA.Types.XRefPositionIQ.Left:
                    leftVal = refLevel;
                    rightVal = leftVal + 10 * scalePerDiv;
                    break;
                case Agilent.SA.Types.XRefPositionIQ.Center:
                    leftVal = refLevel - 5 * scalePerDiv;
                    rightVal = leftVal + 10 * scalePerDiv;
                    break;
                case Agilent.SA.Types.XRefPositionIQ.Right:
                    leftVal = refLevel - 10 * scalePerDiv;
                    rightVal = refLevel;
                    break;
                default:
                    throw new System.Exception("No valid XRefPositionRfEnv exists in SpectralFlatAbsTraceView.cs");
            }

            m_ofdmaSpectralFlatnessGraphAbs.SetUpXRange(leftVal, rightVal);
            // The edge labels are set from the same computed values, so they match the range
            // passed to the graph.
            m_ofdmaSpectralFlatnessGraphAbs.XLeftText.Value = leftVal;
            m_ofdmaSpectralFlatnessGraphAbs.XRightText.Value = rightVal;
        }
        void OnLimitLinedChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(UpdateLimitLine));
        }

        /// <summary>
        /// Any value other than On hides both limit traces and their labels; the flatness trace is
        /// never changed here.
        /// </summary>
        private void UpdateLimitLine()
        {
            if (m_LimitLine.Value == OnOffValue.On)
            {
                m_ofdmaSpectralFlatnessGraphAbs.Traces[1].On = true;
                m_ofdmaSpectralFlatnessGraphAbs.Traces[2].On = true;
                m_ofdmaSpectralFlatnessGraphAbs.Traces[1].Label.Visible = true;
                m_ofdmaSpectralFlatnessGraphAbs.Traces[2].Label.Visible = true;
            }
            else
            {
                m_ofdmaSpectralFlatnessGraphAbs.Traces[1].On = false;
                m_ofdmaSpectralFlatnessGraphAbs.Traces[2].On = false;
                m_ofdmaSpectralFlatnessGraphAbs.Traces[1].Label.Visible = false;
                m_ofdmaSpectralFlatnessGraphAbs.Traces[2].Label.Visible = false;
            }
        }

        /// <summary>
        /// Redraws all three traces from the current parameter values. The length of the
        /// lower-limit list sets the shared x origin.
        /// </summary>
        public  void UpdateResults()
        {
            
            int length = m_LowerLimitTrace.Value.Length;
           
            // Centres the subcarrier axis on zero. Example: length 53 gives start -26, so with
            // step 1 the points run from -26 to 26.
            double start = -(length - 1) / 2.0;
            // Update Limit
            m_ofdmaSpectralFlatnessGraphAbs.Traces[2].Update(start, 1, m_LowerLimitTrace.Value, length, length);
            m_ofdmaSpectralFlatnessGraphAbs.Traces[1].Update(start, 1, m_UpperLimitTrace.Value, length, length);

            // Update Spectral Flatness
            m_ofdmaSpectralFlatnessGraphAbs.Traces[0].Update(start, 1, m_SpectFlatnessResult.Value, m_SpectFlatnessResult.Value.Length, m_SpectFlatnessResult.Value.Length);
            // Updates to the traces are drawn only by this explicit Refresh.
            m_ofdmaSpectralFlatnessGraphAbs.Refresh();
        }

        /// <summary>
        /// Can be raised many times by UI events. Queuing the work delays it until the UI thread
        /// handles its message queue.
        /// </summary>
        void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // need to catch and interal between the UI events causing this to get called
            // make the action async to do so
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                // The parameter is read again inside the queued action, so the value used is the
                // one current when the action runs, not when it was queued.
                IBooleanParameter m_DirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                OFDMGraph.DirtyMarker.Visible = m_DirtyMarker.Value;
                OFDMGraph.Invalidate(false);
                return;
            }));
        }

        /// <summary>
        /// Every method draws to whatever this field holds. The setter redirects later updates to
        /// another graph, but only the constructor adds a graph to Controls.
        /// </summary>
        public Agilent.SA.Graph.IqErrorVsSymbolGraph OFDMGraph
        {
            get { return m_ofdmaSpectralFlatnessGraphAbs; }
            set { m_ofdmaSpectralFlatnessGraphAbs = value;}
        }

        private delegate void UpdateScalarDouble2Int1Del(Double val, Double val2, int val3);

    }
}
