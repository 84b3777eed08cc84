/*
 * Builds the amplitude Y-scale soft panel for the spurious emission measurement and links its keys
 * to values in the data dictionary. The constructor records a measurement mode from the first
 * constructor argument. Key creation adds the reference offset key only when the dictionary holds
 * a relative amplitude parameter under that name. BindPanel links each key to its parameter,
 * including the preselector adjust parameter only when the platform database reports preselector
 * hardware, and then hands off to the base class. When the attenuation panel opens, the max mixer
 * level key is turned on only in spectrum analyzer mode.
 */
using System;
using System.Collections;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    public class AmplitudeYScalePanels : AmplitudeYScalePanelInfo
    {
        /// <summary>
        /// Left at the enum default when no constructor arguments are given, which includes every
        /// instance made through the private one-argument constructor.
        /// </summary>
        private MeasMode _MeasMode;

        /// <summary>
        /// Constructor
        /// </summary>
        public AmplitudeYScalePanels(IDataDictionary dic, object[] args) : base(dic, args)
        {
            if (args == null || args.Length == 0)
            {
                return;
            }
            // The first argument must be a boxed MeasMode; the unboxing cast throws for any other
            // type.
            _MeasMode = (MeasMode)args[0];
        }


        private AmplitudeYScalePanels(IDataDictionary dic) : this(dic, null)
        {
        }

        protected override void Initialize()
        {
            HelpContext = 8568;

            RefValue.HelpContext = 8501;
            Attenuation.HelpContext = 9057;
            ScalePerDiv.HelpContext = 8502;
            AutoScaling.HelpContext = 8553;
        }

        /// <summary>
        /// Adds the Y Scale items to the softkeylist
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitAutoScaling();
            // The reference offset key is created only when this entry exists with the relative
            // amplitude type, so ReferenceOffset can be null later in BindPanel.
            if ((_dataDictionary["ReferenceLevelOffset"] as IRelativeAmplitudeParameter) != null)
            {
                CreateAndInitRefOffset();
            }
        }

        /// <summary>
        /// Binding the panel here
        /// </summary>
        public override void BindPanel(CommonSoftPanel sp, int page)
        {
            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("YRefValue");
            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("YScalePerDiv");
            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(SpuriousEmissionNameStrings.AutoScaling);
            Keysight.SA.Data.IFrequencyParameter presel = _dataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>(
                    "Preselector Adjust");
            Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>(
                        "PlatformDatabase");
            // PreselHwExists must be present as a boxed bool, because the unboxing cast throws on
            // a missing or non-bool entry.
            bool preselectorExists = (bool)platformDatabase["PreselHwExists"];
            if (preselectorExists)
            {
                PreselAdjust.SelectedDataParameter = presel;
            }
            else
            {
                PreselAdjust.SelectedDataParameter = null;
                PreselAdjust.Visible = false;
                PreselAdjust.Visible = false;
            }

            if (ReferenceOffset != null)
            {
                ReferenceOffset.SelectedDataParameter =
                   _dataDictionary["ReferenceLevelOffset"] as IRelativeAmplitudeParameter;
            }
            
            // Runs after every selected parameter is assigned, so the base binding sees the final
            // bindings and visibility.
            base.BindPanel(sp, page);
        }

        protected override void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
        {
            // The base handler runs first, so the enable and visibility set below override
            // whatever it chose for the max mixer level key.
            base.OnAttenOrRangePanelActivated(sender, ea);
            AttenuationPanelInfo attenuationPanelInfo = sender as AttenuationPanelInfo;
            if (attenuationPanelInfo != null && _MeasMode == MeasMode.SpectrumAnalyzer)
            {
                attenuationPanelInfo.MaxMixerLvlBtn.UserEnabled = true;
                attenuationPanelInfo.MaxMixerLvlBtn.Visible = true;
            }
        }
    }

}
