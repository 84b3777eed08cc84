/*
 * Draws one IQ error graph from measurement data. It turns per-graph scale parameters into axis
 * ranges, plots a float trace array capped at a result length and shifted by an offset, and
 * mirrors a shared dirty flag onto the graph's marker. The owner builds it with a result control
 * and a graph, calls InitializeParameters to look up parameters in the data dictionary, then calls
 * ConnectEventsToMgr to subscribe and apply the current values. DisconnectEventsToMgr undoes the
 * subscriptions. Each event handler hands its work as a delegate to ControlsHelper.SafeBeginInvoke
 * with the result control.
 */
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using System.Windows.Forms;
using Xsa.Presentation.DrawEngineBase;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.WlanEvm
{
    using RefreshType = Agilent.SA.Graph.DrawEngine.RefreshType;
    using SymbolDrawType = Agilent.SA.Graph.DrawEngine.SymbolDrawType;
    /// <summary>
    /// One instance serves one graph; the graphName given to InitializeParameters selects which set
    /// of scale parameters it follows.
    /// </summary>
    public class IqErrorGraphHandler
    {
        private delegate void TraceUpdateDel(object sender, EventArgs e);
        private delegate void ValueChangedDel(object sender, EventArgs e);
        private delegate void RefreshGraphsDel();

        public const int PRIMARY_TRACE = 0;
        /// <summary>
        /// Each axis always spans this many divisions: SetYScale and SetXScale build a range
        /// exactly NUM_OF_DIVS times the per-division value wide.
        /// </summary>
        public const int NUM_OF_DIVS = 10;
        public const int DEFAULT_XTITLE_LOC_X = (int)(200);
        public const int DEFAULT_XTITLE_LOC_Y = (int)(262);

        /// <summary>
        /// Passed to ControlsHelper.SafeBeginInvoke by every handler; after construction the graph
        /// is only changed inside those delegates.
        /// </summary>
        private ResultControl m_iqErrorResultControl; 
        private IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph;
        private IDataDictionary m_data;
        private EventConnectionManager m_eventConnectionManager; 

        /// <summary>
        /// The shared "DirtyMarker" boolean; its value sets whether the graph's DirtyMarker is
        /// visible.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_dirtyFlag;

        private string m_traceName;

        /// <summary>
        /// The offset becomes the x position of the first plotted point, and the interval caps how
        /// many points OnTraceDataUpdate passes to the trace.
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_MeasOffset;
        private Keysight.SA.Data.IIntParameter m_MeasInterval;

        private object m_lock = new object();

        //Scale Controls: X and Y
        private Keysight.SA.Data.IDoubleParameter m_yScaleDiv;
        private Keysight.SA.Data.IDoubleParameter m_yScaleRef;
        private Keysight.SA.Data.IEnumParameter m_yScaleRefPos;
        private Keysight.SA.Data.IDoubleParameter m_xScaleDiv;
        private Keysight.SA.Data.IDoubleParameter m_xScaleRef;
        private Keysight.SA.Data.IEnumParameter m_xScaleRefPos;

        /// <summary>
        /// Float samples for trace 0, looked up by trace name in InitializeResultObjects; when it
        /// is null, OnTraceDataUpdate only refreshes the graph.
        /// </summary>
        private Keysight.SA.Data.SAListParameter<float> m_traceArray;

        /// <summary>
        /// InitializeGraph is virtual and runs here, so an override executes before the body of any
        /// derived constructor.
        /// </summary>
        public IqErrorGraphHandler(ResultControl iqErrorResultControl, IqErrorVsSymbolGraph iqErrorVsSymbolGraph, string graphTitle, YUnitType yUnit)
        {
            m_iqErrorResultControl = iqErrorResultControl;
            m_iqErrorVsSymbolGraph = iqErrorVsSymbolGraph; 
            InitializeGraph(graphTitle, yUnit);
        }
        
        /// <summary>
        /// Scale parameters are looked up by appending graphName to each base name, so every graph
        /// keeps its own scaling, while the offset, result length and "DirtyMarker" are shared by
        /// all graphs. This must run before ConnectEventsToMgr, DisconnectEventsToMgr or
        /// OnTraceDataUpdate, which all read these fields.
        /// </summary>
        public void InitializeParameters(IDataDictionary data, 
                                         EventConnectionManager eventConnectionMgr, 
                                         string traceName, 
                                         string graphName)
        {
            m_data = data;
            m_traceName = traceName;
            m_eventConnectionManager = eventConnectionMgr;

            m_MeasOffset = m_data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.MeasOffset);
            m_MeasInterval = m_data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.ActuralResultLen);

            m_yScaleDiv = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.YScaleDiv + graphName);
            m_yScaleRef = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.YScaleRef + graphName);
            m_yScaleRefPos = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.YScaleRefPos + graphName);

            m_xScaleDiv = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.XScaleDiv + graphName);
            m_xScaleRef = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.XScaleRef + graphName);
            m_xScaleRefPos = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.XScaleRefPos + graphName);

            m_dirtyFlag = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
            InitializeResultObjects();
        }

        //Sets the graph from the QuadView results that's being refreshed to show results
        protected virtual void InitializeGraph(string graphTitle, YUnitType yUnit) 
        {
            m_iqErrorVsSymbolGraph.Title = graphTitle;
            m_iqErrorVsSymbolGraph.YRef.UnitType = yUnit;
            // Each sample is drawn as a blue X; ShapeSize 50 holds only until OnTraceDataUpdate
            // first sets it to 80 or 100.
            m_iqErrorVsSymbolGraph.CDraw.SymType = SymbolDrawType.X;
            m_iqErrorVsSymbolGraph.CDraw.SymColor = System.Drawing.Color.Blue;
            m_iqErrorVsSymbolGraph .CDraw.ShapeSize = 50;
        }

        private void InitializeResultObjects()
        {
            m_traceArray = m_data.SafeGet<SAListParameter<float>>(m_traceName);
        }

        /// <summary>
        /// One handler per axis is shared by its three parameters, so a change to any of them
        /// recomputes the whole range.
        /// </summary>
        public void ConnectEventsToMgr()
        {
            EventHandler yScaleHandler = new EventHandler(YScaleChanged);
            m_eventConnectionManager.Add(m_yScaleDiv, yScaleHandler);
            m_eventConnectionManager.Add(m_yScaleRef, yScaleHandler);
            m_eventConnectionManager.Add(m_yScaleRefPos, yScaleHandler);

            EventHandler xScaleHandler = new EventHandler(XScaleChanged);
            m_eventConnectionManager.Add(m_xScaleDiv, xScaleHandler);
            m_eventConnectionManager.Add(m_xScaleRef, xScaleHandler);
            m_eventConnectionManager.Add(m_xScaleRefPos, xScaleHandler);


            m_eventConnectionManager.Add(m_dirtyFlag, new EventHandler(DirtyFlagValueChanged));

            // Calling each handler once applies the current dirty flag and scale values, so the
            // graph is correct before any parameter changes.
            DirtyFlagValueChanged(this, EventArgs.Empty);
            YScaleChanged(this, EventArgs.Empty);
            XScaleChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Removes the same seven parameters that ConnectEventsToMgr added, keyed by parameter.
        /// </summary>
        public void DisconnectEventsToMgr()
        {
            m_eventConnectionManager.Remove(m_yScaleDiv);
            m_eventConnectionManager.Remove(m_yScaleRef);
            m_eventConnectionManager.Remove(m_yScaleRefPos);

            m_eventConnectionManager.Remove(m_xScaleDiv);
            m_eventConnectionManager.Remove(m_xScaleRef);
            m_eventConnectionManager.Remove(m_xScaleRefPos);

            m_eventConnectionManager.Remove(m_dirtyFlag);
        }

        /// <summary>
        /// Example: a reference of 0, 1 per division and a position value of 7 give refPosFromTop
        /// 3, so min = 0 - 3*1 = -3 and max = 0 + 7*1 = 7.
        /// </summary>
        private void SetYScale()
        {
            int refPos = (int)(object)m_yScaleRefPos.Value; 
            int refPosFromTop = NUM_OF_DIVS - (int)(object)m_yScaleRefPos.Value;

            double min = m_yScaleRef.Value - ((refPosFromTop) * m_yScaleDiv.Value);
            double max = m_yScaleRef.Value + ((NUM_OF_DIVS - refPosFromTop) * m_yScaleDiv.Value);

            m_iqErrorVsSymbolGraph.SetUpYRange(min, max);
            m_iqErrorVsSymbolGraph.YRef.Value = m_yScaleRef.Value;
        }

        /// <summary>
        /// Example: a reference of 0, 2.5 per division and a position value of 1 give min = -2.5
        /// and max = 0 + 9*2.5 = 22.5, which rounding turns into -3 and 23.
        /// </summary>
        private void SetXScale()
        {
            int refPos = (int)(object)m_xScaleRefPos.Value;

            double min = m_xScaleRef.Value  - refPos * m_xScaleDiv.Value;
            double max = m_xScaleRef.Value + ((NUM_OF_DIVS - refPos) * m_xScaleDiv.Value);

            // Rounding outward keeps integer axis ends, so the span can grow past ten divisions
            // but never shrinks below the computed range.
            min = Math.Floor(min);
            max = Math.Ceiling(max);

            m_iqErrorVsSymbolGraph.SetUpXRange(min, max);
            m_iqErrorVsSymbolGraph.XLeftText.Value = min;
            m_iqErrorVsSymbolGraph.XRightText.Value = max;
        }

        /// <summary>
        /// Updates trace 0 from the latest array, then redraws the traces.
        /// </summary>
        public void OnTraceDataUpdate(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_iqErrorResultControl, delegate()
            {
                if (m_traceArray != null)
                {
                    int measPntCnt = m_traceArray.Value.Length;
                    // An empty array hides trace 0 rather than drawing nothing.
                    if (measPntCnt == 0)
                        m_iqErrorVsSymbolGraph.Traces[0].On = false;
                    else
                        m_iqErrorVsSymbolGraph.Traces[0].On = true;

                    // Example: 1500 samples with a result length of 1000 plot only the first 1000.
                    if (measPntCnt > m_MeasInterval.Value)
                        measPntCnt = m_MeasInterval.Value;

                    // A single point is drawn larger (100) than points in a series (80).
                    if (measPntCnt == 1)
                        m_iqErrorVsSymbolGraph.CDraw.ShapeSize = 100;
                    else
                        m_iqErrorVsSymbolGraph.CDraw.ShapeSize = 80;

                    // The x axis starts at the measurement offset and steps by one per sample, so
                    // sample i is drawn at offset + i.
                    m_iqErrorVsSymbolGraph.Traces[0].Update(m_MeasOffset.Value,
                      1, // Element sample period should always be 1.
                      m_traceArray.Value, measPntCnt, measPntCnt);
                }
                // This runs even when no trace array was found, so the traces are still redrawn.
                m_iqErrorVsSymbolGraph.Refresh(RefreshType.RefreshTraces);
            });
        }

        /// <summary>
        /// Raised only when OnRefresh receives a "TraceResults" refresh.
        /// </summary>
        public event EventHandler TraceRefreshed;
        /// <summary>
        /// Arguments that are not RefreshEventArgs are ignored, and so is every refresh type except
        /// "TraceResults".
        /// </summary>
        public void OnRefresh(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_iqErrorResultControl, delegate()
            {
                RefreshEventArgs newEvent = e as RefreshEventArgs;

                if (newEvent == null)
                {
                    return;
                }

                string refreshType = newEvent.RefreshType;

                switch (refreshType)
                {
                    case ("TraceResults"):
                        if (TraceRefreshed != null)
                        {
                            TraceRefreshed(this, EventArgs.Empty);
                        }
                        break;
                }
            });
        }

        #region Scaling Methods

        /// <summary>
        /// The new range is set before both refreshes, so the clear and the redraw use the updated
        /// axis.
        /// </summary>
        public void YScaleChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_iqErrorResultControl, delegate()
            {
                SetYScale();
                m_iqErrorVsSymbolGraph.Refresh(RefreshType.RefreshGraph); // clear area
                m_iqErrorVsSymbolGraph.Refresh(RefreshType.RefreshTraces); // draw traces
            });
        }

        /// <summary>
        /// Same order as YScaleChanged, using the rounded X range from SetXScale.
        /// </summary>
        public void XScaleChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_iqErrorResultControl, delegate()
            {
                SetXScale();
                m_iqErrorVsSymbolGraph.Refresh(RefreshType.RefreshGraph); // clear area
                m_iqErrorVsSymbolGraph.Refresh(RefreshType.RefreshTraces); // draw traces
            });
        }
        #endregion

        /// <summary>
        /// Reads the flag value when the delegate runs and invalidates the graph so the marker
        /// change is repainted.
        /// </summary>
        private void DirtyFlagValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_iqErrorResultControl, delegate()
            {
                m_iqErrorVsSymbolGraph.DirtyMarker.Visible = m_dirtyFlag.Value;
                m_iqErrorVsSymbolGraph.Invalidate();
            });
        }

        public void PrepareResources() { }
        public void ReleaseResources() { }
    }
    
}
