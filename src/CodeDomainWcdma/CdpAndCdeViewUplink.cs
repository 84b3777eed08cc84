/*
 * Builds the uplink results view that docks two IQ-phase bar graphs, one for CDP and one for CDE.
 * InitializeComponent creates them through the CdpGraphIqPhase and CdeGraphIqPhase properties.
 * With a CdpWcdmaViewContainer they are stored in its CdpGraphForCdpCdeViewUplink and
 * CdeGraphIqPhase slots, and without one in the view's own fields. The constructor then passes
 * both graphs to AddWindow, makes the CDP graph current, reads the measurement's data dictionary
 * and calls Resize on each graph.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;


namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    [System.ComponentModel.DesignerCategory("")]
    public class CdpAndCdeViewUplink : ResultsView
    {
        private System.ComponentModel.IContainer components = null;

        private CdpWcdmaMeasurement m_cdpWcdmaMeasurement;
        private IDataDictionary m_data = null;

        private CdpWcdmaViewContainer _viewContainer;
        private CodeDomainBarGraphIqPhase m_cdpGraphIqPhase;
        private CodeDomainBarGraphIqPhase m_cdeGraphIqPhase;

        public CdpAndCdeViewUplink()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }


        public CdpAndCdeViewUplink(IMeasurement theMeas,CdpWcdmaViewContainer viewContainer)
        {
            // Must precede InitializeComponent, whose property assignments send the new graphs
            // into this container.
            _viewContainer = viewContainer;
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            AddWindow(CdpGraphIqPhase);
            AddWindow(CdeGraphIqPhase);
            CurrentWindow = CdpGraphIqPhase;

            // A measurement of another type makes this cast throw; a null one passes and then
            // fails at the DataDictionary read below.
            m_cdpWcdmaMeasurement = (CdpWcdmaMeasurement)theMeas;

            // Get the DataDictionary for getting the data out of the measurement.
            IDataContainer container = m_cdpWcdmaMeasurement as IDataContainer;
            m_data = container.DataDictionary;
            // Resize runs only after InitializeComponent has set each graph's Size and docking. It
            // goes through the property, so it reaches the same instance the container holds.
            CdpGraphIqPhase.Resize();
            CdeGraphIqPhase.Resize();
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

        public CodeDomainBarGraphIqPhase CdpGraphIqPhase
        {
            // This graph uses the container's CdpGraphForCdpCdeViewUplink slot, not
            // CdpGraphIqPhase. IqSymbolPolarViewUplink on the same container therefore builds its
            // own CDP bar graph instead of replacing this one.
            get { return _viewContainer != null ? _viewContainer.CdpGraphForCdpCdeViewUplink : m_cdpGraphIqPhase; }
            set { if (_viewContainer != null) _viewContainer.CdpGraphForCdpCdeViewUplink = value; else m_cdpGraphIqPhase = value; }
        }

        public CodeDomainBarGraphIqPhase CdeGraphIqPhase
        {
            get { return _viewContainer != null ? _viewContainer.CdeGraphIqPhase : m_cdeGraphIqPhase; }
            set { if (_viewContainer != null) _viewContainer.CdeGraphIqPhase = value; else m_cdeGraphIqPhase = value; }
        }


        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CdpAndCdeViewUplink));
            CdpGraphIqPhase = new CodeDomainBarGraphIqPhase();
            CdeGraphIqPhase = new CodeDomainBarGraphIqPhase();
            ((System.ComponentModel.ISupportInitialize)(_dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            _dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            _dockingManager.SetDockLabel(this.CdpGraphIqPhase, "CodeDomainBarGraphIqPhase");
            _dockingManager.SetDockLabel(this.CdeGraphIqPhase, "CodeDomainBarGraphIqPhase");
            // 
            // m_cdpGraphIqPhase
            // 
            this.CdpGraphIqPhase.Caption = "";
            this.CdpGraphIqPhase.DesiredSize = new System.Drawing.Size(120, 232);
            _dockingManager.SetEnableDocking(this.CdpGraphIqPhase, true);
            this.CdpGraphIqPhase.Location = new System.Drawing.Point(1, 1);
            this.CdpGraphIqPhase.Name = "m_cdpGraphIqPhase";
            this.CdpGraphIqPhase.NextWindowOrder = 1;
            this.CdpGraphIqPhase.ResultName = "CodeDomainBarGraphIqPhase";
            this.CdpGraphIqPhase.Size = new System.Drawing.Size(694, 250);
            this.CdpGraphIqPhase.TabIndex = 1;
            // 
            // m_cdeGraphIqPhase
            // 
            this.CdeGraphIqPhase.Caption = "";
            this.CdeGraphIqPhase.DesiredSize = new System.Drawing.Size(120, 232);
            _dockingManager.SetEnableDocking(this.CdeGraphIqPhase, true);
            this.CdeGraphIqPhase.Location = new System.Drawing.Point(1, 1);
            this.CdeGraphIqPhase.Name = "m_cdeGraphIqPhase";
            this.CdeGraphIqPhase.NextWindowOrder = 2;
            this.CdeGraphIqPhase.ResultName = "CodeDomainBarGraphIqPhase";
            this.CdeGraphIqPhase.Size = new System.Drawing.Size(694, 246);
            this.CdeGraphIqPhase.TabIndex = 2;
            // 
            // CdpAndCdeViewUplink
            // 
            this.Name = "CdpAndCdeViewUplink";
            this.Size = new System.Drawing.Size(696, 504);
            ((System.ComponentModel.ISupportInitialize)(_dockingManager)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }


}
