/*
 * Builds a softkey panel of nine FFT start positions, from 0/8 to 8/8. The keys are grouped into
 * one selection bound to the "FFTStartPos" parameter, and each key branches back to the previous
 * panel. None of the keys is user-enabled.
 */
using System.Text;
using System.Resources;
using Agilent.SA.Serialize;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements.StateFactoryDigitalVideoModeSetup;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    internal class FFTStartPosPanelInfo : SoftPanelInfo
    {
        #region Measurements Specific Variables

        protected IOneOfNSelectionSoftKeyInfo m_CP0of8;
        protected IOneOfNSelectionSoftKeyInfo m_CP1of8;
        protected IOneOfNSelectionSoftKeyInfo m_CP2of8;
        protected IOneOfNSelectionSoftKeyInfo m_CP3of8;
        protected IOneOfNSelectionSoftKeyInfo m_CP4of8;
        protected IOneOfNSelectionSoftKeyInfo m_CP5of8;
        protected IOneOfNSelectionSoftKeyInfo m_CP6of8;
        protected IOneOfNSelectionSoftKeyInfo m_CP7of8;
        protected IOneOfNSelectionSoftKeyInfo m_CP8of8;

        #endregion
        
        #region Constructor

        public FFTStartPosPanelInfo(IDataDictionary data)
            :
            base(data)
        {
            InitializeComponent();
            BindData();
        }

        #endregion

        #region Measurement Specific Initialization

        /// <summary>
        /// Positions restart on each page. Keys 0/8 to 5/8 take positions 0 to 5 before the page
        /// break, and 6/8 to 8/8 take positions 0 to 2 after it.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager rm = new ResourceManager(typeof(FFTStartPosPanelInfo));

            //Set the Panel Help File string
            this.HelpContext = (int)EnumAppHelpUrlMap.FFTStartPosition;

            //Create all the SoftKeys Needed for this Panel
            m_CP0of8 = SoftKeyInfoFactory.CreateInstance(m_CP0of8);
            m_CP1of8 = SoftKeyInfoFactory.CreateInstance(m_CP1of8);
            m_CP2of8 = SoftKeyInfoFactory.CreateInstance(m_CP2of8);
            m_CP3of8 = SoftKeyInfoFactory.CreateInstance(m_CP3of8);
            m_CP4of8 = SoftKeyInfoFactory.CreateInstance(m_CP4of8);
            m_CP5of8 = SoftKeyInfoFactory.CreateInstance(m_CP5of8);
            m_CP6of8 = SoftKeyInfoFactory.CreateInstance(m_CP6of8);
            m_CP7of8 = SoftKeyInfoFactory.CreateInstance(m_CP7of8);
            m_CP8of8 = SoftKeyInfoFactory.CreateInstance(m_CP8of8);

            // Set the properties for the SoftKeys
            m_CP0of8.ButtonStyle = ImmediateActionStyle.NoArrow;
            m_CP0of8.LabelText1 = rm.GetString("CP0of8LabelText1");
            m_CP0of8.Name = "0/8";
            m_CP0of8.UserEnabled = false;
            m_CP0of8.ButtonData = FFTStartPosEnum.p0_8;
            m_CP0of8.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_CP0of8.Position = 0;

            m_CP1of8.ButtonStyle = ImmediateActionStyle.NoArrow;
            m_CP1of8.LabelText1 = rm.GetString("CP1of8LabelText1");
            m_CP1of8.Name = "1/8";
            m_CP1of8.UserEnabled = false;
            m_CP1of8.ButtonData = FFTStartPosEnum.p1_8;
            m_CP1of8.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_CP1of8.Position = 1;

            m_CP2of8.ButtonStyle = ImmediateActionStyle.NoArrow;
            m_CP2of8.LabelText1 = rm.GetString("CP2of8LabelText1");
            m_CP2of8.Name = "2/8";
            m_CP2of8.UserEnabled = false;
            m_CP2of8.ButtonData = FFTStartPosEnum.p2_8;
            m_CP2of8.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_CP2of8.Position = 2;

            m_CP3of8.ButtonStyle = ImmediateActionStyle.NoArrow;
            m_CP3of8.LabelText1 = rm.GetString("CP3of8LabelText1");
            m_CP3of8.Name = "3/8";
            m_CP3of8.UserEnabled = false;
            m_CP3of8.ButtonData = FFTStartPosEnum.p3_8;
            m_CP3of8.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_CP3of8.Position = 3;

            m_CP4of8.ButtonStyle = ImmediateActionStyle.NoArrow;
            m_CP4of8.LabelText1 = rm.GetString("CP4of8LabelText1");
            m_CP4of8.Name = "4/8";
            m_CP4of8.UserEnabled = false;
            m_CP4of8.ButtonData = FFTStartPosEnum.p4_8;
            m_CP4of8.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_CP4of8.Position = 4;

            m_CP5of8.ButtonStyle = ImmediateActionStyle.NoArrow;
            m_CP5of8.LabelText1 = rm.GetString("CP5of8LabelText1");
            m_CP5of8.Name = "5/8";
            m_CP5of8.UserEnabled = false;
            m_CP5of8.ButtonData = FFTStartPosEnum.p5_8;
            m_CP5of8.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_CP5of8.Position = 5;

            m_CP6of8.ButtonStyle = ImmediateActionStyle.NoArrow;
            m_CP6of8.LabelText1 = rm.GetString("CP6of8LabelText1");
            m_CP6of8.Name = "6/8";
            m_CP6of8.UserEnabled = false;
            m_CP6of8.ButtonData = FFTStartPosEnum.p6_8;
            m_CP6of8.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_CP6of8.Position = 0;

            m_CP7of8.ButtonStyle = ImmediateActionStyle.NoArrow;
            m_CP7of8.LabelText1 = rm.GetString("CP7of8LabelText1");
            m_CP7of8.Name = "7/8";
            m_CP7of8.UserEnabled = false;
            m_CP7of8.ButtonData = FFTStartPosEnum.p7_8;
            m_CP7of8.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_CP7of8.Position = 1;

            m_CP8of8.ButtonStyle = ImmediateActionStyle.NoArrow;
            m_CP8of8.LabelText1 = rm.GetString("CP8of8LabelText1");
            m_CP8of8.Name = "8/8";
            m_CP8of8.UserEnabled = false;
            m_CP8of8.ButtonData = FFTStartPosEnum.p8_8;
            m_CP8of8.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_CP8of8.Position = 2;

            // Add the SoftKeys to the panel
            Add(m_CP0of8);
            Add(m_CP1of8);
            Add(m_CP2of8);
            Add(m_CP3of8);
            Add(m_CP4of8);
            Add(m_CP5of8);
            AddPageBreak();
            Add(m_CP6of8);
            Add(m_CP7of8);
            Add(m_CP8of8);

            // Set the panel title
            Title = rm.GetString("FFTStartPosTitle");
            Name = "FFT Start Pos";  
        }
        #endregion

        #region Measurement Specific Data Room

        private void BindData()
        {
            // The array lists the keys in the same order as their FFTStartPosEnum values, p0_8
            // through p8_8.
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] 
                { m_CP0of8, m_CP1of8, m_CP2of8, m_CP3of8, m_CP4of8, m_CP5of8, m_CP6of8, m_CP7of8, m_CP8of8 });
            // Binding to FFTStartPos makes the nine keys act as a single choice for that
            // parameter.
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("FFTStartPos");
            this.OneOfNInfoListCollection.Add(list);
        }
        #endregion
    }
}
