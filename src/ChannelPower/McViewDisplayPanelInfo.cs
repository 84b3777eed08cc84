/*
 * Builds the View/Display panel for the multi-carrier measurement, with two one-of-N keys bound to
 * the McView parameter. One key selects power results. The other selects carrier info and also
 * branches to a carrier-info sub-panel. InitializePanel creates both keys and subscribes to
 * CarrierFreqType, so the carrier-info key's supplemental text shows whether carrier frequencies
 * are absolute or offset.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class McViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _PowerResultsButton;
        private IOneOfNSelectionBranchSoftKeyInfo _CarrierInfoButton;
        public McViewDisplayPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            // The list takes the two key fields as they stand here, so it depends on
            // InitializePanel having created them during the base constructor.
            OneOfNInfoList list = new OneOfNInfoList(
                this._PowerResultsButton,
                this._CarrierInfoButton);
            // Each key's ButtonData is an McView member, matching the enum parameter bound here.
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("McView");

            this.OneOfNInfoListCollection.Add(list);
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();

            _PowerResultsButton = SoftKeyInfoFactory.CreateInstance(_PowerResultsButton);
            _PowerResultsButton.Position = 1;
            this._PowerResultsButton.ButtonData = McView.PowerResults;
            this._PowerResultsButton.ButtonStyle = ImmediateActionStyle.OneOfN;
            this._PowerResultsButton.SetMultilineLabels(LteAdvResources.PowerResults);
            this._PowerResultsButton.HelpContext = 6083;

            var carrierFreqType = _dataDictionary.SafeGet<IEnumParameter>("CarrierFreqType");
            _CarrierInfoButton = SoftKeyInfoFactory.CreateInstance(_CarrierInfoButton);
            _CarrierInfoButton.SetMultilineLabels(LteAdvResources.CarrierInfo);
            _CarrierInfoButton.Position = 2;
            this._CarrierInfoButton.ButtonData = McView.CarrierInfo;
            this._CarrierInfoButton.ButtonStyle = BranchStyle.OneOfN;
            this._CarrierInfoButton.BranchContext = new SoftPanelActivationInfo(
                typeof(McCarrierInfoSoftPanelInfo),
                new object[] { 6084, 6082 });
            this._CarrierInfoButton.HelpContext = 6084;

            Add(_PowerResultsButton);
            Add(_CarrierInfoButton);

            // Subscribed only after _CarrierInfoButton exists, because the handler writes to that
            // key.
            this.AddEventInfo(carrierFreqType, this.OnCarrierFreqTypeChanged, "AfterValueChanged", true);
        }

        private void OnCarrierFreqTypeChanged(object sender, EventArgs ea)
        {
            var carrierFreqType = _dataDictionary.SafeGet<IEnumParameter>("CarrierFreqType");
            string type = string.Empty;
            switch ((McCarrierFreqType)carrierFreqType.Value)
            {
                case McCarrierFreqType.Absolute:
                    type = "[" + Application.ResourceCatalog.SoftpanelResources.Freq
                        + ":" + Application.ResourceCatalog.SoftpanelResources.Absolute + "]";
                    break;
                case McCarrierFreqType.Offset:
                // Offset and any unrecognized value both produce the offset label: the Freq and
                // Offset resource strings joined by a colon inside square brackets.
                default:
                    type = "[" + Application.ResourceCatalog.SoftpanelResources.Freq
                        + ":" + Application.ResourceCatalog.SoftpanelResources.Offset + "]";
                    break;
            }
            this._CarrierInfoButton.SupplementalText = type;
        }
    }
}
