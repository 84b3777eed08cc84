using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
    using SystemColors = System.Drawing.SystemColors;
    /// <summary>
    /// This is the layout control for the phase versus subcarrier result
    /// </summary>  
    [DesignerCategory("")]
    public class PhasevsFreqControl : ResultControl
    {
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;
        private CMMBEvmViewContainer m_ParentDisplay;
        private SAListParameter<float> m_PhaseTrace;
        private int m_traceLength;
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_XAutoScale_ChangedHandler;
        private EventHandler m_YAutoScale_ChangedHandler;
        private int m_eventCount;
        private EventHandler m_dirtyMarkerHandler;
        protected IBooleanParameter m_GraticuleOn;
        private IContainer components;
        private DigitalVideoIqErrorVsSymbolGraph m_PhaseVsCarrierGraph;
        private GraphDrawType[] m_GraphDrawType = { GraphDrawType.Line, GraphDrawType.Line };
        private SymbolDrawType[] m_SymbolDrawType = { SymbolDrawType.UnitRect, SymbolDrawType.Circle };
        private float[] m_LineWidth = { 1f, 1.5f };

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public PhasevsFreqControl(IMeasurement parent, CMMBEvmViewContainer display)
        {
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary; 

            m_PhaseVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
            m_PhaseVsCarrierGraph.XAxisTitle.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            m_PhaseVsCarrierGraph.XAxisTitle.Width = 120;

            m_PhaseVsCarrierGraph.YMin = 0;
            m_PhaseVsCarrierGraph.YRange = 5;

            m_PhaseVsCarrierGraph.NumOfTraces = 1;

            m_PhaseVsCarrierGraph.YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
            m_PhaseVsCarrierGraph.Title = "Phase";

            for (int i = 0; i < m_PhaseVsCarrierGraph.Graticule.YDivision; i++)
            {
                m_PhaseVsCarrierGraph.Graticule.YSideAnnotation[i].FormatType = "F3";
            }

            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

            InitializeParameters();

            // Show pk-pk
            m_PhaseVsCarrierGraph.MerLabel.Location = new Point(361, 20);
            m_PhaseVsCarrierGraph.MerValue.Location = new Point(403, 18);
            m_PhaseVsCarrierGraph.MerUnit.Location = new Point(456, 22);
            m_PhaseVsCarrierGraph.MerLabel.Visible = true;
            m_PhaseVsCarrierGraph.MerValue.Visible = true;
            m_PhaseVsCarrierGraph.MerUnit.Visible = true;            

            DefaultGraph = m_PhaseVsCarrierGraph;
        }

        /// <summary>
        /// Initializes the graticule parameter and its handler
        /// </summary>
        private void InitializeParameters()
        {
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");

            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, OnGraticuleUpdated);
        }

        /// <summary>
        /// Release traces
        /// </summary>
        public void ReleaseResources()
        {
            m_PhaseTrace = null;          
            m_PhaseVsCarrierGraph.Traces.ReleaseResources();            
        }

        /// <summary>
        /// Activates this measurement control.  This method gets called when the control is shown on the screen.
        /// </summary>
        public void ControlActivate()
        {
            // Reattach to EnableDirtyMarker event
            var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            this.dirtyMarker_ValueChanged(this, EventArgs.Empty);

            if (m_eventCount == 0)
            {
                m_eventCount++;


                // Reattach to Auto Scale > Setup / Auto Scale > X Scale
                var xRefValue = m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
                var xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
                var xRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
                var xAutoScaling = m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");

                xRefValue.AfterValueChanged += this.m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged += this.m_XScale_ChangedHandler;
                xRefPosition.AfterValueChanged += this.m_XScale_ChangedHandler;
                xAutoScaling.AfterValueChanged += this.m_XAutoScale_ChangedHandler;


                //Auto Scale > Setup / Auto Scale> Y Scale for Lin
                var yRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
                var yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
                var yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
                var yAutoScaling = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");

                yRefValue.AfterValueChanged += this.m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged += this.m_YScale_ChangedHandler;
                yRefPosition.AfterValueChanged += this.m_YScale_ChangedHandler;
                yAutoScaling.AfterValueChanged += this.m_YAutoScale_ChangedHandler;
            }            
        }

        /// <summary>
        /// Deactivates this measurement control.  This method gets called when the control disappears from the screen.
        /// </summary>
        public void ControlInactivate()
        {
            // Detach from EnableDirtyMarker event
            var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;

            m_PhaseTrace = null;

            if (m_eventCount != 0)
            {
                m_eventCount--;


                // Detach from Auto Scale > Setup / Auto Scale > X Scale 
                var xRefValue = m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
                var xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
                var xRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
                var xAutoScaling = m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");

                xRefValue.AfterValueChanged -= this.m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged -= this.m_XScale_ChangedHandler;
                xRefPosition.AfterValueChanged -= this.m_XScale_ChangedHandler;
                xAutoScaling.AfterValueChanged -= this.m_XAutoScale_ChangedHandler;


                //Auto Scale > Setup / Auto Scale> Y Scale for Lin
                var yRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
                var yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
                var yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
                var yAutoScaling = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");

                yRefValue.AfterValueChanged -= this.m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged -= this.m_YScale_ChangedHandler;
                yRefPosition.AfterValueChanged -= this.m_YScale_ChangedHandler;
                yAutoScaling.AfterValueChanged -= this.m_YAutoScale_ChangedHandler;
            }
        }

        /// <summary>
        /// Draws the phase results in the graph
        /// </summary>
        public void DrawResults()
        {
            if (m_data.Contains("PhasevsCarrier"))
            {
                m_PhaseTrace = m_data.SafeGet<SAListParameter<float>>("PhasevsCarrier");
            }            

            if ((enumVMode)m_data.SafeGet<IEnumParameter>("Mode").Value == enumVMode.Video)
            {
                m_traceLength = 3077;
            }
            else
            {
                m_traceLength = 629;
            }

            OnTraceUpdated();

            // Update pk-pk
            m_PhaseVsCarrierGraph.MerLabel.Text = "Pk-Pk: ";
            m_PhaseVsCarrierGraph.MerValue.Text = m_data.SafeGet<IDoubleParameter>("PkToPkPhaseVsFreq").Value.ToString("F2");
            m_PhaseVsCarrierGraph.MerUnit.Text = "deg";

            // Draw visual artifacts (lines and symbols)
            m_PhaseVsCarrierGraph.CData[0].SegCount = m_traceLength;
            m_PhaseVsCarrierGraph.CDraw.SetGraphType(m_GraphDrawType);
            m_PhaseVsCarrierGraph.CDraw.ShapeSize = 30;
            m_PhaseVsCarrierGraph.CDraw.SetSymTypes(m_SymbolDrawType);
            m_PhaseVsCarrierGraph.CDraw.LineWidth = m_LineWidth;

            m_PhaseVsCarrierGraph.CScale.IsAvgCalc = true;
            m_PhaseVsCarrierGraph.CDraw.AvgColor = m_PhaseVsCarrierGraph.Themes.NormalAnnotColor;
            m_PhaseVsCarrierGraph.CDraw.AvgLineWidth = 1.5f;
            m_PhaseVsCarrierGraph.CData.PointsPerSymbol = 1;
            m_PhaseVsCarrierGraph.CData.XPointsPerSymbol = 1;

            if (m_PhaseTrace != null)
            {
                m_PhaseVsCarrierGraph.Traces[0].NumValidPoints = m_traceLength;
            }

            if (m_data.SafeGet<IBooleanParameter>("InvalidLCH").Value || ((m_data.SafeGet<IEnumParameter>("EVM Meas Type").Value).Equals(enumEVMMeasType.Carrier) && (!m_data.SafeGet<IBooleanParameter>("IsFrameSync").Value))) // Update the trace visibility
            {
                m_PhaseVsCarrierGraph.Traces[0].On = false;
            }
            else
            {
                m_PhaseVsCarrierGraph.Traces[0].On = true;
            }

            ScaleX();
            ScaleY();

        }

        /// <summary>
        /// Updates the phase trace in the graph display
        /// </summary>
        private void OnTraceUpdated()
        {
            int xOffset = -(m_traceLength - 1) / 2;
            if (m_PhaseTrace != null && m_PhaseTrace.Value.Length >= m_traceLength)
            {
                m_PhaseVsCarrierGraph.Traces[0].Update(xOffset, 1, m_PhaseTrace.Value, m_traceLength, m_traceLength);
            }
        }

        /// <summary>
        /// Handler for setting auto scale off when the ref value or scale div values are changed
        /// </summary>
        public void XScale_Changed(object sender, EventArgs e)
        {
            var xAutoScaling = m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");

            if (sender.ToString().Contains("subcarr") && xAutoScaling.Value) // Check if auto scale is On then unregister, set it off, and reregister to prevent invoke handler
            {
                xAutoScaling.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                xAutoScaling.Value = false;
                xAutoScaling.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }

            this.SafeBeginInvoke(() => this.AdjustXScale());
        }

        /// <summary>
        /// Handler for setting Auto Scale back on when the X Scale is set back to Auto
        /// </summary>
        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() => this.ScaleX());
        }

        /// <summary>
        /// Handler for turning Y Auto Scale off when y axis values are changed
        /// </summary>
        public void YScale_Changed(object sender, EventArgs e)
        {
            var yAutoScaling = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");

            if (sender.ToString().Contains(" ") && yAutoScaling.Value) // Check if auto scale is On then unregister, set it off, and reregister to prevent invoke handler
            {
                yAutoScaling.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                yAutoScaling.Value = false;
                yAutoScaling.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }

            this.SafeBeginInvoke(() => this.AdjustYScale());
        }

        /// <summary>
        /// Handler for setting Auto Scale back on when the Y Scale is set back to Auto
        /// </summary>
        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() => this.ScaleY());
        }

        /// <summary>
        ///  Scales the graph for the subcarrier X scale
        /// </summary>
        private void ScaleX()
        {           
            var xAutoScaling = m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");

            if (xAutoScaling.Value)
            {

                int traceLength;
                var Mode = (enumVMode)m_data.SafeGet<IEnumParameter>("Mode").Value;
                if (Mode == enumVMode.Video)
                {
                    traceLength = 3077;
                }
                else
                {
                    traceLength = 629;
                }

                var xMin = -(traceLength - 1) / 2;
                var xMax = xMin + traceLength - 1;
                m_PhaseVsCarrierGraph.SetUpXRange(xMin, xMax);
                m_PhaseVsCarrierGraph.XLeftText.Value = xMin;
                m_PhaseVsCarrierGraph.XRightText.Value = xMax;

                var xRefValue = m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
                var xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
                var xRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
                var xRefPos = (int)xRefPosition.Value;

                xRefValue.AfterValueChanged -= this.m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged -= this.m_XScale_ChangedHandler;

                xScaleDiv.Value = (xMax - xMin) / 10.0;
                xRefValue.Value = xMin + xScaleDiv.Value * xRefPos;

                xRefValue.AfterValueChanged += this.m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged += this.m_XScale_ChangedHandler;

                m_PhaseVsCarrierGraph.Refresh(RefreshType.New);
                m_PhaseVsCarrierGraph.Refresh(RefreshType.Erase);
            }
            else
            {
                AdjustXScale();
            }
        }

        /// <summary>
        /// Scales the graph for the y value and Auto Y scale
        /// </summary>
        private void ScaleY()
        {            
            var yAutoScaling = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");
            m_PhaseVsCarrierGraph.CScale.YCoordinate = YCoordType.Linear;

            if (yAutoScaling.Value)
            {
                var yRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
                var yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
                var yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");

                if (m_PhaseTrace == null)
                {
                    return;
                }

                var yRefPos = (int)yRefPosition.Value;

                var max = yRefValue.Value + (yScaleDiv.Value * yRefPos);
                var min = yRefValue.Value - (yScaleDiv.Value * (10 - yRefPos));
                GraphScale.CalcYMaxMin(m_PhaseTrace, ref max, ref min, 3);

                yRefValue.AfterValueChanged -= this.m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged -= this.m_YScale_ChangedHandler;

                yScaleDiv.Value = (max - min) / 10;
                yRefValue.Value = max - yScaleDiv.Value * yRefPos;

                yRefValue.AfterValueChanged += this.m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged += this.m_YScale_ChangedHandler;

                m_PhaseVsCarrierGraph.SetUpYRange(min, max);
                UpdateYrefAnnot();
                m_PhaseVsCarrierGraph.Refresh(RefreshType.New);
                m_PhaseVsCarrierGraph.Refresh(RefreshType.Erase);
            }
            else
            {
                m_PhaseVsCarrierGraph.CScale.YStyle = YAxisType.Linear;
                AdjustYScale();
            }
        }

        /// <summary>
        /// Adjust X Scale without Auto Scale
        /// </summary>
        private void AdjustXScale()
        {
            var xRefValue = m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
            var xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
            var xRefPosition = m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
            GraphScale.AdjustXScale(m_PhaseVsCarrierGraph, xRefValue.Value, xScaleDiv.Value, (XRefPosition)xRefPosition.Value);
            m_PhaseVsCarrierGraph.Refresh(RefreshType.New);
            m_PhaseVsCarrierGraph.Refresh(RefreshType.Erase);
        }

        /// <summary>
        /// Adjust Y Scale without Auto Scale
        /// </summary>
        private void AdjustYScale()
        {
            var yRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
            var yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
            var yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");

            m_PhaseVsCarrierGraph.CScale.YCoordinate = YCoordType.Linear;
            m_PhaseVsCarrierGraph.CScale.YScaleFactor = 1.0;

            GraphScale.AdjustYScale(m_PhaseVsCarrierGraph, yRefValue.Value, yScaleDiv.Value, (YRefPosition)yRefPosition.Value);
            UpdateYrefAnnot();
            m_PhaseVsCarrierGraph.Refresh(RefreshType.New);
            m_PhaseVsCarrierGraph.Refresh(RefreshType.Erase);
        }

        /// <summary>
        /// Updates the Y reference annotation
        /// </summary>
        private void UpdateYrefAnnot()
        {
            var yRefValue = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
            m_PhaseVsCarrierGraph.YRef.UnitType = YUnitType.Degree;
            m_PhaseVsCarrierGraph.YRef.Value = yRefValue.Value;
        }

        /// <summary>
        /// Sets the visibility of the dirty marker
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                this.m_PhaseVsCarrierGraph.DirtyMarker.Visible = dirtyMarker.Value;
                this.m_PhaseVsCarrierGraph.Invalidate();
            });
        }

        /// <summary>
        /// Updates the graticule state of the graph
        /// </summary>        
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                m_PhaseVsCarrierGraph.GraticuleOn = this.m_GraticuleOn.Value;    
            });
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            UnitConversion unitConversion1 = new UnitConversion();
            this.m_PhaseVsCarrierGraph = new DigitalVideoIqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // m_PhaseVsCarrierGraph
            // 
            this.m_PhaseVsCarrierGraph.AllowDrop = true;
            this.m_PhaseVsCarrierGraph.AnnIsLinesTopAuto = true;
            this.m_PhaseVsCarrierGraph.AnnotationOn = true;
            this.m_PhaseVsCarrierGraph.AnnXColor = Color.White;
            this.m_PhaseVsCarrierGraph.AnnXNumberType = NumberType.Normal;
            this.m_PhaseVsCarrierGraph.AnnXTitle = "";
            this.m_PhaseVsCarrierGraph.AnnXVisible = false;
            this.m_PhaseVsCarrierGraph.AnnXYIsForeColor = true;
            this.m_PhaseVsCarrierGraph.AnnYColor = Color.White;
            this.m_PhaseVsCarrierGraph.AnnYNumberType = NumberType.Normal;
            this.m_PhaseVsCarrierGraph.AnnYTitle = "";
            this.m_PhaseVsCarrierGraph.AnnYVisible = false;
            this.m_PhaseVsCarrierGraph.BackColor = Color.Black;
            this.m_PhaseVsCarrierGraph.BorderStyle = BorderType.None;
            this.m_PhaseVsCarrierGraph.DataAsStrings = new string[] { "" };
            this.m_PhaseVsCarrierGraph.DataCount = 18;
            this.m_PhaseVsCarrierGraph.DataXUnit = "";
            this.m_PhaseVsCarrierGraph.DataYUnit = "";
            this.m_PhaseVsCarrierGraph.DebugMask = 0;
            this.m_PhaseVsCarrierGraph.DebugName = "";
            this.m_PhaseVsCarrierGraph.DirtyMarkerFont = new Font("Arial", 30F);
            this.m_PhaseVsCarrierGraph.Dock = DockStyle.Fill;
            this.m_PhaseVsCarrierGraph.DrawAltColor = Color.Red;
            this.m_PhaseVsCarrierGraph.DrawBarType = BarDrawType.Normal;
            this.m_PhaseVsCarrierGraph.DrawColor = Color.FromArgb(255, 255, 0);
            this.m_PhaseVsCarrierGraph.DrawGraphType = GraphDrawType.Line;
            this.m_PhaseVsCarrierGraph.DrawLimit = DrawLimitType.None;
            this.m_PhaseVsCarrierGraph.DrawLineWidth = 0F;
            this.m_PhaseVsCarrierGraph.DrawPointType = PointDrawType.None;
            this.m_PhaseVsCarrierGraph.DrawShapeSize = 180;
            this.m_PhaseVsCarrierGraph.DrawShapeType = ShapeDrawType.None;
            this.m_PhaseVsCarrierGraph.DrawSymColor = Color.Lime;
            this.m_PhaseVsCarrierGraph.DrawSymPilotShape = StateType.Circle;
            this.m_PhaseVsCarrierGraph.DrawSymPilotSize = 15F;
            this.m_PhaseVsCarrierGraph.DrawSymStateShape = StateType.Circle;
            this.m_PhaseVsCarrierGraph.DrawSymStateSize = 15F;
            this.m_PhaseVsCarrierGraph.DrawSymType = SymbolDrawType.None;
            this.m_PhaseVsCarrierGraph.GraticuleOn = true;
            this.m_PhaseVsCarrierGraph.GridBackColor = Color.Black;
            this.m_PhaseVsCarrierGraph.GridBorderColor = Color.Gray;
            this.m_PhaseVsCarrierGraph.GridBorderLineWidth = 2F;
            this.m_PhaseVsCarrierGraph.GridBorderStyle = BorderType.None;
            this.m_PhaseVsCarrierGraph.GridColor = Color.Gray;
            this.m_PhaseVsCarrierGraph.GridLineWidth = 1F;
            this.m_PhaseVsCarrierGraph.GridText = new string[] { "" };
            this.m_PhaseVsCarrierGraph.GridVisible = true;
            this.m_PhaseVsCarrierGraph.GridXLineType = GridDrawType.Dot;
            this.m_PhaseVsCarrierGraph.GridXMaxDecades = 10D;
            this.m_PhaseVsCarrierGraph.GridXTicks = 10;
            this.m_PhaseVsCarrierGraph.GridYLineType = GridDrawType.Dot;
            this.m_PhaseVsCarrierGraph.GridYTicks = 10;
            this.m_PhaseVsCarrierGraph.IsChanged = false;
            this.m_PhaseVsCarrierGraph.IsCustomerMarker = false;
            this.m_PhaseVsCarrierGraph.IsKeyTranslateEnable = false;
            this.m_PhaseVsCarrierGraph.IsRefreshOnChanged = true;
            this.m_PhaseVsCarrierGraph.Location = new Point(0, 0);
            this.m_PhaseVsCarrierGraph.MkrColor = Color.Red;
            this.m_PhaseVsCarrierGraph.MkrIsOnDataPoint = true;
            this.m_PhaseVsCarrierGraph.MkrsCount = 0;
            this.m_PhaseVsCarrierGraph.MkrShape = MkrShapeType.Diamond;
            this.m_PhaseVsCarrierGraph.MkrsIsCustom = true;
            this.m_PhaseVsCarrierGraph.MkrVisible = false;
            this.m_PhaseVsCarrierGraph.Name = "m_PhaseVsCarrierGraph";
            this.m_PhaseVsCarrierGraph.NumHDisplayLines = 2;
            this.m_PhaseVsCarrierGraph.NumOfTraces = 18;
            this.m_PhaseVsCarrierGraph.SclXCoordinate = XCoordType.Linear;
            this.m_PhaseVsCarrierGraph.SclXDataMax = 10000000D;
            this.m_PhaseVsCarrierGraph.SclXDataMin = 1000000D;
            this.m_PhaseVsCarrierGraph.SclXStyle = XAxisType.Linear;
            this.m_PhaseVsCarrierGraph.SclYCoordinate = YCoordType.Linear;
            this.m_PhaseVsCarrierGraph.SclYMax = 0D;
            this.m_PhaseVsCarrierGraph.SclYMin = -120D;
            this.m_PhaseVsCarrierGraph.SclYStyle = YAxisType.Linear;
            this.m_PhaseVsCarrierGraph.SelectedMarker = 1;
            this.m_PhaseVsCarrierGraph.SelectedTrace = 1;
            this.m_PhaseVsCarrierGraph.Size = new Size(376, 256);
            this.m_PhaseVsCarrierGraph.TabIndex = 3;
            this.m_PhaseVsCarrierGraph.Title = "";
            this.m_PhaseVsCarrierGraph.TitleFont = new Font("Arial", 12F, FontStyle.Bold);
            this.m_PhaseVsCarrierGraph.ValueFont = new Font("Arial", 12F);
            this.m_PhaseVsCarrierGraph.YCenter = null;
            unitConversion1.CurrentUnit = YUnitType.Degree;
            this.m_PhaseVsCarrierGraph.YUnitConversion = unitConversion1;
            // 
            // PhasevsFreqControl
            // 
            this.BackColor = SystemColors.ControlText;
            this.Controls.Add(this.m_PhaseVsCarrierGraph);
            this.Name = "PhasevsFreqControl";
            this.Size = new Size(376, 256);
            this.ResumeLayout(false);
        }

        #endregion

        #region Keysight Defined - Do not edit or remove any of the code in this region.

        /// <summary>
        /// Delegate for adjusting the scale
        /// </summary>
        public delegate void AdjustScale();

        /// <summary>
        /// Gets the PhaseVsCarrierGraph graph.
        /// </summary>
        public DigitalVideoIqErrorVsSymbolGraph PhaseVsCarrierGraph
        {
            get { return this.m_PhaseVsCarrierGraph; }
        }
        #endregion Keysight Defined (Do not edit or remove any of the code in this region.)
    }
}
