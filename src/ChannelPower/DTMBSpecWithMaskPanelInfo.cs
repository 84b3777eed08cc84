using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Keysight.SA.Data;
using BT;
using Agilent.SA.Measurements.ChannelPower;
using System.Resources;

namespace Agilent.SA.Measurements.ChannelPower
{
    /// <summary>
    /// Sub-menu reached from the Spectrum Mask view key; holds the mask line on/off toggle and a
    /// branch to the scroll menu.
    /// </summary>
    public class DTMBSpecWithMaskPanelInfo : SoftPanelInfo
    {
        // Softkeys
        protected IRotarySoftKeyInfo m_MaskLineStateButton;
        /// <summary>
        /// Opens the shared DVB scroll panel rather than a DTMB-specific one.
        /// </summary>
        protected IBranchSoftKeyInfo m_ScrollButton;

        public DTMBSpecWithMaskPanelInfo(IDataDictionary data)
            : base(data)
        {
            // Initialize
            this.InitializeComponent();
            // Same help topic as the Spectrum Mask key that branches here.
            this.HelpContext = 6063;
            // Binding must follow InitializeComponent, which creates the mask line key.
            this.BindData();
            this.Initialize();
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // get the resource for the attribute products
            ResourceManager rs = new ResourceManager(typeof(DTMBSpecWithMaskPanelInfo));

            // Create the softkeys
            this.m_MaskLineStateButton = SoftKeyInfoFactory.CreateInstance(this.m_MaskLineStateButton);
            this.m_ScrollButton = SoftKeyInfoFactory.CreateInstance(this.m_ScrollButton);

            #region SoftKeys Initialization

            // Initialize Mask Line State
            this.m_MaskLineStateButton.ButtonStyle = RotaryStyle.TwoState;
            this.m_MaskLineStateButton.KeyState = SoftKeyStates.Enabled;
            this.m_MaskLineStateButton.Name = "Limit Lines";
            this.m_MaskLineStateButton.UserEnabled = false;
            this.m_MaskLineStateButton.Enabled = true;
            this.m_MaskLineStateButton.Visible = true;
            this.m_MaskLineStateButton.AddElement("On", true);
            this.m_MaskLineStateButton.AddElement("Off", false);
            this.m_MaskLineStateButton.Position = (int)DTMBViewDisplayPanel.SubPanelKeyLocation.PanelSpecWithMaskMaskLineState;
            this.m_MaskLineStateButton.LabelText1 = rs.GetString("MaskLineStateLabelText1");

            // Initialize Scroll Branch key
            this.m_ScrollButton.ButtonStyle = BranchStyle.SoftKeyLabelText1;
            this.m_ScrollButton.LabelText1 = rs.GetString("ScrollLabelText1");
            this.m_ScrollButton.HelpContext = 20763;
            this.m_ScrollButton.Position = (int)DTMBViewDisplayPanel.SubPanelKeyLocation.PanelSpecWithMaskScroll;
            this.m_ScrollButton.BranchContext = new SoftPanelActivationInfo(typeof(DVBScrollPanelInfo));
            this.m_ScrollButton.ButtonData = enumPagingType.enumScrollMenu;
            #endregion

            // Put the Softkeys into the SoftkeyInfoCollection of this Panel
            this.Add(this.m_MaskLineStateButton);
            this.Add(this.m_ScrollButton);

            #region Panel Initialization

            //
            // PanelInfo - This is the menu structure of the soft panel
            //
            this.Title = rs.GetString("Title");
            this.Name = "Spectrum Mask";

            // Set the event handler for when this panel is activated
            this.ActiveContext = new EventHandler(OnActiveContext);

            #endregion
        }
        #endregion

        #region Automation methods

        private void BindData()
        {
            // SafeGet is used here, unlike the indexer lookup in the RF spectrum panel.
            m_MaskLineStateButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MaskLineState");
        }

        private void Initialize()
        {
            this.m_MaskLineStateButton.HelpContext = 6079;
            // This overrides the help topic set on the scroll key in InitializeComponent.
            this.m_ScrollButton.HelpContext = 6065; 
        }
        #endregion

        #region Events

        /// <summary>
        /// Connect/Wire Events
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
        }

        /// <summary>
        /// Disconnect Events
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
        }

        /// <summary>
        /// Called when Active Context changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnActiveContext(object sender, EventArgs e)
        {
            // UpdateKeyState has no body, so activation changes no key state here.
            UpdateKeyState();
        }
        #endregion

        #region Help Methods

        /// <summary>
        /// Method that updates the key state.   
        /// </summary>
        private void UpdateKeyState()
        {
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// This property gets the value for the maskLineState member object
        /// </summary>
        public IRotarySoftKeyInfo MaskLineState
        {
            get { return m_MaskLineStateButton; }
        }

        /// <summary>
        /// This property gets the value for the m_scrollButton member object
        /// </summary>
        public IBranchSoftKeyInfo ScrollButton
        {
            get { return m_ScrollButton; }
        }

        #endregion
    }
}
