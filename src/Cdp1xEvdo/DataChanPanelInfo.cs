/*
 * Builds the data-channel panel with three keys. A branch key opens DataModSchPanelInfo, a numeric
 * key sets preamble length with an Auto/Man toggle, and a rotary key selects the active data
 * channel. The branch key's readback names the current DataModScheme value. That readback is
 * refreshed on AfterValueChanged, posted to the UI thread, and again each time the panel is
 * activated.
 */
using System;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.MeasPresentationCommon.Common;
using Agilent.SA.Types;
using Agilent.SA.MeasCoreCommon.Common;
using Agilent.SA.Utils;
using Agilent.SA.Application.CDMA1XEVDO;
using Agilent.SA.Vsa.Common;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
	public class DataChanPanelInfo : SoftPanelInfo
	{
		protected IOneOfNBranchSoftKeyInfo m_DataModSch;
		protected IActiveFunctionSoftKeyInfo m_PreambleLen;
		protected IRotarySoftKeyInfo m_ActiveDataChan;

		System.Resources.ResourceManager _res;
		/// <summary>
		/// Looked up by the same name, "DataModScheme", that DataModSchPanelInfo's keys write, so a
		/// choice made there shows up in this readback.
		/// </summary>
		IEnumParameter _DataModSchValue;

		public DataChanPanelInfo(IDataDictionary data):base(data)
		{
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly());
			_DataModSchValue = _dataDictionary.SafeGet<IEnumParameter>("DataModScheme");
			InitializePanel();
		}

		private void InitializePanel()
		{
			// All three keys are created before any of them is configured; each null field only
			// supplies its type to the factory.
			m_DataModSch = SoftKeyInfoFactory.CreateInstance(m_DataModSch);
			m_PreambleLen = SoftKeyInfoFactory.CreateInstance(m_PreambleLen);
			m_ActiveDataChan = SoftKeyInfoFactory.CreateInstance(m_ActiveDataChan);

			m_DataModSch.SetMultilineLabels(_res.GetString("DataModScheme"));
			m_DataModSch.BranchContext = new SoftPanelActivationInfo(typeof(DataModSchPanelInfo));
			m_DataModSch.Position = 0;
			m_DataModSch.HelpContext = 28160;
			Add(m_DataModSch);

			m_PreambleLen.SetMultilineLabels(_res.GetString("PreambleLen"));
			m_PreambleLen.ButtonStyle = ActiveFunctionStyle.Binary;
			m_PreambleLen.BinaryLeftText = SoftpanelResources.Auto;
			m_PreambleLen.BinaryRightText = SoftpanelResources.Man;
			m_PreambleLen.BinaryToggle = true;
			// PreambleSetFlag drives the Auto/Man toggle, while PreambleLength holds the number.
			m_PreambleLen.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("PreambleLength");
			m_PreambleLen.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PreambleSetFlag");
			m_PreambleLen.Position = 1;
			m_PreambleLen.HelpContext = 28161;
			Add(m_PreambleLen);

			m_ActiveDataChan.SetMultilineLabels(_res.GetString("ActiveDataChan"));
			m_ActiveDataChan.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("ActiveDataChannel");
			// Position 3 follows position 1, so position 2 stays empty.
			m_ActiveDataChan.Position = 3;
			m_ActiveDataChan.HelpContext = 28162;
			Add(m_ActiveDataChan);

			Name = _res.GetString("DataChannel");
			Title = _res.GetString("DataChannel");
			// Sets the readback on activation, so it is correct before any change event has fired.
			ActiveContext = OnActiveContext;
			HelpContext = 28159;
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			_DataModSchValue.AfterValueChanged += OnDataModSchValueChanged;
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			_DataModSchValue.AfterValueChanged -= OnDataModSchValueChanged;
		}

		private void OnDataModSchValueChanged(object sender, EventArgs e)
		{
			// The enum value is read and cast when the queued delegate runs on the UI thread.
			this.ParentControl.SafeBeginInvoke(() =>
				ChangeDataModSchValue((DataModSchemeType)_DataModSchValue.Value));
		}

		/// <summary>
		/// Each named scheme maps to its own resource string; the OPSK value uses the "PSK8"
		/// string. Auto and any value not listed fall to the default and show the Auto text.
		/// Example: QAM16 shows the "QAM16" string.
		/// </summary>
		private void ChangeDataModSchValue(DataModSchemeType val)
		{
			switch (val)
			{
				case DataModSchemeType.QPSK:
					m_DataModSch.SetMultilineReadback(_res.GetString("QPSK"));
					break;
				case DataModSchemeType.OPSK:
					m_DataModSch.SetMultilineReadback(_res.GetString("PSK8"));
					break;
				case DataModSchemeType.QAM16:
					m_DataModSch.SetMultilineReadback(_res.GetString("QAM16"));
					break;
				case DataModSchemeType.QAM64:
					m_DataModSch.SetMultilineReadback(_res.GetString("QAM64"));
					break;
				default:
					m_DataModSch.SetMultilineReadback(SoftpanelResources.Auto);
					break;
			}
		}

		private void OnActiveContext(object sender, System.EventArgs e)
		{
			ChangeDataModSchValue((DataModSchemeType)_DataModSchValue.Value);
		}
	}
}
