using System.Resources;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.T2EVMMeasurement
{

    /// <summary>
    /// This class is used to establish the IRPanel  properties of the Soft Keys
    /// </summary>
    public class CIRPanelInfo : SoftPanelInfo
    {
        #region protected data

        /// <summary>
        /// Branches to the MISO display type panel with the impulse-response view type, so that
        /// panel knows which view it serves.
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo m_MISODispType;
        /// <summary>
        /// Placed at position 2, leaving position 1 empty on this panel.
        /// </summary>
        protected IRotarySoftKeyInfo m_BarGraph;
        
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
        public CIRPanelInfo(IDataDictionary data)
            : base(data)
        {    
            // The base constructor runs first, so the _dataDictionary that InitializeComponent
            // reads is already set.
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
            this.HelpContext = 41519;

            m_MISODispType = SoftKeyInfoFactory.CreateInstance(m_MISODispType);
            m_BarGraph = SoftKeyInfoFactory.CreateInstance(m_BarGraph);

            // MISO Display Type button
            m_MISODispType.ButtonStyle = OneOfNBranchStyle.Normal;
            m_MISODispType.LabelText1 = res.GetString("MISODispTypeLabelText1");
            m_MISODispType.UserEnabled = true;
            m_MISODispType.BranchContext =
                new SoftPanelActivationInfo(typeof(MISODispTypePanelInfo), new object[] { ViewType.CommonImpulseResponse });
            m_MISODispType.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("MISODispType");
            m_MISODispType.Position = 0;
            m_MISODispType.HelpContext = 41575;

            // BarGraph button
            m_BarGraph.ButtonStyle = RotaryStyle.Normal;
            m_BarGraph.LabelText1 = res.GetString("BarGraphLabelText1");
            m_BarGraph.AddElement("On", true);
            m_BarGraph.AddElement("Off", false);
            m_BarGraph.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Bar Graph On");
            m_BarGraph.Position = 2;
            m_BarGraph.HelpContext = 41520;

            // Add all buttons to panel
            this.Add(m_MISODispType);
            this.Add(m_BarGraph);
 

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
            // Enabled only for T2 transmission mode together with MISO mode; recomputed whenever
            // the panel becomes active, so mode changes made elsewhere take effect on the next
            // visit.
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
