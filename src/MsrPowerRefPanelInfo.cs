/*
 * Builds the "Power Ref" soft-key panel, where the user picks how the power reference is chosen:
 * left and right carriers, max power carrier, a carrier index, a manual setting, and optionally
 * max power carrier in sub-block, RF bandwidth or total multicarriers. The constructor reads its
 * arguments into fields and then calls InitializePanel, which needs those fields. InitializePanel
 * creates and configures the keys, adds them to the panel and hooks value-change events. Back in
 * the constructor, the selection keys are grouped into one OneOfN list bound to the
 * PowerReferenceType parameter. Readback for the Manual key comes from GetManualReadback, called
 * through a dynamic wrapper around the manual panel type.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements.Acpr;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Soft panel whose selection keys share one bound power-reference parameter; only the Manual
    /// key branches to another panel.
    /// </summary>
    internal class MsrPowerRefPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The three flags are read from args[2] to args[4] and decide only which optional keys are
        /// added to the panel; all seven keys are still created and listed.
        /// </summary>
        private readonly bool _addMaxCarrierInSubBlock;
        private readonly bool _addRFBandwidth;
        private readonly bool _addTotalMulticarriers;
        private IOneOfNSelectionSoftKeyInfo _lrCarriers;
        private IOneOfNSelectionSoftKeyInfo _mpCarriers;
        private IActiveOneOfNSelectionSoftKeyInfo _cIndex;
        private IOneOfNSelectionBranchSoftKeyInfo _manual;
        private IOneOfNSelectionSoftKeyInfo _mpCarrierInSubBlock;
        private IOneOfNSelectionSoftKeyInfo _rfBandwidth;
        private IOneOfNSelectionSoftKeyInfo _totalMulticarriers;

        /// <summary>
        /// Wraps the manual panel type so that GetLocalStates and GetManualReadback are resolved by
        /// name at run time.
        /// </summary>
        private readonly dynamic _dynamicType;
        private readonly Type _manualPaneInfoType;
        /// <summary>
        /// Help IDs indexed as 0 for the panel and most keys, 1 for Carrier Index and 2 for Manual.
        /// </summary>
        private readonly int[] helpid;

        public MsrPowerRefPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            if (args != null && args.Length>0)
            {
                // manual panel type 
                _manualPaneInfoType = args[0] as Type;

                // Create dynamic wrapper
                _dynamicType = new StaticMembersDynamicWrapper(_manualPaneInfoType);

                // When provided manual panel type, consider the help IDs
                // the order of help id are:
                // 1. Panel, Left & Right Carriers and Max Power Carrier keys
                // 2. Carrier Index
                // 3. Manual     
                if (args.Length > 1)
                {
                    // The caller must pass an int array with at least three entries here, because
                    // InitializePanel reads indexes 0, 1 and 2.
                    helpid = (int[])args[1];
                }
                else
                {
                    // default help id
                    helpid = new int[] { -1, -1, -1, -1 };
                }
            }

            // Check if provides the optional "Max Carrier in Sub-block"
            if (args.Length > 2 && (bool)args[2])
                _addMaxCarrierInSubBlock = true;
            else
                _addMaxCarrierInSubBlock = false;

            // Check if provides the optional "RF Bandwidth"
            if (args.Length > 3 && (bool)args[3])
                _addRFBandwidth = true;
            else
                _addRFBandwidth = false;

            // Check if provides the optional "Total Multicarriers"
            if (args.Length > 4 && (bool)args[4])
                _addTotalMulticarriers = true;
            else
                _addTotalMulticarriers = false;

            // Must come after the fields above are set, since InitializePanel reads the flags,
            // help IDs, manual panel type and dynamic wrapper.
            InitializePanel();

            // Create the OneOfNInfoList for the related key need to be updated 
            OneOfNInfoList oneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _lrCarriers, _mpCarriers, _cIndex, _manual, _mpCarrierInSubBlock, _rfBandwidth, _totalMulticarriers });

            // according to different radio type to set different SelectedDataParameter
            if (_dataDictionary["PowerReferenceType"] is IEnumParameterArray)
            {
                // Assume the sequence of Power Reference Type Array is the same as enum Radio Device (ex: LTE: 0 = UE and 1 = BTS)
                int type = (int)_dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;

                // With a per-radio array, the Radio Device enum value picks the element; for
                // example, a value of 1 binds element [1].
                oneOfNList.BindParameter = _dataDictionary.SafeGet<IEnumParameterArray>("PowerReferenceType")[type];
            }
            else
            {
                // Otherwise a single PowerReferenceType parameter serves all radio devices.
                oneOfNList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("PowerReferenceType");
            }

            // Registering the list is what ties the keys' ButtonData values to the bound
            // parameter, so that selecting one key deselects the others.
            this.OneOfNInfoListCollection.Add(oneOfNList);
        }

        /// <summary>
        /// Builds every key, binds Carrier Index to its parameter, fills the panel and registers
        /// events; it relies on helpid, _manualPaneInfoType and _dynamicType already being set.
        /// </summary>
        protected virtual void InitializePanel()
        {
            // Create SoftKeyInfos
            _lrCarriers = SoftKeyInfoFactory.CreateInstance(_lrCarriers);
            _mpCarriers = SoftKeyInfoFactory.CreateInstance(_mpCarriers);
            _cIndex = SoftKeyInfoFactory.CreateInstance(_cIndex);
            _manual = SoftKeyInfoFactory.CreateInstance(_manual);
            _mpCarrierInSubBlock = SoftKeyInfoFactory.CreateInstance(_mpCarrierInSubBlock);
            _rfBandwidth = SoftKeyInfoFactory.CreateInstance(_rfBandwidth);
            _totalMulticarriers = SoftKeyInfoFactory.CreateInstance(_totalMulticarriers);

            // _lrCarriers
            _lrCarriers.ButtonData = PowerRefTypeStateFactory.PowerRefType.LRCarrier;
            // Immediate-action key that returns to the previous panel when pressed, unlike Manual,
            // which branches onward.
            _lrCarriers.ButtonStyle = ImmediateActionStyle.OneOfNButtonWith2Labels;
            _lrCarriers.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _lrCarriers.Enabled = true;
            _lrCarriers.HelpContext = helpid[0];
            _lrCarriers.KeyState = SoftKeyStates.Gray;
            _lrCarriers.LabelText1 = "Left && Right";
            _lrCarriers.LabelText2 = "Carriers";
            _lrCarriers.UserEnabled = false;
            _lrCarriers.Click = new EventHandler(OnClickEvent);

            // _mpCarriers
            _mpCarriers.ButtonData = PowerRefTypeStateFactory.PowerRefType.MpfmCarrier;
            _mpCarriers.ButtonStyle = ImmediateActionStyle.OneOfNButtonWith2Labels;
            _mpCarriers.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _mpCarriers.Enabled = true;
            _mpCarriers.HelpContext = helpid[0];
            _mpCarriers.KeyState = SoftKeyStates.Gray;
            _mpCarriers.LabelText1 = "Max Power";
            _mpCarriers.LabelText2 = "Carrier";
            _mpCarriers.UserEnabled = false;
            _mpCarriers.Click = new EventHandler(OnClickEvent);

            // _cIndex
            _cIndex.ButtonData = PowerRefTypeStateFactory.PowerRefType.CarIndex;
            // Carrier Index is an active-function key with no Click handler or branch; its
            // parameter is attached further down.
            _cIndex.ButtonStyle = ActiveOneOfNSelectionStyle.TwoLineLabel;
            _cIndex.Enabled = true;
            _cIndex.HelpContext = helpid[1]; // Carrier Index key help id
            _cIndex.KeyState = SoftKeyStates.Gray;
            _cIndex.LabelText1 = "Carrier Index";
            _cIndex.UserEnabled = false;

            // _manual
            _manual.ButtonData = PowerRefTypeStateFactory.PowerRefType.Manual;
            _manual.ButtonStyle = BranchStyle.TwoLinesTextLabel;
            // Pressing Manual opens a panel of the type passed in args[0].
            _manual.BranchContext = new SoftPanelActivationInfo(_manualPaneInfoType);
            _manual.Enabled = true;
            _manual.HelpContext = helpid[2];
            _manual.KeyState = SoftKeyStates.Gray;
            _manual.LabelText1 = "Manual";
            _manual.UserEnabled = false;
            _manual.Click = new EventHandler(OnClickEvent);
            
            // _mpCarrierInSubBlock
            _mpCarrierInSubBlock.ButtonData = PowerRefTypeStateFactory.PowerRefType.MpfmCarrierInSubBlock;
            _mpCarrierInSubBlock.ButtonStyle = ImmediateActionStyle.OneOfNButtonWith3Labels;
            _mpCarrierInSubBlock.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _mpCarrierInSubBlock.Enabled = true;
            _mpCarrierInSubBlock.HelpContext = helpid[0];
            _mpCarrierInSubBlock.KeyState = SoftKeyStates.Gray;
            _mpCarrierInSubBlock.LabelText1 = "Max Power";
            _mpCarrierInSubBlock.LabelText2 = "Carrier";
            _mpCarrierInSubBlock.LabelText3 = "in Sub-block";
            _mpCarrierInSubBlock.UserEnabled = false;
            _mpCarrierInSubBlock.Click = new EventHandler(OnClickEvent);

            // _rfBandwidth
            _rfBandwidth.ButtonData = PowerRefTypeStateFactory.PowerRefType.RFBandwidth;
            _rfBandwidth.ButtonStyle = ImmediateActionStyle.OneOfNButtonWithTextLabel;
            _rfBandwidth.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _rfBandwidth.Enabled = true;
            _rfBandwidth.HelpContext = helpid[0];
            _rfBandwidth.KeyState = SoftKeyStates.Gray;
            _rfBandwidth.LabelText1 = "RF Bandwidth";
            _rfBandwidth.UserEnabled = false;
            _rfBandwidth.Click = new EventHandler(OnClickEvent);

            // _totalMulticarriers
            _totalMulticarriers.ButtonData = PowerRefTypeStateFactory.PowerRefType.TotalMulticarriers;
            _totalMulticarriers.ButtonStyle = ImmediateActionStyle.OneOfNButtonWith2Labels;
            _totalMulticarriers.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _totalMulticarriers.Enabled = true;
            _totalMulticarriers.HelpContext = helpid[0];
            _totalMulticarriers.KeyState = SoftKeyStates.Gray;
            // The two resource strings are joined with a newline to form a two-line label.
            _totalMulticarriers.SetMultilineLabels(SoftpanelResources.Total + Environment.NewLine + SoftpanelResources.Multicarriers);
            _totalMulticarriers.UserEnabled = false;
            _totalMulticarriers.Click = new EventHandler(OnClickEvent);

            // for NR, CarrierIndex is single channel parameter for each radio
            int type = 0;
            // The radio device type defaults to 0 when there is no Radio Device parameter.
            IEnumParameter<RadioDevice> radioType = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");

            // CarrierIndex can be a single parameter or an array with one entry per radio device;
            // the scalar form is tried first.
            IIntParameter index = _dataDictionary["CarrierIndex"] as IIntParameter;
            if (index == null)
            {
                IIntParameterArray indexArray = _dataDictionary["CarrierIndex"] as IIntParameterArray;

                if (radioType != null)
                    type = (int)radioType.Value;

                // For example, a Radio Device value of 1 selects indexArray[1]; if CarrierIndex is
                // neither form, index stays null.
                if (indexArray != null)
                    index = indexArray[type];
            }
            _cIndex.SelectedDataParameter = index;
            
            // Initialize SoftPanelInfo attributes 
            Title = "Power Ref";
            // The panel shares help ID 0 with most selection keys.
            HelpContext = helpid[0];

            // Add SoftKeyInfos to SoftPanelInfo's collection
            this.Add(_lrCarriers);
            this.Add(_mpCarriers);
            this.Add(_cIndex);
            this.Add(_manual);

            // Optional keys go after the four fixed keys, in the order sub-block, RF bandwidth,
            // total multicarriers.
            if (_addMaxCarrierInSubBlock)
                this.Add(_mpCarrierInSubBlock);

            if (_addRFBandwidth)
                this.Add(_rfBandwidth);

            if (_addTotalMulticarriers)
                this.Add(_totalMulticarriers);

            // Add EventInfos
            EventHandler updatemanual = new EventHandler(OnManualChanged);
            // A change of radio device refreshes the Manual readback, since the bound parameters
            // depend on the device.
            AddEventInfo(radioType, updatemanual, "AfterValueChanged", true);
            // The manual panel type supplies the states that its readback depends on; each of them
            // also triggers OnManualChanged.
            object[] events = _dynamicType.GetLocalStates(_dataDictionary);
            if (events != null)
            {
                foreach (object obj in events)
                {
                    AddEventInfo(obj, updatemanual, "AfterValueChanged", false);
                }
            }
        }

        private void OnManualChanged(object sender, EventArgs ea)
        {
            // The readback array needs at least two entries: element 0 goes to the first
            // supplemental line and element 1 to the second.
            string[] manualInfo = _dynamicType.GetManualReadback(_dataDictionary);
            _manual.SupplementalText = manualInfo[0];
            _manual.SupplementalText2 = manualInfo[1];
        }

        /// <summary>
        /// Passes straight through to the manual panel class, so both panels produce the same
        /// power-reference strings.
        /// </summary>
        public static string[] GetPowerRefStrings(IDataDictionary data)
        {
            return MsrAcprPowerRefManualPanelInfo.GetPowerRefStrings(data);
        }

        private void OnClickEvent(object sender, EventArgs e)
        {
            // Clears the panel's active function, so that no active entry such as Carrier Index
            // stays in effect after a selection or branch key is pressed.
            this.SoftPanel.CurrentActiveFunction = null;
        }
    }
}
