/*
 * A results view that docks a code-domain power graph, a symbol power graph and the bits table.
 * When it has a view container, the control properties read from and write to the container, so
 * the controls created in InitializeComponent are stored there; otherwise the view keeps them in
 * its own fields. The constructor registers the three controls as windows, makes the code power
 * graph current, and takes the data dictionary from the measurement.
 */
using System.IO;
using System.Drawing;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using System.ComponentModel;

namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// View for demod bits
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class DemodBitsViewDownlink : ResultsView
    {
        /// <summary>
        /// Docks the code power graph, the symbol power graph and the bits table together. The
        /// controls themselves are held by the view container, or by the view made without one.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private CdpWcdmaMeasurement m_cdpWcdmaMeasurement;
        private IDataDictionary m_data;
        /// <summary>
        /// Null when built by the parameterless constructor, which leaves the properties using this
        /// view's fields.
        /// </summary>
        CdpWcdmaViewContainer _viewContainer;
        private CodeDomainBarGraph m_cdpGraphDownlink;
        private SymbolPowerInChipGraph m_symbolPowerGraphDownlink;
        private DemodBitsTable m_demodBitsTableDownlink;

        /// <summary>
        /// Parameterless constructor for the designer
        /// </summary>
        public DemodBitsViewDownlink()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theMeas"></param>
        /// <param name="viewContainer" ></param>
        public DemodBitsViewDownlink(IMeasurement theMeas, CdpWcdmaViewContainer viewContainer)
        {
            // Must be set before InitializeComponent, because that method assigns the controls
            // through properties that write into the container when one is present.
            _viewContainer = viewContainer;
            InitializeComponent();

            // Added in the same order as their NextWindowOrder values 1, 2 and 3.
            AddWindow(CdpGraphDownlink);
            AddWindow(SymbolPowerGraphDownlink);
            AddWindow(DemodBitsTableDownlink);
            CurrentWindow = CdpGraphDownlink;
            // The cast throws if the measurement is not a CdpWcdmaMeasurement.
            m_cdpWcdmaMeasurement = (CdpWcdmaMeasurement)theMeas;
            m_data = ((IDataContainer)m_cdpWcdmaMeasurement).DataDictionary;
            _dockingManager.DisallowFloating = true;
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(DemodBitsViewDownlink));
            DemodBitsTableDownlink = new DemodBitsTable();
            CdpGraphDownlink = new CodeDomainBarGraph();
            SymbolPowerGraphDownlink = new SymbolPowerInChipGraph();
            ((ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(componentResourceManager.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.DemodBitsTableDownlink, "DemodBitsTable");
            this._dockingManager.SetDockLabel(this.CdpGraphDownlink, "CodeDomainBarGraph");
            this._dockingManager.SetDockLabel(this.SymbolPowerGraphDownlink, "SymbolPowerGraph");
            // 
            // DemodBitsTableDownlink
            // 
            this.DemodBitsTableDownlink.Caption = "";
            this.DemodBitsTableDownlink.DefaultGraph = null;
            this.DemodBitsTableDownlink.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.DemodBitsTableDownlink, true);
            this.DemodBitsTableDownlink.Location = new System.Drawing.Point(1, 1);
            this.DemodBitsTableDownlink.Name = "m_demodBitsTableDownlink";
            this.DemodBitsTableDownlink.NextWindowOrder = 3;
            this.DemodBitsTableDownlink.ResultName = "DemodBitsTable";
            this.DemodBitsTableDownlink.Size = new System.Drawing.Size(750, 246);
            this.DemodBitsTableDownlink.TabIndex = 3;
            // 
            // CdpGraphDownlink
            // 
            this.CdpGraphDownlink.Caption = "";
            this.CdpGraphDownlink.DefaultMetrics = null;
            this.CdpGraphDownlink.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.CdpGraphDownlink, true);
            this.CdpGraphDownlink.Location = new System.Drawing.Point(1, 1);
            this.CdpGraphDownlink.Name = "m_cdpGraphDownlink";
            this.CdpGraphDownlink.NextWindowOrder = 1;
            this.CdpGraphDownlink.ResultName = "CodeDomainBarGraph";
            this.CdpGraphDownlink.Size = new System.Drawing.Size(371, 250);
            this.CdpGraphDownlink.TabIndex = 1;
            // 
            // SymbolPowerGraphDownlink
            // 
            this.SymbolPowerGraphDownlink.Caption = "";
            this.SymbolPowerGraphDownlink.DefaultMetrics = null;
            this.SymbolPowerGraphDownlink.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.SymbolPowerGraphDownlink, true);
            this.SymbolPowerGraphDownlink.Location = new System.Drawing.Point(1, 1);
            this.SymbolPowerGraphDownlink.Name = "m_symbolPowerGraphDownlink";
            this.SymbolPowerGraphDownlink.NextWindowOrder = 2;
            this.SymbolPowerGraphDownlink.ResultName = "SymbolPowerGraph";
            this.SymbolPowerGraphDownlink.Size = new System.Drawing.Size(373, 250);
            this.SymbolPowerGraphDownlink.TabIndex = 2;
            // 
            // DemodBitsViewDownlink
            // 
            this.Name = "DemodBitsViewDownlink";
            this.Size = new System.Drawing.Size(752, 504);
            ((ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        /// <summary>
        /// Given a container, these properties delegate to it, so the created controls are stored
        /// there and shared with it rather than kept in this view; made without one, the view keeps them.
        /// </summary>
        public CodeDomainBarGraph CdpGraphDownlink
        {
            get
            {
                return _viewContainer != null ? _viewContainer.CdpGraphDownlink : m_cdpGraphDownlink;
            }
            set 
            {
                // With a container, setting replaces the container's control, so anything else
                // reading the container sees the new one.
                if (_viewContainer != null) _viewContainer.CdpGraphDownlink = value; else m_cdpGraphDownlink = value;
            }
        }
        public SymbolPowerInChipGraph SymbolPowerGraphDownlink
        {
            get
            {
                return _viewContainer != null ? _viewContainer.SymbolPowerGraphDownlink : m_symbolPowerGraphDownlink;
            }
            set 
            {
                if (_viewContainer != null) _viewContainer.SymbolPowerGraphDownlink = value; else m_symbolPowerGraphDownlink = value;
            }
        }
        public DemodBitsTable DemodBitsTableDownlink
        {
            get { return _viewContainer != null ? _viewContainer.DemodBitsTableDownlink : m_demodBitsTableDownlink; }
            set { if (_viewContainer != null) _viewContainer.DemodBitsTableDownlink = value; else m_demodBitsTableDownlink = value; }
        } 
      }
}
