using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Measurements.QpskEvm;


namespace Agilent.SA.Measurements.WcdmaRho
{
	/// <summary>
	/// Summary description for CdpView.
	/// </summary>
    [DesignerCategory("")]
    public class CdpViewDownlink : ResultsView, IRhoCdpView
    {
        /// <summary>
        /// Both child windows are stored on this container once it is set; until then they are
        /// held on the view itself.
        /// </summary>
        private RhoWcdmaViewContainer m_ParentDisplay;

        private CodeDomainBarGraph m_CodeDomainBarGraph;
        private ActiveChannelResultControlDL m_ActiveChannelResultControl;

        /// <summary>
        /// The parameterless constructor holds the child windows on the view, as m_ParentDisplay is
        /// still null at this point; the two-argument constructor sets it after this body has run
        /// and then stores the child windows on the container.
        /// </summary>
        public CdpViewDownlink()
        {
            // Required for Windows.Forms Class Composition Designer support
            InitializeComponent();

            // code domain power bar graph and active channel result control
            AddWindow(CodeDomainBarGraph);

            // add the new active channel result control to the display
            AddWindow(IActiveChResultControl);
            // The bar graph starts as the active window, ahead of the channel table.
            CurrentWindow = CodeDomainBarGraph;

        }

        public CdpViewDownlink(RhoWcdmaMeasurement theMeas, RhoWcdmaViewContainer theView)
            : this()
        {
            m_ParentDisplay = theView;
            CodeDomainBarGraph = m_CodeDomainBarGraph;
            ActiveChannelResultControl = m_ActiveChannelResultControl;
        }

        #region Windows.Forms Class Composition Designer Generated Code
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">flag determining disposal of resources</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Windows.Forms Class Composition Designer support
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CdpViewDownlink));
			this.CodeDomainBarGraph = new Agilent.SA.Measurements.WcdmaRho.CodeDomainBarGraph();
			this.ActiveChannelResultControl = new Agilent.SA.Measurements.WcdmaRho.ActiveChannelResultControlDL();
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
			this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
			this._dockingManager.SetDockLabel(this.CodeDomainBarGraph, "CodeDomainBarGraph");
			this._dockingManager.SetDockLabel(this.ActiveChannelResultControl, "ActiveChannelResultControl");
			// 
			// CodeDomainBarGraph
			// 
			this.CodeDomainBarGraph.Caption = "";
			this.CodeDomainBarGraph.DesiredSize = new System.Drawing.Size(120, 232);
			this._dockingManager.SetEnableDocking(this.CodeDomainBarGraph, true);
			this.CodeDomainBarGraph.Location = new System.Drawing.Point(1, 21);
			this.CodeDomainBarGraph.Name = "m_CodeDomainBarGraph";
			this.CodeDomainBarGraph.ResultName = "CodeDomainBarGraph";
			this.CodeDomainBarGraph.Size = new System.Drawing.Size(742, 218);
			this.CodeDomainBarGraph.TabIndex = 0;
			// 
			// ActiveChannelResultControl
			// 
			this.ActiveChannelResultControl.Caption = "";
			this.ActiveChannelResultControl.DesiredSize = new System.Drawing.Size(120, 232);
			this._dockingManager.SetEnableDocking(this.ActiveChannelResultControl, true);
			this.ActiveChannelResultControl.Location = new System.Drawing.Point(1, 21);
			this.ActiveChannelResultControl.Name = "m_ActiveChannelResultControl";
			this.ActiveChannelResultControl.ParentMeas = null;
			this.ActiveChannelResultControl.ResultName = "ActiveChannelResultControl";
			this.ActiveChannelResultControl.Size = new System.Drawing.Size(742, 214);
			this.ActiveChannelResultControl.TabIndex = 1;
			// 
			// CdpView
			// 
			this.Name = "CdpView";
			this.Size = new System.Drawing.Size(744, 480);
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
		}
		#endregion 

        #region Public Properties/Methods

        /// <summary>
        /// A new list is built on each call and holds only the bar graph.
        /// </summary>
        public System.Collections.ArrayList Graphs
        {
            get
            {
                System.Collections.ArrayList graphs = new ArrayList();
                graphs.Add(QpskEvm.DisplayUtilities.GetGraph(CodeDomainBarGraph));
                return graphs;
            }
        }

        public CodeDomainBarGraph CodeDomainBarGraph
        {
            get
            {
                return m_ParentDisplay != null ? m_ParentDisplay.CodeDomainBarGraph : m_CodeDomainBarGraph;
            }
            set
            {
                m_CodeDomainBarGraph = value;
                if (m_ParentDisplay != null) m_ParentDisplay.CodeDomainBarGraph = value;
            }
        }
        public ActiveChannelResultControlDL ActiveChannelResultControl
        {
            get
            {
                return m_ParentDisplay != null ? m_ParentDisplay.ActiveChannelResultControl : m_ActiveChannelResultControl;
            }
            set
            {
                m_ActiveChannelResultControl = value;
                if (m_ParentDisplay != null) m_ParentDisplay.ActiveChannelResultControl = value;
            }
        }
        public IActiveChannelResultControl IActiveChResultControl
        {
            get
            {
                return ActiveChannelResultControl;
            }
        }

        public RhoWcdmaMeasurement ParentMeasCdpViewDownlink
        {
            get
            {
                return m_ParentDisplay.ParentMeas;
            }
        }
        #endregion
    }
}
