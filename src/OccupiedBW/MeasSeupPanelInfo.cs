/*
 * Builds the Meas Setup soft panel for the occupied-bandwidth measurement. The constructor creates
 * and configures every softkey, binds most of them to data-dictionary parameters and lays them
 * out. It then scans its args for click handlers to run and for the measurement that Meas Preset
 * should reset. The IF gain and power-reference readbacks are not bound to a parameter, so two
 * update methods copy the current parameter values into them: once at the end of construction, and
 * again whenever the parameters raise AfterValueChanged after ConnectEvents has hooked them.
 * InitializePanel and AddSoftkeys are virtual so derived panels can change the key set or layout.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.OccupiedBW
{
    public class MeasSeupPanelInfo : SoftPanelInfo
    {
        protected IActiveFunctionSoftKeyInfo AvgNumberButton { get; set; }
        protected IRotarySoftKeyInfo AvgModeButton { get; set; }
        protected IActiveFunctionSoftKeyInfo OBWPercentPwrButton { get; set; }
        protected IOneOfNBranchSoftKeyInfo PowerRefButton { get; set; }
        protected IActiveFunctionSoftKeyInfo XdBButton { get; set; }
        protected IAutoOneOfNSoftKeyInfo IfGainButton { get; set; }

        protected IActiveFunctionSoftKeyInfo OBWLimtButton { get; set; }
        protected IGreenSoftKeyInfo MeasPresetButton { get; set; }
        /// <summary>
        /// Measurement reset by the Meas Preset key. It stays null unless args holds an
        /// IMeasurement; if several are present, the last one in the array wins.
        /// </summary>
        protected IMeasurement ParentMeas { get; set; }

        public MeasSeupPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // Debug-only check. In a release build an empty array just means no handlers run and
            // ParentMeas stays null, while a null array makes the foreach below throw.
            AssertUtil.DebugAssert("MeasSetupPanelInfo", args != null && args.Length != 0);

            // InitializePanel must run first because AddSoftkeys adds the instances it creates.
            // Both are virtual calls made from this constructor, so a derived override runs before
            // the derived constructor body.
            InitializePanel();
            AddSoftkeys();

            // ParentMeas is cleared once before the scan, so an IMeasurement anywhere in args
            // becomes the target of Meas Preset, whatever follows it.
            ParentMeas = null;
            foreach (var obj in args)
            {
                EventHandler eh = obj as EventHandler;
                // Handlers run only after every key exists and is laid out, with this panel as
                // sender, so they can adjust any key.
                if (eh != null)
                {
                    //This is a soft key click event, call the registered event handler
                    eh(this, EventArgs.Empty);
                }

                IMeasurement measurement = obj as IMeasurement;
                if (measurement != null)
                {
                    ParentMeas = measurement;
                }
            }

            // Seeds both readbacks from the current parameter values, because the
            // AfterValueChanged hooks only react to later changes.
            UpdateIfGainSoftkey(this, EventArgs.Empty);
            UpdatePowerRefSoftKey(this, EventArgs.Empty);
        }

        protected override void ConnectEvents()
        {

            IBooleanParameter ifGainAuto = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            IBooleanParameter ifGain = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
            IEnumParameter powerRef = _dataDictionary.SafeGet<IEnumParameter>("Power Ref Type");

            // Both IF gain parameters share one handler because the key shows the auto state and
            // the high/low readback together.
            powerRef.AfterValueChanged += new EventHandler(UpdatePowerRefSoftKey);
            ifGainAuto.AfterValueChanged += new EventHandler(UpdateIfGainSoftkey);
            ifGain.AfterValueChanged += new EventHandler(UpdateIfGainSoftkey);
        }

        protected override void DisconnectEvents()
        {

            IBooleanParameter ifGainAuto = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            IBooleanParameter ifGain = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
            IEnumParameter powerRef = _dataDictionary.SafeGet<IEnumParameter>("Power Ref Type");

            // Removing with a newly made delegate still works, because delegate equality compares
            // target and method. This undoes each subscription made in ConnectEvents.
            powerRef.AfterValueChanged -= new EventHandler(UpdatePowerRefSoftKey);
            ifGainAuto.AfterValueChanged -= new EventHandler(UpdateIfGainSoftkey);
            ifGain.AfterValueChanged -= new EventHandler(UpdateIfGainSoftkey);
        }

        protected virtual void InitializePanel()
        {
            //
            // Instantiate SoftkeyInfos.
            //
 
            AvgNumberButton = SoftKeyInfoFactory.CreateInstance(AvgNumberButton);
            AvgModeButton = SoftKeyInfoFactory.CreateInstance(AvgModeButton);
            OBWPercentPwrButton = SoftKeyInfoFactory.CreateInstance(OBWPercentPwrButton);
            PowerRefButton = SoftKeyInfoFactory.CreateInstance(PowerRefButton);
            XdBButton = SoftKeyInfoFactory.CreateInstance(XdBButton);
            IfGainButton = SoftKeyInfoFactory.CreateInstance(IfGainButton);
            OBWLimtButton = SoftKeyInfoFactory.CreateInstance(OBWLimtButton);
            MeasPresetButton = SoftKeyInfoFactory.CreateInstance(MeasPresetButton);
            
            AvgNumberButton.BinaryLeftText = SoftpanelResources.On;
            AvgNumberButton.BinaryRightText = SoftpanelResources.Off;
            AvgNumberButton.BinaryVisible = true;
            AvgNumberButton.ButtonStyle = ActiveFunctionStyle.Binary;
            AvgNumberButton.Enabled = true;
            AvgNumberButton.HelpContext = 6512;
            AvgNumberButton.KeyState = SoftKeyStates.Normal;
            AvgNumberButton.SetMultilineLabels(SoftpanelResources.AverageHoldNumber);
            AvgNumberButton.Name = "AvgNumberButton";
            AvgNumberButton.UserEnabled = false;
            AvgNumberButton.Visible = true;
            AvgNumberButton.SelectedKeyState = false;
            // In binary style the number edits Average Number, while the On/Off half toggles
            // Average State.
            AvgNumberButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Average Number");
            AvgNumberButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State");

            AvgModeButton.ButtonStyle = RotaryStyle.Rotary;
            AvgModeButton.Enabled = true;
            AvgModeButton.HelpContext = 6513;
            AvgModeButton.KeyState = SoftKeyStates.Normal;
            AvgModeButton.SetMultilineLabels(SoftpanelResources.AverageMode);
            AvgModeButton.Name = "AvgModeButton";
            AvgModeButton.UserEnabled = false;
            AvgModeButton.Visible = true;
            AvgModeButton.SelectedKeyState = false;
            // Each label maps to an ExpRepeat value, and the selection is written into the Average
            // Mode enum parameter.
            AvgModeButton.AddElement(SoftpanelResources.Exp, ExpRepeatParameter.ExpRepeat.Exp);
            AvgModeButton.AddElement(SoftpanelResources.Repeat, ExpRepeatParameter.ExpRepeat.Repeat);
            AvgModeButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");

            OBWPercentPwrButton.ButtonStyle = ActiveFunctionStyle.Normal;
            OBWPercentPwrButton.Enabled = true;
            OBWPercentPwrButton.KeyState = SoftKeyStates.Normal;
            OBWPercentPwrButton.HelpContext = 6515;
            OBWPercentPwrButton.SetMultilineLabels(SoftpanelResources.PercentOfObwPower);
            OBWPercentPwrButton.Name = "OBWPercentPwrButton";
            OBWPercentPwrButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("OBW Percent Pwr");
            OBWPercentPwrButton.UserEnabled = false;
            OBWPercentPwrButton.Visible = true;
            OBWPercentPwrButton.SelectedKeyState = false;

            PowerRefButton.ButtonStyle = OneOfNBranchStyle.Normal;
            PowerRefButton.KeyState = SoftKeyStates.Normal;
            PowerRefButton.Name = "PowerRefButton";
            PowerRefButton.SetMultilineLabels(SoftpanelResources.PowerRef);
            // Starting readback only; UpdatePowerRefSoftKey overwrites it from Power Ref Type at
            // the end of construction.
            PowerRefButton.Readback1 = SoftpanelResources.TotalPower;
            // This key opens ObwPowerRefPanelInfo rather than editing a value in place.
            PowerRefButton.BranchContext = new SoftPanelActivationInfo(typeof(ObwPowerRefPanelInfo));
            PowerRefButton.Enabled = true;
            PowerRefButton.Visible = true;
            PowerRefButton.UserEnabled = false;
            PowerRefButton.SelectedKeyState = false;
            PowerRefButton.HelpContext = 6566;

            XdBButton.ButtonStyle = ActiveFunctionStyle.Normal;
            XdBButton.Enabled = true;
            XdBButton.KeyState = SoftKeyStates.Normal;
            XdBButton.HelpContext = 6516;
            XdBButton.SetMultilineLabels(SoftpanelResources.xdB);
            XdBButton.Name = "XdBButton";
            XdBButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("x DB");
            XdBButton.UserEnabled = false;
            XdBButton.Visible = true;
            XdBButton.SelectedKeyState = false;

            IfGainButton.HelpContext = 6552;
            IfGainButton.KeyState = SoftKeyStates.Normal;
            IfGainButton.SetMultilineLabels(SoftpanelResources.IfGain);
            IfGainButton.Name = "IfGainButton";
            IfGainButton.SelectedKeyState = false;
            IfGainButton.UserEnabled = false;
            // Visibility is read once from IoUtils here, and nothing in this class changes it
            // later.
            IfGainButton.Visible = IoUtils.IFGainIsAvailable;
            // OnIfGainPanel_Activated travels with the branch target so the IF gain panel can be
            // given this measurement's help IDs.
            IfGainButton.BranchContext = new SoftPanelActivationInfo(typeof(IfGainPanelInfo), new EventHandler(OnIfGainPanel_Activated));

            OBWLimtButton.BinaryLeftText = SoftpanelResources.On;
            OBWLimtButton.BinaryRightText = SoftpanelResources.Off;
            OBWLimtButton.ButtonStyle = ActiveFunctionStyle.Binary;
            OBWLimtButton.HelpContext = 6519;
            OBWLimtButton.KeyState = SoftKeyStates.Normal;
            OBWLimtButton.SetMultilineLabels(SoftpanelResources.Limit);
            OBWLimtButton.Name = "OBWLimtButton";
            // Binary style: the value side edits the Limit frequency, while the On/Off side
            // toggles Limit State.
            OBWLimtButton.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("Limit");
            OBWLimtButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Limit State");
            OBWLimtButton.SelectedKeyState = false;
            OBWLimtButton.UserEnabled = false;
            OBWLimtButton.SelectedKeyState = false;

            MeasPresetButton.HelpContext = 6520;
            MeasPresetButton.KeyState = SoftKeyStates.Normal;
            MeasPresetButton.SetMultilineLabels(SoftpanelResources.MeasPreset);
            MeasPresetButton.Name = "MeasPresetButton";
            MeasPresetButton.SelectedKeyState = false;
            MeasPresetButton.UserEnabled = false;
            // The only key wired to a click handler in this panel; its action depends on
            // ParentMeas having been found in args.
            MeasPresetButton.Click += new EventHandler(OnMeasPreset);


            //
            // Configure soft panel
            //
            Name = "MeasSetupPanel";
            Title = SoftpanelResources.MeasSetupTitle;
            HelpContext = 6551;
        }

        protected virtual void AddSoftkeys()
        {
            // Add order fixes each key's slot, and blank keys hold empty positions. With three
            // blanks, Meas Preset lands in the twelfth slot.
            Add(AvgNumberButton);
            Add(AvgModeButton);
            AddBlankKey();
            Add(OBWPercentPwrButton);
            Add(PowerRefButton);
            Add(XdBButton);
            Add(IfGainButton);
            Add(OBWLimtButton);
            AddBlankKey();
            AddBlankKey();
            AddBlankKey();
            Add(MeasPresetButton);
        }

        protected void OnMeasPreset(object sender, EventArgs e)
        {
            AssertUtil.DebugAssert("OBW MeasSetupPanelInfo", ParentMeas != null);

            // The assert fires only in debug builds. This guard makes a press with no measurement
            // do nothing instead of throwing.
            if (ParentMeas != null)
            {
                ParentMeas.Preset();
            }
        }

        void OnIfGainPanel_Activated(object sender, EventArgs ea)
        {
            // A sender that is not an IfGainPanelInfo is ignored.
            IfGainPanelInfo sPanel = sender as IfGainPanelInfo;

            if (sPanel != null)
            {
                sPanel.HelpContext = 6552;
                sPanel.IfGainAuto.HelpContext = 6517;
                // High and low gain share one help ID.
                sPanel.HighGain.HelpContext = 6518;
                sPanel.LowGain.HelpContext = 6518;
            }
        }

        void UpdateIfGainSoftkey(object sender, EventArgs e)
        {
            IBooleanParameter ifGainAuto = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            IBooleanParameter ifGain = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");

            // Auto mirrors IFGainAuto. The readback shows High when IFGain is true and Low
            // otherwise, whether or not auto is on.
            IfGainButton.Auto = ifGainAuto.Value;
            if (ifGain.Value)
                IfGainButton.Readback1 = SoftpanelResources.HighGainReadback;
            else
                IfGainButton.Readback1 = SoftpanelResources.LowGainReadback;
        }

        void UpdatePowerRefSoftKey(object sender, EventArgs e)
        {
            IEnumParameter powerRef = _dataDictionary.SafeGet<IEnumParameter>("Power Ref Type");

            // Only the two PowerRef cases have labels; any other value leaves the previous
            // readback in place.
            switch ((PowerRef)powerRef.Value)
            {
                case PowerRef.TotalPower:
                    PowerRefButton.Readback1 = SoftpanelResources.TotalPower;
                    break;
                case PowerRef.OBWPower:
                    PowerRefButton.Readback1 = SoftpanelResources.OBWPower;
                    break;
            }
        }
    }
}
