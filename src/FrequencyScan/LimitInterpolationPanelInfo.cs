/*
 * Builds a softpanel with two rotary keys, Frequency and Amplitude, that each switch one limit's
 * interpolation between logarithmic and linear. The constructor reads the SelectedLimit parameter
 * before InitKeys runs, because both keys are bound to the element of a per-limit interpolation
 * array picked by that 1-based number. The binding is made once, when the panel is constructed.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// Contains information about the softpanel that creates it.
    /// </summary>
    public class LimitInterpolationPanelInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo m_frequency;
        private IRotarySoftKeyInfo m_amplitude;
        private readonly IIntParameter m_selectedLimit;

        /// <summary>
        /// Initializes a new instance of the LimitInterpolationPanelInfo class.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        public LimitInterpolationPanelInfo(IDataDictionary data)
            : base( data)
        {
            // This must be read before InitKeys, which uses m_selectedLimit.Value to choose the
            // array elements.
            m_selectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");

            InitKeys();
            Title = SoftpanelResources.InterpolationTitle;

            HelpContext = 32292;

        }


        private void InitKeys()
        {
            m_frequency = AddRotaryKey(RotaryStyle.Rotary, SoftpanelResources.Frequency);
            m_frequency.Position = 0;
            m_frequency.HelpContext = 32293;
            // SelectedLimit is 1-based and the array is 0-based, so a selected limit of 3 binds
            // element 2 of LimitControlInterpolate.
            m_frequency.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameterArray>("LimitControlInterpolate")[m_selectedLimit.Value - 1];
            m_frequency.AddElement(SoftpanelResources.Logarthmic, EnumLogLin.Log);
            m_frequency.AddElement(SoftpanelResources.Linear, EnumLogLin.Lin);

            m_amplitude = AddRotaryKey(RotaryStyle.Rotary, SoftpanelResources.Amplitude);
            m_amplitude.ButtonStyle = RotaryStyle.Rotary;
            m_amplitude.Position = 1;
            m_amplitude.HelpContext = 32294;
            // This uses the same 1-based to 0-based mapping as the frequency key, so both keys
            // edit the same limit.
            m_amplitude.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameterArray>("LimitAmplitudeInterpolate")[m_selectedLimit.Value - 1];
            m_amplitude.AddElement(SoftpanelResources.Logarthmic, EnumLogLin.Log);
            m_amplitude.AddElement(SoftpanelResources.Linear, EnumLogLin.Lin);
        }
    }
}
