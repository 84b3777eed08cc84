/*
 * Builds the downlink channel-profile setup panel for the currently selected carrier. Its keys
 * cover RB auto detection, the detect mode, rounding to standard values, the expected user count,
 * the include panels, the control editor and the mapping editor. Every carrier-specific parameter
 * comes from _dataDictionaryCC. UpdatePanelContextParams rebinds those parameters when the carrier
 * changes and moves the value-changed subscriptions from the old parameters to the new ones.
 * UpdatePanel derives the key enable states from the RB auto flag, the detect mode, the
 * power-levels flag and the downlink user count. Page titles combine the selected carrier with the
 * profile label.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Common.CCL;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Types;

using RefTypeLib;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    //***********************************************
    // ChanProfileSetupPanelDownlink
    //***********************************************
    internal class ChanProfileSetupPanelDownlink : ChanProfileSetupPanel
    {
        #region Private member data

        // SoftKeys
        private IOneOfNBranchSoftKeyInfo _autoDetectMode = null;
        private IRotarySoftKeyInfo _roundToStandardValue = null;
        private IActiveFunctionSoftKeyInfo _numOfExpectedDlUsers = null;
        private IBranchSoftKeyInfo _includeChannels = null;
        private IBranchSoftKeyInfo _includeUsers = null;
        private IImmediateActionSoftKeyInfo _editCtrl = null;
        private IRotarySoftKeyInfo _rbAutoDetectKey = null;

        /// <summary>
        /// Kept as fields because UpdatePanel reads their values and the value-changed handler is
        /// attached to them; both are replaced whenever the carrier changes.
        /// </summary>
        private IEnumParameter _autoDetectModeParam;
        private IBooleanParameter _autoDetectPowerLevelsParam;

        #endregion

        #region Construction

        /// <summary>
        /// The base panel is built for the downlink link type, which also sets the
        /// _dataDictionaryCC used below.
        /// </summary>
        public ChanProfileSetupPanelDownlink(IDataDictionary data, object[] args)
            : base(data, args, LteLinkType.Downlink)
        {
            _autoDetectModeParam = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTERbAutoDetectMode");
            _autoDetectPowerLevelsParam = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEAutoDetectPowerLevels");

            // RB AUTO detect SoftKey
            _rbAutoDetectKey = AddAutoDetectSoftKey();

            // Create detected control Soft Key.
            _autoDetectMode = SoftKeyInfoFactory.CreateInstance(_autoDetectMode);
            _autoDetectMode.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.BranchOnly;
            _autoDetectMode.LabelText1 = LteResources.RbAuto;
            _autoDetectMode.LabelText2 = LteResources.DetectMode;
            _autoDetectMode.SelectedEnumParameter = _autoDetectModeParam;
            // Pressing the detect mode key branches to AutoDetectModePanel rather than cycling the
            // value in place.
            _autoDetectMode.BranchContext = new SoftPanelActivationInfo(typeof(AutoDetectModePanel));
            _autoDetectMode.HelpContext = (int)HelpStrings.LteChanProfileSetupAutoDetectMode;
            _autoDetectMode.UserEnabled = true;
            Add(_autoDetectMode);

            // Round To Standard Value
            _roundToStandardValue = SoftKeyInfoFactory.CreateInstance(_roundToStandardValue);
            _roundToStandardValue.ButtonStyle = RotaryStyle.OnOff;
            _roundToStandardValue.LabelText1 = LteResources.RoundTo;
            _roundToStandardValue.LabelText2 = LteResources.StandardVlue;
            _roundToStandardValue.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTERoundPowerToStd");
            _roundToStandardValue.AddElement(LteResources.On, LteResources.Off);
            _roundToStandardValue.HelpContext = (int)HelpStrings.LteChanProfileSetupRoundToStandardValue;
            _roundToStandardValue.UserEnabled = true;
            Add(_roundToStandardValue);

            // Number of Expected DL Users
            _numOfExpectedDlUsers = SoftKeyInfoFactory.CreateInstance(_numOfExpectedDlUsers);
            _numOfExpectedDlUsers.ButtonStyle = ActiveFunctionStyle.Numeric;
            _numOfExpectedDlUsers.LabelText1 = LteResources.NumberOf;
            _numOfExpectedDlUsers.LabelText2 = LteResources.ExpDlUsers;
            _numOfExpectedDlUsers.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTE_Auto_Decode_DL_Count");
            _numOfExpectedDlUsers.HelpContext = (int)HelpStrings.LteChanProfileSetupNumDlUsers;
            _numOfExpectedDlUsers.UserEnabled = true;
            Add(_numOfExpectedDlUsers);

            // The three help ids and two table names are handed to CompositeIncludePanel through
            // its activation info.
            int[] hids = { (int)HelpStrings.LteChanProfileSetupIncludeDlExcludeCh, (int)HelpStrings.LteChanProfileSetupIncludeDlExcludeCell, (int)HelpStrings.LteChanProfileSetupIncludeDlManual };
            string[] tableNames = { "DemodLTEDownlinkIncludeAll", "DemodLTEDownlinkExcludeAll" };
            AddCompositeIncludeSoftKey((int)HelpStrings.LteChanProfileSetupCompositeInclude,
                new SoftPanelActivationInfo(typeof(CompositeIncludePanel), LteLinkType.Downlink, hids, tableNames));

            // Include.Channels
            _includeChannels = SoftKeyInfoFactory.CreateInstance(_includeChannels);
            _includeChannels.ButtonStyle = BranchStyle.BranchOnly;
            _includeChannels.LabelText1 = LteResources.Include;
            _includeChannels.LabelText2 = LteResources.Channels;
            _includeChannels.HelpContext = (int)HelpStrings.LteChanProfileSetupIncludeDlCh;
            // This panel's own constructor arguments are passed on to
            // IncludeChannelsPanelDownlink.
            _includeChannels.BranchContext = new SoftPanelActivationInfo(typeof(IncludeChannelsPanelDownlink), (object[])ConstructorArgs);
            Add(_includeChannels);

            // The keys added after this break go to the following page.
            AddPageBreak();

            // Include.Users
            _includeUsers = AddIncludeUsersSoftKey((int)HelpStrings.LteChanProfileSetupIncludeDlUsers, new SoftPanelActivationInfo(typeof(IncludeUsersPanelDownlink)));

            // Edit.Ctrl
            _editCtrl = SoftKeyInfoFactory.CreateInstance(_editCtrl);
            _editCtrl.ButtonStyle = ImmediateActionStyle.Action;
            // The click handler casts element 0 of ConstructorArgs to the view container and opens
            // the downlink editor, so that element must be an LteAdvEvmViewContainer.
            _editCtrl.Click += new EventHandler(OnEditCtrlClick);
            _editCtrl.HelpContext = (int)HelpStrings.LteChanProfileSetupEditCtrl;
            _editCtrl.LabelText1 = LteResources.EditControl;
            _editCtrl.LabelText2 = LteResources.ChannelsPeriod;
            Add(_editCtrl);

            // Edit.Mapping
            AddEditMappingSoftKey((int)HelpStrings.LteChanProfileSetupEditMapping);

            // Copy Auto to Manual
            AddCopyAutoToManualSoftKey();

            HelpContext = (int)HelpStrings.LteChanProfileSetup;
        }

        #endregion

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Both auto-detect parameters share one handler; the null checks skip any parameter
            // the dictionary does not provide.
            EventHandler eh = new EventHandler(OnAutoDetectParam_ValueChanged);
            if (_autoDetectModeParam != null)
            {
                _autoDetectModeParam.AfterValueChanged += eh;
            }

            if (_autoDetectPowerLevelsParam != null)
            {
                _autoDetectPowerLevelsParam.AfterValueChanged += eh;
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // A fresh delegate removes the earlier subscription because delegates compare equal by
            // target and method.
            EventHandler eh = new EventHandler(OnAutoDetectParam_ValueChanged);
            if (_autoDetectModeParam != null)
            {
                _autoDetectModeParam.AfterValueChanged -= eh;
            }

            if (_autoDetectPowerLevelsParam != null)
            {
                _autoDetectPowerLevelsParam.AfterValueChanged -= eh;
            }
        }

        //********************************************
        // Event Handlers
        //********************************************
        private void OnEditCtrlClick(object sender, EventArgs e)
        {
            ((LteAdvEvmViewContainer)((object[])ConstructorArgs)[0]).ShowDlEditor();
        }

        protected override void UpdatePanel()
        {
            base.UpdatePanel();
            bool bRBAutoPowerLevel = (LteDLAutoDetectMode)_autoDetectModeParam.Value == LteDLAutoDetectMode.PowerLevel;
            // Include Users is usable when RB auto is on or at least one downlink user exists;
            // with RB auto off and a count of 0 it is disabled.
            _includeUsers.Enabled = ((IParameter<bool>)_rbAutoDetectEnabled).Value || ((IParameter<int>)_dataDictionaryCC.SafeGet<IIntParameter>("DemodLTE_DL_Count")).Value > 0;
            _autoDetectMode.Enabled = ((IParameter<bool>)_rbAutoDetectEnabled).Value;
            // Rounding needs RB auto on, the PowerLevel detect mode and the power-levels flag set;
            // if any of the three is false, the key is disabled.
            _roundToStandardValue.Enabled = ((IParameter<bool>)_rbAutoDetectEnabled).Value && bRBAutoPowerLevel && ((IParameter<bool>)_autoDetectPowerLevelsParam).Value;
            _numOfExpectedDlUsers.Enabled = ((IParameter<bool>)_rbAutoDetectEnabled).Value && bRBAutoPowerLevel;
        }

        public override void NextPage()
        {
            // The title is written for the page being moved to before the base class advances
            // CurrentPage.
            PageInfo pi = PageInfoList(CurrentPage);
            UpdatePageTitle(pi.NextPage);

            base.NextPage();
        }

        protected override void UpdatePageTitle(int pageNumber)
        {
            PageInfo pi = PageInfoList(pageNumber);
            // The title is the selected carrier's value, a space and the channel profile text;
            // ApplyProperties then pushes the change to the display.
            pi.Title = _SelectedCC.Value.ToString() + " " + LteResources.ChanProfile;

            ApplyProperties();
        }

        /// <summary>
        /// Rebinds every key to the parameters of the newly selected carrier, then refreshes enable
        /// states. _autoDetectModeParam and _autoDetectPowerLevelsParam are rebound here as well.
        /// </summary>
        protected override void UpdatePanelContextParams()
        {
            _rbAutoDetectKey.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled");

            EventHandler eh = new EventHandler(OnAutoDetectParam_ValueChanged);
            // The handler is detached from the previous carrier's parameters first, so their later
            // changes no longer refresh this panel.
            if (_autoDetectModeParam != null) _autoDetectModeParam.AfterValueChanged -= eh;
            if (_autoDetectPowerLevelsParam != null) _autoDetectPowerLevelsParam.AfterValueChanged -= eh;
            _autoDetectModeParam = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTERbAutoDetectMode");
            _autoDetectPowerLevelsParam = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEAutoDetectPowerLevels");
            if (_autoDetectModeParam != null) _autoDetectModeParam.AfterValueChanged += eh;
            if (_autoDetectPowerLevelsParam != null) _autoDetectPowerLevelsParam.AfterValueChanged += eh;

            _autoDetectMode.SelectedEnumParameter = _autoDetectModeParam;
            _roundToStandardValue.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTERoundPowerToStd");
            _numOfExpectedDlUsers.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTE_Auto_Decode_DL_Count");

            // The new carrier's values can change every enable rule, so the whole panel is
            // re-evaluated.
            UpdatePanel();
        }
    }
}
