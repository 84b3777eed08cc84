/*
 * Hosts three error result controls, for EVM, magnitude error and phase error, as docked windows
 * of one results view and drives them together. The constructor stores the measurement and
 * display, builds the controls with them, orders and adds them as windows with EVM current, and
 * then sets each control's graph title, unit and name. DrawResults pushes new results into each
 * control and refreshes it. Graphs hands the three graphs out for export, and ReleaseResources
 * forwards to each control.
 */
using System.Collections;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Measurements;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Xsa.Presentation.MainModel.Display;
using Xsa.Presentation.DrawEngineBase;


namespace Agilent.SA.Measurements.Cdma2kRho
{
    /// <summary>
    /// Summary description for IQErrorView.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class IQErrorView : ResultsView, IGraphContainer
    {
        private MagErrorResultControl m_MagErrorResultControl;
        private PhaseErrorResultControl m_PhaseErrorResultControl;
        private EvmResultControl m_EvmResultControl;

        private System.ComponentModel.IContainer components = null;

        private IMeasurement m_ParentMeas;
        private RhoCdma2kViewContainer m_ParentDisplay;


        public IQErrorView(IMeasurement parent, RhoCdma2kViewContainer display)
        {
            // These fields must be set before InitializeComponent, because it passes them to the
            // three result control constructors.
            m_ParentMeas = parent;
            m_ParentDisplay = display;

            InitializeComponent();
            m_EvmResultControl.NextWindowOrder = 1; //apply the order to avoid the re-sorting 
            m_MagErrorResultControl.NextWindowOrder = 2;
            m_PhaseErrorResultControl.NextWindowOrder = 3;

            // Windows are added in the same order as their NextWindowOrder values, with EVM first.
            this.AddWindow(m_EvmResultControl);
            this.AddWindow(m_MagErrorResultControl);
            this.AddWindow(m_PhaseErrorResultControl);
            this.CurrentWindow = m_EvmResultControl;
            this.Name = "QPSK EVM Error View";

            // Runs last because it configures graphs on controls that InitializeComponent creates.
            AssignResultControls();
        }

        private void AssignResultControls()
        {
            // EVM and magnitude error use a linear vector-ratio Y unit and phase error uses a
            // phase unit; the draw line of each graph is hidden.
            m_EvmResultControl.InitializeTimeDomainGraph("EVM", YUnitType.VectorRatioLinear);
            m_EvmResultControl.EvmTimeDomainGraph.DrawLine.Visible = false;

            m_MagErrorResultControl.InitializeTimeDomainGraph("Mag Error", YUnitType.VectorRatioLinear);
            m_MagErrorResultControl.EvmTimeDomainGraph.DrawLine.Visible = false;

            m_PhaseErrorResultControl.InitializeTimeDomainGraph("Phase Error", YUnitType.Phase);
            m_PhaseErrorResultControl.EvmTimeDomainGraph.DrawLine.Visible = false;

            m_EvmResultControl.EvmTimeDomainGraph.Name = NameStrings.GraphCompostieEvm;
            m_MagErrorResultControl.EvmTimeDomainGraph.Name = NameStrings.GraphCompositeMagError;
            m_PhaseErrorResultControl.EvmTimeDomainGraph.Name = NameStrings.GraphCompositePhaseError;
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


        #region Component Designer generated code
        /// <summary>
        /// Builds the controls first, then configures the docking manager between BeginInit and
        /// EndInit. The saved layout is read from this class's resources, and each control gets a
        /// dock label, docking enabled and a 120x232 desired size.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IQErrorView));
            this.m_EvmResultControl = new EvmResultControl(m_ParentMeas, m_ParentDisplay);
            m_MagErrorResultControl = new MagErrorResultControl(m_ParentMeas, m_ParentDisplay);
            m_PhaseErrorResultControl = new PhaseErrorResultControl(m_ParentMeas, m_ParentDisplay);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_EvmResultControl, "EvmResultControl");
            this._dockingManager.SetDockLabel(this.m_MagErrorResultControl, "m_MagErrorResultControl");
            this._dockingManager.SetDockLabel(this.m_PhaseErrorResultControl, "PhaseErrorResultControl");
            // 
            // m_EvmResultControl
            // 
            this.m_EvmResultControl.Caption = "";
            this.m_EvmResultControl.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_EvmResultControl, true);
            this.m_EvmResultControl.Location = new System.Drawing.Point(1, 21);
            this.m_EvmResultControl.Name = "m_EvmResultControl";
            this.m_EvmResultControl.ResultName = "EVM";
            this.m_EvmResultControl.Size = new System.Drawing.Size(838, 180);
            this.m_EvmResultControl.TabIndex = 0;
            // 
            // m_MagErrorResultControl
            // 
            this.m_MagErrorResultControl.Caption = "";
            this.m_MagErrorResultControl.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_MagErrorResultControl, true);
            this.m_MagErrorResultControl.Location = new System.Drawing.Point(1, 21);
            this.m_MagErrorResultControl.Name = "m_MagErrorResultControl";
            this.m_MagErrorResultControl.ResultName = "Mag Error";
            this.m_MagErrorResultControl.Size = new System.Drawing.Size(838, 149);
            this.m_MagErrorResultControl.TabIndex = 0;
            // 
            // m_PhaseErrorResultControl
            // 
            this.m_PhaseErrorResultControl.Caption = "";
            this.m_PhaseErrorResultControl.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_PhaseErrorResultControl, true);
            this.m_PhaseErrorResultControl.Location = new System.Drawing.Point(1, 21);
            this.m_PhaseErrorResultControl.Name = "m_PhaseErrorResultControl";
            this.m_PhaseErrorResultControl.ResultName = "Phase Error";
            this.m_PhaseErrorResultControl.Size = new System.Drawing.Size(838, 159);
            this.m_PhaseErrorResultControl.TabIndex = 0;
            // 
            // IQErrorView
            // 
            this.Name = "IQErrorView";
            this.Size = new System.Drawing.Size(840, 540);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

        }
        #endregion

        #region IGraphContainer Members

        /// <summary>
        /// The list of Graphs in this view which can be exported.
        /// </summary>
        public System.Collections.ArrayList Graphs
        {
            get
            {
                // Builds a new list on each call, holding the three graphs in EVM, magnitude,
                // phase order.
                System.Collections.ArrayList graphs = new System.Collections.ArrayList();
                graphs.Add(DisplayUtilities.GetGraph(m_EvmResultControl));
                graphs.Add(DisplayUtilities.GetGraph(m_MagErrorResultControl));
                graphs.Add(DisplayUtilities.GetGraph(m_PhaseErrorResultControl));
                return graphs;
            }
        }

        #endregion

        public void DrawResults()
        {
            // Each control gets its trace update before its trace refresh. The ScalarResults calls
            // reach only the default branch of OnRefresh and do nothing in these controls.
            m_MagErrorResultControl.OnResultsUpdated();
            m_MagErrorResultControl.OnRefresh(this, new RefreshEventArgs("TraceResults"));
            m_MagErrorResultControl.OnRefresh(this, new RefreshEventArgs("ScalarResults"));

            m_PhaseErrorResultControl.OnResultsUpdated();
            m_PhaseErrorResultControl.OnRefresh(this, new RefreshEventArgs("TraceResults"));
            m_PhaseErrorResultControl.OnRefresh(this, new RefreshEventArgs("ScalarResults"));

            m_EvmResultControl.OnResultsUpdated();
            m_EvmResultControl.OnRefresh(this, new RefreshEventArgs("TraceResults"));
            m_EvmResultControl.OnRefresh(this, new RefreshEventArgs("ScalarResults"));
        }
        public MagErrorResultControl MagErrorResultControl { get { return m_MagErrorResultControl; } }
        public PhaseErrorResultControl PhaseErrorResultControl { get { return m_PhaseErrorResultControl; } }
        public EvmResultControl EvmResultControl { get { return m_EvmResultControl; } }

        /// <summary>
        /// Does nothing; the controls' own PrepareResources methods are not called from here.
        /// </summary>
        public void PrepareResources()
        {
        }

        public void ReleaseResources()
        {
            // Each control's ReleaseResources only calls its base implementation.
            m_MagErrorResultControl.ReleaseResources();
            EvmResultControl.ReleaseResources();
            PhaseErrorResultControl.ReleaseResources();
        }

        public delegate void LineUpdated(int a);
    }
}
