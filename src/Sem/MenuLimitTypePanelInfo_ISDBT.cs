/*
 * Defines the Limit Type submenu, which has six one-of-N selection keys bound as a group to
 * "LimitTypeForISDBT". Each key carries the enum value it stands for. The constructor creates and
 * lays out the keys, then binds them. Each time the panel becomes active, OnActiveContext enables
 * the keys allowed for the current "Radio Std", highlights the selected key and refreshes the
 * JEITA key's supplemental text from "JEITAStandard". The JEITA key branches to
 * JEITAStandardPanelInfo, and the other keys return to the previous menu.
 */
using System;
using System.Resources;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using ProgramLimitState = Agilent.SA.MAC.Sem.LimitState;


namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// The MenuLimitTypePanelInfo panel (low level)
    /// </summary>
    public class MenuLimitTypePanelInfo_ISDBT : SoftPanelInfo
    {
        #region private member variable

        //! The Manual
        protected IOneOfNSelectionSoftKeyInfo _ManualButton;
        //! The Japanease
        protected IOneOfNSelectionBranchSoftKeyInfo _JEITAButton;
        //! The ABNT Non-Critical
        protected IOneOfNSelectionSoftKeyInfo _ABNTNonCriticalButton; 
        //! The ABNT Sub-Critical
        protected IOneOfNSelectionSoftKeyInfo _ABNTSubCriticalButton;
        //! The ABNT Critical
        protected IOneOfNSelectionSoftKeyInfo _ABNTCriticalButton;
        //! The ISDB-Tsb
        protected IOneOfNSelectionSoftKeyInfo _ISDBTsbButton; 
        #endregion

        #region public member function

        /// <summary>
        /// Ctor
        /// </summary>
        public MenuLimitTypePanelInfo_ISDBT(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Set up context-sensitive help
            HelpContext = 9079;
            
            // InitializeComponent must run first: BindData sets ButtonData on the key fields and
            // lists them, and those fields stay null until InitializeComponent creates them.
            InitializeComponent();
            BindData();
        }

        #endregion

        #region private member function

        /// <summary>
        /// Initializes the INFO components and sets up binding for the panel.
        /// </summary>
        private void InitializeComponent()
        {
            var _resMan = new ResourceManager(typeof(MenuLimitTypePanelInfo_ISDBT));
            this._ManualButton = SoftKeyInfoFactory.CreateInstance(this._ManualButton);
            this._JEITAButton = SoftKeyInfoFactory.CreateInstance(this._JEITAButton);
            this._ABNTNonCriticalButton = SoftKeyInfoFactory.CreateInstance(this._ABNTNonCriticalButton);
            this._ABNTSubCriticalButton = SoftKeyInfoFactory.CreateInstance(this._ABNTSubCriticalButton);
            this._ABNTCriticalButton = SoftKeyInfoFactory.CreateInstance(this._ABNTCriticalButton);
            this._ISDBTsbButton        = SoftKeyInfoFactory.CreateInstance(this._ISDBTsbButton);
            // 
            // _ManualButton
            // 
            this._ManualButton.ButtonStyle = ImmediateActionStyle.SingleLine;
            this._ManualButton.LabelText1 = _resMan.GetString("_ManualButtonLabelText1");
            this._ManualButton.SelectedKeyState = false;
            this._ManualButton.UserEnabled = false;
            this._ManualButton.BranchContext = ReturnToPrevious;
            this._ManualButton.Position = 0;
            // 
            // _JEITAButton
            //
            this._JEITAButton.ButtonStyle = BranchStyle.BranchingWithData;
            this._JEITAButton.LabelText1 = _resMan.GetString("_JEITAButtonLabelText1");
            this._JEITAButton.SupplementalText = "Auto Sense";
            this._JEITAButton.SelectedKeyState = false;
            this._JEITAButton.UserEnabled = false;
            this._JEITAButton.BranchContext = new SoftPanelActivationInfo(typeof(JEITAStandardPanelInfo));
            this._JEITAButton.Position = 1;
            // 
            // _ABNTNonCriticalButton
            // 
            this._ABNTNonCriticalButton.ButtonStyle = ImmediateActionStyle.TwoLine;
            this._ABNTNonCriticalButton.LabelText1 = _resMan.GetString("_ABNTNonCriticalButtonLabelText1");
            this._ABNTNonCriticalButton.LabelText2 = _resMan.GetString("_ABNTNonCriticalButtonLabelText2");
            this._ABNTNonCriticalButton.SelectedKeyState = false;
            this._ABNTNonCriticalButton.UserEnabled = false;
            this._ABNTNonCriticalButton.BranchContext = ReturnToPrevious;
            this._ABNTNonCriticalButton.Position = 2;
            // 
            // _ABNTSubCriticalButton
            // 
            this._ABNTSubCriticalButton.ButtonStyle = ImmediateActionStyle.TwoLine;
            this._ABNTSubCriticalButton.LabelText1 = _resMan.GetString("_ABNTSubCriticalButtonLabelText1");
            this._ABNTSubCriticalButton.LabelText2 = _resMan.GetString("_ABNTSubCriticalButtonLabelText2");
            this._ABNTSubCriticalButton.SelectedKeyState = false;
            this._ABNTSubCriticalButton.UserEnabled = false;
            this._ABNTSubCriticalButton.BranchContext = ReturnToPrevious;
            this._ABNTSubCriticalButton.Position = 3;
            // 
            // _ABNTCriticalButton
            // 
            this._ABNTCriticalButton.ButtonStyle = ImmediateActionStyle.TwoLine;
            this._ABNTCriticalButton.LabelText1 = _resMan.GetString("_ABNTCriticalButtonLabelText1");
            this._ABNTCriticalButton.LabelText2 = _resMan.GetString("_ABNTCriticalButtonLabelText2");
            this._ABNTCriticalButton.SelectedKeyState = false;
            this._ABNTCriticalButton.UserEnabled = false;
            this._ABNTCriticalButton.BranchContext = ReturnToPrevious;
            this._ABNTCriticalButton.Position = 4;
            // 
            // _ISDBTsbButton
            //
            this._ISDBTsbButton.ButtonStyle = ImmediateActionStyle.SingleLine;
            this._ISDBTsbButton.LabelText1 = _resMan.GetString("_ISDBTsbButtonLabelText1");
            this._ISDBTsbButton.SelectedKeyState = false;
            this._ISDBTsbButton.UserEnabled = false;
            this._ISDBTsbButton.BranchContext = ReturnToPrevious;
            this._ISDBTsbButton.Position = 5;

            Add(this._ManualButton);
            Add(this._JEITAButton);
            Add(this._ABNTNonCriticalButton);
            Add(this._ABNTSubCriticalButton);
            Add(this._ABNTCriticalButton);
            Add(this._ISDBTsbButton);

            // 
            // Panel
            // 
            this.Title = _resMan.GetString("Title");
            this.Name = "Limit Type";

            this.ActiveContext = OnActiveContext;
        }

        /// <summary>
        /// Runs as the panel's ActiveContext. For 1SEG every key except ISDB-Tsb is enabled. For
        /// ISDB-Tsb only Manual and ISDB-Tsb are enabled. For any other radio standard only Manual
        /// is enabled.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            // The boxed parameter value is compared with Equals against the enum member, and the
            // parameter is fetched again for the second test.
            if(_dataDictionary.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.RadioStandard_1SEG))
            {
                _ManualButton.Enabled = true;
                _JEITAButton.Enabled = true;
                _ABNTNonCriticalButton.Enabled = true;
                _ABNTSubCriticalButton.Enabled = true;
                _ABNTCriticalButton.Enabled = true;
                _ISDBTsbButton.Enabled = false;
            }
            else if(_dataDictionary.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.RadioStandard_ISDBTSB))
            {
                _ManualButton.Enabled = true;
                _JEITAButton.Enabled = false;
                _ABNTNonCriticalButton.Enabled = false;
                _ABNTSubCriticalButton.Enabled = false;
                _ABNTCriticalButton.Enabled = false;
                _ISDBTsbButton.Enabled = true;

            }
            else
            {
                _ManualButton.Enabled = true;
                _JEITAButton.Enabled = false;
                _ABNTNonCriticalButton.Enabled = false;
                _ABNTSubCriticalButton.Enabled = false;
                _ABNTCriticalButton.Enabled = false;
                _ISDBTsbButton.Enabled = false;
            }

            // Once the keys are enabled, the highlight and the JEITA text are brought up to date
            // with the current parameter values.
            UpdateKeyState();
            UpdateJEITAStandard();
        }

        /// <summary>
        /// Binds the INFO data parameters to the displayed UI controls.
        /// </summary>
        private void BindData()
        {
            // Each key's ButtonData is the LimitTypeForISDBT value that the key represents within
            // the bound group built below.
            this._ManualButton.ButtonData = LimitTypeForISDBT.Manual;
            this._JEITAButton.ButtonData = LimitTypeForISDBT.JEITA;
            this._ABNTNonCriticalButton.ButtonData = LimitTypeForISDBT.ABNTNonCritical;
            this._ABNTSubCriticalButton.ButtonData = LimitTypeForISDBT.ABNTSubCritical;
            this._ABNTCriticalButton.ButtonData = LimitTypeForISDBT.ABNTCritical;
            this._ISDBTsbButton.ButtonData = LimitTypeForISDBT.ISDBTsb;

            // Grouping the six keys into one list bound to a single parameter makes them a
            // one-of-N set.
            OneOfNInfoList collection = new OneOfNInfoList();
            collection.Add(_ManualButton);
            collection.Add(_JEITAButton);
            collection.Add(_ABNTNonCriticalButton);
            collection.Add(_ABNTSubCriticalButton);
            collection.Add(_ABNTCriticalButton);
            collection.Add(_ISDBTsbButton);
            // The as-cast yields null if the dictionary entry is not an IParameter.
            collection.BindParameter = _dataDictionary["LimitTypeForISDBT"] as IParameter;
            OneOfNInfoListCollection.Add(collection);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Refreshes the JEITA text each time events are connected, as well as on activation.
            UpdateJEITAStandard();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
        }

        /// <summary>
        /// Updates the softkey states based on the current params
        /// </summary>
        private void UpdateKeyState() 
        {
            // Sets all six keys to Normal, then highlights the one matching the current value, so
            // at most one key is highlighted. A value outside the six cases highlights none. It
            // does nothing when the dictionary or the parameter is null.
            if(_dataDictionary != null)
            {            
                IEnumParameter para = _dataDictionary.SafeGet<IEnumParameter>("LimitTypeForISDBT");
                if(para!=null)
                {
                    _ManualButton.KeyState = SoftKeyStates.Normal;
                    _JEITAButton.KeyState = SoftKeyStates.Normal;
                    _ABNTNonCriticalButton.KeyState = SoftKeyStates.Normal;
                    _ABNTSubCriticalButton.KeyState = SoftKeyStates.Normal;
                    _ABNTCriticalButton.KeyState = SoftKeyStates.Normal; 
                    _ISDBTsbButton.KeyState = SoftKeyStates.Normal;

                    switch((LimitTypeForISDBT)para.Value)
                    {
                        case LimitTypeForISDBT.Manual: _ManualButton.KeyState = SoftKeyStates.Highlighted; break;
                        case LimitTypeForISDBT.JEITA: _JEITAButton.KeyState = SoftKeyStates.Highlighted; break;
                        case LimitTypeForISDBT.ABNTNonCritical: _ABNTNonCriticalButton.KeyState = SoftKeyStates.Highlighted; break;
                        case LimitTypeForISDBT.ABNTSubCritical: _ABNTSubCriticalButton.KeyState = SoftKeyStates.Highlighted; break;
                        case LimitTypeForISDBT.ABNTCritical: _ABNTCriticalButton.KeyState = SoftKeyStates.Highlighted; break;
                        case LimitTypeForISDBT.ISDBTsb: _ISDBTsbButton.KeyState = SoftKeyStates.Highlighted; break;

                    }
                }
            }
        }
        /// <summary>
        /// Uses the same mapping as the second readback line in MeasSetupPanelInfo_ISDBT: Auto
        /// gives "Auto Sense", the three masks give their dB labels, and any other value gives
        /// "---".
        /// </summary>
        private void UpdateJEITAStandard()
        {
            IEnumParameter para = _dataDictionary.SafeGet<IEnumParameter>("JEITAStandard");
            switch((enumJEITAStandard)para.Value)
            {
                case enumJEITAStandard.Auto:
                    {
                        _JEITAButton.SupplementalText = "Auto Sense";
                        break;
                    }
                case enumJEITAStandard.Mask30dB:
                    {
                        _JEITAButton.SupplementalText = "30dB Mask";
                        break;
                    }
                case enumJEITAStandard.Mask40dB:
                    {
                        _JEITAButton.SupplementalText = "40dB Mask";
                        break;
                    }
                case enumJEITAStandard.Mask50dB:
                    {
                        _JEITAButton.SupplementalText = "50dB Mask";
                        break;
                    }
                default:
                    {
                        _JEITAButton.SupplementalText = "---";
                        break;
                    }
            }
        }
        #endregion

        #region public property function

        /// <summary>
        /// Gets the Manual button
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo ManualSettingButton
        {
            get
            {
                return _ManualButton;
            }
        }
        /// <summary>
        /// Gets the Japanease button
        /// </summary>
        public IOneOfNSelectionBranchSoftKeyInfo JEITASettingButton
        {
            get
            {
                return _JEITAButton;
            }
        }
        /// <summary>
        /// Gets the ABNTNonCritical button
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo ABNTNonCriticalSettingButton
        {
            get
            {
                return _ABNTNonCriticalButton;
            }
        }
        /// <summary>
        /// Gets the ABNTSubCritical button
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo ABNTSubCriticalSettingButton
        {
            get
            {
                return _ABNTSubCriticalButton;
            }
        }
        /// <summary>
        /// Gets the ABNTCritical button
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo ABNTCriticalSettingButton
        {
            get
            {
                return _ABNTCriticalButton;
            }
        }
        #endregion
    }
}
