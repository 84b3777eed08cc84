/*
 * Builds the multi-carrier ACPR view panel with two one-of-N branch keys, one opening the
 * power-results panel and one opening the carrier-info panel. Both keys are bound together to the
 * CommonAcprViewSelection parameter. The base panel's bar-graph key is removed and added back
 * after two blank keys, which moves it below the new keys. A value-changed handler on
 * CarrierFreqType keeps the carrier-info key's supplemental text showing absolute or offset
 * frequency.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.PowerRefTypeStateFactory;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr
{
    public class McAcprViewSoftPanelInfo : AcprViewDisplayPanelInfo
    {
        private IOneOfNSelectionBranchSoftKeyInfo _resultTraceViewKey;
        private IOneOfNSelectionBranchSoftKeyInfo _carrierInfoViewKey;

        #region Constructors
        public McAcprViewSoftPanelInfo(IDataDictionary dic) : this(dic, null) { }
        public McAcprViewSoftPanelInfo(IDataDictionary dic, object[] args) : base(dic, args) { }
        #endregion
        

        protected override void InitializePanel()
        {
            base.InitializePanel();

            // Removed here and added back at the end, so it sits after the new keys and the blank
            // keys.
            this.Remove(_barGraph);

            //data members
            _resultTraceViewKey = SoftKeyInfoFactory.CreateInstance(_resultTraceViewKey);
            _carrierInfoViewKey = SoftKeyInfoFactory.CreateInstance(_carrierInfoViewKey);

            IEnumParameter pwrResultSelection = _dataDictionary.SafeGet<IEnumParameter>("PowerResultSelection");

            ////////////////
            // Results trace view branch
            ////////////////
            _resultTraceViewKey.SetMultilineLabels(LteAdvResources.PowerResults);
            // Shows the current power-result selection's GUI name in brackets, computed once from
            // the value present at initialization.
            _resultTraceViewKey.SupplementalText = "[" + Utils.EnumUtils.GetGuiName((McPowerResultsSelection)pwrResultSelection.Value) + "]";
            _resultTraceViewKey.ButtonStyle = BranchStyle.OneOfNSelection;
            _resultTraceViewKey.Name = _resultTraceViewKey.ToString();
            _resultTraceViewKey.ButtonData = CommonAcprViewSelection.ChannelPower;
            // Pressing this key opens the power-results panel, which edits PowerResultSelection.
            _resultTraceViewKey.BranchContext = new SoftPanelActivationInfo(typeof(McAcprPowerResultsSoftPanelInfo));
            _resultTraceViewKey.HelpContext = 7071;

            Add(_resultTraceViewKey);

            ////////////////
            // Carrier Info view branch
            ////////////////
            IEnumParameter carrFreqType = _dataDictionary.SafeGet<IEnumParameter>("CarrierFreqType");

            _carrierInfoViewKey.SetMultilineLabels(LteAdvResources.CarrierInfo);
            _carrierInfoViewKey.ButtonStyle = BranchStyle.OneOfNSelection;
            _carrierInfoViewKey.Name = _carrierInfoViewKey.ToString();
            _carrierInfoViewKey.ButtonData = CommonAcprViewSelection.Carrier;
            // The carrier-info panel receives two help context numbers as its arguments.
            _carrierInfoViewKey.BranchContext = new SoftPanelActivationInfo(typeof(McCarrierInfoSoftPanelInfo), new object[] { 7079, 7094 });
            _carrierInfoViewKey.HelpContext = 7079;

            Add(_carrierInfoViewKey);

        ////////////////
        // OneOfN set up
        ////////////////
        OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _resultTraceViewKey, _carrierInfoViewKey });

        // When a key is chosen, the bound view-selection parameter matches that key's button data.
        list.BindParameter = (IParameter)_dataDictionary.SafeGet<IEnumParameter>("CommonAcprViewSelection");
        OneOfNInfoListCollection.Add(list); 
            
        // Two blank keys pad the layout before the bar graph is appended.
        AddBlankKey();
        AddBlankKey();

        Add(_barGraph);

        //event handler
        AddEventInfo(carrFreqType, OnCarrierFreqTypeChanged, SoftPanelInfo.AfterValueChanged, true);
    }

    /// <summary>
    /// Rebuilds the carrier-info supplemental text from CarrierFreqType: absolute frequency shows
    /// the absolute label, while offset or any other value shows the offset label.
    /// </summary>
    private void OnCarrierFreqTypeChanged(object sender, EventArgs ea)
    {
        IEnumParameter carrierFreqType = _dataDictionary.SafeGet<IEnumParameter>("CarrierFreqType");
        string supplementalText = string.Empty;
        
        switch ((McCarrierFreqType)carrierFreqType.Value)
        {
            case McCarrierFreqType.AbsoluteFrequency:
                supplementalText = "[" + SoftpanelResources.Freq + ":" + SoftpanelResources.Absolute + "]";
                break;
            case McCarrierFreqType.OffsetFrequency:
            default:
                supplementalText = "[" + SoftpanelResources.Freq + ":" + SoftpanelResources.Offset + "]";
                break;

        }

        _carrierInfoViewKey.SupplementalText = supplementalText;
    }
}
}
