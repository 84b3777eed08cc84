/*
 * Shows measured I/Q data as a polar vector plot with symbol points on a constellation graph. The
 * constructor builds the graph, reads a trace array and two enum settings from the data
 * dictionary, and sets up two traces: trace 0 for connected vector lines and trace 1 for symbol
 * points. UpdateResults splits interleaved I/Q pairs from the trace array into separate arrays. It
 * hides trace 0 only when the setting is Symbol and trace 1 only when it is Vector.
 * ReleaseResources drops the buffers and the graph's trace resources.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Types;
using Keysight.SA.Data;
namespace Agilent.SA.Measurements.GmskPfer
{
    [System.ComponentModel.DesignerCategory("")]
    public class PferPolarGraphControl : ResultControl
    {
        private System.ComponentModel.IContainer components;

        private ConstellationGraph m_PolarGraph;
        public ConstellationGraph PolarGraph
        {
            get { return m_PolarGraph; }
        }

        // Trace array to return data from measurement
        SAListParameterArray<double> m_traceArray;

        private IEnumParameter m_burstAlign;
        private IEnumParameter m_polarVectorConstln;

        private double[] m_iPolarVectorArray;
        private double[] m_qPolarVectorArray;
        private double[] m_iSymbolArray;
        private double[] m_qSymbolArray;

        /// <summary>
        /// UpdateResults uses all three dictionary values without null checks, so they must be
        /// present by the time it runs.
        /// </summary>
        public PferPolarGraphControl(IDataDictionary data)
        {
            InitializeComponent();
            // These assignments replace the "constellationGraph" text and empty title set in
            // InitializeComponent, so they must come after it.
            m_PolarGraph.Text = "I/Q Measured Polar Vector";
            m_PolarGraph.Title = "I/Q Measured Polar Vector";
            m_PolarGraph.Name = "I/Q Measured Polar Vector";
            
            //plumb the data
            m_traceArray = data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            m_burstAlign = data.SafeGet<IEnumParameter>("BurstAlign");
            m_polarVectorConstln = data.SafeGet<IEnumParameter>("VectConstln");


            // Runs after InitializeComponent because it configures m_PolarGraph, which that method
            // creates.
            InitializePolarGraph();
        }

        protected override void Dispose(bool disposing)
        {
            // The null check stops Dispose from throwing when no container was ever assigned to
            // components.
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }
        /// <summary>

        /// Required method for Designer support - do not modify

        /// the contents of this method with the code editor.

        /// </summary>

        private void InitializeComponent()
        {
            this.m_PolarGraph = new ConstellationGraph();

            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(488, 440);
            // 
            // m_PolarGraph
            // 
            this.m_PolarGraph.AllowDrop = true;
            this.m_PolarGraph.AnnIsLinesTopAuto = true;
            this.m_PolarGraph.AnnotationOn = true;
            this.m_PolarGraph.AnnXColor = Color.White;
            this.m_PolarGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Number;
            this.m_PolarGraph.AnnXTitle = "";
            this.m_PolarGraph.AnnXVisible = false;
            this.m_PolarGraph.AnnXYIsForeColor = true;
            this.m_PolarGraph.AnnYColor = Color.White;
            this.m_PolarGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Number;
            this.m_PolarGraph.AnnYTitle = "";
            this.m_PolarGraph.AnnYVisible = false;
            this.m_PolarGraph.BackColor = Color.Black;
            this.m_PolarGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.SingleLine;
            this.m_PolarGraph.DataAsStrings = new string[] {
                ""};
            this.m_PolarGraph.DataCount = 6;
            this.m_PolarGraph.DataXUnit = "";
            this.m_PolarGraph.DataYUnit = "";
            this.m_PolarGraph.DebugMask = 0;
            this.m_PolarGraph.DebugName = "";
            this.m_PolarGraph.DirtyFlag = true;
            this.m_PolarGraph.DirtyMarkerFont = new Font("Arial", 30F);
            this.m_PolarGraph.DirtyMarkerXAdjust = 10;
            this.m_PolarGraph.DirtyMarkerYAdjust = 0;
            this.m_PolarGraph.Dock = DockStyle.Fill;
            this.m_PolarGraph.DrawAltColor = Color.Red;
            this.m_PolarGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.NoBar;
            this.m_PolarGraph.DrawColor = Color.FromArgb(((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(255)))), ((System.Int32)(((System.Byte)(0)))));
            this.m_PolarGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Connections;
            this.m_PolarGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.LowerAndUpperLimit;
            this.m_PolarGraph.DrawLineWidth = 0F;
            this.m_PolarGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Normal;
            this.m_PolarGraph.DrawShapeSize = 180;
            this.m_PolarGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Square;
            this.m_PolarGraph.DrawSymColor = Color.Lime;
            this.m_PolarGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Square;
            this.m_PolarGraph.DrawSymPilotSize = 15F;
            this.m_PolarGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            this.m_PolarGraph.DrawSymStateSize = 15F;
            this.m_PolarGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Ellipse;
            this.m_PolarGraph.GraticuleOn = true;
            this.m_PolarGraph.GridBackColor = Color.Black;
            this.m_PolarGraph.GridBorderColor = Color.Gray;
            this.m_PolarGraph.GridBorderLineWidth = 2F;
            this.m_PolarGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.SingleLine;
            this.m_PolarGraph.GridColor = Color.Gray;
            this.m_PolarGraph.GridLineWidth = 1F;
            this.m_PolarGraph.GridText = new string[] {
                ""};
            this.m_PolarGraph.GridVisible = true;
            this.m_PolarGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Internal;
            this.m_PolarGraph.GridXMaxDecades = 10D;
            this.m_PolarGraph.GridXTicks = ((System.Int16)(2));
            this.m_PolarGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Internal;
            this.m_PolarGraph.GridYTicks = ((System.Int16)(2));
            this.m_PolarGraph.IsChanged = false;
            this.m_PolarGraph.IsCustomerMarker = false;
            this.m_PolarGraph.IsKeyTranslateEnable = false;
            this.m_PolarGraph.IsLineOn = true;
            this.m_PolarGraph.IsRefreshOnChanged = true;
            this.m_PolarGraph.IsSymbolOn = false;
            this.m_PolarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_PolarGraph.MkrColor = Color.Red;
            this.m_PolarGraph.MkrIsOnDataPoint = true;
            this.m_PolarGraph.MkrsCount = 0;
            this.m_PolarGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Normal;
            this.m_PolarGraph.MkrsIsAnnotVisible = true;
            this.m_PolarGraph.MkrsIsCustom = true;
            this.m_PolarGraph.MkrsIsKeyEnable = true;
            this.m_PolarGraph.MkrsIsMouseEnable = true;
            this.m_PolarGraph.MkrsLineWidth = 0F;
            this.m_PolarGraph.MkrVisible = false;
            this.m_PolarGraph.Name = "m_PolarGraph";
            this.m_PolarGraph.NumHDisplayLines = 2;
            this.m_PolarGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.MinMax;
            this.m_PolarGraph.SclXDataMax = 255.75D;
            this.m_PolarGraph.SclXDataMin = 0D;
            this.m_PolarGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.BottomScale;
            this.m_PolarGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Grids;
            this.m_PolarGraph.SclYMax = 1.5D;
            this.m_PolarGraph.SclYMin = -1.5D;
            this.m_PolarGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.LeftScale;
            this.m_PolarGraph.SelectedMarker = 1;
            this.m_PolarGraph.SelectedTrace = 1;
            this.m_PolarGraph.Size = new System.Drawing.Size(488, 440);
            this.m_PolarGraph.TabIndex = 1;
            this.m_PolarGraph.Text = "constellationGraph";
            this.m_PolarGraph.Title = "";
            this.m_PolarGraph.TitleFont = new Font("Arial", 10F, FontStyle.Bold);
            this.m_PolarGraph.ValueFont = new Font("Arial", 10F);
            this.m_PolarGraph.YCenter = null;
            // 
            // PferPolarGraphControl
            // 
            this.AllowDrop = true;
            this.BackColor = Color.Black;
            this.Controls.Add(this.m_PolarGraph);
            this.Name = "PferPolarGraphControl";
            this.Size = new System.Drawing.Size(488, 440);
            this.Controls.SetChildIndex(this.m_PolarGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        private void InitializePolarGraph()
        {
            m_PolarGraph.SetUpXRange(0.0, 65535);
            m_PolarGraph.SetUpYRange(-1.5, 1.5);

            m_PolarGraph.CData.XPointsPerSymbol = (short)(1);
            m_PolarGraph.CData.PointsPerSymbol = (short)(1);

            // Each array has two entries, one for each of the two traces that UpdateResults fills.
            m_PolarGraph.CDraw.SetSymTypes(new Agilent.SA.Graph.DrawEngine.SymbolDrawType[] {
                Agilent.SA.Graph.DrawEngine.SymbolDrawType.Ellipse,
                Agilent.SA.Graph.DrawEngine.SymbolDrawType.Point });
            m_PolarGraph.CDraw.SetSymColors(new Color[] { Color.Yellow, Color.Blue });
            m_PolarGraph.CDraw.SetGraphType(new Agilent.SA.Graph.DrawEngine.GraphDrawType[] {
                Agilent.SA.Graph.DrawEngine.GraphDrawType.Connections,
                Agilent.SA.Graph.DrawEngine.GraphDrawType.Points });

            m_PolarGraph.CDraw.Order = new int[] { 0, 1 };

            m_PolarGraph.CDraw.ShapeSize = (int)Math.Round(75.0);

            m_PolarGraph.Traces[1].NormalColor = Color.Black;
            m_PolarGraph.Graticule.ShowScalePDiv = true;
            m_PolarGraph.GraticuleOn = true;
            m_PolarGraph.TextUnderGraph.Visible = true;
            // Registers the polar graph as the default graph of the base ResultControl.
            DefaultGraph = m_PolarGraph;
        }

        public void UpdateResults()
        {
            // Entry 5 holds interleaved pairs I0, Q0, I1, Q1 and so on. With fewer than two values
            // there is no full pair, so the graph keeps whatever it last showed.
            Keysight.SA.Data.SAListValue<double> listvalue = (Keysight.SA.Data.SAListValue<double>)m_traceArray[5].Value;
            if (listvalue == null || listvalue.Length < 2)
            {
                return;
            }

            // Integer division drops a trailing unpaired value, so a length of 7 gives 3 points.
            int pointCount = listvalue.Length / 2;
            WcdmaCommonUtil.AllocateArray(ref m_iPolarVectorArray, pointCount);
            WcdmaCommonUtil.AllocateArray(ref m_qPolarVectorArray, pointCount);

            for (int i = 0; i < pointCount; i++)
            {
                m_iPolarVectorArray[i] = Convert.ToDouble(listvalue[2 * i]);
                m_qPolarVectorArray[i] = Convert.ToDouble(listvalue[2 * i + 1]);
            }

            if ((VecConstlnType)m_polarVectorConstln.Value != VecConstlnType.Symbol)
            {
                // The valid-point count is set before the data is pushed, so only pointCount
                // samples are drawn.
                m_PolarGraph.Traces[0].NumValidPoints = pointCount;
                m_PolarGraph.Traces[0].UpdateComplexTrace(0.0, 1, m_iPolarVectorArray, m_qPolarVectorArray, pointCount);
                m_PolarGraph.Traces[0].On = true;
            }
            else
            {
                m_PolarGraph.Traces[0].On = false;
            }

            // Update symbol graph
            if ((VecConstlnType)m_polarVectorConstln.Value != VecConstlnType.Vector)
            {
                int baseIndex;
                // Symbols are taken from every tenth sample. With Midamble alignment the first one
                // is sample 5, otherwise sample 0. For example, 1480 points with Midamble give 148
                // symbols at samples 5, 15 and so on up to 1475.
                if ((GsmBurstAlign)m_burstAlign.Value == GsmBurstAlign.Midamble)
                {
                    baseIndex = 5;
                }
                else
                {
                    baseIndex = 0;
                }
                int pointCountPerSymbol = pointCount / 10;
                // These buffers are sized to pointCount, but only the first pointCountPerSymbol
                // entries are filled. The count passed to UpdateComplexTrace keeps the rest from
                // being drawn.
                WcdmaCommonUtil.AllocateArray(ref m_iSymbolArray, pointCount);
                WcdmaCommonUtil.AllocateArray(ref m_qSymbolArray, pointCount);
                
                for (int i = 0; i < pointCountPerSymbol; i++)
                {
                    m_iSymbolArray[i] = m_iPolarVectorArray[baseIndex + i * 10];
                    m_qSymbolArray[i] = m_qPolarVectorArray[baseIndex + i * 10];
                }

                m_PolarGraph.Traces[1].NumValidPoints = pointCountPerSymbol;
                m_PolarGraph.Traces[1].UpdateComplexTrace(0, 1, m_iSymbolArray, m_qSymbolArray, pointCountPerSymbol);
                m_PolarGraph.Traces[1].On = true;
            }
            else
            {
                m_PolarGraph.Traces[1].On = false;
            }
        }

        private void SetTextDisplayString(TextDisplay tx, string text)
        {
            tx.UseExternalFormat = true;
            tx.FormatedString = text;
        }

        public void PrepareResources()
        {

        }
  

        public void ReleaseResources()
        {
            // Clearing the buffers means the next UpdateResults must fill them again before
            // drawing. PrepareResources does nothing to restore them.
            m_iPolarVectorArray = null;
            m_qPolarVectorArray = null;
            m_iSymbolArray = null;
            m_qSymbolArray = null;
            m_PolarGraph.Traces.ReleaseResources();
        }   

    }
}
