using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.EVMDigitalVideoMeasurement.Resources;
using Agilent.SA.Utils;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Types;

using Keysight.SA.Data;
using Keysight.SA.Application;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement

{
    using Color = System.Drawing.Color;
    using Graph = Agilent.SA.Graph;
    using UnitType = Agilent.SA.Graph.DrawEngine.UnitType;
    using UnitConversion = Agilent.SA.Graph.DrawEngine.UnitConversion;

    [System.ComponentModel.DesignerCategory("")]
    public class AmpvsFreqControl : ResultControl
    {
        #region Variables
        private System.ComponentModel.IContainer components;
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;
        private EVMDigitalVideoViewContainer m_ParentDisplay;
        private SAListParameter<float> m_AmpTrace;
        private int m_traceLength;
        private SAListParameter<float> m_AmpTraceStore;
        private IBooleanParameter m_traceStoreShow;

        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_XAutoScale_ChangedHandler;
        private EventHandler m_YAutoScale_ChangedHandler;

        private Graph.DigitalVideoIqErrorVsSymbolGraph m_AmpVsCarrierGraph;
       
        private int m_eventCount;
        private EventHandler m_dirtyMarkerHandler;

        private AnnotYDisplayAdapter m_annotYDisplayAdapter;
        private GraphDrawType[] m_GraphDrawType = {GraphDrawType.Line, GraphDrawType.Line};
        private bool m_eventConnectionFlag;

        private IBooleanParameter m_GraticuleOn;

        #endregion

       
        #region Constructor and Initializations
        public AmpvsFreqControl(Agilent.SA.Application.IMeasurement parent, EVMDigitalVideoViewContainer display)
        {
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;
                           
            m_AmpVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
            m_AmpVsCarrierGraph.XAxisTitle.Font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_AmpVsCarrierGraph.XAxisTitle.Width = 120;
            m_AmpVsCarrierGraph.YMin = 0;
            m_AmpVsCarrierGraph.YRange = 5;
            m_AmpVsCarrierGraph.NumOfTraces = 2;
            m_AmpVsCarrierGraph.Traces[1].NormalColor = Color.FromArgb(180, 40, 210);
            m_AmpVsCarrierGraph.Traces[1].OnePointLine = false;

            m_AmpVsCarrierGraph.YRef = new YDisplay("Y Ref", 120, 0, 0, 30);
            m_AmpVsCarrierGraph.Title = "Amptd";
            for (int i = 0; i < m_AmpVsCarrierGraph.Graticule.YDivision; i++)
            {
                m_AmpVsCarrierGraph.Graticule.YSideAnnotation[i].FormatType = "F2";
            }

            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);

            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

            InitializeParameters();
            m_annotYDisplayAdapter = new AnnotYDisplayAdapter(this, m_data);

            m_AmpVsCarrierGraph.MerLabel.Location = new Point(361, 20);
            m_AmpVsCarrierGraph.MerValue.Location = new Point(403, 18);
            m_AmpVsCarrierGraph.MerUnit.Location = new Point(456, 22);
            m_AmpVsCarrierGraph.MerLabel.Visible = true;
            m_AmpVsCarrierGraph.MerValue.Visible = true;
            m_AmpVsCarrierGraph.MerUnit.Visible = true;

            DefaultGraph = m_AmpVsCarrierGraph;
            
        }

        protected override void InitializeEvents()
        {
            if (!m_eventConnectionFlag)
            {
                m_eventConnectionFlag = true;

                lock (Keysight.SA.Data.DataObject.SyncRoot)
                {
                    base.InitializeEvents();
                    m_annotYDisplayAdapter.ConnectEvents();
                }
            }
        }

        protected override void UnInitializeEvents()
        {
            if (m_eventConnectionFlag)
            {
                m_eventConnectionFlag = false;

                lock (Keysight.SA.Data.DataObject.SyncRoot)
                {
                    base.UnInitializeEvents();
                    m_annotYDisplayAdapter.DisconnectEvents();
                }                
            }
        }

        private void InitializeParameters()
        {
            m_GraticuleOn = (IBooleanParameter)m_data.SafeGet("Evm Graticule On");
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, OnGraticuleUpdated);

            m_traceStoreShow = (IBooleanParameter)m_data.SafeGet("RefTraceDisplay");   
        }

        #endregion

        public Graph.DigitalVideoIqErrorVsSymbolGraph AmpVsCarrierGraph
        {
            get { return m_AmpVsCarrierGraph; }
        }

        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion3 = new Agilent.SA.Graph.UnitConversion();
            this.m_AmpVsCarrierGraph = new Agilent.SA.Graph.DigitalVideoIqErrorVsSymbolGraph();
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
            this.m_AmpVsCarrierGraph.AnnXColor = Xsa.Presentation.BaseColor.Color.White;
            this.m_AmpVsCarrierGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.RealNumber;
            this.m_AmpVsCarrierGraph.AnnXTitle = "";
            this.m_AmpVsCarrierGraph.AnnXVisible = false;
            this.m_AmpVsCarrierGraph.AnnXYIsForeColor = true;
            this.m_AmpVsCarrierGraph.AnnYColor = Xsa.Presentation.BaseColor.Color.White;
            this.m_AmpVsCarrierGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.RealNumber;
            this.m_AmpVsCarrierGraph.AnnYTitle = "";
            this.m_AmpVsCarrierGraph.AnnYVisible = false;
            this.m_AmpVsCarrierGraph.BackColor = Xsa.Presentation.BaseColor.Color.Black;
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
            this.m_AmpVsCarrierGraph.DrawAltColor = Xsa.Presentation.BaseColor.Color.Red;
            this.m_AmpVsCarrierGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.BarDecay;
            this.m_AmpVsCarrierGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_AmpVsCarrierGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
            this.m_AmpVsCarrierGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_AmpVsCarrierGraph.DrawLineWidth = 0F;
            this.m_AmpVsCarrierGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Plus;
            this.m_AmpVsCarrierGraph.DrawShapeSize = ((short)(180));
            this.m_AmpVsCarrierGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.PointBlank;
            this.m_AmpVsCarrierGraph.DrawSymColor = Xsa.Presentation.BaseColor.Color.Lime;
            this.m_AmpVsCarrierGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            this.m_AmpVsCarrierGraph.DrawSymPilotSize = 15F;
            this.m_AmpVsCarrierGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            this.m_AmpVsCarrierGraph.DrawSymStateSize = 15F;
            this.m_AmpVsCarrierGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.PointBlank;
            this.m_AmpVsCarrierGraph.GraticuleOn = true;
            this.m_AmpVsCarrierGraph.GridBackColor = Xsa.Presentation.BaseColor.Color.Black;
            this.m_AmpVsCarrierGraph.GridBorderColor = Xsa.Presentation.BaseColor.Color.Gray;
            this.m_AmpVsCarrierGraph.GridBorderLineWidth = 2F;
            this.m_AmpVsCarrierGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_AmpVsCarrierGraph.GridColor = Xsa.Presentation.BaseColor.Color.Gray;
            this.m_AmpVsCarrierGraph.GridLineWidth = 1F;
            this.m_AmpVsCarrierGraph.GridText = new string[] {
        ""};
            this.m_AmpVsCarrierGraph.GridVisible = true;
            this.m_AmpVsCarrierGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_AmpVsCarrierGraph.GridXMaxDecades = 10;
            this.m_AmpVsCarrierGraph.GridXTicks = ((short)(10));
            this.m_AmpVsCarrierGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_AmpVsCarrierGraph.GridYTicks = ((short)(10));
            this.m_AmpVsCarrierGraph.IsChanged = false;
            this.m_AmpVsCarrierGraph.IsCustomerMarker = false;
            this.m_AmpVsCarrierGraph.IsKeyTranslateEnable = false;
            this.m_AmpVsCarrierGraph.IsRefreshOnChanged = true;
            this.m_AmpVsCarrierGraph.Location = new System.Drawing.Point(0, 0);
            this.m_AmpVsCarrierGraph.MkrColor = Xsa.Presentation.BaseColor.Color.Red;
            this.m_AmpVsCarrierGraph.MkrIsOnDataPoint = true;
            this.m_AmpVsCarrierGraph.MkrsCount = 0;
            this.m_AmpVsCarrierGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.TriangleUp;
            this.m_AmpVsCarrierGraph.MkrsIsCustom = true;
            this.m_AmpVsCarrierGraph.MkrVisible = false;
            this.m_AmpVsCarrierGraph.Name = "m_AmpVsCarrierGraph";
            this.m_AmpVsCarrierGraph.NumHDisplayLines = 2;
            this.m_AmpVsCarrierGraph.NumOfTraces = 18;
            this.m_AmpVsCarrierGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Index;
            this.m_AmpVsCarrierGraph.SclXDataMax = 10000000D;
            this.m_AmpVsCarrierGraph.SclXDataMin = 1000000D;
            this.m_AmpVsCarrierGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            this.m_AmpVsCarrierGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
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
            unitConversion3.CurrentUnit = Agilent.SA.Types.YUnitType.dBm;
            this.m_AmpVsCarrierGraph.YUnitConversion = unitConversion3;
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void ReleaseResources()
        {
            m_AmpTrace = null;
            m_AmpTraceStore = null;
            m_AmpVsCarrierGraph.Traces.ReleaseResources();
        }

        #region Method Events
        public void ControlActivate()
        {
            IBooleanParameter dirtyMarker = (IBooleanParameter)m_data.SafeGet("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;

            // IMPORTANT: CALL THIS ONLY AFTER DATADICTIONARY IS SET
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
            if (m_eventCount == 0)
            {
                m_eventCount++;

                IDoubleParameter x_refValue = (IDoubleParameter)m_data.SafeGet("XRefValueAmpVsSubcarr");
                IDoubleParameter x_refScale = (IDoubleParameter)m_data.SafeGet("XScaleDivAmpVsSubcarr");
                IEnumParameter x_refPosition = (IEnumParameter)m_data.SafeGet("XRefPositionAmpVsSubcarr");
                IBooleanParameter x_autoScaling = (IBooleanParameter)m_data.SafeGet("XAutoScalingAmpVsSubcarr");

                x_refValue.AfterValueChanged += m_XScale_ChangedHandler;
                x_refScale.AfterValueChanged += m_XScale_ChangedHandler;
                x_refPosition.AfterValueChanged += m_XScale_ChangedHandler;
                x_autoScaling.AfterValueChanged += m_XAutoScale_ChangedHandler;


                IDoubleParameter y_refValue = (IDoubleParameter)m_data.SafeGet("YRefValueLogAMPVsSubcarr");
                IDoubleParameter y_refScale = (IDoubleParameter)m_data.SafeGet("YScaleDivLogAMPVsSubcarr");
                IEnumParameter y_refPosition = (IEnumParameter)m_data.SafeGet("YRefPositionLogAMPVsSubcarr");
                IBooleanParameter y_autoScaling = (IBooleanParameter)m_data.SafeGet("YAutoScalingLogAMPVsSubcarr");

                y_refValue.AfterValueChanged += m_YScale_ChangedHandler;
                y_refScale.AfterValueChanged += m_YScale_ChangedHandler;
                y_refPosition.AfterValueChanged += m_YScale_ChangedHandler;
                y_autoScaling.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
        }


        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = (IBooleanParameter)m_data.SafeGet("DirtyMarker");
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;
            m_AmpTrace = null;
            m_AmpTraceStore = null;

            if (m_eventCount != 0)
            {
                m_eventCount--;

                IDoubleParameter x_refValue = (IDoubleParameter)m_data.SafeGet("XRefValueAmpVsSubcarr");
                IDoubleParameter x_refScale = (IDoubleParameter)m_data.SafeGet("XScaleDivAmpVsSubcarr");
                IEnumParameter x_refPosition = (IEnumParameter)m_data.SafeGet("XRefPositionAmpVsSubcarr");
                IBooleanParameter x_autoScaling = (IBooleanParameter)m_data.SafeGet("XAutoScalingAmpVsSubcarr");

                x_refValue.AfterValueChanged -= m_XScale_ChangedHandler;
                x_refScale.AfterValueChanged -= m_XScale_ChangedHandler;
                x_refPosition.AfterValueChanged -= m_XScale_ChangedHandler;
                x_autoScaling.AfterValueChanged -= m_XAutoScale_ChangedHandler;


                IDoubleParameter y_refValue = (IDoubleParameter)m_data.SafeGet("YRefValueLogAMPVsSubcarr");
                IDoubleParameter y_refScale = (IDoubleParameter)m_data.SafeGet("YScaleDivLogAMPVsSubcarr");
                IEnumParameter y_refPosition = (IEnumParameter)m_data.SafeGet("YRefPositionLogAMPVsSubcarr");
                IBooleanParameter y_autoScaling = (IBooleanParameter)m_data.SafeGet("YAutoScalingLogAMPVsSubcarr");

                y_refValue.AfterValueChanged -= m_YScale_ChangedHandler;
                y_refScale.AfterValueChanged -= m_YScale_ChangedHandler;
                y_refPosition.AfterValueChanged -= m_YScale_ChangedHandler;
                y_autoScaling.AfterValueChanged -= m_YAutoScale_ChangedHandler;
            }
        }

        public void DrawResults()
        {
            if (m_data.Contains("AmpvsCarrier"))
            {
                m_AmpTrace = (SAListParameter<float>)m_data.SafeGet("AmpvsCarrier");
            }

            int FftSize = (int)((IEnumParameter)m_data.SafeGet("FFT Size")).Value;
            m_traceLength = (FftSize * 213 / 256) + 1;

            OnTraceUpdated();

            m_AmpVsCarrierGraph.MerLabel.Text = "Pk-Pk: ";
            m_AmpVsCarrierGraph.MerValue.Text = ((IDoubleParameter)m_data.SafeGet("PkToPkAmptdVsFreq")).Value.ToString("F2");
            m_AmpVsCarrierGraph.MerUnit.Text = " dB";

            m_AmpVsCarrierGraph.CData[0].SegCount = m_traceLength;
            m_AmpVsCarrierGraph.CDraw.SetGraphType(m_GraphDrawType);  
            m_AmpVsCarrierGraph.CScale.IsAvgCalc = true;
            m_AmpVsCarrierGraph.CDraw.AvgColor = m_AmpVsCarrierGraph.Themes.NormalAnnotColor;
            m_AmpVsCarrierGraph.CDraw.AvgLineWidth = 1.5F;
            m_AmpVsCarrierGraph.CData.PointsPerSymbol = 1;
            m_AmpVsCarrierGraph.CData.XPointsPerSymbol = 1;

            if (m_AmpTrace != null)
            {
                m_AmpVsCarrierGraph.Traces[0].NumValidPoints = m_traceLength;  // do not do this for overview traces
            }
            m_AmpVsCarrierGraph.Traces[0].On = true;

            ScaleX();
            ScaleY();

        }

        private void OnTraceUpdated()
        {

            if (m_AmpTrace != null && m_AmpTrace.Value.Length >= m_traceLength)
            {

                int offset = 0;
                m_AmpVsCarrierGraph.Traces[0].Update(offset, 1, m_AmpTrace.Value, m_traceLength, m_traceLength);
            }

            if (m_traceStoreShow.Value)
            {
                if (m_data.Contains("RefCFRTraceStore"))
                {
                    m_AmpTraceStore = (SAListParameter<float>)m_data.SafeGet("RefCFRTraceStore");
                }

                if (m_AmpTraceStore != null && m_AmpTraceStore.Value.Length >= m_traceLength)
                {
                    m_AmpVsCarrierGraph.Traces[1].Update(0, 1, m_AmpTraceStore.Value, m_traceLength, m_traceLength);
                    m_AmpVsCarrierGraph.Traces[1].On = true;
                }
                else
                {
                    m_AmpVsCarrierGraph.Traces[1].On = false;
                }

            }  
            else
            {
                m_AmpVsCarrierGraph.Traces[1].On = false;
            }

        }

        #endregion

        #region User Control Event Handlers

        public void XScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter x_autoScaling = (IBooleanParameter)m_data.SafeGet("XAutoScalingAmpVsSubcarr");
            if (sender.ToString().Contains("subcarr") && x_autoScaling.Value)
            {
                x_autoScaling.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                x_autoScaling.Value = false;
                x_autoScaling.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }
            
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                AdjustXScale();
            }
            );
        }


        public void XAutoScale_Changed(object sender, EventArgs e) 
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                ScaleX();
            }
            );
        }

        public void YScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter y_autoScaling = (IBooleanParameter)m_data.SafeGet("YAutoScalingLogAMPVsSubcarr");
            if (sender.ToString().Contains("dB") && y_autoScaling.Value)
            {
                y_autoScaling.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                y_autoScaling.Value = false;
                y_autoScaling.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }

            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                AdjustYScale();
            }
            );
            
        }

        public void YAutoScale_Changed(object sender, EventArgs e) 
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                ScaleY();
            }
            );
        }

        private delegate void AdjustScale();


        private void ScaleX()
        {
            IBooleanParameter x_autoScaling = (IBooleanParameter)m_data.SafeGet("XAutoScalingAmpVsSubcarr");

            if (x_autoScaling.Value)
            {
                int FftSize = (int)((IEnumParameter)m_data.SafeGet("FFT Size")).Value;
                int traceLength = (FftSize * 213 / 256) + 1;                
               
                int xmin = 0;

                int xmax = traceLength - 1;


                m_AmpVsCarrierGraph.SetUpXRange(xmin, xmax);
                m_AmpVsCarrierGraph.XLeftText.Value = xmin;
                m_AmpVsCarrierGraph.XRightText.Value = xmax;

                // AutoScale will remove these feedback loops

                IDoubleParameter x_refValue = (IDoubleParameter)m_data.SafeGet("XRefValueAmpVsSubcarr");
                IDoubleParameter x_refScale = (IDoubleParameter)m_data.SafeGet("XScaleDivAmpVsSubcarr");
                IEnumParameter x_refPosition = (IEnumParameter)m_data.SafeGet("XRefPositionAmpVsSubcarr");
                int vRef = (int)x_refPosition.Value;

                x_refValue.AfterValueChanged -= m_XScale_ChangedHandler;
                x_refScale.AfterValueChanged -= m_XScale_ChangedHandler;

                x_refScale.Value = ((double)xmax - (double)xmin) / (10 - 0);
                x_refValue.Value = xmin + x_refScale.Value * vRef;

                x_refValue.AfterValueChanged += m_XScale_ChangedHandler;
                x_refScale.AfterValueChanged += m_XScale_ChangedHandler;

                m_AmpVsCarrierGraph.Refresh(RefreshType.Data);
                m_AmpVsCarrierGraph.Refresh(RefreshType.All);


            }
            else
            {
                AdjustXScale();
            }
        }

        private void ScaleY()
        {
            IBooleanParameter y_autoScaling = (IBooleanParameter)m_data.SafeGet("YAutoScalingLogAMPVsSubcarr");

            m_AmpVsCarrierGraph.CScale.YCoordinate = YCoordType.Linear;
            m_AmpVsCarrierGraph.CScale.YScaleFactor = 1;

            if (y_autoScaling.Value)
            {
                IDoubleParameter y_refValue = (IDoubleParameter)m_data.SafeGet("YRefValueLogAMPVsSubcarr");
                IDoubleParameter y_refScale = (IDoubleParameter)m_data.SafeGet("YScaleDivLogAMPVsSubcarr");
                IEnumParameter y_refPosition = (IEnumParameter)m_data.SafeGet("YRefPositionLogAMPVsSubcarr");

                if (m_AmpTrace == null)
                    return;

                double yMax, yMin;
                int vRef = (int)y_refPosition.Value;
                yMax = y_refValue.Value + y_refScale.Value * vRef;
                yMin = y_refValue.Value - y_refScale.Value * (10 - vRef);

                GraphScale.CalcYMaxMin(m_AmpTrace, ref yMax, ref yMin, 2);

                y_refValue.AfterValueChanged -= m_YScale_ChangedHandler;
                y_refScale.AfterValueChanged -= m_YScale_ChangedHandler;

                y_refScale.Value = ((yMax - yMin) / (10 - 0));
                y_refValue.Value = yMax - y_refScale.Value * vRef;

                y_refValue.AfterValueChanged += m_YScale_ChangedHandler;
                y_refScale.AfterValueChanged += m_YScale_ChangedHandler;
                
                m_AmpVsCarrierGraph.SetUpYRange(yMin, yMax);
                UpdateYrefAnnot();

                m_AmpVsCarrierGraph.Refresh(RefreshType.Data);
                m_AmpVsCarrierGraph.Refresh(RefreshType.All);

            }
            else
            {
                m_AmpVsCarrierGraph.CScale.YStyle = YAxisType.Linear;
                AdjustYScale();
            }
        }

        private void AdjustXScale()
        {
            IDoubleParameter x_refValue = (IDoubleParameter)m_data.SafeGet("XRefValueAmpVsSubcarr");
            IDoubleParameter x_refScale = (IDoubleParameter)m_data.SafeGet("XScaleDivAmpVsSubcarr");
            IEnumParameter x_refPosition = (IEnumParameter)m_data.SafeGet("XRefPositionAmpVsSubcarr");
            GraphScale.AdjustXScale(m_AmpVsCarrierGraph, x_refValue.Value, x_refScale.Value, (XRefPosition)x_refPosition.Value);

            m_AmpVsCarrierGraph.Refresh(RefreshType.Data);
            m_AmpVsCarrierGraph.Refresh(RefreshType.All);
        }

        private void AdjustYScale()
        {
            IDoubleParameter y_refValue = (IDoubleParameter)m_data.SafeGet("YRefValueLogAMPVsSubcarr");
            IDoubleParameter y_refScale = (IDoubleParameter)m_data.SafeGet("YScaleDivLogAMPVsSubcarr");
            IEnumParameter y_refPosition = (IEnumParameter)m_data.SafeGet("YRefPositionLogAMPVsSubcarr");

            m_AmpVsCarrierGraph.CScale.YCoordinate = YCoordType.Linear;
            m_AmpVsCarrierGraph.CScale.YScaleFactor = 1;

            /* Normalized */
            IBooleanParameter normState = (IBooleanParameter)m_data.SafeGet("NormalizeState");
            IEnumParameter adjustNormAmptdYAxisFlag = (IEnumParameter)m_data.SafeGet("AdjustNormalizeAmptdYAxisFlag");
            if (normState.Value)
            {
                IDoubleParameter normYRefValue = (IDoubleParameter)m_data.SafeGet("NormalizeRefLevel");
                IIntParameter normYRefPosition = (IIntParameter)m_data.SafeGet("NormalizeRefPosition");

                if (adjustNormAmptdYAxisFlag.Value.Equals(AdjustNormalizeYRefValueEnum.Enabled))
                {
                    y_refValue.AfterValueChanged -= m_YScale_ChangedHandler;
                    y_refValue.Value = ((IDoubleParameter)m_data.SafeGet("NormalizeYRefValueReg")).Value;
                    y_refValue.AfterValueChanged += m_YScale_ChangedHandler;

                    adjustNormAmptdYAxisFlag.Value = AdjustNormalizeYRefValueEnum.Disabled;
                }

                double yMax = y_refValue.Value + normYRefValue.Value + (10 - normYRefPosition.Value) * y_refScale.Value;
                double yMin = yMax - 10 * y_refScale.Value;
                m_AmpVsCarrierGraph.SetUpYRange(yMin, yMax);

                // Cannot use DisplayBase.YRef.UnitType here because normalized mode will display in dB, but reference is dBm
                m_AmpVsCarrierGraph.YRef.UnitType = YUnitType.dB;

                double normYRefText = y_refValue.Value + normYRefValue.Value;
                ((TextDisplay)m_AmpVsCarrierGraph.YRef).Value = Math.Round(normYRefText, 2);                
            }
            else
            {
                GraphScale.AdjustYScale(m_AmpVsCarrierGraph, y_refValue.Value, y_refScale.Value, (YRefPosition)y_refPosition.Value);
                UpdateYrefAnnot();
            }

            m_AmpVsCarrierGraph.Refresh(RefreshType.Data);
            m_AmpVsCarrierGraph.Refresh(RefreshType.All);
        }


        private void UpdateYrefAnnot()
        {
            IDoubleParameter y_refValue = (IDoubleParameter)m_data.SafeGet("YRefValueLogAMPVsSubcarr");
            m_AmpVsCarrierGraph.YRef.UnitType = YUnitType.dB;
            ((TextDisplay)m_AmpVsCarrierGraph.YRef).Value = y_refValue.Value;
        }


        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                IBooleanParameter dirtyMarker = (IBooleanParameter)m_data.SafeGet("DirtyMarker");
                m_AmpVsCarrierGraph.DirtyMarker.Visible = dirtyMarker.Value;
                m_AmpVsCarrierGraph.Invalidate(false);
            })
                ;
        }

        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_AmpVsCarrierGraph.GraticuleOn = m_GraticuleOn.Value;
            }
            );
        }

        #endregion
    }
}
