/*
 * Shows the per-slot modulation metrics (rho, EVM, magnitude, phase and frequency error, active
 * channel counts, preamble data) in one quad-metrics display. The constructor builds the display,
 * binds each value to a data-dictionary parameter and makes the display the default metrics.
 * OnResultsUpdated chooses a channel label, derives the time slot, copies every value and
 * repaints. Separately, a dirty-marker flag drives the visibility of the display's marker. Changes
 * to the flag arrive through an event subscription, and Activate applies its current value once.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using System;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
	[System.ComponentModel.DesignerCategory( "" )]
	public class RhoCdma1xevMetricsControl : ResultControl
	{
		/// <summary>
		/// Drives DirtyMarker.Visible on the display; subscribed in InitializeEvents and
		/// unsubscribed in UnInitializeEvents.
		/// </summary>
		private IBooleanParameter m_dirtyMarkerFlag;

		// メトリクスに表示する値
		private IIntParameter	  m_TimeSlot = null;
		private IIntParameter	  m_MeasOffset;
		private IEnumParameter	  m_MeasCh;
		private IEnumParameter	  m_MacPosition;
		private IDoubleParameter  m_Rho;
		private IDoubleParameter  m_RmsEvm;
		private IDoubleParameter  m_PeakEvm;
		private IDoubleParameter  m_MagError;
		private IDoubleParameter  m_PhaseError;
		private IFrequencyParameter		m_FreqError;
		private IIntParameter     m_PilotNum;
		private IIntParameter     m_MACNum;
		/// <summary>
		/// Holds the active data-channel count and feeds the display's DataNum.
		/// </summary>
		private IIntParameter	  DataDictionaryNum;
		private IIntParameter	  m_PreambleLength;
		private IIntParameter	  m_MACIndex;

		/// <summary>
		/// Created inside InitializeComponent, so any use of it in the constructor has to come
		/// after that call.
		/// </summary>
		private RhoCdma1xevQuadMetrics m_RhoCdma1xevResultDisplay;
		private IDataDictionary _data;

		public RhoCdma1xevMetricsControl( IDataDictionary data )
			: base( data )
		{
			_data = data;

			InitializeComponent();
			m_TimeSlot = _data.SafeGet<Keysight.SA.Data.IIntParameter>( " FirstSlotNum " );
			m_MeasOffset = _data.SafeGet<Keysight.SA.Data.IIntParameter>( "RhoCdma1xev_Meas_Meas Offset" );
			m_MeasCh = _data.SafeGet<Keysight.SA.Data.IEnumParameter>( "RhoCdma1xev_Disp_Diaplay Channel Type" );
			m_MacPosition = _data.SafeGet<Keysight.SA.Data.IEnumParameter>( "RhoCdma1xev_Meas_MacPosition" );
			m_Rho = m_Rho = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>( " SlotRho_disp " );
			m_RmsEvm = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>( " SlotEvmRms_disp " );
			m_PeakEvm = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>( " SlotEvmPeak_disp " );
			m_MagError = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>( " SlotMagError_disp " );
			m_PhaseError = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>( " SlotPhaseError_disp " );
			m_FreqError = _data.SafeGet<Keysight.SA.Data.IFrequencyParameter>( " SlotFrequencyError_disp " );
			m_PilotNum = _data.SafeGet<Keysight.SA.Data.IIntParameter>( " SlotNumActiveCh_pilot " );
			m_MACNum = _data.SafeGet<Keysight.SA.Data.IIntParameter>( " SlotNumActiveCh_MAC " );
			DataDictionaryNum = _data.SafeGet<Keysight.SA.Data.IIntParameter>( " SlotNumActiveCh_data " );
			m_PreambleLength = _data.SafeGet<Keysight.SA.Data.IIntParameter>( " SlotPreambleLength " );
			m_MACIndex = _data.SafeGet<Keysight.SA.Data.IIntParameter>( " SlotPreambleIndex " );

			m_dirtyMarkerFlag = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>( "DirtyMarker" );

			// Depends on InitializeComponent having already created the display; otherwise a null
			// value would be assigned.
			DefaultMetrics = m_RhoCdma1xevResultDisplay;
		}

		protected override void InitializeEvents()
		{
			base.InitializeEvents();
			// Pairs with the Remove in UnInitializeEvents so the handler is not left attached to
			// the flag.
			EventConnectionManager.Add( m_dirtyMarkerFlag, new EventHandler( OnDirtyMarkerFlag_ValueChanged ) );
		}

		protected override void UnInitializeEvents()
		{
			base.UnInitializeEvents();
			EventConnectionManager.Remove( m_dirtyMarkerFlag );
		}

		protected override void Activate()
		{
			// The handler is then called directly so the marker matches the flag's current value
			// at activation without waiting for the flag to change.
			base.Activate();
			// Initialize marker
			OnDirtyMarkerFlag_ValueChanged( null, EventArgs.Empty );
		}

		#region Component Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			m_RhoCdma1xevResultDisplay = new RhoCdma1xevQuadMetrics( _data );
			SuspendLayout();
			// _border
			this._border.Name = "_border";
			this._border.Size = new System.Drawing.Size( 840, 616 );
			m_RhoCdma1xevResultDisplay.AnnotationOn = true;
			// m_RhoCdma1xevResultDisplay
			this.m_RhoCdma1xevResultDisplay.BackColor = System.Drawing.Color.Black;
			this.m_RhoCdma1xevResultDisplay.CausesValidation = false;
			this.m_RhoCdma1xevResultDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_RhoCdma1xevResultDisplay.Location = new System.Drawing.Point( 0, 0 );
			this.m_RhoCdma1xevResultDisplay.Name = "m_RhoCdma1xevResultDisplay";
			this.m_RhoCdma1xevResultDisplay.Size = new System.Drawing.Size( 840, 616 );
			this.m_RhoCdma1xevResultDisplay.TabIndex = 1;
			// RhoCdma1xevMetricsControl
			this.BackColor = System.Drawing.Color.Black;
			this.CausesValidation = false;
			this.Controls.Add( this.m_RhoCdma1xevResultDisplay );
			this.Name = "RhoCdma1xevMetricsControl";
			this.Size = new System.Drawing.Size( 840, 616 );
			this.Controls.SetChildIndex( this.m_RhoCdma1xevResultDisplay, 0 );
			this.Controls.SetChildIndex( this._border, 0 );
			ResumeLayout( false );
		}
		#endregion

		public void OnResultsUpdated()
		{
			// Turns the selected display channel into the label shown on the metrics display; any
			// value outside the listed cases shows "---".
			switch ( (DisplayChTypeEnum)m_MeasCh.Value )
			{
				case DisplayChTypeEnum.Pilot:
					m_RhoCdma1xevResultDisplay.MeasType = "Pilot";
					break;
				case DisplayChTypeEnum.MAC:
					// If the MAC position is none of full, first or second, no branch runs and the
					// label from the previous update stays unchanged.
					if ( (Enum_RhoCdma1xev_Meas_MacPosition)m_MacPosition.Value == Enum_RhoCdma1xev_Meas_MacPosition.full )	m_RhoCdma1xevResultDisplay.MeasType = "MAC(Full)";
					else if ( (Enum_RhoCdma1xev_Meas_MacPosition)m_MacPosition.Value == Enum_RhoCdma1xev_Meas_MacPosition.first )	m_RhoCdma1xevResultDisplay.MeasType = "MAC(1st)";
					else if ( (Enum_RhoCdma1xev_Meas_MacPosition)m_MacPosition.Value == Enum_RhoCdma1xev_Meas_MacPosition.second )	m_RhoCdma1xevResultDisplay.MeasType = "MAC(2nd)";
					break;
				case DisplayChTypeEnum.Data:
					m_RhoCdma1xevResultDisplay.MeasType = "Data";
					break;
				case DisplayChTypeEnum.Preamble:
					m_RhoCdma1xevResultDisplay.MeasType = "Preamble";
					break;
				case DisplayChTypeEnum.Overall1:
					m_RhoCdma1xevResultDisplay.MeasType = "Overall1";
					break;
				case DisplayChTypeEnum.Overall2:
					m_RhoCdma1xevResultDisplay.MeasType = "Overall2";
					break;
				default:
					m_RhoCdma1xevResultDisplay.MeasType = "---";
					break;
			}
			// The first slot number plus the measurement offset is wrapped into 0..15: for
			// example, 14 + 5 = 19 gives 3. A negative sum gives int.MinValue, which is passed on
			// to the display.
			int timeslot = Module(m_TimeSlot.Value + m_MeasOffset.Value, 16);
			m_RhoCdma1xevResultDisplay.TimeSlot = timeslot;
			m_RhoCdma1xevResultDisplay.Rho = m_Rho.Value;
			m_RhoCdma1xevResultDisplay.RmsEvm = m_RmsEvm.Value;
			m_RhoCdma1xevResultDisplay.PeakEvm = m_PeakEvm.Value;
			m_RhoCdma1xevResultDisplay.RmsMagError = m_MagError.Value;
			m_RhoCdma1xevResultDisplay.RmsPhaseError = m_PhaseError.Value;
			m_RhoCdma1xevResultDisplay.FreqError = m_FreqError.Value;
			m_RhoCdma1xevResultDisplay.PilotNum = m_PilotNum.Value;
			m_RhoCdma1xevResultDisplay.MACNum = m_MACNum.Value;
			m_RhoCdma1xevResultDisplay.DataNum = DataDictionaryNum.Value ;
			m_RhoCdma1xevResultDisplay.PreambleLength = m_PreambleLength.Value;
			m_RhoCdma1xevResultDisplay.MACIndex = m_MACIndex.Value;
			// Refresh repaints synchronously, so the display shows all of the values just
			// assigned.
			this.m_RhoCdma1xevResultDisplay.Refresh();
		}

		/// <summary>
		/// Reduces p by repeated subtraction of m, so the work grows with p / m. It expects m &gt;
		/// 0; a negative p returns int.MinValue as an error marker instead of a remainder.
		/// </summary>
		private int Module( int p, int m )
		{
			if ( p < 0 ) return int.MinValue; /* エラー */
			while ( p >= m ) p = p - m;
			return p;
		}


		private void OnDirtyMarkerFlag_ValueChanged( object sender, EventArgs e )
		{
			// Visibility is changed inside SafeBeginInvoke rather than inline. Invalidate(false)
			// repaints only the display itself and not its child controls.
			this.SafeBeginInvoke( new MethodInvoker( () =>
							{
			m_RhoCdma1xevResultDisplay.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
			this.m_RhoCdma1xevResultDisplay.Invalidate( false );
			} ) );
		}
	}
}
