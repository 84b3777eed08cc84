/*
 * Builds the RF Spectrum panel, which the View/Display panel opens, holding one On/Off rotary key
 * for the bar graph. The constructor creates the key and sets the panel help context. It then
 * binds the key to the "BarGraphOnOff" boolean parameter and sets the key's own help context.
 */
using System;
using System.Text;
using System.Resources;
using Agilent.SA.Application;

using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class RfSpectrumPanelInfo : SoftPanelInfo
    {
        #region Auto-Created GUI Objects
        protected IRotarySoftKeyInfo m_BarGraphButton;
        #endregion

        #region Construction and Initialization
        public RfSpectrumPanelInfo(IDataDictionary data) : base(data)
        {
            InitializeComponent();
            this.HelpContext = 6022;
            // Runs after InitializeComponent because it reaches the key through BarGraphButton,
            // which is null before the key is created.
            BindData();
            Initialize();
        }


        private void InitializeComponent()
        {
            //Create softkeys
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RfSpectrumPanelInfo));
            m_BarGraphButton = SoftKeyInfoFactory.CreateInstance(m_BarGraphButton);
  
            // 
            // m_BarGraphButton
            // 
            m_BarGraphButton.ButtonStyle = RotaryStyle.ToggleStyle;
            m_BarGraphButton.Enabled = true;
            m_BarGraphButton.KeyState = SoftKeyStates.Enabled;
            m_BarGraphButton.Name = "Bar Graph";
            m_BarGraphButton.UserEnabled = false;
            m_BarGraphButton.Visible = true;
            m_BarGraphButton.AddElement("On", true);
            m_BarGraphButton.AddElement("Off", false);
            m_BarGraphButton.Position = 2;
            m_BarGraphButton.LabelText1 = resources.GetString("BarGraphLabelText1");
            m_BarGraphButton.Click = new EventHandler(BarGraphButton_Clicked);

            Add(this.m_BarGraphButton);

            // 
            // RfSpectrumPanelInfo
            //
            this.Title = resources.GetString("Title");
            this.Name = "RF Spectrum";
        }
        private void BindData()
        {
            // The as cast gives null if the entry is not a boolean parameter, which would leave
            // the key unbound.
            this.BarGraphButton.SelectedBooleanParameter = _dataDictionary["BarGraphOnOff"] as IBooleanParameter;
        }
        private void Initialize()
        {
            this.m_BarGraphButton.HelpContext = 6006;
        }

        #endregion

        #region Properties to expose member variables (softkeys)
        public IRotarySoftKeyInfo BarGraphButton
        {
            get { return m_BarGraphButton; }
        }
        #endregion

        #region Event Handlers

        // Bar Graph panel
        private void BarGraphButton_Clicked(object sender, EventArgs e)
        {
        }

        /// Connect the events
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
        }

        /// Disconnect the events
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
        }

        #endregion
    }


}
