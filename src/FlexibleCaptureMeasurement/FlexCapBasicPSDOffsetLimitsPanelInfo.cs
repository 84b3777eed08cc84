/*
 * Builds the offset setup panel for the Basic PSD measurement. It has a key to pick the offset,
 * keys for the offset's start and stop frequency, resolution bandwidth and measurement bandwidth,
 * and a branch into the offset Limits panel. InitDataObjects resolves the parameters by name, then
 * InitializePanel creates each key and binds it to them, so InitializePanel depends on
 * InitDataObjects having run first. The offset key opens the same selection list and binds the
 * same selection parameter as the Limits panel, so choosing an offset in either place changes one
 * shared value.
 */
using System;
using System.Collections.Generic;


using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    public class FlexCapBasicPSDOffsetLimitsPanelInfo : SoftPanelInfo
    {
        #region Constructors

        public FlexCapBasicPSDOffsetLimitsPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dict)
            : base(dict)
        {
            InitDataObjects();
            InitializePanel();
        }

        #endregion


        #region Local Variables

        /// <summary>
        /// Five keys edit or select values, while _limitsBranchKey only navigates.
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo _offset;
        protected IActiveFunctionSoftKeyInfo _offsetStartFreq;
        protected IActiveFunctionSoftKeyInfo _offsetStopFreq;
        protected IActiveFunctionSoftKeyInfo _offsetResBW;
        protected IActiveFunctionSoftKeyInfo _offsetMeasBW;
        protected IBranchSoftKeyInfo _limitsBranchKey;

        protected Keysight.SA.Data.IEnumParameter selectedOffset;

        /// <summary>
        /// Only the start frequency has its own boolean state parameter, paired with the start
        /// value on one key.
        /// </summary>
        protected Keysight.SA.Data.IBooleanParameter offsetStartFreqState;
        protected Keysight.SA.Data.IFrequencyParameter offsetStartFreq;
        protected Keysight.SA.Data.IFrequencyParameter offsetStopFreq;
        protected Keysight.SA.Data.IFrequencyParameter offsetResBW;
        protected Keysight.SA.Data.IIntParameter offsetMeasBW;
        #endregion

        #region Data Objects
        private void InitDataObjects()
        {
            selectedOffset = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Basic PSD Offset Selection");
            offsetStartFreqState = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Basic PSD Offset Start Frequency State");
            offsetStartFreq = _dataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Basic PSD Offset Start Frequency");
            offsetStopFreq = _dataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Basic PSD Offset Stop Frequency");
            offsetResBW = _dataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Basic PSD Offset Resolution BW");
            offsetMeasBW = _dataDictionary.SafeGet<Keysight.SA.Data.IntParameter>("Basic PSD Offset Meas BW");
        }

        #endregion


        #region Panel Initializations
        /// <summary>
        /// The method is protected, but it reads the parameter fields, so any caller must make sure
        /// InitDataObjects has filled them first.
        /// </summary>
        protected void InitializePanel()
        {
            Name = "BasicPSDOffsetLimitsPanel";
            Title = SoftpanelResources.OffsetLimitsTitle;
            this.HelpContext = 37082;

            // _offset > _limits > _absLimitStart
            _offset = SoftKeyInfoFactory.CreateInstance(_offset);
            _offset.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.List;
            _offset.Enabled = true;
            _offset.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _offset.HelpContext = 37083;
            _offset.Name = "_offset";
            _offset.LabelText1 = "Select Offset";
            // This uses the same target and arguments as the offset key in
            // BasicPSDOffsetLimitsKeyPanelInfo: the offset panel type, this dictionary, help
            // context 10000 and the selection parameter's name.
            _offset.BranchContext = new SoftPanelActivationInfo(typeof(BasicPSDOffsetPanelInfo), _dataDictionary, 10000, "Basic PSD Offset Selection");
            _offset.SelectedDataParameter = selectedOffset;
            Add(_offset);

            _offsetStartFreq = SoftKeyInfoFactory.CreateInstance(_offsetStartFreq);
            _offsetStartFreq.BinaryLeftText = SoftpanelResources.On;
            _offsetStartFreq.BinaryRightText = SoftpanelResources.Off;
            // Binary style with On and Off labels. The boolean state parameter drives the toggle,
            // and the frequency parameter holds the value.
            _offsetStartFreq.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Binary;
            // Enhanced labeling with multiline label
            _offsetStartFreq.SetMultilineLabels(SoftpanelResources.StartFreq);
            _offsetStartFreq.Enabled = true;
            _offsetStartFreq.HelpContext = 37084;
            _offsetStartFreq.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _offsetStartFreq.Name = "_offsetStartFreq";
            _offsetStartFreq.SelectedBooleanParameter = offsetStartFreqState;
            _offsetStartFreq.SelectedDataParameter = offsetStartFreq;
            Add(_offsetStartFreq);

            _offsetStopFreq = SoftKeyInfoFactory.CreateInstance(_offsetStopFreq);
            _offsetStopFreq.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Single;
            _offsetStopFreq.SetMultilineLabels(SoftpanelResources.StopFreq);
            _offsetStopFreq.Enabled = true;
            _offsetStopFreq.HelpContext = 37085;
            _offsetStopFreq.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _offsetStopFreq.Name = "_offsetStopFreq";
            _offsetStopFreq.SelectedDataParameter = offsetStopFreq;
            Add(_offsetStopFreq);

            _offsetResBW = SoftKeyInfoFactory.CreateInstance(_offsetResBW);
            _offsetResBW.BinaryLeftText = SoftpanelResources.Auto;
            _offsetResBW.BinaryRightText = SoftpanelResources.Man;
            _offsetResBW.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Single;
            _offsetResBW.SetMultilineLabels(SoftpanelResources.ResBw);
            _offsetResBW.Enabled = true;
            _offsetResBW.HelpContext = 37086;
            _offsetResBW.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _offsetResBW.Name = "_offsetResBW";
            _offsetResBW.SelectedDataParameter = offsetResBW;
            Add(_offsetResBW);

            _offsetMeasBW = SoftKeyInfoFactory.CreateInstance(_offsetMeasBW);
            // Integer style matches the integer measurement-bandwidth parameter. DataText puts a
            // fixed resource text on the key alongside the supplemental line.
            _offsetMeasBW.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Integer;
            _offsetMeasBW.SetMultilineLabels(SoftpanelResources.OffsetMeasBW);
            _offsetMeasBW.SetMultilineSupplemental(SoftpanelResources.IntegBWSupp);
            _offsetMeasBW.DataText = SoftpanelResources.exResBW;
            _offsetMeasBW.Enabled = true;
            _offsetMeasBW.HelpContext = 10000;
            _offsetMeasBW.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _offsetMeasBW.Name = "_offsetMeasBW";
            _offsetMeasBW.SelectedDataParameter = offsetMeasBW;
            Add(_offsetMeasBW);

            _limitsBranchKey = SoftKeyInfoFactory.CreateInstance(_limitsBranchKey);
            _limitsBranchKey.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Normal;
            _limitsBranchKey.SetMultilineLabels(SoftpanelResources.Limits);
            _limitsBranchKey.Enabled = true;
            _limitsBranchKey.HelpContext = 37087;
            _limitsBranchKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _limitsBranchKey.Name = "_limitsBranchKey";
            // Opens BasicPSDOffsetLimitsKeyPanelInfo, passing only its type, which continues the
            // path from the offset to its absolute start limit.
            _limitsBranchKey.BranchContext = new SoftPanelActivationInfo(typeof(BasicPSDOffsetLimitsKeyPanelInfo));
            Add(_limitsBranchKey);
        }

        #endregion
    }
}
