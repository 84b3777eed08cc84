/*
 * Builds the frequency soft panel for the harmonics measurement, with three keys bound to
 * dictionary parameters: fundamental, frequency step and frequency offset. The constructor creates
 * the keys, then adds them, then sets the help context. The fundamental key becomes the active
 * function.
 */
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.CommonData.GlobalData;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements.HarmonicsEnums;

namespace Agilent.SA.Measurements.Harmonics
{
    class FrequencyPanelAuto : SoftPanelInfo
    {
        #region constructors
        public FrequencyPanelAuto(IDataDictionary data) : this(data, new object[0]) { }
        public FrequencyPanelAuto(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Name = "Frequency";
            Title = SoftpanelResources.FrequencyTitle;

            CreateKeys(args);

            AddKeys(args);

            HelpContext = 0x00007795;
        }
        #endregion

        #region internal keys
        protected IActiveFunctionSoftKeyInfo _Fundamental;
        protected IActiveFunctionSoftKeyInfo _FreqStep;
        protected IActiveFunctionSoftKeyInfo _FrequencyOffset;
        #endregion

        #region create, add, and connect
        protected virtual void CreateKeys(object[] args)
        {
            // Support for stepped buckets mode decides the fundamental key's style. If it is
            // supported, the key is a plain value key; otherwise it is a Binary key whose
            // Sense/Manual toggle drives FundamentalAuto.
            bool supported = InputOutputUtility.IsSteppedBucketsModeSupported(_dataDictionary);

            _Fundamental = SoftKeyInfoFactory.CreateInstance(_Fundamental);
            _Fundamental.ButtonStyle = supported ? ActiveFunctionStyle.Normal : ActiveFunctionStyle.Binary;
            _Fundamental.SetMultilineLabels(SoftpanelResources.Fundamental);
            _Fundamental.HelpContext = 0x00007796;
            _Fundamental.Position = 1;
            // Each lookup uses as, so a dictionary entry that is missing or of another type leaves
            // the key with a null parameter instead of throwing.
            _Fundamental.SelectedDataParameter = _dataDictionary["Fundamental"] as INumericParameter;
            _Fundamental.SelectedBooleanParameter = _dataDictionary["FundamentalAuto"] as IBooleanParameter;
            _Fundamental.BinaryLeftText = SoftpanelResources.Sense;
            _Fundamental.BinaryRightText = SoftpanelResources.Manual;
            ActiveFunction = _Fundamental;

            _FreqStep = SoftKeyInfoFactory.CreateInstance(_FreqStep);
            _FreqStep.SetMultilineLabels(SoftpanelResources.FreqStep);
            _FreqStep.HelpContext = 0x00007797;
            // Positions are set here explicitly (1, 4 and 5) rather than taken from the order in
            // which keys are added.
            _FreqStep.Position = 4;
            _FreqStep.SelectedDataParameter = _dataDictionary["FrequencyStep"] as INumericParameter;

            _FrequencyOffset = SoftKeyInfoFactory.CreateInstance(_FrequencyOffset);
            _FrequencyOffset.SetMultilineLabels(SoftpanelResources.FreqOffset);
            _FrequencyOffset.HelpContext = 0x000077BC;
            _FrequencyOffset.Position = 5;
            _FrequencyOffset.SelectedDataParameter = _dataDictionary["Frequency Offset"] as INumericParameter;
        }

        /// <summary>
        /// Adds the keys in fundamental, step, offset order and skips any that CreateKeys left
        /// null, so an override of CreateKeys can drop a key by not creating it.
        /// </summary>
        protected virtual void AddKeys(object[] args)
        {
            if (_Fundamental != null)
                Add(_Fundamental);
            if (_FreqStep != null)
                Add(_FreqStep);
            if (_FrequencyOffset != null)
                Add(_FrequencyOffset);
        }
        #endregion
    }
}
