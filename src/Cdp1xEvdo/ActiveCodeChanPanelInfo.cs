/*
 * Builds a soft-key panel where the user picks how the active code channel is chosen: auto,
 * combination or predefined. The three choice keys form one one-of-N group bound to the
 * "ActiveCodeChannel" parameter. Each click handler writes its own value to that parameter and
 * then calls Previous(). A fourth key branches to a predefined-channel panel, and its type depends
 * on the physical layer subtype read at construction.
 */
using System;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Mathematics;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using Agilent.SA.Mesl;
using Agilent.SA.Utils;
using Agilent.SA;
using Agilent.Sa.System;
using System.Reflection;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
	/// <summary>
	/// Summary description for ActiveCodeChanPanelInfo.
	/// </summary>
	public class ActiveCodeChanPanelInfo : SoftPanelInfo
	{
		#region fields
		protected IOneOfNSelectionSoftKeyInfo m_Auto;
		protected IOneOfNSelectionSoftKeyInfo m_Combination;
		protected IOneOfNSelectionSoftKeyInfo m_Predifined;
		protected IBranchSoftKeyInfo          m_PredefinedActive;
		/// <summary>
		/// Same "ActiveCodeChannel" parameter that the one-of-N group binds to; the click handlers
		/// write it directly.
		/// </summary>
		private IEnumParameter                 m_ActiveChanValue;

		private ResourceManager _res = new ResourceManager ("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly ());

		#endregion fields

		#region constructors
		/// <summary>
		/// Creates the keys in slots 0, 1, 2 and 5, leaving slots 3 and 4 empty.
		/// </summary>
		public ActiveCodeChanPanelInfo(IDataDictionary dict) : base(dict)
		{
			m_ActiveChanValue = _dataDictionary.SafeGet<IEnumParameter>("ActiveCodeChannel");
			Name = _res.GetString ("ActiveChan");
			Title = _res.GetString ("ActiveChan");
			HelpContext = -1;

			m_Auto = SoftKeyInfoFactory.CreateInstance(m_Auto);
			m_Auto.SetMultilineLabels(SoftpanelResources.Auto);
			// ButtonData carries the enum value this key stands for within the one-of-N group.
			m_Auto.ButtonData = RLActiveCodeChan.ACTIVE_CODE_CHANNEL_AUTO;
			m_Auto.Click = new EventHandler(Auto_Clicked);
			m_Auto.HelpContext = 28458;
			m_Auto.Position = 0;
			Add(m_Auto);

			m_Combination = SoftKeyInfoFactory.CreateInstance(m_Combination);
			m_Combination.SetMultilineLabels(_res.GetString ("Combination"));
			m_Combination.SetMultilineSupplemental(_res.GetString ("PredefAutoSupp"));
			m_Combination.ButtonData = (RLActiveCodeChan.ACTIVE_CODE_CHANNEL_COMBINATION);
			m_Combination.Click = new EventHandler(Combination_Clicked);
			m_Combination.HelpContext = 28458;
			m_Combination.Position = 1;
			Add(m_Combination);

			m_Predifined = SoftKeyInfoFactory.CreateInstance(m_Predifined);
			m_Predifined.SetMultilineLabels(_res.GetString ("Predefined"));
			m_Predifined.ButtonData = RLActiveCodeChan.ACTIVE_CODE_CHANNEL_PREDEFINED;
			m_Predifined.Click = new EventHandler(Predifined_Clicked);
			m_Predifined.HelpContext = 28458;
			m_Predifined.Position = 2;
			Add(m_Predifined);

			m_PredefinedActive = SoftKeyInfoFactory.CreateInstance(m_PredefinedActive);
			m_PredefinedActive.SetMultilineLabels(_res.GetString ("PredefinedActiveChan"));
			// The subtype is read once here, so the branch target stays fixed for the life of this
			// panel. A value of 0 selects the Sub01 panel, while 1 or more, for example 2, selects
			// the Sub23 panel.
			if ((int)_dataDictionary.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType").Value < 1)
			{
				m_PredefinedActive.BranchContext = new SoftPanelActivationInfo(typeof(Sub01PredefinedActivePanelInfo));
			}
			else
			{
				m_PredefinedActive.BranchContext = new SoftPanelActivationInfo(typeof(Sub23PredefinedActivePanelInfo));
			}
			m_PredefinedActive.Position = 5;
			m_PredefinedActive.HelpContext = 28571;
			Add(m_PredefinedActive);

			// Grouping the three choice keys under one list bound to the parameter ties their
			// selection to its single value; the branch key is left out because it is not one of
			// the choices.
			OneOfNInfoList _tempInfoList = new OneOfNInfoList();
			_tempInfoList.Add(m_Auto);
			_tempInfoList.Add(m_Combination);
			_tempInfoList.Add(m_Predifined);
			_tempInfoList.BindParameter = dict.SafeGet<IParameter>("ActiveCodeChannel");
			OneOfNInfoListCollection.Add(_tempInfoList);
		}
		#endregion constructors

		#region properties
		#endregion properties

		#region methods 
		private void Predifined_Clicked(object sender, EventArgs e)
		{
			// The value is written before Previous() is called, so the parameter is already set
			// when the panel is left.
			m_ActiveChanValue.Value = RLActiveCodeChan.ACTIVE_CODE_CHANNEL_PREDEFINED;
			Previous();
		}
		private void Combination_Clicked(object sender, EventArgs e)
		{
			m_ActiveChanValue.Value = RLActiveCodeChan.ACTIVE_CODE_CHANNEL_COMBINATION;
			Previous();
		}
		private void Auto_Clicked(object sender, EventArgs e)
		{
			m_ActiveChanValue.Value = RLActiveCodeChan.ACTIVE_CODE_CHANNEL_AUTO;
			Previous();
		}
		#endregion methods
	}
}
