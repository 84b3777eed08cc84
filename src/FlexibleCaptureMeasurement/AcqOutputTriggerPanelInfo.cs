/*
 * Builds the panel for choosing the list-sequence output trigger. It offers two one-of-N keys,
 * None and Internal, each carrying a ListSequencerTriggerOutput value. InitializeSoftkeys creates
 * the keys, and the constructor then groups them into one list tied to the output-trigger
 * parameter. That order matters, because the key fields are null until InitializeSoftkeys assigns
 * them.
 */
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    internal class AcqOutputTriggerPanelInfo : SoftPanelInfo
    {
        #region Fields

        /// <summary>
        /// Fetched with "as", so it is null if the dictionary entry is not an IEnumParameter.
        /// </summary>
        private IEnumParameter m_OutputTrigger;
        
        /// <summary>
        /// Uses FlexCapAcquisitionSetupPanelInfo's resources, the same set the input trigger and
        /// gain panels use.
        /// </summary>
        private ResourceManager m_ResourceManager;

        #region SoftKeys

        private IOneOfNSelectionSoftKeyInfo m_None;
        private IOneOfNSelectionSoftKeyInfo m_Internal;
        #endregion //SoftKeys
        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public AcqOutputTriggerPanelInfo(IDataDictionary _dataDictionary)
            : base(_dataDictionary)
        {
            // Must be set before InitializeSoftkeys runs, because both labels and the title are
            // read through it.
            m_ResourceManager = new ResourceManager(typeof(FlexCapAcquisitionSetupPanelInfo));
            m_OutputTrigger = _dataDictionary["List Seq Active Output Trigger"] as IEnumParameter;
            this.InitializeSoftkeys();

            OneOfNInfoList trigList = new OneOfNInfoList();
            trigList.AddRange(new ISoftKeyInfo[] { m_None, m_Internal});                                 
            // Ties the group's single selection to the output-trigger parameter; each key's
            // ButtonData is its enum value.
            trigList.BindParameter = m_OutputTrigger;
            this.OneOfNInfoListCollection.Add(trigList);
                   
        }//end constructor

        #endregion //Constructors

        #region Methods

        /// <summary>
        /// Initialize the layout of the SoftPanel.
        /// </summary> 
        private void InitializeSoftkeys()
        {
            // none
            m_None = SoftKeyInfoFactory.CreateInstance(m_None);
            // The factory was handed the still-null field, and its result replaced it before any
            // property is set.
            m_None.ButtonStyle = ImmediateActionStyle.Default;
            m_None.BranchContext = ReturnToPrevious;
            m_None.LabelText1 = m_ResourceManager.GetString("None");
            m_None.ButtonData = ListSequencerTriggerOutput.None;
            m_None.KeyState = SoftKeyStates.Compatible;
            m_None.HelpContext = 35122;
            this.Add(m_None);
            
            //Internal
            m_Internal = SoftKeyInfoFactory.CreateInstance(m_Internal);
            m_Internal.ButtonStyle = ImmediateActionStyle.Default;
            m_Internal.BranchContext = ReturnToPrevious;
            m_Internal.LabelText1 = m_ResourceManager.GetString("Internal");
            m_Internal.ButtonData = ListSequencerTriggerOutput.Internal;
            m_Internal.KeyState = SoftKeyStates.Compatible;
            m_Internal.HelpContext = 35123;
            this.Add(m_Internal);

         

            //Panel
            this.Name = "AcqOutputTriggerPanel";
            // Name is a fixed identifier, while the title comes from the resources.
            this.Title = m_ResourceManager.GetString("AcqOutputTrigger");
            this.HelpContext = 35121;
        }//end InitializeSoftkeys

      #endregion //Methods
    }//end class
}//end namespace
