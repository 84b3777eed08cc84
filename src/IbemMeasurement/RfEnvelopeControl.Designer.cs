using Agilent.Common.MemoryManager;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.IbemMeasurement;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.SA.DataProt;
using Keysight.SA.GTCDataProvision;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.IbemMeasurement
{
    [DesignerCategory("")]
    public class RfEnvelopeControl : Agilent.SA.Presentation.BaseGraphControl
    {
        private IBooleanParameter m_isDirty;
        private IFrequencyParameter m_Rbw;
        private IFrequencyParameter m_Ifbw;
        private ITimeParameter m_AcquisitionTime;
        private IDoubleParameter m_sampleInterval;
        private IAmplitudeParameter m_RefValue;
        private IRelativeAmplitudeParameter m_ScalePerDiv;
        private IEnumParameter m_RefPosition;
        private ITimeParameter m_XRefValue;
        private ITimeParameter m_XScalePerDiv;
        private IEnumParameter m_XRefPositionRfEnv;
        private IEnumParameter m_MeasMethod;
        private ITimeParameter m_XMax;
        private SAListParameter<float> m_RfEnvelopeTrace;
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;

        IQWaveformOrgGraph m_RfEnvelopeGraph;

        public IQWaveformOrgGraph Graph
        {
            get { return m_RfEnvelopeGraph; }
        }

        public RfEnvelopeControl(Agilent.SA.InstInterfaces.IDataDictionary dd)
        {
            m_data = dd;
            InitializeComponent();
            InitializeDataObjects();
            InitializeEventConnectionMgr();
            InitializeGraph();
        }

        private void InitializeDataObjects()
        {
            m_isDirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_Rbw = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_Ifbw = m_data.SafeGet<IFrequencyParameter>("InfoBw");
            m_AcquisitionTime = m_data.SafeGet<ITimeParameter>("DisplayTime");
            m_sampleInterval = m_data.SafeGet<IDoubleParameter>("SampleInterval");
            m_RefValue = m_data.SafeGet<IAmplitudeParameter>("ReferenceLevel_RF");
            m_ScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_RF");
            m_RefPosition = m_data.SafeGet<IEnumParameter>("YRefPosition_RF");
            m_XRefValue = m_data.SafeGet<ITimeParameter>("XReferenceValue");
            m_XScalePerDiv = m_data.SafeGet<ITimeParameter>("XScalePerDivision");
            m_XRefPositionRfEnv = m_data.SafeGet<IEnumParameter>("XRefPosition_RfEnv");
            m_MeasMethod = m_data.SafeGet<IEnumParameter>("MeasMethod");
            m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("RfEnvelopeTrace");

            m_arrayCopy = new SpannedArray<float>(0);

            m_XMax = new TimeParameter();
            m_XMax.CustomerVisible = false;
            m_XMax.DefaultValue = m_AcquisitionTime.Value;
            m_XMax.FormatString = "{0:F4}s";
            m_XMax.Value = m_AcquisitionTime.Value;
        }

        private void InitializeEventConnectionMgr()
        {
            EventConnectionManager.Add(m_isDirty, DirtyMarkerChanged);
            EventConnectionManager.Add(m_AcquisitionTime, AcquisitionTimeChanged);
            EventConnectionManager.Add(m_sampleInterval, SampleIntervalChanged);
            EventConnectionManager.Add(m_RefValue, RefValueChanged);
            EventConnectionManager.Add(m_ScalePerDiv, ScalePerDivChanged);
            EventConnectionManager.Add(m_RefPosition, RefPositionChanged);
            EventConnectionManager.Add(m_XRefValue, XRefValueChanged);
            EventConnectionManager.Add(m_XScalePerDiv, XScalePerDivChanged);
            EventConnectionManager.Add(m_XRefPositionRfEnv, XRefPositionChanged);
            EventConnectionManager.Add(m_MeasMethod, MeasMethodChanged);
            EventConnectionManager.Add(m_Ifbw, MeasMethodChanged);
        }

        public override void InitializeGraph()
        {
            YAxisChanged();

            double dStartX = 0;
            m_RfEnvelopeGraph.StartX = dStartX;
            double dStopX = m_AcquisitionTime.Value;
            m_RfEnvelopeGraph.StopX = dStopX;

            m_RfEnvelopeGraph.SetUpXRange(dStartX, dStopX);

            m_RfEnvelopeGraph.IFBWName = "Res BW";

            AcquisitionTimeChanged(m_AcquisitionTime, EventArgs.Empty);
            SampleIntervalChanged(m_sampleInterval, EventArgs.Empty);
            MeasMethodChanged(m_MeasMethod, EventArgs.Empty);
            MeasMethodChanged(m_Ifbw, EventArgs.Empty);
            DirtyMarkerChanged(m_isDirty, EventArgs.Empty);
        }

        public void ConnectEvents()
        {
            PrepareResources();
        }

        public void DisconnectEvents()
        {
            ReleaseResources();
        }

        public override void UpdateResults()
        {
            lock (DataObject.SyncRoot)
            {
                UpdateGraph();
            }
            
            m_RfEnvelopeGraph.Invalidate(false);
        }

        private void UpdateGraph()
        {
            int traceLength = m_RfEnvelopeTrace.Value.Length;
            double xIncrement = m_sampleInterval.Value;

            m_RfEnvelopeGraph.Traces[0].Update(0, xIncrement, m_RfEnvelopeTrace.Value, traceLength, traceLength);
        }

        private void YAxisChanged()
        {
            double dMaxY, dMinY, ExtMaxY;
            double YScalePerDiv = m_ScalePerDiv.Value;

            switch ((YRefPosition)m_RefPosition.Value)
            {
                case YRefPosition.Center: ExtMaxY = m_RefValue.Value + YScalePerDiv * 5.0; break;
                case YRefPosition.Top: ExtMaxY = m_RefValue.Value; break;
                case YRefPosition.Bottom: ExtMaxY = m_RefValue.Value + YScalePerDiv * 10.0; break;
                default: ExtMaxY = m_RefValue.Value; break;
            }

            dMaxY = ExtMaxY;
            dMinY = ExtMaxY - YScalePerDiv * 10.0;

            // Update the Y-axis scale text
            m_RfEnvelopeGraph.SetUpYRange(dMinY, dMaxY);
            m_RfEnvelopeGraph.YRef.Value = m_RefValue.Value;
            m_RfEnvelopeGraph.YCenter.Value = m_RefValue.Value;
        }

        private void XAxisChanged()
        {
            // Initialize variable
            double YScalePerDiv = m_XScalePerDiv.Value;
            double dYRefValue = m_XRefValue.Value;

            double minX, maxX;

            // Update XMax based on x-ref position
            switch ((XRefPositionRfEnv)m_XRefPositionRfEnv.Value)
            {
                case XRefPositionRfEnv.Left:
                    minX = dYRefValue;
                    maxX = dYRefValue + YScalePerDiv * 10.0;
                    break;

                case XRefPositionRfEnv.Center:
                    minX = dYRefValue - YScalePerDiv * 5.0;
                    maxX = dYRefValue + YScalePerDiv * 5.0;
                    break;

                case XRefPositionRfEnv.Right:
                    minX = dYRefValue - YScalePerDiv * 10.0;
                    maxX = dYRefValue;
                    break;

                default:
                    throw new Exception("No valid XRefPositionRfEnv exists in CWlanRfEnvelopeGraphControl.cs");  // this shows a developer bug.
            }

            m_XMax.Value = maxX;

            // Update the X-axis scale text
            m_RfEnvelopeGraph.SetUpXRange(minX, maxX);
            m_RfEnvelopeGraph.StartX = minX;
            m_RfEnvelopeGraph.StopX = maxX;
        }

        private void AcquisitionTimeChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                m_XScalePerDiv.Value = m_AcquisitionTime.Value / 10.0;

                m_RfEnvelopeGraph.StartX = 0;
                m_RfEnvelopeGraph.StopX = m_AcquisitionTime.Value;
                m_RfEnvelopeGraph.SetUpXRange(0, m_AcquisitionTime.Value);
            });
        }

        private void SampleIntervalChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                m_RfEnvelopeGraph.SampleIntervalText = m_sampleInterval.Value;
            });
        }

        private void DirtyMarkerChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                m_RfEnvelopeGraph.DirtyMarker.Visible = m_isDirty.Value;
            });
        }

        private void ScalePerDivChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                YAxisChanged();
            });
        }

        private void RefValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                YAxisChanged();
            });
        }

        private void RefPositionChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                YAxisChanged();
            });
        }

        private void XScalePerDivChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                XAxisChanged();
            });
        }

        private void XRefValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                XAxisChanged();
            });
        }

        private void XRefPositionChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                XAxisChanged();
            });
        }
        private void MeasMethodChanged(object sender, System.EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(MeasMethodChanged), new object[] { sender, e });
                return;
            }
            if ((Agilent.SA.Measurements.BluetoothEnums.MeasureMethod)m_MeasMethod.Value == Agilent.SA.Measurements.BluetoothEnums.MeasureMethod.Gated)
            {
                m_RfEnvelopeGraph.IFBWName = "Res BW";
                m_RfEnvelopeGraph.IFBWText = m_Rbw.Value;
            }
            else
            {
                m_RfEnvelopeGraph.IFBWName = "Digital IFBW";
                m_RfEnvelopeGraph.IFBWText = m_Ifbw.Value;
            }
        }

        public override void ReleaseResources()
        {
            m_arrayCopy.Resize(0);
            m_RfEnvelopeGraph.Traces.ReleaseResources();
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        #pragma warning disable 1591
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion = new Agilent.SA.Graph.UnitConversion();
            this.m_RfEnvelopeGraph = new Agilent.SA.Graph.IQWaveformOrgGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(837, 396);
            // 
            // m_RfEnvelopeGraph
            // 
            this.m_RfEnvelopeGraph.AllowDrop = true;
            this.m_RfEnvelopeGraph.AnnIsLinesTopAuto = true;
            this.m_RfEnvelopeGraph.AnnotationOn = true;
            this.m_RfEnvelopeGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_RfEnvelopeGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.ntFormat));
            this.m_RfEnvelopeGraph.AnnXTitle = "";
            this.m_RfEnvelopeGraph.AnnXVisible = false;
            this.m_RfEnvelopeGraph.AnnXYIsForeColor = true;
            this.m_RfEnvelopeGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_RfEnvelopeGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.ntFormat));
            this.m_RfEnvelopeGraph.AnnYTitle = "";
            this.m_RfEnvelopeGraph.AnnYVisible = false;
            this.m_RfEnvelopeGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_RfEnvelopeGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.btFlat));
            this.m_RfEnvelopeGraph.DataAsStrings = new string[] {
        ""};
            this.m_RfEnvelopeGraph.DataCount = 18;
            this.m_RfEnvelopeGraph.DataXUnit = "";
            this.m_RfEnvelopeGraph.DataYUnit = "";
            this.m_RfEnvelopeGraph.DebugMask = 0;
            this.m_RfEnvelopeGraph.DebugName = "";
            this.m_RfEnvelopeGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_RfEnvelopeGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RfEnvelopeGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))))));
            this.m_RfEnvelopeGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.btVertical));
            this.m_RfEnvelopeGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_RfEnvelopeGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.gtLine));
            this.m_RfEnvelopeGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.dltLabel));
            this.m_RfEnvelopeGraph.DrawLineWidth = 0F;
            this.m_RfEnvelopeGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.ptCircle));
            this.m_RfEnvelopeGraph.DrawShapeSize = 180;
            this.m_RfEnvelopeGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.stRectangle));
            this.m_RfEnvelopeGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_RfEnvelopeGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.stCircle));
            this.m_RfEnvelopeGraph.DrawSymPilotSize = 15F;
            this.m_RfEnvelopeGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.stCircle));
            this.m_RfEnvelopeGraph.DrawSymStateSize = 15F;
            this.m_RfEnvelopeGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.stTriangleRight));
            this.m_RfEnvelopeGraph.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_RfEnvelopeGraph.ForeColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_RfEnvelopeGraph.GraticuleOn = true;
            this.m_RfEnvelopeGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_RfEnvelopeGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_RfEnvelopeGraph.GridBorderLineWidth = 2F;
            this.m_RfEnvelopeGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.btFlat));
            this.m_RfEnvelopeGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_RfEnvelopeGraph.GridLineWidth = 1F;
            this.m_RfEnvelopeGraph.GridText = new string[] {
        ""};
            this.m_RfEnvelopeGraph.GridVisible = true;
            this.m_RfEnvelopeGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.gstFineGrid));
            this.m_RfEnvelopeGraph.GridXMaxDecades = 10D;
            this.m_RfEnvelopeGraph.GridXTicks = ((short)(10));
            this.m_RfEnvelopeGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.gstFineGrid));
            this.m_RfEnvelopeGraph.GridYTicks = ((short)(10));
            this.m_RfEnvelopeGraph.IFBWText = 0;
            this.m_RfEnvelopeGraph.IFFilterTypeText = "";
            this.m_RfEnvelopeGraph.IsChanged = false;
            this.m_RfEnvelopeGraph.IsCustomerMarker = false;
            this.m_RfEnvelopeGraph.IsKeyTranslateEnable = false;
            this.m_RfEnvelopeGraph.IsRefreshOnChanged = true;
            this.m_RfEnvelopeGraph.Location = new System.Drawing.Point(0, 0);
            this.m_RfEnvelopeGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_RfEnvelopeGraph.MkrIsOnDataPoint = true;
            this.m_RfEnvelopeGraph.MkrsCount = 0;
            this.m_RfEnvelopeGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.mkrTriangle));
            this.m_RfEnvelopeGraph.MkrsIsCustom = true;
            this.m_RfEnvelopeGraph.MkrVisible = false;
            this.m_RfEnvelopeGraph.Name = "m_RfEnvelopeGraph";
            this.m_RfEnvelopeGraph.NumHDisplayLines = ((short)(2));
            this.m_RfEnvelopeGraph.NumOfSamplesText = "";
            this.m_RfEnvelopeGraph.NumOfTraces = ((short)(18));
            this.m_RfEnvelopeGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.xctLinear));
            this.m_RfEnvelopeGraph.SclXDataMax = 10000000D;
            this.m_RfEnvelopeGraph.SclXDataMin = 1000000D;
            this.m_RfEnvelopeGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.xstNormal));
            this.m_RfEnvelopeGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.yctLinear));
            this.m_RfEnvelopeGraph.SclYMax = 0D;
            this.m_RfEnvelopeGraph.SclYMin = -120D;
            this.m_RfEnvelopeGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.ystNormal));
            this.m_RfEnvelopeGraph.SelectedMarker = 1;
            this.m_RfEnvelopeGraph.SelectedTrace = 1;
            this.m_RfEnvelopeGraph.Size = new System.Drawing.Size(837, 396);
            this.m_RfEnvelopeGraph.StartX = 0D;
            this.m_RfEnvelopeGraph.StopX = 0D;
            this.m_RfEnvelopeGraph.TabIndex = 1;
            this.m_RfEnvelopeGraph.SampleIntervalText = 0D;
            this.m_RfEnvelopeGraph.Title = "RF Envelope";
            this.m_RfEnvelopeGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_RfEnvelopeGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            unitConversion.CurrentUnit = ((Agilent.SA.Types.YUnitType)(Agilent.SA.Types.YUnitType.YUnitDbm));
            this.m_RfEnvelopeGraph.YUnitConversion = unitConversion;
            // 
            // RfEnvelopeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.m_RfEnvelopeGraph);
            this.Name = "RfEnvelopeControl";
            this.Size = new System.Drawing.Size(837, 396);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_RfEnvelopeGraph, 0);
            this.ResumeLayout(false);
        }
        #pragma warning restore 1591
        #endregion

        #endregion
    }
}
