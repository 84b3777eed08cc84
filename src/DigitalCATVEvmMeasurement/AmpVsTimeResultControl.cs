/*
 * Shows a channel impulse response as amplitude against time on a peak-table graph, reading all
 * inputs from the parent measurement's data dictionary. The constructor builds the graph and
 * caches the peak parameters. ControlActivate hooks the dirty-marker, scale and display-line
 * handlers, and ControlInactivate unhooks them. DrawResults is the main refresh path: it copies
 * the response into m_traceVec, rescales both axes, rebuilds the peak table and redraws. Handlers
 * for scale parameters marshal work to the UI thread, and auto-scaling writes the scale parameters
 * back with their own handlers detached so the writes do not loop back into manual scaling.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.PersistentStudy;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.ModAccuracyMeasurement;
using Agilent.SA.Serialize;
using Xsa.Presentation.DrawEngineBase;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.Common.MemoryManager;
using Keysight.SA.Data;
using MeasPresentationCommon;
using StateType = Agilent.SA.Graph.DrawEngine.StateType;
using BorderType = Agilent.SA.Graph.DrawEngine.BorderType;
using GraphDrawType = Agilent.SA.Graph.DrawEngine.GraphDrawType;
using SymbolDrawType = Agilent.SA.Graph.DrawEngine.SymbolDrawType;
using MkrShapeType = Agilent.SA.Graph.DrawEngine.MkrShapeType;
using BarDrawType = Agilent.SA.Graph.DrawEngine.BarDrawType;
using PointDrawType = Agilent.SA.Graph.DrawEngine.PointDrawType;
using ShapeDrawType = Agilent.SA.Graph.DrawEngine.ShapeDrawType;
using YAxisType = Agilent.SA.Graph.DrawEngine.YAxisType;
using YCoordType = Agilent.SA.Graph.DrawEngine.YCoordType;
using XAxisType = Agilent.SA.Graph.DrawEngine.XAxisType;
using XCoordType = Agilent.SA.Graph.DrawEngine.XCoordType;
using GridDrawType = Agilent.SA.Graph.DrawEngine.GridDrawType;
using RefreshType = Xsa.Presentation.DrawEngineBase.RefreshType;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{   /// <summary>
    /// LTE Result control for CIR Amplitude vs Time result
    /// </summary>
    [DesignerCategory("")]
    public class AmpVsTimeResultControl : ResultControl
    {
        #region Constants
        /// <summary>
        /// Also sets the grid tick counts and the number of Y divisions that ScaleY spreads around
        /// the reference, and it bounds every loop over the peak lists.
        /// </summary>
        private const int TotalPeakNum = 10;	//Total number of peaks to display
        #endregion
        public delegate void AdjustScale();
        #region Private fields
        private System.ComponentModel.IContainer components;
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;
        /// <summary>
        /// Latest impulse response copied from ResChannelResponseV. It is set to null by
        /// ControlInactivate and ReleaseResources, and OnTraceUpdated reallocates it when it is
        /// null or its length changes.
        /// </summary>
        private SpannedArray<float> m_traceVec;
        /// <summary>
        /// The handlers are kept in fields so that the same delegate instances can later be removed
        /// with -= and reattached around internal parameter writes.
        /// </summary>
        EventHandler m_XScale_ChangedHandler = null;
        EventHandler m_YScale_ChangedHandler = null;
        EventHandler m_XAutoScale_ChangedHandler = null;
        EventHandler m_YAutoScale_ChangedHandler = null;
        /// <summary>
        /// Activation guard: it is incremented only from 0 and decremented only from a nonzero
        /// value, so it is always 0 or 1, and the scale and peak handlers are attached at most
        /// once.
        /// </summary>
        private int m_eventCount;

        /// <summary>
        /// Amplitude Vs Time graph
        /// </summary>
        private PeakTableDisplay m_AmpVsTimeGraph;
        //Dirty Marker handler
        private EventHandler m_dirtyMarkerHandler = null;
        //Graticule on off handler
        protected IBooleanParameter m_GraticuleOn = null;
        //peaks handles
        private PeakSortEnumParam m_peakSort;
        /// <summary>
        /// The peak lists are filled in place by the peak-table methods at indexes 0 to
        /// TotalPeakNum-1, so each list must hold at least that many entries.
        /// </summary>
        private ITimeFreqParameterArray m_peakListX;
        private IRelativeAmplitudeParameterArray m_peakListY;
        private IDoubleParameter m_PeakLimit;
        private IBooleanParameter m_PeakLimitState;
        private ParamPeakSearch m_paramPeakSearch;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent"></param>
        public AmpVsTimeResultControl(IMeasurement parent)
        {
            // Must run first, because it creates m_AmpVsTimeGraph, which every following line
            // configures.
            InitializeComponent();
            m_ParentMeas = parent;
            // The parent must implement IDataContainer; otherwise this cast throws and the control
            // is not built.
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;
            // On preset, the X and Y auto-scale flags are returned to their defaults.
            m_data.Presetted += new EventHandler(m_data_Presetted);
            
            //Display attributes
            this.m_AmpVsTimeGraph.XAxisTitle.Text = "Time";
            // The Font constructor takes a gdiCharSet argument; here it is 0.
            this.m_AmpVsTimeGraph.XAxisTitle.Font = new Font("Arial", 10, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.m_AmpVsTimeGraph.XAxisTitle.Width = 120;
            ((DisplayBase)m_AmpVsTimeGraph).YMin = -100;
            ((DisplayBase)m_AmpVsTimeGraph).YRange = 100;
            ((DisplayBase)m_AmpVsTimeGraph).NumOfTraces = 1;

            ((DisplayBase)m_AmpVsTimeGraph).YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
            ((DisplayBase)m_AmpVsTimeGraph).Title = "Amptd";
            // Only the time trace is shown; the EVM bar part of the display is hidden.
            m_AmpVsTimeGraph.DrawBarGraphEVM.Visible = false;

            // Change ecbu table formatting acc to requirements
            for (int i = 0; i < m_AmpVsTimeGraph.Graticule.YDivision; i++)
            {
                // Each Y side annotation is printed with two decimal places.
                m_AmpVsTimeGraph.Graticule.YSideAnnotation[i].FormatType = @"F2";
            }

            //initial Trace vector
            m_traceVec = new SpannedArray<float>(0);

            //Trace Update events
            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            // Each handler is created once, so the instance attached in ControlActivate is the
            // same one removed in ControlInactivate and around the auto-scale writes.
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);

            //Dirty Marker Event handler
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

            //hook up peak event

            m_peakSort = m_data.SafeGet<PeakSortEnumParam>("PeakSort");
            // The peak lists are fetched once and kept for the control's lifetime;
            // UpdatePeakTableView writes into them on every draw that shows the peak table.
            m_peakListX = m_data.SafeGet<ITimeFreqParameterArray>("PeakListX");
            m_peakListY = m_data.SafeGet<IRelativeAmplitudeParameterArray>("PeakListY");
            m_PeakLimit = m_data.SafeGet<IDoubleParameter>("DisplayLineValue");
            m_PeakLimitState = m_data.SafeGet<IBooleanParameter>("DisplayLineState");
            m_paramPeakSearch = new ParamPeakSearch();

            // The method body is empty, so this call has no effect.
            InitializeParameters();
            // The base class uses DefaultGraph as the graph for this result.
            DefaultGraph = this.m_AmpVsTimeGraph;
        }
        #endregion
        /// <summary>
        /// Reacts to preset
        /// </summary>
        private void m_data_Presetted(object sender, EventArgs e)
        {
            // Although named ymanEnabled, this reads the auto-scale flag. While the control is
            // active, writing it can raise YAutoScale_Changed.
            IBooleanParameter ymanEnabledParam = m_data.SafeGet<IBooleanParameter>("YScaleAutoCIRAmpVsTime");
            ymanEnabledParam.Value = ymanEnabledParam.DefaultValue;

            // Same reset for the X auto flag, which is watched by XAutoScale_Changed.
            IBooleanParameter xmanEnabledParam = m_data.SafeGet<IBooleanParameter>("XScaleAutoCIRAmpVsTime");
            xmanEnabledParam.Value = xmanEnabledParam.DefaultValue;
        }
        /// <summary>
        /// Initializes WL and Constelation Types
        /// </summary>
        private void InitializeParameters()
        {
        }
        /// <summary>
        /// 
        /// </summary>
        /// <value></value>
        public IqErrorVsSymbolGraph AmpVsTimeGraph
        {
            // The property is typed as IqErrorVsSymbolGraph but returns the PeakTableDisplay
            // field, so callers see only that base type's members.
            get { return m_AmpVsTimeGraph; }
        }
        /// <summary>
        /// 
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_AmpVsTimeGraph = new Agilent.SA.Measurements.ModAccuracyMeasurement.PeakTableDisplay();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_AmpVsTimeGraph
            // 
            this.m_AmpVsTimeGraph.AllowDrop = true;
            this.m_AmpVsTimeGraph.AnnIsLinesTopAuto = true;
            this.m_AmpVsTimeGraph.AnnotationOn = true;
            this.m_AmpVsTimeGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_AmpVsTimeGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.XNumber));
            this.m_AmpVsTimeGraph.AnnXTitle = "";
            this.m_AmpVsTimeGraph.AnnXVisible = false;
            this.m_AmpVsTimeGraph.AnnXYIsForeColor = true;
            this.m_AmpVsTimeGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_AmpVsTimeGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.XNumber));
            this.m_AmpVsTimeGraph.AnnYTitle = "";
            this.m_AmpVsTimeGraph.AnnYVisible = false;
            this.m_AmpVsTimeGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_AmpVsTimeGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.BORDER_OFF));
            this.m_AmpVsTimeGraph.DataAsStrings = new string[] {
        ""};
            this.m_AmpVsTimeGraph.DataCount = 18;
            this.m_AmpVsTimeGraph.DataXUnit = "";
            this.m_AmpVsTimeGraph.DataYUnit = "";
            this.m_AmpVsTimeGraph.DebugMask = 0;
            this.m_AmpVsTimeGraph.DebugName = "";
            this.AmpVsTimeGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_AmpVsTimeGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_AmpVsTimeGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_AmpVsTimeGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.BAR_0_to_Y));
            this.m_AmpVsTimeGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_AmpVsTimeGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.GRAPH_XY));
            this.m_AmpVsTimeGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.DEFAULT_LIMIT));
            this.m_AmpVsTimeGraph.DrawLineWidth = 0F;
            this.m_AmpVsTimeGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.POINT_0));
            this.m_AmpVsTimeGraph.DrawShapeSize = 180;
            this.m_AmpVsTimeGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.SHAPE_LENGTH));
            this.m_AmpVsTimeGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_AmpVsTimeGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.NONE));
            this.m_AmpVsTimeGraph.DrawSymPilotSize = 15F;
            this.m_AmpVsTimeGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.NONE));
            this.m_AmpVsTimeGraph.DrawSymStateSize = 15F;
            this.m_AmpVsTimeGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.SYMBOL_0));
            this.m_AmpVsTimeGraph.GraticuleOn = true;
            this.m_AmpVsTimeGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_AmpVsTimeGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_AmpVsTimeGraph.GridBorderLineWidth = 2F;
            this.m_AmpVsTimeGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.BORDER_OFF));
            this.m_AmpVsTimeGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_AmpVsTimeGraph.GridLineWidth = 1F;
            this.m_AmpVsTimeGraph.GridText = new string[] {
        ""};
            this.m_AmpVsTimeGraph.GridVisible = true;
            this.m_AmpVsTimeGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.GRID_DOT));
            this.m_AmpVsTimeGraph.GridXMaxDecades = 10;
            this.m_AmpVsTimeGraph.GridXTicks = ((short)(TotalPeakNum));
            this.m_AmpVsTimeGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.GRID_DOT));
            this.m_AmpVsTimeGraph.GridYTicks = ((short)(TotalPeakNum));
            this.m_AmpVsTimeGraph.IsChanged = false;
            this.AmpVsTimeGraph.IsCustomerMarker = false;
            this.m_AmpVsTimeGraph.IsKeyTranslateEnable = false;
            this.m_AmpVsTimeGraph.IsRefreshOnChanged = true;
            this.m_AmpVsTimeGraph.Location = new System.Drawing.Point(0, 0);
            this.m_AmpVsTimeGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_AmpVsTimeGraph.MkrIsOnDataPoint = true;
            this.m_AmpVsTimeGraph.MkrsCount = 0;
            this.m_AmpVsTimeGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.SHAPE_INVERT_TRIANGLE));
            this.m_AmpVsTimeGraph.MkrsIsCustom = true;
            this.m_AmpVsTimeGraph.MkrVisible = false;
            this.m_AmpVsTimeGraph.Name = "m_AmpVsTimeGraph";
            this.m_AmpVsTimeGraph.NumHDisplayLines = 2;
            this.m_AmpVsTimeGraph.NumOfTraces = 18;
            this.m_AmpVsTimeGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.XCOORD_LINEAR));
            this.m_AmpVsTimeGraph.SclXDataMax = 10000000;
            this.m_AmpVsTimeGraph.SclXDataMin = 1000000;
            this.m_AmpVsTimeGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.SCALE_AS_OPEN));
            this.m_AmpVsTimeGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.YCOORD_LINEAR));
            this.m_AmpVsTimeGraph.SclYMax = 0;
            this.m_AmpVsTimeGraph.SclYMin = -120;
            this.m_AmpVsTimeGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.SCALE_AS_OPEN));
            this.m_AmpVsTimeGraph.SelectedMarker = 1;
            this.m_AmpVsTimeGraph.SelectedTrace = 1;
            this.m_AmpVsTimeGraph.Size = new System.Drawing.Size(376, 256);
            this.m_AmpVsTimeGraph.TabIndex = 2;
            this.m_AmpVsTimeGraph.Title = "";
            this.m_AmpVsTimeGraph.TitleFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.m_AmpVsTimeGraph.ValueFont = new System.Drawing.Font("Arial", 11F);
            this.m_AmpVsTimeGraph.YCenter = null;
            unitConversion1.CurrentUnit = ((Agilent.SA.Types.YUnitType)(Agilent.SA.Types.YUnitType.Relative));
            this.m_AmpVsTimeGraph.YUnitConversion = unitConversion1;
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_AmpVsTimeGraph);
            this.Name = "AmpVsTimeControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_AmpVsTimeGraph, 0);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// 
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Container-owned components are disposed only on an explicit Dispose call, not from
            // the finalizer.
            if (disposing && components != null) // Clean up any resources being used.
                components.Dispose();

            // Base cleanup runs whether or not components was set.
            base.Dispose(disposing); // Perform base class cleanup.
        }
        /// <summary>
        /// 
        /// </summary>
        public void ReleaseResources()
        {
            // A later DrawResults rebuilds the vector, because OnTraceUpdated allocates a new one
            // when it finds null.
            m_traceVec = null;
            // Frees the graph's trace storage. Unlike Dispose, this leaves the control itself
            // usable.
            m_AmpVsTimeGraph.Traces.ReleaseResources();
        }
        /// <summary>
        /// This handler will be called when the control is activated
        /// </summary>
        /// <remarks>
        /// The dirty marker gets added here since the UI doesn't appear to be created at the Constructor
        /// time.  It isn't even created the first time this handler is called.  The first "portal" where
        /// the UI exists is the DrawResults event or possibly the OnTraceUpdated_A event.
        /// </remarks>
        public void ControlActivate()
        {
            // (Re)Link the handler to the parameter
            IBooleanParameter dm = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // The dirty-marker handler is attached on every activation. It is only detached again
            // by ControlInactivate, so two activations without an inactivation attach it twice.
            dm.AfterValueChanged += m_dirtyMarkerHandler;
            // Called directly so that the marker matches the parameter's current value, rather
            // than waiting for the next change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // Only the first activation since the last inactivation attaches the scale and
            // display-line handlers.
            if (m_eventCount == 0)
            {
                m_eventCount++;
                // Hookup to XScale parameters    
                IDoubleParameter xscaleref = m_data.SafeGet<IDoubleParameter>("XScaleRefCIRAmpVsTime");
                IDoubleParameter xscalewidth = m_data.SafeGet<IDoubleParameter>("XScaleWidthCIRAmpVsTime");
                IEnumParameter xscalerefpos = m_data.SafeGet<IEnumParameter>("XScaleRefPosCIRAmpVsTime");
                IBooleanParameter xscaleauto = m_data.SafeGet<IBooleanParameter>("XScaleAutoCIRAmpVsTime");

                // Reference, width and reference position share one handler; the auto flag has its
                // own handler, which rescales instead.
                xscaleref.AfterValueChanged += m_XScale_ChangedHandler;
                xscalewidth.AfterValueChanged += m_XScale_ChangedHandler;
                xscalerefpos.AfterValueChanged += m_XScale_ChangedHandler;
                xscaleauto.AfterValueChanged += m_XAutoScale_ChangedHandler;

                //Hookup to YScale parameters    
                IRelativeAmplitudeParameter yscaleref = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleRefCIRAmpVsTime");
                IRelativeAmplitudeParameter yscalediv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleDivCIRAmpVsTime");
                IEnumParameter yscalerefpos = m_data.SafeGet<IEnumParameter>("YScaleRefPosCIRAmpVsTime");
                IBooleanParameter yscaleauto = m_data.SafeGet<IBooleanParameter>("YScaleAutoCIRAmpVsTime");

                yscaleref.AfterValueChanged += m_YScale_ChangedHandler;
                yscalediv.AfterValueChanged += m_YScale_ChangedHandler;
                yscalerefpos.AfterValueChanged += m_YScale_ChangedHandler;
                yscaleauto.AfterValueChanged += m_YAutoScale_ChangedHandler;

                //hook up on Peak handler
                m_PeakLimit.AfterValueChanged += new EventHandler(DisplayLineValueChanged);
                // The removal in ControlInactivate uses a new delegate with the same target and
                // method; such delegates compare equal, so the removal matches this one.
                m_PeakLimitState.AfterValueChanged += new EventHandler(DisplayLineStateChanged);
            }
        }
        /// <summary>
        /// This handler will be called when the control is inactivated
        /// </summary>
        public void ControlInactivate()
        {
            // Remove the handler from the parameter
            IBooleanParameter dm = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // This removes the handler once, which matches one prior activation.
            dm.AfterValueChanged -= m_dirtyMarkerHandler;

            // Release the local references to the Data Array objects and trace objects
            m_traceVec = null;

            // Detaches the handlers only if ControlActivate attached them, keeping subscribe and
            // unsubscribe paired.
            if (m_eventCount != 0)
            {
                m_eventCount--;
                //Unhook from the XScale parameters    
                IDoubleParameter xscaleref = m_data.SafeGet<IDoubleParameter>("XScaleRefCIRAmpVsTime");
                IDoubleParameter xscalewidth = m_data.SafeGet<IDoubleParameter>("XScaleWidthCIRAmpVsTime");
                IEnumParameter xscalerefpos = m_data.SafeGet<IEnumParameter>("XScaleRefPosCIRAmpVsTime");
                IBooleanParameter xscaleauto = m_data.SafeGet<IBooleanParameter>("XScaleAutoCIRAmpVsTime");

                // Removals use the stored handler instances, so they match the additions in
                // ControlActivate.
                xscaleref.AfterValueChanged -= m_XScale_ChangedHandler;
                xscalewidth.AfterValueChanged -= m_XScale_ChangedHandler;
                xscalerefpos.AfterValueChanged -= m_XScale_ChangedHandler;
                xscaleauto.AfterValueChanged -= m_XAutoScale_ChangedHandler;

                //Unhook from the YScale parameters    
                IRelativeAmplitudeParameter yscaleref = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleRefCIRAmpVsTime");
                IRelativeAmplitudeParameter yscalediv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleDivCIRAmpVsTime");
                IEnumParameter yscalerefpos = m_data.SafeGet<IEnumParameter>("YScaleRefPosCIRAmpVsTime");
                IBooleanParameter yscaleauto = m_data.SafeGet<IBooleanParameter>("YScaleAutoCIRAmpVsTime");

                yscaleref.AfterValueChanged -= m_YScale_ChangedHandler;
                yscalediv.AfterValueChanged -= m_YScale_ChangedHandler;
                yscalerefpos.AfterValueChanged -= m_YScale_ChangedHandler;
                yscaleauto.AfterValueChanged -= m_YAutoScale_ChangedHandler;

                //Unhook from peak handlers
                m_PeakLimit.AfterValueChanged -= new EventHandler(DisplayLineValueChanged);
                m_PeakLimitState.AfterValueChanged -= new EventHandler(DisplayLineStateChanged);
            }
        }

        /// <summary>
        /// Draws results if the conditions are right and shows warning messages
        /// </summary>
        public void DrawResults()
        {
            // Runs first so that m_traceVec holds the new response before the axes are scaled.
            // ScaleY's auto mode and the peak table both read it.
            OnTraceUpdated();

            // The trace is shown only when EqualizerFlag is set. The number of valid points
            // follows the copied response length.
            if (m_traceVec != null)
                m_AmpVsTimeGraph.Traces[0].NumValidPoints = m_traceVec.Length;
            //if there is no equalizer is enable, turn off the the trace, it means there are no Reference signal selected
            if (m_data.SafeGet<IBooleanParameter>("EqualizerFlag").Value)
                m_AmpVsTimeGraph.Traces[0].On = true;
            else
                m_AmpVsTimeGraph.Traces[0].On = false;

            // Both axes are recomputed on every draw, so in auto mode the range follows each new
            // trace.
            ScaleX();
            ScaleY();
            // An empty or missing trace, or PeakTableOn being off, leaves the previous peak
            // annotation as it was.
            if (m_traceVec != null && m_traceVec.Length != 0)
            {
                if (m_data.SafeGet<IBooleanParameter>("PeakTableOn").Value)
                    UpdatePeakTableView();
            }
            // The display line is synced here as well as in its change handlers, so a draw always
            // reflects the current values.
            m_AmpVsTimeGraph.DisplayLine.Visible = m_PeakLimitState.Value;
            m_AmpVsTimeGraph.DisplayLine.Value = m_PeakLimit.Value;
            m_AmpVsTimeGraph.DisplayLine.Label.FormatedString = m_PeakLimit.FormattedValue;

            // The threshold line's visibility is read fresh on each draw; no handler for
            // PeakThreshLineState is attached here.
            m_AmpVsTimeGraph.PkThreshLine.Visible = m_data.SafeGet<IBooleanParameter>("PeakThreshLineState").Value;

            // The excursion band is shown only alongside the threshold line. With the line on,
            // PkThresholdChanged updates the line value, the label and the band limits.
            if (!m_AmpVsTimeGraph.PkThreshLine.Visible)
                m_AmpVsTimeGraph.PeakExcDisplay.Visible = false;
            else
            {
                m_AmpVsTimeGraph.PeakExcDisplay.Visible = m_data.SafeGet<IBooleanParameter>("PeakExcursionOn").Value;
                PkThresholdChanged(this, null);
            }

            //redraw the graph
            m_AmpVsTimeGraph.RefreshAnnotation = true;
            // The data-state refresh comes before the screen refresh, so the annotation flags set
            // above are drawn in the same pass.
            m_AmpVsTimeGraph.Refresh(RefreshType.RT_DATA_STATE);
            m_AmpVsTimeGraph.Refresh(RefreshType.RT_SCREEN);
        }

        /// <summary>
        /// OnTraceUpdated
        /// </summary>
        private void OnTraceUpdated()
        {
            SAListParameter<float> param = null;
            //Read CIR impulse response 
            int equalizerLength = m_data.SafeGet<IIntParameter>("EqualizerLength").Value;
            // Output points per symbol act as the X step multiplier, so each trace point spans
            // sampleRate symbol periods.
            int sampleRate = m_data.SafeGet<IIntParameter>("OutputPtsPerSymbol").Value;
            // The length starts at EqualizerLength and is clamped below to the available response.
            // For example, EqualizerLength 64 with a 40-point response gives cirLen 40.
            int cirLen = equalizerLength;

            // Changes to switch coding from QAM 2 to ImpRespLen.
            // Since bursting is not the right way to get other modulation impulse response
            if (m_data.Contains("ResChannelResponseV"))
            {
                param = m_data.SafeGet<SAListParameter<float>>("ResChannelResponseV");
                int ResLen = param.Value.Length;
                if (cirLen > ResLen)
                    cirLen = ResLen;
            }

            // If ResChannelResponseV is absent, param stays null and nothing is updated, so the
            // graph keeps its previous trace.
            if (param != null && param.Value.Length >= cirLen)
            {
                // The buffer is reallocated only when the length changes; otherwise it is
                // overwritten in place.
                if (m_traceVec == null || (m_traceVec.Length != cirLen))
                    m_traceVec = new SpannedArray<float>(cirLen);

                for (int i = 0; i < cirLen; i++)
                {
                    m_traceVec[i] = (float)(param.Value[i]);
                }
                // The half-length is an integer division done before dividing by the symbol rate,
                // and it uses EqualizerLength rather than the clamped cirLen. For example, length
                // 64 gives -31 symbols; at 5e6 symbols per second that is -6.2e-6 s.
                double xStart = (-(equalizerLength - 1) / 2) / m_data.SafeGet<IFrequencyParameter>("Symbol Rate").Value;
                // The int divided by the double rate yields a double. For example, 1 point per
                // symbol at 5e6 gives 2e-7 s per point.
                double xStep = sampleRate / m_data.SafeGet<IFrequencyParameter>("Symbol Rate").Value;
                m_AmpVsTimeGraph.Traces[0].Update(xStart, xStep, m_traceVec, cirLen, cirLen);//Draw Trace
            }
        }
        /// <summary>
        /// 
        /// </summary>
        private void DisplayLineStateChanged(object sender, EventArgs e)
        {

            // The visibility change appears on the next refresh; this only flags the annotation.
            m_AmpVsTimeGraph.DisplayLine.Visible = m_PeakLimitState.Value;
            m_AmpVsTimeGraph.RefreshAnnotation = true;
        }
        /// <summary>
        /// 
        /// </summary>
        private void DisplayLineValueChanged(object sender, EventArgs e)
        {

            m_AmpVsTimeGraph.DisplayLine.Value = m_PeakLimit.Value;
            m_AmpVsTimeGraph.DisplayLine.Label.FormatedString = m_PeakLimit.FormattedValue;
            // A value change on a hidden line does not request an annotation redraw.
            if (m_AmpVsTimeGraph.DisplayLine.Visible)
                m_AmpVsTimeGraph.RefreshAnnotation = true;
        }
        /// <summary>
        /// 
        /// </summary>
        private void PkThresholdChanged(object sender, EventArgs e)
        {
            // Returns early while the threshold line is hidden, so its value and label update only
            // while it is visible.
            if (!m_AmpVsTimeGraph.PkThreshLine.Visible)
                return;
            m_AmpVsTimeGraph.PkThreshLine.Value = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value;
            m_AmpVsTimeGraph.PkThreshLine.Label.FormatedString = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").FormattedValue;
            // The excursion band sits on top of the threshold, so it is recomputed whenever the
            // threshold is.
            PkExcursionChanged(sender, e);
            if (m_AmpVsTimeGraph.PkThreshLine.Visible)
                m_AmpVsTimeGraph.RefreshAnnotation = true;
        }

        /// <summary>
        /// PkExcursionChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PkExcursionChanged(object sender, EventArgs e)
        {
            // If the dictionary gives null for PeakExcursion, the band is left as it was.
            if (m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion") == null)
                return;
            // The band spans from the threshold up to threshold plus excursion. For example, a
            // threshold of -40 and an excursion of 6 give -40 to -34.
            m_AmpVsTimeGraph.PeakExcDisplay.TopY = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value +
        m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion").Value;
            m_AmpVsTimeGraph.PeakExcDisplay.BottomwY = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value;
            m_AmpVsTimeGraph.PeakExcDisplay.Label.FormatedString = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion").FormattedValue;
            if (m_AmpVsTimeGraph.PeakExcDisplay.Visible)
                m_AmpVsTimeGraph.RefreshAnnotation = true;
        }

        /// <summary>
        /// Event handler when parameter associated with x scale are changed.
        /// </summary>
        /// <remarks>This code will be called by multiple parameters.</remarks>
        public void XScale_Changed(object sender, EventArgs e)
        {
            // Runs for the reference, width and reference-position parameters. Editing the
            // reference or width clears auto mode, and AdjustXScale is then queued on the UI
            // thread.
            IBooleanParameter xscaleauto = m_data.SafeGet<IBooleanParameter>("XScaleAutoCIRAmpVsTime");
            IDoubleParameter xscaleref = m_data.SafeGet<IDoubleParameter>("XScaleRefCIRAmpVsTime");
            IDoubleParameter xscalewidth = m_data.SafeGet<IDoubleParameter>("XScaleWidthCIRAmpVsTime");
            // Auto mode is cleared only when the sender's string form contains "s" and the sender
            // is the width or the reference parameter; a change to the reference position never
            // clears it.
            if (sender.ToString().Contains("s"))
            {
                if (sender.Equals(xscalewidth) || sender.Equals(xscaleref))
                {
                    if (xscaleauto.Value)
                    {
                        // The auto handler is detached while the flag is cleared, so clearing it
                        // does not queue ScaleX alongside the manual rescale.
                        xscaleauto.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                        xscaleauto.Value = false;
                        xscaleauto.AfterValueChanged += m_XAutoScale_ChangedHandler;
                    }
                }
            }
            //Updates the XScale on trace/graph
            ControlsHelper.SafeBeginInvoke(this, delegate() { AdjustXScale(); });
        }

        /// <summary>
        /// Event handler when parameter associated with x scale auto are changed.
        /// </summary>
        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            // Posted to the UI thread because the parameter event may be raised on another thread.
            ControlsHelper.SafeBeginInvoke(this, delegate() { ScaleX(); });
        }

        /// <summary>
        /// Event handler when parameter associated with y scale are changed.
        /// </summary>
        public void YScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter yscaleauto = m_data.SafeGet<IBooleanParameter>("YScaleAutoCIRAmpVsTime");//use Amp vs Time YScale
            IDoubleParameter yscalediv = m_data.SafeGet<IDoubleParameter>("YScaleDivCIRAmpVsTime");
            IDoubleParameter yscaleref = m_data.SafeGet<IDoubleParameter>("YScaleRefCIRAmpVsTime");
            // Any sender whose string form contains "dB" clears auto mode, whichever of the
            // reference, division or position it is. AdjustYScale then runs on the UI thread.
            if (sender.ToString().Contains("dB"))
            {
                if (yscaleauto.Value)
                {
                    // Detached while clearing, so YAutoScale_Changed is not also queued.
                    yscaleauto.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                    yscaleauto.Value = false;
                    yscaleauto.AfterValueChanged += m_YAutoScale_ChangedHandler;
                }
            }
            ControlsHelper.SafeBeginInvoke(this, delegate() { AdjustYScale(); });
        }

        /// <summary>
        /// Event handler when parameter associated with y scale auto are changed.
        /// </summary>
        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            // Posted to the UI thread, like the other scale handlers.
            ControlsHelper.SafeBeginInvoke(this, delegate() { ScaleY(); });
        }

        /// <summary>
        /// Function to auto scale the X axis
        /// </summary>
        private void ScaleX()
        {
            IBooleanParameter xscaleauto = m_data.SafeGet<IBooleanParameter>("XScaleAutoCIRAmpVsTime");

            // In auto mode the range comes from EqualizerLength. In manual mode the stored
            // reference and width are used.
            if (xscaleauto.Value)
            {
                int equalizerLength = m_data.SafeGet<IIntParameter>("EqualizerLength").Value;
                int cirLen = equalizerLength;
                //Get X displayed range and absolute Scale
                double XMin = -((cirLen - 1) / 2) / m_data.SafeGet<IFrequencyParameter>("Symbol Rate").Value;
                double XMax = ((cirLen - 1) / 2) / m_data.SafeGet<IFrequencyParameter>("Symbol Rate").Value;
                m_AmpVsTimeGraph.SetUpXRange(XMin, XMax);

                double xleftval = XMin;
                double xrightval = XMax;
                string leftvalunit = "s"; string rightvalunit = "s";
                // Each end is converted on its own, so the left and right labels can end up with
                // different units.
                GetValue_Unit(ref xleftval, ref leftvalunit);
                GetValue_Unit(ref xrightval, ref rightvalunit);

                m_AmpVsTimeGraph.XLeftText.Value = xleftval; m_AmpVsTimeGraph.XRightText.Value = xrightval;
                m_AmpVsTimeGraph.XLeftText.Unit = leftvalunit; m_AmpVsTimeGraph.XRightText.Unit = rightvalunit;

                //keep the Xscale ref, width parameters to range of Xleft and Xright positions
                IDoubleParameter xscaleref = m_data.SafeGet<IDoubleParameter>("XScaleRefCIRAmpVsTime");
                IDoubleParameter xscalewidth = m_data.SafeGet<IDoubleParameter>("XScaleWidthCIRAmpVsTime");
                IEnumParameter xscalerefpos = m_data.SafeGet<IEnumParameter>("XScaleRefPosCIRAmpVsTime");
                // The values 0, 5 and 10 are handled as left, center and right, as the inline
                // comments mark. Any other value leaves the reference unchanged and updates only
                // the width.
                int rOff = (int)xscalerefpos.Value;

                //disconnect the after value change handlers (temporarily switch off)
                xscaleref.AfterValueChanged -= m_XScale_ChangedHandler;
                xscalewidth.AfterValueChanged -= m_XScale_ChangedHandler;

                switch (rOff)
                {
                    case 0:
                        // Uses 2.0 so that the half-span keeps its fraction. For example, length
                        // 64 gives -31.5 symbol periods.
                        xscaleref.Value = (-(cirLen - 1) / 2.0) * (1 / m_data.SafeGet<IFrequencyParameter>("Symbol Rate").Value);//Left
                        break;
                    case 5:
                        xscaleref.Value = 0;													//Center
                        break;
                    case 10:
                        xscaleref.Value = ((cirLen - 1) / 2.0) * (1 / m_data.SafeGet<IFrequencyParameter>("Symbol Rate").Value);  //Right
                        break;
                    default:
                        break;
                }
                // The width is the full span of (cirLen - 1) symbol periods, for example 63
                // periods for length 64.
                xscalewidth.Value = ((cirLen - 1) * (1 / m_data.SafeGet<IFrequencyParameter>("Symbol Rate").Value));//left span

                //connect the after value change handlers again
                xscaleref.AfterValueChanged += m_XScale_ChangedHandler;
                xscalewidth.AfterValueChanged += m_XScale_ChangedHandler;

                //Update the control drawing
                m_AmpVsTimeGraph.Refresh(RefreshType.RT_DATA_STATE);
                m_AmpVsTimeGraph.Refresh(RefreshType.RT_SCREEN);
            }
            else
            {
                // Manual mode takes the range from the stored reference, width and position.
                AdjustXScale();
            }
        }
        /// <summary>
        /// Adjusts X axis
        /// </summary>
        private void AdjustXScale()
        {
            IDoubleParameter xscaleref = m_data.SafeGet<IDoubleParameter>("XScaleRefCIRAmpVsTime");
            IDoubleParameter xscalewidth = m_data.SafeGet<IDoubleParameter>("XScaleWidthCIRAmpVsTime");
            IEnumParameter xscalerefpos = m_data.SafeGet<IEnumParameter>("XScaleRefPosCIRAmpVsTime");

            double XMin, XMax;
            // The range is placed according to the reference position. For example, LEFT with
            // reference -5e-6 and width 1e-5 gives -5e-6 to 5e-6. Any other position falls back to
            // ±420.
            switch ((XRefPosition)xscalerefpos.Value)
            {
                case XRefPosition.LEFT:
                    XMin = xscaleref.Value;
                    XMax = xscaleref.Value + xscalewidth.Value;
                    break;
                case XRefPosition.CENTER:
                    XMin = xscaleref.Value - (xscalewidth.Value / 2);
                    XMax = xscaleref.Value + (xscalewidth.Value / 2);
                    break;
                case XRefPosition.RIGHT:
                    XMin = xscaleref.Value - xscalewidth.Value;
                    XMax = xscaleref.Value;
                    break;
                default:
                    XMin = -420;
                    XMax = 420;
                    break;
            }
            m_AmpVsTimeGraph.SetUpXRange(XMin, XMax);

            double xleftval = XMin; double xrightval = XMax;
            string leftvalunit = "s"; string rightvalunit = "s";
            // Converts each end to ns, us or ms for the axis labels; the graph range itself stays
            // in seconds.
            GetValue_Unit(ref xleftval, ref leftvalunit);
            GetValue_Unit(ref xrightval, ref rightvalunit);

            m_AmpVsTimeGraph.XLeftText.Value = xleftval; m_AmpVsTimeGraph.XRightText.Value = xrightval;
            m_AmpVsTimeGraph.XLeftText.Unit = leftvalunit; m_AmpVsTimeGraph.XRightText.Unit = rightvalunit;
            m_AmpVsTimeGraph.Refresh(RefreshType.RT_DATA_STATE);
            m_AmpVsTimeGraph.Refresh(RefreshType.RT_SCREEN);
        }

        /// <summary>
        /// Function to auto scale the Y axis
        /// </summary>
        private void ScaleY()
        {
            IBooleanParameter yscaleauto = m_data.SafeGet<IBooleanParameter>("YScaleAutoCIRAmpVsTime");

            // The Y axis is forced to linear on every scaling pass.
            m_AmpVsTimeGraph.CScale.YCoordinate = (Xsa.Presentation.DrawEngineBase.YCoordType)YCoordType.YCOORD_LINEAR;
            if (yscaleauto.Value)
            {
                IDoubleParameter yscaleref = m_data.SafeGet<IDoubleParameter>("YScaleRefCIRAmpVsTime");
                IDoubleParameter yscalediv = m_data.SafeGet<IDoubleParameter>("YScaleDivCIRAmpVsTime");
                IEnumParameter yscalerefpos = m_data.SafeGet<IEnumParameter>("YScaleRefPosCIRAmpVsTime");
                // With no trace, the method returns before scaling or refreshing, leaving the Y
                // axis unchanged.
                if (m_traceVec == null)  return;
                double ymax; double ymin;
                // rOff counts divisions from the top. The starting bounds are ref + div*rOff and
                // ref - div*(10 - rOff). For example, ref 0, div 10 and rOff 0 give 0 to -100.
                Double rOff = (int)yscalerefpos.Value;
                ymax = yscaleref.Value + (yscalediv.Value * rOff);
                ymin = yscaleref.Value - (yscalediv.Value * (TotalPeakNum - rOff));

                // GraphScale.CalcYMaxMin receives these bounds by reference together with the
                // trace, and the scale is then rebuilt from whatever it returns.
                GraphScale.CalcYMaxMin(m_traceVec, ref ymax, ref ymin, 0);
                // Detached so that the reference and division writes below do not enter
                // YScale_Changed and clear auto mode.
                yscaleref.AfterValueChanged -= m_YScale_ChangedHandler;
                yscalediv.AfterValueChanged -= m_YScale_ChangedHandler;
                // The divisions are spread over 10 steps. For example, ymax 0 and ymin -60 give
                // div 6; with rOff 0, ref becomes 0.
                yscalediv.Value = (ymax - ymin) / (10);
                yscaleref.Value = (ymax) - (yscalediv.Value * rOff);
                yscaleref.AfterValueChanged += m_YScale_ChangedHandler;
                yscalediv.AfterValueChanged += m_YScale_ChangedHandler;
                m_AmpVsTimeGraph.SetUpYRange(ymin, ymax);
                // The annotation is refreshed after the reference parameter has been rewritten, so
                // it shows the new value.
                UpdateYrefAnnot();

                m_AmpVsTimeGraph.Refresh(RefreshType.RT_DATA_STATE);
                m_AmpVsTimeGraph.Refresh(RefreshType.RT_SCREEN);
            }
            else
            {
                // Manual mode uses an open Y style, and the axis is rebuilt from the stored
                // reference, division and position.
                m_AmpVsTimeGraph.CScale.YStyle = (Xsa.Presentation.DrawEngineBase.YAxisType)YAxisType.SCALE_AS_OPEN;
                AdjustYScale();
            }

        }
        /// <summary>
        /// Adjust Y axis
        /// </summary>
        private void AdjustYScale()
        {
            IDoubleParameter yref = m_data.SafeGet<IDoubleParameter>("YScaleRefCIRAmpVsTime");
            IDoubleParameter ydiv = m_data.SafeGet<IDoubleParameter>("YScaleDivCIRAmpVsTime");
            IEnumParameter yrefpos = m_data.SafeGet<IEnumParameter>("YScaleRefPosCIRAmpVsTime");
            m_AmpVsTimeGraph.CScale.YCoordinate = (Xsa.Presentation.DrawEngineBase.YCoordType)YCoordType.YCOORD_LINEAR;
            // The reference-position value is cast to YRefPosition and handed to GraphScale along
            // with the reference and division.
            GraphScale.AdjustYScale(m_AmpVsTimeGraph, yref.Value, ydiv.Value, (YRefPosition)yrefpos.Value);
            UpdateYrefAnnot();
            m_AmpVsTimeGraph.Refresh(RefreshType.RT_DATA_STATE);
            m_AmpVsTimeGraph.Refresh(RefreshType.RT_SCREEN);
        }

        /// <summary>
        /// Update Y reference annotations
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter yref = m_data.SafeGet<IDoubleParameter>("YScaleRefCIRAmpVsTime");
            // The annotation value comes from the YScaleRef parameter, after the unit type is set.
            m_AmpVsTimeGraph.YRef.UnitType = YUnitType.Phase;
            m_AmpVsTimeGraph.YRef.Value = yref.Value;
        }
        /// <summary>
        /// This event handler is called when Dirty Marker is Changed
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The parameter is read inside the delegate, so the marker reflects the value at the
            // time the UI thread runs it, not at the time the event was raised.
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                IBooleanParameter dm = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_AmpVsTimeGraph.DirtyMarker.Visible = dm.Value;
                // Invalidate(false) repaints this control only, not its children.
                m_AmpVsTimeGraph.Invalidate(false);
            });
        }

        /// <summary>
        /// Called when the user chooses to turn the graticule off
        /// </summary>
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            // The graticule state is read when the delegate runs on the UI thread.
            ControlsHelper.SafeBeginInvoke(this, delegate() { m_AmpVsTimeGraph.GraticuleOn = m_GraticuleOn.Value; });
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="val"></param>
        /// <param name="u"></param>
        private void GetValue_Unit(ref double val, ref string u)
        {
            // Scales seconds into the largest fitting sub-unit. For example, -6.2e-6 becomes -6.2
            // us and 5e-7 becomes 500 ns. Magnitudes of 1 or more are left unchanged with the
            // caller's unit, and zero becomes 0 ns.
            if (Math.Abs(val) < 1E-6) { val *= 1E9; u = "ns"; }
            else if (Math.Abs(val) < 1E-3) { val *= 1E6; u = "us"; }
            else if (Math.Abs(val) < 1E0) { val *= 1E3; u = "ms"; }
        }

        #region UpdatePeakTable
        /// <summary>
        /// 
        /// </summary>
        private void UpdatePeakTableView()
        {
            //PeakTableEdit show Peak(X, Y) Table
            if (m_data.SafeGet<IBooleanParameter>("PeakExcursionOn").Value)
            {
                Double excursion = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion").Value;
                Double threshold;
                // With the threshold off, Double.MinValue is passed as the threshold.
                if (m_data.SafeGet<IBooleanParameter>("PeakThresholdOn").Value)
                    threshold = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value;
                else
                    threshold = Double.MinValue;

                // m_paramPeakSearch keeps the indexes of the found peaks, which GenPeakList reads
                // next.
                m_paramPeakSearch.BuildPeakList(m_traceVec, excursion, threshold);//gets the peaks

                // Takes up to TotalPeakNum of the found peaks in descending amplitude and converts
                // their indexes to time.
                GenPeakList(m_traceVec, ref m_peakListX, ref m_peakListY);//sort the peaks in time and amplitude
            }
            else
            {
                // Without excursion, the TotalPeakNum highest points are taken with their
                // neighbours masked, and those under the threshold are then cleared when the
                // threshold is on.
                SortPeakList(m_traceVec, ref m_peakListX, ref m_peakListY);
                if (m_data.SafeGet<IBooleanParameter>("PeakThresholdOn").Value)
                    PrunePeakList(ref m_peakListX, ref m_peakListY, m_data.SafeGet<IRelativeAmplitudeParameter>("PeakThreshold").Value);
            }

            // Peaks under the display line are cleared after any threshold pruning, so both limits
            // apply.
            if (m_data.SafeGet<IBooleanParameter>("DisplayLineState").Value)
            {
                PrunePeakList(ref m_peakListX, ref m_peakListY, m_data.SafeGet<IRelativeAmplitudeParameter>("DisplayLineValue").Value);
            }
            // Otherwise the list stays in descending amplitude order.
            if (m_peakSort.Value.Equals(PkSortType.AbsValue))
                SortListByAbsX(ref m_peakListX, ref m_peakListY);

            // update the PeakTableEdit
            int j = 0;
            // Copies the leading non-NaN entries into the annotation and stops at the first NaN
            // time, since pruned and unused slots hold NaN.
            for (int i = 0; i < m_peakListX.Size; i++)
            {
                if (!Double.IsNaN(m_peakListX[i].Value) == true)
                {
                    m_AmpVsTimeGraph.PeakAnnot.Peaks[i].X = m_peakListX[i].Value;
                    m_AmpVsTimeGraph.PeakAnnot.Peaks[i].Y = m_peakListY[i].Value;
                    j++;
                }
                else
                {
                    // At this point i equals the number of peaks copied, so the count excludes the
                    // NaN entry.
                    j = i;//break condition, j is the peak list index, in PeakTableEdit
                    break;
                }
            }
            m_AmpVsTimeGraph.PeakAnnot.NumPeaks = j;
            m_AmpVsTimeGraph.PeakAnnot.State = m_data.SafeGet<IBooleanParameter>("PeakTableOn").Value;
        }
        /// <summary>
        /// 
        /// </summary>
        public void GenPeakList(SpannedArray<float> srcTrace, ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList)
        {
            // The nan check on the trace is not repeated here because it is already done in
            // BuildPeakList.
            double xStep = 1;
            // The time origin is the centre sample, with a step of one sample. For example, a
            // length of 64 gives -31.5, so index 0 maps to -31.5 symbol periods.
            double xStart = -xStep * (srcTrace.Length - 1) / 2;

            //break the T-vec into 10 segments
            var peakIndexArray = new int[TotalPeakNum];
            double minValue = Double.MinValue;
            double maxValue = Double.MaxValue;

            // now get the peak outL into the array
            var peakCount = (m_paramPeakSearch.PeakLength > TotalPeakNum ? TotalPeakNum : m_paramPeakSearch.PeakLength);
            // Each pass picks the largest found peak that is strictly below the previous pick, so
            // the picks come out in descending amplitude and equal amplitudes are not picked
            // twice.
            for (var j = 0; j < peakCount; j++)
            {
                for (var i = 0; i < m_paramPeakSearch.PeakLength; i++)
                {
                    // The peak search stores indexes into srcTrace, not amplitudes.
                    int index = m_paramPeakSearch.Peaks[i];

                    if ((!float.IsNaN(srcTrace[index])) && srcTrace[index] > minValue && srcTrace[index] < maxValue)
                    {
                        YList[j].Value = (float)srcTrace[index];
                        peakIndexArray[j] = index;
                        minValue = YList[j].Value;
                    }
                }
                // The index is converted to seconds by dividing the centred sample offset by the
                // symbol rate.
                XList[j].Value = (xStart + (peakIndexArray[j] * xStep)) * (1 / m_data.SafeGet<IFrequencyParameter>("Symbol Rate").Value);

                // The next pass must find a value below this pick, and it restarts its running
                // maximum from the lowest double.
                maxValue = YList[j].Value;
                minValue = Double.MinValue;
            }

            //disable unavailable list value
            for (var i = peakCount; i < TotalPeakNum; i++)
            {
                // Unfilled slots are set to NaN, which is where UpdatePeakTableView stops copying.
                YList[i].Value = Double.NaN;
                XList[i].Value = Double.NaN;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public void SortPeakList(SpannedArray<float> srcTrace, ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList)
        {
            double xStep = 1;
            // One symbol period per sample. Despite its name, this value is the time step.
            double ySearchStep = 1 * (1 / m_data.SafeGet<IFrequencyParameter>("Symbol Rate").Value);
            // The origin is half the length before zero. For example, a length of 64 gives -32
            // symbol periods.
            double xStart = -ySearchStep * srcTrace.Length / 2;
            // nSample is one symbol expressed in samples, and it is the half-width of
            // the masked region around each peak.
            int nSample = (int)xStep;
            // The masking below works on a local copy so the shared trace buffer stays intact.
            SpannedArray<float> traceCopy = new SpannedArray<float>(srcTrace.Length);
            // The masking below writes NaN, so it runs on this copy rather than on the shared
            // m_traceVec.
            for (int i = 0; i < srcTrace.Length; i++)
                traceCopy[i] = srcTrace[i];
            srcTrace = traceCopy;
            var peakIndexArray = new int[TotalPeakNum];

            double lowerBound;//yValue cannot go lower
            double upperBound = Double.MaxValue;//yValue cannot go higher second iteration

            // Always fills exactly TotalPeakNum slots, each the largest non-NaN sample below the
            // previous pick.
            for (int j = 0; j < TotalPeakNum; j++)
            {
                // Each scan starts from sample 0 and checks from index 1. If no later sample
                // qualifies, the slot keeps sample 0's value and the index from the earlier
                // passes.
                YList[j].Value = srcTrace[0];

                // The first pass has no cap from earlier picks; later passes must stay strictly
                // below the previous pick.
                if (j == 0) //first iteration
                    lowerBound = Double.MaxValue; //yValue can be whatever in first it.
                else
                    lowerBound = YList[j - 1].Value; //or anything lower than last it.

                //find the max Y
                for (int i = 1; i < srcTrace.Length; i++)
                {

                    // NaN samples are skipped, so points masked near earlier peaks are never
                    // picked.
                    if ((!float.IsNaN(srcTrace[i])) && YList[j].Value < srcTrace[i] && srcTrace[i] < lowerBound && srcTrace[i] < upperBound)
                    {
                        YList[j].Value = srcTrace[i];
                        peakIndexArray[j] = i;
                    }
                }

                // The peak index becomes a time offset from xStart in symbol periods.
                XList[j].Value = xStart + (peakIndexArray[j] * ySearchStep);
                //mask the nSample range around the peak in the srcTrace

                for (int k = 1; k <= nSample; k++)
                {
                    // With nSample 1, only the two neighbours are masked; the peak itself is
                    // excluded on later passes by the strictly-lower rule.
                    int index = peakIndexArray[j];//the peak index

                    // The bounds checks keep masking inside the trace at either end.
                    if (index + k < srcTrace.Length)//upper boundary check
                        srcTrace[index + k] = float.NaN;

                    if (index - k >= 0)//lower boundary check
                        srcTrace[index - k] = float.NaN;
                }
            }
        }

        /// <summary>
        /// SortListByAbsX
        /// </summary>
        /// <param name="XList"></param>
        /// <param name="YList"></param>
        public void SortListByAbsX(ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList)
        {
            // re-arange the peaks according to the absolute value of X
            {
                double tempX;
                double tempY;
                // An exchange sort by ascending |time| that swaps X and Y together, so the pairs
                // stay aligned. Comparisons with NaN are false, so NaN entries never move.
                for (int i = 0; i < XList.Size - 1; i++)
                {
                    for (int j = i; j < XList.Size; j++)
                    {
                        if (Math.Abs(XList[i].Value) > Math.Abs(XList[j].Value))
                        {
                            tempX = XList[i].Value;
                            XList[i].Value = XList[j].Value;
                            XList[j].Value = tempX;
                            tempY = YList[i].Value;
                            YList[i].Value = YList[j].Value;
                            YList[j].Value = tempY;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public void PrunePeakList(ref ITimeFreqParameterArray XList, ref IRelativeAmplitudeParameterArray YList, double displayLine)
        {
            // Clears both lists for every peak below the line. For example, with a line at -30, a
            // peak at -35 becomes NaN. NaN amplitudes compare false and stay NaN.
            for (int i = 0; i < TotalPeakNum; i++)
            {
                if (YList[i].Value < displayLine)
                {
                    YList[i].Value = Double.NaN;
                    XList[i].Value = Double.NaN;
                }
            }
        }
        #endregion
    }
}
