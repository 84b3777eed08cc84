/*
 * Builds the analog demodulation soft panel. AM, FM and PM keys branch in place to their own
 * sub-panels, an Off key returns to the previous panel, and a numeric key edits the "DemodTime"
 * time parameter. The four selection keys form a one-of-N list bound to the "DemodType" enum
 * parameter, and each key's ButtonData is compared against that parameter's value. While events
 * are connected, every change to that parameter reruns DemodTypeChanged, which clears all four
 * keys and radio-checks the one whose data matches.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;

namespace Agilent.SA.GPSA
{
	internal class AnalogDemodPanelInfo: SoftPanelInfo
	{
		private IEnumParameter m_demodType;

		IOneOfNSelectionBranchSoftKeyInfo m_amBtn;
		IOneOfNSelectionBranchSoftKeyInfo m_pmBtn;
		IOneOfNSelectionBranchSoftKeyInfo m_fmBtn;
		IOneOfNSelectionSoftKeyInfo m_offBtn;
		private IActiveFunctionSoftKeyInfo m_demodTimeBtn;
		private OneOfNInfoList _keyList;

		public AnalogDemodPanelInfo(IDataDictionary data) : base(data)
		{
			m_demodType = _dataDictionary.SafeGet<IEnumParameter>("DemodType");

			AddKeys();

			// The demod-time key starts as the active function, so AddKeys must have run first or
			// this assigns null.
			base.ActiveFunction = m_demodTimeBtn;
		}


		protected override void ConnectEvents()
		{
			m_demodType.AfterValueChanged += DemodTypeChanged;

			base.ConnectEvents();

			// This is called once directly so that the checked key reflects the current DemodType
			// right after connecting, and not only after the next change.
			DemodTypeChanged(this, EventArgs.Empty);
		}

		protected override void DisconnectEvents()
		{
			m_demodType.AfterValueChanged -= DemodTypeChanged;

			base.DisconnectEvents();
		}

		void AddKeys()
		{
			Title = SoftpanelResources.AnalogDemodTitle;

			m_amBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionBranchSoftKeyInfo>(m_amBtn);
			m_fmBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionBranchSoftKeyInfo>(m_fmBtn);
			m_pmBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionBranchSoftKeyInfo>(m_pmBtn);
			m_offBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_offBtn);
			m_demodTimeBtn = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_demodTimeBtn);

			m_amBtn.HelpContext = 0xE58;
			m_fmBtn.HelpContext = 0xE58;
			m_pmBtn.HelpContext = 0xE58;
			m_offBtn.HelpContext = 0xEE0;
			m_demodTimeBtn.HelpContext = 0xEE1;

			m_amBtn.Name = "m_amBtn";
			m_amBtn.ButtonStyle = BranchStyle.InPlaceBranch;
			m_amBtn.SetMultilineLabels(SoftpanelResources.AM);
			m_amBtn.ButtonData = DemodType.AM;
			m_amBtn.BranchContext = new SoftPanelActivationInfo(typeof(AmDemodPanelInfo));

			Add(m_amBtn);


			m_fmBtn.Name = "m_fmBtn";
			m_fmBtn.ButtonStyle = BranchStyle.InPlaceBranch;
			m_fmBtn.SetMultilineLabels(SoftpanelResources.FM);
			m_fmBtn.ButtonData = DemodType.FM;
			m_fmBtn.BranchContext = new SoftPanelActivationInfo(typeof(FmDemodPanelInfo));

			Add(m_fmBtn);


			m_pmBtn.Name = "m_pmBtn";
			m_pmBtn.ButtonStyle = BranchStyle.InPlaceBranch;
			m_pmBtn.SetMultilineLabels(SoftpanelResources.PM);
			m_pmBtn.ButtonData = DemodType.PM;
			m_pmBtn.BranchContext = new SoftPanelActivationInfo(typeof(PmDemodPanelInfo));

			Add(m_pmBtn);


			m_offBtn.Name = "m_offBtn";
			m_offBtn.ButtonData = DemodType.Off;
			m_offBtn.ButtonStyle = ImmediateActionStyle.SingleActionButton;
			m_offBtn.SetMultilineLabels(SoftpanelResources.Off);
			m_offBtn.Click = (sender, e) => Previous();

			Add(m_offBtn);

			m_demodTimeBtn.Name = "m_demodTimeBtn";
			var demodTime = _dataDictionary.SafeGet<ITimeParameter>("DemodTime");
			m_demodTimeBtn.SelectedDataParameter = demodTime;
			m_demodTimeBtn.ButtonStyle = ActiveFunctionStyle.NumericSoftKey;
			m_demodTimeBtn.SetMultilineLabels(SoftpanelResources.DemodTime);
			Add(m_demodTimeBtn);

			// Only the four selection keys join the list. The demod-time key stays outside it, so
			// DemodTypeChanged never touches its state.
			_keyList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_amBtn, m_fmBtn, m_pmBtn, m_offBtn }) { BindParameter = m_demodType };
			OneOfNInfoListCollection.Add(_keyList);
		}

		protected void DemodTypeChanged(object sender, EventArgs e)
		{
			if (m_demodType != null)
			{
				// The first pass resets every key to Normal, so a key that was checked before is
				// cleared even when the new value matches no key.
				for (int i = 0; i < _keyList.Count; i++)
				{
					ISoftKeyInfo sk = _keyList[i] as ISoftKeyInfo;
					sk.KeyState = SoftKeyStates.Normal;
				}

				var demodType = (DemodType) m_demodType.Value;

				for (int i = 0; i < _keyList.Count; i++)
				{
					ISoftKeyInfo sk = _keyList[i] as ISoftKeyInfo;

					// This cast assumes every list member's ButtonData is a DemodType. The loop
					// stops at the first match: for example, a value of FM checks m_fmBtn and
					// leaves m_pmBtn and m_offBtn Normal.
					if ((DemodType)((IOneOfNSelectionInfo)sk).ButtonData == demodType)
					{
						sk.KeyState = SoftKeyStates.RadioChecked;
						break;
					}
				}
			}
		}
	}
}
