/*
 * Adds a "Carrier Info" branch key to the SEM view/display softkey panel once the inherited keys
 * exist. The key shows the current "MsrCarrierFreqType" value as supplemental text, opens an
 * MsrCarrierInfoSoftPanelInfo panel when pressed, and carries ViewSelectionEnum.Carrier as its
 * button data. It is registered both on the panel and in _viewSelectionKeyList, so it joins the
 * inherited view-selection keys.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Sem
{
    internal class MsrSemViewDisplayPanelInfo : SemViewDisplayPanelInfo
    {
        private IOneOfNSelectionBranchSoftKeyInfo _carrierInfoViewKey;

        public MsrSemViewDisplayPanelInfo(IDataDictionary dic, MeasurementViewContainer theView) :
            base(dic, theView)
        { }
        protected override void InitializePanel()
        {
            // Running the base setup first puts the carrier key after the inherited keys.
            base.InitializePanel();
            _carrierInfoViewKey = SoftKeyInfoFactory.CreateInstance(_carrierInfoViewKey);

            IEnumParameter frequencyType = this._dataDictionary.SafeGet<IEnumParameter>(
                "MsrCarrierFreqType");
            _carrierInfoViewKey.LabelText1 = "Carrier Info";
            // The text is built once from the enum's value at this moment, giving a label such as
            // "[Freq: " followed by that value and "]".
            _carrierInfoViewKey.SupplementalText = "[Freq: " + frequencyType.Value + "]";
            _carrierInfoViewKey.ButtonStyle = BranchStyle.Panel;
            _carrierInfoViewKey.Name = _carrierInfoViewKey.ToString();
            _carrierInfoViewKey.ButtonData = ViewSelectionEnum.Carrier;
            // The branch context names the panel type to open plus two help topics for it.
            _carrierInfoViewKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrCarrierInfoSoftPanelInfo),
                HelpTopicEnum.MEASURE_PAGE_CARRIER_RESULTS, HelpTopicEnum.MEASURE_PAGE_CARRIER_LIST);
            _carrierInfoViewKey.HelpContext = HelpTopicEnum.MEASURE_PAGE_CARRIER_RESULTS;
            this.Add(_carrierInfoViewKey);
            _viewSelectionKeyList.Add(_carrierInfoViewKey);
        }
    }
}
