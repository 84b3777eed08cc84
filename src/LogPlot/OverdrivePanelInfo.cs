/*
 * Builds a two-key panel for mechanical attenuator overdrive. One rotary key switches overdrive
 * between enabled and disabled; the other turns the allowance of 0 dB attenuation on or off. Each
 * key uses the two-key rotary style and is bound to a boolean parameter read from the dictionary
 * passed in.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LogPlot
{
    public class OverdrivePanelInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo m_overdrive;
        private IRotarySoftKeyInfo m_allowZeroAtten;

        public OverdrivePanelInfo(IDataDictionary dic)
            : base(dic, null)
        {
            m_overdrive = SoftKeyInfoFactory.CreateInstance(m_overdrive);
            m_allowZeroAtten = SoftKeyInfoFactory.CreateInstance(m_allowZeroAtten);

            m_overdrive.ButtonStyle = RotaryStyle.TwoKey;
            m_overdrive.SetMultilineLabels(SoftpanelResources.OverdriveWithMechAtten);
            m_overdrive.AddElement(SoftpanelResources.Enabled1, SoftpanelResources.Disabled1);
            // The constructor argument is read directly here; it is the same dictionary that was
            // passed to the base constructor.
            m_overdrive.SelectedBooleanParameter = dic.SafeGet<IBooleanParameter>(NameStrings.Overdrive);
            m_overdrive.HelpContext = 19012;

            m_allowZeroAtten.ButtonStyle = RotaryStyle.TwoKey;
            m_allowZeroAtten.SetMultilineLabels(SoftpanelResources.Allow0dbAtten);
            m_allowZeroAtten.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_allowZeroAtten.SelectedBooleanParameter = dic.SafeGet<IBooleanParameter>(NameStrings.AllowZeroAtten);
            m_allowZeroAtten.HelpContext = 19082;

            Add(m_overdrive);
            Add(m_allowZeroAtten);

            Title = SoftpanelResources.MechAttenOverdriveTitle;
            HelpContext = 19081;
        }
    }
}
