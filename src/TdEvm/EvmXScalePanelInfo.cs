/*
 * Binds the X-scale softkeys of a view to parameters that depend on which trace is shown. The
 * abstract base class's BindPanel asks the virtual GetXAxisParameters for four parameters and five
 * help IDs. It binds them to the reference value, scale per division, reference position and
 * auto-scaling softkeys, and shows and enables only the softkeys that received a parameter. It
 * then assigns help contexts and calls the inherited BindPanel. Each sealed subclass overrides
 * only GetXAxisParameters, reading its own set of data dictionary keys. The dummy subclass keeps
 * the default, which supplies no parameters and so hides all four softkeys.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;


namespace Agilent.SA.Measurements.TdEvm
{
	public abstract class EvmXScalePanelInfo : XScalePanelInfo
	{
		public EvmXScalePanelInfo( IDataDictionary dict )
			: base( dict )
		{
		}

		/// <summary>
		/// Parameter binding, visibility and help contexts are all settled before the inherited
		/// BindPanel is called at the end.
		/// </summary>
		public override void BindPanel( CommonSoftPanel sp, int page )
		{
			INumericParameter xRefValParameter;
			INumericParameter xScalePerDivParameter;
			IEnumParameter xRefPosParameter;
			IBooleanParameter xAutoScalingParam;

			// Get the parameters
			int[] helpIds = GetXAxisParameters( out xRefValParameter, out xScalePerDivParameter, out xRefPosParameter,
				out xAutoScalingParam );

			// Bind the parameters
			this._refValue.SelectedDataParameter = (IParameter)xRefValParameter;
			this._scalePerDiv.SelectedDataParameter = (IParameter)xScalePerDivParameter;
			this._refPosition.SelectedEnumParameter = xRefPosParameter;
			this._autoScaling.SelectedBooleanParameter = xAutoScalingParam;

			// Adjust visibility based on whether the softkey is bound to a parameter or not
			this._refValue.Visible = xRefValParameter != null;
			// Each softkey is shown and enabled only when its parameter is non-null. For example,
			// CdpCdpgrXScalePanelInfo returns a null auto-scale parameter, so AutoScaling ends up
			// hidden and disabled.
			this._refValue.Enabled = this._refValue.Visible;
			this._scalePerDiv.Visible = xScalePerDivParameter != null;
			this._scalePerDiv.Enabled = this._scalePerDiv.Visible;
			this._refPosition.Visible = xRefPosParameter != null;
			this._refPosition.Enabled = this._refPosition.Visible;
			this._autoScaling.Visible = xAutoScalingParam != null;
			this._autoScaling.Enabled = this._autoScaling.Visible;

			// helpIds must hold at least five entries, or an IndexOutOfRangeException is thrown
			// here. Index 0 is the panel's own help context, and indexes 1 to 4 follow the softkey
			// order: reference value, scale per division, reference position, auto-scaling.
			HelpContext = helpIds[0];
			this.RefValue.HelpContext = helpIds[1];
			this.ScalePerDiv.HelpContext = helpIds[2];
			this.RefPosition.HelpContext = helpIds[3];
			this.AutoScaling.HelpContext = helpIds[4];

			base.BindPanel( sp, page );
		}


		#region SOFTKEY PARAMETER BINDINGS
		/// <summary>
		/// GetXAxisParameters
		/// </summary>
		protected virtual int[] GetXAxisParameters( out INumericParameter refVal, out INumericParameter scaleDiv,
			out IEnumParameter refPos, out IBooleanParameter autoScale )
		{
			// The default binds nothing, so BindPanel hides every softkey. Only the panel help ID
			// at index 0 is a real value, and the four softkey entries are -1.
			refVal = null;
			scaleDiv = null;
			refPos = null;
			autoScale = null;

			return new int[]
			{
				26879,  // HPXScale
				-1,  // RefValue
				-1,  // ScalePerDiv
				-1,  // RefPostion
				-1   // AutoScaling
			};
		}
		#endregion

	}

	/// <summary>
	/// A dummy class to allow for keeping the panelInfo objects in the gui forms, allowing
	/// for easier visibility control. This class is only used when there is no x-axis scale
	/// softkeys are needed.
	/// </summary>
	public sealed class DummyXScalePanelInfo : EvmXScalePanelInfo
	{
		/// <summary>
		/// Keeps the default GetXAxisParameters, so a panel of this type shows none of the four
		/// X-scale softkeys while still existing as a panel info object.
		/// </summary>
		public DummyXScalePanelInfo( IDataDictionary dict )
			: base( dict )
		{
		}
	}

	public sealed class EvtMerXScalePanelInfo : EvmXScalePanelInfo
	{
		public EvtMerXScalePanelInfo( IDataDictionary dict ) : base( dict ) { }

		#region SOFTKEY PARAMETER BINDINGS
		/// <summary>
		/// GetXAxisParameters
		/// </summary>
		protected override int[] GetXAxisParameters( out INumericParameter refVal, out INumericParameter scaleDiv,
			out IEnumParameter refPos, out IBooleanParameter autoScale )
		{
			// Each subclass fills the same four roles from keys that share one suffix, here Mag.
			// The subclasses below use Phase, Evm, Cdp and CapTimeDataTrace in the same way.
			refVal = _dataDictionary.SafeGet<INumericParameter>( "XScaleRefMag" );
			scaleDiv = _dataDictionary.SafeGet<INumericParameter>( "XScaleDivMag" );
			refPos = _dataDictionary.SafeGet<IEnumParameter>( "XScaleRefPosMag" );
			autoScale = _dataDictionary.SafeGet<IBooleanParameter>( "XScaleAutoMag" );

			// Index 0 is the same in every subclass, while entries 1 to 4 step by one from one
			// subclass to the next. For example, RefValue runs 26881, 26882, 26883, 26884, 26885
			// across the five subclasses.
			return new int[]
			{
				26879,  // HPXScale
				26881,  // RefValue
				26887,  // ScalePerDiv
				26893,  // RefPostion
				26899   // AutoScaling
			};
		}
		#endregion SOFTKEY PARAMETER BINDINGS
	}

	public sealed class EvtPerXScalePanelInfo : EvmXScalePanelInfo
	{
		public EvtPerXScalePanelInfo( IDataDictionary dict ) : base( dict ) { }

		#region SOFTKEY PARAMETER BINDINGS
		/// <summary>
		/// GetXAxisParameters
		/// </summary>
		protected override int[] GetXAxisParameters( out INumericParameter refVal, out INumericParameter scaleDiv,
			out IEnumParameter refPos, out IBooleanParameter autoScale )
		{
			// Same four-role lookup using the Phase suffix, paired with help IDs one above the Mag
			// set.
			refVal = _dataDictionary.SafeGet<INumericParameter>( "XScaleRefPhase" );
			scaleDiv = _dataDictionary.SafeGet<INumericParameter>( "XScaleDivPhase" );
			refPos = _dataDictionary.SafeGet<IEnumParameter>( "XScaleRefPosPhase" );
			autoScale = _dataDictionary.SafeGet<IBooleanParameter>( "XScaleAutoPhase" );

			return new int[]
			{
				26879,  // HPXScale
				26882,  // RefValue
				26888,  // ScalePerDiv
				26894,  // RefPostion
				26900   // AutoScaling
			};
		}
		#endregion SOFTKEY PARAMETER BINDINGS
	}

	public sealed class EvtEvmrcXScalePanelInfo : EvmXScalePanelInfo
	{
		public EvtEvmrcXScalePanelInfo( IDataDictionary dict ) : base( dict ) { }

		#region SOFTKEY PARAMETER BINDINGS
		/// <summary>
		/// GetXAxisParameters
		/// </summary>
		protected override int[] GetXAxisParameters( out INumericParameter refVal, out INumericParameter scaleDiv,
			out IEnumParameter refPos, out IBooleanParameter autoScale )
		{
			// Same four-role lookup using the Evm suffix.
			refVal = _dataDictionary.SafeGet<INumericParameter>( "XScaleRefEvm" );
			scaleDiv = _dataDictionary.SafeGet<INumericParameter>( "XScaleDivEvm" );
			refPos = _dataDictionary.SafeGet<IEnumParameter>( "XScaleRefPosEvm" );
			autoScale = _dataDictionary.SafeGet<IBooleanParameter>( "XScaleAutoEvm" );

			return new int[]
			{
				26879,  // HPXScale
				26883,  // RefValue
				26889,  // ScalePerDiv
				26895,  // RefPostion
				26901   // AutoScaling
			};
		}
		#endregion SOFTKEY PARAMETER BINDINGS
	}

	public sealed class CdpCdpgrXScalePanelInfo : EvmXScalePanelInfo
	{
		public CdpCdpgrXScalePanelInfo( IDataDictionary dict ) : base( dict ) { }

		#region SOFTKEY PARAMETER BINDINGS
		/// <summary>
		/// GetXAxisParameters
		/// </summary>
		protected override int[] GetXAxisParameters( out INumericParameter refVal, out INumericParameter scaleDiv,
			out IEnumParameter refPos, out IBooleanParameter autoScale )
		{
			refVal = _dataDictionary.SafeGet<INumericParameter>( "XScaleRefCdp" );
			scaleDiv = _dataDictionary.SafeGet<INumericParameter>( "XScaleDivCdp" );
			refPos = _dataDictionary.SafeGet<IEnumParameter>( "XScaleRefPosCdp" );
			// No auto-scaling parameter is read for this subclass, so BindPanel hides that
			// softkey. Its help ID entry is -1 to match.
			autoScale = null;

			return new int[]
			{
				26879,  // HPXScale
				26884,  // RefValue
				26890,  // ScalePerDiv
				26896,  // RefPostion
				-1   // AutoScaling
			};
		}
		#endregion SOFTKEY PARAMETER BINDINGS
	}

	public sealed class SumCdtrXScalePanelInfo : EvmXScalePanelInfo
	{
		public SumCdtrXScalePanelInfo( IDataDictionary dict ) : base( dict ) { }

		#region SOFTKEY PARAMETER BINDINGS
		/// <summary>
		/// GetXAxisParameters
		/// </summary>
		protected override int[] GetXAxisParameters( out INumericParameter refVal, out INumericParameter scaleDiv,
			out IEnumParameter refPos, out IBooleanParameter autoScale )
		{
			// Same four-role lookup using the CapTimeDataTrace suffix. Unlike the Cdp subclass,
			// this one includes the auto-scale key, so all four softkeys can appear.
			refVal = _dataDictionary.SafeGet<INumericParameter>( "XScaleRefCapTimeDataTrace" );
			scaleDiv = _dataDictionary.SafeGet<INumericParameter>( "XScaleDivCapTimeDataTrace" );
			refPos = _dataDictionary.SafeGet<IEnumParameter>( "XScaleRefPosCapTimeDataTrace" );
			autoScale = _dataDictionary.SafeGet<IBooleanParameter>( "XScaleAutoCapTimeDataTrace" );

			return new int[]
			{
				26879,  // HPXScale
				26885,  // RefValue
				26891,  // ScalePerDiv
				26897,  // RefPostion
				26902   // AutoScaling
			};
		}
		#endregion SOFTKEY PARAMETER BINDINGS
	}

}
