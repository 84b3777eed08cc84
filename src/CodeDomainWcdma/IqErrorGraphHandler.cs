/*
 * Drives one IQ-error-versus-symbol graph from instrument data parameters. The constructor styles
 * the graph. InitializeParameters must then be called: it looks up the per-graph scale parameters,
 * the dirty-marker flag and the trace array, and registers the change handlers that read those
 * fields. Scale handlers recompute the X or Y range from reference, per-division and
 * reference-position values and then request a redraw. OnTraceDataUpdate recomputes both axes,
 * copies the selected trace into a reused float buffer and loads it into the primary trace, while
 * OnRefresh redraws and raises TraceRefreshed; graph work is posted through
 * ControlsHelper.SafeBeginInvoke.
 */
using System;
using Agilent.SA.Graph;
using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.WcdmaEnums;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.Common.MemoryManager;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.Measurements.DemodMeasUtil;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    public class IqErrorGraphHandler
    {
        /// <summary>
        /// Index of the graph trace that OnTraceDataUpdate switches on or off and fills; no other
        /// trace is written here.
        /// </summary>
        public const int PRIMARY_TRACE = 0;

        /// <summary>
        /// Divisions across each axis; all four range calculations span ten times the per-division
        /// value.
        /// </summary>
        public const int NUM_OF_DIVS = 10;

        public const int DEFAULT_XTITLE_LOC_X = 200;
        public const int DEFAULT_XTITLE_LOC_Y = 262;

        private ResultControl m_iqErrorResultControl;
        private IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph;

        private IDataDictionary m_data;
        private IBooleanParameter m_dirtyFlag;

        /// <summary>
        /// Float copy of the latest trace, reused by ref across updates and dropped by
        /// ReleaseResources.
        /// </summary>
        private SpannedArray<float> m_trace;

        /// <summary>
        /// Selects the entry of m_traceArray this graph shows; both the auto X range and the trace
        /// copy read it.
        /// </summary>
        private int m_traceIndex;
        private IDoubleParameter m_yScaleDiv;
        private IDoubleParameter m_yScaleRef;
        private IEnumParameter m_yScaleRefPos;
        private IBooleanParameter m_yScaleAuto;

        private IDoubleParameter m_xScaleDiv;
        private IDoubleParameter m_xScaleRef;
        private IEnumParameter m_xScaleRefPos;
        private IBooleanParameter m_xScaleAuto;
        private SAListParameterArray<double> m_traceArray;

        /// <summary>
        /// The graph is styled here, but no parameters are bound until InitializeParameters runs,
        /// so events must not reach the handlers before that call.
        /// </summary>
        public IqErrorGraphHandler(ResultControl iqErrorResultControl, IqErrorVsSymbolGraph iqErrorVsSymbolGraph, string graphTitle, YUnitType yUnit)
        {
            m_iqErrorResultControl = iqErrorResultControl;
            m_iqErrorVsSymbolGraph = iqErrorVsSymbolGraph;

            // InitializeGraph is virtual, so an override in a derived class runs here, before that
            // class's own constructor body.
            InitializeGraph(graphTitle, yUnit);
        }

        // Designed For Child Class's Parameter To Send In.
        public void InitializeParameters(IDataDictionary data, EventConnectionManager eventConnectionMgr, int traceIndex, string graphName)
        {
            m_data = data;
            m_traceIndex = traceIndex;
            //these are put in as specific for each class so each can
            //have their own unique change of data.
            m_yScaleDiv = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + graphName);
            m_yScaleRef = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + graphName);
            m_yScaleRefPos = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + graphName);
            m_yScaleAuto = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + graphName);
            m_xScaleDiv = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + graphName);
            m_xScaleRef = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + graphName);
            m_xScaleRefPos = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + graphName);
            m_xScaleAuto = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + graphName);

            // The dirty flag is looked up without the graph-name suffix, so every graph bound to
            // the same dictionary shares it.
            m_dirtyFlag = m_data.SafeGet<IBooleanParameter>(Agilent.SA.Graph.GraphNameStrings.DirtyMarker);

            InitializeResultObjects();
            // Handlers are connected last, so every parameter field and the trace array are
            // already set when the first event can arrive.
            ConnectEventsToMgr(eventConnectionMgr);
        }

        #region Base Init

        virtual protected void InitializeGraph(string graphTitle, YUnitType yUnit)
        {
            m_iqErrorVsSymbolGraph.Title = graphTitle;
            m_iqErrorVsSymbolGraph.YRef.UnitType = yUnit;

            // Trace points are drawn as blue character symbols of size 50.
            m_iqErrorVsSymbolGraph.CDraw.SymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.CHARACTER;
            m_iqErrorVsSymbolGraph.CDraw.SymColor = Color.Blue;
            m_iqErrorVsSymbolGraph.CDraw.ShapeSize = 50;
        }

        private void InitializeResultObjects()
        {
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>(NameStrings.TraceArray);
        }
        #endregion

        #region Events

        //view remains as the key knower of events. 
        private void ConnectEventsToMgr(EventConnectionManager eventConnectionMgr)
        {
            // Div and reference changes go to the range handlers; the Y reference position is
            // routed to YScaleAuto_ValueChanged, while the X reference position goes to
            // XScaleRange_ValueChanged.
            eventConnectionMgr.Add(m_yScaleDiv, new EventHandler(YScaleRange_ValueChanged));
            eventConnectionMgr.Add(m_yScaleRef, new EventHandler(YScaleRange_ValueChanged));
            eventConnectionMgr.Add(m_yScaleRefPos, new EventHandler(YScaleAuto_ValueChanged));
            eventConnectionMgr.Add(m_yScaleAuto, new EventHandler(YScaleAuto_ValueChanged));

            eventConnectionMgr.Add(m_xScaleDiv, new EventHandler(XScaleRange_ValueChanged));
            eventConnectionMgr.Add(m_xScaleRef, new EventHandler(XScaleRange_ValueChanged));
            eventConnectionMgr.Add(m_xScaleRefPos, new EventHandler(XScaleRange_ValueChanged));
            eventConnectionMgr.Add(m_xScaleAuto, new EventHandler(XScaleAuto_ValueChanged));

            eventConnectionMgr.Add(m_dirtyFlag, new EventHandler(DirtyFlag_ValueChanged));
        }
        #endregion

        #region Scale update methods
        /// <summary>
        /// Uses the current reference and per-division values and places the ten divisions by the
        /// reference position: with reference 10 and 2 per division, TOP gives 10 down to -10,
        /// CENTER gives 20 down to 0, and any other position gives 10 up to 30.
        /// </summary>
        private void SetAutoYScale()
        {
            double autoYScaleRef = m_yScaleRef.Value;
            double autoYScaleDiv = m_yScaleDiv.Value;
            double yUpper;
            double yLower;

            if ((YRefPosition)m_yScaleRefPos.Value == YRefPosition.TOP)
            {
                yUpper = autoYScaleRef;
                yLower = autoYScaleRef - (autoYScaleDiv * NUM_OF_DIVS);
            }
            else if ((YRefPosition)m_yScaleRefPos.Value == YRefPosition.CENTER)
            {
                yUpper = autoYScaleRef + (autoYScaleDiv * NUM_OF_DIVS / 2);
                yLower = autoYScaleRef - (autoYScaleDiv * NUM_OF_DIVS / 2);
            }
            else
            {
                yUpper = autoYScaleRef + (autoYScaleDiv * NUM_OF_DIVS);
                yLower = autoYScaleRef;
            }
            m_iqErrorVsSymbolGraph.SetUpYRange(yLower, yUpper);
            m_iqErrorVsSymbolGraph.YRef.Value = autoYScaleRef;

        }

        private void SetManualYScale()
        {
            // The upper edge ends up (int)position divisions above the reference: with reference
            // 0, 1 per division and a position value of 5, ydivPos is 5 and the range is -5 to 5;
            // a value of 0 puts the reference at the top edge.
            int ydivPos = NUM_OF_DIVS - (int)m_yScaleRefPos.Value;
            double lY = m_yScaleRef.Value - ydivPos * m_yScaleDiv.Value;
            double uY = m_yScaleRef.Value + (NUM_OF_DIVS - ydivPos) * m_yScaleDiv.Value;
            m_iqErrorVsSymbolGraph.SetUpYRange(lY, uY);
            m_iqErrorVsSymbolGraph.YRef.Value = m_yScaleRef.Value;
        }

        /// <summary>
        /// Auto X spans the symbol indices of the current trace, 0 to Length - 1; a 256-point trace
        /// gives 0 to 255. A null trace leaves the range as it was, and an empty one gives an upper
        /// bound of -1.
        /// </summary>
        private void SetAutoXScale()
        {
            ListValue trace = m_traceArray[m_traceIndex].Value;
            if (trace == null)
            {
                return;
            }

            double lX = 0;
            double uX = (double)(trace.Length - 1);

            m_iqErrorVsSymbolGraph.SetUpXRange(lX, uX);

            m_iqErrorVsSymbolGraph.XLeftText.Value = lX;
            m_iqErrorVsSymbolGraph.XRightText.Value = uX;
        }

        /// <summary>
        /// Unlike the Y case, the position value counts divisions to the left of the reference, so
        /// 0 places the reference at the left edge.
        /// </summary>
        private void SetManualXScale()
        {
            int xdivPos = (int)m_xScaleRefPos.Value;

            double lX = m_xScaleRef.Value - xdivPos * m_xScaleDiv.Value;
            double uX = m_xScaleRef.Value + (NUM_OF_DIVS - xdivPos) * m_xScaleDiv.Value;

            // Bounds are widened to whole symbol indices: reference 0, 2.5 per division and
            // position 5 give -12.5 and 12.5, shown as -13 to 13.
            lX = Math.Floor(lX);
            uX = Math.Ceiling(uX);
            
            m_iqErrorVsSymbolGraph.SetUpXRange(lX, uX);

            m_iqErrorVsSymbolGraph.XLeftText.Value = lX;
            m_iqErrorVsSymbolGraph.XRightText.Value = uX;
        }

        #endregion

        #region Refresh Methods

        private delegate void RefreshGraphsDel();

        private void RefreshGraphs()
        {
            //some times we can't make sure the graph is visible on its parent, and calling refresh could cause a dialog
            ControlsHelper.SafeBeginInvoke(m_iqErrorVsSymbolGraph, delegate { m_iqErrorVsSymbolGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.LIST_SECTION); m_iqErrorVsSymbolGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.CHART_SECTION); });
        }
        #endregion

        #region Event Handlers

        private delegate void TraceUpdateDel(object sender, EventArgs e);
        public void OnTraceDataUpdate(object sender, EventArgs e)
        {
            // Scales are recomputed before the empty-data check, so axis limits follow settings
            // even when there is no trace to draw. Auto X reads the trace itself, so it sees the
            // same data as the copy below, and keeps its range while there is no trace.
            ControlsHelper.SafeBeginInvoke(m_iqErrorResultControl, delegate
            {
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

                // The trace is read after the scales are set, so an empty or missing trace returns
                // before the graph trace is updated and leaves the previous curve in place while
                // the axes still change.
                ListValue val = m_traceArray[m_traceIndex].Value;

                if (val == null || val.Length == 0)
                {
                    return;
                }

                // The buffer is passed by ref, so the call can replace m_trace.
                ListValueUtil.Copy<float>(val, ref m_trace);
                
                // The primary trace is switched on only when the copied buffer holds points.
                if (m_trace.Length != 0)
                {
                    m_iqErrorVsSymbolGraph.Traces[PRIMARY_TRACE].On = true;
                }
                else
                {
                    m_iqErrorVsSymbolGraph.Traces[PRIMARY_TRACE].On = false;
                }
                m_iqErrorVsSymbolGraph.Traces[PRIMARY_TRACE].Update(0, 1, m_trace, m_trace.Length, m_trace.Length);
            });
        }

        public void OnRefresh(object sender, EventArgs e)
        {
            // This is a direct cast: an argument of another type throws InvalidCastException,
            // while a null argument passes the cast and is caught by the check below.
            RefreshEventArgs rea = (RefreshEventArgs)e;
            if (rea != null)
            {
                ControlsHelper.SafeBeginInvoke(m_iqErrorResultControl, delegate
                {
                    string refreshType = rea.RefreshType;
                    // Only the "TraceResults" refresh type redraws the graph; other types, such as
                    // the "ScalarResults" refresh handled by IqErrorMetrics, are ignored here.
                    if (refreshType == "TraceResults")
                    {
                        RefreshGraphs();
                        // Subscribers are told after RefreshGraphs has requested the redraw.
                        if (TraceRefreshed != null)
                        {
                            TraceRefreshed(this, EventArgs.Empty);
                        }
                    }
                });
            }
        }

        private delegate void ValueChangedDel(object sender, EventArgs e);

        public void YScaleRange_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_iqErrorResultControl, delegate
            {
                //YScaleAuto needs to be off in order to change YScale
                if (!m_yScaleAuto.Value)
                {
                    SetManualYScale();
                }
                // The graph is redrawn in auto mode too; there the changed value takes effect at
                // the next trace update, which calls SetAutoYScale with it.
                RefreshGraphs();
            });
        }

        public void YScaleAuto_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_iqErrorResultControl, delegate
            {
                // Turning auto on applies the auto range at once. Turning it off changes nothing
                // until the next range event or trace update applies the manual values.
                if (m_yScaleAuto.Value)
                {
                    SetAutoYScale();
                }
                RefreshGraphs();
            });
        }

        public void XScaleRange_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_iqErrorResultControl, delegate
            {
                //XScaleAuto needs to be off in order to change XScale
                if (!m_xScaleAuto.Value)
                {
                    SetManualXScale();
                }
                RefreshGraphs();
            });
        }

        public void XScaleAuto_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_iqErrorResultControl, delegate
            {
                if (m_xScaleAuto.Value)
                {
                    // Turning auto on fits the X axis to the current trace length, as
                    // SetAutoXScale describes.
                    SetAutoXScale();
                }
                RefreshGraphs();
            });

        }
        private void DirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_iqErrorResultControl, delegate()
            {
                // The marker's visibility follows the shared dirty flag.
                m_iqErrorVsSymbolGraph.DirtyMarker.Visible = m_dirtyFlag.Value;

                //for some reason, we need to do an invalidate to get this image to show up on the control.
                m_iqErrorVsSymbolGraph.Invalidate(false);
            });
        }
        #endregion Event Handlers

        #region Resource Manage
        public void PrepareResources()
        {
        }

        public void ReleaseResources()
        {
            // Drops the cached buffer, so the next OnTraceDataUpdate passes a null reference to
            // ListValueUtil.Copy.
            m_trace = null;
        }
        #endregion Resource Manage

        /// <summary>
        /// Raised from OnRefresh after a "TraceResults" refresh of this graph.
        /// </summary>
        public event EventHandler TraceRefreshed;
    }        
}
