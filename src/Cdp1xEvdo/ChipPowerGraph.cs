/*
 * A results control that draws a chip-by-chip power trace on a symbol power graph and keeps its x
 * and y scaling in step with measurement parameters held in a shared data dictionary. The
 * constructor builds the graph, and InitializeParameters must run before the event wiring,
 * Activate or any handler, because until then every parameter field is null. DrawResults copies
 * one result trace into a float buffer and runs the auto-scaling step, which may write new div and
 * ref values back into the parameters. It then applies the auto or manual axis ranges, places the
 * slot lines and redraws. Parameter-change handlers queue their work onto the UI thread with
 * SafeBeginInvoke, and most of them return early when IsDeviceTypeOn is false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Keysight.Ccl.Api.UI;
using Keysight.Data;
using Keysight.SA.Data;
using Agilent.Common.MemoryManager;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Class to handle results chip power control.
    /// </summary>
    [DesignerCategory("")]
    public class ChipPowerGraph : ResultControl
    {
        /// <summary>
        /// Graph created in InitializeComponent, registered as DefaultGraph and exposed through
        /// ChipPower; all drawing in this class goes through it.
        /// </summary>
        private Agilent.SA.Graph.SymbolPowerGraph m_chipPowerGraph;

        #region private fields
        /// <summary>
        /// INDEX_SYM selects the trace inside the graph that receives data, while INDEX_TRACE
        /// selects the entry of the result trace array that is read.
        /// </summary>
        private const int INDEX_SYM = 0;
        private const int INDEX_TRACE = 6;
        /// <summary>
        /// Number of grid divisions per axis, used to turn a per-division scale into a full axis
        /// span.
        /// </summary>
        private const double NUM_OF_DIVS = 10;
        /// <summary>
        /// Chips per slot; slot line positions and widths are multiples of this.
        /// </summary>
        private const int NUM_CHIP_IN_SLOT = 2048;

        /// <summary>
        /// Its value is copied to the graph's DirtyMarker visibility in DirtyFlagValueChanged.
        /// </summary>
        private IBooleanParameter m_DirtyFlag;

        // determine whether the graph is device sensitive - 1x (sresult sen yes fresult sen yes),
        // evdo fwd/rev (sresult sen yes fresult sen no), evdo all (1x and fwd link at least, sresult sen no fresult sen no)
        private bool m_IsDeviceSensitive;
        /// <summary>
        /// Selected radio device, compared with m_DeviceType on every gated handler call.
        /// </summary>
        private IEnumParameter<RadioDevice> m_DeviceSelectionMode;
        private RadioDevice m_DeviceType;

        /// <summary>
        /// Set to false immediately before each scale parameter write made by the auto-scaling
        /// code.
        /// </summary>
        private IBooleanParameter m_YScaleAutoChangeable;
        private IDoubleParameter m_yScaleDiv;
        private IDoubleParameter m_yScaleRef;
        private IEnumParameter m_yScaleRefPos;
        private IBooleanParameter m_yScaleAuto;

        private IBooleanParameter m_XScaleAutoChangeable;
        private IDoubleParameter m_xScaleDiv;
        private IDoubleParameter m_xScaleRef;
        private IEnumParameter m_xScaleRefPos;
        private IBooleanParameter m_xScaleAuto;

        /// <summary>
        /// Float copy of the result trace, refilled by DrawResults, handed to the graph trace and
        /// dropped in ReleaseResources.
        /// </summary>
        private SpannedArray<float> m_symbolPowerTraceInChip;
        private IDataDictionary _data;

        /// <summary>
        /// Result parameters shared by all instances; MeasOffset and MeasInterval are counted in
        /// slots.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;
        private IIntParameter m_sresMeasOffset;
        private IIntParameter m_sresMeasInterval;
        #endregion

        /// <summary>
        /// Raised when the trace has been redrawn.
        /// </summary>
        public event EventHandler TraceRefreshed;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ChipPowerGraph(IDataDictionary data)
        {
            // Only stored here; parameter lookups are deferred to InitializeParameters.
            _data = data;
            InitializeComponent();
            // Lets the ResultControl base class work with the chip power graph as its default
            // graph.
            DefaultGraph = m_chipPowerGraph;
        }

        /// <summary>
        /// Support to share the same control between 1x and EVDO meas
        /// </summary>
        public void InitializeParameters(string name, bool isDeviceSensitive, RadioDevice deviceType)
        {
            m_IsDeviceSensitive = isDeviceSensitive;
            // Looked up under a fixed name, so every instance shares the same device selection.
            m_DeviceSelectionMode = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            m_DeviceType = deviceType;

            // Each scale key is a NameStringDisplay prefix followed by the name argument, so
            // instances given different names bind to separate scale settings.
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

            // Shared dirty flag, also looked up under a fixed name.
            m_DirtyFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");

            // Result objects are resolved here, so they stay null until InitializeParameters has
            // run.
            InitializeResultObjects();

            // Both slot lines start at chip 0 and are one slot wide until the first DrawResults
            // repositions them from MeasOffset and MeasInterval.
            m_chipPowerGraph.SlotLineOffset.Visible = true;
            m_chipPowerGraph.SlotLineOffset.Width = 2048;
            m_chipPowerGraph.SlotLineOffset.X = 0;
            m_chipPowerGraph.SlotLineInterval.Visible = true;
            m_chipPowerGraph.SlotLineInterval.Width = 2048;
            m_chipPowerGraph.SlotLineInterval.X = 0;
        }

        private void InitializeResultObjects()
        {
            // Result parameters are looked up without the name suffix.
            m_traceArray = _data.SafeGet<SAListParameterArray<double>>(NameStringResults.TraceArray);
            m_sresMeasInterval = _data.SafeGet<IIntParameter>("MeasInterval");
            m_sresMeasOffset = _data.SafeGet<IIntParameter>("MeasOffset");
        }

        /// <summary>
        /// Initialize the events.
        /// </summary>
        protected override void InitializeEvents()
        {
            // Base wiring runs first, followed by this control's scale and dirty flag handlers.
            base.InitializeEvents();

            // y-scale related events
            EventConnectionManager.Add(m_yScaleDiv, YScaleRangeValueChanged);
            EventConnectionManager.Add(m_yScaleRef, YScaleRangeValueChanged);
            EventConnectionManager.Add(m_yScaleRefPos, YScaleRefPositionValueChanged);
            EventConnectionManager.Add(m_yScaleAuto, YScaleAutoValueChanged);

            // x-scale related events
            EventConnectionManager.Add(m_xScaleDiv, XScaleRangeValueChanged);
            EventConnectionManager.Add(m_xScaleRef, XScaleRangeValueChanged);
            EventConnectionManager.Add(m_xScaleRefPos, XScaleRefPostionValueChanged);
            EventConnectionManager.Add(m_xScaleAuto, XScaleAutoValueChanged);

            // DirtyFlag event
            EventConnectionManager.Add(m_DirtyFlag, DirtyFlagValueChanged);
        }

        /// <summary>
        /// UnInitialize the events.
        /// </summary>
        protected override void UnInitializeEvents()
        {
            // Removes the same parameters that InitializeEvents connected.
            base.UnInitializeEvents();

            // y-scale related events
            EventConnectionManager.Remove(m_yScaleDiv);
            EventConnectionManager.Remove(m_yScaleRef);
            EventConnectionManager.Remove(m_yScaleRefPos);
            EventConnectionManager.Remove(m_yScaleAuto);

            // x-scale related events
            EventConnectionManager.Remove(m_xScaleDiv);
            EventConnectionManager.Remove(m_xScaleRef);
            EventConnectionManager.Remove(m_xScaleRefPos);
            EventConnectionManager.Remove(m_xScaleAuto);

            // DirtyFlag event
            EventConnectionManager.Remove(m_DirtyFlag);
        }

        /// <summary>
        /// Handle activate event
        /// </summary>
        protected override void Activate()
        {
            // Replays the change handlers with a null sender so the graph matches the current
            // parameter values on activation.
            base.Activate();
            YScaleRangeValueChanged(null, EventArgs.Empty);
            YScaleAutoValueChanged(null, EventArgs.Empty);
            XScaleRangeValueChanged(null, EventArgs.Empty);
            XScaleRefPostionValueChanged(null, EventArgs.Empty);
            XScaleAutoValueChanged(null, EventArgs.Empty);

            // The dirty marker is synced without the device check, like its handler.
            DirtyFlagValueChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Handle deactive event
        /// </summary>
        protected override void InActivate()
        {
            // nothing to do here
            base.InActivate();
        }

        /// <summary>
        /// Initialize the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_chipPowerGraph = new Agilent.SA.Graph.SymbolPowerGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(456, 320);
            // 
            // m_chipPowerGraph
            // 
            this.m_chipPowerGraph.AllowDrop = true;
            this.m_chipPowerGraph.AnnIsLinesTopAuto = true;
            this.m_chipPowerGraph.AnnotationOn = true;
            this.m_chipPowerGraph.AnnXColor = System.Drawing.Color.White;
            this.m_chipPowerGraph.AnnXNumberType = ((Agilent.SA.Graph.DrawEngine.NumberType)(0));
            this.m_chipPowerGraph.AnnXTitle = "";
            this.m_chipPowerGraph.AnnXVisible = false;
            this.m_chipPowerGraph.AnnXYIsForeColor = true;
            this.m_chipPowerGraph.AnnYColor = System.Drawing.Color.White;
            this.m_chipPowerGraph.AnnYNumberType = ((Agilent.SA.Graph.DrawEngine.NumberType)(0));
            this.m_chipPowerGraph.AnnYTitle = "";
            this.m_chipPowerGraph.AnnYVisible = false;
            this.m_chipPowerGraph.BackColor = System.Drawing.Color.Black;
            this.m_chipPowerGraph.BorderStyle = ((Agilent.SA.Graph.DrawEngine.BorderType)(0));
            this.m_chipPowerGraph.DataAsStrings = new string[] {
        ""};
            this.m_chipPowerGraph.DataCount = 6;
            this.m_chipPowerGraph.DataXUnit = "";
            this.m_chipPowerGraph.DataYUnit = "";
            this.m_chipPowerGraph.DebugMask = 0;
            this.m_chipPowerGraph.DebugName = "";
            this.m_chipPowerGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_chipPowerGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.m_chipPowerGraph.DrawBarType = ((Agilent.SA.Graph.DrawEngine.BarDrawType)(0));
            this.m_chipPowerGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_chipPowerGraph.DrawGraphType = ((Agilent.SA.Graph.DrawEngine.GraphDrawType)(2));
            this.m_chipPowerGraph.DrawLimit = ((Agilent.SA.Graph.DrawEngine.DrawLimitType)(0));
            this.m_chipPowerGraph.DrawLineWidth = 0F;
            this.m_chipPowerGraph.DrawPointType = ((Agilent.SA.Graph.DrawEngine.PointDrawType)(0));
            this.m_chipPowerGraph.DrawShapeSize = 180;
            this.m_chipPowerGraph.DrawShapeType = ((Agilent.SA.Graph.DrawEngine.ShapeDrawType)(0));
            this.m_chipPowerGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_chipPowerGraph.DrawSymPilotShape = ((Agilent.SA.Graph.DrawEngine.StateType)(0));
            this.m_chipPowerGraph.DrawSymPilotSize = 15F;
            this.m_chipPowerGraph.DrawSymStateShape = ((Agilent.SA.Graph.DrawEngine.StateType)(0));
            this.m_chipPowerGraph.DrawSymStateSize = 15F;
            this.m_chipPowerGraph.DrawSymType = ((Agilent.SA.Graph.DrawEngine.SymbolDrawType)(0));
            this.m_chipPowerGraph.GraticuleOn = true;
            this.m_chipPowerGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_chipPowerGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_chipPowerGraph.GridBorderLineWidth = 2F;
            this.m_chipPowerGraph.GridBorderStyle = ((Agilent.SA.Graph.DrawEngine.BorderType)(0));
            this.m_chipPowerGraph.GridColor = System.Drawing.Color.Gray;
            this.m_chipPowerGraph.GridLineWidth = 1F;
            this.m_chipPowerGraph.GridText = new string[] {
        ""};
            this.m_chipPowerGraph.GridVisible = true;
            this.m_chipPowerGraph.GridXLineType = ((Agilent.SA.Graph.DrawEngine.GridDrawType)(1));
            this.m_chipPowerGraph.GridXMaxDecades = 10D;
            this.m_chipPowerGraph.GridXTicks = ((short)(10));
            this.m_chipPowerGraph.GridYLineType = ((Agilent.SA.Graph.DrawEngine.GridDrawType)(1));
            this.m_chipPowerGraph.GridYTicks = ((short)(10));
            this.m_chipPowerGraph.IsChanged = false;
            this.m_chipPowerGraph.IsCustomerMarker = false;
            this.m_chipPowerGraph.IsKeyTranslateEnable = false;
            this.m_chipPowerGraph.IsRefreshOnChanged = true;
            this.m_chipPowerGraph.Location = new System.Drawing.Point(0, 0);
            this.m_chipPowerGraph.MkrColor = System.Drawing.Color.Red;
            this.m_chipPowerGraph.MkrIsOnDataPoint = true;
            this.m_chipPowerGraph.MkrsCount = 0;
            this.m_chipPowerGraph.MkrShape = ((Agilent.SA.Graph.DrawEngine.MkrShapeType)(0));
            this.m_chipPowerGraph.MkrsIsAnnotVisible = true;
            this.m_chipPowerGraph.MkrsIsCustom = true;
            this.m_chipPowerGraph.MkrsIsKeyEnable = true;
            this.m_chipPowerGraph.MkrsIsMouseEnable = true;
            this.m_chipPowerGraph.MkrsLineWidth = 0F;
            this.m_chipPowerGraph.MkrVisible = false;
            this.m_chipPowerGraph.Name = "m_chipPowerGraph";
            this.m_chipPowerGraph.NumHDisplayLines = 2;
            this.m_chipPowerGraph.SclXCoordinate = ((Agilent.SA.Graph.DrawEngine.XCoordType)(0));
            this.m_chipPowerGraph.SclXDataMax = 10000000D;
            this.m_chipPowerGraph.SclXDataMin = 1000000D;
            this.m_chipPowerGraph.SclXStyle = ((Agilent.SA.Graph.DrawEngine.XAxisType)(0));
            this.m_chipPowerGraph.SclYCoordinate = ((Agilent.SA.Graph.DrawEngine.YCoordType)(0));
            this.m_chipPowerGraph.SclYMax = 0D;
            this.m_chipPowerGraph.SclYMin = -120D;
            this.m_chipPowerGraph.SclYStyle = ((Agilent.SA.Graph.DrawEngine.YAxisType)(0));
            this.m_chipPowerGraph.SelectedMarker = 1;
            this.m_chipPowerGraph.SelectedTrace = 1;
            this.m_chipPowerGraph.Size = new System.Drawing.Size(456, 320);
            this.m_chipPowerGraph.TabIndex = 1;
            this.m_chipPowerGraph.Text = "symbolPowerGraph1";
            this.m_chipPowerGraph.Title = "";
            this.m_chipPowerGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_chipPowerGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_chipPowerGraph.XAxisTitle.Text = "Chip";
            // 
            // ChipPowerGraph
            //
            this.Controls.Add(this.m_chipPowerGraph);
            this.Name = "SymbolPowerGraph";
            this.Size = new System.Drawing.Size(456, 320);
            this.Controls.SetChildIndex(this.m_chipPowerGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Gets property for CPowerGraph
        /// </summary>
        public Agilent.SA.Graph.SymbolPowerGraph ChipPower
        {
            // Gives callers direct access to the underlying graph.
            get
            {
                return m_chipPowerGraph;
            }
        }

        /// <summary>
        /// True when the selected device matches this instance's device, or when the instance is
        /// not device sensitive; a sensitive instance ignores scale changes while another device is
        /// selected.
        /// </summary>
        private bool IsDeviceTypeOn()
        {
            return m_DeviceSelectionMode.Value == m_DeviceType || !m_IsDeviceSensitive;
        }

        /// <summary>
        /// Places the reference at the top, middle or bottom of ten divisions. With ref 0 and div
        /// 10: position _0 gives -100..0, _50 gives -50..50, and any other position gives 0..100.
        /// The reference unit is set to Linear.
        /// </summary>
        private void SetAutoYScale()
        {
            // get y ref value
            double refValue = m_yScaleRef.Value;

            // get div value
            double scaleDiv = m_yScaleDiv.Value;
            double maxY, minY;

            // Compares the parameter against the YRefPosition members, unlike SetManualYScale,
            // which uses the raw integer.
            if ((YRefPosition)m_yScaleRefPos.Value == YRefPosition._0)
            {
                maxY = refValue;
                minY = refValue - scaleDiv * NUM_OF_DIVS;
            }
            else if ((YRefPosition)m_yScaleRefPos.Value == YRefPosition._50)
            {
                maxY = refValue + scaleDiv * NUM_OF_DIVS / 2.0;
                minY = refValue - scaleDiv * NUM_OF_DIVS / 2.0;
            }
            else
            {
                maxY = refValue + scaleDiv * NUM_OF_DIVS;
                minY = refValue;
            }
            m_chipPowerGraph.SetUpYRange(minY, maxY);
            m_chipPowerGraph.YRef.Value = refValue;
            m_chipPowerGraph.YRef.UnitType = YUnitType.Linear;
        }

        /// <summary>
        /// Uses the integer value of the ref-position enum: intNum = 10 - value divisions lie below
        /// the reference. For example, value 3, ref -10 and div 10 give intNum 7, so the range is
        /// -80..20.
        /// </summary>
        private void SetManualYScale()
        {
            int intNum = 10 - (int)m_yScaleRefPos.Value;
            double minY = m_yScaleRef.Value - intNum * m_yScaleDiv.Value;
            double maxY = m_yScaleRef.Value + (NUM_OF_DIVS - intNum) * m_yScaleDiv.Value;

            m_chipPowerGraph.SetUpYRange(minY, maxY);
            m_chipPowerGraph.YRef.Value = m_yScaleRef.Value;
        }

        /// <summary>
        /// Spans every chip index, so 2048 entries give 0..2047. A null trace leaves the current
        /// range untouched.
        /// </summary>
        private void SetAutoXScale()
        {
            ListValue traceResults = m_traceArray[INDEX_TRACE].Value;
            if (traceResults == null)
            {
                return;
            }

            double minX, maxX;
            minX = 0;
            maxX = (double)(traceResults.Length - 1);

            m_chipPowerGraph.SetUpXRange(minX, maxX);
            m_chipPowerGraph.XLeftText.Value = minX;
            m_chipPowerGraph.XRightText.Value = maxX;
        }

        /// <summary>
        /// Here the raw ref-position value counts the divisions to the left of the reference. For
        /// example, ref 1000, div 204.8 and value 5 give a raw range of -24..2024.
        /// </summary>
        private void SetManualXScale()
        {
            int intNum = (int)m_xScaleRefPos.Value;
            // A factor of 1 makes the multiply below leave the raw values unchanged.
            int unitInSlot = 1;

            double minRawX = m_xScaleRef.Value - intNum * m_xScaleDiv.Value;
            double maxRawX = m_xScaleRef.Value + (NUM_OF_DIVS - intNum) * m_xScaleDiv.Value;

            double minX = minRawX * unitInSlot;
            double maxX = maxRawX * unitInSlot;
            // The plotted range is widened to whole chips, while the edge labels below keep the
            // unrounded values.
            minX = Math.Floor(minX);
            maxX = Math.Ceiling(maxX);

            m_chipPowerGraph.SetUpXRange(minX, maxX);
            m_chipPowerGraph.XLeftText.Value = minRawX;
            m_chipPowerGraph.XRightText.Value = maxRawX;
        }

        /// <summary>
        /// The offset line starts at chip 0 when the offset is 0, and otherwise at offset*2048-1
        /// (offset 2 gives 4095). It is one slot wide. The interval line starts at the same chip
        /// and spans interval*2048 chips, so 3 slots give 6144.
        /// </summary>
        private void UpdateSlotLines(int measOffset, int measInterval)
        {
            int offsetChip = (measOffset == 0) ? 0 : (measOffset * NUM_CHIP_IN_SLOT - 1);
            int startChip = offsetChip;

            m_chipPowerGraph.SlotLineOffset.X = offsetChip;
            m_chipPowerGraph.SlotLineOffset.Width = NUM_CHIP_IN_SLOT;

            m_chipPowerGraph.SlotLineInterval.X = startChip;
            m_chipPowerGraph.SlotLineInterval.Width = measInterval * NUM_CHIP_IN_SLOT;

            // Issue:1x symbol power graph x - axis does not update after "ADJUST RF"
            Refresh();
        }

        /// <summary>
        /// Queues the two-stage redraw onto the UI thread: the frame first, then the traces.
        /// </summary>
        private void RefreshGraphs()
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                m_chipPowerGraph.Refresh(RefreshType.Draw);
                m_chipPowerGraph.Refresh(RefreshType.DrawTraces);
            }));
        }

        private delegate void RefreshGraphsDel();
        /// <summary>
        /// Update information related to measurement result
        /// </summary>
        public void DrawResults()
        {
            // The title is reassigned on every call.
            string _title = "Chip Power";
            m_chipPowerGraph.Title = _title;
            ListValue traceBlk = m_traceArray[INDEX_TRACE].Value;

            // A null or empty trace changes nothing and raises no TraceRefreshed event.
            if (traceBlk != null && traceBlk.Length > 0)
            {
                int count = traceBlk.Length;
                int aryLen = count;
                // The buffer is sized to the trace length before it is filled.
                WcdmaCommonUtil.AllocateArray(ref m_symbolPowerTraceInChip, aryLen);
                for (int i = 0; i < count; i++)
                {
                    // Each element is converted to float with Convert.ToSingle.
                    m_symbolPowerTraceInChip[i] = Convert.ToSingle(traceBlk[i]);
                }
                
                // Must run before the range setters, because it can rewrite the div and ref
                // parameters those setters read.
                UpdataXyScale();

                if (m_yScaleAuto.Value)
                {
                    SetAutoYScale();
                }
                else
                {
                    SetManualYScale();
                }

                if (m_xScaleAuto.Value)
                {
                    SetAutoXScale();
                }
                else
                {
                    SetManualXScale();
                }

                // add grouping update
                UpdateSlotLines(m_sresMeasOffset.Value, m_sresMeasInterval.Value);

                // Passes the whole float buffer and its length to the graph trace.
                m_chipPowerGraph.Traces[INDEX_SYM].Update(0, 1, m_symbolPowerTraceInChip, m_symbolPowerTraceInChip.Length, m_symbolPowerTraceInChip.Length);

                m_chipPowerGraph.Refresh(RefreshType.Draw);
                m_chipPowerGraph.Refresh(RefreshType.DrawTraces);

                // Raised on the calling thread, after both redraw stages.
                if (TraceRefreshed != null)
                    TraceRefreshed(this, EventArgs.Empty);

            }
        }

        /// <summary>
        /// In y auto mode, the trace's range is measured first. If the div needs changing, a new
        /// div is computed, clamped to the parameter's MinValue and MaxValue, and written only if
        /// it differs, after which the ref is recomputed. The ref check afterwards uses whichever
        /// div is current.
        /// </summary>
        private void UpdataXyScale()
        {
            // y-axis scale adjustment
            if (m_yScaleAuto.Value)
            {
                double oldMin, oldMax;
                double range = YAutoScalingUtilities.CalculateRange((ListValue)m_traceArray[INDEX_TRACE].Value, m_yScaleRefPos, out oldMin, out oldMax);
                if (YAutoScalingUtilities.CheckIfDivAdjustNeeded(range, m_yScaleDiv.Value))
                {
                    double newDivValue = YAutoScalingUtilities.CalculateScaleDiv(range);

                    if (newDivValue < ((INumericParameter<double>)m_yScaleDiv).MinValue)
                        newDivValue = ((INumericParameter<double>)m_yScaleDiv).MinValue;
                    else if (newDivValue > ((INumericParameter<double>)m_yScaleDiv).MaxValue)
                        newDivValue = ((INumericParameter<double>)m_yScaleDiv).MaxValue;

                    if (m_yScaleDiv.Value != newDivValue)
                    {
                        m_YScaleAutoChangeable.Value = false;
                        m_yScaleDiv.Value = newDivValue;
                        AdjustYRefValue();
                    }
                }
                // This check can recompute the ref even when the div was left unchanged.
                if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(oldMin, oldMax, m_yScaleDiv.Value, m_yScaleRef.Value, (YRefPosition)m_yScaleRefPos.Value))
                {
                    AdjustYRefValue();
                }
            }

            // x-axis scale adjustment
            if (m_xScaleAuto.Value)
            {
                // In x auto mode, the div is the trace length over ten divisions: 2048 chips give
                // 204.8.
                int Buffersize = ((ListValue)m_traceArray[INDEX_TRACE].Value).Length;
                double oldMin = 0;
                double oldMax = Buffersize;
                double newDivValue = (oldMax - oldMin) / NUM_OF_DIVS;
                if (m_xScaleDiv.Value != newDivValue)
                {
                    m_XScaleAutoChangeable.Value = false;
                    m_xScaleDiv.Value = newDivValue;
                    AdjustXRefValue();
                }
            }
        }

        /// <summary>
        /// Maps the ref position to a chip: _0 gives 0, _50 gives length/2 with integer division
        /// (2047 gives 1023), and _100 gives length-1. Any other value keeps 0. The parameter is
        /// written only when it changes.
        /// </summary>
        private void AdjustXRefValue()
        {
            // the start and end of the trace are always known as soon as the trace is returned
            // so there is no need to keep polling
            ListValue traceResults = m_traceArray[INDEX_TRACE].Value;
            if (traceResults == null)
            {
                return;
            }

            int Buffersize = traceResults.Length;
            int newRefValue = 0;

            if ((XRefPosition)m_xScaleRefPos.Value == XRefPosition._0)
            {
                newRefValue = 0;
            }
            else if ((XRefPosition)m_xScaleRefPos.Value == XRefPosition._50)
            {
                newRefValue = Buffersize / 2;
            }
            else if ((XRefPosition)m_xScaleRefPos.Value == XRefPosition._100)
            {
                newRefValue = Buffersize - 1;
            }

            if (m_xScaleRef.Value != newRefValue)
            {
                m_XScaleAutoChangeable.Value = false;
                m_xScaleRef.Value = newRefValue;
            }
        }

        /// <summary>
        /// Gets a ref from the current div, ref position and trace, clamps it to the parameter's
        /// limits, and writes it only when it differs.
        /// </summary>
        private void AdjustYRefValue()
        {
            double newRefValue = YAutoScalingUtilities.CalculateRefValue(m_yScaleDiv.Value, m_yScaleRefPos, (ListValue)m_traceArray[INDEX_TRACE].Value);
            if (newRefValue < ((INumericParameter<double>)m_yScaleRef).MinValue)
                newRefValue = ((INumericParameter<double>)m_yScaleRef).MinValue;
            else if (newRefValue > ((INumericParameter<double>)m_yScaleRef).MaxValue)
                newRefValue = ((INumericParameter<double>)m_yScaleRef).MaxValue;
            if (m_yScaleRef.Value != newRefValue)
            {
                m_YScaleAutoChangeable.Value = false;
                m_yScaleRef.Value = newRefValue;
            }
        }

        #region Event Handler
        /// <summary>
        /// Redraws the control if it is caused by "display_control" command.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Events.</param>
        public void OnRefresh(object sender, EventArgs e)
        {
            // This is a direct cast, so an argument of another type throws, while a null passes
            // through and is skipped below.
            RefreshEventArgs rea = (RefreshEventArgs)e;
            if (!IsDeviceTypeOn())
                return;

            if (null != rea)
            {
                ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                    () =>
                    {
                        // Only the "TraceResults" refresh type redraws and raises TraceRefreshed;
                        // other types are ignored.
                        switch (rea.RefreshType)
                        {

                            case "TraceResults":
                                m_chipPowerGraph.Refresh(RefreshType.Draw);
                                m_chipPowerGraph.Refresh(RefreshType.DrawTraces);
                                if (TraceRefreshed != null)
                                    TraceRefreshed(this, EventArgs.Empty);
                                break;
                        }
                    }));
            }

        }

        private delegate void TraceUpdateDel(object sender, EventArgs e);

        /// <summary>
        /// Redraw the control when y_scale range parameter changes.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Events.</param>
        public void YScaleRangeValueChanged(object sender, EventArgs e)
        {
            if (!IsDeviceTypeOn())
                return;

            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                () =>
                {
                    // In manual mode the range is rebuilt from the parameters; in auto mode only a
                    // redraw is queued.
                    if (!m_yScaleAuto.Value)
                    {
                        SetManualYScale();
                    }

                    RefreshGraphs();
                }));
        }

        /// <summary>
        /// Redraw the control when y_scale auto parameter is changed from NO to YES.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Events.</param>
        public void YScaleAutoValueChanged(object sender, EventArgs e)
        {
            if (!IsDeviceTypeOn())
                return;

            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                () =>
                {
                    // When auto is on, the ref is recomputed from the current trace before the
                    // range is applied; when it is off, only a redraw follows.
                    if (m_yScaleAuto.Value)
                    {
                        AdjustYRefValue();
                        SetAutoYScale();
                    }
                    RefreshGraphs();
                }));
        }

        /// <summary>
        /// Redraw the control when x_scale range parameter changes.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Events.</param>
        public void XScaleRangeValueChanged(object sender, EventArgs e)
        {
            if (!IsDeviceTypeOn())
                return;

            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                () =>
                {
                    // Mirrors the y handler: only manual mode recomputes the range here.
                    if (!m_xScaleAuto.Value)
                    {
                        SetManualXScale();
                    }

                    RefreshGraphs();
                }));
        }

        private void YScaleRefPositionValueChanged(object sender, EventArgs e)
        {
            // Calls both y handlers, and each one applies the device check and queues its own UI
            // work.
            YScaleRangeValueChanged(sender, e);
            YScaleAutoValueChanged(sender, e);
        }

        private void XScaleRefPostionValueChanged(object sender, EventArgs e)
        {
            // After the range handler, in auto mode the x ref is recomputed directly on the
            // calling thread, without the device check.
            XScaleRangeValueChanged(sender, e);
            if (m_xScaleAuto.Value)
            {
                AdjustXRefValue();
            }
        }

        /// <summary>
        /// Redraw the control when x_scale auto parameter is changed from NO to YES.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Events.</param>
        public void XScaleAutoValueChanged(object sender, EventArgs e)
        {
            if (!IsDeviceTypeOn())
                return;

            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                () =>
                {
                    // Turning auto on recomputes the x ref before the 0..length-1 range is
                    // applied.
                    if (m_xScaleAuto.Value)
                    {
                        AdjustXRefValue();
                        SetAutoXScale();
                    }
                    RefreshGraphs();
                }));
        }

        private void DirtyFlagValueChanged(object sender, EventArgs e)
        {
            // Not gated by IsDeviceTypeOn, so the dirty marker follows the flag for every device.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                () =>
                {
                    m_chipPowerGraph.DirtyMarker.Visible = m_DirtyFlag.Value;
                    // Repaints the graph without invalidating its child controls.
                    m_chipPowerGraph.Invalidate(false);
                }));
        }

        private delegate void ValueChangedDel(object sender, EventArgs e);
        #endregion

        /// <summary>
        /// Release resources that are allocated by this control.
        /// </summary>
        public void ReleaseResources()
        {
            // The next DrawResults allocates the buffer again.
            m_symbolPowerTraceInChip = null;
            m_chipPowerGraph.Traces.ReleaseResources();
        }
    }
}
