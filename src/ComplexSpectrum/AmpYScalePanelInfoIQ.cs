/*
 * Provides the same Y-scale panel for the IQ view, binding the reference level, scale per
 * division, reference position and auto scale keys to their IQ-specific parameters, with its own
 * help contexts and no dBFS key. Its panel-activation handler acts on an attenuation panel rather
 * than an input range panel: it turns off auto ranging and, when "DisableAdjustMinClip" is true,
 * hides the adjust buttons.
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
	/// A panel to control the amplitude Y scale of the IQ measurement.
	/// </summary>
	internal class AmpYScalePanelInfoIQ : AmplitudeYScalePanelInfo
	{
		public AmpYScalePanelInfoIQ( IDataDictionary data ) : this( data, new object[]{}  )
		{}

		public AmpYScalePanelInfoIQ(IDataDictionary data, object[] args) : base(data, args)
		{
		}

		protected override void Initialize()
		{

			// Each assignment assumes CreateYScaleSoftkeyInfo has already created the key it sets.
			_refValue.SelectedDataParameter  =
				_dataDictionary.SafeGet<IParameter>("SPEC_YRefLevelIQ");

			_scalePerDiv.SelectedDataParameter =
				_dataDictionary.SafeGet<IParameter>("SPEC_YScalePerDivIQ");

			_refPosition.SelectedEnumParameter =
				_dataDictionary.SafeGet<IEnumParameter>("SPEC_YRefPositionIQ"); 

			_autoScaling.SelectedBooleanParameter =
				_dataDictionary.SafeGet<IBooleanParameter>("SPEC_YAutoScaleIQ");

		}

		/// <summary>
		/// Creates SoftKeyInfo children.
		/// </summary>
		protected override void CreateYScaleSoftkeyInfo()
		{
			CreateAndInitRefValue();
			CreateAndInitDivValue();
			CreateAndInitRefPos(YRefPositionEnum.Top,
				YRefPositionEnum.Center,
				YRefPositionEnum.Bottom);
			CreateAndInitAutoScaling();
			
			// Help Content Mappings
			HelpContext = 10051;
			_refValue.HelpContext     = 10007;
			_scalePerDiv.HelpContext  = 10009;
			_refPosition.HelpContext  = 10011;
			_autoScaling.HelpContext  = 10012;
        }

        /// <summary>
        /// Sets up the attenuation or input range panel we are about to activate.
        /// </summary>
        protected override void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
        {
            // Base handling runs first, so the changes below are applied after it.
            base.OnAttenOrRangePanelActivated(sender, ea);

            IBooleanParameter disAdjBool = _dataDictionary["DisableAdjustMinClip"] as IBooleanParameter;
            // A sender that is not an AttenuationPanelInfo, including an input range panel, gets
            // only the base handling.
            AttenuationPanelInfo info = sender as AttenuationPanelInfo;
            if (info != null)
            {
                // we are an input Atten panel
                info.IsAutoRangingEnabled = false;
                // A missing or non-boolean flag leaves the visible state of both adjust buttons
                // untouched.
                if (disAdjBool != null && disAdjBool.Value)
                {
                    info.PreAdjustAttenBtn.Visible = false;
                    info.AdjustAttenBtn.Visible = false;
                }
            }
        }
    }
}
