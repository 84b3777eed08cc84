/*
 * Builds a panel of four L1-post modulation choices (BPSK, QPSK, 16QAM and 64QAM), grouped into
 * one one-of-N list bound to the "L1Post Mod" enum parameter. Each key stores its enumL1PostMod
 * value as ButtonData, and its Click handler calls Previous, so choosing one also leaves the
 * panel.
 */
using System;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// User panel to select L1 post modulation type.
    /// </summary>
    internal class T2L1PostModPanelInfo : SoftPanelInfo
    {
        #region Constructors
        #region Fields
        protected IOneOfNSelectionSoftKeyInfo   m_BPSK;
        protected IOneOfNSelectionSoftKeyInfo   m_QPSK;
        protected IOneOfNSelectionSoftKeyInfo   m_QAM16;
		protected IOneOfNSelectionSoftKeyInfo   m_QAM64;            
        #endregion
        public T2L1PostModPanelInfo(IDataDictionary data) : base(data)
        {
            InitializeComponent();
            // Depends on the four key instances that InitializeComponent has just created, so it
            // must run after that call.
            BindData(); 
        }
        #endregion

        #region Methods
        private void InitializeComponent()
        {
            ResourceManager rm = new ResourceManager(typeof(EVMMeasSetupDemodPanelInfo));

            HelpContext = 41446;	

            m_BPSK = SoftKeyInfoFactory.CreateInstance(m_BPSK);
            m_QPSK = SoftKeyInfoFactory.CreateInstance(m_QPSK);
            m_QAM16 = SoftKeyInfoFactory.CreateInstance(m_QAM16);
            m_QAM64 = SoftKeyInfoFactory.CreateInstance(m_QAM64);

            m_BPSK.ButtonStyle = ImmediateActionStyle.Text;
            m_BPSK.LabelText1 = rm.GetString("BPSKLabelText1");
            m_BPSK.Name = "BPSK";
            m_BPSK.UserEnabled = true; 
            m_BPSK.ButtonData = enumL1PostMod.BPSK;
            m_BPSK.Click += Button_Clicked;
            m_BPSK.Position = 0;

            m_QPSK.ButtonStyle = ImmediateActionStyle.Text;
            m_QPSK.LabelText1 = rm.GetString("QPSKLabelText1");
            m_QPSK.Name = "QPSK";
            m_QPSK.UserEnabled = true; 
            m_QPSK.ButtonData = enumL1PostMod.QPSK;
            m_QPSK.Click += Button_Clicked;
            m_QPSK.Position = 1;

            m_QAM16.ButtonStyle = ImmediateActionStyle.Text;
            m_QAM16.LabelText1 = rm.GetString("QAM16LabelText1");
            m_QAM16.Name = "QAM16";
            m_QAM16.UserEnabled = true; 
            m_QAM16.ButtonData = enumL1PostMod.QAM16;
            m_QAM16.Click += Button_Clicked;
            m_QAM16.Position = 2;

            m_QAM64.ButtonStyle = ImmediateActionStyle.Text;
            m_QAM64.LabelText1 = rm.GetString("QAM64LabelText1");
            m_QAM64.Name = "QAM64";
            m_QAM64.UserEnabled = true; 
            m_QAM64.ButtonData = enumL1PostMod.QAM64;
            m_QAM64.Click += Button_Clicked;
            m_QAM64.Position = 3;



            Add(m_BPSK);
            Add(m_QPSK);
            Add(m_QAM16);
            Add(m_QAM64);

            Title = rm.GetString("ModTitle");
            Name = "L1PostMod";
        }

        private void BindData()
        {
            OneOfNInfoList oneofnlist
                = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_BPSK, m_QPSK, m_QAM16, m_QAM64 });

            oneofnlist.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("L1Post Mod");

            OneOfNInfoListCollection.Add(oneofnlist);
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            Previous();
        }
        #endregion

    
    }
}
