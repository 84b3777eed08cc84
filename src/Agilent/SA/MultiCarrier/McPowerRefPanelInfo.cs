/*
 * Builds a soft-key panel for choosing the power reference type. It has four keys that are always
 * shown and three optional ones enabled by flags in args[2..4]. All seven keys form one one-of-N
 * list bound to the "PowerReferenceType" parameter. args[0] is a type whose static members are
 * reached through a dynamic wrapper. They list the states whose changes must refresh the Manual
 * key's readback text, and they produce that text. args[1] supplies the help IDs. The constructor
 * reads args, then runs InitializePanel to create and configure the keys, and only then builds the
 * selection list from them.
 */
using System;
using System.Collections.Generic;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.ComponentModel;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentation.Common;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Measurements;
using PowerRefTypeStateFactory = Agilent.SA.Measurements.PowerRefTypeStateFactory;
using SoftPanelInfos = Agilent.SA.MeasPresentation.Common.SoftPanelInfos;

namespace Agilent.SA.MultiCarrier
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
    class McPowerRefPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Taken from args[2], args[3] and args[4]. When true, the matching optional key is added
        /// to the panel; a missing argument counts as false.
        /// </summary>
        private readonly bool _addMaxCarrierInSubBlock;
        private readonly bool _addAggregatedChanBW;
        private readonly bool _addRFBandwidth;
        private IOneOfNSelectionSoftKeyInfo _lrCarriers;
        private IOneOfNSelectionSoftKeyInfo _mpCarriers;
        private IActiveOneOfNSelectionSoftKeyInfo _cIndex;
        private IOneOfNSelectionBranchSoftKeyInfo _manual;
        private IOneOfNSelectionSoftKeyInfo _mpCarrierInSubBlock;
        private IOneOfNSelectionSoftKeyInfo _aggregatedChanBW;
        private IOneOfNSelectionSoftKeyInfo _rfBandwidth;
        /// <summary>
        /// Wraps the args[0] type, so GetLocalStates and GetManualReadback are resolved at run time
        /// against its static members.
        /// </summary>
        private readonly dynamic _dynamicType;
        private readonly Type _manualPaneInfoType;
        /// <summary>
        /// Index 0 serves the panel and most keys, index 1 the carrier index key, and index 2 the
        /// manual key. The fourth default entry is not read here.
        /// </summary>
        private readonly int[] helpid;

        public McPowerRefPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // args[0] is a Type that can get cast and then can invoke static functions on.
            if (args != null && args.Length > 0)
            {
                // "as" yields null when args[0] is not a Type.
                _manualPaneInfoType = args[0] as Type;
                _dynamicType = new StaticMembersDynamicWrapper(_manualPaneInfoType);
                // If the Help IDs were passed in then they replace the default ones obtained by the constructor
                if (args.Length > 1)
                    helpid = (int[])args[1];
                else
                    helpid = new[] { -1, -1, -1, -1 };
            }
            _addMaxCarrierInSubBlock = args.Length > 2 && ((bool)args[2]);
            _addAggregatedChanBW = args.Length > 3 && ((bool)args[3]);
            _addRFBandwidth = args.Length > 4 && ((bool)args[4]);
            // Must run before the list below is built, because the key fields are null until
            // InitializePanel creates them.
            InitializePanel();
            // Every key joins the selection list, even the optional ones left off the panel.
            OneOfNInfoList oneOf5Info =
                new OneOfNInfoList(new IOneOfNSelectionInfo[]
                                             {
                                                 _lrCarriers,
                                                 _mpCarriers,
                                                 _cIndex,
                                                 _manual,
                                                 _mpCarrierInSubBlock,
                                                 _aggregatedChanBW,
                                                 _rfBandwidth
                                             });
            object powerRefTypeData = _dataDictionary["PowerReferenceType"];
            // When PowerReferenceType is a per-device array, the element picked by the radio
            // device value is bound. For example, a device value of 1 binds element [1].
            if (powerRefTypeData  is Keysight.SA.Data.IEnumParameterArray)
            {
                IEnumParameter<RadioDevice> radioDevice = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
                int radioDeviceCarrierIndex = (int)radioDevice.Value;
                oneOf5Info.BindParameter = _dataDictionary.SafeGet<IEnumParameterArray>("PowerReferenceType")[radioDeviceCarrierIndex];
            }
            else
                oneOf5Info.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("PowerReferenceType");
            OneOfNInfoListCollection.Add(oneOf5Info);
        }

        /// <summary>
        /// The base constructor calls this virtual method, so an override runs before the body of
        /// any derived constructor.
        /// </summary>
        protected virtual void InitializePanel()
        {
            // Each field is replaced by the instance the factory returns.
            _lrCarriers = SoftKeyInfoFactory.CreateInstance(_lrCarriers);
            _mpCarriers = SoftKeyInfoFactory.CreateInstance(_mpCarriers);
            _cIndex = SoftKeyInfoFactory.CreateInstance(_cIndex);
            _manual = SoftKeyInfoFactory.CreateInstance(_manual);
            _mpCarrierInSubBlock = SoftKeyInfoFactory.CreateInstance(_mpCarrierInSubBlock);
            _aggregatedChanBW = SoftKeyInfoFactory.CreateInstance(_aggregatedChanBW);
            _rfBandwidth = SoftKeyInfoFactory.CreateInstance(_rfBandwidth);
            // ButtonData is the power reference value this key selects within the one-of-N list.
            _lrCarriers.ButtonData = PowerRefTypeStateFactory.PowerRefType.Lr;
            _lrCarriers.ButtonStyle = ImmediateActionStyle.Key;
            // After a press, the panel returns to the previous one.
            _lrCarriers.BranchContext = ReturnToPrevious;
            _lrCarriers.Enabled = true;
            _lrCarriers.HelpContext = helpid[0];
            _lrCarriers.KeyState = SoftKeyStates.Inactive;
            _lrCarriers.SetMultilineLabels(SoftpanelResources.Left + " && " + SoftpanelResources.Right + Environment.NewLine + SoftpanelResources.Carriers);
            _lrCarriers.UserEnabled = false;
            // Clicking any of these keys clears the panel's current active function.
            _lrCarriers.Click = OnClickEvent;

            _mpCarriers.ButtonData = PowerRefTypeStateFactory.PowerRefType.MaxPower;
            _mpCarriers.ButtonStyle = ImmediateActionStyle.Key;
            _mpCarriers.BranchContext = ReturnToPrevious;
            _mpCarriers.Enabled = true;
            _mpCarriers.HelpContext = helpid[0];
            _mpCarriers.SetMultilineLabels(SoftpanelResources.Max + " " + SoftpanelResources.Power + Environment.NewLine
                                       + SoftpanelResources.Carrier);
            _mpCarriers.KeyState = SoftKeyStates.Inactive;
            _mpCarriers.UserEnabled = false;
            _mpCarriers.Click = OnClickEvent;

            _cIndex.ButtonData = PowerRefTypeStateFactory.PowerRefType.CarrierIndex;
            // The carrier index key edits the parameter assigned to SelectedDataParameter below.
            _cIndex.ButtonStyle = ActiveOneOfNSelectionStyle.OneOfN;
            _cIndex.Enabled = true;
            _cIndex.HelpContext = helpid[1];
            _cIndex.KeyState = SoftKeyStates.Inactive;
            _cIndex.SetMultilineLabels(SoftpanelResources.Carrier + " " + SoftPanelInfos.Resources.LteAdvResources.Index);
            _cIndex.UserEnabled = false;

            _manual.ButtonData = PowerRefTypeStateFactory.PowerRefType.ManualPower;
            _manual.ButtonStyle = BranchStyle.Key;
            // Pressing Manual branches into a panel of the args[0] type.
            _manual.BranchContext = new SoftPanelActivationInfo(_manualPaneInfoType);
            _manual.Enabled = true;
            _manual.HelpContext = helpid[2];
            _manual.KeyState = SoftKeyStates.Inactive;
            _manual.SetMultilineLabels(SoftpanelResources.Manual);
            _manual.UserEnabled = false;
            _manual.Click = OnClickEvent;

            _mpCarrierInSubBlock.ButtonData = PowerRefTypeStateFactory.PowerRefType.MaxPowerInSubBlock;
            // Unlike the other immediate keys, this one uses the Action style.
            _mpCarrierInSubBlock.ButtonStyle = ImmediateActionStyle.Action;
            _mpCarrierInSubBlock.BranchContext = ReturnToPrevious;
            _mpCarrierInSubBlock.Enabled = true;
            _mpCarrierInSubBlock.HelpContext = helpid[0];
            _mpCarrierInSubBlock.KeyState = SoftKeyStates.Inactive;
            _mpCarrierInSubBlock.SetMultilineLabels(SoftpanelResources.Max + " " + SoftpanelResources.Power + Environment.NewLine
                                       + SoftpanelResources.Carrier + Environment.NewLine
                                       + SoftPanelInfos.Resources.LteAdvResources.InSubblock);
            _mpCarrierInSubBlock.UserEnabled = false;
            _mpCarrierInSubBlock.Click = OnClickEvent;

            _aggregatedChanBW.ButtonData = PowerRefTypeStateFactory.PowerRefType.AggregatedChannelBW;
            _aggregatedChanBW.ButtonStyle = ImmediateActionStyle.Key;
            _aggregatedChanBW.BranchContext = ReturnToPrevious;
            _aggregatedChanBW.Enabled = true;
            _aggregatedChanBW.HelpContext = helpid[0];
            _aggregatedChanBW.KeyState = SoftKeyStates.Inactive;
            _aggregatedChanBW.SetMultilineLabels(SoftPanelInfos.Resources.LteAdvResources.Aggregated + Environment.NewLine
                                       + SoftPanelInfos.Resources.LteAdvResources.Channel + " " + SoftpanelResources.BW);
            _aggregatedChanBW.UserEnabled = false;
            _aggregatedChanBW.Click = OnClickEvent;

            _rfBandwidth.ButtonData = PowerRefTypeStateFactory.PowerRefType.RFBandwidth;
            _rfBandwidth.ButtonStyle = ImmediateActionStyle.Normal;
            _rfBandwidth.BranchContext = ReturnToPrevious;
            _rfBandwidth.Enabled = true;
            _rfBandwidth.HelpContext = helpid[0];
            _rfBandwidth.KeyState = SoftKeyStates.Inactive;
            // This label is a literal, not a resource string.
            _rfBandwidth.LabelText1 = @"RF Bandwidth";
            _rfBandwidth.UserEnabled = false;
            _rfBandwidth.Click = OnClickEvent;

            //Carrier Index will take the Parameter that was set as the indexer for the Data Dictionary
            IEnumParameter<RadioDevice> radioDevice = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            // A missing radio device falls back to carrier index 0.
            int radioDeviceCarrierIndex = radioDevice == null ? 0 : (int)radioDevice.Value;
            object cIndexData = _dataDictionary["CarrierIndex"];
            IIntParameter cIndexParameter = null;
            // CarrierIndex may be a single parameter or a per-device array. If it is neither, the
            // key gets a null parameter.
            if (cIndexData is IIntParameter)
            {
                cIndexParameter = (IIntParameter)cIndexData;
            }
            else if (cIndexData is IIntParameterArray)
            {
                cIndexParameter = ((IIntParameterArray)cIndexData)[radioDeviceCarrierIndex];
            }
            _cIndex.SelectedDataParameter = cIndexParameter;
            
            // Carriers & Power softpanel group label
            Title = SoftpanelResources.PowerRefTitle;
            HelpContext = helpid[0];

            // Keys appear in the order added, with the optional ones appended after the fixed
            // four.
            Add(_lrCarriers);
            Add(_mpCarriers);
            Add(_cIndex);
            Add(_manual);
            if (_addMaxCarrierInSubBlock)
                Add(_mpCarrierInSubBlock);
            if (_addAggregatedChanBW)
                Add(_aggregatedChanBW);
            if (_addRFBandwidth)
                Add(_rfBandwidth);

            // register changed event
            EventHandler handler = OnManualChanged;
            // we need to register manual changed event for each carrier and device
            
            AddEventInfo(radioDevice, handler, "AfterValueChanged", true);
            
            // Each state object returned by the args[0] type also triggers the readback refresh
            // when its value changes. A null result registers nothing further.
            object[] cParams = _dynamicType.GetLocalStates(_dataDictionary);
            if (cParams != null)
                foreach (object c in cParams)
                {
                    AddEventInfo(c, handler, "AfterValueChanged", false);
                }
        }

        private void OnManualChanged(object sender, EventArgs ea)
        {
            // The returned array must hold at least two strings: the first goes to
            // SupplementalText, the second to SupplementalText2.
            string[] powerRefStrings = _dynamicType.GetManualReadback(_dataDictionary);
            _manual.SupplementalText = powerRefStrings[0];
            _manual.SupplementalText2 = powerRefStrings[1];
        }

        public static string[] GetPowerRefStrings(IDataDictionary data)
        {
            // Delegates to McAcprPowerRefManualPanelInfo whatever type was passed in args[0].
            return Measurements.Acpr.McAcprPowerRefManualPanelInfo.GetPowerRefStrings(data);
        }

        private void OnClickEvent(object sender, EventArgs e)
        {
            // Button was clicked. If there is an active function button setting, it must be withdrawn.
            ((SoftPanel)SoftPanel).CurrentActiveFunction = null;
        }
    }
}
