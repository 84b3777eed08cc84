/*
 * Plots per-subcarrier error values as a colored point graph, one color per burst, on a Windows
 * Forms result control that reads everything from the measurement's data dictionary. DrawResults
 * is the entry point: OnTraceUpdated copies the flat error vector into a local buffer and builds
 * the per-point color indices through SymbolColorMapUpdate, then the graph's segments and colors
 * are set and the axes rescaled. ControlActivate and ControlInactivate attach and detach the same
 * stored handlers on the axis and dirty-marker parameters; each handler queues its work onto the
 * control's thread. Auto-scaling writes back reference and per-division values with the handler
 * detached, while a manual change clears the auto flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.Common.MemoryManager;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    using XRefPositionIQ = Agilent.SA.Types.XRefPositionIQ;
    using YRefPosition = Agilent.SA.Types.YRefPosition;
    using ScaleType = Agilent.SA.Types.ScaleType;
    /// <summary>
    /// Summary description for SubcarrierEvmControl.
    /// </summary>
    [DesignerCategory("")]
    public class SubcarrierEvmControl : ResultControl
    {
        private System.ComponentModel.IContainer components;
        private IMeasurement m_ParentMeas;
        private WimaxOfdmaModAnalysisViewContainer m_ParentDisplay;
        private IqErrorVsSymbolGraph m_ErrorVsSubcarrierGraph;
        /// <summary>
        /// Every parameter is looked up here by string key; direct casts throw on a wrong type, and
        /// the "as" lookups yield null, which then fails at the first Value access.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Flat buffer of error values, symbols times subcarriers long, reallocated only when the
        /// needed length changes.
        /// </summary>
        private SpannedArray<float> m_traceVec;
        /// <summary>
        /// Local copy of ResBebopDataBurstV, holding one burst number per plotted point.
        /// </summary>
        private int[] m_DataBurstV;
        /// <summary>
        /// Symbols actually plotted, clamped to what the error vector holds; a value below 1 makes
        /// DrawResults hide the trace.
        /// </summary>
        private int m_measuredSymbols;
        /// <summary>
        /// One color index per point of m_traceVec, handed to the graph as its segment data in
        /// DrawResults.
        /// </summary>
        private short[] m_SymbolColorData;

        //Pointer to methods used for Scale Change
        public delegate void AdjustScale();
        /// <summary>
        /// The handlers are built once in the constructor and reused for every += and -=, so
        /// activation, deactivation and the temporary detaches in the scale methods all refer to
        /// the same delegates.
        /// </summary>
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;

        //Pointer to methods used for AutoScale Change
        private EventHandler m_XAutoScale_ChangedHandler;
        private EventHandler m_YAutoScale_ChangedHandler;
        private EventHandler m_dirtyMarkerHandler;

        /// <summary>
        /// Two-entry per-trace settings that match NumOfTraces = 2; DrawResults passes them to
        /// CDraw.
        /// </summary>
        private Color[] m_SegmentLineColor = { Color.Red, Color.Red };
        private GraphDrawType[] m_GraphDrawType = { GraphDrawType.Points, GraphDrawType.Lines };
        private SymbolDrawType[] m_SymbolDrawType = { SymbolDrawType.Dot, SymbolDrawType.Circle };
        private float[] m_LineWidth = { 1, 1.5f };

        /// <summary>
        /// InitializeComponent has to run first because it creates m_ErrorVsSubcarrierGraph, which
        /// the rest of the constructor configures.
        /// </summary>
        public SubcarrierEvmControl(IMeasurement parent, WimaxOfdmaModAnalysisViewContainer display)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = m_ParentMeas.DataDictionary;

            m_ErrorVsSubcarrierGraph.XAxisTitle.Text = "Sub Carrier";
            m_ErrorVsSubcarrierGraph.XAxisTitle.Width = 90;

            // Setup Graph properties
            m_ErrorVsSubcarrierGraph.YMin = 0.0;
            // Initial Y span of 0 to 5, used until ScaleY applies the parameter values.
            m_ErrorVsSubcarrierGraph.YRange = 5.0;
            m_ErrorVsSubcarrierGraph.NumOfTraces = 2;
            // 256 entries to start with; the first data whose length differs replaces this buffer.
            m_traceVec = new SpannedArray<float>(16*16);
            this.m_measuredSymbols = 0;

            m_XScale_ChangedHandler = new EventHandler(this.XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(this.YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(this.XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(this.YAutoScale_Changed);
            m_dirtyMarkerHandler = new EventHandler(this.dirtyMarker_ValueChanged);
            DefaultGraph = m_ErrorVsSubcarrierGraph;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Swaps in empty buffers, so the next OnTraceUpdated sees a length mismatch (0 versus
        /// symbols times subcarriers) and allocates afresh.
        /// </summary>
        public void ReleaseResources()
        {
            m_traceVec = new SpannedArray<float>(0);
            m_DataBurstV = new int[0];

            // Release resources with the graph as well
            m_ErrorVsSubcarrierGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Must be paired with ControlInactivate; calling it twice without a deactivation
        /// subscribes every handler twice, and each change is then handled twice.
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            // Runs the dirty-marker handler once, so the marker matches the current parameter
            // value without waiting for a change.
            this.dirtyMarker_ValueChanged(this, EventArgs.Empty);

            IDoubleParameter xRefValue = (IDoubleParameter)m_data["XRefValueErrVsSubcarr"];
            IDoubleParameter xScaleDiv = (IDoubleParameter)m_data["XScaleDivErrVsSubcarr"];
            IEnumParameter xRefPosition = (IEnumParameter)m_data["XRefPositionErrVsSubcarr"];
            IBooleanParameter xAutoScaling = (IBooleanParameter)m_data["XAutoScalingErrVsSubcarr"];

            xRefValue.AfterValueChanged += m_XScale_ChangedHandler;
            xScaleDiv.AfterValueChanged += m_XScale_ChangedHandler;
            xRefPosition.AfterValueChanged += m_XScale_ChangedHandler;
            xAutoScaling.AfterValueChanged += m_XAutoScale_ChangedHandler;

            IDoubleParameter yRefValueLin = (IDoubleParameter)m_data["YRefValueLinErrVsSubcarr"];
            IDoubleParameter yScaleDivLin = (IDoubleParameter)m_data["YScaleDivLinErrVsSubcarr"];
            IEnumParameter yRefPositionLin = (IEnumParameter)m_data["YRefPositionLinErrVsSubcarr"];
            IBooleanParameter yAutoScalingLin = (IBooleanParameter)m_data["YAutoScalingLinErrVsSubcarr"];
            // A switch between linear and log goes to the Y scale handler, because AdjustYScale
            // picks the parameter set and the coordinate type from the scale type.
            IEnumParameter yScaleType = (IEnumParameter)m_data["YScaleTypeErrVsSubcarrier"];
            IDoubleParameter yRefValueLog = (IDoubleParameter)m_data["YRefValueLogErrVsSubcarr"];
            IDoubleParameter yScaleDivLog = (IDoubleParameter)m_data["YScaleDivLogErrVsSubcarr"];
            IEnumParameter yRefPositionLog = (IEnumParameter)m_data["YRefPositionLogErrVsSubcarr"];
            IBooleanParameter yAutoScalingLog = (IBooleanParameter)m_data["YAutoScalingLogErrVsSubcarr"];

            yRefValueLin.AfterValueChanged += m_YScale_ChangedHandler;
            yScaleDivLin.AfterValueChanged += m_YScale_ChangedHandler;
            yRefPositionLin.AfterValueChanged += m_YScale_ChangedHandler;
            yAutoScalingLin.AfterValueChanged += m_YAutoScale_ChangedHandler;
            yScaleType.AfterValueChanged += m_YScale_ChangedHandler;
            yRefValueLog.AfterValueChanged += m_YScale_ChangedHandler;
            yScaleDivLog.AfterValueChanged += m_YScale_ChangedHandler;
            yRefPositionLog.AfterValueChanged += m_YScale_ChangedHandler;
            yAutoScalingLog.AfterValueChanged += m_YAutoScale_ChangedHandler;
        }

        /// <summary>
        /// Looks up the same keys as ControlActivate and removes the same delegate instances,
        /// undoing each subscription.
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;

            IDoubleParameter xRefValue = (IDoubleParameter)m_data["XRefValueErrVsSubcarr"];
            IDoubleParameter xScaleDiv = (IDoubleParameter)m_data["XScaleDivErrVsSubcarr"];
            IEnumParameter xRefPosition = (IEnumParameter)m_data["XRefPositionErrVsSubcarr"];
            IBooleanParameter xAutoScaling = (IBooleanParameter)m_data["XAutoScalingErrVsSubcarr"];

            // Unsubscribe from parameter changed events
            xRefValue.AfterValueChanged -= m_XScale_ChangedHandler;
            xScaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;
            xRefPosition.AfterValueChanged -= m_XScale_ChangedHandler;
            xAutoScaling.AfterValueChanged -= m_XAutoScale_ChangedHandler;

            IDoubleParameter yRefValueLin = (IDoubleParameter)m_data["YRefValueLinErrVsSubcarr"];
            IDoubleParameter yScaleDivLin = (IDoubleParameter)m_data["YScaleDivLinErrVsSubcarr"];
            IEnumParameter yRefPositionLin = (IEnumParameter)m_data["YRefPositionLinErrVsSubcarr"];
            IBooleanParameter yAutoScalingLin = (IBooleanParameter)m_data["YAutoScalingLinErrVsSubcarr"];
            IEnumParameter yScaleType = (IEnumParameter)m_data["YScaleTypeErrVsSubcarrier"];
            IDoubleParameter yRefValueLog = (IDoubleParameter)m_data["YRefValueLogErrVsSubcarr"];
            IDoubleParameter yScaleDivLog = (IDoubleParameter)m_data["YScaleDivLogErrVsSubcarr"];
            IEnumParameter yRefPositionLog = (IEnumParameter)m_data["YRefPositionLogErrVsSubcarr"];
            IBooleanParameter yAutoScalingLog = (IBooleanParameter)m_data["YAutoScalingLogErrVsSubcarr"];

            // Unsubscribe from parameter changed events
            yRefValueLin.AfterValueChanged -= m_YScale_ChangedHandler;
            yScaleDivLin.AfterValueChanged -= m_YScale_ChangedHandler;
            yRefPositionLin.AfterValueChanged -= m_YScale_ChangedHandler;
            yAutoScalingLin.AfterValueChanged -= m_YAutoScale_ChangedHandler;
            yScaleType.AfterValueChanged -= m_YScale_ChangedHandler;
            yRefValueLog.AfterValueChanged -= m_YScale_ChangedHandler;
            yScaleDivLog.AfterValueChanged -= m_YScale_ChangedHandler;
            yRefPositionLog.AfterValueChanged -= m_YScale_ChangedHandler;
            yAutoScalingLog.AfterValueChanged -= m_YAutoScale_ChangedHandler;
        }

        /// <summary>
        /// Parameter events can arrive off the UI thread, so the rescale is queued on the control's
        /// thread and runs after the event returns.
        /// </summary>
        private void XScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(AdjustXScale));
        }

        // Invoked when the XAutoScale boolean is changed
        private void XAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(ScaleX));
        }

        private void YScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(AdjustYScale));
        }

        // Invoked when the YAutoScale boolean is changed
        private void YAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(ScaleY));
        }

        /// <summary>
        /// When auto is on, centers the X range on zero and writes the derived per-division and
        /// reference values back into the parameters. Otherwise it applies the stored manual
        /// values.
        /// </summary>
        private void ScaleX()
        {
            IBooleanParameter autoParam = (IBooleanParameter)m_data["XAutoScalingErrVsSubcarr"];
            if (autoParam.Value)
            {
                IIntParameter numSubcarriers = m_data.SafeGet<IIntParameter>("ResBebopZoneNumSubcarriers");
                // Integer division truncates toward zero. For 1024 subcarriers, start is -512 and
                // stop 511; for 5, start is -2 and stop 2.
                int start = -numSubcarriers.Value / 2; ;
                int stop = numSubcarriers.Value + start - 1;
              
                m_ErrorVsSubcarrierGraph.SetUpXRange(start, stop);
                m_ErrorVsSubcarrierGraph.XLeftText.Value = (double)start;
                m_ErrorVsSubcarrierGraph.XRightText.Value = (double)stop;

                IDoubleParameter xRefValue = (IDoubleParameter)m_data["XRefValueErrVsSubcarr"];
                IDoubleParameter xScaleDiv = (IDoubleParameter)m_data["XScaleDivErrVsSubcarr"];
                IEnumParameter xRefPosition = (IEnumParameter)m_data["XRefPositionErrVsSubcarr"];
                int refPosition = (int)xRefPosition.Value;

                // Unsubscribe from parameter changed events
                xRefValue.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;

                // The per-division value is set first because the reference reads it. For
                // -512..511 that is 102.3; with a reference position value of 0 the reference is
                // -512.
                xScaleDiv.Value = (stop - (double)start) / 10;
                xRefValue.Value = start + xScaleDiv.Value * refPosition;

                // re-subscribe to parameter changed events
                xRefValue.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged += m_XScale_ChangedHandler;
            }
            else
            {
                AdjustXScale();
            }
        }

        /// <summary>
        /// Chooses the linear or log parameter set. Linear uses a Y scale factor of 100 and log
        /// uses 1; any scale type other than Linear takes the log path.
        /// </summary>
        private void ScaleY()
        {
            IBooleanParameter autoParam;
            IEnumParameter yScaleType = (IEnumParameter)m_data["YScaleTypeErrVsSubcarrier"];
            if ((ScaleType)yScaleType.Value == ScaleType.Linear)
            {
                autoParam = (IBooleanParameter)m_data["YAutoScalingLinErrVsSubcarr"];
                m_ErrorVsSubcarrierGraph.CScale.YCoordinate = YCoordType.Linear;
                m_ErrorVsSubcarrierGraph.CScale.YScaleFactor = 100;
            }
            else
            {
                autoParam = (IBooleanParameter)m_data["YAutoScalingLogErrVsSubcarr"];
                m_ErrorVsSubcarrierGraph.CScale.YCoordinate = YCoordType.Logarithmic;
                m_ErrorVsSubcarrierGraph.CScale.YScaleFactor = 1;
            }

            if (autoParam.Value)
            {
                IDoubleParameter yRefValue, yScaleDiv;
                IEnumParameter yRefPosition;
                if ((ScaleType)yScaleType.Value == ScaleType.Linear)
                {
                    yRefValue = (IDoubleParameter)m_data["YRefValueLinErrVsSubcarr"];
                    yScaleDiv = (IDoubleParameter)m_data["YScaleDivLinErrVsSubcarr"];
                    yRefPosition = (IEnumParameter)m_data["YRefPositionLinErrVsSubcarr"];
                }
                else
                {
                    yRefValue = (IDoubleParameter)m_data["YRefValueLogErrVsSubcarr"];
                    yScaleDiv = (IDoubleParameter)m_data["YScaleDivLogErrVsSubcarr"];
                    yRefPosition = (IEnumParameter)m_data["YRefPositionLogErrVsSubcarr"];
                }

                // setup the trace range to a fixed range
                m_ErrorVsSubcarrierGraph.CScale.YStyle = YAxisType.Annotated;
                double YMax = m_ErrorVsSubcarrierGraph.CScale.YMax;
                double YMin = m_ErrorVsSubcarrierGraph.CScale.YMin;
                m_ErrorVsSubcarrierGraph.SetUpYRange(YMin, YMax);
                int refPosition = (int)yRefPosition.Value;

                // Unsubscribe from parameter changed events
                yRefValue.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;

                // Ten divisions, and the reference counts down from the top. With YMin 0 and YMax
                // 5 the per-division value is 0.5, and a reference position value of 0 gives a
                // reference of 5.
                yScaleDiv.Value = ((YMax - YMin) / 10);
                yRefValue.Value = YMax - yScaleDiv.Value * refPosition;

                // re-subscribe to parameter changed events
                yRefValue.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged += m_YScale_ChangedHandler;

                // Refreshes the reference annotation only after the new reference value is stored.
                this.UpdateYrefAnnot();
            }
            else
            {

                // setup the trace range to a fixed range
                m_ErrorVsSubcarrierGraph.CScale.YStyle = YAxisType.Custom;
                // The auto flag is already false on this path, so AdjustYScale only applies the
                // stored manual values.
                this.AdjustYScale();
            }
        }

        /// <summary>
        /// Reads the flat error vector and the requested symbol count, then copies the leading
        /// symbols-times-subcarriers values into m_traceVec and loads them into trace 0.
        /// </summary>
        private void OnTraceUpdated()
        {
            // This is called when data is updated.
            SAListParameter<float> symbolErrorVec = m_data.SafeGet<SAListParameter<float>>("ResSymbolErrorVec");
            IIntParameter regionIntervalInSymbol = m_data["ParamRegionIntervalInSymbol"] as IIntParameter;
            IIntParameter numSubcarriers = m_data["ResBebopZoneNumSubcarriers"] as IIntParameter;
            // If the error vector is missing, this requested value stays in place and the buffer
            // and colors are not refreshed.
            m_measuredSymbols = regionIntervalInSymbol.Value;

            if (symbolErrorVec != null)
            {
                int n;
                if (numSubcarriers.Value > 0)
                {
                    // Whole symbols available. A 2048-entry vector with 1024 subcarriers gives 2,
                    // so a requested interval of 5 is clamped to 2.
                    n = symbolErrorVec.Value.Length / numSubcarriers.Value;
                }
                else
                {
                    // A subcarrier count of zero or less gives no symbols, which keeps the
                    // division away from zero and makes DrawResults hide the trace.
                    n = 0;
                }
                if (m_measuredSymbols > n)
                {
                    m_measuredSymbols = n;
                }
            }

            if (symbolErrorVec != null && m_measuredSymbols > 0)
            {
                int traceLength = m_measuredSymbols * numSubcarriers.Value;
                if (m_traceVec.Length != traceLength)
                {
                    this.m_traceVec = new SpannedArray<float>(traceLength);
                }
                for (int i = 0; i < traceLength; i++)
                {
                    this.m_traceVec[i] = Convert.ToSingle(symbolErrorVec.Value[i]);
                }
                int subcarrierCount = numSubcarriers.Value;
                int startX = -subcarrierCount / 2;

                // Runs only when at least one symbol is plotted, which is the precondition
                // SymbolColorMapUpdate relies on.
                SymbolColorMapUpdate(m_measuredSymbols);
                // X starts at the same -N/2 that ScaleX uses, with a step of 1.
                m_ErrorVsSubcarrierGraph.Traces[0].Update(startX, 1, this.m_traceVec, traceLength, traceLength);
            }
        }

        // For setting the Xscale parameters in the Graph
        private void AdjustXScale()
        {
            IDoubleParameter xRefValue = (IDoubleParameter)m_data["XRefValueErrVsSubcarr"];
            IDoubleParameter xScaleDiv = (IDoubleParameter)m_data["XScaleDivErrVsSubcarr"];
            IEnumParameter xRefPosition = (IEnumParameter)m_data["XRefPositionErrVsSubcarr"];
            IBooleanParameter xAutoScaling = (IBooleanParameter)m_data["XAutoScalingErrVsSubcarr"];

            GraphScale.AdjustXScale(this.m_ErrorVsSubcarrierGraph, xRefValue.Value, xScaleDiv.Value, (XRefPositionIQ)xRefPosition.Value);
            // Subscribe AutoScale changed handlre to the none auto scale signal
            // We want to make this not automatic if the ref param change
            // may be out of range for the new scale settings.
            if (xAutoScaling.Value)
            {
                // Detached so that clearing the flag does not queue ScaleX.
                xAutoScaling.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                xAutoScaling.Value = false;
                xAutoScaling.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }
        }

        // For setting the Yscale parameters in the Graph
        private void AdjustYScale()
        {
            IDoubleParameter yRefValue, yScaleDiv;
            IEnumParameter yRefPosition;
            IBooleanParameter yAutoScaling;
            IEnumParameter yScaleType = (IEnumParameter)m_data["YScaleTypeErrVsSubcarrier"];

            if ((ScaleType)yScaleType.Value == ScaleType.Linear)
            {
                yRefValue = (IDoubleParameter)m_data["YRefValueLinErrVsSubcarr"];
                yScaleDiv = (IDoubleParameter)m_data["YScaleDivLinErrVsSubcarr"];
                yRefPosition = (IEnumParameter)m_data["YRefPositionLinErrVsSubcarr"];
                yAutoScaling = (IBooleanParameter)m_data["YAutoScalingLinErrVsSubcarr"];
                m_ErrorVsSubcarrierGraph.CScale.YCoordinate = YCoordType.Linear;
                m_ErrorVsSubcarrierGraph.CScale.YScaleFactor = 100;
            }
            else
            {
                yRefValue = (IDoubleParameter)m_data["YRefValueLogErrVsSubcarr"];
                yScaleDiv = (IDoubleParameter)m_data["YScaleDivLogErrVsSubcarr"];
                yRefPosition = (IEnumParameter)m_data["YRefPositionLogErrVsSubcarr"];
                yAutoScaling = (IBooleanParameter)m_data["YAutoScalingLogErrVsSubcarr"];

                m_ErrorVsSubcarrierGraph.CScale.YCoordinate = YCoordType.Logarithmic;
                m_ErrorVsSubcarrierGraph.CScale.YScaleFactor = 1;
            }

            GraphScale.AdjustYScale(this.m_ErrorVsSubcarrierGraph, yRefValue.Value, yScaleDiv.Value, (YRefPosition)yRefPosition.Value);

			// Keeps the reference annotation in step with the manual value just applied.
			UpdateYrefAnnot();
            // Subscribe AutoScale changed handlre to the none auto scale signal
            // We want to make this not automatic if the ref param change
            // may be out of range for the new scale settings.
            if (yAutoScaling.Value)
            {
                yAutoScaling.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                yAutoScaling.Value = false;
                yAutoScaling.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }

        }

		/// <summary>
		/// Shows the active reference value on the graph, in percent for linear and dB for log.
		/// </summary>
		private void UpdateYrefAnnot()
		{
            IDoubleParameter yRefValue;
            IEnumParameter yScaleType = (IEnumParameter)m_data["YScaleTypeErrVsSubcarrier"];

            if ((ScaleType)yScaleType.Value == ScaleType.Linear)
            {
                yRefValue = (IDoubleParameter)m_data["YRefValueLinErrVsSubcarr"];
                m_ErrorVsSubcarrierGraph.YRef.UnitType = YUnitType.percent;
            }
            else
            {
                yRefValue = (IDoubleParameter)m_data["YRefValueLogErrVsSubcarr"];
                m_ErrorVsSubcarrierGraph.YRef.UnitType = YUnitType.dB;
            }

            m_ErrorVsSubcarrierGraph.YRef.Value = yRefValue.Value;
		}

        /// <summary>
        /// Builds one color index per plotted point from that point's burst number.
        /// ResBebopDataBurstV must hold at least symbols times subcarriers entries, because it is
        /// indexed over the full trace length.
        /// </summary>
        private void SymbolColorMapUpdate(int numSymbols)
        {
            IListParameter paramBurstV = m_data.SafeGet<IListParameter>("ResBebopDataBurstV");
            IListParameter symbolErrorParm = m_data.SafeGet<IListParameter>("ResSymbolErrorVec");
            IIntParameter numSubcarriers = m_data["ResBebopZoneNumSubcarriers"] as IIntParameter;

            // Zero method, numSymbols has to be greater than zero to get here.
            int traceLength = numSymbols * numSubcarriers.Value;
            if ((m_SymbolColorData == null) || (m_SymbolColorData.Length != traceLength))
            {
                m_SymbolColorData = new short[traceLength];
            }

            if (m_DataBurstV == null || m_DataBurstV.Length != paramBurstV.Value.Length)
            {
                this.m_DataBurstV = new int[paramBurstV.Value.Length];
            }

            // The buffer is sized to the source just above, so the copy fills it exactly.
            paramBurstV.Value.CopyTo(this.m_DataBurstV, 0);

            IListParameter indexColor = Utilities.getColorIndex(m_data);

            bool isGroupAndSubCarr = false;
            IEnumParameter analysisMethod = m_data["SetupBurstAnalysisMethod"] as IEnumParameter;
            // Group-of-subcarriers-by-symbol analysis selects a different coloring in
            // SymbolColorMap.GetColor.
            if (analysisMethod.Value.Equals(BurstAnalysisMethod.GroupOfSubcarriersBySymbol))
            {
                isGroupAndSubCarr = true;
            }

            int burstOffset = Utilities.GetBurstOffset(m_data);
            IListParameter resActiveBurstIndex = m_data.SafeGet<IListParameter>("ResActiveBurstIndex");
            for (int i = 0; i < traceLength; i++)
            {

                int burstNumb = 1;

                // Burst values from 1 up to the active-index count are mapped through
                // ResActiveBurstIndex; zero, negative or larger values are used as they are.
                if (resActiveBurstIndex != null
                    && resActiveBurstIndex.Value.Length >= this.m_DataBurstV[i]
                    && this.m_DataBurstV[i] > 0)
                {
                    // The burst value is a 1-based position in the active-index list. A value of 2
                    // with active indices 0, 3, 5 reads 3 and gives burst 4.
                    burstNumb = (int)resActiveBurstIndex.Value[(m_DataBurstV[i] - 1)] + 1;
                }
                else //This is the scenario when there is only one burst in the trace
                {
                    burstNumb = this.m_DataBurstV[i];
                }
                // Only real bursts are shifted by the offset; a value of 0 or below passes to
                // GetColor unchanged.
                if (burstNumb > 0)
                {
                    burstNumb = burstNumb + burstOffset;
                }

                m_SymbolColorData[i] = SymbolColorMap.GetColor(burstNumb, isGroupAndSubCarr, indexColor);
            }
        }

        /// <summary>
        /// Shows the dirty marker when the parameter is true; Invalidate(false) repaints the graph
        /// without its child controls.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, System.EventArgs e)
        {
            // Setting dirty marker must occur on the control's thread.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                IBooleanParameter param = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_ErrorVsSubcarrierGraph.DirtyMarker.Visible = param.Value;
                m_ErrorVsSubcarrierGraph.Invalidate(false);
            }));
        }

        /// <summary>
        /// OnTraceUpdated must run first, because the symbol count, the buffer and the color data
        /// below all come from it.
        /// </summary>
        public void DrawResults()
        {
            OnTraceUpdated();

            // Only one valid zone
            if (m_measuredSymbols < 1)
            {
                // Without a plottable symbol the trace is turned off and the rest of the setup is
                // skipped.
                m_ErrorVsSubcarrierGraph.Traces[0].On = false;
                m_ErrorVsSubcarrierGraph.Refresh();
                return;
            }
            IEnumParameter yScaleType = (IEnumParameter)m_data["YScaleTypeErrVsSubcarrier"];
            IIntParameter numSubcarriers = m_data["ResBebopZoneNumSubcarriers"] as IIntParameter;
            int symbolSegmentCount = numSubcarriers.Value;

            // The segment count is the subcarrier count, matching the per-symbol layout of
            // m_traceVec and m_SymbolColorData.
            m_ErrorVsSubcarrierGraph.CData[0].SegCount = symbolSegmentCount;
            m_ErrorVsSubcarrierGraph.CData.Segs = this.m_SymbolColorData;

            // Set segment and average line colors
            m_ErrorVsSubcarrierGraph.CDraw.SetSegColors(SymbolColorMap.GetColorTable(m_ErrorVsSubcarrierGraph));
            m_ErrorVsSubcarrierGraph.CDraw.SetColor(this.m_SegmentLineColor);
            m_ErrorVsSubcarrierGraph.CDraw.SetGraphType(this.m_GraphDrawType);
            m_ErrorVsSubcarrierGraph.CDraw.ShapeSize = 30;
            m_ErrorVsSubcarrierGraph.CDraw.SetSymTypes(this.m_SymbolDrawType);
            m_ErrorVsSubcarrierGraph.CDraw.LineWidth = this.m_LineWidth;

            // Turns on the graph's average calculation and styles its line with the theme's
            // annotation color.
            m_ErrorVsSubcarrierGraph.CScale.IsAvgCalc = true;
            m_ErrorVsSubcarrierGraph.CDraw.AvgColor = m_ErrorVsSubcarrierGraph.Themes.NormalAnnotColor;
            m_ErrorVsSubcarrierGraph.CDraw.AvgLineWidth = 1.5f;
            m_ErrorVsSubcarrierGraph.CData.PointsPerSymbol = 1;
            m_ErrorVsSubcarrierGraph.CData.XPointsPerSymbol = 1;

            // NumValidPoints covers the whole buffer, symbols times subcarriers.
            m_ErrorVsSubcarrierGraph.Traces[0].NumValidPoints = m_traceVec.Length;
            m_ErrorVsSubcarrierGraph.Traces[0].On = true;

            // The scale methods are called directly here on the calling thread, not queued, so the
            // axes are set before Refresh draws.
            this.ScaleX();
            this.ScaleY();

            // Draw the Graph
            m_ErrorVsSubcarrierGraph.Refresh();
        }

        /// <summary>
        /// Exposes the graph itself, so outside code can change its settings directly.
        /// </summary>
        public IqErrorVsSymbolGraph ErrorVsCarrGraph
        {
            get
            {
                return this.m_ErrorVsSubcarrierGraph;
            }
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_ErrorVsSubcarrierGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            SuspendLayout();
            // 
            // _border
            // 
            _border.Name = "_border";
            _border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_ErrorVsSubcarrierGraph
            // 
            m_ErrorVsSubcarrierGraph.AllowDrop = true;
            m_ErrorVsSubcarrierGraph.AnnIsLinesTopAuto = true;
            m_ErrorVsSubcarrierGraph.AnnotationOn = true;
            m_ErrorVsSubcarrierGraph.AnnXColor = System.Drawing.Color.White;
            m_ErrorVsSubcarrierGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Engineering;
            m_ErrorVsSubcarrierGraph.AnnXTitle = "";
            m_ErrorVsSubcarrierGraph.AnnXVisible = false;
            m_ErrorVsSubcarrierGraph.AnnXYIsForeColor = true;
            m_ErrorVsSubcarrierGraph.AnnYColor = System.Drawing.Color.White;
            m_ErrorVsSubcarrierGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Engineering;
            m_ErrorVsSubcarrierGraph.AnnYTitle = "";
            m_ErrorVsSubcarrierGraph.AnnYVisible = false;
            m_ErrorVsSubcarrierGraph.BackColor = System.Drawing.Color.Black;
            m_ErrorVsSubcarrierGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Solid;
            m_ErrorVsSubcarrierGraph.DataAsStrings = new string[] {
        ""};
            m_ErrorVsSubcarrierGraph.DataCount = 6;
            m_ErrorVsSubcarrierGraph.DataXUnit = "";
            m_ErrorVsSubcarrierGraph.DataYUnit = "";
            m_ErrorVsSubcarrierGraph.DebugMask = 0;
            m_ErrorVsSubcarrierGraph.DebugName = "";
            m_ErrorVsSubcarrierGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            m_ErrorVsSubcarrierGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            m_ErrorVsSubcarrierGraph.DrawAltColor = System.Drawing.Color.Red;
            m_ErrorVsSubcarrierGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Normal;
            m_ErrorVsSubcarrierGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            m_ErrorVsSubcarrierGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Lines;
            m_ErrorVsSubcarrierGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.EndToEnd;
            m_ErrorVsSubcarrierGraph.DrawLineWidth = 0F;
            m_ErrorVsSubcarrierGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Normal;
            m_ErrorVsSubcarrierGraph.DrawShapeSize = 180;
            m_ErrorVsSubcarrierGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Normal;
            m_ErrorVsSubcarrierGraph.DrawSymColor = System.Drawing.Color.Lime;
            m_ErrorVsSubcarrierGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            m_ErrorVsSubcarrierGraph.DrawSymPilotSize = 15F;
            m_ErrorVsSubcarrierGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            m_ErrorVsSubcarrierGraph.DrawSymStateSize = 15F;
            m_ErrorVsSubcarrierGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.None;
            m_ErrorVsSubcarrierGraph.GraticuleOn = true;
            m_ErrorVsSubcarrierGraph.GridBackColor = System.Drawing.Color.Black;
            m_ErrorVsSubcarrierGraph.GridBorderColor = System.Drawing.Color.Gray;
            m_ErrorVsSubcarrierGraph.GridBorderLineWidth = 2F;
            m_ErrorVsSubcarrierGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Solid;
            m_ErrorVsSubcarrierGraph.GridColor = System.Drawing.Color.Gray;
            m_ErrorVsSubcarrierGraph.GridLineWidth = 1F;
            m_ErrorVsSubcarrierGraph.GridText = new string[] {
        ""};
            m_ErrorVsSubcarrierGraph.GridVisible = true;
            m_ErrorVsSubcarrierGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            m_ErrorVsSubcarrierGraph.GridXMaxDecades = 10;
            m_ErrorVsSubcarrierGraph.GridXTicks = 10;
            m_ErrorVsSubcarrierGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            m_ErrorVsSubcarrierGraph.GridYTicks = 10;
            m_ErrorVsSubcarrierGraph.IsChanged = false;
            m_ErrorVsSubcarrierGraph.IsCustomerMarker = false;
            m_ErrorVsSubcarrierGraph.IsKeyTranslateEnable = false;
            m_ErrorVsSubcarrierGraph.IsRefreshOnChanged = true;
            m_ErrorVsSubcarrierGraph.Location = new System.Drawing.Point(0, 0);
            m_ErrorVsSubcarrierGraph.MkrColor = System.Drawing.Color.Red;
            m_ErrorVsSubcarrierGraph.MkrIsOnDataPoint = true;
            m_ErrorVsSubcarrierGraph.MkrsCount = 0;
            m_ErrorVsSubcarrierGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Normal;
            m_ErrorVsSubcarrierGraph.MkrsIsAnnotVisible = true;
            m_ErrorVsSubcarrierGraph.MkrsIsCustom = true;
            m_ErrorVsSubcarrierGraph.MkrsIsKeyEnable = true;
            m_ErrorVsSubcarrierGraph.MkrsIsMouseEnable = true;
            m_ErrorVsSubcarrierGraph.MkrsLineWidth = 0F;
            m_ErrorVsSubcarrierGraph.MkrVisible = false;
            m_ErrorVsSubcarrierGraph.Name = "m_ErrorVsSubcarrierGraph";
            m_ErrorVsSubcarrierGraph.NumHDisplayLines = 2;
            m_ErrorVsSubcarrierGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.X_Linear;
            m_ErrorVsSubcarrierGraph.SclXDataMax = 1E+07;
            m_ErrorVsSubcarrierGraph.SclXDataMin = 1000000;
            m_ErrorVsSubcarrierGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Custom;
            m_ErrorVsSubcarrierGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Y_Linear;
            m_ErrorVsSubcarrierGraph.SclYMax = 0;
            m_ErrorVsSubcarrierGraph.SclYMin = -120;
            m_ErrorVsSubcarrierGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Custom;
            m_ErrorVsSubcarrierGraph.SelectedMarker = 1;
            m_ErrorVsSubcarrierGraph.SelectedTrace = 1;
            m_ErrorVsSubcarrierGraph.Size = new System.Drawing.Size(376, 256);
            m_ErrorVsSubcarrierGraph.TabIndex = 1;
            m_ErrorVsSubcarrierGraph.Text = "iqErrorVsSymbolGraph";
            m_ErrorVsSubcarrierGraph.Title = "";
            m_ErrorVsSubcarrierGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            m_ErrorVsSubcarrierGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            m_ErrorVsSubcarrierGraph.YCenter = null;
            Controls.Add(m_ErrorVsSubcarrierGraph);
            // 
            // SubcarrierEvmControl
            // 
            Name = "SubcarrierEvmControl";
            Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(m_ErrorVsSubcarrierGraph, 0);
            this.Controls.SetChildIndex(_border, 0);
            ResumeLayout(false);

        }
        #endregion

    }
}
