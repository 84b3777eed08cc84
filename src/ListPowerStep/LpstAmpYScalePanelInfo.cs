/*
 * Sets up the amplitude Y-scale softkey panel for the list power step measurement. Initialize sets
 * help contexts and shows or hides the four scale keys from a flag in the constructor arguments.
 * CreateYScaleSoftkeyInfo builds just those four keys, with the reference position moved to a list
 * power step enum. BindPanel attaches each key to its list power step parameter and uses the
 * platform database to decide whether the preselector adjust key is shown, then hands off to the
 * base binding.
 */
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VsaResources;
using System.Collections;

namespace Agilent.SA.Measurements.ListPowerStep
{
    internal class LpstAmpYScalePanelInfo : Agilent.SA.Measurements.AmplitudeYScalePanelInfo
    {
        public LpstAmpYScalePanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
        }

        protected override void Initialize()
        {
            HelpContext = 30401;
            RefValue.HelpContext = 30401;
            ScalePerDiv.HelpContext = 30401;
            RefPosition.HelpContext = 30401;
            AutoScaling.HelpContext = 30401;

            // The constructor arguments must be an object array with a bool at index 1. Fewer
            // elements throw IndexOutOfRangeException, and a non-bool value throws
            // InvalidCastException. When the flag is false, all four scale keys are hidden.
            bool theOption = (bool)((object[])ConstructorArgs)[1];
            RefValue.Visible = theOption;
            ScalePerDiv.Visible = theOption;
            RefPosition.Visible = theOption;
            AutoScaling.Visible = theOption;
        }

        protected override void CreateYScaleSoftkeyInfo()
        {
            //Create SoftKeys
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();
        }

        //Change parameter ref enum str
        protected override void CreateAndInitRefPos()
        {
            base.CreateAndInitRefPos();
            // This runs after the base creation so that the list power step reference position
            // enum replaces whatever parameter the base assigned.
            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("LPS_YRefPosition_RfEnv");
        }

        public override void BindPanel(CommonSoftPanel sp, int page)
        {
            RefValue.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("LPS_YRefLevel_RfEnv") as IParameter;
            ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("LPS_YScalePerDiv_RfEnv") as IParameter;
            AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("LPS_YAutoScale_RfEnv");

            IParameter preselectAdjust = _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            Hashtable platformDb = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // The Hashtable indexer returns null for a missing key, so a database without
            // PreselHwExists makes this unboxing throw.
            bool hasPreselHw = (bool)platformDb["PreselHwExists"];
            if (hasPreselHw)
            {
                PreselAdjust.SelectedDataParameter = preselectAdjust;
            }
            else
            {
                // Don't show.
                PreselAdjust.SelectedDataParameter = null;
                PreselAdjust.Visible = false;
                PreselAdjust.Visible = false;
            }

            base.BindPanel(sp, page);
        }
    }
}
