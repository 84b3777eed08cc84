/*
 * Builds a downlink sync and format soft panel whose keys edit the selected component carrier's
 * parameters. The constructor resolves that carrier's dictionary from the global selector, binds
 * each key and ends with AdjustButtonsEnabled. That method derives key enablement from the sync
 * type and cell ID mode. While events are connected, changes to those two parameters recompute
 * enablement. A carrier change rebinds the keys, moves those two subscriptions to the new
 * carrier's parameters and retitles the page. When the panel becomes active under an uplink link
 * type, it steps back to the previous panel.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Exceptions;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// SoftPanel containing LTE downlink sync symbol format settings.
    /// </summary>
    internal class SyncFormatSetupPanelDownlink : SoftPanelInfo
    {
        #region -- Data --

        // Downlink sync signal.
        IOneOfNMenuSoftKeyInfo _SyncType;

        // Cell Id
        IActiveFunctionSoftKeyInfo _CellID;

        // RS PRSType
        IOneOfNMenuSoftKeyInfo _PilotPrs;

        // TxAntennaMenu
        IBranchSoftKeyInfo _TxAntenna;

        // Mimo decoding
        IOneOfNMenuSoftKeyInfo _MimoDecoding;

        // Cell specific ratio
        IOneOfNMenuSoftKeyInfo _PdschCellSpecificRatio;

        // Serving cell index
        IActiveFunctionSoftKeyInfo _ServingCellIndex;

        /// <summary>
        /// Global carrier selector; its integer value indexes LteAdvParamSet.
        /// </summary>
        private IEnumParameter _SelectedCC;
        /// <summary>
        /// Selected carrier's dictionary, from which every parameter-bound key on this panel is
        /// read; it is replaced when the selector changes.
        /// </summary>
        private IDataDictionary _dataDictionaryCC;

        // Start slot active function key
        private IActiveFunctionSoftKeyInfo _SyncStartSlot;

        //Cell Id mode
        IOneOfNMenuSoftKeyInfo _cellIdModeKey;

        #endregion

        #region -- Implementation --
        #region -- Construction --

        /// <summary>
        /// Initializes a new instance of the <see cref="SyncFormatSetupPanelDownlink"/> class.
        /// </summary>
        /// <param name="data">Global data dictionary.</param>
        public SyncFormatSetupPanelDownlink(IDataDictionary data)
            : base(data)
        {
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            // The enum value is cast to int as an index, so a carrier value of 2 selects
            // LteAdvParamSet[2].
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);


            // Duplex mode comes from the global dictionary, not the carrier's, and only tells the
            // licence check whether TDD applies.
            LteDuplexMode ltedm = (LteDuplexMode)_dataDictionary.SafeGet<IEnumParameter>("DemodLTEDuplexMode").Value;
            bool tddMode = (LteDuplexMode.Tdd == ltedm);

            // The result sets the sync start slot key's visibility, and it is applied only once,
            // in this constructor.
            bool fEnhancedLte = LteAdvEvmParamsChecker.IsLteEhancedBLicensed(tddMode);

            #region -- DownLink Sync Type --

            _SyncType = SoftKeyInfoFactory.CreateInstance(_SyncType);
            _SyncType.ButtonStyle = OneOfNBranchStyle.EnumParam;
            _SyncType.LabelText1 = LteResources.SyncType;
            // DLSyncType drives AdjustButtonsEnabled and is watched through ConnectEvents, so this
            // key's Param must be rebound before the handler is resubscribed on a carrier change.
            _SyncType.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DLSyncType");
            _SyncType.MenuTitle = LteResources.SyncType;
            _SyncType.Add(LteCevmDlSyncType.Normal, 929128);
            _SyncType.Add(LteCevmDlSyncType.Secondary, 929129);
            _SyncType.HelpContext = 929127;

            this.Add(_SyncType);

            #endregion

            #region -- Pilot PRS --
            _PilotPrs = SoftKeyInfoFactory.CreateInstance(_PilotPrs);
            _PilotPrs.ButtonStyle = OneOfNBranchStyle.EnumParam;
            _PilotPrs.LabelText1 = LteResources.RsPrs;
            _PilotPrs.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPilotPRS");
            _PilotPrs.MenuTitle = LteResources.RsPrs;
            _PilotPrs.Add(LtePilotPRSType.Normal, 930750);
            _PilotPrs.Add(LtePilotPRSType.Normal_2Ant, 930750);
            _PilotPrs.HelpContext = 930750;

            this.Add(_PilotPrs);
            #endregion

            #region -- CellID --

            _CellID = SoftKeyInfoFactory.CreateInstance(_CellID);
            _CellID.ButtonStyle = ActiveFunctionStyle.BinaryOptionSetting;
            _CellID.LabelText1 = LteResources.CellId;
            _CellID.BinaryLeftText = LteResources.Auto;
            _CellID.BinaryRightText = LteResources.Man;
            _CellID.SelectedDataParameter = _dataDictionaryCC.SafeGet<INumericParameter>("DemodLTECellId");
            _CellID.UserEnabled = true;
            // The cell ID key starts disabled; AdjustButtonsEnabled at the end of the constructor
            // enables it only for Manual cell ID mode.
            _CellID.Enabled = false;
            _CellID.HelpContext = 929091;

            this.Add(_CellID);

            _cellIdModeKey = SoftKeyInfoFactory.CreateInstance(_cellIdModeKey);
            _cellIdModeKey.ButtonStyle = OneOfNBranchStyle.EnumParam;
            _cellIdModeKey.LabelText1 = SoftpanelResources.CellIdMode;
            _cellIdModeKey.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTECellIdMode");
            _cellIdModeKey.MenuTitle = SoftpanelResources.CellIdMode;
            // Manual is added first; AdjustButtonsEnabled gates Keys[0] of this menu by the sync
            // type.
            _cellIdModeKey.Add(LteCellIdMode.Manual, -1);
            _cellIdModeKey.Add(LteCellIdMode.Auto, -1);
            _cellIdModeKey.Add(LteCellIdMode.Combined, -1);
            _cellIdModeKey.HelpContext = -1;

            this.Add(_cellIdModeKey);

            #endregion /* -- CellID -- */

            #region -- TxAntenna --

            _TxAntenna = SoftKeyInfoFactory.CreateInstance(_TxAntenna);
            _TxAntenna.ButtonStyle = BranchStyle.Setting;
            _TxAntenna.LabelText1 = LteResources.TxAntenna;
            // This key only opens TxAntennaPanel and holds no parameter, so
            // UpdatePanelContextParams has nothing to rebind for it.
            _TxAntenna.BranchContext = new SoftPanelActivationInfo(typeof(TxAntennaPanel));
            _TxAntenna.HelpContext = 930753;
            this.Add(_TxAntenna);
            #endregion

            #region -- Mimo decoding --

            _MimoDecoding = SoftKeyInfoFactory.CreateInstance(_MimoDecoding);
            _MimoDecoding.ButtonStyle = OneOfNBranchStyle.Setting;
            _MimoDecoding.LabelText1 = LteResources.Mimo;
            _MimoDecoding.LabelText2 = LteResources.Decoding;
            _MimoDecoding.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEMIMODecoding");
            _MimoDecoding.MenuTitle = LteResources.MimoDecoding;
            _MimoDecoding.Add(LteMimoDecoding.Disable, 0);
            _MimoDecoding.Add(LteMimoDecoding.Enable, 0);
            _MimoDecoding.HelpContext = 940756;

            this.Add(_MimoDecoding);
            #endregion

            #region -- cell specific ratio --
            _PdschCellSpecificRatio = SoftKeyInfoFactory.CreateInstance(_PdschCellSpecificRatio);
            _PdschCellSpecificRatio.ButtonStyle = OneOfNBranchStyle.Setting;
            _PdschCellSpecificRatio.LabelText1 = LteResources.PdschCell;
            _PdschCellSpecificRatio.LabelText2 = LteResources.SpecificRatio;
            _PdschCellSpecificRatio.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPDSCHCellSpecificRatio");
            _PdschCellSpecificRatio.MenuTitle = LteResources.CellSpecificRatio;
            _PdschCellSpecificRatio.Add(LtePdschCellSpecificRatio.RS1_45,
                940757);
            _PdschCellSpecificRatio.Add(LtePdschCellSpecificRatio.RS2_35,
                940757);
            _PdschCellSpecificRatio.Add(LtePdschCellSpecificRatio.RS3_25,
                940757);
            _PdschCellSpecificRatio.Add(LtePdschCellSpecificRatio.RS4_15,
                940757);
            _PdschCellSpecificRatio.Add(LtePdschCellSpecificRatio.RS5_05,
                940757);
            _PdschCellSpecificRatio.HelpContext = 940757;
            this.Add(_PdschCellSpecificRatio);
            #endregion

            #region -- Serving Cell Index --
            _ServingCellIndex = SoftKeyInfoFactory.CreateInstance(_ServingCellIndex);
            _ServingCellIndex.ButtonStyle = ActiveFunctionStyle.IntegerSetting;
            _ServingCellIndex.SetMultilineLabels(LteResources.ServingCellIndex);
            _ServingCellIndex.SelectedDataParameter = _dataDictionaryCC.SafeGet<INumericParameter>("DemodLTEServingCellIdx");

            _ServingCellIndex.HelpContext = 55035;
            this.Add(_ServingCellIndex);
            #endregion
            #region -- DownLink Sync Start Slot
            _SyncStartSlot = AddActiveFunctionKey(ActiveFunctionStyle.IntegerSetting, SoftpanelResources.SyncSlot);
            _SyncStartSlot.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEDlSyncSlot");
            _SyncStartSlot.UserEnabled = true;
            _SyncStartSlot.HelpContext = 55050;
            // The start slot key starts disabled until AdjustButtonsEnabled runs, and it is shown
            // only when the enhanced LTE licence check passed.
            _SyncStartSlot.Enabled = false;
            _SyncStartSlot.Visible = fEnhancedLte;
            #endregion

            // The title is prefixed with the carrier value's text; SelectedCC_ValueChanged
            // rebuilds this string for the current page.
            Title = _SelectedCC.Value.ToString() + " " + LteResources.SyncFormat;
            HelpContext = 929085;
            ActiveContext = OnActiveContext;
            // This call must come after every key exists, since it reads _SyncType and
            // _cellIdModeKey and sets _SyncStartSlot and _CellID. It gives the initial enablement
            // because the parameter handlers are attached only later, in ConnectEvents.
            AdjustButtonsEnabled();
        }

        #endregion

        protected override void ConnectEvents()
        {
            // Allow the base class objects to connect to events.
            base.ConnectEvents();

            _SelectedCC.AfterValueChanged += new EventHandler(this.SelectedCC_ValueChanged);
            // These handlers attach to the Param objects current at connect time;
            // SelectedCC_ValueChanged moves them on a carrier change, so DisconnectEvents removes
            // them from the current carrier's parameters.
            _SyncType.Param.AfterValueChanged += new EventHandler(this.SyncTypeParam_ValueChanged);
            _cellIdModeKey.Param.AfterValueChanged += new EventHandler(this.CellIdModeParam_ValueChanged);
        }

        protected override void DisconnectEvents()
        {
            // Allow the base class objects to disconnect the events.
            base.DisconnectEvents();

            _SelectedCC.AfterValueChanged -= new EventHandler(this.SelectedCC_ValueChanged);
            _SyncType.Param.AfterValueChanged -= new EventHandler(this.SyncTypeParam_ValueChanged);
            _cellIdModeKey.Param.AfterValueChanged -= new EventHandler(this.CellIdModeParam_ValueChanged);
        }

        #region Event handlers

        private void OnActiveContext(object sender, EventArgs e)
        {
            LteLinkType uloDl = (LteLinkType)_dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType").Value;
            // Under an uplink link type this downlink panel steps back with Previous instead of
            // staying shown.
            if (uloDl == LteLinkType.Uplink)
            {
                this.Previous();

            }

        }

        private void AdjustButtonsEnabled()
        {
            // A Normal sync type disables the start slot key, and any other value enables it.
            _SyncStartSlot.Enabled = (LteSyncType)_SyncType.Param.Value == LteSyncType.Normal ? false : true;

            // The first selection of the cell ID mode menu is enabled only under a Normal sync
            // type; the menu's other selections are not touched here.
            IOneOfNSelectionSoftKeyInfo oneOfNSelection = (IOneOfNSelectionSoftKeyInfo)_cellIdModeKey.OneOfNMenuInfo.Keys[0];
            oneOfNSelection.UserEnabled = true;
            oneOfNSelection.Enabled = (LteSyncType)_SyncType.Param.Value == LteSyncType.Normal ? true : false;
            // The cell ID key is enabled only in the Manual cell ID mode, where the ID is entered.
            _CellID.Enabled = (LteCellIdMode)_cellIdModeKey.Param.Value == LteCellIdMode.Manual ? true : false;
        }

        private void CellIdModeParam_ValueChanged(object sender, EventArgs e)
        {
            // Enablement depends on sync type and cell ID mode together, so both parameter
            // handlers recompute all of it.
            AdjustButtonsEnabled();
        }

        private void SyncTypeParam_ValueChanged(object sender, EventArgs e)
        {
            AdjustButtonsEnabled();
        }

        private void SelectedCC_ValueChanged(object sender, EventArgs e)
        {
            int selectedCC = (int)((IEnumParameter)sender).Value;
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[selectedCC]);
            // The handlers are removed from the old carrier's parameters before rebinding and
            // added to the new ones after. Edits on the old carrier then no longer recompute
            // enablement, and edits on the new carrier do.
            _SyncType.Param.AfterValueChanged -= new EventHandler(this.SyncTypeParam_ValueChanged);
            _cellIdModeKey.Param.AfterValueChanged -= new EventHandler(this.CellIdModeParam_ValueChanged);
            UpdatePanelContextParams();
            _SyncType.Param.AfterValueChanged += new EventHandler(this.SyncTypeParam_ValueChanged);
            _cellIdModeKey.Param.AfterValueChanged += new EventHandler(this.CellIdModeParam_ValueChanged);
            // Enablement is recomputed because the new carrier may hold a different sync type and
            // cell ID mode.
            AdjustButtonsEnabled();
            // Only the current page's PageInfo title is updated; the constructor's Title is not
            // reassigned.
            SoftPanelInfo.PageInfo pageinfo = this.PageInfoList(this.CurrentPage);
            pageinfo.Title = _SelectedCC.Value.ToString() + " "  + LteResources.SyncFormat;
            // ApplyProperties runs last, so the display shows the rebound parameters, the new
            // enablement and the new title together.
            ApplyProperties();
        }

        #endregion

        #region Utility functions

        /// <summary>
        /// Rebinds the carrier-specific keys to the same-named parameters in the current
        /// _dataDictionaryCC. Rebinding sync type and cell ID mode changes which objects the event
        /// handlers must be attached to.
        /// </summary>
        private void UpdatePanelContextParams()
        {
            _SyncType.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DLSyncType");

            _PilotPrs.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPilotPRS");

            _cellIdModeKey.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTECellIdMode");

            _CellID.SelectedDataParameter = _dataDictionaryCC.SafeGet<INumericParameter>("DemodLTECellId");

            _MimoDecoding.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEMIMODecoding");

            _PdschCellSpecificRatio.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPDSCHCellSpecificRatio"); ;

            _SyncStartSlot.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEDlSyncSlot");

        }
        #endregion

        #endregion
    }
}
