/*
 * Builds a two-pane I/Q polar view with a metrics control on the left and a polar result control
 * on the right, and gives the polar control's default graph to graph consumers. DrawResults raises
 * TraceUpdateEvent, which the metrics control subscribes to when it is created. Resource
 * preparation and release go to the polar control only.
 */
using System;
using System.ComponentModel;
using Agilent.SA.Measurements;
using Agilent.SA.Application.Controls;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.TdEvm
{
    [DesignerCategory("")]
    public class TdEvmPolarView : DualVerticalResultsView, IGraphContainer
    {
        private TdEvmPolarResultControl m_tdEvmPolarResultControl;
        private TdEvmResultMetrics1 m_tdEvmResultMetrics1;
        private IContainer components = null;

        private IEvmMeasurement m_parentMeas;
        private IEvmViewContainer m_parentDisplay;
        public event EventHandler TraceUpdateEvent;

        /// <summary>
        /// Both fields must be set before AssignResultControls, because the child controls are
        /// built from them and the metrics control subscribes to this view's TraceUpdateEvent in
        /// its own constructor.
        /// </summary>
        public TdEvmPolarView(IEvmMeasurement parent, IEvmViewContainer display)
        {
            m_parentMeas = parent;
            m_parentDisplay = display;

            this.InitializeComponent();

            this.AssignResultControls();

            Name = "I/Q Polar View";
        }


        /// <summary>
        /// This view creates both child controls, so it disposes them here along with the component
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_tdEvmPolarResultControl != null)
                {
                    m_tdEvmPolarResultControl.Dispose();
                }
                
                if (m_tdEvmResultMetrics1 != null)  
                {
                    m_tdEvmResultMetrics1.Dispose();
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
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// The polar control becomes the current window and has order 1. The metrics control
        /// follows with order 2.
        /// </summary>
        private void AssignResultControls()
        {
            m_tdEvmPolarResultControl = new TdEvmPolarResultControl(m_parentMeas, m_parentDisplay, this);
            m_tdEvmResultMetrics1 = new TdEvmResultMetrics1(m_parentMeas, m_parentDisplay, this);


            LeftResult = m_tdEvmResultMetrics1;
            RightResult = m_tdEvmPolarResultControl;

            this.CurrentWindow = m_tdEvmPolarResultControl;
            m_tdEvmPolarResultControl.NextWindowOrder = 1;
            m_tdEvmResultMetrics1.NextWindowOrder = 2;
        }

        public void DrawResults()
        {
            // If nothing has subscribed yet, the call does nothing.
            if (TraceUpdateEvent != null) TraceUpdateEvent(this, EventArgs.Empty); // Redraw
        }

        #region IGraphContainer Members
        public System.Collections.ArrayList Graphs
        {
            get{
                // Each get returns a new list holding one graph, and renames that graph to the STP
                // marker trace name every time.
                System.Collections.ArrayList graphs = new System.Collections.ArrayList();
                m_tdEvmPolarResultControl.DefaultGraph.Name = MarkerTrace.STP.ToString();
                graphs.Add(m_tdEvmPolarResultControl.DefaultGraph);
                return graphs;    
            }
        }
        #endregion

        // Update display resources. These can be called when the measurement becomes active or otherwise should be restored to current values
        public void PrepareResources()
        {
            // Only the polar control is prepared here. The metrics control gets no matching call.
            m_tdEvmPolarResultControl.PrepareResources();
        }

        // Release display resources.
        public void ReleaseResources()
        {
            m_tdEvmPolarResultControl.ReleaseResources();
        }
    }
}
