using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.Common.MemoryManager;
using Agilent.SA.Instrument.Shared;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    [DesignerCategory("")]
    public partial class IqMeasuredPolarResultControl : ResultControl
    {
        private const int mc_initialTraceLength = 8192;
        /// <summary>
        /// Count of valid points in the buffers; DrawResults uses it as both the segment count and
        /// the valid point count.
        /// </summary>
        private int m_traceLength;
        private SpannedArray<float> m_iTrace;
        private SpannedArray<float> m_qTrace;
        private float[] m_iqRefTrace;
        /// <summary>
        /// Set false at the start of each I/Q update and true only when the data passes every
        /// check; DrawResults uses it to switch trace 0 on or off.
        /// </summary>
        private bool m_IqTraceDisplay;
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_Data;
        private WimaxOfdmaModAnalysisViewContainer m_ParentDisplay;
        private IResultsView m_ParentView;
        private ConstellationGraph m_PolarGraph;
        private int[] m_DataBurstV;
        /// <summary>
        /// One colour index per entry of the slot vector, so one per plotted point.
        /// </summary>
        private Int16[] m_SymbolColorData;
        /// <summary>
        /// Held in a field so that the same delegate instance is both added in ControlActivate and
        /// removed in ControlInactivate.
        /// </summary>
        private EventHandler m_dirtyMarkerHandler;

        public IqMeasuredPolarResultControl(IMeasurement parent, WimaxOfdmaModAnalysisViewContainer display, IResultsView view)
        {
            InitializeComponent();
            this.m_ParentMeas = parent;
            this.m_Data = m_ParentMeas.DataDictionary;
            this.m_ParentDisplay = display;
            this.m_ParentView = view;
            m_traceLength = 0;
            m_IqTraceDisplay = false;

            m_iTrace = new SpannedArray<float>(mc_initialTraceLength);
            m_qTrace = new SpannedArray<float>(mc_initialTraceLength);

            InitializePolarGraph();
            DefaultGraph = m_PolarGraph;
            
            m_dirtyMarkerHandler = dirtyMarker_ValueChanged;
        }

        #region Dispose Resources

        public void ReleaseResources()
        {
            // Empty buffers are enough here, because the next I/Q update sees a length below the
            // trace length and reallocates them.
            m_iTrace = new SpannedArray<float>(0);
            m_qTrace = new SpannedArray<float>(0);
            m_iqRefTrace = new float[0];
            m_PolarGraph.Traces.ReleaseResources();
        }

        #endregion

        private void InitializePolarGraph()
        {
            m_PolarGraph.SetUpXRange(0, (256 * 256) - 1);
            m_PolarGraph.SetUpYRange(-1.5, 1.5);
            m_PolarGraph.CData.PointsPerSymbol = 1;
            m_PolarGraph.CData.XPointsPerSymbol = 1;
            m_PolarGraph.CDraw.SymType = SymbolDrawType.Triangle;
            m_PolarGraph.CDraw.SymColor = System.Drawing.Color.Blue;
            m_PolarGraph.CDraw.ShapeSize = 1;
            m_PolarGraph.CDraw.SymStateShape = StateType.Zero;
            m_PolarGraph.Graticule.ShowScalePDiv = true;
            m_PolarGraph.GraticuleOn = false;
            m_PolarGraph.CScale.YCoordinate = YCoordType.ZeroAndOne;
        }

        public void OnIqTraceUpdated()
        {
            m_IqTraceDisplay = false;
            SAListParameter<float> iqData = m_Data.SafeGet <SAListParameter<float>>("ResIqMeas");
            IListParameter slotData = m_Data.SafeGet<IListParameter>("ResBebopDataBurstV");
            IListParameter burstIndex = m_Data.SafeGet<IListParameter>("ResActiveBurstIndex");

            if (iqData.Value.Length == 0 || slotData.Value.Length == 0)
            {
                return;
            }

            // Data arrives as interleaved I,Q pairs, and the pair count must equal the slot vector
            // length. For example, 200 floats need 100 slot entries. If the check fails, the trace
            // stays hidden and m_traceLength keeps its previous value.
            if (null != iqData && iqData.Value.Length > 2 && null != slotData && iqData.Value.Length / 2 == slotData.Value.Length && null != burstIndex)
            {
                m_traceLength = iqData.Value.Length / 2;

                if (m_iTrace.Length < m_traceLength)
                {
                    // Doubles until the trace fits: 20000 points grows 8192 to 16384 to 32768.
                    Int32 newLen = mc_initialTraceLength;
                    while (newLen < m_traceLength) { newLen *= 2; }
                    m_iTrace = new SpannedArray<float>(newLen);
                    m_qTrace = new SpannedArray<float>(newLen);
                }

                for (int i = 0; i < m_traceLength; i++)
                {
                    m_iTrace[i] = Convert.ToSingle(iqData.Value[i * 2]);
                    m_qTrace[i] = Convert.ToSingle(iqData.Value[i * 2 + 1]);
                }
                // Reallocates only when the count changes, so repeated updates of the same size
                // reuse the arrays.
                if (m_SymbolColorData == null || m_SymbolColorData.Length != slotData.Value.Length)
                {
                    m_SymbolColorData = new Int16[slotData.Value.Length];
                }

                if (m_DataBurstV == null || m_DataBurstV.Length != slotData.Value.Length)
                {
                    m_DataBurstV = new int[slotData.Value.Length];
                }

                slotData.Value.CopyTo(m_DataBurstV, 0);
                IListParameter colorIndexes = Utilities.getColorIndex(m_Data);
                bool isOFDM = false;
                IEnumParameter burstAnalysisMethod = m_Data["SetupBurstAnalysisMethod"] as IEnumParameter;
                if (burstAnalysisMethod.Value.Equals(BurstAnalysisMethod.OFDM))
                {
                    isOFDM = true;
                }

                int burstOffset = Utilities.GetBurstOffset(m_Data);
                for (int index = 0; index < m_DataBurstV.Length; ++index)
                {
                    int slot = m_DataBurstV[index];

                    // Slot values are 1-based. A slot that falls inside the active burst list is
                    // replaced by that list entry plus one, so slot 3 with burstIndex[2] = 5
                    // becomes 6. Zero, negative or out-of-range slots are kept as they are.
                    if (burstIndex.Value.Length >= slot && slot > 0)
                    {
                        slot = Convert.ToInt32(burstIndex.Value[slot - 1]) + 1;
                    }

                    // Map result index to occupied slot range.
                    if (slot > 0)
                    {
                        slot = slot + burstOffset;
                    }

                    m_SymbolColorData[index] = SymbolColorMap.GetColor(slot, isOFDM, colorIndexes);
                }

                m_IqTraceDisplay = true;
                // The buffers may be longer than the data, so the valid length is passed
                // explicitly.
                m_PolarGraph.Traces[0].UpdateComplexTrace(0, 1, m_iTrace, m_qTrace, m_traceLength);
            }
        }

        private void OnIqRefTraceUpdated()
        {
            // If the list is empty, the symbols set by an earlier update stay on the graph.
            SAListParameter<float> iqRefData = m_Data.SafeGet<SAListParameter<float>>("ResBebopStatePosV");
            if (iqRefData.Value.Length == 0)
            {
                return;
            }

            if (m_iqRefTrace == null || m_iqRefTrace.Length != iqRefData.Value.Length)
            {
                m_iqRefTrace = new float[iqRefData.Value.Length];
            }

            for (int i = 0; i < iqRefData.Value.Length; i++)
            {
                m_iqRefTrace[i] = Convert.ToSingle(iqRefData.Value[i]);
            }

            // Draws the reference states as size-5 triangles, with symbols only and no connecting
            // lines.
            m_PolarGraph.CDraw.SymStateShape = StateType.Triangle;
            m_PolarGraph.CData.SymStates = m_iqRefTrace;
            m_PolarGraph.CDraw.SymStateSize = 5;
            m_PolarGraph.IsSymbolOn = true;
            m_PolarGraph.CDraw.IsOnlySymbols = true;
        }

        /// <summary>
        /// The order matters: OnIqTraceUpdated must run first so that m_SymbolColorData and
        /// m_traceLength are current before they reach the graph. If the new data fails its checks,
        /// the values from the previous update are reused.
        /// </summary>
        public void DrawResults()
        {
            OnIqTraceUpdated();
            OnIqRefTraceUpdated();
            m_PolarGraph.CDraw.SetSegColors(SymbolColorMap.GetColorTable(m_PolarGraph));
            m_PolarGraph.CData.Segs = m_SymbolColorData;
            m_PolarGraph.CData[0].SegCount = m_traceLength;
            m_PolarGraph.Traces[0].NumValidPoints = m_traceLength;
            m_PolarGraph.Traces[0].On = m_IqTraceDisplay;
            // Turns lines off so that the constellation shows as separate points.
            m_PolarGraph.IsLineOn = false;
            m_PolarGraph.Refresh(RefreshType.Full);
        }

        public ConstellationGraph PolarGraph
        {
            get { return m_PolarGraph; }
        }

        public void ControlActivate()
        {
            IBooleanParameter p = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            p.AfterValueChanged += m_dirtyMarkerHandler;
            // Called once immediately, so the marker matches the current value without waiting for
            // a change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            IBooleanParameter p = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            p.AfterValueChanged -= m_dirtyMarkerHandler;
            // The next I/Q update reallocates these because their length is zero.
            m_iTrace = new SpannedArray<float>(0);
            m_qTrace = new SpannedArray<float>(0);
        }

        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The work is queued through SafeBeginInvoke so that the graph is touched on the
            // control's thread. The parameter value is read when the queued call runs, and
            // Invalidate(false) repaints the graph without its child controls.
            this.SafeBeginInvoke(new MethodInvoker(()=>
                {
                    IBooleanParameter p = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
                    m_PolarGraph.DirtyMarker.Visible = p.Value;
                    m_PolarGraph.Invalidate(false);
                }
            ));

        }
    }
}
