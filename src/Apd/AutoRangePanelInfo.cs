using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Apd
{
    /// <summary>
    /// Panelinfo for AutoRange.
    /// </summary>
    public class AutoRangePanelInfo : SoftPanelInfo
    {
        // Defines a set of buttons for the AutoRange option
        private IRotarySoftKeyInfo m_autoRangeState;
        // Defines a set of buttons for the AutoPreamp option
        private IRotarySoftKeyInfo m_autoPreamp;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">dictionary data</param>
        public AutoRangePanelInfo(IDataDictionary data)
            : base(data)
        {
            // Setting AutoRange state key
            m_autoRangeState = this.AddRotaryKey(RotaryStyle.Toggle, SoftpanelResources.Autorange);
            // The On element is added first and maps to true, Off maps to false; the order matches
            // the toggle's display.
            m_autoRangeState.AddElement(SoftpanelResources.On, true);
            m_autoRangeState.AddElement(SoftpanelResources.Off, false);
            m_autoRangeState.Enabled = true;
            m_autoRangeState.HelpContext = 48003;
            m_autoRangeState.KeyState = SoftKeyStates.Normal;
            m_autoRangeState.Position = 0;
            // Binding AutoRange state DataObject to the Soft Panel
            m_autoRangeState.SelectedBooleanParameter =
                _dataDictionary["AutoRange"] as IBooleanParameter;

            // Setting AutoPreamp state key
            m_autoPreamp = this.AddRotaryKey(RotaryStyle.Toggle, SoftpanelResources.AutoPreamp);
            // The preamp toggle sits at position 1, directly below auto range at position 0.
            m_autoPreamp.AddElement(SoftpanelResources.On, true);
            m_autoPreamp.AddElement(SoftpanelResources.Off, false);
            m_autoPreamp.Enabled = true;
            m_autoPreamp.HelpContext = 48004;
            m_autoPreamp.KeyState = SoftKeyStates.Normal;
            m_autoPreamp.Position = 1;
            // Binding AutoPreamp state DataObject to the Soft Panel
            m_autoPreamp.SelectedBooleanParameter =
                _dataDictionary["AutoPreamp"] as IBooleanParameter;

            HelpContext = 48002;
            // The panel title uses the same resource as the branch key that opens this panel.
            Title = SoftpanelResources.Autorange;
        }
    }
}
