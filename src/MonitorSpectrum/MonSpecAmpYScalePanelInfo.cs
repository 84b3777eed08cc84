/*
 * Adapts the shared amplitude Y-scale panel to this measurement. It sets its own help contexts and
 * creates only four keys: reference value, scale per division, reference position and
 * auto-scaling. BindPanel ties those keys to this measurement's Y parameters. It binds preselector
 * adjust only when the platform database reports preselector hardware, and hides it otherwise.
 * When an attenuation or range panel is activated, auto-ranging is switched off on that panel.
 */
using System;
using System.Collections;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
  /// <summary>
	/// Monitor Spectrum AmplitudeYScalePanelInfo
	/// </summary>
  public class MonSpecAmpYScalePanelInfo : AmplitudeYScalePanelInfo
	{
    #region Constructor
		public MonSpecAmpYScalePanelInfo(IDataDictionary dic, object[] constructorArgs) : 
			base(dic, constructorArgs)
		{
		}
    #endregion

    #region Initialize
    protected override void Initialize()
		{
			HelpContext = 18005;
			RefValue.HelpContext = 18006;
			ScalePerDiv.HelpContext = 18007;
			RefPosition.HelpContext = 18008;
			AutoScaling.HelpContext = 18009;
			Attenuation.HelpContext = 18058;
			InternalPreamp.HelpContext = 18067;
		}
    #endregion

		/// <summary>
		/// This replaces the base key set with four keys. CreateAndInitRefPos resolves to the
		/// override below, so the reference position key gets the YRefPosition enum.
		/// </summary>
		protected override void CreateYScaleSoftkeyInfo()
		{
      CreateAndInitRefValue();

      CreateAndInitDivValue();

      CreateAndInitRefPos();

      CreateAndInitAutoScaling();
		}

    protected override void CreateAndInitRefPos()
    {
      base.CreateAndInitRefPos();

      // This runs after the base setup, so the YRefPosition parameter is what the key ends up
      // holding.
      _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPosition");
    }

    #region Bind Panel
		public override void BindPanel(Agilent.SA.AppCommon.CommonSoftPanel sp, int page)
		{
			RefValue.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("YRefValue");
			ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("YScalePerDiv");
			AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScale);

			IFrequencyParameter preselectorAdjust = _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
			Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			// Hashtable returns null for a missing key, so unboxing throws if PreselHwExists is
			// absent or is not a bool.
			bool isPsaAddinInstalled = (bool)platformDatabase["PreselHwExists"];
			if (isPsaAddinInstalled)
			{
				PreselAdjust.SelectedDataParameter = preselectorAdjust;
			}
			else
			{
				PreselAdjust.SelectedDataParameter = null;
				PreselAdjust.Visible = false;
				PreselAdjust.Visible = false;
			}

		  // The bindings are assigned before the base binds the panel, so the base sees them
		  // already in place.
		  base.BindPanel(sp, page);
		}
    #endregion

		protected override void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
		{
			base.OnAttenOrRangePanelActivated(sender, ea);

			// Auto-ranging is switched off only on panels that implement this interface. Any other
			// panel is left as the base call left it.
			IRFInputPowerAutoRangingPanelInfo panel = sender as IRFInputPowerAutoRangingPanelInfo;
			if (panel != null)
			{
				panel.IsAutoRangingEnabled = false;
			}
		}
	}
}
