/*
 * Drives one IQ-error-versus-symbol graph from shared measurement parameters. The constructor
 * styles the graph. InitializeParameters then binds the per-graph scale parameters (names suffixed
 * with graphName), the dirty flag and the trace array, and DoConnectEvent hooks their change
 * events to the handlers. Active replays each handler once so the graph matches the current
 * settings. DrawResults first lets auto-scaling rewrite the scale parameters from trace-array
 * entry 6, then applies auto or manual X and Y ranges and copies the selected trace into the
 * graph. UI work is queued onto a control's thread through SafeBeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using System.Diagnostics;

using Keysight.SA.Data;
using Agilent.Common.MemoryManager;

using Keysight.Ccl.Api.UI;
using Xsa.Presentation.DrawEngineBase;
using Agilent.Common.Tbs.Memory;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Instrument.Shared.Utils;


namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    public class IqErrorGraphHandler
    {
        /// <summary>
        /// Index of the single graph trace that this handler fills.
        /// </summary>
        private const int PRIMARY_TRACE = 0;
        /// <summary>
        /// Divisions across each axis; every range below spans this many times the per-division
        /// value.
        /// </summary>
        private const int NUM_OF_DIVS = 10;
        private Agilent.SA.Application.Controls.ResultControl m_iqErrorResultControl;
        private Agilent.SA.Graph.IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph;
        private Keysight.SA.Data.IBooleanParameter m_dirtyFlag;

        /// <summary>
        /// Float copy of the selected trace, filled by ListValueUtil.Copy in DrawResults and passed
        /// to the graph trace.
        /// </summary>
        private SpannedArray<float> m_trace;

        /// <summary>
        /// Raised after a TraceResults refresh has queued the graph redraw.
        /// </summary>
        public event EventHandler TraceRefreshed;

        /// <summary>
        /// Entry of the trace array that this graph shows; set by InitializeParameters.
        /// </summary>
        private int m_traceIndex;

        /// <summary>
        /// Written false just before auto-scaling writes a new Y division or reference.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_YScaleAutoChangeable;
        private Keysight.SA.Data.IDoubleParameter m_yScaleDiv;
        private Keysight.SA.Data.IDoubleParameter m_yScaleRef;
        private Keysight.SA.Data.IEnumParameter m_yScaleRefPos;
        private Keysight.SA.Data.IBooleanParameter m_yScaleAuto;

        /// <summary>
        /// Written false just before auto-scaling writes a new X division or reference.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_XScaleAutoChangeable;
        private Keysight.SA.Data.IDoubleParameter m_xScaleDiv;
        private Keysight.SA.Data.IDoubleParameter m_xScaleRef;
        private Keysight.SA.Data.IEnumParameter m_xScaleRefPos;
        private Keysight.SA.Data.IBooleanParameter m_xScaleAuto;

        private IDataDictionary _data;
        private SAListParameterArray<double> m_traceArray;

        /// <summary>
        /// Keeps the data dictionary and both controls, then styles the graph; the parameter fields
        /// stay null until InitializeParameters runs.
        /// </summary>
        public IqErrorGraphHandler(Agilent.SA.Application.Controls.ResultControl iqErrorResultControl, Agilent.SA.Graph.IqErrorVsSymbolGraph iqErrorVsSymbolGraph, string graphTitle, YUnitType yUnit, IDataDictionary data)
        {
            _data = data;

            m_iqErrorResultControl = iqErrorResultControl;
            m_iqErrorVsSymbolGraph = iqErrorVsSymbolGraph;

            InitializeGraph(graphTitle, yUnit);
        }

        /// <summary>
        /// Looks up each scale parameter under its display name plus graphName, so each graph name
        /// has its own set of scale settings. This must run before DoConnectEvent, Active or
        /// DrawResults, which all read these fields.
        /// </summary>
        public void InitializeParameters(int traceIndex, string graphName)
        {
            m_traceIndex = traceIndex;

            m_YScaleAutoChangeable = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>(RLNameStringDisplay.YScaleAutoChangeable + graphName);
            m_yScaleDiv = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(RLNameStringDisplay.YScaleDiv + graphName);
            m_yScaleRef = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(RLNameStringDisplay.YScaleRef + graphName);
            m_yScaleRefPos = _data.SafeGet<Keysight.SA.Data.IEnumParameter>(RLNameStringDisplay.YScaleRefPos + graphName);
            m_yScaleAuto = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>(RLNameStringDisplay.YScaleAuto + graphName);

            m_XScaleAutoChangeable = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>(RLNameStringDisplay.XScaleAutoChangeable + graphName);
            m_xScaleDiv = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(RLNameStringDisplay.XScaleDiv + graphName);
            m_xScaleRef = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(RLNameStringDisplay.XScaleRef + graphName);
            m_xScaleRefPos = _data.SafeGet<Keysight.SA.Data.IEnumParameter>(RLNameStringDisplay.XScaleRefPos + graphName);
            m_xScaleAuto = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>(RLNameStringDisplay.XScaleAuto + graphName);          

            m_dirtyFlag = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");

            InitializeResultObjects();
        }

        /// <summary>
        /// Virtual, so a derived class can restyle the graph; here each point is drawn as a blue
        /// 7x7 box.
        /// </summary>
        protected virtual void InitializeGraph(string graphTitle, YUnitType yUnit)
        {
            m_iqErrorVsSymbolGraph.Title = graphTitle;
            m_iqErrorVsSymbolGraph.YRef.UnitType = yUnit;
            m_iqErrorVsSymbolGraph.CDraw.SymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Box7X7;
            m_iqErrorVsSymbolGraph.CDraw.SymColor = Color.Blue;
            m_iqErrorVsSymbolGraph.CDraw.ShapeSize = 50;
        }

        private void InitializeResultObjects() 
        {
            // Result
            m_traceArray = _data.SafeGet<SAListParameterArray<double>>(RLNameStringResults.TraceArray);
        }

        /// <summary>
        /// Each scale parameter is tied to the handler that recomputes its axis. The Y reference
        /// position goes to YScaleAutoValueChanged, so changing it reruns the full auto or manual Y
        /// setup.
        /// </summary>
        public void DoConnectEvent(EventConnectionManager ecm)
        {
            ecm.Add((IParameter)m_yScaleDiv, new EventHandler(YScaleRangeValueChanged));
            ecm.Add((IParameter)m_yScaleRef, new EventHandler(YScaleRangeValueChanged));
            ecm.Add((IParameter)m_yScaleRefPos, new EventHandler(YScaleAutoValueChanged));
            ecm.Add((IParameter)m_yScaleAuto, new EventHandler(YScaleAutoValueChanged));

            ecm.Add((IParameter)m_xScaleDiv, new EventHandler(XScaleRangeValueChanged));
            ecm.Add((IParameter)m_xScaleRef, new EventHandler(XScaleRangeValueChanged));
            ecm.Add((IParameter)m_xScaleRefPos, new EventHandler(XScaleRefPositionValueChanged));
            ecm.Add((IParameter)m_xScaleAuto, new EventHandler(XScaleAutoValueChanged));

            ecm.Add((IParameter)m_dirtyFlag, new EventHandler(DirtyFlagValueChanged));            
        }

        /// <summary>
        /// Removes the same nine parameters that DoConnectEvent added.
        /// </summary>
        public void DoDisconnectEvent(EventConnectionManager ecm)
        {
            ecm.Remove((IParameter)m_yScaleDiv);
            ecm.Remove((IParameter)m_yScaleRef);
            ecm.Remove((IParameter)m_yScaleRefPos);
            ecm.Remove((IParameter)m_yScaleAuto);

            ecm.Remove((IParameter)m_xScaleDiv);
            ecm.Remove((IParameter)m_xScaleRef);
            ecm.Remove((IParameter)m_xScaleRefPos);
            ecm.Remove((IParameter)m_xScaleAuto);
            
            ecm.Remove((IParameter)m_dirtyFlag);
        }

        /// <summary>
        /// Calls every change handler directly, so the graph picks up the current scale settings
        /// and dirty-flag state without waiting for a parameter event.
        /// </summary>
        public void Active()
        {
            YScaleRangeValueChanged(null, EventArgs.Empty);
            YScaleAutoValueChanged(null, EventArgs.Empty);

            XScaleRangeValueChanged(null, EventArgs.Empty);
            XScaleRefPositionValueChanged(null, EventArgs.Empty);
            XScaleAutoValueChanged(null, EventArgs.Empty);
            
            DirtyFlagValueChanged(null, EventArgs.Empty);
        }

        #region Implementation
        /// <summary>
        /// Places the ten-division Y window from the reference position. With ref 0 and 1 per
        /// division, Top gives -10 to 0, Middle gives -5 to 5, and any other position gives 0 to
        /// 10. The graph's Y reference label gets the reference value.
        /// </summary>
        private void SetAutoYScale()
        {
            double refLevel = m_yScaleRef.Value;                   
            double div = m_yScaleDiv.Value;
            double topVal, botVal;

            if ((YRefPosition)m_yScaleRefPos.Value == YRefPosition.Top)
            {
                topVal = refLevel;
                botVal = refLevel - (div * NUM_OF_DIVS);
            }
            else if ((YRefPosition)m_yScaleRefPos.Value == YRefPosition.Middle)
            {
                topVal = refLevel + (div * NUM_OF_DIVS / 2.0);
                botVal = refLevel - ((div * NUM_OF_DIVS) / 2.0);
            }
            else
            {
                topVal = refLevel + (div * NUM_OF_DIVS);
                botVal = refLevel;
            }

            m_iqErrorVsSymbolGraph.SetUpYRange(botVal, topVal);
            m_iqErrorVsSymbolGraph.YRef.Value = refLevel;
        }

        /// <summary>
        /// Turns the reference-position enum value into a count of divisions below the reference:
        /// refPos = 10 minus that value. The window runs refPos divisions below the reference and
        /// the rest above it. For example, ref 0, 2 per division and an enum value of 0 give refPos
        /// 10 and a window of -20 to 0.
        /// </summary>
        private void SetManualYScale()
        {
            int refPos = NUM_OF_DIVS - (int)m_yScaleRefPos.Value;
            double botVal = m_yScaleRef.Value - (refPos * m_yScaleDiv.Value);
            double topVal = m_yScaleRef.Value + ((NUM_OF_DIVS - refPos) * m_yScaleDiv.Value);

            m_iqErrorVsSymbolGraph.SetUpYRange(botVal, topVal);
            m_iqErrorVsSymbolGraph.YRef.Value = m_yScaleRef.Value;
        }

        /// <summary>
        /// X runs from 0 to the length of the selected trace, one unit per symbol; a null trace
        /// collapses the range to 0 to 0.
        /// </summary>
        private void SetAutoXScale()
        {
            ListValue preFrameIQ = m_traceArray[m_traceIndex].Value;
           
            double leftVal = 0.0;
            double rightVal = (preFrameIQ == null) ? 0.0 : (double)preFrameIQ.Length;

            m_iqErrorVsSymbolGraph.SetUpXRange(leftVal, rightVal);
            m_iqErrorVsSymbolGraph.XLeftText.Value = leftVal;
            m_iqErrorVsSymbolGraph.XRightText.Value = rightVal;
        }

        /// <summary>
        /// Here the enum value counts divisions left of the reference. With ref 100, 12.5 per
        /// division and value 5, the window is 37.5 to 162.5. It is widened to 37 to 163 so both
        /// edges fall on whole symbols.
        /// </summary>
        private void SetManualXScale()
        {
            int refPos = (int)m_xScaleRefPos.Value;                
            double leftVal = m_xScaleRef.Value - (refPos * m_xScaleDiv.Value);
            double rightVal = m_xScaleRef.Value + ((NUM_OF_DIVS - refPos) * m_xScaleDiv.Value);

            leftVal = Math.Floor(leftVal); // round down to next whole integer
            rightVal = Math.Ceiling(rightVal); // round up to next whole integer

            m_iqErrorVsSymbolGraph.SetUpXRange(leftVal, rightVal);
            m_iqErrorVsSymbolGraph.XLeftText.Value = leftVal;
            m_iqErrorVsSymbolGraph.XRightText.Value = rightVal;
        }
        
        private delegate void RefreshGraphsDel();
        /// <summary>
        /// Queues a settings refresh followed by a full refresh onto the graph's UI thread.
        /// </summary>
        private void RefreshGraphs()
        {
            ControlsHelper.SafeBeginInvoke(m_iqErrorVsSymbolGraph, delegate
            {
                m_iqErrorVsSymbolGraph.Refresh(RefreshType.Settings);
                m_iqErrorVsSymbolGraph.Refresh(RefreshType.Full);
            });
        }
        #endregion // Implementation

        #region DrawResults
        /// <summary>
        /// Scale parameters are adjusted first, so the auto or manual ranges applied next read the
        /// updated division and reference values. A null or empty trace returns after the ranges
        /// are set and leaves the graph's previous trace data in place.
        /// </summary>
        public void DrawResults()
        {
            UpdateXyScale();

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

            ListValue traceValue = m_traceArray[m_traceIndex].Value;
            if (traceValue == null || traceValue.Length == 0)
            {
                return;
            }

            ListValueUtil.Copy<float>(traceValue, ref m_trace);

            if (m_trace.Length != 0)
            {
                m_iqErrorVsSymbolGraph.Traces[PRIMARY_TRACE].On = true;
            }
            else
            {
                m_iqErrorVsSymbolGraph.Traces[PRIMARY_TRACE].On = false;
            }

            m_iqErrorVsSymbolGraph.Traces[PRIMARY_TRACE].Update(0.0, 1.0, m_trace, m_trace.Length, m_trace.Length);
        }

        /// <summary>
        /// Acts only on axes in auto mode, and sizes both of them from trace-array entry 6 rather
        /// than from m_traceIndex. For Y, when the helper reports that the division no longer fits
        /// the data spread, a new division is computed, clamped to the parameter's limits and
        /// written together with a matching reference; the reference is then checked again on its
        /// own. For X, the division becomes the entry's length over ten, so 1000 symbols give 100
        /// per division.
        /// </summary>
        private void UpdateXyScale()
        {
            double leftVal;
            double rightVal;
            double div;

            if (m_yScaleAuto.Value)
            {
                //check Y scale
                double diff = YAutoScalingUtilities.CalculateRange(m_traceArray[6].Value, m_yScaleRefPos,
                                out leftVal, out rightVal);

                if (YAutoScalingUtilities.CheckIfDivAdjustNeeded(diff, m_yScaleDiv.Value))
                {
                    double yScaleDiv;
                    yScaleDiv = YAutoScalingUtilities.CalculateScaleDiv(diff);

                    if (yScaleDiv < m_yScaleDiv.MinValue)
                    {
                        yScaleDiv = m_yScaleDiv.MinValue;
                    }
                    else if (yScaleDiv > m_yScaleDiv.MaxValue)
                    {
                        yScaleDiv = m_yScaleDiv.MaxValue;
                    }

                    // Writes only on a real change: the auto-changeable flag is cleared first,
                    // then the division is set, then the reference is recomputed for the new
                    // division.
                    if (m_yScaleDiv.Value != yScaleDiv)
                    {
                        m_YScaleAutoChangeable.Value = false;
                        m_yScaleDiv.Value = yScaleDiv;
                        AdjustYRefValue();
                    }
                }
                // Runs even after a division change, and then uses the updated division.
                if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(leftVal, rightVal, m_yScaleDiv.Value, m_yScaleRef.Value, (YRefPosition)m_yScaleRefPos.Value))
                {
                    //check Y ref value
                    AdjustYRefValue();
                }
            }
            if (m_xScaleAuto.Value)
            {
                // Entry 6 must hold a list here; its Length is read directly.
                int preFrameIQLength = m_traceArray[6].Value.Length;

                // Check X scale
                {
                    // leftVal = 0.0 by default
                    leftVal = 0.0;

                    // rightVal = prefFrameIQ.Length
                    rightVal = (double)preFrameIQLength;

                    div = (rightVal - leftVal) / NUM_OF_DIVS;

                    if (m_xScaleDiv.Value != div)
                    {
                        m_XScaleAutoChangeable.Value = false;
                        m_xScaleDiv.Value = div;
                        AdjustXRefValue();
                    }
                }
            }
        }

        /// <summary>
        /// Puts the X reference at the chosen edge or centre of entry 6's symbols. For 1000
        /// symbols, Left gives 0, Middle 500 and Right 999; any other position leaves 0. The value
        /// is written only if it changed, after the auto-changeable flag is cleared.
        /// </summary>
        private void AdjustXRefValue()
        {
            int preFrameIQLength = m_traceArray[6].Value.Length;

            double xRefValue = 0.0;

            if ((XRefPosition)m_xScaleRefPos.Value == XRefPosition.Left)
            {
                xRefValue = 0.0;
            }
            else if ((XRefPosition)m_xScaleRefPos.Value == XRefPosition.Middle)
            {
                xRefValue = (preFrameIQLength / 2.0);
            }
            else if ((XRefPosition)m_xScaleRefPos.Value == XRefPosition.Right)
            {
                xRefValue = (preFrameIQLength - 1);
            }

            if (m_xScaleRef.Value != xRefValue)
            {
                m_XScaleAutoChangeable.Value = false;
                m_xScaleRef.Value = xRefValue;
            }
        }

        /// <summary>
        /// Gets a reference from the auto-scaling helper that fits entry 6 at the current division
        /// and position. It clamps that value to the parameter's limits and writes it only when it
        /// differs, clearing the auto-changeable flag first.
        /// </summary>
        private void AdjustYRefValue()
        {
            //get adjusted ref value
            double newRefValue;

            newRefValue = YAutoScalingUtilities.CalculateRefValue(m_yScaleDiv.Value, m_yScaleRefPos, m_traceArray[6].Value);

            if (newRefValue < m_yScaleRef.MinValue)
            {
                newRefValue = m_yScaleRef.MinValue;
            }
            else if (newRefValue > m_yScaleRef.MaxValue)
            {
                newRefValue = m_yScaleRef.MaxValue;
            }

            if (m_yScaleRef.Value != newRefValue)
            {
                m_YScaleAutoChangeable.Value = false;
                m_yScaleRef.Value = newRefValue;
            }
        }
        #endregion

        #region Event handlers
        private delegate void TraceUpdateDel(object sender, EventArgs e);

        /// <summary>
        /// Trace has been updated
        /// </summary>
        public void OnRefresh(object sender, EventArgs e)
        {
            // The direct cast throws for event args of another type; only a null argument skips
            // the work.
            RefreshEventArgs rea = (RefreshEventArgs)e;
            if (rea != null)
            {
                // Marshals to the result control. Only TraceResults refreshes the graph, which
                // queues again onto the graph, and notifies TraceRefreshed listeners.
                ControlsHelper.SafeBeginInvoke(m_iqErrorResultControl,
                    delegate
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
                    });
            }
        }

        private delegate void ValueChangedDel(object sender, EventArgs e);
        /// <summary>
        /// Y-Scale range value has been changed
        /// </summary>
        private void YScaleRangeValueChanged(object sender, EventArgs e)
        {
            // In auto mode the range is left unchanged and only a redraw is queued; the auto Y
            // range is applied in DrawResults and YScaleAutoValueChanged.
            ControlsHelper.SafeBeginInvoke(m_iqErrorResultControl,
                delegate
                {
                    if (m_yScaleAuto.Value == false)
                    {
                        SetManualYScale();
                    }                    
                    RefreshGraphs();
                });            
        }

        /// <summary>
        /// Y-Scale auto value has been changed
        /// </summary>
        private void YScaleAutoValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_iqErrorResultControl,
                delegate
                {
                    // Switching to auto derives the reference from the data before laying out the
                    // auto window. This branch also runs when the reference position changes.
                    if (m_yScaleAuto.Value == true)
                    {
                        AdjustYRefValue();
                        SetAutoYScale();
                    }
                    else
                    {
                        SetManualYScale();
                    }
                    RefreshGraphs();
                });   
            return;
        }

        /// <summary>
        /// X-Scale ReferencePosition value has been changed
        /// </summary>
        private void XScaleRefPositionValueChanged(object sender, EventArgs e)
        {
            // The X range update is queued, while AdjustXRefValue runs at once on the calling
            // thread, so the reference can change before the queued range work executes.
            this.XScaleRangeValueChanged(sender, e);
            if (m_xScaleAuto.Value == true)
            {
                AdjustXRefValue();
            }

            return;
        }

        /// <summary>
        /// X-Scale range value has been changed
        /// </summary>
        private void XScaleRangeValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_iqErrorResultControl,
                delegate
                {
                    if (m_xScaleAuto.Value == false)
                    {
                        SetManualXScale();
                    }                    
                    RefreshGraphs();
                });
        }

        /// <summary>
        /// X-Scale auto value has been changed
        /// </summary>
        private void XScaleAutoValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_iqErrorResultControl,
                delegate
                {
                    // Only the switch to auto recomputes the range here; turning auto off just
                    // redraws with the existing range until manual scaling is applied in
                    // DrawResults or XScaleRangeValueChanged.
                    if (m_xScaleAuto.Value == true)
                    {
                        SetAutoXScale();
                    }
                    
                    RefreshGraphs();
                });
        }

        /// <summary>
        /// DirtyFlag value has been changed
        /// </summary>
        private void DirtyFlagValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_iqErrorResultControl,
                delegate
                {
                    // Shows the dirty marker while the flag is true, and invalidates the graph so
                    // it repaints.
                    m_iqErrorVsSymbolGraph.DirtyMarker.Visible = m_dirtyFlag.Value;
                    m_iqErrorVsSymbolGraph.Invalidate(false);
                });
        }

        public void ReleaseResources()
        {
            // Drops this handler's reference to the copied trace buffer.
            m_trace = null;
        }
        #endregion
    }
}
