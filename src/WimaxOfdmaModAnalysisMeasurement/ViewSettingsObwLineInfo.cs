/*
 * Shows a single On/Off rotary key that drives the "DsipObwLine" boolean parameter; its label and
 * the panel title come from the class's resources.
 */
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class ViewSettingsObwLineInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo m_ObwLineButton;

        public ViewSettingsObwLineInfo(IDataDictionary data)
            : base(data)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            ResourceManager resources =
                       new ResourceManager(typeof (ViewSettingsObwLineInfo));

            m_ObwLineButton = SoftKeyInfoFactory.CreateInstance(m_ObwLineButton);
            m_ObwLineButton.HelpContext = 20251;
            m_ObwLineButton.LabelText1 = resources.GetString("m_ObwLineButton.LabelText1");
            m_ObwLineButton.Name = "m_ObwLineButton";
            m_ObwLineButton.ButtonStyle = RotaryStyle.Normal;
            m_ObwLineButton.AddElement("On", "Off");
            m_ObwLineButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("DsipObwLine");

            HelpContext = 20369;
            Add(m_ObwLineButton);
            Name = "ViewSettingsObwLineInfo";
            Title = resources.GetString("$this.Title");
        }
    }
}
