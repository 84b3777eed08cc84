using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.OfdmaUtilities;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
  [DesignerCategory("")]
  public class PolarControl : BaseGraphControl
  {
    public ConstellationGraph Graph
    {
      get
      {
        return m_PolarGraph;
      }
    }

    /// <summary>
    /// The dictionary is stored first. InitializeComponent must run next, because the remaining
    /// initializers use m_PolarGraph, which it creates.
    /// </summary>
    public PolarControl(IDataDictionary dd)
    {
      m_data = dd;
      InitializeComponent();
      InitializeDataObjects();
      InitializeEventConnectionMgr();
      InitializeGraph();
    }

    private void InitializeDataObjects()
    {
      m_traceLength = 0;
      m_arrayCopy = new SpannedArray<float>(0);
      m_iTrace = new SpannedArray<float>(0);
      m_qTrace = new SpannedArray<float>(0);
      DefaultGraph = m_PolarGraph;
    }

    private void InitializeEventConnectionMgr()
    {
    }

    public override void InitializeGraph()
    {
      m_PolarGraph.SetUpXRange(0.0, 65535.0);
      m_PolarGraph.SetUpYRange(-1.5, 1.5);
      m_PolarGraph.CData.PointsPerSymbol = 1;
      m_PolarGraph.CData.XPointsPerSymbol = 1;
      m_PolarGraph.CDraw.SymType = SymbolDrawType.Shape;
      m_PolarGraph.CDraw.SymColor = Color.Blue;
      m_PolarGraph.CDraw.ShapeSize = 1;
      m_PolarGraph.CDraw.SymStateShape = StateType.Diamond;
      m_PolarGraph.Graticule.ShowScalePDiv = true;
      m_PolarGraph.DirtyMarker.Visible = true;
      m_PolarGraph.GraticuleOn = true;
      DefaultGraph = m_PolarGraph;
    }

    public void ConnectEvents()
    {
      PrepareResources();
    }

    public void DisconnectEvents()
    {
      ReleaseResources();
    }

    public void OnIqTraceUpdated()
    {
      IListParameter demodWaveform = m_data.SafeGet<IListParameter>("DemodWaveform");
      m_PolarGraph.RefreshDisplay(RefreshType.NormalDraw);

      if ((demodWaveform != null) && (demodWaveform.Value.Length > 2))
      {
        m_traceLength = (demodWaveform.Value.Length)/2;
        m_iTrace = new SpannedArray<float>(m_traceLength);
        m_qTrace = new SpannedArray<float>(m_traceLength);

        for (int k = 0; k < m_traceLength; k++)
        {
          m_iTrace[k] = Convert.ToSingle(demodWaveform.Value[k*2]);
          m_qTrace[k] = Convert.ToSingle(demodWaveform.Value[k*2 + 1]);
        }

        // Measured points
        m_PolarGraph.Traces[0].On = true;
        // Vector
        m_PolarGraph.Traces[1].On = true;

        // Measured points
        m_PolarGraph.Traces[0].UpdateComplexTrace(0, 1.0, m_iTrace, m_qTrace, m_traceLength);
        // Vector
        m_PolarGraph.Traces[1].UpdateComplexTrace(0, 1.0, m_iTrace, m_qTrace, m_traceLength);

        m_PolarGraph.Traces[1].NormalColor = Color.Yellow;
        m_PolarGraph.DirtyMarker.Visible = false;
      }
      else
      {
        // The else branch leaves m_traceLength at its previous value, so UpdateGraph still applies
        // that count.
        m_PolarGraph.Traces[0].On = false;
        m_PolarGraph.Traces[1].On = false;
      }
    }

    public override void UpdateResults()
    {
      // The graph is built under DataObject.SyncRoot, and the repaint is only queued after the
      // lock is released.
      lock (DataObject.SyncRoot)
      {
        UpdateGraph();
      }
      m_PolarGraph.Invalidate();
    }

    private void UpdateGraph()
    {
      OnIqTraceUpdated();
      // These counts must follow OnIqTraceUpdated, since they use the m_traceLength it just
      // computed.
      m_PolarGraph.CData[0].SegCount = m_traceLength;
      m_PolarGraph.Traces[0].NumValidPoints = m_traceLength;
      m_PolarGraph.IsLineOn = true;
      m_PolarGraph.IsSymbolOn = true;
      m_PolarGraph.Refresh(RefreshType.FullDraw);
      m_PolarGraph.Refresh(RefreshType.NormalDraw);
    }

    /// <summary>
    /// The two Classic themes get the flat palette, while the Matlab themes and any other theme get
    /// the 3D one.
    /// </summary>
    public static Color[] GetColorTable(DisplayBase graph)
    {
      switch (graph.Themes.CurrentValue)
      {
        case ColorThemes.Type.Matlab:
        case ColorThemes.Type.Matlab2008:
          {
            return OfdmaColorUtilities.BrightColors3D;
          }
        case ColorThemes.Type.Classic:
        case ColorThemes.Type.ClassicWithGradient:
          {
            return OfdmaColorUtilities.BrightColorsFlat;
          }
        default:
          {
            return OfdmaColorUtilities.BrightColors3D;
          }
      }
    }

    public override void PrepareResources()
    {
    }

    public override void ReleaseResources()
    {
      // The I/Q arrays are released here; OnIqTraceUpdated allocates new ones on the next update
      // that has data.
      m_arrayCopy.Resize(0);
      m_iTrace = null;
      m_qTrace = null;
      m_PolarGraph.Traces.ReleaseResources();
    }

    #region Disposable Implementation

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion //Disposable Implementation

    #region IComponent

    /// <summary>
    /// Adds m_PolarGraph as a filling child, and the final SetChildIndex call brings _border in
    /// front of it.
    /// </summary>
    private void InitializeComponent()
    {
      m_PolarGraph = new ConstellationGraph();
      SuspendLayout();
      _border.Location = new Point(0, 576);
      _border.Name = "_border";
      _border.Size = new Size(840, 40);
      m_PolarGraph.AllowDrop = true;
      m_PolarGraph.AnnIsLinesTopAuto = true;
      m_PolarGraph.AnnotationOn = true;
      m_PolarGraph.AnnXColor = Color.White;
      m_PolarGraph.AnnXNumberType = NumberType.Auto;
      m_PolarGraph.AnnXTitle = "";
      m_PolarGraph.AnnXVisible = false;
      m_PolarGraph.AnnXYIsForeColor = true;
      m_PolarGraph.AnnYColor = Color.White;
      m_PolarGraph.AnnYNumberType = NumberType.Auto;
      m_PolarGraph.AnnYTitle = "";
      m_PolarGraph.AnnYVisible = false;
      m_PolarGraph.BackColor = Color.Black;
      m_PolarGraph.BorderStyle = BorderType.None;
      m_PolarGraph.DataAsStrings = new[] { "" };
      m_PolarGraph.DataCount = 6;
      m_PolarGraph.DataXUnit = "";
      m_PolarGraph.DataYUnit = "";
      m_PolarGraph.DebugMask = 0;
      m_PolarGraph.DebugName = "";
      m_PolarGraph.DirtyFlag = true;
      m_PolarGraph.Dock = DockStyle.Fill;
      m_PolarGraph.DrawAltColor = Color.Yellow;
      m_PolarGraph.DrawBarType = BarDrawType.Fill;
      m_PolarGraph.DrawColor = Color.FromArgb(255, 255, 0);
      m_PolarGraph.DrawGraphType = GraphDrawType.Trace;
      m_PolarGraph.DrawLimit = DrawLimitType.None;
      m_PolarGraph.DrawLineWidth = 0F;
      m_PolarGraph.DrawPointType = PointDrawType.None;
      m_PolarGraph.DrawShapeSize = 180;
      m_PolarGraph.DrawShapeType = ShapeDrawType.Off;
      m_PolarGraph.DrawSymColor = Color.Lime;
      m_PolarGraph.DrawSymPilotShape = StateType.Circle;
      m_PolarGraph.DrawSymPilotSize = 15F;
      m_PolarGraph.DrawSymStateShape = StateType.Diamond;
      m_PolarGraph.DrawSymStateSize = 15F;
      m_PolarGraph.DrawSymType = SymbolDrawType.Normal;
      m_PolarGraph.GraticuleOn = true;
      m_PolarGraph.GridBackColor = Color.Black;
      m_PolarGraph.GridBorderColor = Color.Gray;
      m_PolarGraph.GridBorderLineWidth = 2F;
      m_PolarGraph.GridBorderStyle = BorderType.None;
      m_PolarGraph.GridColor = Color.Gray;
      m_PolarGraph.GridLineWidth = 1F;
      m_PolarGraph.GridText = new[] { "" };
      m_PolarGraph.GridVisible = true;
      m_PolarGraph.GridXLineType = GridDrawType.ListVerticalTicks;
      m_PolarGraph.GridXMaxDecades = 10;
      m_PolarGraph.GridXTicks = (short)2;
      m_PolarGraph.GridYLineType = GridDrawType.ListVerticalTicks;
      m_PolarGraph.GridYTicks = (short)2;
      m_PolarGraph.IsChanged = false;
      m_PolarGraph.IsCustomerMarker = false;
      m_PolarGraph.IsKeyTranslateEnable = false;
      m_PolarGraph.IsLineOn = true;
      m_PolarGraph.IsRefreshOnChanged = true;
      m_PolarGraph.IsSymbolOn = true;
      m_PolarGraph.Location = new Point(0, 0);
      m_PolarGraph.MkrColor = Color.Red;
      m_PolarGraph.MkrIsOnDataPoint = true;
      m_PolarGraph.MkrsCount = 0;
      m_PolarGraph.MkrShape = MkrShapeType.LineH;
      m_PolarGraph.MkrsIsAnnotVisible = true;
      m_PolarGraph.MkrsIsCustom = true;
      m_PolarGraph.MkrsIsKeyEnable = true;
      m_PolarGraph.MkrsIsMouseEnable = true;
      m_PolarGraph.MkrsLineWidth = 0F;
      m_PolarGraph.MkrVisible = false;
      m_PolarGraph.Name = "m_QpskEvmPolarGraph";
      m_PolarGraph.NumHDisplayLines = 2;
      m_PolarGraph.SclXCoordinate = XCoordType.Linear;
      m_PolarGraph.SclXDataMax = 255.75;
      m_PolarGraph.SclXDataMin = 0;
      m_PolarGraph.SclXStyle = XAxisType.Linear;
      m_PolarGraph.SclYCoordinate = YCoordType.Linear;
      m_PolarGraph.SclYMax = 1.5;
      m_PolarGraph.SclYMin = -1.5;
      m_PolarGraph.SclYStyle = YAxisType.Linear;
      m_PolarGraph.SelectedMarker = 1;
      m_PolarGraph.SelectedTrace = 1;
      m_PolarGraph.Size = new Size(840, 576);
      m_PolarGraph.TabIndex = 3;
      m_PolarGraph.Text = "";
      m_PolarGraph.ValueFont = new Font("Arial", 10F);
      m_PolarGraph.YCenter = null;
      AllowDrop = true;
      BackColor = Color.Black;
      Controls.Add(m_PolarGraph);
      Name = "RhoCdma2kPolarResultControl";
      Size = new Size(840, 616);
      Controls.SetChildIndex(m_PolarGraph, 0);
      Controls.SetChildIndex(_border, 0);
      ResumeLayout(false);
    }

    private IContainer components;

    #endregion IComponent

    private SpannedArray<float> m_iTrace;
    private SpannedArray<float> m_qTrace;
    private int m_traceLength;
    private IDataDictionary m_data;
    private ConstellationGraph m_PolarGraph;
  }
}
