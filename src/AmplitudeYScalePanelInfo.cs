using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using Agilent.SA.Types;
using System;
using System.Collections;
using System.Windows.Forms;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// VSA specific Amplitude Scale softkey panel info The panel has 2 pages which 
    /// flip on a single page key
    /// The base class contains the common controls.  
    /// The inherited class defines the first 2 controls and alignment of common controls
    /// </summary>
    public abstract class AmplitudeYScalePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="dic">dataDictionary</param>
        protected AmplitudeYScalePanelInfo(IDataDictionary dic) : this(dic, null) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">dataDictionary</param>
        /// <param name="constructorArgs">constructor arguments</param>
        protected AmplitudeYScalePanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            // Runs before the page fill so a derived class can adjust the BBIQ fields first.
            // InitializePanel1 reads _refValue and _scalePerDiv, and may read _refOffset,
            // _refPosition and _autoScaling, so CreateYScaleSoftkeyInfo must create any of them
            // that the panel should show before the pages are built.
            InitializeBbiqFields();
            CreateYScaleSoftkeyInfo();
            InitializePanel1();
            // Keys added before this break form the first page and keys added after it form the
            // second. Each page fills its positions in order, so a blank key must stand in for any
            // key that is left out, or every later key moves.
            this.AddPageBreak();
            InitializePanel2();
            // Initialize runs last, after both pages are filled, so a derived class sees every key
            // in place.
            Initialize();
        }

        #region Fields
        /// <summary>
        /// Reference Value
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _refValue;
        /// <summary>
        /// Activates the RF Attenuation
        /// </summary>
        protected IBranchSoftKeyInfo _attenuation;
        /// <summary>
        /// Activates the Baseband I/Q range
        /// </summary>
        protected IBranchSoftKeyInfo _bbiqRange;
        /// <summary>
        /// Activates the RFInput Power Range
        /// </summary>
        protected IBranchSoftKeyInfo _rfPowerRange;
        /// <summary>
        /// Track Preselector Center
        /// </summary>
        protected IImmediateActionSoftKeyInfo _preselCenter;
        /// <summary>
        /// Preselector adjust
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _preselAdjust;
        /// <summary>
        /// Scale per div
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _scalePerDiv;
        /// <summary>
        /// Y Axis Unit
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo _yAxisUnit;
        /// <summary>
        /// Ref Offset
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _refOffset;
        /// <summary>
        /// Microwave Path Control
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo _microwavePathControl;
        /// <summary>
        /// Internal Preamp Gain for the VSA
        /// </summary>
        protected IBranchSoftKeyInfo _internalPreamp;
        /// <summary>
        /// Ref Position
        /// </summary>
        protected IRotarySoftKeyInfo _refPosition;
        /// <summary>
        /// Auto Scaling
        /// </summary>
        protected IRotarySoftKeyInfo _autoScaling;
        /// <summary>
        /// The Microwave path control softkey that supports auto on/off
        /// </summary>
        protected IAutoOneOfNSoftKeyInfo _autoMwPathControl;
        #endregion

        #region Public Properties
        /// <summary>
        /// Read-only Property for exposing Ref Value softkey.
        /// </summary>
        public IActiveFunctionSoftKeyInfo RefValue
        {
            get { return _refValue; }
        }
        /// <summary>
        ///Read-only Property for exposing Attenuation softkey.
        /// </summary>
        public IBranchSoftKeyInfo Attenuation
        {
            get { return _attenuation; }
        }
        /// <summary>
        /// Read-only Property for exposing RF Power Range (VSA BBIQ) softkey.
        /// </summary>
        public IBranchSoftKeyInfo RfPowerRange
        {
            get { return _rfPowerRange; }
        }
        /// <summary>
        /// Read-only Property for exposing Scale per div softkey.
        /// </summary>
        public IActiveFunctionSoftKeyInfo ScalePerDiv
        {
            get { return _scalePerDiv; }
        }
        /// <summary>
        /// Read-only Property for exposing Preselect Center softkey.
        /// </summary>
        public IImmediateActionSoftKeyInfo PreselCenter
        {
            get { return _preselCenter; }
        }
        /// <summary>
        /// Read-only Property for exposing Preselector Adjust softkey.
        /// </summary>
        public IActiveFunctionSoftKeyInfo PreselAdjust
        {
            get { return _preselAdjust; }
        }
        /// <summary>
        /// Read-only Property for exposing Ref OffSet softkey.
        /// </summary>
        public IActiveFunctionSoftKeyInfo ReferenceOffset
        {
            get { return _refOffset; }
        }
        /// <summary>
        /// Read-only Property for exposing Internal Preamp (VSA BBIQ) softkey.
        /// </summary>
        public IBranchSoftKeyInfo InternalPreamp
        {
            get { return _internalPreamp; }
        }
        /// <summary>
        /// Read-only Property for exposing Ref Position softkey.
        /// </summary>
        public IRotarySoftKeyInfo RefPosition
        {
            get { return _refPosition; }
        }
        /// <summary>
        /// Read-only Property for exposing Auto Scaling softkey.
        /// </summary>
        public IRotarySoftKeyInfo AutoScaling
        {
            get { return _autoScaling; }
        }
        /// <summary>
        /// Read-only Property for exposing Microwave Path Control softkey.
        /// </summary>
        public IOneOfNBranchSoftKeyInfo MicrowavePathControl
        {
            get { return _microwavePathControl; }
        }
        /// <summary>
        /// Read-only Property for exposing Microwave Path Control softkey that supports auto on/off
        /// </summary>
        public IAutoOneOfNSoftKeyInfo AutoMicrowavePathControl
        {
            get { return _autoMwPathControl; }
        }

        /// <summary>
        /// Reports true if the Pre-Selctor hardware exists.
        /// </summary>
        public bool PreselHwExists
        {
            get
            {
                // This cast to bool throws if the platform database has no "PreselHwExists" entry.
                // It also throws if that entry is null.
                Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                return (bool)platformDatabase["PreselHwExists"];
            }
        }
        /// <summary>
        /// Gets the IsBandZero parameter
        /// </summary>
        public IBooleanParameter IsBandZero
        {
            get
            {
                return _dataDictionary.SafeGet<IBooleanParameter>("IsBandZero");
            }
        }
        /// <summary>
        /// Reports true if the Digital IF input signal supports BBIQ.
        /// </summary>
        public bool BbiqActive
        {
            get
            {
                SupportedInputParameter supportedInputParameter = _dataDictionary.SafeGet<SupportedInputParameter>("SupportedInputs");
               
                IEnumParameter selectedInput = _dataDictionary.SafeGet<IEnumParameter>("Input Port");
                // The selected input must be Digital IF. Even then the result is true only when
                // the supported inputs report BBIQ.
                if (selectedInput != null && selectedInput.Value != null && selectedInput.Value.Equals(SignalInput.DigitalIf))
                {
                    // There is no null check here, so this throws if "SupportedInputs" is missing
                    // while Digital IF is selected.
                    return (supportedInputParameter.SupportsBBIQ);
                }
                return false;
            }
        }

        /// <summary>
        /// Reports true if the external mixer signal supports.
        /// </summary>
        public bool ExtMixActive
        {
            get
            {
                SupportedInputParameter supportedInputParameter = _dataDictionary.SafeGet<SupportedInputParameter>("SupportedInputs");

                IEnumParameter selectedInput = _dataDictionary.SafeGet<IEnumParameter>("Input Port");
                // The selected input must be the external mixer. Even then the result is true only
                // when the supported inputs report external-mixer support.
                if (selectedInput != null && selectedInput.Value != null && selectedInput.Value.Equals(SignalInput.ExternalMixer))
                {
                    return (supportedInputParameter.SupportsExtMixer);
                }
                return false;
            }
        }
        #endregion

        #region CreateAndInit Methods
        /// <summary>
        /// Initialize derived class specific code
        /// </summary>
        protected abstract void Initialize();

        /// <summary>
        /// Initializes BBIQ related controls
        /// The virtual method enables derived class to override to alter
        /// any BBIQ controls in any way
        /// </summary>
        protected virtual void InitializeBbiqFields()
        {
        }

        /// <summary>
        /// Share the construction of the YScale branch keys between the two panels
        /// </summary>
        protected abstract void CreateYScaleSoftkeyInfo();

        /// <summary>
        /// Creates and initializes the Reference Value softkey
        /// </summary>
        protected virtual void CreateAndInitRefValue()
        {
            // The current field value is handed to the factory, so a derived class that already
            // set this field can keep its instance.
            _refValue = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_refValue);
            _refValue.ButtonStyle = ActiveFunctionStyle.AdvancedActiveFunctionStyle;
            _refValue.SetMultilineLabels(SoftpanelResources.RefValue);
            _refValue.Enabled = true;
            // This is reset to 0 and is not user-enabled. The same pattern is used for every key
            // created in this class.
            _refValue.KeyState = 0;
            _refValue.Name = "_refValue";
            _refValue.UserEnabled = false;
            _refValue.Visible = true;
        }

        /// <summary>
        /// Creates and initializes the Scale per div softkey
        /// </summary>
        protected virtual void CreateAndInitDivValue()
        {
            _scalePerDiv = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_scalePerDiv);
            _scalePerDiv.ButtonStyle = ActiveFunctionStyle.AdvancedActiveFunctionStyle;
            _scalePerDiv.SetMultilineLabels(SoftpanelResources.ScalePerDiv);
            _scalePerDiv.Enabled = true;
            _scalePerDiv.KeyState = 0;
            _scalePerDiv.Name = "_scalePerDiv";
            _scalePerDiv.UserEnabled = false;
            _scalePerDiv.Visible = true;
        }

        /// <summary>
        /// Creates and initializes the Reference Position softkey with the default positions
        /// </summary>
        protected virtual void CreateAndInitRefPos()
        {
            // The three values are passed through as the element values of the rotary key, in Top,
            // Center, Bottom order.
            CreateAndInitRefPos(YRefPosition.Top, YRefPosition.Center, YRefPosition.Bottom);
        }

        /// <summary>
        /// Creates and initializes the Reference Position softkey
        /// </summary>
        /// <param name="top">value for the top position</param>
        /// <param name="center">value for the center position</param>
        /// <param name="bottom">value for the bottom position</param>
        protected virtual void CreateAndInitRefPos(Enum top, Enum center, Enum bottom)
        {
            _refPosition = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(_refPosition);
            _refPosition.ButtonStyle = RotaryStyle.DefaultRotaryStyle;
            _refPosition.SetMultilineLabels(SoftpanelResources.ReferencePosition);
            _refPosition.Enabled = true;
            _refPosition.KeyState = 0;
            _refPosition.Name = "_refPosition";
            _refPosition.UserEnabled = false;
            _refPosition.Visible = true;
            // Elements are added in Top, Center, Bottom order, which sets the order the rotary key
            // steps through them.
            _refPosition.AddElement(SoftpanelResources.Top, top);
            _refPosition.AddElement(SoftpanelResources.Center, center);
            _refPosition.AddElement(SoftpanelResources.Bottom, bottom);
        }

        /// <summary>
        /// Creates and initializes the Auto Scaling softkey
        /// </summary>
        protected virtual void CreateAndInitAutoScaling()
        {
            _autoScaling = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(_autoScaling);
            _autoScaling.ButtonStyle = RotaryStyle.DefaultRotaryStyle;
            _autoScaling.SetMultilineLabels(SoftpanelResources.AutoScaling);
            _autoScaling.Enabled = true;
            _autoScaling.KeyState = 0;
            _autoScaling.Name = "_autoScaling";
            _autoScaling.UserEnabled = false;
            _autoScaling.Visible = true;
            // On maps to true and Off maps to false.
            _autoScaling.AddElement(SoftpanelResources.On, true);
            _autoScaling.AddElement(SoftpanelResources.Off, false);
        }

        /// <summary>
        /// Creates and initializes the Reference Offset softkey
        /// </summary>
        protected virtual void CreateAndInitRefOffset()
        {
            _refOffset = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_refOffset);
            _refOffset.ButtonStyle = ActiveFunctionStyle.AdvancedActiveFunctionStyle;
            _refOffset.SetMultilineLabels(SoftpanelResources.RefLevelOffset);
            _refOffset.Enabled = true;
            _refOffset.KeyState = 0;
            _refOffset.Name = "_refOffset";
            _refOffset.UserEnabled = false;
            _refOffset.Visible = true;
            _refOffset.HelpContext = 3034;
        }
        #endregion

        #region InitalizePanel methods

        /// <summary>
        /// Common Y Scale Controls
        /// </summary>
        protected void InitializePanel1()
        {
            // Attenuation and BBIQ range are always created, whether or not they are added. The
            // Update methods later write to both without null checks.
            _attenuation = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(_attenuation);
            _bbiqRange = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(_bbiqRange);

            _attenuation.ButtonStyle = BranchStyle.BranchWithNextLineReadback;
            // The external mixer path uses no attenuator, so the key is grayed out but stays in
            // its position.
            _attenuation.Enabled = !ExtMixActive;

            _attenuation.SetMultilineLabels(SoftpanelResources.Attenuation);
            _attenuation.KeyState = 0;
            _attenuation.Name = "_attenuation";
            _attenuation.UserEnabled = false;
            // Attenuation shows only when none of the other range controls applies: BBIQ is
            // inactive, there is no FE gain and no RF input power ranging, and an attenuator
            // exists. The same rule is repeated in UpdateAttenuatorKey, so the two must stay in
            // step.
            _attenuation.Visible = !BbiqActive && !IoUtils.FeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable && IoUtils.AttenIsAvailable;
            _attenuation.BranchContext = new SoftPanelActivationInfo(typeof(AttenuationPanelInfo), new EventHandler(OnAttenOrRangePanelActivated));
            _attenuation.HelpContext = 3003; //InputPowerRangeAndAtten

            SupportedInputParameter supportedInputParameter=_dataDictionary.SafeGet<SupportedInputParameter>("SupportedInputs");
            _bbiqRange.ButtonStyle = BranchStyle.BranchNextLineReadbackAndPrevLineReadback;
            _bbiqRange.SetMultilineLabels(SoftpanelResources.Range);
            _bbiqRange.HelpContext = 29880; //BasebandIRange 
            // The BBIQ range key can be enabled whenever the hardware supports BBIQ. It is visible
            // only while the Digital IF input is selected, as decided by BbiqActive.
            _bbiqRange.Enabled = supportedInputParameter != null && supportedInputParameter.SupportsBBIQ;
            _bbiqRange.KeyState = 0;
            _bbiqRange.Name = "_bbiqRange";
            _bbiqRange.UserEnabled = false;
            _bbiqRange.Visible = BbiqActive;
            _bbiqRange.BranchContext = new SoftPanelActivationInfo(typeof(BbiqRangePanelInfo));


            //create RFPower Range
            CreateAndInitPowerRange();     

            _preselCenter = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(_preselCenter);
            _preselAdjust = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_preselAdjust);

            _preselCenter.ButtonStyle = ImmediateActionStyle.DefaultImmediateActionStyle;
            _preselCenter.Enabled = !ExtMixActive;

            _preselCenter.SetMultilineLabels(SoftpanelResources.PreselCenter);
            _preselCenter.KeyState = 0;
            _preselCenter.Name = "_preselCenter";
            _preselCenter.UserEnabled = true;
            _preselCenter.Visible = !ExtMixActive;
            _preselCenter.Click = new EventHandler(OnPreselCenterClick);
            _preselCenter.HelpContext = 3017; //PreselectorCenter

            _preselAdjust.ButtonStyle = ActiveFunctionStyle.AdvancedActiveFunctionStyle;
            _preselAdjust.Enabled = !ExtMixActive;

            _preselAdjust.SetMultilineLabels(SoftpanelResources.PreselAdjust);
            _preselAdjust.KeyState = 0;
            _preselAdjust.Name = "_preselAdjust";
            _preselAdjust.UserEnabled = true;
            _preselAdjust.Visible = !ExtMixActive;
            // The key is bound to the "Preselector Adjust" parameter.
            // UpdatePerselCenterAndAdjustKey rebinds it, or clears it to null when the key is
            // hidden.
            _preselAdjust.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Preselector Adjust");
            _preselAdjust.HelpContext = 3020; //PreselectorAdjust
            
            //Reference Value
            if (_refValue != null)
            {
                Add(_refValue);
            }
            else
            {
                AddFirstKey();
            }

            //BBIQ Range
            if (BbiqActive)
            {
                Add(_bbiqRange);
            }
            else if (IoUtils.FeGainAvailable() || IoUtils.RFInputPowerRangingAvailable)
            {
                // A derived class may override CreateAndInitPowerRange and leave _rfPowerRange
                // null, so a blank key keeps the positions aligned.
                if (_rfPowerRange != null)
                {
                    Add(_rfPowerRange);
                }
                else
                {
                    AddBlankKey();
                }
            }
            else
            {
                Add(_attenuation);
            }

            //per div
            if (_scalePerDiv != null)
            {
                Add(_scalePerDiv);
            }
            else
            {
                AddBlankKey();
            }

            // derived class may specialize this virtual method
            AddScaleTypeKey();  

            //Preselector Center and Preselector Value          
            if (ExtMixActive)
            {
                //no Preselector control for ext mixing, so for keeping the key positions, we need add two blank keys 
                AddBlankKey();
                AddBlankKey();
            }
            else
            {
                Add(_preselCenter);
                Add(_preselAdjust);
            }
            
            Title = SoftpanelResources.AmplitudeYScaleTitle;
            Name = "AmplitudeYScalePanel";
            ActiveContext = new EventHandler(OnActiveContext);
            // ActiveFunction is set only when a reference-value key exists. With no such key, the
            // panel has no default active function.
            if (_refValue != null)
                ActiveFunction = _refValue;
        }

        /// <summary>
        /// Virtual function to create and initialize the RFPowerRangeSoftkey and also attach an event handler for switching to
        /// the RFInputPowerRange Panel or the Attenuation panel as the case may be  
        /// </summary>
        protected virtual void CreateAndInitPowerRange()
        {
            _rfPowerRange = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(_rfPowerRange);
            _rfPowerRange.ButtonStyle = BranchStyle.BranchWithNextLineReadback;
            _rfPowerRange.SetMultilineLabels(SoftpanelResources.Range);
            // The key is disabled for the external mixer, but it stays visible whenever FE gain or
            // power ranging exists and BBIQ is inactive.
            _rfPowerRange.Enabled = !ExtMixActive && (IoUtils.FeGainAvailable() || IoUtils.RFInputPowerRangingAvailable);
            _rfPowerRange.KeyState = 0;
            _rfPowerRange.Name = "_rfPowerRange";
            _rfPowerRange.UserEnabled = false;
            _rfPowerRange.Visible = !BbiqActive && (IoUtils.FeGainAvailable() || IoUtils.RFInputPowerRangingAvailable);
            // This shares the activation handler with the attenuation key. The handler tells the
            // two panels apart by the type of the sender.
            _rfPowerRange.BranchContext = new SoftPanelActivationInfo(typeof(RFInputPowerRangePanelInfo), new EventHandler(OnAttenOrRangePanelActivated));
            _rfPowerRange.HelpContext = 9580; //InputPowerRange
        }

        /// <summary>
        /// If I can activate an Range or Atten  Key send the parameters of that key to appropriate panel and then update known feilds
        /// </summary>
        /// <param name="sender"> Device Radio Button</param>
        /// <param name="ea"> Event that has occured</param>
        protected virtual void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
        {
            IRFInputPowerAutoRangingPanelInfo autoRangePanel = sender as IRFInputPowerAutoRangingPanelInfo;
            // The sender is the panel being activated, not the key. A single panel may match both
            // checks below.
            if (autoRangePanel != null)
            {
                // hide the calibrate auto range controls if unit is not auto ranging equipped
                IBooleanParameter isAutoRangingEquipped = _dataDictionary.SafeGet<IBooleanParameter>("IsAutoRangingEquipped");
                // There is no null check, so this throws if "IsAutoRangingEquipped" is missing.
                if (! isAutoRangingEquipped.Value)
                {
                    autoRangePanel.AdjustAttenBtn.Visible = false;
                    autoRangePanel.PreAdjustAttenBtn.Visible = false;
                }
            }
            AttenuationPanelInfo attenPanel = sender as AttenuationPanelInfo;
            if (attenPanel != null)
            {
                // max mixer level has been moved to Input Setup panel
                attenPanel.MaxMixerLvlBtn.Visible = false;
                attenPanel.MaxMixerLvlBtn.Enabled = false;
            }
        }

        /// <summary>
        /// Virtual function to add the controls in the second key space. The controls by default 
        /// are specialized to show up in the zeroth keyspace. This function was provided
        /// so we bubbled the controls in the right place for yScale panel
        /// </summary>
        protected virtual void AddScaleTypeKey()
        {
            AddBlankKey();
        }

        /// <summary>
        /// Virtual function to add controls in the first key space. 
        /// These controls can be added to the keyspace 1 by default. But for yScale panel these 
        ///  controls should be added in the second key space unlike others. Hence we provide 
        /// the virtual function so that we override the behavior.
        /// </summary>
        protected virtual void AddFirstKey()
        {
            AddBlankKey();
        }

        /// <summary>
        /// Second VSA panel
        /// </summary>
        protected virtual void InitializePanel2()
        {
            
            _internalPreamp = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(_internalPreamp);
            _internalPreamp.ButtonStyle = BranchStyle.BranchWithEnableAndReadback;
            // This is the initial state only. UpdateInternalPreampKey recalculates enablement from
            // the attenuator, the preamp hardware and the external mixer.
            _internalPreamp.Enabled = !ExtMixActive;

            _internalPreamp.SetMultilineLabels(SoftpanelResources.InternalPreamp1);
            _internalPreamp.KeyState = 0;
            _internalPreamp.Name = "_internalPreamp";
            _internalPreamp.UserEnabled = true;
            // The key is always created, even when it is not added. UpdateBbiqRelatedKeys and
            // ConnectEvents use it without null checks.
            _internalPreamp.Visible = !IoUtils.FeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable;
            _internalPreamp.BranchContext = new SoftPanelActivationInfo(typeof(InternalPreAmpPanelInfo));
            _internalPreamp.HelpContext = 3036; //InternalPreamp
             
            // Only one of the two paths runs: the key or a blank one, so the positions after it
            // stay fixed.
            if (_dataDictionary.Contains("Y Axis Unit"))
            {
                _yAxisUnit = SoftKeyInfoFactory.CreateInstance<IOneOfNBranchSoftKeyInfo>(_yAxisUnit);
                _yAxisUnit.ButtonStyle = OneOfNBranchStyle.OneOfNBranchWithoutHeaderOnNextLineAndReadback;

                _yAxisUnit.SetMultilineLabels(SoftpanelResources.YAxisUnit);
                _yAxisUnit.Enabled = true;
                _yAxisUnit.KeyState = 0;
                _yAxisUnit.Name = "_yAxisUnit";
                _yAxisUnit.Visible = true;
                _yAxisUnit.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Y Axis Unit");
                _yAxisUnit.BranchContext = new SoftPanelActivationInfo(typeof(YAxisUnitPanelInfo));
                _yAxisUnit.HelpContext = 3021; //YAxisUnits

                Add(_yAxisUnit);
            }
            else
            {
                AddBlankKey();
            }

            //Reference Offset
            if (_refOffset != null)
            {
                Add(_refOffset);
            }
            else
            {
                AddBlankKey();
            }
           

            //microwave path control
            if (_dataDictionary.Contains("Microwave Path Control"))
            {
                IEnumParameter mwParam = _dataDictionary.SafeGet<IEnumParameter>("Microwave Path Control");
                // The persistent enabled states are set before the key copies mwParam.Enabled
                // below, so the key starts in step with them.
                MicrowavePathStateUtility.SetPersistentEnabledStates(_dataDictionary, mwParam);
                // When the auto parameter exists, the auto-capable key is built and
                // _microwavePathControl stays null. When it does not, the plain key is built.
                // UpdatedMicrowavePathKey relies on exactly one of the two being non-null.
                if (_dataDictionary.Contains("Microwave Path Control Auto"))
                {
                    IBooleanParameter mwAutoParam = _dataDictionary.SafeGet<IBooleanParameter>("Microwave Path Control Auto");
                    _autoMwPathControl = SoftKeyInfoFactory.CreateInstance<IAutoOneOfNSoftKeyInfo>(_autoMwPathControl);
                    _autoMwPathControl.SetMultilineLabels(SoftpanelResources.MicroWavePathCtrl);
                    _autoMwPathControl.UserEnabled = true;
                    _autoMwPathControl.Enabled = mwParam.Enabled;
                    _autoMwPathControl.KeyState = 0;
                    _autoMwPathControl.Name = "_autoMwPathControl";
                    // The key shows only if either the LNP or the MPB path is enabled.
                    _autoMwPathControl.Visible = MicrowavePathStateUtility.GetLnpPathEnabled(_dataDictionary) || MicrowavePathStateUtility.GetMpbPathEnabled(_dataDictionary);
                    _autoMwPathControl.SelectedEnumParameter = mwParam;
                    _autoMwPathControl.SelectedBooleanParameter = mwAutoParam;
                    _autoMwPathControl.BranchContext = new SoftPanelActivationInfo(typeof(MicrowavePathControlPanelInfo));
                    _autoMwPathControl.HelpContext = 4027;  //Preselector tuning

                    Add(_autoMwPathControl);
                }
                else
                {
                    _microwavePathControl = SoftKeyInfoFactory.CreateInstance<IOneOfNBranchSoftKeyInfo>(_microwavePathControl);
                    _microwavePathControl.ButtonStyle = OneOfNBranchStyle.OneOfNBranchWithReadback;
                    _microwavePathControl.SetMultilineLabels(SoftpanelResources.MicroWavePathCtrl);
                    _microwavePathControl.UserEnabled = true;
                    _microwavePathControl.Enabled = mwParam.Enabled;
                    _microwavePathControl.KeyState = 0;
                    _microwavePathControl.Name = "_microwavePathControl";
                    _microwavePathControl.Visible = MicrowavePathStateUtility.GetLnpPathEnabled(_dataDictionary) || MicrowavePathStateUtility.GetMpbPathEnabled(_dataDictionary);
                    _microwavePathControl.SelectedEnumParameter = mwParam;
                    _microwavePathControl.BranchContext = new SoftPanelActivationInfo(typeof(MicrowavePathControlPanelInfo));
                    _microwavePathControl.HelpContext = 4027;  //Preselector tuning

                    Add(_microwavePathControl);                

                }
            }
            else
            {
                AddBlankKey();
            }

            //add the Internal Preamp Control
            if (!IoUtils.FeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable)
            {
                Add(_internalPreamp);
            }
            else
            {
                AddBlankKey();
            }
               
            //Reference Position
            if (_refPosition != null)
            {
                Add(_refPosition);
            }
            else
            {
                AddBlankKey();
            }

            //Auto Scaling
            if (_autoScaling != null)
            {
                Add(_autoScaling);
            }
            else
            {
                AddBlankKey();
            }
        }
        #endregion

        #region Update Methods
        /// <summary>
        /// Updates the fields that the base class knows about
        /// </summary>
        protected virtual void UpdateKeyState1()
        {
            // This uses the same priority as the key placement in InitializePanel1, except that
            // BBIQ is not checked first. Both range updates run their visibility rules on their
            // own.
            if (IoUtils.FeGainAvailable() || IoUtils.RFInputPowerRangingAvailable)
            {
                UpdateRfPowerRangeKey();
            }
            else
            {
                UpdateAttenuatorKey();
            }

            UpdateBbiqRelatedKeys();
            UpdatePerselCenterAndAdjustKey();
        }

        /// <summary>
        /// disable the pre-selector adjust key if Base band mode is enabled
        /// </summary>
        protected virtual void HandlePreselAdjustGraying()
        {

            // This does nothing while the adjust key is hidden. An IsBandZero parameter that is
            // not present in the dictionary also leaves the state as it was.
            if (IsBandZero == null || !_preselAdjust.Visible)
            {
                return;
            }

            if (IsBandZero.Value)
            {
                // In band zero both preselector keys are grayed out. The disabled-click handlers
                // then post the baseband advisory message.
                _preselAdjust.Enabled = false;
                _preselCenter.Enabled = false;
            }
            else
            {
                _preselAdjust.Enabled = true;
                _preselCenter.Enabled = true;

                // When the "Microwave Path Control" parameter is missing, both keys stay enabled.
                IEnumParameter mwParam = _dataDictionary.SafeGet<IEnumParameter>("Microwave Path Control");
                if (mwParam != null && mwParam.Enabled)
                {
                    // The MPB and Full microwave paths gray out both preselector keys, even
                    // outside band zero.
                    if ((MicrowavePathEnum)mwParam.Value == MicrowavePathEnum.Mpb || (MicrowavePathEnum)mwParam.Value == MicrowavePathEnum.Full) // the path selection can be changed by user
                    {
                        _preselAdjust.Enabled = false;
                        _preselCenter.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Predicate function that determines if a HARDWARE preamp is present
        /// </summary>
        /// <returns>True if a preamp is PRESENT in the hardware</returns>
        private bool IsPreampPresent()
        {
            bool isPreampPresent = false;

            if (_dataDictionary != null)
            {

                Hashtable plaformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                if (plaformDatabase != null && 
                    plaformDatabase.Contains("PreampMaxFreq"))
                {
                    // The cast assumes the entry is a boxed double. A value of exactly 0 means
                    // there is no preamp.
                    double preampMaxFreq = (double)plaformDatabase["PreampMaxFreq"];
                    if (preampMaxFreq == 0)
                    {
                        isPreampPresent = false;
                    }
                    else
                    {
                        isPreampPresent = true;  
                    }


                }
            }
            return isPreampPresent;
        }

        /// <summary>
        /// Updates the of the enableled state, visibility,
        /// and the text of the internal preamp button
        /// </summary>
        private void UpdateInternalPreampKey()
        {         
            IBooleanParameter internalPreamp = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter internalPreampBand = _dataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");
            IBooleanParameter atten = _dataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            var plaformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // This is read before the null checks below. A missing platform database or
            // "SingleAttenuator" entry throws here, even when the function would otherwise return
            // early.
            bool singal_attenuator = (bool)plaformDatabase["SingleAttenuator"];

            if (internalPreamp == null || internalPreampBand == null || atten == null)
            {
                return;
            }

            bool isPreampPresent = IsPreampPresent();

            // With neither a single attenuator nor a preamp, the key is hidden. Its parameters are
            // disabled with the message that the option does not apply.
            if ((!singal_attenuator) && (!isPreampPresent))//not a valid key
            {
                internalPreamp.Enabled = false;
                internalPreampBand.Enabled = false;
                internalPreamp.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(CommonResources.NotApplCurrentOptions);
                internalPreampBand.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(CommonResources.NotApplCurrentOptions);
                _internalPreamp.Visible = false;
            }
            else if (!singal_attenuator)//valid key but grayed out
            {
                internalPreamp.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.GrayInputScaleNotApplicable);
                internalPreampBand.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.GrayInputScaleNotApplicable);
            }

            // Disabled when there is no single attenuator and the electrical attenuator is on or
            // the preamp is missing. It is also always disabled for the external mixer.
            if ((!singal_attenuator && (atten.Value || !isPreampPresent)) ||
                ExtMixActive)
            {
                internalPreamp.Enabled = false;
                _internalPreamp.Enabled = false;
            }
            else
            {
                internalPreamp.Enabled = true;
                _internalPreamp.Enabled = true;
            }

            // The readback shows Low Band, Full Range or Off. Any band other than Low reads as
            // Full Range.
            if (internalPreamp.Value)
            {
                if (internalPreampBand.Value.Equals(PreampBand.Low))
                {
                    _internalPreamp.SetMultilineSupplemental(SoftpanelResources.LowBand);
                }
                else
                {
                    _internalPreamp.SetMultilineSupplemental(SoftpanelResources.FullRange);
                }
            }
            else
            {
                _internalPreamp.SetMultilineSupplemental(SoftpanelResources.Off);
            }
        }

        /// <summary>
        /// Updates the known fields 
        /// </summary>
        protected virtual void UpdateKeyState2()
        {
            if (_dataDictionary == null)
            {
                return;
            }

            // The preamp key exists only on the second page when there is no FE gain and no power
            // ranging. This follows the same condition used when the key is added.
            if (!IoUtils.FeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable)
            {
                UpdateInternalPreampKey();
            }

            UpdatedMicrowavePathKey();
        }

        /// <summary>
        /// Updates the attenuator key
        /// </summary>
        protected void UpdateAttenuatorKey()
        {
            IRelativeAmplitudeParameter attenuation = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            int totalAtten = 0;
            if (attenuation != null)
            {
                // The value is truncated toward zero, not rounded. For example, 10.7 dB shows as
                // "[10 dB]".
                totalAtten = (int)attenuation.Value;
            }

            _attenuation.SupplementalText = String.Format(@"[{0} dB]", totalAtten);

            _attenuation.Visible = !BbiqActive && !IoUtils.FeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable && IoUtils.AttenIsAvailable;
            _attenuation.Enabled = !ExtMixActive;

        }

        /// <summary>
        /// Updates the RF Power Range key.
        /// </summary>
        protected void UpdateRfPowerRangeKey()
        {
            IAmplitudeParameter rangeInDbm = _dataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm");
            // The value is rounded, then shown with no decimals. For example, -9.6 shows as "[-10
            // dBm]". A missing "RangeInDbm" parameter throws here.
            _rfPowerRange.SupplementalText = String.Format(@"[{0} dBm]", String.Format("{0:F0}", Math.Round(rangeInDbm.Value)));
        }

        /// <summary>
        /// Updates the BBIQ I and Q keys and BBIQ XY readback key, 
        /// as well as the Internal Preamp and the BBIQ I Range and Q Range keys.
        /// </summary>
        protected void UpdateBbiqRelatedKeys()
        {
            //
            // Setup the BBIQ X/Y range readback line
            //
            IOnOffParameter autoBbiqRange = _dataDictionary["BBIQ Range Auto"] as IOnOffParameter;

            if (autoBbiqRange != null && autoBbiqRange.Value == OnOffValue.On)
            {
                _bbiqRange.SetMultilineSupplemental(SoftpanelResources.AutoWithNextLine);
            }
            else
            {
                IEnumParameter iRange = _dataDictionary["BBIQ I Range"] as IEnumParameter;
                IEnumParameter qRange = _dataDictionary["BBIQ Q Range"] as IEnumParameter;

                if (iRange != null && qRange != null)
                {
                    if ((BbiqGainRange)iRange.Value == (BbiqGainRange)qRange.Value)
                    {
                        _bbiqRange.SupplementalText = String.Format("[{0}]", iRange.FormattedValue);
                        _bbiqRange.SupplementalText2 = "";
                    }
                    else
                    {
                        _bbiqRange.SupplementalText = String.Format("[{0},", iRange.FormattedValue);
                        _bbiqRange.SupplementalText2 = String.Format("{0}]", qRange.FormattedValue);
                    }
                }
                else
                {
                    _bbiqRange.SupplementalText = "";
                    _bbiqRange.SupplementalText2 = "";
                }
            }

            _bbiqRange.Visible = BbiqActive;
            // This overrides the visibility set in InitializePanel2 and in
            // UpdateInternalPreampKey. Because it also requires preamp hardware, it runs after
            // those.
            _internalPreamp.Visible = !BbiqActive && IsPreampPresent() && !IoUtils.FeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable;
        }

        /// <summary>
        /// Updates the Preselector Center and Pre-Selector Adjust Key
        /// </summary>
        protected void UpdatePerselCenterAndAdjustKey()
        {
            // The preselector keys show only when the hardware exists and the input is not BBIQ.
            // The external mixer counts as showing here, even though InitializePanel1 hid them for
            // it.
            if (PreselHwExists && (ExtMixActive || !BbiqActive))
            {
                _preselAdjust.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Preselector Adjust");
                _preselAdjust.Visible = true;
                _preselCenter.Visible = true;
                // Graying is applied only after the keys are made visible, because
                // HandlePreselAdjustGraying returns early for a hidden adjust key.
                HandlePreselAdjustGraying();
            }
            else
            {
                _preselAdjust.SelectedDataParameter = null;
                _preselAdjust.Visible = false;
                _preselCenter.Visible = false;
            }
        }

        /// <summary>
        /// Updates the of the enableled state, visibility,
        /// and the text of the microwave path button
        /// </summary>
        protected void UpdatedMicrowavePathKey()
        {
            if (_microwavePathControl != null)
            {
                IEnumParameter mwParam = _dataDictionary.SafeGet<IEnumParameter>("Microwave Path Control");
                
                // The persistent states are refreshed before mwParam.Enabled is read, so the key
                // reflects them.
                MicrowavePathStateUtility.SetPersistentEnabledStates(_dataDictionary, mwParam);

                if (mwParam.Enabled)
                {
                    _microwavePathControl.Enabled = true;
                }
                else
                {
                    _microwavePathControl.Enabled = false;
                }

                switch ((MicrowavePathEnum)mwParam.Value)
                {
                    case MicrowavePathEnum.Lnp:
                        _microwavePathControl.SetMultilineReadback(EnumDisplayNames.MwPathLNPLabel);
                        break;
                    case MicrowavePathEnum.Mpb:
                        _microwavePathControl.SetMultilineReadback(EnumDisplayNames.MwPathMPBLabel);
                        break;
                    case MicrowavePathEnum.Full:
                        _microwavePathControl.SetMultilineReadback(EnumDisplayNames.MwPathFullLabel);
                        break;
                    // Any path other than LNP, MPB or Full reads as Standard.
                    default:
                        _microwavePathControl.SetMultilineReadback(EnumDisplayNames.MwPathStandardLabel);
                        break;
                }
            }
            else if (_autoMwPathControl != null)
            {
                IEnumParameter mwParam = _dataDictionary.SafeGet<IEnumParameter>("Microwave Path Control");

                MicrowavePathStateUtility.SetPersistentEnabledStates(_dataDictionary, mwParam);

                _autoMwPathControl.Enabled = mwParam.Enabled;

                 // auto soft key item session readback will be taken care of in the soft key item class
                
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// OnClick event handler for the PreselCenter Key.
        /// Performs Preselector Center operation
        /// </summary>
        /// <param name="sender">Button sending this event</param>
        /// <param name="e">EventArgs</param>
        protected void OnPreselCenterClick(object sender, EventArgs e)
        {
            SoftPanelInfoUtils.InvokeImmediateAction(_dataDictionary, "Preselector Center");
        }

        /// <summary>
        /// Connect events
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            if (_dataDictionary != null)
            {
                IRelativeAmplitudeParameter att = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
                if (att != null)
                {
                    // Each handler added here has a matching removal in DisconnectEvents. Keep the
                    // two lists in step, or handlers will be left attached.
                    att.AfterValueChanged += new EventHandler(OnAttenuationChanged);
                }
                IAmplitudeParameter rangeInDbm = _dataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm");
                // There is no null check, so a missing "RangeInDbm" parameter throws when events
                // connect.
                rangeInDbm.AfterValueChanged += new EventHandler(OnRfPowerRangeChanged);
               
                if (IsBandZero != null)
                {
                    IsBandZero.AfterValueChanged += new EventHandler(OnIsBandZeroChanged);
                }

                IBooleanParameter internalPreamp = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
                if (internalPreamp != null)
                {
                    internalPreamp.AfterValueChanged += new EventHandler(OnInternalPreampChanged);
                    internalPreamp.EnabledChanged += new EventHandler(OnInternalPreampState_EnabledChanged);
                }
                
                IEnumParameter internalPreampBand = _dataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");
                if (internalPreampBand != null)
                {
                    internalPreampBand.AfterValueChanged += new EventHandler(OnInternalPreampChanged);
                }
                
                _internalPreamp.DisabledClick += new EventHandler(OnInternalPreampButton_DisabledClick);
                
                // A separate delegate instance is used. Removal in DisconnectEvents still works,
                // because delegates with the same target and method compare equal.
                EventHandler BBQRangeHandler = new EventHandler(OnBbiqRangeDataChanged);
                IOnOffParameter autoBbiqRange = _dataDictionary["BBIQ Range Auto"] as IOnOffParameter;
                if (autoBbiqRange != null)
                {
                    autoBbiqRange.AfterValueChanged += BBQRangeHandler;
                }

                IEnumParameter iRange = _dataDictionary["BBIQ I Range"] as IEnumParameter;
                if (iRange != null)
                {
                    iRange.AfterValueChanged += BBQRangeHandler;
                }

                IEnumParameter qRange = _dataDictionary["BBIQ Q Range"] as IEnumParameter;
                if (qRange != null)
                {
                    qRange.AfterValueChanged += BBQRangeHandler;
                }
                IEnumParameter inputPort = _dataDictionary.SafeGet<IEnumParameter>("Input Port");
                if (inputPort != null)
                {
                    inputPort.AfterValueChanged += new EventHandler(OnInputSignalChanged);
                }
                
                IEnumParameter mwParam = _dataDictionary.Contains("Microwave Path Control") ?
                        _dataDictionary.SafeGet<IEnumParameter>("Microwave Path Control") : null;
                if (mwParam != null)
                {
                    mwParam.AfterValueChanged += OnMicrowavePathDataChanged;

                    // initialize  _autoMwPathControl if it is present
                    OnMicrowavePathDataChanged(this, null);
                }

                if (_preselCenter != null)
                {
                    _preselCenter.DisabledClick += new EventHandler(OnPreselCenter_DisabledClick);
                }

                if (_preselAdjust != null)
                {
                    _preselAdjust.DisabledClick += new EventHandler(OnPreselAdjust_DisabledClick);
                }
            }
        }

        /// <summary>
        /// Disconnect events
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (_dataDictionary != null)
            {
                IRelativeAmplitudeParameter att = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
                if (att != null)
                {
                    // A new delegate for the same method and target is equal to the one added
                    // earlier, so this removes it.
                    att.AfterValueChanged -= new EventHandler(OnAttenuationChanged);
                }
                IAmplitudeParameter rangeInDbm = _dataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm");
                rangeInDbm.AfterValueChanged -= new EventHandler(OnRfPowerRangeChanged);

                if (IsBandZero != null)
                {
                    IsBandZero.AfterValueChanged -= OnIsBandZeroChanged;
                }

                IBooleanParameter internalPreamp = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
                if (internalPreamp != null)
                {
                    internalPreamp.AfterValueChanged -= OnInternalPreampChanged;
                    internalPreamp.EnabledChanged -= OnInternalPreampState_EnabledChanged;
                }
                
                IEnumParameter internalPreampBand = _dataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");
                if (internalPreampBand != null)
                {
                    internalPreampBand.AfterValueChanged -= new EventHandler(OnInternalPreampChanged);
                }
                
                _internalPreamp.DisabledClick -= new EventHandler(OnInternalPreampButton_DisabledClick);
                
                EventHandler BBQRangeHandler = new EventHandler(OnBbiqRangeDataChanged);
                IOnOffParameter autoBbiqRange = _dataDictionary["BBIQ Range Auto"] as IOnOffParameter;
                if (autoBbiqRange != null)
                {
                    autoBbiqRange.AfterValueChanged -= BBQRangeHandler;
                }
                IEnumParameter iRange = _dataDictionary["BBIQ I Range"] as IEnumParameter;
                if (iRange != null)
                {
                    iRange.AfterValueChanged -= BBQRangeHandler;
                }
                IEnumParameter qRange = _dataDictionary["BBIQ Q Range"] as IEnumParameter;
                if (qRange != null)
                {
                    qRange.AfterValueChanged -= BBQRangeHandler;
                }
                IEnumParameter inputPort = _dataDictionary.SafeGet<IEnumParameter>("Input Port");
                if (inputPort != null)
                {
                    inputPort.AfterValueChanged -= OnInputSignalChanged;
                }

                IEnumParameter mwParam = _dataDictionary.Contains("Microwave Path Control") ?
                                        _dataDictionary.SafeGet<IEnumParameter>("Microwave Path Control") : null;
                if (mwParam != null)
                {
                    mwParam.AfterValueChanged -= OnMicrowavePathDataChanged;
                }
    
                if (_preselCenter != null)
                {
                    _preselCenter.DisabledClick -= OnPreselCenter_DisabledClick;
                }

                if (_preselAdjust != null)
                {
                    _preselAdjust.DisabledClick -= OnPreselAdjust_DisabledClick;
                }
            }
        }
        /// <summary>
        /// Update the total Attenuation buttonAttenuation
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">eventArgd</param>
        protected virtual void OnAttenuationChanged(object sender, EventArgs e)
        {
            // Parameter events may fire off the UI thread, so updates are marshalled to the parent
            // control before any key is touched.
            ControlsHelper.SafeBeginInvoke(ParentControl, delegate
                        {
                            UpdateAttenuatorKey();
                        });
        }

        /// <summary>
        /// Called when RfPower Range Is changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">eventArgd</param>
        protected virtual void OnRfPowerRangeChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, delegate
            {
                UpdateRfPowerRangeKey();
            });
        }
        /// <summary>
        /// Disable the Pre-Selector Adjust key if Base Band is ON
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">eventArgd</param>
        void OnIsBandZeroChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, delegate
            {
                HandlePreselAdjustGraying();
            });
        }
        /// <summary>
        /// Called when Preamp is changed
        /// </summary>
        /// <param name="sender">Preamp parameter</param>
        /// <param name="e">EventArgs</param>
        void OnInternalPreampChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, delegate
            {
                UpdateInternalPreampKey();
                UpdatedMicrowavePathKey();
            });
        }

        /// <summary>
        /// This updates the key directly, not through SafeBeginInvoke, unlike the other handlers.
        /// It runs on whatever thread raises EnabledChanged.
        /// </summary>
        void OnInternalPreampState_EnabledChanged(object sender, EventArgs e)
        {
            IBooleanParameter internalPreamp = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            if (internalPreamp != null)
            {
                _internalPreamp.Enabled = internalPreamp.Enabled;
            }
        }
        /// <summary>
        /// Called when Preamp button is clicked when disabled
        /// </summary>
        /// <param name="sender">Preamp parameter</param>
        /// <param name="e">EventArgs</param>
        void OnInternalPreampButton_DisabledClick(object sender, EventArgs e)
        {
            IMessageService mService = InstrumentServiceProvider.GetService<IMessageService>();
            mService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.GrayInputScaleNotApplicable));
        }

        /// <summary>
        /// Called when Input changes
        /// </summary>
        /// <param name="sender">InputSignalParameter</param>
        /// <param name="e">EventArgs</param>
        void OnInputSignalChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, delegate
            {
                // This follows the same range branch as UpdateKeyState1, with the preamp update
                // added for the attenuator branch.
                if (IoUtils.FeGainAvailable() || IoUtils.RFInputPowerRangingAvailable)
                {
                    UpdateRfPowerRangeKey();
                }
                else
                {
                    UpdateAttenuatorKey();
                    UpdateInternalPreampKey();
                }

                UpdateBbiqRelatedKeys();
                UpdatedMicrowavePathKey();
                UpdatePerselCenterAndAdjustKey();
                IEnumParameter inputPort = _dataDictionary.SafeGet<IEnumParameter>("Input Port");
                // This runs last and overrides the preamp visibility set by the updates above. The
                // preamp is hidden for the external mixer and Digital IF. For other inputs it
                // depends only on whether preamp hardware is present.
                if (inputPort != null &&
                    (((SignalInput)inputPort.Value == SignalInput.ExternalMixer) || 
                     ((SignalInput)inputPort.Value == SignalInput.DigitalIf)))
                {
                    _internalPreamp.Visible = false;
                }
                else
                {
                    _internalPreamp.Visible = IsPreampPresent();
                }

            });
        }

        /// <summary>
        /// Called when BBIQ Range Auto changes
        /// </summary>
        /// <param name="sender">Data Parameter</param>
        /// <param name="e">EventArgs</param>
        void OnBbiqRangeDataChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, delegate
            {
                UpdateBbiqRelatedKeys();
            });
        }

        /// <summary>
        /// Called when Mmicrowave path data has changed
        /// </summary>
        /// <param name="sender">Data Parameter</param>
        /// <param name="e">EventArgs</param>
        private void OnMicrowavePathDataChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, delegate
            {
                UpdatedMicrowavePathKey();
                HandlePreselAdjustGraying();
            });
        }

        /// <summary>
        /// Callback on Preselector Center Click
        /// </summary>
        private void OnPreselCenter_DisabledClick(object sender, EventArgs e)
        {
            IMessageService mService = InstrumentServiceProvider.GetService<IMessageService>();
            if (IsBandZero != null && IsBandZero.Value)
            {
                mService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.SoftkeyDisabledBaseBandIfMode));
            }
            else
            {
                // Outside band zero, the keys are disabled by the external mixer or the microwave
                // path. This is reported as a settings-conflict error rather than an advisory.
                mService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, ApplicationResourceHelper.GetMessage(CommonResources.SoftkeyOptionNotAvailable));                
            }
        }

        /// <summary>
        /// Callback on Preselector Adjust Click
        /// </summary>
        private void OnPreselAdjust_DisabledClick(object sender, EventArgs e)
        {
            IMessageService mService = InstrumentServiceProvider.GetService<IMessageService>();
            if (IsBandZero != null && IsBandZero.Value)
            {
                mService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.SoftkeyDisabledBaseBandIfMode));
            }
            else
            {
                mService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, ApplicationResourceHelper.GetMessage(CommonResources.SoftkeyOptionNotAvailable));                
            }
        }
        
        /// <summary>
        /// All key state is refreshed each time the panel becomes active, because settings may have
        /// changed while it was hidden.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            UpdateKeyState1();
            UpdateKeyState2();
        }
        #endregion    
    }
}
