/*
 * Builds a one-key panel whose rotary selector sets the "DispInactiveSubchan" enumeration to
 * Include or DoNotInclude. The opening panel can pass a help context as the first argument; an
 * Int32 there replaces the panel's HelpContext, otherwise the existing value is kept.
 */
using System;
using System.Resources;
using Agilent.SA.Vsa;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Scpi;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class ViewSettingsSymbolControlInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo m_InactiveSymbolButton;

        public ViewSettingsSymbolControlInfo(IDataDictionary data, Object[] args)
            : base(data, args)
        {
            InitializeComponent();
            // The elements are added only after InitializeComponent, because that method creates
            // the key.
            m_InactiveSymbolButton.AddElement("Include", InactiveSubchan.Include);
            m_InactiveSymbolButton.AddElement("Exclude", InactiveSubchan.DoNotInclude);
            m_InactiveSymbolButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("DispInactiveSubchan");
 
            if (args != null && args.Length >= 1 && args[0] is Int32)
            {
                HelpContext = Convert.ToInt32(args[0]);
            }
        }

        private void InitializeComponent()
        {
            ResourceManager resources =
                      new ResourceManager(typeof(ViewSettingsSymbolControlInfo));

            m_InactiveSymbolButton = SoftKeyInfoFactory.CreateInstance(m_InactiveSymbolButton);
            m_InactiveSymbolButton.ButtonStyle = RotaryStyle.Selector;
            m_InactiveSymbolButton.HelpContext = 20255;
            m_InactiveSymbolButton.LabelText1 = "Inactive";
            m_InactiveSymbolButton.LabelText2 = "Subchannels";
            m_InactiveSymbolButton.Name = "m_InactiveSymbolButton";
            Add(m_InactiveSymbolButton);
            Name = "ViewSettingsSymbolControlInfo";
            Title = resources.GetString("$this.Title");
        }
    }
}
