/*
 * Shows a panel with one Data Mod Type key that branches to DataModTypePanelInfo with the argument
 * false. While the panel is active, it follows Radio Device and rebinds the key to the BS or MS
 * uniform-zone modulation parameter. The subscription is added on activation and removed on
 * deactivation.
 */
using System;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class UniformZonePanelInfo : SoftPanelInfo
    {
        private IOneOfNBranchSoftKeyInfo m_DataModTypeButton;

        #region Constructors

        #region Public Constructor

        // constructor
        public UniformZonePanelInfo(InstInterfaces.IDataDictionary data)
            :
            base(data)
        {
            InitializeComponent();

            ActiveContext = new EventHandler(Onactivated);
            InactiveContext = new EventHandler(OnInactivated);

        }

        #endregion Public Constructor

        #region Private Event Handlers

        // Event handler for when the panel is activated
        private void Onactivated(object sender, EventArgs e)
        {
            // register for the Radio Device changed event
            Keysight.SA.Data.IEnumParameter<Agilent.SA.Types.RadioDevice> radioParam =
                (Keysight.SA.Data.IEnumParameter<Agilent.SA.Types.RadioDevice>)_dataDictionary["Radio Device"];

            radioParam.AfterValueChanged += new EventHandler(radioDevice_ValueChanged);

            // update the data mod type button
            radioDevice_ValueChanged(this, EventArgs.Empty);
        }

        // Event handler for when the panel is deactivated
        private void OnInactivated(object sender, EventArgs e)
        {
            // de-register for the Radio Device changed event
            Keysight.SA.Data.IEnumParameter<Agilent.SA.Types.RadioDevice> radioParam =
                (Keysight.SA.Data.IEnumParameter<Agilent.SA.Types.RadioDevice>)_dataDictionary["Radio Device"];

            // Removing a fresh delegate works because delegate equality compares target and
            // method, so it matches the one added in Onactivated.
            radioParam.AfterValueChanged -= new EventHandler(radioDevice_ValueChanged);
        }

        /// <summary>
        /// Any device other than BS uses the MS parameter; the constructor does not call this, so
        /// the key first gets a parameter when the panel activates.
        /// </summary>
        private void BindData()
        {
            var radio = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter<Agilent.SA.Types.RadioDevice>>("Radio Device");
            if (radio.Value == Agilent.SA.Types.RadioDevice.BS)
            {
                m_DataModTypeButton.SelectedEnumParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("SetupUniformZoneModTypeBs");
            }
            else
            {
                m_DataModTypeButton.SelectedEnumParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("SetupUniformZoneModTypeMs");
            }
        }
        #endregion Private Event Handlers

        #endregion Constructors

        /// <summary>
        /// Readback text and title come from this type's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UniformZonePanelInfo));
            this.m_DataModTypeButton = SoftKeyInfoFactory.CreateInstance(this.m_DataModTypeButton);

            //
            // m_DataModTypeButton
            //
            this.m_DataModTypeButton.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.Standard;
            this.m_DataModTypeButton.HelpContext = 20301;
            this.m_DataModTypeButton.LabelText1 = "Data Mod Type";
            this.m_DataModTypeButton.Name = "_dataDictionaryModTypeButton";
            this.m_DataModTypeButton.Readback1 = resources.GetString("_dataDictionaryModTypeButton.Readback1");
            this.m_DataModTypeButton.BranchContext = new SoftPanelActivationInfo(typeof(DataModTypePanelInfo), new object[] { false });
            // 
            // UniformZonePanelInfo
            // 
            this.Add(m_DataModTypeButton);
            this.HelpContext = 20383;
            this.Name = "UniformZonePanelInfo";
            this.Title = resources.GetString("$this.Title");

        }

        /// <summary>
        /// Ignores sender and arguments and rebinds from the current Radio Device value.
        /// </summary>
        private void radioDevice_ValueChanged(object sender, EventArgs e)
        {
            BindData();
        }
    }
}
