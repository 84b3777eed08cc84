#region Using directives
using System;
using System.ComponentModel;
using System.Drawing;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.Common.MemoryManager;
using Agilent.SA.Graph.DrawEngine;
using Keysight.SA.InstConfInterfaces;
using Agilent.SA.Graph.OfdmaUtilities;
using Agilent.SAPhysics;
using Agilent.SA.Utils;
using Agilent.SA.Measurements.EVMDigitalVideoMeasurement;
#endregion

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    [System.ComponentModel.DesignerCategory("")] // allows Designer to show base class control
    public class IqMeasuredPolarResultControl : Agilent.SA.Application.Controls.ResultControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Total point count, the sum of the three group counts below; DrawResults also uses it as
        /// the segment count.
        /// </summary>
        int m_traceLength;
        /// <summary>
        /// Point counts per group, each half its source list length because the lists hold
        /// interleaved I,Q pairs.
        /// </summary>
        int m_traceLengthTPS;
        int m_traceLengthPilot;
        int m_traceLengthData;
        SpannedArray<float> m_iTrace;
        SpannedArray<float> m_qTrace;        
        float[] m_iqRefTrace;
        /// <summary>
        /// Whether the last update produced any points; DrawResults copies it into the trace's On
        /// flag.
        /// </summary>
        bool m_IqTraceDisplay;

        Agilent.SA.Application.IMeasurement m_ParentMeas;
        Agilent.SA.InstInterfaces.IDataDictionary m_Data;
        ConstellationGraph m_PolarGraph;
        /// <summary>
        /// One segment code per point, in the same order as the I/Q buffers; DrawResults passes it
        /// to CData.Segs.
        /// </summary>
        short[] m_SymbolColorData;

        /// <summary>
        /// Kept in a field so ControlInactivate can remove the same handler that ControlActivate
        /// added.
        /// </summary>
        EventHandler m_dirtyMarkerHandler;

        //==========================================================================
        public IqMeasuredPolarResultControl(Agilent.SA.Application.IMeasurement parent)
        {

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_PolarGraph.GraphTitleText.Name = "I/Q Measured Polar Graph";

            m_ParentMeas = parent;

            // The parent must also implement IDataContainer, or this cast throws.
            m_Data = ((Agilent.SA.InstInterfaces.IDataContainer)m_ParentMeas).DataDictionary;

            //m_Trace initialization
            m_traceLength = 0;
            m_traceLengthTPS = 0;
            m_traceLengthPilot = 0;
            m_traceLengthData = 0;
            m_IqTraceDisplay = false;
            m_iTrace = new SpannedArray<float>(0);
            m_qTrace = new SpannedArray<float>(0);

            // Initialize the polar graph
            this.InitializePolarGraph();

            // since the model policy says that 'one result control should display
            // one result', we specify a default graph so the application will know
            // where to add / move markers / lines.  If the default graph isn't
            // specified, the first display on the list is considered the default.
            this.DefaultGraph = m_PolarGraph;

            // Created here but not subscribed until ControlActivate.
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

        }

        #region Clean up any resources being used.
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
        #endregion

        /// <summary>
        /// Drops the I/Q buffers and empties the reference array. A later OnIqTraceUpdated
        /// reallocates the buffers because it checks for null.
        /// </summary>
        public void ReleaseResources()
        {
            m_iTrace = null;
            m_qTrace = null;
            m_iqRefTrace = new float[0];

            m_PolarGraph.Traces.ReleaseResources();

        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        //==========================================================================
        private void InitializeComponent()
        {
            m_PolarGraph = new ConstellationGraph();
            SuspendLayout();
            _border.Name = "_border";
            _border.Size = new System.Drawing.Size(840, 616);

            // 
            // m_PolarGraph
            // 
            m_PolarGraph.AllowDrop = true;
            m_PolarGraph.AnnIsLinesTopAuto = true;
            m_PolarGraph.AnnotationOn = true;
            m_PolarGraph.AnnXColor = Color.White;
            m_PolarGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
            m_PolarGraph.AnnXTitle = "";
            m_PolarGraph.AnnXVisible = false;
            m_PolarGraph.AnnXYIsForeColor = true;
            m_PolarGraph.AnnYColor = Color.White;
            m_PolarGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
            m_PolarGraph.AnnYTitle = "";
            m_PolarGraph.AnnYVisible = false;
            m_PolarGraph.BackColor = Color.Black;
            m_PolarGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            m_PolarGraph.DataAsStrings = new string[] {
        ""};
            m_PolarGraph.DataCount = 6;

            m_PolarGraph.DataXUnit = "";
            m_PolarGraph.DataYUnit = "";
            m_PolarGraph.DebugMask = 0;
            m_PolarGraph.DebugName = "";
            m_PolarGraph.DirtyFlag = true;
            m_PolarGraph.DirtyMarkerFont = new Font("Arial", 30F);
            m_PolarGraph.DirtyMarkerXAdjust = 10;
            m_PolarGraph.DirtyMarkerYAdjust = 0;
            m_PolarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            m_PolarGraph.DrawAltColor = Color.Red;
            m_PolarGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.PositiveOnly;
            m_PolarGraph.DrawColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(0)));
            m_PolarGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Points;
            m_PolarGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.DrawLimitXAxis;
            m_PolarGraph.DrawLineWidth = 0;
            m_PolarGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.WithPoints;
            m_PolarGraph.DrawShapeSize = 180;
            m_PolarGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Round;
            m_PolarGraph.DrawSymColor = Color.Lime;
            m_PolarGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            m_PolarGraph.DrawSymPilotSize = 15F;
            m_PolarGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Round;
            m_PolarGraph.DrawSymStateSize = 15F;
            m_PolarGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Data;
            m_PolarGraph.GraticuleOn = true;
            m_PolarGraph.GridBackColor = Color.Black;
            m_PolarGraph.GridBorderColor = Color.Gray;
            m_PolarGraph.GridBorderLineWidth = 2F;
            m_PolarGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            m_PolarGraph.GridColor = Color.Gray;
            m_PolarGraph.GridLineWidth = 1F;
            m_PolarGraph.GridText = new string[] {
        ""};
            m_PolarGraph.GridVisible = true;
            m_PolarGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.LogGrid;
            m_PolarGraph.GridXMaxDecades = 10;
            m_PolarGraph.GridXTicks = (System.Int16)(2);
            m_PolarGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.LogGrid;
            m_PolarGraph.GridYTicks = (System.Int16)(2);
            m_PolarGraph.IsChanged = true;
            m_PolarGraph.IsCustomerMarker = false;
            m_PolarGraph.IsKeyTranslateEnable = false;
            m_PolarGraph.IsLineOn = true;
            m_PolarGraph.IsRefreshOnChanged = true;
            m_PolarGraph.IsSymbolOn = false;
            m_PolarGraph.Location = new System.Drawing.Point(0, 0);
            m_PolarGraph.MkrColor = Color.Red;
            m_PolarGraph.MkrIsOnDataPoint = true;
            m_PolarGraph.MkrsCount = 0;
            m_PolarGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Underscore;
            m_PolarGraph.MkrsIsAnnotVisible = true;
            m_PolarGraph.MkrsIsCustom = true;
            m_PolarGraph.MkrsIsKeyEnable = true;
            m_PolarGraph.MkrsIsMouseEnable = true;
            m_PolarGraph.MkrsLineWidth = 0;
            m_PolarGraph.MkrVisible = false;
            m_PolarGraph.Name = "m_PolarGraph";
            m_PolarGraph.NumHDisplayLines = 2;
            m_PolarGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            m_PolarGraph.SclXDataMax = 255.75D;
            m_PolarGraph.SclXDataMin = 0D;
            m_PolarGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Range;
            m_PolarGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LinPhase;
            m_PolarGraph.SclYMax = 1.5D;
            m_PolarGraph.SclYMin = -1.5D;
            m_PolarGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Range;
            m_PolarGraph.SelectedMarker = 1;
            m_PolarGraph.SelectedTrace = 1;
            m_PolarGraph.Size = new System.Drawing.Size(840, 616);
            m_PolarGraph.TabIndex = 3;
            m_PolarGraph.Title = "";
            m_PolarGraph.TitleFont = new Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            m_PolarGraph.ValueFont = new Font("Arial", 12F);
            m_PolarGraph.YCenter = null;

            // 
            // IqMeasuredPolarResultControl
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_PolarGraph);

            this.Name = "IqMeasuredPolarResultControl";
            this.Size = new System.Drawing.Size(840, 616);

            this.Controls.SetChildIndex(this.m_PolarGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);

            ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Runs after InitializeComponent, so its settings replace the designer values: the X range
        /// becomes 0..65535 instead of 0..255.75, and the Y coordinate becomes Lin instead of
        /// LinPhase.
        /// </summary>
        private void InitializePolarGraph()
        {
            m_PolarGraph.Traces[0].Label.Name = "I/Q Polar";
            m_PolarGraph.SetUpXRange(0, 65535);
            m_PolarGraph.SetUpYRange(-1.5, 1.5);

            m_PolarGraph.CData.PointsPerSymbol = 1;
            m_PolarGraph.CData.XPointsPerSymbol = 1;
            m_PolarGraph.CDraw.SymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Ref;

            m_PolarGraph.CDraw.SymColor = Color.Blue;
            m_PolarGraph.CDraw.ShapeSize = 1;
            m_PolarGraph.CDraw.SymStateShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            m_PolarGraph.Graticule.ShowScalePDiv = true; //for displaying bottom and right-hand axis grid marks
            m_PolarGraph.GraticuleOn = true;
            m_PolarGraph.CScale.YCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Lin;
        }

        //==========================================================================
        public void OnIqTraceUpdated()
        {
            // Cleared first so that an early return leaves the trace marked as having nothing to
            // show.
            m_IqTraceDisplay = false;
            SAListParameter<float> traceResultTPS = m_Data.SafeGet<SAListParameter<float>>("ResIqMeasTPS");
            SAListParameter<float> traceResultPilot = m_Data.SafeGet<SAListParameter<float>>("ResIqMeasPilot");
            SAListParameter<float> traceResultData = m_Data.SafeGet<SAListParameter<float>>("ResIqMeasData");

            // When all three lists are empty, the method returns and keeps the previous buffers
            // and lengths.
            if (traceResultTPS.Value.Length == 0 && traceResultPilot.Value.Length == 0 && traceResultData.Value.Length == 0)
                return;

            if ((traceResultData != null) || (null != traceResultPilot) || null != traceResultTPS)
            {
                // Integer division drops a trailing unpaired value. Example: TPS length 6 gives 3
                // points, pilot length 4 gives 2, data length 10 gives 5, so the total is 10.
                m_traceLengthTPS = traceResultTPS.Value.Length / 2;
                m_traceLengthPilot = traceResultPilot.Value.Length / 2;
                m_traceLengthData = traceResultData.Value.Length / 2;
                m_traceLength = m_traceLengthTPS + m_traceLengthPilot + m_traceLengthData;

                // Buffers are reallocated only when missing or the wrong size, so repeated updates
                // of the same size reuse them.
                if (m_iTrace == null || m_iTrace.Length != m_traceLength)
                {
                    m_iTrace = new SpannedArray<float>(m_traceLength);
                }
                if (m_qTrace == null || m_qTrace.Length != m_traceLength)
                {
                    m_qTrace = new SpannedArray<float>(m_traceLength);
                }

                SAListValue<float> t = traceResultTPS.Value;
                for (int i = 0; i < m_traceLengthTPS; i++)
                {
                    m_iTrace[i] = t[i * 2];
                    m_qTrace[i] = t[i * 2 + 1];
                }

                SAListValue<float> p = traceResultPilot.Value;
                // Pilot points fill the slots just after TPS. In the example, i = 3..4 reads
                // p[0],p[1] and then p[2],p[3].
                for (int i = m_traceLengthTPS; i < m_traceLengthTPS + m_traceLengthPilot; i++)
                {
                    m_iTrace[i] = p[(i - m_traceLengthTPS) * 2];
                    m_qTrace[i] = p[(i - m_traceLengthTPS) * 2 + 1];
                }

                SAListValue<float> d = traceResultData.Value;
                // Data points fill the remaining slots. In the example, i = 5..9 reads d[0]
                // through d[9].
                for (int i = m_traceLengthPilot + m_traceLengthTPS; i < m_traceLength; i++)
                {
                    m_iTrace[i] = d[(i - m_traceLengthPilot - m_traceLengthTPS) * 2];
                    m_qTrace[i] = d[(i - m_traceLengthPilot - m_traceLengthTPS) * 2 + 1];
                }


                if (m_SymbolColorData == null || m_SymbolColorData.Length != m_traceLength)
                {
                    m_SymbolColorData = new short[m_traceLength];
                }

                // Each group gets a fixed code: 81 for TPS, 40 for pilot and 60 for data. These
                // codes pair with the color table set in DrawResults.
                for (int i = 0; i < m_traceLengthTPS; i++)
                {
                    m_SymbolColorData[i] = 81;
                }

                for (int i = m_traceLengthTPS; i < m_traceLengthPilot + m_traceLengthTPS; i++)
                {
                    m_SymbolColorData[i] = 40;
                }

                for (int i = m_traceLengthPilot + m_traceLengthTPS; i < m_traceLength; i++)
                {
                    m_SymbolColorData[i] = 60;
                }

                m_PolarGraph.Traces[0].NumValidPoints = m_traceLength;

                // If the total is zero, the graph trace is not updated and the display flag stays
                // false.
                if (m_PolarGraph.Traces[0].NumValidPoints > 0)
                {
                    m_PolarGraph.Traces[0].UpdateComplexTrace(0, 1, m_iTrace, m_qTrace, m_traceLength);
                    m_IqTraceDisplay = true;
                }
                else
                {
                    m_IqTraceDisplay = false;
                }
            }
        }

        //==========================================================================
        public void OnIqRefTraceUpdated()
        {

            // Reference values are copied whole into a new array and become the graph's symbol
            // states.
            SAListParameter<float> traceResultRef = m_Data.SafeGet<SAListParameter<float>>("ResIqMeasCenterCarrierRef");

            // An empty list, or one of length 1 or 2, leaves the previously loaded reference
            // states in place.
            if (traceResultRef.Value.Length == 0)
                return;

            if (traceResultRef != null && traceResultRef.Value.Length > 2)
            {
                m_iqRefTrace = new float[traceResultRef.Value.Length];
                SAListValue<float> refline = traceResultRef.Value;

                for (int i = 0; i < refline.Length; i++)
                {
                    m_iqRefTrace[i] = Convert.ToSingle(refline[i]);
                }

                // must do something so that the QPSK constellation reference appears

                //set to QPSK symbols view
                m_PolarGraph.CDraw.SymStateShape = StateType.Round;
                m_PolarGraph.CData.SymStates = m_iqRefTrace;

                m_PolarGraph.CDraw.SymStateSize = 5;
            }
        }

        //==========================================================================
        public void DrawResults()
        {
            // The title shows only when both ScreenAnnotState and SystemAnnotations are true.
            if (!m_Data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value ||
                !m_Data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
                m_PolarGraph.GraphTitleText.Visible = false; //for automatic annunciator enabled/disabled
            }
            else
            {
                m_PolarGraph.GraphTitleText.Visible = true;
            }

            // Must run before the segment setup below, which reads m_SymbolColorData,
            // m_traceLength and m_IqTraceDisplay as this update left them.
            this.OnIqTraceUpdated();
            this.OnIqRefTraceUpdated();

            m_PolarGraph.IsSymbolOn = true;

            m_PolarGraph.CDraw.IsOnlySymbols = true;
            // Color table and segment codes are applied together, so the codes written in
            // OnIqTraceUpdated select entries from this table.
            m_PolarGraph.CDraw.SetSegColors(GetColorTable(m_PolarGraph));
            if (m_SymbolColorData != null && m_SymbolColorData.Length > 0)
            {
                m_PolarGraph.CData.Segs = m_SymbolColorData;
                
            }
            // Set even when no codes were assigned, in which case m_traceLength is still zero.
            m_PolarGraph.CData[0].SegCount = m_traceLength;

            m_PolarGraph.Traces[0].On = m_IqTraceDisplay;
            // Recalculates from the new data rather than only repainting.
            m_PolarGraph.Refresh(RefreshType.CalculateData);
        }

        //==========================================================================
        public static Color[] GetColorTable(DisplayBase graph)
        {
            // Normal and NormalAlt themes get the 3D colors and Flat and FlatAlt get the flat
            // colors. Any other theme falls back to the 3D colors.
            switch (graph.Themes.CurrentValue)
            {
                case ColorThemes.Type.Normal:
                case ColorThemes.Type.NormalAlt:
                    return OfdmaColorUtilities.BrightColors3D;
                case ColorThemes.Type.Flat:
                case ColorThemes.Type.FlatAlt:
                    return OfdmaColorUtilities.BrightColorsFlat;
                default:
                    return OfdmaColorUtilities.BrightColors3D;
            }
        }

        /// <summary>
        /// Same graph instance that the constructor sets as DefaultGraph.
        /// </summary>
        public ConstellationGraph PolarGraph
        {
            get
            {
                return m_PolarGraph;
            }
        }

        public void ControlActivate()
        {
            // Get the Marker.
            IBooleanParameter dirtyMarkerVisible = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarkerVisible.AfterValueChanged += m_dirtyMarkerHandler;
            // Calls the handler once right away so the marker matches the current value without
            // waiting for a change.
            this.dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }
        public void ControlInactivate()
        {
            // Get the Marker.
            IBooleanParameter dirtyMarkerVisible = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarkerVisible.AfterValueChanged -= m_dirtyMarkerHandler;

            // Frees the buffers while the control is inactive; the next OnIqTraceUpdated recreates
            // them.
            m_iTrace = null;
            m_qTrace = null;
        }
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The parameter is read again inside the queued delegate, so the value applied is the
            // one current when the delegate runs, not when the event fired.
            this.SafeBeginInvoke(new System.Windows.Forms.MethodInvoker(delegate
           {
               // Get the Marker.
               IBooleanParameter markerVisible = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
               m_PolarGraph.DirtyMarker.Visible = markerVisible.Value;
               // Invalidate(false) repaints the graph without invalidating its child controls.
               m_PolarGraph.Invalidate(false);
           }));
        }

    }
}
