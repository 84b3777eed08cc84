/*
 * Shows the multi-slot power-versus-time results as one RF envelope graph, filled from the
 * measurement's data dictionary. The constructor builds the graph, points the markers at traces
 * and subscribes to parameter changes. Activate pushes every current setting into the graph, and
 * later handlers refresh only the axis, annotation or visibility that changed. UpdateResults
 * copies the envelope, max hold, min hold and limit mask arrays into traces 0 to 4. UpdateMarkers
 * copies marker state and readouts from the marker handler. Traces are not drawn until a valid
 * burst is flagged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.MarkerDepInfos;
using Agilent.SA.MeasurementSharedUI;
using Agilent.SA.Utils;

using Keysight.SA.Data;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.PvT
{
  /// <summary>
  /// Graph control showing the multi-slot power versus time results.
  /// </summary>
  [DesignerCategory("")] // prevent basic designers to be used on this class.
  public class PvTMultiSlotGraphControl : ResultControl
  {
    #region Private Fields

    private System.ComponentModel.Container components;
    /// <summary>
    /// Set once Dispose has run. ReleaseResource then does nothing, and UpdateResults throws.
    /// </summary>
    private bool m_isDisposed = false;

    /// <summary>
    /// Parameter store of the measurement. Every draw routine and handler looks up its values here
    /// by key each time it runs, so no parameter value is cached in this control.
    /// </summary>
    private IDataDictionary m_data;
    /// <summary>
    /// Taken from the measurement. It supplies the per-marker state, type, reference, position and
    /// trace index that UpdateMarkers copies into the graph.
    /// </summary>
    private MarkerDataHandler m_markerDataHandler;
    /// <summary>
    /// The one graph this control shows. It holds the envelope, max hold, min hold, upper limit and
    /// lower limit traces at indices 0 to 4.
    /// </summary>
    private PvTRFEnvelopeGraph m_RfEnvelopeTraceGraph;
    #endregion

    #region Constructor & Destructor
    /// <summary>
    /// theMeas must implement IDataContainer and be a PvTMeasurement, because the constructor casts
    /// to the first and reads MarkerDataHandler from the second.
    /// </summary>
    public PvTMultiSlotGraphControl(IMeasurement theMeas)
    {
      // Must run first, because it creates m_RfEnvelopeTraceGraph, which every later step here
      // uses.
      InitializeComponent();

      m_data = ((IDataContainer)theMeas).DataDictionary;

      PvTMeasurement measPlugin = theMeas as PvTMeasurement;
      m_markerDataHandler = measPlugin.MarkerDataHandler;

      // Graph setup comes before marker setup and event binding, since both work on the graph's
      // markers, traces and themes.
      InitializeGraph();
      InitializeMarkers();

      BindEvents();
    }

    #endregion


    #region Protected and Private methods
    /// <summary>
    /// Clears the filter type text that the designer code sets to "---", and registers the graph as
    /// this result control's default graph.
    /// </summary>
    private void InitializeGraph()
    {
      m_RfEnvelopeTraceGraph.IFFilterTypeText = "";
      this.DefaultGraph = m_RfEnvelopeTraceGraph;
    }

    /// <summary>
    /// For each of the 12 markers, uses the MarkerTypeEnum value as the index of the trace the
    /// marker follows, and copies the marker's reference number. If either array is missing, the
    /// markers keep their designer defaults.
    /// </summary>
    private void InitializeMarkers()
    {
      // Manage the assignment of the traces to the associated markers.

      IEnumParameterArray MarkerTypes = m_data["MarkerTypeEnum"] as IEnumParameterArray;
      if (MarkerTypes == null)
        return;

      IIntParameterArray markerRefArray = m_data["ReferenceTo"] as IIntParameterArray;
      if (markerRefArray == null)
        return;

      // The loop indexes both arrays for markers 0 to 11, so each array must hold at least 12
      // entries.
      for (int markerNum = 0; markerNum < 12; markerNum++)
      {
        // set the trace for the specified marker
        m_RfEnvelopeTraceGraph.Markers[markerNum].TraceData = m_RfEnvelopeTraceGraph.Traces[(int)MarkerTypes[markerNum].Value];
        m_RfEnvelopeTraceGraph.Markers[markerNum].RefNumber = markerRefArray[markerNum].Value;
      }
    }

    /// <summary>
    /// Subscribes to each parameter that exists in the dictionary. Missing ones are skipped, so
    /// their handler runs only from Activate.
    /// </summary>
    private void BindEvents()
    {
      // DirtyMarker
      IBooleanParameter dirtyMarkerFlag = m_data["DirtyMarker"] as IBooleanParameter;
      if (dirtyMarkerFlag != null)
        EventConnectionManager.Add(dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);

      // Y-Axis
      EventHandler handleYAxisValueChanged = new EventHandler(OnYAxisValueChanged);

      // The Y reference level, scale and reference position share one handler, because each change
      // needs the whole Y range recomputed from all three. The X parameters below work the same
      // way.
      IAmplitudeParameter yref = m_data["PVT_YRefLevel_Multi"] as IAmplitudeParameter;
      if (yref != null)
        EventConnectionManager.Add(yref, handleYAxisValueChanged);

      IRelativeAmplitudeParameter yscale = m_data["PVT_YScalePerDiv_Multi"] as IRelativeAmplitudeParameter;
      if (yscale != null)
        EventConnectionManager.Add(yscale, handleYAxisValueChanged);

      IEnumParameter yrefpos = m_data["PVT_YRefPosition_Multi"] as IEnumParameter;
      if (yrefpos != null)
        EventConnectionManager.Add(yrefpos, handleYAxisValueChanged);

      // X-Axis
      EventHandler handleXAxsisValueChanged = new EventHandler(OnXAxisValueChanged);

      ITimeParameter xref = m_data["PVT_XRefLevel_Multi"] as ITimeParameter;
      if (xref != null)
        EventConnectionManager.Add(xref, handleXAxsisValueChanged);

      ITimeParameter xscale = m_data["PVT_XScalePerDiv_Multi"] as ITimeParameter;
      if (xscale != null)
        EventConnectionManager.Add(xscale, handleXAxsisValueChanged);

      IEnumParameter xrefpos = m_data["PVT_XRefPosition_Multi"] as IEnumParameter;
      if (xrefpos != null)
        EventConnectionManager.Add(xrefpos, handleXAxsisValueChanged);

      // IF Filter BW
      IFrequencyParameter ifBw = m_data["PVT_IFBW"] as IFrequencyParameter;
      if (ifBw != null)
        EventConnectionManager.Add(ifBw, OnIfBwChanged);

      // Num of Samples
      IIntParameter numOfSamples = m_data["PVT_ActualAcqPoints"] as IIntParameter;
      if (numOfSamples != null)
        EventConnectionManager.Add(numOfSamples, OnSamplesChanged);

      // Samle Interval
      ITimeParameter sampleInterval = m_data["PVT_SampleInterval"] as ITimeParameter;
      if (sampleInterval != null)
        EventConnectionManager.Add(sampleInterval, OnSampleIntervalChanged);

      IBooleanParameter isMaxHold = m_data["PVT_MaxHoldState"] as IBooleanParameter;
      if (isMaxHold != null)
        EventConnectionManager.Add(isMaxHold, OnMaxHoldStateChanged);

      IBooleanParameter isMinHold = m_data["PVT_MinHoldState"] as IBooleanParameter;
      if (isMinHold != null)
        EventConnectionManager.Add(isMinHold, OnMinHoldStateChanged);

      IBooleanParameter isLimitMask = m_data["PVT_LimitMaskState"] as IBooleanParameter;
      if (isLimitMask != null)
        EventConnectionManager.Add(isLimitMask, OnLimitMaskStateChanged);

      // Both the mask state and the permission flag feed one handler, since the mask traces are
      // shown only when both are true.
      IBooleanParameter allowShowLimitMask = m_data["PVT_AllowToShowLimitMask"] as IBooleanParameter;
      if (allowShowLimitMask != null)
        EventConnectionManager.Add(allowShowLimitMask, OnLimitMaskStateChanged);

      // Subscribed directly on the graph rather than through EventConnectionManager, so Dispose
      // removes this handler by hand before disposing the graph.
      m_RfEnvelopeTraceGraph.Themes.ThemeChanged += new EventHandler(OnThemeChanged);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // A second call returns at once, so the graph is not disposed twice.
      if (m_isDisposed)
        return;

      if (disposing)
      {
        if (components != null)
          components.Dispose();

        // Release the resources we aquired

        // Dispose of the graph control
        if (m_RfEnvelopeTraceGraph != null)
        {
          // Unhooks the theme handler before disposing, so the theme object no longer refers to
          // this control.
          this.m_RfEnvelopeTraceGraph.Themes.ThemeChanged -= new EventHandler(OnThemeChanged);
          m_RfEnvelopeTraceGraph.Dispose();
          m_RfEnvelopeTraceGraph = null;
        }
      }
      base.Dispose(disposing);
      // Marked only after base.Dispose has returned.
      m_isDisposed = true;
    }

    /// <summary>
    /// Lets the owner free the graph's trace resources without disposing the control. It does
    /// nothing after Dispose, when the graph is already null.
    /// </summary>
    public void ReleaseResource()
    {
      if (m_isDisposed)
        return;

      m_RfEnvelopeTraceGraph.Traces.ReleaseResources();
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_RfEnvelopeTraceGraph = new Agilent.SA.Graph.PvTRFEnvelopeGraph();
      this.SuspendLayout();
      // 
      // _border
      // 
      this._border.Name = "_border";
      this._border.Size = new System.Drawing.Size(600, 264);
      // 
      // m_RfEnvelopeTraceGraph
      // 
      this.m_RfEnvelopeTraceGraph.AllowDrop = true;
      this.m_RfEnvelopeTraceGraph.AnnIsLinesTopAuto = true;
      this.m_RfEnvelopeTraceGraph.AnnotationOn = true;
      this.m_RfEnvelopeTraceGraph.AnnXColor = System.Drawing.Color.White;
      this.m_RfEnvelopeTraceGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Float;
      this.m_RfEnvelopeTraceGraph.AnnXTitle = "";
      this.m_RfEnvelopeTraceGraph.AnnXVisible = false;
      this.m_RfEnvelopeTraceGraph.AnnXYIsForeColor = true;
      this.m_RfEnvelopeTraceGraph.AnnYColor = System.Drawing.Color.White;
      this.m_RfEnvelopeTraceGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Float;
      this.m_RfEnvelopeTraceGraph.AnnYTitle = "";
      this.m_RfEnvelopeTraceGraph.AnnYVisible = false;
      this.m_RfEnvelopeTraceGraph.BackColor = System.Drawing.Color.Black;
      this.m_RfEnvelopeTraceGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
      this.m_RfEnvelopeTraceGraph.DataAsStrings = new string[] {
                ""};
      this.m_RfEnvelopeTraceGraph.DataCount = 6;
      this.m_RfEnvelopeTraceGraph.DataXUnit = "";
      this.m_RfEnvelopeTraceGraph.DataYUnit = "";
      this.m_RfEnvelopeTraceGraph.DebugMask = 0;
      this.m_RfEnvelopeTraceGraph.DebugName = "";
      this.m_RfEnvelopeTraceGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
      this.m_RfEnvelopeTraceGraph.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_RfEnvelopeTraceGraph.DrawAltColor = System.Drawing.Color.Red;
      this.m_RfEnvelopeTraceGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.SingleColor;
      this.m_RfEnvelopeTraceGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
      this.m_RfEnvelopeTraceGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
      this.m_RfEnvelopeTraceGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.NORMAL;
      this.m_RfEnvelopeTraceGraph.DrawLineWidth = 0F;
      this.m_RfEnvelopeTraceGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.DOT;
      this.m_RfEnvelopeTraceGraph.DrawShapeSize = 180;
      this.m_RfEnvelopeTraceGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.NONE;
      this.m_RfEnvelopeTraceGraph.DrawSymColor = System.Drawing.Color.Lime;
      this.m_RfEnvelopeTraceGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Center;
      this.m_RfEnvelopeTraceGraph.DrawSymPilotSize = 15F;
      this.m_RfEnvelopeTraceGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Center;
      this.m_RfEnvelopeTraceGraph.DrawSymStateSize = 15F;
      this.m_RfEnvelopeTraceGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.NONE;
      this.m_RfEnvelopeTraceGraph.GraticuleOn = true;
      this.m_RfEnvelopeTraceGraph.GridBackColor = System.Drawing.Color.Black;
      this.m_RfEnvelopeTraceGraph.GridBorderColor = System.Drawing.Color.Gray;
      this.m_RfEnvelopeTraceGraph.GridBorderLineWidth = 2F;
      this.m_RfEnvelopeTraceGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
      this.m_RfEnvelopeTraceGraph.GridColor = System.Drawing.Color.Gray;
      this.m_RfEnvelopeTraceGraph.GridLineWidth = 1F;
      this.m_RfEnvelopeTraceGraph.GridText = new string[] {
                ""};
      this.m_RfEnvelopeTraceGraph.GridVisible = true;
      this.m_RfEnvelopeTraceGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Lines;
      this.m_RfEnvelopeTraceGraph.GridXMaxDecades = 10D;
      this.m_RfEnvelopeTraceGraph.GridXTicks = ((short)(10));
      this.m_RfEnvelopeTraceGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Lines;
      this.m_RfEnvelopeTraceGraph.GridYTicks = ((short)(10));
      this.m_RfEnvelopeTraceGraph.IFBWText = 0D;
      this.m_RfEnvelopeTraceGraph.IFFilterTypeText = "---";
      this.m_RfEnvelopeTraceGraph.IsChanged = false;
      this.m_RfEnvelopeTraceGraph.IsCustomerMarker = false;
      this.m_RfEnvelopeTraceGraph.IsKeyTranslateEnable = false;
      this.m_RfEnvelopeTraceGraph.IsRefreshOnChanged = true;
      this.m_RfEnvelopeTraceGraph.Location = new System.Drawing.Point(0, 0);
      this.m_RfEnvelopeTraceGraph.MkrColor = System.Drawing.Color.Red;
      this.m_RfEnvelopeTraceGraph.MkrIsOnDataPoint = true;
      this.m_RfEnvelopeTraceGraph.MkrsCount = 0;
      this.m_RfEnvelopeTraceGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.NONE;
      this.m_RfEnvelopeTraceGraph.MkrsIsAnnotVisible = true;
      this.m_RfEnvelopeTraceGraph.MkrsIsCustom = true;
      this.m_RfEnvelopeTraceGraph.MkrsIsKeyEnable = true;
      this.m_RfEnvelopeTraceGraph.MkrsIsMouseEnable = true;
      this.m_RfEnvelopeTraceGraph.MkrsLineWidth = 0F;
      this.m_RfEnvelopeTraceGraph.MkrVisible = false;
      this.m_RfEnvelopeTraceGraph.Name = "m_RfEnvelopeTraceGraph";
      this.m_RfEnvelopeTraceGraph.NumHDisplayLines = 2;
      this.m_RfEnvelopeTraceGraph.NumOfSamplesText = 0;
      this.m_RfEnvelopeTraceGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
      this.m_RfEnvelopeTraceGraph.SclXDataMax = 10000000D;
      this.m_RfEnvelopeTraceGraph.SclXDataMin = 1000000D;
      this.m_RfEnvelopeTraceGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.AUTOSTYLE;
      this.m_RfEnvelopeTraceGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
      this.m_RfEnvelopeTraceGraph.SclYMax = 0D;
      this.m_RfEnvelopeTraceGraph.SclYMin = -120D;
      this.m_RfEnvelopeTraceGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.AUTOSTYLE;
      this.m_RfEnvelopeTraceGraph.SelectedMarker = 1;
      this.m_RfEnvelopeTraceGraph.SelectedTrace = 1;
      this.m_RfEnvelopeTraceGraph.Size = new System.Drawing.Size(600, 264);
      this.m_RfEnvelopeTraceGraph.StartX = 0;
      this.m_RfEnvelopeTraceGraph.StopX = 0;
      this.m_RfEnvelopeTraceGraph.TabIndex = 1;
      this.m_RfEnvelopeTraceGraph.TimePerSampleText = 0D;
      this.m_RfEnvelopeTraceGraph.Title = "";
      this.m_RfEnvelopeTraceGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.m_RfEnvelopeTraceGraph.ValueFont = new System.Drawing.Font("Arial", 14F);
      this.m_RfEnvelopeTraceGraph.YRefLevelBottom = 0D;
      this.m_RfEnvelopeTraceGraph.YRefLevelTop = 0D;

      // 
      // PvTMultiSlotGraphControl
      // 
      this.Controls.Add(this.m_RfEnvelopeTraceGraph);
      this.Name = "PvTMultiSlotGraphControl";
      this.Size = new System.Drawing.Size(600, 264);
      this.Controls.SetChildIndex(this.m_RfEnvelopeTraceGraph, 0);
      this.Controls.SetChildIndex(this._border, 0);
      this.ResumeLayout(false);
    }
    #endregion

    #endregion

    #region Public methods
    /// <summary>
    /// Draws all four trace groups and then refreshes the waveform once, instead of once per trace.
    /// If the valid-burst flag is missing or false, nothing is redrawn and the graph keeps its
    /// previous traces.
    /// </summary>
    public void UpdateResults()
    {
      if (m_isDisposed)
        throw new ObjectDisposedException("PvTMultiSlotGraphControl");

      //check to see if a valid burst was found, og loop defining plotting of
      //envelope, maxHold and minHold trace is skipped 
      IBooleanParameter validGsmBurstFound = m_data["PVT_GsmValidBurstFound"] as IBooleanParameter;
      if (validGsmBurstFound == null)
        return;
      if (!validGsmBurstFound.Value)
        return;

      DrawResultTrace();
      DrawMaxHoldTrace();
      DrawMinHoldTrace();
      DrawLimitLine();

      m_RfEnvelopeTraceGraph.Refresh(RefreshType.WaveformOnly);
    }

    /// <summary>
    /// Copies the envelope array into trace 0. The X start is shifted so that the first burst's
    /// start sample sits at time zero. Arrays with fewer than two points are ignored, and the old
    /// trace stays.
    /// </summary>
    private void DrawResultTrace()
    {

      ITimeParameter sampleTimeInterval = m_data["PVT_SampleInterval"] as ITimeParameter;
      if (sampleTimeInterval == null)
        return;

      // Fallback of -65 µs, used only when the dictionary has no first-burst-start point.
      double timeOffsetToFirstBurststart = -65.0 / 1000000.0;
      IIntParameter firstBurstStartPtInTrace = m_data["PVT_FirstBurstStartPoint"] as IIntParameter;
      if (firstBurstStartPtInTrace != null)
      {
        // Example: with a 2 µs interval and a start point of 50, the offset is -100 µs. Adding 50
        // × 2 µs back brings that sample to 0.
        timeOffsetToFirstBurststart = -1.0 * sampleTimeInterval.Value * firstBurstStartPtInTrace.Value;
      }

      SAListParameter<float> rfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");

      if (rfEnvelopeTrace != null && rfEnvelopeTrace.Value.Length > 1)
      {
        m_RfEnvelopeTraceGraph.Traces[0].Update(
          timeOffsetToFirstBurststart,
          sampleTimeInterval.Value,
          rfEnvelopeTrace.Value,
          rfEnvelopeTrace.Value.Length,
          rfEnvelopeTrace.Value.Length);
      }
    }

    /// <summary>
    /// Runs only while max hold is on. It uses the same offset rule as the envelope and writes to
    /// trace 1. Whether trace 1 is visible is decided separately in OnMaxHoldStateChanged.
    /// </summary>
    private void DrawMaxHoldTrace()
    {
      //check if Max Hold is enabled
      IBooleanParameter isMaxHold = m_data["PVT_MaxHoldState"] as IBooleanParameter;
      if (isMaxHold == null)
        return;
      if (!isMaxHold.Value)
        return;

      ITimeParameter sampleTimeInterval = m_data["PVT_SampleInterval"] as ITimeParameter;
      if (sampleTimeInterval == null)
        return;

      double timeOffsetToFirstBurststart = -65.0 / 1000000.0;
      IIntParameter firstBurstStartPtInTrace = m_data["PVT_FirstBurstStartPoint"] as IIntParameter;
      if (firstBurstStartPtInTrace != null)
      {
        timeOffsetToFirstBurststart = -1.0 * sampleTimeInterval.Value * firstBurstStartPtInTrace.Value;
      }

      SAListParameter<float> maxHoldTrace = m_data.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");

      if (maxHoldTrace != null && maxHoldTrace.Value.Length > 1)
      {
        m_RfEnvelopeTraceGraph.Traces[1].Update(
          timeOffsetToFirstBurststart,
          sampleTimeInterval.Value,
          maxHoldTrace.Value,
          maxHoldTrace.Value.Length,
          maxHoldTrace.Value.Length);
      }
    }

    /// <summary>
    /// Same as the max hold routine, but gated on the min hold state, reading the min hold array
    /// and writing to trace 2. Visibility is set in OnMinHoldStateChanged.
    /// </summary>
    private void DrawMinHoldTrace()
    {
      //check if Min Hold is enabled
      IBooleanParameter isMinHold = m_data["PVT_MinHoldState"] as IBooleanParameter;
      if (isMinHold == null)
        return;
      if (!isMinHold.Value)
        return;

      ITimeParameter sampleTimeInterval = m_data["PVT_SampleInterval"] as ITimeParameter;
      if (sampleTimeInterval == null)
        return;

      double timeOffsetToFirstBurststart = -65.0 / 1000000.0;
      IIntParameter firstBurstStartPtInTrace = m_data["PVT_FirstBurstStartPoint"] as IIntParameter;
      if (firstBurstStartPtInTrace != null)
      {
        timeOffsetToFirstBurststart = -1.0 * sampleTimeInterval.Value * firstBurstStartPtInTrace.Value;
      }

      SAListParameter<float> minHoldTrace = m_data.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");

      if (minHoldTrace != null && minHoldTrace.Value.Length > 1)
      {
        m_RfEnvelopeTraceGraph.Traces[2].Update(
          timeOffsetToFirstBurststart,
          sampleTimeInterval.Value,
          minHoldTrace.Value,
          minHoldTrace.Value.Length,
          minHoldTrace.Value.Length);
      }
    }

    /// <summary>
    /// Gated only on the limit mask state. The permission flag is checked where visibility is set,
    /// not here. Each mask is checked on its own, so one can update while the other keeps old data.
    /// </summary>
    private void DrawLimitLine()
    {
      //check if Limit Mask is enabled
      IBooleanParameter isLimitMask = m_data["PVT_LimitMaskState"] as IBooleanParameter;
      if (isLimitMask == null)
        return;
      if (!isLimitMask.Value)
        return;

      ITimeParameter sampleTimeInterval = m_data["PVT_SampleInterval"] as ITimeParameter;
      if (sampleTimeInterval == null)
        return;

      double timeOffsetToFirstBurststart = -65.0 / 1000000.0;
      IIntParameter firstBurstStartPtInTrace = m_data["PVT_FirstBurstStartPoint"] as IIntParameter;
      if (firstBurstStartPtInTrace != null)
      {
        timeOffsetToFirstBurststart = -1.0 * sampleTimeInterval.Value * firstBurstStartPtInTrace.Value;
      }

      SAListParameter<float> upperLimitMaskTrace = m_data.SafeGet<SAListParameter<float>>("PVT_UpperLimitMaskTrace");

      if (upperLimitMaskTrace != null && upperLimitMaskTrace.Value.Length > 1)
      {
        // The upper mask goes to trace 3.
        m_RfEnvelopeTraceGraph.Traces[3].Update(
          timeOffsetToFirstBurststart,
          sampleTimeInterval.Value,
          upperLimitMaskTrace.Value,
          upperLimitMaskTrace.Value.Length,
          upperLimitMaskTrace.Value.Length);
      }

      SAListParameter<float> lowerLimitMaskTrace = m_data.SafeGet<SAListParameter<float>>("PVT_LowerLimitMaskTrace");

      if (lowerLimitMaskTrace != null && lowerLimitMaskTrace.Value.Length > 1)
      {
        // The lower mask goes to trace 4, the trace whose colours OnThemeChanged sets.
        m_RfEnvelopeTraceGraph.Traces[4].Update(
          timeOffsetToFirstBurststart,
          sampleTimeInterval.Value,
          lowerLimitMaskTrace.Value,
          lowerLimitMaskTrace.Value.Length,
          lowerLimitMaskTrace.Value.Length);
      }
    }

    /// <summary>
    /// Copies the state of all 12 markers from the marker handler into the graph. It then fills the
    /// two-line readout for the selected marker and repaints.
    /// </summary>
    public void UpdateMarkers()
    {
      // set the marker data
      for (int markerNum = 0; markerNum < 12; markerNum++)
      {
        // if the marker is not displayed then set to off
        if (!m_markerDataHandler.GetMarkerState(markerNum))
        {
          // A marker that is off gets no new position or trace, so those keep their last values.
          m_RfEnvelopeTraceGraph.Markers[markerNum].Mode = Agilent.SA.Graph.MarkerMode.Off;
        }
        else
        {
          //set the mode for the current maker
          switch (m_markerDataHandler.GetMarkerType(markerNum))
          {
            case MarkerType.MODE_ABSOLUTE:
              m_RfEnvelopeTraceGraph.Markers[markerNum].Mode = Agilent.SA.Graph.MarkerMode.Absolute;
              break;
            case MarkerType.MODE_DELTA:
              // The reference is set before the mode switches to delta.
              m_RfEnvelopeTraceGraph.Markers[markerNum].RefNumber = m_markerDataHandler.GetMarkerReference(markerNum);
              m_RfEnvelopeTraceGraph.Markers[markerNum].Mode = Agilent.SA.Graph.MarkerMode.Delta;
              break;
            case MarkerType.MODE_RESULTVIEW:
              // Result-view markers are hidden on the graph, but they still get a position and
              // trace below.
              m_RfEnvelopeTraceGraph.Markers[markerNum].Mode = Agilent.SA.Graph.MarkerMode.Off;
              break;
            // An unlisted type keeps the marker's previous mode.
            default:
              break;
          }

          m_RfEnvelopeTraceGraph.Markers[markerNum].X = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
          m_RfEnvelopeTraceGraph.Markers[markerNum].Y = m_markerDataHandler.GetMarkerAbsYPosition(markerNum);
          // The marker handler's trace index selects among the graph's traces, for example 1 for
          // max hold.
          m_RfEnvelopeTraceGraph.Markers[markerNum].TraceData = m_RfEnvelopeTraceGraph.Traces[m_markerDataHandler.GetMarkerTrace(markerNum)];

        }
      }

      // SelectedMarker may change without anything physically changing so this call is after
      // the loop to set all markers
      m_RfEnvelopeTraceGraph.SelectedMarker = m_markerDataHandler.GetSelectedMarker();

      if (m_markerDataHandler.IsAnyMarkerOn)
      {
        // The selected marker number is one-based, so 1 becomes array index 0.
        int markerNum = m_markerDataHandler.GetSelectedMarker() - 1;

        string unit = "";
        // The unit follows the selected marker's type: absolute gives dBm, delta gives dB, and
        // result view or an unlisted type gives no unit.
        switch (m_markerDataHandler.GetMarkerType(markerNum))
        {
          case MarkerType.MODE_ABSOLUTE:
            unit = "dBm";
            break;
          case MarkerType.MODE_DELTA:
            unit = "dB";
            break;
          case MarkerType.MODE_RESULTVIEW:
            unit = "";
            break;
        }

        IDoubleParameterArray markerXValues = m_data["MarkerXValue"] as IDoubleParameterArray;
        if (markerXValues != null)
        {
          // The X readout gets the raw numeric value, with no unit attached here.
          m_RfEnvelopeTraceGraph.MarkerReadOut.FirstLineText.Value = markerXValues[markerNum].Value;

        }

        IDoubleParameterArray markerYValues = m_data["MarkerYValue"] as IDoubleParameterArray;
        if (markerYValues != null)
        {
          // The formatted Y value and the unit are joined with no space between them.
          m_RfEnvelopeTraceGraph.MarkerReadOut.SecondLineText.FormatedString = markerYValues[markerNum].FormattedValue + unit;
        }
      }

      m_RfEnvelopeTraceGraph.Invalidate(false);  // false = don't refresh results, just the overlay - quicker
    }
    #endregion Public methods

    /// <summary>
    /// Handlers otherwise run only when a parameter changes. Calling each one with null arguments
    /// brings the graph in line with every current setting when the control is activated. The
    /// handlers ignore sender and event args.
    /// </summary>
    protected override void Activate()
    {
      OnDirtyMarkerFlag_ValueChanged(this, null);

      OnYAxisValueChanged(this, null);
      OnXAxisValueChanged(this, null);

      OnIfBwChanged(this, null);
      OnSamplesChanged(this, null);
      OnSampleIntervalChanged(this, null);

      OnMaxHoldStateChanged(this, null);
      OnMinHoldStateChanged(this, null);
      OnLimitMaskStateChanged(this, null);
    }

    #region Events

    /// <summary>
    /// Shows or hides the dirty-marker overlay to match the DirtyMarker flag. Only the overlay is
    /// repainted.
    /// </summary>
    private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
    {
      ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
      delegate
      {
        IBooleanParameter dirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
        m_RfEnvelopeTraceGraph.DirtyMarker.Visible = dirty.Value;
        m_RfEnvelopeTraceGraph.Invalidate(false);
      }));
    }

    /// <summary>
    /// change the Y range when anyone of the parameters changed
    /// </summary>
    private void OnYAxisValueChanged(object sender, EventArgs e)
    {
      // The delegate reads the three parameters again when it runs, so a burst of changes still
      // uses the latest values. If any one is missing, the axis is left as it was.
      ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
        delegate
        {
          IAmplitudeParameter yRefLevel = m_data["PVT_YRefLevel_Multi"] as IAmplitudeParameter;
          if (yRefLevel == null)
            return;

          IRelativeAmplitudeParameter yScalePerDiv = m_data["PVT_YScalePerDiv_Multi"] as IRelativeAmplitudeParameter;
          if (yScalePerDiv == null)
            return;

          IEnumParameter yRefPos = m_data["PVT_YRefPosition_Multi"] as IEnumParameter;
          if (yRefPos == null)
            return;

          double top, bottom;
          int pos;
          // The reference level is pinned at grid division 0, 5 or 10 of ten. For example, a
          // reference of 0 dBm at TOP with 10 dB/div gives a range from -100 up to 0.
          switch ((YRefPosition)yRefPos.Value)
          {
            case YRefPosition.BOTTOM:
              pos = 0;
              top = yRefLevel.Value + yScalePerDiv.Value * 10.0;
              bottom = yRefLevel.Value;
              break;
            // Example: a reference of -20 dBm at CENTER with 10 dB/div gives a range from -70 to
            // 30 dBm.
            case YRefPosition.CENTER:
              pos = 5;
              top = yRefLevel.Value + yScalePerDiv.Value * 5.0;
              bottom = yRefLevel.Value - yScalePerDiv.Value * 5.0;
              break;
            case YRefPosition.TOP:
              pos = 10;
              top = yRefLevel.Value;
              bottom = yRefLevel.Value - yScalePerDiv.Value * 10.0;
              break;
            default:    // this should never be reached
              return;
          }

          m_RfEnvelopeTraceGraph.SetUpYRange(bottom, top);

          // update refereence level
          m_RfEnvelopeTraceGraph.YRef.Value = yRefLevel.Value;
          // The grid division (0, 5 or 10) where the reference level sits, for the
          // reference-position marker.
          m_RfEnvelopeTraceGraph.RefPosSymbols.RefPosition = pos;

          m_RfEnvelopeTraceGraph.Refresh(RefreshType.WaveformAndXAndYAxis);
        }));
    }

    /// <summary>
    /// Mirrors the Y-axis handler for time. The reference time is pinned at the left edge, the
    /// centre or the right edge of ten divisions, and the two edge labels are rescaled to readable
    /// units.
    /// </summary>
    private void OnXAxisValueChanged(object sender, EventArgs e)
    {
      ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
        delegate
        {
          IEnumParameter xRefPos = m_data.SafeGet<IEnumParameter>("PVT_XRefPosition_Multi");
          ITimeParameter xRefLevel = m_data.SafeGet<ITimeParameter>("PVT_XRefLevel_Multi");
          ITimeParameter xScale = m_data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Multi");

          double leftXValue, rightXValue;
          // Example: CENTER at 0 s with 100 µs/div gives -500 µs to 500 µs. ConvertTimeUnit then
          // returns "us" and ConvertTimeValue returns -500 and 500.
          switch ((XRefPosition)xRefPos.Value)
          {
            case XRefPosition.LEFT:
              leftXValue = xRefLevel.Value;
              rightXValue = xRefLevel.Value + xScale.Value * 10;
              break;
            case XRefPosition.CENTER:
              leftXValue = xRefLevel.Value - xScale.Value * 5;
              rightXValue = xRefLevel.Value + xScale.Value * 5;
              break;
            case XRefPosition.RIGHT:
              leftXValue = xRefLevel.Value - xScale.Value * 10;
              rightXValue = xRefLevel.Value;
              break;
            default:
              return;
          }

          // The range is set before the edge labels, so the labels are computed from the same two
          // values.
          m_RfEnvelopeTraceGraph.SetUpXRange(leftXValue, rightXValue);

          // update the XLeftText and XRightText value based on the new range setting
          m_RfEnvelopeTraceGraph.XLeftText.Unit = ConvertTimeUnit(leftXValue);
          m_RfEnvelopeTraceGraph.XLeftText.Value = ConvertTimeValue(leftXValue);
          m_RfEnvelopeTraceGraph.XLeftText.DisplayValue = ConvertTimeValue(leftXValue);

          m_RfEnvelopeTraceGraph.XRightText.Unit = ConvertTimeUnit(rightXValue);
          m_RfEnvelopeTraceGraph.XRightText.Value = ConvertTimeValue(rightXValue);
          m_RfEnvelopeTraceGraph.XRightText.DisplayValue = ConvertTimeValue(rightXValue);

          m_RfEnvelopeTraceGraph.Refresh(RefreshType.WaveformAndXAndYAxis);
        }));
    }

    /// <summary>
    /// Copies the IF bandwidth into the graph's annotation text and refreshes the axes. If the
    /// parameter is missing, nothing changes.
    /// </summary>
    private void OnIfBwChanged(object sender, EventArgs e)
    {
      ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
       delegate
       {
         IFrequencyParameter ifBw = m_data["PVT_IFBW"] as IFrequencyParameter;
         if (ifBw != null)
         {
           m_RfEnvelopeTraceGraph.IFBWText = ifBw.Value;
           m_RfEnvelopeTraceGraph.Refresh(RefreshType.WaveformAndXAndYAxis);
         }
       }));
    }

    /// <summary>
    /// Copies the actual acquisition point count into the samples annotation and refreshes the
    /// axes.
    /// </summary>
    private void OnSamplesChanged(object sender, EventArgs e)
    {
      ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
      delegate
      {
        IIntParameter numOfSamples = m_data.SafeGet<IIntParameter>("PVT_ActualAcqPoints");
        if (numOfSamples != null)
        {
          m_RfEnvelopeTraceGraph.NumOfSamplesText = numOfSamples.Value;
          m_RfEnvelopeTraceGraph.Refresh(RefreshType.WaveformAndXAndYAxis);
        }
      }));
    }

    /// <summary>
    /// Copies the sample interval into the time-per-sample annotation. The same parameter also
    /// spaces the points in the trace draw routines.
    /// </summary>
    private void OnSampleIntervalChanged(object sender, EventArgs e)
    {
      ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
      delegate
      {
        ITimeParameter sampleInterval = m_data.SafeGet<ITimeParameter>("PVT_SampleInterval");
        if (sampleInterval != null)
        {
          m_RfEnvelopeTraceGraph.TimePerSampleText = sampleInterval.Value;
          m_RfEnvelopeTraceGraph.Refresh(RefreshType.WaveformAndXAndYAxis);
        }
      }));
    }

    /// <summary>
    /// Shows or hides trace 1 to match the max hold flag. If the flag is missing, visibility is
    /// unchanged. No refresh is requested here.
    /// </summary>
    private void OnMaxHoldStateChanged(object sender, EventArgs e)
    {
      ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
      delegate
      {
        IBooleanParameter isMaxHold = m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
        if (isMaxHold != null)
        {
          if (!isMaxHold.Value)
          {
            m_RfEnvelopeTraceGraph.Traces[1].On = false;
          }
          else
          {
            m_RfEnvelopeTraceGraph.Traces[1].On = true;
          }
        }
      }));
    }

    /// <summary>
    /// Shows or hides trace 2 to match the min hold flag, in the same way as the max hold handler.
    /// </summary>
    private void OnMinHoldStateChanged(object sender, EventArgs e)
    {
      ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
      delegate
      {
        IBooleanParameter isMinHold = m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
        if (isMinHold != null)
        {
          if (!isMinHold.Value)
          {
            m_RfEnvelopeTraceGraph.Traces[2].On = false;
          }
          else
          {
            m_RfEnvelopeTraceGraph.Traces[2].On = true;
          }
        }
      }));
    }

    /// <summary>
    /// Both mask traces, 3 and 4, are switched together.
    /// </summary>
    private void OnLimitMaskStateChanged(object sender, EventArgs e)
    {
      ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
      delegate
      {
        IBooleanParameter isLimitMask = m_data.SafeGet<IBooleanParameter>("PVT_LimitMaskState");
        IBooleanParameter allowToShowLimitMask = m_data.SafeGet<IBooleanParameter>("PVT_AllowToShowLimitMask");
        // Both the mask state and the permission flag must be true for the masks to show. If
        // either is false, both traces are hidden.
        if (isLimitMask.Value && allowToShowLimitMask.Value)
        {
          m_RfEnvelopeTraceGraph.Traces[3].On = true;
          m_RfEnvelopeTraceGraph.Traces[4].On = true;
        }
        else
        {
          m_RfEnvelopeTraceGraph.Traces[3].On = false;
          m_RfEnvelopeTraceGraph.Traces[4].On = false;
        }
      }));
    }

    /// <summary>
    /// Changes only the lower limit trace (4) to match the colour theme. Other themes leave its
    /// colours as they were.
    /// </summary>
    private void OnThemeChanged(object sender, EventArgs e)
    {
      ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
      delegate
      {
        // Dont have enough time to get the DataColor can be used.
        // In this case, here is a hard code about the color changed.
        if (m_RfEnvelopeTraceGraph.Themes.CurrentValue == ColorThemes.Type.BlackBackground)
        {
          m_RfEnvelopeTraceGraph.Traces[4].NormalColor = Color.FromArgb(0, 255, 0);
          m_RfEnvelopeTraceGraph.Traces[4].ViewColor = Color.DarkGreen;
        }
        else if (m_RfEnvelopeTraceGraph.Themes.CurrentValue == ColorThemes.Type.WhiteBackground)
        {
          // The white-background theme sets only the normal colour. The view colour keeps whatever
          // it last had, for example DarkGreen if a black theme was applied before.
          m_RfEnvelopeTraceGraph.Traces[4].NormalColor = Color.FromArgb(0, 255, 127);
        }
      }));
    }

    /// <summary>
    /// Chooses the label unit from the magnitude, ignoring the sign. Zero and magnitudes of 1 s or
    /// more give "s"; 1 ms or more gives "ms"; 1 µs or more gives "us"; anything smaller gives
    /// "ns".
    /// </summary>
    private string ConvertTimeUnit(double val)
    {
      val = Math.Abs(val);
      if (val == 0 || val >= 1)
        return "s";
      if (val >= 0.001)
        return "ms";
      if (val >= 0.000001)
        return "us";
      return "ns";
    }

    /// <summary>
    /// Scales the value to match ConvertTimeUnit's unit for the same input, keeping the sign.
    /// Example: -0.0025 s becomes -2.5, labelled "ms".
    /// </summary>
    private double ConvertTimeValue(double val)
    {
      double temp = Math.Abs(val);
      if (temp == 0 || temp >= 1)
        return val;
      if (temp >= 0.001)
        return val / 0.001;
      if (temp >= 0.000001)
        return val / 0.000001;
      // There is no smaller unit than ns, so 0.5 ns is shown as 0.5 ns.
      return val / 0.000000001;
    }
    #endregion
  }
}
