/*
 * Hosts one CCDF waveform graph that fills the control, set to dBc/Hz Y units. InitializeComponent
 * creates the graph, calls InitializeGraph, then applies the designer property list; the
 * constructor then registers the graph as DefaultGraph, and CcdfWaveWindow exposes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Data;
using Agilent.SA.Graph;
using Agilent.SA.Data;
using Agilent.Sa.System;
using Agilent.SA.Types;
using Agilent.SA.GpsaTypes;

namespace Agilent.SA.Measurements.Ccdf
{
    public class CcdfWaveResultControlTdscdma : ResultControl
    {
        private CcdfWaveGraph m_ccdfWaveWindow;
        private System.ComponentModel.Container components = null; 

        public CcdfWaveResultControlTdscdma()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since the graph field is null until it runs.
            this.DefaultGraph = m_ccdfWaveWindow;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (null != components)
                    components.Dispose();

            base.Dispose(disposing);
        }



        private void InitializeComponent()
        {
            this.m_ccdfWaveWindow = new Agilent.SA.Graph.CcdfWaveGraph();
            this.InitializeGraph();

            this.SuspendLayout();

            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(152, 152);

            
            // 
            // m_ccdfWaveWindow
            // 
            this.m_ccdfWaveWindow.AllowDrop = true;
            this.m_ccdfWaveWindow.AnnIsLinesTopAuto = true;
            this.m_ccdfWaveWindow.AnnotationOn = true;
            this.m_ccdfWaveWindow.AnnXColor = System.Drawing.Color.White;
            this.m_ccdfWaveWindow.AnnXNumberType = (Agilent.SA.Graph.DrawEngine.NumberType)0;
            this.m_ccdfWaveWindow.AnnXTitle = "";
            this.m_ccdfWaveWindow.AnnXVisible = false;
            this.m_ccdfWaveWindow.AnnXYIsForeColor = true;
            this.m_ccdfWaveWindow.AnnYColor = System.Drawing.Color.White;
            this.m_ccdfWaveWindow.AnnYNumberType = (Agilent.SA.Graph.DrawEngine.NumberType)0;
            this.m_ccdfWaveWindow.AnnYTitle = "";
            this.m_ccdfWaveWindow.AnnYVisible = false;
            this.m_ccdfWaveWindow.BackColor = System.Drawing.Color.Black;
            this.m_ccdfWaveWindow.BorderStyle = (Agilent.SA.Graph.DrawEngine.BorderType)0;
            this.m_ccdfWaveWindow.CaptureTimeValueText = "0.0 Sec";
            this.m_ccdfWaveWindow.DataAsStrings = new string[] {
        ""};
            this.m_ccdfWaveWindow.DataCount = 6;
            this.m_ccdfWaveWindow.DataXUnit = "";
            this.m_ccdfWaveWindow.DataYUnit = "";
            this.m_ccdfWaveWindow.DebugMask = 0;
            this.m_ccdfWaveWindow.DebugName = "";
            this.m_ccdfWaveWindow.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_ccdfWaveWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ccdfWaveWindow.DrawAltColor = System.Drawing.Color.Red;
            this.m_ccdfWaveWindow.DrawBarType = (Agilent.SA.Graph.DrawEngine.BarDrawType)0;
            this.m_ccdfWaveWindow.DrawColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(0)));
            this.m_ccdfWaveWindow.DrawGraphType = (Agilent.SA.Graph.DrawEngine.GraphDrawType)2;
            this.m_ccdfWaveWindow.DrawLimit = (Agilent.SA.Graph.DrawEngine.DrawLimitType)0;
            this.m_ccdfWaveWindow.DrawLineWidth = 0F;
            this.m_ccdfWaveWindow.DrawPointType = (Agilent.SA.Graph.DrawEngine.PointDrawType)0;
            this.m_ccdfWaveWindow.DrawShapeSize = 180;
            this.m_ccdfWaveWindow.DrawShapeType = (Agilent.SA.Graph.DrawEngine.ShapeDrawType)0;
            this.m_ccdfWaveWindow.DrawSymColor = System.Drawing.Color.Lime;
            this.m_ccdfWaveWindow.DrawSymPilotShape = (Agilent.SA.Graph.DrawEngine.StateType)0;
            this.m_ccdfWaveWindow.DrawSymPilotSize = 15F;
            this.m_ccdfWaveWindow.DrawSymStateShape = (Agilent.SA.Graph.DrawEngine.StateType)0;
            this.m_ccdfWaveWindow.DrawSymStateSize = 15F;
            this.m_ccdfWaveWindow.DrawSymType = (Agilent.SA.Graph.DrawEngine.SymbolDrawType)0;
            this.m_ccdfWaveWindow.GraticuleOn = true;
            this.m_ccdfWaveWindow.GridBackColor = System.Drawing.Color.Black;
            this.m_ccdfWaveWindow.GridBorderColor = System.Drawing.Color.Gray;
            this.m_ccdfWaveWindow.GridBorderLineWidth = 2F;
            this.m_ccdfWaveWindow.GridBorderStyle = (Agilent.SA.Graph.DrawEngine.BorderType)0;
            this.m_ccdfWaveWindow.GridColor = System.Drawing.Color.Gray;
            this.m_ccdfWaveWindow.GridLineWidth = 1F;
            this.m_ccdfWaveWindow.GridText = new string[] {
        ""};
            this.m_ccdfWaveWindow.GridVisible = true;
            this.m_ccdfWaveWindow.GridXLineType = (Agilent.SA.Graph.DrawEngine.GridDrawType)1;
            this.m_ccdfWaveWindow.GridXMaxDecades = 10;
            this.m_ccdfWaveWindow.GridXTicks = ((short)(10));
            this.m_ccdfWaveWindow.GridYLineType = (Agilent.SA.Graph.DrawEngine.GridDrawType)1;
            this.m_ccdfWaveWindow.GridYTicks = ((short)(10));
            this.m_ccdfWaveWindow.IFBWValueText = "0.0 GHz";
            this.m_ccdfWaveWindow.IFFilterTypeText = "Gaussian";
            this.m_ccdfWaveWindow.IsChanged = false;
            this.m_ccdfWaveWindow.IsCustomerMarker = false;
            this.m_ccdfWaveWindow.IsIQMarker = true;
            this.m_ccdfWaveWindow.IsKeyTranslateEnable = false;
            this.m_ccdfWaveWindow.IsRefreshOnChanged = true;
            this.m_ccdfWaveWindow.Location = new System.Drawing.Point(0, 0);
            this.m_ccdfWaveWindow.MkrColor = System.Drawing.Color.Red;
            this.m_ccdfWaveWindow.MkrIsOnDataPoint = true;
            this.m_ccdfWaveWindow.MkrsCount = 0;
            this.m_ccdfWaveWindow.MkrShape = (Agilent.SA.Graph.DrawEngine.MkrShapeType)0;
            this.m_ccdfWaveWindow.MkrsIsAnnotVisible = true;
            this.m_ccdfWaveWindow.MkrsIsCustom = true;
            this.m_ccdfWaveWindow.MkrsIsKeyEnable = true;
            this.m_ccdfWaveWindow.MkrsIsMouseEnable = true;
            this.m_ccdfWaveWindow.MkrsLineWidth = 0F;
            this.m_ccdfWaveWindow.MkrVisible = false;
            this.m_ccdfWaveWindow.Name = "m_ccdfWaveWindow";
            this.m_ccdfWaveWindow.NumHDisplayLines = 2;
            this.m_ccdfWaveWindow.NumOfSamplesText = "";
            this.m_ccdfWaveWindow.PreFFTBWValueText = "0.0 GHz";
            this.m_ccdfWaveWindow.SclXCoordinate = (Agilent.SA.Graph.DrawEngine.XCoordType)0;
            this.m_ccdfWaveWindow.SclXDataMax = 10000000;
            this.m_ccdfWaveWindow.SclXDataMin = 1000000;
            this.m_ccdfWaveWindow.SclXStyle = (Agilent.SA.Graph.DrawEngine.XAxisType)0;
            this.m_ccdfWaveWindow.SclYCoordinate = (Agilent.SA.Graph.DrawEngine.YCoordType)0;
            this.m_ccdfWaveWindow.SclYMax = 0;
            this.m_ccdfWaveWindow.SclYMin = -120;
            this.m_ccdfWaveWindow.SclYStyle = (Agilent.SA.Graph.DrawEngine.YAxisType)0;
            this.m_ccdfWaveWindow.SelectedMarker = 1;
            this.m_ccdfWaveWindow.SelectedTrace = 1;
            this.m_ccdfWaveWindow.Size = new System.Drawing.Size(152, 152);
            this.m_ccdfWaveWindow.StartX = 0;
            this.m_ccdfWaveWindow.StopX = 0;
            this.m_ccdfWaveWindow.TabIndex = 1;
            this.m_ccdfWaveWindow.TimePerSampleText = 0;
            this.m_ccdfWaveWindow.Title = "";
            this.m_ccdfWaveWindow.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_ccdfWaveWindow.ValueFont = new System.Drawing.Font("Arial", 10F);
            // 
            // CcdfWaveResultControlTdscdma
            // 
            this.Controls.Add(this.m_ccdfWaveWindow);
            this.Name = "CcdfWaveResultControlTD";
            this.Size = new System.Drawing.Size(152, 152);


            this.Controls.SetChildIndex(this.m_ccdfWaveWindow, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        private void InitializeGraph()
        {
            // Runs before the designer property list in InitializeComponent, so any property set
            // in both places ends with the designer value.
            m_ccdfWaveWindow.ConfigForWaveform();

            // initialize the graph properties
            this.m_ccdfWaveWindow.Title = "";
            this.m_ccdfWaveWindow.YCenter.Unit = YUnitType.DBc_Hz.ToString();
            ((Agilent.SA.Graph.TextDisplay)this.m_ccdfWaveWindow.YRef).Unit = YUnitType.DBc_Hz.ToString();
            this.m_ccdfWaveWindow.YUnitConversion.CurrentUnit = YUnitType.DBc_Hz;
        }

        public CcdfWaveGraph CcdfWaveWindow
        {
            get { return m_ccdfWaveWindow; }
        }
    }
}
