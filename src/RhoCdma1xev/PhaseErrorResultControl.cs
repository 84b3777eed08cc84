/*
 * Builds the phase error time-domain graph pane in degrees RMS, where the EVM and magnitude panes
 * use percent. The constructor stores the shared dictionary and fills the inherited axis scale
 * fields from the "Phase"-suffixed parameters. It then creates the graph and binds the phase error
 * trace list.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using System.ComponentModel;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
	#region GraphControl
	[DesignerCategory("")]
	public class PhaseErrorResultControl : ErrorResultControlBase
	{
		/// <summary>
		/// Provides the dictionary to InitializeParameters and to the trace lookup once the base
		/// constructor has run.
		/// </summary>
		IDataDictionary _data;

		public PhaseErrorResultControl( IDataDictionary data )
			: base( data )
		{
			_data = data;

			this.Name = "Phase Error Result Control";

			InitializeParameters();
			
			// The Y unit is DegreesRMS, the only difference in graph setup from the two
			// percent-scaled panes.
			InitializeTimeDomainGraph( "Phase Error", YUnitType.DegreesRMS );
			m_trace = _data.SafeGet<Keysight.SA.Data.IListParameter>( " PhaseErr_disp " );
		}

		private void InitializeParameters()
		{
			m_xScaleDiv = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>( "XScaleDivPhase" );
			m_xScaleRef = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>( "XScaleRefPhase" );
			m_xScaleRefPos = _data.SafeGet<Keysight.SA.Data.IEnumParameter>( "XScaleRefPosPhase" );
			m_xScaleAuto = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>( "XScaleAutoPhase" );

			m_yScaleDiv = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>( "YScaleDivPhase" );
			m_yScaleRef = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>( "YScaleRefPhase" );
			m_yScaleRefPos = _data.SafeGet<Keysight.SA.Data.IEnumParameter>( "YScaleRefPosPhase" );
			m_yScaleAuto = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>( "YScaleAutoPhase" );
			// The X axis has no auto-changeable counterpart to this flag.
			m_yScaleAutoChangeable = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>( "YScaleAutoChangeablePhase" );

		}

		#endregion
	}

}
