/*
 * Builds a soft-key panel offering three mutually exclusive MISO mode choices and binds them as
 * one one-of-N group to the "MISOMode" enum parameter from the data dictionary. Each key carries
 * its MISOModeEnum value as ButtonData and branches back to the previous panel when chosen.
 */
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// User panel for MISOMode.
    /// </summary>
    internal class MISOModePanelInfo : SoftPanelInfo
    {
        #region Constructors
        #region Fields
        protected IOneOfNSelectionSoftKeyInfo    m_Tx1Only;
        protected IOneOfNSelectionSoftKeyInfo    m_Tx2Only;
        protected IOneOfNSelectionSoftKeyInfo    m_Tx1Tx2;
        #endregion
        public MISOModePanelInfo(IDataDictionary data) : base(data)
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it groups the key instances created
            // there.
            BindData(); 
        }
        #endregion

        #region Methods
        private void InitializeComponent()
        {
            ResourceManager rm = new ResourceManager(typeof(EVMMeasSetupPanelInfo));

            HelpContext = 41565;

            m_Tx1Only = SoftKeyInfoFactory.CreateInstance(m_Tx1Only);
			m_Tx2Only = SoftKeyInfoFactory.CreateInstance(m_Tx2Only);
            m_Tx1Tx2 = SoftKeyInfoFactory.CreateInstance(m_Tx1Tx2);


            m_Tx1Only.ButtonStyle = ImmediateActionStyle.Text;	
            m_Tx1Only.LabelText1 = rm.GetString("Tx1OnlyLabelText1");
            m_Tx1Only.UserEnabled = false;	
            m_Tx1Only.ButtonData = MISOModeEnum.Tx1Only;
            m_Tx1Only.BranchContext = ReturnToPrevious;
            m_Tx1Only.Position = 0;	

            m_Tx2Only.ButtonStyle = ImmediateActionStyle.Text;	
            m_Tx2Only.LabelText1 = rm.GetString("Tx2OnlyLabelText1");
            m_Tx2Only.UserEnabled = false;	
            m_Tx2Only.ButtonData = MISOModeEnum.Tx2Only;
            m_Tx2Only.BranchContext = ReturnToPrevious;
            m_Tx2Only.Position = 1;	

            m_Tx1Tx2.ButtonStyle = ImmediateActionStyle.Text;	
            m_Tx1Tx2.LabelText1 = rm.GetString("Tx1Tx2LabelText1");
            m_Tx1Tx2.UserEnabled = false;	
            m_Tx1Tx2.ButtonData = MISOModeEnum.Tx1Tx2;
            m_Tx1Tx2.BranchContext = ReturnToPrevious;
            m_Tx1Tx2.Position = 2;	

            Add(m_Tx1Only);
            Add(m_Tx2Only);
            Add(m_Tx1Tx2);

            Title = rm.GetString("MISOModeTitle");
            Name = "MISO Mode";
        }

        private void BindData()
        {
            OneOfNInfoList oneofnlist
                = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_Tx1Only, m_Tx2Only, m_Tx1Tx2 });

            oneofnlist.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("MISOMode");

            OneOfNInfoListCollection.Add(oneofnlist);
        }
        #endregion


    }
}
