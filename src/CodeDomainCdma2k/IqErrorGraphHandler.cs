//////////////////////////////////////////////////////////////////////////
// Creates Graphical Display of IqError Main Overlay Measurement .
//////////////////////////////////////////////////////////////////////////
using System;
using System.Windows.Forms;
using Agilent.SA.EventConnection;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Measurement.HandlerHelpers;
using Agilent.SA.Physics;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Vsa;
using Agilent.SA.Vsa.CodeDomainCdma2k;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Keeps one IqErrorVsSymbolGraph in step with a trace and with per-graph scale parameters held
    /// in a data dictionary. The constructor only styles the graph. InitializeParameters must run
    /// next: it resolves every parameter and subscribes the handlers, and the handlers read those
    /// fields. Each handler queues its work on the UI thread through SafeBeginInvoke rather than
    /// touching the controls from the caller's thread.
    /// </summary>
    public class IqErrorGraphHandler
    {
        #region Member var definitions

        private delegate void RefreshGraphsDel();            
        /// <summary>
        /// Index into the graph's Traces collection of the single trace this handler draws.
        /// </summary>
        public const int    PRIMARY_TRACE = 0;                                                                                
        
        // Member variable definitions                                                                                       
        private Agilent.SA.Application.Controls.ResultControl m_iqErrorResultControl;                       
        private Agilent.SA.Graph.IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph;      
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;                                                           
        /// <summary>
        /// Mirrors the shared "DirtyMarker" boolean, and the graph's dirty marker follows its
        /// value.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_dirtyFlag;                                                              
        /// <summary>
        /// Selects which element of m_traceArray this graph plots, so several handlers can read
        /// different traces from one array.
        /// </summary>
        private int m_traceIndex;                                                                                           
        private delegate void TraceUpdateDel(object sender, EventArgs e);  
        /// <summary>
        /// The grid always spans ten divisions, so the scale methods multiply the per-division size
        /// by this to get the full axis span.
        /// </summary>
        public const int NUM_OF_DIVS = 10;                                                                                  
        private Keysight.SA.Data.IDoubleParameter m_yScaleDiv;                                                               
        private Keysight.SA.Data.IDoubleParameter m_yScaleRef;                                                               
        private Keysight.SA.Data.IEnumParameter m_yScaleRefPos;                                                              
        private Keysight.SA.Data.IBooleanParameter m_yScaleAuto;                                                             
        private Keysight.SA.Data.IDoubleParameter m_xScaleDiv;                                                               
        private Keysight.SA.Data.IDoubleParameter m_xScaleRef;                                                               
        private Keysight.SA.Data.IEnumParameter m_xScaleRefPos;                                                              
        private Keysight.SA.Data.IBooleanParameter m_xScaleAuto;                                                             
        private Keysight.SA.Data.SAListParameterArray<float> m_traceArray;                                                           
        private delegate void ValueChangedDel(object sender, EventArgs e);        
        /// <summary>
        /// Raised after a "TraceResults" refresh request has queued a redraw of the graph.
        /// </summary>
        public event EventHandler TraceRefreshed;
        public const int DEFAULT_XTITLE_LOC_X = 200;                                                                        
        public const int DEFAULT_XTITLE_LOC_Y = 262;   

        #endregion

        #region Constructor/Parameter Initialization

        // Constructor 
        public IqErrorGraphHandler(Agilent.SA.Application.Controls.ResultControl iqErrorResultControl,
            Agilent.SA.Graph.IqErrorVsSymbolGraph iqErrorVsSymbolGraph, string graphTitle, Agilent.SA.Types.YUnitType yUnit)
        {
            m_iqErrorResultControl = iqErrorResultControl;                                        
            m_iqErrorVsSymbolGraph = iqErrorVsSymbolGraph;                      
            InitializeGraph(graphTitle, yUnit);      
        }

        /// <summary>
        /// Each scale parameter is looked up by appending graphName to a display-name prefix, so
        /// several graphs can share one dictionary with their own scale settings. The parameters
        /// must be fetched before ConnectEventsToMgr, because the manager is handed the parameter
        /// objects themselves.
        /// </summary>
        public void InitializeParameters(Agilent.SA.InstInterfaces.IDataDictionary data, Agilent.SA.Application.EventConnectionManager eventConnectionMgr,
            int traceIndex, String graphName)
        {
            m_data = data;
            m_traceIndex = traceIndex;

            m_yScaleDiv = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(DisplayNameStrings.YScaleDiv + graphName);
            m_yScaleRef = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(DisplayNameStrings.YScaleRef + graphName);
            m_yScaleRefPos = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>(DisplayNameStrings.YScaleRefPos + graphName);
            m_yScaleAuto = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>(DisplayNameStrings.YScaleAuto + graphName);
            m_xScaleDiv = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(DisplayNameStrings.XScaleDiv + graphName);
            m_xScaleRef = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(DisplayNameStrings.XScaleRef + graphName);
            m_xScaleRefPos = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>(DisplayNameStrings.XScaleRefPos + graphName);
            m_xScaleAuto = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>(DisplayNameStrings.XScaleAuto + graphName);
            // This name has no graphName suffix, so every handler using the same dictionary reacts
            // to the same flag.
            m_dirtyFlag = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");

            InitializeResultObjects();      
            ConnectEventsToMgr(eventConnectionMgr);
        }
        #endregion

        #region Initializing Objects

        /// <summary>
        /// Called from the constructor. An override therefore runs before any constructor body of a
        /// derived class has executed.
        /// </summary>
        protected virtual void InitializeGraph(string graphTitle, YUnitType yUnit)
        {
            m_iqErrorVsSymbolGraph.Title = graphTitle;
            m_iqErrorVsSymbolGraph.YRef.UnitType = yUnit;
            m_iqErrorVsSymbolGraph.CDraw.SymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.SimpleDot;
            m_iqErrorVsSymbolGraph.CDraw.SymColor = System.Drawing.Color.Blue;
            m_iqErrorVsSymbolGraph.CDraw.ShapeSize = 50;
        }

        private void InitializeResultObjects()
        {
            m_traceArray = m_data.SafeGet<Keysight.SA.Data.SAListParameterArray<float>>(NameStrings.TraceArray);
        }

        private void ConnectEventsToMgr(Agilent.SA.Application.EventConnectionManager eventConnectionMgr)
        {
            eventConnectionMgr.Add(m_yScaleDiv, YScaleRange_ValueChanged);
            eventConnectionMgr.Add(m_yScaleRef, YScaleRange_ValueChanged);
            // A change of Y reference position reaches the auto handler, so it rescales only while
            // auto Y is on. The X reference position below goes to the range handler instead and
            // rescales only while auto X is off.
            eventConnectionMgr.Add(m_yScaleRefPos, YScaleAuto_ValueChanged);
            eventConnectionMgr.Add(m_yScaleAuto, YScaleAuto_ValueChanged);

            eventConnectionMgr.Add(m_xScaleDiv, XScaleRange_ValueChanged);
            eventConnectionMgr.Add(m_xScaleRef, XScaleRange_ValueChanged);
            eventConnectionMgr.Add(m_xScaleRefPos, XScaleRange_ValueChanged);
            eventConnectionMgr.Add(m_xScaleAuto, XScaleAuto_ValueChanged);

            eventConnectionMgr.Add(m_dirtyFlag, DirtyFlag_ValueChanged);
        }
        #endregion

        #region specific methods

        /// <summary>
        /// Derives the Y span from the reference level, the per-division size and where the
        /// reference sits. For example, ref 10, div 2 and centre give top 10 + 2*10/2 = 20 and
        /// bottom 0. A top position would give 10 down to -10.
        /// </summary>
        private void SetAutoYScale()
        {
            double refLevel = m_yScaleRef.Value;
            double div = m_yScaleDiv.Value;

            double topValue, bottomValue;

            if ((YRefPosition)m_yScaleRefPos.Value == YRefPosition.top)
            {
                topValue = refLevel;
                bottomValue = refLevel - div * NUM_OF_DIVS;
            }
            else if ((YRefPosition)m_yScaleRefPos.Value == YRefPosition.center)
            {
                topValue = refLevel + div * NUM_OF_DIVS / 2;
                bottomValue = refLevel - div * NUM_OF_DIVS / 2;
            }
            else //bottom
            {
                topValue = refLevel + div * NUM_OF_DIVS;
                bottomValue = refLevel;
            }

            m_iqErrorVsSymbolGraph.SetUpYRange(bottomValue, topValue);
            m_iqErrorVsSymbolGraph.YRef.Value = refLevel;
        }

        /// <summary>
        /// Treats the enum value as the number of divisions the reference sits below the top. With
        /// ref 0, div 5 and value 3, refPos is 7, so the bottom is -35 and the top is 15. Value 0
        /// puts the reference at the top edge.
        /// </summary>
        private void SetManualYScale()
        {
            int refPos = NUM_OF_DIVS - (int)m_yScaleRefPos.Value;
            double bottomVal = m_yScaleRef.Value - refPos * m_yScaleDiv.Value;
            double topVal = m_yScaleRef.Value + (NUM_OF_DIVS - refPos) * m_yScaleDiv.Value;

            m_iqErrorVsSymbolGraph.SetUpYRange(bottomVal, topVal);
            m_iqErrorVsSymbolGraph.YRef.Value = m_yScaleRef.Value;
        }

        /// <summary>
        /// Spans the X axis from 0 to Length-1 so that each point lands on an integer symbol index;
        /// 384 points give 0..383. With no data it returns early and keeps the previous X range and
        /// labels.
        /// </summary>
        private void SetAutoXScale()
        {
            Keysight.Ccl.Api.UI.ListValue resultListValue = m_traceArray[m_traceIndex].Value;   // May return Null if not data.

            if (resultListValue == null)
                return;

            double xLeftVal = 0;
            double xRightVal;

            xRightVal = resultListValue.Length - 1;

            m_iqErrorVsSymbolGraph.SetUpXRange(xLeftVal, xRightVal);
            m_iqErrorVsSymbolGraph.XLeftText.Value = xLeftVal;
            m_iqErrorVsSymbolGraph.XRightText.Value = xRightVal;
        }
        /// <summary>
        /// Here the enum value counts divisions from the left edge, the opposite of the Y
        /// calculation. With ref 100, div 12.5 and position 5, the range is 37.5..162.5, widened to
        /// 37..163 by the Floor and Ceiling below.
        /// </summary>
        private void SetManualXScale()
        {
            // "X" Scale Handling
            int refPos = (int)m_xScaleRefPos.Value;
            double xLeftVal = m_xScaleRef.Value - refPos * m_xScaleDiv.Value;
            double xRightVal = m_xScaleRef.Value + (NUM_OF_DIVS - refPos) * m_xScaleDiv.Value;
            
            // Make sure scale is not out of symbol/slot range
            xLeftVal = System.Math.Floor(xLeftVal);
            xRightVal = System.Math.Ceiling(xRightVal);

            m_iqErrorVsSymbolGraph.SetUpXRange(xLeftVal, xRightVal);
            m_iqErrorVsSymbolGraph.XLeftText.Value = xLeftVal;
            m_iqErrorVsSymbolGraph.XRightText.Value = xRightVal;
        }
        /// <summary>
        /// Redraws are queued on the graph's own thread, so a call from another queued handler runs
        /// after that handler returns. The legend is refreshed before the full redraw.
        /// </summary>
        private void RefreshGraphs()
        {

            m_iqErrorVsSymbolGraph.SafeBeginInvoke(new MethodInvoker(()=>
            {
            m_iqErrorVsSymbolGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Legend);
            m_iqErrorVsSymbolGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Full);
            }));
        }
        #endregion

        #region eventManagement

        /// <summary>
        /// Scales are applied before the data check so that axis changes show even when there is no
        /// data. Null or empty data returns after rescaling and leaves the trace as it was. Auto X
        /// reads the length of the same trace element that is plotted below.
        /// </summary>
        public void OnTraceDataUpdate(object sender, EventArgs e)
        {
            m_iqErrorResultControl.SafeBeginInvoke(new MethodInvoker(()=>
            {
            if (m_yScaleAuto.Value)    SetAutoYScale();
            else                       SetManualYScale();

            if (m_xScaleAuto.Value)    
                SetAutoXScale();
            else                
                SetManualXScale();

            Keysight.SA.Data.SAListValue<float> resultListValue = m_traceArray[m_traceIndex].Value;

            if (resultListValue == null || resultListValue.Length == 0)      // May return Null if not data.
                return;

            if (resultListValue.Length != 0)
                m_iqErrorVsSymbolGraph.Traces[PRIMARY_TRACE].On = true;
            else
                m_iqErrorVsSymbolGraph.Traces[PRIMARY_TRACE].On = false;

            // Hands the whole list to the primary trace, passing its length for both count
            // arguments.
            m_iqErrorVsSymbolGraph.Traces[PRIMARY_TRACE].Update(0, 1, resultListValue, resultListValue.Length, resultListValue.Length);
            }));
        }

        /// <summary>
        /// The cast throws InvalidCastException for any other EventArgs type. Only "TraceResults"
        /// requests do anything. Subscribers to TraceRefreshed may run before the queued redraw has
        /// been drawn.
        /// </summary>
        public void OnRefresh(object sender, EventArgs e)
        {
            RefreshEventArgs rea = (RefreshEventArgs)e;

            if (rea != null)
            {
                m_iqErrorResultControl.SafeBeginInvoke(new MethodInvoker(()=>
                {
                switch (rea.RefreshType)
                {
                    case "TraceResults":
                            RefreshGraphs();
                            if (TraceRefreshed != null)
                            {
                                TraceRefreshed(this, EventArgs.Empty);
                            }
                            break;
                }
                }));
            }
        }

        /// <summary>
        /// In auto mode the range is left alone until the next trace update or auto toggle, but the
        /// graph is still redrawn.
        /// </summary>
        public void YScaleRange_ValueChanged(object sender, EventArgs e)
        {
            m_iqErrorResultControl.SafeBeginInvoke(new MethodInvoker(()=>
            {
            if (!m_yScaleAuto.Value) SetManualYScale();               
            RefreshGraphs();
            }));
        }

        /// <summary>
        /// Turning auto off does not reapply the manual scale here. That happens on the next range
        /// change or trace update.
        /// </summary>
        public void YScaleAuto_ValueChanged(object sender, EventArgs e)
        {
            m_iqErrorResultControl.SafeBeginInvoke(new MethodInvoker(()=>
            {
            if (m_yScaleAuto.Value) SetAutoYScale();
            RefreshGraphs();
            }));
        }

        /// <summary>
        /// As for Y, a range change rescales only in manual mode, but the graph is always redrawn.
        /// </summary>
        public void XScaleRange_ValueChanged(object sender, EventArgs e)
        {
            m_iqErrorResultControl.SafeBeginInvoke(new MethodInvoker(()=>
            {
            if (!m_xScaleAuto.Value) SetManualXScale();
            RefreshGraphs();
            }));
        }

        /// <summary>
        /// Recomputes from the current trace length only when auto is turned on. Turning it off
        /// waits for a range change or trace update.
        /// </summary>
        public void XScaleAuto_ValueChanged(object sender, EventArgs e) 
        {
            m_iqErrorResultControl.SafeBeginInvoke(new MethodInvoker(()=>
            {
            if (m_xScaleAuto.Value) SetAutoXScale();
            RefreshGraphs();
            }));
        }

        // DirtyFlag 
        private void DirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            // Invalidate(false) repaints the graph without invalidating its child controls, which
            // is lighter than the full refresh used for scale changes.
            m_iqErrorResultControl.SafeBeginInvoke(new MethodInvoker(()=>
            {
            m_iqErrorVsSymbolGraph.DirtyMarker.Visible = m_dirtyFlag.Value;
            m_iqErrorVsSymbolGraph.Invalidate(false);
            }));
        }

        #endregion

        #region Resources Not Used Yet 
        public void PrepareResources()
        {
        }
        public void ReleaseResources()
        {
        }
        #endregion

    }
}
