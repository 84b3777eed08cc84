/*
 * Builds a two-key panel that chooses whether BER is counted before LDPC or before BCH, grouped as
 * one one-of-N list bound to the "BERCountType" enum parameter. Each key's Click handler calls
 * Previous, so picking a count type also leaves the panel.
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
    /// User panel for BER count type.
    /// </summary>
    internal class T2BERTypePanelInfo : SoftPanelInfo
    {
        #region Constructors
        #region Fields
        protected IOneOfNSelectionSoftKeyInfo   m_BeforeLDPC;
		protected IOneOfNSelectionSoftKeyInfo   m_BeforeBCH;
        #endregion
        public T2BERTypePanelInfo(IDataDictionary data) : base(data)
        {
            InitializeComponent();
            // Runs second because the group it builds holds the two key instances
            // InitializeComponent has just created.
            BindData(); 
        }
        #endregion

        #region Methods
        private void InitializeComponent()
        {
            ResourceManager rm = new ResourceManager(typeof(EVMMeasSetupPanelInfo));

            HelpContext = 41570;

            m_BeforeLDPC = SoftKeyInfoFactory.CreateInstance(m_BeforeLDPC);
			m_BeforeBCH = SoftKeyInfoFactory.CreateInstance(m_BeforeBCH);

            m_BeforeLDPC.ButtonStyle = ImmediateActionStyle.Text;	
            m_BeforeLDPC.LabelText1 = rm.GetString("BLDPCLabelText");
            m_BeforeLDPC.ButtonData = enumBERCountType.BER_BEFORE_LDPC;
            m_BeforeLDPC.Click += new EventHandler(Button_Clicked);
            m_BeforeLDPC.Position = 0;	
            m_BeforeLDPC.HelpContext = 41571;	
			
			m_BeforeBCH.ButtonStyle = ImmediateActionStyle.Text;	
            m_BeforeBCH.LabelText1 = rm.GetString("BBCHLabelText");
            m_BeforeBCH.ButtonData = enumBERCountType.BER_BEFORE_BCH;
            m_BeforeBCH.Click += new EventHandler(Button_Clicked);
            m_BeforeBCH.Position = 1;	
            m_BeforeBCH.HelpContext = 41572;	
			
            Add(m_BeforeLDPC);
			Add(m_BeforeBCH);

            Title = rm.GetString("BERTypeTitle");
            Name = "BER Count Type";
        }

        private void BindData()
        {
            OneOfNInfoList oneofnlist
                = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_BeforeLDPC, m_BeforeBCH });

            oneofnlist.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("BERCountType");

            OneOfNInfoListCollection.Add(oneofnlist);
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            Previous();
        }
        #endregion


    }
}
