/*
 * Builds a docked results view that shows three uplink windows for a code-domain WCDMA
 * measurement: an IQ-phase code-domain bar graph, a symbol power graph and a demodulated bits
 * table. The designer routine creates the three controls and restores a saved dock layout. The
 * measurement constructor then registers them as windows, makes the bar graph current and fetches
 * the measurement's data dictionary. The three public properties store the controls in the shared
 * view container when one was passed in, and in this view's own fields otherwise, so a
 * container-backed view leaves those fields null.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.CodeDomainWcdma;

using BaseResult = Agilent.SA.Application.Controls.ResultControl;

namespace Agilent.SA.Measurements.CodeDomainWcdma
{
  [System.ComponentModel.DesignerCategory("")]
  public class DemodBitsViewUplink : ResultsView
  {
    #region Components

    private System.ComponentModel.IContainer			components	= null;
    CdpWcdmaMeasurement m_cdpWcdmaMeasurement	= null;
    IDataDictionary		m_data = null;
    CdpWcdmaViewContainer _viewContainer;
    CodeDomainBarGraphIqPhase _cdpGraphIqPhase;
    DemodBitsTable _demodBitsTableUplink;
    SymbolPowerInChipGraph _symbolPowerGraphUplink;

    #endregion   // Components

    #region Construction

    /// <summary> Constructor. </summary>
    public DemodBitsViewUplink()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }
    /// <summary>
    /// Casts theMeas to CdpWcdmaMeasurement, so a measurement of any other type makes the cast
    /// throw after the windows have already been added.
    /// </summary>
    public DemodBitsViewUplink(IMeasurement theMeas, CdpWcdmaViewContainer viewContainer)
    {
		// The container must be set before InitializeComponent, because the three graph properties
		// read and write through it.
		_viewContainer = viewContainer;

      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      // The registration order matches the NextWindowOrder values 1, 2 and 3 set in
      // InitializeComponent.
      AddWindow(CdpGraphIqPhase);
      AddWindow(SymbolPowerGraphUplink);
      AddWindow(DemodBitsTableUplink);

      CurrentWindow = CdpGraphIqPhase;

      // Initialize the references to the data object used in this measurement
      // The m_data dictionay is the connection to the CDP plot
      m_cdpWcdmaMeasurement = (CdpWcdmaMeasurement)theMeas;

      m_data = ((IDataContainer)m_cdpWcdmaMeasurement).DataDictionary;
      _dockingManager.DisallowFloating = true;

      this.CdpGraphIqPhase.Resize();
    }

    #endregion  //Construction

    #region Component Designer generated code

    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the three controls through the properties, so with a view container they are written
    /// into it. The dock layout is read from the embedded resource stream between BeginInit and
    /// EndInit, and each control's dock label equals its ResultName.
    /// </summary>
    private void InitializeComponent()
    {
	    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Agilent.SA.Measurements.CodeDomainWcdma.DemodBitsViewUplink));
	    this.DemodBitsTableUplink = new Agilent.SA.Measurements.CodeDomainWcdma.DemodBitsTable();
	    this.CdpGraphIqPhase = new Agilent.SA.Measurements.CodeDomainWcdma.CodeDomainBarGraphIqPhase();
	    this.SymbolPowerGraphUplink = new Agilent.SA.Measurements.CodeDomainWcdma.SymbolPowerInChipGraph();
	    ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
	    this.SuspendLayout();
	    // 
	    // _dockingManager
	    // 
	    this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
	    this._dockingManager.SetDockLabel(this.DemodBitsTableUplink, "DemodBitsTable");
	    this._dockingManager.SetDockLabel(this.CdpGraphIqPhase, "CodeDomainBarGraphIqPhase");
	    this._dockingManager.SetDockLabel(this.SymbolPowerGraphUplink, "SymbolPowerGraph");
	    // 
	    // DemodBitsTableUplink
	    // 
	    this.DemodBitsTableUplink.Caption = "";
	    this.DemodBitsTableUplink.DefaultGraph = null;
	    this.DemodBitsTableUplink.DesiredSize = new System.Drawing.Size(120, 232);
	    this._dockingManager.SetEnableDocking(this.DemodBitsTableUplink, true);
	    this.DemodBitsTableUplink.Location = new System.Drawing.Point(1, 1);
	    this.DemodBitsTableUplink.Name = "m_demodBitsTableUplink";
	    this.DemodBitsTableUplink.NextWindowOrder = 3;
	    this.DemodBitsTableUplink.ResultName = "DemodBitsTable";
	    this.DemodBitsTableUplink.Size = new System.Drawing.Size(798, 334);
	    this.DemodBitsTableUplink.TabIndex = 3;
	    // 
	    // CdpGraphIqPhase
	    // 
	    this.CdpGraphIqPhase.Caption = "";
	    this.CdpGraphIqPhase.DesiredSize = new System.Drawing.Size(120, 232);
	    this._dockingManager.SetEnableDocking(this.CdpGraphIqPhase, true);
	    this.CdpGraphIqPhase.Location = new System.Drawing.Point(1, 1);
	    this.CdpGraphIqPhase.Name = "m_cdpGraphIqPhase";
	    this.CdpGraphIqPhase.NextWindowOrder = 1;
	    this.CdpGraphIqPhase.ResultName = "CodeDomainBarGraphIqPhase";
	    this.CdpGraphIqPhase.Size = new System.Drawing.Size(396, 338);
	    this.CdpGraphIqPhase.TabIndex = 1;
	    // 
	    // SymbolPowerGraphUplink
	    // 
	    this.SymbolPowerGraphUplink.Caption = "";
	    this.SymbolPowerGraphUplink.DefaultMetrics = null;
	    this.SymbolPowerGraphUplink.DesiredSize = new System.Drawing.Size(120, 232);
	    this._dockingManager.SetEnableDocking(this.SymbolPowerGraphUplink, true);
	    this.SymbolPowerGraphUplink.Location = new System.Drawing.Point(1, 1);
	    this.SymbolPowerGraphUplink.Name = "m_symbolPowerGraphUplink";
	    this.SymbolPowerGraphUplink.NextWindowOrder = 2;
	    this.SymbolPowerGraphUplink.ResultName = "SymbolPowerGraph";
	    this.SymbolPowerGraphUplink.Size = new System.Drawing.Size(396, 338);
	    this.SymbolPowerGraphUplink.TabIndex = 2;
	    // 
	    // DemodBitsViewUplink
	    // 
	    this.Name = "DemodBitsViewUplink";
	    this.Size = new System.Drawing.Size(800, 680);
	    ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
	    this.ResumeLayout(false);

    }	
    #endregion

    #region Public Property

    /// <summary>
    /// When a view container is given, the designer code stores the created graphs in the shared
    /// view container; otherwise they are kept in this view.
    /// </summary>
    public CodeDomainBarGraphIqPhase CdpGraphIqPhase { get { return _viewContainer != null ? _viewContainer.CdpGraphIqPhase : _cdpGraphIqPhase; } set{ if (_viewContainer != null) _viewContainer.CdpGraphIqPhase=value; else _cdpGraphIqPhase=value; }}
    public DemodBitsTable DemodBitsTableUplink { get { return _viewContainer != null ? _viewContainer.DemodBitsTableUplink : _demodBitsTableUplink; } set { if (_viewContainer != null) _viewContainer.DemodBitsTableUplink=value; else _demodBitsTableUplink=value; } }
    public SymbolPowerInChipGraph SymbolPowerGraphUplink { get { return _viewContainer != null ? _viewContainer.SymbolPowerGraphUplink : _symbolPowerGraphUplink; } set { if (_viewContainer != null) _viewContainer.SymbolPowerGraphUplink = value; else _symbolPowerGraphUplink = value; }}

    #endregion
  }
}
