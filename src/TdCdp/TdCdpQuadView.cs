/*
 * Builds a four-pane error view: magnitude error, phase error and EVM graph controls plus a
 * TdCdpResultMetrics2 numeric panel, all created with the same measurement and display and with
 * this view as their update source. DrawResults raises TraceUpdateEvent, which TdCdpResultMetrics2
 * subscribes to in its constructor to refresh its numbers. Graphs exposes the three graph
 * controls' default graphs, and PrepareResources and ReleaseResources forward to those same three
 * controls, not to the numeric panel.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Measurements;
using Agilent.SA.Physics;
using Agilent.SA.Platform.UiUtilities;
using Agilent.SA.Application.Controls;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor;
using Xsa.Presentation.DrawEngineBase;
using Agilent.SA.Graph;
using Agilent.SA.Prsnt.TdscdmaUtils;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.TdCdp
{
    #region Class TdCdpQuadView
    [DesignerCategory("")]
    public class TdCdpQuadView : QuadResultsView, IGraphContainer,
        ITdscdmaCdpResultUpdateView 
    {
        /// <summary>
        /// Kept so AssignResultControls can pass them to every child control's constructor.
        /// </summary>
        readonly ICdpMeasurement m_parentMeas;
        readonly ICdpViewContainer m_parentDisplay;
        private IContainer components;
        private MagErrorResultControl m_magErrorResultControl;
        private PhaseErrorResultControl m_phaseErrorResultControl;
        private EvmResultControl m_cdpResultControl;
        private TdCdpResultMetrics2 m_resultMetricsControl; 

        /// <summary>
        /// Both fields must be set before AssignResultControls runs; otherwise the children would
        /// be built with null parent references.
        /// </summary>
        public TdCdpQuadView(ICdpMeasurement parent, ICdpViewContainer display)
        {
            m_parentMeas = parent;
            m_parentDisplay = display;
            InitializeComponent();

            AssignResultControls();

            Name = "Error View";
        }

        /// <summary>
        /// The four child controls are disposed without null checks because the constructor always
        /// creates all of them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_magErrorResultControl.Dispose();
                m_phaseErrorResultControl.Dispose();
                m_cdpResultControl.Dispose();
                m_resultMetricsControl.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Each control is built with this view as its update source; TdCdpResultMetrics2
        /// subscribes to TraceUpdateEvent inside its constructor. NextWindowOrder runs 1 to 4 in
        /// reading order (top-left, top-right, bottom-left, bottom-right), and focus starts on the
        /// magnitude error pane.
        /// </summary>
        private void AssignResultControls()
        {
            m_magErrorResultControl = new MagErrorResultControl(m_parentMeas, m_parentDisplay, this);
            m_phaseErrorResultControl = new PhaseErrorResultControl(m_parentMeas, m_parentDisplay, this);
            m_cdpResultControl = new EvmResultControl(m_parentMeas, m_parentDisplay, this);
            m_resultMetricsControl = new TdCdpResultMetrics2(m_parentMeas, m_parentDisplay, this);

            LeftTopResult = m_magErrorResultControl;
            RightTopResult = m_phaseErrorResultControl;
            LeftBottomResult = m_cdpResultControl;
            RightBottomResult = m_resultMetricsControl;

            CurrentWindow = m_magErrorResultControl;

            m_magErrorResultControl.NextWindowOrder = 1;
            m_phaseErrorResultControl.NextWindowOrder = 2;
            m_cdpResultControl.NextWindowOrder = 3;
            m_resultMetricsControl.NextWindowOrder = 4;
        }

        /// <summary>
        /// Raises TraceUpdateEvent on the caller's thread; with no subscribers nothing happens.
        /// TdCdpResultMetrics2 only queues its refresh, so this returns without waiting for the
        /// redraw.
        /// </summary>
        public void DrawResults()
        {
            if (TraceUpdateEvent != null)
            {
                TraceUpdateEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Builds a new list on every read and, as a side effect, renames each default graph to its
        /// MarkerTrace name. The order is magnitude error, phase error, then EVM; the numeric panel
        /// has no graph and is left out.
        /// </summary>
        public ArrayList Graphs
        {
            get 
            { 
                ArrayList graphs = new ArrayList();
                m_magErrorResultControl.DefaultGraph.Name = MarkerTrace.MagError.ToString();
                m_phaseErrorResultControl.DefaultGraph.Name = MarkerTrace.PhaseError.ToString();
                m_cdpResultControl.DefaultGraph.Name = MarkerTrace.Evm.ToString();
                graphs.Add(m_magErrorResultControl.DefaultGraph);
                graphs.Add(m_phaseErrorResultControl.DefaultGraph);
                graphs.Add(m_cdpResultControl.DefaultGraph);
                return graphs;
            }
        }
        /// <summary>
        /// TraceUpdateEvent, notify all children to update trace
        /// </summary>
        public event EventHandler TraceUpdateEvent;

        /// <summary>
        /// Only the three graph controls receive this call; the numeric panel is not included.
        /// </summary>
        public void PrepareResources()
        {
            m_magErrorResultControl.PrepareResources();
            m_phaseErrorResultControl.PrepareResources();
            m_cdpResultControl.PrepareResources();
        }

        public void ReleaseResources()
        {
            m_magErrorResultControl.ReleaseResources();
            m_phaseErrorResultControl.ReleaseResources();
            m_cdpResultControl.ReleaseResources();
        }
    }
    #endregion
}
