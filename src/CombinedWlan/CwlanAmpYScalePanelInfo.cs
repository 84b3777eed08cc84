/*
 * Adapts the shared amplitude Y-scale panel to the RF-envelope view. Initialize assigns help
 * contexts and shows or hides the four scale keys based on a flag passed in ConstructorArgs[1].
 * CreateYScaleSoftkeyInfo builds only the reference value, scale per division, reference position
 * and auto-scaling keys. BindPanel points them at the "_RfEnv" parameters and shows Preselector
 * Adjust only when the platform reports preselector hardware, then defers to the base binding.
 */
using System.Collections;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.FrameworkCommon.Data;
using KS = Keysight.SA;
using Agilent.SA.InstConfInterfaces;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Keysight.SA.PlatformDatabase;
using Keysight.SA.InstConfiguration;

namespace Agilent.SA.Measurements.CombinedWlan
{
	class CwlanAmpYScalePanelInfo : Agilent.SA.Measurements.AmplitudeYScalePanelInfo
	{
		public CwlanAmpYScalePanelInfo(IDataDictionary dic, object[] constructorArgs) :
			base(dic, constructorArgs)
		{
		}

		/// <summary>
		/// Initialize this soft panel
		/// </summary>
		protected override void Initialize()
		{
			base.HelpContext = 31351;
			RefValue.HelpContext = 31352;
			ScalePerDiv.HelpContext = 31354;
			RefPosition.HelpContext = 31355;
			AutoScaling.HelpContext = 31356;
			Attenuation.HelpContext = 31353;

			// Unboxing requires ConstructorArgs[1] to be a boxed bool; any other type throws,
			// including null. The same flag hides or shows all four scale keys, while
			// Attenuation's visibility is not changed here.
			bool ifShowAttenuation = (bool) ConstructorArgs[1];
			RefValue.Visible = ifShowAttenuation;
			ScalePerDiv.Visible = ifShowAttenuation;
			RefPosition.Visible = ifShowAttenuation;
			AutoScaling.Visible = ifShowAttenuation;
			
		}

		/// <summary>
		/// Overrides base creation so these four keys are made here, in this order.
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
			// Runs after the base setup so the RF-envelope reference-position enum replaces
			// whatever binding the base assigned.
			_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<KS.Data.IEnumParameter>("YRefPosition_RfEnv");
        }

        public override void BindPanel(CommonSoftPanel sp, int page)
		{
			// The RF-envelope bindings are set before base.BindPanel runs at the end of this
			// method.
			RefValue.SelectedDataParameter = _dataDictionary.SafeGet<KS.Data.IAmplitudeParameter>("YRefLevel_RfEnv");
			ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<KS.Data.IRelativeAmplitudeParameter>("YScalePerDiv_RfEnv");
			AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<KS.Data.IBooleanParameter>("YAutoScale_RfEnv");

            KS.Data.IFrequencyParameter preselAdjParam = _dataDictionary.SafeGet<KS.Data.IFrequencyParameter>("Preselector Adjust");
            Hashtable opt = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // A missing "PreselHwExists" entry yields null from the Hashtable, and unboxing that
            // null throws.
            bool isPreselExists = (bool)opt["PreselHwExists"];
            if (isPreselExists)
            {
                PreselAdjust.SelectedDataParameter = preselAdjParam;
            }
            else
            {
                // Without preselector hardware, the key is unbound and hidden rather than left
                // pointing at "Preselector Adjust".
                PreselAdjust.SelectedDataParameter = null;
				PreselAdjust.Visible = false;
            }
			// Called last so the base binding sees the parameters and visibility set above.
			base.BindPanel(sp, page);
		}
	}


}
