/*
 * Builds the Meas Setup soft-key panel for the Sem measurement. The constructor takes an optional
 * measurement and an optional reference-channel subpanel from its arguments, then creates and
 * styles every key. InitializePanelInfo binds those keys to named parameters in the data
 * dictionary and adds them to the panel in display order. It also subscribes to "RrcFilter" and
 * "Radio Device" changes, which refresh the Method readback and the Limit State enabling. Because
 * BindData uses the keys directly, InitializeSoftKeyInfos must have run before InitializePanelInfo
 * is called. Subclasses can override the binding, the layout, the key setup and the radio-device
 * reaction, and can call CreateNonContiguousMeasRegion to build one more key.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.Sem;
using Agilent.SA.MAC;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Ofdm;
using Agilent.SA.Measurements.Ofdm.UI;
using Agilent.SA.Measurements.Obw.UI;
using Agilent.SA.Measurements.Modacc.UI;
using Agilent.SA.Measurements.Channel.UI;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.PresentationCommon;
using Agilent.SA.Types;
using Agilent.SA.UICommon;
using Agilent.SA.Measurements.IF.UI;
using Agilent.SA.Measurements.Msr;
using Keysight.SA.Data;
using Keysight.SA.Data.Validation;

namespace Agilent.SA.Measurements.Sem
{
    using InterferenceRegionType = Agilent.SA.MAC.Sem.InterferenceRegionType;
    /// <summary>
    /// MeasSetup SoftPanelInfo for Sem Measurement.
    /// </summary>
    ///
    public class MeasSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Set from the first constructor argument and left null when that argument is missing or
        /// is not a MeasurementBase. OnMeasPreset tolerates null, and the value is also handed to
        /// the Offset Limits subpanel.
        /// </summary>
        protected Agilent.SA.Application.MeasurementBase Meas;

        /// <summary>
        /// Branch target for the Reference Channel key. It is set only in the constructor, either
        /// from the second argument or from a default that opens RefChannelPanelInfo.
        /// </summary>
        private readonly SoftPanelActivationInfo _refChannelPanelInfo;
        /// <summary>
        /// Stays null until CreateNonContiguousMeasRegion runs, and this class never adds it to the
        /// panel.
        /// </summary>
        protected IRotarySoftKeyInfo _nonContiguousMeasRegion;

        #region Public Properties
        /// <summary>
        /// Average/Hold Number SoftKey for Sem Measurement.
        /// </summary>
        ///
        protected internal IActiveFunctionSoftKeyInfo AvgHoldNumButton
        {
            get;
            private set;
        }

        /// <summary>
        /// Meas Type SoftKey for Sem Measurement.
        /// </summary>
        ///
        protected internal IOneOfNBranchSoftKeyInfo MeasTypeButton
        {
            get;
            private set;
        }

        /// <summary>
        /// Reference Channel SoftKey for Sem Measurement.
        /// </summary>
        ///
        protected internal IBranchSoftKeyInfo RefChannelButton
        {
            get;
            private set;
        }

        /// <summary>
        /// Offset Limits SoftKey for Sem Measurement.
        /// </summary>
        ///
        public IBranchSoftKeyInfo OffsetLimitsButton
        {
            get;
            private set;
        }

        /// <summary>
        /// Limit State SoftKey for Sem Measurement.
        /// </summary>
        ///
        protected internal IRotarySoftKeyInfo LimitStateButton
        {
            get;
            private set;
        }

        /// <summary>
        /// Method SoftKey for Sem Measurement.
        /// </summary>
        ///
        protected internal IOneOfNBranchSoftKeyInfo RrcFilterButton
        {
            // Its readback text is rewritten by OnRrcFilterChanged each time the "RrcFilter"
            // boolean changes.
            get;
            private set;
        }

        /// <summary>
        /// Filter Alpha SoftKey for Sem Measurement.
        /// </summary>
        ///
        protected internal IActiveFunctionSoftKeyInfo FilterAlphaButton
        {
            get;
            private set;
        }

        /// <summary>
        /// Sweep Type Rules Softkey for Sem measurement.
        /// </summary>
        ///
        protected internal IRotarySoftKeyInfo SweepTypeRuleButton
        {
            get;
            private set;
        }

        /// <summary>
        /// Measurement Preset Softkey for Sem measurement.
        /// </summary>
        ///
        protected internal IGreenSoftKeyInfo MeasPresetButton
        {
            get;
            private set;
        }
        #endregion

        /// <summary>
        /// InitializeSoftKeyInfos is virtual and is called here, so a subclass override runs before
        /// the subclass's own constructor body and cannot rely on fields that body assigns.
        /// </summary>
        public MeasSetupPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            // The cast uses "as", so an argument of any other type leaves Meas null instead of
            // throwing.
            if (args != null && args.Length != 0)
                Meas = args[0] as MeasurementBase;

            if (args != null && args.Length > 1)
                _refChannelPanelInfo = args[1] as SoftPanelActivationInfo;

            // Falls back to the default panel when args is null, has only one element, or its
            // second element is not a SoftPanelActivationInfo.
            if (_refChannelPanelInfo == null)
                _refChannelPanelInfo =
                    new SoftPanelActivationInfo(typeof (RefChannelPanelInfo));

            // Must run after _refChannelPanelInfo and Meas are set, because RefChannelButton and
            // OffsetLimitsButton take their branch contexts from those two fields during key
            // setup.
            InitializeSoftKeyInfos();
        }

        public override void InitializePanelInfo()
        {
            // Base initialization runs first, then parameters are bound, then keys are added, so
            // each key already carries its parameter when it joins the panel.
            base.InitializePanelInfo();
            BindData();
            AddSoftkeys();

            // Keeps the Method key's readback text in step with the boolean that MethodPanelInfo
            // writes.
            AddEventInfo(_dataDictionary["RrcFilter"],
                 OnRrcFilterChanged, "AfterValueChanged", true);

            // OnRadioDeviceChanged decides whether Limit State stays usable for the selected
            // device.
            AddEventInfo(_dataDictionary["Radio Device"], 
                OnRadioDeviceChanged, "AfterValueChanged", true);

            // Check for additional events to process
            if (ConstructorArgs != null && ConstructorArgs.Length > 1)
            {
                // Every EventHandler among the constructor arguments is invoked once, with this
                // panel as the sender. For example, with { meas, refPanel, handler } only the
                // handler is called. When there is a single argument, the guard above skips the
                // loop even if that argument is a handler.
                foreach (object item in ConstructorArgs)
                {
                    EventHandler itemEvent = item as EventHandler;
                    if (itemEvent != null)
                        itemEvent(this, EventArgs.Empty);
                }

            }
        }

        /// <summary>
        /// Binds each key to its data-dictionary parameter by name. The buttons must already exist
        /// from InitializeSoftKeyInfos.
        /// </summary>
        protected virtual void BindData()
        {
            AvgHoldNumButton.SelectedDataParameter = _dataDictionary.
                                SafeGet<IIntParameter>("SemAverageNumber");
            AvgHoldNumButton.SelectedBooleanParameter = _dataDictionary.
                                SafeGet<IBooleanParameter>("SemAverageState");

            MeasTypeButton.SelectedEnumParameter = _dataDictionary.
                                SafeGet<IEnumParameter>("MeasType");

            FilterAlphaButton.SelectedDataParameter = _dataDictionary.
                               SafeGet<IDoubleParameter>("FilterAlpha");

            // Limit State uses a plain indexer with an "as" cast, and the same parameter serves
            // both as the rotary element and as the selected parameter.
            var limitState = _dataDictionary["LimitState"] as IEnumParameter;
            LimitStateButton.AddElement(limitState);
            LimitStateButton.SelectedEnumParameter = limitState;

            var sweepTypeRule = _dataDictionary.SafeGet<IEnumParameter>("SweepTypeRule");
            SweepTypeRuleButton.AddElement(sweepTypeRule);
            SweepTypeRuleButton.SelectedEnumParameter = sweepTypeRule;
            // Visibility is copied from the parameter's Enabled flag only at bind time. Later
            // changes to that flag are not followed here.
            SweepTypeRuleButton.Visible = sweepTypeRule.Enabled;
        }

        /// <summary>
        /// Wired to MeasPresetButton.Click. It does nothing when no measurement was supplied.
        /// </summary>
        protected void OnMeasPreset(object sender, EventArgs e)
        {
            if (Meas != null) Meas.Preset();
        }

        /// <summary>
        /// Creates each key through the factory and sets its style, labels and help context. It
        /// also gives the three branch keys their target subpanels and sets the panel's own name
        /// and title.
        /// </summary>
        protected virtual void InitializeSoftKeyInfos()
        {
            AvgHoldNumButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(AvgHoldNumButton);
            MeasTypeButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(MeasTypeButton);
            RefChannelButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(RefChannelButton);
            OffsetLimitsButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(OffsetLimitsButton);
            LimitStateButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(LimitStateButton);

            AvgHoldNumButton.BinaryLeftText = SoftpanelResources.On;
            AvgHoldNumButton.BinaryRightText = SoftpanelResources.Off;
            AvgHoldNumButton.ButtonStyle = ActiveFunctionStyle.Binary;
            AvgHoldNumButton.HelpContext = 9012;
            AvgHoldNumButton.KeyState = SoftKeyStates.On;
            AvgHoldNumButton.SetMultilineLabels(SoftpanelResources.AverageHoldNumber);
            AvgHoldNumButton.SelectedKeyState = false;
            AvgHoldNumButton.UserEnabled = false;

            MeasTypeButton.ButtonStyle = OneOfNBranchStyle.Menu;
            MeasTypeButton.HelpContext = 9013;
            MeasTypeButton.KeyState = SoftKeyStates.On;
            MeasTypeButton.SetMultilineLabels(SoftpanelResources.MeasType);
            MeasTypeButton.SelectedKeyState = false;
            MeasTypeButton.UserEnabled = false;
            // Pressing Meas Type opens MeasTypePanelInfo, whose three keys set the "MeasType"
            // parameter.
            MeasTypeButton.BranchContext = new SoftPanelActivationInfo(typeof(MeasTypePanelInfo));

            RefChannelButton.HelpContext = 9063;
            RefChannelButton.KeyState = SoftKeyStates.On;
            RefChannelButton.SetMultilineLabels(SoftpanelResources.RefChannel);
            RefChannelButton.SelectedKeyState = false;
            RefChannelButton.UserEnabled = false;
            // Uses the injected reference-channel panel, or the RefChannelPanelInfo default chosen
            // in the constructor.
            RefChannelButton.BranchContext = _refChannelPanelInfo;

            OffsetLimitsButton.ButtonStyle = BranchStyle.Menu;
            OffsetLimitsButton.HelpContext = 9065;
            OffsetLimitsButton.KeyState = SoftKeyStates.On;
            OffsetLimitsButton.SetMultilineLabels(SoftpanelResources.OffsetLimits);
            OffsetLimitsButton.SelectedKeyState = false;
            OffsetLimitsButton.UserEnabled = false;
            // The measurement is captured at this point, so the Offset Limits subpanel receives
            // whatever Meas held when the constructor ran.
            OffsetLimitsButton.BranchContext = new SoftPanelActivationInfo(typeof (OffsetLimitsPanelInfo), new object[]{Meas});

            LimitStateButton.ButtonStyle = RotaryStyle.Menu;
            LimitStateButton.HelpContext = 9011;
            LimitStateButton.KeyState = SoftKeyStates.On;
            LimitStateButton.SetMultilineLabels(SoftpanelResources.LimitState);
            LimitStateButton.SelectedKeyState = false;
            LimitStateButton.UserEnabled = false;
            // Limit State starts hidden. BindData does not change its visibility, and
            // OnRadioDeviceChanged toggles only Enabled.
            LimitStateButton.Visible = false;

            RrcFilterButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(RrcFilterButton);
            FilterAlphaButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(FilterAlphaButton);
            MeasPresetButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(MeasPresetButton);
            SweepTypeRuleButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(SweepTypeRuleButton);

            RrcFilterButton.HelpContext = 9034;
            RrcFilterButton.KeyState = SoftKeyStates.On;
            RrcFilterButton.ButtonStyle = OneOfNBranchStyle.Menu;
            RrcFilterButton.SetMultilineLabels(SoftpanelResources.Method);
            RrcFilterButton.SelectedKeyState = false;
            // Left empty here. The key's visible state text comes from Readback1, which
            // OnRrcFilterChanged sets.
            RrcFilterButton.SupplementalText = null;
            RrcFilterButton.UserEnabled = false;
            // Pressing Method opens MethodPanelInfo, which writes the same "RrcFilter" boolean
            // this panel watches.
            RrcFilterButton.BranchContext = new SoftPanelActivationInfo(typeof(MethodPanelInfo));

            FilterAlphaButton.ButtonStyle = ActiveFunctionStyle.Energized;
            FilterAlphaButton.HelpContext = 9035;
            FilterAlphaButton.KeyState = SoftKeyStates.On;
            FilterAlphaButton.SetMultilineLabels(SoftpanelResources.FilterAlpha);
            FilterAlphaButton.SelectedKeyState = false;
            FilterAlphaButton.UserEnabled = false;

            SweepTypeRuleButton.ButtonStyle = RotaryStyle.Menu;
            SweepTypeRuleButton.HelpContext = 9114;
            SweepTypeRuleButton.KeyState = SoftKeyStates.On;
            SweepTypeRuleButton.SetMultilineLabels(SoftpanelResources.SweepTypeRules);
            SweepTypeRuleButton.SelectedKeyState = false;
            SweepTypeRuleButton.UserEnabled = false;

            MeasPresetButton.HelpContext = 9036;
            MeasPresetButton.Click = OnMeasPreset;
            MeasPresetButton.KeyState = SoftKeyStates.On;

            MeasPresetButton.SetMultilineLabels(SoftpanelResources.MeasPreset);
            MeasPresetButton.SelectedKeyState = false;
            MeasPresetButton.UserEnabled = false;
            MeasPresetButton.Position = 5;

            Name = "MeasSetupPanel";
            Title = SoftpanelResources.MeasSetupTitle;
            HelpContext = 9062;
        }

        //Private helper function to set active function value
        private void OnRrcFilterChanged(object sender, EventArgs ea)
        {
            // Maps the boolean to readback text: true shows RrcWeight and false shows IntegBw.
            // This matches the ButtonData values used in MethodPanelInfo.
            IBooleanParameter rrcFilter = _dataDictionary.
                                SafeGet<IBooleanParameter>("RrcFilter");

            RrcFilterButton.Readback1 = rrcFilter.Value ?
               SoftpanelResources.RrcWeight :
               SoftpanelResources.IntegBw;
        }
        
        /// <summary>
        /// Enables Limit State only when the device is BTS. Any other device disables it. A sender
        /// that is not an IEnumParameter leaves the key unchanged.
        /// </summary>
        protected virtual void OnRadioDeviceChanged(object sender, EventArgs ea)
        {
            var radioDevice = sender as IEnumParameter;
            if (radioDevice != null)
            {
                LimitStateButton.Enabled =
                    (RadioDevice) radioDevice.Value == RadioDevice.BTS;
            }
        }

        //Helper function to add all the softkeys
        protected virtual void AddSoftkeys()
        {
            // The order here is the display order: five keys, a page break, a blank key, then four
            // more keys, with Meas Preset last.
            Add(AvgHoldNumButton);
            Add(MeasTypeButton);
            Add(RefChannelButton);
            Add(OffsetLimitsButton);
            Add(LimitStateButton);
            AddPageBreak();
            AddBlankKey();
            Add(SweepTypeRuleButton);
            Add(RrcFilterButton);
            Add(FilterAlphaButton);
            Add(MeasPresetButton);
        }

        /// <summary>
        /// Builds a rotary key with two choices, "Inner" and "Outer", mapped to
        /// InterferenceRegionType values and bound to the "NonContiguousMeasRegion" parameter. The
        /// caller must add the key to a panel itself. Calling this again replaces the field with a
        /// new instance.
        /// </summary>
        protected void CreateNonContiguousMeasRegion()
        {
            _nonContiguousMeasRegion = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_nonContiguousMeasRegion);
            _nonContiguousMeasRegion.AddElement("Inner", InterferenceRegionType.InnerOnly);
            _nonContiguousMeasRegion.AddElement("Outer", InterferenceRegionType.OuterOnly);
            _nonContiguousMeasRegion.ButtonStyle = RotaryStyle.Menu;
            _nonContiguousMeasRegion.Enabled = true;
            _nonContiguousMeasRegion.HelpContext = 9108;
            _nonContiguousMeasRegion.KeyState = SoftKeyStates.On;
            _nonContiguousMeasRegion.SetMultilineLabels(SoftpanelResources.NonContiguousMeasRegion);
            _nonContiguousMeasRegion.Name = "_nonContiguousMeasRegion";
            _nonContiguousMeasRegion.UserEnabled = true;
            _nonContiguousMeasRegion.Visible = true;
            _nonContiguousMeasRegion.SelectedEnumParameter =
                _dataDictionary.SafeGet<IEnumParameter>("NonContiguousMeasRegion");
        }
    }
}
