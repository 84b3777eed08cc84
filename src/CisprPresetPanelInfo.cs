/*
 * Builds a soft panel of six immediate-action keys, one per CISPR band preset (A, B, C, D, C/D,
 * E), each showing its frequency range as supplemental text and carrying a CisprPresets value as
 * its button data. The constructor creates and configures the keys, adds them to the panel in
 * position order, then stores one click handler per key. ConnectEvents and DisconnectEvents attach
 * and detach those stored handlers. A click funnels into UpdateCISPRPreset, which writes the key's
 * preset value into the CisprPreset enum parameter of the data dictionary.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using System;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Types;


namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Soft Panel for the CISPR presets.
    /// </summary>
    public class CisprPresetPanelInfo : SoftPanelInfo
    {
        #region Fields

        /// <summary>
        /// Created in InitializeComponent; Position runs 0 to 5 in declaration order, so C/D sits
        /// at 4, between D and E.
        /// </summary>
        IImmediateActionSoftKeyInfo m_CisprAButton;
        IImmediateActionSoftKeyInfo m_CisprBButton;
        IImmediateActionSoftKeyInfo m_CisprCButton;
        IImmediateActionSoftKeyInfo m_CisprDButton;
        IImmediateActionSoftKeyInfo m_CisprCDButton;
        IImmediateActionSoftKeyInfo m_CisprEButton;

        // event handler fields for subscribing
        EventHandler m_CISPRAClickEventHandler;
        EventHandler m_CISPRBClickEventHandler;
        EventHandler m_CISPRCClickEventHandler;
        EventHandler m_CISPRDClickEventHandler;
        EventHandler m_CISPRCDClickEventHandler;
        EventHandler m_CISPREClickEventHandler;

        #endregion Fields

        #region constructor
        /// <summary>
        /// Constructor for this Soft Panel.
        /// </summary>
        /// <param name="data">Instrument data dictionary.</param>
        public CisprPresetPanelInfo(IDataDictionary data)
            : base(data)
        {
            // The keys must exist before AddKeys can add them; BindData only fills the handler
            // fields, so it can follow both.
            InitializeComponent();
            AddKeys();
            BindData(data);
        }

        /// <summary>
        /// Bind event handlers. 
        /// </summary>
        /// <param name="data">Instrument data dictionary.</param>
        void BindData(IDataDictionary data)
        {
            // Each handler is kept in a field so DisconnectEvents hands Delegate.Remove the same
            // delegate that ConnectEvents combined in.
            m_CISPRAClickEventHandler = this.CisprAButton_Click;         
            m_CISPRBClickEventHandler = this.CisprBButton_Click; 
            m_CISPRCClickEventHandler = this.CisprCButton_Click;
            m_CISPRDClickEventHandler = this.CisprDButton_Click; 
            m_CISPRCDClickEventHandler = this.CisprCDButton_Click; 
            m_CISPREClickEventHandler = this.CisprEButton_Click;
        }

        #endregion

        /// <summary>
        /// Every key gets a position, the advanced style, its preset value, a label built from the
        /// CisprFormat resource string and a frequency-range line. The casts reach members declared
        /// on IOneOfNSelectionInfo and ISoftKeyInfo. The panel itself gets the shared help context,
        /// a name and a title.
        /// </summary>
        private void InitializeComponent()
        {
            m_CisprAButton = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(m_CisprAButton);

            m_CisprAButton.Position = 0;
            m_CisprAButton.ButtonStyle = ImmediateActionStyle.Advanced;
            ((IOneOfNSelectionInfo)m_CisprAButton).ButtonData = CisprPresets.A;
            ((ISoftKeyInfo)m_CisprAButton).SetMultilineLabels(
                string.Format(SoftpanelResources.CisprFormat, "A"));
            ((ISoftKeyInfo)m_CisprAButton).SetMultilineSupplemental("9 kHz - 150 kHz");
            ((ISoftKeyInfo)m_CisprAButton).UserEnabled = false;
            ((ISoftKeyInfo)m_CisprAButton).HelpContext = 4012;

            m_CisprBButton = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(m_CisprBButton);

            m_CisprBButton.Position = 1;
            m_CisprBButton.ButtonStyle = ImmediateActionStyle.Advanced;
            ((IOneOfNSelectionInfo)m_CisprBButton).ButtonData = CisprPresets.B;
            ((ISoftKeyInfo)m_CisprBButton).SetMultilineLabels(
                string.Format(SoftpanelResources.CisprFormat, "B"));
            ((ISoftKeyInfo)m_CisprBButton).SetMultilineSupplemental("150 kHz - 30 MHz"); 
            ((ISoftKeyInfo)m_CisprBButton).UserEnabled = false;
            ((ISoftKeyInfo)m_CisprBButton).HelpContext = 4012;

            m_CisprCButton = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(m_CisprCButton);
           
            m_CisprCButton.Position = 2;
            
            m_CisprCButton.ButtonStyle = ImmediateActionStyle.Advanced;
            ((IOneOfNSelectionInfo)m_CisprCButton).ButtonData = CisprPresets.C;
            ((ISoftKeyInfo)m_CisprCButton).SetMultilineLabels(
                string.Format(SoftpanelResources.CisprFormat, "C"));
            ((ISoftKeyInfo)m_CisprCButton).SetMultilineSupplemental("30 MHz - 300 MHz"); 
            ((ISoftKeyInfo)m_CisprCButton).UserEnabled = false;
            ((ISoftKeyInfo)m_CisprCButton).HelpContext = 4012;
            
            m_CisprDButton = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(m_CisprDButton);
            
            m_CisprDButton.Position = 3;
           
            m_CisprDButton.ButtonStyle = ImmediateActionStyle.Advanced;
            ((IOneOfNSelectionInfo)m_CisprDButton).ButtonData = CisprPresets.D;
            ((ISoftKeyInfo)m_CisprDButton).SetMultilineLabels(
                string.Format(SoftpanelResources.CisprFormat, "D"));
            ((ISoftKeyInfo)m_CisprDButton).SetMultilineSupplemental("300 MHz - 1 GHz");
            ((ISoftKeyInfo)m_CisprDButton).UserEnabled = false;
            ((ISoftKeyInfo)m_CisprDButton).HelpContext = 4012;

            m_CisprCDButton = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(m_CisprCDButton);
            
            m_CisprCDButton.Position = 4;

            m_CisprCDButton.ButtonStyle = ImmediateActionStyle.Advanced;
            ((IOneOfNSelectionInfo)m_CisprCDButton).ButtonData = CisprPresets.CD;
            ((ISoftKeyInfo)m_CisprCDButton).SetMultilineLabels(
                string.Format(SoftpanelResources.CisprFormat, "C/D"));
            ((ISoftKeyInfo)m_CisprCDButton).SetMultilineSupplemental("30 MHz - 1 GHz"); 
            ((ISoftKeyInfo)m_CisprCDButton).UserEnabled = false;
            ((ISoftKeyInfo)m_CisprCDButton).HelpContext = 4012;

            m_CisprEButton = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(m_CisprEButton);

            m_CisprEButton.Position = 5;
           
            m_CisprEButton.ButtonStyle = ImmediateActionStyle.Advanced;
            ((IOneOfNSelectionInfo)m_CisprEButton).ButtonData = CisprPresets.E;
            ((ISoftKeyInfo)m_CisprEButton).SetMultilineLabels(
                string.Format(SoftpanelResources.CisprFormat, "E"));
            ((ISoftKeyInfo)m_CisprEButton).SetMultilineSupplemental("1 GHz - 18 GHz");
            ((ISoftKeyInfo)m_CisprEButton).UserEnabled = false;
            ((ISoftKeyInfo)m_CisprEButton).HelpContext = 4012;

            HelpContext = 4012;
            Name = "CisprPresetPanel";
            Title = SoftpanelResources.CisprPresetsTitle;

        }

        /// <summary>
        /// Keys are added in the same order as their Position values.
        /// </summary>
        private void AddKeys()
        {
            this.Add(m_CisprAButton);
            this.Add(m_CisprBButton);
            this.Add(m_CisprCButton);
            this.Add(m_CisprDButton);
            this.Add(m_CisprCDButton);
            this.Add(m_CisprEButton);
        }
    
        #region Update Methods
     
        /// <summary>
        /// Update Cispr Preset
        /// </summary>
        /// <param name="sender">The soft key information corresponding to button clicked.</param>
        protected void UpdateCISPRPreset(object sender)
        {
            // A sender that is not an IImmediateActionSoftKeyInfo, or a key without ButtonData, is
            // ignored and nothing is written.
            IImmediateActionSoftKeyInfo kInfo = sender as IImmediateActionSoftKeyInfo;
            if (kInfo != null && kInfo.ButtonData != null)
            {
                // If the CisprPreset entry is missing or is not an IEnumParameter, no value is
                // set. For example, pressing the C/D key stores CisprPresets.CD as the parameter
                // value.
                IEnumParameter cisprPreset = _dataDictionary[Names.CisprPreset] as IEnumParameter;
                if (cisprPreset != null)
                    cisprPreset.Value = kInfo.ButtonData;
            }
        }
        #endregion Update Methods

        #region Event handlers

        /// <summary>
        /// Register the button click events associated with each soft key in this panel.
        /// </summary>
        protected override void ConnectEvents()
        {
            // Base wiring runs first, then each key's Click delegate is rebuilt with
            // Delegate.Combine. Calling this twice without a disconnect in between adds the
            // handler twice.
            base.ConnectEvents();

            m_CisprAButton.Click = (EventHandler)Delegate.Combine(
                    m_CisprAButton.Click, m_CISPRAClickEventHandler);

            m_CisprBButton.Click = (EventHandler)Delegate.Combine(
                    m_CisprBButton.Click, m_CISPRBClickEventHandler);
            
            m_CisprCButton.Click = (EventHandler)Delegate.Combine(
                    m_CisprCButton.Click, m_CISPRCClickEventHandler);

            m_CisprDButton.Click = (EventHandler)Delegate.Combine(
                    m_CisprDButton.Click, m_CISPRDClickEventHandler);

            m_CisprCDButton.Click = (EventHandler)Delegate.Combine(
                    m_CisprCDButton.Click, m_CISPRCDClickEventHandler);

            m_CisprEButton.Click = (EventHandler)Delegate.Combine(
                    m_CisprEButton.Click, m_CISPREClickEventHandler);
        }

        /// <summary>
        /// Unregister the click events for the buttons in this panel.
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Delegate.Remove drops the last matching occurrence of each stored handler and leaves
            // Click unchanged if the handler is absent.
            base.DisconnectEvents();

            m_CisprAButton.Click = (EventHandler)Delegate.Remove(
                    m_CisprAButton.Click, m_CISPRAClickEventHandler);

            m_CisprBButton.Click = (EventHandler)Delegate.Remove(
                    m_CisprBButton.Click, m_CISPRBClickEventHandler);

            m_CisprCButton.Click = (EventHandler)Delegate.Remove(
                    m_CisprCButton.Click, m_CISPRCClickEventHandler);

            m_CisprDButton.Click = (EventHandler)Delegate.Remove(
                    m_CisprDButton.Click, m_CISPRDClickEventHandler);

            m_CisprCDButton.Click = (EventHandler)Delegate.Remove(
                    m_CisprCDButton.Click, m_CISPRCDClickEventHandler);

            m_CisprEButton.Click = (EventHandler)Delegate.Remove(
                    m_CisprEButton.Click, m_CISPREClickEventHandler);
        }

        /// <summary>
        /// Each handler ignores sender and passes its own key field, so the preset written always
        /// matches the key the handler was attached to.
        /// </summary>
        private void CisprAButton_Click(object sender, EventArgs e)
        {
            UpdateCISPRPreset( m_CisprAButton);
        }

        private void CisprBButton_Click(object sender, EventArgs e)
        {
            UpdateCISPRPreset(m_CisprBButton);
        }

        private void CisprCButton_Click(object sender, EventArgs e)
        {
            UpdateCISPRPreset( m_CisprCButton);
        }

        private void CisprDButton_Click(object sender, EventArgs e)
        {
            UpdateCISPRPreset(m_CisprDButton);
        }

        private void CisprCDButton_Click(object sender, EventArgs e)
        {
            UpdateCISPRPreset(m_CisprCDButton);
        }

        private void CisprEButton_Click(object sender, EventArgs e)
        {
            UpdateCISPRPreset( m_CisprEButton);
        }

        #endregion
    }
}
