/*
 * Builds the carrier setup soft panel for the adjacent channel power measurement. It has keys for
 * the carrier count, the reference carrier, the reference carrier frequency, a power reference
 * dialog and a forward branch to carrier configuration. When the measurement asks for the
 * enum-based power reference, a one-of-N selection key replaces the power reference key.
 * ConnectEvents subscribes handlers to the BTS and MS elements of several data dictionary
 * parameters, then calls each handler once so the panel starts in step with current values.
 * DisconnectEvents removes the same subscriptions. Every handler posts its work to the UI thread
 * and uses GetRadioDeviceSelection to choose which array element to bind or display.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.ApplicationFramework;
using Agilent.SA.AppTestSystem;
using Agilent.SA.AppCommon;
using Agilent.SA.AppHardwareObjects;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC;
using Agilent.SA.Utils;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Types;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.Acpr
   {
   // Softpanel Info Setup for the Acp Carrier Setup Softpanel
   //
   class CarrierSetupPanelInfo : SoftPanelInfo
      {  
      #region Member Variables

      /// <summary>
      /// Panel keys, created in InitializePanel. ChangeContents later rebinds the value keys to the
      /// array element for the selected radio device.
      /// </summary>
      private IActiveFunctionSoftKeyInfo    _carriers;
      private IActiveFunctionSoftKeyInfo    _refCarrier;
      private IActiveFunctionSoftKeyInfo    _refCarrierFrequency;
      private IBranchSoftKeyInfo              _PowerRef;
      private IBranchSoftKeyInfo              _configureCarriers;
      /// <summary>
      /// Created only when _usePowerReferenceTypeEnum is true; otherwise it stays null and is never
      /// touched, because every use is guarded by that flag.
      /// </summary>
      private IOneOfNBranchSoftKeyInfo        _powerRefForTotalMultiCarriers;
      /// <summary>
      /// Null when args is null or empty, or when args[0] is not an AcprMeasurement. It is handed
      /// on as the sole argument to both child panels.
      /// </summary>
      private AcprMeasurement                 _theMeas = null;
      /// <summary>
      /// Fixed at construction. It decides which power reference key the panel shows and whether
      /// two extra parameter arrays are subscribed. ConnectEvents and DisconnectEvents both test
      /// it, so their subscriptions stay paired.
      /// </summary>
      private bool                            _usePowerReferenceTypeEnum;

      #endregion    // Member Variables
      
      #region Constructor
      /// <summary>
      /// args[0] is expected to be the owning measurement. With no usable measurement, the
      /// enum-based power reference is off and the radio device defaults to BTS.
      /// </summary>
      public CarrierSetupPanelInfo( IDataDictionary dic, object[] args )
         : base( dic, args )
      {
            if (( args != null ) &&
                (args.Length != 0))
            {
                // The "as" cast yields null rather than throwing when args[0] is some other type,
                // and the next line guards against that null.
                _theMeas = args[0] as AcprMeasurement;
                _usePowerReferenceTypeEnum = (_theMeas != null) && _theMeas.UsePowerReferenceTypeEnum;
            }

            // Runs after _theMeas and _usePowerReferenceTypeEnum are set, because the branch
            // contexts built there capture _theMeas and the final step depends on the flag.
            InitializePanel();  // local setup

      }
      #endregion
      
      #region Panel Initialization and Setup
      
      //   Start of functions to initialize the panel
      //
      private void InitializePanel()
      {
         //    Create the soft key setup. Set the title for the panel,
         // then setup the soft keys on the panel. Soft keys are placed from left
         // to right with position=0 being the left-most soft key.
            _carriers = SoftKeyInfoFactory.CreateInstance(_carriers);
            _refCarrier = SoftKeyInfoFactory.CreateInstance(_refCarrier);
            _refCarrierFrequency = SoftKeyInfoFactory.CreateInstance(_refCarrierFrequency);
            _PowerRef = SoftKeyInfoFactory.CreateInstance(_PowerRef);
            _configureCarriers = SoftKeyInfoFactory.CreateInstance(_configureCarriers);

            // Each key gets a style, a help id, labels, a name and an explicit Position from 0 to
            // 4 counting from the left. The Add calls below follow the same order.
            _carriers.ButtonStyle = ActiveFunctionStyle.Normal;
            _carriers.Enabled = true;
            _carriers.HelpContext = (int)MeasCore.ContextHelpMap.ContextHelpDictionaryAcpr.ContextID.ACP_NUM_CARR;
            _carriers.KeyState = SoftKeyStates.Enabled;
            _carriers.SetMultilineLabels(SoftpanelResources.Carriers);
            _carriers.Name = "_carriers";
            _carriers.Position = 0;
            _carriers.UserEnabled = true;
            _carriers.Visible = true;

            // The OffOn style with BinaryVisible gives the key both a numeric value and an on/off
            // state. ChangeContents binds them separately through SelectedDataParameter and
            // SelectedBooleanParameter.
            _refCarrier.BinaryVisible = true;
            _refCarrier.ButtonStyle = ActiveFunctionStyle.OffOn;
            _refCarrier.Enabled = true;
            _refCarrier.HelpContext = (int)MeasCore.ContextHelpMap.ContextHelpDictionaryAcpr.ContextID.ACP_REFCARRIERNUM;
            _refCarrier.KeyState = SoftKeyStates.Enabled;
            _refCarrier.SetMultilineLabels(SoftpanelResources.RefCarrier);
            _refCarrier.Name = "_refCarrier";
            _refCarrier.Position = 1;
            _refCarrier.UserEnabled = true;
            _refCarrier.Visible = true;

            _refCarrierFrequency.BinaryVisible = true;
            _refCarrierFrequency.ButtonStyle = ActiveFunctionStyle.OffOn;
            _refCarrierFrequency.Enabled = true;
            _refCarrierFrequency.HelpContext = (int)MeasCore.ContextHelpMap.ContextHelpDictionaryAcpr.ContextID.ACP_REFCARRIERFREQ;
            _refCarrierFrequency.KeyState = SoftKeyStates.Enabled;
            _refCarrierFrequency.SetMultilineLabels(SoftpanelResources.RefCarrierFreq);
            _refCarrierFrequency.Name = "_refCarrierFrequency";
            _refCarrierFrequency.Position = 2;
            _refCarrierFrequency.UserEnabled = true;
            _refCarrierFrequency.Visible = true;

            // Opening this key activates PowerRefPanelInfo as a dialog, passing the same
            // measurement as its args, so that panel receives it as args[0].
            _PowerRef.BranchContext = new SoftPanelActivationInfo(typeof(PowerRefPanelInfo), new object[] { _theMeas });
            _PowerRef.ButtonStyle = BranchStyle.Dialog;
            _PowerRef.Enabled = true;
            _PowerRef.HelpContext = (int)MeasCore.ContextHelpMap.ContextHelpDictionaryAcpr.ContextID.ACP_PWR_REF_METHOD;
            _PowerRef.KeyState = SoftKeyStates.Enabled;
            _PowerRef.SetMultilineLabels(SoftpanelResources.PowerRef);
            _PowerRef.Name = "_PowerRef";
            _PowerRef.Position = 3;
            _PowerRef.UserEnabled = true;
            _PowerRef.Visible = true;

            // Unlike the power reference dialog, this branch moves forward into
            // ConfigCarrierPanelInfo with the same measurement argument.
            _configureCarriers.BranchContext = new SoftPanelActivationInfo(typeof(ConfigCarrierPanelInfo), new object[] { _theMeas });
            _configureCarriers.ButtonStyle = BranchStyle.Forward;
            _configureCarriers.Enabled = true;
            _configureCarriers.HelpContext = (int)MeasCore.ContextHelpMap.ContextHelpDictionaryAcpr.ContextID.ACP_CUSTOM_CARRIERS;
            _configureCarriers.KeyState = SoftKeyStates.Enabled;
            _configureCarriers.SetMultilineLabels(SoftpanelResources.ConfigureCarriers);
            _configureCarriers.Name = "_configureCarriers";
            _configureCarriers.Position = 4;
            _configureCarriers.UserEnabled = true;
            _configureCarriers.Visible = true;

            // All five keys must be added before CreatePowerRefSelectionKey runs, since that
            // method removes _PowerRef and inserts into the existing list.
            Add(_carriers);
            Add(_refCarrier);
            Add(_refCarrierFrequency);
            Add(_PowerRef);
            Add(_configureCarriers);
            this.Name = "CarrierSetupPanel";
            this.Title = SoftpanelResources.CarrierSetupTitle;
            this.HelpContext = (int)MeasCore.ContextHelpMap.ContextHelpDictionaryAcpr.ContextID.ACP_CARR_SETUP;

            // In enum mode the plain _PowerRef key is swapped out. _PowerRef itself is still
            // created and configured, but OnMeasTypeChanged then updates only the replacement key.
            if (_usePowerReferenceTypeEnum)
            {
                CreatePowerRefSelectionKey();
            }
        }


        /// <summary>
        /// Builds the toggle-style one-of-N key that replaces _PowerRef. Its position comes from
        /// the Insert index rather than a Position property.
        /// </summary>
        private void CreatePowerRefSelectionKey()
        {
            _powerRefForTotalMultiCarriers = SoftKeyInfoFactory.CreateInstance(_powerRefForTotalMultiCarriers);
            _powerRefForTotalMultiCarriers.ButtonStyle = OneOfNBranchStyle.Toggle;

            // The three help ids are forwarded to the selection panel inside its activation args,
            // together with the type of the manual-entry panel it can branch to.
            int[] helpContextIDs = { (int)MeasCore.ContextHelpMap.ContextHelpDictionaryAcpr.ContextID.ACP_SEL_PWR_REF_METHOD,
                                          (int)Agilent.SA.Application.ResourceCatalog.HelpContextID.Left_Softpanel_Menu,
                                          (int)MeasCore.ContextHelpMap.ContextHelpDictionaryAcpr.ContextID.ACP_SEL_PWR_REF_MANUAL_PANEL};

            // The first activation argument is a Type, not the measurement, so the selection
            // panel's args differ in shape from those of the other branches on this panel.
            _powerRefForTotalMultiCarriers.BranchContext = new SoftPanelActivationInfo(typeof(PowerRefTypeEnumSelectionPanelInfo), new object[] { typeof(PowerRefSelectionManualPanelInfo), helpContextIDs});
            _powerRefForTotalMultiCarriers.HelpContext = (int)MeasCore.ContextHelpMap.ContextHelpDictionaryAcpr.ContextID.ACP_SEL_PWR_REF_METHOD;
            _powerRefForTotalMultiCarriers.Enabled = true;
            _powerRefForTotalMultiCarriers.KeyState = SoftKeyStates.Enabled;
            _powerRefForTotalMultiCarriers.SetMultilineLabels(SoftpanelResources.PowerRef);
            _powerRefForTotalMultiCarriers.Name = "_powerRefForTotalMultiCarriers";
            _powerRefForTotalMultiCarriers.UserEnabled = true;
            _powerRefForTotalMultiCarriers.Visible = true;


            // Remove old 'PowerRef button and add new 'PowerRefForTotalMultiCarriers' key.
            Remove(_PowerRef);
            // After the Remove, the list is carriers, refCarrier, refCarrierFrequency,
            // configureCarriers. Inserting at index 2 gives carriers, refCarrier, the new key,
            // refCarrierFrequency, configureCarriers.
            Insert(2, _powerRefForTotalMultiCarriers);
        }

      /// <summary>
      /// The order matters: handlers are attached first, then invoked once with null arguments so
      /// the bindings, enabled states and readback text match the current data.
      /// </summary>
      protected override void ConnectEvents()
      {
         base.ConnectEvents();
         // Radio Device may be missing or of another parameter type. The "as" cast then yields
         // null and no device-change handler is attached.
         var radioDevice = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
         if ( radioDevice != null )
         {
            // A radio device change only rebinds the keys to the other array element. The type and
            // carrier-count handlers are not re-run from here.
            radioDevice.AfterValueChanged += ChangeContents;
         }

         IEnumParameter typeParam = _dataDictionary.SafeGet<IEnumParameter>("AcpMeasurementType");
         typeParam.AfterValueChanged += new EventHandler(OnMeasTypeChanged);
         IEnumParameter methodParam = _dataDictionary.SafeGet<IEnumParameter>("AcpMeasurementMethod");
         methodParam.AfterValueChanged += new EventHandler(OnMeasMethodChanged);

         IIntParameterArray numCarrsParamArray = _dataDictionary.SafeGet<IIntParameterArray>("AcpNumberOfCarriers");
         // Both the BTS and MS elements are watched, so a change to either count triggers the
         // handler. The handler then reads the element for the currently selected device.
         IIntParameter param = numCarrsParamArray[(int)RadioDevice.BTS];
         param.AfterValueChanged += new EventHandler(OnNumberOfCarriersChanged);
         param = numCarrsParamArray[(int)RadioDevice.MS];
         param.AfterValueChanged += new EventHandler(OnNumberOfCarriersChanged);


         IAmplitudeParameterArray powerRefParamArray = _dataDictionary.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray");
         IAmplitudeParameter powerRefParam = powerRefParamArray[(int)RadioDevice.BTS];
         // Power reference and PSD reference changes reuse OnMeasTypeChanged, because that handler
         // rebuilds the readback text from these values.
         powerRefParam.AfterValueChanged += new EventHandler(OnMeasTypeChanged);
         powerRefParam = powerRefParamArray[(int)RadioDevice.MS];
         powerRefParam.AfterValueChanged += new EventHandler(OnMeasTypeChanged);


         IDoubleParameterArray psdRefParamArray = _dataDictionary.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray");
         IDoubleParameter psdRefParam = psdRefParamArray[(int)RadioDevice.BTS];
         psdRefParam.AfterValueChanged += new EventHandler(OnMeasTypeChanged);
         psdRefParam = psdRefParamArray[(int)RadioDevice.MS];
         psdRefParam.AfterValueChanged += new EventHandler(OnMeasTypeChanged);

         // These calls only post work to the UI thread, so the panel is refreshed asynchronously,
         // in this posting order, after ConnectEvents returns.
         ChangeContents(this, null);
         this.OnMeasMethodChanged(this, null);
         this.OnMeasTypeChanged(this, null);
         this.OnNumberOfCarriersChanged(this, null);

         // In enum mode the readback also depends on the reference type and the reference carrier,
         // so changes to those arrays redraw it as well.
         if (_usePowerReferenceTypeEnum)
         {
             IEnumParameterArray powerRefTypeArray = _dataDictionary.SafeGet<IEnumParameterArray>("PowerReferenceType");
             IEnumParameter powerRefType = powerRefTypeArray[(int)RadioDevice.BTS];
             powerRefType.AfterValueChanged += new EventHandler(OnMeasTypeChanged);
             powerRefType = powerRefTypeArray[(int)RadioDevice.MS];
             powerRefType.AfterValueChanged += new EventHandler(OnMeasTypeChanged);

             IIntParameterArray powerRefCarrierArray = _dataDictionary.SafeGet<IIntParameterArray>("AcpReferenceCarrierArray");
             IIntParameter powerRefCarrier = powerRefCarrierArray[(int)RadioDevice.BTS];
             powerRefCarrier.AfterValueChanged += new EventHandler(OnMeasTypeChanged);
             powerRefCarrier = powerRefCarrierArray[(int)RadioDevice.MS];
             powerRefCarrier.AfterValueChanged += new EventHandler(OnMeasTypeChanged);
         }
      }

       /// <summary>
       /// Mirrors ConnectEvents subscription for subscription. Removing a newly constructed
       /// EventHandler works because delegates compare equal when their target and method match.
       /// </summary>
       protected override void DisconnectEvents()
       {
            base.DisconnectEvents();

            var radioDevice = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
            if (radioDevice != null)
            {
                radioDevice.AfterValueChanged -= ChangeContents;
            }

            IEnumParameter typeParam = _dataDictionary.SafeGet<IEnumParameter>("AcpMeasurementType");
            typeParam.AfterValueChanged -= new EventHandler(OnMeasTypeChanged);
            IEnumParameter methodParam = _dataDictionary.SafeGet<IEnumParameter>("AcpMeasurementMethod");
            methodParam.AfterValueChanged -= new EventHandler(OnMeasMethodChanged);

            IIntParameterArray numCarrsParamArray = _dataDictionary.SafeGet<IIntParameterArray>("AcpNumberOfCarriers");
            IIntParameter param = numCarrsParamArray[(int)RadioDevice.BTS];
            param.AfterValueChanged -= new EventHandler(OnNumberOfCarriersChanged);
            param = numCarrsParamArray[(int)RadioDevice.MS];
            param.AfterValueChanged -= new EventHandler(OnNumberOfCarriersChanged);


            IAmplitudeParameterArray powerRefParamArray = _dataDictionary.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray");
            IAmplitudeParameter powerRefParam = powerRefParamArray[(int)RadioDevice.BTS];
            powerRefParam.AfterValueChanged -= new EventHandler(OnMeasTypeChanged);
            powerRefParam = powerRefParamArray[(int)RadioDevice.MS];
            powerRefParam.AfterValueChanged -= new EventHandler(OnMeasTypeChanged);


            IDoubleParameterArray psdRefParamArray = _dataDictionary.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray");
            IDoubleParameter psdRefParam = psdRefParamArray[(int)RadioDevice.BTS];
            psdRefParam.AfterValueChanged -= new EventHandler(OnMeasTypeChanged);
            psdRefParam = psdRefParamArray[(int)RadioDevice.MS];
            psdRefParam.AfterValueChanged -= new EventHandler(OnMeasTypeChanged);

            // Guarded by the same flag as in ConnectEvents, so the extra enum-mode handlers are
            // removed only when they were added.
            if (_usePowerReferenceTypeEnum)
            {
                IEnumParameterArray powerRefTypeArray = _dataDictionary.SafeGet<IEnumParameterArray>("PowerReferenceType");
                IEnumParameter powerRefType = powerRefTypeArray[(int)RadioDevice.BTS];
                powerRefType.AfterValueChanged -= new EventHandler(OnMeasTypeChanged);
                powerRefType = powerRefTypeArray[(int)RadioDevice.MS];
                powerRefType.AfterValueChanged -= new EventHandler(OnMeasTypeChanged);

                IIntParameterArray powerRefCarrierArray = _dataDictionary.SafeGet<IIntParameterArray>("AcpReferenceCarrierArray");
                IIntParameter powerRefCarrier = powerRefCarrierArray[(int)RadioDevice.BTS];
                powerRefCarrier.AfterValueChanged -= new EventHandler(OnMeasTypeChanged);
                powerRefCarrier = powerRefCarrierArray[(int)RadioDevice.MS];
                powerRefCarrier.AfterValueChanged -= new EventHandler(OnMeasTypeChanged);
            }
        }

         // update the softpanel data if the radio device is changed
       private void ChangeContents(object sender, EventArgs e)
       {
           // Rebinds each value key to the array element for the selected device, for example
           // index (int)RadioDevice.MS when MS is chosen. The keys then show and edit that
           // device's settings.
           MethodInvoker mi = delegate
            {
                var radioDev = GetRadioDeviceSelection();
                var numberOfCarriersArray = _dataDictionary.SafeGet<IIntParameterArray>("AcpNumberOfCarriers");
                this._carriers.SelectedDataParameter = numberOfCarriersArray[(int)radioDev];
                var carrArray = _dataDictionary.SafeGet<IIntParameterArray>("AcpReferenceCarrierArray");
                this._refCarrier.SelectedDataParameter = carrArray[(int)radioDev];
                var modeArray = _dataDictionary.SafeGet<IBooleanParameterArray>("AcpReferenceCarrierModeArray");
                // The reference carrier key holds two parameters: the carrier number as its value
                // and the mode as its on/off state.
                this._refCarrier.SelectedBooleanParameter = modeArray[(int)radioDev];

                // The UI frequency array is preferred when the dictionary has it; otherwise the
                // key binds to the plain reference carrier frequency array.
                if (_dataDictionary.Contains("AcpReferenceCarrierFrequencyUiArray"))
                {
                    var refCarrFrequencyArrayParams = _dataDictionary.SafeGet<IFrequencyParameterArray>("AcpReferenceCarrierFrequencyUiArray");
                    this._refCarrierFrequency.SelectedDataParameter = refCarrFrequencyArrayParams[(int)radioDev];
                }
                else
                {
                    var refCarrFrequencyArrayParams = _dataDictionary.SafeGet<IFrequencyParameterArray>("AcpReferenceCarrierFrequencyArray");
                    this._refCarrierFrequency.SelectedDataParameter = refCarrFrequencyArrayParams[(int)radioDev];
                }
                
                var refCarrFrequencyStateArray = _dataDictionary.SafeGet<IBooleanParameterArray>("AcpReferenceCarrierFrequencyStateArray");
                this._refCarrierFrequency.SelectedBooleanParameter = refCarrFrequencyStateArray[(int)radioDev];
            };

           // Posting through ControlsHelper lets parameter events raised on other threads update
           // the keys only on the UI thread that owns ParentControl.
           ControlsHelper.SafeBeginInvoke(ParentControl, mi);  // Post to UI thread
         }
         
         // Update the panel for different Acp Measurement Types.
         //    Different measurements get different power references
         // the value on the panel should change with the measurement
         // type. If the measurement type or standard changes then the 
         // value/units should reflect the change
         private void OnMeasTypeChanged(object sender, EventArgs e)
         {
              MethodInvoker mi = delegate
              {
                  // In enum mode the two readback lines come from the shared helper in
                  // PowerRefSelectionManualPanelInfo, using its first and second strings.
                  if ( _usePowerReferenceTypeEnum ) 
                  {
                      string[] powerRefReadback = PowerRefSelectionManualPanelInfo.GetPowerRefStrings(this._dataDictionary);                       _powerRefForTotalMultiCarriers.Readback1 = powerRefReadback[0];
                      _powerRefForTotalMultiCarriers.Readback2 = powerRefReadback[1];
                  }
                  else 
                  {
                    var radioDev = GetRadioDeviceSelection();
                    var measTypeParam = this._dataDictionary.SafeGet<IEnumParameter>("AcpMeasurementType");
                    // The measurement type picks the label and the source array. Types other than
                    // ChannelPower and PowerSpectralDensity match no case and leave the existing
                    // text unchanged.
                    MeasurementType measType = (MeasurementType)measTypeParam.Value;

                    switch (measType)
                    {
                        case MeasurementType.ChannelPower:
                            // For example, with BTS selected the key shows "[Total Power Ref," on
                            // one line and the formatted BTS amplitude followed by "]" on the
                            // next.
                            _PowerRef.SupplementalText = "[Total Power Ref,";
                            var powerRefParams = this._dataDictionary.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray");
                            // A radio device other than BTS or MS matches neither case, so
                            // SupplementalText2 keeps its previous value.
                            switch (radioDev)
                            {
                                case RadioDevice.BTS:
                                    this._PowerRef.SupplementalText2 = powerRefParams[(int)RadioDevice.BTS].FormattedValue + "]";
                                    break;
                                case RadioDevice.MS:
                                    this._PowerRef.SupplementalText2 = powerRefParams[(int)RadioDevice.MS].FormattedValue + "]";
                                    break;
                            }
                            break;

                        case MeasurementType.PowerSpectralDensity:
                            // Same two-line layout as channel power, but the value comes from the
                            // PSD reference array of doubles.
                            _PowerRef.SupplementalText = "[PSD,";
                            var psdRefParams = this._dataDictionary.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray");
                            switch (radioDev)
                            {
                                case RadioDevice.BTS:
                                    this._PowerRef.SupplementalText2 = psdRefParams[(int)RadioDevice.BTS].FormattedValue + "]";
                                    break;
                                case RadioDevice.MS:
                                    this._PowerRef.SupplementalText2 = psdRefParams[(int)RadioDevice.MS].FormattedValue + "]";
                                    break;
                            }
                            break;
                    }
                }
            };
              
            ControlsHelper.SafeBeginInvoke(ParentControl, mi);  // Post to UI thread
         }


        // Update the panel for different Acp Measurement Methods.
        //    Different methods support a variable number of channels.
        private void OnMeasMethodChanged(object sender, EventArgs e)
         {
              MethodInvoker mi = delegate
              {
                  var measMethodParam = this._dataDictionary.SafeGet<IEnumParameter>("AcpMeasurementMethod");
                  MAC.AclrEnum.MeasurementMethod measMethod = (MAC.AclrEnum.MeasurementMethod)measMethodParam.Value;

                  // The FFT, analog, WCDMA FFT and generic WCDMA methods enable both the carrier
                  // count and carrier configuration keys.
                  switch (measMethod)
                  {
                      case MAC.AclrEnum.MeasurementMethod.FFT:
                      case MAC.AclrEnum.MeasurementMethod.Analog:
                      case MAC.AclrEnum.MeasurementMethod.WcdmaFFT:
                      case MAC.AclrEnum.MeasurementMethod.GenericWcdma:
                          this._carriers.Enabled = true;
                          this._configureCarriers.Enabled = true;
                          break;

                      case MAC.AclrEnum.MeasurementMethod.Filter:
                          // The standard normally comes from the measurement mode. In Android mode
                          // it is read from the radio standard parameter instead, so the variable
                          // holds either a MeasMode or a RadioStandard.
                          object radioStandard = _theMeas.MeasurementMode;
                          if (_theMeas.MeasurementMode == MeasMode.Android)
                          {
                              radioStandard = _dataDictionary.SafeGet<IEnumParameter>(Names.RadioStandard).Value;
                          }
                          // Each comparison checks against both enum types, because a boxed enum
                          // equals only a value of its own type. For Zigbee, both carrier keys are
                          // disabled.
                          if ((radioStandard.Equals(MeasMode.Zigbee)) || 
                              (radioStandard.Equals(RadioStandard.Zigbee))) 
                          {
                              this._carriers.Enabled = false;
                              this._configureCarriers.Enabled = false;
                          }
                          else if((radioStandard.Equals(MeasMode.ChannelUnitTest)) ||
                                  (radioStandard.Equals(RadioStandard.ChannelUnitTest)))
                          {
                              // For channel unit tests, the carrier count is fixed, but carrier
                              // configuration stays available.
                              this._carriers.Enabled = false;
                              this._configureCarriers.Enabled = true;
                          }
                          // For any other standard under the filter method, or any other method,
                          // the enabled state is left as it was.
                          break;
                  }
            };
              
            ControlsHelper.SafeBeginInvoke(ParentControl, mi);  // Post to UI thread
         }

        // Update the panel for different number of carriers
         private void OnNumberOfCarriersChanged(object sender, EventArgs e)
         {
              MethodInvoker mi = delegate
              {
                    var radioDev = GetRadioDeviceSelection();
                    IIntParameterArray numCarrsParams = this._dataDictionary.SafeGet<IIntParameterArray>("AcpNumberOfCarriers");
                    // Reads the count for the selected device only, even though the handler fires
                    // for a change in either element.
                    if (numCarrsParams != null)
                    {
                        IIntParameter numOfCarrierParam = numCarrsParams[(int)radioDev];
                        
                        // A reference carrier choice makes sense only with several carriers. A
                        // count of 1 disables the key, while a count of 3 (or anything other than
                        // 1) enables it.
                        if (numOfCarrierParam.Value == 1)
                        {
                            this._refCarrier.Enabled = false;
                        }
                        else
                        {
                            this._refCarrier.Enabled = true;
                        }
                    }
            };
              
            ControlsHelper.SafeBeginInvoke(ParentControl, mi);  // Post to UI thread
         }

       /// <summary>
       /// Falls back to BTS when there is no measurement, when the mode is Android, or when the
       /// Radio Device parameter is missing or of another type. Otherwise it returns the
       /// parameter's current value.
       /// </summary>
       private RadioDevice GetRadioDeviceSelection()
       {
           RadioDevice radioDev = RadioDevice.BTS;

           if (_theMeas != null) 
           {
               if (_theMeas.MeasurementMode == MeasMode.Android) 
               {
                    radioDev = RadioDevice.BTS;
               }
               else 
               {
                   var radioDevParam = this._dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
                   if (radioDevParam != null)
                   {
                       radioDev = radioDevParam.Value;
                   }
               }
           }
           return radioDev;
       }

         #endregion
      }
   }
