/*
 * Builds the microwave path control soft panel: an optional Auto key plus four one-of-N keys
 * (standard, low noise path, microwave preselector bypass, full bypass) whose selection is bound
 * to the "Microwave Path Control" enum parameter. InitializePanel does all the work from the
 * constructor, reading the data dictionary once to decide each key's enabled and visible state.
 * For the three non-standard keys, being enabled also needs the path to be marked implemented in
 * the "Microwave Path Implemented" table, while being visible needs the path control parameter to
 * exist.
 */
using	System;
using	System.Collections;

using	Agilent.SA.AppCommon;
using	Agilent.SA.Application;
using	Agilent.SA.Instrument;
using	Agilent.SA.InstInterfaces;
using	Agilent.SA.Types;

using	Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
	public class MicrowavePathControlPanelInfo : SoftPanelInfo
	{
		protected IEnumParameter m_microwavePathControl;
		protected bool m_lnpImplemented;
		protected bool m_mpbImplemented;
		protected bool m_fullImplemented;

		#region Constructor
		public MicrowavePathControlPanelInfo ( IDataDictionary dic )
			: this ( dic, null )
		{
		}

		/// <summary>
		/// The keys are built before the optional callback in args[0] is invoked, so the handler
		/// receives a fully populated panel as its sender.
		/// </summary>
		public MicrowavePathControlPanelInfo ( IDataDictionary dic, object[] args )
			: base ( dic, args )
		{
			InitializePanel ();

			// Anything in args[0] that is not an EventHandler is ignored, and the panel is still
			// built.
			if ( args != null && args.Length > 0 && args[0] != null )
			{
				EventHandler evntHndl = (args[0] as EventHandler);
				if ( evntHndl != null )
					evntHndl ( this, EventArgs.Empty );
			}
		}
		#endregion

		#region Protected properties
		private IAutoSoftKeyInfo _Auto;
		private IOneOfNSelectionSoftKeyInfo _Std;
		private IOneOfNSelectionSoftKeyInfo _Lnp;
		private IOneOfNSelectionSoftKeyInfo _Mpb;
		private IOneOfNSelectionSoftKeyInfo _Full;

		#endregion

		#region Protected Methods
		protected virtual void InitializePanel ()
		{
			// Initialize base level panel properties
			Title = Application.ResourceCatalog.SoftpanelResources.MicroWavePathCtrlTitle;
			Name = "MicroWavePathCtrl";
			HelpContext = 4027;

			// Get the Microwave Path Enum Parameter
			m_microwavePathControl = _dataDictionary.SafeGet<IEnumParameter> ( "Microwave Path Control" );
			bool dataDictMicro = _dataDictionary.Contains ( "Microwave Path Control", false );
			bool pathParamAvailable = _dataDictionary.Contains ( "Microwave Path Control" );

			// When this entry is null all three implemented flags stay false, which leaves the low
			// noise, preselector bypass and full bypass keys disabled even though they may still
			// be visible.
			Hashtable microwavePathConfigs = (Hashtable)_dataDictionary["Microwave Path Implemented"];

			// Now get the microwave path control parameters
			bool lnpImplemented = false;
			bool mpbImplemented = false;
			bool fullImplemented = false;

			if ( microwavePathConfigs != null )
			{
				// Each of the three enum keys must be present with a boolean value, because
				// unboxing a missing (null) entry throws NullReferenceException.
				lnpImplemented = (bool)microwavePathConfigs[MicrowavePathEnum.LowNoisePath];
				mpbImplemented = (bool)microwavePathConfigs[MicrowavePathEnum.MicrowavePreselectorBypass];
				fullImplemented = (bool)microwavePathConfigs[MicrowavePathEnum.FullBypass];
			}

			// Create the softkeys
			_Auto = SoftKeyInfoFactory.CreateInstance ( _Auto );
			_Std = SoftKeyInfoFactory.CreateInstance ( _Std );
			_Lnp = SoftKeyInfoFactory.CreateInstance ( _Lnp );
			_Mpb = SoftKeyInfoFactory.CreateInstance ( _Mpb );
			_Full = SoftKeyInfoFactory.CreateInstance ( _Full );

			// Add Auto key first
			_Auto.ButtonStyle = ImmediateActionStyle.oneState;
			_Auto.SetMultilineLabels ( Application.ResourceCatalog.SoftpanelResources.Auto );
			_Auto.Name = "_Auto";
			_Auto.UserEnabled = true;
			_Auto.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_Auto.HelpContext = 45564;

			// If there is an automatic control
			if ( _dataDictionary.Contains ( "Microwave Path Control Auto" ) )
			{
				IBooleanParameter mwPathAuto = _dataDictionary.SafeGet<IBooleanParameter> ( "Microwave Path Control Auto" );
				// The Auto indicator takes the parameter's value at build time, and clicking it
				// only ever sets auto to true, never false.
				_Auto.Auto = mwPathAuto.Value;
				_Auto.Click = new EventHandler ( delegate
													{
														mwPathAuto.Value = true;
													} );
				Add ( _Auto );
			}

			_Std.ButtonStyle = ImmediateActionStyle.oneState;
			_Std.SetMultilineLabels ( Application.ResourceCatalog.SoftpanelResources.StnadardPath );
			_Std.Name = "_Std";
			_Std.UserEnabled = true;
			// The standard key's enabled and visible states come from the same utility query, so
			// it is either shown and usable or hidden.
			_Std.Enabled = MicrowavePathStateUtility.GetStdPathEnabled ( _dataDictionary );
			_Std.Visible = MicrowavePathStateUtility.GetStdPathEnabled ( _dataDictionary );
			_Std.ButtonData = MicrowavePathEnum.Standard;
			_Std.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_Std.HelpContext = 4028;
			Add ( _Std );

			_Lnp.ButtonStyle = ImmediateActionStyle.twoState;
			_Lnp.Name = "_Lnp";
			_Lnp.SetMultilineLabels ( Application.ResourceCatalog.SoftpanelResources.LowNoisePathEnable );
			_Lnp.UserEnabled = true;
			// A path key is usable only if the utility allows it and the hardware reports it
			// implemented, but it is shown whenever the utility allows it and the path parameter
			// exists; for example, allowed and present but not implemented gives a visible,
			// greyed-out key.
			_Lnp.Enabled = MicrowavePathStateUtility.GetLnpPathEnabled ( _dataDictionary ) && lnpImplemented;
			_Lnp.Visible = MicrowavePathStateUtility.GetLnpPathEnabled ( _dataDictionary ) && pathParamAvailable;
			_Lnp.ButtonData = MicrowavePathEnum.LowNoisePath;
			_Lnp.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_Lnp.HelpContext = 4029;
			Add ( _Lnp );

			_Mpb.ButtonStyle = ImmediateActionStyle.twoState;
			_Mpb.Name = "_Mpb";
			_Mpb.SetMultilineLabels ( Application.ResourceCatalog.SoftpanelResources.MicroWavePreselectorBypass );
			_Mpb.UserEnabled = true;
			_Mpb.Enabled = MicrowavePathStateUtility.GetMpbPathEnabled ( _dataDictionary ) && mpbImplemented;
			_Mpb.Visible = MicrowavePathStateUtility.GetMpbPathEnabled ( _dataDictionary ) && pathParamAvailable;
			_Mpb.ButtonData = MicrowavePathEnum.MicrowavePreselectorBypass;
			_Mpb.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_Mpb.HelpContext = 4030;
			Add ( _Mpb );

			_Full.ButtonStyle = ImmediateActionStyle.twoState;
			_Full.Name = "_Full";
			_Full.SetMultilineLabels ( Application.ResourceCatalog.SoftpanelResources.FullBypassEnable );
			_Full.UserEnabled = true;
			_Full.Enabled = MicrowavePathStateUtility.GetFullPathEnabled ( _dataDictionary ) && fullImplemented;
			_Full.Visible = MicrowavePathStateUtility.GetFullPathEnabled ( _dataDictionary ) && pathParamAvailable;
			_Full.ButtonData = MicrowavePathEnum.FullBypass;
			_Full.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_Full.HelpContext = 4031;
			Add ( _Full );

			// Add the microwave path control to the enum parameter
			OneOfNInfoList onil = new OneOfNInfoList ( new IOneOfNSelectionInfo[] { _Std, _Lnp, _Mpb, _Full } );
			onil.BindParameter = m_microwavePathControl;
			this.OneOfNInfoListCollection.Add ( onil );
		}
		#endregion
	}
}
