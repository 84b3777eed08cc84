/*
 * Lays out the four result controls of the I/Q measured view, one per quadrant, and passes each
 * trace update to all of them. The constructor builds the controls from the shared data
 * dictionary, subscribes each to TraceUpdateEvent and names the three graphs. DrawResults raises
 * that event and then calls OnRefresh on the three graph controls. PrepareResources and
 * ReleaseResources forward to child controls, and Graphs exposes the waveform and chip power
 * graphs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    /// <summary>
    /// Measured I/Q View
    /// </summary>
    [DesignerCategory("")]
    public class IQMeasuredView : QuadResultsView, IGraphContainer
    {


        // Window Controls
        ChipPowerControl m_ChipPowerGraph;
        RhoCdma1xevPolarResultControl m_IqChipPolarVectorGraph;
        IQWaveformResultControl m_IQWaveformGraph;
        IqMeasuredResultMetricsControl m_MetricsGraph;

        private IDataDictionary _data;

        public IQMeasuredView(IDataDictionary data)
        {
            _data = data;
            // The controls must exist before the subscriptions below, because building a handler
            // from a null field would throw.
            this.AssignResultControls();

            // pass the TraceUpdate event to the individual Traces. 
            this.TraceUpdateEvent += new EventHandler(m_ChipPowerGraph.OnResultsUpdated);
            this.TraceUpdateEvent += new EventHandler(m_IqChipPolarVectorGraph.OnResultsUpdated);
            this.TraceUpdateEvent += new EventHandler(m_IQWaveformGraph.OnResultsUpdated);
            // Handlers run in subscription order: chip power, polar, waveform, then metrics.
            this.TraceUpdateEvent += new EventHandler(m_MetricsGraph.OnResultsUpdated);

            base.Name = "I/Q Measured View";

            // Naming The graphs
            m_IQWaveformGraph.DefaultGraph.Name = MarkerTrace.GraphIQWaveform.ToString();
            m_ChipPowerGraph.DefaultGraph.Name = MarkerTrace.GraphChipPower.ToString();
            m_IqChipPolarVectorGraph.DefaultGraph.Name = MarkerTrace.GraphIqMeasuredPolar.ToString();
        }


        private void AssignResultControls()
        {
            m_ChipPowerGraph = new ChipPowerControl(_data);

            // Right Bottom
            m_MetricsGraph = new IqMeasuredResultMetricsControl(_data);

            // Left Bottom
            m_IqChipPolarVectorGraph = new RhoCdma1xevPolarResultControl(_data);

            // Left Top
            m_IQWaveformGraph = new IQWaveformResultControl(_data);

            // Quadrants: waveform top left, chip power top right, polar bottom left, metrics
            // bottom right.
            LeftTopResult = m_IQWaveformGraph;

            // Right Top
            RightTopResult = m_ChipPowerGraph;

            // Left Bottom
            LeftBottomResult = m_IqChipPolarVectorGraph;

            // Right Bottom
            RightBottomResult = m_MetricsGraph;


            // The waveform graph starts as the current window.
            CurrentWindow = m_IQWaveformGraph;

            //Tags using for Marker pages hiding Or Showing
            m_IQWaveformGraph.NextWindowOrder = 1;
            // The NextWindowOrder numbers 1 to 4 follow the quadrant order: top left, top right,
            // bottom left, bottom right.
            m_ChipPowerGraph.NextWindowOrder = 2;
            m_IqChipPolarVectorGraph.NextWindowOrder = 3;
            m_MetricsGraph.NextWindowOrder = 4;

        }



        public void DrawResults()
        {
            // The event field is null while there are no subscribers, so it is checked before the
            // synchronous raise.
            if (TraceUpdateEvent != null)
            {
                TraceUpdateEvent(this, EventArgs.Empty);
            }
            //call OnRefresh() to update signal type
            m_ChipPowerGraph.OnRefresh();
            m_IqChipPolarVectorGraph.OnRefresh();
            m_IQWaveformGraph.OnRefresh();
        }

        /// <summary>
        /// Builds a new list on every read, holding only the waveform and chip power graphs. Both
        /// are renamed first, so their names match the MarkerTrace values even if they were changed
        /// after construction.
        /// </summary>
        public System.Collections.ArrayList Graphs
        {
            get
            {
                System.Collections.ArrayList graphs = new System.Collections.ArrayList();
                m_IQWaveformGraph.DefaultGraph.Name = MarkerTrace.GraphIQWaveform.ToString();
                m_ChipPowerGraph.DefaultGraph.Name = MarkerTrace.GraphChipPower.ToString();

                graphs.Add(m_IQWaveformGraph.DefaultGraph);
                graphs.Add(m_ChipPowerGraph.DefaultGraph);
                return graphs;
            }
        }


        public event EventHandler TraceUpdateEvent;



        #region Child Control References, Properties

        public IQWaveformResultControl IQWaveformGraph { get { return m_IQWaveformGraph; } }

        public ChipPowerControl ChipPowerGraph { get { return m_ChipPowerGraph; } }

        public IqMeasuredResultMetricsControl IqMeasuredMetricsResults { get { return m_MetricsGraph; } }

        public RhoCdma1xevPolarResultControl IqChipPolarVectorGraph { get { return m_IqChipPolarVectorGraph; } }

        #endregion

        /// <summary>
        /// Only the polar graph receives PrepareResources.
        /// </summary>
        public void PrepareResources()
        {
            m_IqChipPolarVectorGraph.PrepareResources();
        }

        /// <summary>
        /// Release all resources
        /// </summary>
        public void ReleaseResources()
        {
            m_ChipPowerGraph.ReleaseResources();
            m_IQWaveformGraph.ReleaseResources();
            m_IqChipPolarVectorGraph.ReleaseResources();
        }
    }
}
