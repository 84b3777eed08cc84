/*
 * Builds the RF Spectrum soft panel, which holds one rotary On/Off key for the bar graph. The
 * constructor calls InitializeComponent, then BindData, then Initialize. This order creates the
 * key before it is bound to the "BarGraphOnOff" parameter and before it gets its help topic.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Infrastructure.Interface;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class ISDBTRFSpectrumPanelInfo : SoftPanelInfo
    {

        protected IRotarySoftKeyInfo m_BarGraphButton;

        public ISDBTRFSpectrumPanelInfo(IDataDictionary data) : base(data)
        {
            InitializeComponent();
            BindData();
            Initialize();

        }

        private void InitializeComponent() 
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ISDBTRFSpectrumPanelInfo));

            this.m_BarGraphButton = SoftKeyInfoFactory.CreateInstance(m_BarGraphButton); 

            this.m_BarGraphButton.ButtonStyle = RotaryStyle.RotaryFunction;
            this.m_BarGraphButton.Enabled = true;
            this.m_BarGraphButton.KeyState = SoftKeyStates.NormalState;
            this.m_BarGraphButton.Name = "Bar Graph";
            this.m_BarGraphButton.UserEnabled = false;
            this.m_BarGraphButton.Visible = true;
            this.m_BarGraphButton.AddElement("On", true);
            this.m_BarGraphButton.AddElement("Off", false);

            this.m_BarGraphButton.Position = 2;
            this.m_BarGraphButton.LabelText1= resources.GetString("BarGraphLabelText1");
            this.m_BarGraphButton.Click = new EventHandler(BarGraphButton_Clicked);

            //
            // RFSpectrumPanelInfo
            //
            Add(m_BarGraphButton);
            Title = resources.GetString("Title");
            Name = "RF Spectrum";
            ActiveContext = new EventHandler(OnActiveContext);
        }

        /// <summary>
        /// The key is reached through the BarGraphButton property. The as-cast yields null if the
        /// entry is not a boolean parameter.
        /// </summary>
        private void BindData() 
        {
            // Bind keys to data
            BarGraphButton.SelectedBooleanParameter = _dataDictionary["BarGraphOnOff"] as IBooleanParameter;
        }

        private void Initialize() 
        {
            #region Platform_Feature_Set
            m_BarGraphButton.HelpContext = 6006;
            
            #endregion
        }

        /// <summary>
        /// Both handlers have empty bodies, so activating the panel or clicking the key takes no
        /// action specific to this panel.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
        }

        private void BarGraphButton_Clicked(object sender, EventArgs e)
        {
        }

        protected override void ConnectEvents()
        {
            // Call base class
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            // Call base class
            base.DisconnectEvents();
        }

        #region Public Properties

        public IRotarySoftKeyInfo BarGraphButton
        {
            get
            {
                return m_BarGraphButton;
            }
        }
        #endregion
    }
}
