/*
 * Builds a three-key soft panel for choosing the EMC standard: None, CISPR or MIL. The keys are
 * created and added in position order. They are then grouped into a one-of-N list bound to the
 * EmcStandard enum parameter, which ties each key's ButtonData to that parameter's value. Each key
 * has ReturnToPrevious as its branch context.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Soft panel for EMC standards
    /// </summary>
    public class EmcStandardPanelInfo : SoftPanelInfo 
    {
        IOneOfNSelectionSoftKeyInfo m_noneButton;
        IOneOfNSelectionSoftKeyInfo m_cisprButton;
        IOneOfNSelectionSoftKeyInfo m_milButton;
        OneOfNInfoList m_list;

        #region constructor
        /// <summary>
        /// EMC Standard Soft Panel constructor
        /// </summary>
        /// <param name="data">Instrument data dictionary</param>
        public EmcStandardPanelInfo(IDataDictionary data)
            : base(data)
        {
            // InitializeComponent must run before BindParameters, because the one-of-N array
            // copies the key references when it is built; built earlier, it would hold nulls.
            InitializeComponent();
            AddKeys();
            // Set up One Of N list;
            BindParameters(data);
        }

        private void BindParameters(IDataDictionary data)
        {
            // Set Soft Panel title
            Title = SoftpanelResources.EmcStdTitle;
            m_list = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] { m_noneButton, m_cisprButton, m_milButton }
                );
            // The parameter is looked up by name through SafeGet, and the list is then registered
            // in the panel's OneOfNInfoListCollection.
            m_list.BindParameter = data.SafeGet<IEnumParameter>(Names.EmcStandard);
            OneOfNInfoListCollection.Add(m_list);
        }


        #endregion constructor

        #region public properties
        /// <summary>
        /// None Soft Key
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo None
        {
            get { return m_noneButton; }
        }

        /// <summary>
        /// CISPR Soft Key
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo Cispr
        {
            get { return m_cisprButton; }
        }

        /// <summary>
        /// MIL Soft Key
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo Mil
        {
            get { return m_milButton; }
        }

        #endregion

        #region Initialization, Clean-up


        private void InitializeComponent()
        {
            m_noneButton = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_noneButton);
            
            m_noneButton.Position = 0;
            m_noneButton.ButtonStyle = ImmediateActionStyle.Standard; 
            m_noneButton.ButtonData = EmcStandard.None;
            m_noneButton.SetMultilineLabels(SoftpanelResources.None);
            m_noneButton.UserEnabled = false;
            m_noneButton.BranchContext = ReturnToPrevious;
            m_noneButton.HelpContext = 4011;

            m_cisprButton = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_cisprButton);
            
            m_cisprButton.Position = 1;
            m_cisprButton.ButtonStyle = ImmediateActionStyle.Standard; 
            m_cisprButton.ButtonData = EmcStandard.Cispr;
            m_cisprButton.SetMultilineLabels(SoftpanelResources.Cispr);
            m_cisprButton.UserEnabled = false;
            m_cisprButton.BranchContext = ReturnToPrevious;
            m_cisprButton.HelpContext = 4011;

            m_milButton = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_milButton);

            m_milButton.Position = 2;
            m_milButton.ButtonStyle = ImmediateActionStyle.Standard;
            m_milButton.ButtonData = EmcStandard.Mil;
            m_milButton.SetMultilineLabels(SoftpanelResources.Mil);
            m_milButton.UserEnabled = false;
            m_milButton.BranchContext = ReturnToPrevious;
            m_milButton.HelpContext = 4011;

            HelpContext = 4011;
        }

        private void AddKeys()
        {
            this.Add(m_noneButton);
            this.Add(m_cisprButton);
            this.Add(m_milButton);
        }
        #endregion Initialization and cleanup
    }
}
