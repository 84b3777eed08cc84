/*
 * Shows one group-delay trace against frequency in a graph and keeps its axes in step with a set
 * of X and Y scale parameters in the measurement's data dictionary. DrawResults copies the
 * "ResGroupDelayVsFreqV" list into m_traceVec, pushes it to trace 0, shows or hides the trace by
 * "EqualizerFlag", then runs ScaleX and ScaleY. Scale-parameter change events are hooked in
 * ControlActivate and unhooked in ControlInactivate, and every handler hands its work to the UI
 * thread through ControlsHelper.SafeBeginInvoke. In auto mode the scale methods compute new
 * reference and per-division values and write them back with their own change handlers detached,
 * so those writes do not re-enter. In manual mode the stored values are mapped onto the graph
 * through GraphScale.
 */
using System;

using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.MeasurementFramework;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DigitalCATVEvmMeasurement.MeasCore;
using Agilent.SA.Vsa;
using Agilent.SA.Graph;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.Utils;


namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    using XRefPosition = Agilent.SA.Vsa.XRefPosition;
    /// <summary>
    /// An empty designer category is a WinForms convention that makes the IDE open this class as
    /// code rather than in the visual designer.
    /// </summary>
    [DesignerCategory("")]
    public class GroupDelayVsFreqResultControl : ResultControl
    {
        private System.ComponentModel.IContainer components;
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;
        /// <summary>
        /// Local copy of the trace values. It starts empty, is refilled by OnTraceUpdated, and is
        /// set to null by ControlInactivate and ReleaseResources. Auto scaling in ScaleX and ScaleY
        /// returns early while it is null.
        /// </summary>
        private Agilent.Common.MemoryManager.SpannedArray<float> m_traceVec;

        /// <summary>
        /// Fetched once in InitializeParameters. The scaling methods look these names up again by
        /// string rather than reading these fields.
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_symbolRate;
        private Keysight.SA.Data.IFrequencyParameter m_centerFreq;

        /// <summary>
        /// X scale state: reference and per-division values in Hz, plus a reference-position enum
        /// that the code casts both to XRefPosition and to an int multiplier. Once subscribed,
        /// changes to reference, division or position route to XScale_Changed, and changes to auto
        /// route to XAutoScale_Changed.
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_xScaleRef;
        private Keysight.SA.Data.IFrequencyParameter m_xScaleDiv;
        private Keysight.SA.Data.IEnumParameter m_xScaleRefPos;
        private Keysight.SA.Data.IBooleanParameter m_xScaleAuto;

        /// <summary>
        /// Y scale counterparts. The reference is shown with an "ns" label, and the ten-division
        /// screen is split around division number pos.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_yScaleRef;
        private Keysight.SA.Data.IDoubleParameter m_yScaleDiv;
        private Keysight.SA.Data.IEnumParameter m_yScaleRefPos;
        private Keysight.SA.Data.IBooleanParameter m_yScaleAuto;
        /// <summary>
        /// Its value drives the graph's DirtyMarker visibility through dirtyMarker_ValueChanged.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_dirtyMarker;

        /// <summary>
        /// Kept in fields so that activation, deactivation and the scale methods add and remove the
        /// same delegate instances.
        /// </summary>
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_XAutoScale_ChangedHandler;
        private EventHandler m_YAutoScale_ChangedHandler;

        /// <summary>
        /// Created in InitializeComponent, which must run before InitializeGraph because that
        /// method dereferences it.
        /// </summary>
        private IqErrorVsSymbolGraph m_GroupDelayVsFreqGraph;

        /// <summary>
        /// OnGraticuleUpdated copies this parameter's value to the graph's GraticuleOn.
        /// </summary>
        protected Keysight.SA.Data.IBooleanParameter m_GraticuleOn;

        private EventHandler m_dirtyMarkerHandler;

        /// <summary>
        /// Holds 0 or 1. ControlActivate subscribes the scale handlers only at 0 and
        /// ControlInactivate removes them only at 1, so two activations in a row do not subscribe
        /// each handler twice.
        /// </summary>
        private int m_eventCount;

        private Agilent.SA.Graph.DrawEngine.GraphDrawType[]
            m_GraphDrawType = new Agilent.SA.Graph.DrawEngine.GraphDrawType[2] { Agilent.SA.Graph.DrawEngine.GraphDrawType.Lines, Agilent.SA.Graph.DrawEngine.GraphDrawType.Lines };

        private Agilent.SA.Graph.DrawEngine.SymbolDrawType[]
            m_SymbolDrawType = new Agilent.SA.Graph.DrawEngine.SymbolDrawType[2] { Agilent.SA.Graph.DrawEngine.SymbolDrawType.StateSymbolsFill, Agilent.SA.Graph.DrawEngine.SymbolDrawType.StateSymbolsFillEnlarge };
        private Single[] m_LineWidth = new Single[2] { 1, 1.5f };
        public delegate void AdjustScale();

        /// <summary>
        /// The order of steps matters: the graph must exist before it is configured, and m_data
        /// must be set before InitializeParameters reads from it. The handlers are only created
        /// here and are not attached until ControlActivate runs.
        /// </summary>
        public GroupDelayVsFreqResultControl(IMeasurement parent)
        {
            InitializeComponent();

            m_ParentMeas = parent;
            m_data = m_ParentMeas.DataDictionary;
            InitializeGraph();
            InitializeParameters();

            m_traceVec = new Agilent.Common.MemoryManager.SpannedArray<float>(0);

            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

            DefaultGraph = m_GroupDelayVsFreqGraph;
        }

        /// <summary>
        /// Overrides some of the values set in InitializeComponent. NumOfTraces goes from 18 to 1
        /// and the empty title becomes "Group Delay". It also gives each right-side Y annotation
        /// three decimal places.
        /// </summary>
        private void InitializeGraph()
        {
            m_GroupDelayVsFreqGraph.XAxisTitle.Text = "Frequency";
            m_GroupDelayVsFreqGraph.XAxisTitle.Font = new Font("Arial", 10, FontStyle.Bold);
            m_GroupDelayVsFreqGraph.XAxisTitle.Width = 120;
            m_GroupDelayVsFreqGraph.YMin = 0.0;
            m_GroupDelayVsFreqGraph.YRange = 5.0;
            m_GroupDelayVsFreqGraph.NumOfTraces = 1;

            m_GroupDelayVsFreqGraph.YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
            m_GroupDelayVsFreqGraph.Title = "Group Delay";
            
            // Set Precision of Right Annotation prior to SetUpYRange 
            for (int i = 0; i < m_GroupDelayVsFreqGraph.Graticule.YDivision; ++i)
            {
                
               m_GroupDelayVsFreqGraph.Graticule.YSideAnnotation[i].FormatType = "F3";
            }

        }

        /// <summary>
        /// Resolves every parameter by its dictionary name. The scale names carry the
        /// "GroupDelayVsFreq" suffix, so this view's scale settings are kept apart from other views
        /// that use the same dictionary.
        /// </summary>
        private void InitializeParameters()
        {
            // Get existing parameters
            m_centerFreq = m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency");
            m_symbolRate = m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Symbol Rate");

            // Get local freq parameters
            m_xScaleRef = m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("XScaleRefGroupDelayVsFreq");
            m_xScaleDiv = m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("XScaleDivGroupDelayVsFreq");
            m_xScaleRefPos = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("XScaleRefPosGroupDelayVsFreq");
            m_xScaleAuto = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("XScaleAutoGroupDelayVsFreq");

            m_yScaleRef = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleRefGroupDelayVsFreq");
            m_yScaleDiv = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivGroupDelayVsFreq");
            m_yScaleRefPos = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("YScaleRefPosGroupDelayVsFreq");
            m_yScaleAuto = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("YScaleAutoGroupDelayVsFreq");
            m_dirtyMarker = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
        }

        /// <summary>
        /// Exposes the graph so code outside this class can reach the same instance that
        /// DefaultGraph refers to.
        /// </summary>
        public Agilent.SA.Graph.IqErrorVsSymbolGraph GDVsFreqGraph { get { return m_GroupDelayVsFreqGraph; } }

        /// <summary>
        /// Builds the graph with fixed defaults: docked fill, black background, log grid lines, an
        /// X data range of 1e6 to 1e7, Y from -120 to 0, and a seconds unit conversion. ScaleX and
        /// ScaleY later replace the ranges. The graph is added to Controls, and WinForms disposes
        /// child controls together with their parent. Setting the graph's child index to 0 after
        /// the border places the graph at the front of the z-order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "m_GroupDelayVsFreqGraph")]
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            m_GroupDelayVsFreqGraph = new IqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(376, 256);

            // m_GroupDelayVsFreqGraph
            // 
            this.m_GroupDelayVsFreqGraph.AllowDrop = true;
            this.m_GroupDelayVsFreqGraph.AnnIsLinesTopAuto = true;
            this.m_GroupDelayVsFreqGraph.AnnotationOn = true;
            this.m_GroupDelayVsFreqGraph.AnnXColor = System.Drawing.Color.White;
            this.m_GroupDelayVsFreqGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.MATH;
            this.m_GroupDelayVsFreqGraph.AnnXTitle = "";
            this.m_GroupDelayVsFreqGraph.AnnXVisible = false;
            this.m_GroupDelayVsFreqGraph.AnnXYIsForeColor = true;
            this.m_GroupDelayVsFreqGraph.AnnYColor = System.Drawing.Color.White;
            this.m_GroupDelayVsFreqGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.MATH;
            this.m_GroupDelayVsFreqGraph.AnnYTitle = "";
            this.m_GroupDelayVsFreqGraph.AnnYVisible = false;
            this.m_GroupDelayVsFreqGraph.BackColor = System.Drawing.Color.Black;
            this.m_GroupDelayVsFreqGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_GroupDelayVsFreqGraph.DataAsStrings = new string[1] { "" };
            this.m_GroupDelayVsFreqGraph.DataCount = 18;
            this.m_GroupDelayVsFreqGraph.DataXUnit = "";
            this.m_GroupDelayVsFreqGraph.DataYUnit = "";
            this.m_GroupDelayVsFreqGraph.DebugMask = 0;
            this.m_GroupDelayVsFreqGraph.DebugName = "";
            this.m_GroupDelayVsFreqGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_GroupDelayVsFreqGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_GroupDelayVsFreqGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_GroupDelayVsFreqGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.StartLine;
            this.m_GroupDelayVsFreqGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.m_GroupDelayVsFreqGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Lines;
            this.m_GroupDelayVsFreqGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_GroupDelayVsFreqGraph.DrawLineWidth = 0F;
            this.m_GroupDelayVsFreqGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.PeaksHolder;
            this.m_GroupDelayVsFreqGraph.DrawShapeSize = 180;
            this.m_GroupDelayVsFreqGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Square;
            this.m_GroupDelayVsFreqGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_GroupDelayVsFreqGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.circleSymbol;
            this.m_GroupDelayVsFreqGraph.DrawSymPilotSize = 15F;
            this.m_GroupDelayVsFreqGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.circleSymbol;
            this.m_GroupDelayVsFreqGraph.DrawSymStateSize = 15F;
            this.m_GroupDelayVsFreqGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.StateSymbols;
            this.m_GroupDelayVsFreqGraph.GraticuleOn = true;
            this.m_GroupDelayVsFreqGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_GroupDelayVsFreqGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_GroupDelayVsFreqGraph.GridBorderLineWidth = 2F;
            this.m_GroupDelayVsFreqGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_GroupDelayVsFreqGraph.GridColor = System.Drawing.Color.Gray;
            this.m_GroupDelayVsFreqGraph.GridLineWidth = 1F;
            this.m_GroupDelayVsFreqGraph.GridText = new string[1] { "" };
            this.m_GroupDelayVsFreqGraph.GridVisible = true;
            this.m_GroupDelayVsFreqGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Log;
            this.m_GroupDelayVsFreqGraph.GridXMaxDecades = 10;
            this.m_GroupDelayVsFreqGraph.GridXTicks = 10;
            this.m_GroupDelayVsFreqGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Log;
            this.m_GroupDelayVsFreqGraph.GridYTicks = 10;
            this.m_GroupDelayVsFreqGraph.IsChanged = false;
            this.m_GroupDelayVsFreqGraph.IsCustomerMarker = false;
            this.m_GroupDelayVsFreqGraph.IsKeyTranslateEnable = false;
            this.m_GroupDelayVsFreqGraph.IsRefreshOnChanged = true;
            this.m_GroupDelayVsFreqGraph.Location = new System.Drawing.Point(0, 0);
            this.m_GroupDelayVsFreqGraph.MkrColor = System.Drawing.Color.Red;
            this.m_GroupDelayVsFreqGraph.MkrIsOnDataPoint = true;
            this.m_GroupDelayVsFreqGraph.MkrsCount = 0;
            this.m_GroupDelayVsFreqGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Point;
            this.m_GroupDelayVsFreqGraph.MkrsIsCustom = true;
            this.m_GroupDelayVsFreqGraph.MkrVisible = false;
            this.m_GroupDelayVsFreqGraph.Name = "m_GroupDelayVsFreqGraph";
            this.m_GroupDelayVsFreqGraph.NumHDisplayLines = 2;
            this.m_GroupDelayVsFreqGraph.NumOfTraces = 18;
            this.m_GroupDelayVsFreqGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_GroupDelayVsFreqGraph.SclXDataMax = 10000000;
            this.m_GroupDelayVsFreqGraph.SclXDataMin = 1000000;
            this.m_GroupDelayVsFreqGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Full;
            this.m_GroupDelayVsFreqGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_GroupDelayVsFreqGraph.SclYMax = 0;
            this.m_GroupDelayVsFreqGraph.SclYMin = -120;
            this.m_GroupDelayVsFreqGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Full;
            this.m_GroupDelayVsFreqGraph.SelectedMarker = 1;
            this.m_GroupDelayVsFreqGraph.SelectedTrace = 1;
            this.m_GroupDelayVsFreqGraph.Size = new System.Drawing.Size(376, 256);
            this.m_GroupDelayVsFreqGraph.TabIndex = 2;
            this.m_GroupDelayVsFreqGraph.Title = "";
            this.m_GroupDelayVsFreqGraph.TitleFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.m_GroupDelayVsFreqGraph.ValueFont = new System.Drawing.Font("Arial", 11F);
            this.m_GroupDelayVsFreqGraph.YCenter = null;
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.seconds;
            this.m_GroupDelayVsFreqGraph.YUnitConversion = unitConversion1;
            // 
            // GroupDelayVsFreqControl
            // 
            this.Controls.Add(this.m_GroupDelayVsFreqGraph);
            this.Name = "GroupDelayVsFreqControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_GroupDelayVsFreqGraph, 0);

            this.ResumeLayout(false);
        }

        /// <summary>
        /// Standard WinForms dispose pattern. The child graph is disposed through base.Dispose
        /// along with the rest of Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This function should release resources before the measurement is changed. 
        /// Can only release resources not depends on control activation / deactivation.
        /// </summary>
        public void ReleaseResources()
        {
            // After this call, auto scaling returns early until OnTraceUpdated fills the vector
            // again.
            m_traceVec = null;
            m_GroupDelayVsFreqGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// The dirty-marker handler is attached on every call and then run once, so the marker
        /// matches the current parameter value right away instead of waiting for the next change.
        /// The scale handlers are attached only when m_eventCount is 0.
        /// </summary>
        public void ControlActivate()
        {
            m_dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            if (m_eventCount == 0)
            {
                m_eventCount++;

                m_xScaleRef.AfterValueChanged += m_XScale_ChangedHandler;
                m_xScaleDiv.AfterValueChanged += m_XScale_ChangedHandler;
                m_xScaleRefPos.AfterValueChanged += m_XScale_ChangedHandler;
                m_xScaleAuto.AfterValueChanged += m_XAutoScale_ChangedHandler;
                m_yScaleRef.AfterValueChanged += m_YScale_ChangedHandler;
                m_yScaleDiv.AfterValueChanged += m_YScale_ChangedHandler;
                m_yScaleRefPos.AfterValueChanged += m_YScale_ChangedHandler;
                m_yScaleAuto.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
        }

        /// <summary>
        /// Mirrors ControlActivate. Nulling m_traceVec means a later auto-scale pass does nothing
        /// until fresh trace data is drawn.
        /// </summary>
        public void ControlInactivate()
        {
            m_dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;
            m_traceVec = null;

            if (m_eventCount != 0)
            {
                m_eventCount--;

                m_xScaleRef.AfterValueChanged -= m_XScale_ChangedHandler;
                m_xScaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;
                m_xScaleRefPos.AfterValueChanged -= m_XScale_ChangedHandler;
                m_xScaleAuto.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                m_yScaleRef.AfterValueChanged -= m_YScale_ChangedHandler;
                m_yScaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;
                m_yScaleRefPos.AfterValueChanged -= m_YScale_ChangedHandler;
                m_yScaleAuto.AfterValueChanged -= m_YAutoScale_ChangedHandler;
            }
        }

        /// <summary>
        /// OnTraceUpdated runs first so that ScaleX and ScaleY auto-scale from the newest vector.
        /// NumValidPoints follows whatever length was copied, even when that length was too short
        /// for the trace to be updated.
        /// </summary>
        public void DrawResults()
        {
            OnTraceUpdated();

            if (m_traceVec != null)
            {
                m_GroupDelayVsFreqGraph.Traces[0].NumValidPoints = m_traceVec.Length;
            }

            // EqualizerFlag has the final say on visibility. It overrides the On = true set in
            // OnTraceUpdated, so with the flag false the trace stays hidden even after a full
            // 1024-point update.
            if (m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("EqualizerFlag").Value)
            {
                m_GroupDelayVsFreqGraph.Traces[0].On = true;
            }
            else
            {
                m_GroupDelayVsFreqGraph.Traces[0].On = false;
            }

            ScaleX();
            ScaleY();
        }

        /// <summary>
        /// Returns without changing anything when the dictionary has no "ResGroupDelayVsFreqV"
        /// entry. Otherwise the list is copied into m_traceVec before the length check, so a short
        /// list is still kept for scaling and NumValidPoints.
        /// </summary>
        private void OnTraceUpdated()
        {
            Keysight.SA.Data.SAListParameter<Single> resGroupDelayVsFreqV = null;

            if (m_data.Contains("ResGroupDelayVsFreqV"))
            {
                resGroupDelayVsFreqV = m_data.SafeGet<Keysight.SA.Data.SAListParameter<Single>>("ResGroupDelayVsFreqV");
            }

            if (resGroupDelayVsFreqV == null)
                return;

            ListValueUtil.Copy(resGroupDelayVsFreqV.Value, ref m_traceVec);

            // 1024 matches dataCount in ScaleX and AdjustXScale. The test accepts 1023 or more
            // points. For example, a 1024-point list updates and redraws the trace, while a
            // 512-point list leaves the drawn trace as it was.
            int length = 1024;

            if ((m_traceVec != null) && (m_traceVec.Length >= length - 1))
            {
                m_GroupDelayVsFreqGraph.Traces[0].Update(0.0, 1.0, m_traceVec,
                   m_traceVec.Length, m_traceVec.Length);

                m_GroupDelayVsFreqGraph.Traces[0].On = true;

                m_GroupDelayVsFreqGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.AllGraph);
            }
        }

        /// <summary>
        /// Refreshes the axes first and then the whole graph. The scale methods below use the
        /// reverse order.
        /// </summary>
        private void RefreshGraphs()
        {
            m_GroupDelayVsFreqGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.AxisOnly);
            m_GroupDelayVsFreqGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.AllGraph);
        }

        #region Scale Changed Parameters

        /// <summary>
        /// A sender whose text contains "Hz" and arrives while auto is on is handled as a manual
        /// edit, so auto is switched off. The auto handler is detached around that write so
        /// clearing auto does not also queue ScaleX. ScaleX detaches this handler while it writes
        /// its own values, so auto-computed writes do not land here and turn auto off.
        /// </summary>
        public void XScale_Changed(Object sender, EventArgs e)
        {
            Keysight.SA.Data.IBooleanParameter isAutoBooleanParameter = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("XScaleAutoGroupDelayVsFreq");

            //user manually changed X scale, turn autoscale off
            if (sender.ToString().Contains("Hz") && isAutoBooleanParameter.Value)
            {
                isAutoBooleanParameter.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                isAutoBooleanParameter.Value = false;
                isAutoBooleanParameter.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }

            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                AdjustXScale();
            });
        }

        /// <summary>
        /// Reruns ScaleX in full, which chooses the auto or the manual path from the new value.
        /// </summary>
        public void XAutoScale_Changed(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                ScaleX();
            });
        }

        /// <summary>
        /// Same pattern as XScale_Changed, except the test looks for "ns" in the sender's text and
        /// the result goes to AdjustYScale.
        /// </summary>
        public void YScale_Changed(Object sender, EventArgs e)
        {
            Keysight.SA.Data.IBooleanParameter isAutoBooleanParameter = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("YScaleAutoGroupDelayVsFreq");

            //user manually changed Y scale, turn autoscale off
            if (sender.ToString().Contains("ns") && isAutoBooleanParameter.Value)
            {
                isAutoBooleanParameter.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                isAutoBooleanParameter.Value = false;
                isAutoBooleanParameter.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }

            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                AdjustYScale();
            });
        }

        public void YAutoScale_Changed(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                ScaleY();
            });
        }

        /// <summary>
        /// Auto path: the symbol rate is the full span, and width is the frequency of one point.
        /// Example: a symbol rate of 1,023,000 Hz gives a width of 1,000 Hz and a division of
        /// (1,023,000 − 1,000)/10 = 102,200 Hz. With a center of 100 MHz and pos 0, the reference
        /// is 99,488,500 Hz and the right label is 100,510,500 Hz, which equals the reference plus
        /// 10 divisions. If m_traceVec is null, auto returns before refreshing.
        /// </summary>
        private void ScaleX()
        {
            Keysight.SA.Data.IBooleanParameter xScaleAutoParam =
                m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>(
                    "XScaleAutoGroupDelayVsFreq");

            if (xScaleAutoParam.Value)
            {
                if (m_traceVec == null)
                    return;

                Keysight.SA.Data.IFrequencyParameter xScaleRefParam =
                    m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>(
                        "XScaleRefGroupDelayVsFreq");

                Keysight.SA.Data.IFrequencyParameter xScaleDivParam =
                    m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>(
                        "XScaleDivGroupDelayVsFreq");

                Keysight.SA.Data.IEnumParameter xScaleRefPosParam =
                    m_data.SafeGet<Keysight.SA.Data.IEnumParameter>(
                        "XScaleRefPosGroupDelayVsFreq");

                Keysight.SA.Data.IFrequencyParameter freqParam =
                    m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency");

                Keysight.SA.Data.IFrequencyParameter symbolRateParam =
                    m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Symbol Rate");

                xScaleRefParam.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleDivParam.AfterValueChanged -= m_XScale_ChangedHandler;

                // Evaluate screen width in frequency
                double spanHz = symbolRateParam.Value;
                // The ten divisions cover the first through the last point, which is why the span
                // minus one point width is what gets divided by 10.
                int dataCount = 1024;
                double width = spanHz / (dataCount - 1);

                // Get reference position
                int pos = (int)xScaleRefPosParam.Value;

                // Evaluate screen width in frequency
                xScaleDivParam.Value = ((symbolRateParam.Value -
                     width) / 10.0);

                xScaleRefParam.Value = freqParam.Value -
                    (symbolRateParam.Value / 2.0) +
                    (xScaleDivParam.Value * pos);

                xScaleRefParam.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleDivParam.AfterValueChanged += m_XScale_ChangedHandler;

                // The X range is set in point indices, 0 to 1022, and the edge labels are set
                // separately in Hz.
                m_GroupDelayVsFreqGraph.SetUpXRange(0.0, dataCount - 2);
                m_GroupDelayVsFreqGraph.XLeftText.Value = freqParam.Value - symbolRateParam.Value / 2.0;
                m_GroupDelayVsFreqGraph.XRightText.Value = freqParam.Value + symbolRateParam.Value / 2.0 - width;
            }
            else
            {
                AdjustXScale();
            }

            m_GroupDelayVsFreqGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.AllGraph);
            m_GroupDelayVsFreqGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.AxisOnly);
        }

        /// <summary>
        /// Forces a linear Y axis on both paths. In auto mode the current screen is rebuilt as top
        /// = ref + div·pos and bottom = ref − div·(10 − pos), GraphScale.CalcYMaxMin adjusts these
        /// against the trace, and the result is written back. Example: suppose the adjusted top is
        /// 8 and bottom is −2 with pos 0. Then div becomes 1 and ref becomes 8.
        /// </summary>
        private void ScaleY()
        {
            Keysight.SA.Data.IBooleanParameter yScaleAutoParam = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("YScaleAutoGroupDelayVsFreq");

            m_GroupDelayVsFreqGraph.CScale.YCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;

            if (yScaleAutoParam.Value)
            {
                Keysight.SA.Data.IDoubleParameter yScaleRefParam =
                    m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                        "YScaleRefGroupDelayVsFreq");

                Keysight.SA.Data.IDoubleParameter yScaleDivParam =
                    m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                        "YScaleDivGroupDelayVsFreq");

                Keysight.SA.Data.IEnumParameter yScaleRefPosParam =
                    m_data.SafeGet<Keysight.SA.Data.IEnumParameter>(
                        "YScaleRefPosGroupDelayVsFreq");

                // This check comes after the parameter lookups. Returning here skips both the
                // write-back and the refresh.
                if (m_traceVec == null)
                    return;

                double toAutoY, fromAutoY;

                int pos = (int)yScaleRefPosParam.Value;
                toAutoY = yScaleRefParam.Value + yScaleDivParam.Value * pos;
                fromAutoY = yScaleRefParam.Value - yScaleDivParam.Value * (10 - pos);

                GraphScale.CalcYMaxMin(m_traceVec, ref toAutoY, ref fromAutoY, 1);

                // The change handlers are detached while writing, so these auto-computed values do
                // not trigger YScale_Changed and switch auto off.
                yScaleRefParam.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleDivParam.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleDivParam.Value = (toAutoY - fromAutoY) / 10.0;
                yScaleRefParam.Value = toAutoY - yScaleDivParam.Value * pos;
                yScaleRefParam.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleDivParam.AfterValueChanged += m_YScale_ChangedHandler;

                // UpdateYrefAnnot runs after the range is set up, so the annotation shows the
                // reference just written.
                m_GroupDelayVsFreqGraph.SetUpYRange(fromAutoY, toAutoY);
                UpdateYrefAnnot();

                m_GroupDelayVsFreqGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.AllGraph);
                m_GroupDelayVsFreqGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.AxisOnly);
            }
            else
            {
                m_GroupDelayVsFreqGraph.CScale.YStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Full;

                AdjustYScale();
            }
        }

        /// <summary>
        /// Converts the Hz settings into point positions for GraphScale. scaleDiv is the
        /// reference's distance from the left span edge (center − symbol rate/2), and dim_b is one
        /// division. Using the ScaleX example, a reference of 99,488,500 Hz gives 0 points and a
        /// division of 102,200 Hz gives 102.2 points.
        /// </summary>
        private void AdjustXScale()
        {
            Keysight.SA.Data.IFrequencyParameter xScaleRefParam =
                m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>(
                    "XScaleRefGroupDelayVsFreq");

            Keysight.SA.Data.IFrequencyParameter xScaleDivParam =
                m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>(
                    "XScaleDivGroupDelayVsFreq");

            Keysight.SA.Data.IEnumParameter xScaleRefPosParam =
                m_data.SafeGet<Keysight.SA.Data.IEnumParameter>(
                    "XScaleRefPosGroupDelayVsFreq");

            Keysight.SA.Data.IFrequencyParameter freqParam =
                m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency");

            Keysight.SA.Data.IFrequencyParameter symbolRateParam =
                m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Symbol Rate");

            double spanHz = symbolRateParam.Value;
            int dataCount = 1024;
            double width = spanHz / (dataCount - 1);

            // Evaluate reference offset in points
            double scaleDiv = ((xScaleRefParam.Value - (freqParam.Value - symbolRateParam.Value / 2.0)) / width);

            // Evaluate screen division in points
            double dim_b = xScaleDivParam.Value / width;

            GraphScale.AdjustXScale(
                m_GroupDelayVsFreqGraph, scaleDiv, dim_b, (XRefPosition)xScaleRefPosParam.Value);

            // The edge labels always span 10 divisions around the reference: starting at it for
            // Left, ±5 divisions for Center, and ending at it for Right. Any other enum value
            // falls through to the Left layout.
            switch ((XRefPosition)xScaleRefPosParam.Value)
            {
                default:
                case Agilent.SA.Vsa.XRefPosition.Left:
                    {
                        m_GroupDelayVsFreqGraph.XLeftText.Value = xScaleRefParam.Value;
                        m_GroupDelayVsFreqGraph.XRightText.Value = xScaleRefParam.Value + xScaleDivParam.Value * 10.0;
                    }
                    break;
                case Agilent.SA.Vsa.XRefPosition.Center:
                    {
                        m_GroupDelayVsFreqGraph.XLeftText.Value = xScaleRefParam.Value - xScaleDivParam.Value * 5.0;
                        m_GroupDelayVsFreqGraph.XRightText.Value = xScaleRefParam.Value + xScaleDivParam.Value * 5.0;
                    }
                    break;
                case Agilent.SA.Vsa.XRefPosition.Right:
                    {
                        m_GroupDelayVsFreqGraph.XLeftText.Value = xScaleRefParam.Value - xScaleDivParam.Value * 10.0;
                        m_GroupDelayVsFreqGraph.XRightText.Value = xScaleRefParam.Value;
                    }
                    break;
            }
            m_GroupDelayVsFreqGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.AllGraph);
            m_GroupDelayVsFreqGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.AxisOnly);
        }

        /// <summary>
        /// Manual Y path. The stored reference, division and position go straight to GraphScale,
        /// and the annotation is updated before the refresh so it is drawn with the new values.
        /// </summary>
        private void AdjustYScale()
        {
            Keysight.SA.Data.IDoubleParameter yScaleRefParam =
                m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                    "YScaleRefGroupDelayVsFreq");

            Keysight.SA.Data.IDoubleParameter yScaleDivParam =
              m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                  "YScaleDivGroupDelayVsFreq");

            Keysight.SA.Data.IEnumParameter yScaleRefPosParam =
                m_data.SafeGet<Keysight.SA.Data.IEnumParameter>(
                    "YScaleRefPosGroupDelayVsFreq");

            m_GroupDelayVsFreqGraph.CScale.YCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;

            GraphScale.AdjustYScale(
                m_GroupDelayVsFreqGraph, yScaleRefParam.Value, yScaleDivParam.Value, (YRefPosition)yScaleRefPosParam.Value);

            UpdateYrefAnnot();

            m_GroupDelayVsFreqGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.AllGraph);
            m_GroupDelayVsFreqGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.AxisOnly);
        }

        /// <summary>
        /// Does not refresh the graph itself. Each caller refreshes after calling it.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            Keysight.SA.Data.IDoubleParameter yScaleRefParam =
                m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                    "YScaleRefGroupDelayVsFreq");

            // Update Yref annotation
            m_GroupDelayVsFreqGraph.YRef.Unit = "ns";
            m_GroupDelayVsFreqGraph.YRef.Value = yScaleRefParam.Value;
        }

        #endregion

        /// <summary>
        /// The parameter is read again inside the invoked delegate, so the marker reflects the
        /// value when the UI thread runs it, not when the event fired. Invalidate queues a repaint.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                Keysight.SA.Data.IBooleanParameter dirtyMarkerOption = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");

                if (dirtyMarkerOption.Value == true)
                    m_GroupDelayVsFreqGraph.DirtyMarker.Visible = true;
                else
                    m_GroupDelayVsFreqGraph.DirtyMarker.Visible = false;

                m_GroupDelayVsFreqGraph.Invalidate();
            });
        }

        /// <summary>
        /// Applies m_GraticuleOn to the graph on the UI thread, whatever thread raised the event.
        /// </summary>
        public void OnGraticuleUpdated(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_GroupDelayVsFreqGraph.GraticuleOn = m_GraticuleOn.Value;
            });
        }
    }
}
