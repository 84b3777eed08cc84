using System.Windows.Forms;
using System.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Agilent.SA.Utils;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.Common.MemoryManager;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    using XRefPositionIQ = Agilent.SA.Types.XRefPositionIQ;
    using YRefPosition = Agilent.SA.Types.YRefPosition;
    /// Represents the graph view of measured power values versus symbol.
    [DesignerCategory("")]
    public class SymbolPowerControl : ResultControl
    {
        // Delegate definition
        public delegate void AdjustScale();

        private Agilent.SA.Graph.IqErrorVsSymbolGraph m_PowerVsSymbolGraph;
        /// Color of the segment endpoints
        private Color[] m_SegmentLineColor = new Color[2] { Color.Red, Color.Red };
        /// Type (bar or line) to draw for the measured power results.
        private GraphDrawType[] m_GraphDrawType = new GraphDrawType[] { GraphDrawType.Dot };
        /// Shape to use for the border of the power result graph
        private SymbolDrawType[] m_SymbolDrawType = new SymbolDrawType[2] { SymbolDrawType.Circle, SymbolDrawType.Square };
        private IContainer components;
        private IMeasurement m_ParentMeas;
        private WimaxOfdmaModAnalysisViewContainer m_ParentDisplay;
        private IDataDictionary m_data;
        // data array for subcarrier for each symbol from the measurement
        private SpannedArray<float> m_SubcarrPowerVec;
        // data array with power by symbol for display
        private SpannedArray<float> m_traceVec;
        // BurstIndices from measurement
        private int[] m_DataBurstV;
        // number of displayed symbols
        private int m_measuredSymbols;
        // Symbol color vector
        private short[] m_SubcarrSymbolColorData;
        // vector to define color of each symbol
        private short[] m_colorVec;

        private EventHandler m_XScale_ChangedHandler;      // Handles hor. scale and position.
        private EventHandler m_YScale_ChangedHandler;      // Handles ver. scale and position.
        private EventHandler m_XAutoScale_ChangedHandler;  // Handles hor. auto scale.
        private EventHandler m_YAutoScale_ChangedHandler;  // Handles ver. auto scale.
        private EventHandler m_dirtyMarkerHandler;         // Event handler for dirty markers.


        /// Constructor
        public SymbolPowerControl(IMeasurement parent, WimaxOfdmaModAnalysisViewContainer display)
        {
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = m_ParentMeas.DataDictionary;
            m_traceVec = new SpannedArray<float>(0);
            m_SubcarrPowerVec = new SpannedArray<float>(0);
            m_SubcarrSymbolColorData = new short[1];
            m_colorVec = new short[1];
            m_measuredSymbols = 0;

            // These are the default amplitude window, -80 to +20, used until a scale setting is
            // applied.
            m_PowerVsSymbolGraph.YMin = -80.0;
            m_PowerVsSymbolGraph.YRange = 100.0;
            // The graph is set up for two traces; only trace 0 is fed with data here.
            m_PowerVsSymbolGraph.NumOfTraces = 2;

            // Initialize the event handlers.
            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

            m_PowerVsSymbolGraph.YRef.UnitType = YUnitType.Normal;

            // set the grapghics
            base.DefaultGraph = m_PowerVsSymbolGraph;
        }

        /// Cleanup any resources being used.
        protected override void Dispose(bool disposing)
        {
            // Only designer components are released here; the data arrays are released by
            // ReleaseResources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// Release memory used by this class.
        public void ReleaseResources()
        {
            // Dump all our arrays.
            m_SubcarrPowerVec = new SpannedArray<float>(0);
            m_traceVec = new SpannedArray<float>(0);
            // Emptied arrays have a different length from any real result, so the next colour map
            // update allocates them again.
            m_DataBurstV = new int[0];

            m_PowerVsSymbolGraph.Traces.ReleaseResources();
        }


        /// Hook up event handlers.  Called when this control is activated.
        public void ControlActivate()
        {
            // Dirty marker events.
            var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            // Applies the current marker state once, since the handler only fires on later
            // changes.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // Hor. axis events.
            IDoubleParameter hRef = m_data["XRefValuePowerVsSymbol"] as IDoubleParameter;
            IDoubleParameter hScale = m_data["XScaleDivPowerVsSymbol"] as IDoubleParameter;
            IEnumParameter hRefPos = m_data["XRefPositionPowerVsSymbol"] as IEnumParameter;
            IBooleanParameter hAuto = m_data["XAutoScalingPowerVsSymbol"] as IBooleanParameter;
            hRef.AfterValueChanged += m_XScale_ChangedHandler;
            hScale.AfterValueChanged += m_XScale_ChangedHandler;
            hRefPos.AfterValueChanged += m_XScale_ChangedHandler;
            hAuto.AfterValueChanged += m_XAutoScale_ChangedHandler;

            // Ver. amplitude events.
            IDoubleParameter vRef = m_data["YRefValuePowerVsSymbol"] as IDoubleParameter;
            IDoubleParameter vScale = m_data["YScaleDivPowerVsSymbol"] as IDoubleParameter;
            IEnumParameter vRefPos = m_data["YRefPositionPowerVsSymbol"] as IEnumParameter;
            IBooleanParameter vAuto = m_data["YAutoScalingPowerVsSymbol"] as IBooleanParameter;
            vRef.AfterValueChanged += m_YScale_ChangedHandler;
            vScale.AfterValueChanged += m_YScale_ChangedHandler;
            vRefPos.AfterValueChanged += m_YScale_ChangedHandler;
            vAuto.AfterValueChanged += m_YAutoScale_ChangedHandler;
        } //ControlActivate()


        /// Unhook event handlers.  Called when this control is inactivated.
        public void ControlInactivate()
        {
            // Dirty markers event handler
            var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;

            // Mod analysis result data
            var result = m_data.SafeGet<SAListParameter<float>>("ResSymbolPowerInDBMVec");
            var dataBurstV = m_data.SafeGet<IListParameter>("ResBebopDataBurstV");

            // Hor. axis events.
            IDoubleParameter hRef = m_data["XRefValuePowerVsSymbol"] as IDoubleParameter;
            IDoubleParameter hScale = m_data["XScaleDivPowerVsSymbol"] as IDoubleParameter;
            IEnumParameter hRefPos = m_data["XRefPositionPowerVsSymbol"] as IEnumParameter;
            IBooleanParameter hAuto = m_data["XAutoScalingPowerVsSymbol"] as IBooleanParameter;
            hRef.AfterValueChanged -= m_XScale_ChangedHandler;
            hScale.AfterValueChanged -= m_XScale_ChangedHandler;
            hRefPos.AfterValueChanged -= m_XScale_ChangedHandler;
            hAuto.AfterValueChanged -= m_XAutoScale_ChangedHandler;

            // Ver. amplitude events.
            IDoubleParameter vRef = m_data["YRefValuePowerVsSymbol"] as IDoubleParameter;
            IDoubleParameter vScale = m_data["YScaleDivPowerVsSymbol"] as IDoubleParameter;
            IEnumParameter vRefPos = m_data["YRefPositionPowerVsSymbol"] as IEnumParameter;
            IBooleanParameter vAuto = m_data["YAutoScalingPowerVsSymbol"] as IBooleanParameter;
            vRef.AfterValueChanged -= m_YScale_ChangedHandler;
            vScale.AfterValueChanged -= m_YScale_ChangedHandler;
            vRefPos.AfterValueChanged -= m_YScale_ChangedHandler;
            vAuto.AfterValueChanged -= m_YAutoScale_ChangedHandler;
        } // ControlInactivate()


        /// The user has changed the horizontal reference value, scale value,
        /// and/or reference position.  Update the display.
        private void XScale_Changed(object sender, EventArgs e)
        {
            // Parameter events are queued onto the control's thread with BeginInvoke instead of
            // updating the graph directly in the event.
            this.SafeBeginInvoke(new MethodInvoker(AdjustXScale));
        }


        /// The user has chosen auto scaling for the horizontal axis.
        /// Update the display and the parameter values.
        private void XAutoScale_Changed(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(ScaleX));
        }


        /// The user has changed the vertical reference value, scale value,
        /// and/or reference position.  Update the display.
        private void YScale_Changed(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(AdjustYScale));
        }


        /// The user has chosen auto scaling for the ver. axis.
        /// Update the display and the parameter values.
        private void YAutoScale_Changed(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(ScaleY));
        }


        /// Called when the trace is updated; updates the graph
        private void OnTraceUpdated()
        {
            // get the Subcarrier power vector in dBm
            var powerVec = m_data.SafeGet<SAListParameter<float>>("ResSymbolPowerVec");
            // get symbols from parameter
            IIntParameter intPara = m_data["ParamRegionIntervalInSymbol"] as IIntParameter;
            IIntParameter measuredSubCarriers = m_data["ResBebopZoneNumSubcarriers"] as IIntParameter;
            // The region interval is the requested symbol count; it may be reduced below when less
            // data has arrived.
            m_measuredSymbols = powerVec != null ? intPara.Value : 0;

            if (powerVec != null)
            {
                int symbolLimit;

                if (measuredSubCarriers.Value > 0)
                {
                    // Caps the symbol count at what the received vector can hold. For example,
                    // 1000 values with 200 subcarriers allows at most 5 symbols, even if the
                    // region interval asks for more. With zero or negative subcarriers the limit
                    // is 0, so nothing is drawn.
                    symbolLimit = powerVec.Value.Length / measuredSubCarriers.Value;
                }
                else
                {
                    symbolLimit = 0;
                }
                // is the limit lower that expected?
                if (m_measuredSymbols > symbolLimit)
                {
                    this.m_measuredSymbols = symbolLimit;
                }
            }            

            // check for proper data 
            if (powerVec != null && m_measuredSymbols > 0)
            {
                // number of symbols in setup
                int totalSymbols = m_measuredSymbols * measuredSubCarriers.Value;
                // Buffers are reallocated only when the size changes, so repeated draws of the
                // same setup reuse the same arrays.
                if (m_traceVec.Length != totalSymbols)
                {
                    m_traceVec = new SpannedArray<float>(totalSymbols);
                }
                // make sure the array has the proper size
                if (m_SubcarrPowerVec.Length != powerVec.Value.Length)
                {
                    m_SubcarrPowerVec = new SpannedArray<float>(powerVec.Value.Length);
                }
                // Convert doubles to floats.
                for (int i = 0; i < powerVec.Value.Length; i++)
                {
                    // The trace is held as floats, so each value is narrowed on copy.
                    m_SubcarrPowerVec[i] = Convert.ToSingle(powerVec.Value[i]);
                }

                // do we nmeed a new color map?
                SymbolColorMapUpdate(m_measuredSymbols);

                // fill new symbol vector
                int index;
                int colorIndex;
                for (int syms = 0; syms < m_measuredSymbols; syms++)
                {
                    for (int subcars = 0; subcars < measuredSubCarriers.Value; subcars++)
                    {
                        // Source data is symbol-major: all subcarriers of symbol 0, then all of
                        // symbol 1, and so on. The trace is filled subcarrier-major instead, so
                        // each subcarrier's run of symbols sits side by side. With 3 symbols and 4
                        // subcarriers, symbol 1 / subcarrier 2 is read from index 1*4+2=6 and
                        // written to index 2*3+1=7.
                        index = syms * measuredSubCarriers.Value + subcars;
                        colorIndex = subcars * m_measuredSymbols + syms;
                        m_traceVec[colorIndex] = (float)m_SubcarrPowerVec[index];
                        // The colour comes from the same source index as the power, so each dot
                        // keeps the burst colour of its own symbol after the reorder.
                        m_colorVec[colorIndex] = m_SubcarrSymbolColorData[index];
                    }
                }

                // add symbol offset to the left display edge for a symbolTrace
                int symbolOffset = Utilities.GetSymbolOffsetForSymbolTraceAxis(m_data);

                // update graph
                m_PowerVsSymbolGraph.Traces[0].Update(symbolOffset, 1.0, m_traceVec, totalSymbols, totalSymbols); 
            }
        }

        /// Sets up the display's horizontal (x-axis) scale (and autoscale).
        private void AdjustXScale()
        {
            IDoubleParameter hRef = m_data["XRefValuePowerVsSymbol"] as IDoubleParameter;
            IDoubleParameter hScale = m_data["XScaleDivPowerVsSymbol"] as IDoubleParameter;
            IEnumParameter hRefPos = m_data["XRefPositionPowerVsSymbol"] as IEnumParameter;
            IBooleanParameter hAuto = m_data["XAutoScalingPowerVsSymbol"] as IBooleanParameter;
            GraphScale.AdjustXScale(m_PowerVsSymbolGraph, hRef.Value, hScale.Value,
                (XRefPositionIQ)hRefPos.Value);

            // Adjusting the hor. scale shuts off auto scaling.
            if (hAuto.Value)
            {
                // Setting auto scaling off would raise XAutoScale_Changed, which queues ScaleX and
                // then AdjustXScale again. The handler is detached around the write so the change
                // does not feed back.
                hAuto.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                hAuto.Value = false;
                hAuto.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }
        } //AdjustXScale()


        /// Sets up the display's vertical (y-axis) scale (and autoscale).
        private void AdjustYScale()
        {
            IDoubleParameter vRef = m_data["YRefValuePowerVsSymbol"] as IDoubleParameter;
            IDoubleParameter vScale = m_data["YScaleDivPowerVsSymbol"] as IDoubleParameter;
            IEnumParameter vRefPos = m_data["YRefPositionPowerVsSymbol"] as IEnumParameter;
            IBooleanParameter vAuto = m_data["YAutoScalingPowerVsSymbol"] as IBooleanParameter;
            GraphScale.AdjustYScale(m_PowerVsSymbolGraph, vRef.Value, vScale.Value,
                (YRefPosition)vRefPos.Value);
            UpdateYrefAnnot();

            // Adjusting the ver. scale shuts off auto scaling.
            if (vAuto.Value)
            {
                // Same as the horizontal case: detach the auto-scale handler so clearing the flag
                // does not queue ScaleY and re-enter this method.
                vAuto.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                vAuto.Value = false;
                vAuto.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
        } // AdjustYScale()


        /// Update the reference value annotation to the left of the graph.
        private void UpdateYrefAnnot()
        {
            IDoubleParameter vRef = m_data["YRefValuePowerVsSymbol"] as IDoubleParameter;
            m_PowerVsSymbolGraph.YRef.Value = vRef.Value;
        } // UpdateYrefAnnot()


        /// Scale the x-axis automatically.
        private void ScaleX()
        {
            IBooleanParameter hAuto = m_data["XAutoScalingPowerVsSymbol"] as IBooleanParameter;
            if (hAuto.Value)
            {
                IIntParameter offset = m_data["SetupZoneOffset"] as IIntParameter;
                IIntParameter interval = m_data["SetupZoneInterval"] as IIntParameter;
                IDoubleParameter hRef = m_data["XRefValuePowerVsSymbol"] as IDoubleParameter;
                IDoubleParameter hScale = m_data["XScaleDivPowerVsSymbol"] as IDoubleParameter;
                IEnumParameter hRefPos = m_data["XRefPositionPowerVsSymbol"] as IEnumParameter;

                int leftVal = offset.Value;
                int rightVal = (offset.Value) + (interval.Value) - 1;
                // Prevent a divide by 0.
                if (((double)rightVal - (double)leftVal) / 10.0 < hScale.MinValue)
                {
                    rightVal = leftVal + (int)(hScale.MinValue * 10);
                }

                // Update display text and range.
                m_PowerVsSymbolGraph.SetUpXRange(leftVal, rightVal);
                m_PowerVsSymbolGraph.XLeftText.Value = leftVal;
                m_PowerVsSymbolGraph.XRightText.Value = rightVal;

                int xref = (int)hRefPos.Value;

                // Unhook the event handlers to prevent circular updates.
                hRef.AfterValueChanged -= m_XScale_ChangedHandler;
                hScale.AfterValueChanged -= m_XScale_ChangedHandler;

                // Update parameter values.
                hScale.Value = ((double)rightVal - (double)leftVal) / 10.0;
                hRef.Value = leftVal + (hScale.Value * xref);

                // Restore the event handlers.
                hRef.AfterValueChanged += m_XScale_ChangedHandler;
                hScale.AfterValueChanged += m_XScale_ChangedHandler;
            }
            else
            {
                AdjustXScale();
            }
        } // ScaleX()


        /// Scale the y-axis automatically.
        private void ScaleY()
        {
            IBooleanParameter vAuto = m_data["YAutoScalingPowerVsSymbol"] as IBooleanParameter;
            if (vAuto.Value)
            {
                // Turn on Y-Axis autoscale before checking display range.
                m_PowerVsSymbolGraph.CScale.YStyle = Agilent.SA.Graph.DrawEngine.YAxisType.FixedAutoScale;
                double drawMax = m_PowerVsSymbolGraph.CScale.YMax;
                double drawMin = m_PowerVsSymbolGraph.CScale.YMin;
                m_PowerVsSymbolGraph.SetUpYRange(drawMin, drawMax);

                // Update parameter values.
                IDoubleParameter vRef = m_data["YRefValuePowerVsSymbol"] as IDoubleParameter;
                IDoubleParameter vScale = m_data["YScaleDivPowerVsSymbol"] as IDoubleParameter;
                IEnumParameter vRefPos = m_data["YRefPositionPowerVsSymbol"] as IEnumParameter;
                int yref = (int)vRefPos.Value;

                // Detached so that writing the scale and reference does not raise YScale_Changed.
                // That handler would call AdjustYScale, which clears auto scaling.
                vRef.AfterValueChanged -= m_YScale_ChangedHandler;
                vScale.AfterValueChanged -= m_YScale_ChangedHandler;

                // Ten divisions again, but here the reference is counted down from the top. For
                // example, a range of -80..20 gives 10 per division, and with yref 3 the reference
                // is -10.
                vScale.Value = (drawMax - drawMin) / 10.0;
                vRef.Value = drawMax - (vScale.Value * yref);

                vRef.AfterValueChanged += m_YScale_ChangedHandler;
                vScale.AfterValueChanged += m_YScale_ChangedHandler;
                // The annotation is refreshed after the handlers are restored, so it shows the
                // value just computed.
                UpdateYrefAnnot();
            }
            else
            {
                // The draw engine's own auto scale is turned back to fixed before the user's
                // manual settings are applied.
                m_PowerVsSymbolGraph.CScale.YStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Fixed;
                AdjustYScale();
            }
        } // ScaleY()


        /// Update the symbol color map
        /// <param name="numSymbols">The actual number of measured symbols</param>
        private void SymbolColorMapUpdate(int numSymbols)
        {
            // get mapping for symbol color
            var burstV = m_data.SafeGet<IListParameter>("ResBebopDataBurstV");
            var SubcarErrorV = m_data.SafeGet<SAListParameter<float>>("ResSymbolErrorVec");
            IIntParameter measuredSubCarriers = m_data["ResBebopZoneNumSubcarriers"] as IIntParameter;

            // keep the colors for subsequent draw operations.
            int totalSymbols = numSymbols * measuredSubCarriers.Value;
            // The colour buffer holds one entry per symbol and subcarrier, in the same
            // symbol-major order as the power vector.
            if (m_SubcarrSymbolColorData == null || m_SubcarrSymbolColorData.Length != totalSymbols)
            {
                m_SubcarrSymbolColorData = new short[totalSymbols];
            }

            // initialize the size of the vector
            if (m_colorVec == null || m_colorVec.Length != totalSymbols)
            {
                m_colorVec = new short[burstV.Value.Length];
            }

            // get burstIndices to assign each symbol a burst number
            if(m_DataBurstV == null || m_DataBurstV.Length != burstV.Value.Length)
            {
                m_DataBurstV = new int[burstV.Value.Length];
            }
            // The burst vector is copied and indexed by flat symbol/subcarrier position in the
            // loop below.
            burstV.Value.CopyTo(m_DataBurstV, 0);

            // get the color index map to use
            IListParameter colorMapIndex = Utilities.getColorIndex(m_data);

            // Is incompletely estimated used?
            bool incompleteEst = false;
            IEnumParameter bAMethod = m_data["SetupBurstAnalysisMethod"] as IEnumParameter;
            // The flag is set only for the CompleteBurst analysis method and is passed on to the
            // colour lookup.
            if (bAMethod.Value.Equals(BurstAnalysisMethod.CompleteBurst))
            {
                incompleteEst = true;
            }

            // get the offset between physical and user visible burst numbering
            // This is used in frequency related display
            // if the offset is > 0 then we do not take the physical burstIndex but we
            // follow the burst assignment in the dialog
            int burstOffset = Utilities.GetBurstOffset(m_data);

            // data needed for active measurements
            IListParameter activeBursts = m_data.SafeGet<IListParameter>("ResActiveBurstIndex");

            // now update the color vector for subcarriers of the symbols
            for (int flatIndex = 0; flatIndex < totalSymbols; flatIndex++)
            {
                // Burst numbers coming from the burst vector are treated as 1-based here.
                int burst = 1;
                // now transfer the burst index for a constant burst offset relative to all
                // active bursts within the trace
                if (activeBursts != null && activeBursts.Value.Length >= m_DataBurstV[flatIndex] && m_DataBurstV[flatIndex] > 0)
                {
                    // always add one to the result to get the 1 based index of the active burst
                    burst = (int)activeBursts.Value[m_DataBurstV[flatIndex] - 1] + 1;
                }
                else
                {
                    burst = m_DataBurstV[flatIndex];
                }

                // apply offset to not active bursts only
                if (burst > 0)
                {
                    burst += burstOffset;
                }

                // let's find the color to be displayed
                m_SubcarrSymbolColorData[flatIndex] = SymbolColorMap.GetColor(burst, incompleteEst, colorMapIndex);
            }
        }


        /// The Dirty marker Paramater value has changed.  Update the display.
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_PowerVsSymbolGraph.DirtyMarker.Visible = dirtyMarker.Value;
                // Invalidate only schedules a repaint; the marker visibility is already set when
                // it runs.
                m_PowerVsSymbolGraph.Invalidate(false);
            }));
        }


        /// Called when when we want to display the results from our measurement
        public void DrawResults()
        {
            // pass the data to the trace
            OnTraceUpdated();

            // With no symbols, trace 0 is hidden and scaling is skipped, leaving the axes as they
            // were.
            if (m_measuredSymbols < 1)
            {
                m_PowerVsSymbolGraph.Traces[0].On = false;
                m_PowerVsSymbolGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Full);
                return;
            }

            // adjust symbol count
            m_PowerVsSymbolGraph.CData[0].SegCount = m_measuredSymbols;

            // Specify segment color vector. 
            m_PowerVsSymbolGraph.CData.Segs = m_colorVec;

            // Use our color map
            m_PowerVsSymbolGraph.CDraw.SetSegColors(SymbolColorMap.GetColorTable(m_PowerVsSymbolGraph));
            // All segs will be red.
            m_PowerVsSymbolGraph.CDraw.SetColor(m_SegmentLineColor);
            // All segs will be drawn as Dots.
            m_PowerVsSymbolGraph.CDraw.SetGraphType(m_GraphDrawType);
            // Symbols size
            m_PowerVsSymbolGraph.CDraw.ShapeSize = 30;
            // Symbols will be drawn as circles.
            m_PowerVsSymbolGraph.CDraw.SetSymTypes(m_SymbolDrawType);

            // Turn averaging on. Avg color is white and avg line thickness is 1.5
            m_PowerVsSymbolGraph.CScale.IsAvgCalc = true;
            // The average line uses the theme's annotation colour, so it follows theme changes
            // made before each draw.
            m_PowerVsSymbolGraph.CDraw.AvgColor = m_PowerVsSymbolGraph.Themes.NormalAnnotColor;
            m_PowerVsSymbolGraph.CDraw.AvgLineWidth = 1.5f;

            // Set the units and peak options
            m_PowerVsSymbolGraph.CData.YUnit = "V";
            m_PowerVsSymbolGraph.CScale.YCoordinate = YCoordType.Power;
            m_PowerVsSymbolGraph.CScale.InputImpedance = IoUtils.BbiqRefImpedanceValue;
            m_PowerVsSymbolGraph.CScale.YBaseStyle = BaseType.Voltage_Peak;
            m_PowerVsSymbolGraph.CScale.YPeakStyle = PeakType.VoltagePeakDBm_Peak;
            // number of points per symbol on the vertical scale
            m_PowerVsSymbolGraph.CData.PointsPerSymbol = 1;
            // number of points per symbol on the horizontal scale: we use it to denote the subcarriers
            // lower figure means longer graphs versus measured symbols
            m_PowerVsSymbolGraph.CData.XPointsPerSymbol = 1;

            // Every filled point is marked valid; the length equals symbols times subcarriers from
            // the last update.
            m_PowerVsSymbolGraph.Traces[0].NumValidPoints = m_traceVec.Length;
            m_PowerVsSymbolGraph.Traces[0].On = true;

            // Set up the X and Y axis scale
            ScaleX();
            ScaleY();

            // Redraw
            m_PowerVsSymbolGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Full);
        }


        public Agilent.SA.Graph.IqErrorVsSymbolGraph PowerVsSymbGraph
        {
            get { return this.m_PowerVsSymbolGraph; }
        }



        /// Designer code
        private void InitializeComponent()
        {
            this.m_PowerVsSymbolGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(376, 256);
            //
            // m_PowerVsSymbolGraph
            //
            this.m_PowerVsSymbolGraph.AllowDrop = true;
            this.m_PowerVsSymbolGraph.AnnIsLinesTopAuto = true;
            this.m_PowerVsSymbolGraph.AnnotationOn = true;
            this.m_PowerVsSymbolGraph.AnnXColor = System.Drawing.Color.White;
            this.m_PowerVsSymbolGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.SI;
            this.m_PowerVsSymbolGraph.AnnXTitle = "";
            this.m_PowerVsSymbolGraph.AnnXVisible = false;
            this.m_PowerVsSymbolGraph.AnnXYIsForeColor = true;
            this.m_PowerVsSymbolGraph.AnnYColor = System.Drawing.Color.White;
            this.m_PowerVsSymbolGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.SI;
            this.m_PowerVsSymbolGraph.AnnYTitle = "";
            this.m_PowerVsSymbolGraph.AnnYVisible = false;
            this.m_PowerVsSymbolGraph.BackColor = System.Drawing.Color.Black;
            this.m_PowerVsSymbolGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Rectangle;
            this.m_PowerVsSymbolGraph.DataAsStrings = new string[] {""};
            this.m_PowerVsSymbolGraph.DataCount = 6;
            this.m_PowerVsSymbolGraph.DataXUnit = "";
            this.m_PowerVsSymbolGraph.DataYUnit = "";
            this.m_PowerVsSymbolGraph.DebugMask = 0U;
            this.m_PowerVsSymbolGraph.DebugName = "";
            this.m_PowerVsSymbolGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_PowerVsSymbolGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PowerVsSymbolGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_PowerVsSymbolGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Solid;
            this.m_PowerVsSymbolGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_PowerVsSymbolGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
            this.m_PowerVsSymbolGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.NoLimits;
            this.m_PowerVsSymbolGraph.DrawLineWidth = 0F;
            this.m_PowerVsSymbolGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Dot;
            this.m_PowerVsSymbolGraph.DrawShapeSize = 180;
            this.m_PowerVsSymbolGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Empty;
            this.m_PowerVsSymbolGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_PowerVsSymbolGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Solid;
            this.m_PowerVsSymbolGraph.DrawSymPilotSize = 15F;
            this.m_PowerVsSymbolGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Solid;
            this.m_PowerVsSymbolGraph.DrawSymStateSize = 15F;
            this.m_PowerVsSymbolGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Shape;
            this.m_PowerVsSymbolGraph.GraticuleOn = true;
            this.m_PowerVsSymbolGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_PowerVsSymbolGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_PowerVsSymbolGraph.GridBorderLineWidth = 2F;
            this.m_PowerVsSymbolGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Rectangle;
            this.m_PowerVsSymbolGraph.GridColor = System.Drawing.Color.Gray;
            this.m_PowerVsSymbolGraph.GridLineWidth = 1F;
            this.m_PowerVsSymbolGraph.GridText = new string[] {""};
            this.m_PowerVsSymbolGraph.GridVisible = true;
            this.m_PowerVsSymbolGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.LinearAutoCalc;
            this.m_PowerVsSymbolGraph.GridXMaxDecades = 10D;
            this.m_PowerVsSymbolGraph.GridXTicks = ((short)(10));
            this.m_PowerVsSymbolGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.LinearAutoCalc;
            this.m_PowerVsSymbolGraph.GridYTicks = ((short)(10));
            this.m_PowerVsSymbolGraph.IsChanged = false;
            this.m_PowerVsSymbolGraph.IsCustomerMarker = false;
            this.m_PowerVsSymbolGraph.IsKeyTranslateEnable = false;
            this.m_PowerVsSymbolGraph.IsRefreshOnChanged = true;
            this.m_PowerVsSymbolGraph.Location = new System.Drawing.Point(0, 0);
            this.m_PowerVsSymbolGraph.MkrColor = System.Drawing.Color.Red;
            this.m_PowerVsSymbolGraph.MkrIsOnDataPoint = true;
            this.m_PowerVsSymbolGraph.MkrsCount = 0;
            this.m_PowerVsSymbolGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.MarkerShape;
            this.m_PowerVsSymbolGraph.MkrsIsAnnotVisible = true;
            this.m_PowerVsSymbolGraph.MkrsIsCustom = true;
            this.m_PowerVsSymbolGraph.MkrsIsKeyEnable = true;
            this.m_PowerVsSymbolGraph.MkrsIsMouseEnable = true;
            this.m_PowerVsSymbolGraph.MkrsLineWidth = 0F;
            this.m_PowerVsSymbolGraph.MkrVisible = false;
            this.m_PowerVsSymbolGraph.Name = "m_PowerVsSymbolGraph";
            this.m_PowerVsSymbolGraph.NumHDisplayLines = 2;
            this.m_PowerVsSymbolGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Hz;
            this.m_PowerVsSymbolGraph.SclXDataMax = 10000000D;
            this.m_PowerVsSymbolGraph.SclXDataMin = 1000000D;
            this.m_PowerVsSymbolGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Fixed;
            this.m_PowerVsSymbolGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.V;
            this.m_PowerVsSymbolGraph.SclYMax = 0D;
            this.m_PowerVsSymbolGraph.SclYMin = -120D;
            this.m_PowerVsSymbolGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Fixed;
            this.m_PowerVsSymbolGraph.SelectedMarker = 1;
            this.m_PowerVsSymbolGraph.SelectedTrace = 1;
            this.m_PowerVsSymbolGraph.Size = new System.Drawing.Size(376, 256);
            this.m_PowerVsSymbolGraph.TabIndex = 1;
            this.m_PowerVsSymbolGraph.Title = "";
            this.m_PowerVsSymbolGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_PowerVsSymbolGraph.Text = "iqErrorVsSymbolGraph1";
            this.m_PowerVsSymbolGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_PowerVsSymbolGraph.YCenter = null;
            this.Controls.Add(this.m_PowerVsSymbolGraph);
            //
            // SymbolPowerControl
            //
            this.Name = "SymbolPowerControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this.m_PowerVsSymbolGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
    }
}
