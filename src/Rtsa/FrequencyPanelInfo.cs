using System;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.Rtsa
{
	/// <summary>
	/// SoftPanelInfo for Frequency panel in GPSA
	/// </summary>
	internal class FrequencyPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Frequency panel holding only center frequency and span.
		/// </summary>
		private IActiveFunctionSoftKeyInfo m_centerFreq;
		private IActiveFunctionSoftKeyInfo m_span;

		/// <summary>
		/// Initializes a new instance of the FrequencyPanelInfo class.
		/// </summary>
		/// <param name="data">The IDataDictionary to be associated with this ISoftKeyInfo and its branches.</param>
		/// <param name="args">FrequencyPanelArgs</param>
		public FrequencyPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			Name = "FrequencyPanel";
			Title = SoftpanelResources.FrequencyMenu;
			HelpContext = 9999;

			//Center Frequency
			m_centerFreq = SoftKeyInfoFactory.CreateInstance(m_centerFreq);
			m_centerFreq.SetMultilineLabels(SoftpanelResources.CenterFreq);
			m_centerFreq.ButtonStyle = ActiveFunctionStyle.Normal;
			m_centerFreq.SelectedDataParameter = data.SafeGet<IFrequencyParameter>("Center Frequency");
			m_centerFreq.HelpContext = 999;
			Add(m_centerFreq);

			//Span
			m_span = SoftKeyInfoFactory.CreateInstance(m_span);
			m_span.SetMultilineLabels(SoftpanelResources.Span);
			m_span.ButtonStyle = ActiveFunctionStyle.Normal;
			m_span.SelectedDataParameter = data.SafeGet<IFrequencyParameter>("Span");
			m_span.HelpContext = 999;
			Add(m_span);

			// Assigned rather than added, so this replaces any handler set earlier on
			// ActiveContext.
			ActiveContext = OnActiveContext;
		}

		private void OnActiveContext(object sender, EventArgs e)
		{
			ActiveContextEventArgs args = e as ActiveContextEventArgs;
			// Only on a fresh entry, not on a return to this panel, does center frequency become
			// the active function; returning keeps whatever the user last selected.
			if ((args != null) && (args.IsPrevious == false))
			{
				ActiveFunction = m_centerFreq;
			}
		}
	}
}
