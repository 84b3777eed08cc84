/*
 * Builds a two-key soft panel that toggles whether the selected limit line is relative to center
 * frequency and whether it is relative to reference level. Each rotary key is bound at
 * construction to one element of a per-limit boolean array. The element is chosen by the 1-based
 * SelectedLimit value minus one, so the keys follow the limit selected when the panel was created.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.FrequencyScan
{
	public class LimitFixedRelativePanelInfo : SoftPanelInfo
	{
		IRotarySoftKeyInfo m_relativeToCF;
		IRotarySoftKeyInfo m_relativeToRL;
        IIntParameter m_selectedLimit;

        public LimitFixedRelativePanelInfo(IDataDictionary data)
			: base(data)
		{
            // InitKeys indexes the arrays with m_selectedLimit, so it must be fetched first.
            m_selectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
			InitKeys();
			Title = SoftpanelResources.FixedRelativeTitle;
			this.HelpContext = 32295;
		}

		private void InitKeys()
		{
			m_relativeToCF = AddRotaryKey(Agilent.SA.AppCommon.RotaryStyle.StateToggle, SoftpanelResources.XRelativeToCenterFreq );
			m_relativeToCF.Position = 0;
			m_relativeToCF.HelpContext = 32296;
			// For example, a SelectedLimit of 3 binds element 2; nothing here rebinds it if the
			// selection later changes.
			m_relativeToCF.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToCF")[ m_selectedLimit.Value - 1 ];
			m_relativeToCF.AddElement( "On", true );
			m_relativeToCF.AddElement( "Off", false );
			m_relativeToRL = AddRotaryKey(Agilent.SA.AppCommon.RotaryStyle.StateToggle, SoftpanelResources.YRelativeToRefLevel );
			m_relativeToRL.Position = 1;
			m_relativeToRL.HelpContext = 32297;
			m_relativeToRL.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToRL")[ m_selectedLimit.Value - 1 ];
			m_relativeToRL.AddElement( "On", true );
			m_relativeToRL.AddElement( "Off", false );
		}
	}
}
