/*
 * Builds a two-key panel that chooses logarithmic or linear interpolation for the selected limit,
 * with one key for the frequency axis and one for amplitude. Each key binds to the selected
 * limit's element of its enum array, and that limit is read once at construction.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
	public class LimitInterpolationPanelInfo : SoftPanelInfo
	{
		private IIntParameter m_selectedLimit;

		protected IRotarySoftKeyInfo m_frequency;
		protected IRotarySoftKeyInfo m_amplitude;

		public LimitInterpolationPanelInfo(IDataDictionary data) : base(data)
		{
			m_selectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");

			InitializePanel();
			// Follows InitializePanel because it sets help contexts on the two keys created there.
			AddHelpMapID();
		}

		private void InitializePanel()
		{
			m_frequency = AddRotaryKey(RotaryStyle.LogLin, SoftpanelResources.Frequency);
            // SelectedLimit counts from 1 and the array from 0, so limit 3 binds element 2.
            m_frequency.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameterArray>("LimitControlInterpolate")[(int)m_selectedLimit.Value - 1];
			m_frequency.AddElement(SoftpanelResources.Logarthmic, EnumLogLin.LogScale);
			m_frequency.AddElement(SoftpanelResources.Linear, EnumLogLin.LinScale);
			m_frequency.Position = 0;

			m_amplitude = AddRotaryKey(RotaryStyle.LogLin, SoftpanelResources.Amplitude);
            m_amplitude.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameterArray>("LimitAmplitudeInterpolate")[(int)m_selectedLimit.Value - 1];
			m_amplitude.AddElement(SoftpanelResources.Logarthmic, EnumLogLin.LogScale);
			m_amplitude.AddElement(SoftpanelResources.Linear, EnumLogLin.LinScale);
			m_amplitude.Position = 1;            

            Name = "LimitInterpolationPanelInfo";
			Title = SoftpanelResources.InterpolationTitle;
		}

        private void AddHelpMapID()
        {
            HelpContext = 47564;
            m_frequency.HelpContext = 47565;
            m_amplitude.HelpContext = 47566;
        }
    }
}
