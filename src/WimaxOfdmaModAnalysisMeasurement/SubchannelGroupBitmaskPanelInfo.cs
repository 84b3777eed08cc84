/*
 * Shows six On/Off rotary keys, key n bound to element n of the MuiSubchGroupBitMask boolean
 * array. While the panel is active, changes to WimaxOfdmaFFTSize or SetupPreambleIndex rerun
 * SwitchKeyEnables, which enables keys from the FFT size and from a segment derived from the
 * preamble index. Handlers are added in ActiveContext and removed in InactiveContext.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using System;
using System.Resources;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class SubchannelGroupBitmaskPanelInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo m_group0Button;
        private IRotarySoftKeyInfo m_group1Button;
        private IRotarySoftKeyInfo m_group2Button;
        private IRotarySoftKeyInfo m_group3Button;
        private IRotarySoftKeyInfo m_group4Button;
        private IRotarySoftKeyInfo m_group5Button;
        /// <summary>
        /// One stored delegate instance, so the object added on activation is the one removed on
        /// deactivation.
        /// </summary>
        private System.EventHandler m_SwitchKeyEnableEvent;

        #region Constructors

        public SubchannelGroupBitmaskPanelInfo(InstInterfaces.IDataDictionary data)
            :
            base(data)
        {
            // The keys must exist before AddElement gives them their On/Off elements.
            InitializeComponent();
            // On/Off rotary buttons
            m_group0Button.AddElement("On", "Off");
            m_group1Button.AddElement("On", "Off");
            m_group2Button.AddElement("On", "Off");
            m_group3Button.AddElement("On", "Off");
            m_group4Button.AddElement("On", "Off");
            m_group5Button.AddElement("On", "Off");

            // Connect the Active and Inactive events
            ActiveContext += SubchannelGroupBitmaskPanelInfo_ActiveContext;
            InactiveContext += SubchannelGroupBitmaskPanelInfo_InActiveContext;

            // Set in the constructor, before ActiveContext can fire and subscribe it.
            m_SwitchKeyEnableEvent = new System.EventHandler(this.OnSwitchKeyEvent);
        }

        #endregion Constructors

        #region private methods

        /// <summary>
        /// Indexing up to element 5 expects the bitmask array to have at least six elements.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SubchannelGroupBitmaskPanelInfo));
            this.m_group0Button = SoftKeyInfoFactory.CreateInstance(this.m_group0Button);
            this.m_group1Button = SoftKeyInfoFactory.CreateInstance(this.m_group0Button);
            this.m_group2Button = SoftKeyInfoFactory.CreateInstance(this.m_group0Button);
            this.m_group3Button = SoftKeyInfoFactory.CreateInstance(this.m_group0Button);
            this.m_group4Button = SoftKeyInfoFactory.CreateInstance(this.m_group0Button);
            this.m_group5Button = SoftKeyInfoFactory.CreateInstance(this.m_group0Button);

            var subchGroupBitMaskParam = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("MuiSubchGroupBitMask");

            // 
            // m_group0Button
            // 
            this.m_group0Button.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Standard;
            this.m_group0Button.HelpContext = 20305;
            this.m_group0Button.LabelText1 = resources.GetString("m_group0Button.LabelText1");
            this.m_group0Button.Name = "m_group0Button";
            this.m_group0Button.SelectedBooleanParameter = subchGroupBitMaskParam[0];
            // 
            // m_group1Button
            // 
            this.m_group1Button.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Standard;
            this.m_group1Button.HelpContext = 20305;
            this.m_group1Button.LabelText1 = resources.GetString("m_group1Button.LabelText1");
            this.m_group1Button.Name = "m_group1Button";
            this.m_group1Button.SelectedBooleanParameter = subchGroupBitMaskParam[1];
            // 
            // m_group2Button
            // 
            this.m_group2Button.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Standard;
            this.m_group2Button.HelpContext = 20305;
            this.m_group2Button.LabelText1 = resources.GetString("m_group2Button.LabelText1");
            this.m_group2Button.Name = "m_group2Button";
            this.m_group2Button.SelectedBooleanParameter = subchGroupBitMaskParam[2];
            // 
            // m_group3Button
            // 
            this.m_group3Button.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Standard;
            this.m_group3Button.HelpContext = 20305;
            this.m_group3Button.LabelText1 = resources.GetString("m_group3Button.LabelText1");
            this.m_group3Button.Name = "m_group3Button";
            this.m_group3Button.SelectedBooleanParameter = subchGroupBitMaskParam[3];
            // 
            // m_group4Button
            // 
            this.m_group4Button.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Standard;
            this.m_group4Button.HelpContext = 20305;
            this.m_group4Button.LabelText1 = resources.GetString("m_group4Button.LabelText1");
            this.m_group4Button.Name = "m_group4Button";
            this.m_group4Button.SelectedBooleanParameter = subchGroupBitMaskParam[4];

            this.m_group5Button.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Standard;
            this.m_group5Button.HelpContext = 20305;
            this.m_group5Button.LabelText1 = resources.GetString("m_group5Button.LabelText1");
            this.m_group5Button.Name = "m_group5Button";
            this.m_group5Button.SelectedBooleanParameter = subchGroupBitMaskParam[5];

            this.Add(m_group0Button);
            this.Add(m_group1Button);
            this.Add(m_group2Button);
            this.Add(m_group3Button);
            this.Add(m_group4Button);
            this.Add(m_group5Button);
            this.HelpContext = 20305;
            this.Name = "SubchannelGroupBitmaskPanelInfo";
            this.Title = resources.GetString("$this.Title");

        }

        private void OnSwitchKeyEvent(object sender, EventArgs e)
        {
            SwitchKeyEnables();
        }

        private void SubchannelGroupBitmaskPanelInfo_ActiveContext(object sender, System.EventArgs e)
        {
            var dataParam = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("WimaxOfdmaFFTSize");
            var indexParam = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SetupPreambleIndex");

            dataParam.AfterValueChanged += m_SwitchKeyEnableEvent;
            indexParam.AfterValueChanged += m_SwitchKeyEnableEvent;
            // Runs once on activation so the enables match current values, not only later changes.
            OnSwitchKeyEvent(this, System.EventArgs.Empty);
        }

        private void SubchannelGroupBitmaskPanelInfo_InActiveContext(object sender, System.EventArgs e)
        {
            var dataParam = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("WimaxOfdmaFFTSize");
            var indexParam = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SetupPreambleIndex");

            dataParam.AfterValueChanged -= m_SwitchKeyEnableEvent;
            indexParam.AfterValueChanged -= m_SwitchKeyEnableEvent;
        }

        /// <summary>
        /// FFT size above 512 enables groups 1, 3 and 5; segment n disables group 2n. Example: FFT
        /// 512 and preamble index 40 give segment 1, so groups 0 and 4 are on and group 2 and the
        /// odd groups are off.
        /// </summary>
        private void SwitchKeyEnables()
        {
            var dataModeParam = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("WimaxOfdmaFFTSize");
            var preambleIdxParam = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SetupPreambleIndex");

            int segment = GetSegment(preambleIdxParam.Value);
            bool is1024Fftsize = dataModeParam.Value > 512;

            m_group1Button.Enabled = is1024Fftsize;
            m_group3Button.Enabled = is1024Fftsize;
            m_group5Button.Enabled = is1024Fftsize;

            m_group0Button.Enabled = segment != 0;
            m_group2Button.Enabled = segment != 1;
            m_group4Button.Enabled = segment != 2;
        }

        /// <summary>
        /// Indices below 96 map in blocks of 32: 0–31 to 0, 32–63 to 1, 64–95 to 2. From 96 up the
        /// segment cycles through three values: 96 gives 0, 97 gives 1, 100 gives (4 % 3) = 1.
        /// </summary>
        private int GetSegment(int pIndex)
        {
            // Based on preamble index determine the frame pilot segment
            int segment = 0;
            if (pIndex < 96)
            {
                segment = pIndex / 32;
            }
            else
            {
                segment = (pIndex - 96) % 3;
            }
            return segment;
        }
        #endregion private methods
    }
}
