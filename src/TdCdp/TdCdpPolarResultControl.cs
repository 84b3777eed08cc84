/*
 * Shows measured I/Q polar results on one constellation graph with two traces: trace 0 carries the
 * polar vector and trace 1 the full polar vector. The constructor looks up its parameters by name
 * in the measurement's data dictionary and subscribes to the view's trace update and to the marker
 * and display toggles. Dispose in the designer part removes each of these subscriptions. Every
 * handler hands its work to the control's thread through SafeBeginInvoke. On a result update the
 * four double lists are copied into cached float arrays, packed with the full-vector flag and draw
 * mode into a PolarResultSet, and drawn by DoPolarUpdate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.MeasInterface;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

using Keysight.SA.Data;
using XAxisType = Agilent.SA.Graph.DrawEngine.XAxisType;

namespace Agilent.SA.Measurements.TdCdp {
  [DesignerCategory("")]
  public partial class TdCdpPolarResultControl  {
    private readonly ICdpMeasurement m_parentMeas;
    /// <summary>
    /// All parameter fields below are fetched from this dictionary once, in the constructor; later
    /// reads of their Value see the measurement's current state.
    /// </summary>
    private readonly IDataDictionary m_data;
    private readonly ICdpViewContainer m_parentDisplay;
    /// <summary>
    /// Source of TraceUpdateEvent; Dispose unsubscribes from it only when this is non-null.
    /// </summary>
    private readonly ITdscdmaCdpResultUpdateView m_view;

    private readonly Keysight.SA.Data.IBooleanParameter                   m_fullVector;
    private readonly Keysight.SA.Data.IEnumParameter                      m_vecConstln;

    private readonly Keysight.SA.Data.IDoubleParameter m_xDelta;
    private readonly SAListParameter<double>           m_iPolarVector;
    private readonly SAListParameter<double>           m_qPolarVector;
    private readonly SAListParameter<double>           m_iFullPolarVector;
    private readonly SAListParameter<double>           m_qFullPolarVector;

    private readonly Keysight.SA.Data.IBooleanParameter                   m_dirtyMarkerFlag;

    // Save SpannedArray content for re-paint.
    private SpannedArray<float> m_IPolarVectorArray;
    private SpannedArray<float> m_QPolarVectorArray;
    private SpannedArray<float> m_IFullPolarVectorArray;
    private SpannedArray<float> m_QFullPolarVectorArray;

    /// <summary>
    /// Screen annotation, trace label and graticule toggles whose values the matching handlers copy
    /// onto the graph.
    /// </summary>
    protected Keysight.SA.Data.IBooleanParameter   m_ScreenAnnoOn;
    protected Keysight.SA.Data.IBooleanParameter   m_TraceAnnoOn;
    protected Keysight.SA.Data.IBooleanParameter   m_GraticuleOn;

    /// <summary>
    /// InitializeComponent must come first because it creates m_tdCdpPolarGraph, which every later
    /// step uses. Each EventConnectionManager.Add here is paired with a Remove in Dispose.
    /// </summary>
    public TdCdpPolarResultControl(ICdpMeasurement parent, ICdpViewContainer display, ITdscdmaCdpResultUpdateView view) {
      InitializeComponent();

      m_tdCdpPolarGraph.Title = "Chan I/Q";
      m_tdCdpPolarGraph.Name  = "Chan I/Q";
      m_tdCdpPolarGraph.GraphTitleText.Name = "Chan I/Q Measured Polar Vector";

      m_parentMeas = parent;
      m_data = m_parentMeas.DataDictionary;
      m_parentDisplay = display;
      m_view = view;

      m_vecConstln      = m_data.SafeGet<IEnumParameter>("VecAndConstln");
      m_fullVector      = m_data.SafeGet<IBooleanParameter>("FullVector");

      m_xDelta          = m_data.SafeGet<IDoubleParameter>("X Delta");
      m_iPolarVector    = m_data.SafeGet<SAListParameter<double>>("I Polar Trace");
      m_qPolarVector    = m_data.SafeGet<SAListParameter<double>>("Q Polar Trace");
      m_iFullPolarVector= m_data.SafeGet<SAListParameter<double>>("I Full Polar Vector");
      m_qFullPolarVector= m_data.SafeGet<SAListParameter<double>>("Q Full Polar Vector");

      m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
      m_parentDisplay.EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlagValueChanged);

      m_ScreenAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Screen Annotation On");
      m_TraceAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Trace Annotation On");
      m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Cdp Graticule On");
      m_parentDisplay.EventConnectionManager.Add(m_ScreenAnnoOn,     OnScreenAnnoUpdated);
      m_parentDisplay.EventConnectionManager.Add(m_TraceAnnoOn,      OnTraceAnnoUpdated);
      m_parentDisplay.EventConnectionManager.Add(m_GraticuleOn,      OnGraticuleUpdated);

      m_view.TraceUpdateEvent += OnResultsUpdated;

      InitializePolarGraph();
      this.DefaultGraph = m_tdCdpPolarGraph;
    }

    /// <summary>
    /// The label indexes set here must match DoPolarUpdate, which draws the polar vector into trace
    /// 0 and the full polar vector into trace 1.
    /// </summary>
    private void InitializePolarGraph() {
      m_tdCdpPolarGraph.Traces[0].Label.Name = "I/Q Polar";
      m_tdCdpPolarGraph.Traces[1].Label.Name = "Full I/Q Polar";

      m_tdCdpPolarGraph.SetUpXRange(0, 65535); // the polar graph pops between -1.4 to 1.4, so indicating it's full range 
      // Symbol drawing is set to the constellation type with one point per symbol, so each I/Q
      // sample is drawn as a single point.
      m_tdCdpPolarGraph.SetUpYRange(-1.5, 1.5);

      m_tdCdpPolarGraph.CData.PointsPerSymbol = 1;
      m_tdCdpPolarGraph.CData.XPointsPerSymbol = 1;
      m_tdCdpPolarGraph.CDraw.SymType = SymbolDrawType.Constellation;
      m_tdCdpPolarGraph.CDraw.SymColor = Color.Blue;
      m_tdCdpPolarGraph.CDraw.ShapeSize = 1;
      m_tdCdpPolarGraph.CDraw.SymStateShape = StateType.Circle;
      m_tdCdpPolarGraph.Graticule.ShowScalePDiv = true;

      m_tdCdpPolarGraph.GraticuleOn = true;
      
      m_tdCdpPolarGraph.TitleOffset = 150;
    }

    /// <summary>
    /// Event entry point; it runs the parameterless overload on the control's thread because that
    /// overload touches the graph.
    /// </summary>
    public void OnResultsUpdated(object sender, EventArgs e)
    {
      ControlsHelper.SafeBeginInvoke(this, delegate
      {
        OnResultsUpdated();
      });
    }
    /// <summary>
    /// Invalidate(false) repaints the graph itself without also invalidating its child controls.
    /// </summary>
    private void OnDirtyMarkerFlagValueChanged(object sender, EventArgs e) {
      ControlsHelper.SafeBeginInvoke(this, delegate {
        m_tdCdpPolarGraph.DirtyMarker.Visible = (bool)m_dirtyMarkerFlag.Value;
        this.m_tdCdpPolarGraph.Invalidate(false);
      });
    }
    public void OnScreenAnnoUpdated(object sender, EventArgs e) {
      ControlsHelper.SafeBeginInvoke(this, delegate  {
        m_tdCdpPolarGraph.AnnotationOn = m_ScreenAnnoOn.Value;
        m_tdCdpPolarGraph.GraphTitleText.Visible = m_ScreenAnnoOn.Value;
      });
    }
    public void OnTraceAnnoUpdated(object sender, EventArgs e) {
      ControlsHelper.SafeBeginInvoke(this, delegate {
        // Loops over every trace, so both the polar and the full polar label follow the toggle.
        for (int i = 0; i < m_tdCdpPolarGraph.Traces.Count; i++) {
          m_tdCdpPolarGraph.Traces[i].Label.Visible = m_TraceAnnoOn.Value;
        }
      });
    }
    public void OnGraticuleUpdated(object sender, EventArgs e) {
      ControlsHelper.SafeBeginInvoke(this, delegate {
        m_tdCdpPolarGraph.GraticuleOn = m_GraticuleOn.Value;
      });
    }

    /// <summary>
    /// Narrows each double to float. The target array is reused when its length already matches,
    /// otherwise a new one is allocated; for example, a 200-point list followed by another
    /// 200-point list allocates once. An empty list yields a zero-length array, which later turns
    /// its trace off.
    /// </summary>
    private void CopyListToSpannedArray(SAListParameter<double> list, ref SpannedArray<float> array)
    {
      int lenList = list.Value.Length;
      if (array == null || array.Length != lenList)
        array = new SpannedArray<float>(lenList);

      for (int i = 0; i < lenList; i++)
        array[i] = (float)list.Value[i];
    }
    /// <summary>
    /// The cached arrays are overwritten in place on each call, so a PolarResultSet built from an
    /// earlier call sees the newer values whenever the lengths match.
    /// </summary>
    public void OnResultsUpdated()
    {
      CopyListToSpannedArray(m_iPolarVector, ref m_IPolarVectorArray);
      CopyListToSpannedArray(m_qPolarVector, ref m_QPolarVectorArray);
      CopyListToSpannedArray(m_iFullPolarVector, ref m_IFullPolarVectorArray);
      CopyListToSpannedArray(m_qFullPolarVector, ref m_QFullPolarVectorArray);

      DoPolarUpdate(new PolarResultSet(
        m_IPolarVectorArray,
        m_QPolarVectorArray,
        m_IFullPolarVectorArray,
        m_QFullPolarVectorArray,
        m_fullVector.Value,
        (VecConstlnEnum) m_vecConstln.Value));
    }

    /// <summary>
    /// Widening counterpart of CopyListToSpannedArray, with the same rule: the destination is
    /// reallocated only when it is null or its length differs.
    /// </summary>
    private void ConvertSpannedArrayToDoubleArray(SpannedArray<float> srcArray, ref double[] destArray)
    {
      int size = srcArray.Length;
      if (destArray == null || destArray.Length != size)
        destArray = new double[size];

      for (int i = 0; i < size; i++)
        destArray[i] = srcArray[i];
    }

    private delegate void TraceUpdateDel (object sender, EventArgs e);

    /// <summary>
    /// Holds references to the arrays, not copies of them, together with the full-vector flag and
    /// the draw mode read at the time of the update.
    /// </summary>
    public struct PolarResultSet {
      public readonly SpannedArray<float> IPolarVector;
      public readonly SpannedArray<float> QPolarVector;
      public readonly SpannedArray<float> IFullPolarVector;
      public readonly SpannedArray<float> QFullPolarVector;
      public readonly bool FullVector;
      public readonly VecConstlnEnum VecConstln;

      public PolarResultSet(
        SpannedArray<float> iVec, SpannedArray<float> qVec, 
        SpannedArray<float> iFullVec, SpannedArray<float> qFullVec,
        bool fullVector, VecConstlnEnum vecConstln) {
        this.IPolarVector = iVec;
        this.QPolarVector = qVec;
        this.IFullPolarVector = iFullVec;
        this.QFullPolarVector = qFullVec;
        this.FullVector = fullVector;
        this.VecConstln = vecConstln;
      }
    }

    /// <summary>
    /// DirtyFlag is set on every update and the line/dot mode is applied before the traces are
    /// drawn.
    /// </summary>
    private void DoPolarUpdate(PolarResultSet resultSet)
    {
      m_tdCdpPolarGraph.DirtyFlag = true;
      DetermineLineAndDot(m_tdCdpPolarGraph, resultSet.VecConstln);

      // trace update for the CDP polar graph
      m_tdCdpPolarGraph.Traces[0].NumValidPoints = resultSet.IPolarVector.Length;
      
      if (m_tdCdpPolarGraph.Traces[0].NumValidPoints > 0)
      {
        m_tdCdpPolarGraph.Traces[0].On = true;
        m_tdCdpPolarGraph.Traces[0].UpdateComplexTrace(0, m_xDelta.Value, resultSet.IPolarVector, resultSet.QPolarVector, resultSet.IPolarVector.Length);
      }
      else
        m_tdCdpPolarGraph.Traces[0].On = false;

      // update trace for the full polar vector
      var fullPolarTrace = m_tdCdpPolarGraph.Traces[1];
      // Trace 1 is drawn only when the full-vector flag is set and the full vector has points; in
      // every other case it is switched off, so data from an earlier update is not left on screen.
      if (fullPolarTrace != null && resultSet.FullVector)
      {
        fullPolarTrace.NumValidPoints = resultSet.IFullPolarVector.Length;
        if (fullPolarTrace.NumValidPoints > 0)
        {
          fullPolarTrace.On = true;
          // Both colours are set again on every update, so trace 1 is always drawn gray whatever
          // colour it had before.
          fullPolarTrace.NormalColor = Color.Gray;
          fullPolarTrace.ViewColor = Color.Gray;
          fullPolarTrace.UpdateComplexTrace(0, m_xDelta.Value,
            resultSet.IFullPolarVector, resultSet.QFullPolarVector, resultSet.IFullPolarVector.Length);
        }
        else
        {
          fullPolarTrace.On = false;
        }
      }
      else //just in case it was already on
      {
        m_tdCdpPolarGraph.Traces[1].On = false;
      }

      // Refresh repaints right away instead of waiting for the next paint message.
      m_tdCdpPolarGraph.Refresh();
    }

    /// <summary>
    /// Vector turns on both lines and symbols, Line turns on lines only, and Dot turns on symbols
    /// only. Any other value leaves both flags as they were.
    /// </summary>
    public static void DetermineLineAndDot(ConstellationGraph graph, VecConstlnEnum vecConstln) {
      switch (vecConstln) {
        case VecConstlnEnum.Vector:
          graph.IsLineOn = true;
          graph.IsSymbolOn = true;
          break;
        case VecConstlnEnum.Line:
          graph.IsLineOn = true;
          graph.IsSymbolOn = false;
          break;
        case VecConstlnEnum.Dot:
          graph.IsLineOn = false;
          graph.IsSymbolOn = true;
          break;
      }
     
    }
    public void PrepareResources() {}

    /// <summary>
    /// Setting the cached arrays to null makes the next result update allocate them again through
    /// CopyListToSpannedArray.
    /// </summary>
    public void ReleaseResources() {
      // Release SpannedArrays for memory analyzer.
      m_IPolarVectorArray = null;
      m_QPolarVectorArray = null;
      m_IFullPolarVectorArray = null;
      m_QFullPolarVectorArray = null;

      // release memory
      m_tdCdpPolarGraph.Traces.ReleaseResources();
    }
  }
}
