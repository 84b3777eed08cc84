/*
 * Displays a measured power-versus-time trace on a waveform graph and keeps the graph's axes in
 * step with scale parameters held in the parent measurement's data dictionary. Setting ParentMeas
 * looks up those parameters and the trace list, then sizes the graph from them. ControlActivate
 * subscribes to the parameters' change events and applies their current values at once;
 * ControlInactivate removes the same subscriptions. Change handlers queue their graph updates
 * through ControlsHelper.SafeBeginInvoke instead of running inline. DrawResults copies the trace
 * into a reused float buffer, reapplies both axis ranges, places the frame and zone bars, and
 * redraws.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Agilent.Common.UILib.CAL;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Core;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Measurement.WiMaxBase;
using Agilent.SA.Measurement.WiMaxBase.Configuration.Design;
using Agilent.SA.Measurement.WiMaxBase.Controls;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.TMFramework;
using Agilent.TMFramework.InstrumentIO;
using Agilent.SA.Measurement.WiMaxBase.Calculations;
using Agilent.SA.Measurement.WiMaxBase.Configuration;
using Agilent.SA.Vsa.WiMaxUI;
using Agilent.Common.MemoryManager;
using Keysight.SA.Data;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    /// <summary>
    /// Nearly every field below is filled only by the ParentMeas setter, so ParentMeas must be set
    /// to a non-null measurement before ControlActivate, DrawResults or any scale handler runs.
    /// </summary>
    [DesignerCategory("")]
    public class OfdmaWaveformResultControl : ResultControl
    {
        #region Constructor
        private static object m_lock = new Object();
        private IContainer components;

        // The measurement that this control belongs to. 
        IMeasurement m_ParentMeas;

        // The display window containing this control.
        IMeasurementViewContainer m_ParentDisplay;



        // Data-structures that this control keeps track of.
        IDataDictionary             m_data;

        /// <summary>
        /// Y scale parameters, each taken from element 0 of a ...Spectrum parameter array;
        /// AdjustYRange turns them into the plotted amplitude range.
        /// </summary>
        IDoubleParameter            m_yScaleDiv;
        IDoubleParameter            m_yScaleRef;
        IEnumParameter              m_yScaleRefPos;
        IBooleanParameter           m_yScaleAuto;

        /// <summary>
        /// X reference, per-division and reference-position parameters; InitializeTimeDomainGraph
        /// derives the time window from them, and a change to any of them triggers
        /// XScale_ValueChanged.
        /// </summary>
        ITimeParameter              m_xScaleDiv;
        ITimeParameter              m_xScaleRef;
        IEnumParameter              m_xScaleRefPos;
        IBooleanParameter           m_xScaleAuto;

        /// <summary>
        /// Computed time window written by InitializeTimeDomainGraph; AdjustXRange applies it, and
        /// DrawResults shows its formatted values as the left and right edge annotations.
        /// </summary>
        ITimeParameter              m_xMin;
        ITimeParameter              m_xMax;

        /// <summary>
        /// Element 20 of the MeasReadFetch list array; DrawResults copies its samples into
        /// m_traceArray.
        /// </summary>
        SAListParameter<float>      m_trace;
        
        /// <summary>
        /// Handler delegates are created once in each constructor and reused for every += and -=,
        /// so SetEventHandlers and ReleaseEventHandlers add and remove the same instances.
        /// </summary>
        private  EventHandler       m_XScale_ValueChanged;
        private  EventHandler       m_YScale_ValueChanged;
        private  EventHandler       m_yScaleAuto_ValueChanged;
        private  EventHandler       m_disableXAutoScaleEventHandler;
        private  EventHandler       m_OnDirtyMarkerFlag_ValueChanged;
        
        /// <summary>
        /// Drives the visibility of the graph's DirtyMarker through OnDirtyMarkerFlag_ValueChanged.
        /// </summary>
        IBooleanParameter           m_dirtyMarkerFlag;

        private delegate void AdjustRangeDelX(ITimeParameter d1, ITimeParameter d2, OfdmaWaveformGraph g);
        private delegate void AdjustRangeDelY(IEnumParameter e, IDoubleParameter d1, IDoubleParameter d2, OfdmaWaveformGraph g);
        private delegate void TraceUpdated(double[] trace);

        private static AdjustRangeDelX adjustXRange = AdjustXRange;
        private static AdjustRangeDelY adjustYRange = AdjustYRange;

        OfdmaWaveformGraph m_TimeDomainGraph;
        /// <summary>
        /// Buffer handed to the graph trace; DrawResults reallocates it only when the trace length
        /// changes and otherwise overwrites it in place.
        /// </summary>
        private SpannedArray<float> m_traceArray;
        public OfdmaWaveformGraph TimeDomainGraph
        {
            get { return m_TimeDomainGraph; }
        }

        /// <summary>
        /// Leaves every parameter field null because no measurement is bound; ParentMeas must be
        /// assigned before this control is activated or drawn.
        /// </summary>
        public OfdmaWaveformResultControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Set the graph       
            this.DefaultGraph = m_TimeDomainGraph;
            // The edge annotations stay visible because DrawResults writes the x window limits
            // into them.
            m_TimeDomainGraph.XLeftAnnot.Visible = true;
            m_TimeDomainGraph.XRightAnnot.Visible = true;
            m_TimeDomainGraph.XLeftText.Visible = false;
            m_TimeDomainGraph.XRightText.Visible = false;
            // Event handlers          
            m_XScale_ValueChanged = new EventHandler(XScale_ValueChanged);
            m_YScale_ValueChanged = new EventHandler(YScale_ValueChanged);
            m_yScaleAuto_ValueChanged = new EventHandler(yScaleAuto_ValueChanged);
            m_OnDirtyMarkerFlag_ValueChanged = new EventHandler(OnDirtyMarkerFlag_ValueChanged);
            m_disableXAutoScaleEventHandler = new EventHandler(DisableXAutoScaleHandler);
        }

        public OfdmaWaveformResultControl(IMeasurement parent, IMeasurementViewContainer display)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
            // InitializeComponent must run first: the ParentMeas setter calls
            // InitializeTimeDomainGraph, which configures m_TimeDomainGraph, and that object is
            // created in InitializeComponent.
            this.ParentMeas = parent;
            this.ParentDisplay = display;

            this.DefaultGraph = m_TimeDomainGraph;
            
            // Event handlers          
            m_XScale_ValueChanged = new EventHandler(XScale_ValueChanged);
            m_YScale_ValueChanged = new EventHandler(YScale_ValueChanged);
            m_yScaleAuto_ValueChanged = new EventHandler(yScaleAuto_ValueChanged);
            m_OnDirtyMarkerFlag_ValueChanged = new EventHandler(OnDirtyMarkerFlag_ValueChanged);
            m_disableXAutoScaleEventHandler = new EventHandler(DisableXAutoScaleHandler);
        }
        #endregion

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #endregion

        #region INIT
        /// <summary>
        /// Replaces the trace buffer with a zero-length one, so the next DrawResults sees a length
        /// mismatch and allocates again for any non-empty trace.
        /// </summary>
        public void ReleaseResources()
        {
            m_traceArray = new SpannedArray<float>(0);

            m_TimeDomainGraph.Traces.ReleaseResources();
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_TimeDomainGraph = new Agilent.SA.Graph.OfdmaWaveformGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_TimeDomainGraph
            // 
            this.m_TimeDomainGraph.AllowDrop = true;
            this.m_TimeDomainGraph.AnnIsLinesTopAuto = true;
            this.m_TimeDomainGraph.AnnotationOn = true;
            this.m_TimeDomainGraph.AnnXColor = Xsa.Presentation.BaseColor.Color.White;
            this.m_TimeDomainGraph.AnnXNumberType = Xsa.Presentation.DrawEngineBase.NumberType.Decimal;
            this.m_TimeDomainGraph.AnnXTitle = "";
            this.m_TimeDomainGraph.AnnXVisible = false;
            this.m_TimeDomainGraph.AnnXYIsForeColor = true;
            this.m_TimeDomainGraph.AnnYColor = Xsa.Presentation.BaseColor.Color.White;
            this.m_TimeDomainGraph.AnnYNumberType = Xsa.Presentation.DrawEngineBase.NumberType.Decimal;
            this.m_TimeDomainGraph.AnnYTitle = "";
            this.m_TimeDomainGraph.AnnYVisible = false;
            this.m_TimeDomainGraph.BackColor = Xsa.Presentation.BaseColor.Color.Black;
            this.m_TimeDomainGraph.BorderStyle = Xsa.Presentation.DrawEngineBase.BorderType.None;
            this.m_TimeDomainGraph.DataAsStrings = new string[] {
        ""};
            this.m_TimeDomainGraph.DataCount = ((ushort)(6));
            this.m_TimeDomainGraph.DataXUnit = "";
            this.m_TimeDomainGraph.DataYUnit = "";
            this.m_TimeDomainGraph.DebugMask = ((short)(0));
            this.m_TimeDomainGraph.DebugName = "";
            this.m_TimeDomainGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TimeDomainGraph.DrawAltColor = Xsa.Presentation.BaseColor.Color.Yellow;
            this.m_TimeDomainGraph.DrawBarType = Xsa.Presentation.DrawEngineBase.BarDrawType.Line;
            this.m_TimeDomainGraph.DrawColor = Xsa.Presentation.BaseColor.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_TimeDomainGraph.DrawGraphType = Xsa.Presentation.DrawEngineBase.GraphDrawType.Line;
            this.m_TimeDomainGraph.DrawLimit = Xsa.Presentation.DrawEngineBase.DrawLimitType.Both;
            this.m_TimeDomainGraph.DrawLineWidth = 0F;
            this.m_TimeDomainGraph.DrawPointType = Xsa.Presentation.DrawEngineBase.PointDrawType.Small;
            this.m_TimeDomainGraph.DrawShapeSize = ((short)(180));
            this.m_TimeDomainGraph.DrawShapeType = Xsa.Presentation.DrawEngineBase.ShapeDrawType.Triangle;
            this.m_TimeDomainGraph.DrawSymColor = Xsa.Presentation.BaseColor.Color.Lime;
            this.m_TimeDomainGraph.DrawSymPilotShape = Xsa.Presentation.DrawEngineBase.StateType.Line;
            this.m_TimeDomainGraph.DrawSymPilotSize = 15F;
            this.m_TimeDomainGraph.DrawSymStateShape = Xsa.Presentation.DrawEngineBase.StateType.Line;
            this.m_TimeDomainGraph.DrawSymStateSize = 15F;
            this.m_TimeDomainGraph.DrawSymType = Xsa.Presentation.DrawEngineBase.SymbolDrawType.State;
            this.m_TimeDomainGraph.GraticuleOn = true;
            this.m_TimeDomainGraph.GridBackColor = Xsa.Presentation.BaseColor.Color.Black;
            this.m_TimeDomainGraph.GridBorderColor = Xsa.Presentation.BaseColor.Color.Gray;
            this.m_TimeDomainGraph.GridBorderLineWidth = ((float)(2));
            this.m_TimeDomainGraph.GridBorderStyle = Xsa.Presentation.DrawEngineBase.BorderType.None;
            this.m_TimeDomainGraph.GridColor = Xsa.Presentation.BaseColor.Color.Gray;
            this.m_TimeDomainGraph.GridLineWidth = ((float)(1));
            this.m_TimeDomainGraph.GridText = new string[] {
        ""};
            this.m_TimeDomainGraph.GridVisible = true;
            this.m_TimeDomainGraph.GridXLineType = Xsa.Presentation.DrawEngineBase.GridDrawType.Solid;
            this.m_TimeDomainGraph.GridXMaxDecades = ((double)(10));
            this.m_TimeDomainGraph.GridXTicks = ((short)(10));
            this.m_TimeDomainGraph.GridYLineType = Xsa.Presentation.DrawEngineBase.GridDrawType.Solid;
            this.m_TimeDomainGraph.GridYTicks = ((short)(10));
            this.m_TimeDomainGraph.IsChanged = false;
            this.m_TimeDomainGraph.IsCustomerMarker = false;
            this.m_TimeDomainGraph.IsRefreshOnChanged = true;
            this.m_TimeDomainGraph.Location = new System.Drawing.Point(0, 0);
            this.m_TimeDomainGraph.MkrColor = Xsa.Presentation.BaseColor.Color.Red;
            this.m_TimeDomainGraph.MkrIsOnDataPoint = true;
            this.m_TimeDomainGraph.MkrsCount = ((ushort)(0));
            this.m_TimeDomainGraph.MkrShape = Xsa.Presentation.DrawEngineBase.MkrShapeType.CornerTriangle;
            this.m_TimeDomainGraph.MkrsIsAnnotVisible = true;
            this.m_TimeDomainGraph.MkrsIsCustom = true;
            this.m_TimeDomainGraph.MkrsIsKeyEnable = true;
            this.m_TimeDomainGraph.MkrsIsMouseEnable = true;
            this.m_TimeDomainGraph.MkrsLineWidth = 0F;
            this.m_TimeDomainGraph.MkrVisible = false;
            this.m_TimeDomainGraph.Name = "OfdmaWaveformGraph";
            this.m_TimeDomainGraph.NumHDisplayLines = ((byte)(2));
            this.m_TimeDomainGraph.SclXCoordinate = Xsa.Presentation.DrawEngineBase.XCoordType.SPECTRAL_LOG;
            this.m_TimeDomainGraph.SclXDataMax = 10000000F;
            this.m_TimeDomainGraph.SclXDataMin = 1000000F;
            this.m_TimeDomainGraph.SclXStyle = Xsa.Presentation.DrawEngineBase.XAxisType.Manual;
            this.m_TimeDomainGraph.SclYCoordinate = Xsa.Presentation.DrawEngineBase.YCoordType.Linear;
            this.m_TimeDomainGraph.SclYMax = 0F;
            this.m_TimeDomainGraph.SclYMin = -120F;
            this.m_TimeDomainGraph.SclYStyle = Xsa.Presentation.DrawEngineBase.YAxisType.Manual;
            this.m_TimeDomainGraph.SelectedMarker = 1;
            this.m_TimeDomainGraph.SelectedTrace = 1;
            this.m_TimeDomainGraph.Size = new System.Drawing.Size(840, 616);
            this.m_TimeDomainGraph.TabIndex = 1;
            this.m_TimeDomainGraph.Text = "m_TimeDomainGraph";
            this.m_TimeDomainGraph.Title = "";
            this.m_TimeDomainGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_TimeDomainGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            // 
            // OfdmaWaveformResultControl
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_TimeDomainGraph);
            this.Name = "ErrorResultControlBase";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_TimeDomainGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Each call adds the handlers again, so calls must alternate with ControlInactivate to
        /// avoid duplicate subscriptions.
        /// </summary>
        public void ControlActivate()
        {
            SetEventHandlers();
        }

        public void ControlInactivate()
        {
            ReleaseEventHandlers();
        }

        #region Event Handling
        /// <summary>
        /// Each subscription is guarded because a field stays null until the ParentMeas setter has
        /// found its parameter.
        /// </summary>
        private void SetEventHandlers()
        {
            if (m_yScaleDiv != null)
            {
                // A y scale change first queues DisableXAutoScale, which clears the
                // YAutoScalingAbsolutePowerVsTime flag, and then queues the y range update, so a
                // manual edit leaves y auto scaling.
                m_yScaleDiv.AfterValueChanged += m_disableXAutoScaleEventHandler;
                m_yScaleDiv.AfterValueChanged += m_YScale_ValueChanged;
            }
            if (m_yScaleRef != null)
            {
                m_yScaleRef.AfterValueChanged += m_disableXAutoScaleEventHandler;
                m_yScaleRef.AfterValueChanged += m_YScale_ValueChanged;
            }
            if (m_yScaleRefPos != null)
            {
                m_yScaleRefPos.AfterValueChanged += m_disableXAutoScaleEventHandler;
                m_yScaleRefPos.AfterValueChanged += m_YScale_ValueChanged;
            }
            if (m_yScaleAuto != null)
            {
                m_yScaleAuto.AfterValueChanged += m_yScaleAuto_ValueChanged;
            }

            // X parameters only queue XScale_ValueChanged; they have no auto-scaling interaction.
            if (m_xScaleDiv != null)
            {
                m_xScaleDiv.AfterValueChanged += m_XScale_ValueChanged;
            }
            if (m_xScaleRef != null)
            {
                m_xScaleRef.AfterValueChanged += m_XScale_ValueChanged;
            }
            if (m_xScaleRefPos != null)
            {
                m_xScaleRefPos.AfterValueChanged += m_XScale_ValueChanged;
            }
            if (m_dirtyMarkerFlag != null)
            {
                m_dirtyMarkerFlag.AfterValueChanged += m_OnDirtyMarkerFlag_ValueChanged;
            }

            // Runs the handlers once directly so the graph reflects the current parameter values
            // without waiting for a change event; each still only queues its work.
            this.YScale_ValueChanged(this, EventArgs.Empty);
            this.XScale_ValueChanged(this, EventArgs.Empty);
            OnDirtyMarkerFlag_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Mirrors SetEventHandlers handler for handler, using the same null guards.
        /// </summary>
        private void ReleaseEventHandlers()
        {
            if (m_yScaleDiv != null)
            {
                m_yScaleDiv.AfterValueChanged -= m_disableXAutoScaleEventHandler;
                m_yScaleDiv.AfterValueChanged -= m_YScale_ValueChanged;
            }
            if (m_yScaleRef != null)
            {
                m_yScaleRef.AfterValueChanged -= m_disableXAutoScaleEventHandler;
                m_yScaleRef.AfterValueChanged -= m_YScale_ValueChanged;
            }
            if (m_yScaleRefPos != null)
            {
                m_yScaleRefPos.AfterValueChanged -= m_disableXAutoScaleEventHandler;
                m_yScaleRefPos.AfterValueChanged -= m_YScale_ValueChanged;
            }
            if (m_yScaleAuto != null)
            {
                m_yScaleAuto.AfterValueChanged -= m_yScaleAuto_ValueChanged;
            }

            if (m_xScaleDiv != null)
            {
                m_xScaleDiv.AfterValueChanged -= m_XScale_ValueChanged;
            }
            if (m_xScaleRef != null)
            {
                m_xScaleRef.AfterValueChanged -= m_XScale_ValueChanged;
            }
            if (m_xScaleRefPos != null)
            {
                m_xScaleRefPos.AfterValueChanged -= m_XScale_ValueChanged;
            }
            if (m_dirtyMarkerFlag != null)
            {
                m_dirtyMarkerFlag.AfterValueChanged -= m_OnDirtyMarkerFlag_ValueChanged;
            }
        }
        
        #endregion
        
        #region Graph Adjustments

        /// <summary>
        /// The range always spans 10 divisions, with the reference refPos divisions below the top.
        /// Example: refPos 3, ref -10, div 10 gives temp 7, yMin -80, yMax 20.
        /// </summary>
        private static void AdjustYRange(IEnumParameter yScaleRefPos, IDoubleParameter yScaleRef, IDoubleParameter yScaleDiv, OfdmaWaveformGraph evmGraph)
        {
            int temp = 10 - (int)yScaleRefPos.Value; 
            double yMin = yScaleRef.Value - (temp * yScaleDiv.Value);
            double yMax = yScaleRef.Value + ((10 - temp) * yScaleDiv.Value);

            evmGraph.SetUpYRange(yMin, yMax);

            // Moves the Y reference annotation to the reference value.
            evmGraph.YRef.Value = yScaleRef.Value;
            
        }


        /// <summary>
        /// Applies the stored window as is; the x reference and per-division values are not re-read
        /// here, so the window changes only when xMin and xMax hold new values.
        /// </summary>
        private static void AdjustXRange(ITimeParameter xMin, ITimeParameter xMax, OfdmaWaveformGraph evmGraph)
        {
            evmGraph.SetUpXRange(xMin.Value, xMax.Value);
        }

        /// <summary>
        /// The queued delegate reads the fields when it runs, so it applies the latest values
        /// rather than those present when the event fired.
        /// </summary>
        private void YScale_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { AdjustYRange(m_yScaleRefPos, m_yScaleRef, m_yScaleDiv, m_TimeDomainGraph); });
        }

        private void XScale_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { AdjustXRange(m_xMin, m_xMax, m_TimeDomainGraph); });
        }

        /// <summary>
        /// Invalidate(false) repaints the graph so the marker's new visibility shows.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_TimeDomainGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_TimeDomainGraph.Invalidate(false);
            });
        }
        private void yScaleAuto_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.ScaleY);
        }

        void DisableXAutoScaleHandler(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.DisableXAutoScale);
        }

        /// <summary>
        /// Expects YAutoScalingAbsolutePowerVsTime to exist as a boolean parameter. Its ScaleY
        /// handler is detached around the write, so turning it off here does not queue ScaleY and
        /// reset the scale the user just set.
        /// </summary>
        void DisableXAutoScale()
        {
            IBooleanParameter param = m_data["YAutoScalingAbsolutePowerVsTime"] as IBooleanParameter;
            if (param.Value)
            {
                param.AfterValueChanged -= m_yScaleAuto_ValueChanged;
                param.Value = false;
                param.AfterValueChanged += m_yScaleAuto_ValueChanged;
            }
        }
        /// <summary>
        /// In auto mode the graph computes its own limits during a redraw; those limits are then
        /// fixed as a manual range and written back to the scale parameters. Otherwise the graph
        /// returns to manual scaling from the parameters.
        /// </summary>
        private void ScaleY()
        {
            IBooleanParameter param = m_data["YAutoScalingAbsolutePowerVsTime"] as IBooleanParameter;
            if (param.Value)
            {
                m_TimeDomainGraph.CScale.YStyle = YAxisType.AutoAll;
                m_TimeDomainGraph.Refresh(RefreshType.Redraw);
                // YMax and YMin are read only after the AutoAll redraw, when they hold the
                // auto-computed limits.
                double max = m_TimeDomainGraph.CScale.YMax;
                double min = m_TimeDomainGraph.CScale.YMin;
                m_TimeDomainGraph.SetUpYRange(min, max);

                IAmplitudeParameter yRefValue = m_data["YRefValueAbsolutePowerVsTime"] as IAmplitudeParameter;
                IRelativeAmplitudeParameter yScaleDiv = m_data["YScaleDivAbsolutePowerVsTime"] as IRelativeAmplitudeParameter;
                IEnumParameter yRefPos = m_data["YRefPositionAbsolutePowerVsTime"] as IEnumParameter;
                int refPosInt = (int)yRefPos.Value;
                // Handlers are detached during the writes so that setting the parameters does not
                // queue another AdjustYRange over the range just fixed.
                yRefValue.AfterValueChanged -= m_YScale_ValueChanged;
                yScaleDiv.AfterValueChanged -= m_YScale_ValueChanged;

                // The span becomes 10 divisions and the reference follows the same rule as
                // AdjustYRange, yMax = ref + refPos * div. Example: min -90, max -10, refPos 2
                // gives div 8 and ref -26. The reference uses the div value read back after
                // assignment, so any adjustment the parameter makes carries into it.
                yScaleDiv.Value = (max - min) / 10;
                yRefValue.Value = max - (yScaleDiv.Value * refPosInt);

                yRefValue.AfterValueChanged += m_YScale_ValueChanged;
                yScaleDiv.AfterValueChanged += m_YScale_ValueChanged;
                UpdateYrefAnnot();
            }
            else 
            { 
                // Manual mode: restore manual scaling, redraw, then queue a range update from the
                // current scale parameters.
                m_TimeDomainGraph.CScale.YStyle = YAxisType.Manual; 
                m_TimeDomainGraph.Refresh(RefreshType.Redraw);
                YScale_ValueChanged(this, EventArgs.Empty);
                return;
            }
        }

        /// <summary>
        /// Copies the YRefValueAbsolutePowerVsTime value into the graph's Y reference annotation.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IAmplitudeParameter yRefValue = m_data["YRefValueAbsolutePowerVsTime"] as IAmplitudeParameter;
            m_TimeDomainGraph.YRef.Value = yRefValue.Value;
        }
        #endregion

        /// <summary>
        /// Runs the axis updates synchronously, unlike the event handlers, and finishes with a full
        /// redraw.
        /// </summary>
        public void DrawResults()
        {
            // The buffer is reused while the trace length is unchanged; a null buffer or a new
            // length causes a fresh allocation.
            if( m_traceArray == null ||  m_traceArray.Length != m_trace.Value.Length )
            {
                m_traceArray = new SpannedArray<float>(m_trace.Value.Length);
            }

            for (int j = 0; j < m_trace.Value.Length; j++)
            {
                m_traceArray[j] = Convert.ToSingle(m_trace.Value[j]);
            }

            // Both ranges are reapplied on every draw so the graph matches the scale parameters
            // even if no change event arrived.
            AdjustXRange(m_xMin, m_xMax, m_TimeDomainGraph);
            AdjustYRange(m_yScaleRefPos, m_yScaleRef, m_yScaleDiv, m_TimeDomainGraph);

            ITimeParameter sampIntParam = m_data.SafeGet<ITimeParameter>("SetupSamplingInterval");
            IEnumParameter triggerSource = m_data.SafeGet<IEnumParameter>("TriggerSource");

            double sampDelta = 0.0;

            // With any trigger source other than None, the trace's first sample is placed at
            // -50e-6 s, 50 microseconds before time zero; without a trigger it starts at 0.
            if (!triggerSource.Value.Equals(TriggerSource.None))
                sampDelta = -50.0e-6;
            else
                sampDelta = 0.0;

            // The start time and the SetupSamplingInterval spacing place each sample on the time
            // axis; the buffer length is passed as both counts.
            m_TimeDomainGraph.Traces[0].Update(sampDelta, sampIntParam.Value, m_traceArray, m_traceArray.Length, m_traceArray.Length);
            m_TimeDomainGraph.Traces[0].On = true;

            // Frame and zone bars are set before the final redraw so they appear in the same frame
            // as the trace.
            SetBarParameters();

            m_TimeDomainGraph.XLeftAnnot.Text = m_xMin.FormattedValue;
            m_TimeDomainGraph.XRightAnnot.Text = m_xMax.FormattedValue;

            m_TimeDomainGraph.Refresh(RefreshType.Redraw);
        }
        /// <summary>
        /// In TX mode the frame bar covers the leading DownlinkRatio percent of the frame;
        /// otherwise it covers the rest. Example: offset 0, frame 5 ms, ratio 60 gives 0 to 3 ms
        /// for TX and 3 to 5 ms otherwise.
        /// </summary>
        private void SetBarParameters()
        {

            ITimeParameter resTimeOffset     = m_data.SafeGet<ITimeParameter>("ResTimeOffset");
            ITimeParameter wimaxOfdmaFrameDuration  = m_data.SafeGet<ITimeParameter>("WimaxOfdmaFrameDuration");
            IDoubleParameter wimaxOfdmaDownlinkRatio = m_data.SafeGet<IDoubleParameter>("WimaxOfdmaDownlinkRatio");
            IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)m_data["Radio Device"];
            bool isTransmitterMode = radioDevice.Value.Equals(RadioDevice.TX);
            

            double frameBarOffset = 0.0;
            IEnumParameter triggerSource = m_data.SafeGet<IEnumParameter>("TriggerSource");

            // Every bar position is measured from ResTimeOffset.
            frameBarOffset = resTimeOffset.Value;

            if (isTransmitterMode)
            {
                m_TimeDomainGraph.FocusedFrameBars.XStart = frameBarOffset;
                m_TimeDomainGraph.FocusedFrameBars.XStop = frameBarOffset + (wimaxOfdmaFrameDuration.Value * (wimaxOfdmaDownlinkRatio.Value / 100.0));
            }
            else
            {
                m_TimeDomainGraph.FocusedFrameBars.XStart = frameBarOffset + (wimaxOfdmaFrameDuration.Value * (wimaxOfdmaDownlinkRatio.Value / 100.0));
                m_TimeDomainGraph.FocusedFrameBars.XStop = frameBarOffset + (wimaxOfdmaFrameDuration.Value);
            }

            ITimeParameter ParamRegionOffsetInTime = m_data.SafeGet<ITimeParameter>("ParamRegionOffsetInTime");
            ITimeParameter ParamRegionIntervalInTime = m_data.SafeGet<ITimeParameter>("ParamRegionIntervalInTime");

            // The zone bar is placed relative to the frame bar's start. Example: TX frame bar
            // starting at 0, zone offset 0.5 ms and interval 1 ms give 0.5 to 1.5 ms.
            m_TimeDomainGraph.FocusedZoneBars.XStart = m_TimeDomainGraph.FocusedFrameBars.XStart + ParamRegionOffsetInTime.Value;
            m_TimeDomainGraph.FocusedZoneBars.XStop = m_TimeDomainGraph.FocusedZoneBars.XStart + ParamRegionIntervalInTime.Value;
        }
        /// <summary>
        /// Computes the x and y windows from the named reference positions, stores the x window in
        /// m_xMin and m_xMax for AdjustXRange, applies both ranges, and sets up the traces. A
        /// position with no matching case leaves that axis at 0 to 0.
        /// </summary>
        public virtual void InitializeTimeDomainGraph(string graphTitle, YUnitType yUnit)
        {
            // No other method in this class takes this lock.
            lock (TimeDomainGraph)
            {
                m_TimeDomainGraph.Text = graphTitle;
                m_TimeDomainGraph.Title = graphTitle;
                m_TimeDomainGraph.Name = graphTitle;

                double xMin = 0.0, xMax = 0.0;
                double yMin = 0.0, yMax = 0.0;

                XRefPositionIQ xPos = (XRefPositionIQ)m_xScaleRefPos.Value;
                double xVal = m_xScaleRef.Value;
                double xDiv = m_xScaleDiv.Value;

                // Each case spans 10 divisions. Example: center, ref 1 ms, div 0.2 ms gives 0 to 2
                // ms.
                switch (xPos)
                {
                    case XRefPositionIQ.leftOfScreen:
                        xMin = xVal;
                        xMax = xVal + (xDiv * 10.0);
                        break;
                    case XRefPositionIQ.center:
                        xMin = xVal - (xDiv * 5.0);
                        xMax = xVal + (xDiv * 5.0);
                        break;
                    case XRefPositionIQ.rightOfScreen:
                        xMin = xVal - (xDiv * 10.0);
                        xMax = xVal;
                        break;

                }
                // Writing these parameters is what later XScale_ValueChanged and DrawResults calls
                // apply.
                m_xMin.Value = xMin;
                m_xMax.Value = xMax;

                YRefPosition yPos = (YRefPosition)m_yScaleRefPos.Value;
                double yVal = m_yScaleRef.Value;
                double yDiv = m_yScaleDiv.Value;
                // Top puts the reference at yMax and bottom at yMin, again with a 10-division
                // span.
                switch (yPos)
                {
                    case YRefPosition.center:
                        yMin = yVal - (yDiv * 5.0);
                        yMax = yVal + (yDiv * 5.0);
                        break;

                    case YRefPosition.topOfScreen:
                        yMin = yVal - (yDiv * 10.0);
                        yMax = yVal;
                        break;

                    case YRefPosition.bottomOfScreen:
                        yMin = yVal;
                        yMax = yVal + (yDiv * 10.0);
                        break;
                }
                m_TimeDomainGraph.SetUpXRange(xMin, xMax);
                m_TimeDomainGraph.SetUpYRange(yMin, yMax);
                
                // The unit given by the caller applies to the Y reference annotation.
                m_TimeDomainGraph.YRef.UnitType = yUnit;
                m_TimeDomainGraph.YRef.Value = yVal;

                // Set trace A to clear write
                m_TimeDomainGraph.Traces[0].DrawMode = TraceDrawMode.Clear;

                // Set trace B to max hold
                m_TimeDomainGraph.Traces[1].DrawMode = TraceDrawMode.MaxHold;
                // The second trace keeps max-hold mode but is not shown.
                m_TimeDomainGraph.Traces[1].On = false;

            }
        }

        #region ParentMeas
        /// <summary>
        /// A non-null measurement makes the setter cache the trace and scale parameters and then
        /// reinitialize the graph. Setting null only clears m_ParentMeas and leaves the cached
        /// parameters as they were.
        /// </summary>
        public IMeasurement ParentMeas
        {
            get { return m_ParentMeas; }
            set
            {
                m_ParentMeas = value;

                if (m_ParentMeas != null)
                {                   
                    m_data = m_ParentMeas.DataDictionary;


                    SAListParameterArray<float> readFetchData = m_data.SafeGet<SAListParameterArray<float>>("MeasReadFetch");
                    // Index 20 selects this control's trace from the list array.
                    m_trace = readFetchData[20];
                    
                    m_xScaleRef = m_data.SafeGet<ITimeParameter>("XRefValuePowerVsTime");
                    m_xScaleDiv = m_data.SafeGet<ITimeParameter>("XScaleDivPowerVsTime");
                    m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XRefPositionPowerVsTime");
                    m_xScaleAuto = m_data.SafeGet<IBooleanParameter>("XAutoScalingPowerVsTime");
                    m_xMin = m_data.SafeGet<ITimeParameter>("XMinimumPowerVsTime");
                    m_xMax = m_data.SafeGet<ITimeParameter>("XMaximumPowerVsTime");

                    // The y scale uses element 0 of each ...Spectrum array, while ScaleY,
                    // DisableXAutoScale and UpdateYrefAnnot look up the non-array keys by name.
                    m_yScaleRef = m_data.SafeGet<IAmplitudeParameterArray>("YRefValueAbsolutePowerVsTimeSpectrum")[0];
                    m_yScaleDiv = m_data.SafeGet<IRelativeAmplitudeParameterArray>("YScaleDivAbsolutePowerVsTimeSpectrum")[0];
                    m_yScaleRefPos = m_data.SafeGet<IEnumParameterArray>("YRefPositionAbsolutePowerVsTimeSpectrum")[0];
                    m_yScaleAuto = m_data.SafeGet<IBooleanParameterArray>("YAutoScalingAbsolutePowerVsTimeSpectrum")[0];
                    m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

                    // Runs after every parameter is cached, because it reads the x and y scale
                    // fields.
                    InitializeTimeDomainGraph("Power vs. Time", YUnitType.dBm);
                    this.DefaultGraph = m_TimeDomainGraph;
                }
            }
        }
        #endregion

        #region ParentDisplay
        /// <summary>
        /// Stored only; nothing else in this class reads it.
        /// </summary>
        public IMeasurementViewContainer ParentDisplay
        {
            get { return m_ParentDisplay; }	
            set { m_ParentDisplay = value; }
        }
        #endregion
    }
}
