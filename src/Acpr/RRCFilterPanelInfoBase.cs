/*
 * Base for an RRC filter panel with one active-function key for filter alpha, used in either a
 * carrier-configuration or an offset-limits setting. The constructor takes the measurement and a
 * panel-type string from args. InitializePanelInfo creates the key, lets the subclass set help
 * IDs, and registers change handlers for the radio device, the measurement method, and the
 * selected offset or carrier. UpdatePanel chooses a base-station or mobile-station alpha array
 * from the measurement mode and radio device, then points the key at the element for the current
 * selection. OnMeasMethodChanged turns the key on or off. Both handlers post their work to the
 * thread that owns ParentControl.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Measurements;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using System.Windows.Forms;
using Agilent.SA.Types;
using Agilent.SA.MAC;

using AppCommonEnumLib = Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.Acpr 
{
    /// <summary>
    /// Create the RRC Filter panel submenu. It extends the base panel info - SoftPanelInfo, which
    /// is an abstract class for creating panel infos.
    /// </summary>
    internal abstract class RRCFilterPanelInfoBase : SoftPanelInfo
    {
        /// <summary>
        /// Protected so that subclasses can set its HelpContext in AddHelpMapIDs; it is null until
        /// InitializePanel runs.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _filterAlpha;
        /// <summary>
        /// Read through MeasurementMode in InitializePanel and in both handlers, so the panel must
        /// be built with args[0] holding the AcprMeasurement.
        /// </summary>
        private AcprMeasurement _theMeas;
        /// <summary>
        /// "ConfigCarrierPanel" and "OffsetLimitsPanel" decide which selection parameter drives
        /// UpdatePanel. With any other value, no selection event is registered and UpdatePanel does
        /// nothing.
        /// </summary>
        protected string _type;

        public RRCFilterPanelInfoBase(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // args is expected to be laid out as [measurement, panel type string]. With null or
            // empty args, both fields stay null.
            if (args != null && args.Length > 0)
            {
                _theMeas = args[0] as AcprMeasurement;
                _type = args[1] as string;
            }
        }
        /// <summary>
        /// Virtual defaults for the carrier alpha arrays; a subclass may override these keys, and
        /// must supply the offset arrays below.
        /// </summary>
        protected virtual IDoubleParameterArray CarrierFilterAlphaArrayBS
        {
            get { return _dataDictionary.SafeGet<IDoubleParameterArray>("AcpCarrierFilterAlphaArray_BS"); }
        }

        protected virtual IDoubleParameterArray CarrierFilterAlphaArrayMS
        {
            get { return _dataDictionary.SafeGet<IDoubleParameterArray>("AcpCarrierFilterAlphaArray_MS"); }
        }
        protected abstract IDoubleParameterArray OffsetFilterAlphaBS { get; }

        protected abstract IDoubleParameterArray OffsetFilterAlphaMS { get; }

        /// <summary>
        /// AddHelpMapIDs runs after CreateInstance because subclasses write
        /// _filterAlpha.HelpContext, which would still be null before that call.
        /// </summary>
        private void InitializePanel()
        {
            _filterAlpha = SoftKeyInfoFactory.CreateInstance(_filterAlpha);
            _filterAlpha.ButtonStyle = AppCommonEnumLib.ActiveFunctionStyle.Normal;
            _filterAlpha.SetMultilineLabels(SoftpanelResources.FilterAlpha);
            _filterAlpha.Enabled = true;
            _filterAlpha.KeyState = AppCommonEnumLib.SoftKeyStates.Normal;
            _filterAlpha.Name = "_filterAlpha";

            AddHelpMapIDs();

            Add(_filterAlpha);

            // Panel setup
            Title = SoftpanelResources.RrcTitle;
            Name = "RRC";

            // Only PSD and CACP modes hide the key; Visible is not set for any other mode here.
            if (_theMeas.MeasurementMode == MeasMode.PSD || _theMeas.MeasurementMode == MeasMode.CACP)
            {
                _filterAlpha.Visible = false;
            }
        }

        /// <summary>
        /// Keys are created before the events are registered, because the handlers use
        /// _filterAlpha.
        /// </summary>
        public override void InitializePanelInfo()
        {
            base.InitializePanelInfo();

            //Create the panel's softkeys
            InitializePanel();

            // Setup conditions for updating the softpanel
            AddEventInfos();
        }

        // Refresh the panel when the radio device, the measurement method
        // or the selected offset/carrier changes
        private void AddEventInfos()
        {
            // Define the contexts used to identfy conditions
            IEnumParameter<RadioDevice> triggerSource = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            IEnumParameter measMethod = _dataDictionary.SafeGet<IEnumParameter>("AcpMeasurementMethod");

            // Add the conditions for calling UpdatePanel events;
            AddEventInfo(triggerSource, new EventHandler(UpdatePanel), "AfterValueChanged", true);
            // A change of measurement method only toggles Enabled, while the other parameters
            // rebind the key to a different array element.
            AddEventInfo(measMethod, new EventHandler(OnMeasMethodChanged), "AfterValueChanged", true);
            if (_type == "OffsetLimitsPanel")
            {
                IEnumParameter selectedOffset = SelectedOffset;
                AddEventInfo(selectedOffset, new EventHandler(UpdatePanel), "AfterValueChanged", true);
            }
            else if (_type == "ConfigCarrierPanel")
            {
                // The carrier selection is an int parameter, while the offset selection is an enum
                // parameter from SelectedOffset.
                IIntParameter selectedCarrier = _dataDictionary.SafeGet<IIntParameter>("AcpSelectedCarrier");
                AddEventInfo(selectedCarrier, new EventHandler(UpdatePanel), "AfterValueChanged", true);
            }
        }

        private void OnMeasMethodChanged(object sender, EventArgs e)
        {
            // Posts the update asynchronously to the thread that owns ParentControl, because
            // Windows Forms controls must be touched from their own thread.
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate
            {
                IEnumParameter measMethod = _dataDictionary["AcpMeasurementMethod"] as IEnumParameter;
                if (measMethod != null)
                {
                    var measurementMethod = (AclrEnum.MeasurementMethod)measMethod.Value;
                    // ResBandwidth, SweptSpectrum and IntegrationBandwidth enable the key, and
                    // BaseBand disables it. Fft disables it only for the MSR, Manual or PSD cases
                    // below. Every other case leaves Enabled unchanged.
                    switch (measurementMethod)
                    {
                        // Use Rbw Setting
                        case AclrEnum.MeasurementMethod.ResBandwidth:
                        case AclrEnum.MeasurementMethod.SweptSpectrum:
                        case AclrEnum.MeasurementMethod.IntegrationBandwidth:
                            _filterAlpha.Enabled = true;
                            break;
                        case AclrEnum.MeasurementMethod.BaseBand:
                            _filterAlpha.Enabled = false;
                            break;
                        case AclrEnum.MeasurementMethod.Fft:
                            // In Single mode the radio standard parameter's value replaces the
                            // mode. For example, Single with RadioStandard.Manual gives Manual,
                            // and the key is disabled; MSR mode matches the first test directly.
                            object radioStandard = _theMeas.MeasurementMode;
                            if (_theMeas.MeasurementMode == MeasMode.Single)
                                radioStandard = _dataDictionary.SafeGet<IEnumParameter>(Names.RadioStandard).Value;
                            if (radioStandard.Equals(MeasMode.MSR) || radioStandard.Equals(RadioStandard.Manual))
                            {
                                _filterAlpha.Enabled = false;
                            }
                            else if (radioStandard.Equals(MeasMode.PSD) || radioStandard.Equals(RadioStandard.PSD))
                            {
                                _filterAlpha.Enabled = false;
                            }
                            break;
                    }
                }
            }));
        }

        private void UpdatePanel(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate
            {
                if (_type == "OffsetLimitsPanel")
                {
                    var selectedOffset = _dataDictionary.SafeGet("AcpSelectedOffset") as IEnumParameter;
                    if (selectedOffset != null)
                    {
                        // Single, Eaclr, ACP and ACP3GPP always use the base-station array,
                        // whatever the radio device. The multi-standard modes check it first, and
                        // unlisted modes change nothing.
                        switch (_theMeas.MeasurementMode)
                        {
                            case MeasMode.Single:
                            case MeasMode.Eaclr:
                            case MeasMode.ACP:
                            case MeasMode.ACP3GPP:
                                // The offset enum's underlying value is used directly as the array
                                // index.
                                SetupPanelWithBSForOffset((int)selectedOffset.Value);
                                break;

                            case MeasMode.MSR:
                            case MeasMode.Multicarrier:
                            case MeasMode.NRUplinkACLR:
                            case MeasMode.NRDownlinkACLR:
                            case MeasMode.DVB:
                            case MeasMode.PSD:
                            case MeasMode.CACP:
                            case MeasMode.EVDO:
                            case MeasMode.eMBMS:
                            case MeasMode.LTE:
                                // If the radio device is neither BTS nor MS, or the entry is
                                // missing, the binding is left as it was.
                                var radioDevice = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
                                if (radioDevice != null)
                                    switch (radioDevice.Value)
                                    {
                                        case RadioDevice.BTS:
                                            SetupPanelWithBSForOffset((int)selectedOffset.Value);
                                            break;
                                        case RadioDevice.MS:
                                            SetupPanelWithMSForOffset((int)selectedOffset.Value);
                                            break;
                                    }
                                break;
                        }
                    }
                }
                else if (_type == "ConfigCarrierPanel")
                {
                    var carrier = _dataDictionary["AcpSelectedCarrier"] as IIntParameter;
                    if (carrier != null)
                    {
                        // AcpSelectedCarrier counts from 1 while the arrays count from 0, so
                        // carrier 1 maps to element 0 and carrier 3 maps to element 2.
                        var index = carrier.Value - 1;
                        switch (_theMeas.MeasurementMode)
                        {
                            case MeasMode.Single:
                            case MeasMode.Eaclr:
                            case MeasMode.ACP:
                            case MeasMode.ACP3GPP:
                                SetupPanelWithBS(index);
                                break;

                            case MeasMode.MSR:
                            case MeasMode.Multicarrier:
                            case MeasMode.NRUplinkACLR:
                            case MeasMode.NRDownlinkACLR:
                            case MeasMode.DVB:
                            case MeasMode.PSD:
                            case MeasMode.CACP:
                            case MeasMode.EVDO:
                            case MeasMode.eMBMS:
                            case MeasMode.LTE:
                                var radioDevice = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;

                                if (radioDevice != null)
                                    switch (radioDevice.Value)
                                    {
                                        case RadioDevice.MS:
                                            SetupPanelWithMS(index);
                                            break;
                                        case RadioDevice.BTS:
                                            SetupPanelWithBS(index);
                                            break;
                                    }
                                break;
                        }   
                    }
                }
            }));
        }

        /// <summary>
        /// A null array leaves the previous binding in place; the index is not range-checked here.
        /// </summary>
        private void SetupPanelWithBS(int index)
        {
            var ar = CarrierFilterAlphaArrayBS;
            if (ar != null) _filterAlpha.SelectedDataParameter = ar[index];
        }

        private void SetupPanelWithMS(int index)
        {
            var ar = CarrierFilterAlphaArrayMS;
            if (ar != null) _filterAlpha.SelectedDataParameter = ar[index];
        }

        private void SetupPanelWithBSForOffset(int index)
        {
            var ar = OffsetFilterAlphaBS;
            if (ar != null) _filterAlpha.SelectedDataParameter = ar[index];
        }

        private void SetupPanelWithMSForOffset(int index)
        {
            var ar = OffsetFilterAlphaMS;
            if (ar != null) _filterAlpha.SelectedDataParameter = ar[index];
        }

        /// <summary>
        /// Runs during InitializePanel after the key exists, so implementations may set help on
        /// both the panel and _filterAlpha.
        /// </summary>
        protected abstract void AddHelpMapIDs();

        protected abstract IEnumParameter SelectedOffset { get; }
    }
}
