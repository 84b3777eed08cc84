/*
 * Builds a frequency-setup soft panel with five frequency keys: first and last carrier, lower and
 * upper TDD frequency, and mobile carrier. The constructor creates the keys, configures them from
 * resources and lays them out. ConnectEvents binds each key to its frequency parameter in the data
 * dictionary and subscribes to the Radio Device parameter. Both panel activation and each
 * radio-device change call UpdateAppearance, which enables either the four base-station keys or
 * the single mobile key according to the device type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;

using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph.DrawEngine;

using SA.Licensing;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Keysight.SA.Layout;
using Agilent.SA.Types;
using Keysight.SA.Data.MeasData;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    /// <summary>
    /// Implements the MeasSetup SoftPanelInfo.
    /// </summary>
    /// <remarks>Uses the converted MeasSetup resx file.</remarks>
    class FrequencySetupPanelInfo : SoftPanelInfo
    {
        #region Data

        /// <summary>
        /// Once connected, the first and last carrier keys edit the CenterFrequency1 and
        /// CenterFrequency2 parameters.
        /// </summary>
        IActiveFunctionSoftKeyInfo _firstCarrier;
        IActiveFunctionSoftKeyInfo _lastCarrier;
        /// <summary>
        /// The lower and upper keys edit the TDD frequency bounds; the mobile key edits the mobile
        /// center frequency.
        /// </summary>
        IActiveFunctionSoftKeyInfo _lowerFrequency;
        IActiveFunctionSoftKeyInfo _upperFrequency;
        IActiveFunctionSoftKeyInfo _mobileCarrier;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">Data Dictionary.</param>
        public FrequencySetupPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // This panel takes no activation arguments, so it needs only the data dictionary to
            // build its keys.
            InitializePanel();
        }

        /// <summary>
        /// Create the softkeys
        /// </summary>
        /// <remarks>
        /// Sets the key properties using a resource class and assigns the Property Page to the 
        /// branch key.
        /// </remarks>
        void InitializePanel()
        {
            // Resource lookups for the title, help id and each key's prefixed properties are keyed
            // on this class's type.
            ResourceManager resources = new ResourceManager(typeof(FrequencySetupPanelInfo));

            // Keys must exist before configuration; each instance from the factory is stored back
            // in its field.
            _firstCarrier = SoftKeyInfoFactory.CreateInstance(_firstCarrier);
            _lastCarrier = SoftKeyInfoFactory.CreateInstance(_lastCarrier);
            _lowerFrequency = SoftKeyInfoFactory.CreateInstance(_lowerFrequency);
            _upperFrequency = SoftKeyInfoFactory.CreateInstance(_upperFrequency);
            _mobileCarrier = SoftKeyInfoFactory.CreateInstance(_mobileCarrier);

            // All five keys share the same setup: resource properties first, then explicit style
            // and state settings that take effect after them. Every key starts enabled, and
            // UpdateAppearance narrows that set when the panel becomes active.
            _firstCarrier.SetPropertiesFromResource("FirstCarrier_", resources);
            _firstCarrier.ButtonStyle = ActiveFunctionStyle.Main;
            _firstCarrier.Enabled = true;
            _firstCarrier.KeyState = SoftKeyStates.Normal;
            _firstCarrier.Name = "_firstCarrier";
            _firstCarrier.UserEnabled = true;
            _firstCarrier.Visible = true;

            _lastCarrier.SetPropertiesFromResource("LastCarrier_", resources);
            _lastCarrier.ButtonStyle = ActiveFunctionStyle.Main;
            _lastCarrier.Enabled = true;
            _lastCarrier.KeyState = SoftKeyStates.Normal;
            _lastCarrier.Name = "_lastCarrier";
            _lastCarrier.UserEnabled = true;
            _lastCarrier.Visible = true;

            _lowerFrequency.SetPropertiesFromResource("LowerFrequency_", resources);
            _lowerFrequency.ButtonStyle = ActiveFunctionStyle.Main;
            _lowerFrequency.Enabled = true;
            _lowerFrequency.KeyState = SoftKeyStates.Normal;
            _lowerFrequency.Name = "_lowerFrequency";
            _lowerFrequency.UserEnabled = true;
            _lowerFrequency.Visible = true;

            _upperFrequency.SetPropertiesFromResource("UpperFrequency_", resources);
            _upperFrequency.ButtonStyle = ActiveFunctionStyle.Main;
            _upperFrequency.Enabled = true;
            _upperFrequency.KeyState = SoftKeyStates.Normal;
            _upperFrequency.Name = "_upperFrequency";
            _upperFrequency.UserEnabled = true;
            _upperFrequency.Visible = true;

            _mobileCarrier.SetPropertiesFromResource("MobileCarrier_", resources);
            _mobileCarrier.ButtonStyle = ActiveFunctionStyle.Main;
            _mobileCarrier.Enabled = true;
            _mobileCarrier.KeyState = SoftKeyStates.Normal;
            _mobileCarrier.Name = "_mobileCarrier";
            _mobileCarrier.UserEnabled = true;
            _mobileCarrier.Visible = true;

            // Add the keys
            Add(_firstCarrier);
            // The blank key keeps the fifth slot empty so that the mobile carrier key sits sixth.
            Add(_lastCarrier);
            Add(_lowerFrequency);
            Add(_upperFrequency);
            AddBlankKey();
            Add(_mobileCarrier);

            // PanelInfo global info
            Name = "FrequencySetupPanel";
            Title = resources.GetString("Title");
            // Convert.ToInt32 returns 0 for a null resource string and throws FormatException for
            // a non-numeric one.
            HelpContext = Convert.ToInt32(resources.GetString("HelpContext"));
            // No inactive handler is assigned, so only activation refreshes key states here.
            ActiveContext = new EventHandler(OnActiveContext);
        }
        #endregion Constructor

        #region connectDisconnect

        /// <summary>
        /// Connects the data events.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

           
            // These results are assigned without a null check, so a missing or differently typed
            // parameter binds the key to null.
            IFrequencyParameter firstCarrierFreq = _dataDictionary[SpuriousEmissionNameStrings.CenterFrequency1] as IFrequencyParameter;
            _firstCarrier.SelectedDataParameter = firstCarrierFreq;

           
            IFrequencyParameter lastCarrierFreq = _dataDictionary[SpuriousEmissionNameStrings.CenterFrequency2] as IFrequencyParameter;
            _lastCarrier.SelectedDataParameter = lastCarrierFreq;
            
            IFrequencyParameter lowerTDDFreq = _dataDictionary[SpuriousEmissionNameStrings.TddFrequencyLower] as IFrequencyParameter;
            _lowerFrequency.SelectedDataParameter = lowerTDDFreq;

             
            IFrequencyParameter upperTDDFreq = _dataDictionary[SpuriousEmissionNameStrings.TddFrequencyUpper] as IFrequencyParameter;
            _upperFrequency.SelectedDataParameter = upperTDDFreq;

            IFrequencyParameter mobileFreq = _dataDictionary[SpuriousEmissionNameStrings.MobileCenterFrequency] as IFrequencyParameter;
            _mobileCarrier.SelectedDataParameter = mobileFreq;

            
            // Subscribing here keeps the enabled keys in step with the device type for as long as
            // the panel is connected.
            IEnumParameter<RadioDevice> deviceType = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
            deviceType.AfterValueChanged += OnRadioDeviceChanged;

        }

        /// <summary>
        /// Disconnects the data events.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Clearing the bindings detaches all five keys from their parameters.
            _firstCarrier.SelectedDataParameter = null;
            _lastCarrier.SelectedDataParameter = null;
            _lowerFrequency.SelectedDataParameter = null;
            _upperFrequency.SelectedDataParameter = null;
            _mobileCarrier.SelectedDataParameter = null;
           
            IEnumParameter<RadioDevice> deviceType = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
            // Removing by method group undoes the earlier subscription, since delegates for the
            // same method and target compare equal.
            deviceType.AfterValueChanged -= OnRadioDeviceChanged;

        }
        #endregion connectDisconnect

        #region Handlers

        /// <summary>
        /// Called when the panel receives Visible focus
        /// </summary>
        /// <param name="sender">Object raising the event.</param>
        /// <param name="e">Event arguments.</param>
        private void OnActiveContext(object sender, EventArgs e)
        {
            UpdateAppearance();
        }

        /// <summary>
        /// Called when radioDevice changes
        /// </summary>
        /// <param name="sender">Object raising the event.</param>
        /// <param name="e">Event arguments.</param>
        private void OnRadioDeviceChanged(object sender, EventArgs e)
        {
            // Runs after the device value has changed, so the switch in UpdateAppearance sees the
            // new value.
            UpdateAppearance();
        }
        #endregion Handlers

        #region helpers

        /// <summary>
        /// Update appearance of the panels
        /// </summary>		
        private void UpdateAppearance()
        {
            IEnumParameter<RadioDevice> radioType = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
            if (radioType != null)
            {
                // Example: BTS enables the first, last, lower and upper keys and disables mobile,
                // while MS does the reverse. Any other device value matches no case and leaves
                // every key as it was, as does a missing Radio Device parameter.
                switch (radioType.Value)
                {
                    case RadioDevice.BTS:
                        _firstCarrier.Enabled = true;
                        _lastCarrier.Enabled = true;
                        _lowerFrequency.Enabled = true;
                        _upperFrequency.Enabled = true;
                        _mobileCarrier.Enabled = false;
                        break;

                    case RadioDevice.MS:
                        _firstCarrier.Enabled = false;
                        _lastCarrier.Enabled = false;
                        _lowerFrequency.Enabled = false;
                        _upperFrequency.Enabled = false;
                        _mobileCarrier.Enabled = true;
                        break;
                }
            }
        }
        #endregion helpers
    }
}
