/*
 * Shows a differential flatness trace and its upper and lower mask traces on one graph, reading
 * the result vectors and scale settings from the parent measurement's data dictionary.
 * ControlActivate subscribes handlers to the DirtyMarker flag and to the X and Y reference value,
 * scale per division, reference position and auto-scaling parameters, and ControlInactivate
 * removes the same subscriptions, so the two calls must come in pairs. The handlers queue their
 * work on the UI thread through SafeBeginInvoke before rescaling. DrawResults copies the three
 * vectors into traces 0, 1 and 2, runs X and Y scaling, then does a full refresh. When
 * auto-scaling writes computed scale values back to the parameters, or a manual edit turns
 * auto-scaling off, the affected handlers are detached during the write, so neither path sets off
 * the other.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Timers;

using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.AppSupport;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Plot;
using Agilent.SA.Plot.DrawEngine;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Shared.Parameters;
using Keysight.SA.Utils;
using Agilent.SA.Utils;
using Agilent.SA.Graph.VSA;
using Agilent.Common.MemoryManager;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    using XRefPositionIQ = Agilent.SA.Types.XRefPositionIQ;
    using YRefPosition = Agilent.SA.Types.YRefPosition;
    using YUnitType = Agilent.SA.Types.YUnitType;
    [DesignerCategory("")]
    public class DifferencialSpectralFlatnessControl : ResultControl
    {

        #region Private Variables

        /// <summary>
        /// Holds three traces, filled by DrawTraces: index 0 is the flatness result, 1 the upper
        /// mask and 2 the lower mask.
        /// </summary>
        OfdmaSpectralFlatnessGraph m_DiffSpecFlatnessGraph;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Only sizes the first flatness buffer, which is created in the constructor. DrawTraces
        /// reallocates the buffer whenever the result length differs.
        /// </summary>
        const int mc_initialTraceLength = 1024;

        IMeasurement m_ParentMeas;
        WimaxOfdmaModAnalysisViewContainer m_ParentDisplay;
        IDataDictionary m_data;
        /// <summary>
        /// Point count of the last flatness vector copied by DrawTraces. DrawResults uses it as the
        /// valid-point count of trace 0, and it keeps its old value if no flatness result exists.
        /// </summary>
        int m_traceLength;
        SpannedArray<float> m_traceVec;
        /// <summary>
        /// The mask buffers stay null until the first DrawTraces call, which is why DrawTraces
        /// checks them for null but not the flatness buffer.
        /// </summary>
        SpannedArray<float> m_upperMaskVec;
        SpannedArray<float> m_lowerMaskVec;

        /// <summary>
        /// Kept as fields so the same delegate instances can be added in ControlActivate, removed
        /// in ControlInactivate, and briefly detached while the scaling code writes parameters.
        /// </summary>
        EventHandler m_XScale_ChangedHandler;
        EventHandler m_YScale_ChangedHandler;
        EventHandler m_XAutoScale_ChangedHandler;
        EventHandler m_YAutoScale_ChangedHandler;

        EventHandler m_dirtyMarkerHandler;

        public delegate void AdjustScale();
        public delegate void SpectralFlatnessUpdate();
        #endregion // private Variables

        public DifferencialSpectralFlatnessControl(IMeasurement parent, WimaxOfdmaModAnalysisViewContainer display)
        {
            // Must run first because it creates m_DiffSpecFlatnessGraph, which the lines below
            // configure.
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = m_ParentMeas.DataDictionary;
            m_traceLength = 0;

            m_traceVec = new SpannedArray<float>(mc_initialTraceLength);

            // Sets a starting Y window of -0.25 to +0.25, which stays until a scale pass applies
            // the stored parameters.
            m_DiffSpecFlatnessGraph.YMin = -0.25;
            m_DiffSpecFlatnessGraph.YRange = 0.5;

            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);

            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

            m_DiffSpecFlatnessGraph.YRef.UnitType = YUnitType.MagAmb;
            m_DiffSpecFlatnessGraph.Graticule.ShowYScaleType = false;

            // Registers the graph as the base control's default graph.
            DefaultGraph = m_DiffSpecFlatnessGraph;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Replaces the buffers with empty arrays, not null. DrawTraces can still read their
        /// Length, and its next pass reallocates them to the result length.
        /// </summary>
        public void ReleaseResources()
        {
            m_traceVec = new SpannedArray<float>(0);

            m_upperMaskVec = new SpannedArray<float>(0);

            m_lowerMaskVec = new SpannedArray<float>(0);

            m_DiffSpecFlatnessGraph.Traces.ReleaseResources();
        }

        #region User Event Handling

        public void ControlActivate()
        {
            // The handler is subscribed and then called once by hand, so marker visibility matches
            // the current value at once rather than at the next change.
            IBooleanParameter dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarkerParam.AfterValueChanged += m_dirtyMarkerHandler;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // The 'as' casts give null if a key is missing or holds another parameter type, and
            // the += below would then throw. These entries must exist before activation.
            IDoubleParameter xrefValue = m_data["XRefValueDiffFlatness"] as IDoubleParameter;
            IDoubleParameter xscaleDiv = m_data["XScaleDivDiffFlatness"] as IDoubleParameter;
            IEnumParameter xrefPosition = m_data["XRefPositionDiffFlatness"] as IEnumParameter;
            IBooleanParameter XautoScaling = m_data["XAutoScalingDiffFlatness"] as IBooleanParameter;

            // Reference value, scale per division and reference position share one handler that
            // reapplies manual X scaling. The auto-scaling flag has its own handler that chooses
            // between auto and manual scaling.
            xrefValue.AfterValueChanged += m_XScale_ChangedHandler;
            xscaleDiv.AfterValueChanged += m_XScale_ChangedHandler;
            xrefPosition.AfterValueChanged += m_XScale_ChangedHandler;
            XautoScaling.AfterValueChanged += m_XAutoScale_ChangedHandler;

            IDoubleParameter yrefValue = m_data["YRefValueDifferentialFlatness"] as IDoubleParameter;
            IDoubleParameter yscaleDiv = m_data["YScaleDivDifferentialFlatness"] as IDoubleParameter;
            IEnumParameter yrefPosition = m_data["YRefPositionDifferentialFlatness"] as IEnumParameter;
            IBooleanParameter YautoScaling = m_data["YAutoScalingDifferentialFlatness"] as IBooleanParameter;

            yrefValue.AfterValueChanged += m_YScale_ChangedHandler;
            yscaleDiv.AfterValueChanged += m_YScale_ChangedHandler;
            yrefPosition.AfterValueChanged += m_YScale_ChangedHandler;
            YautoScaling.AfterValueChanged += m_YAutoScale_ChangedHandler;
        }

        /// <summary>
        /// Must mirror ControlActivate handler for handler. Any subscription left in place keeps
        /// scheduling redraws on this control after it is inactive.
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarkerParam.AfterValueChanged -= m_dirtyMarkerHandler;

            IDoubleParameter xrefValue = m_data["XRefValueDiffFlatness"] as IDoubleParameter;
            IDoubleParameter xscaleDiv = m_data["XScaleDivDiffFlatness"] as IDoubleParameter;
            IEnumParameter xrefPosition = m_data["XRefPositionDiffFlatness"] as IEnumParameter;
            IBooleanParameter XautoScaling = m_data["XAutoScalingDiffFlatness"] as IBooleanParameter;

            xrefValue.AfterValueChanged -= m_XScale_ChangedHandler;
            xscaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;
            xrefPosition.AfterValueChanged -= m_XScale_ChangedHandler;
            XautoScaling.AfterValueChanged -= m_XAutoScale_ChangedHandler;

            IDoubleParameter yrefValue = m_data["YRefValueDifferentialFlatness"] as IDoubleParameter;
            IDoubleParameter yscaleDiv = m_data["YScaleDivDifferentialFlatness"] as IDoubleParameter;
            IEnumParameter yrefPosition = m_data["YRefPositionDifferentialFlatness"] as IEnumParameter;
            IBooleanParameter YautoScaling = m_data["YAutoScalingDifferentialFlatness"] as IBooleanParameter;

            yrefValue.AfterValueChanged -= m_YScale_ChangedHandler;
            yscaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;
            yrefPosition.AfterValueChanged -= m_YScale_ChangedHandler;
            YautoScaling.AfterValueChanged -= m_YAutoScale_ChangedHandler;
        }
        #endregion // user event handling

        #region Handlers

        /// <summary>
        /// The parameter event may arrive off the UI thread, so the work is queued with
        /// SafeBeginInvoke. The flag is read again inside the lambda, so the value at run time is
        /// used. Invalidate(false) repaints the graph without invalidating its child controls.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                IBooleanParameter dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_DiffSpecFlatnessGraph.DirtyMarker.Visible = dirtyMarkerParam.Value;
                m_DiffSpecFlatnessGraph.Invalidate(false);
            });
        }

        /// <summary>
        /// A manual X scale edit reapplies the stored values and also clears X auto-scaling (see
        /// AdjustXScale).
        /// </summary>
        public void XScale_Changed(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                AdjustXScale();
            });
        }

        /// <summary>
        /// ScaleX reads the new flag value. True fits the axis to the zone's subcarriers, and false
        /// falls back to the stored manual values.
        /// </summary>
        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                ScaleX();
            });
        }

        public void YScale_Changed(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                AdjustYScale();
            });
        }

        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                ScaleY();
            });
        }
        #endregion // Handlers

        #region Graph Trace Functions

        /// <summary>
        /// Copies each result vector that exists into its own buffer and trace. A missing parameter
        /// leaves that trace with its previous data.
        /// </summary>
        private void DrawTraces()
        {
            SAListParameter<float> flatnessParam = m_data.SafeGet<SAListParameter<float>>("ResDiffSpecFlatnessVec");
            SAListParameter<float> upperMaskParam = m_data.SafeGet<SAListParameter<float>>("ResDiffSpecFlatnessUpperMaskVec");
            SAListParameter<float> lowerMaskParam = m_data.SafeGet<SAListParameter<float>>("ResDiffSpecFlatnessLowerMaskVec");

            if (flatnessParam != null)
            {
                m_traceLength = flatnessParam.Value.Length;

                // A buffer is reused when the length is unchanged, so it is only reallocated when
                // the result size changes.
                if (m_traceVec.Length != m_traceLength)
                {
                    m_traceVec = new SpannedArray<float>(m_traceLength);
                }

                for (int i = 0; i < m_traceLength; i++)
                {
                    m_traceVec[i] = Convert.ToSingle(flatnessParam.Value[i]);
                }

                // Integer division truncates toward zero. For 1024 points the start is -511, so x
                // runs from -511 to 512. For 5 points it is -2 + 1 = -1, so x runs from -1 to 3.
                int startIndex = (-m_traceLength / 2) + 1;
                m_DiffSpecFlatnessGraph.Traces[0].Update(startIndex, 1, m_traceVec, m_traceVec.Length, m_traceLength);
            }

            if (upperMaskParam != null)
            {
                int length = upperMaskParam.Value.Length;
                // The null test covers the first call, before any mask buffer exists.
                if (m_upperMaskVec == null || m_upperMaskVec.Length != length)
                {
                    m_upperMaskVec = new SpannedArray<float>(length);
                }

                for (int i = 0; i < length; i++)
                {
                    m_upperMaskVec[i] = Convert.ToSingle(upperMaskParam.Value[i]);
                }

                // Centres the mask on zero: 1024 points start at -512 and run to 511, and 5 points
                // run from -2 to 2.
                int startX = -length / 2;
                m_DiffSpecFlatnessGraph.Traces[1].Update(startX, 1, m_upperMaskVec, length, length);
            }
            if (lowerMaskParam != null)
            {
                int length = lowerMaskParam.Value.Length;

                if (m_lowerMaskVec == null || m_lowerMaskVec.Length != length)
                {
                    m_lowerMaskVec = new SpannedArray<float>(length);
                }

                for (int i = 0; i < length; i++)
                {
                    m_lowerMaskVec[i] = Convert.ToSingle(lowerMaskParam.Value[i]);
                }

                int startX = -length / 2;
                m_DiffSpecFlatnessGraph.Traces[2].Update(startX, 1, m_lowerMaskVec, length, length);
            }

        }
        #endregion // graph trace functions

        //Graph scale functions

        #region Graph Scale Functions

        private void AdjustXScale()
        {
            IDoubleParameter xrefValue = m_data["XRefValueDiffFlatness"] as IDoubleParameter;
            IDoubleParameter xscaleDiv = m_data["XScaleDivDiffFlatness"] as IDoubleParameter;
            IEnumParameter xrefPosition = m_data["XRefPositionDiffFlatness"] as IEnumParameter;
            IBooleanParameter XautoScaling = m_data["XAutoScalingDiffFlatness"] as IBooleanParameter;

            // Applies the stored reference value, scale per division and reference position as a
            // manual X scale. If auto-scaling was on, it is then cleared with its handler
            // detached, so ScaleX does not run and override the manual values just applied.
            GraphScale.AdjustXScale(m_DiffSpecFlatnessGraph, xrefValue.Value, xscaleDiv.Value, (XRefPositionIQ)xrefPosition.Value);

            if (XautoScaling.Value)
            {
                XautoScaling.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                XautoScaling.Value = false;
                XautoScaling.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }
        }

        private void AdjustYScale()
        {
            IDoubleParameter yrefValue = m_data["YRefValueDifferentialFlatness"] as IDoubleParameter;
            IDoubleParameter yscaleDiv = m_data["YScaleDivDifferentialFlatness"] as IDoubleParameter;
            IEnumParameter yrefPosition = m_data["YRefPositionDifferentialFlatness"] as IEnumParameter;
            IBooleanParameter YautoScaling = m_data["YAutoScalingDifferentialFlatness"] as IBooleanParameter;

            GraphScale.AdjustYScale(m_DiffSpecFlatnessGraph, yrefValue.Value, yscaleDiv.Value, (YRefPosition)yrefPosition.Value);
            // Keeps the graph's Y reference annotation equal to the stored reference value.
            UpdateYrefAnnot();

            if (YautoScaling.Value)
            {
                YautoScaling.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                YautoScaling.Value = false;
                YautoScaling.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
        }

        /// <summary>
        /// With auto-scaling on, the X axis spans the zone's subcarriers, centred on zero.
        /// </summary>
        private void ScaleX()
        {
            IBooleanParameter autoScale = m_data["XAutoScalingDiffFlatness"] as IBooleanParameter;

            if (autoScale.Value)
            {
                IIntParameter zoneNumSubcarriers = m_data.SafeGet<IIntParameter>("ResBebopZoneNumSubcarriers");

                // For 1024 subcarriers, start = -512 and end = 1024 - 512 - 1 = 511. For 5, start
                // = -2 and end = 2.
                int startSubCarrier = -zoneNumSubcarriers.Value / 2;
                int endSubCarrier = zoneNumSubcarriers.Value + startSubCarrier - 1;

                m_DiffSpecFlatnessGraph.SetUpXRange(startSubCarrier, endSubCarrier);
                m_DiffSpecFlatnessGraph.XLeftText.Value = startSubCarrier;
                m_DiffSpecFlatnessGraph.XRightText.Value = endSubCarrier;

                IDoubleParameter xrefValue = m_data["XRefValueDiffFlatness"] as IDoubleParameter;
                IDoubleParameter xscaleDiv = m_data["XScaleDivDiffFlatness"] as IDoubleParameter;
                IEnumParameter xrefPosition = m_data["XRefPositionDiffFlatness"] as IEnumParameter;
                int refPos = (int)xrefPosition.Value;

                // Detached so the writes below do not set off AdjustXScale, which would apply
                // these values as a manual scale and switch auto-scaling off.
                xrefValue.AfterValueChanged -= m_XScale_ChangedHandler;
                xscaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;

                // Splits the span into ten divisions and places the reference refPos divisions
                // from the left edge. For 1024 subcarriers the span is 1023 and one division is
                // 102.3. A refPos of 0 puts the reference at -512.
                xscaleDiv.Value = ((endSubCarrier - startSubCarrier) / 10.0);
                xrefValue.Value = (startSubCarrier + xscaleDiv.Value * refPos);

                xrefValue.AfterValueChanged += m_XScale_ChangedHandler;
                xscaleDiv.AfterValueChanged += m_XScale_ChangedHandler;
            }
            else
            {
                AdjustXScale();
            }
        }

        /// <summary>
        /// With auto-scaling on, the graph scales itself to the data on screen, and the resulting
        /// range is written back to the Y parameters.
        /// </summary>
        private void ScaleY()
        {
            IBooleanParameter autoScale = m_data["YAutoScalingDifferentialFlatness"] as IBooleanParameter;

            if (autoScale.Value)
            {
                // Hides the mask traces during the on-screen autoscale so they are left out of the
                // computed range. They are turned back on afterwards.
                m_DiffSpecFlatnessGraph.Traces[1].On = false;
                m_DiffSpecFlatnessGraph.Traces[2].On = false;
                m_DiffSpecFlatnessGraph.CScale.YStyle = YAxisType.AutoScaleOnScreen;
                // The complete refresh comes before YMax and YMin are read, so the values read are
                // the ones after the autoscale pass.
                m_DiffSpecFlatnessGraph.Refresh(RefreshType.Complete);

                double yMax = m_DiffSpecFlatnessGraph.CScale.YMax;
                double yMin = m_DiffSpecFlatnessGraph.CScale.YMin;

                m_DiffSpecFlatnessGraph.SetUpYRange(yMin, yMax);

                IDoubleParameter yrefValue = m_data["YRefValueDifferentialFlatness"] as IDoubleParameter;
                IDoubleParameter yscaleDiv = m_data["YScaleDivDifferentialFlatness"] as IDoubleParameter;
                IEnumParameter yrefPosition = m_data["YRefPositionDifferentialFlatness"] as IEnumParameter;
                int refPos = (int)yrefPosition.Value;

                yrefValue.AfterValueChanged -= m_YScale_ChangedHandler;
                yscaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;

                // Ten divisions, with the reference measured down from the top. For yMax 0.3 and
                // yMin -0.2, one division is 0.05 and refPos 2 gives a reference of 0.2.
                yscaleDiv.Value = (yMax - yMin) / 10.0;
                yrefValue.Value = (yMax - yscaleDiv.Value * refPos);

                yrefValue.AfterValueChanged += m_YScale_ChangedHandler;
                yscaleDiv.AfterValueChanged += m_YScale_ChangedHandler;

                UpdateYrefAnnot();

                m_DiffSpecFlatnessGraph.Traces[1].On = true;
                m_DiffSpecFlatnessGraph.Traces[2].On = true;
                m_DiffSpecFlatnessGraph.Refresh(RefreshType.Complete);

            }
            else
            {
                // Switches the axis style back to AppWnd before applying the stored manual values.
                // Without this the graph would keep autoscaling on screen.
                m_DiffSpecFlatnessGraph.CScale.YStyle = YAxisType.AppWnd;
                m_DiffSpecFlatnessGraph.Refresh(RefreshType.Complete);
                AdjustYScale();
            }
        }
        /// <summary>
        /// Copies the stored Y reference value onto the graph's Y reference annotation.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter yrefValue = m_data["YRefValueDifferentialFlatness"] as IDoubleParameter;
            m_DiffSpecFlatnessGraph.YRef.Value = yrefValue.Value;
        }
        #endregion // Graph Scale functions

        /// <summary>
        /// Order matters here. DrawTraces updates m_traceLength before it is used as the
        /// valid-point count, and scaling runs after the data is loaded, so auto-scaling fits the
        /// new trace.
        /// </summary>
        public void DrawResults()
        {
            m_DiffSpecFlatnessGraph.CData.PointsPerSymbol = 1;
            m_DiffSpecFlatnessGraph.CData.XPointsPerSymbol = 1;

            DrawTraces();

            m_DiffSpecFlatnessGraph.Traces[0].NumValidPoints = m_traceLength;
            m_DiffSpecFlatnessGraph.Traces[0].On = true;
            m_DiffSpecFlatnessGraph.Traces[1].On = true;
            m_DiffSpecFlatnessGraph.Traces[2].On = true;
            ScaleX();
            ScaleY();

            m_DiffSpecFlatnessGraph.Refresh(RefreshType.Complete);
        }

        /// <summary>
        /// Exposes the graph instance held by this control.
        /// </summary>
        public OfdmaSpectralFlatnessGraph DiffFlatnessGraph
        {
            get { return m_DiffSpecFlatnessGraph; }
        }

        /// <summary>
        /// Creates and configures the graph, so the constructor must call it before it touches
        /// m_DiffSpecFlatnessGraph.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_DiffSpecFlatnessGraph = new Agilent.SA.Graph.OfdmaSpectralFlatnessGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(784, 328);
            // 
            // m_DiffSpecFlatnessGraph
            // 
            this.m_DiffSpecFlatnessGraph.AllowDrop = true;
            this.m_DiffSpecFlatnessGraph.AnnIsLinesTopAuto = true;
            this.m_DiffSpecFlatnessGraph.AnnotationOn = true;
            this.m_DiffSpecFlatnessGraph.AnnXColor = System.Drawing.Color.White;
            this.m_DiffSpecFlatnessGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_DiffSpecFlatnessGraph.AnnXTitle = "";
            this.m_DiffSpecFlatnessGraph.AnnXVisible = false;
            this.m_DiffSpecFlatnessGraph.AnnXYIsForeColor = true;
            this.m_DiffSpecFlatnessGraph.AnnYColor = System.Drawing.Color.White;
            this.m_DiffSpecFlatnessGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_DiffSpecFlatnessGraph.AnnYTitle = "";
            this.m_DiffSpecFlatnessGraph.AnnYVisible = false;
            this.m_DiffSpecFlatnessGraph.BackColor = System.Drawing.Color.Black;
            this.m_DiffSpecFlatnessGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Blank;
            this.m_DiffSpecFlatnessGraph.DataAsStrings = new string[] {
        ""};
            this.m_DiffSpecFlatnessGraph.DataCount = 6;
            this.m_DiffSpecFlatnessGraph.DataXUnit = "";
            this.m_DiffSpecFlatnessGraph.DataYUnit = "";
            this.m_DiffSpecFlatnessGraph.DebugMask = 0;
            this.m_DiffSpecFlatnessGraph.DebugName = "";
            this.m_DiffSpecFlatnessGraph.DirtyMarkerFont = null;
            this.m_DiffSpecFlatnessGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_DiffSpecFlatnessGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_DiffSpecFlatnessGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.BarLine;
            this.m_DiffSpecFlatnessGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_DiffSpecFlatnessGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Normal;
            this.m_DiffSpecFlatnessGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Both;
            this.m_DiffSpecFlatnessGraph.DrawLineWidth = 0F;
            this.m_DiffSpecFlatnessGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Dot;
            this.m_DiffSpecFlatnessGraph.DrawShapeSize = 180;
            this.m_DiffSpecFlatnessGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Dot;
            this.m_DiffSpecFlatnessGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_DiffSpecFlatnessGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.State_1;
            this.m_DiffSpecFlatnessGraph.DrawSymPilotSize = 15F;
            this.m_DiffSpecFlatnessGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.State_1;
            this.m_DiffSpecFlatnessGraph.DrawSymStateSize = 15F;
            this.m_DiffSpecFlatnessGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.State;
            this.m_DiffSpecFlatnessGraph.GraticuleOn = true;
            this.m_DiffSpecFlatnessGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_DiffSpecFlatnessGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_DiffSpecFlatnessGraph.GridBorderLineWidth = 2F;
            this.m_DiffSpecFlatnessGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Blank;
            this.m_DiffSpecFlatnessGraph.GridColor = System.Drawing.Color.Gray;
            this.m_DiffSpecFlatnessGraph.GridLineWidth = 1F;
            this.m_DiffSpecFlatnessGraph.GridText = new string[] {
        ""};
            this.m_DiffSpecFlatnessGraph.GridVisible = true;
            this.m_DiffSpecFlatnessGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Line;
            this.m_DiffSpecFlatnessGraph.GridXMaxDecades = 10D;
            this.m_DiffSpecFlatnessGraph.GridXTicks = ((short)(10));
            this.m_DiffSpecFlatnessGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Line;
            this.m_DiffSpecFlatnessGraph.GridYTicks = ((short)(10));
            this.m_DiffSpecFlatnessGraph.IsChanged = false;
            this.m_DiffSpecFlatnessGraph.IsCustomerMarker = false;
            this.m_DiffSpecFlatnessGraph.IsKeyTranslateEnable = false;
            this.m_DiffSpecFlatnessGraph.IsRefreshOnChanged = true;
            this.m_DiffSpecFlatnessGraph.Location = new System.Drawing.Point(0, 0);
            this.m_DiffSpecFlatnessGraph.MkrColor = System.Drawing.Color.Red;
            this.m_DiffSpecFlatnessGraph.MkrIsOnDataPoint = true;
            this.m_DiffSpecFlatnessGraph.MkrsCount = 0;
            this.m_DiffSpecFlatnessGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Nabla;
            this.m_DiffSpecFlatnessGraph.MkrsIsAnnotVisible = true;
            this.m_DiffSpecFlatnessGraph.MkrsIsCustom = true;
            this.m_DiffSpecFlatnessGraph.MkrsIsKeyEnable = true;
            this.m_DiffSpecFlatnessGraph.MkrsIsMouseEnable = true;
            this.m_DiffSpecFlatnessGraph.MkrsLineWidth = 0F;
            this.m_DiffSpecFlatnessGraph.MkrVisible = false;
            this.m_DiffSpecFlatnessGraph.Name = "m_DiffSpecFlatnessGraph";
            this.m_DiffSpecFlatnessGraph.NumHDisplayLines = 2;
            this.m_DiffSpecFlatnessGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LINEAR;
            this.m_DiffSpecFlatnessGraph.SclXDataMax = 10000000D;
            this.m_DiffSpecFlatnessGraph.SclXDataMin = 1000000D;
            this.m_DiffSpecFlatnessGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.AutoScaleOnLoad;
            this.m_DiffSpecFlatnessGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LINEAR;
            this.m_DiffSpecFlatnessGraph.SclYMax = 0D;
            this.m_DiffSpecFlatnessGraph.SclYMin = -120D;
            this.m_DiffSpecFlatnessGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.AutoScaleOnLoad;
            this.m_DiffSpecFlatnessGraph.SelectedMarker = 1;
            this.m_DiffSpecFlatnessGraph.SelectedTrace = 1;
            this.m_DiffSpecFlatnessGraph.Size = new System.Drawing.Size(784, 328);
            this.m_DiffSpecFlatnessGraph.TabIndex = 1;
            this.m_DiffSpecFlatnessGraph.Text = "DifferencialSpectralFlatnessGraph";
            this.m_DiffSpecFlatnessGraph.Title = "Differential Flatness";
            this.m_DiffSpecFlatnessGraph.TitleFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_DiffSpecFlatnessGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_DiffSpecFlatnessGraph.YCenter = null;
            // 
            // DifferencialSpectralFlatnessControl
            // 
            this.Controls.Add(this.m_DiffSpecFlatnessGraph);
            this.Name = "DifferencialSpectralFlatnessControl";
            this.Size = new System.Drawing.Size(784, 328);
            this.Controls.SetChildIndex(this.m_DiffSpecFlatnessGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
    }
}
