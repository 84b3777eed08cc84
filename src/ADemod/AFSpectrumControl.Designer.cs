using System;
using System.Text;
using System.Windows.Forms;

using Agilent.Util.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Application.Commands;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using ScaleType = Agilent.SA.Types.ScaleType;

namespace Agilent.SA.Measurements.ADemod
{
    using YRefPosition = Agilent.SA.Types.YRefPosition;
    [System.ComponentModel.DesignerCategory("")]
    public partial class AFSpectrumControl : ResultControl
    {
        ChpGraph m_aDemodGraph;

        IDataDictionary m_data;
        DemodType m_demodType;
        IFrequencyParameter m_afStart;
        IFrequencyParameter m_afStop;
        IFrequencyParameter m_rbw;
        IParameter m_rl;
        IRelativeAmplitudeParameter m_scalePDiv;
        IEnumParameter m_rlPos;

        IEnumParameter m_yScaleType;
        IEnumParameter m_yAxisUnitPM;//AF spectrum Peak Mode only

        IBooleanParameter m_dirtyMarker;

        SAListParameter<double> m_afSpectrumX;
        SAListParameter<float> m_afSpectrumY;
        SAListParameter<float> m_monoSpectrumY;
        SAListParameter<float> m_stereoSpectrumY;
        SAListParameter<float> m_lSpectrumY;
        SAListParameter<float> m_rSpectrumY;
        SAListParameter<float> m_afSpectrumYInDeg;

        public bool SpanChanged;

        System.ComponentModel.Container components;

        public AFSpectrumControl(IDataDictionary data, DemodType demodType)
        {
            InitializeComponent();
            DefaultGraph = (DisplayBase)m_aDemodGraph;

            m_data = data;
            m_demodType = demodType;

            m_afSpectrumX = m_data.SafeGet<SAListParameter<double>>("AFSpectrumX");
            m_afSpectrumY = m_data.SafeGet<SAListParameter<float>>("AFSpectrumY");

            if (m_demodType == DemodType.Peak)
                m_afSpectrumYInDeg = m_data.SafeGet<SAListParameter<float>>("AFSpectrumYInDeg");

            if (m_demodType == DemodType.STHidden)
            {
                m_monoSpectrumY = m_data.SafeGet<SAListParameter<float>>("MonoSpectrumY");
                m_stereoSpectrumY = m_data.SafeGet<SAListParameter<float>>("StereoSpectrumY");
                m_lSpectrumY = m_data.SafeGet<SAListParameter<float>>("LSpectrumY");
                m_rSpectrumY = m_data.SafeGet<SAListParameter<float>>("RSpectrumY");
            }

            for (int i = 0; i < 12; i++)
            {
                m_aDemodGraph.Markers[i].TraceData = m_aDemodGraph.Traces[0];
                if (i != 11)
                    m_aDemodGraph.Markers[i].RefNumber = i + 2;//m1-->m12
                else
                    m_aDemodGraph.Markers[i].RefNumber = 1;//Mn-->m1
            }

            m_aDemodGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_aDemodGraph.MarkerReadOut.SecondLineText.Unit = "dBm";
            m_aDemodGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            m_aDemodGraph.NumOfTraces = 1;
            m_aDemodGraph.Traces[0].DrawMode = TraceDrawMode.ClearWrite;

            //set title
            m_aDemodGraph.TitleSupplement = "Peak";

            CreateAdapter();
        }

        protected override void Activate()
        {
            base.Activate();

            this.Freq_ValueChanged(null, null);
            this.Rbw_ValueChanged(null, null);
            this.RlScale_ValueChanged(null, null);
        }

        private void CreateAdapter()
        {
            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            if (m_dirtyMarker != null)
                EventConnectionManager.Add(m_dirtyMarker, new EventHandler(m_dirtyMarker_ValueChanged));

            m_afStart = m_data.SafeGet<IFrequencyParameter>("AFStartFreq");
            if (m_afStart != null)
                EventConnectionManager.Add(m_afStart, new EventHandler(Freq_ValueChanged));

            m_afStop = m_data.SafeGet<IFrequencyParameter>("AFStopFreq");
            if (m_afStop != null)
                EventConnectionManager.Add(m_afStop, new EventHandler(Freq_ValueChanged));

            m_rbw = m_data.SafeGet<IFrequencyParameter>("AFResBW");
            if (m_rbw != null)
                EventConnectionManager.Add(m_rbw, new EventHandler(Rbw_ValueChanged));

            m_rl = m_data.SafeGet<IParameter>("ReferenceLevel3");
            if (m_rl != null)
                EventConnectionManager.Add(m_rl, new EventHandler(RlScale_ValueChanged));

            m_scalePDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv3");
            if (m_scalePDiv != null)
                EventConnectionManager.Add(m_scalePDiv, new EventHandler(RlScale_ValueChanged));

            m_rlPos = m_data.SafeGet<IEnumParameter>("YReferencePosition3");
            if (m_rlPos != null)
                EventConnectionManager.Add(m_rlPos, new EventHandler(RlScale_ValueChanged));

            if (m_demodType == DemodType.AM || m_demodType == DemodType.FM || m_demodType == DemodType.Peak)
            {
                m_yScaleType = m_data.SafeGet<IEnumParameter>("AF Spectrum Y Scale Type");
                if (m_yScaleType != null)
                    EventConnectionManager.Add(m_yScaleType, new EventHandler(RlScale_ValueChanged));
            }

            if (m_demodType == DemodType.Peak)
            {
                m_yAxisUnitPM = m_data.SafeGet<IEnumParameter>("YAxisUnit");
            }

            for (int i = 0; i < m_aDemodGraph.Graticule.YDivision; i++)
            {
                m_aDemodGraph.Graticule.YSideAnnotation[i].UseExternalFormat = true;
            }
            m_aDemodGraph.YRef.UseExternalFormat = true;

            this.Freq_ValueChanged(null, null);
            this.Rbw_ValueChanged(null, null);
            this.RlScale_ValueChanged(null, null);
        }

        void m_dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_aDemodGraph, new MethodInvoker(() =>
            {
                m_aDemodGraph.DirtyFlag = m_dirtyMarker.Value;
                m_aDemodGraph.Refresh();
            }));
        }

        private void Freq_ValueChanged(object sender, EventArgs e)
        {
            m_aDemodGraph.StartStopFreq = new double[2] { m_afStart.Value, m_afStop.Value };

            SpanChanged = true;
        }

        private void Rbw_ValueChanged(object sender, EventArgs e)
        {
            m_aDemodGraph.Rbw = m_rbw.Value;
        }

        private void RlScale_ValueChanged(object sender, EventArgs e)
        {
            double rl = (double)m_rl.Value;
            double scale = m_scalePDiv.Value;

            double rlUnit = 20 * Math.Log10(rl);
            rlUnit = Math.Round(rlUnit, 2);

            YRefPosition pos = (YRefPosition)m_rlPos.Value;

            StringBuilder sb = new StringBuilder();

            switch (m_demodType)
            {
                //amplitude as percentage
                case DemodType.AM:
                    if ((ScaleType)m_yScaleType.Value == ScaleType.Percent)
                    {
                        sb.Append(ChpGraph.DisplayString(m_demodType, rl, 3));
                    }
                    else
                    {
                        sb.Append(ChpGraph.DisplayString(m_demodType, rl, 3));
                        sb.Append(" (");
                        sb.Append(rlUnit.ToString("F2"));
                        sb.Append(" ");
                        sb.Append("dBam");
                        sb.Append(" )");
                    }
                    break;
                //frequency in dBHz
                case DemodType.FM:
                    if ((ScaleType)m_yScaleType.Value == ScaleType.Percent)
                    {
                        sb.Append(ChpGraph.DisplayString(m_demodType, rl, 3));
                    }
                    else
                    {
                        sb.Append(ChpGraph.DisplayString(m_demodType, rl, 3));
                        sb.Append(" (");
                        sb.Append(rlUnit.ToString("F2"));
                        sb.Append(" ");
                        sb.Append("dBHz");
                        sb.Append(" )");
                    }
                    break;
                //phase
                case DemodType.Peak:
                    if ((ScaleType)m_yScaleType.Value == ScaleType.Percent)
                    {
                        sb.Append(ChpGraph.DisplayString(m_demodType, false, (enumYAxisUnitPM)m_yAxisUnitPM.Value == enumYAxisUnitPM.RAD, rl, 3));
                    }
                    else
                    {
                        sb.Append(ChpGraph.DisplayString(m_demodType, false, (enumYAxisUnitPM)m_yAxisUnitPM.Value == enumYAxisUnitPM.RAD, rl, 3));
                        sb.Append(" (");
                        sb.Append(rlUnit.ToString("F2"));
                        sb.Append(" ");
                        if ((enumYAxisUnitPM)m_yAxisUnitPM.Value == enumYAxisUnitPM.RAD)
                            sb.Append("dBrad");
                        else
                            sb.Append("dBdeg");
                        sb.Append(" )");
                    }
                    break;
                case DemodType.STHidden:
                default:
                    sb.Append(ChpGraph.DisplayString(m_demodType, rl, 3));
                    break;
            }
            m_aDemodGraph.YRef.FormatedString = sb.ToString();

            switch (pos)
            {
                case YRefPosition.Center:
                    m_aDemodGraph.SetUpYRange(
                        rlUnit - scale * 5.0,
                        rlUnit + scale * 5.0);
                    break;
                case YRefPosition.Top:
                    m_aDemodGraph.SetUpYRange(
                        rlUnit - scale * 10.0,
                        rlUnit);
                    break;
                case YRefPosition.Bottom:
                    m_aDemodGraph.SetUpYRange(
                        rlUnit,
                        rlUnit + scale * 10.0);
                    break;
            }

            if (m_demodType == DemodType.AM || m_demodType == DemodType.FM)
            {
                if ((ScaleType)m_yScaleType.Value == ScaleType.Percent)
                {
                    for (int i = 0; i < m_aDemodGraph.Graticule.YDivision; i++)
                    {
                        double dbInVal = m_aDemodGraph.Coordinate.GetYAnnotVal(i);
                        double value = Math.Pow(10, dbInVal / 20.0);
                        m_aDemodGraph.Graticule.YSideAnnotation[i].FormatedString = ChpGraph.DisplayString(m_demodType, false, true, value, 3);
                    }
                }
                else
                {
                    for (int i = 0; i < m_aDemodGraph.Graticule.YDivision; i++)
                    {
                        double dbInVal = m_aDemodGraph.Coordinate.GetYAnnotVal(i);
                        m_aDemodGraph.Graticule.YSideAnnotation[i].FormatedString = ChpGraph.DisplayString(m_demodType, true, true, dbInVal, 3);
                    }
                }
            }
            else if (m_demodType == DemodType.Peak)
            {
                bool isRad = (enumYAxisUnitPM)m_yAxisUnitPM.Value == enumYAxisUnitPM.RAD;
                if ((ScaleType)m_yScaleType.Value == ScaleType.Percent)
                {
                    for (int i = 0; i < m_aDemodGraph.Graticule.YDivision; i++)
                    {
                        double dbInVal = m_aDemodGraph.Coordinate.GetYAnnotVal(i);
                        double value = Math.Pow(10, dbInVal / 20.0);
                        m_aDemodGraph.Graticule.YSideAnnotation[i].FormatedString = ChpGraph.DisplayString(m_demodType, false, isRad, value, 3);
                    }
                }
                else
                {
                    for (int i = 0; i < m_aDemodGraph.Graticule.YDivision; i++)
                    {
                        double dbInVal = m_aDemodGraph.Coordinate.GetYAnnotVal(i);
                        m_aDemodGraph.Graticule.YSideAnnotation[i].FormatedString = ChpGraph.DisplayString(m_demodType, true, isRad, dbInVal, 3);
                    }
                }
            }
            else
            {
                for (int i = 0; i < m_aDemodGraph.Graticule.YDivision; i++)
                {
                    double dbInVal = m_aDemodGraph.Coordinate.GetYAnnotVal(i);
                    double value = Math.Pow(10, dbInVal / 20.0);
                    m_aDemodGraph.Graticule.YSideAnnotation[i].FormatedString = ChpGraph.DisplayString(m_demodType, value, 3);
                }
            }

            ControlsHelper.SafeBeginInvoke(m_aDemodGraph, new MethodInvoker(() =>
            {
                m_aDemodGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Immediate);
            }));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            UnitConversion unitConversion1 = new UnitConversion();
            this.m_aDemodGraph = new Agilent.SA.Measurements.ADemod.ChpGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(800, 500);
            // 
            // m_aDemodGraph
            // 
            this.m_aDemodGraph.AllowDrop = true;
            this.m_aDemodGraph.AnnIsLinesTopAuto = true;
            this.m_aDemodGraph.AnnotationOn = true;
            this.m_aDemodGraph.AnnXColor = System.Drawing.Color.White;
            this.m_aDemodGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.AUTO;
            this.m_aDemodGraph.AnnXTitle = "";
            this.m_aDemodGraph.AnnXVisible = false;
            this.m_aDemodGraph.AnnXYIsForeColor = true;
            this.m_aDemodGraph.AnnYColor = System.Drawing.Color.White;
            this.m_aDemodGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.AUTO;
            this.m_aDemodGraph.AnnYTitle = "";
            this.m_aDemodGraph.AnnYVisible = false;
            this.m_aDemodGraph.Attenuation = 0D;
            this.m_aDemodGraph.BackColor = System.Drawing.Color.Black;
            this.m_aDemodGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
            this.m_aDemodGraph.DataAsStrings = new string[] {
        ""};
            this.m_aDemodGraph.DataCount = 18;
            this.m_aDemodGraph.DataXUnit = "";
            this.m_aDemodGraph.DataYUnit = "";
            this.m_aDemodGraph.DebugMask = 0;
            this.m_aDemodGraph.DebugName = "";
            this.m_aDemodGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_aDemodGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_aDemodGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_aDemodGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Data;
            this.m_aDemodGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.m_aDemodGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.PLINE;
            this.m_aDemodGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.NO_LIMIT;
            this.m_aDemodGraph.DrawLineWidth = 0F;
            this.m_aDemodGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Data;
            this.m_aDemodGraph.DrawShapeSize = 180;
            this.m_aDemodGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.RECT;
            this.m_aDemodGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_aDemodGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Line_Color1;
            this.m_aDemodGraph.DrawSymPilotSize = 15F;
            this.m_aDemodGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Line_Color1;
            this.m_aDemodGraph.DrawSymStateSize = 15F;
            this.m_aDemodGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Symbol;
            this.m_aDemodGraph.GraticuleOn = true;
            this.m_aDemodGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_aDemodGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_aDemodGraph.GridBorderLineWidth = 2F;
            this.m_aDemodGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
            this.m_aDemodGraph.GridColor = System.Drawing.Color.Gray;
            this.m_aDemodGraph.GridLineWidth = 1F;
            this.m_aDemodGraph.GridText = new string[] {
        ""};
            this.m_aDemodGraph.GridVisible = true;
            this.m_aDemodGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.BROKEN;
            this.m_aDemodGraph.GridXMaxDecades = 10;
            this.m_aDemodGraph.GridXTicks = ((short)(10));
            this.m_aDemodGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.BROKEN;
            this.m_aDemodGraph.GridYTicks = ((short)(10));
            this.m_aDemodGraph.IsChanged = false;
            this.m_aDemodGraph.IsCustomerMarker = true;
            this.m_aDemodGraph.IsKeyTranslateEnable = false;
            this.m_aDemodGraph.IsRefreshOnChanged = true;
            this.m_aDemodGraph.Location = new System.Drawing.Point(0, 0);
            this.m_aDemodGraph.MkrColor = System.Drawing.Color.Red;
            this.m_aDemodGraph.MkrIsOnDataPoint = true;
            this.m_aDemodGraph.MkrsCount = 0;
            this.m_aDemodGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.TRIANGLE;
            this.m_aDemodGraph.MkrsIsAnnotVisible = true;
            this.m_aDemodGraph.MkrsIsCustom = true;
            this.m_aDemodGraph.MkrsIsKeyEnable = true;
            this.m_aDemodGraph.MkrsIsMouseEnable = true;
            this.m_aDemodGraph.MkrsLineWidth = 0F;
            this.m_aDemodGraph.MkrVisible = false;
            this.m_aDemodGraph.Name = "m_afSpectrumGraph";
            this.m_aDemodGraph.NumHDisplayLines = 2;
            this.m_aDemodGraph.NumOfTraces = 18;
            this.m_aDemodGraph.NumPoints = 0;
            this.m_aDemodGraph.Rbw = 0D;
            this.m_aDemodGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_aDemodGraph.SclXDataMax = 10000000D;
            this.m_aDemodGraph.SclXDataMin = 1000000D;
            this.m_aDemodGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Auto;
            this.m_aDemodGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_aDemodGraph.SclYMax = 0D;
            this.m_aDemodGraph.SclYMin = -100D;
            this.m_aDemodGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Auto;
            this.m_aDemodGraph.SelectedMarker = 1;
            this.m_aDemodGraph.SelectedTrace = 1;
            this.m_aDemodGraph.Size = new System.Drawing.Size(800, 500);
            this.m_aDemodGraph.StartFreq = 0D;
            this.m_aDemodGraph.StopFreq = 0D;
            this.m_aDemodGraph.SweepTime = 0D;
            this.m_aDemodGraph.TabIndex = 0;
            this.m_aDemodGraph.Title = "AF Spectrum";
            this.m_aDemodGraph.Vbw = 0D;
            this.m_aDemodGraph.XScale = Agilent.SA.Graph.ScaleType.LINEAR;
            this.m_aDemodGraph.YScale = Agilent.SA.Graph.ScaleType.LOG;

            unitConversion1.CurrentUnit = YUnitType.dB;
            this.m_aDemodGraph.YUnitConversion = unitConversion1;
            this.m_aDemodGraph.YUnitConversion.CurrentUnit = YUnitType.dBm;
            this.m_aDemodGraph.YScale = Agilent.SA.Graph.ScaleType.LOG;
            this.m_aDemodGraph.YRef.UnitType = this.m_aDemodGraph.YUnitConversion.CurrentUnit;

            this.m_aDemodGraph.Annotation.UseCF = false;
            this.m_aDemodGraph.Annotation.XAxis.Rbw.Name = "AF Res BW";
            this.m_aDemodGraph.Annotation.XAxis.Vbw.Visible = false;
            this.m_aDemodGraph.Annotation.XAxis.SweepTime.Visible = false;

            this.m_aDemodGraph.BandwidthLines.Visible = false;
            this.m_aDemodGraph.Title = "AF Spectrum";
            this.m_aDemodGraph.ViewSize = 4;
            this.m_aDemodGraph.YUnitConversion.CurrentUnit = YUnitType.dBm;

            // 
            // AFSpectrumControl
            // 
            this.Controls.Add(this.m_aDemodGraph);
            this.Name = "AFSpectrumControl";
            this.Size = new System.Drawing.Size(800, 500);
            this.Controls.SetChildIndex(this.m_aDemodGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);


        }

        public ChpGraph ADemodGraph
        {
            get
            {
                return m_aDemodGraph;
            }
        }
    }
}
