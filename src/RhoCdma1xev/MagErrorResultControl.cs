/*
 * Builds the percent-scaled time-domain magnitude error graph pane, following the same steps as
 * the EVM pane. The constructor stores the shared dictionary and fills the inherited X and Y scale
 * fields from the "Mag"-suffixed parameters. It then creates the graph and binds the magnitude
 * error trace list last.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using System.ComponentModel;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
	#region GraphControl
	[DesignerCategory("")]
	public class MagErrorResultControl : ErrorResultControlBase
	{
		/// <summary>
		/// Read by InitializeParameters and the trace lookup after the base constructor has
		/// received the same dictionary.
		/// </summary>
		IDataDictionary _data;

		public MagErrorResultControl( IDataDictionary data )
			: base( data )
		{
			_data = data;

			this.Name = "Mag Error Result Control";

			InitializeParameters();

			InitializeTimeDomainGraph( "Mag Error", YUnitType.Percent );
			// Bound after the graph exists, so the trace attaches to a graph that is already
			// configured.
			m_trace = _data.SafeGet<Keysight.SA.Data.IListParameter>( " MagErr_disp " );
		}

		private void InitializeParameters()
		{
			m_xScaleDiv = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>( "XScaleDivMag" );
			m_xScaleRef = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>( "XScaleRefMag" );
			m_xScaleRefPos = _data.SafeGet<Keysight.SA.Data.IEnumParameter>( "XScaleRefPosMag" );
			m_xScaleAuto = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>( "XScaleAutoMag" );

			m_yScaleDiv = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>( "YScaleDivMag" );
			m_yScaleRef = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>( "YScaleRefMag" );
			m_yScaleRefPos = _data.SafeGet<Keysight.SA.Data.IEnumParameter>( "YScaleRefPosMag" );
			m_yScaleAuto = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>( "YScaleAutoMag" );
			// This auto-changeable flag applies only to the Y axis.
			m_yScaleAutoChangeable = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>( "YScaleAutoChangeableMag" );

		}

		#endregion
	}

}
