/*
 * Extends the SEM View/Display panel with a Carrier Info view key that branches to
 * McCarrierInfoSoftPanelInfo with two help context numbers. The key is built after the base panel.
 * It is added both to the panel and to the inherited view selection list, so it is handled with
 * the other view keys.
 */
namespace Agilent.SA.Measurements.Sem
{
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Instrument.Shared;
    using Agilent.SA.MAC.Sem.Constants;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements;
    using Keysight.SA.Data;
    /// <devdoc>
    /// McSemViewDisplayPanelInfo adds the Carrier Info view key to the SEM View/Display panel
    /// </devdoc>
    internal class McSemViewDisplayPanelInfo : SemViewDisplayPanelInfo
    {
        private IOneOfNSelectionBranchSoftKeyInfo _carrierInfoViewKey;
        
        
        public McSemViewDisplayPanelInfo(IDataDictionary dic, MeasurementViewContainer theView)
            : base(dic, theView)
        {
            
        }
                
        protected override void InitializePanel()
        {
            base.InitializePanel();
            _carrierInfoViewKey = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionBranchSoftKeyInfo>(_carrierInfoViewKey);
            IEnumParameter _carrierFreqType = _dataDictionary.SafeGet<IEnumParameter>("CarrierFreqType");
            _carrierInfoViewKey.LabelText1 = "Carrier Info";
            // The supplemental text is built once from the current CarrierFreqType value, as
            // "[Freq: " plus the value's string form and "]"; this method does not refresh it
            // later.
            _carrierInfoViewKey.SupplementalText = "[Freq: " + ((IDataObject)_carrierFreqType).Value + "]";
            _carrierInfoViewKey.ButtonStyle = BranchStyle.CarrierInformation;
            _carrierInfoViewKey.Name = _carrierInfoViewKey.ToString();
            // ButtonData marks this key as the CarrierInfo entry among the view selection keys.
            _carrierInfoViewKey.ButtonData = ViewSelectionEnum.CarrierInfo;
            _carrierInfoViewKey.BranchContext = new SoftPanelActivationInfo(typeof(McCarrierInfoSoftPanelInfo),
                                                   new object[] { 9070, 9082 });
            _carrierInfoViewKey.HelpContext = 9070; //HELP_ML_MC_SEM_VIEW_CARRIER_INFO
            this.Add(_carrierInfoViewKey);
            _viewSelectionKeyList.Add(_carrierInfoViewKey);
        }
       
    }
}
