/*
 * Builds the complex-spectrum amplitude Y-scale softkey panel. CreateYScaleSoftkeyInfo creates the
 * reference value, scale per division, reference position, auto scaling and dBFS keys, and
 * Initialize then binds each key to its data-dictionary parameter, so Initialize expects those
 * keys to exist already. The dBFS key is added to the panel only when the "DBFSAvailable"
 * parameter is enabled. A Range key branches to the RF input power range panel, and
 * OnAttenOrRangePanelActivated adjusts that panel as it opens: it turns off auto ranging and, when
 * "DisableAdjustMinClip" is true, hides the adjust buttons.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Measurements;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.ComplexSpectrum
{
	/// <summary>
	/// A panel to control the amplitude Y scale.
	/// </summary>
	internal class AmpYScalePanelInfo : AmplitudeYScalePanelInfo
	{
		/// <summary>
		/// On/off rotary key bound to the "dBFsState" boolean; it is created in CreateAndInitdBFs
		/// and added to the panel only from Initialize.
		/// </summary>
		protected IRotarySoftKeyInfo _dBFs;

		public AmpYScalePanelInfo( IDataDictionary data ) : this( data, new object[]{}  )
		{}

		public AmpYScalePanelInfo(IDataDictionary data, object[] args) : base(data, args)
		{
		}

		protected override void Initialize()
		{

			_refValue.SelectedDataParameter  =
				_dataDictionary.SafeGet<IParameter>("YRefValue");

			_scalePerDiv.SelectedDataParameter =
				_dataDictionary.SafeGet<IParameter>("YScalePerDiv");

			_refPosition.SelectedEnumParameter =
				_dataDictionary.SafeGet<IEnumParameter>("YRefPosition"); 

			_autoScaling.SelectedBooleanParameter =
				_dataDictionary.SafeGet<IBooleanParameter>("SPEC_YAutoScale");

            _dBFs.SelectedBooleanParameter =
                _dataDictionary.SafeGet<IBooleanParameter>("dBFsState");


            // The test reads the parameter's Enabled flag, not its Value, so a present but
            // disabled "DBFSAvailable" keeps the key off the panel; a missing or non-boolean entry
            // gives null and also skips it.
            IBooleanParameter DisableAvailE = _dataDictionary["DBFSAvailable"] as IBooleanParameter;

            if (DisableAvailE != null && DisableAvailE.Enabled && _dBFs != null)
            {
                Add(_dBFs);
            }

			// YUnit is not needed, since there are separate 
			// real and complex units available.
			_yAxisUnit.Visible = false;

		}

		/// <summary>
		/// Creates SoftKeyInfo children.
		/// </summary>
		protected override void CreateYScaleSoftkeyInfo()
		{
			CreateAndInitRefValue();
			CreateAndInitDivValue();
			// This panel offers only these three reference positions.
			CreateAndInitRefPos(YRefPositionEnum.Top,
				YRefPositionEnum.Center,
				YRefPositionEnum.Bottom);
			CreateAndInitAutoScaling();
            CreateAndInitdBFs();
			
			// Help Content Mappings
			HelpContext = 10051;
			_refValue.HelpContext     = 10006;
			_scalePerDiv.HelpContext  = 10008;
			_refPosition.HelpContext  = 10010;
			_autoScaling.HelpContext  = 10012;
		}

        protected virtual void CreateAndInitdBFs()
        {
            _dBFs = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(_dBFs);
            _dBFs.ButtonStyle = RotaryStyle.Onoff;
            _dBFs.Enabled = true;
            _dBFs.KeyState = SoftKeyStates.Normal;
            _dBFs.LabelText1 = "dBFS";
            _dBFs.Name = "_dBFs";
            _dBFs.UserEnabled = false;
            _dBFs.Visible = true;
            // The two elements map the labels to the boolean values of the bound "dBFsState"
            // parameter, "On" to true and "Off" to false.
            _dBFs.AddElement("On", true);
            _dBFs.AddElement("Off", false);
        }

		/// <summary>
		/// Create special input attenuation & input range keys.
		/// </summary>
		protected override void CreateAndInitPowerRange()
		{
			// create rf power range key
			_rfPowerRange = SoftKeyInfoFactory.CreateInstance(_rfPowerRange);
			_rfPowerRange.ButtonStyle = BranchStyle.Standard;
			_rfPowerRange.SetMultilineLabels(SoftpanelResources.Range);
			// Enabled and Visible use different guards. With external mixing active, BBIQ inactive
			// and front-end gain available, the key shows but cannot be pressed; with BBIQ active
			// it is hidden whatever the other flags are.
			_rfPowerRange.Enabled = !ExtMixActive && (IoUtils.FeGainAvailable() || IoUtils.RFInputPowerRangingAvailable);
			_rfPowerRange.KeyState = SoftKeyStates.Normal;
			_rfPowerRange.Name = "_rfPowerRange";
			_rfPowerRange.UserEnabled = false;
			_rfPowerRange.Visible = !BbiqActive && (IoUtils.FeGainAvailable() || IoUtils.RFInputPowerRangingAvailable);
            // Opening the branch raises OnAttenOrRangePanelActivated with the new panel as sender,
            // which is how that handler reaches the input range panel.
            _rfPowerRange.BranchContext = new SoftPanelActivationInfo(typeof(RFInputPowerRangePanel),
                 new EventHandler(OnAttenOrRangePanelActivated));
		}


        /// <summary>
        /// Sets up the attenuation or input range panel we are about to activate.
        /// </summary>
        protected override void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
        {
            // The base setup runs first, so the settings below are applied after it and override
            // it.
            base.OnAttenOrRangePanelActivated(sender, ea);

            IBooleanParameter disAdjBool = _dataDictionary["DisableAdjustMinClip"] as IBooleanParameter;
            // A sender that does not implement the input-range interface gets only the base
            // handling.
            IRFInputPowerAutoRangingPanelInfo info = sender as IRFInputPowerAutoRangingPanelInfo;
            if (info != null)
            {
                // we are an input range panel
                info.IsAutoRangingEnabled = false;
                // A missing or non-boolean "DisableAdjustMinClip" counts as false and leaves both
                // adjust buttons as they were.
                if (disAdjBool != null && disAdjBool.Value)
                {
                    info.PreAdjustAttenBtn.Visible = false;
                    info.AdjustAttenBtn.Visible = false;
                }
            }
        }
	}
}
