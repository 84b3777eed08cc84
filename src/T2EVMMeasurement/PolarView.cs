/*
 * Lays out the T2 EVM I/Q polar view as two docked panes, with the numeric PolarResultMetrics on
 * the left and the PolarResultControl on the right. The constructor stores the measurement and
 * parent display before it builds the two result controls, which receive those references.
 * Activate, InActivate and DrawResults are passed on to both children, while ReleaseResources is
 * passed on to the right-hand control.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    #region IQ Polar View
    [DesignerCategory("")]
    public class PolarView : DualVerticalResultsView, IGraphContainer
    {
        private IContainer components = null;
        private IMeasurement m_ParentMeas;
        private T2EVMViewContainer m_ParentDisplay;
        private PolarResultMetrics m_PolarResultMetrics;
        private PolarResultControl m_PolarResultControl;
               
        /// <summary>
        /// Constructor
        /// </summary>
        public PolarView(IMeasurement parent, T2EVMViewContainer display)
        {
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            InitializeComponent();

            // This call needs the fields set above, because it passes them to both child
            // constructors.
            AssignResultControls();

            Name = "T2 EVM I/Q Polar View";
        }

        /// <summary>
        ///  Clean up any resources being used.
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


        #region CodeGenerated Initialization
        /// <summary>
        /// Sizes the left pane to 268 by 616 pixels and the right pane to 564 by 616, and loads the
        /// dock layout from resources. The docking setup sits between BeginInit and EndInit so that
        /// it is applied as one batch.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PolarView));
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this._dockingManager.SetEnableDocking(this._leftView, true);
            this._leftView.Name = "_leftView";
            this._leftView.Size = new System.Drawing.Size(268, 616);
            this._dockingManager.SetEnableDocking(this._rightView, true);
            this._rightView.Name = "_rightView";
            this._rightView.Size = new System.Drawing.Size(564, 616);
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this._leftView, "_leftView");
            this._dockingManager.SetDockIcon(this._leftView, -1);
            this._dockingManager.SetFloatOnly(this._leftView, false);
            this._dockingManager.SetAutoHideOnLoad(this._leftView, false);
            this._dockingManager.SetHiddenOnLoad(this._leftView, false);
            this._dockingManager.SetDockLabel(this._rightView, "_rightView");
            this._dockingManager.SetDockIcon(this._rightView, -1);
            this._dockingManager.SetFloatOnly(this._rightView, false);
            this._dockingManager.SetAutoHideOnLoad(this._rightView, false);
            this._dockingManager.SetHiddenOnLoad(this._rightView, false);
            this.Name = "IqMeasuredPolarView";
            this.Size = new System.Drawing.Size(848, 616);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
        }
        #endregion

        /// <summary>
        /// Creates both children and hands them to the base as the left and right results. It then
        /// makes the polar control the current window.
        /// </summary>
        private void AssignResultControls()
        {
            m_PolarResultMetrics = new PolarResultMetrics(m_ParentMeas, m_ParentDisplay);
            m_PolarResultControl = new PolarResultControl(m_ParentMeas, m_ParentDisplay, this);

            base.LeftResult = m_PolarResultMetrics;
            base.RightResult = m_PolarResultControl;

            ((Control)m_PolarResultMetrics).BackColor = SystemColors.ControlText;
            ((Control)m_PolarResultMetrics).Dock = DockStyle.Fill;
            CurrentWindow = m_PolarResultControl;
        }

        /// <summary>
        /// Base activation runs first, and then each child subscribes to its parameters.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            m_PolarResultControl.ControlActivate();
            m_PolarResultMetrics.ControlActivate();
        }

        /// <summary>
        /// Mirrors Activate so that each subscription made there is removed.
        /// </summary>
        protected override void InActivate()
        {
            base.InActivate();
            m_PolarResultControl.ControlInactivate();
            m_PolarResultMetrics.ControlInactivate();
        }

        #region Code To Support External Use

        /// <summary>
        /// Redraws the numeric metrics first and then the polar control.
        /// </summary>
        public void DrawResults()
        {
            m_PolarResultMetrics.DrawResults();
            m_PolarResultControl.DrawResults();
        }

        #region IGraphContainer Members
        /// <summary>
        /// read-only property for accessing the list of Graphs in the Results container
        /// </summary>
        public ArrayList Graphs
        {
            get
            {
                // Builds a new, empty list on each access, so this container reports no graphs.
                ArrayList graphs = new ArrayList();
                return graphs;
            }
        }
       
        public PolarResultControl PolarResultControl
        {
            get { return m_PolarResultControl; }
        }

        #endregion
        #endregion

        public void PrepareResources()
        {
        }

        public void ReleaseResources()
        {
            // Release is passed only to the polar control; the metrics pane is not called here.
            m_PolarResultControl.ReleaseResources();
        }
    }
    #endregion
}
