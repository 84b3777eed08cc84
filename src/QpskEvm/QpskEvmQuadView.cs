/*
 * Lays out the QPSK EVM error view as a four-pane grid: magnitude error top left, phase error top
 * right, EVM bottom left and the scalar metrics panel bottom right. The constructor creates all
 * four panes, and their references live on the QpskEvmViewContainer passed in as display rather
 * than in this class, so the view and the container see the same instances. DrawResults refreshes
 * every pane, Graphs exposes the three graph panes under MarkerTrace names, and Dispose disposes
 * the panes and clears them from the container.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Xsa.Presentation.DrawEngineBase;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.QpskEvm
{
    [DesignerCategory("")]
    public class QpskEvmQuadView : QuadResultsView, IGraphContainer
    {
        private IContainer components = null;

        private IEvmMeasurement m_ParentMeas;
        private IEvmViewContainer m_ParentDisplay;

        private QpskEvmViewContainer _viewContainer;

        public QpskEvmQuadView(IEvmMeasurement parent, IEvmViewContainer display)
        {
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            // The display must be a QpskEvmViewContainer; any other IEvmViewContainer makes this
            // cast throw InvalidCastException. It has to be set before AssignResultControls,
            // because the pane properties read and write through it.
            _viewContainer = (QpskEvmViewContainer)display;
            InitializeComponent();

            AssignResultControls();
            Name = "QPSK EVM Error View";
        }

        /// <summary>
        /// Each pane is disposed and then set to null through its property, which clears it on the
        /// shared view container as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (MagErrorResultControl != null)
                {
                    MagErrorResultControl.Dispose();
                    MagErrorResultControl = null;
                }
                if (PhaseErrorResultControl != null)
                {
                    PhaseErrorResultControl.Dispose();
                    PhaseErrorResultControl = null;
                }
                if (EvmResultControl != null)
                {
                    EvmResultControl.Dispose();
                    EvmResultControl = null;
                }
                if (ResultMetricsControl != null)
                {
                    ResultMetricsControl.Dispose();
                    ResultMetricsControl = null;
                }

                m_ParentDisplay = null;
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new Container();
        }

        /// <summary>
        /// Asign the left and right result controls to the TableLayout
        /// </summary>
        private void AssignResultControls()
        {
            MagErrorResultControl = new MagErrorResultControl(m_ParentMeas, m_ParentDisplay);
            PhaseErrorResultControl = new PhaseErrorResultControl(m_ParentMeas, m_ParentDisplay);
            EvmResultControl = new EvmResultControl(m_ParentMeas, m_ParentDisplay);

            ResultMetricsControl = new QpskEvmResultMetrics2(m_ParentMeas, m_ParentDisplay);

            // These assignments fix which quadrant each pane occupies; the metrics panel is a
            // plain ResultControl rather than a graph.
            LeftTopResult = MagErrorResultControl;
            RightTopResult = PhaseErrorResultControl;
            LeftBottomResult = EvmResultControl;
            RightBottomResult = ResultMetricsControl;

            CurrentWindow = MagErrorResultControl;
        }
        #endregion

        /// <summary>
        /// Refreshes the panes in a fixed order. Dispose leaves the properties null, so this must
        /// not be called after it.
        /// </summary>
        public void DrawResults()
        {
            MagErrorResultControl.OnResultsUpdated();
            PhaseErrorResultControl.OnResultsUpdated();
            EvmResultControl.OnResultsUpdated();
            ResultMetricsControl.OnResultsUpdated();
        }

        #region IGraphContainer Members
        public ArrayList Graphs
        {
            get
            {
                // A new list is built on each read, and the read also renames the three graph
                // adapters after their MarkerTrace values, e.g. MarkerTrace.Mag_Error.ToString().
                // The as casts assume each DefaultGraph is a GTCDrawEngineAdapter, because a null
                // result would throw on the Name assignment. The metrics panel has no graph and is
                // left out.
                ArrayList graphs = new ArrayList();
                (this.MagErrorResultControl.DefaultGraph as GTCDrawEngineAdapter).Name = MarkerTrace.Mag_Error.ToString();
                (this.PhaseErrorResultControl.DefaultGraph as GTCDrawEngineAdapter).Name = MarkerTrace.Phase_Error.ToString();
                (this.EvmResultControl.DefaultGraph as GTCDrawEngineAdapter).Name = MarkerTrace.EVM.ToString();
                graphs.Add(this.MagErrorResultControl.DefaultGraph);
                graphs.Add(this.PhaseErrorResultControl.DefaultGraph);
                graphs.Add(this.EvmResultControl.DefaultGraph);

                return graphs;
            }

        }


        /// <summary>
        /// These four properties hold no state of their own and forward to the view container's
        /// fields.
        /// </summary>
        public MagErrorResultControl MagErrorResultControl
        {
            get { return _viewContainer.MagErrorResultControl; }
            set { _viewContainer.MagErrorResultControl = value; }
        }

        public PhaseErrorResultControl PhaseErrorResultControl
        {
            get { return _viewContainer.PhaseErrorResultControl; }
            set { _viewContainer.PhaseErrorResultControl = value; }
        }

        public EvmResultControl EvmResultControl
        {
            get { return _viewContainer.EvmResultControl; }
            set { _viewContainer.EvmResultControl = value; }
        }

        public QpskEvmResultMetrics2 ResultMetricsControl
        {
            get { return _viewContainer.ResultMetricsControl; }
            set { _viewContainer.ResultMetricsControl = value; }
        }
        #endregion

        #region IGraphContainer Members
        /// <summary>
        /// There is nothing to prepare or release, so both IGraphContainer hooks are empty.
        /// </summary>
        public void PrepareResources()
        {
        }

        public void ReleaseResources()
        {
        }
        #endregion
    }
}
