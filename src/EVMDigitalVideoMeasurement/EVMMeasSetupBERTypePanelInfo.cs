/*
 * Builds a soft panel of four selection keys for the "BERCountType" enum parameter: high- or
 * low-priority BER, counted either before Viterbi or before Reed Solomon. The constructor creates
 * the keys and then binds them as one one-of-N group. On each activation, the two low-priority
 * keys are enabled only when "Transmission" is true. Pressing any key returns to the previous
 * panel. Labels and the title are read through a ResourceManager built on
 * EVMMeasSetupAdvancePanelInfo's type.
 */
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    using System;
    using System.Resources;

    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;

    using Keysight.SA.Data;


    /// <summary>
    /// EVM ET class that creates the MeasSetup BERType panel.
    /// </summary>
    internal class EVMMeasSetupBERTypePanelInfo : Application.SoftPanelInfo
    {
        /// <summary>
        /// Selection key for High Priority BER Before Viterbi 
        /// </summary>
        protected Application.IOneOfNSelectionSoftKeyInfo m_HBeforeViterbi;
        /// <summary>
        /// Selection key for High Priority BER Before Reed Solomon 
        /// </summary>
        protected Application.IOneOfNSelectionSoftKeyInfo m_HBeforeRS;
        /// <summary>
        /// Selection key for Low Priority BER Before Viterbi 
        /// </summary>
        protected Application.IOneOfNSelectionSoftKeyInfo m_LBeforeViterbi;
        /// <summary>	
        /// Selection key for Low Priority BER Before Reed Solomon 
        /// </summary>
        protected Application.IOneOfNSelectionSoftKeyInfo m_LBeforeRS;

        /// <summary>
        /// The constructor of the BER Type panel.
        /// </summary>
        public EVMMeasSetupBERTypePanelInfo(IDataDictionary data)
            : base(data)
        {
            // BindData puts the keys that InitializeComponent creates into its list, so this order
            // is required.
            InitializeComponent();
            BindData();
        }

        /// <summary>
        /// Initializes the BER Type panel.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager res = new System.Resources.ResourceManager(typeof(EVMMeasSetupAdvancePanelInfo));
            HelpContext = 31212;

            m_HBeforeViterbi = Application.SoftKeyInfoFactory.CreateInstance(m_HBeforeViterbi);
            m_HBeforeRS = Application.SoftKeyInfoFactory.CreateInstance(m_HBeforeRS);
            m_LBeforeViterbi = Application.SoftKeyInfoFactory.CreateInstance(m_LBeforeViterbi);
            m_LBeforeRS = Application.SoftKeyInfoFactory.CreateInstance(m_LBeforeRS);

            m_HBeforeViterbi.ButtonStyle = ImmediateActionStyle.Dual;
            m_HBeforeViterbi.LabelText1 = res.GetString("HPLabelText");
            m_HBeforeViterbi.LabelText2 = res.GetString("BeforeViterbiLabelText");
            m_HBeforeViterbi.UserEnabled = true;
            m_HBeforeViterbi.ButtonData = enumBERCountType.HPBeforeViterbi;
            m_HBeforeViterbi.Click = Button_Clicked;
            m_HBeforeViterbi.Position = 0;
            m_HBeforeViterbi.HelpContext = 31213;

            m_HBeforeRS.ButtonStyle = ImmediateActionStyle.DualWithSupplemental;
            m_HBeforeRS.LabelText1 = res.GetString("HPLabelText");
            m_HBeforeRS.LabelText2 = res.GetString("BRSLabelText");
            m_HBeforeRS.UserEnabled = true;
            m_HBeforeRS.SupplementalText = res.GetString("BRSSupplementalText");
            m_HBeforeRS.ButtonData = enumBERCountType.HPBeforeRS;
            m_HBeforeRS.Click = Button_Clicked;
            m_HBeforeRS.Position = 1;
            m_HBeforeRS.HelpContext = 31214;

            m_LBeforeViterbi.ButtonStyle = ImmediateActionStyle.Dual;
            m_LBeforeViterbi.LabelText1 = res.GetString("LPLabelText");
            m_LBeforeViterbi.LabelText2 = res.GetString("BeforeViterbiLabelText");
            m_LBeforeViterbi.UserEnabled = true;
            m_LBeforeViterbi.ButtonData = enumBERCountType.LPBeforeViterbi;
            m_LBeforeViterbi.Click = Button_Clicked;
            m_LBeforeViterbi.Position = 2;
            m_LBeforeViterbi.HelpContext = 31215;

            m_LBeforeRS.ButtonStyle = ImmediateActionStyle.DualWithSupplemental;
            m_LBeforeRS.LabelText1 = res.GetString("LPLabelText");
            m_LBeforeRS.LabelText2 = res.GetString("BRSLabelText");
            m_LBeforeRS.SupplementalText = res.GetString("BRSSupplementalText");
            m_LBeforeRS.UserEnabled = true;
            m_LBeforeRS.ButtonData = enumBERCountType.LPBeforeRS;
            m_LBeforeRS.Click = Button_Clicked;
            m_LBeforeRS.Position = 3;
            m_LBeforeRS.HelpContext = 31216;

            //Now add these to this soft panel info
            Add(m_HBeforeViterbi);
            Add(m_HBeforeRS);
            Add(m_LBeforeViterbi);
            Add(m_LBeforeRS);

            Title = res.GetString("BERTypeTitle");
            Name = "BER Count Type";
            ActiveContext = OnActiveContext;
        }

        /// <summary>
        /// Binds the selection keys to the BER count type parameter.
        /// </summary>
        private void BindData()
        {
            // All four keys form one group bound to "BERCountType", and each key's ButtonData
            // supplies its enumBERCountType value within that group.
            Application.OneOfNInfoList infoList = new Application.OneOfNInfoList(new Application.IOneOfNSelectionInfo[] { m_HBeforeViterbi, m_HBeforeRS, m_LBeforeViterbi, m_LBeforeRS });
            infoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("BERCountType");
            base.OneOfNInfoListCollection.Add(infoList);
        }

        /// <summary>
        /// When "Transmission" is false, only the two high-priority keys stay enabled. The check
        /// runs only when the panel becomes active, because it is wired through ActiveContext.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            if (!_dataDictionary.SafeGet<IBooleanParameter>("Transmission").Value)
            {
                this.m_LBeforeViterbi.Enabled = false;
                this.m_LBeforeRS.Enabled = false;
            }
            else
            {
                this.m_LBeforeViterbi.Enabled = true;
                this.m_LBeforeRS.Enabled = true;
            }
        }

        /// <summary>
        /// Shared Click handler for all four keys; after a choice, Previous() leaves this panel.
        /// </summary>
        private void Button_Clicked(object sender, EventArgs e)
        {
            Previous();
        }
    }
}
