/*
 * Builds the percent-scaled time-domain EVM graph pane. The constructor keeps the shared data
 * dictionary and first fills the inherited X and Y axis scale fields from the "Evm"-suffixed
 * parameters. It then calls InitializeTimeDomainGraph and binds the displayed trace list. The
 * scale fields are therefore set before the graph is initialized.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using System.ComponentModel;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
	#region GraphControl
	[DesignerCategory("")]
	public class EvmResultControl : ErrorResultControlBase
	{
		/// <summary>
		/// Kept so InitializeParameters and the trace lookup can read the same dictionary that was
		/// handed to the base constructor.
		/// </summary>
		IDataDictionary _data;

		public EvmResultControl( IDataDictionary data )
			: base( data )
		{
			_data = data;

			this.Name = "EVM Result Control";

			InitializeParameters();

			InitializeTimeDomainGraph( "EVM", YUnitType.Percent );
			// The trace is bound only after InitializeTimeDomainGraph has run. The key string is
			// used exactly as written.
			m_trace = _data.SafeGet<Keysight.SA.Data.IListParameter>( " Evm_disp " );
		}

		private void InitializeParameters()
		{
			m_xScaleDiv = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>( "XScaleDivEvm" );
			m_xScaleRef = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>( "XScaleRefEvm" );
			m_xScaleRefPos = _data.SafeGet<Keysight.SA.Data.IEnumParameter>( "XScaleRefPosEvm" );
			m_xScaleAuto = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>( "XScaleAutoEvm" );

			m_yScaleDiv = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>( "YScaleDivEvm" );
			m_yScaleRef = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>( "YScaleRefEvm" );
			m_yScaleRefPos = _data.SafeGet<Keysight.SA.Data.IEnumParameter>( "YScaleRefPosEvm" );
			m_yScaleAuto = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>( "YScaleAutoEvm" );
			// Only the Y axis gets an auto-changeable flag; the X axis has no matching parameter.
			m_yScaleAutoChangeable = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>( "YScaleAutoChangeableEvm" );
		}

		#endregion
	}
}
