/*
 * Builds the modulation panel with QPSK, QAM16, QAM64 and QAM256 keys. All four keys are bound
 * through one list to the "PLP Mod" enum parameter. On each activation, QAM256 is disabled only
 * when the "T2Profile" parameter is Base and "PLP Rotation" is true. Any key click calls Previous.
 */
using System;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// Modulation panel of the PLP setup panel info
    /// </summary>
    internal class T2PLPModPanelInfo : SoftPanelInfo
    {    
        #region IOneOfNSelectionSoftKeyInfo Members
        protected IOneOfNSelectionSoftKeyInfo m_QPSK;
        protected IOneOfNSelectionSoftKeyInfo m_QAM16;
        protected IOneOfNSelectionSoftKeyInfo m_QAM64;
        protected IOneOfNSelectionSoftKeyInfo m_QAM256;

        #endregion
        /// <summary>
        /// InitializeComponent runs before BindData because BindData reads the key fields that
        /// InitializeComponent creates.
        /// </summary>
        public T2PLPModPanelInfo(IDataDictionary data) : base(data)
        {
            InitializeComponent();
            BindData();
        }

        #region InitializeComponent

        private void InitializeComponent()
        {
            ResourceManager resMgr = new ResourceManager(typeof(EVMMeasSetupDemodPanelInfo));

            this.HelpContext = (int)Agilent.SA.Application.HelpContext.Measurements_EVMMeasurement_Setup_PLP_Modulation;

            #region ISoftKeyInfo creation
            m_QPSK = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_QPSK);
            m_QAM16 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_QAM16);
            m_QAM64 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_QAM64);
            m_QAM256 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_QAM256);

            #endregion

            #region ISoftKeyInfo initialization

            // QPSK
            m_QPSK.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLine;
            m_QPSK.LabelText1 = resMgr.GetString("QPSKLabelText1");
            m_QPSK.Name = "QPSK";
            m_QPSK.UserEnabled = true;
            m_QPSK.ButtonData = enumPLPMod.QPSK;
            m_QPSK.Click += new System.EventHandler(Button_Clicked);
            m_QPSK.Position = 0;

            // QAM16
            m_QAM16.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLine;
            m_QAM16.LabelText1 = resMgr.GetString("QAM16LabelText1");
            m_QAM16.Name = "QAM16";
            m_QAM16.UserEnabled = true;
            m_QAM16.ButtonData = enumPLPMod.QAM16;
            m_QAM16.Click += new System.EventHandler(Button_Clicked);
            m_QAM16.Position = 1;

            // QAM64
            m_QAM64.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLine;
            m_QAM64.LabelText1 = resMgr.GetString("QAM64LabelText1");
            m_QAM64.Name = "QAM64";
            m_QAM64.UserEnabled = true;
            m_QAM64.ButtonData = enumPLPMod.QAM64;
            m_QAM64.Click += new System.EventHandler(Button_Clicked);
            m_QAM64.Position = 2;

            // QAM256
            m_QAM256.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.SingleLine;
            m_QAM256.LabelText1 = resMgr.GetString("QAM256LabelText1");
            m_QAM256.Name = "QAM256";
            m_QAM256.UserEnabled = true;
            m_QAM256.ButtonData = enumPLPMod.QAM256;
            m_QAM256.Click += new System.EventHandler(Button_Clicked);
            m_QAM256.Position = 3;
            #endregion

            #region Add SoftKeys

            Add(m_QPSK);
            Add(m_QAM16);
            Add(m_QAM64);
            Add(m_QAM256);

            // Set the titles
            Title = resMgr.GetString("ModTitle");

            // Set Name
            Name = "PLPMod";

            // Adding the ActiveContext event handler
            this.ActiveContext += new EventHandler(OnActiveContext);
            #endregion
        }
        #endregion

        #region BindData
        private void BindData()
        {
            // Each key's ButtonData holds the enumPLPMod value that the list matches against the
            // bound parameter.
            OneOfNInfoList modeList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_QPSK, m_QAM16, m_QAM64, m_QAM256 });
            modeList.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("PLP Mod");
            this.OneOfNInfoListCollection.Add(modeList);
        }
        #endregion

        #region OnActiveContext
        private void OnActiveContext(object sender, EventArgs e)
        {
            // Example: with the Base profile and rotation on, QAM256 is disabled; with rotation
            // off, or with any other profile, it is enabled again.
            if (((enumProfile)_dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("T2Profile").Value).Equals(enumProfile.Base) &&
                _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("PLP Rotation").Value)
            {
                m_QAM256.Enabled = false;
            }
            else 
            {
                m_QAM256.Enabled = true;
            }
        }
        #endregion

        #region Event handler methods

        /// <summary>
        /// Modulation selection handler
        /// </summary>
        /// <param name="sender">Radio button info object</param>
        /// <param name="e">Empty Event Args</param>
        private void Button_Clicked(object sender, EventArgs e)
        {
            // The same handler serves all four keys and only calls Previous.
            Previous();
        }

        #endregion
    }
}
