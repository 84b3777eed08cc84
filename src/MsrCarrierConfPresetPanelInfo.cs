/*
 * Builds the carrier-preset soft panel: the constructor reads two parameters from the data
 * dictionary, creates five keys, gives each common defaults through InitKey and then sets its own
 * labels, style and target. Three branch keys each carry a group of preset enum values and are
 * gathered into one one-of-N list bound to the preset parameter. The remaining two keys stand
 * outside that list: one shows the maximum RF bandwidth parameter as data, and one only opens the
 * channel spacing panel.
 */
using System;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Geometry;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Vsa.LTE.UI.ObjectModel;
using Agilent.SA.MeasuredInstrument;
using Agilent.SA.Dsp;
using Agilent.SA.PlatformDatabase;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Summary description for MsrCarrierConfPresetPanelInfo.
    /// </summary>
    public class MsrCarrierConfPresetPanelInfo : SoftPanelInfo
    {
        #region data members

        /// <summary>
        /// Both parameters are looked up by name once, in the constructor; the preset parameter
        /// feeds the one-of-N list and the bandwidth parameter feeds the bandwidth key.
        /// </summary>
        private IEnumParameter _carrierConfigPreset;
        private IFrequencyParameter _maxBsRfBw;
        IBranchSoftKeyInfo _msrTestConfigKey;
        IBranchSoftKeyInfo _msrNonContiguousTestConfigKey;
        IBranchSoftKeyInfo _singleRatTestConfigKey;
        IActiveFunctionSoftKeyInfo _maxBsRfBwKey;
        IBranchSoftKeyInfo _chanSpacingDeltaKey;
        #endregion

        #region constructors
        /// <summary>
        /// initialize the Panel with the dictionary
        /// </summary>
        /// <param name="dic"></param>
        public MsrCarrierConfPresetPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        /// <summary>
        /// initialize the Panel with the dictionary
        /// </summary>
        /// <param name="dic"></param>
        public MsrCarrierConfPresetPanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            Title = "Carrier Presets";
            HelpContext = 45020;
            _morePageAuto = false;

            _carrierConfigPreset = dic.SafeGet<IEnumParameter>("CarrierConfigPreset");
            _maxBsRfBw = dic.SafeGet<IFrequencyParameter>("MaxBsRfBw");

            // Every key must be created here, before InitKey and the property assignments below
            // dereference it.
            _msrTestConfigKey = SoftKeyInfoFactory.CreateInstance(_msrTestConfigKey);
            _msrNonContiguousTestConfigKey = SoftKeyInfoFactory.CreateInstance(_msrNonContiguousTestConfigKey);
            _singleRatTestConfigKey = SoftKeyInfoFactory.CreateInstance(_singleRatTestConfigKey);
            _maxBsRfBwKey = SoftKeyInfoFactory.CreateInstance(_maxBsRfBwKey);
            _chanSpacingDeltaKey =SoftKeyInfoFactory.CreateInstance(_chanSpacingDeltaKey);

            // InitKey sets only the shared state and the help id, so labels, styles and branch
            // targets are assigned per key afterwards.
            InitKey(_msrTestConfigKey, 45021);
            InitKey(_msrNonContiguousTestConfigKey, 45015);
            InitKey(_singleRatTestConfigKey, 45072);
            InitKey(_maxBsRfBwKey, 45031);
            InitKey(_chanSpacingDeltaKey, 45032);

            _msrTestConfigKey.ButtonStyle = BranchStyle.SelectData;
            _msrTestConfigKey.LabelText1 = "MSR";
            _msrTestConfigKey.LabelText2 = "Test Config";
            _msrTestConfigKey.BranchContext = new SoftPanelActivationInfo(
                typeof(MsrTestConfSelectionPanelInfo));
            // This key's ButtonData groups these eleven preset values. None of them appears in the
            // other two preset arrays, so each preset value belongs to exactly one key.
            _msrTestConfigKey.ButtonData = new Enum[] {
                Msr.CarrierConfigPreset.NxDlTest,
                Msr.CarrierConfigPreset.NxUlTest,
                Msr.CarrierConfigPreset.NxUlTestLowPower,
                Msr.CarrierConfigPreset.NxDlUlTestDlHq,
                Msr.CarrierConfigPreset.NxDlUlTestUlHq,
                Msr.CarrierConfigPreset.NxDlUlTestLowHarqLatency,
                Msr.CarrierConfigPreset.ThreeCarrierULPUCCHFormat3,
                Msr.CarrierConfigPreset.ThreeCarrierULPUCCHFormat4,    
                Msr.CarrierConfigPreset.TenCarrierDLCa90010MHzCarriers,
                Msr.CarrierConfigPreset.TenCarrierDLCa90020MHzCarriers,    
                Msr.CarrierConfigPreset.TenCarrierDLCa9005MHzCarriers
            };

            // Unlike the other two preset keys, this one uses the plain Branch style rather than
            // SelectData, although it still carries ButtonData and is in the one-of-N list.
            _msrNonContiguousTestConfigKey.ButtonStyle = BranchStyle.Branch;
            _msrNonContiguousTestConfigKey.LabelText1 = "MSR";
            _msrNonContiguousTestConfigKey.LabelText2 = "Non-Contig";
            _msrNonContiguousTestConfigKey.LabelText3 = "Test Config";
            _msrNonContiguousTestConfigKey.BranchContext = new SoftPanelActivationInfo(
                typeof(MsrNonContigTestConfSelectionPanelInfo));
            _msrNonContiguousTestConfigKey.ButtonData = new Enum[] {
                Msr.CarrierConfigPreset.ThreeCarriers10_15_10MHz,
                Msr.CarrierConfigPreset.ThreeCarriers15MHz100kHzIntrasRelAggALowBand,
                Msr.CarrierConfigPreset.ThreeCarriers15MHz100kHzIntrasRelAggAMidBand,
                Msr.CarrierConfigPreset.ThreeCarriers15MHz100kHzIntrasRelAgg1Gap,
                Msr.CarrierConfigPreset.ThreeCarriers15MHz100kHzIntrasRelAgg2Gap,
                Msr.CarrierConfigPreset.TenCarrierTwoBandNonIntraAggAPaper1Band2};

            _singleRatTestConfigKey.ButtonStyle = BranchStyle.SelectData;
            _singleRatTestConfigKey.LabelText1 = "Single RAT";
            _singleRatTestConfigKey.LabelText2 = "Config";
            _singleRatTestConfigKey.BranchContext = new SoftPanelActivationInfo(
                typeof(MsrSingleRatConfSelectionPanelInfo));
            // The trailing comma after the last value is legal in a C# array initializer, and the
            // array holds three values.
            _singleRatTestConfigKey.ButtonData = new Enum[] {
                Msr.CarrierConfigPreset.LTETxp,
                Msr.CarrierConfigPreset.WlanCW,
                Msr.CarrierConfigPreset.EvdoFwd1Carrier,
            };


            // DataOnly with SelectedDataParameter makes this key present the bandwidth parameter
            // fetched above instead of a fixed selection.
            _maxBsRfBwKey.ButtonStyle = ActiveFunctionStyle.DataOnly;
            _maxBsRfBwKey.LabelText1 = "Max BS";
            _maxBsRfBwKey.LabelText2 = "RF Bandwidth";
            _maxBsRfBwKey.SelectedDataParameter = _maxBsRfBw;

            // This key has no ButtonData and is left out of the one-of-N list, so it only
            // navigates to the channel spacing panel.
            _chanSpacingDeltaKey.ButtonStyle = BranchStyle.SelectData;
            _chanSpacingDeltaKey.LabelText1 = "Chan Spacing";
            _chanSpacingDeltaKey.LabelText2 = "Delta";
            _chanSpacingDeltaKey.BranchContext = new SoftPanelActivationInfo(
                typeof(MsrChanSpacingPanelInfo));

            //now we can safely create the OneOfNInfoList
            OneOfNInfoList infoList = new OneOfNInfoList(new IOneOfNSelectionInfo[]
						{
                            _msrTestConfigKey,
							_msrNonContiguousTestConfigKey,
                            _singleRatTestConfigKey,
						});

            //bind the parameter to the info list
            infoList.BindParameter = _carrierConfigPreset;
            // The list is registered before the keys are added to the panel, and it covers just
            // the three preset keys bound to _carrierConfigPreset.
            OneOfNInfoListCollection.Add(infoList);
                       
            // All five keys are added, but only the first three take part in the bound selection.
            Add(_msrTestConfigKey);
            Add(_msrNonContiguousTestConfigKey);
            Add(_singleRatTestConfigKey);

            Add(_maxBsRfBwKey);

            Add(_chanSpacingDeltaKey);

        }

        #endregion

        /// <summary>
        /// InitKey is static and touches only the key it is given. It starts each key enabled,
        /// visible, in the normal state and not marked selected.
        /// </summary>
        private static void InitKey(ISoftKeyInfo key, int helpId)
        {
            key.KeyState = SoftKeyStates.Normal;
            key.HelpContext = helpId;
            key.Enabled = true;
            key.Visible = true;
            key.SelectedKeyState = false;
        }
    }
}
