/*
 * Builds a two-page soft-key menu of eight PAPR choices and binds them as one exclusive group to
 * the data dictionary's "PAPR" enum parameter. The constructor creates and lays out the keys
 * first, then binds them, because the group list holds the key objects. Each time the panel
 * becomes active, OnActiveContext enables or disables keys from the "Version", "Transmission Mode"
 * and "PLP Rotation" parameters. Every key shares one click handler that calls Previous().
 */
using System.Resources;

using Agilent.SA.Application;
using Agilent.SA.Measurements.StateFactoryDigitalVideoModeSetup;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    internal class T2PAPRTypePanelInfo : SoftPanelInfo
    {
        protected IOneOfNSelectionSoftKeyInfo m_NoPAPR;
        protected IOneOfNSelectionSoftKeyInfo m_ACEPAPR;
        protected IOneOfNSelectionSoftKeyInfo m_TRPAPR;
        protected IOneOfNSelectionSoftKeyInfo m_ACETRPAPR;
        protected IOneOfNSelectionSoftKeyInfo m_L1ACE_P2TR;
        protected IOneOfNSelectionSoftKeyInfo m_L1ACE_ACE;
        protected IOneOfNSelectionSoftKeyInfo m_L1ACE_TR;
        protected IOneOfNSelectionSoftKeyInfo m_L1ACE_ACETR;


        #region Constructor
        public T2PAPRTypePanelInfo(
            Agilent.SA.InstInterfaces.IDataDictionary data) : base(data)
        {
            // Must run before BindData, which puts these key instances into the bound list.
            InitializeComponent();
            BindData();
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Positions run 0 to 5 for the six keys added before AddPageBreak, then 0 to 1 for the two
        /// added after it.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resourceManager = new ResourceManager(typeof(EVMMeasSetupDemodPanelInfo));

            HelpContext = 41448;

            m_NoPAPR = SoftKeyInfoFactory.CreateInstance(m_NoPAPR);
            m_ACEPAPR = SoftKeyInfoFactory.CreateInstance(m_ACEPAPR);
            m_TRPAPR = SoftKeyInfoFactory.CreateInstance(m_TRPAPR);
            m_ACETRPAPR = SoftKeyInfoFactory.CreateInstance(m_ACETRPAPR);
            m_L1ACE_P2TR = SoftKeyInfoFactory.CreateInstance(m_L1ACE_P2TR);
            m_L1ACE_ACE = SoftKeyInfoFactory.CreateInstance(m_L1ACE_ACE);
            m_L1ACE_TR = SoftKeyInfoFactory.CreateInstance(m_L1ACE_TR);
            m_L1ACE_ACETR = SoftKeyInfoFactory.CreateInstance(m_L1ACE_ACETR);

            // m_NoPAPR
            m_NoPAPR.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
            m_NoPAPR.LabelText1 = resourceManager.GetString("NoPAPRLabelText1");
            m_NoPAPR.Name = "No PAPR";
            m_NoPAPR.UserEnabled = true;
            m_NoPAPR.ButtonData = enumPAPR.None;
            m_NoPAPR.Click += new System.EventHandler(Button_Clicked);
            m_NoPAPR.Position = 0;

            // m_ACEPAPR
            m_ACEPAPR.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
            m_ACEPAPR.LabelText1 = resourceManager.GetString("ACEPAPRLabelText1");
            m_ACEPAPR.Name = "ACE";
            m_ACEPAPR.UserEnabled = true;
            m_ACEPAPR.ButtonData = enumPAPR.ACE;
            m_ACEPAPR.Click += new System.EventHandler(Button_Clicked);
            m_ACEPAPR.Position = 1;

            // m_TRPAPR
            m_TRPAPR.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
            m_TRPAPR.LabelText1 = resourceManager.GetString("TRPAPRLabelText1");
            m_TRPAPR.Name = "TR";
            m_TRPAPR.UserEnabled = true;
            m_TRPAPR.ButtonData = enumPAPR.TR;
            m_TRPAPR.Click += new System.EventHandler(Button_Clicked);
            m_TRPAPR.Position = 2;

            // m_ACETRPAPR
            m_ACETRPAPR.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
            m_ACETRPAPR.LabelText1 = resourceManager.GetString("ACETRPAPRLabelText1");
            m_ACETRPAPR.Name = "ACE_TR";
            m_ACETRPAPR.UserEnabled = true;
            m_ACETRPAPR.ButtonData = enumPAPR.ACE_TR;
            m_ACETRPAPR.Click += new System.EventHandler(Button_Clicked);
            m_ACETRPAPR.Position = 3;

            // m_L1ACE_P2TR
            m_L1ACE_P2TR.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Multiline3;
            m_L1ACE_P2TR.LabelText1 = "L1-ACE";
            m_L1ACE_P2TR.LabelText2 = "&&";
            m_L1ACE_P2TR.LabelText3 = "P2-TR";
            m_L1ACE_P2TR.Name = "L1-ACE & P2-TR";
            m_L1ACE_P2TR.UserEnabled = true;
            m_L1ACE_P2TR.ButtonData = enumPAPR.L1ACE_P2TR;
            m_L1ACE_P2TR.Click += new System.EventHandler(Button_Clicked);
            m_L1ACE_P2TR.Position = 4;

            // m_L1ACE_ACE
            m_L1ACE_ACE.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Multiline3;
            m_L1ACE_ACE.LabelText1 = "L1-ACE";
            m_L1ACE_ACE.LabelText2 = "&&";
            m_L1ACE_ACE.LabelText3 = "ACE";
            m_L1ACE_ACE.Name = "L1-ACE & ACE";
            m_L1ACE_ACE.UserEnabled = true;
            m_L1ACE_ACE.ButtonData = enumPAPR.L1ACE_ACE;
            m_L1ACE_ACE.Click += new System.EventHandler(Button_Clicked);
            m_L1ACE_ACE.Position = 5;

            // m_L1ACE_TR
            m_L1ACE_TR.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Multiline3;
            m_L1ACE_TR.LabelText1 = "L1-ACE";
            m_L1ACE_TR.LabelText2 = "&&";
            m_L1ACE_TR.LabelText3 = "TR";
            m_L1ACE_TR.Name = "L1-ACE & TR";
            m_L1ACE_TR.UserEnabled = true;
            m_L1ACE_TR.ButtonData = enumPAPR.L1ACE_TR;
            m_L1ACE_TR.Click += new System.EventHandler(Button_Clicked);
            m_L1ACE_TR.Position = 0;

            // m_L1ACE_ACETR
            m_L1ACE_ACETR.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Multiline3;
            m_L1ACE_ACETR.LabelText1 = "L1-ACE";
            m_L1ACE_ACETR.LabelText2 = "&&";
            m_L1ACE_ACETR.LabelText3 = "ACE_TR";
            m_L1ACE_ACETR.Name = "L1-ACE & ACE_TR";
            m_L1ACE_ACETR.UserEnabled = true;
            m_L1ACE_ACETR.ButtonData = enumPAPR.L1ACE_ACE_TR;
            m_L1ACE_ACETR.Click += new System.EventHandler(Button_Clicked);
            m_L1ACE_ACETR.Position = 1;

            // add all soft keys
            Add(m_NoPAPR);
            Add(m_ACEPAPR);
            Add(m_TRPAPR);
            Add(m_ACETRPAPR);
            Add(m_L1ACE_P2TR);
            Add(m_L1ACE_ACE);
            AddPageBreak();
            Add(m_L1ACE_TR);
            Add(m_L1ACE_ACETR);

            Title = resourceManager.GetString("PAPRTitle");
            Name = "PAPR";
            ActiveContext += new System.EventHandler(OnActiveContext);
        }
        #endregion

        #region Binding
        private void BindData()
        {
            IOneOfNInfoList list = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] {
                    m_NoPAPR,
                    m_ACEPAPR,
                    m_TRPAPR,
                    m_ACETRPAPR,
                    m_L1ACE_P2TR,
                    m_L1ACE_ACE,
                    m_L1ACE_TR,
                    m_L1ACE_ACETR});

            // Each key's ButtonData is the enumPAPR value it stands for in this bound parameter.
            list.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("PAPR");

            OneOfNInfoListCollection.Add(list);
        }
        #endregion
        private void OnActiveContext(object sender, System.EventArgs e)
        {
            // Release111 turns off all four L1-ACE keys; any other version turns off the four
            // plain keys instead.
            if (_dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Version").Value.Equals(enumT2Version.Release111))
            {
                m_NoPAPR.Enabled = true;
                m_TRPAPR.Enabled = true;

                // Example: Release111 with TwoX mode leaves only No PAPR and TR enabled.
                if (_dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.TwoX) ||
                    _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("PLP Rotation").Value == true)
                {
                    m_ACEPAPR.Enabled = false;
                    m_ACETRPAPR.Enabled = false;
                }
                else
                {
                    m_ACEPAPR.Enabled = true;
                    m_ACETRPAPR.Enabled = true;
                }

                m_L1ACE_P2TR.Enabled = false;
                m_L1ACE_ACE.Enabled = false;
                m_L1ACE_TR.Enabled = false;
                m_L1ACE_ACETR.Enabled = false;
            }
            else
            {
                m_NoPAPR.Enabled = false;
                m_TRPAPR.Enabled = false;
                m_ACEPAPR.Enabled = false;
                m_ACETRPAPR.Enabled = false;

                m_L1ACE_P2TR.Enabled = true;
                m_L1ACE_TR.Enabled = true;

                // Example: another version with PLP Rotation on leaves only L1-ACE & P2-TR and
                // L1-ACE & TR enabled.
                if (_dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.TwoX) ||
                    _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("PLP Rotation").Value == true)
                {
                    m_L1ACE_ACE.Enabled = false;
                    m_L1ACE_ACETR.Enabled = false;
                }
                else
                {
                    m_L1ACE_ACE.Enabled = true;
                    m_L1ACE_ACETR.Enabled = true;
                }

            }
        }
        private void Button_Clicked(object sender, System.EventArgs e)
        {
            // Called after a click on any of the eight keys, whichever option was picked.
            Previous();
        }
    }
}
