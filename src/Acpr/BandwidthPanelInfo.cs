/*
 * Drives the adjacent-channel-power Bandwidth soft panel, which has keys for resolution bandwidth,
 * video bandwidth and a branch to the RBW control panel. The constructor builds the three keys
 * once. ConnectEvents binds the bandwidth keys to their data-dictionary parameters, subscribes to
 * the measurement method, filter shape, filter bandwidth and FPOW RBW mode parameters, and then
 * runs the method and filter handlers once so the panel matches the current values. Those handlers
 * enable or disable keys for the current measurement method and rewrite the RBW control key's
 * indirect text. DisconnectEvents unbinds the keys and removes the enum subscriptions.
 */
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.MAC;
using Agilent.SA.Types;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Acpr
{
    /// <summary>
    /// ACP Softpanel: Bandwidth
    /// </summary>
    class BandwidthPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo _resBw;
        private IActiveFunctionSoftKeyInfo _videoBw;
        private IBranchSoftKeyInfo _rbwControl;

        /// <summary>
        /// Measurement mode taken from the first constructor argument. It decides which keys stay
        /// enabled under the ScalarStep method and is passed on to the RBW control panel.
        /// </summary>
        private MeasMode m_measurementMode;

        public BandwidthPanelInfo(IDataDictionary dic, object[] args) : base (dic, args)
        {
            // The first element of args must be a MeasMode, or this cast throws.
            m_measurementMode = (MeasMode)args[0];

            InitializePanel();
        }

        private void InitializePanel()
        {

            // The factory is given the still-null field and returns the instance the field then
            // holds.
            _resBw = SoftKeyInfoFactory.CreateInstance(_resBw);
            _videoBw = SoftKeyInfoFactory.CreateInstance(_videoBw);
            _rbwControl = SoftKeyInfoFactory.CreateInstance(_rbwControl);

            _resBw.BinaryVisible = true;
            _resBw.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.KeyToContextOnly;
            _resBw.Enabled = true;
            _resBw.HelpContext = 7010;
            _resBw.KeyState = Agilent.SA.AppCommon.SoftKeyStates.NonLatching;
            _resBw.SetMultilineLabels(SoftpanelResources.ResBw);
            _resBw.Name = "_resBw";
            _resBw.Position = 0;
            _resBw.UserEnabled = true;
            _resBw.Visible = true;

            _videoBw.BinaryVisible = true;
            _videoBw.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.KeyToContextOnly;
            _videoBw.Enabled = true;
            _videoBw.HelpContext = 7011;
            _videoBw.KeyState = Agilent.SA.AppCommon.SoftKeyStates.NonLatching;
            _videoBw.SetMultilineLabels(SoftpanelResources.VideoBw);
            _videoBw.Name = "_videoBw";
            _videoBw.Position = 1;
            _videoBw.UserEnabled = true;
            _videoBw.Visible = true;

            // Pressing this key opens RbwControlPanelInfo with the same measurement mode this
            // panel received.
            _rbwControl.BranchContext = new SoftPanelActivationInfo(typeof(RbwControlPanelInfo), new object[] { m_measurementMode });
            _rbwControl.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.NoIndirectText;
            _rbwControl.Enabled = true;
            _rbwControl.HelpContext = 7083;
            _rbwControl.KeyState = Agilent.SA.AppCommon.SoftKeyStates.NonLatching;
            _rbwControl.SetMultilineLabels(SoftpanelResources.RbwControl);
            _rbwControl.Name = "_rbwControl";
            // Position 4 leaves slots 2 and 3 without a key from this panel.
            _rbwControl.Position = 4;
            _rbwControl.UserEnabled = true;
            _rbwControl.Visible = true;

            //Add the SoftKeys in the order that they will posed on the GUI
            Add(_resBw);
            Add(_videoBw);
            Add(_rbwControl);


            Name = "BandwidthPanel";
            Title = SoftpanelResources.BWTitle;
            HelpContext = 7099;

            // OnActiveContext then selects the resolution bandwidth key as the active function
            // whenever the toolbar activates this panel.
            this.ActiveContext = new EventHandler(OnActiveContext);
        }


        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Lookups that return null, or a parameter of another type, leave that key unbound
            // without failing.
            IFrequencyParameter rbw = _dataDictionary["Resolution Band Width"] as IFrequencyParameter;
            if (rbw != null)
            {
                _resBw.SelectedDataParameter = rbw;
            }
            // The numeric value and its auto flag are both attached to the same key, so one key
            // shows and sets both.
            IBooleanParameter rbwAuto = _dataDictionary["Resolution Bandwidth Auto"] as IBooleanParameter;
            if (rbwAuto != null)
            {
                _resBw.SelectedBooleanParameter = rbwAuto;
            }

            IFrequencyParameter vbw = _dataDictionary["Video Bandwidth"] as IFrequencyParameter;
            if (vbw != null)
            {
                _videoBw.SelectedDataParameter = vbw;
            }
            IBooleanParameter vbwAuto = _dataDictionary["Video Bandwidth Auto"] as IBooleanParameter;
            if (vbwAuto != null)
            {
                _videoBw.SelectedBooleanParameter = vbwAuto;
            }

            IEnumParameter measMethodParam = _dataDictionary["AcpMeasurementMethod"] as IEnumParameter;
            if (measMethodParam != null)
            {
                measMethodParam.AfterValueChanged += OnMeasurementMethodChanged;
            }

            // Filter shape and filter bandwidth share one handler because the RBW control label
            // depends on both values.
            IEnumParameter filterParam = _dataDictionary["Resolution Bandwidth Shape"] as IEnumParameter;
            if (filterParam != null)
            {
                filterParam.AfterValueChanged += OnFilterParamChanged;
            }

            IEnumParameter filterBWParam = _dataDictionary["AcpFilterBandwidth"] as IEnumParameter;
            if (filterBWParam != null)
            {
                filterBWParam.AfterValueChanged += OnFilterParamChanged;
            }

            // The FPOW RBW mode handler goes through the base class's AddEventInfo instead of a
            // direct += subscription like the three above.
            AddEventInfo(_dataDictionary["FpowRbwMode"], new EventHandler(OnFpowRbwModeChanged), "AfterValueChanged", true);

            // Calling both handlers once with null args makes the enabled states and the label
            // match current values without waiting for a change.
            OnMeasurementMethodChanged(this, null);
            OnFilterParamChanged(this, null);
        }


        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // Clearing the bindings stops the keys from following the parameters while the panel
            // is disconnected.
            _resBw.SelectedDataParameter = null;
            _resBw.SelectedBooleanParameter = null;
            _videoBw.SelectedDataParameter = null;
            _videoBw.SelectedBooleanParameter = null;

            IEnumParameter measMethodParam = _dataDictionary["AcpMeasurementMethod"] as IEnumParameter;
            if (measMethodParam != null)
            {
                measMethodParam.AfterValueChanged -= OnMeasurementMethodChanged;
            }

            IEnumParameter filterParam = _dataDictionary["Resolution Bandwidth Shape"] as IEnumParameter;
            if (filterParam != null)
            {
                filterParam.AfterValueChanged -= OnFilterParamChanged;
            }

            IEnumParameter filterBWParam = _dataDictionary["AcpFilterBandwidth"] as IEnumParameter;
            if (filterBWParam != null)
            {
                filterBWParam.AfterValueChanged -= OnFilterParamChanged;
            }
        }

        /// <summary>
        /// Handles the ActiveContext event sent from the containing toolbar when the panel is visible to set CurrentActiveFunction
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnActiveContext(object sender, EventArgs e)
        {
            ActiveContextEventArgs ctxArgs = e as ActiveContextEventArgs;
            if (ctxArgs != null)
            {
                // When IsPrevious is true, the current active function is left as it is.
                if (!ctxArgs.IsPrevious)
                {
                    SoftPanel.CurrentActiveFunction = _resBw.SoftKey as ActiveFunctionButton;
                }
            }
        }
        private void OnMeasurementMethodChanged(object sender, EventArgs e)
        {
            // The parameter is read again inside the delegate given to
            // ControlsHelper.SafeBeginInvoke, so the value used is the one current when the
            // delegate runs.
            ControlsHelper.SafeBeginInvoke(ParentControl, new MethodInvoker(delegate ()
           {
               IEnumParameter measMethodParam = _dataDictionary["AcpMeasurementMethod"] as IEnumParameter;
               if (measMethodParam != null)
               {
                   // Boxed as object so that, under AutoMode, it can be replaced with a
                   // RadioStandard value and compared against both enum types below.
                   object mode = m_measurementMode;
                   switch ((AclrEnum.MeasurementMethod)measMethodParam.Value)
                   {
                       // Fast leaves every key's enabled state as it was.
                       case AclrEnum.MeasurementMethod.Fast:

                           break;
                       case AclrEnum.MeasurementMethod.Normal:
                           _resBw.Enabled = true;
                           _videoBw.Enabled = true;
                           _rbwControl.Enabled = true;
                           break;
                       case AclrEnum.MeasurementMethod.OCBW:
                           _resBw.Enabled = true;
                           _videoBw.Enabled = true;
                           _rbwControl.Enabled = true;
                           break;
                       case AclrEnum.MeasurementMethod.MS:
                           _resBw.Enabled = false;
                           _videoBw.Enabled = false;
                           _rbwControl.Enabled = true;
                           break;
                       case AclrEnum.MeasurementMethod.ScalarStep:
                           // Example: in AutoMode with the radio standard set to Lte, mode becomes
                           // RadioStandard.Lte and the first branch disables all three keys. A
                           // MeasMode value never equals a RadioStandard value, so each Equals
                           // call matches only its own type.
                           if (m_measurementMode == MeasMode.AutoMode)
                               mode = _dataDictionary.SafeGet<IEnumParameter>(Names.RadioStandard).Value;
                           if (mode.Equals(MeasMode.Category1) || mode.Equals(RadioStandard.Lte) || mode.Equals(MeasMode.CsaCategory1) || mode.Equals(RadioStandard.Nr))
                           {
                               _resBw.Enabled = false;
                               _videoBw.Enabled = false;
                               _rbwControl.Enabled = false;
                           }
                           else if (mode.Equals(MeasMode.AcprFast) || mode.Equals(RadioStandard.Fast))
                           {
                               _resBw.Enabled = false;
                               _videoBw.Enabled = false;
                               _rbwControl.Enabled = true;
                           }
                           break;
                       case AclrEnum.MeasurementMethod.Fpow:
                           // Resolution bandwidth can be edited only when the FPOW RBW mode is not
                           // Auto. For example, Auto disables the key.
                           _resBw.Enabled = (FpowRbwMode)_dataDictionary.SafeGet<IEnumParameter>("FpowRbwMode").Value != FpowRbwMode.Auto;
                           _videoBw.Enabled = false;
                           _rbwControl.Enabled = false;
                           break;
                   }
               }
           }));
        }

        /// <summary>
        /// Runs directly, without SafeBeginInvoke. It repeats the Fpow case of
        /// OnMeasurementMethodChanged, and only while the measurement method is Fpow, so a mode
        /// change under any other method leaves the keys alone.
        /// </summary>
        private void OnFpowRbwModeChanged(object sender, EventArgs e)
        {
            IEnumParameter measMethodParam = _dataDictionary.SafeGet<IEnumParameter>("AcpMeasurementMethod");
            if ((AclrEnum.MeasurementMethod)measMethodParam.Value == AclrEnum.MeasurementMethod.Fpow)
            {
                _resBw.Enabled = (FpowRbwMode)_dataDictionary.SafeGet<IEnumParameter>("FpowRbwMode").Value != FpowRbwMode.Auto;
                _videoBw.Enabled = false;
                _rbwControl.Enabled = false;
            }

        }

        private void OnFilterParamChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, new MethodInvoker(delegate ()
           {
               IEnumParameter filterParam = _dataDictionary["Resolution Bandwidth Shape"] as IEnumParameter;
               if (filterParam != null)
               {
                   switch ((FilterType)filterParam.Value)
                   {
                       // The Gaussian label depends on the filter bandwidth, choosing between the
                       // -3 dB and -6 dB text. A bandwidth value other than these two leaves the
                       // label unchanged.
                       case FilterType.Gaussian:
                           IEnumParameter filterBWParam = _dataDictionary["AcpFilterBandwidth"] as IEnumParameter;
                           if (filterBWParam != null)
                           {
                               switch ((FilterBW)filterBWParam.Value)
                               {
                                   case FilterBW.Minus3dB:
                                       _rbwControl.IndirectText = SoftpanelResources.GaussianMinus3db;
                                       break;
                                   case FilterBW.Minus6dB:
                                       _rbwControl.IndirectText = SoftpanelResources.GaussianMinus6dB;
                                       break;
                               }
                           }
                           break;
                       // Flattop uses a fixed label whatever the filter bandwidth is. Shapes other
                       // than Gaussian and Flattop leave the label as it was.
                       case FilterType.Flattop:
                           _rbwControl.IndirectText = SoftpanelResources.FlattopWithBrackets;
                           break;
                   }
               }
           }));
        }
    }


}
