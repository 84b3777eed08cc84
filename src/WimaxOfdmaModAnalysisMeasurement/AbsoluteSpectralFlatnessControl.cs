/*
 * Shows a WiMAX OFDMA absolute spectral flatness result as one graph with three traces: the
 * measured flatness and the upper and lower mask. The owner calls ControlActivate to subscribe to
 * the shared data dictionary's axis, auto-scale and DirtyMarker parameters, and ControlInActivate
 * to remove the same handlers. DrawResults copies the result vectors into the graph's traces, then
 * runs ScaleX and ScaleY. Parameter-change handlers defer their work through
 * ControlsHelper.SafeBeginInvoke. The scale routines detach their own handlers while writing
 * parameters back, so those writes do not re-trigger a rescale.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Processing;
using Agilent.SA.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Agilent.Common.MemoryManager;
using System.Resources;
using Syncfusion.Windows.Forms.Tools;
using Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement;
using Agilent.SA.Drawing;
using Agilent.SA.Graph.DrawEngine;


namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    using XRefPositionIQ = Agilent.SA.Types.XRefPositionIQ;
    using YRefPositionIQ = Agilent.SA.Types.YRefPosition;
    /// <summary>
    /// A ResultControl hosting one OfdmaSpectralFlatnessGraph. Trace 0 holds the measured flatness,
    /// and traces 1 and 2 hold the upper and lower mask; its scale settings live in the parent
    /// measurement's data dictionary.
    /// </summary>
    [DesignerCategory("")]
    public class AbsoluteSpectralFlatnessControl : ResultControl
    {
        private System.ComponentModel.IContainer components;

        #region Public Delegate
        public delegate void AdjustScale();
        public delegate void SpectralFlatnessUpdate();
        #endregion
        #region member functions

        #region private members
        /// <summary>
        /// Created in InitializeComponent, so the constructor can configure it only after that
        /// call.
        /// </summary>
        private OfdmaSpectralFlatnessGraph m_AbsSpecFlatnessGraph;
        private IMeasurement m_ParentMeas;
        private WimaxOfdmaModAnalysisViewContainer m_ParentDisplay;
        /// <summary>
        /// Dictionary from the parent measurement, cast to IDataContainer. Every read of results
        /// and scale settings in this control goes through it.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Starting size of m_traceVec. DrawTraces reallocates the buffer whenever the result
        /// length differs.
        /// </summary>
        const int mc_initialTraceLength = 1024;
        /// <summary>
        /// Point count of the last measured trace copied by DrawTraces. DrawResults uses it as
        /// trace 0's NumValidPoints.
        /// </summary>
        private int m_traceLength = 0; 
        private SpannedArray<float> m_traceVec;
        /// <summary>
        /// The two mask buffers stay null until DrawTraces first sees mask data, which is why their
        /// size checks also test for null.
        /// </summary>
        private SpannedArray<float> m_upperMaskVec;
        private SpannedArray<float> m_lowerMaskVec;

        /// <summary>
        /// Handlers are kept as fields so the same instances can be attached in ControlActivate and
        /// detached in ControlInActivate and the scale routines.
        /// </summary>
        private  EventHandler m_XScale_ChangedHandler;
        private  EventHandler m_YScale_ChangedHandler;
        private  EventHandler m_XAutoScale_ChangedHandler;
        private  EventHandler m_YAutoScale_ChangedHandler;
        private EventHandler m_dirtyMarkerHandler;

        #endregion

        /// <summary>
        /// Constructor of this class
        /// </summary>
        public AbsoluteSpectralFlatnessControl(IMeasurement parent, WimaxOfdmaModAnalysisViewContainer display)
            : base()
        {
            // Must run first: it creates m_AbsSpecFlatnessGraph, which the lines below configure.
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;
            m_traceLength = 0;
            m_traceVec = new SpannedArray<float>(mc_initialTraceLength);
            // Initial Y span of -5 to 5 (YMin -5 plus YRange 10), in effect until the first ScaleY
            // call.
            m_AbsSpecFlatnessGraph.YMin = -5;
            m_AbsSpecFlatnessGraph.YRange = 10;

            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

            // The Y reference uses a custom unit type, and the graticule hides the Y scale type
            // label.
            this.m_AbsSpecFlatnessGraph.YRef.UnitType = YUnitType.Custom;
            this.m_AbsSpecFlatnessGraph.Graticule.ShowYScaleType = false;

            this.DefaultGraph = m_AbsSpecFlatnessGraph;
        }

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

        /// <summary>
        /// Release all memory managed objects (Spanned array)
        /// </summary>
        public void ReleaseResources()
        {
            // Buffers are replaced with zero-length arrays rather than null. The next DrawTraces
            // then reallocates them to the result length, unless that length is also zero.
            m_traceVec = new SpannedArray<float>(0);
            m_upperMaskVec = new SpannedArray<float>(0);
            m_lowerMaskVec = new SpannedArray<float>(0);

            m_AbsSpecFlatnessGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Subscribes to parameter changes; pair each call with ControlInActivate so handlers do
        /// not pile up on the shared parameters.
        /// </summary>
        public void ControlActivate()
        {           
            //Hook up DirtyMarker event handler
            IBooleanParameter DirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // The handler is also run once immediately, so the dirty marker reflects the current
            // value and not only later changes.
            DirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            // Run DirtyMarker event handler to check the initial parameter value
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // The `as` casts give null if an entry is not of the expected parameter type, and the
            // subscription lines below would then throw.
            IDoubleParameter XRefValue = m_data["XRefValueAbsFlatness"] as IDoubleParameter;
            IDoubleParameter XScaleDiv = m_data["XScaleDivAbsFlatness"] as IDoubleParameter;
            IEnumParameter XRefPosition = m_data["XRefPositionAbsFlatness"] as IEnumParameter;
            IBooleanParameter XAutoScale = m_data["XAutoScalingAbsFlatness"] as IBooleanParameter;

            // The reference value, scale per division and reference position share one handler.
            // Only the auto-scale flag gets its own, because it rescales rather than just
            // adjusting the axis.
            XRefValue.AfterValueChanged += m_XScale_ChangedHandler;
            XScaleDiv.AfterValueChanged += m_XScale_ChangedHandler;
            XRefPosition.AfterValueChanged += m_XScale_ChangedHandler;
            XAutoScale.AfterValueChanged += m_XAutoScale_ChangedHandler;

            IDoubleParameter YRefValue = m_data["YRefValueAbsoluteFlatness"] as IDoubleParameter;
            IDoubleParameter YScaleDiv = m_data["YScaleDivAbsoluteFlatness"] as IDoubleParameter;
            IEnumParameter YRefPosition = m_data["YRefPositionAbsoluteFlatness"] as IEnumParameter;
            IBooleanParameter YAutoScale = m_data["YAutoScalingAbsoluteFlatness"] as IBooleanParameter;

            YRefValue.AfterValueChanged += m_YScale_ChangedHandler;
            YScaleDiv.AfterValueChanged += m_YScale_ChangedHandler;
            YRefPosition.AfterValueChanged += m_YScale_ChangedHandler;
            YAutoScale.AfterValueChanged += m_YAutoScale_ChangedHandler;

        }

        /// <summary>
        /// Detaches exactly the handlers ControlActivate attached, looked up by the same dictionary
        /// keys.
        /// </summary>
        public void ControlInActivate()
        {
            IBooleanParameter DirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            DirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;

            IDoubleParameter XRefValue = m_data["XRefValueAbsFlatness"] as IDoubleParameter;
            IDoubleParameter XScaleDiv = m_data["XScaleDivAbsFlatness"] as IDoubleParameter;
            IEnumParameter XRefPosition = m_data["XRefPositionAbsFlatness"] as IEnumParameter;
            IBooleanParameter XAutoScale = m_data["XAutoScalingAbsFlatness"] as IBooleanParameter;

            XRefValue.AfterValueChanged -= m_XScale_ChangedHandler;
            XScaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;
            XRefPosition.AfterValueChanged -= m_XScale_ChangedHandler;
            XAutoScale.AfterValueChanged -= m_XAutoScale_ChangedHandler;

            IDoubleParameter YRefValue = m_data["YRefValueAbsoluteFlatness"] as IDoubleParameter;
            IDoubleParameter YScaleDiv = m_data["YScaleDivAbsoluteFlatness"] as IDoubleParameter;
            IEnumParameter YRefPosition = m_data["YRefPositionAbsoluteFlatness"] as IEnumParameter;
            IBooleanParameter YAutoScale = m_data["YAutoScalingAbsoluteFlatness"] as IBooleanParameter;

            YRefValue.AfterValueChanged -= m_YScale_ChangedHandler;
            YScaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;
            YRefPosition.AfterValueChanged -= m_YScale_ChangedHandler;
            YAutoScale.AfterValueChanged -= m_YAutoScale_ChangedHandler;
        }

        /// <summary>
        /// Deferred through ControlsHelper.SafeBeginInvoke with this control, so the graph is
        /// touched from the invoke path rather than inside the parameter's change notification.
        /// </summary>
        private void XScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                AdjustXScale();
            });
        }

        /// <summary>
        /// Auto-scale toggles go to ScaleX. That method decides between computing a new range and
        /// applying the user's manual settings.
        /// </summary>
        private void XAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                ScaleX();
            });
        }

        private void YScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                AdjustYScale();
            });
        }

        private void YAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                ScaleY();
            });
        }

        /// <summary>
        /// Copies up to three result vectors into trace buffers and hands them to the graph. Any
        /// vector missing from the dictionary (null) leaves its trace untouched.
        /// </summary>
        private void DrawTraces() 
        {         
            SAListParameter<float> AbsoluteFlatnessVec = m_data.SafeGet<SAListParameter<float>>("ResAbsSpecFlatnessVec");
            SAListParameter<float> AbsoluteFlatnessUpperMaskVec = m_data.SafeGet<SAListParameter<float>>("ResAbsSpecFlatnesUpperMaskVec");
            SAListParameter<float> AbsoluteFlatnessLowerMaskVec = m_data.SafeGet<SAListParameter<float>>("ResAbsSpecFlatnessLowerMaskVec");

            if (AbsoluteFlatnessVec != null)
            {
                // Length of the measured vector sets m_traceLength. DrawResults then uses it as
                // trace 0's valid point count.
                m_traceLength = (int)AbsoluteFlatnessVec.Value.Length;
            
                //Updatetrace
                if (m_traceVec.Length != m_traceLength)
                {
                    m_traceVec = new SpannedArray<float>(m_traceLength);
                }
                for (int i = 0; i < m_traceLength; i++)
                {
                    // Each element goes through Convert.ToSingle into the float buffer the graph
                    // consumes.
                    m_traceVec[i] = Convert.ToSingle(AbsoluteFlatnessVec.Value[i]);
                }

                //Update x axis
                int xOriginIndex = -m_traceLength / 2;
                m_AbsSpecFlatnessGraph.Traces[0].Update(xOriginIndex, 1.0, m_traceVec, m_traceVec.Length, m_traceLength);
            }


            if (AbsoluteFlatnessUpperMaskVec != null)
            {
                int traceLength = (int)AbsoluteFlatnessUpperMaskVec.Value.Length;
                // Same copy-and-centre steps as the measured trace, but into the upper mask buffer
                // for trace 1. The length is kept locally, so it need not equal m_traceLength.
                if (m_upperMaskVec == null || m_upperMaskVec.Length != traceLength)
                {
                    m_upperMaskVec = new SpannedArray<float>(traceLength);
                }
                for (int i = 0; i < traceLength; i++)
                {
                    m_upperMaskVec[i] = Convert.ToSingle(AbsoluteFlatnessUpperMaskVec.Value[i]);
                }

                int xOriginIndex = -traceLength / 2;
                m_AbsSpecFlatnessGraph.Traces[1].Update(xOriginIndex, 1.0, m_upperMaskVec, traceLength, traceLength);
            }

            if (AbsoluteFlatnessLowerMaskVec != null)
            {
                // Lower mask goes to trace 2 with its own length and its own centred origin.
                int traceLength = (int)AbsoluteFlatnessLowerMaskVec.Value.Length;
                if (m_lowerMaskVec == null || m_lowerMaskVec.Length != traceLength)
                {
                    m_lowerMaskVec = new SpannedArray<float>(traceLength);
                }
                for (int i = 0; i < traceLength; i++)
                {
                    m_lowerMaskVec[i] = Convert.ToSingle(AbsoluteFlatnessLowerMaskVec.Value[i]);
                }

                int xOriginIndex = -traceLength / 2;
                m_AbsSpecFlatnessGraph.Traces[2].Update(xOriginIndex, 1.0, m_lowerMaskVec, traceLength, traceLength);
            }
        }

        public OfdmaSpectralFlatnessGraph AbsFlatnessGraph
        {
            get
            {
                return m_AbsSpecFlatnessGraph;
            }
        }
        #region user controlled XScale adjustment
        /// <summary>
        /// Adjust the X axis only to match users configuration without changing graph Xrange.
        /// </summary>
        private void AdjustXScale()
        {

            IDoubleParameter XRefValue = m_data["XRefValueAbsFlatness"] as IDoubleParameter;
            IDoubleParameter XScaleDiv = m_data["XScaleDivAbsFlatness"] as IDoubleParameter;
            IEnumParameter XRefPosition = m_data["XRefPositionAbsFlatness"] as IEnumParameter;
            IBooleanParameter XAutoScale = m_data["XAutoScalingAbsFlatness"] as IBooleanParameter;
            // Applies the user's reference value, division size and reference position to the X
            // axis. The enum value is cast to the IQ reference position type GraphScale expects.
            GraphScale.AdjustXScale(m_AbsSpecFlatnessGraph, XRefValue.Value, XScaleDiv.Value, (XRefPositionIQ)XRefPosition.Value);

           
            // Any manual X change turns auto-scaling off. The handler is detached around the write
            // so clearing the flag does not queue ScaleX.
            if (XAutoScale.Value)
            {
                XAutoScale.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                XAutoScale.Value = false;
                XAutoScale.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }
  
        }

        /// <summary>
        /// Adjust the Y axis only to match users configuration without changing graph Yrange.
        /// </summary>
        private void AdjustYScale()
        {
            IDoubleParameter YRefValue = m_data["YRefValueAbsoluteFlatness"] as IDoubleParameter;
            IDoubleParameter YScaleDiv = m_data["YScaleDivAbsoluteFlatness"] as IDoubleParameter;
            IEnumParameter YRefPosition = m_data["YRefPositionAbsoluteFlatness"] as IEnumParameter;
            IBooleanParameter YAutoScale = m_data["YAutoScalingAbsoluteFlatness"] as IBooleanParameter;
            // Y counterpart of AdjustXScale, with the same cast of the stored enum to the
            // reference position type.
            GraphScale.AdjustYScale(m_AbsSpecFlatnessGraph, YRefValue.Value, YScaleDiv.Value, (YRefPositionIQ)YRefPosition.Value);

            // Keeps the graph's YRef annotation equal to the stored reference value after a manual
            // Y change.
            UpdateYrefAnnot();
            if (YAutoScale.Value)
            {
                YAutoScale.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                YAutoScale.Value = false;
                YAutoScale.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
        }
        #endregion

        #region scale graph Xrange or Yrange, then adjust the axis.
        /// <summary>
        ///  Scale the X range of the graph, then adjust the axis to match users configuration.
        /// </summary>
        private void ScaleX()
        {
            IBooleanParameter XAutoScale = m_data["XAutoScalingAbsFlatness"] as IBooleanParameter;
            // With auto-scale off this only reapplies the user's X settings. With it on, the range
            // comes from the subcarrier count, not from the trace data.
            if (XAutoScale.Value)
            {
                IIntParameter numSubs = m_data.SafeGet<IIntParameter>("ResBebopZoneNumSubcarriers");                
                // For 1024 subcarriers leftX = -512 and rightX = 1024 - 512 - 1 = 511. For 7,
                // leftX = -3 and rightX = 3, so the range spans exactly the subcarrier count.
                int leftX = -numSubs.Value / 2;
                int rightX = (int)(numSubs.Value + leftX)-1;
                m_AbsSpecFlatnessGraph.SetUpXRange(leftX, rightX);
                m_AbsSpecFlatnessGraph.XLeftText.Value = leftX;
                m_AbsSpecFlatnessGraph.XRightText.Value = rightX;

                IDoubleParameter XRefValue = m_data["XRefValueAbsFlatness"] as IDoubleParameter;
                IDoubleParameter XScaleDiv = m_data["XScaleDivAbsFlatness"] as IDoubleParameter;
                IEnumParameter XRefPosition = m_data["XRefPositionAbsFlatness"] as IEnumParameter;
                // Reference position enum read as an integer: the number of divisions from the
                // left edge used below.
                int refPosition = (int)XRefPosition.Value;

                // Both handlers are detached before writing, or each write would queue
                // AdjustXScale, which clears the auto-scale flag that is on here.
                XRefValue.AfterValueChanged -= m_XScale_ChangedHandler;
                XScaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;

                // Ten divisions across the range. For -512..511, XScaleDiv = 1023 / 10 = 102.3 and
                // XRefValue = -512 + 102.3 × refPosition.
                XScaleDiv.Value = ((double)rightX - (double)leftX) / 10;
                XRefValue.Value = (double)leftX + XScaleDiv.Value * refPosition;

                XRefValue.AfterValueChanged += m_XScale_ChangedHandler;
                XScaleDiv.AfterValueChanged += m_XScale_ChangedHandler;
            }
            else
            {
                AdjustXScale();
            }
        }

        /// <summary>
        /// Scale the Y range of the graph, then adjust the axis to match users configuration.
        /// </summary>
        private void ScaleY()
        {
            IBooleanParameter YAutoScale = m_data["YAutoScalingAbsoluteFlatness"] as IBooleanParameter;

            // Auto Y mode turns both mask traces off before switching the graph to automatic Y.
            // The auto range read back after the refresh is then taken while only the measured
            // trace is shown.
            if (YAutoScale.Value)
            {
                
                m_AbsSpecFlatnessGraph.Traces[1].On = false;
                m_AbsSpecFlatnessGraph.Traces[2].On = false;               
                m_AbsSpecFlatnessGraph.CScale.YStyle = YAxisType.Auto;

                // The refresh must come before reading CScale.YMax and YMin, which hold the
                // automatically chosen limits used below.
                m_AbsSpecFlatnessGraph.Refresh(RefreshType.All);
                //! adjust range for the current waveform
                double rightY = m_AbsSpecFlatnessGraph.CScale.YMax;
                double leftY = m_AbsSpecFlatnessGraph.CScale.YMin;
                m_AbsSpecFlatnessGraph.SetUpYRange(leftY, rightY);

                IDoubleParameter YRefValue = m_data["YRefValueAbsoluteFlatness"] as IDoubleParameter;
                IDoubleParameter YScaleDiv = m_data["YScaleDivAbsoluteFlatness"] as IDoubleParameter;
                IEnumParameter YRefPosition = m_data["YRefPositionAbsoluteFlatness"] as IEnumParameter;
                // Here the reference position counts divisions down from the top, unlike ScaleX,
                // which counts from the left.
                int refPosition = (int)YRefPosition.Value;

                // Handlers detached for the same reason as in ScaleX: writing these values would
                // otherwise queue AdjustYScale and turn auto-scaling off.
                YRefValue.AfterValueChanged -= m_YScale_ChangedHandler;
                YScaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;

                // Ten divisions over the auto range. For YMin -5 and YMax 5, YScaleDiv = 1 and
                // YRefValue = 5 - 1 × refPosition.
                YScaleDiv.Value = (rightY - leftY) / 10;
                YRefValue.Value = rightY - YScaleDiv.Value * refPosition;

                YRefValue.AfterValueChanged += m_YScale_ChangedHandler;
                YScaleDiv.AfterValueChanged += m_YScale_ChangedHandler;

                
                UpdateYrefAnnot();

                // Masks are switched back on and the graph refreshed, so they are drawn against
                // the range computed without them.
                m_AbsSpecFlatnessGraph.Traces[1].On = true;
                m_AbsSpecFlatnessGraph.Traces[2].On = true;
                m_AbsSpecFlatnessGraph.Refresh(RefreshType.All);
            }
            else
            {
                // Manual mode returns the graph to manual Y, refreshes it, then applies the stored
                // reference and division through AdjustYScale.
                m_AbsSpecFlatnessGraph.CScale.YStyle = YAxisType.Manual;
                m_AbsSpecFlatnessGraph.Refresh(RefreshType.All);
                AdjustYScale();
            }
        }
        #endregion

        #region Dirty Marker Method

        /// <summary>
        /// Control the dirty marker visiblility
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // Reads the flag inside the deferred call, so the marker shows the parameter's value
            // when the call runs rather than when it was queued.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                IBooleanParameter DirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_AbsSpecFlatnessGraph.DirtyMarker.Visible = DirtyMarker.Value;
                // Invalidate(false) repaints the graph without invalidating child controls.
                m_AbsSpecFlatnessGraph.Invalidate(false);
            });
        }
        #endregion

        #region Update Yref annot
        /// <summary>
        /// Copies the stored Y reference value onto the graph's YRef annotation. It is called after
        /// manual and automatic Y changes.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter YRefValue = m_data["YRefValueAbsoluteFlatness"] as IDoubleParameter;
            m_AbsSpecFlatnessGraph.YRef.Value = YRefValue.Value;
        }
        #endregion

        #region Draw Method
        /// <summary>
        /// Draw the result - results data already prepared.
        /// </summary>
        public void DrawResults()
        {            
            // One point per symbol on both axes, so each result element maps to one subcarrier
            // index on the X axis.
            m_AbsSpecFlatnessGraph.CData.PointsPerSymbol = 1;
            m_AbsSpecFlatnessGraph.CData.XPointsPerSymbol = 1;
            // Order matters: the traces must hold the new data before ScaleY refreshes and reads
            // the auto range, and ScaleX runs first so the X range is set when Y is computed.
            DrawTraces();
            // Limits trace 0 to the points copied in DrawTraces.
            m_AbsSpecFlatnessGraph.Traces[0].NumValidPoints = m_traceLength;
            m_AbsSpecFlatnessGraph.Traces[0].On = true;
            m_AbsSpecFlatnessGraph.Traces[1].On = true;
            m_AbsSpecFlatnessGraph.Traces[2].On = true;
            ScaleX();
            ScaleY();

            // Final full refresh after both axes have been rescaled.
            m_AbsSpecFlatnessGraph.Refresh(RefreshType.All);
        }

        #endregion

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_AbsSpecFlatnessGraph = new Agilent.SA.Graph.OfdmaSpectralFlatnessGraph();

            this.SuspendLayout();

            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(824, 336);
            // 
            // m_AbsSpecFlatnessGraph
            //
            this.m_AbsSpecFlatnessGraph.AllowDrop = true;
            this.m_AbsSpecFlatnessGraph.AnnIsLinesTopAuto = true;
            this.m_AbsSpecFlatnessGraph.AnnotationOn = true;
            this.m_AbsSpecFlatnessGraph.AnnXColor = System.Drawing.Color.White;
            this.m_AbsSpecFlatnessGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Integer;
            this.m_AbsSpecFlatnessGraph.AnnXTitle = "";
            this.m_AbsSpecFlatnessGraph.AnnXVisible = false;
            this.m_AbsSpecFlatnessGraph.AnnXYIsForeColor = true;
            this.m_AbsSpecFlatnessGraph.AnnYColor = System.Drawing.Color.White;
            this.m_AbsSpecFlatnessGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Integer;
            this.m_AbsSpecFlatnessGraph.AnnYTitle = "";
            this.m_AbsSpecFlatnessGraph.AnnYVisible = false;
            this.m_AbsSpecFlatnessGraph.BackColor = System.Drawing.Color.Black;
            this.m_AbsSpecFlatnessGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.FocusVisual;
            this.m_AbsSpecFlatnessGraph.DataAsStrings = new string[] {
            ""};
            this.m_AbsSpecFlatnessGraph.DataCount = 6;
            this.m_AbsSpecFlatnessGraph.DataXUnit = "";
            this.m_AbsSpecFlatnessGraph.DataYUnit = "";
            this.m_AbsSpecFlatnessGraph.DebugMask = 0;
            this.m_AbsSpecFlatnessGraph.DebugName = "";
            this.m_AbsSpecFlatnessGraph.DirtyMarkerFont = null;
            this.m_AbsSpecFlatnessGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_AbsSpecFlatnessGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_AbsSpecFlatnessGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Thick;
            this.m_AbsSpecFlatnessGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_AbsSpecFlatnessGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Lines;
            this.m_AbsSpecFlatnessGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Both;
            this.m_AbsSpecFlatnessGraph.DrawLineWidth = 0F;
            this.m_AbsSpecFlatnessGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Dot;
            this.m_AbsSpecFlatnessGraph.DrawShapeSize = 180;
            this.m_AbsSpecFlatnessGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Dot;
            this.m_AbsSpecFlatnessGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_AbsSpecFlatnessGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Square;
            this.m_AbsSpecFlatnessGraph.DrawSymPilotSize = 15F;
            this.m_AbsSpecFlatnessGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Square;
            this.m_AbsSpecFlatnessGraph.DrawSymStateSize = 15F;
            this.m_AbsSpecFlatnessGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Symbol;
            this.m_AbsSpecFlatnessGraph.GraticuleOn = true;
            this.m_AbsSpecFlatnessGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_AbsSpecFlatnessGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_AbsSpecFlatnessGraph.GridBorderLineWidth = 2F;
            this.m_AbsSpecFlatnessGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Raised;
            this.m_AbsSpecFlatnessGraph.GridColor = System.Drawing.Color.Gray;
            this.m_AbsSpecFlatnessGraph.GridLineWidth = 1F;
            this.m_AbsSpecFlatnessGraph.GridText = new string[] {
            ""};
            this.m_AbsSpecFlatnessGraph.GridVisible = true;
            this.m_AbsSpecFlatnessGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Log;
            this.m_AbsSpecFlatnessGraph.GridXMaxDecades = 10;
            this.m_AbsSpecFlatnessGraph.GridXTicks = ((short)(10));
            this.m_AbsSpecFlatnessGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Log;
            this.m_AbsSpecFlatnessGraph.GridYTicks = ((short)(10));
            this.m_AbsSpecFlatnessGraph.IsChanged = false;
            this.m_AbsSpecFlatnessGraph.IsCustomerMarker = false;
            this.m_AbsSpecFlatnessGraph.IsKeyTranslateEnable = false;
            this.m_AbsSpecFlatnessGraph.IsRefreshOnChanged = true;
            this.m_AbsSpecFlatnessGraph.Location = new System.Drawing.Point(0, 0);
            this.m_AbsSpecFlatnessGraph.MkrColor = System.Drawing.Color.Red;
            this.m_AbsSpecFlatnessGraph.MkrIsOnDataPoint = true;
            this.m_AbsSpecFlatnessGraph.MkrsCount = 0;
            this.m_AbsSpecFlatnessGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Line;
            this.m_AbsSpecFlatnessGraph.MkrsIsAnnotVisible = true;
            this.m_AbsSpecFlatnessGraph.MkrsIsCustom = true;
            this.m_AbsSpecFlatnessGraph.MkrsIsKeyEnable = true;
            this.m_AbsSpecFlatnessGraph.MkrsIsMouseEnable = true;
            this.m_AbsSpecFlatnessGraph.MkrsLineWidth = 0F;
            this.m_AbsSpecFlatnessGraph.MkrVisible = false;
            this.m_AbsSpecFlatnessGraph.Name = "m_AbsSpecFlatnessGraph";
            this.m_AbsSpecFlatnessGraph.NumHDisplayLines = 2;
            this.m_AbsSpecFlatnessGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_AbsSpecFlatnessGraph.SclXDataMax = 10000000;
            this.m_AbsSpecFlatnessGraph.SclXDataMin = 1000000;
            this.m_AbsSpecFlatnessGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Manual;
            this.m_AbsSpecFlatnessGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Logarithmic;
            this.m_AbsSpecFlatnessGraph.SclYMax = 0;
            this.m_AbsSpecFlatnessGraph.SclYMin = -120;
            this.m_AbsSpecFlatnessGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Manual;
            this.m_AbsSpecFlatnessGraph.SelectedMarker = 1;
            this.m_AbsSpecFlatnessGraph.SelectedTrace = 1;
            this.m_AbsSpecFlatnessGraph.Size = new System.Drawing.Size(824, 336);
            this.m_AbsSpecFlatnessGraph.TabIndex = 1;
            this.m_AbsSpecFlatnessGraph.Text = "ofdmaSpectralFlatnessGraph1";
            this.m_AbsSpecFlatnessGraph.TitleFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_AbsSpecFlatnessGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_AbsSpecFlatnessGraph.YCenter = null;
            this.m_AbsSpecFlatnessGraph.Title = "Absolute Flatness";

            // 
            // AbsoluteSpectralFlatnessControl
            // 
            this.Controls.Add(this.m_AbsSpecFlatnessGraph);
            this.Name = "AbsoluteSpectralFlatnessControl";
            this.Size = new System.Drawing.Size(824, 336);
            this.Controls.SetChildIndex(this.m_AbsSpecFlatnessGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
