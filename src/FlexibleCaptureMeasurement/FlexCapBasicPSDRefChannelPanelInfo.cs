/*
 * Builds the reference-channel soft panel for the basic PSD view. The constructor makes a resource
 * manager and then fills the panel, which adds two label-only soft keys. These keys are bound to
 * the integration bandwidth and span frequency parameters taken from the data dictionary. The
 * order of the steps matters: both key labels are looked up through the resource manager, so it
 * has to exist before InitializePanel runs.
 */
using System;
using System.Text;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    public class FlexCapBasicPSDRefChannelPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Its resources come from the FlexCapBasicMeasSetupPanelInfo type, so the "IntegBW" and
        /// "Span" label strings are read from that type's resource set.
        /// </summary>
        private ResourceManager m_ResourceManager;
        private IActiveFunctionSoftKeyInfo _spanSoftKey;
        private IActiveFunctionSoftKeyInfo _integBWSoftKey;


        public FlexCapBasicPSDRefChannelPanelInfo(IDataDictionary dict)
            : base(dict)
        {
            m_ResourceManager = new ResourceManager(typeof(FlexCapBasicMeasSetupPanelInfo));
            // Runs after m_ResourceManager is set, because the key labels read from it.
            InitializePanel();
        }

        protected void InitializePanel()
        {
            Name = "BasicPSDRefChannelPanel";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.RefChannelTitle;
            HelpContext = 37082;

            // Integration bandwidth key at position 0, bound to the "Basic PSD Integration BW"
            // frequency parameter taken from the dictionary.
            _integBWSoftKey = SoftKeyInfoFactory.CreateInstance(_integBWSoftKey);
            _integBWSoftKey.ButtonStyle = ActiveFunctionStyle.JustLabel;
            _integBWSoftKey.LabelText1 = m_ResourceManager.GetString("IntegBW");
            _integBWSoftKey.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IFrequencyParameter>("Basic PSD Integration BW");
            _integBWSoftKey.Position = 0;
            _integBWSoftKey.HelpContext = 10000;
            Add(_integBWSoftKey);

            // Span key at position 1, just after the integration bandwidth key, bound to the
            // "Basic PSD Span" frequency parameter.
            _spanSoftKey = SoftKeyInfoFactory.CreateInstance(_spanSoftKey);
            _spanSoftKey.ButtonStyle = ActiveFunctionStyle.JustLabel;
            _spanSoftKey.LabelText1 = m_ResourceManager.GetString("Span");
            _spanSoftKey.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IFrequencyParameter>("Basic PSD Span");
            _spanSoftKey.Position = 1;
            _spanSoftKey.HelpContext = 37081; 
            Add(_spanSoftKey);
        }

    }
}
