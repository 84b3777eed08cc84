/*
 * Builds a trigger soft-key panel with an automatic trigger time key, a trigger holdoff key and,
 * only when a constructor flag is set, a holdoff type key that branches to another panel. Each key
 * is bound to parameters looked up by name in the panel's data dictionary. The constructors set
 * the flag before calling InitializePanel, which creates the keys and adds them in display order.
 * The system "Input Port" parameter, read during initialization, controls the holdoff key: while
 * events are connected, an Efeed input disables it, and pressing it while disabled posts an
 * advisory message.
 */
using System;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using System.Windows.Forms;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements
{
    public class AutoHoldoffPanelInfo : SoftPanelInfo
    {
        #region Private 
        private IActiveFunctionSoftKeyInfo _autoTrig;
        private IActiveFunctionSoftKeyInfo _trigHoldoff;
        private IOneOfNBranchSoftKeyInfo _holdoffType;
        /// <summary>
        /// Comes from the system data service, not the panel's dictionary, and is read only when
        /// events are connected or the disabled holdoff key is pressed.
        /// </summary>
        protected IEnumParameter m_inputPort;
        private bool m_supportHoldoffType; //Using this flag to turn on/off Trigger Holdoff Type
        #endregion Private

        #region Constructor

        /// <summary>
        /// Passes null arguments, so holdoff type stays off and no custom initializer runs.
        /// </summary>
        public AutoHoldoffPanelInfo( IDataDictionary dic)
            : this(dic, null)
        {
        }
        
        public AutoHoldoffPanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            // The flag is true only when a first argument exists and unboxes to true; a null or
            // non-bool first element makes the cast throw. For example, { true, handler } turns
            // the flag on and later runs handler.
            m_supportHoldoffType = constructorArgs != null && constructorArgs.Length > 0 && (bool)constructorArgs[0];
            // Must come after the flag is set, because InitializePanel reads it to decide whether
            // to add the holdoff type key.
            InitializePanel();
                     
            //args[1] is the method to handle the custom initialization
            if (constructorArgs != null && constructorArgs.Length > 1 && constructorArgs[1] != null)
            {
                // Any value that is not an EventHandler is ignored by the as cast. The handler
                // runs after every key exists, so it can adjust AutoTrig, TrigHoldoff and
                // HoldoffType.
                EventHandler customInitMethod = constructorArgs[1] as EventHandler;
                if (customInitMethod != null)
                {
                    customInitMethod(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// The base receives an array whose first element is the dictionary, not the flag, so its
        /// layout differs from the one read by the object[] overload. No custom initializer is run
        /// here.
        /// </summary>
        public AutoHoldoffPanelInfo(IDataDictionary dic, bool supportholdofftype)
            : base(dic, new object[] { dic, supportholdofftype })
        {
            m_supportHoldoffType = supportholdofftype;

            InitializePanel();
        }
        #endregion Constructor

        #region Initialized Methods
        private void CreateAndInitAutoTrig()
        {
            // Called with the still-unset field; the returned instance replaces it.
            _autoTrig = SoftKeyInfoFactory.CreateInstance(_autoTrig);

            // The binary style shows On and Off texts for the boolean state, beside the time
            // value.
            _autoTrig.ButtonStyle = ActiveFunctionStyle.BinaryButton;
            _autoTrig.SetMultilineLabels(SoftpanelResources.AutoTrig);
            _autoTrig.BinaryLeftText = SoftpanelResources.On;
            _autoTrig.BinaryRightText = SoftpanelResources.Off;
            _autoTrig.Enabled = true;
            _autoTrig.HelpContext = 3436;
            _autoTrig.KeyState = SoftKeyStates.Normal;
            _autoTrig.Name = "_autoTrig";
            _autoTrig.UserEnabled = false;
            _autoTrig.Visible = true;

            // The data parameter holds the time value, and the boolean parameter holds the On/Off
            // state the binary button toggles.
            _autoTrig.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Automatic Trigger Time");
            _autoTrig.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Automatic Trigger Time State");
            
            _autoTrig.HelpContext = 3436;
        }

        private void CreateAndInitTrigHoldoff()
        {
            _trigHoldoff = SoftKeyInfoFactory.CreateInstance(_trigHoldoff);

            _trigHoldoff.ButtonStyle = ActiveFunctionStyle.BinaryButton;
            _trigHoldoff.SetMultilineLabels(SoftpanelResources.TrigHoldoff);
            _trigHoldoff.BinaryLeftText = SoftpanelResources.On;
            _trigHoldoff.BinaryRightText = SoftpanelResources.Off;
            _trigHoldoff.Enabled = true;
            _trigHoldoff.HelpContext = 3437;
            _trigHoldoff.KeyState = SoftKeyStates.Normal;
            _trigHoldoff.Name = "_trigHoldoff";
            _trigHoldoff.UserEnabled = false;
            _trigHoldoff.Visible = true;

            _trigHoldoff.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Trigger Holdoff");
            _trigHoldoff.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Trigger Holdoff State");

            _trigHoldoff.HelpContext = 3437;
        }

        private void CreateAndInitHoldoffType()
        {

            _holdoffType = SoftKeyInfoFactory.CreateInstance(_holdoffType);

            _holdoffType.ButtonStyle = OneOfNBranchStyle.Normal;
            _holdoffType.SetMultilineLabels(SoftpanelResources.HoldoffType);
            // Pressing this key opens a HoldoffTypePanelInfo panel instead of editing a value in
            // place.
            _holdoffType.BranchContext = new SoftPanelActivationInfo(typeof(HoldoffTypePanelInfo));
            _holdoffType.Enabled = true;
            _holdoffType.HelpContext = 29990;
            _holdoffType.KeyState = SoftKeyStates.Normal;
            _holdoffType.Name = "_holdoffType";
            _holdoffType.UserEnabled = false;
            _holdoffType.Visible = true;

            _holdoffType.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Trigger Holdoff Type");

            _holdoffType.HelpContext = 29990;            
        }

        private void InitializePanel()
        {
            ISystemDataService service = InstrumentServiceProvider.GetService<ISystemDataService>();
            // The direct cast throws if the service's entry is not an IEnumParameter. It must be
            // set here because ConnectEvents and both handlers dereference it.
            m_inputPort = (IEnumParameter)service["Input Port"];

            CreateAndInitAutoTrig();
            Add(_autoTrig);

            CreateAndInitTrigHoldoff();
            Add(_trigHoldoff);

            // Without the flag, _holdoffType is never created and stays null.
            if (m_supportHoldoffType)
            {
                CreateAndInitHoldoffType();
                Add(_holdoffType);              
            }

            // Handles presses on the holdoff key while OnInputPort_ValueChanged keeps it disabled.
            _trigHoldoff.DisabledClick = OnTrigHoldoffDisabledClick;
            Title = SoftpanelResources.AutoHoldoffTitle; 
 
            Name = "AutoHoldoffPanel";
            HelpContext = 29989;
 
        }

        /// <summary>
        /// An Efeed input disables the holdoff key; any other input enables it again.
        /// </summary>
        protected void OnInputPort_ValueChanged(object sender, EventArgs e)
        {
            if ((SignalInput)m_inputPort.Value == SignalInput.Efeed)
            {
                _trigHoldoff.Enabled = false;
            }
            else
            {
                _trigHoldoff.Enabled = true;
            }
        }

        private void OnTrigHoldoffDisabledClick(object sender, EventArgs e)
        {
            // Presses under any other input post nothing.
            if ((SignalInput)m_inputPort.Value == SignalInput.Efeed)
            {
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                
                msgService.PostAdvisoryMsg(Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.TrigHoldoffDColon);
            }
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Subscribes first, then calls the handler once, so the key's enabled state matches
            // the current port without waiting for a change.
            m_inputPort.AfterValueChanged += OnInputPort_ValueChanged;
            OnInputPort_ValueChanged(this, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            // Unsubscribes before the base teardown, reversing the order used in ConnectEvents.
            m_inputPort.AfterValueChanged -= OnInputPort_ValueChanged;
            base.DisconnectEvents();
        }
        #endregion Initialized Methods

        #region Public Properites

        /// <summary>
        /// Returns the automatic trigger time control.
        /// </summary>
        public IActiveFunctionSoftKeyInfo AutoTrig
        {
            get
            {
                return _autoTrig;
            }
        }

        /// <summary>
        /// Returns the trigger holdoff control.
        /// </summary>
        public IActiveFunctionSoftKeyInfo TrigHoldoff
        {
            get
            {
                return _trigHoldoff;
            }
        }

        /// <summary>
        /// Returns the holdoff type control, or null when holdoff type is not supported.
        /// </summary>
        public IOneOfNBranchSoftKeyInfo HoldoffType
        {
            get
            {
                // This checks the flag rather than the field.
                if (m_supportHoldoffType)
                {
                    return _holdoffType;
                }
                else 
                {
                    return null;
                }

            }
        }
        #endregion Public Properites
    }
}
