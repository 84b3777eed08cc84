/*
 * Builds the Y-scale amplitude soft panel for the channel power measurement on top of
 * AmplitudeYScalePanelInfo. The constructor may invoke a caller-supplied handler from args[0].
 * CreateYScaleSoftkeyInfo then creates the scale keys, and BindPanel ties them to data-dictionary
 * parameters before handing off to the base binding. The preselector-adjust key gets a parameter
 * only when the platform database reports preselector hardware. When the attenuation or range
 * panel activates in single measurement mode, its max mixer level key is shown and enabled.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;
using System.Collections;
using DataDictionary_Psep = Agilent.SA.InstInterfaces.DataDictionaryKey;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class ChpAmpYScalePanelInfo : AmplitudeYScalePanelInfo
    {
        public ChpAmpYScalePanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            // Following block of code prevents the FwkMultiMainPresenter from creating / changing the "Settings" dialogs.
            // Not doing this leads to creation / changing of the hardware's settings dialogs whenever there is a "Sweep Done"
            // Event (as this causes the code inside the  MultiMainPresenter.OnMultiSoftpanelActivated to execute).
            // Creatiion / Modification of the hardware's settings dialogs whenever there is a "Sweep Down" event 
            // Causes a perforcance hit even when there is no change in hardware's setting.

            if (args != null && (args.Length > 0) && (args[0] != null))
            {
                // The handler is optional: the as-cast turns a first argument of any other type
                // into null, so it is skipped rather than throwing.
                var spActivatedHandler = args[0] as EventHandler;
                if (spActivatedHandler != null)
                    spActivatedHandler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Left empty and without a base call, so the base Initialize body does not run from here;
        /// key setup happens through CreateYScaleSoftkeyInfo.
        /// </summary>
        protected override void Initialize()
        {
        }

        protected override void CreateYScaleSoftkeyInfo()
        {
            this.CreateAndInitRefValue();
            this.CreateAndInitDivValue();
            this.CreateAndInitRefPos();
            this.CreateAndInitAutoScaling();

            // The offset key is created only when the dictionary holds a relative amplitude
            // parameter under ReferenceLevelOffset.
            if (_dataDictionary["ReferenceLevelOffset"] is IRelativeAmplitudeParameter)
            {
                CreateAndInitRefOffset();
            }
        }

        protected override void CreateAndInitRefPos()
        {
            base.CreateAndInitRefPos();
            // After the base creates the reference position key, its enum parameter is set to this
            // measurement's YRefPosition entry.
            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet
                    <IEnumParameter>("YRefPosition");
        }

        public override void BindPanel(Agilent.SA.AppCommon.CommonSoftPanel sp, Int32 page)
        {
            this.RefValue.SelectedDataParameter = _dataDictionary.SafeGet
                    <IParameter>("YRefValue");
            this.ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet
                    <IParameter>("YScalePerDiv");
            this.AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet
                    <IBooleanParameter>("AutoScalingOnOff");

            // added for preselector capability
            var preselAdjParam = this._dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");

            // PreselHwExists is unboxed straight to bool, so the platform database must be present
            // and must hold that entry.
            var pltfmDatabase = this._dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            var preselHW = (bool)pltfmDatabase["PreselHwExists"];
            if (preselHW)
            {
                this.PreselAdjust.SelectedDataParameter = preselAdjParam;
            }
            else
            {
                this.PreselAdjust.SelectedDataParameter = null;
                this.PreselAdjust.Visible = false;
                this.PreselAdjust.Visible = false;
            }

            if (this.ReferenceOffset != null)
            {
                this.ReferenceOffset.SelectedDataParameter = this._dataDictionary["ReferenceLevelOffset"] as IRelativeAmplitudeParameter;
            }
            // Base binding runs last, after the keys here have their parameters assigned.
            base.BindPanel(sp, page);

        }

        protected override void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
        {
            base.OnAttenOrRangePanelActivated(sender, ea);

            var attenPanelInfo = sender as Measurements.AttenuationPanelInfo;

            // Acts only when the sender is an attenuation panel and this panel was built with more
            // than one constructor argument.
            if ((this.ConstructorArgs != null) && (attenPanelInfo != null) && (this.ConstructorArgs.Length > 1))
            {
                var measMode = this._dataDictionary.SafeGet<IEnumParameter>("MeasMode");
                if ((MeasMode)measMode.Value == MeasMode.Single)
                {
                    attenPanelInfo.MaxMixerLvlBtn.UserEnabled = true;
                    attenPanelInfo.MaxMixerLvlBtn.Visible = true;
                }
            }
        }
    }
}
