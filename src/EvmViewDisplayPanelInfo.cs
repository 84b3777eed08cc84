/*
 * Builds the soft-key panel for the EVM view. It has a layout picker bound to the DisplayLayout
 * parameter and a one-of-N component-carrier selector bound to
 * "LteAdvEvmSelectedComponentCarrier". It also adds six preset-view buttons, and every one of them
 * shares one click handler. That handler writes the button's ViewPresets value into the
 * "DemodLTEPresetView" parameter, and the rest of the system reacts to that parameter change. The
 * link-type parameter is fetched in the constructor. ConnectEvents subscribes to it and syncs the
 * MIMO button at once, and DisconnectEvents unsubscribes. Because that handler touches
 * _presetMIMO, InitializePanel must have created the buttons before ConnectEvents runs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.AppFramework;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.LicensingConstants;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Licensing;
using Keysight.SA.Data;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Measurements.LteAdvEvm;
using Agilent.Vsa.DataLib.Interop;
using Agilent.SA.Utils;
using Agilent.SA.UI;
using Agilent.SA.SystemInternal;

namespace Agilent.SA.Measurements
{
/// <summary>
/// The class that implements the Measurement Control Panel for the EVM Test Result viewType
/// </summary>
	public class EvmViewDisplayPanelInfo : ViewDisplayPanelInfo
	{
        /// <summary>
        /// Enum parameter edited by m_selectedCCBtn, which decides the carrier the preset views
        /// apply to.
        /// </summary>
        private IEnumParameter m_selectedCC;
        private IOneOfNMenuSoftKeyInfo m_selectedCCBtn;
        /// <summary>
        /// Protected so derived panels can reach the layout key after base.InitializePanel has
        /// built it.
        /// </summary>
        protected IOneOfNMenuSoftKeyInfo m_Layout;

        private IImmediateActionSoftKeyInfo _presetBasic;
        private IImmediateActionSoftKeyInfo _presetMeasSummary;
        private IImmediateActionSoftKeyInfo _presetRBSlotMeas;
        private IImmediateActionSoftKeyInfo _presetSubcarMeas;
        private IImmediateActionSoftKeyInfo _presetMIMO;
        private IImmediateActionSoftKeyInfo _presetCrossCarriers;

        /// <summary>
        /// Fetched in the constructor so it exists before ConnectEvents subscribes to it; its value
        /// decides whether the MIMO preset is enabled.
        /// </summary>
        private IEnumParameter _linkType;

        public EvmViewDisplayPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            _linkType = dic.SafeGet<IEnumParameter>("DemodLTELinkType");
        }

		protected override void InitializePanel()
		{
            base.InitializePanel();

		    // The trace count only decides which layout choices are offered below.
		    int numTrace = (int) _dataDictionary[NameStringTrace.NumTraces];

            this.HelpContext = 25898;

            // display layout
            m_Layout = SoftKeyInfoFactory.CreateInstance(m_Layout);
            m_Layout.Name = "_layout";
            m_Layout.ButtonStyle = OneOfNBranchStyle.BranchWithControl;
            m_Layout.LabelText1 = "Layout";
            // Pressing the key opens a one-of-N menu panel listing the choices added to m_Layout.
            m_Layout.BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.Application.OneOfNMenuPanelInfo), m_Layout);
            // The "as" cast leaves Param null if the dictionary entry is not an IEnumParameter.
            m_Layout.Param = _dataDictionary[NameStringMeas.DisplayLayout] as IEnumParameter;

            m_Layout.Add(DisplayLayoutType.Single, "Single");
            m_Layout.Add(DisplayLayoutType.Stack2, "Stack2");
            m_Layout.Add(DisplayLayoutType.Stack3, "Stack3");
            m_Layout.Add(DisplayLayoutType.Grid2x2, "Grid2x2");
            // With 4 traces only Single, Stack2, Stack3 and Grid2x2 are offered. With 5 or more,
            // Grid2x3 and Grid3x2 are added too, giving six choices.
            if (numTrace > 4)
            {
                m_Layout.Add(DisplayLayoutType.Grid2x3, "Grid2x3");
                m_Layout.Add(DisplayLayoutType.Grid3x2, "Grid3x2");
            }
            m_Layout.HelpContext = 25855;

            this.Add(m_Layout);

            // One delegate serves all six preset buttons; OnPresetClick tells them apart by
            // ButtonData, not by sender identity.
            System.EventHandler viewPresetClickHandler = new EventHandler(OnPresetClick);

            // Selected CC for presets
            m_selectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            m_selectedCCBtn = SoftKeyInfoFactory.CreateInstance(m_selectedCCBtn);
            m_selectedCCBtn.ButtonStyle = OneOfNBranchStyle.BranchWithControl;
            // KeyState On shows the key as active.
            m_selectedCCBtn.KeyState = SoftKeyStates.On;
            m_selectedCCBtn.Param = m_selectedCC;
            m_selectedCCBtn.SetMultilineLabels(LteAdvResources.CcForPresetViews);
            // Five choices, CC0 to CC4, each mapped to its resource label.
            m_selectedCCBtn.Add(LteAdvComponentCarrier.CC0, LteAdvResources.CC0);
            m_selectedCCBtn.Add(LteAdvComponentCarrier.CC1, LteAdvResources.CC1);
            m_selectedCCBtn.Add(LteAdvComponentCarrier.CC2, LteAdvResources.CC2);
            m_selectedCCBtn.Add(LteAdvComponentCarrier.CC3, LteAdvResources.CC3);
            m_selectedCCBtn.Add(LteAdvComponentCarrier.CC4, LteAdvResources.CC4);
            m_selectedCCBtn.MenuTitle = LteAdvResources.ComponentCarrierTitle;
            m_selectedCCBtn.HelpContext = 55001;
            this.Add(m_selectedCCBtn);

            // Preset views
            _presetBasic = SoftKeyInfoFactory.CreateInstance(_presetBasic);
            _presetBasic.ButtonStyle = ImmediateActionStyle.ShowBoth;
            // ButtonData carries the ViewPresets value that OnPresetClick reads back and writes to
            // the preset parameter.
            _presetBasic.ButtonData = ViewPresets.Basic;
            _presetBasic.LabelText1 = LteResources.PresetView;
            _presetBasic.LabelText2 = LteResources.Basic;
            _presetBasic.Click = viewPresetClickHandler;
            _presetBasic.HelpContext = 940858;
            this.Add(_presetBasic);

            _presetMeasSummary = SoftKeyInfoFactory.CreateInstance(_presetMeasSummary);
            _presetMeasSummary.ButtonStyle = ImmediateActionStyle.ShowBoth;
            _presetMeasSummary.ButtonData = ViewPresets.MeasSummary;
            _presetMeasSummary.LabelText1 = LteResources.PresetView;
            _presetMeasSummary.LabelText2 = LteResources.MeasSummary;
            _presetMeasSummary.Click = viewPresetClickHandler;         
		    _presetMeasSummary.HelpContext = 940859;
            this.Add(_presetMeasSummary);

		    _presetRBSlotMeas = SoftKeyInfoFactory.CreateInstance(_presetRBSlotMeas);
		    _presetRBSlotMeas.Name = "_presetRBSlotMeas";
            _presetRBSlotMeas.ButtonStyle = ImmediateActionStyle.ShowBoth;
            // The value written for this button is ViewPresets.CCSlot.
            _presetRBSlotMeas.ButtonData = ViewPresets.CCSlot;
            _presetRBSlotMeas.LabelText1 = LteResources.PresetView;
            _presetRBSlotMeas.LabelText2 = LteResources.RBSlotMes;
            _presetRBSlotMeas.Click = viewPresetClickHandler;                        
            _presetRBSlotMeas.HelpContext = 940860;
            this.Add(_presetRBSlotMeas);

            _presetSubcarMeas = SoftKeyInfoFactory.CreateInstance(_presetSubcarMeas);
		    _presetSubcarMeas.Name = "_presetSubcarMeas";
            _presetSubcarMeas.ButtonStyle = ImmediateActionStyle.ShowBoth;
            _presetSubcarMeas.ButtonData = ViewPresets.Subcarrier;
            _presetSubcarMeas.LabelText1 = LteResources.PresetView;
            _presetSubcarMeas.LabelText2 = LteResources.SubcarrierMeas;
            _presetSubcarMeas.Click = viewPresetClickHandler;
            _presetSubcarMeas.HelpContext = 940861;
            this.Add(_presetSubcarMeas);

            _presetMIMO = SoftKeyInfoFactory.CreateInstance(_presetMIMO);
		    _presetMIMO.Name = "_presetMIMO";
            _presetMIMO.ButtonStyle = ImmediateActionStyle.ShowBoth;
            _presetMIMO.ButtonData = ViewPresets.Mimo;
            _presetMIMO.LabelText1 = LteResources.PresetView;
            _presetMIMO.LabelText2 = LteResources.MimoSummary;
            _presetMIMO.Click = viewPresetClickHandler;
            _presetMIMO.HelpContext = 929098;
		    // UserEnabled only opens the key to the user; its Enabled state is set separately by
		    // OnLinkType_ValueChanged.
		    _presetMIMO.UserEnabled = true;
            this.Add(_presetMIMO);

		    _presetCrossCarriers = SoftKeyInfoFactory.CreateInstance(_presetCrossCarriers);
		    _presetCrossCarriers.Name = "_presetCrossCarriers";
            _presetCrossCarriers.ButtonStyle = ImmediateActionStyle.ShowBoth;
            _presetCrossCarriers.ButtonData = ViewPresets.CrossCarriers;
            _presetCrossCarriers.LabelText1 = LteResources.PresetView;
            _presetCrossCarriers.LabelText2 = LteResources.CrossCarriers;
            _presetCrossCarriers.Click = viewPresetClickHandler;
            _presetCrossCarriers.HelpContext = 55030;
            // Nothing in this panel changes this button's Enabled state, so it follows only
            // UserEnabled.
            _presetCrossCarriers.UserEnabled = true;
            this.Add(_presetCrossCarriers);            
		}

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Subscribing and then calling the handler once makes the MIMO button match the
            // current link type, without waiting for the next change.
            _linkType.AfterValueChanged += OnLinkType_ValueChanged;
            OnLinkType_ValueChanged(_linkType, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Removing the same handler keeps a later ConnectEvents from adding a second
            // subscription.
            _linkType.AfterValueChanged -= OnLinkType_ValueChanged;
        }

        private void OnPresetClick(object sender, EventArgs e)
        {
            ImmediateActionButton selectedButton = sender as ImmediateActionButton;
            // The sender is expected to be an ImmediateActionButton carrying one of the
            // ViewPresets values set in InitializePanel.
            ViewPresets presetView = (ViewPresets)selectedButton.ButtonData;
            IEnumParameter presetViewParam = _dataDictionary["DemodLTEPresetView"] as IEnumParameter;
            // Setting the value is the whole action; the panel itself does not rearrange any
            // views.
            presetViewParam.Value = presetView;
        }

        private void OnLinkType_ValueChanged(object sender, EventArgs e)
        {
            // object.Equals compares the boxed enum by value. Downlink enables the MIMO preset,
            // and any other link type disables it.
            _presetMIMO.Enabled = object.Equals(_linkType.Value, LteLinkType.Downlink);
        }
    }
}
