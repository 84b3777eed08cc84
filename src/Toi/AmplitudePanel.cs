/*
 * Builds the amplitude Y-scale softkey panel for this measurement. The constructor can call back
 * an EventHandler passed as its first argument. The softkeys are created in
 * CreateYScaleSoftkeyInfo rather than in Initialize. BindPanel then attaches data-dictionary
 * parameters to them before calling the base binding. Platform and dictionary contents decide
 * whether the preselector-adjust and reference-offset keys appear. The number of constructor
 * arguments decides whether the attenuation panel shows its max mixer level button.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using System;
using System.Collections;

namespace Agilent.SA.Measurements.Toi
{
	/// <summary>
	/// Summary description for AmplitudePanel.
	/// </summary>
	public class AmplitudePanel: AmplitudeYScalePanelInfo
	{
		public AmplitudePanel(IDataDictionary dic, object[] args) : base(dic, args)
		{
            if (args != null && args.Length > 0 && args[0] != null)
            {
                EventHandler askAMP = args[0] as EventHandler;
                // The callback receives this panel as sender and EventArgs.Empty; a first argument
                // of any other type is ignored.
                if (askAMP != null) askAMP(this, EventArgs.Empty);
            }			
        }

        /// <summary>
        /// Initial
        /// </summary>
        protected override void Initialize()
        {
            // do nothing, we need to create the softkeys after we know if we removed the mixer level BTN
        }

        /// <summary>
        /// Creates the Y scale softkeys.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();
            // The auto-scaling key is created like the others but kept hidden.
            _autoScaling.Visible = false;

            // ReferenceOffset stays unset unless this entry is a relative amplitude parameter,
            // which is why BindPanel checks it for null.
            if (_dataDictionary["ReferenceLevelOffset"] is IRelativeAmplitudeParameter)
                CreateAndInitRefOffset();
		}

        protected override void CreateAndInitRefPos()
        {
            base.CreateAndInitRefPos();
            // Replaces whatever parameter the base chose with the dictionary's YReferencePosition
            // entry.
            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YReferencePosition");
        }

        /// <summary>
        /// Bind panel.
        /// </summary>
        /// <param name="sp"></param>
        /// <param name="page"></param>
        public override void BindPanel(CommonSoftPanel sp, int page)
        {
            RefValue.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("YRefValue");
            ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("YScalePerDiv");
            // Preselector is a navKey that activates a panel rather than the menu
            IFrequencyParameter preselectorAdjust = _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // Unboxing throws if the PreselHwExists entry is missing or not a bool.
            bool presel = (bool)platformDatabase["PreselHwExists"];
            if (presel)
            {
                PreselAdjust.SelectedDataParameter = preselectorAdjust;
            }
            else
            {
                // Without preselector hardware the key is unbound and hidden, so it cannot adjust
                // anything.
                PreselAdjust.SelectedDataParameter = null;
                PreselAdjust.Visible = false;
                PreselAdjust.Visible = false;
            }
            if (ReferenceOffset != null)
               ReferenceOffset.SelectedDataParameter = _dataDictionary["ReferenceLevelOffset"] as IRelativeAmplitudeParameter;
            // The base binding runs only after all selections above are in place.
            base.BindPanel(sp, page);
        }

        protected override void OnAttenOrRangePanelActivated(object sender, System.EventArgs ea)
        {
            base.OnAttenOrRangePanelActivated(sender, ea);
            AttenuationPanelInfo attenPanel = sender as AttenuationPanelInfo;
            // Only the argument count matters here; a panel built with one argument leaves the
            // button as the base set it.
            if (attenPanel != null && (ConstructorArgs).Length > 1)
            {
                attenPanel.MaxMixerLvlBtn.UserEnabled = true;
                attenPanel.MaxMixerLvlBtn.Visible = true;
            }

        }
	}
}
