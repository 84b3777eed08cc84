/*
 * Hosts a single IQ-error-versus-symbol graph and delegates its data handling to an
 * IqErrorGraphHandler configured for magnitude error, labelled "Mag Error" and scaled in percent.
 * The designer part builds the graph. The constructor then wraps it in the handler.
 * InitializeParameters binds the data dictionary, events and trace index through that handler, and
 * ReleaseResources frees the graph's traces before the handler's own resources.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    [System.ComponentModel.DesignerCategory("")]
    public partial class MagErrorVsSymbolResultControl : ResultControl
    {
        private Graph.IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph;

        private System.ComponentModel.IContainer components;

        private IqErrorGraphHandler m_iqErrorGraphHandler;

        public MagErrorVsSymbolResultControl()
        {
            // Must run before the handler is built, because InitializeComponent creates the graph
            // instance that the handler receives.
            InitializeComponent();
            m_iqErrorGraphHandler = new IqErrorGraphHandler(this, m_iqErrorVsSymbolGraph, "Mag Error", Agilent.SA.Types.YUnitType.MagnitudeErrorPercent);
            // Registers this graph with the ResultControl base as the control's default graph.
            DefaultGraph = m_iqErrorVsSymbolGraph;
        }

        public Graph.IqErrorVsSymbolGraph IqErrorVsSymbolGraph
        {
            get { return this.m_iqErrorVsSymbolGraph; }
        }

        public IqErrorGraphHandler IqErrorGraphHandler
        {
            get { return m_iqErrorGraphHandler; }
        }

        public void InitializeParameters(IDataDictionary data, EventConnectionManager eventConnectionMgr, int traceIndex)
        {
            // Passes the magnitude-error-in-symbol display name so the shared handler labels this
            // view.
            m_iqErrorGraphHandler.InitializeParameters(data, eventConnectionMgr, traceIndex, DisplayNameStrings.MagErrorInSymbol);
        }

        public void PrepareResources()
        {
        }

        public void ReleaseResources()
        {
            this.m_iqErrorVsSymbolGraph.Traces.ReleaseResources();
            m_iqErrorGraphHandler.ReleaseResources();
        }
    }
}
