/*
 * Hosts the TD-SCDMA error view as a four-pane results layout: magnitude error top left, phase
 * error top right, EVM bottom left and the scalar metrics table bottom right. The constructor
 * builds all four child controls and hands each the shared measurement, the view container and
 * this view. That lets the children read the same data dictionary and lets the metrics control
 * subscribe to TraceUpdateEvent. DrawResults raises that event to refresh the metrics, while the
 * Graphs property and the resource methods cover only the three graph controls.
 */
using System;
using System.Collections;
using Agilent.SA.Graph;
using Agilent.SA.Application.Controls;
using System.Windows.Forms;
using Agilent.SA.Utils;
using Agilent.SA.Measurements.TdEvm;
using Agilent.SA.Data;

namespace Agilent.SA.Measurements.TdEvm
{
    [System.ComponentModel.DesignerCategory("")]
    public class TdEvmQuadView : QuadResultsView, IGraphContainer
    {
        private IEvmMeasurement m_parentMeas;
        private IEvmViewContainer m_parentDisplay;
        private System.ComponentModel.IContainer components = null;

        // controls
        private MagErrorResultControl m_magErrorResultControl;
        private PhaseErrorResultControl m_phaseErrorResultControl;
        private EvmResultControl m_evmResultControl;
        private TdEvmResultMetrics2 m_resultMetricsControl;

        /// <summary>
        /// Raised by DrawResults; TdEvmResultMetrics2 subscribes in its constructor and
        /// unsubscribes in its Dispose.
        /// </summary>
        public event EventHandler TraceUpdateEvent;
        public TdEvmQuadView(IEvmMeasurement parent, IEvmViewContainer display)
        {
            m_parentMeas = parent;
            m_parentDisplay = display;
            // AssignResultControls must run after the two fields above are set, because each child
            // constructor receives them; called earlier, the children would get null.
            InitializeComponent();
            AssignResultControls();
            Name = "Error View";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_magErrorResultControl != null)
                {
                    m_magErrorResultControl.Dispose();
                }
                if (m_phaseErrorResultControl != null)
                {
                    m_phaseErrorResultControl.Dispose();
                }
                if (m_evmResultControl != null)
                {
                    m_evmResultControl.Dispose();
                }
                if (m_resultMetricsControl != null)
                {
                    m_resultMetricsControl.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        private void AssignResultControls()
        {
            this.m_magErrorResultControl = new MagErrorResultControl(m_parentMeas, m_parentDisplay, this);
            this.m_phaseErrorResultControl = new PhaseErrorResultControl(m_parentMeas, m_parentDisplay, this);
            this.m_evmResultControl = new EvmResultControl(m_parentMeas, m_parentDisplay, this);
            this.m_resultMetricsControl = new TdEvmResultMetrics2(m_parentMeas, m_parentDisplay, this);

            LeftTopResult = m_magErrorResultControl;
            RightTopResult = m_phaseErrorResultControl;
            LeftBottomResult = m_evmResultControl;
            RightBottomResult = m_resultMetricsControl;

            // Focus starts on the magnitude error pane, and NextWindowOrder numbers the panes 1 to
            // 4 in the same top-left, top-right, bottom-left, bottom-right order as the quadrant
            // assignment above.
            CurrentWindow = m_magErrorResultControl;
            m_magErrorResultControl.NextWindowOrder = 1;
            m_phaseErrorResultControl.NextWindowOrder = 2;
            m_evmResultControl.NextWindowOrder = 3;
            m_resultMetricsControl.NextWindowOrder = 4;
        }

        public void DrawResults()
        {
            // With no subscribers the event field is null and the call does nothing.
            if (TraceUpdateEvent != null)
                TraceUpdateEvent(this, EventArgs.Empty);
        }

        #region IGraphContainer Members

        public System.Collections.ArrayList Graphs
        {
            get
            {
                // A fresh list is built on each read, and each default graph is renamed after its
                // MarkerTrace value first, so callers get the three graphs in magnitude, phase,
                // EVM order; the metrics table has no graph and is left out.
                System.Collections.ArrayList graphList = new System.Collections.ArrayList();

                m_magErrorResultControl.DefaultGraph.Name = MarkerTrace.EvmMagError.ToString();
                m_phaseErrorResultControl.DefaultGraph.Name = MarkerTrace.EvmPhaseError.ToString();
                m_evmResultControl.DefaultGraph.Name = MarkerTrace.EvmForTimeslot.ToString();

                graphList.Add(m_magErrorResultControl.DefaultGraph);
                graphList.Add(m_phaseErrorResultControl.DefaultGraph);
                graphList.Add(m_evmResultControl.DefaultGraph);
                return graphList;
            }
        }
        #endregion

        #region IImplementsResources Members

        /// <summary>
        /// Forwards to the three graph panes only; the metrics control is not included here or in
        /// ReleaseResources.
        /// </summary>
        public void PrepareResources()
        {
            m_magErrorResultControl.PrepareResources();
            m_phaseErrorResultControl.PrepareResources();
            m_evmResultControl.PrepareResources();
        }

        public void ReleaseResources()
        {
            m_magErrorResultControl.ReleaseResources();
            m_phaseErrorResultControl.ReleaseResources();
            m_evmResultControl.ReleaseResources();
        }

        #endregion
    }
}
