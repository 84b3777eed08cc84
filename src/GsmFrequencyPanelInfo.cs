/*
 * Builds the GSM frequency/channel soft-key panel: seven keys are created, labelled from a
 * resource file, bound to parameters looked up by name in the data dictionary and added to the
 * panel. The constructor binds the parameters, builds the keys and only then installs
 * OnActiveContext, which refreshes the burst type text, the ARFCN text, the TSC enabled state and
 * the carrier setup text each time the panel becomes active. ConnectEvents and DisconnectEvents
 * attach and detach parameter change handlers, and each handler queues its refresh onto the parent
 * control with ControlsHelper.SafeBeginInvoke. The ARFCN text compares the center frequency with
 * the BMT limits and with an ArfcnManager frequency-to-channel round trip, and prefixes "<" or ">"
 * when the frequency is out of range or off the channel.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.LogicalLicenseInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    public class GsmFrequencyPanelInfo : SoftPanelInfo
    {
        IActiveFunctionSoftKeyInfo _arfcnButton;
        IActiveFunctionSoftKeyInfo _centerFreqButton;
        IBranchSoftKeyInfo _bmtFreqButton;
        IBranchSoftKeyInfo _carrierSetupButton;
        IActiveFunctionSoftKeyInfo _timeSlotButton;
        IBranchSoftKeyInfo _burstTypeButton;
        IActiveFunctionSoftKeyInfo _tscButton;

        IEnumParameter _burstType;
        IEnumParameter _inputSignal;
        IIntParameter _arfcn;
        IFrequencyParameter _centerFrequency;
        IDoubleParameterArray _bmtFrequencyArray;
        IIntParameterArray _bmtArfcnArray;
        IEnumParameter _radioBand;
        IEnumParameter<RadioDevice> _radioDevice;

        IEnumParameter _btsClass;
        IBooleanParameter _btsClassAuto;
        IIntParameter _numOfCarriers;

        /// <summary>
        /// Built in the constructor from the same dictionary as the panel; only GetArfcnString uses
        /// it, to convert between frequency and channel number.
        /// </summary>
        ArfcnManager m_arfcnManager = null;

        /// <summary>
        /// Initializes a new instance of the GsmFrequencyPanelInfo class.
        /// </summary>
        public GsmFrequencyPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // instantiate the ArfcnManager main object;
            m_arfcnManager = new ArfcnManager(dic);
            BindData();
            InitializePanel();

            // Assigned after BindData and InitializePanel because OnActiveContext reads the bound
            // parameters and writes to the key fields, which are still null until InitializePanel
            // has run.
            ActiveContext = OnActiveContext;
        }

        /// <summary>
        /// Caches the parameters that ConnectEvents subscribes to and that the update methods read;
        /// each name string has to match a key in the data dictionary.
        /// </summary>
        void BindData()
        {
            _burstType = _dataDictionary.SafeGet<IEnumParameter>("BurstType");
            _inputSignal = _dataDictionary.SafeGet<IEnumParameter>( "Input Port" );
            _radioBand = _dataDictionary.SafeGet<IEnumParameter>( "RadioBand" );
            _radioDevice = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");

            _arfcn = _dataDictionary.SafeGet<IIntParameter>("ARFCN");
            _centerFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            _bmtArfcnArray = _dataDictionary.SafeGet<IIntParameterArray>("BmtARFCN");
            _bmtFrequencyArray = _dataDictionary.SafeGet<IDoubleParameterArray>("BmtFrequency");

            _btsClass = _dataDictionary.SafeGet<IEnumParameter>("BtsClass");
            _btsClassAuto = _dataDictionary.SafeGet<IBooleanParameter>("BtsClassAuto");
            _numOfCarriers = _dataDictionary.SafeGet<IIntParameter>("NumOfCarriers");
        }

        void InitializePanel()
        {
            // Create new Softkey instances
            _arfcnButton = SoftKeyInfoFactory.CreateInstance(_arfcnButton);
            // Each field is passed while still unassigned and then replaced by the instance the
            // factory returns.
            _centerFreqButton = SoftKeyInfoFactory.CreateInstance(_centerFreqButton);
            _bmtFreqButton = SoftKeyInfoFactory.CreateInstance(_bmtFreqButton);
            _carrierSetupButton = SoftKeyInfoFactory.CreateInstance(_carrierSetupButton);
            _timeSlotButton = SoftKeyInfoFactory.CreateInstance(_timeSlotButton);
            _burstTypeButton = SoftKeyInfoFactory.CreateInstance(_burstTypeButton);
            _tscButton = SoftKeyInfoFactory.CreateInstance(_tscButton);

            // Common initialization
            System.Resources.ResourceManager res = new System.Resources.ResourceManager( "Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.GsmFrequencyPanelInfo", System.Reflection.Assembly.GetExecutingAssembly() );
            // Initialize labels from resource file
            _arfcnButton.SetPropertiesFromResource("GsmFreq.Arfcn.", res);
            // The prefix picks out this key's entries in the resource file, from which its label
            // texts come.
            _centerFreqButton.SetPropertiesFromResource("GsmFreq.CenterFreq.", res);
            _bmtFreqButton.SetPropertiesFromResource("GsmFreq.BmtFreq.", res);
            _carrierSetupButton.SetPropertiesFromResource("GsmFreq.CarrierSetup.", res);
            _timeSlotButton.SetPropertiesFromResource("GsmFreq.TimeSlot.", res);
            _burstTypeButton.SetPropertiesFromResource("GsmFreq.BurstType.", res);
            _tscButton.SetPropertiesFromResource("GsmFreq.Tsc.", res);

            // After reading the resource file, if the helpContext needs to be set then set it here.
            InitializeSofkeyInfo(_arfcnButton, 5510);
            InitializeSofkeyInfo(_centerFreqButton, 3059);
            InitializeSofkeyInfo(_bmtFreqButton, 5512);
            InitializeSofkeyInfo(_carrierSetupButton, 5534);
            InitializeSofkeyInfo(_timeSlotButton, 5516);
            InitializeSofkeyInfo(_burstTypeButton, 5517);
            InitializeSofkeyInfo(_tscButton, 5518);

            //Required by ImeasSoftpanel for cataloging purposes
            Title = Application.ResourceCatalog.SoftpanelResources.FreqChannelTitle;
            // Help context for the panel itself; each key gets its own through
            // InitializeSofkeyInfo.
            HelpContext = 5524;

            _arfcnButton.ButtonStyle = ActiveFunctionStyle.ValueOnly;
            _arfcnButton.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("ARFCN");
            // Non-resource required information
            _arfcnButton.Name = _arfcnButton.LabelText1;

            _centerFreqButton.ButtonStyle = ActiveFunctionStyle.ValueOnly;
            _centerFreqButton.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Center Frequency");
            // Name is copied from LabelText1, so it has to be set after SetPropertiesFromResource
            // has filled in the label.
            _centerFreqButton.Name = _centerFreqButton.LabelText1;

            _bmtFreqButton.ButtonStyle = BranchStyle.Standard;
            // The BMT key opens GsmBmtFreqPanelInfo with no arguments, while the carrier setup key
            // below passes this panel's data dictionary to GsmCarrierSetupPanelInfo.
            _bmtFreqButton.BranchContext = new SoftPanelActivationInfo(typeof(GsmBmtFreqPanelInfo));
            _bmtFreqButton.Name = _bmtFreqButton.LabelText1;

            _carrierSetupButton.ButtonStyle = BranchStyle.SupplementalIndented;
            _carrierSetupButton.BranchContext = new SoftPanelActivationInfo(typeof(GsmCarrierSetupPanelInfo), new object[] { _dataDictionary });
            _carrierSetupButton.Name = _carrierSetupButton.LabelText1;

            _timeSlotButton.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("TimeSlot");
            // The time slot key shows the TimeSlot value together with an On/Off toggle bound to
            // TimeSlotStateOn; On is the left choice and Off the right.
            _timeSlotButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("TimeSlotStateOn");
            _timeSlotButton.BinaryLeftText = Application.ResourceCatalog.SoftpanelResources.On;
            _timeSlotButton.BinaryRightText = Application.ResourceCatalog.SoftpanelResources.Off;
            _timeSlotButton.ButtonStyle = ActiveFunctionStyle.ValueWithBinaryChoiceIndented;
            _timeSlotButton.Name = _timeSlotButton.LabelText1;

            _burstTypeButton.BranchContext = new SoftPanelActivationInfo(typeof(GsmBurstTypePanelInfo));
            _burstTypeButton.ButtonStyle = BranchStyle.DualSupplementalIndented;
            _burstTypeButton.Name = _burstTypeButton.LabelText1;

            _tscButton.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("TSC");
            // The TSC key pairs the TSC value with an auto/manual toggle bound to TSCStateAutoDet;
            // AutoDet is the left choice and Man the right.
            _tscButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("TSCStateAutoDet");
            _tscButton.BinaryLeftText = Application.ResourceCatalog.SoftpanelResources.AutoDet;
            _tscButton.BinaryRightText = Application.ResourceCatalog.SoftpanelResources.Man;
            _tscButton.ButtonStyle = ActiveFunctionStyle.ValueWithAutoManChoiceIndented;
            _tscButton.Name = _tscButton.LabelText1;

            Add(_arfcnButton);
            Add(_centerFreqButton);
            Add(_bmtFreqButton);
            Add(_carrierSetupButton);

            Add(_timeSlotButton);
            Add(_burstTypeButton);
            Add(_tscButton);
        }

        /// <summary>
        /// Gives every key the same starting state plus its own help context; it is called for all
        /// seven keys before their style-specific setup, so the later assignments in
        /// InitializePanel can override these values.
        /// </summary>
        void InitializeSofkeyInfo(ISoftKeyInfo info, int helpContext)
        {
            info.KeyState = SoftKeyStates.Hidden;
            info.HelpContext = helpContext;
            info.UserEnabled = true;
            info.Enabled = true;
            info.Visible = true;
            info.SelectedKeyState = false;
        }

        /// <summary>
        /// Refreshes the derived key texts and states directly on the calling thread each time the
        /// panel is activated, rather than queuing them the way the change handlers do.
        /// </summary>
        void OnActiveContext(object sender, System.EventArgs e)
        {
            UpdateBurstTypeKeyState();
            UpdateArfcnText();
            UpdateTscKeyEnabledState();

            ActiveContextEventArgs args = e as ActiveContextEventArgs;
            // Only an activation that is not a return to a previous context makes center frequency
            // the active function; if the event args are not ActiveContextEventArgs, the active
            // function is left as it is.
            if (args != null && args.IsPrevious == false)
            {
                ActiveFunction = _centerFreqButton;
            }

            UpdateCarrierSetupKeyState();
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Radio band and radio device share one handler, and BTS class, BTS class auto and
            // number of carriers share another; every subscription here has a matching removal in
            // DisconnectEvents with the same handler.
            _burstType.AfterValueChanged += OnBurstType_ValueChanged;
            _arfcn.AfterValueChanged += OnArfcn_ValueChanged;
            _radioBand.AfterValueChanged += OnRadioBandDevice_ValueChanged;
            _radioDevice.AfterValueChanged += OnRadioBandDevice_ValueChanged;
            _centerFrequency.AfterValueChanged += OnCenterFreq_ValueChanged;
            _inputSignal.AfterValueChanged += OnInputSignal_ValueChanged;

            _btsClass.AfterValueChanged += OnCarrierSetup_ValueChanged;
            _btsClassAuto.AfterValueChanged += OnCarrierSetup_ValueChanged;
            _numOfCarriers.AfterValueChanged += OnCarrierSetup_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            // Calls the base first, then removes exactly the handlers added in ConnectEvents.
            base.DisconnectEvents();
            _burstType.AfterValueChanged -= OnBurstType_ValueChanged;
            _arfcn.AfterValueChanged -= OnArfcn_ValueChanged;
            _radioBand.AfterValueChanged -= OnRadioBandDevice_ValueChanged;
            _radioDevice.AfterValueChanged -= OnRadioBandDevice_ValueChanged;
            _centerFrequency.AfterValueChanged -= OnCenterFreq_ValueChanged;
            _inputSignal.AfterValueChanged -= OnInputSignal_ValueChanged;

            _btsClass.AfterValueChanged -= OnCarrierSetup_ValueChanged;
            _btsClassAuto.AfterValueChanged -= OnCarrierSetup_ValueChanged;
            _numOfCarriers.AfterValueChanged -= OnCarrierSetup_ValueChanged;
        }

        void OnBurstType_ValueChanged(object sender, EventArgs e)
        {
            // The refresh is queued on the parent control with SafeBeginInvoke, so it runs
            // asynchronously after this notification returns instead of inside it.
            MethodInvoker doChanges = delegate
            {
                UpdateBurstTypeKeyState();
                // A burst type change affects both the burst type key text and whether the TSC key
                // is enabled.
                UpdateTscKeyEnabledState();
            };
            ControlsHelper.SafeBeginInvoke(base.ParentControl, doChanges);
        }

        void OnArfcn_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker doChanges = delegate
            {
                UpdateArfcnText();
            };
            ControlsHelper.SafeBeginInvoke(base.ParentControl, doChanges);
        }

        void OnRadioBandDevice_ValueChanged(object sender, EventArgs e)
        {
            // A change of radio band or device refreshes only the ARFCN text.
            MethodInvoker doChanges = delegate
            {
                UpdateArfcnText();
            };
            ControlsHelper.SafeBeginInvoke(base.ParentControl, doChanges);
        }

        void OnCenterFreq_ValueChanged(object sender, EventArgs e)
        {
            // The ARFCN text is derived from the center frequency, so every frequency change
            // rebuilds it.
            MethodInvoker doChanges = delegate
            {
                UpdateArfcnText();
            };
            ControlsHelper.SafeBeginInvoke(base.ParentControl, doChanges);
        }

        void OnInputSignal_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker doChanges = delegate
            {
                // An input signal change only toggles the visibility of the ARFCN and BMT keys.
                UpdateFrequencyPanelSoftkeyStates();
            };
            ControlsHelper.SafeBeginInvoke(base.ParentControl, doChanges);
        }

        void OnCarrierSetup_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker doChanges = delegate
            {
                UpdateCarrierSetupKeyState();
            };
            ControlsHelper.SafeBeginInvoke(base.ParentControl, doChanges);
        }

        /// <summary>
        /// Re-reads BurstType from the dictionary and creates a ResourceManager over the burst type
        /// panel's resources on every call. Each known burst type maps to two resource strings; any
        /// value outside the five cases clears both texts.
        /// </summary>
        void UpdateBurstTypeKeyState()
        {
            System.Resources.ResourceManager res = new System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.GsmBurstTypePanelInfo", System.Reflection.Assembly.GetExecutingAssembly());

            // Get the burst type
            IEnumParameter enumParam = _dataDictionary.SafeGet<IEnumParameter>("BurstType");
            GsmBurstType burstType = (GsmBurstType)enumParam.Value;

            string strOut1;
            string strOut2;

            // Depending on the burst type update the burst type key
            switch (burstType)
            {
                case GsmBurstType.Access:
                    {
                        strOut1 = res.GetString("GsmBurstType.Access.LabelText1");
                        strOut2 = res.GetString("GsmBurstType.Access.SupplementalText");
                        break;
                    }

                case GsmBurstType.Hsr:
                    {
                        strOut1 = res.GetString("GsmBurstType.Hsr.LabelText1");
                        // Unlike the other burst types, HSR takes its second line from the
                        // LabelText2 entry rather than SupplementalText.
                        strOut2 = res.GetString("GsmBurstType.Hsr.LabelText2");
                        break;
                    }


                case GsmBurstType.Mixed:
                    {
                        strOut1 = res.GetString("GsmBurstType.Mixed.LabelText1");
                        strOut2 = res.GetString("GsmBurstType.Mixed.SupplementalText");
                        break;
                    }
                case GsmBurstType.Normal:
                    {
                        strOut1 = res.GetString("GsmBurstType.Normal.LabelText1");
                        strOut2 = res.GetString("GsmBurstType.Normal.SupplementalText");
                        break;
                    }
                case GsmBurstType.Synchronization:
                    {
                        strOut1 = res.GetString("GsmBurstType.Sync.LabelText1");
                        strOut2 = res.GetString("GsmBurstType.Sync.SupplementalText");
                        break;
                    }
                default:
                    {
                        strOut1 = string.Empty;
                        strOut2 = string.Empty;
                        break;
                    }
            }

            // The first string becomes the key's first supplemental line and the second string its
            // second line.
            _burstTypeButton.SupplementalText = strOut1;
            _burstTypeButton.SupplementalText2 = strOut2;
        }


        void UpdateArfcnText()
        {
            _arfcnButton.DataText = GetArfcnString();
        }

        /// <summary>
        /// Indices 0 and 2 of the BMT arrays serve as the lower and upper limits, and index 1 is
        /// not used here. The comparisons are strict, so a center frequency equal to a limit falls
        /// through to the round-trip check. For an in-range frequency, the center frequency is
        /// converted to a channel and back. A remainder of 0.5 prints the bare ARFCN, while a
        /// frequency 100000 above the channel's frequency gives "&gt; " plus the ARFCN. The number
        /// shown is always the ARFCN parameter's own formatted value, not arfcnTemp.
        /// </summary>
        string GetArfcnString()
        {
            // Center frequency under range
            if (_centerFrequency.Value < _bmtFrequencyArray[0].Value)
            {
                // A center frequency below the lowest BMT frequency is shown as "<" followed by
                // the lowest BMT channel.
                return "< " + _bmtArfcnArray[0].FormattedValue;
            }

            // Center frequency over range
            if (_centerFrequency.Value > _bmtFrequencyArray[2].Value)
            {
                return "> " + _bmtArfcnArray[2].FormattedValue;
            }

            // Check the remainder of the arfcn/frequency direvison to decode a ARFCN value
            int arfcnTemp = m_arfcnManager.FrequencyToArfcn(_centerFrequency.Value);
            double remainder = _centerFrequency.Value - m_arfcnManager.ArfcnToFrequency(arfcnTemp);

            // Only differences of at least 1 in either direction get a marker; anything strictly
            // between -1 and 1 prints the bare value.
            if (remainder >= 1)
            {
                return "> " + _arfcn.FormattedValue;
            }
            else if (remainder <= -1)
            {
                return "< " + _arfcn.FormattedValue;
            }
            else
            {
                return _arfcn.FormattedValue;
            }
        }

        /// <summary>
        /// Digital IF and baseband I/Q inputs hide the ARFCN and BMT keys, and inputs A to C show
        /// them; any other input value leaves their visibility unchanged.
        /// </summary>
        void UpdateFrequencyPanelSoftkeyStates()
        {
            // Get the input signal
            SignalInput inputSignal = (SignalInput)_inputSignal.Value;

            switch (inputSignal)
            {
                case SignalInput.DigitalIF:
                case SignalInput.BasebandI:
                case SignalInput.BasebandQ:
                    {
                        _arfcnButton.Visible = false;
                        _bmtFreqButton.Visible = false;
                        break;
                    }

                case SignalInput.InputA:
                case SignalInput.InputB:
                case SignalInput.InputC:
                    {
                        _arfcnButton.Visible = true;
                        _bmtFreqButton.Visible = true;
                        break;
                    }
            }
        }

        void UpdateTscKeyEnabledState()
        {
            // Access and Synchronization bursts disable the TSC key and every other burst type
            // enables it; when the parameter was not bound, the key keeps its current state.
            if (_burstType != null)
            {
                GsmBurstType burstType = (GsmBurstType)_burstType.Value;
                if (burstType == GsmBurstType.Access || burstType == GsmBurstType.Synchronization)
                    _tscButton.Enabled = false;
                else
                    _tscButton.Enabled = true;
            }
        }

        void UpdateCarrierSetupKeyState()
        {
            // Without the GSM8PSK license the carrier setup key is hidden and its text is not
            // computed.
            if (!GsmCommonUtilities.IsLicensed(GSMType.GSM8PSK))
            {
                _carrierSetupButton.Visible = false;
                return;
            }

            System.Resources.ResourceManager m_res = new System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.GsmFrequencyPanelInfo", System.Reflection.Assembly.GetExecutingAssembly());
            // GetString returns null for a missing resource entry, in which case the built-in
            // format is used. For example, a TypeOne BTS with 4 carriers becomes "[" plus the SC
            // resource text plus ": 4 carrs]".
            string strFormatting = m_res.GetString("GsmFreq.CarrierSetup.FormattingString") ?? "[{0}: {1} carrs]";

            IEnumParameter btsClass = _dataDictionary.SafeGet<IEnumParameter>("BtsClass");
            GsmBtsClass bts = (GsmBtsClass)btsClass.Value;

            IIntParameter numOfCarriers = _dataDictionary.SafeGet<IIntParameter>("NumOfCarriers");
            int carriers = numOfCarriers.Value;

            string text;
            // Only TypeOne uses the SC text; every other BTS class, including any unlisted value,
            // falls to the MC text.
            switch (bts)
            {
                case GsmBtsClass.TypeOne:
                    text = String.Format(strFormatting, Application.ResourceCatalog.SoftpanelResources.SC, carriers);
                    break;

                default:
                    text = String.Format(strFormatting, Application.ResourceCatalog.SoftpanelResources.MC, carriers);
                    break;
            }
            _carrierSetupButton.SupplementalText = text;
        }
    }
}
