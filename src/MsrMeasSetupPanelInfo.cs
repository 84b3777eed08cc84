using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.UIData;
using Agilent.SA.Vsa.Data.ProxyBasedParameters;
using SACC = Agilent.SA.AppCommon; // alias
using Agilent.SA.A90251A;
using Agilent.SA.Instrument;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Measurements.Acpr;
using Agilent.SA.Utils;
using Agilent.SA.Utils.Core;
using Agilent.Vsa.Measurements.Interop;
using Agilent.Vsa.MsrOperator;
using Agilent.Vsa.ResourceCatalog;
using Agilent.Vsa.Steps;
using Keysight.CCL.Interface;
using Keysight.CCL.Kernel;
using IMessageBuilder = Agilent.SA.Application.IMessageBuilder;

namespace Agilent.SA.Measurements
{
    /// <summary>
    ///  Meas Setup Pnl/Panel Info for ACPR Meas.
    /// </summary>
    /// <remarks>
    ///  PanelInfo for our custom Meas Setup panel for ACPR Meas.
    ///
    ///    This softpanel requires a panel handler to manage the sublist of channels
    ///    in ACP Carrier BranchSKI r2.17.2
    /// </remarks>
    internal class MsrMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        /// <summary>
        /// This key is created in CreateKeys and is needed before ReplaceKeys inserts it and before
        /// OnPowerRefChanged writes its readbacks.
        /// </summary>
        private IOneOfNBranchSoftKeyInfo _powerRef; // "Power Ref", BranchSKI
        private IImmediateActionSoftKeyInfo _applyCarrierConfig; // "Apply Carrier Config to Offsets/Limits", ImmActionSKI


        public MsrMeasSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }

        /// <summary>
        /// Initializes the panel.
        /// </summary>
        /// <remarks>
        ///    override the default function to rearrange keys
        /// </remarks>
        public override void InitializePanelInfo()
        {
            // The base keys have to exist first, because the steps below replace, remove and
            // re-insert them.
            base.InitializePanelInfo();

            // basic structure is this:
            // 	Meas Setup
            //  _____1_______ _____2_______ _____ 3_______ _____4_..<-- 6 regular key locations.
            //  | Mode Set	 | Power		| Carrier  | Inner Offset| Outer Offset   |
            //  |            | Ref   Psd Ref| Setup	| Limits	  | Limits
            //
            //  _____5_______ _____6_______ _____7_______ _____ 8_______ _____9_______ _____0_______
            //	 Phase Noise | Carrier      |Adjacent       | Meas Key   | Immediate | Meas Preset
            //               | Result       | Channel       | Constants
            //               |              | Results
            //

            // Create keys
            CreateKeys();

            // First replace keys we will need to rearrange.
            ReplaceKeyLabels();

            // Rearrange keys
            ReplaceKeys();  // Finish with the new arrangement.

            // Add event infos
            AddEventInfos();   
        }



        private void ReplaceKeyLabels()
        {
            // Use a 3 line label for this key so we can get the info we need in.

            // Outer offset limits
            _offsetLimits.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.OuterOffsetLimits);
        }

        


        /// <summary>
        /// The order matters: every Insert index assumes the removals just before it have already
        /// run. Changing one step shifts every later slot.
        /// </summary>
        private void ReplaceKeys()
        {

            // The carrier setup key up on this screen.
            Remove(_carrierSetup);


            // POWER REFERENCE KEY
            Insert(2, _powerRef);   // POS: 3

            // INNER OFFSET LIMIT KEY
            Remove(_carrierResult);
            Insert(4, _innerOffsetLimits); // POS: 5
            // The Position is set along with the list index so that the key's reported slot
            // matches where it was inserted.
            _innerOffsetLimits.Position = 4;

            // CARRIER RESULT KEY
            Remove(_phaseNoiseOption);  // POS:6
            Insert(5, _carrierResult);   // POS: 6
            _carrierResult.Position = 5;

            // MEAS PRESET KEY
            Remove(_measPreset);
            // Index 11 is counted after the earlier removals and inserts, so the phase noise key
            // ends up at position 12.
            Insert(11, _phaseNoiseOption);   // POS:12

            // APPLY TO CARRIER CONFIG KEY
            Add(_applyCarrierConfig);

            // BREAK BAR KEY
            AddPageBreak();   // POS: break bar in FW
            // Meas Preset is added again after the page break, which moves it from its earlier
            // slot onto the next page.
            Add(_measPreset);

        }



        // Only call this after regular keys have been created.  See InitializePanelInfo() above.
        private void CreateKeys()
        {
            // "Power Reference" Branch key.
            // Displays the Meas Setup / "Power Reference" softpanel.
            _powerRef = SoftKeyInfoFactory.CreateInstance(_powerRef);
            _powerRef.ButtonStyle = OneOfNBranchStyle.OneOfFiveGrouping;
            _powerRef.Enabled = true;
            _powerRef.HelpContext = 7043;
            _powerRef.KeyState = SoftKeyStates.Current;
            _powerRef.LabelText1 = "Power Ref" ;
            _powerRef.UserEnabled = true;
            _powerRef.Visible = true;
            // The arguments are passed on to the power reference panel: the manual panel type, its
            // help contexts and three flags.
            _powerRef.BranchContext = new SoftPanelActivationInfo(
                typeof(Agilent.SA.Measurements.MsrPowerRefPanelInfo),
                new object[] { typeof(Agilent.SA.Measurements.Acpr.MsrAcprPowerRefManualPanelInfo),
                               new[] { 7043, 7044, 7059 },
                               true, false, true } );



            // "Apply To Meas OFfset Limit Key" button that directly modifies the offset and limit parameters based on the Carrier Config Demod Setup and relevant carrier configurations
            _applyCarrierConfig = SoftKeyInfoFactory.CreateInstance(_applyCarrierConfig);
            _applyCarrierConfig.ButtonStyle = ImmediateActionStyle.MultiLinePush;
            _applyCarrierConfig.LabelText1 = "Apply";
            _applyCarrierConfig.LabelText2 = "Carrier Config";
            _applyCarrierConfig.LabelText3 = "to Offset/Limits";
            _applyCarrierConfig.Enabled = true;
            _applyCarrierConfig.Visible = true;
            _applyCarrierConfig.HelpContext = 7112;
            _applyCarrierConfig.KeyState =  SoftKeyStates.Current;
            _applyCarrierConfig.Position = 4;
            _applyCarrierConfig.Click = ApplyToMeasOffsLimitKey_Click;

            // creates and replaces the Inner Offset Limits parameter, which is associated with the Remove Carrier Power as Offset and EIS

            _innerOffsetLimits = SoftKeyInfoFactory.CreateInstance(_innerOffsetLimits);
            // The inner offset limits panel gets the current measurement as its only argument.
            _innerOffsetLimits.BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.Acpr.InnerOffsetLimitsPanelInfo), new object[] { _theMeas });
            _innerOffsetLimits.ButtonStyle = BranchStyle.Normal;
            _innerOffsetLimits.Enabled = true;
            _innerOffsetLimits.HelpContext = 7115;
            _innerOffsetLimits.KeyState = SoftKeyStates.Current;
            _innerOffsetLimits.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.InnerOffsetLimits);
            _innerOffsetLimits.Name = "_innerOffsetLimits";
            _innerOffsetLimits.UserEnabled = true;
            _innerOffsetLimits.Visible = true;

        }
        //Only call this after regular keys have been created. See InitializePanelInfo() above.
        //Used to set up event handling for changes to Power Reference and Radio Device to keey UI in sync
        private void AddEventInfos()
        {

           
            // dataDictionary.Get on "PowerReferenceType" returns a Parameter Array with two elements.
            IEnumParameterArray ActualEnumParmArray = _dataDictionary.SafeGet<IEnumParameterArray>("PowerReferenceType");
            // One handler is used for every source, so a change to any of these parameters
            // rebuilds both readbacks.
            EventHandler aHandler = OnPowerRefChanged;

            // Only this registration passes true. The others pass false.
            AddEventInfo(_dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device"), aHandler, "AfterValueChanged", true);
            // Indexes 0 and 1 assume the array has two elements, one per port. A shorter array
            // fails here.
            AddEventInfo(ActualEnumParmArray[0], aHandler, "AfterValueChanged", false);
            AddEventInfo(ActualEnumParmArray[1], aHandler, "AfterValueChanged", false);
            AddEventInfo(_dataDictionary.SafeGet<IEnumParameter>("AcpMeasurementType"), aHandler, "AfterValueChanged", false);

            // dataDictionary.Get on "CarrierIndex" returns a Parameter Array with two elements.
            IIntParameterArray CarrierArray = _dataDictionary.SafeGet<IIntParameterArray>("CarrierIndex");
            AddEventInfo(CarrierArray[0], aHandler, "AfterValueChanged", false);
            AddEventInfo(CarrierArray[1], aHandler, "AfterValueChanged", false);

            // dataDictionary.Get on "ACP/SAA Power Reference" returns a Parameter Array with two elements.
            IAmplitudeParameterArray CarrierRefPowerArray = _dataDictionary.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray");
            AddEventInfo(CarrierRefPowerArray[0], aHandler, "AfterValueChanged", false);
            AddEventInfo(CarrierRefPowerArray[1], aHandler, "AfterValueChanged", false);

            // dataDictionary.Get on "ACP/SAA PSD Reference" returns a Parameter Array with two elements.
            IDoubleParameterArray CarrierRefPsdArray = _dataDictionary.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray");
            AddEventInfo(CarrierRefPsdArray[0], aHandler, "AfterValueChanged", false);
            AddEventInfo(CarrierRefPsdArray[1], aHandler, "AfterValueChanged", false);
        }
        private void OnPowerRefChanged(object sender, EventArgs ea)
        {
           
            // Update the power reference readback for the active port
            string[] strings = MsrAcprPowerRefManualPanelInfo.GetPowerRefStrings(_dataDictionary);

            // GetPowerRefStrings has to return at least two strings, otherwise this indexing
            // throws.
            _powerRef.Readback1 = strings[0];
            _powerRef.Readback2 = strings[1];

        }

        /// <summary>
        /// Apply the carrier power and carrier bandwidth to the Meas Offsets and Meas Limits respectively
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ApplyToMeasOffsLimitKey_Click(object sender, EventArgs args)
        {
            ImmediateAction apToLimAction = _dataDictionary.SafeGet<ImmediateAction>("ApplyCarrConfToOffsLimitForAcp");
            // If the action is missing or has no callback, the press does nothing.
            if (apToLimAction != null && apToLimAction.CallbackDelegate != null)
            {
                apToLimAction.CallbackDelegate.DynamicInvoke();
            }
        }
    }
}
