/*
 * Builds a soft panel with two On/Off toggle keys. Each key is tied to a boolean parameter fetched
 * from the data dictionary, "FmtRelToCF" for the first and "FmtRelToRL" for the second. The keys
 * sit at positions 0 and 1.
 */
namespace Agilent.SA.Measurements {
	using System;
	using Keysight.SA.Data;
	using Agilent.SA.Application;
	using Agilent.SA.AppCommon;
	using Agilent.SA.Application.ResourceCatalog;
	using Agilent.SA.InstInterfaces;

	internal class FmtFixedRelativePanelInfo : SoftPanelInfo {
		private IRotarySoftKeyInfo m_relativeToCF;
		private IRotarySoftKeyInfo m_relativeToRL;

		public FmtFixedRelativePanelInfo(IDataDictionary data) : base(data) {
			// The field is still null here, and is passed only so that its type picks which kind
			// of soft key the factory makes.
			m_relativeToCF = SoftKeyInfoFactory.CreateInstance(m_relativeToCF);
			m_relativeToCF.Name = "m_relativeToCF";
			m_relativeToCF.ButtonStyle = RotaryStyle.Boolean;
			m_relativeToCF.SetMultilineLabels(SoftpanelResources.XRelativeToCenterFreq);
			// The On label is added before the Off label, so On is the first element of the
			// boolean key.
			m_relativeToCF.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
			m_relativeToCF.Position = 0;
			m_relativeToCF.HelpContext = 51031;
			// The key's On/Off state follows this parameter rather than a value held by the panel.
			m_relativeToCF.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("FmtRelToCF");
			Add(m_relativeToCF);

			m_relativeToRL = SoftKeyInfoFactory.CreateInstance(m_relativeToRL);
			m_relativeToRL.Name = "m_relativeToRL";
			m_relativeToRL.ButtonStyle = RotaryStyle.Boolean;
			m_relativeToRL.SetMultilineLabels(SoftpanelResources.YRelativeToRefLevel);
			m_relativeToRL.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
			m_relativeToRL.Position = 1;
			m_relativeToRL.HelpContext = 51032;
			m_relativeToRL.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("FmtRelToRL");
			Add(m_relativeToRL);

			this.Title = SoftpanelResources.FixedRelativeTitle;
			HelpContext = 51030;
		}
	}
}
