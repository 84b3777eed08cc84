/*
 * Builds the bandwidth soft panel: one active-function key bound to the PVT_InfoBw frequency
 * parameter. The base constructor calls the virtual InitializeComponent and then BindData, so the
 * key exists before it is bound. The advanced variant extends both steps to add an Auto/Man binary
 * toggle bound to PvT_IbwAutoMan.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;


namespace Agilent.SA.Measurements.LtePvT
{
    internal class BWPanelInfo : SoftPanelInfo
    {

        /// <summary>
        /// Returns the SoftKeyinfo of the info bw dynamic active function soffkey
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_InfoBW_Btn;

        public BWPanelInfo(IDataDictionary data) : base(data)
        {
            InitializeComponent();
            BindData();
           
        }

        protected virtual void InitializeComponent()
        {
            m_InfoBW_Btn = SoftKeyInfoFactory.CreateInstance(m_InfoBW_Btn);
            m_InfoBW_Btn.KeyState = SoftKeyStates.Normal;
            m_InfoBW_Btn.LabelText1 = SoftpanelResources.InfoBw;
            m_InfoBW_Btn.Name = "m_InfoBW_Btn";
            m_InfoBW_Btn.UserEnabled = false;
            this.Add(m_InfoBW_Btn);

            this.Name = "BWPanel";
            this.Title = SoftpanelResources.BW;
            m_InfoBW_Btn.HelpContext = 40655;
            this.HelpContext = 40655;


        }

        protected virtual void BindData()
        {
            this.m_InfoBW_Btn.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("PVT_InfoBw");
        }

    }

     class AdvBWPanelInfo : BWPanelInfo
    {
        public AdvBWPanelInfo(IDataDictionary data)
            : base(data)
        {
        }

        /// <summary>
        /// Runs from the base constructor, before AdvBWPanelInfo's own empty constructor body, and
        /// adds the binary style on top of the key that base.InitializeComponent creates.
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            this.m_InfoBW_Btn.ButtonStyle = ActiveFunctionStyle.BinaryandData;
            this.m_InfoBW_Btn.BinaryLeftText = SoftpanelResources.Auto;
            this.m_InfoBW_Btn.BinaryRightText = SoftpanelResources.Man;
            this.m_InfoBW_Btn.LabelText1 = SoftpanelResources.InfoBw;

        }


        protected override void BindData()
        {
            base.BindData();
            // Runs after base.BindData, so the key carries both the frequency value and the
            // auto/manual flag.
            this.m_InfoBW_Btn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PvT_IbwAutoMan");
        }


    }

}
