/*
 * Wraps an IQ error-versus-symbol graph in a result control that plots EVM per symbol as
 * zero-centered bars. The constructor builds the graph, hands it to an IqErrorGraphHandler with
 * the label "EVM" and the EVM Y unit, and makes it the default graph. Callers pass data and a
 * trace index through InitializeParameters, which forwards them together with the event connection
 * manager and the EVM-in-symbol display name. ReleaseResources later frees the graph's trace
 * resources and the handler's.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Graph.DrawEngine;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;
using Agilent.SA.Types;

namespace  Agilent.SA.Measurements.CodeDomainWcdma
{
  [System.ComponentModel.DesignerCategory("")]
  public class EvmVsSymbolGraph : ResultControl
  {
    #region Components

    private Agilent.SA.Graph.IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph = null;
    private System.ComponentModel.IContainer components = null;

    IqErrorGraphHandler m_iqErrorGraphHandler = null;
    #endregion  // Components

    #region Construction, Destruction

    /// <summary>
    /// InitializeComponent must run first, because it creates the graph that the handler receives;
    /// before that call the field is still null.
    /// </summary>
    public EvmVsSymbolGraph()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      // Constructs the graph handler object.
      m_iqErrorGraphHandler = new IqErrorGraphHandler(this, m_iqErrorVsSymbolGraph,
        "EVM", YUnitType.Evm);

      DefaultGraph = m_iqErrorVsSymbolGraph;       
    }
    #endregion  // Construction, Destruction

    #region Misc Methods

    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion  // Misc Methods

    #region Initialize Component

    /// <summary>
    /// The graph fills the whole control. Setting the graph to child index 0 and then the border to
    /// index 0 leaves the border at the front of the z-order.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_iqErrorVsSymbolGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
      this.SuspendLayout();

      this._border.Name = "_border";
      this._border.Size = new System.Drawing.Size(440, 280);

      this.m_iqErrorVsSymbolGraph.AllowDrop = true;
      this.m_iqErrorVsSymbolGraph.AnnIsLinesTopAuto = true;
      this.m_iqErrorVsSymbolGraph.AnnotationOn = true;
      this.m_iqErrorVsSymbolGraph.AnnXColor = System.Drawing.Color.White;
      this.m_iqErrorVsSymbolGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.GeneralNumeric;
      this.m_iqErrorVsSymbolGraph.AnnXTitle = "";
      this.m_iqErrorVsSymbolGraph.AnnXVisible = false;
      this.m_iqErrorVsSymbolGraph.AnnXYIsForeColor = true;
      this.m_iqErrorVsSymbolGraph.AnnYColor = System.Drawing.Color.White;
      this.m_iqErrorVsSymbolGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.GeneralNumeric;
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
      this.m_iqErrorVsSymbolGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.ZeroCentered;
      this.m_iqErrorVsSymbolGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
      this.m_iqErrorVsSymbolGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.BarGraph;
      this.m_iqErrorVsSymbolGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.LimitLine;
      this.m_iqErrorVsSymbolGraph.DrawLineWidth = 0;
      this.m_iqErrorVsSymbolGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.DataPoint;
      this.m_iqErrorVsSymbolGraph.DrawShapeSize = 180;
      this.m_iqErrorVsSymbolGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Circle;
      this.m_iqErrorVsSymbolGraph.DrawSymColor = System.Drawing.Color.Lime;
      this.m_iqErrorVsSymbolGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.FillCircle;
      this.m_iqErrorVsSymbolGraph.DrawSymPilotSize = 15F;
      this.m_iqErrorVsSymbolGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.FillCircle;
      this.m_iqErrorVsSymbolGraph.DrawSymStateSize = 15F;
      this.m_iqErrorVsSymbolGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Constellation;
      this.m_iqErrorVsSymbolGraph.GraticuleOn = true;
      this.m_iqErrorVsSymbolGraph.GridBackColor = System.Drawing.Color.Black;
      this.m_iqErrorVsSymbolGraph.GridBorderColor = System.Drawing.Color.Gray;
      this.m_iqErrorVsSymbolGraph.GridBorderLineWidth = 2;
      this.m_iqErrorVsSymbolGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
      this.m_iqErrorVsSymbolGraph.GridColor = System.Drawing.Color.Gray;
      this.m_iqErrorVsSymbolGraph.GridLineWidth = 1F;
      this.m_iqErrorVsSymbolGraph.GridText = new string[] {
       ""};
      this.m_iqErrorVsSymbolGraph.GridVisible = true;
      this.m_iqErrorVsSymbolGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.HLin;
      this.m_iqErrorVsSymbolGraph.GridXMaxDecades = ((double)(10));
      this.m_iqErrorVsSymbolGraph.GridXTicks = ((short)(10));
      this.m_iqErrorVsSymbolGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.HLin;
      this.m_iqErrorVsSymbolGraph.GridYTicks = ((short)(10));
      this.m_iqErrorVsSymbolGraph.IsChanged = false;
      this.m_iqErrorVsSymbolGraph.IsCustomerMarker = false;
      this.m_iqErrorVsSymbolGraph.IsKeyTranslateEnable = false;
      this.m_iqErrorVsSymbolGraph.IsRefreshOnChanged = true;
      this.m_iqErrorVsSymbolGraph.Location = new System.Drawing.Point(0, 0);
      this.m_iqErrorVsSymbolGraph.MkrColor = System.Drawing.Color.Red;
      this.m_iqErrorVsSymbolGraph.MkrIsOnDataPoint = true;
      this.m_iqErrorVsSymbolGraph.MkrsCount = 0;
      this.m_iqErrorVsSymbolGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.CornerDown;
      this.m_iqErrorVsSymbolGraph.MkrsIsAnnotVisible = true;
      this.m_iqErrorVsSymbolGraph.MkrsIsCustom = true;
      this.m_iqErrorVsSymbolGraph.MkrsIsKeyEnable = true;
      this.m_iqErrorVsSymbolGraph.MkrsIsMouseEnable = true;
      this.m_iqErrorVsSymbolGraph.MkrsLineWidth = 0;
      this.m_iqErrorVsSymbolGraph.MkrVisible = false;
      this.m_iqErrorVsSymbolGraph.Name = "m_iqErrorVsSymbolGraph";
      this.m_iqErrorVsSymbolGraph.NumHDisplayLines = 2;
      this.m_iqErrorVsSymbolGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
      this.m_iqErrorVsSymbolGraph.SclXDataMax = 10000000;
      this.m_iqErrorVsSymbolGraph.SclXDataMin = 1000000;
      this.m_iqErrorVsSymbolGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Full;
      this.m_iqErrorVsSymbolGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
      this.m_iqErrorVsSymbolGraph.SclYMax = 0;
      this.m_iqErrorVsSymbolGraph.SclYMin = -120;
      this.m_iqErrorVsSymbolGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Full;
      this.m_iqErrorVsSymbolGraph.SelectedMarker = 1;
      this.m_iqErrorVsSymbolGraph.SelectedTrace = 1;
      this.m_iqErrorVsSymbolGraph.Size = new System.Drawing.Size(440, 280);
      this.m_iqErrorVsSymbolGraph.TabIndex = 1;
      this.m_iqErrorVsSymbolGraph.Text = "iqErrorVsSymbolGraph1";
      this.m_iqErrorVsSymbolGraph.Title = "";
      this.m_iqErrorVsSymbolGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
      this.m_iqErrorVsSymbolGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
      this.m_iqErrorVsSymbolGraph.YCenter = null;

      this.Controls.Add(this.m_iqErrorVsSymbolGraph);
      this.Name = "EvmVsSymbolGraph";
      this.Size = new System.Drawing.Size(440, 280);
      this.Controls.SetChildIndex(this.m_iqErrorVsSymbolGraph, 0);
      this.Controls.SetChildIndex(this._border, 0);
      this.ResumeLayout(false);

    }

    #endregion // Initialize Component
    

    #region Public Property
    public Agilent.SA.Graph.IqErrorVsSymbolGraph IqErrorVsSymbolGraph
    {
       get { return m_iqErrorVsSymbolGraph; }
    }

    /// <summary>
    /// ref. to IqErrorGraphHandler object.
    /// </summary>
    public IqErrorGraphHandler IqErrorGraphHandler
    {
      get { return m_iqErrorGraphHandler; }
    }
    #endregion  // Public Property

    #region Initialize/Prepare/Release Resources

    public void InitializeParameters(IDataDictionary data, int traceIndex)
    {
      m_iqErrorGraphHandler.InitializeParameters(data, EventConnectionManager,
			traceIndex, DisplayNameStrings.EvmInSymbol);
    }

    /// <summary>
    /// Its body is empty, so calling it has no effect for this graph.
    /// </summary>
    public void PrepareResources()
    {
    }

    /// <summary>
    /// Releases the unmanaged resources allocated in this graph.
    /// </summary>
    public void ReleaseResources()
    {
      //Release unmanaged COM objects.
      m_iqErrorVsSymbolGraph.Traces.ReleaseResources();
      m_iqErrorGraphHandler.ReleaseResources();
    }
    #endregion  // Initialize/Prepare/Release Resources

  }
}
