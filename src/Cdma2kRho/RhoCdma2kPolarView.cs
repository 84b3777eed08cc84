using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.Sa.System;
using Agilent.SA.Application.Controls;
using Agilent.SA.Dsp;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using RefreshType = Agilent.SA.Graph.DrawEngine.RefreshType;
namespace Agilent.SA.Measurements.Cdma2kRho
{
    /// <summary>
    /// A specific View that shows all Cdma2kRho Polar results.
    /// </summary>
    [DesignerCategory("")]
    public class RhoCdma2kPolarView : Agilent.SA.Application.Controls.DualVerticalResultsView, IGraphContainer
    {
        #region Member variables.
        private IContainer components;
        private RhoCdma2kPolarResultControl m_PolarResultControl;
        private RhoCdma2kPolarMetricsResultControl m_PolarResultMetrics;
        private RhoCdma2kMeasurement m_ParentMeas;
        private RhoCdma2kViewContainer m_ParentDisplay;
        #endregion
        #region Init & Dispose.

        /// <summary>
        /// Needs the parent measurement and display container before any result control is built,
        /// since AssignResultControls passes both to each control.
        /// </summary>
        public RhoCdma2kPolarView(RhoCdma2kMeasurement parent, RhoCdma2kViewContainer display) 
        {
            m_ParentMeas = parent;
            m_ParentDisplay = display; 
            InitializeComponent();
            // Must follow InitializeComponent and come before the graph name is set below, because
            // m_PolarResultControl is null until AssignResultControls runs.
            AssignResultControls();

			base.Name = "cdma2000 Mod Accuracy I/Q Polar View";
            (m_PolarResultControl.PolarGraph as
                Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter).Name = NameStrings.GraphIqMeasuredPolar;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// Instantiate all result controls and assign them to this view.
        /// </summary>
        private void AssignResultControls() 
        {
			// The polar graph goes on the right and the metrics on the left; the right-hand polar
			// control starts as the current window.
			m_PolarResultControl = new RhoCdma2kPolarResultControl(m_ParentMeas, m_ParentDisplay);
			m_PolarResultMetrics = new RhoCdma2kPolarMetricsResultControl(m_ParentMeas, m_ParentDisplay);

			// Assign the control within the window layout
			LeftResult = m_PolarResultMetrics;
			RightResult = m_PolarResultControl;
      
			// Set the current result window to the 'right side' rather than the left.
			CurrentWindow = m_PolarResultControl;
        }

        /// <summary>
        /// Redraws the polar control's trace results before its scalar results, then updates the
        /// metrics panel.
        /// </summary>
        public void DrawResults()
        {
            m_PolarResultControl.OnResultsUpdated();
            m_PolarResultControl.OnRefresh(this, new RefreshEventArgs(RefreshType.TraceResults.ToString()));  
            m_PolarResultControl.OnRefresh(this, new RefreshEventArgs(RefreshType.ScalarResults.ToString()));
            m_PolarResultMetrics.OnResultsUpdated();
        }

        /// <summary>
        /// Holds only the polar graph; the metrics panel adds no graph. A new list is built on
        /// every get, so changing it does not change the view.
        /// </summary>
        public ArrayList Graphs
        {
            get
            {
                ArrayList list = new ArrayList();
                list.Add(DisplayUtilities.GetGraph(m_PolarResultControl));
                return list;
            }
        }

        public RhoCdma2kPolarResultControl PolarResultControl
        {
            get
            {
                return m_PolarResultControl;
            }
        }

        public RhoCdma2kPolarMetricsResultControl PolarResultMetrics
        {
            get
            {
                return m_PolarResultMetrics;
            }
        }



        /// <summary>
        /// Prepares all resources used in this view.
        /// </summary>
        public void PrepareResources() 
        {}

        /// <summary>
        /// Releases all resources used in this view.
        /// </summary>
        public void ReleaseResources()
        {
			// Only the polar control is released here; the metrics control keeps its resources
			// until the view is disposed.
			m_PolarResultControl.ReleaseResources(); // Controls acquire alot of resources so relase them right away
        }
    } // End class.
} //end namespace.
