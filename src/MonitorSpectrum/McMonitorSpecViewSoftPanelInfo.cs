/*
 * Builds the View/Display soft panel for the multi-carrier monitor spectrum. Two mutually
 * exclusive view keys are bound to McMonitorSpecViewSelection, and two on/off keys to the carrier
 * and sub-block annotation parameters that the view container watches. The carrier info key also
 * branches to McCarrierInfoSoftPanelInfo. It carries a supplemental label, kept current by a
 * CarrierFreqType change handler, showing whether carrier frequencies are offsets or absolute
 * values.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.McSoftPanelInfos.Resources;
using Agilent.SA.Measurements.Resources.Properties;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.UI.Data;
using Agilent.SA.Utils;
using System;
using keysight_ccl_debug_message_register;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    public class McMonitorSpecViewSoftPanelInfo : ViewDisplayPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _resultTraceViewKey;
        private IOneOfNSelectionBranchSoftKeyInfo _carrierInfoViewKey;
        private IRotarySoftKeyInfo _carrierAttributeKey;
        private IRotarySoftKeyInfo _subBlockAttributeKey;

        public McMonitorSpecViewSoftPanelInfo(IDataDictionary dic)
            : this (dic, null)
        {
        }

        public McMonitorSpecViewSoftPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();

            // Keys are created after base initialization and then configured and added one by one.
            _resultTraceViewKey = SoftKeyInfoFactory.CreateInstance(_resultTraceViewKey);
            _carrierInfoViewKey = SoftKeyInfoFactory.CreateInstance(_carrierInfoViewKey);
            _carrierAttributeKey = SoftKeyInfoFactory.CreateInstance(_carrierAttributeKey);
            _subBlockAttributeKey = SoftKeyInfoFactory.CreateInstance(_subBlockAttributeKey);
            
            _resultTraceViewKey.SetMultilineLabels(LteAdvResources.ResultTrace);
            _resultTraceViewKey.Name = _resultTraceViewKey.ToString();
            _resultTraceViewKey.ButtonData = McViewSelection.ResultTrace;
            Add(_resultTraceViewKey);

            IEnumParameter offsetOrAbsoluteParam = _dataDictionary.SafeGet<IEnumParameter>("CarrierFreqType");
            _carrierInfoViewKey.SetMultilineLabels(LteAdvResources.CarrierInfo);
            _carrierInfoViewKey.ButtonStyle = BranchStyle.SmallLower;
            _carrierInfoViewKey.Name = _carrierInfoViewKey.ToString();
            // ButtonData holds the McViewSelection value this key stands for in the one-of-N group
            // below.
            _carrierInfoViewKey.ButtonData = McViewSelection.CarrierInfo;
            _carrierInfoViewKey.BranchContext = new SoftPanelActivationInfo(typeof(McCarrierInfoSoftPanelInfo), 
                18032, 
                18033);
            Add(_carrierInfoViewKey);

            _carrierAttributeKey.ButtonStyle = RotaryStyle.OnOffButton;
            _carrierAttributeKey.AddElement(ResourceCatalog.SoftpanelResources.On, ResourceCatalog.SoftpanelResources.Off);
            // Bound to the same boolean the view container listens to, so toggling it shows or
            // hides the carrier annotations on the spectrum graph.
            _carrierAttributeKey.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("McMonitorSpecCarrierAttribute");
            _carrierAttributeKey.SetMultilineLabels(LteAdvResources.CarrierAttr);
            Add(_carrierAttributeKey);

            _subBlockAttributeKey.ButtonStyle = RotaryStyle.OnOffToggle;
            _subBlockAttributeKey.AddElement(ResourceCatalog.SoftpanelResources.On, ResourceCatalog.SoftpanelResources.Off);
            // Bound to the parameter that controls sub-block annotation visibility in the view
            // container.
            _subBlockAttributeKey.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("McMonitorSpecSubBlockAttribute");
            _subBlockAttributeKey.SetMultilineLabels(LteAdvResources.SubblockAttr);
            Add(_subBlockAttributeKey);

            // Groups the two view keys so only one is selected, tied to
            // McMonitorSpecViewSelection; changing that parameter makes the container switch
            // layouts.
            OneOfNInfoList oneOfNList = new OneOfNInfoList(_resultTraceViewKey, _carrierInfoViewKey);
            oneOfNList.BindParameter = (IParameter)_dataDictionary.SafeGet<IEnumParameter>("McMonitorSpecViewSelection");
            OneOfNInfoListCollection.Add(oneOfNList);
            // The handler refreshes the carrier info key's label after each CarrierFreqType
            // change.
            AddEventInfo(offsetOrAbsoluteParam, OnCarrierFreqTypeChanged, "AfterValueChanged", true);

            _resultTraceViewKey.HelpContext = 18027;
            _carrierInfoViewKey.HelpContext = 18032;
            _carrierAttributeKey.HelpContext = 18035;
            _subBlockAttributeKey.HelpContext = 18072;

            this.HelpContext = 18010;
        }

        private void OnCarrierFreqTypeChanged(object sender, EventArgs ea)
        {
            IEnumParameter offsetOrAbsoluteParam = _dataDictionary.SafeGet<IEnumParameter>("CarrierFreqType");
            string annotation = string.Empty;
            // Any value other than Absolute, including unknown ones, falls to the default and
            // shows the offset form, built as "[" + Freq + ":" + Offset + "]" from resource
            // strings.
            switch ((McCarrierFreqType)offsetOrAbsoluteParam.Value)
            { 
                case McCarrierFreqType.Offset:
                default:
                    annotation = "[" +  ResourceCatalog.SoftpanelResources.Freq + ":" + ResourceCatalog.SoftpanelResources.Offset + "]";
                    break;
                case McCarrierFreqType.Absolute:
                    annotation = "[" + ResourceCatalog.SoftpanelResources.Freq + ":" + ResourceCatalog.SoftpanelResources.Absolute + "]";
                    break;
            }
            // Only the carrier info key shows this annotation.
            _carrierInfoViewKey.SupplementalText = annotation;
        }
    }
}
