/*
 * Shows per-channel code-domain results in a black list display that fills the control. The
 * display is created in InitializeComponent and every result, paging request and dirty-marker
 * change is forwarded to it. InitializeParameters fills the parameter fields from the data
 * dictionary. The event hookup, OnResultsUpdated and SetSlot all read those fields, so
 * InitializeParameters has to run first. OnResultsUpdated splits a flat list of eight values per
 * channel into eight per-field arrays before handing them to the display. Paging and dirty-marker
 * updates are marshalled onto the control's UI thread.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DemodMeasUtil;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    /// <summary>
    /// RLRhoCdma1xev portion of the active display over the graph.
    /// </summary>
    [System.ComponentModel.DesignerCategory( "" )]
    public class CdpResultMetricsControl : ResultControl
    {
        /// <summary>
        /// The only child display that receives results. It is built in InitializeComponent, so it
        /// is null until the constructor has run that method.
        /// </summary>
        private RhoCdpResultListDisplay m_CdpResultDisplay;
        IBooleanParameter m_dirtyMarkerFlag;

        IDoubleParameter m_TotalPower;
        IIntParameter m_ActChNum;
        IIntParameter m_TimeSlot;
        IDoubleParameter m_MeasOffset;
        IOnOffParameter m_multiChannelEstimator;

        IListParameter m_ActiveChannelList;

        /// <summary>
        /// Flat channel list, eight doubles per channel. CopyToArray refills it by ref on each
        /// results update.
        /// </summary>
        double[] m_ChannelListArray;
        /// <summary>
        /// These eight per-field arrays each hold one entry per channel. They are reallocated only
        /// when the channel count changes, so the same instances are reused and passed to
        /// SetChannelList again.
        /// </summary>
        double[] m_ChannelListCodeLevelArray;
        double[] m_ChannelListCodeIndexArray;
        double[] m_ChannelListCodeAxisArray;
        double[] m_ChannelListCdpInDbArray;
        double[] m_ChannelListCdeInDbArray;
        double[] m_ChannelListTimingInNsArray;
        double[] m_ChannelListPhaseInRadArray;
        double[] m_ChannelListChannelTitleArray;

        IDataDictionary _data;

        public CdpResultMetricsControl( IDataDictionary data )
            : base( data )
        {
            // Must be assigned before InitializeComponent, because the display is constructed from
            // _data there and would otherwise receive null.
            _data = data;

            InitializeComponent();

            // Set after InitializeComponent, since that is where m_CdpResultDisplay is created.
            DefaultMetrics = m_CdpResultDisplay;
        }

        /// <summary>
        /// Looks up each parameter by its dictionary key. The events, SetSlot and OnResultsUpdated
        /// dereference these fields, so call this before any of them run.
        /// </summary>
        public void InitializeParameters()
        {
            m_TotalPower = _data.SafeGet<IDoubleParameter>( "MEASOFFSET_TOTAL_POWER" );
            m_TimeSlot = _data.SafeGet<IIntParameter>( "FIRST_SLOT_INDEX" );
            m_ActChNum = _data.SafeGet<IIntParameter>( "MEASOFFSET_NUM_OF_ACTIVE_CHANNELS" );
            m_ActiveChannelList = _data.SafeGet<IListParameter>( "RLRHO_ACTIVE_CHANNEL_DISP" );
            m_MeasOffset = _data.SafeGet<IDoubleParameter>( "RLRhoCdma1xev_Meas_Meas Offset" );
            m_multiChannelEstimator = _data.SafeGet<IOnOffParameter>( "RLRhoCdma1xev_Meas_Multi Channel Estimator" );
            m_dirtyMarkerFlag = _data.SafeGet<IBooleanParameter>( "DirtyMarker" );
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            // Register for the parameter initialization Completed events AFTER you initialize it!
            EventConnectionManager.Add( m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged );
        }

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            // Mirrors the Add in InitializeEvents, so the handler no longer fires once the control
            // is uninitialized.
            EventConnectionManager.Remove( m_dirtyMarkerFlag );
        }

        protected override void Activate()
        {
            // Calling the handler directly syncs the marker with the flag's current value instead
            // of waiting for the next change event.
            base.Activate();

            // When switching modes dirty marker has no visibility until new measurement results return.
            OnDirtyMarkerFlag_ValueChanged( null, EventArgs.Empty );
        }

        /// <summary>
        /// The border and the display are both set to child index 0, the border last. Index 0 is
        /// the top of the z-order, so the border ends up drawn over the display.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_CdpResultDisplay = new Agilent.SA.Measurements.RLRhoCdma1xev.RhoCdpResultListDisplay( _data );
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size( 800, 320 );
            // 
            // m_CdpResultDisplay
            // 
            this.m_CdpResultDisplay.AnnotationOn = true;
            this.m_CdpResultDisplay.BackColor = System.Drawing.Color.Black;
            this.m_CdpResultDisplay.DirtyMarkerFont = new System.Drawing.Font( "Arial", 30F );
            this.m_CdpResultDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_CdpResultDisplay.Location = new System.Drawing.Point( 0, 0 );
            this.m_CdpResultDisplay.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_CdpResultDisplay.MetricsBackColor = System.Drawing.Color.Black;
            this.m_CdpResultDisplay.MetricsRedColor = System.Drawing.Color.Red;
            this.m_CdpResultDisplay.MetricsTextColor = System.Drawing.Color.White;
            this.m_CdpResultDisplay.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_CdpResultDisplay.Name = "m_CdpResultDisplay";
            this.m_CdpResultDisplay.Size = new System.Drawing.Size( 800, 320 );
            this.m_CdpResultDisplay.TabIndex = 1;
            // 
            // CdpResultMetricsControl
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add( this.m_CdpResultDisplay );
            this.Name = "CdpResultMetricsControl";
            this.Size = new System.Drawing.Size( 800, 320 );
            this.Controls.SetChildIndex( this.m_CdpResultDisplay, 0 );
            this.Controls.SetChildIndex( this._border, 0 );
            this.ResumeLayout( false );
        }

        /// <summary>
        /// Pushes the slot label, total power and channel count to the display first, so the header
        /// is updated even when the channel list turns out invalid.
        /// </summary>
        public void OnResultsUpdated()
        {
             m_CdpResultDisplay.TimeSlot = SetSlot();
             m_CdpResultDisplay.TotalPower = (double)m_TotalPower.Value;
             m_CdpResultDisplay.NumberOfActiveChannel = m_ActChNum.Value;
             m_CdpResultDisplay.CdpUnit = "(dB)";
             m_CdpResultDisplay.CdeUnit = "(dB)";

            // [ CodeLevel, CodeIndex, CodeAxis, CdpInDb, CdeInDb, TimingInNs, PhaseInRad, ChannelTitle, ... _ more channels ]
            WcdmaCommonUtil.CopyToArray( m_ActiveChannelList.Value, ref m_ChannelListArray );

            // _ _ Check if data is valid _
            if ( m_ChannelListArray.Length < 8 || Double.IsNaN( m_ChannelListArray[0] ) )
            {
                // Fewer than eight values means not even one full channel record, and a NaN first
                // value marks the list as empty. In both cases the rows are cleared and MultiChEst
                // keeps its previous value.
                m_CdpResultDisplay.ClearList();
                m_CdpResultDisplay.Refresh();
                return;
            }

            // _ _ Set mode of measurement for header display _
            if ( m_multiChannelEstimator.Value == OnOffValue.On )
            {
                m_CdpResultDisplay.MultiChEst = true;  // (1) MULTI CH EST ON  - MULTIPLE active channels detected
            }
            else
            {
                m_CdpResultDisplay.MultiChEst = false; // (2) MULTI CH EST OFF - SINGLE active channel only
            }

            // _ _ Extract Channel items to individual arrays _

            int channelListSize = m_ChannelListArray.Length / 8;

            // Integer division drops any trailing partial record. For example, 20 values give 2
            // channels and the last 4 values are ignored.
            if ( m_ChannelListCodeLevelArray == null || ( m_ChannelListCodeLevelArray.Length != channelListSize ) )
            {
                m_ChannelListCodeLevelArray = new double[channelListSize];
            }
            if ( m_ChannelListCodeIndexArray == null || ( m_ChannelListCodeIndexArray.Length != channelListSize ) )
            {
                m_ChannelListCodeIndexArray = new double[channelListSize];
            }
            if ( m_ChannelListCodeAxisArray == null || ( m_ChannelListCodeAxisArray.Length != channelListSize ) )
            {
                m_ChannelListCodeAxisArray = new double[channelListSize];
            }
            if ( m_ChannelListCdpInDbArray == null || ( m_ChannelListCdpInDbArray.Length != channelListSize ) )
            {
                m_ChannelListCdpInDbArray = new double[channelListSize];
            }
            if ( m_ChannelListCdeInDbArray == null || ( m_ChannelListCdeInDbArray.Length != channelListSize ) )
            {
                m_ChannelListCdeInDbArray = new double[channelListSize];
            }
            if ( m_ChannelListTimingInNsArray == null || ( m_ChannelListTimingInNsArray.Length != channelListSize ) )
            {
                m_ChannelListTimingInNsArray = new double[channelListSize];
            }
            if ( m_ChannelListPhaseInRadArray == null || ( m_ChannelListPhaseInRadArray.Length != channelListSize ) )
            {
                m_ChannelListPhaseInRadArray = new double[channelListSize];
            }
            if ( m_ChannelListChannelTitleArray == null || ( m_ChannelListChannelTitleArray.Length != channelListSize ) )
            {
                m_ChannelListChannelTitleArray = new double[channelListSize];
            }

            // Channel i starts at offset i*8 and its fields follow in the order shown above. For
            // example, channel 2's CDP is element 19.
            for ( int index = 0; index < channelListSize; index++ )
            {
                m_ChannelListCodeLevelArray[index] = m_ChannelListArray[( index * 8 ) + 0];
                m_ChannelListCodeIndexArray[index] = m_ChannelListArray[( index * 8 ) + 1];
                m_ChannelListCodeAxisArray[index] = m_ChannelListArray[( index * 8 ) + 2];
                m_ChannelListCdpInDbArray[index] = m_ChannelListArray[( index * 8 ) + 3];
                m_ChannelListCdeInDbArray[index] = m_ChannelListArray[( index * 8 ) + 4];
                m_ChannelListTimingInNsArray[index] = m_ChannelListArray[( index * 8 ) + 5];
                m_ChannelListPhaseInRadArray[index] = m_ChannelListArray[( index * 8 ) + 6];
                m_ChannelListChannelTitleArray[index] = m_ChannelListArray[( index * 8 ) + 7];
            }

            // _ _ Pass array data to metrics _
            m_CdpResultDisplay.SetChannelList( m_ChannelListCodeLevelArray,
                                          m_ChannelListCodeIndexArray,
                                          m_ChannelListCodeAxisArray,
                                          m_ChannelListCdpInDbArray,
                                          m_ChannelListCdeInDbArray,
                                          m_ChannelListTimingInNsArray,
                                          m_ChannelListPhaseInRadArray,
                                          m_ChannelListChannelTitleArray );

            // Without this repaint, the new rows would not appear until something else invalidates
            // the display.
            m_CdpResultDisplay.Refresh();
        }

        /// <summary>
        /// Builds a label such as "4  (2H)": the slot number, or "---" when the slot index is
        /// negative, followed by the half-slot number.
        /// </summary>
        private string SetSlot()
        {
            int tempSlot = m_TimeSlot.Value;
            // The offset is doubled, truncated toward zero, then made one-based. Offset 0 gives 1,
            // 0.5 gives 2, and 0.7 gives 1.4, truncated to 1, giving 2.
            int tempHalfSlot = ( int )( m_MeasOffset.Value * 2 ) + 1;
            string slotNumber = "";
            if ( tempSlot < 0 )
            {
                slotNumber = "---" + "  (" + tempHalfSlot.ToString() + "H)";
            }
            else
            {
                slotNumber = tempSlot.ToString() + "  (" + tempHalfSlot.ToString() + "H)";
            }

            return slotNumber;
        }


        /// <summary>
        /// Only PagingEventArgs are acted on; any other EventArgs is silently ignored.
        /// </summary>
        public void OnPagingUpdate( object sender, EventArgs e )
        {
            PagingEventArgs evt = e as PagingEventArgs;

            if ( evt != null )
            {
                /// attempt to to change a property on a control that may be on a different theread than
                /// the one upon which the control's underlying window handle was created
                this.SafeBeginInvoke( ( MethodInvoker )delegate
                {
                    // Read inside the delegate from the captured evt, so the paging type is taken
                    // when the queued call runs on the UI thread.
                    PagingEventArgs.PagingType pgState= evt.PagingTypeValue;
                    m_CdpResultDisplay.PagingUpdate( pgState );
                } );
            }
        }

        // Display check indicator that the current trace data is dirty (not from the newly configured conditions).        
        private void OnDirtyMarkerFlag_ValueChanged( object sender, EventArgs e )
        {
            // attempt to to change a property on a control that may be on a different theread than
            // the one upon which the control's underlying window handle was created
            this.SafeBeginInvoke( ( MethodInvoker )delegate
            {
                // The flag is read when the queued delegate runs, so several quick changes settle
                // on the latest value.
                m_CdpResultDisplay.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                // Expressly tell me that you'd like me to be repainted because we read the docs for the
                // Control.Invalidate and ToolStrip
                m_CdpResultDisplay.Invalidate( false );
            } );
        }
    }
}
