/*
 * Lays out the timing results as two stacked windows: a trace graph on top and a text table below.
 * Both are created in InitializeComponent. The measurement constructor then places them and passes
 * each the EtcTimingMeas. UpdateResults and ReleaseResources forward container requests to these
 * controls, and TimingGraph exposes the trace control's graph.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;  // IMeasurement
using Agilent.SA.InstInterfaces;        // IDataDictionary
using Agilent.SA.Measurements.EtcTiming.ResultControls;
using Agilent.SA.Types;                // ScreenLayout
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.Engine;
using Agilent.SA.Graph.GraphProfileDataObject;

namespace Agilent.SA.Measurements.EtcTiming.ResultsViews
{
    [DesignerCategory("")]
    public class TimingView : DualHorzResultView
    {
        private System.ComponentModel.Container components = null;

        IDataDictionary m_data;
        EtcTimingMeas m_parentMeas;
        
        // contained results controls
        private TimingTextResult m_TimingTextResult;
        private TimingTraceResult m_TimingTraceResult;
    
        // Constructors/Destructors
        #region Methods

        public TimingView()
        {
            InitializeComponent();
        }

        public TimingView(IMeasurement theMeas)
        {
            // set the view name
            this.ViewName = "TIM_TimingView";
            // If theMeas is not an EtcTimingMeas, this yields null, and the dereference in
            // InitializeDataObjects throws NullReferenceException.
            m_parentMeas = theMeas as EtcTimingMeas;

            InitializeComponent();

            this.TopResult = m_TimingTraceResult;
            this.BottomResult = m_TimingTextResult;
            // The text window starts as the current window. NextWindowOrder 1 for the trace and 2
            // for the text sets the cycling order.
            this.CurrentWindow = m_TimingTextResult;

            m_TimingTraceResult.Initialize(m_parentMeas);
            m_TimingTextResult.Initialize(m_parentMeas);

            // Initialize the data objects
            InitializeDataObjects();

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        /// <summary>
        /// Build the view.
        /// </summary>
        private void InitializeComponent()
        {
            // set the contained result control properties
            /////////////////////////////////////////////////////
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TimingView));

            // upper window
            this.m_TimingTraceResult = new TimingTraceResult();
            this.m_TimingTraceResult.Caption = "";
            this.m_TimingTraceResult.DesiredSize = new System.Drawing.Size(120, 150);
            this.m_TimingTraceResult.Location = new System.Drawing.Point(0, 0);
            this.m_TimingTraceResult.Name = "TIM_TimingControl";
            this.m_TimingTraceResult.NextWindowOrder = 1;
            this.m_TimingTraceResult.ResultName = "TIM_TimingControl";
            this.m_TimingTraceResult.Size = new System.Drawing.Size(750, 302);
            this.m_TimingTraceResult.TabIndex = 0;

            // lower window
            this.m_TimingTextResult = new TimingTextResult();
            this.m_TimingTextResult.Caption = "";
            this.m_TimingTextResult.DesiredSize = new System.Drawing.Size(120, 150);
            this.m_TimingTextResult.Location = new System.Drawing.Point(0, 0);
            this.m_TimingTextResult.Name = "TIM_TimingTextControl";
            this.m_TimingTextResult.NextWindowOrder = 2;
            this.m_TimingTextResult.ResultName = "TIM_TimingTextControl";
            this.m_TimingTextResult.Size = new System.Drawing.Size(750, 302);
            this.m_TimingTextResult.TabIndex = 1;
            this.BottomResult = this.m_TimingTextResult;

            this.Name = "TIM_TimingView";
            this.Size = new System.Drawing.Size(882, 440);
            this.TopResult = m_TimingTraceResult;
            this.BottomResult = m_TimingTextResult;
        }

        /// <summary>
        /// Get the measurement's data dictionary.
        /// </summary>
        private void InitializeDataObjects()
        {
            m_data = m_parentMeas.DataDictionary;
        }

        public void ReleaseResources()
        {
            // Only the trace result has resources released; the text result is left as is.
            m_TimingTraceResult.ReleaseResources();
        }

        public void UpdateResults()
        {
            // The trace refreshes before the text table.
            m_TimingTraceResult.UpdateResults();
            m_TimingTextResult.UpdateResults();
        }
        #endregion

        #region Properties

        public EtcTimingTraceGraph TimingGraph
        {
            get
            {
                // Returns the trace result's graph field directly, so callers share that instance.
                return m_TimingTraceResult.m_etcTimingTraceGraph;
            }
        }

        #endregion
    }
}
