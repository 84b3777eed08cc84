/*
 * Builds a three-key selection panel for the EVM measurement type, with labels and title read from
 * EVMMeasSetupPanelInfo's resources. Each key carries one enumEVMMeasType value as ButtonData and
 * returns to the previous panel when chosen. BindData groups the keys in a one-of-N list bound to
 * the "EVM Meas Type" parameter.
 */
using System;
using System.Text;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;


namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
    /// <summary>
    /// Summary description for EVMMeasSetupMeasTypePanelInfo.
    /// </summary>
    internal class EVMMeasSetupMeasTypePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// EVMMeasSetupMeasTypePanelInfo constructor
        /// </summary>
        /// <param name="data"></param>
        public EVMMeasSetupMeasTypePanelInfo(InstInterfaces.IDataDictionary data)
            : base(data)
        {
            // Must run before BindData, which groups the key instances created here.
            InitializeComponent();
            BindData();
        }

        /// <summary>
        /// Initialize the panel
        /// </summary>
        private void InitializeComponent()
        {
            HelpContext = 40149;

            ResourceManager res = new ResourceManager(typeof(EVMMeasSetupPanelInfo));

            m_PLCH = SoftKeyInfoFactory.CreateInstance(m_PLCH);
            m_TS = SoftKeyInfoFactory.CreateInstance(m_TS);
            m_Frame = SoftKeyInfoFactory.CreateInstance(m_Frame);
            
            m_PLCH.ButtonStyle = ImmediateActionStyle.Corner;
            m_PLCH.LabelText1 = res.GetString("PLCHLabelText1");
            m_PLCH.Name = "PLCH";
            m_PLCH.UserEnabled = false ;
            m_PLCH.ButtonData = enumEVMMeasType.PLCH;
            m_PLCH.BranchContext = ReturnToPrevious;
            m_PLCH.Position = 0; 

            m_TS.ButtonStyle = ImmediateActionStyle.Corner;
            m_TS.LabelText1 = res.GetString("TSLabelText1");
            m_TS.Name = "Timeslot";
            m_TS.UserEnabled = false;
            m_TS.ButtonData = enumEVMMeasType.Timeslot;
            m_TS.BranchContext = ReturnToPrevious;
            m_TS.Position = 1;

            m_Frame.ButtonStyle = ImmediateActionStyle.Corner;
            m_Frame.LabelText1 = res.GetString("FrameLabelText1");
            m_Frame.Name = "Frame";
            m_Frame.UserEnabled = false ;
            m_Frame.ButtonData = enumEVMMeasType.Frame;
            m_Frame.BranchContext = ReturnToPrevious;
            m_Frame.Position = 2;




            //add the soft key to the panel collection
            Add(m_PLCH);
            Add(m_TS);
            Add(m_Frame);

            // Set panel title and name
            Title = res.GetString("EVMMeasSetupMeasTypePanel.Title");
            Name = "Meas Type";

        }

        /// <summary>
        /// Bind the OneOfNInfoList to the DataParameter
        /// </summary>
        private void BindData()
        {
            OneOfNInfoList info = new OneOfNInfoList(m_PLCH,m_TS,m_Frame);
            info.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("EVM Meas Type");
            OneOfNInfoListCollection.Add(info);
        }

        //Define the member variables

        protected IOneOfNSelectionSoftKeyInfo m_PLCH;
        protected IOneOfNSelectionSoftKeyInfo m_TS;
        protected IOneOfNSelectionSoftKeyInfo m_Frame;

    }
}
