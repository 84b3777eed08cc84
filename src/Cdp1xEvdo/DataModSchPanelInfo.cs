/*
 * Builds the selection panel for the DataModScheme parameter. It holds five keys, Auto at position
 * 0 and then QPSK, OPSK, QAM16 and QAM64 at positions 1 to 4, grouped as one exclusive choice
 * bound to DataModScheme. A click writes the key's value and returns with Previous(). The QAM64
 * key is enabled only when the physical-layer subtype parameter equals Traffic2. That check
 * reruns, on the UI thread, after either parameter changes, and again on activation.
 */
using System;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.FrameworkCommon;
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
	public class DataModSchPanelInfo : SoftPanelInfo
	{
		protected IOneOfNSelectionSoftKeyInfo m_QPSK;
		protected IOneOfNSelectionSoftKeyInfo m_OPSK;
		protected IOneOfNSelectionSoftKeyInfo m_QAM16;
		protected IOneOfNSelectionSoftKeyInfo m_QAM64;
		protected IOneOfNSelectionSoftKeyInfo m_Auto;

		IEnumParameter m_DataModSchValue;
		/// <summary>
		/// Physical-layer subtype parameter; its value alone decides whether QAM64 can be chosen.
		/// </summary>
		IEnumParameter _subType;
		System.Resources.ResourceManager _res;

		public DataModSchPanelInfo(IDataDictionary dict):base(dict)
		{
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly());
			m_DataModSchValue = _dataDictionary.SafeGet<IEnumParameter>("DataModScheme");
			// The lookup key contains a space and must match the dictionary entry exactly, or
			// SafeGet will not find this parameter.
			_subType = _dataDictionary.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");

			m_QPSK = SoftKeyInfoFactory.CreateInstance(m_QPSK);
			m_QPSK.SetMultilineLabels(_res.GetString("QPSK"));
			m_QPSK.ButtonData = DataModSchemeType.QPSK;
			m_QPSK.Click = QPSK_Clicked;
			m_QPSK.Position = 1;
			m_QPSK.HelpContext = 28160;
			base.Add(m_QPSK);

			m_OPSK = SoftKeyInfoFactory.CreateInstance(m_OPSK);
			m_OPSK.SetMultilineLabels(_res.GetString("PSK8"));
			m_OPSK.ButtonData = DataModSchemeType.OPSK;
			m_OPSK.Click = OPSK_Clicked;
			m_OPSK.Position = 2;
			m_OPSK.HelpContext = 28160;
			base.Add(m_OPSK);

			m_QAM16 = SoftKeyInfoFactory.CreateInstance(m_QAM16);
			m_QAM16.SetMultilineLabels(_res.GetString("QAM16"));
			m_QAM16.ButtonData = DataModSchemeType.QAM16;
			m_QAM16.Click = QAM16_Clicked;
			m_QAM16.Position = 3;
			m_QAM16.HelpContext = 28160;
			base.Add(m_QAM16);

			m_QAM64 = SoftKeyInfoFactory.CreateInstance(m_QAM64);
			m_QAM64.SetMultilineLabels(_res.GetString("QAM64"));
			m_QAM64.ButtonData = DataModSchemeType.QAM64;
			m_QAM64.Click = QAM64_Clicked;
			m_QAM64.Position = 4;
			m_QAM64.HelpContext = 28160;
			base.Add(m_QAM64);

			m_Auto = SoftKeyInfoFactory.CreateInstance(m_Auto);
			m_Auto.SetMultilineLabels(SoftpanelResources.Auto);
			// Only the Auto key gets supplemental text, taken from the LogPwrAvgSupp resource.
			m_Auto.SetMultilineSupplemental(_res.GetString("LogPwrAvgSupp"));
			m_Auto.ButtonData = DataModSchemeType.Auto;
			m_Auto.Click = Auto_Clicked;
			m_Auto.Position = 0;
			base.Add(m_Auto);

			// Keys are added in position order, Auto first, rather than in the order they were
			// created.
			OneOfNInfoList list = new OneOfNInfoList();
			list.Add(m_Auto);
			list.Add(m_QPSK);
			list.Add(m_OPSK);
			list.Add(m_QAM16);
			list.Add(m_QAM64);
			list.BindParameter = dict.SafeGet<IParameter>("DataModScheme");
			OneOfNInfoListCollection.Add(list);

			HelpContext = 28160;
			Name = _res.GetString("DataMod");
			Title = _res.GetString("DataMod");
			// HelpContext is assigned twice in this constructor; this later -1 is the value the
			// panel keeps.
			HelpContext = -1;
			ActiveContext = OnActiveContext;
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			m_DataModSchValue.AfterValueChanged += DataModSchValue_ValueChanged;
			// Both parameters trigger the same handler, although the result depends only on the
			// subtype.
			_subType.AfterValueChanged += DataModSchValue_ValueChanged;
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			_subType.AfterValueChanged -= DataModSchValue_ValueChanged;
			m_DataModSchValue.AfterValueChanged -= DataModSchValue_ValueChanged;
		}

		private void DataModSchValue_ValueChanged(object sender, EventArgs e)
		{
			// Posts the enable check to the ParentControl thread, so the subtype is read when the
			// check runs.
			this.ParentControl.SafeBeginInvoke(() =>
				Do_SubType_ValueChanged());
		}

		private void Do_SubType_ValueChanged()
		{
			// Example: subtype Traffic2 enables QAM64; any other subtype disables it, whatever
			// DataModScheme currently holds.
			if ((Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)_subType.Value == Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.Traffic2)
			{
				m_QAM64.Enabled = true;
			}
			else
			{
				m_QAM64.Enabled = false;
			}
		}

		private void OnActiveContext(object sender, EventArgs e)
		{
			// Sets the QAM64 enable state on entry, since a subtype change may have happened while
			// no handler was attached.
			Do_SubType_ValueChanged();
		}

		private void QAM64_Clicked(object sender, EventArgs e)
		{
			// Each handler writes its value before calling Previous, so the new scheme is set
			// before control returns to the data-channel panel, whose readback follows
			// DataModScheme.
			m_DataModSchValue.Value = DataModSchemeType.QAM64;
			Previous();
		}

		private void QAM16_Clicked(object sender, EventArgs e)
		{
			m_DataModSchValue.Value = DataModSchemeType.QAM16;
			Previous();
		}

		private void OPSK_Clicked(object sender, EventArgs e)
		{
			m_DataModSchValue.Value = DataModSchemeType.OPSK;
			Previous();
		}

		private void QPSK_Clicked(object sender, EventArgs e)
		{
			m_DataModSchValue.Value = DataModSchemeType.QPSK;
			Previous();
		}

		private void Auto_Clicked(object sender, EventArgs e)
		{
			m_DataModSchValue.Value = DataModSchemeType.Auto;
			Previous();
		}

	}
}
