/*
 * Shows the power of each subcarrier across the measured symbols of an OFDMA frame as one trace,
 * with every point colored by the burst it belongs to. A host calls ControlActivate to subscribe
 * to the dirty-marker flag and the X and Y scale parameters in the measurement's data dictionary,
 * and ControlInactivate to remove those handlers. DrawResults runs OnTraceUpdated, which copies
 * the result vector into m_traceVec and builds the parallel color array m_SymbolColorData. It then
 * configures the graph's drawing and scaling, and applies ScaleX and ScaleY before refreshing.
 * Parameter-change handlers draw nothing themselves; they queue the work on the control through
 * ControlsHelper.SafeBeginInvoke, and when the code writes scale parameters itself it first
 * detaches the matching handler so its own writes do not start another pass.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.Common.MemoryManager;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasurementControls;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    using XRefPositionIQ = Agilent.SA.Types.XRefPositionIQ;
    using YRefPosition = Agilent.SA.Types.YRefPosition;
    [DesignerCategory("")]
    public class SubcarrierPowerControl : ResultControl
    {
        public delegate void AdjustScale();

        /// <summary>
        /// The single graph: Traces[0] carries the power points and CData.Segs carries one color
        /// index per point.
        /// </summary>
        private IqErrorVsSymbolGraph m_PowerVsSubcarrierGraph = null;
        private System.ComponentModel.IContainer components;

        private IMeasurement m_ParentMeas = null;
        private WimaxOfdmaModAnalysisViewContainer m_ParentDisplay = null;
        private IDataDictionary m_data;

        /// <summary>
        /// Power values for numSymbols × N points, where N is the zone's subcarrier count; it is
        /// reallocated only when that product changes.
        /// </summary>
        private Agilent.Common.MemoryManager.SpannedArray<float> m_traceVec;

        /// <summary>
        /// Copy of ResBebopDataBurstV holding one burst number per point, used to pick colors; it
        /// is resized only when the source length changes.
        /// </summary>
        private int[] m_DataBurstV;
        /// <summary>
        /// Symbols plotted by the last OnTraceUpdated; a value below 1 makes DrawResults hide the
        /// trace.
        /// </summary>
        private int m_measuredSymbols;
        /// <summary>
        /// One color index per plotted point, in the same order as m_traceVec.
        /// </summary>
        private short[] m_SymbolColorData = null;

        /// <summary>
        /// Stored handler delegates used for every subscribe and unsubscribe on the scale and
        /// dirty-marker parameters, including the temporary detach steps in the scaling methods.
        /// </summary>
        EventHandler m_XScale_ChangedHandler;
        EventHandler m_XAutoScale_ChangedHandler;
        EventHandler m_YScale_ChangedHandler;
        EventHandler m_YAutoScale_ChangedHandler;
        EventHandler m_dirtyMarkerHandler;

        /// <summary>
        /// Line color, draw type and symbol type arrays handed to the graph's CDraw on each
        /// DrawResults that has data.
        /// </summary>
        private System.Drawing.Color[] m_SegmentLineColor = new System.Drawing.Color[] { Color.Red, Color.Red };
        private GraphDrawType[] m_GraphDrawType = new GraphDrawType[] { GraphDrawType.Symbols };
        private SymbolDrawType[] m_SymbolDrawType = new SymbolDrawType[] { SymbolDrawType.Point, SymbolDrawType.Line };

        public SubcarrierPowerControl(IMeasurement parent, WimaxOfdmaModAnalysisViewContainer display)
        {
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = m_ParentMeas.DataDictionary;

            m_PowerVsSubcarrierGraph.XAxisTitle.Text = "Sub Carrier";
            m_PowerVsSubcarrierGraph.XAxisTitle.Width = 90;

            // Initial Y window runs from -80 up to +20 until ScaleY or AdjustYScale replaces it.
            m_PowerVsSubcarrierGraph.YMin = -80;
            m_PowerVsSubcarrierGraph.YRange = 100;
            m_PowerVsSubcarrierGraph.NumOfTraces = 2;

            // Starts empty so Length is valid before any result arrives, and the first
            // OnTraceUpdated with data allocates for its own point count.
            m_traceVec = new SpannedArray<float>(0);
            m_measuredSymbols = 0;

            m_XScale_ChangedHandler = new EventHandler(this.XScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(this.XAutoScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(this.YScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(this.YAutoScale_Changed);
            m_dirtyMarkerHandler = new EventHandler(this.dirtyMarker_ValueChanged);

            m_PowerVsSubcarrierGraph.YRef.UnitType = YUnitType.dB;
            this.DefaultGraph = m_PowerVsSubcarrierGraph;
        }

        public void ControlActivate()
        {
            // Each activation must be paired with one ControlInactivate; activating twice attaches
            // every handler twice, so each change would run its work twice.
            var paramDirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            paramDirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            // update now
            this.dirtyMarker_ValueChanged(this, EventArgs.Empty);

            IDoubleParameter xRefParam = m_data["XRefValuePowerVsSubcarr"] as IDoubleParameter;
            IDoubleParameter xScaleParam = m_data["XScaleDivPowerVsSubcarr"] as IDoubleParameter;
            IEnumParameter xPosParam = m_data["XRefPositionPowerVsSubcarr"] as IEnumParameter;
            IBooleanParameter xAutoParam = m_data["XAutoScalingPowerVsSubcarr"] as IBooleanParameter;

            // Reference value, scale per division and reference position all route to
            // AdjustXScale, while the auto flag routes to ScaleX.
            xRefParam.AfterValueChanged += m_XScale_ChangedHandler;
            xScaleParam.AfterValueChanged += m_XScale_ChangedHandler;
            xPosParam.AfterValueChanged += m_XScale_ChangedHandler;
            xAutoParam.AfterValueChanged += m_XAutoScale_ChangedHandler;

            IDoubleParameter yRefParam = m_data["YRefValuePowerVsSubcarr"] as IDoubleParameter;
            IDoubleParameter yScaleParam = m_data["YScaleDivPowerVsSubcarr"] as IDoubleParameter;
            IEnumParameter yPosParam = m_data["YRefPositionPowerVsSubcarr"] as IEnumParameter;
            IBooleanParameter yAutoParam = m_data["YAutoScalingPowerVsSubcarr"] as IBooleanParameter;

            yRefParam.AfterValueChanged += m_YScale_ChangedHandler;
            yScaleParam.AfterValueChanged += m_YScale_ChangedHandler;
            yPosParam.AfterValueChanged += m_YScale_ChangedHandler;
            yAutoParam.AfterValueChanged += m_YAutoScale_ChangedHandler;
        }

        public void ControlInactivate()
        {
            // Removes each handler ControlActivate attached, using the same parameter names.
            var paramDirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            paramDirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;

            var symbolPowerVec = m_data.SafeGet<SAListParameter<float>>("ResSymbolPowerInDBMVec");
            var dataBurstV = m_data.SafeGet<IListParameter>("ResBebopDataBurstV");

            IDoubleParameter xRefParam = m_data["XRefValuePowerVsSubcarr"] as IDoubleParameter;
            IDoubleParameter xScaleParam = m_data["XScaleDivPowerVsSubcarr"] as IDoubleParameter;
            IEnumParameter xPosParam = m_data["XRefPositionPowerVsSubcarr"] as IEnumParameter;
            IBooleanParameter xAutoParam = m_data["XAutoScalingPowerVsSubcarr"] as IBooleanParameter;

            xRefParam.AfterValueChanged -= m_XScale_ChangedHandler;
            xScaleParam.AfterValueChanged -= m_XScale_ChangedHandler;
            xPosParam.AfterValueChanged -= m_XScale_ChangedHandler;
            xAutoParam.AfterValueChanged -= m_XAutoScale_ChangedHandler;

            IDoubleParameter yRefParam = m_data["YRefValuePowerVsSubcarr"] as IDoubleParameter;
            IDoubleParameter yScaleParam = m_data["YScaleDivPowerVsSubcarr"] as IDoubleParameter;
            IEnumParameter yPosParam = m_data["YRefPositionPowerVsSubcarr"] as IEnumParameter;
            IBooleanParameter yAutoParam = m_data["YAutoScalingPowerVsSubcarr"] as IBooleanParameter;

            yRefParam.AfterValueChanged -= m_YScale_ChangedHandler;
            yScaleParam.AfterValueChanged -= m_YScale_ChangedHandler;
            yPosParam.AfterValueChanged -= m_YScale_ChangedHandler;
            yAutoParam.AfterValueChanged -= m_YAutoScale_ChangedHandler;
        }

        private void XScale_Changed(object sender, EventArgs e)
        {
            // Queued through the control instead of called directly, so the graph work runs
            // through the control's invoke queue after the parameter change returns.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(AdjustXScale));
        }

        private void XAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(ScaleX));
        }

        private void YScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(AdjustYScale));
        }

        private void YAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(ScaleY));
        }

        /// <summary>
        /// Reads the latest results and sets m_measuredSymbols, m_traceVec and m_SymbolColorData,
        /// which DrawResults relies on right after this call.
        /// </summary>
        private void OnTraceUpdated()
        {
            SAListParameter<float> symbolPowerVec = m_data.SafeGet<SAListParameter<float>>("ResSymbolPowerVec");
            IIntParameter regionIntervalParam = m_data["ParamRegionIntervalInSymbol"] as IIntParameter;
            IIntParameter zoneNumSubCarriersParam = m_data["ResBebopZoneNumSubcarriers"] as IIntParameter;

            // only plot the full frame symbols
            m_measuredSymbols = symbolPowerVec != null ? regionIntervalParam.Value : 0;
            // The region interval is capped at the symbols the vector holds: 8400 values over 840
            // subcarriers give 10 available symbols, so an interval of 12 becomes 10. A subcarrier
            // count of zero or less gives 0 available symbols, so nothing is plotted.
            if (symbolPowerVec != null)
            {
                int availableSymbols;
                if (zoneNumSubCarriersParam.Value > 0)
                {
                    availableSymbols = symbolPowerVec.Value.Length / zoneNumSubCarriersParam.Value;
                }
                else
                {
                    availableSymbols = 0;
                }

                // avoid crash because of partial frame results
                if (m_measuredSymbols > availableSymbols)
                {
                    m_measuredSymbols = availableSymbols;
                }
            }

            if (symbolPowerVec != null && m_measuredSymbols > 0)
            {
                // only plot the full frame symbols
                int numPoints = m_measuredSymbols * zoneNumSubCarriersParam.Value;

                // The existing buffer is kept when the point count is unchanged.
                if (this.m_traceVec.Length != numPoints)
                {
                    this.m_traceVec = new SpannedArray<float>(numPoints);
                }

                // Only whole symbols are copied: 8500 values over 840 subcarriers give 10 symbols,
                // and the last 100 values are dropped.
                for (int i = 0; i < numPoints; i++)
                {
                    this.m_traceVec[i] = System.Convert.ToSingle(symbolPowerVec.Value[i]);
                }

                int subcarriersNum = zoneNumSubCarriersParam.Value;
                // With 840 subcarriers the trace starts at -420, the same left edge that ScaleX
                // sets in auto mode.
                int startSubcarrierIndex = -subcarriersNum / 2;
                // Color data is rebuilt for the same symbol count so it stays aligned point for
                // point with the trace.
                this.SymbolColorMapUpdate(m_measuredSymbols);
                this.m_PowerVsSubcarrierGraph.Traces[0].Update(startSubcarrierIndex, 1f, this.m_traceVec, numPoints, numPoints);
            }
        }

        /// <summary>
        /// Applies the stored X reference, scale per division and reference position to the graph.
        /// </summary>
        private void AdjustXScale()
        {
            IDoubleParameter xRefParam = m_data["XRefValuePowerVsSubcarr"] as IDoubleParameter;
            IDoubleParameter xScaleParam = m_data["XScaleDivPowerVsSubcarr"] as IDoubleParameter;
            IEnumParameter xPosParam = m_data["XRefPositionPowerVsSubcarr"] as IEnumParameter;
            IBooleanParameter xAutoParam = m_data["XAutoScalingPowerVsSubcarr"] as IBooleanParameter;

            GraphScale.AdjustXScale(
                    m_PowerVsSubcarrierGraph,
                    xRefParam.Value,
                    xScaleParam.Value,
                    (XRefPositionIQ)xPosParam.Value);

            // A manual X setting ends auto scaling. The auto handler is detached during this write
            // so that clearing the flag does not queue ScaleX, which would only call AdjustXScale
            // again.
            if (xAutoParam.Value)
            {
                xAutoParam.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                xAutoParam.Value = false;
                xAutoParam.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }
        }

        /// <summary>
        /// Same as AdjustXScale for the Y axis, and also refreshes the Y reference annotation.
        /// </summary>
        private void AdjustYScale()
        {
            IDoubleParameter yRefParam = m_data["YRefValuePowerVsSubcarr"] as IDoubleParameter;
            IDoubleParameter yScaleParam = m_data["YScaleDivPowerVsSubcarr"] as IDoubleParameter;
            IEnumParameter yPosParam = m_data["YRefPositionPowerVsSubcarr"] as IEnumParameter;
            IBooleanParameter yAutoParam = m_data["YAutoScalingPowerVsSubcarr"] as IBooleanParameter;

            GraphScale.AdjustYScale(
                m_PowerVsSubcarrierGraph,
                yRefParam.Value,
                yScaleParam.Value,
                (YRefPosition)yPosParam.Value);

            this.UpdateYrefAnnot();
            
            // Clearing the auto flag with its handler detached keeps ScaleY from being queued by
            // this write.
            if (yAutoParam.Value)
            {
                yAutoParam.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                yAutoParam.Value = false;
                yAutoParam.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
        }

        /// <summary>
        /// Copies the Y reference parameter to the graph's YRef annotation; the constructor sets
        /// that annotation's unit to dB.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter yRefParam = m_data["YRefValuePowerVsSubcarr"] as IDoubleParameter;

            m_PowerVsSubcarrierGraph.YRef.Value = yRefParam.Value;
        }

        // computue the color according to symbol index
        private void SymbolColorMapUpdate(int numSymbols)
        {
            // The burst vector is read at every point index, so it needs at least numSymbols × N
            // entries.
            IListParameter vecParam = m_data.SafeGet<IListParameter>("ResBebopDataBurstV");
            SAListParameter<float> syberrVec = m_data.SafeGet<SAListParameter<float>>("ResSymbolErrorVec");

            IIntParameter zoneNumSubCarriersParam = m_data["ResBebopZoneNumSubcarriers"] as IIntParameter;

            // The color array is sized to numSymbols × N, the same count OnTraceUpdated plots.
            int numPoints = numSymbols * zoneNumSubCarriersParam.Value;
            if (this.m_SymbolColorData == null || this.m_SymbolColorData.Length != numPoints)
            {
                this.m_SymbolColorData = new short[numPoints];
            }

            if (m_DataBurstV == null || m_DataBurstV.Length != vecParam.Value.Length)
            {
                m_DataBurstV = new int[vecParam.Value.Length];
            }

            vecParam.Value.CopyTo(m_DataBurstV, 0);
            IListParameter colorIndex = Utilities.getColorIndex(m_data);

            bool isGenericConfig = false;
            IEnumParameter analysisMethodParam = m_data["SetupBurstAnalysisMethod"] as IEnumParameter;
            // The result of this check is passed with every burst index to
            // SymbolColorMap.GetColor.
            if (analysisMethodParam.Value.Equals(BurstAnalysisMethod.GenericOFDMA))
            {
                isGenericConfig = true;
            }

            int burstOffset = Utilities.GetBurstOffset(m_data);

            var activeBurstVec = m_data.SafeGet<IListParameter>("ResActiveBurstIndex");

            for (int i = 0; i < numPoints; i++)
            {
                int burstIndex = 1;
                // A burst number v from 1 up to the active-burst list length is translated through
                // that list: v = 3 with entry [2] = 5 gives 6. If the list is missing, v is 0 or
                // below, or v exceeds the list length, the raw value is kept.
                if (activeBurstVec != null && activeBurstVec.Value.Length >= m_DataBurstV[i] && m_DataBurstV[i] > 0)
                {
                    burstIndex = (int)activeBurstVec.Value[m_DataBurstV[i] - 1] + 1;
                }
                else
                {
                    burstIndex = m_DataBurstV[i];

                }
                // only for valid active bursts, convert from zero-based to one-based
                if (burstIndex > 0)
                {
                    // Indices of zero or below skip the offset and reach GetColor unchanged.
                    burstIndex += burstOffset;
                }
                m_SymbolColorData[i] = SymbolColorMap.GetColor(burstIndex, isGenericConfig, colorIndex);
            }
        }

        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The lambda rereads the flag when it runs, so the marker shows the value at that
            // moment rather than at the time of the event.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)(() =>
            {
                var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                this.m_PowerVsSubcarrierGraph.DirtyMarker.Visible = dirtyMarker.Value;
                // Passing false repaints only the graph, not its child controls.
                m_PowerVsSubcarrierGraph.Invalidate(false);
            }));
        }

        public void DrawResults()
        {
            // Must run first: the symbol count, trace buffer and color data it leaves behind
            // decide whether and what to draw.
            this.OnTraceUpdated();

            // With no symbols the trace is switched off and the graph refreshed, so points from an
            // earlier result are no longer drawn.
            if (m_measuredSymbols < 1)
            {
                this.m_PowerVsSubcarrierGraph.Traces[0].On = false;
                this.m_PowerVsSubcarrierGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)RefreshType.NoUpdate);

                return;
            }

            IIntParameter zoneNumSubCarriersParam = m_data["ResBebopZoneNumSubcarriers"] as IIntParameter;

            int subcarriersNum = zoneNumSubCarriersParam.Value;

            // SegCount is set to the subcarrier count N, and Segs is the per-point color array
            // from SymbolColorMapUpdate, holding N entries per symbol.
            this.m_PowerVsSubcarrierGraph.CData[0].SegCount = subcarriersNum;
            this.m_PowerVsSubcarrierGraph.CData.Segs = this.m_SymbolColorData;

            // The segment color table comes from SymbolColorMap, the same map that produced the
            // color indices.
            this.m_PowerVsSubcarrierGraph.CDraw.SetSegColors(SymbolColorMap.GetColorTable(this.m_PowerVsSubcarrierGraph));
            this.m_PowerVsSubcarrierGraph.CDraw.SetColor(this.m_SegmentLineColor);
            this.m_PowerVsSubcarrierGraph.CDraw.SetGraphType(this.m_GraphDrawType);
            this.m_PowerVsSubcarrierGraph.CDraw.ShapeSize = 30;
            this.m_PowerVsSubcarrierGraph.CDraw.SetSymTypes(this.m_SymbolDrawType);

            // An average line is calculated and drawn in the theme's normal annotation color.
            this.m_PowerVsSubcarrierGraph.CScale.IsAvgCalc = true;
            this.m_PowerVsSubcarrierGraph.CDraw.AvgColor = (Xsa.Presentation.BaseColor.Color)this.m_PowerVsSubcarrierGraph.Themes.NormalAnnotColor;
            this.m_PowerVsSubcarrierGraph.CDraw.AvgLineWidth = 1.5f;

            this.m_PowerVsSubcarrierGraph.CData.YUnit = "V";

            // Y values are treated as magnitudes in V against the reference impedance from
            // IoUtils.
            this.m_PowerVsSubcarrierGraph.CScale.YCoordinate = (Xsa.Presentation.DrawEngineBase.YCoordType)YCoordType.Magn;
            this.m_PowerVsSubcarrierGraph.CScale.InputImpedance = IoUtils.BbiqRefImpedanceValue;
            this.m_PowerVsSubcarrierGraph.CScale.YBaseStyle = (Xsa.Presentation.DrawEngineBase.BaseType)BaseType.None;
            this.m_PowerVsSubcarrierGraph.CScale.YPeakStyle = (Xsa.Presentation.DrawEngineBase.PeakType)PeakType.None;
            this.m_PowerVsSubcarrierGraph.CData.PointsPerSymbol = (short)1;
            this.m_PowerVsSubcarrierGraph.CData.XPointsPerSymbol = (short)1;

            // NumValidPoints equals the buffer length, which is numSymbols × N after
            // OnTraceUpdated.
            this.m_PowerVsSubcarrierGraph.Traces[0].NumValidPoints = this.m_traceVec.Length;
            this.m_PowerVsSubcarrierGraph.Traces[0].On = true;

            // Scaling comes after the data and Y coordinate are configured, because ScaleY in auto
            // mode reads CScale.YMax and YMin back from the graph.
            this.ScaleX();
            this.ScaleY();
            this.m_PowerVsSubcarrierGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)RefreshType.NoUpdate);
        }

        /// <summary>
        /// In auto mode, fits the X range to the zone's subcarriers and writes the resulting
        /// reference and scale into the X parameters; otherwise it applies the stored settings.
        /// </summary>
        private void ScaleX()
        {
            IBooleanParameter xAutoParam = m_data["XAutoScalingPowerVsSubcarr"] as IBooleanParameter;

            // if we are auto-scaling
            if (xAutoParam.Value)
            {
                // use ResBebopZoneNumSubcarriers since ResValidSymbolsMeasured depends on trace length
                IIntParameter zoneNumSubCarriersParam = m_data.SafeGet<IIntParameter>("ResBebopZoneNumSubcarriers");

                // N = 840 gives nStart -420 and nEnd 419; an odd N = 841 gives -420 and 420
                // through integer division, so the range always spans N values.
                int nStart = -zoneNumSubCarriersParam.Value / 2;
                int nEnd = zoneNumSubCarriersParam.Value + nStart - 1;

                m_PowerVsSubcarrierGraph.SetUpXRange(nStart, nEnd);
                m_PowerVsSubcarrierGraph.XLeftText.Value = nStart;
                m_PowerVsSubcarrierGraph.XRightText.Value = nEnd;

                IDoubleParameter xRefParam = m_data["XRefValuePowerVsSubcarr"] as IDoubleParameter;
                IDoubleParameter xScaleParam = m_data["XScaleDivPowerVsSubcarr"] as IDoubleParameter;
                IEnumParameter xPosParam = m_data["XRefPositionPowerVsSubcarr"] as IEnumParameter;

                int xPos = (int)xPosParam.Value;

                // remove the event handlers
                xRefParam.AfterValueChanged -= m_XScale_ChangedHandler;
                // With these handlers attached, each write below would queue AdjustXScale, which
                // turns auto scaling off.
                xScaleParam.AfterValueChanged -= m_XScale_ChangedHandler;

                // Ten divisions across the range: 839 / 10 = 83.9 per division. A position value
                // of 0 puts the reference at -420, and a value of 1 puts it at -336.1.
                xScaleParam.Value = ((double)nEnd - (double)nStart) / 10;
                xRefParam.Value = (double)nStart + xScaleParam.Value * xPos;

                xRefParam.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleParam.AfterValueChanged += m_XScale_ChangedHandler;
            }
            else
            {
                this.AdjustXScale();
            }
        }

        /// <summary>
        /// In auto mode, takes the Y range from the graph's scale and stores it back into the Y
        /// parameters; otherwise it applies the stored settings in absolute style.
        /// </summary>
        private void ScaleY()
        {
            IBooleanParameter yAutoParam = m_data["YAutoScalingPowerVsSubcarr"] as IBooleanParameter;

            // if we are auto-scaling
            if (yAutoParam.Value)
            {
                // Dynamic style is set before YMax and YMin are read, and the values read become
                // both the displayed range and the source of the saved reference and scale.
                this.m_PowerVsSubcarrierGraph.CScale.YStyle = (Xsa.Presentation.DrawEngineBase.YAxisType)YAxisType.Dynamic;

                double max = this.m_PowerVsSubcarrierGraph.CScale.YMax;
                double min = this.m_PowerVsSubcarrierGraph.CScale.YMin;

                this.m_PowerVsSubcarrierGraph.SetUpYRange(min, max);

                IDoubleParameter yRefParam = m_data["YRefValuePowerVsSubcarr"] as IDoubleParameter;
                IDoubleParameter yScaleParam = m_data["YScaleDivPowerVsSubcarr"] as IDoubleParameter;
                IEnumParameter yPosParam = m_data["YRefPositionPowerVsSubcarr"] as IEnumParameter;

                int yPos = (int)yPosParam.Value;

                // remove the event handlers
                yRefParam.AfterValueChanged -= m_YScale_ChangedHandler;
                // Detached for the same reason as in ScaleX: each write would otherwise queue
                // AdjustYScale and clear the auto flag.
                yScaleParam.AfterValueChanged -= m_YScale_ChangedHandler;

                // The Y reference is measured down from the top: max 0 and min -100 give 10 per
                // division, and a position value of 1 puts the reference at -10.
                yScaleParam.Value = (max - min) / 10;
                yRefParam.Value = max - yScaleParam.Value * yPos;

                yRefParam.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleParam.AfterValueChanged += m_YScale_ChangedHandler;

                this.UpdateYrefAnnot();
            }
            else
            {
                // Manual mode switches to absolute style before the stored Y settings are applied.
                this.m_PowerVsSubcarrierGraph.CScale.YStyle = (Xsa.Presentation.DrawEngineBase.YAxisType)YAxisType.Absolute;
                this.AdjustYScale();
            }
        }

        /// <summary>
        /// Disposes designer components only when called from Dispose, then lets the base class
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        public void ReleaseResources()
        {
            // Swapping in empty buffers means the next result with data reallocates them, because
            // the lengths no longer match.
            this.m_traceVec = new SpannedArray<float>(0);
            this.m_DataBurstV = new int[0];
            this.m_PowerVsSubcarrierGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Exposes the graph to the host that owns this control.
        /// </summary>
        public IqErrorVsSymbolGraph PowerVsCarrGraph
        {
            get { return m_PowerVsSubcarrierGraph; }
        }

        /// <summary>
        /// Designer setup of the graph and the control size; after the graph is added, the border
        /// is moved to index 0 of the child order, so it sits in front of the graph.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_PowerVsSubcarrierGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_PowerVsSubcarrierGraph
            // 
            this.m_PowerVsSubcarrierGraph.AllowDrop = true;
            this.m_PowerVsSubcarrierGraph.AnnIsLinesTopAuto = true;
            this.m_PowerVsSubcarrierGraph.AnnotationOn = true;
            this.m_PowerVsSubcarrierGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_PowerVsSubcarrierGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Numbers));
            this.m_PowerVsSubcarrierGraph.AnnXTitle = "";
            this.m_PowerVsSubcarrierGraph.AnnXVisible = false;
            this.m_PowerVsSubcarrierGraph.AnnXYIsForeColor = true;
            this.m_PowerVsSubcarrierGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_PowerVsSubcarrierGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Numbers));
            this.m_PowerVsSubcarrierGraph.AnnYTitle = "";
            this.m_PowerVsSubcarrierGraph.AnnYVisible = false;
            this.m_PowerVsSubcarrierGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_PowerVsSubcarrierGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.NONE));
            this.m_PowerVsSubcarrierGraph.DataAsStrings = new string[] {
        ""};
            this.m_PowerVsSubcarrierGraph.DataCount = 6;
            this.m_PowerVsSubcarrierGraph.DataXUnit = "";
            this.m_PowerVsSubcarrierGraph.DataYUnit = "";
            this.m_PowerVsSubcarrierGraph.DebugMask = 0;
            this.m_PowerVsSubcarrierGraph.DebugName = "";
            this.m_PowerVsSubcarrierGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_PowerVsSubcarrierGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PowerVsSubcarrierGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_PowerVsSubcarrierGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.Hatched));
            this.m_PowerVsSubcarrierGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_PowerVsSubcarrierGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.Stick));
            this.m_PowerVsSubcarrierGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.Solid));
            this.m_PowerVsSubcarrierGraph.DrawLineWidth = 0F;
            this.m_PowerVsSubcarrierGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.Dots));
            this.m_PowerVsSubcarrierGraph.DrawShapeSize = 180;
            this.m_PowerVsSubcarrierGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.Point));
            this.m_PowerVsSubcarrierGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_PowerVsSubcarrierGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Filled_Square));
            this.m_PowerVsSubcarrierGraph.DrawSymPilotSize = 15F;
            this.m_PowerVsSubcarrierGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Filled_Square));
            this.m_PowerVsSubcarrierGraph.DrawSymStateSize = 15F;
            this.m_PowerVsSubcarrierGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.Chip));
            this.m_PowerVsSubcarrierGraph.GraticuleOn = true;
            this.m_PowerVsSubcarrierGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_PowerVsSubcarrierGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_PowerVsSubcarrierGraph.GridBorderLineWidth = 2F;
            this.m_PowerVsSubcarrierGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.NONE));
            this.m_PowerVsSubcarrierGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_PowerVsSubcarrierGraph.GridLineWidth = 1F;
            this.m_PowerVsSubcarrierGraph.GridText = new string[] {
        ""};
            this.m_PowerVsSubcarrierGraph.GridVisible = true;
            this.m_PowerVsSubcarrierGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Dotted));
            this.m_PowerVsSubcarrierGraph.GridXMaxDecades = 10;
            this.m_PowerVsSubcarrierGraph.GridXTicks = ((short)(10));
            this.m_PowerVsSubcarrierGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Dotted));
            this.m_PowerVsSubcarrierGraph.GridYTicks = ((short)(10));
            this.m_PowerVsSubcarrierGraph.IsChanged = false;
            this.m_PowerVsSubcarrierGraph.IsCustomerMarker = false;
            this.m_PowerVsSubcarrierGraph.IsKeyTranslateEnable = false;
            this.m_PowerVsSubcarrierGraph.IsRefreshOnChanged = true;
            this.m_PowerVsSubcarrierGraph.Location = new System.Drawing.Point(0, 0);
            this.m_PowerVsSubcarrierGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_PowerVsSubcarrierGraph.MkrIsOnDataPoint = true;
            this.m_PowerVsSubcarrierGraph.MkrsCount = 0;
            this.m_PowerVsSubcarrierGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.Crosshair));
            this.m_PowerVsSubcarrierGraph.MkrsIsAnnotVisible = true;
            this.m_PowerVsSubcarrierGraph.MkrsIsCustom = true;
            this.m_PowerVsSubcarrierGraph.MkrsIsKeyEnable = true;
            this.m_PowerVsSubcarrierGraph.MkrsIsMouseEnable = true;
            this.m_PowerVsSubcarrierGraph.MkrsLineWidth = 0F;
            this.m_PowerVsSubcarrierGraph.MkrVisible = false;
            this.m_PowerVsSubcarrierGraph.Name = "m_PowerVsSubcarrierGraph";
            this.m_PowerVsSubcarrierGraph.NumHDisplayLines = 2;
            this.m_PowerVsSubcarrierGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.NSym));
            this.m_PowerVsSubcarrierGraph.SclXDataMax = 10000000;
            this.m_PowerVsSubcarrierGraph.SclXDataMin = 1000000;
            this.m_PowerVsSubcarrierGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.Dynamic));
            this.m_PowerVsSubcarrierGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.LogMag));
            this.m_PowerVsSubcarrierGraph.SclYMax = 0;
            this.m_PowerVsSubcarrierGraph.SclYMin = -120;
            this.m_PowerVsSubcarrierGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.Absolute));
            this.m_PowerVsSubcarrierGraph.SelectedMarker = 1;
            this.m_PowerVsSubcarrierGraph.SelectedTrace = 1;
            this.m_PowerVsSubcarrierGraph.Size = new System.Drawing.Size(376, 256);
            this.m_PowerVsSubcarrierGraph.TabIndex = 1;
            this.m_PowerVsSubcarrierGraph.Text = "iqErrorVsSymbolGraph1";
            this.m_PowerVsSubcarrierGraph.Title = "";
            this.m_PowerVsSubcarrierGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_PowerVsSubcarrierGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_PowerVsSubcarrierGraph.YCenter = null;
            // 
            // SubcarrierPowerControl
            // 
            this.Controls.Add(this.m_PowerVsSubcarrierGraph);
            this.Name = "SubcarrierPowerControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this.m_PowerVsSubcarrierGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
    }
}
