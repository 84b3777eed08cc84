using System.Resources;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.T2EVMMeasurement
{

    /// <summary>
    /// This class is used to establish the m_CFRPanel  properties of the Soft Keys
    /// </summary>
    public class CFRPanelInfo : SoftPanelInfo
    {
        #region protected data

        /// <summary>
        /// Shown only when the transmission mode is the T2 mode and MISO is on; OnActiveContext
        /// re-evaluates this each time the panel becomes active.
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo m_MISODispType;
        /// <summary>
        /// Aperture stays enabled in every mode, unlike the MISO display type key.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_apertureSoftKeyInfo;
        #endregion //protected data

        #region Constructor
        /// <summary>
        /// basic constructor
        /// </summary>
        /// <param name="data" type="IDataDictionary">
        ///     <para>
        /// input dacadictionary
        ///     </para>
        /// </param>
        public CFRPanelInfo(IDataDictionary data)
            : base(data)
        {
            // Labels come from the CIRPanelInfo resources, so the key names used here must exist
            // there.
            InitializeComponent();
        }
        #endregion //Constructors

        #region InitializeComponent
        /// <summary>
        /// This method defines the soft keys for each soft panel.
        /// </summary>
        public void InitializeComponent()
        {
            ResourceManager res = new ResourceManager(typeof(CIRPanelInfo));
            this.HelpContext = 41518;

            m_MISODispType = SoftKeyInfoFactory.CreateInstance(m_MISODispType);
            m_apertureSoftKeyInfo = SoftKeyInfoFactory.CreateInstance(m_apertureSoftKeyInfo);

            // MISO Display Type button
            m_MISODispType.ButtonStyle = OneOfNBranchStyle.Normal;
            m_MISODispType.LabelText1 = res.GetString("MISODispTypeLabelText1");
            m_MISODispType.UserEnabled = true;
            m_MISODispType.BranchContext =
                new SoftPanelActivationInfo(typeof(MISODispTypePanelInfo), new object[] { ViewType.CommonFrequencyResponse});
            m_MISODispType.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("MISODispType");
            m_MISODispType.Position = 0;
            m_MISODispType.HelpContext = 41574;


            // Aperture Softkey
            m_apertureSoftKeyInfo.ButtonStyle = ActiveFunctionStyle.MaxVariable;
            m_apertureSoftKeyInfo.LabelText1 = res.GetString("m_apertureSoftKeyInfoLabelText1");
            m_apertureSoftKeyInfo.LabelText2 = res.GetString("m_apertureSoftKeyInfoLabelText2");
            m_apertureSoftKeyInfo.Enabled = true;
            m_apertureSoftKeyInfo.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("Aperture");
            m_apertureSoftKeyInfo.Position = 1;
            m_apertureSoftKeyInfo.HelpContext = 41577;

            // Add all buttons to panel
            this.Add(m_MISODispType);
            this.Add(m_apertureSoftKeyInfo);

            // Set up title and name
            this.Title = res.GetString("Title"); // This is Upper Left Corner Title
            this.Name = "View Settings";  // This is for external automation

            // soft panel active context is used to initiate and disable or display keys as needed
           this.ActiveContext = new System.EventHandler(this.OnActiveContext);
        }

        /// <summary>
        /// This method will enable or disable the softkey, depending on the transmission and MISO modes.
        /// </summary>
        /// <param name="sender">is empty</param>
        /// <param name="e">is empty</param>
        private void OnActiveContext(object sender, System.EventArgs e)
        {
            // Both conditions must hold: T2 transmission mode and MISO mode. Any other pair,
            // including MISO under another transmission mode, disables the key.
            if (_dataDictionary.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals
                (StateFactoryDigitalVideoModeSetup.enumT2TransMode.DVBT2Mode) &&
                _dataDictionary.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.ModeMISO))
            {
                m_MISODispType.Enabled = true;
            }
            else
            {
                m_MISODispType.Enabled = false;
            }
        }
        #endregion //InitializeComponent
    }
}
