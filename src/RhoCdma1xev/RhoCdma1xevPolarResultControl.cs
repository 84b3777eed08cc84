/*
 * Shows the measured I/Q polar display (vectors, constellation points or both) on a
 * ConstellationGraph inside a result control. The constructor looks up display settings and result
 * lists by name from the data dictionary. OnResultsUpdated copies the four I/Q lists into float
 * arrays, works out a window offset and length from the chip settings, and hands everything to
 * DoPolarUpdate in a PolarResultSet. DoPolarUpdate then sets up trace 0 for the window, trace 1
 * for the full vector and the note under the graph. The dirty-marker flag is watched between
 * InitializeEvents and UnInitializeEvents, and it is applied again on Activate.
 */
using Xsa.Common;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    using Agilent.Common.MemoryManager;
    using Agilent.SA.Graph;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.Application.Controls;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Utils;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using Keysight.NativeMemory.Arrays;
    using System.Windows.Forms;
    using Agilent.SA.Instrument.Shared.Utils;


    [DesignerCategory("")]
    public class RhoCdma1xevPolarResultControl : ResultControl
    {
        /// <summary>
        /// Read-only bundle of one update's I/Q arrays, window and display switches, built by
        /// OnResultsUpdated and consumed by DoPolarUpdate; it holds the array references as given.
        /// </summary>
        public struct PolarResultSet
        {
            public readonly SpannedArray<float> IPolarVector;
            public readonly SpannedArray<float> QPolarVector;
            public readonly SpannedArray<float> IFullPolarVector;
            public readonly SpannedArray<float> QFullPolarVector;
            public readonly int Offset;
            public readonly int Length;
            public readonly bool Interpolated;
            public readonly bool FullVector;
            public readonly bool Rotated;

            public readonly VecConstlnEnum VecConstln;


            public PolarResultSet(SpannedArray<float> iTrace, SpannedArray<float> qTrace,
                SpannedArray<float> iFullTrace, SpannedArray<float> qFullTrace,
                int offset, int length, bool interpolated, bool fullVector,
                bool rotated, VecConstlnEnum vecConstln)
            {
                IPolarVector = iTrace;
                QPolarVector = qTrace;
                IFullPolarVector = iFullTrace;
                QFullPolarVector = qFullTrace;
                Offset = offset;
                Length = length;
                Interpolated = interpolated;
                FullVector = fullVector;
                Rotated = rotated;
                VecConstln = vecConstln;
            }
        }

        #region Private Data
        private IOnOffParameter m_Interpolation;
        private IOnOffParameter m_FortyFiveDegRot;
        private IOnOffParameter m_FullVector;
        private IEnumParameter m_VecConstln;
        private IIntParameter m_IqChips;
        private IIntParameter m_ChipOffset;
        private IIntParameter m_PointsPerChip;
        private IDoubleParameter m_XDelta;
        private IBooleanParameter m_EVMResultIQOffset;
        private IListParameter m_IPolarVector;
        private IListParameter m_QPolarVector;
        private IListParameter m_IFullPolarVector;
        private IListParameter m_QFullPolarVector;
        private IBooleanParameter m_dirtyMarkerFlag;
        /// <summary>
        /// Buffers passed by ref to Copy on each results update; ReleaseResources sets them to null
        /// and the next update fills them again.
        /// </summary>
        private SpannedArray<float> m_IPolarVectorArray;
        private SpannedArray<float> m_QPolarVectorArray;
        private SpannedArray<float> m_IFullPolarVectorArray;
        private SpannedArray<float> m_QFullPolarVectorArray;
        private ConstellationGraph m_RhoCdma1xevPolarGraph;
        private IDataDictionary _data;
        #endregion

        public event EventHandler TraceRefreshed;

        /// <summary>
        /// Constructor for Polar result
        /// </summary>
        /// <param name="data">IDataDictionary - Dictionary for all parameters</param>
        public RhoCdma1xevPolarResultControl(IDataDictionary data)
            : base(data)
        {
            _data = data;
            InitializeComponent();
            this.m_RhoCdma1xevPolarGraph.Text = "I/Q Measured Polar Graph";
            this.m_RhoCdma1xevPolarGraph.Title = "I/Q Measured Polar Graph";
            this.m_RhoCdma1xevPolarGraph.Name = "I/Q Measured Polar Graph";
            // Keys must match the dictionary entries exactly, so the leading and trailing spaces
            // in the vector keys below must be kept.
            m_Interpolation = _data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Interpolation");
            m_VecConstln = _data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_IQ Polar Vec Constln");
            m_FortyFiveDegRot = _data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Rot 45 degree");
            m_FullVector = _data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Full Vector");
            m_IqChips = _data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_IQ Chips");
            m_ChipOffset = _data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_Chip Offset");
            m_XDelta = _data.SafeGet<IDoubleParameter>("X Delta");
            m_PointsPerChip = _data.SafeGet<IIntParameter>("Points per Chip");
            m_EVMResultIQOffset = _data.SafeGet<IBooleanParameter>("RhoCdma1xev_Meas_EVM Result I/Q Offset");
            m_IPolarVector = _data.SafeGet<IListParameter>(" IPolarVector ");
            m_QPolarVector = _data.SafeGet<IListParameter>(" QPolarVector ");
            m_IFullPolarVector = _data.SafeGet<IListParameter>(" I Full Polar Vector ");
            m_QFullPolarVector = _data.SafeGet<IListParameter>(" Q Full Polar Vector ");
            m_dirtyMarkerFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");
            
            // Runs after InitializeComponent because it configures the graph created there.
            InitializePolarGraph();
            // Sets the polar graph as DefaultGraph, the graph the base ResultControl treats as its
            // default.
            DefaultGraph = m_RhoCdma1xevPolarGraph;
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            // The handler is registered against m_dirtyMarkerFlag so UnInitializeEvents can remove
            // it by the same parameter.
            EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
        }

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            EventConnectionManager.Remove(m_dirtyMarkerFlag);
        }



        protected override void Activate()
        {
            base.Activate();
            // Applies the current flag value straight away on activation instead of waiting for
            // the next change event.
            OnDirtyMarkerFlag_ValueChanged(null, EventArgs.Empty);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_RhoCdma1xevPolarGraph = new Agilent.SA.Graph.ConstellationGraph();
            base.SuspendLayout();
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            this.m_RhoCdma1xevPolarGraph.AllowDrop = true;
            this.m_RhoCdma1xevPolarGraph.AnnIsLinesTopAuto = true;
            this.m_RhoCdma1xevPolarGraph.AnnotationOn = true;
            this.m_RhoCdma1xevPolarGraph.AnnXColor = System.Drawing.Color.White;
            this.m_RhoCdma1xevPolarGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.None;
            this.m_RhoCdma1xevPolarGraph.AnnXTitle = "";
            this.m_RhoCdma1xevPolarGraph.AnnXVisible = false;
            this.m_RhoCdma1xevPolarGraph.AnnXYIsForeColor = true;
            this.m_RhoCdma1xevPolarGraph.AnnYColor = System.Drawing.Color.White;
            this.m_RhoCdma1xevPolarGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.None;
            this.m_RhoCdma1xevPolarGraph.AnnYTitle = "";
            this.m_RhoCdma1xevPolarGraph.AnnYVisible = false;
            this.m_RhoCdma1xevPolarGraph.BackColor = System.Drawing.Color.Black;
            this.m_RhoCdma1xevPolarGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_RhoCdma1xevPolarGraph.DataAsStrings = new string[] {""};
            this.m_RhoCdma1xevPolarGraph.DataCount = 6;
            this.m_RhoCdma1xevPolarGraph.DataXUnit = "";
            this.m_RhoCdma1xevPolarGraph.DataYUnit = "";
            this.m_RhoCdma1xevPolarGraph.DebugMask = 0;
            this.m_RhoCdma1xevPolarGraph.DebugName = "";
            this.m_RhoCdma1xevPolarGraph.DirtyFlag = true;
            this.m_RhoCdma1xevPolarGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_RhoCdma1xevPolarGraph.DirtyMarkerXAdjust = 10;
            this.m_RhoCdma1xevPolarGraph.DirtyMarkerYAdjust = 0;
            this.m_RhoCdma1xevPolarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RhoCdma1xevPolarGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_RhoCdma1xevPolarGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.FromOrigin;
            this.m_RhoCdma1xevPolarGraph.DrawColor = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (255)))), ((int) (((byte) (0)))));
            this.m_RhoCdma1xevPolarGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Scatter;
            this.m_RhoCdma1xevPolarGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_RhoCdma1xevPolarGraph.DrawLineWidth = 0F;
            this.m_RhoCdma1xevPolarGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Solid;
            this.m_RhoCdma1xevPolarGraph.DrawShapeSize = 180;
            this.m_RhoCdma1xevPolarGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Box;
            this.m_RhoCdma1xevPolarGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_RhoCdma1xevPolarGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.O;
            this.m_RhoCdma1xevPolarGraph.DrawSymPilotSize = 15F;
            this.m_RhoCdma1xevPolarGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.X;
            this.m_RhoCdma1xevPolarGraph.DrawSymStateSize = 15F;
            this.m_RhoCdma1xevPolarGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.All;
            this.m_RhoCdma1xevPolarGraph.GraticuleOn = true;
            this.m_RhoCdma1xevPolarGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_RhoCdma1xevPolarGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_RhoCdma1xevPolarGraph.GridBorderLineWidth = 2F;
            this.m_RhoCdma1xevPolarGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_RhoCdma1xevPolarGraph.GridColor = System.Drawing.Color.Gray;
            this.m_RhoCdma1xevPolarGraph.GridLineWidth = 1F;
            this.m_RhoCdma1xevPolarGraph.GridText = new string[] {""};
            this.m_RhoCdma1xevPolarGraph.GridVisible = true;
            this.m_RhoCdma1xevPolarGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dot;
            this.m_RhoCdma1xevPolarGraph.GridXMaxDecades = 10D;
            this.m_RhoCdma1xevPolarGraph.GridXTicks = ((short) (2));
            this.m_RhoCdma1xevPolarGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dot;
            this.m_RhoCdma1xevPolarGraph.GridYTicks = ((short) (2));
            this.m_RhoCdma1xevPolarGraph.IsChanged = false;
            this.m_RhoCdma1xevPolarGraph.IsCustomerMarker = false;
            this.m_RhoCdma1xevPolarGraph.IsKeyTranslateEnable = false;
            this.m_RhoCdma1xevPolarGraph.IsLineOn = true;
            this.m_RhoCdma1xevPolarGraph.IsRefreshOnChanged = true;
            this.m_RhoCdma1xevPolarGraph.IsSymbolOn = false;
            this.m_RhoCdma1xevPolarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_RhoCdma1xevPolarGraph.MkrColor = System.Drawing.Color.Red;
            this.m_RhoCdma1xevPolarGraph.MkrIsOnDataPoint = true;
            this.m_RhoCdma1xevPolarGraph.MkrsCount = 0;
            this.m_RhoCdma1xevPolarGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Crosshair;
            this.m_RhoCdma1xevPolarGraph.MkrsIsAnnotVisible = true;
            this.m_RhoCdma1xevPolarGraph.MkrsIsCustom = true;
            this.m_RhoCdma1xevPolarGraph.MkrsIsKeyEnable = true;
            this.m_RhoCdma1xevPolarGraph.MkrsIsMouseEnable = true;
            this.m_RhoCdma1xevPolarGraph.MkrsLineWidth = 0F;
            this.m_RhoCdma1xevPolarGraph.MkrVisible = false;
            this.m_RhoCdma1xevPolarGraph.Name = "m_RhoCdma1xevPolarGraph";
            this.m_RhoCdma1xevPolarGraph.NumHDisplayLines = 2;
            this.m_RhoCdma1xevPolarGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Auto;
            this.m_RhoCdma1xevPolarGraph.SclXDataMax = 255.75D;
            this.m_RhoCdma1xevPolarGraph.SclXDataMin = 0D;
            this.m_RhoCdma1xevPolarGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Firm;
            this.m_RhoCdma1xevPolarGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Rectangular;
            this.m_RhoCdma1xevPolarGraph.SclYMax = 1.5D;
            this.m_RhoCdma1xevPolarGraph.SclYMin = -1.5D;
            this.m_RhoCdma1xevPolarGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Firm;
            this.m_RhoCdma1xevPolarGraph.SelectedMarker = 1;
            this.m_RhoCdma1xevPolarGraph.SelectedTrace = 1;
            this.m_RhoCdma1xevPolarGraph.Size = new System.Drawing.Size(840, 616);
            this.m_RhoCdma1xevPolarGraph.TabIndex = 1;
            this.m_RhoCdma1xevPolarGraph.Title = "";
            this.m_RhoCdma1xevPolarGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_RhoCdma1xevPolarGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_RhoCdma1xevPolarGraph.YCenter = null;
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_RhoCdma1xevPolarGraph);
            this.Name = "RhoCdma1xevPolarResultControl";
            this.ResultName = "m_RhoCdma1xevPolarResultControl";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_RhoCdma1xevPolarGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            base.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Sets the X range to 0..65535 and the Y range to ±1.5, one point per symbol, no symbols
        /// and the scale-per-division readout; DoPolarUpdate changes the points per symbol and the
        /// symbol and line switches on each update.
        /// </summary>
        private void InitializePolarGraph()
        {
            m_RhoCdma1xevPolarGraph.SetUpXRange(0, 65535);
            m_RhoCdma1xevPolarGraph.SetUpYRange(-1.5, 1.5);
            m_RhoCdma1xevPolarGraph.CData.PointsPerSymbol = 1;
            m_RhoCdma1xevPolarGraph.CData.XPointsPerSymbol = 1;
            m_RhoCdma1xevPolarGraph.CDraw.SymType = SymbolDrawType.None;
            m_RhoCdma1xevPolarGraph.CDraw.SymColor = System.Drawing.Color.Blue;
            m_RhoCdma1xevPolarGraph.CDraw.ShapeSize = 1;
            m_RhoCdma1xevPolarGraph.CDraw.SymStateShape = StateType.X;
            m_RhoCdma1xevPolarGraph.Graticule.ShowScalePDiv = true;
            m_RhoCdma1xevPolarGraph.GraticuleOn = true;
        }

        public void OnResultsUpdated(object sender, EventArgs e)
        {
            OnResultsUpdated();
        }

        public void OnResultsUpdated()
        {

            // Copies the current result lists into the reusable buffers so that the set of values
            // being drawn stays fixed during this update.
            m_IPolarVector.Value.Copy(ref m_IPolarVectorArray);
            m_QPolarVector.Value.Copy(ref m_QPolarVectorArray);
            m_IFullPolarVector.Value.Copy(ref m_IFullPolarVectorArray);
            m_QFullPolarVector.Value.Copy(ref m_QFullPolarVectorArray);

            int offset;
            int length;
            if (IsInterpolated())
            {
                // With interpolation on, a chip spans PointsPerChip samples, and the first chip's
                // extra samples are taken off. Example: ChipOffset 10, PointsPerChip 4 gives 40 -
                // 3 = 37, and IqChips 100 gives 400 - 3 = 397.
                offset = (m_ChipOffset.Value * m_PointsPerChip.Value) - (m_PointsPerChip.Value - 1);
                length = (m_IqChips.Value * m_PointsPerChip.Value) - (m_PointsPerChip.Value - 1);
            }
            else
            {
                offset = m_ChipOffset.Value;
                length = m_IqChips.Value;
            }

            // With ChipOffset 0 and interpolation on, the offset comes to 0 - 3 = -3, so it is
            // clamped to 0.
            if (offset < 0)
            {
                offset = 0;
            }
            // IqChips of 0 with PointsPerChip 4 gives -3, so it is clamped to 1 to keep at least
            // one point.
            if (length < 1)
            {
                length = 1;
            }

            // The On/Off parameters become bools here, and the enum parameter value is cast to
            // VecConstlnEnum.
            DoPolarUpdate(new PolarResultSet(
                    m_IPolarVectorArray, m_QPolarVectorArray,
                    m_IFullPolarVectorArray, m_QFullPolarVectorArray,
                    offset, length,
                    m_Interpolation.Value == OnOffValue.On,
                    m_FullVector.Value == OnOffValue.On,
                    m_FortyFiveDegRot.Value == OnOffValue.On,
                    (VecConstlnEnum) m_VecConstln.Value));
        }

        /// <summary>
        /// Updates the polar results from the given result set.
        /// </summary>
        /// <param name="resultSet">Vectors and display settings for the polar display</param>
        void DoPolarUpdate( PolarResultSet resultSet)
        {
            // Reads the interpolation parameter again rather than resultSet.Interpolated. With it
            // on, the graph groups PointsPerChip samples per symbol; with it off, each sample is
            // one symbol.
            bool interpolated = IsInterpolated();
            m_RhoCdma1xevPolarGraph.CData.PointsPerSymbol =
                (short)(interpolated ? m_PointsPerChip.Value : 1);
            m_RhoCdma1xevPolarGraph.CData.XPointsPerSymbol =
                (short)(interpolated ? m_PointsPerChip.Value : 1);

            // Marks the graph dirty so the refreshes at the end redraw it.
            m_RhoCdma1xevPolarGraph.DirtyFlag = true;

            // Switches lines and symbols on or off to match the Vector, Constellation or Both
            // setting.
            DetermineLineAndDot(m_RhoCdma1xevPolarGraph, resultSet.VecConstln);
            //
            // Trace 0
            //
            m_RhoCdma1xevPolarGraph.Traces[0].NumValidPoints = resultSet.Length;

            // Update the trace only when the vectors hold the requested length.
            if (resultSet.Length <= resultSet.IPolarVector.Length && resultSet.IPolarVector.Length == resultSet.QPolarVector.Length)
            {
                // Passes 0.0 and X Delta as the X values and resultSet.Length as the point count,
                // so only the first Length samples of each vector are drawn.
                m_RhoCdma1xevPolarGraph.Traces[0].UpdateComplexTrace(
                    0.0, m_XDelta.Value, resultSet.IPolarVector, resultSet.QPolarVector, resultSet.Length);
                m_RhoCdma1xevPolarGraph.Traces[0].On = true;
            }
            else
            {
                m_RhoCdma1xevPolarGraph.Traces[0].On = false;
            }

            //
            // Trace 1
            //
            BasicTrace trace = m_RhoCdma1xevPolarGraph.Traces[1];
            // Trace 1 shows the whole vector in gray behind trace 0, and only when Full Vector is
            // on and the graph has a second trace.
            if (trace != null && resultSet.FullVector)
            {
                trace.NumValidPoints = resultSet.IFullPolarVector.Length;
                trace.On = true;
                trace.NormalColor = Color.Gray;
                trace.ViewColor = Color.Gray;
                // An empty or mismatched full vector leaves the trace on with its earlier data and
                // does not update it.
                if (resultSet.IFullPolarVector.Length == resultSet.QFullPolarVector.Length &&
                    resultSet.IFullPolarVector.Length > 0)
                {
                    trace.UpdateComplexTrace(0.0, m_XDelta.Value,
                        resultSet.IFullPolarVector,
                        resultSet.QFullPolarVector,
                        resultSet.IFullPolarVector.Length);
                }
            }
            else
            {
                // Indexes Traces[1] again, so this branch also runs when the trace is null.
                m_RhoCdma1xevPolarGraph.Traces[1].On = false;
            }

            //
            // Bottom text
            //
            m_RhoCdma1xevPolarGraph.TextUnderGraph.Visible = !m_EVMResultIQOffset.Value;
            m_RhoCdma1xevPolarGraph.TextUnderGraph.UseExternalFormat = true;
            m_RhoCdma1xevPolarGraph.TextUnderGraph.FormatedString = "EVM excludes I/Q offset";
            // A forced refresh followed by a changed-data refresh, in the same order that
            // OnRefresh uses.
            m_RhoCdma1xevPolarGraph.Refresh(RefreshType.Force);
            m_RhoCdma1xevPolarGraph.Refresh(RefreshType.ChangedData);
        }

        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            // Queues the marker change through SafeBeginInvoke instead of changing the graph
            // directly inside the handler; Activate calls this with a null sender.
            this.SafeBeginInvoke(delegate()
            {
                m_RhoCdma1xevPolarGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                // Invalidate(false) repaints the graph but not its child controls.
                m_RhoCdma1xevPolarGraph.Invalidate(false);
            });
        }
        private bool IsInterpolated()
        {
            bool interpolated = (m_Interpolation.Value == OnOffValue.On);
            return interpolated;
        }

        /// <summary>
        /// Static, so other polar graphs can share it. Any value other than the three cases below
        /// leaves the graph's current line and symbol settings as they are.
        /// </summary>
        public static void DetermineLineAndDot(ConstellationGraph graph, VecConstlnEnum vecConstln)
        {
            switch (vecConstln)
            {
                case VecConstlnEnum.Both:
                    graph.IsLineOn = true;
                    graph.IsSymbolOn = true;
                    break;
                case VecConstlnEnum.Vector:
                    graph.IsLineOn = true;
                    graph.IsSymbolOn = false;
                    break;
                case VecConstlnEnum.Constellation:
                    graph.IsLineOn = false;
                    graph.IsSymbolOn = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Refresh the result view
        /// </summary>
        public void OnRefresh()
        {
            // Same two-step refresh as at the end of DoPolarUpdate, followed by TraceRefreshed for
            // any listeners.
            m_RhoCdma1xevPolarGraph.Refresh(RefreshType.Force);
            m_RhoCdma1xevPolarGraph.Refresh(RefreshType.ChangedData);

            // The null check skips raising the event when nothing has subscribed.
            if (TraceRefreshed != null)
            {
                TraceRefreshed(this, EventArgs.Empty);
            }
        }

        public void PrepareResources()
        {
        }

        /// <summary>
        /// Releases memory allocated by graphs.
        /// </summary>
        public void ReleaseResources()
        {
            // Dropping the buffer references here is safe for the next update, because
            // OnResultsUpdated passes these fields by ref to Copy again before they are read.
            m_IPolarVectorArray = null;
            m_QPolarVectorArray = null;
            m_IFullPolarVectorArray = null;
            m_QFullPolarVectorArray = null;

            // Also frees the memory held by the graph's traces; the next DoPolarUpdate loads them
            // again through UpdateComplexTrace.
            m_RhoCdma1xevPolarGraph.Traces.ReleaseResources();
        }

    }
}
