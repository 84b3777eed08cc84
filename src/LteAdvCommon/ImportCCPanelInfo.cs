/*
 * Offers a submenu that picks which component carrier an import applies to: All, or carriers 0 to
 * 4. A private int parameter ranging from -1 to 4 mirrors the ImportComponentCarrier enum. The six
 * keys are bound to it as a one-of-N list, and while events are connected two change handlers copy
 * each value into the other. Any key click returns to the previous panel, and on activation the
 * keys' enable states are refreshed from the enum's member list.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;

namespace Agilent.SA.Measurements.LteAdvCommon
{
	/// <summary>
	/// Keeps one field per carrier key so that UpdateKeyEnableState can enable or disable each key
	/// on its own.
	/// </summary>
	[DesignerCategory("")]
	public class ImportCCPanelInfo : SoftPanelInfo
	{
		private IOneOfNSelectionSoftKeyInfo m_allKey;

		private IOneOfNSelectionSoftKeyInfo m_cc0Key;

		private IOneOfNSelectionSoftKeyInfo m_cc1Key;

		private IOneOfNSelectionSoftKeyInfo m_cc2Key;

		private IOneOfNSelectionSoftKeyInfo m_cc3Key;

		private IOneOfNSelectionSoftKeyInfo m_cc4Key;

		/// <summary>
		/// Shared enum that holds the chosen carrier, read from the data dictionary in
		/// InitializeSoftBtns.
		/// </summary>
		private IEnumParameter m_ImportComponentCarrier;

		/// <summary>
		/// Local int copy of that enum that the one-of-N list binds to. -1 is the All key's
		/// ButtonData and the default, and 0 to 4 match the CC0 to CC4 keys.
		/// </summary>
		private IIntParameter m_ImportCCInt;

		public ImportCCPanelInfo(IDataDictionary dic)
			: base(dic)
		{
			base.Title = LteAdvResources.ComponentCarrierTitle;
			base.HelpContext = 53001;
			InitializeSoftBtns();
			// OnActiveContext is appended to any existing ActiveContext handlers, so key
			// enablement is recomputed whenever ActiveContext is raised.
			base.ActiveContext = (EventHandler)Delegate.Combine(base.ActiveContext, new EventHandler(OnActiveContext));
		}

		private void InitializeSoftBtns()
		{
			m_ImportComponentCarrier = _dataDictionary.SafeGet<IEnumParameter>("ImportComponentCarrier");
			// Seeded from the enum's current value so the bound list starts on the matching key.
			// For example, an enum value that casts to 2 starts on CC2.
			m_ImportCCInt = new IntParameter();
			((INumericParameter<int>)m_ImportCCInt).MaxValue = 4;
			((INumericParameter<int>)m_ImportCCInt).MinValue = -1;
			((IParameter<int>)m_ImportCCInt).DefaultValue = -1;
			((IParameter<int>)m_ImportCCInt).Value = (int)((IDataObject)m_ImportComponentCarrier).Value;
			// One shared click handler serves all six keys and only navigates back. The chosen
			// value reaches the enum through m_ImportCCInt and OnImportIntChanged.
			EventHandler handler = btnData_Click;
			m_allKey = SoftKeyInfoFactory.CreateInstance(m_allKey);
			((IOneOfNSelectionInfo)m_allKey).ButtonData = -1;
			((IImmediateActionSoftKeyInfo)m_allKey).ButtonStyle = ImmediateActionStyle.Spacer;
			((ISoftKeyInfo)m_allKey).HelpContext = 53001;
			((IImmediateActionSoftKeyInfo)m_allKey).LabelText1 = SoftpanelResources.All;
			((ISoftKeyInfo)m_allKey).UserEnabled = true;
			IOneOfNSelectionSoftKeyInfo allKey = m_allKey;
			((ISoftKeyInfo)allKey).Click = (EventHandler)Delegate.Combine(((ISoftKeyInfo)allKey).Click, handler);
			Add((ISoftKeyInfo)m_allKey);
			m_cc0Key = SoftKeyInfoFactory.CreateInstance(m_cc0Key);
			((IOneOfNSelectionInfo)m_cc0Key).ButtonData = 0;
			((IImmediateActionSoftKeyInfo)m_cc0Key).ButtonStyle = ImmediateActionStyle.Spacer;
			((ISoftKeyInfo)m_cc0Key).HelpContext = 53001;
			((IImmediateActionSoftKeyInfo)m_cc0Key).LabelText1 = LteAdvResources.CC0;
			((ISoftKeyInfo)m_cc0Key).UserEnabled = true;
			IOneOfNSelectionSoftKeyInfo cc0Key = m_cc0Key;
			((ISoftKeyInfo)cc0Key).Click = (EventHandler)Delegate.Combine(((ISoftKeyInfo)cc0Key).Click, handler);
			Add((ISoftKeyInfo)m_cc0Key);
			m_cc1Key = SoftKeyInfoFactory.CreateInstance(m_cc1Key);
			((IOneOfNSelectionInfo)m_cc1Key).ButtonData = 1;
			((IImmediateActionSoftKeyInfo)m_cc1Key).ButtonStyle = ImmediateActionStyle.Spacer;
			((ISoftKeyInfo)m_cc1Key).HelpContext = 53001;
			((IImmediateActionSoftKeyInfo)m_cc1Key).LabelText1 = LteAdvResources.CC1;
			((ISoftKeyInfo)m_cc1Key).UserEnabled = true;
			IOneOfNSelectionSoftKeyInfo cc1Key = m_cc1Key;
			((ISoftKeyInfo)cc1Key).Click = (EventHandler)Delegate.Combine(((ISoftKeyInfo)cc1Key).Click, handler);
			Add((ISoftKeyInfo)m_cc1Key);
			m_cc2Key = SoftKeyInfoFactory.CreateInstance(m_cc2Key);
			((IOneOfNSelectionInfo)m_cc2Key).ButtonData = 2;
			((IImmediateActionSoftKeyInfo)m_cc2Key).ButtonStyle = ImmediateActionStyle.Spacer;
			((ISoftKeyInfo)m_cc2Key).HelpContext = 53001;
			((IImmediateActionSoftKeyInfo)m_cc2Key).LabelText1 = LteAdvResources.CC2;
			((ISoftKeyInfo)m_cc2Key).UserEnabled = true;
			IOneOfNSelectionSoftKeyInfo cc2Key = m_cc2Key;
			((ISoftKeyInfo)cc2Key).Click = (EventHandler)Delegate.Combine(((ISoftKeyInfo)cc2Key).Click, handler);
			Add((ISoftKeyInfo)m_cc2Key);
			m_cc3Key = SoftKeyInfoFactory.CreateInstance(m_cc3Key);
			((IOneOfNSelectionInfo)m_cc3Key).ButtonData = 3;
			((IImmediateActionSoftKeyInfo)m_cc3Key).ButtonStyle = ImmediateActionStyle.Spacer;
			((ISoftKeyInfo)m_cc3Key).HelpContext = 53001;
			((IImmediateActionSoftKeyInfo)m_cc3Key).LabelText1 = LteAdvResources.CC3;
			((ISoftKeyInfo)m_cc3Key).UserEnabled = true;
			IOneOfNSelectionSoftKeyInfo cc3Key = m_cc3Key;
			((ISoftKeyInfo)cc3Key).Click = (EventHandler)Delegate.Combine(((ISoftKeyInfo)cc3Key).Click, handler);
			Add((ISoftKeyInfo)m_cc3Key);
			m_cc4Key = SoftKeyInfoFactory.CreateInstance(m_cc4Key);
			((IOneOfNSelectionInfo)m_cc4Key).ButtonData = 4;
			((IImmediateActionSoftKeyInfo)m_cc4Key).ButtonStyle = ImmediateActionStyle.Spacer;
			((ISoftKeyInfo)m_cc4Key).HelpContext = 53001;
			((IImmediateActionSoftKeyInfo)m_cc4Key).LabelText1 = LteAdvResources.CC4;
			((ISoftKeyInfo)m_cc4Key).UserEnabled = true;
			IOneOfNSelectionSoftKeyInfo cc4Key = m_cc4Key;
			((ISoftKeyInfo)cc4Key).Click = (EventHandler)Delegate.Combine(((ISoftKeyInfo)cc4Key).Click, handler);
			Add((ISoftKeyInfo)m_cc4Key);
			// Grouping the six keys with BindParameter ties their selection to m_ImportCCInt, so
			// they act as one exclusive choice.
			OneOfNInfoList oneOfNInfoList = new OneOfNInfoList();
			oneOfNInfoList.Add((IOneOfNSelectionInfo)m_allKey);
			oneOfNInfoList.Add((IOneOfNSelectionInfo)m_cc0Key);
			oneOfNInfoList.Add((IOneOfNSelectionInfo)m_cc1Key);
			oneOfNInfoList.Add((IOneOfNSelectionInfo)m_cc2Key);
			oneOfNInfoList.Add((IOneOfNSelectionInfo)m_cc3Key);
			oneOfNInfoList.Add((IOneOfNSelectionInfo)m_cc4Key);
			oneOfNInfoList.BindParameter = (IParameter)m_ImportCCInt;
			base.OneOfNInfoListCollection.Add(oneOfNInfoList);
		}

		protected override void ConnectEvents()
		{
			// Both directions are subscribed, so the int and the enum stay in step only while
			// events are connected. DisconnectEvents removes the same two handlers.
			base.ConnectEvents();
			((IDataObject)m_ImportComponentCarrier).AfterValueChanged += OnImportComponentChanged;
			((IDataObject)m_ImportCCInt).AfterValueChanged += OnImportIntChanged;
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			((IDataObject)m_ImportComponentCarrier).AfterValueChanged -= OnImportComponentChanged;
			((IDataObject)m_ImportCCInt).AfterValueChanged -= OnImportIntChanged;
		}

		/// <summary>
		/// Casts the new int straight to LteAdvExtendedCarrier, so key ButtonData must match the
		/// enum's numeric values. For example, pressing CC3 sets 3, which is stored as the member
		/// whose value is 3.
		/// </summary>
		private void OnImportIntChanged(object sender, EventArgs e)
		{
			((IDataObject)m_ImportComponentCarrier).Value = (LteAdvExtendedCarrier)((IParameter<int>)(IIntParameter)sender).Value;
		}

		/// <summary>
		/// Reverse direction: an enum change made elsewhere moves the int, and with it the selected
		/// key.
		/// </summary>
		private void OnImportComponentChanged(object sender, EventArgs e)
		{
			((IParameter<int>)m_ImportCCInt).Value = (int)((IDataObject)(IEnumParameter)sender).Value;
		}

		private void OnActiveContext(object sender, EventArgs e)
		{
			UpdateKeyEnableState();
		}

		/// <summary>
		/// Walks every entry in the enum's Members dictionary and copies its Enabled flag to the
		/// key for that carrier. Members other than All and CC0 to CC4 are ignored, and a key whose
		/// member is absent keeps its previous state.
		/// </summary>
		private void UpdateKeyEnableState()
		{
			EnumMemberInfo enumMemberInfo = null;
			bool enabled = false;
			IDictionaryEnumerator enumerator = ((System.Collections.DictionaryBase)m_ImportComponentCarrier.Members).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
					enumMemberInfo = (EnumMemberInfo)dictionaryEntry.Value;
					LteAdvExtendedCarrier lteAdvExtendedCarrier = (LteAdvExtendedCarrier)enumMemberInfo.EnumValue;
					enabled = enumMemberInfo.Enabled;
					switch (lteAdvExtendedCarrier)
					{
					case LteAdvExtendedCarrier.All:
						((ISoftKeyInfo)m_allKey).Enabled = enabled;
						break;
					case LteAdvExtendedCarrier.CC0:
						((ISoftKeyInfo)m_cc0Key).Enabled = enabled;
						break;
					case LteAdvExtendedCarrier.CC1:
						((ISoftKeyInfo)m_cc1Key).Enabled = enabled;
						break;
					case LteAdvExtendedCarrier.CC2:
						((ISoftKeyInfo)m_cc2Key).Enabled = enabled;
						break;
					case LteAdvExtendedCarrier.CC3:
						((ISoftKeyInfo)m_cc3Key).Enabled = enabled;
						break;
					case LteAdvExtendedCarrier.CC4:
						((ISoftKeyInfo)m_cc4Key).Enabled = enabled;
						break;
					}
				}
			}
			finally
			{
				// Disposes the enumerator when it supports IDisposable, as a foreach would, even
				// if the loop throws.
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		/// <summary>
		/// Returns to the calling panel after any carrier key is pressed.
		/// </summary>
		private void btnData_Click(object sender, EventArgs e)
		{
			Previous();
		}
	}
}
