/*
 * Builds one rotary key for the noise source. The key gets On/Off elements and is enabled only
 * when "SourceState" is an on/off parameter; otherwise it stays disabled and empty.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    public class SourcePanelInfo : SoftPanelInfo
    {

        #region Initialization
        public SourcePanelInfo(IDataDictionary dd) : base(dd)
        {
            InitializeComponent();
        }
        #endregion

        protected virtual void InitializeComponent()
        {
            m_NoiseSourceState = SoftKeyInfoFactory.CreateInstance(m_NoiseSourceState);
            m_NoiseSourceState.ButtonStyle = RotaryStyle.Normal;
            m_NoiseSourceState.Enabled = false;
            m_NoiseSourceState.KeyState = SoftKeyStates.Default;
            m_NoiseSourceState.SetMultilineLabels(SoftpanelResources.NoiseSource);
            m_NoiseSourceState.Name = "m_noiseSourceState";
            m_NoiseSourceState.Position = 0;
            m_NoiseSourceState.UserEnabled = false;
            m_NoiseSourceState.Visible = true;

            IOnOffParameter onOff = _dataDictionary["SourceState"] as IOnOffParameter;
            if (onOff != null)
            {
                m_NoiseSourceState.AddElement(SoftpanelResources.On, OnOffValue.On);
                m_NoiseSourceState.AddElement(SoftpanelResources.Off, OnOffValue.Off);
                m_NoiseSourceState.SelectedEnumParameter = onOff;
                m_NoiseSourceState.Enabled = onOff.Enabled;
            }
            
            Add(m_NoiseSourceState);
            Name = "Source";
            Title = SoftpanelResources.SourceTitle;
            HelpContext = 27548;
        }

        protected IRotarySoftKeyInfo m_NoiseSourceState;
    }
}
