/*
 * Configures the amplitude Y-scale softkey panel for this measurement. Initialize assigns help IDs
 * to the panel and its keys. CreateYScaleSoftkeyInfo builds the reference value, scale per
 * division, reference position and auto-scaling keys, and adds a reference offset key only when
 * the data dictionary holds a relative amplitude parameter. BindPanel ties each key to its
 * dictionary parameter before the base binding runs. When an attenuation panel is activated in
 * Spectrum mode, it also shows the max mixer level key.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using InstIfs = Agilent.SA.InstInterfaces;
using BsPres = Agilent.SA.BaseApplication.Presentation;
using Agilent.SA.BaseApplication.Presentation;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.Sem
{
	public class AmplitudeYScalePanels : AmplitudeYScalePanelInfo
	{
		private AmplitudeYScalePanels(InstIfs.IDataDictionary dic, object[] args) : base(dic, args)
		{

		}

		public AmplitudeYScalePanels(InstIfs.IDataDictionary dic) : base(dic)
		{
			
		}

		protected override void Initialize()
		{
			HelpContext = 9056;

			RefValue.HelpContext = 9000;
			Attenuation.HelpContext = 9057;
			ScalePerDiv.HelpContext = 9001;
			RefPosition.HelpContext = 9002;
			AutoScaling.HelpContext = 9003;
		}

        protected override void CreateYScaleSoftkeyInfo()
        {
            //Create all the soft keys associated with this group
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();
            
            //If the measurment has ReferenceOffset then create it
            IRelativeAmplitudeParameter p = _dataDictionary["ReferenceLevelOffset"] as IRelativeAmplitudeParameter;
            // The offset key is created only when the lookup yields an
            // IRelativeAmplitudeParameter; a missing entry or any other type leaves
            // ReferenceOffset unset.
            if (p != null)
            {
                CreateAndInitRefOffset();
            }            
        }

        public override void BindPanel(CommonSoftPanel sp, int page)
        {
            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("YRefValue");
            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("YScalePerDiv");
            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScaling");
            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPosition");
            // ReferenceOffset is non-null only if CreateYScaleSoftkeyInfo passed its type check,
            // so this binding repeats that same lookup and cast.
            if(this.ReferenceOffset != null)
            {
                ReferenceOffset.SelectedDataParameter = (IParameter) (_dataDictionary["ReferenceLevelOffset"] as IRelativeAmplitudeParameter);
            }            
            // The keys receive their parameters before the base BindPanel runs.
            base.BindPanel(sp, page);
        }

        protected override void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
        {
            base.OnAttenOrRangePanelActivated(sender, ea);

            // Only an AttenuationPanelInfo sender gets the extra key changes; any other sender
            // gets just the base handling.
            AttenuationPanelInfo applicationPanelInfo = sender as AttenuationPanelInfo;
            if (applicationPanelInfo != null)
            {
                // The SafeGet result is dereferenced directly, so a MeasMode enum parameter must
                // be present in the dictionary.
                MeasMode measMode = (MeasMode) _dataDictionary.SafeGet<IEnumParameter>("MeasMode").Value;
                if (measMode == MeasMode.Spectrum)
                {
                    applicationPanelInfo.MaxMixerLvlBtn.UserEnabled = true;
                    applicationPanelInfo.MaxMixerLvlBtn.Visible = true;
                }
            }
        }
    }
}
