/*
 * Builds a soft-key panel for choosing where the currently selected component carrier is copied
 * to: All, or CC0 to CC4. The panel has an EVM variant and a non-EVM variant, chosen by the first
 * constructor argument. The constructor binds the selected-carrier and carrier-count parameters,
 * creates the six buttons, adds them, and titles the panel from the selected carrier. A click
 * writes the button's carrier into the matching copy-to enum parameter. Button enabled states are
 * re-read from that same enum whenever the panel becomes active or the carrier count changes, so
 * the panel and the parameter stay in step.
 */
using System;

using Keysight.SA.Data;
using Keysight.NativeMemory.Arrays;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.LteAdv;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.SystemUI;
using Agilent.SA.Types;
using Agilent.SA.Types.DataArray;
using Agilent.Sa.Remoting.Messages.Operations;
using Agilent.SA.UI.InputDevices;
using Agilent.SA.InstConfiguration;
using Agilent.SA.AppCommon.CornerAnnotation;
using Agilent.SAPhysics;
using Agilent.SA.BlockMemoryManager;


namespace Agilent.SA.Measurements.LteAdvCommon
{
	public class CopyToPanelInfo : SoftPanelInfo
	{

		/// <summary>
		/// The All button; it and the five CC buttons below are created in CreateBtns and enabled
		/// or disabled from the copy-to enum in OnNumCCChanged.
		/// </summary>
		private IImmediateActionSoftKeyInfo m_allBtn;
		private IImmediateActionSoftKeyInfo m_cc0Btn;
		private IImmediateActionSoftKeyInfo m_cc1Btn;
		private IImmediateActionSoftKeyInfo m_cc2Btn;
		private IImmediateActionSoftKeyInfo m_cc3Btn;
		private IImmediateActionSoftKeyInfo m_cc4Btn;
		private IIntParameter m_numComponentCarriers;
		private IEnumParameter m_selectedCC;
		/// <summary>
		/// Defaults to the EVM variant when the constructor receives no arguments; it picks which
		/// data-dictionary parameters and help contexts are used.
		/// </summary>
		private bool isEvm = true;
		public CopyToPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			this.Name = "CopyToPanelInfo";
			// args[0] must be a bool when present, because the unboxing cast throws otherwise.
			if (args.Length >= 1)
			{
				this.isEvm = (bool)args[0];
			}
            if(isEvm)
            {
                this.HelpContext = 55002;
            }
            else
            {
                this.HelpContext = 54014;
            }


			// The order matters: BindData must run first, because the title line below reads
			// m_selectedCC, and CreateBtns must run before AddBtns, which adds only buttons that
			// are not null.
			BindData();
			CreateBtns(args);
			AddBtns(args);
			// For example, a selected carrier of CC1 gives the title "Copy CC1 To".
			this.Title = "Copy " + m_selectedCC.Value.ToString() + " To";
            // Refreshes button enabled states each time the panel becomes the active context, not
            // just when the carrier count changes.
            ActiveContext += new EventHandler(OnNumCCChanged);
			this.AddEventInfo(m_numComponentCarriers, new EventHandler(OnNumCCChanged), "AfterValueChanged", true);
		}

		private void BindData()
		{
			// The EVM and non-EVM variants each read their own selected-carrier parameter; the
			// carrier count is shared by both.
			m_selectedCC = isEvm ? _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier") : _dataDictionary.SafeGet<IEnumParameter>("CevmSelectedComponentCarrier");
			m_numComponentCarriers = _dataDictionary.SafeGet<IIntParameter>("NumComponentCarriers");
		}

		/// <summary>
		/// Every button carries its LteAdvExtendedCarrier in ButtonData, which the shared click
		/// handler reads back. Every button also returns to the previous panel after a click.
		/// </summary>
		protected virtual void CreateBtns(object[] args)
		{
			m_allBtn = SoftKeyInfoFactory.CreateInstance(m_cc0Btn);
			m_allBtn.ButtonStyle = ImmediateActionStyle.Normal;
			m_allBtn.LabelText1 = "All";
			// Positions run from Key1 for All to Key6 for CC4, in carrier order.
			m_allBtn.Position = SoftKeyPosition.Key1;
			m_allBtn.HelpContext = 55002;
			m_allBtn.ButtonData = LteAdvExtendedCarrier.All;
			m_allBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			m_allBtn.Click = new EventHandler(CopyToParameterSet_Click);
			m_allBtn.Enabled = true;
			m_allBtn.UserEnabled = false;
			m_allBtn.Visible = true;

			// Create the CC0 button information
			m_cc0Btn = SoftKeyInfoFactory.CreateInstance(m_cc0Btn);
			m_cc0Btn.ButtonStyle = ImmediateActionStyle.Normal;
			m_cc0Btn.LabelText1 = "CC0";
			m_cc0Btn.Position = SoftKeyPosition.Key2;
			m_cc0Btn.HelpContext = 55002;
			m_cc0Btn.ButtonData = LteAdvExtendedCarrier.CC0;
			m_cc0Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			m_cc0Btn.Click = new EventHandler(CopyToParameterSet_Click);
			m_cc0Btn.Enabled = true;
			m_cc0Btn.UserEnabled = false;
			m_cc0Btn.Visible = true;

			// Create the CC1 button information
			m_cc1Btn = SoftKeyInfoFactory.CreateInstance(m_cc1Btn);
			m_cc1Btn.ButtonStyle = ImmediateActionStyle.Normal;
			m_cc1Btn.LabelText1 = "CC1";
			m_cc1Btn.Position = SoftKeyPosition.Key3;
			m_cc1Btn.HelpContext = 55002;
			m_cc1Btn.ButtonData = LteAdvExtendedCarrier.CC1;
			m_cc1Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			m_cc1Btn.Click = new EventHandler(CopyToParameterSet_Click);
			m_cc1Btn.Enabled = true;
			m_cc1Btn.UserEnabled = false;
			m_cc1Btn.Visible = true;


			// Create the CC2 button information
			m_cc2Btn = SoftKeyInfoFactory.CreateInstance(m_cc2Btn);
			m_cc2Btn.ButtonStyle = ImmediateActionStyle.Normal;
			m_cc2Btn.LabelText1 = "CC2";
			m_cc2Btn.Position = SoftKeyPosition.Key4;
			m_cc2Btn.HelpContext = 55002;
			m_cc2Btn.ButtonData = LteAdvExtendedCarrier.CC2;
			m_cc2Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			m_cc2Btn.Click = new EventHandler(CopyToParameterSet_Click);
			m_cc2Btn.Enabled = true;
			m_cc2Btn.UserEnabled = false;
			m_cc2Btn.Visible = true;

			// Create the CC3 button information
			m_cc3Btn = SoftKeyInfoFactory.CreateInstance(m_cc3Btn);
			m_cc3Btn.ButtonStyle = ImmediateActionStyle.Normal;
			m_cc3Btn.LabelText1 = "CC3";
			m_cc3Btn.Position = SoftKeyPosition.Key5;
			m_cc3Btn.HelpContext = 55002;
			m_cc3Btn.ButtonData = LteAdvExtendedCarrier.CC3;
			m_cc3Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			m_cc3Btn.Click = new EventHandler(CopyToParameterSet_Click);
			m_cc3Btn.Enabled = true;
			m_cc3Btn.UserEnabled = false;
			m_cc3Btn.Visible = true;

			// Create the CC4 button information
			m_cc4Btn = SoftKeyInfoFactory.CreateInstance(m_cc4Btn);
			m_cc4Btn.ButtonStyle = ImmediateActionStyle.Normal;
			m_cc4Btn.LabelText1 = "CC4";
			m_cc4Btn.Position = SoftKeyPosition.Key6;
			m_cc4Btn.HelpContext = 55002;
			m_cc4Btn.ButtonData = LteAdvExtendedCarrier.CC4;
			m_cc4Btn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			m_cc4Btn.Click = new EventHandler(CopyToParameterSet_Click);
			m_cc4Btn.Enabled = true;
			m_cc4Btn.UserEnabled = false;
			m_cc4Btn.Visible = true;



			// The non-EVM variant swaps every button's help context in one place, after all six
			// buttons exist.
			if (!this.isEvm)
			{
				m_allBtn.HelpContext = 54014;
				m_cc0Btn.HelpContext = 54014;
				m_cc1Btn.HelpContext = 54014;
				m_cc2Btn.HelpContext = 54014;
				m_cc3Btn.HelpContext = 54014;
				m_cc4Btn.HelpContext = 54014;
			}

		}

		/// <summary>
		/// Override hooks: a derived CreateBtns that leaves a button null simply gets that key
		/// omitted here.
		/// </summary>
		protected virtual void AddBtns(object[] args)
		{
			if (m_allBtn != null)
			{
				this.Add(m_allBtn);
			}

			// Add CC0 button
			if (m_cc0Btn != null)
			{
				this.Add(m_cc0Btn);
			}

			// Add CC1 button
			if (m_cc1Btn != null)
			{
				this.Add(m_cc1Btn);
			}

			// Add CC2 button
			if (m_cc2Btn != null)
			{
				this.Add(m_cc2Btn);
			}

			// Add CC3 button
			if (m_cc3Btn != null)
			{
				this.Add(m_cc3Btn);
			}

			// Add CC4 button
			if (m_cc4Btn != null)
			{
				this.Add(m_cc4Btn);
			}
		}

		/// <summary>
		/// The sender is taken to be the ImmediateActionButton whose ButtonData holds the carrier.
		/// A click on a carrier whose enum member is disabled leaves the parameter unchanged.
		/// </summary>
		private void CopyToParameterSet_Click(object sender, EventArgs args)
		{
			ImmediateActionButton button = sender as ImmediateActionButton;
            IEnumParameter copyTo =isEvm?_dataDictionary.SafeGet<IEnumParameter>("EvmCopyToComponentCarrier"):_dataDictionary.SafeGet<IEnumParameter>("CevmCopyToComponentCarrier");
			if ((bool)copyTo.GetEnumMemberInfo((LteAdvExtendedCarrier)button.ButtonData).Enabled)
				copyTo.Value = button.ButtonData;
		}

		/// <summary>
		/// Subscriptions live only while events are connected, so the title stops following the
		/// selected carrier while the panel is disconnected.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			if (m_numComponentCarriers != null)
				m_numComponentCarriers.AfterValueChanged += new EventHandler(OnNumCCChanged);
			m_selectedCC.AfterValueChanged += new EventHandler(SelectedCC_ValueChanged);
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			if (m_numComponentCarriers != null)
				m_numComponentCarriers.AfterValueChanged -= new EventHandler(OnNumCCChanged);
			// Removing a newly built delegate works because delegates compare equal by target and
			// method.
			m_selectedCC.AfterValueChanged -= new EventHandler(SelectedCC_ValueChanged);
		}
		
		/// <summary>
		/// Mirrors the enabled flag of each copy-to enum member onto its button, so only
		/// destinations the parameter currently allows can be pressed. Nothing is refreshed when
		/// the carrier-count parameter was not found.
		/// </summary>
		protected void OnNumCCChanged(object sender, EventArgs e)
		{
			if (m_numComponentCarriers != null)
			{
                IEnumParameter copyTo=isEvm?_dataDictionary.SafeGet<IEnumParameter>("EvmCopyToComponentCarrier"):_dataDictionary.SafeGet<IEnumParameter>("CevmCopyToComponentCarrier");
                m_allBtn.Enabled = (bool)copyTo.GetEnumMemberInfo(LteAdvExtendedCarrier.All).Enabled;
                m_cc0Btn.Enabled = (bool)copyTo.GetEnumMemberInfo(LteAdvExtendedCarrier.CC0).Enabled;
				m_cc1Btn.Enabled = (bool)copyTo.GetEnumMemberInfo(LteAdvExtendedCarrier.CC1).Enabled;
				m_cc2Btn.Enabled = (bool)copyTo.GetEnumMemberInfo(LteAdvExtendedCarrier.CC2).Enabled;
				m_cc3Btn.Enabled = (bool)copyTo.GetEnumMemberInfo(LteAdvExtendedCarrier.CC3).Enabled;
				m_cc4Btn.Enabled = (bool)copyTo.GetEnumMemberInfo(LteAdvExtendedCarrier.CC4).Enabled;
			}
		}

		private void SelectedCC_ValueChanged(object sender, System.EventArgs e)
		{
			// Only the current page's title is updated; ApplyProperties then pushes it to the
			// displayed panel.
			SoftPanelInfo.PageInfo panelInfo = this.PageInfoList(this.CurrentPage);
			panelInfo.Title = "Copy " + m_selectedCC.Value.ToString() + " To";
			this.ApplyProperties();
		}
}
}
