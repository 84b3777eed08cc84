/*
 * Plots one amplitude trace against subcarrier index on a graph, taking the data and every axis
 * setting by name from the parent measurement's data dictionary. The constructor configures the
 * graph and creates the event handler delegates once. ControlActivate subscribes those delegates
 * to the axis parameters and ControlInactivate removes the same instances. DrawResults loads
 * "AmpvsCarrier" into trace 0, shows it only in the Dtmb3780 mode, and then runs ScaleX and
 * ScaleY. Each axis either derives its reference and per-division values itself and writes them
 * back with handlers detached (auto-scale), or applies the user's values through GraphScale.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;

#endregion

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class AmpvsFreqControl : ResultControl
    {
        private System.ComponentModel.IContainer components;
        IMeasurement m_ParentMeas;
        /// <summary>
        /// Source of every parameter this control reads or writes; each lookup is by string key
        /// through SafeGet.
        /// </summary>
        IDataDictionary m_data;
        DTMBEvmViewContainer m_ParentDisplay;

        /// <summary>
        /// Last amplitude list fetched from the dictionary. It is null until DrawResults finds the
        /// key, and ReleaseResources and ControlInactivate set it back to null. ScaleY's auto
        /// branch does nothing while it is null.
        /// </summary>
        SAListParameter<Single> m_AmpTrace;
        /// <summary>
        /// Point count pushed to the graph; DrawResults always sets it to 3780.
        /// </summary>
        int m_traceLength;

        /// <summary>
        /// The four handlers are kept in fields so that each -= removes the exact delegate instance
        /// that += added.
        /// </summary>
        EventHandler m_XScale_ChangedHandler;
        EventHandler m_YScale_ChangedHandler;
        EventHandler m_XAutoScale_ChangedHandler;
        EventHandler m_YAutoScale_ChangedHandler;

        private IqErrorVsSymbolGraph m_AmpVsCarrierGraph;
        /// <summary>
        /// Activation guard that moves between 0 and 1: the first ControlActivate subscribes the
        /// axis handlers and raises it to 1, and ControlInactivate unsubscribes only while it is
        /// nonzero. Repeated activations therefore never stack duplicate subscriptions.
        /// </summary>
        int m_eventCount;
        /// <summary>
        /// These three arrays are handed to the CDraw setters on every DrawResults call.
        /// </summary>
        GraphDrawType[] m_GraphDrawType = { GraphDrawType.Line, GraphDrawType.Line };
        SymbolDrawType[] m_SymbolDrawType = { SymbolDrawType.Diamond, SymbolDrawType.Cross };
        float[] m_LineWidth = { 1.0f, 1.5f };

        EventHandler m_dirtyMarkerHandler;
        protected IBooleanParameter m_GraticuleOn;

        public delegate void AdjustScale();

        /// <summary>
        /// InitializeComponent must run first because it creates m_AmpVsCarrierGraph, which every
        /// following line configures.
        /// </summary>
        public AmpvsFreqControl(IMeasurement parent, DTMBEvmViewContainer display)
        {
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;

            m_data = m_ParentMeas.DataDictionary;

            //Setting x-axis title
            m_AmpVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
            m_AmpVsCarrierGraph.XAxisTitle.Font = new Font("Arial", 12.0f, FontStyle.Bold, GraphicsUnit.Point, (Byte)(0));
            m_AmpVsCarrierGraph.XAxisTitle.Width = 120;

            //// Prepare the graph and i.e. setup the Y Axis bounds before drawing
            m_AmpVsCarrierGraph.YMin = 0.0;
            m_AmpVsCarrierGraph.YRange = 5.0;
            // Overrides the 18 traces set in InitializeComponent, leaving a single trace.
            m_AmpVsCarrierGraph.NumOfTraces = 1;
            m_AmpVsCarrierGraph.YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
            m_AmpVsCarrierGraph.Title = "Amptd";
            // Gives each Y side annotation, one per vertical division, two decimal places.
            for (int index = 0; index < m_AmpVsCarrierGraph.Graticule.YDivision; index++)
            {
                m_AmpVsCarrierGraph.Graticule.YSideAnnotation[index].FormatType = "F2";
            }

            // Handlers are created here once; the activate, inactivate and scaling methods all
            // reuse these same instances.
            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);
            m_dirtyMarkerHandler = new System.EventHandler(dirtyMarker_ValueChanged);

            // Runs after m_ParentDisplay is assigned, because the graticule subscription goes
            // through the display's EventConnectionManager.
            InitializeParameters();
            this.DefaultGraph = m_AmpVsCarrierGraph;
        }

        private void InitializeParameters()
        {
            // The graticule flag is subscribed here for the control's lifetime, not per activation
            // as the axis parameters are.
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, new EventHandler(this.OnGraticuleUpdated));
        }

        public IqErrorVsSymbolGraph AmpVsCarrierGraph
        {
            get { return m_AmpVsCarrierGraph; }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_AmpVsCarrierGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_AmpVsCarrierGraph
            // 
            this.m_AmpVsCarrierGraph.AllowDrop = true;
            this.m_AmpVsCarrierGraph.AnnIsLinesTopAuto = true;
            this.m_AmpVsCarrierGraph.AnnotationOn = true;
            this.m_AmpVsCarrierGraph.AnnXColor = System.Drawing.Color.White;
            this.m_AmpVsCarrierGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Single;
            this.m_AmpVsCarrierGraph.AnnXTitle = "";
            this.m_AmpVsCarrierGraph.AnnXVisible = false;
            this.m_AmpVsCarrierGraph.AnnXYIsForeColor = true;
            this.m_AmpVsCarrierGraph.AnnYColor = System.Drawing.Color.White;
            this.m_AmpVsCarrierGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Single;
            this.m_AmpVsCarrierGraph.AnnYTitle = "";
            this.m_AmpVsCarrierGraph.AnnYVisible = false;
            this.m_AmpVsCarrierGraph.BackColor = System.Drawing.Color.Black;
            this.m_AmpVsCarrierGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_AmpVsCarrierGraph.DataAsStrings = new string[] {
            ""};
            this.m_AmpVsCarrierGraph.DataCount = 18;
            this.m_AmpVsCarrierGraph.DataXUnit = "";
            this.m_AmpVsCarrierGraph.DataYUnit = "";
            this.m_AmpVsCarrierGraph.DebugMask = 0;
            this.m_AmpVsCarrierGraph.DebugName = "";
            this.m_AmpVsCarrierGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_AmpVsCarrierGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_AmpVsCarrierGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_AmpVsCarrierGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Line;
            this.m_AmpVsCarrierGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_AmpVsCarrierGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
            this.m_AmpVsCarrierGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_AmpVsCarrierGraph.DrawLineWidth = 0F;
            this.m_AmpVsCarrierGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Pixel;
            this.m_AmpVsCarrierGraph.DrawShapeSize = 180;
            this.m_AmpVsCarrierGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.OutlineFill;
            this.m_AmpVsCarrierGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_AmpVsCarrierGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Fill;
            this.m_AmpVsCarrierGraph.DrawSymPilotSize = 15f;
            this.m_AmpVsCarrierGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Fill;
            this.m_AmpVsCarrierGraph.DrawSymStateSize = 15f;
            this.m_AmpVsCarrierGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Customize;
            this.m_AmpVsCarrierGraph.GraticuleOn = true;
            this.m_AmpVsCarrierGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_AmpVsCarrierGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_AmpVsCarrierGraph.GridBorderLineWidth = 2F;
            this.m_AmpVsCarrierGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_AmpVsCarrierGraph.GridColor = System.Drawing.Color.Gray;
            this.m_AmpVsCarrierGraph.GridLineWidth = 1F;
            this.m_AmpVsCarrierGraph.GridText = new string[] {
            ""};
            this.m_AmpVsCarrierGraph.GridVisible = true;
            this.m_AmpVsCarrierGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Point;
            this.m_AmpVsCarrierGraph.GridXMaxDecades = 10D;
            this.m_AmpVsCarrierGraph.GridXTicks = ((short)(10));
            this.m_AmpVsCarrierGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Point;
            this.m_AmpVsCarrierGraph.GridYTicks = ((short)(10));
            this.m_AmpVsCarrierGraph.IsChanged = false;
            this.m_AmpVsCarrierGraph.IsCustomerMarker = false;
            this.m_AmpVsCarrierGraph.IsKeyTranslateEnable = false;
            this.m_AmpVsCarrierGraph.IsRefreshOnChanged = true;
            this.m_AmpVsCarrierGraph.Location = new System.Drawing.Point(0, 0);
            this.m_AmpVsCarrierGraph.MkrColor = System.Drawing.Color.Red;
            this.m_AmpVsCarrierGraph.MkrIsOnDataPoint = true;
            this.m_AmpVsCarrierGraph.MkrsCount = 0;
            this.m_AmpVsCarrierGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Normal;
            this.m_AmpVsCarrierGraph.MkrsIsCustom = true;
            this.m_AmpVsCarrierGraph.MkrVisible = false;
            this.m_AmpVsCarrierGraph.Name = "m_AmpVsCarrierGraph";
            this.m_AmpVsCarrierGraph.NumHDisplayLines = 2;
            this.m_AmpVsCarrierGraph.NumOfTraces = 18;
            this.m_AmpVsCarrierGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Freq;
            this.m_AmpVsCarrierGraph.SclXDataMax = 1E+07D;
            this.m_AmpVsCarrierGraph.SclXDataMin = 1000000D;
            this.m_AmpVsCarrierGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            this.m_AmpVsCarrierGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.dB;
            this.m_AmpVsCarrierGraph.SclYMax = 0D;
            this.m_AmpVsCarrierGraph.SclYMin = -120D;
            this.m_AmpVsCarrierGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
            this.m_AmpVsCarrierGraph.SelectedMarker = 1;
            this.m_AmpVsCarrierGraph.SelectedTrace = 1;
            this.m_AmpVsCarrierGraph.Size = new System.Drawing.Size(376, 256);
            this.m_AmpVsCarrierGraph.TabIndex = 2;
            this.m_AmpVsCarrierGraph.Title = "";
            this.m_AmpVsCarrierGraph.TitleFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.m_AmpVsCarrierGraph.ValueFont = new System.Drawing.Font("Arial", 11F);
            this.m_AmpVsCarrierGraph.YCenter = null;

            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.dB;
            this.m_AmpVsCarrierGraph.YUnitConversion = unitConversion1;
            // 
            // AmpvsFreqControl
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_AmpVsCarrierGraph);
            this.Name = "AmpvsFreqControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_AmpVsCarrierGraph, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Drops the cached trace reference and asks the graph's traces to release their own
        /// resources.
        /// </summary>
        public void ReleaseResources()
        {
            m_AmpTrace = null;
            m_AmpVsCarrierGraph.Traces.ReleaseResources();
        }

        public void ControlActivate()
        {
            // The handler is attached and then called once directly, so the marker visibility
            // matches the current value without waiting for a change.
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // Only the first activation, or the first after an inactivation, subscribes; see
            // m_eventCount.
            if (m_eventCount == 0)
            {
                m_eventCount++;

                IDoubleParameter AMpVsCarrierXRefParam = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                IDoubleParameter AMpVsCarrierXDivParam = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                IEnumParameter AMpVsCarrierXRefPoParam = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                IBooleanParameter AMpVsCarrierXAutoParam = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");

                // Reference value, division size and reference position all lead to
                // XScale_Changed; only the auto flag leads to XAutoScale_Changed.
                AMpVsCarrierXRefParam.AfterValueChanged += m_XScale_ChangedHandler;
                AMpVsCarrierXDivParam.AfterValueChanged += m_XScale_ChangedHandler;
                AMpVsCarrierXRefPoParam.AfterValueChanged += m_XScale_ChangedHandler;
                AMpVsCarrierXAutoParam.AfterValueChanged += m_XAutoScale_ChangedHandler;

                // The Y axis uses its own "LogAMPVsSubcarr" set of parameters, wired the same way
                // as X.
                IDoubleParameter YRefParam = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                IDoubleParameter YDivParam = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                IEnumParameter YRefPoParam = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
                IBooleanParameter YAutoParam = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");

                YRefParam.AfterValueChanged += m_YScale_ChangedHandler;
                YDivParam.AfterValueChanged += m_YScale_ChangedHandler;
                YRefPoParam.AfterValueChanged += m_YScale_ChangedHandler;
                YAutoParam.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
        }

        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;
            // Clearing the trace means the next DrawResults has to fetch it again before ScaleY's
            // auto branch can work.
            m_AmpTrace = null;

            // Removes exactly the subscriptions that ControlActivate added and returns the counter
            // to 0.
            if (m_eventCount != 0)
            {
                m_eventCount--;

                IDoubleParameter AMpVsCarrierXRefParam = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                IDoubleParameter AMpVsCarrierXDivParam = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                IEnumParameter AMpVsCarrierXRefPoParam = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                IBooleanParameter AMpVsCarrierXAutoParam = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");

                AMpVsCarrierXRefParam.AfterValueChanged -= m_XScale_ChangedHandler;
                AMpVsCarrierXDivParam.AfterValueChanged -= m_XScale_ChangedHandler;
                AMpVsCarrierXRefPoParam.AfterValueChanged -= m_XScale_ChangedHandler;
                AMpVsCarrierXAutoParam.AfterValueChanged -= m_XAutoScale_ChangedHandler;

                IDoubleParameter YRefParam = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                IDoubleParameter YDivParam = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                IEnumParameter YRefPoParam = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
                IBooleanParameter YAutoParam = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");

                YRefParam.AfterValueChanged -= m_YScale_ChangedHandler;
                YDivParam.AfterValueChanged -= m_YScale_ChangedHandler;
                YRefPoParam.AfterValueChanged -= m_YScale_ChangedHandler;
                YAutoParam.AfterValueChanged -= m_YAutoScale_ChangedHandler;
            }
        }

        public void DrawResults()
        {
            // If the key is absent, m_AmpTrace keeps whatever it held before, which may be null.
            if (m_data.Contains("AmpvsCarrier"))
            {
                m_AmpTrace = m_data.SafeGet<SAListParameter<Single>>("AmpvsCarrier");
            }

            // The length is fixed rather than taken from the data; OnTraceUpdated skips the copy
            // when the list is shorter than this.
            m_traceLength = 3780;

            // Update display traces
            OnTraceUpdated();

            // Now tell graph how many points are in the trace
            m_AmpVsCarrierGraph.CData[0].SegCount = m_traceLength;

            // Set the graph to display the trace as a line
            m_AmpVsCarrierGraph.CDraw.SetGraphType(m_GraphDrawType);

            // Drawing settings are reapplied on every draw, not only once at construction.
            m_AmpVsCarrierGraph.CDraw.ShapeSize = 30;
            m_AmpVsCarrierGraph.CDraw.SetSymTypes(m_SymbolDrawType);
            m_AmpVsCarrierGraph.CDraw.LineWidth = m_LineWidth;
            // Turns on the graph's average calculation; the average line is drawn in the theme's
            // normal annotation color at 1.5 width.
            m_AmpVsCarrierGraph.CScale.IsAvgCalc = true;
            m_AmpVsCarrierGraph.CDraw.AvgColor = m_AmpVsCarrierGraph.Themes.NormalAnnotColor;
            m_AmpVsCarrierGraph.CDraw.AvgLineWidth = 1.5f;
            m_AmpVsCarrierGraph.CData.PointsPerSymbol = 1;
            m_AmpVsCarrierGraph.CData.XPointsPerSymbol = 1;

            // Valid points are set only when a trace exists; otherwise the previous count stays.
            if (m_AmpTrace != null)
                m_AmpVsCarrierGraph.Traces[0].NumValidPoints = m_traceLength;

            // Data is loaded in every mode, but trace 0 is visible only when Mode equals Dtmb3780.
            if (m_data.SafeGet<IEnumParameter>("Mode").Value.Equals(DTMBModeParamStateFactory.enumMode.Dtmb3780))
                m_AmpVsCarrierGraph.Traces[0].On = true;
            else
                m_AmpVsCarrierGraph.Traces[0].On = false;

            // Scaling runs after the data is in place because ScaleY's auto branch reads
            // m_AmpTrace.
            ScaleX();
            ScaleY();
        }

        void OnTraceUpdated()
        {
            // Copies the list into trace 0 only when it holds at least m_traceLength values; a
            // missing or short list leaves the displayed trace unchanged.
            if ((m_AmpTrace != null) && (m_AmpTrace.Value.Length >= m_traceLength))
            {
                // Update the display params
                int offset = 0;
                m_AmpVsCarrierGraph.Traces[0].Update(offset, 1, m_AmpTrace.Value, m_traceLength, m_traceLength);
            }
        }

        /// <summary>
        /// A manual change to reference, division or position turns auto-scale off, and only when
        /// the sender's string form contains "subcarr". The auto handler is detached around that
        /// write so that switching auto off does not also run ScaleX. AdjustXScale then applies the
        /// user's values on the control's thread.
        /// </summary>
        public void XScale_Changed(object sender, EventArgs e)
        {
            // turn off auto scaling
            IBooleanParameter XAutoParam = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");
            if (sender.ToString().Contains("subcarr") && XAutoParam.Value)
            {
                XAutoParam.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                XAutoParam.Value = false;
                XAutoParam.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate { AdjustXScale(); }));
        }

        /// <summary>
        /// Runs ScaleX on the control's thread; it handles both auto on, which recomputes, and auto
        /// off, which applies the user's values.
        /// </summary>
        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate { ScaleX(); }));
        }

        public void YScale_Changed(object sender, EventArgs e)
        {
            // turn off auto scaling
            IBooleanParameter YAutoParam = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");
            // Same pattern as XScale_Changed, but the sender test looks for "dB".
            if (sender.ToString().Contains("dB") && YAutoParam.Value)
            {
                YAutoParam.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                YAutoParam.Value = false;
                YAutoParam.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate { AdjustYScale(); }));
        }

        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate { ScaleY(); }));
        }

        /// <summary>
        /// In auto mode the X range is fixed at 0 to 3779 whatever the data. Example: XMax = 3780 +
        /// 0 - 1 = 3779, division = 3779 / 10 = 377.9, and a reference position of 2 gives
        /// reference = 0 + 377.9 * 2 = 755.8.
        /// </summary>
        void ScaleX()
        {
            IBooleanParameter XAutoParam = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");
            if (XAutoParam.Value)
            {
             
                int traceLen = 3780;
                int xOffset = 0;

                int XMaxVal = traceLen + xOffset - 1;
                int XMinVal = xOffset;
                m_AmpVsCarrierGraph.SetUpXRange(XMinVal, XMaxVal);
                m_AmpVsCarrierGraph.XLeftText.Value = XMinVal;
                m_AmpVsCarrierGraph.XRightText.Value = XMaxVal;

                IDoubleParameter XRefParam = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                IDoubleParameter XDivParam = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                IEnumParameter XRefPoParam = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                // The enum value is used as a count of divisions from the left edge.
                int xRefPos = (Int32)XRefPoParam.Value;

                // Detached so that writing the computed values does not fire XScale_Changed, which
                // would switch auto-scale off again.
                XRefParam.AfterValueChanged -= m_XScale_ChangedHandler;
                XDivParam.AfterValueChanged -= m_XScale_ChangedHandler;

                // Ten horizontal divisions span the full range.
                XDivParam.Value = ((XMaxVal) - (XMinVal)) / 10.0;
                XRefParam.Value = XMinVal + XDivParam.Value * (Int32)xRefPos;

                XRefParam.AfterValueChanged += m_XScale_ChangedHandler;
                XDivParam.AfterValueChanged += m_XScale_ChangedHandler;

                m_AmpVsCarrierGraph.Refresh(RefreshType.Traces);
                //refresh the top annotation if ann is on
                m_AmpVsCarrierGraph.Refresh(RefreshType.Annotation);
            }
            else
                AdjustXScale();
        }

        /// <summary>
        /// Both branches force a dB coordinate with scale factor 1 before any range is set.
        /// </summary>
        void ScaleY()
        {
            IBooleanParameter YAutoParam = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");
            m_AmpVsCarrierGraph.CScale.YCoordinate = YCoordType.dB;
            m_AmpVsCarrierGraph.CScale.YScaleFactor = 1.0;

            if (YAutoParam.Value)
            {
                double yMaxVal, yMinVal;
                IDoubleParameter YRefParam = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                IDoubleParameter YDivParam = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                IEnumParameter YRefPoParam = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
                int yRefPos = (Int32)YRefPoParam.Value;

                // Without trace data it returns before touching the graph or the parameters, so
                // the previous Y range stays.
                if (m_AmpTrace == null)
                    return;
                // The starting bounds come from the current settings, with the reference position
                // counted in divisions from the top. Example: ref -10, div 5, pos 2 gives max 0
                // and min -50; CalcYMaxMin may then change both bounds from the trace.
                yMaxVal = YRefParam.Value + YDivParam.Value * (Int32)yRefPos;
                yMinVal = YRefParam.Value - YDivParam.Value * (Int32)(10 - (Int32)yRefPos);
                GraphScale.CalcYMaxMin(m_AmpTrace, ref yMaxVal, ref yMinVal, 2);
                m_AmpVsCarrierGraph.SetUpYRange(yMinVal, yMaxVal);

                YRefParam.AfterValueChanged -= m_YScale_ChangedHandler;
                YDivParam.AfterValueChanged -= m_YScale_ChangedHandler;

                // Writes back values matching the new range through the same relation, ref = max -
                // div * pos. Handlers are detached for the same reason as in ScaleX.
                YDivParam.Value = (yMaxVal - yMinVal) / 10.0;
                YRefParam.Value = yMaxVal - YDivParam.Value * (Int32)yRefPos;

                YRefParam.AfterValueChanged += m_YScale_ChangedHandler;
                YDivParam.AfterValueChanged += m_YScale_ChangedHandler;

                UpdateYrefAnnot();

                // Redraw axes
                m_AmpVsCarrierGraph.Refresh(RefreshType.Traces);
                //refresh the top annotation if ann is on
                m_AmpVsCarrierGraph.Refresh(RefreshType.Annotation);
            }
            else
            {
                // In manual mode the axis is set to linear style before the user's reference,
                // division and position are applied.
                m_AmpVsCarrierGraph.CScale.YStyle = YAxisType.Linear;
                AdjustYScale();
            }
        }

        /// <summary>
        /// Applies the user's X reference, division and position through GraphScale, with the enum
        /// cast to XRefPosition, then redraws the traces and the annotation.
        /// </summary>
        void AdjustXScale()
        {
            IDoubleParameter XRefParam = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
            IDoubleParameter XDivParam = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
            IEnumParameter XRefPoParam = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
            GraphScale.AdjustXScale(m_AmpVsCarrierGraph, XRefParam.Value, XDivParam.Value, (XRefPosition)XRefPoParam.Value);
            m_AmpVsCarrierGraph.Refresh(RefreshType.Traces);
            //refresh the top annotation if ann is on
            m_AmpVsCarrierGraph.Refresh(RefreshType.Annotation);
        }

        /// <summary>
        /// The Y counterpart of AdjustXScale; it also refreshes the reference annotation from the
        /// parameter.
        /// </summary>
        void AdjustYScale()
        {
            IDoubleParameter YRefParam = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
            IDoubleParameter YDivParam = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
            IEnumParameter YRefPoParam = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
            m_AmpVsCarrierGraph.CScale.YCoordinate = YCoordType.dB;
            m_AmpVsCarrierGraph.CScale.YScaleFactor = 1.0;

            GraphScale.AdjustYScale(m_AmpVsCarrierGraph, YRefParam.Value, YDivParam.Value, (YRefPosition)YRefPoParam.Value);
            UpdateYrefAnnot();
            m_AmpVsCarrierGraph.Refresh(RefreshType.Traces);
            //refresh the top annotation if ann is on
            m_AmpVsCarrierGraph.Refresh(RefreshType.Annotation);
        }

        /// <summary>
        /// Copies the Y reference parameter into the graph's reference readout, labelled in dBm.
        /// </summary>
        void UpdateYrefAnnot()
        {
            IDoubleParameter YRefParam = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
            m_AmpVsCarrierGraph.YRef.UnitType = YUnitType.dBm;
            m_AmpVsCarrierGraph.YRef.Value = YRefParam.Value;
        }

        /// <summary>
        /// Handler for DirtyMarker value changes
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, System.EventArgs e)
        {
            // The value is read inside the UI delegate rather than taken from the event, so it
            // reflects the parameter at the moment the delegate runs.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                IBooleanParameter data = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_AmpVsCarrierGraph.DirtyMarker.Visible = data.Value;
                m_AmpVsCarrierGraph.Invalidate(false);

            }));
        }

        /// <summary>
        /// Handle a graticule on and off in amp vs carrier graph.
        /// </summary>
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            // Marshals the graticule flag onto the control's thread before applying it to the
            // graph.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                m_AmpVsCarrierGraph.GraticuleOn = m_GraticuleOn.Value;
            }));
        }

  
    }
}
