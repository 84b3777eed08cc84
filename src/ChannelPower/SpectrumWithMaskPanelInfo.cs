/*
 * Builds the spectrum mask soft-key panel: five one-of-N keys that pick a mask standard, an On/Off
 * rotary key for limit lines, and a branch key that opens DVBScrollPanelInfo. The constructor must
 * create the keys first, then bind them to parameters, then set their help IDs, because both later
 * steps act on the key objects made first. The five mask keys share one OneOfNInfoList bound to
 * the "Selected Mask" parameter. Each time the panel becomes active, it re-reads that parameter to
 * highlight the matching key.
 */
using System;
using System.Text;
using System.Resources;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.ChannelPower
{
    // This class defines the Spectrum Mask panel
    // Whenever you need to change any button layout on the measurement panel
    // this is where you would do it
    public class SpectrumWithMaskPanelInfo : SoftPanelInfo
    {
        #region Constructor and Initialization

        public SpectrumWithMaskPanelInfo(IDataDictionary data)
            : base(data)
        {
            InitializeComponent();

            HelpContext = 6063;

            // BindData needs the key instances that InitializeComponent creates.
            BindData();

            // Runs last, so its help IDs replace those set in InitializeComponent; for example,
            // the scroll key ends with 6065 rather than 20763.
            Initialize();
        }     

        /// <summary>
        /// Initialize the Soft keypanel
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager(typeof(SpectrumWithMaskPanelInfo));

            m_LSecam_Nicam_Button = SoftKeyInfoFactory.CreateInstance(m_LSecam_Nicam_Button);
            m_GPal_Nicam_Button = SoftKeyInfoFactory.CreateInstance(m_GPal_Nicam_Button);
            m_IPal_Nicam_Button = SoftKeyInfoFactory.CreateInstance(m_IPal_Nicam_Button);
            m_GPal_A2_Button = SoftKeyInfoFactory.CreateInstance(m_GPal_A2_Button);
            m_KSecam_KPal_Button = SoftKeyInfoFactory.CreateInstance(m_KSecam_KPal_Button);
            m_MaskLineState_Button = SoftKeyInfoFactory.CreateInstance(m_MaskLineState_Button);
            m_ScrollButton = SoftKeyInfoFactory.CreateInstance(m_ScrollButton);

            // 
            // LSecam_Nicam_Button
            // 
            this.m_LSecam_Nicam_Button.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Toggle;
            this.m_LSecam_Nicam_Button.LabelText1 = resources.GetString("LSecam_Nicam_ButtonLabelText1");
            this.m_LSecam_Nicam_Button.LabelText2 = resources.GetString("LSecam_Nicam_ButtonLabelText2");
            this.m_LSecam_Nicam_Button.Enabled = true;
            this.m_LSecam_Nicam_Button.Name = "L/SECAM/NICAM";
            this.m_LSecam_Nicam_Button.UserEnabled = false;
            this.m_LSecam_Nicam_Button.Visible = true;
            this.m_LSecam_Nicam_Button.ButtonData = enumSpecMask.L_SECAM_NICAM;
            this.m_LSecam_Nicam_Button.Position = 0;
            // 
            // GPal_Nicam_Button
            // 
            this.m_GPal_Nicam_Button.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.NonHolding;
            this.m_GPal_Nicam_Button.LabelText1 = resources.GetString("GPal_Nicam_ButtonLabelText1");
            this.m_GPal_Nicam_Button.Enabled = true;
            this.m_GPal_Nicam_Button.Name = "G/PAL/NICAM";
            this.m_GPal_Nicam_Button.UserEnabled = false;
            this.m_GPal_Nicam_Button.Visible = true;
            this.m_GPal_Nicam_Button.ButtonData = enumSpecMask.G_PAL_NICAM;
            this.m_GPal_Nicam_Button.Position = 1;
            // 
            // IPal_Nicam_Button
            // 
            this.m_IPal_Nicam_Button.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.NonHolding;
            this.m_IPal_Nicam_Button.LabelText1 = resources.GetString("IPal_Nicam_ButtonLabelText1");
            this.m_IPal_Nicam_Button.Enabled = true;
            this.m_IPal_Nicam_Button.Name = "I/PAL/NICAM";
            this.m_IPal_Nicam_Button.UserEnabled = false;
            this.m_IPal_Nicam_Button.Visible = true;
            this.m_IPal_Nicam_Button.ButtonData = enumSpecMask.I_PAL_NICAM;
            this.m_IPal_Nicam_Button.Position = 2;
            // 
            // GPal_A2_Button
            // 
            this.m_GPal_A2_Button.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.NonHolding;
            this.m_GPal_A2_Button.LabelText1 = resources.GetString("GPal_A2_ButtonLabelText1");
            this.m_GPal_A2_Button.Enabled = true;
            this.m_GPal_A2_Button.Name = "G/PAL/A2";
            this.m_GPal_A2_Button.UserEnabled = false;
            this.m_GPal_A2_Button.Visible = true;
            this.m_GPal_A2_Button.ButtonData = enumSpecMask.G_PAL_A2;
            this.m_GPal_A2_Button.Position = 3;
            // 
            // KSecam_KPal_Button
            // 
            this.m_KSecam_KPal_Button.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Alternate;
            this.m_KSecam_KPal_Button.LabelText1 = resources.GetString("KSecam_KPal_ButtonLabelText1");
            this.m_KSecam_KPal_Button.LabelText2 = resources.GetString("KSecam_KPal_ButtonLabelText2");
            this.m_KSecam_KPal_Button.LabelText3 = resources.GetString("KSecam_KPal_ButtonLabelText3");
            this.m_KSecam_KPal_Button.Enabled = true;
            this.m_KSecam_KPal_Button.Name = "K/SECAM and K/PAL";
            this.m_KSecam_KPal_Button.UserEnabled = false;
            this.m_KSecam_KPal_Button.Visible = true;
            this.m_KSecam_KPal_Button.ButtonData = enumSpecMask.K_SECAM_KPAL;
            this.m_KSecam_KPal_Button.Position = 4;

            //
            // MaskLineState_Button
            //
            this.m_MaskLineState_Button.ButtonStyle = RotaryStyle.Simple;
            this.m_MaskLineState_Button.KeyState = SoftKeyStates.Normal;
            this.m_MaskLineState_Button.Name = "Limit Lines";
            this.m_MaskLineState_Button.UserEnabled = false;
            this.m_MaskLineState_Button.Enabled = true;
            this.m_MaskLineState_Button.Visible = true;
            this.m_MaskLineState_Button.AddElement("On", true);
            this.m_MaskLineState_Button.AddElement("Off", false);
            this.m_MaskLineState_Button.Position = 5;
            this.m_MaskLineState_Button.LabelText1 = resources.GetString("MaskLineStateLabelText1");
            //
            // ScrollButton
            //
            this.m_ScrollButton.ButtonStyle = BranchStyle.Normal;
            this.m_ScrollButton.LabelText1 = resources.GetString("ScrollLabelText1");
            this.m_ScrollButton.HelpContext = 20763;
            this.m_ScrollButton.Position = 6;
            this.m_ScrollButton.BranchContext = new SoftPanelActivationInfo((typeof(DVBScrollPanelInfo)));
            this.m_ScrollButton.ButtonData = enumPagingType.None;
            // 
            // SpectrumWithMaskPanelInfo
            // 
            this.Add(this.m_LSecam_Nicam_Button);
            this.Add(this.m_GPal_Nicam_Button);
            this.Add(this.m_IPal_Nicam_Button);
            this.Add(this.m_GPal_A2_Button);
            this.Add(this.m_KSecam_KPal_Button);
            this.Add(this.m_MaskLineState_Button);
            this.Add(this.m_ScrollButton);
            this.Title = resources.GetString("Title");
            this.Name = "Spectrum Mask";
            this.ActiveContext = new System.EventHandler(this.OnActiveContext);
        }

        // Connect the list of Controls to the Parameters, so when the Parameter's 
        // value changes the Controls can change the text that is displayed
        /// <summary>
        /// This will bind the parameters with the buttons
        /// </summary>
        private void BindData()
        {
            // Grouping the five keys ties them to a single mask choice, with each key identified
            // by the enumSpecMask value in its ButtonData.
            OneOfNInfoList specMask = new OneOfNInfoList();

            specMask.Add(m_LSecam_Nicam_Button);
            specMask.Add(m_GPal_Nicam_Button);
            specMask.Add(m_IPal_Nicam_Button);
            specMask.Add(m_GPal_A2_Button);
            specMask.Add(m_KSecam_KPal_Button);

            // The as cast yields null when the entry is not an IParameter.
            specMask.BindParameter = _dataDictionary["Selected Mask"] as IParameter;
            
            this.OneOfNInfoListCollection.Add(specMask);

            m_MaskLineState_Button.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MaskLineState");
        }
        /// <summary>
        /// Initialize all context sensitive help context IDs
        /// </summary>
        private void Initialize()
        {
           m_LSecam_Nicam_Button.HelpContext = 6064;
           m_GPal_Nicam_Button.HelpContext = 6064;
           m_IPal_Nicam_Button.HelpContext = 6064;
           m_GPal_A2_Button.HelpContext = 6064;
           m_KSecam_KPal_Button.HelpContext = 6064;
           m_MaskLineState_Button.HelpContext = 6079;
           m_ScrollButton.HelpContext = 6065;
        }

        #endregion

        #region Event Handling
        /// <summary>
        /// Connect the events the Panel controls
        /// These are the events that will be connected to the Panel when the Panel becomes the Main Panel
        /// </summary>
        protected override void ConnectEvents()
        {
            // Adds no events beyond those the base class connects.
            base.ConnectEvents();
        }
        /// <summary>
        /// Disconnect the events that the Panel controls
        /// These are the events that are disconnected to the Panel when the Panel is no longer the Main Panel
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
        }

        /// <summary>
        /// If the panel has to do any updates to the controls when the Main Panel becomes visible
        /// Do them here
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            // Activation is the point where the highlight is refreshed from the current parameter
            // value.
            UpdateKeyState();
        }

        private void UpdateKeyState()
        {
            // Without a dictionary or an enum-typed "Selected Mask" entry, the key states are left
            // as they were.
            if (_dataDictionary != null)
            {
                IEnumParameter param = _dataDictionary["Selected Mask"] as IEnumParameter;
                if (param != null)
                {
                    // clear current 
                    m_LSecam_Nicam_Button.KeyState = SoftKeyStates.Normal;
                    // Resetting all five keys first leaves exactly one key Enabled after the
                    // switch.
                    m_GPal_Nicam_Button.KeyState = SoftKeyStates.Normal;
                    m_IPal_Nicam_Button.KeyState = SoftKeyStates.Normal;
                    m_GPal_A2_Button.KeyState = SoftKeyStates.Normal;
                    m_KSecam_KPal_Button.KeyState = SoftKeyStates.Normal;

                    // now select the one currently enabled
                    switch ((enumSpecMask)param.Value)
                    {
                        case enumSpecMask.L_SECAM_NICAM:
                        // Any value outside the five named masks highlights the L/SECAM/NICAM key.
                        default:
                            m_LSecam_Nicam_Button.KeyState = SoftKeyStates.Enabled;
                            break;
                        case enumSpecMask.G_PAL_NICAM:
                            m_GPal_Nicam_Button.KeyState = SoftKeyStates.Enabled;
                            break;
                        case enumSpecMask.I_PAL_NICAM:
                            m_IPal_Nicam_Button.KeyState = SoftKeyStates.Enabled;
                            break;
                        case enumSpecMask.G_PAL_A2:
                            m_GPal_A2_Button.KeyState = SoftKeyStates.Enabled;
                            break;
                        case enumSpecMask.K_SECAM_KPAL:
                            m_KSecam_KPal_Button.KeyState = SoftKeyStates.Enabled;
                            break;
                    }
                }
            }
        }

        private void ScrollButton_Clicked(object sender, EventArgs e)
        {
            // Unlike UpdateKeyState, this method does not check for null, so a missing or non-enum
            // "PageType" entry throws here.
            IEnumParameter pageParam = _dataDictionary["PageType"] as IEnumParameter;
            pageParam.Value = enumPagingType.None;
        }
        #endregion


        #region  Class Properties

        /// <summary>
        /// Each property returns the key object that SoftKeyInfoFactory created during
        /// InitializeComponent.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo LSecam_Nicam_Button
        {
            get
            {
                return m_LSecam_Nicam_Button;
            }
        }

        public IOneOfNSelectionSoftKeyInfo GPal_Nicam_Button
        {
            get
            {
                return m_GPal_Nicam_Button;
            }
        }


        public IOneOfNSelectionSoftKeyInfo IPal_Nicam_Button
        {
            get
            {
                return m_IPal_Nicam_Button;
            }
        }

        public IOneOfNSelectionSoftKeyInfo GPal_A2_Button
        {
            get
            {
                return m_GPal_A2_Button;
            }
        }

        public IOneOfNSelectionSoftKeyInfo KSecam_KPal_Button
        {
            get
            {
                return m_KSecam_KPal_Button;
            }
        }

        public IRotarySoftKeyInfo MaskLineState
        {
            get
            {
                return m_MaskLineState_Button;
            }
        }

        public IBranchSoftKeyInfo ScrollButton
        {
            get
            {
                return m_ScrollButton;
            }
        }
        #endregion

        #region Member Variables
        /// <summary>
        /// These fields are protected, so derived panels can reach the keys; each one is replaced
        /// by SoftKeyInfoFactory.CreateInstance before its properties are set.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_LSecam_Nicam_Button;
        protected IOneOfNSelectionSoftKeyInfo m_GPal_Nicam_Button;
        protected IOneOfNSelectionSoftKeyInfo m_IPal_Nicam_Button;
        protected IOneOfNSelectionSoftKeyInfo m_GPal_A2_Button;
        protected IOneOfNSelectionSoftKeyInfo m_KSecam_KPal_Button;
        protected IRotarySoftKeyInfo m_MaskLineState_Button;
        protected IBranchSoftKeyInfo m_ScrollButton;
        #endregion
    }
}
