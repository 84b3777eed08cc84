/*
 * Phase error versus symbol graph whose display is an IqErrorVsSymbolGraph filling the control.
 * The data handling is delegated to an IqErrorGraphHandler, which the constructor creates with a
 * "Phase Error" label and a phase-degree Y unit. InitializeParameters binds the handler to a
 * trace. Event connection, activation and resource release are all forwarded to the handler and
 * the graph.
 */
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
  /// <summary>
  /// PhaseErrorVsSymbolGraph is a derived control based on ResultControl.
  /// </summary>
  [System.ComponentModel.DesignerCategory("")]
  public class PhaseErrorVsSymbolGraph : Agilent.SA.Application.Controls.ResultControl
  {
    #region Private Members

    private Agilent.SA.Graph.IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph;
    private IqErrorGraphHandler m_iqErrorGraphHandler;
    private IDataDictionary _data;
    #endregion

    #region Public constructor and methods

    /// <summary>
    /// Constructor method
    /// </summary>
    /// <param name="data">IDataDictionary instance</param>
    public PhaseErrorVsSymbolGraph(Agilent.SA.InstInterfaces.IDataDictionary data)
    {
      _data = data;
      InitializeComponent();

        // Created after InitializeComponent, because the handler needs the graph instance that
        // method constructs.
        this.m_iqErrorGraphHandler = new IqErrorGraphHandler(this, this.m_iqErrorVsSymbolGraph, "Phase Error", Types.YUnitType.PhaseDegree, _data);
      DefaultGraph = this.m_iqErrorVsSymbolGraph;
    }

    /// <summary>
    /// InitializeComponent method
    /// </summary>
    private void InitializeComponent()
    {
        this.m_iqErrorVsSymbolGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
        this.SuspendLayout();
        // 
        // _border
        // 
        this._border.Name = "_border";
        this._border.Size = new System.Drawing.Size(440, 280);
        // 
        // m_iqErrorVsSymbolGraph
        // 
        this.m_iqErrorVsSymbolGraph.AllowDrop = true;
        this.m_iqErrorVsSymbolGraph.AnnIsLinesTopAuto = true;
        this.m_iqErrorVsSymbolGraph.AnnotationOn = true;
        this.m_iqErrorVsSymbolGraph.AnnXColor = System.Drawing.Color.White;
        this.m_iqErrorVsSymbolGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.SigMagItem;
        this.m_iqErrorVsSymbolGraph.AnnXTitle = "";
        this.m_iqErrorVsSymbolGraph.AnnXVisible = false;
        this.m_iqErrorVsSymbolGraph.AnnXYIsForeColor = true;
        this.m_iqErrorVsSymbolGraph.AnnYColor = System.Drawing.Color.White;
        this.m_iqErrorVsSymbolGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.SigMagItem;
        this.m_iqErrorVsSymbolGraph.AnnYTitle = "";
        this.m_iqErrorVsSymbolGraph.AnnYVisible = false;
        this.m_iqErrorVsSymbolGraph.BackColor = System.Drawing.Color.Black;
        this.m_iqErrorVsSymbolGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
        this.m_iqErrorVsSymbolGraph.DataAsStrings = new string[] {
        ""};
        this.m_iqErrorVsSymbolGraph.DataCount = 6;
        this.m_iqErrorVsSymbolGraph.DataXUnit = "";
        this.m_iqErrorVsSymbolGraph.DataYUnit = "";
        this.m_iqErrorVsSymbolGraph.DebugMask = 0;
        this.m_iqErrorVsSymbolGraph.DebugName = "";
        this.m_iqErrorVsSymbolGraph.Dock = System.Windows.Forms.DockStyle.Fill;
        this.m_iqErrorVsSymbolGraph.DrawAltColor = System.Drawing.Color.Yellow;
        this.m_iqErrorVsSymbolGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Line;
        this.m_iqErrorVsSymbolGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
        this.m_iqErrorVsSymbolGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Trace;
        this.m_iqErrorVsSymbolGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
        this.m_iqErrorVsSymbolGraph.DrawLineWidth = 0F;
        this.m_iqErrorVsSymbolGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Pixel;
        this.m_iqErrorVsSymbolGraph.DrawShapeSize = 180;
        this.m_iqErrorVsSymbolGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Circle;
        this.m_iqErrorVsSymbolGraph.DrawSymColor = System.Drawing.Color.Lime;
        this.m_iqErrorVsSymbolGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Symbol;
        this.m_iqErrorVsSymbolGraph.DrawSymPilotSize = 15F;
        this.m_iqErrorVsSymbolGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Symbol;
        this.m_iqErrorVsSymbolGraph.DrawSymStateSize = 15F;
        this.m_iqErrorVsSymbolGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.OnePixel;
        this.m_iqErrorVsSymbolGraph.GraticuleOn = true;
        this.m_iqErrorVsSymbolGraph.GridBackColor = System.Drawing.Color.Black;
        this.m_iqErrorVsSymbolGraph.GridBorderColor = System.Drawing.Color.Gray;
        this.m_iqErrorVsSymbolGraph.GridBorderLineWidth = 2F;
        this.m_iqErrorVsSymbolGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
        this.m_iqErrorVsSymbolGraph.GridColor = System.Drawing.Color.Gray;
        this.m_iqErrorVsSymbolGraph.GridLineWidth = 1F;
        this.m_iqErrorVsSymbolGraph.GridText = new string[] {
        ""};
        this.m_iqErrorVsSymbolGraph.GridVisible = true;
        this.m_iqErrorVsSymbolGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Lin;
        this.m_iqErrorVsSymbolGraph.GridXMaxDecades = 10;
        this.m_iqErrorVsSymbolGraph.GridXTicks = ((short)(10));
        this.m_iqErrorVsSymbolGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Lin;
        this.m_iqErrorVsSymbolGraph.GridYTicks = ((short)(10));
        this.m_iqErrorVsSymbolGraph.IsChanged = false;
        this.m_iqErrorVsSymbolGraph.IsCustomerMarker = false;
        this.m_iqErrorVsSymbolGraph.IsKeyTranslateEnable = false;
        this.m_iqErrorVsSymbolGraph.IsRefreshOnChanged = true;
        this.m_iqErrorVsSymbolGraph.Location = new System.Drawing.Point(0, 0);
        this.m_iqErrorVsSymbolGraph.MkrColor = System.Drawing.Color.Red;
        this.m_iqErrorVsSymbolGraph.MkrIsOnDataPoint = true;
        this.m_iqErrorVsSymbolGraph.MkrsCount = 0;
        this.m_iqErrorVsSymbolGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Normal;
        this.m_iqErrorVsSymbolGraph.MkrsIsAnnotVisible = true;
        this.m_iqErrorVsSymbolGraph.MkrsIsCustom = true;
        this.m_iqErrorVsSymbolGraph.MkrsIsKeyEnable = true;
        this.m_iqErrorVsSymbolGraph.MkrsIsMouseEnable = true;
        this.m_iqErrorVsSymbolGraph.MkrsLineWidth = 0F;
        this.m_iqErrorVsSymbolGraph.MkrVisible = false;
        this.m_iqErrorVsSymbolGraph.Name = "m_iqErrorVsSymbolGraph";
        this.m_iqErrorVsSymbolGraph.NumHDisplayLines = 2;
        this.m_iqErrorVsSymbolGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
        this.m_iqErrorVsSymbolGraph.SclXDataMax = 10000000;
        this.m_iqErrorVsSymbolGraph.SclXDataMin = 1000000;
        this.m_iqErrorVsSymbolGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Auto;
        this.m_iqErrorVsSymbolGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
        this.m_iqErrorVsSymbolGraph.SclYMax = 0;
        this.m_iqErrorVsSymbolGraph.SclYMin = -120;
        this.m_iqErrorVsSymbolGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Auto;
        this.m_iqErrorVsSymbolGraph.SelectedMarker = 1;
        this.m_iqErrorVsSymbolGraph.SelectedTrace = 1;
        this.m_iqErrorVsSymbolGraph.Size = new System.Drawing.Size(440, 280);
        this.m_iqErrorVsSymbolGraph.TabIndex = 1;
        this.m_iqErrorVsSymbolGraph.Text = "iqErrorVsSymbolGraph1";
        this.m_iqErrorVsSymbolGraph.Title = "";
        this.m_iqErrorVsSymbolGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
        this.m_iqErrorVsSymbolGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
        this.m_iqErrorVsSymbolGraph.YCenter = null;
        // 
        // PhaseErrorVsSymbolGraph
        // 
        this.Controls.Add(this.m_iqErrorVsSymbolGraph);
        this.Name = "PhaseErrorVsSymbolGraph";
        this.Size = new System.Drawing.Size(440, 280);
        this.Controls.SetChildIndex(this.m_iqErrorVsSymbolGraph, 0);
        this.Controls.SetChildIndex(this._border, 0);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Gets measurement result IqErrorVsSymbolGraph
    /// </summary>
    public Agilent.SA.Graph.IqErrorVsSymbolGraph IqErrorVsSymbolGraph
    {
      get
      {
        return m_iqErrorVsSymbolGraph;
      }
    }

    /// <summary>
    /// Gets iqErrorGraphHandler 
    /// </summary>
    public IqErrorGraphHandler IqErrorGraphHandler
    {
      get
      {
        return m_iqErrorGraphHandler;
      }
    }

    /// <summary>
    /// Initialize Parameters
    /// </summary>
    /// <param name="traceIndex"></param>
    public void InitializeParameters(int traceIndex)
    {
      // Binds the handler to the given trace index under the phase-error-per-symbol display name.
      m_iqErrorGraphHandler.InitializeParameters(traceIndex, RLNameStringDisplay.PhaseErrorInSymbol);
    }

    #endregion

    #region Protected override methods

    /// <summary>
    /// InitializeEvents method
    /// </summary>
    protected override void InitializeEvents()
    {
      base.InitializeEvents();
      // The handler registers its events on this control's connection manager, and
      // UnInitializeEvents disconnects them from the same manager.
      this.m_iqErrorGraphHandler.DoConnectEvent(this.EventConnectionManager);
    }

    /// <summary>
    /// UnInitializeEvents method
    /// </summary>
    protected override void UnInitializeEvents()
    {
      base.UnInitializeEvents();
      this.m_iqErrorGraphHandler.DoDisconnectEvent(this.EventConnectionManager);
    }
    /// <summary>
    /// Activate method
    /// </summary>
    protected override void Activate()
    {
      base.Activate();
      // Lets the handler refresh the graph when the control becomes active.
      m_iqErrorGraphHandler.Active();
    }

    /// <summary>
    /// InActivate method
    /// </summary>
    protected override void InActivate()
    {
      base.InActivate();
    }
    #endregion

    #region Public Method
    public void ReleaseResources()
    {
      // Frees the graph's trace resources before the handler's own resources.
      this.m_iqErrorVsSymbolGraph.Traces.ReleaseResources();
      this.m_iqErrorGraphHandler.ReleaseResources();
    }
    #endregion
  }
}
