/*
 * Builds the Limits panel for the Basic PSD offsets. It has a key that opens the offset selection
 * list, start and stop keys for the absolute and relative limits, and a key that opens the
 * fail-mask list. The constructor first resolves every parameter by name in InitDataObjects. Then
 * InitializePanel creates the keys and binds each one to those fields, so the two calls must run
 * in this order, or every key would be bound to null. The Limits key of
 * FlexCapBasicPSDOffsetLimitsPanelInfo opens this panel.
 */
using System;
using System.Collections.Generic;


using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    public class BasicPSDOffsetLimitsKeyPanelInfo : SoftPanelInfo
    {
        #region Constructor
        public BasicPSDOffsetLimitsKeyPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic)
            : base(dic)
        {
            InitDataObjects();
            InitializePanel();
        }
        #endregion


        #region Local Variables

        /// <summary>
        /// Two branch keys open other panels. The four active-function keys edit the limit values
        /// directly.
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo _offset;
        protected IActiveFunctionSoftKeyInfo _absLimitStart;
        protected IActiveFunctionSoftKeyInfo _absLimitStop;
        protected IActiveFunctionSoftKeyInfo _relLimitStart;
        protected IActiveFunctionSoftKeyInfo _relLimitStop;
        protected IOneOfNBranchSoftKeyInfo _fail;

        /// <summary>
        /// The selection parameter is resolved under the same name BasicPSDOffsetPanelInfo looks up
        /// itself, so this key and that panel work on one parameter.
        /// </summary>
        protected Keysight.SA.Data.IEnumParameter selectedOffset;

        protected Keysight.SA.Data.IAmplitudeParameter offsetLimitAbsStart;
        protected Keysight.SA.Data.IAmplitudeParameter offsetLimitAbsStop;
        /// <summary>
        /// The Auto booleans pair only with the stop values. Neither start value has an Auto flag.
        /// </summary>
        protected Keysight.SA.Data.IBooleanParameter offsetLimitAbsStopAuto;
        protected Keysight.SA.Data.IRelativeAmplitudeParameter offsetLimitRelStart;
        protected Keysight.SA.Data.IRelativeAmplitudeParameter offsetLimitRelStop;
        protected Keysight.SA.Data.IBooleanParameter offsetLimitRelStopAuto;
        protected Keysight.SA.Data.IEnumParameter offsetLimitFailMask;

        #endregion

        #region Data Objects
        private void InitDataObjects()
        {
            selectedOffset = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Basic PSD Offset Selection");            
            offsetLimitAbsStart = _dataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("Basic PSD Offset Limit Abs Start");
            offsetLimitAbsStop = _dataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("Basic PSD Offset Limit Abs Stop");
            offsetLimitAbsStopAuto = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Basic PSD Offset Limit Abs Stop Auto");
            offsetLimitRelStart = _dataDictionary.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>("Basic PSD Offset Limit Rel Start");
            offsetLimitRelStop = _dataDictionary.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>("Basic PSD Offset Limit Rel Stop");
            offsetLimitRelStopAuto = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Basic PSD Offset Limit Rel Stop Auto");
            offsetLimitFailMask = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Basic PSD Offset Limit Fail Mask");
        }
        #endregion

        #region Panel Intialization
        
        private void InitializePanel()
        {
            Title = SoftpanelResources.LimitsTitle;
            Name = "Limits";
            this.HelpContext = 37087;

            // Opens BasicPSDOffsetPanelInfo with the dictionary, a help context and the selection
            // parameter's name, which match that panel's three-argument constructor. Binding
            // selectedOffset lets this key show the chosen offset.
            _offset = SoftKeyInfoFactory.CreateInstance(_offset);
            _offset.BranchContext = new SoftPanelActivationInfo(typeof(BasicPSDOffsetPanelInfo), _dataDictionary, 10000, "Basic PSD Offset Selection");
            _offset.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.List;
            _offset.SetMultilineLabels(SoftpanelResources.SelectOffset);
            _offset.HelpContext = 37083;
            _offset.Enabled = true;
            _offset.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _offset.Name = "_offset";
            _offset.SelectedDataParameter = selectedOffset;
            Add(_offset);

            _absLimitStart = SoftKeyInfoFactory.CreateInstance(_absLimitStart);
            _absLimitStart.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Single;
            _absLimitStart.SetMultilineLabels(SoftpanelResources.AbsStart);
            _absLimitStart.HelpContext = 37088;
            _absLimitStart.Enabled = true;
            _absLimitStart.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _absLimitStart.Name = "_absLimitStart";
            _absLimitStart.SelectedDataParameter = offsetLimitAbsStart;
            Add(_absLimitStart);

            //Auto on off added to stop
            _absLimitStop = SoftKeyInfoFactory.CreateInstance(_absLimitStop);
            // SingleWithBinary lets one key carry both a value and a boolean. The Auto flag goes
            // to SelectedBooleanParameter and the level goes to SelectedDataParameter.
            _absLimitStop.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.SingleWithBinary;
            _absLimitStop.SetMultilineLabels(SoftpanelResources.AbsStop);
            _absLimitStop.HelpContext = 37089;
            _absLimitStop.Enabled = true;
            _absLimitStop.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _absLimitStop.Name = "_absLimitStop";
            _absLimitStop.SelectedBooleanParameter = offsetLimitAbsStopAuto;
            _absLimitStop.SelectedDataParameter = offsetLimitAbsStop;
            Add(_absLimitStop);

            // The relative keys mirror the absolute ones but bind relative-amplitude parameters
            // instead of absolute amplitude ones.
            _relLimitStart = SoftKeyInfoFactory.CreateInstance(_relLimitStart);
            _relLimitStart.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Single;
            _relLimitStart.SetMultilineLabels(SoftpanelResources.RelStart);
            _relLimitStart.HelpContext = 37090;
            _relLimitStart.Enabled = true;
            _relLimitStart.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _relLimitStart.Name = "_relLimitStart";
            _relLimitStart.SelectedDataParameter = offsetLimitRelStart;
            Add(_relLimitStart);

            _relLimitStop = SoftKeyInfoFactory.CreateInstance(_relLimitStop);
            _relLimitStop.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.SingleWithBinary;
            _relLimitStop.SetMultilineLabels(SoftpanelResources.RelStop);
            _relLimitStop.HelpContext = 37091;
            _relLimitStop.Enabled = true;
            _relLimitStop.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _relLimitStop.Name = "_relLimitStop";
            _relLimitStop.SelectedBooleanParameter = offsetLimitRelStopAuto;
            _relLimitStop.SelectedDataParameter = offsetLimitRelStop;
            Add(_relLimitStop);

            _fail = SoftKeyInfoFactory.CreateInstance(_fail);

            // Unlike the offset key, this activation passes only the panel type, with no
            // dictionary, help context or parameter name.
            _fail.BranchContext = new SoftPanelActivationInfo(typeof(BasicPSDOffsetFailPanelInfo));
            _fail.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.List;
            _fail.SetMultilineLabels(SoftpanelResources.FailMask);
            _fail.HelpContext = 37092;
            _fail.Enabled = true;
            _fail.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _fail.Name = "_fail";           
            // Binding the fail-mask parameter lets this branch key show the mask chosen in
            // BasicPSDOffsetFailPanelInfo.
            _fail.SelectedDataParameter = offsetLimitFailMask;
            Add(_fail);
        }
        #endregion
    }
}
