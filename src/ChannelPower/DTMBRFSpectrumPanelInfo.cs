using System;
using System.Text;
using System.Resources;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using BT;
using Agilent.SA.Graph;
using Agilent.SA.Graph.ChannelPower;

namespace Agilent.SA.Measurements.ChannelPower
{
    /// <summary>
    /// Summary description for DTMBRFSpectrumPanel.
    /// </summary>
    public class DTMBRFSpectrumPanelInfo : SoftPanelInfo
    {
        protected IRotarySoftKeyInfo m_BarGraphButton;

        /// <summary>
        /// Dtmb RF spectrum panel info constructor
        /// </summary>
        /// <param name="data">Data dictionary for data binding</param>
        public DTMBRFSpectrumPanelInfo(IDataDictionary data)
            : base(data)
        {
            // Initialize
            this.InitializeComponent();

            // The panel and its bar graph key carry different help topics.
            this.HelpContext = 6022;

            // Binding reads the BarGraphButton property, so it needs the key created by
            // InitializeComponent.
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
            ResourceManager rs = new ResourceManager(typeof(DTMBRFSpectrumPanelInfo));

            #region Create Command Groups

            #region Create Bar Graph Group
            this.m_BarGraphButton = SoftKeyInfoFactory.CreateInstance(this.m_BarGraphButton);
            this.m_BarGraphButton.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.TwoState;
            this.m_BarGraphButton.Enabled = true;
            this.m_BarGraphButton.KeyState = SoftKeyStates.Enabled;
            this.m_BarGraphButton.Name = "Bar Graph";
            this.m_BarGraphButton.UserEnabled = false;
            this.m_BarGraphButton.Visible = true;
            this.m_BarGraphButton.AddElement("On", true);
            this.m_BarGraphButton.AddElement("Off", false);
            //Hardcoded Position
            this.m_BarGraphButton.Position = 2;
            this.m_BarGraphButton.LabelText1 = rs.GetString("BarGraphLabelText1");
            this.m_BarGraphButton.Click = new EventHandler(BarGraphButton_Clicked);
            #endregion

            #endregion

            #region Add Soft Panel Button

            this.Add(this.m_BarGraphButton);

            #endregion

            //
            // PanelInfo - This is the menu structure of the soft panel
            //
            this.Title = rs.GetString("Title");
            this.Name = "RF Spectrum";
            //Set the event handler for when this panel is activated
            this.ActiveContext = new EventHandler(OnActiveContext);
        }

        #endregion

        #region Autmation Methods

        private void BindData()
        {
            // The "as" cast leaves the binding null if the entry is missing or is not a boolean
            // parameter.
            this.BarGraphButton.SelectedBooleanParameter = this._dataDictionary["BarGraphOnOff"] as IBooleanParameter;
        }

        private void Initialize()
        {
            this.m_BarGraphButton.HelpContext = 6006;
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Nothing to update when this panel becomes active; the handler only satisfies
        /// ActiveContext.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {}

        /// <summary>
        /// This method is called when user clicks on the "Bar Graph" softkey
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BarGraphButton_Clicked(object sender, EventArgs e)
        {
            //do nothing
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
        #endregion

        #region Public Properties
        /// <summary>
        /// This property gets the value for the m_BarGraphButton member object
        /// </summary>
        public IRotarySoftKeyInfo BarGraphButton
        {
            get { return m_BarGraphButton; }
        }
        #endregion
    }
}
