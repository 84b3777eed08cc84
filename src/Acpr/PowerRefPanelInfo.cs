/*
 * Shows two binary keys for the reference total power and reference PSD. Each key is pointed at
 * the entry for the current radio device in three per-device arrays. ConnectEvents subscribes to
 * the radio device and measurement type, then runs both handlers once so the keys match the
 * current values; DisconnectEvents removes the same handlers. Both handlers post their work to the
 * parent control with SafeBeginInvoke. When the measurement type changes, the keys are enabled or
 * disabled.
 */
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Utils;


namespace Agilent.SA.Measurements.Acpr
{
    class PowerRefPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Soft keys for this panel
        /// </summary>
        IActiveFunctionSoftKeyInfo _refCarrierPower;
        /// <summary>
        /// Reference PSD key. Its position 1 puts it after the carrier-power key.
        /// </summary>
        IActiveFunctionSoftKeyInfo _refPsd;

        /// <summary>
        /// Reference to the measurement instance
        /// </summary>
        AcprMeasurement _theMeas;
        

        /// <summary>
        /// Constructor
        /// </summary>

        public PowerRefPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {                      
            if (args != null && args.Length > 0)           
                _theMeas = args[0] as AcprMeasurement;                
            
            // Only builds the keys. Binding them to parameters waits for ConnectEvents.
            InitializePanel();            
        }

        private void InitializePanel()
        {
            _refCarrierPower = SoftKeyInfoFactory.CreateInstance(_refCarrierPower);
            _refCarrierPower.BinaryVisible = true;
            // Binary style: each key shows a value and an on/off state, and the state comes from
            // SelectedBooleanParameter in ChangeContents.
            _refCarrierPower.ButtonStyle = ActiveFunctionStyle.Binary;
            _refCarrierPower.Enabled = true;
            _refCarrierPower.HelpContext = 7019;
            _refCarrierPower.KeyState = SoftKeyStates.NotBound;
            _refCarrierPower.SetMultilineLabels(ResourceCatalog.SoftpanelResources.TotalPower);
            _refCarrierPower.Name = "_refCarrierPower";
            _refCarrierPower.Position = 0;
            _refCarrierPower.UserEnabled = true;
            _refCarrierPower.Visible = true;


            _refPsd = SoftKeyInfoFactory.CreateInstance(_refPsd);
            _refPsd.BinaryVisible = true;
            _refPsd.ButtonStyle = ActiveFunctionStyle.Binary;
            _refPsd.Enabled = true;
            _refPsd.HelpContext = 7020;
            _refPsd.KeyState = SoftKeyStates.NotBound;
            _refPsd.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Psd);
            _refPsd.Name = "_refPsd";
            _refPsd.Position = 1;
            _refPsd.UserEnabled = true;
            _refPsd.Visible = true;           

            Add(_refCarrierPower);
            Add(_refPsd);

            this.Name = "PowerRefPanel";
            this.Title = ResourceCatalog.SoftpanelResources.PowerRefTitle;
            this.HelpContext = 7111;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Each handler subscribed here is removed in DisconnectEvents using the same lookups.
            IEnumParameter<RadioDevice> _radioDevice = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;

            if (_radioDevice != null)
            {
                _radioDevice.AfterValueChanged += ChangeContents;
            }
            IEnumParameter measurementType = _dataDictionary.SafeGet("AcpMeasurementType")
                as IEnumParameter;
            if (measurementType != null)
            {
                measurementType.AfterValueChanged += OnMeasTypeChanged;
            }

            // Run once right away so the keys reflect the current device and type without waiting
            // for a change.
            ChangeContents(this, null);
            OnMeasTypeChanged(this, null);

        }
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter<RadioDevice> _radioDevice = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;

            if (_radioDevice != null)
                _radioDevice.AfterValueChanged -= ChangeContents;
            IEnumParameter measurementType = _dataDictionary.SafeGet("AcpMeasurementType")
              as IEnumParameter;
            if (measurementType != null)
                measurementType.AfterValueChanged -= OnMeasTypeChanged;
        }

        
        /// <summary>
        /// Re-targets both keys at the current device's array entries, on the parent control's
        /// thread.
        /// </summary>
        private void ChangeContents(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, delegate
            {
                // BS is the default. It is used in Spectrum mode, when there is no measurement, or
                // when the radio device parameter is missing.
                RadioDevice radioDevice = RadioDevice.BS;
                if (_theMeas != null)
                {

                    if (_theMeas.MeasurementMode == MeasMode.Spectrum)
                    {
                        radioDevice = RadioDevice.BS;
                    }
                    else
                    {
                        IEnumParameter<RadioDevice> radioDevParam = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
                        if (radioDevParam != null)
                        {
                            radioDevice = radioDevParam.Value;
                        }
                    }
                }

                IAmplitudeParameterArray refPowerArray = _dataDictionary["AcpPowerReferenceArray"] as IAmplitudeParameterArray;
                if (refPowerArray != null)
                {
                    // The device enum value is the array index. For example, with MS, element
                    // (int)RadioDevice.MS of each array is used.
                    _refCarrierPower.SelectedDataParameter = refPowerArray[(int)radioDevice];
                }

                IDoubleParameterArray refPsdArray = _dataDictionary["AcpPsdReferenceArray"] as IDoubleParameterArray;
                if (refPsdArray != null)
                {
                    _refPsd.SelectedDataParameter = refPsdArray[(int)radioDevice];
                }

                IBooleanParameterArray refModeArray = _dataDictionary["AcpPowerReferenceModeArray"] as IBooleanParameterArray;
                if (refModeArray != null)
                {
                    // Both keys share one boolean, so toggling the state on either key changes the
                    // same per-device value.
                    _refCarrierPower.SelectedBooleanParameter = refModeArray[(int)radioDevice];
                    _refPsd.SelectedBooleanParameter = refModeArray[(int)radioDevice];
                }

            });
        }

        /// <summary>
        /// Enables exactly one key to match the measurement type. Types other than Power and Psd
        /// leave both keys as they were.
        /// </summary>
        private void OnMeasTypeChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, delegate
            {
                IEnumParameter measurementType = _dataDictionary["AcpMeasurementType"]
                as IEnumParameter;
                if (measurementType != null)
                {
                    switch ((MeasurementType)measurementType.Value)
                    {
                        case MeasurementType.Power:
                            _refCarrierPower.Enabled = true;
                            _refPsd.Enabled = false;
                            break;
                        case MeasurementType.Psd:
                            _refCarrierPower.Enabled = false;
                            _refPsd.Enabled = true;
                            break;
                    }
                }
            });
        }
    }
}
