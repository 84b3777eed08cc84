/*
 * Builds the Burst View display panel, which holds a single toggle key at position 2 that switches
 * the "PVT_BurstLineState" boolean parameter between On and Off.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanPvT
{
    public class PvTBurstViewDisplayPanelInfo : SoftPanelInfo
    {
        IRotarySoftKeyInfo m_burstLine;

        public PvTBurstViewDisplayPanelInfo(IDataDictionary dic)
            : base(dic)
		{
            InitializePanel_1();
		}

        private void InitializePanel_1()
        {
            this.m_burstLine = SoftKeyInfoFactory.CreateInstance(this.m_burstLine);
            this.m_burstLine.Enabled = true;
            this.m_burstLine.HelpContext = 0xB3EB;
            this.m_burstLine.KeyState = SoftKeyStates.Normal;
            this.m_burstLine.Name = "BurstLine";
            this.m_burstLine.LabelText1 = "Burst  Line";
            this.m_burstLine.UserEnabled = false;
            this.m_burstLine.Visible = true;
            this.m_burstLine.ButtonStyle = RotaryStyle.Toggle;
            this.m_burstLine.Position = 2;
            // These two labels are the toggle's elements; the next line binds the toggle to the
            // boolean parameter it switches.
            this.m_burstLine.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            this.m_burstLine.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PVT_BurstLineState");
            this.Add(this.m_burstLine);

            // Title, name and help context are set after the key is added; they describe the panel
            // itself, not the key.
            this.Title = "Burst View";
            this.Name = "BurstView";
            this.HelpContext = 0xB3EA;
        }
    }
}
