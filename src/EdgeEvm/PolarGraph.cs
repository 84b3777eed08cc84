using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.EdgeEvm
{
    /// <summary>
    /// Constellation Results Graph control.
    /// </summary>
    [DesignerCategory("")]
    public class PolarGraph : ResultControl
    {
        /// <summary>
        /// The 1D Result Presentation Class Object.
        /// </summary>
        private ConstellationGraph m_polarGraph;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Graph layout constants

        /// <summary>
        /// The Left Margin.
        /// </summary>
        const int X_MARGIN_LEFT = 30;

        /// <summary>
        /// The Right Margin.
        /// </summary>
        const int X_MARGIN_RIGHT = 30;

        /// <summary>
        /// The Top Margin.
        /// </summary>
        const int Y_MARGIN_TOP = 50;

        /// <summary>
        /// The Bottom Margin.
        /// </summary>
        const int Y_MARGIN_BOTTOM = 30;

        public const int DEFAULT_NUM_OF_SLOTS = 15;
        public const int DEFAULT_NUM_OF_SYMBOLS_PER_SLOT = 10;
        public const int DIRTY_MARKER_X_ADJUSMENT = -30;

        private readonly double SQRT2 = Math.Pow(2, 0.5);
        private const double SCALE_MARGIN = 1.1;
        private const int NUM_OF_INTERPOLATION_POINTS = 1;
        private const int POINTS_PER_SYMBOL_GMSK = 10;

        /// <summary>
        /// The container of I symbol points in polar graph
        /// </summary>
        private double[] m_iSymbolVector;

        /// <summary>
        /// The container of Q symbol points in polar graph
        /// </summary>
        private double[] m_qSymbolVector;

       #endregion

        private IDataDictionary m_data;

        private IBooleanParameter m_dirtyFlag;
        private IEnumParameter m_vecConstln;
        private IBooleanParameter m_iqSymbolDerotation;
        private IStringParameter m_sresModScheme;
        private SAListParameterArray<double> m_traceArray;

        public event EventHandler TraceRefreshed;

        /// <summary>
        /// Creates and intializes an instance of PolarGraph.
        /// </summary>
        public PolarGraph()
        {
            InitializeComponent();

            Initialize();

            // DefaultGraph is set only after Initialize has configured the graph.
            DefaultGraph = m_polarGraph;
        }

        /// <summary>
        /// intialize polar graph
        /// </summary>
        private void Initialize()
        {
            // These ranges hold only until the first trace update, which resets the Y range from
            // the data.
            m_polarGraph.SetUpXRange(0, 65535);
            m_polarGraph.SetUpYRange(-1.5, 1.5);
            m_polarGraph.CData.PointsPerSymbol = NUM_OF_INTERPOLATION_POINTS;            
            m_polarGraph.CData.XPointsPerSymbol = NUM_OF_INTERPOLATION_POINTS;
            m_polarGraph.CDraw.SymType = Graph.DrawEngine.SymbolDrawType.Square;
            m_polarGraph.CDraw.SymColor = Color.Blue;
            m_polarGraph.CDraw.ShapeSize = Y_MARGIN_TOP;
            m_polarGraph.Graticule.ShowScalePDiv = true;
            m_polarGraph.GraticuleOn = true;
            m_polarGraph.IAxis.Visible = true;
            m_polarGraph.QAxis.Visible = true;
        }

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Control layout

        /// <summary>
        /// Initialize all the sub-control.
        /// </summary>
        public void InitializeParameters(IDataDictionary data)
        {
            // This must be called before any trace update or value-changed event; until then the
            // parameters are null.
            m_data = data;

            InitializeDataObjects();
            ConnectEventsToMgr();
        }

        /// <summary>
        /// Initialize the data object map
        /// </summary>
        private void InitializeDataObjects()
        {
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("TraceArray");

            // All three parameters bound here are used in event handlers, so they must be bound
            // before ConnectEventsToMgr runs.
            m_dirtyFlag = (IBooleanParameter)DicUtil.SafeBind(m_data, "DirtyMarker", typeof(IBooleanParameter));
            m_vecConstln = (IEnumParameter)DicUtil.SafeBind(m_data, "VectConstln", typeof(IEnumParameter));
            m_iqSymbolDerotation = (IBooleanParameter)DicUtil.SafeBind(m_data, "IqSymbolDerotation", typeof(IBooleanParameter));
            m_sresModScheme = (IStringParameter)DicUtil.SafeBind(m_data, "SresModScheme", typeof(IStringParameter));
        }

        /// <summary>
        /// connect the data parameters to manager
        /// </summary>
        private void ConnectEventsToMgr()
        {
            // Only these three parameters raise handlers here; a mod scheme change does not
            // trigger a redraw by itself.
            EventConnectionManager.Add(m_dirtyFlag, new EventHandler(DirtyFlag_ValueChanged));
            EventConnectionManager.Add(m_vecConstln, new EventHandler(VecConstln_ValueChanged));
            EventConnectionManager.Add(m_iqSymbolDerotation, new EventHandler(IqSymbolDerotation_ValueChanged));
        }

        #endregion

        #region public members

        /// <summary>
        /// Gets the IQ Constellation Graph
        /// </summary>
        public ConstellationGraph IqPolarGraph
        {
            get { return m_polarGraph; }
        }

        /// <summary>
        /// The container of I symbol points in polar graph
        /// </summary>
        public double[] ISymbolVector
        {
            get { return m_iSymbolVector; }
        }

        /// <summary>
        /// The container of Q symbol points in polar graph
        /// </summary>
        public double[] QSymbolVector
        {
            get { return m_qSymbolVector; }
        }
        #endregion

        /// <summary>
        /// normalize I/Q trace -> sqrt(I*I + Q*Q) = sqrt(2)
        /// </summary>
        /// <param name="iTrace">The container of I trace</param>
        /// <param name="qTrace">The container of Q trace</param>
        private void NormalizeIqTrace(double[] iTrace, double[] qTrace)
        {
            // The largest magnitude is mapped to sqrt(2); a largest magnitude of 2.828 gives a
            // coefficient of 2.0.
            double coeff = MathUtil.GetMaxMagnitude(iTrace, qTrace) / SQRT2;
            MathUtil.NormalizeVector(coeff, iTrace, qTrace);
        }

        /// <summary>
        /// the delegate for display update Evm trace data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnTraceDataUpdate(object sender, EventArgs e)
        {
            // Trace data may arrive off the UI thread, so the update is marshalled onto the
            // control's thread before the graph is touched.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdateTraceToDisplay();
            });
        }

        /// <summary>
        /// update trace data to poalr graph
        /// </summary>
        private void UpdateTraceToDisplay()
        {
            UpdateTraceToDisplayEDGE();
        }

        /// <summary>
        /// update trace data for EDGE Evm
        /// </summary>
        private void UpdateTraceToDisplayEDGE()
        {
            DetermineLineAndDotEDGE(m_polarGraph, (VecConstlnType)m_vecConstln.Value);
            // If Order is not [0], change it back to [0]
            // Because this control is picked from CDMA/GSM Modulation Presentation
            // During revised the control layout. The Order may be changed from [0] to [0, 1]
            // If so, the Q vector trace would be visible.
            if (m_polarGraph.CDraw.Order.Length != 1 || m_polarGraph.CDraw.Order[0] != 0)
            {
                // Order is reset to a single entry so that only trace 0 is drawn.
                m_polarGraph.CDraw.Order = new int[] { 0 };
            }
            {
                ListValue tempIqVectList;
                if (m_iqSymbolDerotation.Value && !ModSchemeIsGMSK())
                {
                    // Derotation applies only to non-GMSK schemes; with derotation on and a GMSK
                    // scheme the non-derotated trace at index 5 is still shown.
                    tempIqVectList = m_traceArray[9].Value;
                }
                else
                {
                    tempIqVectList = m_traceArray[5].Value;
                }

                int numValidSymbols = tempIqVectList == null ? 0 : tempIqVectList.Length / 2;
                // An empty or null list still yields one point at the origin, so the trace always
                // has at least one valid point; the Y range is left as it was in that case.
                if (tempIqVectList == null || tempIqVectList.Length < 2)
                {
                    ArrayUtil.AllocateArray(ref m_iSymbolVector, 1);
                    ArrayUtil.AllocateArray(ref m_qSymbolVector, 1);
                    m_iSymbolVector[0] = 0;
                    m_qSymbolVector[0] = 0;
                    numValidSymbols = 1;
                }
                else
                {
                    ArrayUtil.AllocateArray(ref m_iSymbolVector, numValidSymbols);
                    ArrayUtil.AllocateArray(ref m_qSymbolVector, numValidSymbols);

                    for (int i = 0; i < numValidSymbols; i++)
                    {
                        m_iSymbolVector[i] = Convert.ToDouble(tempIqVectList[2 * i]);
                        m_qSymbolVector[i] = Convert.ToDouble(tempIqVectList[2 * i + 1]);
                    }

                    // I/Q Axis must be in symatric ranges
                    double range = 1;
                    
                    {
                        // One magnitude sets both ends of the range, so the I/Q axes stay
                        // symmetric about zero; a largest magnitude of 1.0 gives a range of -1.1
                        // to 1.1 after the 10% margin.
                        range = MathUtil.GetMaxMagnitude(m_iSymbolVector, m_qSymbolVector);
                        range *= SCALE_MARGIN;
                        // If every symbol is at the origin the range is zero, giving a Y range
                        // from 0 to 0.
                        m_polarGraph.SetUpYRange(-range, range);
                    }
                   
                }
                // The valid point count is set before the data is pushed, and both use the same
                // count as the arrays just allocated.
                m_polarGraph.Traces[0].NumValidPoints = numValidSymbols;
                m_polarGraph.Traces[0].UpdateComplexTrace(0, 1, m_iSymbolVector, m_qSymbolVector, numValidSymbols);                
                m_polarGraph.Traces[0].On = true;
                // Only trace 0 is shown here; trace 1 is switched off on every update regardless
                // of the Line/Dot setting.
                m_polarGraph.Traces[1].On = false;

                // Points per symbol are read from the data dictionary on every update, so the
                // Initialize value of 1 holds only until the first trace is drawn; the cast to
                // short truncates values outside the short range.
                m_polarGraph.CData.PointsPerSymbol = m_polarGraph.CData.XPointsPerSymbol = (short)base.DataDictionary.SafeGet<IIntParameter>("DispPointsPerSymbol").Value;
            }
        }

        /// <summary>
        /// calc polar graph Scaling Coeff
        /// </summary>
        /// <returns></returns>
        private double CalcScalingCoeff()
        {
            double ret = 1;
            if (m_iqSymbolDerotation.Value)
            {
                switch (m_sresModScheme.Value)
                {
                    case "NB 8PSK":
                        // With derotation on, 8PSK uses 1/cos(pi/8), about 1.082.
                        ret = 1 / Math.Cos(Math.PI / 8);
                        break;
                    case "HB QPSK":
                    case "NB 16QAM":
                    case "HB 16QAM":
                        // 1/cos(pi/4) equals sqrt(2), about 1.414.
                        ret = 1 / Math.Cos(Math.PI / 4);
                        break;
                    case "NB 32QAM":
                    case "HB 32QAM":
                        // This is cos(pi/12)/cos(pi/6), about 0.9659/0.8660, or 1.115.
                        ret = 1 / Math.Cos(Math.PI / 6) / (1/Math.Cos(Math.PI / 12));
                        break;
                    // Unlisted schemes and derotation off both return 1, so no scaling is applied.
                    default:
                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Display update the refresh
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnRefresh(object sender, EventArgs e)
        {
            // The cast throws if the event args are not RefreshEventArgs; only "TraceResults" is
            // handled and any other refresh type is ignored.
            RefreshEventArgs args = (RefreshEventArgs)e;
            switch (args.RefreshType)
            {
                case "TraceResults":
                    m_polarGraph.Refresh(RefreshType.Graph);
                    // This call must stay after the graph refresh, or the annotations are not
                    // updated.
                    m_polarGraph.Refresh(RefreshType.Annotations); // Annotations are refreshed after the graph, otherwise they aren't updated
                    // Subscribers are told only after both refreshes have been issued.
                    if (TraceRefreshed != null)
                    {
                        TraceRefreshed(this, EventArgs.Empty);
                    }
                    break;
            }
        }

        /// <summary>
        /// dirty flag value changed event handler
        /// </summary>
        /// <param name="sender">The object who fired the event</param>
        /// <param name="e">The arguments from this event</param>
        private void DirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            // The marker visibility follows the parameter, and the graph is repainted without its
            // child controls.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_polarGraph.DirtyMarker.Visible = m_dirtyFlag.Value;
                m_polarGraph.Invalidate(false);
            });
        }

        /// <summary>
        /// change Constellation graph as to vecConstln parameter
        /// </summary>
        /// <param name="graph">The display control</param>
        /// <param name="vecConstln">The data constellation style</param>
        private static void DetermineLineAndDotEDGE(ConstellationGraph graph, VecConstlnType vecConstln)
        {
            // Values other than these three leave the line and symbol settings unchanged.
            switch (vecConstln)
            {
                case VecConstlnType.Line_Dot:
                    graph.IsLineOn = true;
                    graph.IsSymbolOn = true;
                    break;
                case VecConstlnType.Line:
                    graph.IsLineOn = true;
                    graph.IsSymbolOn = false;
                    break;
                case VecConstlnType.Dot:
                    graph.IsLineOn = false;
                    graph.IsSymbolOn = true;
                    break;
            }
        }

        private static void DetermineLineAndDotGMSK(ConstellationGraph graph, VecConstlnType vecConstln)
        {
            // Only the Alpha/Beta values are handled here; other values leave both traces as they
            // are.
            switch (vecConstln)
            {
                case VecConstlnType.Alpha_Beta:
                    graph.Traces[0].On = true;
                    graph.Traces[1].On = true;
                    break;
                case VecConstlnType.Alpha:
                    graph.Traces[0].On = true;
                    graph.Traces[1].On = false;
                    break;
                case VecConstlnType.Beta:
                    graph.Traces[0].On = false;
                    graph.Traces[1].On = true;
                    break;
            }
        }

        /// <summary>
        /// change the content of Constellation graph as to vecConstln parameter 
        /// </summary>
        /// <param name="sender">The object who fired the event</param>
        /// <param name="e">The arguments from this event</param>
        private void VecConstln_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                DetermineLineAndDotEDGE(m_polarGraph, (VecConstlnType)m_vecConstln.Value);
            });
        }

        /// <summary>
        /// change the content of Constellation graph as to IqSymbolDerotation parameter 
        /// </summary>
        /// <param name="sender">The object who fired the event</param>
        /// <param name="e">The arguments from this event</param>
        private void IqSymbolDerotation_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The trace is rebuilt first, so the chosen source array matches the new
                // derotation setting before the info label is shown.
                UpdateTraceToDisplay();
                m_polarGraph.LeftBottomInfo.Visible = m_iqSymbolDerotation.Value;
                m_polarGraph.Invalidate(false);
            });
        }

        /// <summary>
        /// Prepare resources
        /// </summary>
        public void PrepareResources()
        {
            
        }

        /// <summary>
        /// This method sets all the references to null in this class.
        ///   - ISymbolVector
        ///   - QSymbolVector
        ///   - m_polarGraph.Traces
        /// </summary>
        public void ReleaseResources()
        {
            // This is set to different length all the time. It is better to set it to null 
            // than to keep it.
            m_iSymbolVector = null;
            // After release both vectors are null until the next trace update allocates them
            // again.
            m_qSymbolVector = null;

            // This is likely to be set to different size during use. It is better to set
            // it to null than to keep it.
            m_polarGraph.Traces.ReleaseResources();
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_polarGraph = new ConstellationGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(540, 540);
            // 
            // constellationGraph1
            // 
            this.m_polarGraph.AllowDrop = true;
            this.m_polarGraph.AnnIsLinesTopAuto = true;
            this.m_polarGraph.AnnotationOn = true;
            this.m_polarGraph.AnnXColor = System.Drawing.Color.White;
            this.m_polarGraph.AnnXNumberType = Graph.DrawEngine.NumberType.Auto;
            this.m_polarGraph.AnnXTitle = "";
            this.m_polarGraph.AnnXVisible = false;
            this.m_polarGraph.AnnXYIsForeColor = true;
            this.m_polarGraph.AnnYColor = System.Drawing.Color.White;
            this.m_polarGraph.AnnYNumberType = Graph.DrawEngine.NumberType.Auto;
            this.m_polarGraph.AnnYTitle = "";
            this.m_polarGraph.AnnYVisible = false;
            this.m_polarGraph.BackColor = System.Drawing.Color.Black;
            this.m_polarGraph.BorderStyle = Graph.DrawEngine.BorderType.Simple;
            this.m_polarGraph.DataAsStrings = new string[] {
        ""};
            this.m_polarGraph.DataCount = 6;
            this.m_polarGraph.DataXUnit = "";
            this.m_polarGraph.DataYUnit = "";
            this.m_polarGraph.DebugMask = 0;
            this.m_polarGraph.DebugName = "";
            this.m_polarGraph.DirtyFlag = true;
            this.m_polarGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_polarGraph.DirtyMarkerXAdjust = 10;
            this.m_polarGraph.DirtyMarkerYAdjust = 0;
            this.m_polarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_polarGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_polarGraph.DrawBarType = Graph.DrawEngine.BarDrawType.Line;
            this.m_polarGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_polarGraph.DrawGraphType = Graph.DrawEngine.GraphDrawType.Normal;
            this.m_polarGraph.DrawLimit = Graph.DrawEngine.DrawLimitType.None;
            this.m_polarGraph.DrawLineWidth = 0F;
            this.m_polarGraph.DrawPointType = Graph.DrawEngine.PointDrawType.Line;
            this.m_polarGraph.DrawShapeSize = 180;
            this.m_polarGraph.DrawShapeType = Graph.DrawEngine.ShapeDrawType.Line;
            this.m_polarGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_polarGraph.DrawSymPilotShape = Graph.DrawEngine.StateType.SquareBox;
            this.m_polarGraph.DrawSymPilotSize = 15F;
            this.m_polarGraph.DrawSymStateShape = Graph.DrawEngine.StateType.CircleCircle;
            this.m_polarGraph.DrawSymStateSize = 15F;
            this.m_polarGraph.DrawSymType = Graph.DrawEngine.SymbolDrawType.Circle;
            this.m_polarGraph.GraticuleOn = true;
            this.m_polarGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_polarGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_polarGraph.GridBorderLineWidth = 2F;
            this.m_polarGraph.GridBorderStyle = Graph.DrawEngine.BorderType.Simple;
            this.m_polarGraph.GridColor = System.Drawing.Color.Gray;
            this.m_polarGraph.GridLineWidth = 1F;
            this.m_polarGraph.GridText = new string[] {
        ""};
            this.m_polarGraph.GridVisible = true;
            this.m_polarGraph.GridXLineType = Graph.DrawEngine.GridDrawType.Both;
            this.m_polarGraph.GridXMaxDecades = 10;
            this.m_polarGraph.GridXTicks = ((short)(2));
            this.m_polarGraph.GridYLineType = Graph.DrawEngine.GridDrawType.Both;
            this.m_polarGraph.GridYTicks = ((short)(2));
            this.m_polarGraph.IsChanged = true;
            this.m_polarGraph.IsCustomerMarker = false;
            this.m_polarGraph.IsKeyTranslateEnable = false;
            this.m_polarGraph.IsLineOn = true;
            this.m_polarGraph.IsRefreshOnChanged = true;
            this.m_polarGraph.IsSymbolOn = false;
            this.m_polarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_polarGraph.MkrColor = System.Drawing.Color.Red;
            this.m_polarGraph.MkrIsOnDataPoint = true;
            this.m_polarGraph.MkrsCount = 0;
            this.m_polarGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Line;
            this.m_polarGraph.MkrsIsAnnotVisible = true;
            this.m_polarGraph.MkrsIsCustom = true;
            this.m_polarGraph.MkrsIsKeyEnable = true;
            this.m_polarGraph.MkrsIsMouseEnable = true;
            this.m_polarGraph.MkrsLineWidth = 0F;
            this.m_polarGraph.MkrVisible = false;
            this.m_polarGraph.Name = "m_polarGraph";
            this.m_polarGraph.NumHDisplayLines = 2;
            this.m_polarGraph.SclXCoordinate = Graph.DrawEngine.XCoordType.Linear;
            this.m_polarGraph.SclXDataMax = 255.75D;
            this.m_polarGraph.SclXDataMin = 0D;
            this.m_polarGraph.SclXStyle = Graph.DrawEngine.XAxisType.Normal;
            this.m_polarGraph.SclYCoordinate = Graph.DrawEngine.YCoordType.ConstellationOneSide;
            this.m_polarGraph.SclYMax = 1.5D;
            this.m_polarGraph.SclYMin = -1.5D;
            this.m_polarGraph.SclYStyle = Graph.DrawEngine.YAxisType.Normal;
            this.m_polarGraph.SelectedMarker = 1;
            this.m_polarGraph.SelectedTrace = 1;
            this.m_polarGraph.Size = new System.Drawing.Size(540, 540);
            this.m_polarGraph.TabIndex = 1;
            this.m_polarGraph.Text = "constellationGraph1";
            this.m_polarGraph.Title = "";
            this.m_polarGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_polarGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_polarGraph.YCenter = null;
            // 
            // PolarGraph
            // 
            this.Controls.Add(this.m_polarGraph);
            this.Name = "PolarGraph";
            this.Size = new System.Drawing.Size(540, 540);
            this.Controls.SetChildIndex(this.m_polarGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        #endregion


        /// <summary>
        /// return if mod scheme is GMSK or not
        /// </summary>
        /// <returns> true if mod scheme is GMSK, false if not</returns>
        private bool ModSchemeIsGMSK()
        {
            return GsmCommonUtilities.ModSchemeStrIsGMSK(m_sresModScheme);
        }

        private delegate void TraceUpdateDel(object sender, EventArgs e);
    }
}
