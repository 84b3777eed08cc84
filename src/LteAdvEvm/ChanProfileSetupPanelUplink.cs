/*
 * Builds the uplink channel-profile setup panel on ChanProfileSetupPanel with the uplink link
 * type. It adds RB auto-detect, uplink power-level auto-detect and non-allocated-include keys
 * bound to the selected carrier's parameters, plus composite-include, include-users, edit-mapping
 * and copy-auto-to-manual keys. UpdatePanelContextParams rebinds the three per-carrier keys to
 * `_dataDictionaryCC` and then refreshes. UpdatePanel enables the power-level key only while RB
 * auto-detect is on.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Data;
using Agilent.SA.Drawing;
using Agilent.SA.Utils.Library.Graphics;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using EvmCommand = Agilent.Vsa.LTE.LteAnalysisLib.EvmTrace.EvmTraceCommand;
using LteDrs = Agilent.Vsa.LTE.DataResultStrings.LteAnalysis.Measurement.EvmOverAnalysisGroup;
using Agilent.SA.Types;
using Agilent.Vsa.LTE;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    using LteLinkType = Agilent.SA.Types.LteLinkType;
    class ChanProfileSetupPanelUplink : ChanProfileSetupPanel
    {
        IRotarySoftKeyInfo _autoDetectPowerLevel;
        IBooleanParameter _autoDetectPowerLevelParam;
        IRotarySoftKeyInfo _rbAutoDetectKey;
        IRotarySoftKeyInfo _nonAllocIncludeSoftKey;

        public ChanProfileSetupPanelUplink(IDataDictionary data, Object[] args)
            : base(data, args, LteLinkType.Uplink)
        {
            // `_dataDictionaryCC` is inherited and read before this constructor assigns anything,
            // so the base constructor must already have set it.
            _autoDetectPowerLevelParam = _dataDictionaryCC.SafeGet<IBooleanParameter>(LteParams.DemodLTEAutoDetectULPowerLevels);
            _rbAutoDetectKey = AddAutoDetectSoftKey();
            _autoDetectPowerLevel = AddAutoDetectPowerLevelSoftKey(940770, _autoDetectPowerLevelParam);
            _nonAllocIncludeSoftKey=AddNonAllocIncludeSoftKey(929359);

            // The three help ids and two include/exclude paths go, together with Uplink, as the
            // args array of CompositeIncludePanel.
            int[] helpContextArray = new int[] { 929208, 929209, 929207 };
            string[] pathArray = new string[] { LteParams.DemodLTEUplinkIncludeAll, LteParams.DemodLTEUplinkExcludeAll };

            AddCompositeIncludeSoftKey(929207, new SoftPanelActivationInfo(typeof(CompositeIncludePanel), new Object[] { LteLinkType.Uplink, helpContextArray, pathArray }));
            AddIncludeUsersSoftKey(929210, new SoftPanelActivationInfo(typeof(IncludeUsersPanelUplink)));
            AddEditMappingSoftKey(929216);
            AddCopyAutoToManualSoftKey();
            HelpContext = 929152;

        }       
        protected override void UpdatePanel()
        {
            base.UpdatePanel();
            // Ties the power-level key's enabled state to the inherited RB auto-detect flag, so
            // the key is greyed whenever RB auto-detect is off.
            if (_autoDetectPowerLevel != null)
            {
                _autoDetectPowerLevel.Enabled = _rbAutoDetectEnabled.Value;
            }

        }

        protected override void UpdatePageTitle(int pageNumber)
        {
            PageInfo pageInfo = PageInfoList(pageNumber);
            // The title is the carrier value's ToString, a space, then the localized
            // channel-profile text.
            pageInfo.Title = _SelectedCC.Value.ToString() + " " + LteResources.ChanProfile;
            ApplyProperties();
        }

        protected override void UpdatePanelContextParams()
        {
            _rbAutoDetectKey.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>(LteParams.DemodLTERbAutoDetectEnabled);
            _autoDetectPowerLevel.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>(LteParams.DemodLTEAutoDetectULPowerLevels);
            _nonAllocIncludeSoftKey.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>(LteParams.NonAllocInclude);
            // Runs after the rebinding so the power-level key's enabled state follows the new
            // carrier's RB auto-detect flag.
            UpdatePanel();
        }
    }
}
