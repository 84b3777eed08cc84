/*
 * Builds a one-of-N panel for choosing the channel type. Four selection keys each carry a
 * BurstType value and are grouped in a OneOfNInfoList bound to the ChannelType parameter. Clicking
 * a key writes its BurstType into ChannelType and then returns to the previous panel with
 * Previous().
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
	public class ChanTypePanelInfo : SoftPanelInfo
	{
		protected IOneOfNSelectionSoftKeyInfo m_Polit;
		protected IOneOfNSelectionSoftKeyInfo m_MAC;
		protected IOneOfNSelectionSoftKeyInfo m_Data;
		protected IOneOfNSelectionSoftKeyInfo m_Preamble;

		/// <summary>
		/// This is the ChannelType parameter that the click handlers write to, and it is looked up
		/// by the same name as the list's BindParameter.
		/// </summary>
		private IEnumParameter m_ChanTypeValue;
		private System.Resources.ResourceManager _res;

		public ChanTypePanelInfo(IDataDictionary dict):base(dict)
		{
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly());
			m_ChanTypeValue = _dataDictionary.SafeGet<IEnumParameter>("ChannelType");

			Name = _res.GetString("ChannelType");
			Title = _res.GetString("ChannelType");
			// This value is temporary; the assignment at the end of the constructor overrides it.
			HelpContext = -1;


			// The key labelled from the "Polit" resource writes BurstType.Sync.
			m_Polit = SoftKeyInfoFactory.CreateInstance(m_Polit);
			m_Polit.SetMultilineLabels(_res.GetString("Polit"));
			m_Polit.ButtonData = BurstType.Sync;
			m_Polit.Click = Polit_Clicked;
			m_Polit.Position = 0;
			m_Polit.HelpContext = 28151;
			base.Add(m_Polit);


			m_MAC = SoftKeyInfoFactory.CreateInstance(m_MAC);
			m_MAC.SetMultilineLabels(_res.GetString("MAC"));
			m_MAC.ButtonData = BurstType.MAC;
			m_MAC.Click = MAC_Clicked;
			m_MAC.Position = 1;
			m_MAC.HelpContext = 28151;
			base.Add(m_MAC);

			m_Data = SoftKeyInfoFactory.CreateInstance(m_Data);
			m_Data.SetMultilineLabels(_res.GetString("Data"));
			m_Data.ButtonData = BurstType.Traffic;
			m_Data.Click = Data_Clicked;
			m_Data.Position = 2;
			m_Data.HelpContext = 28151;
			base.Add(m_Data);


			m_Preamble = SoftKeyInfoFactory.CreateInstance(m_Preamble);
			m_Preamble.SetMultilineLabels(_res.GetString("Preamble"));
			m_Preamble.ButtonData = BurstType.Preamble;
			m_Preamble.Click = Preamble_Clicked;
			m_Preamble.Position = 3;
			m_Preamble.HelpContext = 28151;
			base.Add(m_Preamble);


			// Grouping makes the four keys a single exclusive choice tied to ChannelType. Each
			// key's ButtonData is the value it represents.
			OneOfNInfoList list = new OneOfNInfoList();
			list.Add(m_Polit);
			list.Add(m_MAC);
			list.Add(m_Data);
			list.Add(m_Preamble);
			list.BindParameter = dict.SafeGet<IParameter>("ChannelType");
			OneOfNInfoListCollection.Add(list);

			// This later assignment is the value the panel keeps, so its help context ends as
			// 28151.
			HelpContext = 28151;
		}

		/// <summary>
		/// Each handler sets the parameter first and only then calls Previous, so the new channel
		/// type is in place before the panel is left.
		/// </summary>
		private void Preamble_Clicked(object sender, EventArgs e)
		{
			m_ChanTypeValue.Value = BurstType.Preamble;
			Previous();
		}

		private void Data_Clicked(object sender, EventArgs e)
		{
			m_ChanTypeValue.Value = BurstType.Traffic;
			Previous();
		}

		private void MAC_Clicked(object sender, EventArgs e)
		{
			m_ChanTypeValue.Value = BurstType.MAC;
			Previous();
		}

		private void Polit_Clicked(object sender, EventArgs e)
		{
			m_ChanTypeValue.Value = BurstType.Sync;
			Previous();
		}
	}
}
