/*
 * Builds the uplink code-domain view from two child controls: an IQ-phase code-domain bar graph
 * and an active-channel results table. Both are docked as windows, and the bar graph is selected
 * first. When a measurement and a view container are given, both controls are also handed to that
 * container. The property setters keep the container's copies in step with this view's fields.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.WcdmaRho
{
    /// <summary>
    /// Summary description for CdpViewUplink.
    /// </summary>
    [DesignerCategory("")]
    public class CdpViewUplink : ResultsView, IRhoCdpView, IResultsView, IGraphContainer
    {
        private RhoWcdmaMeasurement m_ParentMeas;
        private RhoWcdmaViewContainer m_ParentDisplay;
        private CodeDomainBarGraphIqPhase m_CdpBarGraphUplink;
        private ActiveChannelResultControlUL m_ActiveChannelResultControlUplink;
        private IContainer components;

        /// <summary>
        /// InitializeComponent must run first, because AddWindow and CurrentWindow use the controls
        /// it creates.
        /// </summary>
        public CdpViewUplink()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Add all our windows
            AddWindow(CdpBarGraphUplink);
            AddWindow(ActiveChannelResultControlUplink);

            CurrentWindow = CdpBarGraphUplink;
        }

        /// <summary>
        /// The chained this() runs while m_ParentDisplay is still null, so the setters called
        /// inside InitializeComponent did not reach the container; the next lines pass both
        /// controls to it explicitly.
        /// </summary>
        public CdpViewUplink(RhoWcdmaMeasurement theMeas, RhoWcdmaViewContainer theView) : this()
        {
            m_ParentMeas = theMeas;
            m_ParentDisplay = theView;
            m_ParentDisplay.CdpBarGraphUplink = m_CdpBarGraphUplink;
            m_ParentDisplay.ActiveChannelResultControlUplink = m_ActiveChannelResultControlUplink;

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose; the base class is
            // disposed in both cases.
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CdpViewUplink));
            CdpBarGraphUplink = new CodeDomainBarGraphIqPhase();
            ActiveChannelResultControlUplink = new ActiveChannelResultControlUL();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();

            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));

            this._dockingManager.SetDockLabel(CdpBarGraphUplink, "CodeDomainBarGraphIqPhase");
            this._dockingManager.SetDockLabel(ActiveChannelResultControlUplink, "ActiveChannelResultControlUL");

            // 
            // CdpBarGraphUplink
            // 
            CdpBarGraphUplink.Caption = "";
            CdpBarGraphUplink.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.CdpBarGraphUplink, true);
            this.CdpBarGraphUplink.Location = new System.Drawing.Point(1, 21);
            this.CdpBarGraphUplink.Name = "m_CodeDomainBarGraphUplink";

            CdpBarGraphUplink.ResultName = "CodeDomainBarGraphIqPhase";
            
            this.CdpBarGraphUplink.Size = new System.Drawing.Size(806, 248);
            this.CdpBarGraphUplink.TabIndex = 0;

            // 
            // ActiveChannelResultControlUplink
            // 
            ActiveChannelResultControlUplink.Caption = "";
            ActiveChannelResultControlUplink.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.ActiveChannelResultControlUplink, true);
            this.ActiveChannelResultControlUplink.Location = new System.Drawing.Point(1, 21);
            this.ActiveChannelResultControlUplink.Name = "m_ActiveChannelResultControlUplink";
            this.ActiveChannelResultControlUplink.ParentMeas = null;

            ActiveChannelResultControlUplink.ResultName = "ActiveChannelResultControlUL";

            this.ActiveChannelResultControlUplink.Size = new System.Drawing.Size(806, 200);
            this.ActiveChannelResultControlUplink.TabIndex = 1;

            // 
            // CdpViewUplink
            // 
            this.Name = "CdpViewUplink";
            this.Size = new System.Drawing.Size(808, 496);
            this.Location = new System.Drawing.Point(111, 111);

            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
        }
        #endregion

        #region public properties
        public CodeDomainBarGraphIqPhase CdpBarGraphUplink
        {
            // The view keeps its own bar graph and shares it with the parent display once the
            // parent is known; a set then also replaces the parent's instance.
            get { return m_CdpBarGraphUplink; }
            set { m_CdpBarGraphUplink = value; if (m_ParentDisplay != null) m_ParentDisplay.CdpBarGraphUplink = value; }
        }
        public ActiveChannelResultControlUL ActiveChannelResultControlUplink
        {
            // The results table is kept and shared with the parent display in the same way as the bar graph.
            get { return m_ActiveChannelResultControlUplink; }
            set { m_ActiveChannelResultControlUplink = value; if (m_ParentDisplay != null) m_ParentDisplay.ActiveChannelResultControlUplink = value; }
        }

        /// <summary>
        /// Reads the table back through the parent display, not the local field, so this needs the
        /// two-argument constructor.
        /// </summary>
        public Agilent.SA.Measurements.WcdmaRho.IActiveChannelResultControl IActiveChResultControl { get { return m_ParentDisplay.ActiveChannelResultControlUplink; }}

        public ArrayList Graphs
        {
            get
            {
                // A new list is built on each read, holding only the graph derived from the bar
                // graph; the results table is not included.
                ArrayList graphs = new ArrayList();

                graphs.Add(Agilent.SA.Measurements.QpskEvm.DisplayUtilities.GetGraph(CdpBarGraphUplink));

                return graphs;
            }
        }
        #endregion


    }
}
