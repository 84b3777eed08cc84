/*
 * Lays out four result panels in a quad view that share one data dictionary. The top row holds
 * magnitude error and phase error, and the bottom row holds EVM and the metrics panel. DrawResults
 * pushes new results into all four panels and refreshes the three graphs. The Graphs property
 * returns those three graphs after renaming them to marker-trace names. That rename overwrites the
 * composite names the constructor assigned, so whichever naming ran most recently is the one in
 * effect.
 */
using System.Collections;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Keysight.SA.Data;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    [System.ComponentModel.DesignerCategory("")]
    public class RhoCdma1xevQuadView : QuadResultsView, IGraphContainer
    {
        #region private variables
        MagErrorResultControl m_MagErrorResultControl;
        PhaseErrorResultControl m_PhaseErrorResultControl;
        EvmResultControl m_EvmResultControl;
        RhoCdma1xevMetricsControl m_ResultMetricsControl;

        private IDataDictionary _data;
        #endregion

        #region Constructors

        public RhoCdma1xevQuadView(IDataDictionary data)
        {
            _data = data;
            // Must run before the names are set below, since that code dereferences the controls
            // created here.
            AssignResultControls();           
            this.Name = "QPSK EVM Error View";

            //Set Composite Graph names
            m_EvmResultControl.DefaultGraph.Name = NameStringMarker.GraphCompostieEvm;
            // These composite names hold only until Graphs is next read, which renames the same
            // graphs with MarkerTrace names.
            m_MagErrorResultControl.DefaultGraph.Name = NameStringMarker.GraphCompositeMagError;
            m_PhaseErrorResultControl.DefaultGraph.Name = NameStringMarker.GraphCompositePhaseError;
        }

        private void AssignResultControls()
        {
            m_MagErrorResultControl = new MagErrorResultControl(_data);
            m_PhaseErrorResultControl = new PhaseErrorResultControl(_data);
            m_EvmResultControl = new EvmResultControl(_data);
            m_ResultMetricsControl = new RhoCdma1xevMetricsControl(_data);

            // The quadrants are fixed: magnitude error is at top left, phase error at top right,
            // EVM at bottom left and metrics at bottom right.
            this.LeftTopResult = m_MagErrorResultControl;
            this.RightTopResult = m_PhaseErrorResultControl;
            this.LeftBottomResult = m_EvmResultControl;
            this.RightBottomResult = m_ResultMetricsControl;

            // The magnitude-error panel is the initially selected window.
            this.CurrentWindow = m_MagErrorResultControl;
        }

        #endregion

        #region Update metrics


        /// <summary>
        /// Results are pushed into all four panels before any graph refresh. The metrics panel gets
        /// no OnRefresh call, because its OnResultsUpdated ends with its own Refresh.
        /// </summary>
        public void DrawResults()
        {
            m_MagErrorResultControl.OnResultsUpdated();
            m_PhaseErrorResultControl.OnResultsUpdated();
            m_EvmResultControl.OnResultsUpdated();
            m_ResultMetricsControl.OnResultsUpdated();
            m_MagErrorResultControl.OnRefresh();
            m_PhaseErrorResultControl.OnRefresh();
            m_EvmResultControl.OnRefresh();
        }

        #endregion

        #region Graph methods
        /// <summary>
        /// Returns the graphs of the quad view
        /// </summary>
        public ArrayList Graphs
        {
            // Every read builds a new list holding the three graphs, not the metrics panel. It
            // also has the side effect of renaming those graphs.
            get
            {
                ArrayList rtnList = new ArrayList();

                //Name the individual graph
                this.m_MagErrorResultControl.DefaultGraph.Name = MarkerTrace.TraceMagError.ToString();
                this.m_PhaseErrorResultControl.DefaultGraph.Name = MarkerTrace.TracePhaseError.ToString();
                this.m_EvmResultControl.DefaultGraph.Name = MarkerTrace.TraceEVM.ToString();
                
                rtnList.Add(this.m_MagErrorResultControl.DefaultGraph);
                rtnList.Add(this.m_PhaseErrorResultControl.DefaultGraph);
                rtnList.Add(this.m_EvmResultControl.DefaultGraph);
                

                return rtnList;
            }
        }

        public MagErrorResultControl MagErrorGraphControl
        {
            get { return m_MagErrorResultControl; }
        }

        public PhaseErrorResultControl PhaseErrorGraphControl
        {
            get { return m_PhaseErrorResultControl; }
        }

        public EvmResultControl EvmGraphControl
        {
            get { return m_EvmResultControl; }
        }

        /// <summary>
        /// Forwards only to the three graph panels; the metrics panel is not asked to release
        /// anything here.
        /// </summary>
        public void ReleaseResources()
        {
            this.m_MagErrorResultControl.ReleaseResources();
            this.m_PhaseErrorResultControl.ReleaseResources();
            this.m_EvmResultControl.ReleaseResources();
        }

        #endregion

    }
}
