/*
 * Builds the "Interval" soft panel with three numeric keys: Prefix, Burst and Suffix. Each key is
 * bound to one element of a time-parameter array in the data dictionary. The element is chosen by
 * the current "BurstIndex" value. Binding happens only in Initialize, which the constructor calls,
 * so the keys point at the elements chosen by BurstIndex at the moment the panel is built.
 * BurstSeqPanelInfo opens this panel from its branch key and shows the sum of these same three
 * elements.
 */
using Agilent.SA.Application;
using Agilent.SA.Utils;
using KST = Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using Agilent.SA.GpsaTypes;
using Keysight.SA.PlatformDatabase;
using Keysight.SA.InstSetup;
using Keysight.SA.PlatformDatabase.ConfigurationLib;
using Keysight.SA.InstConfiguration;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.CombinedWlan;
using Agilent.SA.Data;
using KS = Keysight.SA;
using Agilent.SA.FrameworkCommon.Data;
using Keysight.NativeMemory;

namespace Agilent.SA.Measurements.CombinedWlan
{
	public class BurstIntervalPanelInfo : SoftPanelInfo
	{
		private IActiveFunctionSoftKeyInfo m_burstPrefixBtn;
		private IActiveFunctionSoftKeyInfo m_burstLengthBtn;
		private IActiveFunctionSoftKeyInfo m_burstSuffixBtn;

		// Constructor
		public BurstIntervalPanelInfo(IDataDictionary data) : base(data)
		{
			Initialize();
		}

		/// <summary>
		/// Reads "BurstIndex" fresh from the dictionary on each call. It returns the raw value,
		/// which callers treat as 1-based by subtracting 1.
		/// </summary>
		private int getBurstIndex()
		{
			KST.IIntParameter m_burstIndex = _dataDictionary.SafeGet<KST.IIntParameter>("BurstIndex");
			return m_burstIndex.Value;
		}


		private void Initialize()
		{
			m_burstPrefixBtn = SoftKeyInfoFactory.CreateInstance(m_burstPrefixBtn);
			m_burstLengthBtn = SoftKeyInfoFactory.CreateInstance(m_burstLengthBtn);
			m_burstSuffixBtn = SoftKeyInfoFactory.CreateInstance(m_burstSuffixBtn);
			
			m_burstPrefixBtn.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.CommonA;
			m_burstPrefixBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			m_burstPrefixBtn.LabelText1 = "Prefix";
			m_burstPrefixBtn.Name = "m_burstPrefixBtn";
			m_burstPrefixBtn.HelpContext = -1;
			// BurstIndex is 1-based while the array is 0-based, so BurstIndex 1 selects element 0
			// and BurstIndex 3 selects element 2. BurstIndex is therefore expected to be at least
			// 1 when this panel is built.
			m_burstPrefixBtn.SelectedDataParameter = ((KST.ITimeParameterArray)_dataDictionary.SafeGet("BurstPrefixArray"))[getBurstIndex() - 1];

			m_burstLengthBtn.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.CommonA;
			m_burstLengthBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			m_burstLengthBtn.LabelText1 = "Burst";
			m_burstLengthBtn.Name = "m_burstLengthBtn";
			m_burstLengthBtn.HelpContext = -1;
			m_burstLengthBtn.SelectedDataParameter = ((KST.ITimeParameterArray)_dataDictionary.SafeGet("BurstLengthArray"))[getBurstIndex() - 1];
			
			m_burstSuffixBtn.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.CommonA;
			m_burstSuffixBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			m_burstSuffixBtn.LabelText1 = "Suffix";
			m_burstSuffixBtn.Name = "m_burstSuffixBtn";
			m_burstSuffixBtn.HelpContext = -1;
			m_burstSuffixBtn.SelectedDataParameter = ((KST.ITimeParameterArray)_dataDictionary.SafeGet("BurstSuffixArray"))[getBurstIndex() - 1];
			

			// The prefix, length and suffix elements added here are the same three values that
			// BurstSeqPanelInfo adds together for its interval text.
			this.Add(m_burstPrefixBtn);
			this.Add(m_burstLengthBtn);
			this.Add(m_burstSuffixBtn);

			this.Name = "BurstIntervalPanelInfo";
			this.Title = "Interval";
			this.HelpContext = -1;

		}



	}
}
