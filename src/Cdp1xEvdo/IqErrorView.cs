/*
 * Builds a four-pane display for the 1xEV-DO measurement: magnitude error, phase error and EVM per
 * symbol as graphs, plus an IQ error metrics panel. All four controls share the same data
 * dictionary and are placed in the quad layout. DrawResults has each control draw itself, then
 * raises RefreshEvent, which the constructor wired to the three graph handlers and the metrics
 * panel. ReleaseResources passes the release call on to the graphs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Types;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Dsp;
using AT = Agilent.SA.Types;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    [DesignerCategory("")]
    public class IqErrorView : QuadResultsView
    {
        private MagErrorVsSymbolGraph m_magErrorVsSymbolGraph;
        private PhaseErrorVsSymbolGraph m_phaseErrorVsSymbolGraph;
        private EvmVsSymbolGraph m_evmVsSymbolGraph;
        private IqErrorMetrics m_iqErrorMetrics;
        private IDataDictionary _data;

        /// <summary>
        /// Raised by DrawResults with the "TraceResults" tag and then the "ScalarResults" tag; all
        /// four result controls subscribe in the constructor.
        /// </summary>
        public event EventHandler RefreshEvent;
        public IqErrorView(IDataDictionary data)
        {
            _data = data;
            // Must run before the subscriptions below, because they read handlers from controls it
            // creates; in the other order those fields are still null and the constructor throws a
            // NullReferenceException.
            AssignResultControls();
            RefreshEvent += new
                EventHandler(m_magErrorVsSymbolGraph.IqErrorGraphHandler.OnRefresh);
            RefreshEvent += new
                EventHandler(m_phaseErrorVsSymbolGraph.IqErrorGraphHandler.OnRefresh);
            RefreshEvent += new
                EventHandler(m_evmVsSymbolGraph.IqErrorGraphHandler.OnRefresh);
            RefreshEvent += new
                EventHandler(m_iqErrorMetrics.OnRefresh);
            m_magErrorVsSymbolGraph.IqErrorVsSymbolGraph.Name = RLNameStringDisplay.GraphSymbolMagError;
            m_phaseErrorVsSymbolGraph.IqErrorVsSymbolGraph.Name = RLNameStringDisplay.GraphSymbolPhaseError;
            m_evmVsSymbolGraph.IqErrorVsSymbolGraph.Name = RLNameStringDisplay.GraphSymbolEvm;
            this.Name = "Code Domain";
        }

        /// <summary>
        /// Creates the four controls over the shared data, gives each graph its header trace index,
        /// and assigns them to quadrants. The EVM graph takes index IQErrorGraph0 although it sits
        /// top right, while magnitude error takes IQErrorGraph1 at top left.
        /// </summary>
        private void AssignResultControls()
        {
            m_magErrorVsSymbolGraph = new MagErrorVsSymbolGraph(_data);
            m_phaseErrorVsSymbolGraph = new PhaseErrorVsSymbolGraph(_data); ;
            m_evmVsSymbolGraph = new EvmVsSymbolGraph(_data);
            m_iqErrorMetrics = new IqErrorMetrics(_data);


             m_magErrorVsSymbolGraph.InitializeParameters((int)HeaderViewIndexEnum.IQErrorGraph1);
            m_phaseErrorVsSymbolGraph.InitializeParameters((int)HeaderViewIndexEnum.IQErrorGraph2);
             m_evmVsSymbolGraph.InitializeParameters((int)HeaderViewIndexEnum.IQErrorGraph0);
            m_iqErrorMetrics.InitializeParameters();

            this.LeftTopResult = m_magErrorVsSymbolGraph;
            this.RightTopResult = m_evmVsSymbolGraph;
            this.LeftBottomResult = m_phaseErrorVsSymbolGraph;
            this.RightBottomResult = m_iqErrorMetrics;

            // Focus starts on the magnitude graph; NextWindowOrder 1 to 4 follows top-left,
            // top-right, bottom-left, bottom-right.
            this.CurrentWindow = m_magErrorVsSymbolGraph;
            m_magErrorVsSymbolGraph.NextWindowOrder = 1;
            m_evmVsSymbolGraph.NextWindowOrder = 2;
            m_phaseErrorVsSymbolGraph.NextWindowOrder = 3;
            m_iqErrorMetrics.NextWindowOrder = 4;
        }

        public void DrawResults()
        {
            // Every control draws before any refresh is raised, so refresh handlers see freshly
            // drawn results.
            m_evmVsSymbolGraph.IqErrorGraphHandler.DrawResults();
            m_iqErrorMetrics.DrawResults();
             m_magErrorVsSymbolGraph.IqErrorGraphHandler.DrawResults();
            m_phaseErrorVsSymbolGraph.IqErrorGraphHandler.DrawResults();

            // Needed only if no handler is subscribed, since invoking a null delegate throws;
            // after the constructor it always has four.
            if (RefreshEvent != null)
            {
                RefreshEvent(this, new RefreshEventArgs("TraceResults"));
                RefreshEvent(this, new RefreshEventArgs("ScalarResults"));
            }
        }
        public MagErrorVsSymbolGraph MagErrorVsSymbolGraph
        {
            get
            {
                return m_magErrorVsSymbolGraph;
            }
        }

        public PhaseErrorVsSymbolGraph PhaseErrorVsSymbolGraph
        {
            get
            {
                return m_phaseErrorVsSymbolGraph;
            }
        }

        public EvmVsSymbolGraph EvmVsSymbolGraph
        {
            get
            {
                return m_evmVsSymbolGraph;
            }
        }

        public IqErrorMetrics IqErrorMetrics
        {
            get
            {
                return m_iqErrorMetrics;
            }
        }

        /// <summary>
        /// to release all drawing resource
        /// </summary>
        public void ReleaseResources()
        {
            m_evmVsSymbolGraph.ReleaseResources();
            m_magErrorVsSymbolGraph.ReleaseResources();
            m_phaseErrorVsSymbolGraph.ReleaseResources();
        }
    }
}
