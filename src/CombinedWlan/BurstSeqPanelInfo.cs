/*
 * Builds the "Burst Seq" soft panel. Its Burst Index key edits "BurstIndex", and its Center Freq
 * and Atten keys are bound to the per-burst array elements that BurstIndex selects. A branch key
 * opens BurstIntervalPanelInfo and shows, as its indirect text, the burst interval (prefix plus
 * length plus suffix) with a scaled time unit. When BurstIndex changes, the handler queues a
 * rebind of the two per-burst keys and a refresh of that text through the parent control. The text
 * is also recomputed each time the panel is activated. ConnectEvents and DisconnectEvents add and
 * remove the same BurstIndex handler, so they are meant to be called as a pair.
 */
using System;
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
	public class BurstSeqPanelInfo : SoftPanelInfo
	{
		private IActiveFunctionSoftKeyInfo m_burstIndexBtn;
		private IActiveFunctionSoftKeyInfo m_centerFreqBtn;
		private IActiveFunctionSoftKeyInfo m_attenuationBtn;
		private IBranchSoftKeyInfo m_burstIntervalBtn;

		// Constructor
		public BurstSeqPanelInfo(IDataDictionary data) : base(data)
		{
			Initialize();
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();

			KST.IIntParameter m_burstIndex = _dataDictionary.SafeGet<KST.IIntParameter>("BurstIndex");
			// Only BurstIndex is watched. Edits to the per-burst arrays themselves are picked up
			// by the activation handler instead.
			m_burstIndex.AfterValueChanged += new EventHandler(OnBurstIndexChanged);
			
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

			KST.IIntParameter m_burstIndex = _dataDictionary.SafeGet<KST.IIntParameter>("BurstIndex");
			// A new delegate for the same method on the same instance compares equal to the one
			// added, so this removes the subscription made in ConnectEvents.
			m_burstIndex.AfterValueChanged -= new EventHandler(OnBurstIndexChanged);
		}

		private void OnBurstIndexChanged(object sender, EventArgs e)
		{
			// Queues the rebind and text refresh through the parent Windows Forms control instead
			// of running them inside the parameter's change event.
			ControlsHelper.SafeBeginInvoke((System.Windows.Forms.Control)this.ParentControl, new System.Windows.Forms.MethodInvoker(delegate
			{
				UpdatePanel();
				getBurstIntervalText();
			}));

		}

		private void UpdatePanel()
		{
			KST.IIntParameter m_burstIndex = _dataDictionary.SafeGet<KST.IIntParameter>("BurstIndex");
			// The guard keeps the array index (BurstIndex - 1) from going negative. At 0 or below,
			// both keys keep their previous bindings.
			if (m_burstIndex.Value > 0)
			{
				KST.IFrequencyParameterArray m_burstCenterFreqArray = (KST.IFrequencyParameterArray) _dataDictionary.SafeGet("BurstCenterFreqArray");
				m_centerFreqBtn.SelectedDataParameter = m_burstCenterFreqArray[m_burstIndex.Value - 1];
				KST.IRelativeAmplitudeParameterArray m_burstAttenuationArray = (KST.IRelativeAmplitudeParameterArray) _dataDictionary.SafeGet("BurstAttenuationArray");
				m_attenuationBtn.SelectedDataParameter = m_burstAttenuationArray[m_burstIndex.Value - 1];
			}
		}

		private int getBurstIndex()
		{
			KST.IIntParameter m_burstIndex = _dataDictionary.SafeGet<KST.IIntParameter>("BurstIndex");
			return m_burstIndex.Value;
		}

		/// <summary>
		/// Sums the three time elements for the current burst. For example, 10 µs + 100 µs + 20 µs
		/// gives 1.3E-4. The text formatter treats this sum as seconds. BurstIndex is read once per
		/// element, so the caller must ensure it is at least 1.
		/// </summary>
		private double getBurstInterval()
		{
			KST.ITimeParameter m_burstPrefix = ((KST.ITimeParameterArray)_dataDictionary.SafeGet("BurstPrefixArray"))[getBurstIndex() - 1];
			KST.ITimeParameter m_burstLength = ((KST.ITimeParameterArray)_dataDictionary.SafeGet("BurstLengthArray"))[getBurstIndex() - 1];
			KST.ITimeParameter m_burstSuffix = ((KST.ITimeParameterArray)_dataDictionary.SafeGet("BurstSuffixArray"))[getBurstIndex() - 1];

			return m_burstPrefix.Value + m_burstLength.Value + m_burstSuffix.Value;
		}

		private void getBurstIntervalText()
		{
			// Leaves the existing indirect text unchanged when no valid burst is selected.
			if (getBurstIndex() <= 0) return;
			double burstInterval = getBurstInterval();
			String unit = "";
			// Each threshold is a strict greater-than. So 0.05 s becomes 50 ms, 2.5E-5 s becomes
			// 25 us, exactly 1E-4 s becomes 100 us, and 1E-7 s or less falls through to ns.
			if (burstInterval > 1E-1)
			{
				unit = "s";
			}
			else if (burstInterval > 1E-4)
			{
				burstInterval *= 1E+3;
				unit = "ms";
			}
			else if (burstInterval > 1E-7)
			{
				burstInterval *= 1E+6;
				unit = "us";
			}
			else
			{
				burstInterval *= 1E+9;
				unit = "ns";
			}

			// Uses the default double formatting with no rounding, so scaled values can show long
			// fractions, for example 130.00000000000003.
			String m_burstIntervalText = "["+ burstInterval.ToString() + unit +"]";

			m_burstIntervalBtn.IndirectText = m_burstIntervalText;
		}

		private void Initialize()
		{
			m_burstIndexBtn = SoftKeyInfoFactory.CreateInstance(m_burstIndexBtn);
			m_centerFreqBtn = SoftKeyInfoFactory.CreateInstance(m_centerFreqBtn);
			m_attenuationBtn = SoftKeyInfoFactory.CreateInstance(m_attenuationBtn);
			m_burstIntervalBtn = SoftKeyInfoFactory.CreateInstance(m_burstIntervalBtn);

			
			m_burstIndexBtn.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.CommonA;
			m_burstIndexBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			m_burstIndexBtn.LabelText1 = "Burst Index";
			m_burstIndexBtn.Name = "m_burstIndexBtn";
			m_burstIndexBtn.HelpContext = -1;
			m_burstIndexBtn.SelectedDataParameter = (KST.IIntParameter)_dataDictionary.SafeGet("BurstIndex");
			

			m_centerFreqBtn.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.CommonA;
			m_centerFreqBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			m_centerFreqBtn.LabelText1 = "Center Freq";
			m_centerFreqBtn.Name = "m_centerFreqBtn";
			m_centerFreqBtn.HelpContext = -1;
			// Unlike UpdatePanel, this has no guard, so BurstIndex must be at least 1 when the
			// panel is constructed.
			m_centerFreqBtn.SelectedDataParameter = ((KST.IFrequencyParameterArray)_dataDictionary.SafeGet("BurstCenterFreqArray"))[getBurstIndex() - 1];
			

			m_attenuationBtn.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.CommonA;
			m_attenuationBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			m_attenuationBtn.LabelText1 = "Atten";
			m_attenuationBtn.Name = "m_attenuationBtn";
			m_attenuationBtn.HelpContext = -1;
			m_attenuationBtn.SelectedDataParameter = ((KST.IRelativeAmplitudeParameterArray)_dataDictionary.SafeGet("BurstAttenuationArray"))[getBurstIndex() - 1];
			


			m_burstIntervalBtn.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.CommonD;
			m_burstIntervalBtn.HelpContext = -1;
			m_burstIntervalBtn.Name = "m_burstIntervalBtn";
			m_burstIntervalBtn.LabelText1 = "Burst Seq";
			m_burstIntervalBtn.UserEnabled = false;
			// Pressing this key activates BurstIntervalPanelInfo. The key's indirect text is
			// filled in separately by getBurstIntervalText.
			m_burstIntervalBtn.BranchContext = new SoftPanelActivationInfo(typeof(BurstIntervalPanelInfo));

			this.Add(m_burstIndexBtn);
			this.Add(m_centerFreqBtn);
			this.Add(m_attenuationBtn);
			this.Add(m_burstIntervalBtn);

			this.Name = "BurstSeqPanelInfo";
			this.Title = "Burst Seq";
			this.HelpContext = -1;

			// Recomputing the interval on activation catches prefix, length or suffix edits made
			// on the interval panel, since only BurstIndex has a change handler here.
			this.ActiveContext = OnActivated;

		}

		private void OnActivated(object sender, EventArgs e)
		{
			getBurstIntervalText();
		}
	}
}
