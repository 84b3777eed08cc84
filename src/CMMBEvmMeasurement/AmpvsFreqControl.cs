/*
 * A results control that plots one amplitude value per subcarrier from the measurement's data
 * dictionary and keeps the graph's X and Y scaling in step with the dictionary's scale parameters.
 * The constructor overrides several designer settings on the graph and subscribes to the graticule
 * flag. ControlActivate and ControlInactivate add and remove the dirty-marker and scale-parameter
 * handlers. DrawResults loads the trace and mode, pushes the points, shows or hides the trace and
 * then calls ScaleX and ScaleY. Scale-change handlers queue their redraws through SafeBeginInvoke.
 * Auto-scaling writes the computed scale back into the parameters with the matching handlers
 * detached so those writes do not re-enter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Keysight.Ccl.Api.UI;

using Keysight.SA.Data;

using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;
using static Agilent.SA.Utils.ControlsHelper;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
    [DesignerCategory("")]
    public partial class AmpvsFreqControl : ResultControl
    {
        /// <summary>
        /// The parent must also implement IDataContainer; the direct cast in the constructor throws
        /// InvalidCastException otherwise.
        /// </summary>
        private Application.IMeasurement m_ParentMeas;
        private IDataDictionary m_data;        // measurement data dictionary
        private CMMBEvmViewContainer m_ParentDisplay;
        /// <summary>
        /// Stays null until DrawResults finds "AmpvsCarrier". ReleaseResources and
        /// ControlInactivate set it back to null, and ScaleY's auto path does nothing while it is
        /// null.
        /// </summary>
        private SAListParameter<float> m_AmpTrace;
        /// <summary>
        /// Set in DrawResults to 3077 when Mode is 4096 and to 629 otherwise. Both are odd, so the
        /// centred subcarrier axis is symmetric about zero.
        /// </summary>
        private int m_traceLength;
        public delegate void AdjustScale();
        /// <summary>
        /// Kept in fields so every subscribe and unsubscribe below uses the same delegate
        /// instances.
        /// </summary>
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_XAutoScale_ChangedHandler;
        private EventHandler m_YAutoScale_ChangedHandler;

        /// <summary>
        /// Is 1 while the scale-parameter handlers are attached and 0 otherwise, so a repeated
        /// ControlActivate does not attach them twice.
        /// </summary>
        private int m_eventCount = 0;
        private EventHandler m_dirtyMarkerHandler;
        /// <summary>
        /// Per-trace draw settings handed to CDraw in DrawResults; index 0 draws crosses at line
        /// width 1, index 1 draws diamonds at width 1.5.
        /// </summary>
        private Graph.DrawEngine.GraphDrawType[] m_GraphDrawType = new Graph.DrawEngine.GraphDrawType[] { Graph.DrawEngine.GraphDrawType.Both, Graph.DrawEngine.GraphDrawType.Both };
        private Graph.DrawEngine.SymbolDrawType[] m_SymbolDrawType = new Graph.DrawEngine.SymbolDrawType[] { Graph.DrawEngine.SymbolDrawType.Cross, Graph.DrawEngine.SymbolDrawType.Diamond };
        private float[] m_LineWidth = new float[] { 1f, 1.5f };

        // graticule flag parameter
        protected IBooleanParameter m_GraticuleOn;

        public AmpvsFreqControl(Application.IMeasurement parent, CMMBEvmViewContainer display)
        {
            // The values set after InitializeComponent replace designer values, for example
            // NumOfTraces goes from 18 to 1.
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;

            // get data dictionary from the parent
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

            m_AmpVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
            m_AmpVsCarrierGraph.XAxisTitle.Font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_AmpVsCarrierGraph.XAxisTitle.Width = 120;
            m_AmpVsCarrierGraph.YMin = 0;
            m_AmpVsCarrierGraph.YRange = 5;
            m_AmpVsCarrierGraph.NumOfTraces = 1;
            m_AmpVsCarrierGraph.YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
            m_AmpVsCarrierGraph.Title = "Amptd";
            // Formats each Y-division side annotation with two decimal places.
            for (int i = 0; i < m_AmpVsCarrierGraph.Graticule.YDivision; i++)
            {
                m_AmpVsCarrierGraph.Graticule.YSideAnnotation[i].FormatType = "F2";
            }
            m_XScale_ChangedHandler = XScale_Changed;
            m_YScale_ChangedHandler = YScale_Changed;
            m_XAutoScale_ChangedHandler = XAutoScale_Changed;
            m_YAutoScale_ChangedHandler = YAutoScale_Changed;
            m_dirtyMarkerHandler = dirtyMarker_ValueChanged;

            // Needs m_data and m_ParentDisplay, so it must stay after their assignment.
            InitializeParameters();

            // The MER label, value and unit fields are repurposed; DrawResults fills them with the
            // peak-to-peak amplitude text.
            m_AmpVsCarrierGraph.MerLabel.Location = new Point(361, 20);
            m_AmpVsCarrierGraph.MerValue.Location = new Point(403, 18);
            m_AmpVsCarrierGraph.MerUnit.Location = new Point(456, 22);
            m_AmpVsCarrierGraph.MerLabel.Visible = true;
            m_AmpVsCarrierGraph.MerValue.Visible = true;
            m_AmpVsCarrierGraph.MerUnit.Visible = true;

            DefaultGraph = m_AmpVsCarrierGraph;
        }

        private void InitializeParameters()
        {
            // add event handler for non-dynamic parameters
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            // Registered through the display's EventConnectionManager rather than directly, and
            // ControlInactivate does not remove it.
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, OnGraticuleUpdated);
        }


        // release resources held - display, etc.
        public void ReleaseResources()
        {
            m_AmpTrace = null;
            // Also frees the graph's trace resources; DrawResults must reload the trace before
            // anything is drawn again.
            m_AmpVsCarrierGraph.Traces.ReleaseResources();
        }

        //  activate display - add event handlers, etc.
        public void ControlActivate()
        {
            // Attaches the handler and then calls it once, so the marker's visibility matches the
            // current flag immediately instead of waiting for its next change.
            IBooleanParameter dirt = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirt.AfterValueChanged += m_dirtyMarkerHandler;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // Only the first activation attaches the X and Y scale handlers; each of the eight
            // handlers goes on one parameter.
            if (m_eventCount == 0)
            {
                m_eventCount++;
                var XRefValueAmpVsSubcarr = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                var XScaleDivAmpVsSubcarr = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                var XRefPositionAmpVsSubcarr = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                var XAutoScalingAmpVsSubcarr = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");
                XRefValueAmpVsSubcarr.AfterValueChanged += m_XScale_ChangedHandler;
                XScaleDivAmpVsSubcarr.AfterValueChanged += m_XScale_ChangedHandler;
                XRefPositionAmpVsSubcarr.AfterValueChanged += m_XScale_ChangedHandler;
                XAutoScalingAmpVsSubcarr.AfterValueChanged += m_XAutoScale_ChangedHandler;

                var YRefValueLogAMPVsSubcarr = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                var YScaleDivLogAMPVsSubcarr = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                var YRefPositionLogAMPVsSubcarr = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
                var YAutoScalingLogAMPVsSubcarr = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");

                YRefValueLogAMPVsSubcarr.AfterValueChanged += m_YScale_ChangedHandler;
                YScaleDivLogAMPVsSubcarr.AfterValueChanged += m_YScale_ChangedHandler;
                YRefPositionLogAMPVsSubcarr.AfterValueChanged += m_YScale_ChangedHandler;
                YAutoScalingLogAMPVsSubcarr.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
        }

        // inactivate display - remove event handlers, etc.
        public void ControlInactivate()
        {
            IBooleanParameter dirt = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // The dirty-marker handler is removed on every call, outside the m_eventCount guard.
            dirt.AfterValueChanged -= m_dirtyMarkerHandler;

            m_AmpTrace = null;
            // Detaches the same eight scale handlers only if activation attached them, then resets
            // the count to 0.
            if (m_eventCount != 0)
            {
                m_eventCount--;
                var XRefValueAmpVsSubcarr = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                var XScaleDivAmpVsSubcarr = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                var XRefPositionAmpVsSubcarr = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                var XAutoScalingAmpVsSubcarr = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");
                XRefValueAmpVsSubcarr.AfterValueChanged -= m_XScale_ChangedHandler;
                XScaleDivAmpVsSubcarr.AfterValueChanged -= m_XScale_ChangedHandler;
                XRefPositionAmpVsSubcarr.AfterValueChanged -= m_XScale_ChangedHandler;
                XAutoScalingAmpVsSubcarr.AfterValueChanged -= m_XAutoScale_ChangedHandler;

                var YRefValueLogAMPVsSubcarr = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                var YScaleDivLogAMPVsSubcarr = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                var YRefPositionLogAMPVsSubcarr = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
                var YAutoScalingLogAMPVsSubcarr = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");

                YRefValueLogAMPVsSubcarr.AfterValueChanged -= m_YScale_ChangedHandler;
                YScaleDivLogAMPVsSubcarr.AfterValueChanged -= m_YScale_ChangedHandler;
                YRefPositionLogAMPVsSubcarr.AfterValueChanged -= m_YScale_ChangedHandler;
                YAutoScalingLogAMPVsSubcarr.AfterValueChanged -= m_YAutoScale_ChangedHandler;
            }
        }

        // draw results
        public void DrawResults()
        {

            // When the key is absent, m_AmpTrace keeps whatever it held before, which may be null.
            if (m_data.Contains("AmpvsCarrier"))
            {
                m_AmpTrace = m_data.SafeGet<SAListParameter<float>>("AmpvsCarrier");
            }

            int Mode = (int)m_data.SafeGet<IEnumParameter>("Mode").Value;
            if (Mode == 4096) m_traceLength = 3077;
            else m_traceLength = 629;

            // Must run after m_traceLength is set, because the point count and x start come from
            // it.
            OnTraceUpdated();

            m_AmpVsCarrierGraph.MerLabel.Text = "Pk-Pk: ";
            // Shows the peak-to-peak amplitude value with two decimals next to the " dB" unit.
            m_AmpVsCarrierGraph.MerValue.Text = m_data.SafeGet<IDoubleParameter>("PkToPkAmptdVsFreq").Value.ToString("F2");
            m_AmpVsCarrierGraph.MerUnit.Text = " dB";

            // Graph-wide draw settings are reapplied on every draw. CScale.IsAvgCalc, AvgColor and
            // AvgLineWidth switch on and style the average line, and one point per symbol is used
            // on both axes.
            m_AmpVsCarrierGraph.CData[0].SegCount = m_traceLength;
            m_AmpVsCarrierGraph.CDraw.SetGraphType(m_GraphDrawType);
            m_AmpVsCarrierGraph.CDraw.ShapeSize = 30;
            m_AmpVsCarrierGraph.CDraw.SetSymTypes(m_SymbolDrawType);
            m_AmpVsCarrierGraph.CDraw.LineWidth = m_LineWidth;
            m_AmpVsCarrierGraph.CScale.IsAvgCalc = true;
            m_AmpVsCarrierGraph.CDraw.AvgColor = m_AmpVsCarrierGraph.Themes.NormalAnnotColor;
            m_AmpVsCarrierGraph.CDraw.AvgLineWidth = 1.5f;
            m_AmpVsCarrierGraph.CData.PointsPerSymbol = 1;
            m_AmpVsCarrierGraph.CData.XPointsPerSymbol = 1;

            if (m_AmpTrace != null)
            {
                // The valid-point count is only set once a trace has been found.
                m_AmpVsCarrierGraph.Traces[0].NumValidPoints = m_traceLength;
            }

            IBooleanParameter bInvalidLCH = m_data.SafeGet<IBooleanParameter>("InvalidLCH");
            IEnumParameter eMeasType = m_data.SafeGet<IEnumParameter>("EVM Meas Type");
            IBooleanParameter bIsFrameSync = m_data.SafeGet<IBooleanParameter>("IsFrameSync");
            // && binds tighter than ||, so the trace is hidden when InvalidLCH is true, or when
            // the type is DL and frame sync is false. For example, InvalidLCH false, type DL and
            // IsFrameSync false hides it, while the same case with IsFrameSync true shows it.
            if (bInvalidLCH.Value || eMeasType.Value.Equals(enumEVMMeasType.DL) && !bIsFrameSync.Value)
            {
                m_AmpVsCarrierGraph.Traces[0].On = false;
            } 
            else
            {
                m_AmpVsCarrierGraph.Traces[0].On = true;
            }

            // Scaling runs after the trace update so that ScaleY's auto path sees the freshly
            // loaded m_AmpTrace.
            ScaleX();
            ScaleY();
        }

        private void OnTraceUpdated()
        {
            // x of the first point. For 629 points n = -314, so x runs from -314 to 314 in steps
            // of 1. For 3077 it runs from -1538 to 1538.
            int n = -(m_traceLength - 1) / 2;
            // Skips the update when there is no trace or it holds fewer values than the mode
            // needs, leaving the previous plot in place.
            if ((m_AmpTrace != null) && m_AmpTrace.Value.Length >= m_traceLength)
            {
                m_AmpVsCarrierGraph.Traces[0].Update((double)n, 1, m_AmpTrace.Value, m_traceLength, m_traceLength);
            }
        }

        // scaling changed events
        public void XScale_Changed(object sender, EventArgs e)
        {
            // A manual X scale edit, recognised by the sender's string form containing "subcarr",
            // turns auto-scaling off. The auto handler is detached during that write so it does
            // not run ScaleX and overwrite the user's value.
            IBooleanParameter XAutoScalingAmpVsSubcarr = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");
            if (sender.ToString().Contains("subcarr") && XAutoScalingAmpVsSubcarr.Value)
            {
                XAutoScalingAmpVsSubcarr.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                XAutoScalingAmpVsSubcarr.Value = false;
                XAutoScalingAmpVsSubcarr.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }
            // The redraw is queued through SafeBeginInvoke rather than run inline in the parameter
            // event.
            SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                AdjustXScale();
            }));
        }

        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            // Toggling X auto-scale re-evaluates the whole X scale: ScaleX computes the range when
            // auto is on and applies the stored parameters when it is off.
            SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                ScaleX();
            }));
        }

        public void YScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter YAutoScalingLogAMPVsSubcarr = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");
            // Same pattern as XScale_Changed, but the sender's string form is checked for "dB".
            if (sender.ToString().Contains("dB") && YAutoScalingLogAMPVsSubcarr.Value)
            {
                YAutoScalingLogAMPVsSubcarr.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                YAutoScalingLogAMPVsSubcarr.Value = false;
                YAutoScalingLogAMPVsSubcarr.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
            SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                AdjustYScale();
            }));
        }

        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            // Toggling Y auto-scale reruns ScaleY.
            SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                ScaleY();
            }));
        }

        private void ScaleX()
        {
            IBooleanParameter XAutoScalingAmpVsSubcarr = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");
            // Auto range comes only from the mode. For 629 points, xOffset = -314 and xEnd = 314,
            // so the scale per division is 628 / 10 = 62.8 and the reference value is -314 + 62.8
            // × position.
            if (XAutoScalingAmpVsSubcarr.Value)
            {
                int traceLength;
                int Mode = (int)m_data.SafeGet<IEnumParameter>("Mode").Value;
                if (Mode == 4096) traceLength = 3077;
                else traceLength = 629;
                int xOffset = -(traceLength - 1) / 2;
                int xEnd = xOffset + (traceLength - 1);

                m_AmpVsCarrierGraph.SetUpXRange(xOffset, xEnd);
                m_AmpVsCarrierGraph.XLeftText.Value = xOffset;
                m_AmpVsCarrierGraph.XRightText.Value = xEnd;

                IDoubleParameter XRefValueAmpVsSubcarr = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                IDoubleParameter XScaleDivAmpVsSubcarr = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                IEnumParameter XRefPositionAmpVsSubcarr = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");

                int xPosition = (int)XRefPositionAmpVsSubcarr.Value;

                // The X scale handlers are detached while auto results are written back, so the
                // writes do not turn auto-scaling off through XScale_Changed. Division is written
                // before the reference because the reference is computed from it.
                XRefValueAmpVsSubcarr.AfterValueChanged -= m_XScale_ChangedHandler;
                XScaleDivAmpVsSubcarr.AfterValueChanged -= m_XScale_ChangedHandler;
                XScaleDivAmpVsSubcarr.Value = (xEnd - xOffset) / 10.0;
                XRefValueAmpVsSubcarr.Value = xOffset + XScaleDivAmpVsSubcarr.Value * xPosition;
                XRefValueAmpVsSubcarr.AfterValueChanged += m_XScale_ChangedHandler;
                XScaleDivAmpVsSubcarr.AfterValueChanged += m_XScale_ChangedHandler;

                m_AmpVsCarrierGraph.Refresh(RefreshType.Layout);
                m_AmpVsCarrierGraph.Refresh(RefreshType.Draw);
            }
            else
            {
                // With auto off, the graph follows the stored reference, division and position
                // parameters.
                AdjustXScale();
            }
        }

        private void ScaleY()
        {
            IBooleanParameter YAutoScalingLogAMPVsSubcarr = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");

            // Linear coordinates with scale factor 1 are set before the early return below, so
            // they apply even when no trace exists.
            m_AmpVsCarrierGraph.CScale.YCoordinate = YCoordType.Lin;
            m_AmpVsCarrierGraph.CScale.YScaleFactor = 1;
            if (YAutoScalingLogAMPVsSubcarr.Value)
            {
                IDoubleParameter YRefValueLogAMPVsSubcarr = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                IDoubleParameter YScaleDivLogAMPVsSubcarr = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                IEnumParameter YRefPositionLogAMPVsSubcarr = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");

                if (m_AmpTrace == null)
                {
                    return;
                }

                double yMax, yMin;
                int yPosition = (int)YRefPositionLogAMPVsSubcarr.Value;
                // The starting bounds come from the current parameters. For example, reference 0,
                // division 10 and position 0 give yMax 0 and yMin -100. Both bounds are then
                // passed to GraphScale.CalcYMaxMin by ref together with the trace.
                yMax = YRefValueLogAMPVsSubcarr.Value + YScaleDivLogAMPVsSubcarr.Value * yPosition;
                yMin = YRefValueLogAMPVsSubcarr.Value - YScaleDivLogAMPVsSubcarr.Value * (10 - yPosition);
                GraphScale.CalcYMaxMin(m_AmpTrace, ref yMax, ref yMin, 2);
                m_AmpVsCarrierGraph.SetUpYRange(yMin, yMax);

                YRefValueLogAMPVsSubcarr.AfterValueChanged -= m_YScale_ChangedHandler;
                YScaleDivLogAMPVsSubcarr.AfterValueChanged -= m_YScale_ChangedHandler;
                // Rebuilds the parameters from the final range with 10 divisions. A range of 5 to
                // -45 at position 0 gives a division of 5 and a reference of 5. The Y handlers are
                // detached so these writes do not switch auto-scaling off.
                YScaleDivLogAMPVsSubcarr.Value = (yMax - yMin) / 10;
                YRefValueLogAMPVsSubcarr.Value = yMax - YScaleDivLogAMPVsSubcarr.Value * yPosition;
                YRefValueLogAMPVsSubcarr.AfterValueChanged += m_YScale_ChangedHandler;
                YScaleDivLogAMPVsSubcarr.AfterValueChanged += m_YScale_ChangedHandler;
                UpdateYrefAnnot();
                m_AmpVsCarrierGraph.Refresh(RefreshType.Layout);
                m_AmpVsCarrierGraph.Refresh(RefreshType.Draw);
            }
            else
            {
                // Manual Y forces a linear Y axis style before the stored parameters are applied.
                m_AmpVsCarrierGraph.CScale.YStyle = YAxisType.Linear;
                AdjustYScale();
            }
        }

        private void AdjustXScale()
        {
            IDoubleParameter XRefValueAmpVsSubcarr = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
            IDoubleParameter XScaleDivAmpVsSubcarr = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
            IEnumParameter XRefPositionAmpVsSubcarr = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
            // The stored enum value is cast directly to XRefPosition, so both enums must share the
            // same numeric values.
            GraphScale.AdjustXScale(m_AmpVsCarrierGraph, XRefValueAmpVsSubcarr.Value, XScaleDivAmpVsSubcarr.Value,
                    (XRefPosition)XRefPositionAmpVsSubcarr.Value);

            m_AmpVsCarrierGraph.Refresh(RefreshType.Layout);
            m_AmpVsCarrierGraph.Refresh(RefreshType.Draw);
        }

        private void AdjustYScale()
        {
            IDoubleParameter YRefValueLogAMPVsSubcarr = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
            IDoubleParameter YScaleDivLogAMPVsSubcarr = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
            IEnumParameter YRefPositionLogAMPVsSubcarr = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");

            // Resets the Y coordinate and factor before applying the stored scale, because
            // ScaleY's auto path can reach here as well.
            m_AmpVsCarrierGraph.CScale.YCoordinate = YCoordType.Lin;
            m_AmpVsCarrierGraph.CScale.YScaleFactor = 1;

            GraphScale.AdjustYScale(m_AmpVsCarrierGraph, YRefValueLogAMPVsSubcarr.Value, YScaleDivLogAMPVsSubcarr.Value,
                (YRefPosition)YRefPositionLogAMPVsSubcarr.Value);
            UpdateYrefAnnot();
            m_AmpVsCarrierGraph.Refresh(RefreshType.Layout);
            m_AmpVsCarrierGraph.Refresh(RefreshType.Draw);
        }

        private void UpdateYrefAnnot()
        {
            IDoubleParameter YRefValueLogAMPVsSubcarr = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");

            // The Y reference annotation is tagged as linAMP and mirrors the stored Y reference
            // value after every Y rescale.
            m_AmpVsCarrierGraph.YRef.UnitType = YUnitType.linAMP;
            m_AmpVsCarrierGraph.YRef.Value = YRefValueLogAMPVsSubcarr.Value;
        }

        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The flag is read again inside the queued call, so the value shown is the one current
            // when the call runs, not when the event fired.
            SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                IBooleanParameter dirt = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_AmpVsCarrierGraph.DirtyMarker.Visible = dirt.Value;
                m_AmpVsCarrierGraph.Invalidate(false);
            }));
        }

        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                // The flag is read when the queued call runs and copied onto the graph's
                // GraticuleOn.
                m_AmpVsCarrierGraph.GraticuleOn = m_GraticuleOn.Value;
            }));
        }

        /// <summary>
        /// Exposes the control's single graph to code outside this class.
        /// </summary>
        public DigitalVideoIqErrorVsSymbolGraph AmpVsCarrierGraph
        {
            get { return m_AmpVsCarrierGraph; }
        }
    }
}
