using System;
using System.Collections;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.TdEvm
{
	/// <summary>
	/// Amplitude (Y scale) panel for this measurement; the four scale softkeys are bound to
	/// whatever parameters the parent view container reports.
	/// </summary>
	public class EvmAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
	{
		public EvmAmplitudeYScalePanelInfo( IDataDictionary dic, object[] args )
			: base( dic, args )
		{
			// The parent view comes from args[0]; if it is missing or not a TdEvmViewContainer,
			// _parentView stays null and BindPanel throws when it asks for parameters.
			if( args != null && args.Length > 0 && args[0] != null )
			{
				this._parentView = args[0] as TdEvmViewContainer;
			}
		}

		private TdEvmViewContainer _parentView;

		protected override void Initialize()
		{
			// Reset the help context IDs that are different from those assigned by the base class.
			HelpContext = 26652;
			( (ISoftKeyInfo)RefValue ).HelpContext = 26656; // RefValue
			( (ISoftKeyInfo)ScalePerDiv ).HelpContext = 26663; // ScalePerDiv
			( (ISoftKeyInfo)RefPosition ).HelpContext = 26670; // RefPosition
			( (ISoftKeyInfo)AutoScaling ).HelpContext = 26677; // AutoScaling
			( (ISoftKeyInfo)InternalPreamp ).HelpContext = 3036; // InternalPreamp
		}

		/// <summary>
		/// Creates the Y-Scale parameter ISoftkeyInfo Objects.
		/// </summary>
		protected override void CreateYScaleSoftkeyInfo()
		{
			// Create all the softkeys that are needed for the Y Scale Panel
			CreateAndInitRefValue();
			// Only the four scale softkeys are created here, each through its own CreateAndInit
			// step.
			CreateAndInitDivValue();
			CreateAndInitRefPos();
			CreateAndInitAutoScaling();
		}

		/// <summary>
		/// Ref Position 
		/// display the proper labels for the ref pos SelectionGroup
		/// </summary>
		protected override void CreateAndInitRefPos()
		{
			// The three Y reference positions are passed in the order they are offered in the
			// selection group.
			CreateAndInitRefPos( YRefPosition.Bottom, YRefPosition.Middle, YRefPosition.Top );
		}

		/// <summary>
		/// Binds the softkeys to the current parameters on every bind, so that switching views
		/// rebinds them to the active trace.
		/// </summary>
		public override void BindPanel( CommonSoftPanel sp, int page )
		{
			INumericParameter yRefValParameter;
			INumericParameter scalePerDivParameter;
			IEnumParameter yRefPosParameter;
			IBooleanParameter yAutoScalingParam;

			// Get the parameters
			this._parentView.GetAmplitudeParameters( out yRefValParameter, out scalePerDivParameter, out yRefPosParameter,
				out yAutoScalingParam );

			// Bind the parameters
			this._refValue.SelectedDataParameter = (IParameter)yRefValParameter;
			this._scalePerDiv.SelectedDataParameter = (IParameter)scalePerDivParameter;
			this._refPosition.SelectedEnumParameter = yRefPosParameter;
			this._autoScaling.SelectedBooleanParameter = yAutoScalingParam;

			// Adjust visibility based on whether the softkey is bound to a parameter or not
			this._refValue.Visible = yRefValParameter != null;
			// A softkey with no parameter is hidden and disabled, so it cannot be pressed while
			// unbound.
			this._refValue.Enabled = this._refValue.Visible;
			this._scalePerDiv.Visible = scalePerDivParameter != null;
			this._scalePerDiv.Enabled = this._scalePerDiv.Visible;
			this._refPosition.Visible = yRefPosParameter != null;
			this._refPosition.Enabled = this._refPosition.Visible;
			this._autoScaling.Visible = yAutoScalingParam != null;
			this._autoScaling.Enabled = this._autoScaling.Visible;
			
		    IFrequencyParameter preselAdjParam = _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");

            System.Collections.Hashtable ht = _dataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            // The cast throws if the "PreselHwExists" entry is missing or not a bool.
            bool preHasHw = (bool)ht["PreselHwExists"];
            if (preHasHw == true)
            {
                PreselAdjust.SelectedDataParameter = preselAdjParam;
            }
            else
            {
                // Without preselector hardware the key is unbound and hidden.
                PreselAdjust.SelectedDataParameter = null;
                PreselAdjust.Visible = false;
                PreselAdjust.Visible = false;
            }

			// The base bind runs last, after the softkey bindings and visibility above are
			// settled.
			base.BindPanel( sp, page );

		}

		protected override void OnAttenOrRangePanelActivated( object sender, EventArgs ea )
		{
			base.OnAttenOrRangePanelActivated( sender, ea );

			// Hide the Max Mixer Button
			AttenuationPanelInfo attenPanelInfo = sender as AttenuationPanelInfo;
			// The sender may be another panel type, in which case the button is left as the base
			// class set it.
			if( attenPanelInfo != null )
			{
				attenPanelInfo.MaxMixerLvlBtn.Visible = false;
			}
		}
	}
}
