/*
 * Builds the uplink channel panel with four invisible branch keys for PUSCH, PUCCH, SRS and PRACH.
 * Each key opens its own channel panel, built from the view container and the matching part of the
 * uplink user passed in args. The keys form a one-of-N group bound to a private integer,
 * _tabIndex. That value is kept in step with the RB editor's ChannelTabIndex in both directions.
 * Each handler checks for equality before writing, which keeps a change from bouncing back and
 * forth between the two.
 */
using System;
using System.ComponentModel;

using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.Application.SLapp;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    using Vsa = Agilent.Vsa;
	internal class UlTabPanel : EditMappingBase
	{
		IOneOfNSelectionBranchSoftKeyInfo _puschTab;
		IOneOfNSelectionBranchSoftKeyInfo _pucchTab;
		IOneOfNSelectionBranchSoftKeyInfo _prachTab;
		IOneOfNSelectionBranchSoftKeyInfo _srsTab;

		IIntParameter _tabIndex;

		public UlTabPanel(IDataDictionary data, object[] args)
			: base(data, args)
		{
			// args must carry the view container at index 0 and the uplink user at index 1; any
			// other types make these casts throw.
			var cont = (LteAdvEvmViewContainer)args[0];
			var user = (Vsa.LTE._LteUplinkUser)args[1];

			// _tabIndex is created here rather than taken from the data dictionary, and its
			// handler stays attached for the panel's lifetime instead of following ConnectEvents
			// and DisconnectEvents.
			_tabIndex = new IntParameter();
			_tabIndex.AfterValueChanged += OnTabIndexValueChanged;

			_puschTab = SoftKeyInfoFactory.CreateInstance(_puschTab);
			_puschTab.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Invisible;
			// ButtonData values 1 to 4 tell the four keys apart within the one-of-N group; SRS is
			// 3 and PRACH is 4, matching the order they are added.
			_puschTab.ButtonData = 1;
			_puschTab.HelpContext = 0;
			_puschTab.LabelText1 = LteResources.Pusch;
			_puschTab.LabelText2 = LteResources.Parameters;
			_puschTab.BranchContext = new SoftPanelActivationInfo(typeof(UlPuschChannelPanel), new object[] { cont, user.PUSCH, string.Empty });
			Add(_puschTab);


			_pucchTab = SoftKeyInfoFactory.CreateInstance(_pucchTab);
			_pucchTab.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Invisible;
			_pucchTab.ButtonData = 2;
			_pucchTab.HelpContext = 0;
			_pucchTab.LabelText1 = LteResources.Pucch;
			_pucchTab.LabelText2 = LteResources.Parameters;
			_pucchTab.BranchContext = new SoftPanelActivationInfo(typeof(UlPucchChannelPanel), new object[] { cont, user.PUCCH, string.Empty });
			Add(_pucchTab);

			_srsTab = SoftKeyInfoFactory.CreateInstance(_srsTab);
			_srsTab.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Invisible;
			_srsTab.ButtonData = 3;
			_srsTab.HelpContext = 0;
			_srsTab.LabelText1 = LteResources.Srs;
			_srsTab.LabelText2 = LteResources.Parameters;
			_srsTab.BranchContext = new SoftPanelActivationInfo(typeof(UlSrsChannelPanel), new object[] { cont, user.SRS, string.Empty });
			Add(_srsTab);

			_prachTab = SoftKeyInfoFactory.CreateInstance(_prachTab);
			_prachTab.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Invisible;
			_prachTab.ButtonData = 4;
			_prachTab.HelpContext = 0;
			_prachTab.LabelText1 = LteResources.Prach;
			_prachTab.LabelText2 = LteResources.Parameters;
			_prachTab.BranchContext = new SoftPanelActivationInfo(typeof(UlPrachChannelPanel), new object[] { cont, user.PRACH, string.Empty });
			Add(_prachTab);



			// Because the group's BindParameter is _tabIndex, the group's selection is tied to
			// that parameter.
			OneOfNInfoList list = new OneOfNInfoList();
			list.AddRange(new ISoftKeyInfo[] { _puschTab, _pucchTab, _srsTab, _prachTab });
			list.BindParameter = _tabIndex;
			OneOfNInfoListCollection.Add(list);

			this.HelpContext = 29216;
			Title = LteResources.UplinkChannel;
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			MeasViewContainer.RbEdit.PropertyChanged += OnRbEditPropertyChanged;
			// Calling the handler directly with a synthetic ChannelTabIndex event makes _tabIndex
			// match the editor's current tab as soon as events are connected.
			OnRbEditPropertyChanged(MeasViewContainer.RbEdit, new PropertyChangedEventArgs("ChannelTabIndex"));
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			MeasViewContainer.RbEdit.PropertyChanged -= OnRbEditPropertyChanged;
		}

		protected override string[] ShadowProperties
		{
			get { return null; }
		}

		void OnRbEditPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var rb = sender as RbEditor;

			if (e.PropertyName == "ChannelTabIndex")
			{
				// This check keeps the write from running when the values already agree; a write
				// here raises OnTabIndexValueChanged, which pushes the value back into the editor.
				if (_tabIndex.Value != rb.ChannelTabIndex)
				{
					_tabIndex.Value = rb.ChannelTabIndex;
				}
			}
		}

		void OnTabIndexValueChanged(object sender, EventArgs e)
		{
			var rb = MeasViewContainer.RbEdit;

			//Abort if the tab index is being set to the same
			if (rb.ChannelTabIndex != _tabIndex.Value)
			{
				// If the editor then reports this change through PropertyChanged, the equality
				// check in OnRbEditPropertyChanged stops the round trip.
				rb.ChannelTabIndex = _tabIndex.Value;

				//Set the focus back on the RBUE or Spreadsheet after the tab changes
				rb.RestoreFocus();
			}
		}

	}

}
