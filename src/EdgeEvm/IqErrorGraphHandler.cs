/*
 * Drives one IQ-error-versus-symbol graph from a shared parameter dictionary. The constructor sets
 * the title, units and drawing defaults, and InitializeParameters binds the scale, trace and
 * display parameters and registers change handlers with the event manager. OnTraceDataUpdate
 * recomputes the Y and X ranges, then copies the main, max-hold and min-hold traces out of the
 * shared trace array into cached arrays and pushes them into graph traces 0, 1 and 2. OnRefresh
 * applies points-per-symbol and redraws for "TraceResults". InitializeParameters must run before
 * any handler fires, because every handler dereferences fields it sets.
 */
using System;
using System.Drawing;
using System.Windows.Controls;
using System.Windows.Forms;

using Keysight.SA.Data;
using Keysight.SA.Data.Iq.Bursted;

using Keysight.Ccl.Api.UI;

using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.GpsaEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Resources;
using Agilent.SA.Types;
using Agilent.SA.Utils;

using Agilent.SA.Vsa;
using MeasCore.Resources;
using MeasCore.UI;
using MeasCore;
using MeasCoreCommon;

namespace Agilent.SA.Measurements.EdgeEvm
{
    // This class handles an IQ error versus symbol graph in the gui
    public class IqErrorGraphHandler
    {
        // Values used to keep track of the graph

        private ResultControl m_iqErrorResultControl;
        private IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph;

        /// <summary>
        /// Stays null until InitializeParameters runs, so no handler may fire before that call.
        /// </summary>
        IDataDictionary m_data;

        /// <summary>
        /// Bound to "DirtyMarker" with no graph-name suffix, so every handler built on the same
        /// dictionary shares it.
        /// </summary>
        IBooleanParameter m_dirtyFlag;
        /// <summary>
        /// Cached copy of the main trace, refilled through ArrayUtil.CopyToArray by ref on each
        /// update and cleared by ReleaseResources.
        /// </summary>
        double[] m_trace;
        /// <summary>
        /// Refilled only while MaxHoldState is on; otherwise it keeps the data from the last copy,
        /// and its graph trace is switched off.
        /// </summary>
        double[] m_maxHoldTrace;
        double[] m_minHoldTrace;

        /// <summary>
        /// Indexes into m_traceArray that select the main, max-hold and min-hold traces.
        /// </summary>
        int m_traceIndex;
        int m_maxHoldTraceIndex;
        int m_minHoldTraceIndex;

        /// <summary>
        /// Y-axis settings, looked up under the base name plus the graphName suffix.
        /// </summary>
        IDoubleParameter m_yScaleDiv;
        IDoubleParameter m_yScaleRef;
        IEnumParameter m_yScaleRefPos;
        IBooleanParameter m_yScaleAuto;

        /// <summary>
        /// X-axis settings, looked up the same way as the Y settings.
        /// </summary>
        IDoubleParameter m_xScaleDiv;
        IDoubleParameter m_xScaleRef;
        IEnumParameter m_xScaleRefPos;
        IBooleanParameter m_xScaleAuto;

        IBooleanParameter m_symbolDots;
        IStringParameter m_sresModScheme;

        /// <summary>
        /// Applied to the graph only in RefreshGraphs, not on each data update.
        /// </summary>
        IIntParameter m_dispPointsPerSymbol;

        SAListParameterArray<double> m_traceArray;
        
        /// <summary>
        /// Raised from inside the delegate that OnRefresh hands to SafeBeginInvoke, after a
        /// "TraceResults" refresh.
        /// </summary>
        public event EventHandler TraceRefreshed;

        public IqErrorGraphHandler( ResultControl iqErrorResultControl, IqErrorVsSymbolGraph iqErrorVsSymbolGraph, string graphTitle, YUnitType yUnit )
        {
            m_iqErrorResultControl = iqErrorResultControl;
            m_iqErrorVsSymbolGraph = iqErrorVsSymbolGraph;
            // InitializeGraph is virtual and is called here, so an override in a derived class
            // runs before that class's own constructor body.
            InitializeGraph( graphTitle, yUnit );
        }

        public void InitializeParameters( IDataDictionary data, EventConnectionManager eventConnectionMgr, int traceIndex, int maxHoldTraceIndex, int minHoldTraceIndex, string graphName )
        {
            m_data = data;
            m_traceIndex = traceIndex;
            m_maxHoldTraceIndex = maxHoldTraceIndex;
            m_minHoldTraceIndex = minHoldTraceIndex;

            // The suffix picks per-graph parameters; for example, graphName "Err" reads
            // "YScaleDivErr".
            m_yScaleDiv = m_data.SafeGet<IDoubleParameter>( "YScaleDiv" + graphName );
            m_yScaleRef = m_data.SafeGet<IDoubleParameter>( "YScaleRef" + graphName );
            m_yScaleRefPos = m_data.SafeGet<IEnumParameter>( "YScaleRefPos" + graphName );
            m_yScaleAuto = m_data.SafeGet<IBooleanParameter>( "YScaleAuto" + graphName );

            m_xScaleDiv = m_data.SafeGet<IDoubleParameter>( "XScaleDiv" + graphName );
            m_xScaleRef = m_data.SafeGet<IDoubleParameter>( "XScaleRef" + graphName );
            m_xScaleRefPos = m_data.SafeGet<IEnumParameter>( "XScaleRefPos" + graphName );
            m_xScaleAuto = m_data.SafeGet<IBooleanParameter>( "XScaleAuto" + graphName );

            m_dirtyFlag = m_data.SafeGet<IBooleanParameter>( "DirtyMarker" );
            m_symbolDots = (IBooleanParameter)m_data.SafeBind( "SymbolDots", typeof( IBooleanParameter ) );
            m_sresModScheme = (IStringParameter)m_data.SafeBind( "SresModScheme", typeof( IStringParameter ) );
			m_dispPointsPerSymbol = (IIntParameter)m_data.SafeBind( "DispPointsPerSymbol", typeof( IIntParameter ) );

            // The trace array is bound before events are connected, because a handler that fires
            // afterwards can reach SetAutoXScale, which reads m_traceArray.
            InitializeResultObjects();
            ConnectEventsToMgr( eventConnectionMgr );
        }

        // stes the initial properties of the graph
        protected virtual void InitializeGraph( string graphTitle, YUnitType yUnit )
        {
            ( (DisplayBase)m_iqErrorVsSymbolGraph ).Title = graphTitle;
            ( (DisplayBase)m_iqErrorVsSymbolGraph ).YRef.UnitType = yUnit;
	
            // Starts at one point per symbol, until RefreshGraphs applies DispPointsPerSymbol.
            m_iqErrorVsSymbolGraph.CData.PointsPerSymbol = 1;
            m_iqErrorVsSymbolGraph.CData.XPointsPerSymbol = 1;
			// Matches the SymbolDots-on state; SetSymbolDots replaces it on the first update or
			// dots change.
			m_iqErrorVsSymbolGraph.CDraw.SymType = SymbolDrawType.LineAndSymbols;
            m_iqErrorVsSymbolGraph.CDraw.SymColor = Color.Blue;
            m_iqErrorVsSymbolGraph.CDraw.ShapeSize = 50;
            
        }

        private void InitializeResultObjects()
        {            
            m_traceArray   = m_data.SafeGet<SAListParameterArray<double>>( "TraceArray" );
        }

        // Connects the properties & the graph with their update methods
        private void ConnectEventsToMgr( EventConnectionManager eventConnectionMgr )
        {
            // The Y reference position is routed to the auto handler, so in manual Y mode a change
            // to it shows only at the next OnTraceDataUpdate. The X reference position is routed
            // to the range handler instead.
            eventConnectionMgr.Add( m_yScaleDiv, this.YScaleRange_ValueChanged );
            eventConnectionMgr.Add( m_yScaleRef, this.YScaleRange_ValueChanged );
            eventConnectionMgr.Add( m_yScaleRefPos, this.YScaleAuto_ValueChanged );
            eventConnectionMgr.Add( m_yScaleAuto, this.YScaleAuto_ValueChanged );

            eventConnectionMgr.Add( m_xScaleDiv, this.XScaleRange_ValueChanged );
            eventConnectionMgr.Add( m_xScaleRef, this.XScaleRange_ValueChanged );
            eventConnectionMgr.Add( m_xScaleRefPos, this.XScaleRange_ValueChanged );
            eventConnectionMgr.Add( m_xScaleAuto, this.XScaleAuto_ValueChanged );

            eventConnectionMgr.Add( m_symbolDots, this.SymbolDots_ValueChanged );
            
            eventConnectionMgr.Add( m_dirtyFlag, DirtyFlag_ValueChanged );
        }

        // Set the properties of the graph based on the values of the ITC.Graph.AutoScaleRef property
        private void SetAutoYScale()
        {            
            // Spans ten divisions around the reference. With ref 0 and div 1: Bottom gives -10..0,
            // Middle gives -5..5, and any other enum value gives 0..10.
            double yRef = m_yScaleRef.Value;
            double yDiv = m_yScaleDiv.Value;
            double AutoScaleMax;
            double AutoScaleMin;
            if ( (YRefPositionIQ)m_yScaleRefPos.Value == YRefPositionIQ.Bottom )
            {
                AutoScaleMax = yRef;
                AutoScaleMin = yRef - yDiv * 10;
            }
            else if ( (YRefPositionIQ)m_yScaleRefPos.Value == YRefPositionIQ.Middle )
            {
                AutoScaleMax = yRef + yDiv * 10 / 2;
                AutoScaleMin = yRef - yDiv * 10 / 2;
            }
            else // YRefPosition.Top
            {
                AutoScaleMax = yRef + yDiv * 10;
                AutoScaleMin = yRef;
            }
            m_iqErrorVsSymbolGraph.SetUpYRange( AutoScaleMin, AutoScaleMax );
            m_iqErrorVsSymbolGraph.YRef.Value = yRef;
        }

        // Set the properties of the graph based on the values of the graph's properties
        private void SetManualYScale()
        {
            // Inverts the enum's integer value, so max = ref + value*div and min = ref - (10 -
            // value)*div. For example, value 0 with ref 0 and div 2 gives -20..0, and value 10
            // gives 0..20.
            int refPosVal = 10 - (int)m_yScaleRefPos.Value;
            double yRef = m_yScaleRef.Value;
            double minYScale    = yRef - refPosVal * m_yScaleDiv.Value;
            double maxYScale    = yRef + ( 10 - refPosVal ) * m_yScaleDiv.Value;

            m_iqErrorVsSymbolGraph.SetUpYRange( minYScale, maxYScale );
            m_iqErrorVsSymbolGraph.YRef.Value = yRef;
        }

        // Set the properties of the graph based on the values of the ITC.Graph.AutoScaleRef property
        private void SetAutoXScale()
        {
            // If there is no main trace yet, the X range keeps its previous value.
            ListValue traceArray = m_traceArray[ m_traceIndex ].Value;
            if ( traceArray == null )
                return;

            double minXScale    = 0;
            // Uses point-index units. For example, 1001 points give 0..1000, and GMSK divides this
            // to 0..100.
            double maxXScale    = traceArray.Length - 1;

            if ( modSchemeIsGMSK() )
                maxXScale /= 10;

            m_iqErrorVsSymbolGraph.SetUpXRange( minXScale, maxXScale );
            // The axis end labels show the same numbers as the range.
            m_iqErrorVsSymbolGraph.XLeftText.Value = minXScale;
            m_iqErrorVsSymbolGraph.XRightText.Value = maxXScale;
        }

        // Set the properties of the graph based on the values of the graph's properties
        private void SetManualXScale()
        {
            // The enum value is used directly here, not inverted as in SetManualYScale. For
            // example, ref 0, div 12.5 and position 1 give -12.5..112.5, which the floor and
            // ceiling below widen to -13..113 so the ends are whole symbols.
            int refPosVal = (int)m_xScaleRefPos.Value;
            double xRef = m_xScaleRef.Value;
            double minXScale = xRef - refPosVal * m_xScaleDiv.Value;
            double maxXScale = xRef + ( 10 - refPosVal ) * m_xScaleDiv.Value;
            minXScale = Math.Floor( minXScale );
            maxXScale = Math.Ceiling( maxXScale );
            m_iqErrorVsSymbolGraph.SetUpXRange( minXScale, maxXScale );
            m_iqErrorVsSymbolGraph.XLeftText.Value = minXScale;
            m_iqErrorVsSymbolGraph.XRightText.Value = maxXScale;
        }

        private void SetSymbolDots()
        {
            // When the option is on, the line is drawn with symbol markers; when it is off, only
            // the line is drawn.
            bool hasSymbolDots = m_symbolDots.Value;

            if ( hasSymbolDots )
                m_iqErrorVsSymbolGraph.CDraw.SymType = SymbolDrawType.LineAndSymbols;
            else
                m_iqErrorVsSymbolGraph.CDraw.SymType = SymbolDrawType.Lines;
        }

        private void RefreshGraphs()
        {
            // Points per symbol is narrowed to short. For example, 4 gives an XDelta of 0.25. A
            // value of 0 produces an infinite XDelta in floating point rather than an exception.
            m_iqErrorVsSymbolGraph.CData.PointsPerSymbol = (short)m_dispPointsPerSymbol.Value;
            m_iqErrorVsSymbolGraph.CData.XPointsPerSymbol = (short)m_dispPointsPerSymbol.Value;
            m_iqErrorVsSymbolGraph.CData.XDelta = 1 / (double)m_dispPointsPerSymbol.Value;

            m_iqErrorVsSymbolGraph.Refresh();
            m_iqErrorVsSymbolGraph.Refresh(RefreshType.Screen);
        }

        // Handles the update of the trace tables based on the available data
        public void OnTraceDataUpdate( object sender, EventArgs e )
        {
            // The graph work runs inside a delegate passed to ControlsHelper.SafeBeginInvoke with
            // the result control; every handler below follows the same pattern.
            ControlsHelper.SafeBeginInvoke( m_iqErrorResultControl,
                delegate
                {
                    // The hold states are fetched by name on each update rather than cached at
                    // initialization.
                    bool maxHoldState = m_data.SafeGet<IBooleanParameter>("MaxHoldState").Value;
                    bool minHoldState = m_data.SafeGet<IBooleanParameter>("MinHoldState").Value;

                    // The scales are set before the emptiness check below, so ranges and symbol
                    // style update even when no trace data arrives.
                    if ( m_yScaleAuto.Value )
                        SetAutoYScale();
                    else    // Manual Y Scale
                        SetManualYScale();

                    if ( m_xScaleAuto.Value )
                        SetAutoXScale();
                    else    // Manual X Scale
                        SetManualXScale();

                    SetSymbolDots();
                    // The trace values are read when the delegate runs, not when the event was
                    // raised.
                    ListValue traceArrayValue      = m_traceArray[ m_traceIndex ].Value;
                    ListValue maxHoldTraceArray    = m_traceArray[ m_maxHoldTraceIndex ].Value;
                    ListValue minHoldTraceArray    = m_traceArray[ m_minHoldTraceIndex ].Value;

                    // When the main trace is null or empty, the previous traces and their on/off
                    // states stay as they were, and the hold traces are not processed either.
                    if ( traceArrayValue == null || traceArrayValue.Length == 0 )
                        return;

                    // m_trace is passed by ref, so the helper can replace the array.
                    ArrayUtil.CopyToArray( traceArrayValue, ref m_trace );

                    if ( maxHoldState )
                        ArrayUtil.CopyToArray( maxHoldTraceArray, ref m_maxHoldTrace );

                    if ( minHoldState )
                        ArrayUtil.CopyToArray( minHoldTraceArray, ref m_minHoldTrace );


                    if ( m_trace.Length != 0 )
                        m_iqErrorVsSymbolGraph.Traces[0].On = true;
                    else
                        m_iqErrorVsSymbolGraph.Traces[0].On = false;

                    // A hold trace is shown only when its state is on and its cached copy is
                    // non-empty.
                    if ( maxHoldState && m_maxHoldTrace.Length != 0 )
                        m_iqErrorVsSymbolGraph.Traces[1].On = true;
                    else
                        m_iqErrorVsSymbolGraph.Traces[1].On = false;

                    if ( minHoldState && m_minHoldTrace.Length != 0 )
                        m_iqErrorVsSymbolGraph.Traces[2].On = true;
                    else
                        m_iqErrorVsSymbolGraph.Traces[2].On = false;

                    m_iqErrorVsSymbolGraph.Traces[0].Update( 0, 1, m_trace, m_trace.Length, m_trace.Length );

                    // The hold arrays stay null until the first update with that hold state on.
                    if ( m_maxHoldTrace != null )
                        m_iqErrorVsSymbolGraph.Traces[1].Update( 0, 1, m_maxHoldTrace, m_maxHoldTrace.Length, m_maxHoldTrace.Length );

                    if ( m_minHoldTrace != null )
                        m_iqErrorVsSymbolGraph.Traces[2].Update( 0, 1, m_minHoldTrace, m_minHoldTrace.Length, m_minHoldTrace.Length );
                } );
        }

        // Delegate used for asynchonously changing property values
        private delegate void ValueChangedDel( object sender, EventArgs e );

        // Delegate used for synchonously updating trace tables
        private delegate void TraceUpdateDel( object sender, EventArgs e );

        // Handles the refresh events for the overall view
        public void OnRefresh( object sender, EventArgs e )
        {
            // An e that is not a RefreshEventArgs throws InvalidCastException here; a null e gives
            // a null rea, and the handler then does nothing.
            RefreshEventArgs rea = (RefreshEventArgs)e;
            if ( rea != null)
                ControlsHelper.SafeBeginInvoke( m_iqErrorResultControl,
                    delegate
                    {
                        switch ( rea.RefreshType )
                        {
                            // Only "TraceResults" is handled; other refresh types are ignored.
                            case "TraceResults":
                                RefreshGraphs();
                                if ( TraceRefreshed != null )
                                    TraceRefreshed( this, EventArgs.Empty );
                                break;
                        }
                    } );
        }

        // Auto scale the display when the scale per division changes
        // scaled values
        public void YScaleRange_ValueChanged( object sender, EventArgs e )
        {
            // In auto mode a range change has no effect here; it waits for the next data update.
            ControlsHelper.SafeBeginInvoke( m_iqErrorResultControl,
                delegate
                {
                    if ( !m_yScaleAuto.Value )
                        SetManualYScale();
                } );
        }

        // Auto scale the display when auto-scaling has been enabled
        public void YScaleAuto_ValueChanged( object sender, EventArgs e )
        {
            // Turning auto off does not recompute the manual scale here; that happens on the next
            // range change or data update.
            ControlsHelper.SafeBeginInvoke( m_iqErrorResultControl,
                delegate
                {
                    if ( m_yScaleAuto.Value )
                        SetAutoYScale();
                } );
        }

        // Auto scale the display when the scale per division changes
        // scaled values
        public void XScaleRange_ValueChanged( object sender, EventArgs e )
        {
            // Acts only in manual X mode, including changes to the X reference position.
            ControlsHelper.SafeBeginInvoke( m_iqErrorResultControl,
                delegate
                {
                    if ( !m_xScaleAuto.Value )
                        SetManualXScale();
                } );
        }

        // Auto scale the display when auto-scaling has been enabled
        public void XScaleAuto_ValueChanged( object sender, EventArgs e )
        {
            // Recomputes from the current main trace, so nothing changes if that trace is still
            // null.
            ControlsHelper.SafeBeginInvoke( m_iqErrorResultControl,
                delegate
                {
                    if ( m_xScaleAuto.Value )
                        SetAutoXScale();
                } );
        }

        private void SymbolDots_ValueChanged( object sender, EventArgs e )
        {
            ControlsHelper.SafeBeginInvoke( m_iqErrorResultControl,
                delegate
                {
                    SetSymbolDots();
                    // Invalidate(false) is called so the new symbol style is repainted without
                    // waiting for new data.
                    m_iqErrorVsSymbolGraph.Invalidate( false );
                } );
        }

        private void DirtyFlag_ValueChanged( object sender, EventArgs e )
        {
            ControlsHelper.SafeBeginInvoke( m_iqErrorResultControl,
                delegate
                {                    
                    // Shows or hides the graph's dirty marker to match the shared flag, then
                    // repaints.
                    m_iqErrorVsSymbolGraph.DirtyMarker.Visible = m_dirtyFlag.Value;
                    m_iqErrorVsSymbolGraph.Invalidate( false );
                } );
        }

        // Prepares the class before measurements are run
        public void PrepareResources()
        {
        }

        // Deinitializes the class after measurements are complete
        public void ReleaseResources()
        {
            // Only the main copy is cleared; the hold copies survive. The next update refills
            // m_trace before it is used, because of the emptiness return above.
            m_trace = null;
        }

        private bool modSchemeIsGMSK()
        {
            // Passes the parameter object itself, not its string value, to the helper.
            return GsmCommonUtilities.ModSchemeStrIsGMSK( m_sresModScheme );
        }
    }
}
