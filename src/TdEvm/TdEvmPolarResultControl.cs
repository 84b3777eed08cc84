/*
 * Displays time-domain EVM I/Q results on a constellation graph with two traces: the main polar
 * trace and, optionally, a full polar vector drawn in gray. The constructor fetches its parameters
 * from the measurement's data dictionary. It also subscribes to the dirty-marker, annotation and
 * graticule parameters through the display's event connection manager, and to the view's trace
 * update event; Dispose undoes each of these subscriptions. Every event handler posts its work to
 * the control with SafeBeginInvoke. On a results update, the four double lists are copied into
 * reusable float arrays and bundled into a PolarResultSet. DoPolarUpdate then loads the traces,
 * chooses line or dot drawing, and writes the active-channel and slot text beneath the graph.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DrawEngine.Decimation;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.TdEvm
{
    [System.ComponentModel.DesignerCategory("Code")] // Exclude control from Windows Forms Designer
    public class TdEvmPolarResultControl : ResultControl
    {
        #region Private data
        private System.ComponentModel.IContainer components;
        private ConstellationGraph m_tdEvmPolarGraph;

        /// <summary>
        /// Set once in the constructor; Dispose uses the view and display references to detach the
        /// handlers registered here.
        /// </summary>
        private readonly IEvmMeasurement m_parentMeas;
        private readonly IDataDictionary m_data;
        private readonly IEvmViewContainer m_parentDisplay;
        private readonly TdEvmPolarView m_parentView;

        private IBooleanParameter m_fullVector;
        private IEnumParameter m_vecConstln;
        private IDoubleParameter m_xDelta;
        private SAListParameter<double> m_iPolarVector;
        private SAListParameter<double> m_qPolarVector;
        private SAListParameter<double> m_iFullPolarVector;
        private SAListParameter<double> m_qFullPolarVector;
        private SAListParameter<double> m_scalarResult;
        private IEnumParameter m_timeSlot;
        private IBooleanParameter m_dirtyMarkerFlag;

        /// <summary>
        /// Float buffers reused across updates and reallocated only when the source list length
        /// changes; ReleaseResources nulls them so the next update allocates fresh ones.
        /// </summary>
        private SpannedArray<float> m_iPolarVectorArray;
        private SpannedArray<float> m_qPolarVectorArray;
        private SpannedArray<float> m_iFullPolarVectorArray;
        private SpannedArray<float> m_qFullPolarVectorArray;

        private IBooleanParameter m_screenAnnoOn;
        private IBooleanParameter m_traceAnnoOn;
        private IBooleanParameter m_graticuleOn;

        #endregion

        #region Creation

        /// <summary>
        /// InitializeComponent must run first because it creates the graph that
        /// InitializePolarGraph configures and DefaultGraph points to.
        /// </summary>
        public TdEvmPolarResultControl(IEvmMeasurement parent, IEvmViewContainer display, TdEvmPolarView view)
        {
            InitializeComponent();

            m_parentMeas = parent;
            m_data = m_parentMeas.DataDictionary;
            m_parentDisplay = display;
            m_parentView = view;
            m_vecConstln = m_data.SafeGet<IEnumParameter>("VecAndConstln");
            m_fullVector = m_data.SafeGet<IBooleanParameter>("FullVector");
            m_xDelta = m_data.SafeGet<IDoubleParameter>("X Delta");
            m_iPolarVector = m_data.SafeGet<SAListParameter<double>>("I Polar Trace");
            m_qPolarVector = m_data.SafeGet<SAListParameter<double>>("Q Polar Trace");
            m_iFullPolarVector = m_data.SafeGet<SAListParameter<double>>("I Full Polar Vector");
            m_qFullPolarVector = m_data.SafeGet<SAListParameter<double>>("Q Full Polar Vector");
            m_scalarResult = m_data.SafeGet<SAListParameter<double>>("Scalar Results");
            m_timeSlot = m_data.SafeGet<IEnumParameter>("Analysis TimeSlot");
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

            // Registered handlers must be removed with the same parameter and delegate pair in
            // Dispose, or the parameters keep referring to this control after it is disposed.
            m_parentDisplay.EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
            m_screenAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Screen Annotation On");
            m_traceAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Trace Annotation On");
            m_graticuleOn = m_data.SafeGet<IBooleanParameter>("Cdp Graticule On");
            m_parentDisplay.EventConnectionManager.Add(m_screenAnnoOn, OnScreenAnnoUpdated);
            m_parentDisplay.EventConnectionManager.Add(m_traceAnnoOn, OnTraceAnnoUpdated);
            m_parentDisplay.EventConnectionManager.Add(m_graticuleOn, OnGraticuleUpdated);

            m_parentView.TraceUpdateEvent += OnResultsUpdated;

            InitializePolarGraph();

            // Set default graph for base class, so that it doesn't try to reference null object
            DefaultGraph = m_tdEvmPolarGraph;
        }

        /// <summary>
        /// Detaches the view event and the four parameter handlers registered in the constructor,
        /// then disposes designer components before the base class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_parentView.TraceUpdateEvent -= OnResultsUpdated;

                if (m_parentDisplay != null)
                {
                    m_parentDisplay.EventConnectionManager.Remove(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
                    m_parentDisplay.EventConnectionManager.Remove(m_screenAnnoOn, OnScreenAnnoUpdated);
                    m_parentDisplay.EventConnectionManager.Remove(m_traceAnnoOn, OnTraceAnnoUpdated);
                    m_parentDisplay.EventConnectionManager.Remove(m_graticuleOn, OnGraticuleUpdated);
                }

                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the graph, sets its designer defaults, docks it to fill the control and adds it
        /// to Controls. The two SetChildIndex calls leave _border at index 0, in front of the
        /// graph.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_tdEvmPolarGraph = new Agilent.SA.Graph.ConstellationGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_tdEvmPolarGraph
            // 
            this.m_tdEvmPolarGraph.AllowDrop = true;
            this.m_tdEvmPolarGraph.AnnIsLinesTopAuto = true;
            this.m_tdEvmPolarGraph.AnnotationOn = true;
            this.m_tdEvmPolarGraph.AnnXColor = global::Xsa.Presentation.BaseColor.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.m_tdEvmPolarGraph.AnnXNumberType = global::Xsa.Presentation.DrawEngineBase.NumberType.AutoRange;
            this.m_tdEvmPolarGraph.AnnXTitle = "";
            this.m_tdEvmPolarGraph.AnnXVisible = false;
            this.m_tdEvmPolarGraph.AnnXYIsForeColor = true;
            this.m_tdEvmPolarGraph.AnnYColor = global::Xsa.Presentation.BaseColor.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.m_tdEvmPolarGraph.AnnYNumberType = global::Xsa.Presentation.DrawEngineBase.NumberType.AutoRange;
            this.m_tdEvmPolarGraph.AnnYTitle = "";
            this.m_tdEvmPolarGraph.AnnYVisible = false;
            this.m_tdEvmPolarGraph.BackColor = global::Xsa.Presentation.BaseColor.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_tdEvmPolarGraph.BorderStyle = global::Xsa.Presentation.DrawEngineBase.BorderType.Flat;
            this.m_tdEvmPolarGraph.DataAsStrings = new string[] {
        ""};
            this.m_tdEvmPolarGraph.DataCount = 6;
            this.m_tdEvmPolarGraph.DataXUnit = "";
            this.m_tdEvmPolarGraph.DataYUnit = "";
            this.m_tdEvmPolarGraph.DebugMask = 0;
            this.m_tdEvmPolarGraph.DebugName = "";
            this.m_tdEvmPolarGraph.DirtyFlag = true;
            this.m_tdEvmPolarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tdEvmPolarGraph.DrawAltColor = Xsa.Presentation.BaseColor.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_tdEvmPolarGraph.DrawBarType = Xsa.Presentation.DrawEngineBase.BarDrawType.Histogram;
            this.m_tdEvmPolarGraph.DrawColor = global::Xsa.Presentation.BaseColor.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_tdEvmPolarGraph.DrawGraphType = global::Xsa.Presentation.DrawEngineBase.GraphDrawType.TDGraph;
            this.m_tdEvmPolarGraph.DrawLimit = global::Xsa.Presentation.DrawEngineBase.DrawLimitType.LimitByYValue;
            this.m_tdEvmPolarGraph.DrawLineWidth = 0F;
            this.m_tdEvmPolarGraph.DrawPointType = global::Xsa.Presentation.DrawEngineBase.PointDrawType.Points;
            this.m_tdEvmPolarGraph.DrawShapeSize = 180;
            this.m_tdEvmPolarGraph.DrawShapeType = Xsa.Presentation.DrawEngineBase.ShapeDrawType.Circle;
            this.m_tdEvmPolarGraph.DrawSymColor = Xsa.Presentation.BaseColor.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_tdEvmPolarGraph.DrawSymPilotShape = global::Xsa.Presentation.DrawEngineBase.StateType.Shape;
            this.m_tdEvmPolarGraph.DrawSymPilotSize = 15F;
            this.m_tdEvmPolarGraph.DrawSymStateShape = Xsa.Presentation.DrawEngineBase.StateType.Sized;
            this.m_tdEvmPolarGraph.DrawSymStateSize = 15F;
            this.m_tdEvmPolarGraph.DrawSymType = Xsa.Presentation.DrawEngineBase.SymbolDrawType.Cross;
            this.m_tdEvmPolarGraph.GraticuleOn = true;
            this.m_tdEvmPolarGraph.GridBackColor = Xsa.Presentation.BaseColor.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_tdEvmPolarGraph.GridBorderColor = global::Xsa.Presentation.BaseColor.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.m_tdEvmPolarGraph.GridBorderLineWidth = 2F;
            this.m_tdEvmPolarGraph.GridBorderStyle = global::Xsa.Presentation.DrawEngineBase.BorderType.Flat;
            this.m_tdEvmPolarGraph.GridColor = global::Xsa.Presentation.BaseColor.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.m_tdEvmPolarGraph.GridLineWidth = 1F;
            this.m_tdEvmPolarGraph.GridText = new string[] {
        ""};
            this.m_tdEvmPolarGraph.GridVisible = true;
            this.m_tdEvmPolarGraph.GridXLineType = global::Xsa.Presentation.DrawEngineBase.GridDrawType.Lines;
            this.m_tdEvmPolarGraph.GridXMaxDecades = 10D;
            this.m_tdEvmPolarGraph.GridXTicks = ((short)(2));
            this.m_tdEvmPolarGraph.GridYLineType = global::Xsa.Presentation.DrawEngineBase.GridDrawType.Lines;
            this.m_tdEvmPolarGraph.GridYTicks = ((short)(2));
            this.m_tdEvmPolarGraph.IsChanged = true;
            this.m_tdEvmPolarGraph.IsCustomerMarker = false;
            this.m_tdEvmPolarGraph.IsRefreshOnChanged = true;
            this.m_tdEvmPolarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_tdEvmPolarGraph.MkrColor = global::Xsa.Presentation.BaseColor.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_tdEvmPolarGraph.MkrIsOnDataPoint = true;
            this.m_tdEvmPolarGraph.MkrsCount = 0;
            this.m_tdEvmPolarGraph.MkrShape = global::Xsa.Presentation.DrawEngineBase.MkrShapeType.Cross;
            this.m_tdEvmPolarGraph.MkrsIsAnnotVisible = true;
            this.m_tdEvmPolarGraph.MkrsIsCustom = true;
            this.m_tdEvmPolarGraph.MkrsIsKeyEnable = true;
            this.m_tdEvmPolarGraph.MkrsIsMouseEnable = true;
            this.m_tdEvmPolarGraph.MkrsLineWidth = 0F;
            this.m_tdEvmPolarGraph.MkrVisible = false;
            this.m_tdEvmPolarGraph.Name = "TdEvmPolarGraph";
            this.m_tdEvmPolarGraph.NumHDisplayLines = 2;
            this.m_tdEvmPolarGraph.SclXCoordinate = global::Xsa.Presentation.DrawEngineBase.XCoordType.RealData;
            this.m_tdEvmPolarGraph.SclXDataMax = 255.75D;
            this.m_tdEvmPolarGraph.SclXDataMin = 0D;
            this.m_tdEvmPolarGraph.SclXStyle = global::Xsa.Presentation.DrawEngineBase.XAxisType.Linear;
            this.m_tdEvmPolarGraph.SclYCoordinate = global::Xsa.Presentation.DrawEngineBase.YCoordType.Proportional;
            this.m_tdEvmPolarGraph.SclYMax = 1.5D;
            this.m_tdEvmPolarGraph.SclYMin = -1.5D;
            this.m_tdEvmPolarGraph.SclYStyle = global::Xsa.Presentation.DrawEngineBase.YAxisType.Linear;
            this.m_tdEvmPolarGraph.SelectedMarker = 1;
            this.m_tdEvmPolarGraph.SelectedTrace = 1;
            this.m_tdEvmPolarGraph.Size = new System.Drawing.Size(840, 616);
            this.m_tdEvmPolarGraph.TabIndex = 1;
            this.m_tdEvmPolarGraph.Text = "";
            this.m_tdEvmPolarGraph.Title = "";
            this.m_tdEvmPolarGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_tdEvmPolarGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_tdEvmPolarGraph.YCenter = null;
            // 
            // TdEvmPolarResultControl
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.Controls.Add(this.m_tdEvmPolarGraph);
            this.Name = "TdEvmPolarResultControl";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_tdEvmPolarGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Trace 0 carries the main I/Q polar data and trace 1 the full polar vector; DoPolarUpdate
        /// relies on this ordering.
        /// </summary>
        void InitializePolarGraph()
        {
            m_tdEvmPolarGraph.Traces[0].Label.Name = "I/Q Polar";
            m_tdEvmPolarGraph.Traces[1].Label.Name = "Full I/Q Polar";
            m_tdEvmPolarGraph.SetUpXRange(0, 65535);
            m_tdEvmPolarGraph.SetUpYRange(-1.5, 1.5);
            m_tdEvmPolarGraph.CData.PointsPerSymbol = 1;
            m_tdEvmPolarGraph.CData.XPointsPerSymbol = 1;
            m_tdEvmPolarGraph.CDraw.SymType = SymbolDrawType.Pixel;
            m_tdEvmPolarGraph.CDraw.SymColor = Color.Blue;
            m_tdEvmPolarGraph.CDraw.ShapeSize = 1;
            m_tdEvmPolarGraph.CDraw.SymStateShape = StateType.Sized;
            m_tdEvmPolarGraph.Graticule.ShowScalePDiv = true;
            m_tdEvmPolarGraph.GraticuleOn = true;
        }

        #endregion

        #region Event Handling
        /// <summary>
        /// Public entry point for the view's TraceUpdateEvent; it only queues the parameterless
        /// overload, which does the copying and drawing.
        /// </summary>
        public void OnResultsUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                this, 
                new MethodInvoker(() => OnResultsUpdated()));
        }
        /// <summary>
        /// Marker visibility follows the flag value, and Invalidate(false) repaints the graph
        /// without invalidating its child controls.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                m_tdEvmPolarGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_tdEvmPolarGraph.Invalidate(false);
            }));
        }
        /// <summary>
        /// One flag drives both the graph annotation and the title text.
        /// </summary>
        public void OnScreenAnnoUpdated(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                m_tdEvmPolarGraph.AnnotationOn = m_screenAnnoOn.Value;
                m_tdEvmPolarGraph.GraphTitleText.Visible = m_screenAnnoOn.Value;
            }));
        }
        /// <summary>
        /// Applies the same label visibility to every trace, so both polar traces show or hide
        /// their labels together.
        /// </summary>
        public void OnTraceAnnoUpdated(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                for (int i = 0; i < m_tdEvmPolarGraph.Traces.Count; i++)
                    m_tdEvmPolarGraph.Traces[i].Label.Visible = m_traceAnnoOn.Value;
            }));
        }
        public void OnGraticuleUpdated(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                m_tdEvmPolarGraph.GraticuleOn = m_graticuleOn.Value;
            }));
        }

        #endregion

        #region Helper functions
        /// <summary>
        /// Reuses the target array when its length matches the list. For example, after a 512-point
        /// update, another 512-point list overwrites in place, while a 256-point list allocates a
        /// new array. An empty list yields a zero-length array, and DoPolarUpdate then turns the
        /// matching trace off. Values are narrowed from double to float.
        /// </summary>
        void CopyListToSpannedArray(SAListParameter<double> list, ref SpannedArray<float> array)
        {
            int count = list.Value.Length;
            if (array == null || array.Length != count)
                array = new SpannedArray<float>((int) count);

            for (int i = 0; i < count; i++)
                array[i] = (float) (double) list.Value[i];
        }

        /// <summary>
        /// All four copies finish before the result set is built, so the set refers to the arrays
        /// as filled for this update.
        /// </summary>
        void OnResultsUpdated()
        {
            CopyListToSpannedArray(m_iPolarVector, ref m_iPolarVectorArray);
            CopyListToSpannedArray(m_qPolarVector, ref m_qPolarVectorArray);
            CopyListToSpannedArray(m_iFullPolarVector, ref m_iFullPolarVectorArray);
            CopyListToSpannedArray(m_qFullPolarVector, ref m_qFullPolarVectorArray);
            DoPolarUpdate(new PolarResultSet(m_iPolarVectorArray, m_qPolarVectorArray, m_iFullPolarVectorArray, m_qFullPolarVectorArray,
                m_fullVector.Value, (VecConstlnEnum) m_vecConstln.Value));
        }

        /// <summary>
        /// Mirror of CopyListToSpannedArray: keeps the destination array when its length matches
        /// the source and widens each float to double.
        /// </summary>
        void ConvertSpannedArrayToDoubleArray(SpannedArray<float> srcArray, ref double[] destArray)
        {
            var count = srcArray.Length;
            if (destArray == null || destArray.Length != count)
                destArray = new double[count];

            for (int i = 0; i < count; i++)
                destArray[i] = srcArray[i];
        }

        /// <summary>
        /// Groups the four trace arrays with the full-vector and drawing-style settings read at
        /// update time. The arrays are held by reference, so their contents are the same buffers
        /// the next update overwrites.
        /// </summary>
        public struct PolarResultSet
        {
            public readonly SpannedArray<float> IPolarVector;
            public readonly SpannedArray<float> QPolarVector;

            public readonly SpannedArray<float> IFullPolarVector;
            public readonly SpannedArray<float> QFullPolarVector;

            public readonly bool FullVector;
            public readonly VecConstlnEnum VecConstln;
            

            public PolarResultSet(SpannedArray<float> iVec, SpannedArray<float> qVec, SpannedArray<float> iFullVec, 
                SpannedArray<float> qFullVec, bool fullVector, VecConstlnEnum vecConstln)
            {
                IPolarVector = iVec;
                QPolarVector = qVec;
                IFullPolarVector = iFullVec;
                QFullPolarVector = qFullVec;

                FullVector = fullVector;
                VecConstln = vecConstln;
            }
        }

        void DoPolarUpdate(PolarResultSet resultSet)
        {
            m_tdEvmPolarGraph.DirtyFlag = true;

            DetermineLineAndDot(m_tdEvmPolarGraph, resultSet.VecConstln);  // VECTOR or CONSTELLATION decide to draw dot OR line in xy graph.

            var pTrace = m_tdEvmPolarGraph.Traces[0];
            pTrace.NumValidPoints = resultSet.IPolarVector.Length;
            if (pTrace.NumValidPoints > 0)
            {
                pTrace.UpdateComplexTrace(0, m_xDelta.Value, resultSet.IPolarVector, resultSet.QPolarVector, resultSet.IPolarVector.Length);
                pTrace.On = true;
            }
            else
                pTrace.On = false;

            var qTrace = m_tdEvmPolarGraph.Traces[1];
            // The full vector is shown only when FullVector is set and it has points. In every
            // other case, trace 1 is turned off so stale data from an earlier update does not stay
            // visible.
            if (qTrace != null && resultSet.FullVector)
            {
                qTrace.NumValidPoints = resultSet.IFullPolarVector.Length;
                if (qTrace.NumValidPoints > 0)
                {
                    qTrace.On = true;
                    qTrace.NormalColor = Color.Gray;
                    qTrace.ViewColor = Color.Gray;
                    qTrace.UpdateComplexTrace(0, m_xDelta.Value, resultSet.IFullPolarVector, resultSet.QFullPolarVector, resultSet.IFullPolarVector.Length);
                }
                else
                    qTrace.On = false;
            }
            else
                m_tdEvmPolarGraph.Traces[1].On = false;

            var plist = m_scalarResult.Value;
            
            int actNumActiveChannel;
            // The scalar list is trusted only when it has exactly LISTEND entries. Otherwise, or
            // when the channel count is negative infinity, int.MinValue serves as a sentinel that
            // prints as "---". A stored 3.0 gives "Act Channels: 3     Slot# " followed by the
            // time slot's text.
            if (plist != null && plist.Length == (int) ScalarResultListEnum.LISTEND)
            {
                if ((double) plist[(int) ScalarResultListEnum.NumActiveChannel] == double.NegativeInfinity)
                    actNumActiveChannel = int.MinValue;
                else
                    actNumActiveChannel = (int) (double) plist[(int) ScalarResultListEnum.NumActiveChannel];
            }
            else
                actNumActiveChannel = int.MinValue;

            m_tdEvmPolarGraph.TextUnderGraph.Visible = true;
            m_tdEvmPolarGraph.TextUnderGraph.UseExternalFormat = true;
            string underGraphFormatString;
            if (actNumActiveChannel == int.MinValue)
                underGraphFormatString = "Act Channels: " + "---" + "     Slot# " + m_timeSlot.ToString();
            else
                underGraphFormatString = "Act Channels: " + actNumActiveChannel + "     Slot# " + m_timeSlot;

            // The viewport refresh runs only when the text beneath the graph actually changed; the
            // graph refresh below runs on every update to draw the new trace data.
            if (!m_tdEvmPolarGraph.TextUnderGraph.FormatedString.Equals(underGraphFormatString))
            {
                m_tdEvmPolarGraph.TextUnderGraph.FormatedString = underGraphFormatString;
                m_tdEvmPolarGraph.Refresh(RefreshType.ViewportChanged);
            }

            m_tdEvmPolarGraph.Refresh(RefreshType.GraphChanged);
        }

        /// <summary>
        /// Maps the drawing style to line and symbol switches: Vector enables both, Line only
        /// lines, and Dot only symbols. Any other value leaves the graph's current settings
        /// unchanged.
        /// </summary>
        public static void DetermineLineAndDot(ConstellationGraph graph, VecConstlnEnum vecConstln)
        {
            switch (vecConstln)
            {
                case VecConstlnEnum.Vector:
                    graph.IsLineOn = true;
                    graph.IsSymbolOn = true;
                    break;
                case VecConstlnEnum.Line:
                    graph.IsLineOn = true;
                    graph.IsSymbolOn = false;
                    break;
                case VecConstlnEnum.Dot:
                    graph.IsLineOn = false;
                    graph.IsSymbolOn = true;
                    break;
            }
        }

        #endregion

        #region IDisplayPrepare, IDisplayRelease
        /// <summary>
        /// Nothing to prepare, because CopyListToSpannedArray allocates the buffers on the next
        /// results update.
        /// </summary>
        public void PrepareResources()
        {
        }

        /// <summary>
        /// Drops the cached float buffers and releases trace resources; a later OnResultsUpdated
        /// rebuilds the buffers from the list parameters.
        /// </summary>
        public void ReleaseResources()
        {
            m_iPolarVectorArray = null;
            m_qPolarVectorArray = null;
            m_iFullPolarVectorArray = null;
            m_qFullPolarVectorArray = null;

            m_tdEvmPolarGraph.Traces.ReleaseResources();
        }

        #endregion

        private delegate void TraceUpdateDel(object sender, System.EventArgs e);
    }
}
