/*
 * Builds the View/Display panel for MSR channel power with two one-of-N keys, Power Results and
 * Carrier Info. The keys are grouped in a OneOfNInfoList bound to the MsrView parameter, and each
 * key carries its MsrView value as ButtonData. Carrier Info also branches to the carrier info soft
 * panel.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Preset;
using Agilent.SA.Application.Trigger;
using Agilent.SA.Measurements.ChannelPower;
using Agilent.SA.Utils.Preset;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class MsrViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _PowerResultsButton;
        private IOneOfNSelectionBranchSoftKeyInfo _CarrierInfoButton;

        public MsrViewDisplayPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // Uses both button fields, so InitializePanel must already have created them by this
            // point; otherwise the list holds nulls.
            OneOfNInfoList softKeys = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _PowerResultsButton, _CarrierInfoButton });
            softKeys.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("MsrView");
            OneOfNInfoListCollection.Add(softKeys);
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();

            _PowerResultsButton = SoftKeyInfoFactory.CreateInstance(_PowerResultsButton);
            _PowerResultsButton.Position = 1;//display PowerResultsButton at position 1
            _PowerResultsButton.ButtonData = MsrView.PowerResults;
            _PowerResultsButton.ButtonStyle = ImmediateActionStyle.DefaultStyle;
            _PowerResultsButton.LabelText1 = "Power Results";
            _PowerResultsButton.HelpContext = 6083;
            
            IEnumParameter msrCenterFreq = _dataDictionary.SafeGet<IEnumParameter>("MsrCarrierFreqType");

            _CarrierInfoButton = SoftKeyInfoFactory.CreateInstance(_CarrierInfoButton);
            _CarrierInfoButton.LabelText1 = "Carrier Info";
            // The current MsrCarrierFreqType value is captured once into the label, and nothing in
            // this class refreshes it when that parameter changes.
            _CarrierInfoButton.SupplementalText = "[Freq: " + msrCenterFreq.Value + "]";
            _CarrierInfoButton.Position = 2;
            _CarrierInfoButton.ButtonData = MsrView.CarrierInfo;
            _CarrierInfoButton.ButtonStyle = BranchStyle.AutoExpandBranch;
            // The AutoExpandBranch style together with this branch context opens the carrier info
            // soft panel and passes it two help context numbers.
            _CarrierInfoButton.BranchContext = new SoftPanelActivationInfo(typeof(MsrCarrierInfoSoftPanelInfo), new object[]{6084, 6082});
            _CarrierInfoButton.HelpContext = 6084;
            
            Add(_PowerResultsButton);
            Add(_CarrierInfoButton);
        }
    }
}
