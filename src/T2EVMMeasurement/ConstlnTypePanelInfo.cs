/*
 * Builds a soft panel of four On/Off rotary keys at positions 0 to 3, each bound to a boolean flag
 * in the data dictionary for the data, pilot, L1-pre and L1-post constellations. Its label strings
 * are looked up in CarrierNumSettingsPanelInfo's resources, and its title reuses that panel's
 * constellation-type label. Each time the panel's active context fires, OnActiveContext sets
 * whether the pilot key is enabled from the current transmission and MISO modes.
 */
using System.Resources;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;



namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// This class is used to establish the ConstlnTypepanel properties of the Soft Keys
    /// </summary>
    public class ConstlnTypePanelInfo : SoftPanelInfo
    {
        #region protected data

        private IDataDictionary m_data;
        protected IRotarySoftKeyInfo m_dataConstlnFlag;
        protected IRotarySoftKeyInfo m_pilotConstlnFlag;
        protected IRotarySoftKeyInfo m_L1PreConstlnFlag;
        protected IRotarySoftKeyInfo m_L1PostConstlnFlag;
        #endregion protected data

        #region Constructor
        /// <summary>
        /// basic constructor
        /// </summary>
        /// <param name="data" type="IDataDictionary">
        ///     <para>
        /// input dacadictionary
        ///     </para>
        /// </param>
        public ConstlnTypePanelInfo(IDataDictionary data)
            : base(data)
        {
            // m_data must be set before InitializeComponent, which reads all four flag parameters
            // and OnActiveContext's mode parameters from it.
            m_data = data;
            InitializeComponent();
        }
        #endregion //Constructors

        #region InitializeComponent


        /// <summary>
        /// This method defines the soft keys for each soft panel.
        /// </summary>
        public void InitializeComponent()
        {
            ResourceManager res = new ResourceManager(typeof(CarrierNumSettingsPanelInfo));
            this.HelpContext = 41543;

            m_dataConstlnFlag = SoftKeyInfoFactory.CreateInstance(m_dataConstlnFlag);
            m_pilotConstlnFlag = SoftKeyInfoFactory.CreateInstance(m_pilotConstlnFlag);
            m_L1PreConstlnFlag = SoftKeyInfoFactory.CreateInstance(m_L1PreConstlnFlag);
            m_L1PostConstlnFlag = SoftKeyInfoFactory.CreateInstance(m_L1PostConstlnFlag);

            //dataConstlnFlag Button
            m_dataConstlnFlag.ButtonStyle = RotaryStyle.Normal;
            m_dataConstlnFlag.LabelText1 = res.GetString("DataConstlnFlagLabelText1");
            m_dataConstlnFlag.AddElement("On", true);
            m_dataConstlnFlag.AddElement("Off", false);
            m_dataConstlnFlag.UserEnabled = true;
            m_dataConstlnFlag.Enabled = true;
            m_dataConstlnFlag.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("DataConstlnFlag");
            m_dataConstlnFlag.Position = 0;
            m_dataConstlnFlag.HelpContext = 41544;

            //PilotConstlnFlag Button
            m_pilotConstlnFlag.ButtonStyle = RotaryStyle.Normal;
            m_pilotConstlnFlag.LabelText1 = res.GetString("PilotConstlnFlagLabelText1");
            m_pilotConstlnFlag.AddElement("On", true);
            m_pilotConstlnFlag.AddElement("Off", false);
            m_pilotConstlnFlag.UserEnabled = true;
            m_pilotConstlnFlag.Enabled = true;
            m_pilotConstlnFlag.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("PilotConstlnFlag");
            m_pilotConstlnFlag.Position = 1;
            m_pilotConstlnFlag.HelpContext = 41545;

            //L1PreConstlnFlag Button
            m_L1PreConstlnFlag.ButtonStyle = RotaryStyle.Normal;
            m_L1PreConstlnFlag.LabelText1 = res.GetString("L1PreConstlnFlagLabelText1");
            m_L1PreConstlnFlag.AddElement("On", true);
            m_L1PreConstlnFlag.AddElement("Off", false);
            m_L1PreConstlnFlag.UserEnabled = true;
            m_L1PreConstlnFlag.Enabled = true;
            m_L1PreConstlnFlag.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("L1PreConstlnFlag");
            m_L1PreConstlnFlag.Position = 2;
            m_L1PreConstlnFlag.HelpContext = 41546;

            //L1PostConstlnFlag Button
            m_L1PostConstlnFlag.ButtonStyle = RotaryStyle.Normal;
            m_L1PostConstlnFlag.LabelText1 = res.GetString("L1PostConstlnFlagLabelText1");
            m_L1PostConstlnFlag.AddElement("On", true);
            m_L1PostConstlnFlag.AddElement("Off", false);
            m_L1PostConstlnFlag.UserEnabled = true;
            m_L1PostConstlnFlag.Enabled = true;
            m_L1PostConstlnFlag.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("L1PostConstlnFlag");
            m_L1PostConstlnFlag.Position = 3;
            m_L1PostConstlnFlag.HelpContext = 41547;

            this.Add(m_dataConstlnFlag);
            this.Add(m_pilotConstlnFlag);
            this.Add(m_L1PreConstlnFlag);
            this.Add(m_L1PostConstlnFlag);

            this.Title = res.GetString("ConstlnTypeLabelText1");
            // This is Upper Left Corner Title
            this.Name = "Display Settings";  // This is for external automation

            //soft panel active context is used to initiate and disable or display keys as needed

            this.ActiveContext = new System.EventHandler(this.OnActiveContext);

        }

        /// <summary>
        /// This method will enable or disable the softkey, depending on the transmission and MISO modes.
        /// </summary>
        /// <param name="sender">is empty</param>
        /// <param name="e">is empty</param>
        private void OnActiveContext(object sender, System.EventArgs e)
        {
            // Both conditions must hold to disable the pilot key: for example, DVB-T2 mode with
            // MISO off still takes the else branch.
            if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals
                     (StateFactoryDigitalVideoModeSetup.enumT2TransMode.DVBT2Mode) && m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.ModeMISO))
            {
                m_pilotConstlnFlag.Enabled = false;
            }
            else
            {
                // Setting Enabled in both branches means a pilot key disabled under MISO is
                // enabled again the next time the context fires after either mode changes.
                m_pilotConstlnFlag.Enabled = true;
            }
        }

        #endregion //InitializeComponent
    }
}
