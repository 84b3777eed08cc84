using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Vsa.UI.ObjectModel;
using System.Resources;
using Agilent.SA.Types;
using Agilent.SA.Data;
using Agilent.SA.Measurements.QpskEvm;
using Xsa.Presentation.DrawEngineBase;

using EvmTrace = Agilent.SA.Graph.DrawEngine.AProfile;
using ErrorTrace = Agilent.SA.Graph.DrawEngine.ATrace;
using Agilent.SA.Measurements.Dex;

using Agilent.SA.PlatformDatabase;
using System.IO;

namespace Agilent.SA.Measurements.WcdmaRho
{
    #region IQ Error Data and Result Views
    /// <summary>
    /// Display Form for the Measurement of Rho in CDMA
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class IQErrorView : ResultsView, IGraphContainer
    {
        public delegate void LineUpdated(int a);

        private System.ComponentModel.IContainer components;

        private IEvmViewContainer m_ParentDisplay;

        private RhoWcdmaViewContainer _viewContainer;
        
        #region Constructor functions   
        /// <summary>
        /// constructor
        /// </summary>
        public IQErrorView()
            : this((RhoWcdmaViewContainer)null)
        {
        }

        private IQErrorView(RhoWcdmaViewContainer viewContainer)
        {
            _viewContainer = viewContainer;
            InitializeComponent();

            this.EvmResultControl.NextWindowOrder = 1;
            this.MagErrorResultControl.NextWindowOrder = 2;
            this.PhaseErrorResultControl.NextWindowOrder = 3;

            AddWindow(EvmResultControl);
            AddWindow(MagErrorResultControl);
            AddWindow(PhaseErrorResultControl);

            CurrentWindow = EvmResultControl;
        }

        /// <summary>
        /// constructor with parameters
        /// </summary>
        public IQErrorView(IEvmMeasurement theMeasIqErrorView, IEvmViewContainer theView,RhoWcdmaViewContainer viewContainer)
            : this(viewContainer)
        {
            _viewContainer = viewContainer;
            this.ParentMeasIqErrorView = theMeasIqErrorView;
            this.m_ParentDisplay = theView;

            // Initialize the graphs using the user specified names
            ((GTCDrawEngineAdapter)(this.EvmResultControl.EvmTimeDomainGraph)).Name = NameStrings.GraphCompostieEvm;
            ((GTCDrawEngineAdapter)(this.MagErrorResultControl.EvmTimeDomainGraph)).Name = NameStrings.GraphCompositeMagError;
            ((GTCDrawEngineAdapter)(this.PhaseErrorResultControl.EvmTimeDomainGraph)).Name = NameStrings.GraphCompositePhaseError;
        }        
        #endregion

        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IQErrorView));
            this.EvmResultControl = new Agilent.SA.Measurements.WcdmaRho.EvmResultControl();
            this.MagErrorResultControl = new Agilent.SA.Measurements.WcdmaRho.MagErrorResultControl();
            this.PhaseErrorResultControl = new Agilent.SA.Measurements.WcdmaRho.PhaseErrorResultControl();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.EvmResultControl, "EvmResultControl");
            this._dockingManager.SetDockLabel(this.MagErrorResultControl, "m_MagErrorResultControl");
            this._dockingManager.SetDockLabel(this.PhaseErrorResultControl, "PhaseErrorResultControl");
            // 
            // m_EvmResultControl
            // 
            this.EvmResultControl.Caption = "";
            this.EvmResultControl.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.EvmResultControl, true);
            this.EvmResultControl.Location = new System.Drawing.Point(1, 21);
            this.EvmResultControl.Name = "m_EvmResultControl";
            this.EvmResultControl.ParentDisplay = null;
            this.EvmResultControl.ParentMeas = null;
            this.EvmResultControl.ResultName = "EVM";
            this.EvmResultControl.Size = new System.Drawing.Size(838, 180);
            this.EvmResultControl.TabIndex = 0;
            // 
            // m_MagErrorResultControl
            // 
            this.MagErrorResultControl.Caption = "";
            this.MagErrorResultControl.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.MagErrorResultControl, true);
            this.MagErrorResultControl.Location = new System.Drawing.Point(1, 21);
            this.MagErrorResultControl.Name = "m_MagErrorResultControl";
            this.MagErrorResultControl.ParentDisplay = null;
            this.MagErrorResultControl.ParentMeas = null;
            this.MagErrorResultControl.ResultName = "Mag Error";
            this.MagErrorResultControl.Size = new System.Drawing.Size(838, 149);
            this.MagErrorResultControl.TabIndex = 0;
            // 
            // m_PhaseErrorResultControl
            // 
            this.PhaseErrorResultControl.Caption = "";
            this.PhaseErrorResultControl.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.PhaseErrorResultControl, true);
            this.PhaseErrorResultControl.Location = new System.Drawing.Point(1, 21);
            this.PhaseErrorResultControl.Name = "m_PhaseErrorResultControl";
            this.PhaseErrorResultControl.ParentDisplay = null;
            this.PhaseErrorResultControl.ParentMeas = null;
            this.PhaseErrorResultControl.ResultName = "Phase Error";
            this.PhaseErrorResultControl.Size = new System.Drawing.Size(838, 159);
            this.PhaseErrorResultControl.TabIndex = 0;
            // 
            // IQErrorView
            // 
            this.Name = "IQErrorView";
            this.Size = new System.Drawing.Size(840, 540);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

        }
        #endregion

        #region IGraphContainer/Graph Methods
        /// <summary>
        /// Graphs
        /// </summary>
        public ArrayList Graphs
        {
            get
            {
                ArrayList  availableGraph = new ArrayList();

                availableGraph.Add(Agilent.SA.Measurements.QpskEvm.DisplayUtilities.GetGraph(EvmResultControl));
                availableGraph.Add(Agilent.SA.Measurements.QpskEvm.DisplayUtilities.GetGraph(MagErrorResultControl));
                availableGraph.Add(Agilent.SA.Measurements.QpskEvm.DisplayUtilities.GetGraph(PhaseErrorResultControl));
   
                return availableGraph;
            }
        }
        #endregion

        public MagErrorResultControl MagErrorResultControl
        {
            get { return _viewContainer.MagErrorResultControl; }
            set { _viewContainer.MagErrorResultControl = value; }
        }

        public PhaseErrorResultControl PhaseErrorResultControl
        {
            get { return _viewContainer.PhaseErrorResultControl; }
            set { _viewContainer.PhaseErrorResultControl = value; }
        }

        public EvmResultControl EvmResultControl
        {
            get { return _viewContainer.EvmResultControl; }
            set { _viewContainer.EvmResultControl = value; }
        }

        public IEvmMeasurement ParentMeasIqErrorView
        {
            get { return _viewContainer.ParentMeasIqErrorView; }
            set { _viewContainer.ParentMeasIqErrorView = value; }
        }
    }
    #endregion
}
