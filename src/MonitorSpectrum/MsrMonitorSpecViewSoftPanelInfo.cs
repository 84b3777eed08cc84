/*
 * Builds the View/Display soft panel for the monitor spectrum measurement, on top of the base
 * panel's keys. Two one-of-N keys choose between the result trace and the carrier info view, and
 * both are bound as one group to the "MsrMonitorSpecViewSelection" enum parameter. The Carrier
 * Info key also branches to the carrier info soft panel. Two on/off rotary keys follow, bound to
 * the carrier attribute and sub-block attribute boolean parameters.
 */
using System;
using System.Windows.Forms;

using System.Security.Permissions;

using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.Msr;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    /// <summary>
    /// This class defines the View/Display soft panel.
    /// </summary>
    public class MsrMonitorSpecViewSoftPanelInfo : ViewDisplayPanelInfo
    {

        #region Private members
        private IOneOfNSelectionSoftKeyInfo _resultTraceViewKey;
        private IOneOfNSelectionBranchSoftKeyInfo _carrierInfoViewKey;
        private IRotarySoftKeyInfo _carrierAttributeKey;
        private IRotarySoftKeyInfo _subBlockAttributeKey;
        #endregion
        #region Constructors

        /// <summary>
        /// Passes null args to the other constructor.
        /// </summary>
        public MsrMonitorSpecViewSoftPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        public MsrMonitorSpecViewSoftPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
        }
        #endregion constructors

        #region Protected methods
        protected override void InitializePanel()
        {
            // The base panel is initialized first, so the keys below are added after its keys.
            base.InitializePanel();

            _resultTraceViewKey = SoftKeyInfoFactory.CreateInstance(_resultTraceViewKey);
            _carrierInfoViewKey = SoftKeyInfoFactory.CreateInstance(_carrierInfoViewKey);
            _carrierAttributeKey = SoftKeyInfoFactory.CreateInstance(_carrierAttributeKey);
            _subBlockAttributeKey = SoftKeyInfoFactory.CreateInstance(_subBlockAttributeKey);

            _resultTraceViewKey.LabelText1 = "Result Trace";
            _resultTraceViewKey.Name = _resultTraceViewKey.ToString();
            _resultTraceViewKey.ButtonData = ViewSelection.MonitorSpecResult;
            Add(_resultTraceViewKey);

            IEnumParameter carrierFreqTypeParam = _dataDictionary.SafeGet<IEnumParameter>("MsrCarrierFreqType");
            _carrierInfoViewKey.LabelText1 = "Carrier Info";
            // The supplemental label is built once from the frequency type's value at the moment
            // the panel is initialized, for example "[Freq: " plus that value plus "]".
            _carrierInfoViewKey.SupplementalText = "[Freq: " + carrierFreqTypeParam.Value + "]";

            _carrierInfoViewKey.ButtonStyle = BranchStyle.TwoLineWithAccessoryLabel;
            _carrierInfoViewKey.Name = _carrierInfoViewKey.ToString();
            _carrierInfoViewKey.ButtonData = ViewSelection.CarrierInfoResult;
            // Selecting this branch opens MsrCarrierInfoSoftPanelInfo, passing it the two numbers
            // in the array. The first number equals this key's help context.
            _carrierInfoViewKey.BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.MsrCarrierInfoSoftPanelInfo), new object[2] { 18032,
                                                                                                                                                    18033});
            Add(_carrierInfoViewKey);

            _carrierAttributeKey.ButtonStyle = RotaryStyle.OnOff;
            // The element order "On", "Off" is paired with the bound boolean parameter through
            // SelectedBooleanParameter.
            _carrierAttributeKey.AddElement("On", "Off");
            _carrierAttributeKey.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MsrMonitorSpecCarrierAttribute");
            _carrierAttributeKey.LabelText1 = "Carrier Attribute";
            Add(_carrierAttributeKey);

            // This key uses the InvisibleOnOff style, unlike the carrier attribute key, which uses
            // plain OnOff.
            _subBlockAttributeKey.ButtonStyle = RotaryStyle.InvisibleOnOff;
            _subBlockAttributeKey.AddElement("On", "Off");
            _subBlockAttributeKey.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MsrMonitorSpecSubBlockAttribute");
            _subBlockAttributeKey.SetMultilineLabels("Sub-block\nAttribute");
            Add(_subBlockAttributeKey);

            // Only these two keys form the one-of-N group. Binding the group to the parameter ties
            // the chosen key to each key's ButtonData view selection.
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[2] { _resultTraceViewKey, _carrierInfoViewKey });
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("MsrMonitorSpecViewSelection");
            OneOfNInfoListCollection.Add(list);

            _resultTraceViewKey.HelpContext = 18027;
            _carrierInfoViewKey.HelpContext = 18032;
            _carrierAttributeKey.HelpContext = 18035;
            _subBlockAttributeKey.HelpContext = 18072;
            HelpContext = 18010;
        }
        #endregion
    }
}
