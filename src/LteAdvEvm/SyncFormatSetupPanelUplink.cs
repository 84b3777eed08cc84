/*
 * Builds the uplink sync-format soft-key panel for the component carrier that is currently
 * selected. The constructor uses the selected-carrier enum to pick that carrier's data dictionary,
 * then binds a sync-type branch key and three On/Off keys to parameters in it. While events are
 * connected, a change of carrier swaps in the new carrier's dictionary, rebinds the same four keys
 * and retitles the current page. On activation the panel returns to the previous one when the
 * carrier's link type is DL.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph;
using Keysight.SA.Data;
using LTE = Agilent.SA.Measurements.Lte;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    class SyncFormatSetupPanelUplink : SoftPanelInfo
    {
        #region Fields
        IOneOfNBranchSoftKeyInfo _SyncType;
        IRotarySoftKeyInfo _HalfSubcarShift;
        IRotarySoftKeyInfo _PuschDftSwap;
        IRotarySoftKeyInfo _CarrierAllocated;
        /// <summary>
        /// Selected-carrier enum shared by the whole application data dictionary; its value chooses
        /// which per-carrier dictionary the keys read from.
        /// </summary>
        IEnumParameter _SelectedCC;
        /// <summary>
        /// Per-carrier dictionary that every key binding reads from; it is replaced whenever the
        /// selected carrier changes.
        /// </summary>
        IDataDictionary _dataDictionaryCC;
        #endregion
        #region Constructor

        public SyncFormatSetupPanelUplink(IDataDictionary data) : base(data)
        {
            // SelectedCC
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            // The carrier enum value, cast to int, indexes LteAdvParamSet to get the dictionary
            // name, so value 1 looks up LteAdvParamSet[1]; enum order and table order must match.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);
            _SyncType = SoftKeyInfoFactory.CreateInstance(_SyncType);
            _SyncType.ButtonStyle = OneOfNBranchStyle.Button;
            _SyncType.LabelText1 = LTE.LteResources.SyncType;
            _SyncType.SelectedDataParameter = _dataDictionaryCC["ULSyncType"] as IEnumParameter;
            // Pressing this key opens a SyncTypePanelUplink panel instead of cycling values in
            // place.
            _SyncType.BranchContext = new SoftPanelActivationInfo(typeof(SyncTypePanelUplink));
            _SyncType.HelpContext = 929137;

            this.Add(_SyncType);

            _HalfSubcarShift = SoftKeyInfoFactory.CreateInstance(_HalfSubcarShift);
            _HalfSubcarShift.ButtonStyle = RotaryStyle.Rotary;
            _HalfSubcarShift.LabelText1 = LTE.LteResources.HalfSubcarrier;
            _HalfSubcarShift.LabelText2 = LTE.LteResources.Shift;
            // The two labels are added in the order On, Off and are driven by the boolean
            // parameter bound on the next line.
            _HalfSubcarShift.AddElement(LTE.LteResources.On, LTE.LteResources.Off);
            _HalfSubcarShift.SelectedBooleanParameter = _dataDictionaryCC["DemodLTEULHalfSubcarShift"] as IBooleanParameter;
            _HalfSubcarShift.HelpContext = 929135;

            this.Add(_HalfSubcarShift);

            _PuschDftSwap = SoftKeyInfoFactory.CreateInstance(_PuschDftSwap);
            _PuschDftSwap.ButtonStyle = RotaryStyle.Rotary;
            _PuschDftSwap.LabelText1 = LTE.LteResources.PuschDft;
            _PuschDftSwap.LabelText2 = LTE.LteResources.Swap;
            _PuschDftSwap.AddElement(LTE.LteResources.On, LTE.LteResources.Off);
            _PuschDftSwap.SelectedBooleanParameter = _dataDictionaryCC["DemodLTEPuschDftSwap"] as IBooleanParameter;
            _PuschDftSwap.HelpContext = 929136;

            this.Add(_PuschDftSwap);

            _CarrierAllocated = SoftKeyInfoFactory.CreateInstance(_CarrierAllocated);
            _CarrierAllocated.ButtonStyle = RotaryStyle.Rotary;
            _CarrierAllocated.SetMultilineLabels(LTE.LteResources.CarrierAllocated);
            _CarrierAllocated.AddElement(LTE.LteResources.On, LTE.LteResources.Off);
            _CarrierAllocated.SelectedBooleanParameter = _dataDictionaryCC["DemodLTECarrierAllocated"] as IBooleanParameter;
            _CarrierAllocated.HelpContext = 55049;

            this.Add(_CarrierAllocated);


            // The title starts with the carrier's enum text, so it must be rebuilt when the
            // carrier changes.
            this.Title = _SelectedCC.Value.ToString() + " " + LTE.LteResources.SyncFormat;
            this.HelpContext = 929130;
            this.ActiveContext = new EventHandler(OnActiveContext);
        }

        void OnActiveContext(object sender, EventArgs e)
        {
            // If link is DL, we should bounce
            if ((LteLinkType)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTELinkType").Value == LteLinkType.DL)
            {
                // Leaves this panel as soon as it is activated, so DL settings never show the
                // uplink keys.
                this.Previous();
            }
        }
        protected override void ConnectEvents()
        {
            // The base subscriptions are made first, then the carrier listener is added.
            base.ConnectEvents();
            // Selection of CC changed
            _SelectedCC.AfterValueChanged += SelectedCC_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Must stay paired with ConnectEvents so a hidden panel stops rebinding on carrier
            // changes.
            _SelectedCC.AfterValueChanged -= SelectedCC_ValueChanged;
        }

        void SelectedCC_ValueChanged(object sender, EventArgs e)
        {
            // The sender is the selected-carrier parameter, because this handler is only attached
            // to _SelectedCC.
            IEnumParameter param = sender as IEnumParameter;
            int carrier = (int)param.Value;
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[carrier]);
            UpdatePanelContextParams();
            // Only the page that is showing gets the new title; the Title property set in the
            // constructor is left alone.
            PageInfo page = PageInfoList(CurrentPage);
            page.Title = _SelectedCC.Value.ToString() + " " + LTE.LteResources.SyncFormat;
            // Called last, after the bindings and the title have both been changed.
            ApplyProperties();
        }
        /// <summary>
        /// Repeats the constructor's four parameter bindings against the current _dataDictionaryCC;
        /// a key added to the constructor must also be rebound here.
        /// </summary>
        private void UpdatePanelContextParams()
        {
            _SyncType.SelectedDataParameter = _dataDictionaryCC["ULSyncType"] as IEnumParameter;
            _HalfSubcarShift.SelectedBooleanParameter = _dataDictionaryCC["DemodLTEULHalfSubcarShift"] as IBooleanParameter;
            _PuschDftSwap.SelectedBooleanParameter = _dataDictionaryCC["DemodLTEPuschDftSwap"] as IBooleanParameter;
            _CarrierAllocated.SelectedBooleanParameter = _dataDictionaryCC["DemodLTECarrierAllocated"] as IBooleanParameter;
        }

        #endregion
    }
}
