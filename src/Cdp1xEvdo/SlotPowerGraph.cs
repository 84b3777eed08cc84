using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
  /// <summary>
  /// Slot Power Graph Control
  /// </summary>
  [DesignerCategory("")]
  public class SlotPowerGraph : ResultControl
  {
    /// <summary>
    /// Slot Power Graph
    /// </summary>
    private SymbolPowerGraph m_slotPowerGraph;

    #region Class Level Constants

    /// <summary>
    /// Index for symbol variable.
    /// </summary>
    private const int INDEX_SYM = 0;

    /// <summary>
    /// Constant num divisions.
    /// </summary>
    private const double NUM_OF_DIVS = 10.0;

    /// <summary>
    /// 2048 chips per slot constant
    /// </summary>
    private const int NUM_CHIP_IN_SLOT = 2048;

    #endregion Class Level Constants

    #region Class Level Variables

    /// <summary>
    /// A dirty flag parameter used to tell the firmware the state of dirtiness
    /// </summary>
    private IBooleanParameter m_dirtyFlag;

    /// <summary>
    /// True if the device type/modulation selection is an issue
    /// </summary>
    private bool m_isDeviceSensitive;

    /// <summary>
    /// Gets the Device Selection Mode dropdown
    /// </summary>
    private IEnumParameter<RadioDevice> m_deviceSelectionMode;

    /// <summary>
    /// Gets the Radio Device associated with the control
    /// </summary>
    private RadioDevice m_deviceType;

    /// <summary>
    /// Gets the Y Scale Div
    /// </summary>
    private IDoubleParameter m_yScaleDiv;

    /// <summary>
    /// Gets the Y Scale Ref
    /// </summary>
    private IDoubleParameter m_yScaleRef;

    /// <summary>
    /// Gets the Y Scale Ref Pos
    /// </summary>
    private IEnumParameter m_yScaleRefPos;

    /// <summary>
    /// Gets the Y Scale Auto Flag
    /// </summary>
    private IBooleanParameter m_yScaleAuto;

    /// <summary>
    /// Gets the X Scale Div
    /// </summary>
    private IDoubleParameter m_xScaleDiv;

    /// <summary>
    /// Gets the X Scale Ref
    /// </summary>
    private IDoubleParameter m_xScaleRef;

    /// <summary>
    /// Gets the X Scale Ref Pos
    /// </summary>
    private IEnumParameter m_xScaleRefPos;

    /// <summary>
    /// Gets the X Scale Auto Flag
    /// </summary>
    private IBooleanParameter m_xScaleAuto;

    /// <summary>
    /// Changeable Autoscale for Y
    /// </summary>
    private IBooleanParameter m_YScaleAutoChangeable;

    /// <summary>
    /// Changeable Autoscale for X
    /// </summary>
    private IBooleanParameter m_XScaleAutoChangeable;

    /// <summary>
    /// Result Data for Trace when 2048 chips per slot
    /// </summary>
    private double[] m_symbolPowerTraceInChip;

    /// <summary>
    /// Get results
    /// </summary>
    private SAListParameterArray<double> m_traceArray;

    /// <summary>
    /// Spreading factor.
    /// </summary>
    private int m_sressf;

    /// <summary>
    /// Get WCode Number
    /// </summary>
    private IIntParameter m_sresCodeNumber;

    /// <summary>
    /// Get Measurement Offset
    /// </summary>
    private IIntParameter m_sresMeasOffset;

    /// <summary>
    /// Get Measurement Interval
    /// </summary>
    private IIntParameter m_sresMeasInterval;

    /// <summary>
    /// Get Slot Format
    /// </summary>
    private IEnumParameter m_sresSubType;

    /// <summary>
    /// Get burst type.
    /// </summary>
    private IEnumParameter m_sresBurstType;

    /// <summary>
    /// Data dictionary instance
    /// </summary>
    private Agilent.SA.InstInterfaces.IDataDictionary _data;

    #endregion Class Level Variables

    #region Delegates
    
    /// <summary>
    /// Trace Update Delegate
    /// </summary>
    /// <param name="sender">sending</param>
    /// <param name="e">Event Arguments</param>
    private delegate void TraceUpdateDel(object sender, EventArgs e);

    /// <summary>
    /// Value Changed Delegate
    /// </summary>
    /// <param name="sender">sending</param>
    /// <param name="e">Event Arguments</param>
    private delegate void ValueChangedDel(object sender, EventArgs e);

    /// <summary>
    /// Refreshes the graphs
    /// </summary>
    private delegate void RefreshGraphsDel();

    #endregion

    /// <summary>
    /// Event fired when trace is refreshed.
    /// </summary>
    public event EventHandler TraceRefreshed;

    /// <summary>
    /// Initializes a new instance of the <see cref="SlotPowerGraph"/> class.
    /// </summary>
    /// <param name="data">Data dictionary instance</param>
    public SlotPowerGraph(Agilent.SA.InstInterfaces.IDataDictionary data)
    {
      // _data has to be set before InitializeParameters, which reads every parameter from it.
      this._data = data;

      InitializeComponent();
      DefaultGraph = m_slotPowerGraph;
    }

    /// <summary>
    /// Initializes the parameters.
    /// </summary>
    /// <param name="name">the name</param>
    /// <param name="isDeviceSensitive">has device selection mode</param>
    /// <param name="deviceType">the device type</param>
    public void InitializeParameters(string name, bool isDeviceSensitive, RadioDevice deviceType)
    {
      // device sensitivity stuff
      m_isDeviceSensitive = isDeviceSensitive;
      // The parameters must be looked up before InitializeEvents subscribes to them. The name
      // suffix selects this graph's own scale settings.
      m_deviceSelectionMode = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
      m_deviceType = deviceType;

      m_YScaleAutoChangeable = _data.SafeGet<IBooleanParameter>(NameStringDisplay.YScaleAutoChangeable + name);
      m_yScaleDiv = _data.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleDiv + name);
      m_yScaleRef = _data.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleRef + name);
      m_yScaleRefPos = _data.SafeGet<IEnumParameter>(NameStringDisplay.YScaleRefPos + name);
      m_yScaleAuto = _data.SafeGet<IBooleanParameter>(NameStringDisplay.YScaleAuto + name);

      m_XScaleAutoChangeable = _data.SafeGet<IBooleanParameter>(NameStringDisplay.XScaleAutoChangeable + name);
      m_xScaleDiv = _data.SafeGet<IDoubleParameter>(NameStringDisplay.XScaleDiv + name);
      m_xScaleRef = _data.SafeGet<IDoubleParameter>(NameStringDisplay.XScaleRef + name);
      m_xScaleRefPos = _data.SafeGet<IEnumParameter>(NameStringDisplay.XScaleRefPos + name);
      m_xScaleAuto = _data.SafeGet<IBooleanParameter>(NameStringDisplay.XScaleAuto + name);

      m_dirtyFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");
      InitializeResultObjects();
      // Until the first DrawResults, both slot lines mark a single slot starting at chip 0.
      m_slotPowerGraph.SlotLineOffset.Visible = true;
      m_slotPowerGraph.SlotLineOffset.Width = NUM_CHIP_IN_SLOT;
      m_slotPowerGraph.SlotLineOffset.X = 0;
      m_slotPowerGraph.SlotLineInterval.Visible = true;
      m_slotPowerGraph.SlotLineInterval.Width = NUM_CHIP_IN_SLOT;
      m_slotPowerGraph.SlotLineInterval.X = 0;
    }

    /// <summary>
    /// Initializes the result objects.
    /// </summary>
    private void InitializeResultObjects()
    {
      m_traceArray = _data.SafeGet<SAListParameterArray<double>>(NameStringResults.TraceArray);
      m_sresCodeNumber = _data.SafeGet<IIntParameter>("WalshCodeNum");
      m_sresMeasInterval = _data.SafeGet<IIntParameter>("MeasInterval");
      m_sresMeasOffset = _data.SafeGet<IIntParameter>("MeasOffset");
      m_sresBurstType = _data.SafeGet<IEnumParameter>("ChannelType");
      m_sresSubType = _data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");
    }

    /// <summary>
    /// Subscribe events go here.
    /// </summary>
    protected override void InitializeEvents()
    {
      base.InitializeEvents();

      // Y Axis
      EventConnectionManager.Add(m_yScaleDiv, YScaleRangeValueChanged);
      EventConnectionManager.Add(m_yScaleRef, YScaleRangeValueChanged);
      EventConnectionManager.Add(m_yScaleRefPos, YScaleRefPositionValueChanged);
      EventConnectionManager.Add(m_yScaleAuto, YScaleAutoValueChanged);

      // X Axis
      EventConnectionManager.Add(m_xScaleDiv, XScaleRangeValueChanged);
      EventConnectionManager.Add(m_xScaleRef, XScaleRangeValueChanged);
      EventConnectionManager.Add(m_xScaleRefPos, XScaleRefPositionValueChanged); // Need to change RefLevel and RefPos together.
      EventConnectionManager.Add(m_xScaleAuto, XScaleAutoValueChanged);

      // Markers
      EventConnectionManager.Add(m_dirtyFlag, DirtyFlagValueChanged);
    }

    /// <summary>
    /// Unsubscribe events go here.
    /// </summary>
    protected override void UnInitializeEvents()
    {
      base.UnInitializeEvents();

      // Y Axis
      EventConnectionManager.Remove(m_yScaleDiv);
      EventConnectionManager.Remove(m_yScaleRef);
      EventConnectionManager.Remove(m_yScaleRefPos);
      EventConnectionManager.Remove(m_yScaleAuto);

      // X Axis
      EventConnectionManager.Remove(m_xScaleDiv);
      EventConnectionManager.Remove(m_xScaleRef);
      EventConnectionManager.Remove(m_xScaleRefPos);
      EventConnectionManager.Remove(m_xScaleAuto);

      EventConnectionManager.Remove(m_dirtyFlag);
    }

    /// <summary>
    /// Activates this instance.
    /// </summary>
    protected override void Activate()
    {
      base.Activate();
      // Replaying every handler once brings the graph in line with the current parameter values,
      // since changes made while inactive produced no redraw.
      YScaleRangeValueChanged(null, EventArgs.Empty);
      YScaleAutoValueChanged(null, EventArgs.Empty);
      XScaleRangeValueChanged(null, EventArgs.Empty);
      XScaleRefPositionValueChanged(null, EventArgs.Empty);
      XScaleAutoValueChanged(null, EventArgs.Empty);
      DirtyFlagValueChanged(null, EventArgs.Empty);
    }

    /// <summary>
    /// Inactivate this instance.
    /// </summary>
    protected override void InActivate()
    {
      base.InActivate();
    }

    #region Component Designer generated code
    /// <summary>
    /// Initialize this instance.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_slotPowerGraph = new Agilent.SA.Graph.SymbolPowerGraph();
      this.SuspendLayout();
      // 
      // _border
      // 
      this._border.Name = "_border";
      this._border.Size = new System.Drawing.Size(456, 320);
      // 
      // m_slotPowerGraph
      // 
      this.m_slotPowerGraph.AllowDrop = true;
      this.m_slotPowerGraph.AnnIsLinesTopAuto = true;
      this.m_slotPowerGraph.AnnotationOn = true;
      this.m_slotPowerGraph.AnnXColor = System.Drawing.Color.White;
      this.m_slotPowerGraph.AnnXNumberType = NumberType.EngineeringDecimal;
      this.m_slotPowerGraph.AnnXTitle = "";
      this.m_slotPowerGraph.AnnXVisible = false;
      this.m_slotPowerGraph.AnnXYIsForeColor = true;
      this.m_slotPowerGraph.AnnYColor = System.Drawing.Color.White;
      this.m_slotPowerGraph.AnnYNumberType = NumberType.EngineeringDecimal;
      this.m_slotPowerGraph.AnnYTitle = "";
      this.m_slotPowerGraph.AnnYVisible = false;
      this.m_slotPowerGraph.BackColor = System.Drawing.Color.Black;
      this.m_slotPowerGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
      this.m_slotPowerGraph.DataAsStrings = new string[] {
        ""};
      this.m_slotPowerGraph.DataCount = 6;
      this.m_slotPowerGraph.DataXUnit = "";
      this.m_slotPowerGraph.DataYUnit = "";
      this.m_slotPowerGraph.DebugMask = 0;
      this.m_slotPowerGraph.DebugName = "";
      this.m_slotPowerGraph.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_slotPowerGraph.DrawAltColor = System.Drawing.Color.Yellow;
      this.m_slotPowerGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Colored;
      this.m_slotPowerGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
      this.m_slotPowerGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Points;
      this.m_slotPowerGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
      this.m_slotPowerGraph.DrawLineWidth = 0;
      this.m_slotPowerGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Pixel;
      this.m_slotPowerGraph.DrawShapeSize = 180;
      this.m_slotPowerGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Round;
      this.m_slotPowerGraph.DrawSymColor = System.Drawing.Color.Lime;
      this.m_slotPowerGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Enabled;
      this.m_slotPowerGraph.DrawSymPilotSize = ((float)(15));
      this.m_slotPowerGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Enabled;
      this.m_slotPowerGraph.DrawSymStateSize = ((float)(15));
      this.m_slotPowerGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Hard;
      this.m_slotPowerGraph.GraticuleOn = true;
      this.m_slotPowerGraph.GridBackColor = System.Drawing.Color.Black;
      this.m_slotPowerGraph.GridBorderColor = System.Drawing.Color.Gray;
      this.m_slotPowerGraph.GridBorderLineWidth = 2F;
      this.m_slotPowerGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
      this.m_slotPowerGraph.GridColor = System.Drawing.Color.Gray;
      this.m_slotPowerGraph.GridLineWidth = 1F;
      this.m_slotPowerGraph.GridText = new string[] {
        ""};
      this.m_slotPowerGraph.GridVisible = true;
      this.m_slotPowerGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Composite;
      this.m_slotPowerGraph.GridXMaxDecades = NUM_OF_DIVS;
      this.m_slotPowerGraph.GridXTicks = ((short)(10));
      this.m_slotPowerGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Composite;
      this.m_slotPowerGraph.GridYTicks = ((short)(10));
      this.m_slotPowerGraph.IsChanged = false;
      this.m_slotPowerGraph.IsCustomerMarker = false;
      this.m_slotPowerGraph.IsKeyTranslateEnable = false;
      this.m_slotPowerGraph.IsRefreshOnChanged = true;
      this.m_slotPowerGraph.Location = new System.Drawing.Point(0, 0);
      this.m_slotPowerGraph.MkrColor = System.Drawing.Color.Red;
      this.m_slotPowerGraph.MkrIsOnDataPoint = true;
      this.m_slotPowerGraph.MkrsCount = 0;
      this.m_slotPowerGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Diamond;
      this.m_slotPowerGraph.MkrsIsAnnotVisible = true;
      this.m_slotPowerGraph.MkrsIsCustom = true;
      this.m_slotPowerGraph.MkrsIsKeyEnable = true;
      this.m_slotPowerGraph.MkrsIsMouseEnable = true;
      this.m_slotPowerGraph.MkrsLineWidth = 0F;
      this.m_slotPowerGraph.MkrVisible = false;
      this.m_slotPowerGraph.Name = "m_slotPowerGraph";
      this.m_slotPowerGraph.NumHDisplayLines = 2;
      this.m_slotPowerGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
      this.m_slotPowerGraph.SclXDataMax = 10000000;
      this.m_slotPowerGraph.SclXDataMin = 1000000;
      this.m_slotPowerGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Full;
      this.m_slotPowerGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.DB;
      this.m_slotPowerGraph.SclYMax = 0F;
      this.m_slotPowerGraph.SclYMin = -120F;
      this.m_slotPowerGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Full;
      this.m_slotPowerGraph.SelectedMarker = 1;
      this.m_slotPowerGraph.SelectedTrace = 1;
      this.m_slotPowerGraph.Size = new System.Drawing.Size(456, 320);
      this.m_slotPowerGraph.TabIndex = 1;
      this.m_slotPowerGraph.Text = "symbolPowerGraph1";
      this.m_slotPowerGraph.Title = "";
      this.m_slotPowerGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
      this.m_slotPowerGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
      // 
      // SlotPowerGraph
      //
      this.m_slotPowerGraph.XAxisTitle.Text = "Slot";
      this.Controls.Add(this.m_slotPowerGraph);
      this.Name = "SymbolPowerGraph";
      this.Size = new System.Drawing.Size(456, 320);
      this.Controls.SetChildIndex(this.m_slotPowerGraph, 0);
      this.Controls.SetChildIndex(this._border, 0);
      this.ResumeLayout(false);
    }
    #endregion

    #region Slot Power Graph Declaration
    /// <summary>
    /// Gets the symbol power graph.
    /// </summary>
    public SymbolPowerGraph SlotPower
    {
      get { return this.m_slotPowerGraph; }
    }
    #endregion

    /// <summary>
    /// Determines whether the device type is on, based on selection
    /// </summary>
    /// <returns>true if device type is on, false if not</returns>
    private bool IsDeviceTypeOn()
    {
      // A control that is not device sensitive is always on. Otherwise it reacts only while the
      // selected radio device matches the one passed to InitializeParameters.
      if (m_deviceSelectionMode.Value == m_deviceType || !m_isDeviceSensitive)
      {
        return true;
      }

      return false;
    }

    #region Autoscaling functions

    /// <summary>
    /// The setup when Y Axis is on Auto.
    /// </summary>
    private void SetAutoYScale()
    {
      double yRefValue = m_yScaleRef.Value;
      double yDivValue = m_yScaleDiv.Value;
      double max = 0;
      double min = 0;

      // Maximum value = RefValue + RefPos gap in value. (RefValue + RefPosValue * 10 * ScaleDiv)
      // Minimum value = RefValue - (1 - RefPos gap in value). (RefValue - (1 - RefPosValue) * 10 * ScaleDiv)
      // Note: RefPos is from 0 to 10.
      if ((YRefPosition)this.m_yScaleRefPos.Value == YRefPosition.Top)
      {
        max = yRefValue;
        min = yRefValue - (yDivValue * NUM_OF_DIVS);
      }
      else if ((YRefPosition)this.m_yScaleRefPos.Value == YRefPosition.Center)
      {
        max = yRefValue + (((yDivValue * NUM_OF_DIVS) / 2.0));
        min = yRefValue - (((yDivValue * NUM_OF_DIVS) / 2.0));
      }
      else
      {
        max = yRefValue + (yDivValue * NUM_OF_DIVS);
        min = yRefValue;
      }

      m_slotPowerGraph.SetUpYRange(min, max);
      m_slotPowerGraph.YRef.Value = yRefValue;
      m_slotPowerGraph.YRef.UnitType = YUnitType.GenericYUnit;
    }

    /// <summary>
    /// The setup when Y Axis is on Manual. We have already fixed the ref pos. We should just update the Max and Min with scale div.
    /// </summary>
    private void SetManualYScale()
    {
      // For example, a position value of 10 gives refState 0, so the range runs from ref up to ref
      // + 10 * div.
      int refState = 10 - (int)this.m_yScaleRefPos.Value;
      double actualMin = m_yScaleRef.Value - (refState * m_yScaleDiv.Value);
      double actualMax = m_yScaleRef.Value + ((NUM_OF_DIVS - refState) * m_yScaleDiv.Value);

      m_slotPowerGraph.SetUpYRange(actualMin, actualMax);
      m_slotPowerGraph.YRef.Value = m_yScaleRef.Value;
    }

    /// <summary>
    /// The setup when X Axis is on Auto.
    /// </summary>
    private void SetAutoXScale()
    {
      ListValue symbolPowerResult = m_traceArray[7].Value;
      if (symbolPowerResult == null)
      {
        return;
      }

      double symbolNumberLeft = 0.0;
      double symbolNumberRight = symbolPowerResult.Length;

      // The range is set in chips, but the edge labels are in slots. For example, 16 slots give a
      // range of 0 to 32768, labelled 0 to 16.
      m_slotPowerGraph.SetUpXRange(symbolNumberLeft, symbolNumberRight * NUM_CHIP_IN_SLOT);
      m_slotPowerGraph.XLeftText.Value = symbolNumberLeft;
      m_slotPowerGraph.XRightText.Value = symbolNumberRight;
    }

    /// <summary>
    /// The setup when X Axis is on Manual. We have already fixed the ref pos. We should just update the Max and Min with scale div.
    /// </summary>
    private void SetManualXScale()
    {
      int refSlot = (int)this.m_xScaleRefPos.Value;     //// This is pos from 0 ~ 10.
      int symRefMultiplyer = NUM_CHIP_IN_SLOT;          //// We have fixed resolution.

      // The reference position counts divisions from the left edge, from 0 to 10. For example, a
      // ref of 0 at position 0 with a div of 1.6 spans slots 0 to 16.
      double actualMin = m_xScaleRef.Value - (refSlot * m_xScaleDiv.Value);
      double actualMax = m_xScaleRef.Value + ((NUM_OF_DIVS - refSlot) * m_xScaleDiv.Value);

      // Slot values are scaled to chip indices. In the example above, that gives 0 to 32768.
      double chipNumRef = (actualMin * symRefMultiplyer);
      double chipNumDiv = (actualMax * symRefMultiplyer);

      // We need round up and round down to make sure the underlying graph will not cause Assert.
      chipNumRef = System.Math.Floor(chipNumRef);
      // Rounding outward keeps both ends on whole chip indices while still covering the requested
      // slot range.
      chipNumDiv = System.Math.Ceiling(chipNumDiv);
      m_slotPowerGraph.SetUpXRange(chipNumRef, chipNumDiv);

      m_slotPowerGraph.XLeftText.Value = actualMin;
      m_slotPowerGraph.XRightText.Value = actualMax;
    }

    /// <summary>
    /// Updates slot lines based on measurement offset and interval
    /// </summary>
    /// <param name="measOffset">measurement offset</param>
    /// <param name="measInterval">measurement interval</param>
    private void UpdateSlotLines(int measOffset, int measInterval)
    {
      // each data point in symbol bar graph is actually 2048 chips data individually.
      // data offset should minus 1. So that the slot line will fall at exact the first chip location of the slot.
      int dataOffset = measOffset == 0 ? 0 : (measOffset * NUM_CHIP_IN_SLOT) - 1;
      int dataInterval = dataOffset;

      m_slotPowerGraph.SlotLineOffset.X = dataOffset;
      m_slotPowerGraph.SlotLineOffset.Width = NUM_CHIP_IN_SLOT;
      m_slotPowerGraph.SlotLineInterval.X = dataInterval;
      // The interval is converted from slots to chips. For example, 2 slots give a width of 4096.
      m_slotPowerGraph.SlotLineInterval.Width = measInterval * NUM_CHIP_IN_SLOT;

      // force graph refresh
      this.Refresh();
    }

    #endregion Autoscaling functions

    /// <summary>
    /// Draws an annotation on the traces.
    /// </summary>
    /// <param name="codeLevel">Channel type</param>
    /// <param name="codeIndex">Code number index</param>
    private void UpdateGraphTitle(int codeLevel, int codeIndex)
    {
      string graphTitle = "Slot Power:W" + codeLevel + "(" + codeIndex + ")";
      m_slotPowerGraph.Title = graphTitle;
    }

    /// <summary>
    /// Refreshes the graphs.
    /// </summary>
    private void RefreshGraphs()
    {
      // The refresh is marshalled to the graph's UI thread, because the handlers that call this
      // may run on another thread.
      ControlsHelper.SafeBeginInvoke(m_slotPowerGraph, delegate
      {
        m_slotPowerGraph.Refresh(RefreshType.All);
        m_slotPowerGraph.Refresh(RefreshType.Markers);
      });
    }

    /// <summary>
    /// Translates state to display trace
    /// </summary>
    public void DrawResults()
    {
      #region 1xEVDO received case number 7 Channel type to spread factor.

      int subtype = (int)m_sresSubType.Value;
      int numS2Pilot; //// CDMA: enumNumOfS2Pilot, EVDO: which MAC type
      // The physical layer subtype is remapped before the code level lookup: 1 becomes 2, 2
      // becomes 3, and any other value becomes 1. Only the mapped values 2 and 3 select the longer
      // MAC and Preamble codes in Get1xEvdoDownLinkCodeLevel.
      switch (subtype)
      {
        case 1:
          numS2Pilot = 2;
          break;
        case 2:
          numS2Pilot = 3;
          break;
        default:
          numS2Pilot = 1;
          break;
      }

      string burstTypeStr;
      // Any burst type other than Pilot, MAC or Preamble is treated as "Data", which gives code
      // level 4 (W16).
      switch ((BurstType)m_sresBurstType.Value)
      {
        case BurstType.Pilot:
          burstTypeStr = "Pilot";
          break;
        case BurstType.MAC:
          burstTypeStr = "MAC";
          break;
        case BurstType.Preamble:
          burstTypeStr = "Preamble";
          break;
        default:
          burstTypeStr = "Data";
          break;
      }

      int codeLevelIndex = Get1xEvdoDownLinkCodeLevel(numS2Pilot, burstTypeStr); ////Ref ARIB T53, num of Slot allowed for each Channel type

      // The spread factor is 2 raised to the code level. For example, level 6 gives 1 << 6 = 64,
      // and the title then reads "Slot Power:W64(n)".
      m_sressf = 1 << codeLevelIndex;

      #endregion 1xEVDO received case number 7 Channel type to spread factor.

      // update graph title based on code level, and code index
      UpdateGraphTitle(m_sressf, m_sresCodeNumber.Value);

      // Every trace read in this class uses element 7 of the result array. A null or empty result
      // leaves the graph as it was.
      ListValue traceResults = m_traceArray[7].Value;
      if (traceResults == null || traceResults.Length == 0)
      {
        return;
      }

      int symbolCount = traceResults.Length;
      // The graph works in chips, not slots. For example, 16 slots give 16 * 2048 = 32768 points.
      int numChips = symbolCount * NUM_CHIP_IN_SLOT;
      WcdmaCommonUtil.AllocateArray(ref m_symbolPowerTraceInChip, numChips);

      ////Stretch the slot power measurement data to 2048 times. Each slot contain 2048 chips.
      for (int sc = 0; sc < symbolCount; sc++)
      {
        int rangeArray = NUM_CHIP_IN_SLOT * sc;
        for (int sr = 0; sr < NUM_CHIP_IN_SLOT; sr++)
        {
          // Each slot's power is repeated across all 2048 chips of that slot, so slot n covers
          // chip indices n*2048 to n*2048+2047 and every slot boundary falls on a multiple of
          // 2048.
          m_symbolPowerTraceInChip[rangeArray + sr] = Convert.ToDouble(traceResults[sc]);
        }
      }

      // This must run before the Set*Scale calls. In auto mode it may rewrite the div and ref
      // parameters that those methods read.
      UpdataXyScale();

      ////Y Axis
      if (m_yScaleAuto.Value)
      {
        SetAutoYScale();
      }
      else
      {
        SetManualYScale();
      }

      ////X Axis
      if (m_xScaleAuto.Value)
      {
        SetAutoXScale();
      }
      else
      {
        SetManualXScale();
      }

      UpdateSlotLines(m_sresMeasOffset.Value, m_sresMeasInterval.Value);
      // The trace is pushed only after the ranges and slot lines are set, so the refresh below
      // draws it against the new axes.
      m_slotPowerGraph.Traces[0].Update(0, 1, m_symbolPowerTraceInChip, m_symbolPowerTraceInChip.Length, m_symbolPowerTraceInChip.Length);

      m_slotPowerGraph.Refresh(RefreshType.All);
      m_slotPowerGraph.Refresh(RefreshType.Markers);

      if (TraceRefreshed != null)
      {
        TraceRefreshed(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Updata X Y Scale
    /// </summary>
    private void UpdataXyScale()
    {
      if (m_yScaleAuto.Value)
      {
        double traceMin, traceMax;
        var maxMinusMinTick = YAutoScalingUtilities.CalculateRange(m_traceArray[7].Value, m_yScaleRefPos, out traceMin, out traceMax);
        if (YAutoScalingUtilities.CheckIfDivAdjustNeeded(maxMinusMinTick, m_yScaleDiv.Value))
        {
          // The computed div is clamped to the parameter's own limits before it is compared and
          // written.
          double newDivValue = YAutoScalingUtilities.CalculateScaleDiv(maxMinusMinTick);

          // don't let the user set it outside of the main limit accuracy
          if (newDivValue < m_yScaleDiv.MinValue)
          {
            newDivValue = m_yScaleDiv.MinValue;
          }
          else if (newDivValue > m_yScaleDiv.MaxValue)
          {
            newDivValue = m_yScaleDiv.MaxValue;
          }

          if (m_yScaleDiv.Value != newDivValue)
          {
            // The changeable flag is cleared before each scale parameter write made from
            // autoscaling here, and the same happens in AdjustXRefValue and AdjustYRefValue.
            m_YScaleAutoChangeable.Value = false;
            m_yScaleDiv.Value = newDivValue;
            AdjustYRefValue();
          }
        }

        // The ref is checked again even when the div did not change, because the trace extremes
        // may have moved.
        if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(traceMin, traceMax, m_yScaleDiv.Value, m_yScaleRef.Value, (YRefPosition)m_yScaleRefPos.Value))
        {
          AdjustYRefValue();
        }
      }

      if (this.m_xScaleAuto.Value)
      {
        int xMaxIndex = m_traceArray[7].Value.Length;
        double xMaxValue = 0.0;
        double xMinValue = xMaxIndex - 1;
        // The div is (slot count - 1) / 10. For example, 17 slots give 1.6 slots per division.
        double xDivTemp = (xMinValue - xMaxValue) / NUM_OF_DIVS;
        if (m_xScaleDiv.Value != xDivTemp)
        {
          m_XScaleAutoChangeable.Value = false;
          m_xScaleDiv.Value = xDivTemp;
          AdjustXRefValue();
        }
      }
    }

    /// <summary>
    /// Adjust RefValue, when X Scale div be adjusted.
    /// </summary>
    private void AdjustXRefValue()
    {
      ListValue xResult = m_traceArray[7].Value;
      if (xResult == null)
      {
        return;
      }

      int xMaxIndex = xResult.Length;
      int xRefTemp = 0;
      if ((XRefPosition)this.m_xScaleRefPos.Value == XRefPosition.Left)
      {
        xRefTemp = 0;
      }
      else if ((XRefPosition)this.m_xScaleRefPos.Value == XRefPosition.Center)
      {
        // Integer division is used here. For example, 17 slots give a ref of 8.
        xRefTemp = xMaxIndex / 2;
      }
      else if ((XRefPosition)this.m_xScaleRefPos.Value == XRefPosition.Right)
      {
        // With any other position value, the ref stays at 0.
        xRefTemp = xMaxIndex;
      }

      if (m_xScaleRef.Value != xRefTemp)
      {
        m_XScaleAutoChangeable.Value = false;
        m_xScaleRef.Value = xRefTemp;
      }
    }

    /// <summary>
    /// Adjust RefValue, when Y Scale div be adjusted.
    /// </summary>
    private void AdjustYRefValue()
    {
      double yRefTemp = YAutoScalingUtilities.CalculateRefValue(m_yScaleDiv.Value, m_yScaleRefPos, m_traceArray[7].Value);

      // The computed ref is clamped to the parameter's limits. It is written only if it differs,
      // which avoids raising a value-changed event needlessly.
      if (yRefTemp < m_yScaleRef.MinValue)
      {
        yRefTemp = this.m_yScaleRef.MinValue;
      }
      else if (yRefTemp > m_yScaleRef.MaxValue)
      {
        yRefTemp = this.m_yScaleRef.MaxValue;
      }

      if (m_yScaleRef.Value != yRefTemp)
      {
        m_YScaleAutoChangeable.Value = false;
        m_yScaleRef.Value = yRefTemp;
      }
    }

    /// <summary>
    /// Handles the refresh event
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event args</param>
    public void OnRefresh(object sender, EventArgs e)
    {
      // The direct cast throws if e is some other event args type. A null e passes the cast and is
      // then ignored.
      RefreshEventArgs rea = (RefreshEventArgs)e;

      if (!this.IsDeviceTypeOn())
      {
        return;
      }

      if (rea != null)
      {
        ControlsHelper.SafeBeginInvoke(this, delegate
        {
          // Only "TraceResults" is handled, and it only redraws. The chip array is rebuilt only by
          // DrawResults.
          switch (rea.RefreshType)
          {
            case "TraceResults":
              {
                m_slotPowerGraph.Refresh(RefreshType.All);
                m_slotPowerGraph.Refresh(RefreshType.Markers);

                if (TraceRefreshed != null)
                {
                  TraceRefreshed(this, EventArgs.Empty);
                }

                break;
              }
          }
        });
      }
    }

    /// <summary>
    /// Special Y Scale Range UI Changed Nessary For this Tab
    /// </summary>
    /// <param name="sender">Object being sent</param>
    /// <param name="e">Event Argument being sent</param>
    public void YScaleRangeValueChanged(object sender, EventArgs e)
    {
      if (!this.IsDeviceTypeOn())
      {
        return;
      }

      ControlsHelper.SafeBeginInvoke(this, delegate
      {
        if (!m_yScaleAuto.Value)
        {
          SetManualYScale();
        }

        RefreshGraphs();
      });
    }

    /// <summary>
    /// Special Y Scale Auto UI Changed Nessary For this Tab
    /// </summary>
    /// <param name="sender">Object being sent</param>
    /// <param name="e">Event Argument being sent</param>
    public void YScaleAutoValueChanged(object sender, EventArgs e)
    {
      if (!this.IsDeviceTypeOn())
      {
        return;
      }

      ControlsHelper.SafeBeginInvoke(this, delegate
      {
        if (this.m_yScaleAuto.Value)
        {
          AdjustYRefValue();
          SetAutoYScale();
        }

        RefreshGraphs();
      });
    }

    /// <summary>
    /// Special X Scale Range UI Changed Necessary For this Tab
    /// </summary>
    /// <param name="sender">Object being sent</param>
    /// <param name="e">Event Argument being sent</param>
    public void XScaleRangeValueChanged(object sender, EventArgs e)
    {
      if (!this.IsDeviceTypeOn())
      {
        return;
      }

      ControlsHelper.SafeBeginInvoke(this, delegate
      {
        if (!m_xScaleAuto.Value)
        {
          SetManualXScale();
        }

        RefreshGraphs();
      });
    }

    private void YScaleRefPositionValueChanged(object sender, EventArgs e)
    {
      YScaleRangeValueChanged(sender, e);
      YScaleAutoValueChanged(sender, e);
    }

    /// <summary>
    /// Special X Scale Reset Position UI Fix Should Be Called In XScaleRangeValueChanged
    /// </summary>
    /// <param name="sender">Object being sent</param>
    /// <param name="e">Event Argument being sent</param>
    private void XScaleRefPositionValueChanged(object sender, EventArgs e)
    {
      // The range handler runs first. In auto mode, the ref is then recomputed for the new
      // position, and that write triggers the range handler again.
      this.XScaleRangeValueChanged(sender, e);

      if (m_xScaleAuto.Value)
      {
        AdjustXRefValue();
      }
    }

    /// <summary>
    /// Special X Scale Auto UI Changed Nessary For this Tab
    /// </summary>
    /// <param name="sender">Object being sent</param>
    /// <param name="e">Event Argument being sent</param>
    public void XScaleAutoValueChanged(object sender, EventArgs e)
    {
      if (!this.IsDeviceTypeOn())
      {
        return;
      }

      ControlsHelper.SafeBeginInvoke(this, delegate
      {
        if (this.m_xScaleAuto.Value)
        {
          this.AdjustXRefValue();
          SetAutoXScale();
        }

        RefreshGraphs();
      });
    }

    /// <summary>
    /// Sets dirty flags
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event args</param>
    private void DirtyFlagValueChanged(object sender, EventArgs e)
    {
      ControlsHelper.SafeBeginInvoke(this, delegate
      {
        // The dirty marker follows the flag only. Redrawing is left to invalidation rather than a
        // full refresh.
        this.m_slotPowerGraph.DirtyMarker.Visible = this.m_dirtyFlag.Value;
        this.m_slotPowerGraph.Invalidate(false);
      });
    }

    /// <summary>
    /// Releases underlying resources
    /// </summary>
    public void ReleaseResources()
    {
      // After this call, DrawResults reallocates the chip array on its next run.
      m_symbolPowerTraceInChip = null;
      m_slotPowerGraph.Traces.ReleaseResources();
    }

    /// <summary>
    /// Gets the 1x evdo downlink code level.
    /// </summary>
    /// <returns> returns code level based on number of S2 pilots and burst type selection. </returns>
    /// <param name="evdoDownSubtype">
    /// S2 Pilot subtype, enumNumOfS2Pilot option is ignored
    /// 0 = FPC duration is 1 slots.
    /// 1 = FPC duration is 2 slots.
    /// 2 = FPC duration is 4 slots.
    /// 3 = Format B subtypes.
    /// </param>
    /// <param name="burstSelection">Selected burst type</param>
    private int Get1xEvdoDownLinkCodeLevel(int evdoDownSubtype, string burstSelection)
    {
      int spreadFactorCodeLevel;
      if (burstSelection == "MAC")
      {
        ////MAC	W128
        if ((evdoDownSubtype == 2) || (evdoDownSubtype == 3))
        {
          // MAC uses level 7 (W128) for mapped subtypes 2 and 3, and level 6 (W64) otherwise.
          spreadFactorCodeLevel = 7;
        }
        else
        {
          spreadFactorCodeLevel = 6;
        }
      }
      else if (burstSelection == "Data")
      {
        ////Data	W16
        spreadFactorCodeLevel = 4;
      }
      else if (burstSelection == "Preamble")
      {
        // Mapped subtypes 2 and 3 use W64 for the Preamble, and all others use W32.
        if ((evdoDownSubtype == 2) || (evdoDownSubtype == 3))
        {
          ////Preamble	W64
          spreadFactorCodeLevel = 6;
        }
        else
        {
          ////Preamble	W32
          spreadFactorCodeLevel = 5;
        }
      }
      else
      {
        ////Pilot	W32
        spreadFactorCodeLevel = 5;
      }

      return spreadFactorCodeLevel;
    }
  }
}
