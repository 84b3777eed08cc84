using System;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
	/// <summary>
	/// The Limits soft panel of the IF monitor (Meas Setup, Limits): selects one of the six limit
	/// lines, turns it on or off, opens its points in the limits table editor and turns the limit
	/// test on or off. The On/Off key follows the selected limit.
	/// </summary>
	public class LimitsPanelInfo : SoftPanelInfo
	{
		private IOneOfNMenuSoftKeyInfo m_selectLimit;
		private IRotarySoftKeyInfo m_limitOnOff;
		private IRotarySoftKeyInfo m_edit;
		private IRotarySoftKeyInfo m_testLimits;

		/// <param name="args">The IF monitor's view container.</param>
		public LimitsPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			Title = SoftpanelResources.Limits;
			HelpContext = 47558;

			m_selectLimit = SoftKeyInfoFactory.CreateInstance(m_selectLimit);
			m_selectLimit.MenuTitle = SoftpanelResources.SelectLimitTitle;
			m_selectLimit.ButtonStyle = OneOfNBranchStyle.Normal;
			m_selectLimit.Param = _dataDictionary.SafeGet<IIntParameter>(Names.SelectedLimit);
			m_selectLimit.SetMultilineLabels(SoftpanelResources.SelectLimit);
			for (int i = 1; i <= 6; i++)
			{
				m_selectLimit.Add(i, SoftpanelResources.Limit + " " + i);
			}
			Add(m_selectLimit);

			m_limitOnOff = AddRotaryKey(RotaryStyle.Normal, SoftpanelResources.Limit);
			m_limitOnOff.AddElement(SoftpanelResources.On, true);
			m_limitOnOff.AddElement(SoftpanelResources.Off, false);

			m_edit = AddRotaryKey(RotaryStyle.NormalBoolean, SoftpanelResources.Edit);
			m_edit.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(Names.LimitsTableEditorState);
			m_edit.AddElement(SoftpanelResources.On, true);
			m_edit.AddElement(SoftpanelResources.Off, false);

			m_testLimits = AddRotaryKey(RotaryStyle.NormalBoolean, SoftpanelResources.TestLimits);
			m_testLimits.SetMultilineSupplemental(SoftpanelResources.AllLimits);
			m_testLimits.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("LimitTest");
			m_testLimits.AddElement(SoftpanelResources.On, true);
			m_testLimits.AddElement(SoftpanelResources.Off, false);

			AddEventInfo(_dataDictionary[Names.SelectedLimit], OnSelectedLimitChanged, "AfterValueChanged", true);
		}

		/// <summary>
		/// Binds the On/Off key to the selected limit's display state; SelectedLimit is 1-based.
		/// </summary>
		private void OnSelectedLimitChanged(object sender, EventArgs e)
		{
			int index = _dataDictionary.SafeGet<IIntParameter>(Names.SelectedLimit).Value - 1;
			IBooleanParameterArray limitDisplay = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitDisplay");
			if (limitDisplay != null)
			{
				m_limitOnOff.SelectedBooleanParameter = limitDisplay[index];
			}
		}
	}
}
