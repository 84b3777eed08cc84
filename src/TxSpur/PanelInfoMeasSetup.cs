/*
 * Builds the Meas Setup soft panel of the Transmit Spurious measurement, with keys for average
 * count and state, average mode, average type, meas type, IF gain, limit value and unit, and a
 * meas preset. The constructor keeps its arguments so that the average-type and IF-gain keys can
 * pass them unchanged to the sub-panels they branch to. It then creates the keys and registers
 * OnActivated to run when the panel is activated. ConnectEvents and DisconnectEvents attach and
 * detach readback handlers on the SetupAverageType, IFGainAuto and IFGain parameters. Those
 * handlers post their updates to the panel's UI thread through SafeBeginInvoke.
 */
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.TxSpur
{
    using System;
    using System.Windows.Forms;
    using Utils;
    using Application;
    using AppCommon;
    using Application.ResourceCatalog;
    using InstInterfaces;
    using Serialize;

    /// <summary>
    /// This class defines the Meas Setup softpanel of the Transmit Spurious measurement.  
    /// </summary>
    public class PanelInfoMeasSetup : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_averageNumberButton;     // Active key 
        private IRotarySoftKeyInfo m_averageModeButton;               // ON/OFF   
        private IOneOfNBranchSoftKeyInfo m_averageTypeButton;         // Branch to sub-softpanel PanelInfoAvgType   
        /// <summary>
        /// Rotary key whose elements and selected value both come from the "SetupMeasType" enum
        /// parameter.
        /// </summary>
        private IRotarySoftKeyInfo m_measTypeButton;
        /// <summary>
        /// Shows an auto state bound to "IFGainAuto" and a readback taken from the "IFGain" value;
        /// it branches to IfGainGsmEdgePanelInfo.
        /// </summary>
        private IAutoOneOfNSoftKeyInfo m_ifGainButton;
        private IActiveFunctionSoftKeyInfo m_limitsButton;            // Binary for limits dBm/dBc 
        private IGreenSoftKeyInfo m_measPreset;                       // Reset Meas setting back to default 
        private object[] m_formatPanelInfoArg;                        // keep track of the panel info args for the sub-panels. 

        /// <summary>
        /// Constructor
        /// </summary>
        public PanelInfoMeasSetup(IDataDictionary data, Object[] constructorArgs)
            : base(data, constructorArgs)
        {
            // Stored before InitializeMeasSetupPanel runs, because the two BranchContexts built
            // there pass this array on to the sub-panels.
            m_formatPanelInfoArg = constructorArgs;
            // Index 0 must hold a MeasFormat, here and in PanelInfoAvgType, which receives the
            // same array.
            MeasFormat format = (MeasFormat)m_formatPanelInfoArg[0];
            this._morePageAuto = true;

            this.InitializeMeasSetupPanel(format);
            this.Name = "MeasSetupPanel";
            this.Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MeasSetup);
            this.HelpContext = format == MeasFormat.Gsm ? 15522 : 12022;
            // OnActivated refreshes the limits toggle and both readbacks from the current
            // parameter values.
            this.ActiveContext = this.OnActivated;
        }

        /// <summary>
        /// Every lookup is null-checked, so a missing entry or one of another type (the `as` cast
        /// gives null) leaves that handler unsubscribed instead of throwing.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IEnumParameter averageType = _dataDictionary.SafeGet("SetupAverageType") as IEnumParameter;
            if (averageType != null)
            {
                averageType.AfterValueChanged += this.UpdateAverageTypeKey;
            }

            IBooleanParameter ifgAuto = _dataDictionary.SafeGet("IFGainAuto") as IBooleanParameter;
            if (ifgAuto != null)
            {
                // IFGainAuto and IFGain both trigger the same readback refresh; the handler itself
                // reads only IFGain.
                ifgAuto.AfterValueChanged += this.UpdateIfGainReadback;
            }

            IBooleanParameter ifGain = _dataDictionary.SafeGet("IFGain") as IBooleanParameter;
            if (ifGain != null)
            {
                ifGain.AfterValueChanged += this.UpdateIfGainReadback;
            }

        }

        /// <summary>
        /// Removes exactly the handlers ConnectEvents added, so parameter changes stop calling into
        /// this panel after it is disconnected.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter averageType = _dataDictionary.SafeGet("SetupAverageType") as IEnumParameter;
            if (averageType != null)
            {
                averageType.AfterValueChanged -= this.UpdateAverageTypeKey;
            }

            IBooleanParameter ifgAuto = _dataDictionary.SafeGet("IFGainAuto") as IBooleanParameter;
            if (ifgAuto != null)
            {
                ifgAuto.AfterValueChanged -= this.UpdateIfGainReadback;
            }

            IBooleanParameter ifGain = _dataDictionary.SafeGet("IFGain") as IBooleanParameter;
            if (ifGain != null)
            {
                ifGain.AfterValueChanged -= this.UpdateIfGainReadback;
            }

        }

        private void InitializeMeasSetupPanel(MeasFormat format)
        {
            //Create the Average Number button
            this.m_averageNumberButton = SoftKeyInfoFactory.CreateInstance(this.m_averageNumberButton);
            // The binary On/Off part of this key is bound to "Average State", and the numeric part
            // is bound to "Average Number".
            this.m_averageNumberButton.BinaryVisible = true;
            this.m_averageNumberButton.BinaryLeftText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.On); ;
            this.m_averageNumberButton.BinaryRightText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Off); ;
            this.m_averageNumberButton.ButtonStyle = ActiveFunctionStyle.Text;
            this.m_averageNumberButton.Enabled = true;
            this.m_averageNumberButton.KeyState = SoftKeyStates.Actionable;
            this.m_averageNumberButton.LabelText1 = "Avg/Hold Num";
            this.m_averageNumberButton.Name = "m_averageNumberButton";
            this.m_averageNumberButton.UserEnabled = false;
            this.m_averageNumberButton.InAllPages = false;
            // The `as` result is null for a non-numeric entry, and the cast to IParameter passes
            // that null on.
            this.m_averageNumberButton.SelectedDataParameter = (IParameter)(this._dataDictionary["Average Number"] as INumericParameter);
            this.m_averageNumberButton.SelectedBooleanParameter = this._dataDictionary["Average State"] as IBooleanParameter;
            this.m_averageNumberButton.HelpContext = format == MeasFormat.Gsm ? 15510 : 12010;

            //Create the Average Mode button
            this.m_averageModeButton = SoftKeyInfoFactory.CreateInstance(this.m_averageModeButton);
            this.m_averageModeButton.ButtonStyle = RotaryStyle.TwoElement;
            this.m_averageModeButton.Enabled = true;
            this.m_averageModeButton.KeyState = SoftKeyStates.Actionable;
            this.m_averageModeButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.AvgMode);
            this.m_averageModeButton.Name = "m_averageModeButton";
            this.m_averageModeButton.UserEnabled = false;
            this.m_averageModeButton.Visible = true;
            // Two elements to match the TwoElement style: Exp maps to ExpRepeat.Exp and Repeat
            // maps to ExpRepeat.Rep in the "Average Mode" parameter.
            this.m_averageModeButton.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Exp), ExpRepeatParameter.ExpRepeat.Exp);
            this.m_averageModeButton.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Repeat), ExpRepeatParameter.ExpRepeat.Rep);
            this.m_averageModeButton.SelectedEnumParameter = this._dataDictionary["Average Mode"] as IEnumParameter;
            this.m_averageModeButton.HelpContext = format == MeasFormat.Gsm ? 15511 : 12011;

            //Create the Average Type button
            this.m_averageTypeButton = SoftKeyInfoFactory.CreateInstance(this.m_averageTypeButton);
            this.m_averageTypeButton.ButtonStyle = OneOfNBranchStyle.Normal;
            this.m_averageTypeButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.AvgType);
            this.m_averageTypeButton.Enabled = true;
            this.m_averageTypeButton.KeyState = SoftKeyStates.Actionable;
            this.m_averageTypeButton.Name = "m_averageTypeButton";
            this.m_averageTypeButton.UserEnabled = false;
            this.m_averageTypeButton.Visible = true;
            // Opens PanelInfoAvgType with this panel's own constructor arguments, so the sub-panel
            // receives the same MeasFormat at index 0.
            this.m_averageTypeButton.BranchContext = new SoftPanelActivationInfo(typeof(PanelInfoAvgType), m_formatPanelInfoArg);
            // Bound to the same "SetupAverageType" parameter that the sub-panel's one-of-N list
            // uses; the readback for it is written by UpdateAverageTypeKey.
            this.m_averageTypeButton.SelectedEnumParameter = this._dataDictionary["SetupAverageType"] as IEnumParameter;
            this.m_averageTypeButton.HelpContext = format == MeasFormat.Gsm ? 15512 : 12012;


            //Create the Meas Type button
            this.m_measTypeButton = SoftKeyInfoFactory.CreateInstance(this.m_measTypeButton);
            this.m_measTypeButton.ButtonStyle = RotaryStyle.TwoElement;
            this.m_measTypeButton.Enabled = true;
            this.m_measTypeButton.KeyState = SoftKeyStates.Actionable;
            this.m_measTypeButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MeasType);
            this.m_measTypeButton.Name = "m_measTypeButton";
            this.m_measTypeButton.UserEnabled = false;
            this.m_measTypeButton.Visible = true;
            

            // Elements are taken from the enum parameter itself instead of being added one by one
            // as on the Average Mode key.
            this.m_measTypeButton.AddElement(this._dataDictionary["SetupMeasType"] as IEnumParameter);
            this.m_measTypeButton.SelectedEnumParameter = this._dataDictionary["SetupMeasType"] as IEnumParameter;
            this.m_measTypeButton.HelpContext = format == MeasFormat.Gsm ? 15513 : 12013;

            //Create the IFGain button
            this.m_ifGainButton = SoftKeyInfoFactory.CreateInstance(this.m_ifGainButton);
            this.m_ifGainButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.IfGain);
            this.m_ifGainButton.KeyState = SoftKeyStates.Actionable;
            this.m_ifGainButton.Name = "m_ifGainButton";
            // Initial readback only; UpdateIfGainReadback replaces it when the panel activates or
            // when IFGain or IFGainAuto change.
            this.m_ifGainButton.Readback1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.LowGain);
            this.m_ifGainButton.Enabled = true;
            this.m_ifGainButton.UserEnabled = false;
            // IoUtils.IFGainIsAvailable is read once, during construction, and decides whether the
            // key is shown.
            this.m_ifGainButton.Visible = IoUtils.IFGainIsAvailable;
            this.m_ifGainButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            this.m_ifGainButton.BranchContext = new SoftPanelActivationInfo(typeof(IfGainGsmEdgePanelInfo), m_formatPanelInfoArg);
            this.m_ifGainButton.HelpContext = format == MeasFormat.Gsm ? 15514 : 12014;

            //Create the Limit button.
            this.m_limitsButton = SoftKeyInfoFactory.CreateInstance(m_limitsButton);
            this.m_limitsButton.BinaryVisible = true;
            // The left text (dBm) corresponds to BinaryToggle = true in OnActivated, and the right
            // text (dBc) to false.
            this.m_limitsButton.BinaryLeftText = "dBm";
            this.m_limitsButton.BinaryRightText = "dBc";
            this.m_limitsButton.ButtonStyle = ActiveFunctionStyle.Binary;
            this.m_limitsButton.Enabled = true;
            this.m_limitsButton.KeyState = SoftKeyStates.Actionable;
            this.m_limitsButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Limit);
            this.m_limitsButton.Name = "m_limitsButton";
            this.m_limitsButton.UserEnabled = false;
            this.m_limitsButton.InAllPages = false;
            // The limit's number comes from "SetupLimitValue", and its unit selection comes from
            // "SetupLimitValueType".
            this.m_limitsButton.SelectedDataParameter = (IParameter)(_dataDictionary["SetupLimitValue"] as INumericParameter);
            this.m_limitsButton.SelectedEnumParameter = this._dataDictionary["SetupLimitValueType"] as IEnumParameter;
            this.m_limitsButton.HelpContext = format == MeasFormat.Gsm ? 15517 : 12017;

            //Create the Preset for Meas setup.
            this.m_measPreset = SoftKeyInfoFactory.CreateInstance(this.m_measPreset);
            this.m_measPreset.ButtonStyle = GreenButtonStyle.Text;
            this.m_measPreset.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MeasPreset);
            this.m_measPreset.KeyState = SoftKeyStates.Actionable;
            this.m_measPreset.Name = "m_measPreset";
            this.m_measPreset.HelpContext = format == MeasFormat.Gsm ? 15518 : 12018;
            // The preset key has no bound parameter; its only effect comes from this click
            // handler.
            this.m_measPreset.Click = this.OnMeasPresetClick;

            // Keys are added in this order: average number, mode, type, meas type, IF gain,
            // limits, preset.
            this.Add(m_averageNumberButton);
            this.Add(m_averageModeButton);
            this.Add(m_averageTypeButton);
            this.Add(m_measTypeButton);
            this.Add(m_ifGainButton);
            this.Add(m_limitsButton);
            this.Add(m_measPreset);
        }

        /// <summary>
        /// Runs on activation. It sets the limits toggle from the stored unit and then refreshes
        /// the average-type and IF-gain readbacks.
        /// </summary>
        private void OnActivated(object sender, EventArgs ea)
        {
            //Set correct toggle state for the Limits button.
            IEnumParameter param = this._dataDictionary.SafeGet("SetupLimitValueType") as IEnumParameter;

            if (param != null)
            {
                // dBm sets the toggle to true; any other LimitValueType sets it to false. A null
                // parameter leaves the toggle as it was.
                if ((LimitValueType)param.Value == LimitValueType.dBm)
                {
                    (this.m_limitsButton.SoftKey as ActiveFunctionButton).BinaryToggle = true;
                }
                else
                {
                    (this.m_limitsButton.SoftKey as ActiveFunctionButton).BinaryToggle = false;
                }
            }

            // Both handlers ignore sender and e, so passing this and EventArgs.Empty is enough to
            // force a refresh.
            UpdateAverageTypeKey(this, EventArgs.Empty);
            UpdateIfGainReadback(this, EventArgs.Empty);
        }

        /// <summary>
        /// Meas Preset button click.
        /// </summary>
        protected void OnMeasPresetClick(object sender, EventArgs e)
        {
            // The preset is requested only while AppHelpProvider.State is false; otherwise the
            // click does nothing.
            if (AppHelpProvider.State == false)
            {
                IStateManager stateManager = InstrumentServiceProvider.GetService<IStateManager>();
                if (stateManager != null)
                {
                    // This requests a measurement preset from the state manager. If that service is
                    // unavailable, nothing happens.
                    stateManager.Preset(PresetType.Measurement);
                }
            }
        }

        /// <summary>
        /// Updates the AverageType key's readback. This method may be called in a non ui-thread context.
        /// </summary>
        private void UpdateAverageTypeKey(object sender, EventArgs e)
        {
            // The work is wrapped in a delegate and posted to the SoftPanel's thread. The
            // parameter is read inside the delegate, so the readback reflects the value at the
            // time the delegate runs rather than when the event fired.
            MethodInvoker mi = delegate
            {
                IEnumParameter averageType = _dataDictionary.SafeGet("SetupAverageType") as IEnumParameter;
                if (averageType != null)
                {
                    // Each AverageType value is turned into a pair of readback lines; a null or
                    // non-enum parameter leaves both lines unchanged.
                    switch ((AverageType)averageType.Value)
                    {
                        case AverageType.LogPowerAverage:
                            {
                                m_averageTypeButton.Readback1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.LogPwrAvg);
                                m_averageTypeButton.Readback2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Video);
                                break;
                            }
                        case AverageType.PowerAverageRms:
                            {
                                m_averageTypeButton.Readback1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.PwrAvg);
                                m_averageTypeButton.Readback2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Rms);
                                break;
                            }
                        // Max hold has no second line, so Readback2 is cleared to keep the
                        // previous type's text from remaining.
                        case AverageType.MaxHold:
                            {
                                m_averageTypeButton.Readback1 = SoftpanelResources.MaxHold;
                                m_averageTypeButton.Readback2 = "";
                                break;
                            }
                        // Any unlisted AverageType value shows the same Pwr Avg / RMS text as
                        // PowerAverageRms.
                        default:
                            {
                                m_averageTypeButton.Readback1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.PwrAvg);
                                m_averageTypeButton.Readback2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Rms);
                                break;
                            }
                    }
                }
            };
            ControlsHelper.SafeBeginInvoke(SoftPanel, mi);
        }

        /// <summary>
        /// Sets the IF gain readback from IFGain alone: true shows HighGain and false shows
        /// LowGain. A null parameter leaves the readback as it is. Like UpdateAverageTypeKey, the
        /// body runs later on the panel's thread.
        /// </summary>
        private void UpdateIfGainReadback(object sender, EventArgs e)
        {
            MethodInvoker mi = delegate
            {
                IBooleanParameter ifGain = _dataDictionary.SafeGet("IFGain") as IBooleanParameter;

                //Update the IFGain button's readback
                if (ifGain != null)
                {
                    if (ifGain.Value)
                    {
                        this.m_ifGainButton.Readback1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.HighGain);
                    }
                    else
                    {
                        this.m_ifGainButton.Readback1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.LowGain);
                    }
                }
            };
            // Same asynchronous posting as the average-type handler, so calls from a non-UI thread
            // do not touch the key directly.
            ControlsHelper.SafeBeginInvoke(SoftPanel, mi);
        }

    }
}
