/*
 * Builds the code-rate selection panel and binds its keys to the "PLP Cod" enum parameter. The six
 * general rates are always added to the panel. The rates 1/3 and 2/5 are added on a second page
 * only when the platform database holds a true "DVBT2LiteLicense" entry. Each time the panel
 * becomes active, OnActiveContext recomputes which keys are visible and enabled from that license
 * flag, the "T2Profile" parameter and the "PLP Mod" parameter.
 */
using System;
using System.Collections;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// Code rate panel of the PLP setup panel info
    /// </summary>
    internal class T2PLPCodeRatePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Read once in InitializeComponent; a missing license entry leaves it false.
        /// </summary>
        private bool m_isT2LiteEnabled;

        #region ISoftKeyPanelInfo Members
        /// <summary>
        /// The first six keys take positions 0 to 5; 1/3 and 2/5 reuse positions 0 and 1 because
        /// they sit after the page break.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_CR1of2;
        protected IOneOfNSelectionSoftKeyInfo m_CR3of5;
        protected IOneOfNSelectionSoftKeyInfo m_CR2of3;
        protected IOneOfNSelectionSoftKeyInfo m_CR3of4;
        protected IOneOfNSelectionSoftKeyInfo m_CR4of5;
        protected IOneOfNSelectionSoftKeyInfo m_CR5of6;
        protected IOneOfNSelectionSoftKeyInfo m_CR1of3;
        protected IOneOfNSelectionSoftKeyInfo m_CR2of5;
        #endregion

        public T2PLPCodeRatePanelInfo(IDataDictionary data) : base(data)
        {
            // InitializeComponent must run first, since BindData puts the key fields into its list
            // and they are null until CreateInstance fills them.
            InitializeComponent();
            BindData();
        }

        #region InitializeComponent

        void InitializeComponent()
        {
            ResourceManager resMgr = new ResourceManager(typeof(EVMMeasSetupPanelInfo));

            Hashtable platformDB = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            m_isT2LiteEnabled = platformDB.Contains("DVBT2LiteLicense") ? (bool)platformDB["DVBT2LiteLicense"] : false;

            HelpContext = (int)Agilent.SA.Application.HelpContext.Measurements_EVMMeasurement_Setup_PLP_Code_Rate;

            #region ISoftKeyInfo creation
            m_CR1of2 = SoftKeyInfoFactory.CreateInstance(m_CR1of2);
            m_CR3of5 = SoftKeyInfoFactory.CreateInstance(m_CR3of5);
            m_CR2of3 = SoftKeyInfoFactory.CreateInstance(m_CR2of3);
            m_CR3of4 = SoftKeyInfoFactory.CreateInstance(m_CR3of4);
            m_CR4of5 = SoftKeyInfoFactory.CreateInstance(m_CR4of5);
            m_CR5of6 = SoftKeyInfoFactory.CreateInstance(m_CR5of6);
            m_CR1of3 = SoftKeyInfoFactory.CreateInstance(m_CR1of3);
            m_CR2of5 = SoftKeyInfoFactory.CreateInstance(m_CR2of5);
            #endregion

            #region ISoftKeyInfo initialization

            // Code Rate 1/2
            m_CR1of2.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLine;
            m_CR1of2.LabelText1 = resMgr.GetString("CR1of2LabelText1");
            m_CR1of2.Name = "CR = 1/2";
            m_CR1of2.UserEnabled = false;
            m_CR1of2.ButtonData = enumPLPCR.Rate1_2;
            m_CR1of2.Click += new System.EventHandler(OnClicked);
            m_CR1of2.Position = 0;

            // Code Rate 3/5
            m_CR3of5.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLine;
            m_CR3of5.LabelText1 = resMgr.GetString("CR3of5LabelText1");
            m_CR3of5.Name = "CR = 3/5";
            m_CR3of5.UserEnabled = false;
            m_CR3of5.ButtonData = enumPLPCR.Rate3_5;
            m_CR3of5.Click += new System.EventHandler(OnClicked);
            m_CR3of5.Position = 1;

            // Code Rate 2/3
            m_CR2of3.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLine;
            m_CR2of3.LabelText1 = resMgr.GetString("CR2of3LabelText1");
            m_CR2of3.Name = "CR = 2/3";
            m_CR2of3.UserEnabled = false;
            m_CR2of3.ButtonData = enumPLPCR.Rate2_3;
            m_CR2of3.Click += new System.EventHandler(OnClicked);
            m_CR2of3.Position = 2;

            // Code Rate 3/4
            m_CR3of4.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLine;
            m_CR3of4.LabelText1 = resMgr.GetString("CR3of4LabelText1");
            m_CR3of4.Name = "CR = 3/4";
            m_CR3of4.UserEnabled = false;
            m_CR3of4.ButtonData = enumPLPCR.Rate3_4;
            m_CR3of4.Click += new System.EventHandler(OnClicked);
            m_CR3of4.Position = 3;

            // Code Rate 4/5
            m_CR4of5.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLine;
            m_CR4of5.LabelText1 = resMgr.GetString("CR4of5LabelText1");
            m_CR4of5.Name = "CR = 4/5";
            m_CR4of5.UserEnabled = false;
            m_CR4of5.ButtonData = enumPLPCR.Rate4_5;
            m_CR4of5.Click += new System.EventHandler(OnClicked);
            m_CR4of5.Position = 4;

            // Code Rate 5/6
            m_CR5of6.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLine;
            m_CR5of6.LabelText1 = resMgr.GetString("CR5of6LabelText1");
            m_CR5of6.Name = "CR = 5/6";
            m_CR5of6.UserEnabled = false;
            m_CR5of6.ButtonData = enumPLPCR.Rate5_6;
            m_CR5of6.Click += new System.EventHandler(OnClicked);
            m_CR5of6.Position = 5;

            // Code Rate 1/3
            m_CR1of3.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLine;
            m_CR1of3.LabelText1 = resMgr.GetString("CR1of3LabelText1");
            m_CR1of3.Name = "CR = 1/3";
            m_CR1of3.UserEnabled = false;
            m_CR1of3.ButtonData = enumPLPCR.Rate1_3;
            m_CR1of3.Click += new System.EventHandler(OnClicked);
            m_CR1of3.Position = 0;

            // Code Rate 2/5
            m_CR2of5.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLine;
            m_CR2of5.LabelText1 = resMgr.GetString("CR2of5LabelText1");
            m_CR2of5.Name = "CR = 2/5";
            m_CR2of5.UserEnabled = false;
            m_CR2of5.ButtonData = enumPLPCR.Rate2_5;
            m_CR2of5.Click += new System.EventHandler(OnClicked);
            m_CR2of5.Position = 1;
            #endregion

            #region Add SoftKeys

            //General
            Add(m_CR1of2);
            Add(m_CR3of5);
            Add(m_CR2of3);
            Add(m_CR3of4);
            Add(m_CR4of5);
            Add(m_CR5of6);

            //T2 Lite
            if (m_isT2LiteEnabled)
            {
                AddPageBreak();
                Add(m_CR1of3);
                Add(m_CR2of5);
            }

            // Set the titles
            Title = resMgr.GetString("CodeRateLabelText1");

            // Set the name for Menu Tree display purpose
            Name = "Code Rate";

            // Adding the ActiveContext event handler
            ActiveContext += new EventHandler(OnActiveContext);
            #endregion
        }
        #endregion

        #region BindData
        private void BindData()
        {
            // All eight keys go into the list even when the lite keys were never added to the
            // panel, so every rate the list knows has a key.
            OneOfNInfoList codeRateList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_CR1of2, m_CR3of5, m_CR2of3, m_CR3of4, m_CR4of5, m_CR5of6, m_CR1of3, m_CR2of5 });
            codeRateList.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("PLP Cod");
            OneOfNInfoListCollection.Add(codeRateList);
        }
        #endregion

        #region Event handler methods for SoftPanelInfo

        private void OnActiveContext(object sender, EventArgs e)
        {
            // Example: with the license, the Lite profile and QAM256, the enabled rates are 1/3
            // and 2/5, while 1/2 and 3/5 are left as they were.
            m_CR1of3.Visible = m_isT2LiteEnabled;
            m_CR2of5.Visible = m_isT2LiteEnabled;
            if (m_isT2LiteEnabled)
            {
                // Under the lite profile, 1/3 and 2/5 are enabled and 4/5 and 5/6 are disabled;
                // the other profile does the reverse.
                if (!((enumProfile)_dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("T2Profile").Value).Equals(enumProfile.Lite))
                {
                    // The non-lite profile restores the four rates the lite branch may have
                    // disabled, and turns the lite-only rates off.
                    m_CR2of3.Enabled = true;
                    m_CR3of4.Enabled = true;
                    m_CR4of5.Enabled = true;
                    m_CR5of6.Enabled = true;
                    m_CR1of3.Enabled = false;
                    m_CR2of5.Enabled = false;
                }
                else
                {
                    m_CR4of5.Enabled = false;
                    m_CR5of6.Enabled = false;
                    m_CR1of3.Enabled = true;
                    m_CR2of5.Enabled = true;

                    // Under the lite profile, QAM256 also disables 2/3 and 3/4, leaving 1/2,
                    // 3/5, 1/3 and 2/5.
                    if (((enumPLPMod)_dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("PLP Mod").Value).Equals(enumPLPMod.QAM256))
                    {
                        m_CR2of3.Enabled = false;
                        m_CR3of4.Enabled = false;
                    }
                    else
                    {
                        m_CR2of3.Enabled = true;
                        m_CR3of4.Enabled = true;
                    }
                }
            }
            else
            {
                // Without the license, 1/3 and 2/5 are hidden, so their enabled state is left
                // unchanged.
                m_CR2of3.Enabled = true;
                m_CR3of4.Enabled = true;
                m_CR4of5.Enabled = true;
                m_CR5of6.Enabled = true;
            }
        }
        #endregion

        #region OnClicked
        /// <summary>
        /// Panel Goto soft key handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClicked(object sender, EventArgs e)
        {
            // The handler does not check which key sent the click; every code-rate key only calls
            // Previous.
            Previous();
        }
        #endregion
    }
}
