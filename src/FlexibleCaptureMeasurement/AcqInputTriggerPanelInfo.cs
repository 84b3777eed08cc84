/*
 * Builds the soft-key panel for choosing the active list-sequence input trigger. The constructor
 * looks up the trigger enum parameter. InitializeSoftkeys then creates eight one-of-N keys, each
 * carrying a ListSequencerTriggerInput value, adds them to the panel, and sets the panel's name,
 * title and help context. Only after that are the same eight keys gathered into one OneOfNInfoList
 * tied to the trigger parameter. The four external keys are shown or hidden according to flags in
 * the system platform database, which are read once during construction.
 */
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using System.Resources;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    internal class AcqInputTriggerPanelInfo : SoftPanelInfo
    {
        #region Fields

        /// <summary>
        /// Parameter that the key group is tied to. It is fetched with "as", so it is null if the
        /// dictionary entry is not an IEnumParameter.
        /// </summary>
        private IEnumParameter m_InputTrigger;
      
        /// <summary>
        /// Strings come from FlexCapAcquisitionSetupPanelInfo's resources, the same resource set
        /// the gain and output trigger panels use.
        /// </summary>
        private ResourceManager m_ResourceManager;
        #region SoftKeys

        /// <summary>
        /// Each key field stays null until InitializeSoftkeys assigns the instance returned by the
        /// factory.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_FreeRun;
        private IOneOfNSelectionSoftKeyInfo m_RfBurst;
        private IOneOfNSelectionSoftKeyInfo m_Video;
        private IOneOfNSelectionSoftKeyInfo m_Internal;
        private IOneOfNSelectionSoftKeyInfo m_External1;
        private IOneOfNSelectionSoftKeyInfo m_External2;
        private IOneOfNSelectionSoftKeyInfo m_External3;
        private IOneOfNSelectionSoftKeyInfo m_External4;
        #endregion //SoftKeys
        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public AcqInputTriggerPanelInfo(IDataDictionary _dataDictionary)
            : base(_dataDictionary)
        {
            // Must be set before InitializeSoftkeys runs, because every key label and the panel
            // title are read through it.
            m_ResourceManager = new ResourceManager(typeof(FlexCapAcquisitionSetupPanelInfo));
            m_InputTrigger = _dataDictionary["List Seq Active Input Trigger"] as IEnumParameter;
            // Has to run before the list below is built: until then every key field is null, and
            // the list would be filled with nulls.
            this.InitializeSoftkeys();

            // The keys go into the list in the same order they were added to the panel.
            OneOfNInfoList trigList = new OneOfNInfoList();
            trigList.AddRange(new ISoftKeyInfo[] { m_FreeRun, m_RfBurst, m_Video,
                                                    m_Internal, m_External1, m_External2, m_External3, m_External4});
            // Ties the group's single selection to the input-trigger parameter; each key's
            // ButtonData is the enum value it stands for.
            trigList.BindParameter = m_InputTrigger;
            this.OneOfNInfoListCollection.Add(trigList);
        }//end constructor

        #endregion //Constructors

        #region Methods

        /// <summary>
        /// Initialize the layout of the SoftPanel.
        /// </summary> 
        private void InitializeSoftkeys()
        {
            //set external trigger visibility based on the platform db values
            Agilent.SA.InstInterfaces.ISystemDataService _dataService = Agilent.SA.InstInterfaces.InstrumentServiceProvider.GetService<ISystemDataService>();
            // The platform database comes from the system data service, not from the dictionary
            // passed to the constructor.
            System.Collections.Hashtable _platformDatabase = _dataService.DataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            // Each cast unboxes a Hashtable value. A missing key yields null and throws
            // NullReferenceException, and a value that is not a boxed bool throws
            // InvalidCastException, so either case stops construction.
            bool externalTrigger1 = (bool)_platformDatabase["External1 Trigger Available"];
            bool externalTrigger2 = (bool)_platformDatabase["External2 Trigger Available"];
            bool externalTrigger3 = (bool)_platformDatabase["External3 Trigger Available"];
            bool externalTrigger4 = (bool)_platformDatabase["External4 Trigger Available"];
            

            // free run
            m_FreeRun = SoftKeyInfoFactory.CreateInstance(m_FreeRun);
            // The factory was handed the still-null field and its result replaced it; every key
            // below is created the same way before its properties are set.
            m_FreeRun.ButtonStyle = ImmediateActionStyle.Default;
            m_FreeRun.BranchContext = ReturnToPrevious;
            m_FreeRun.LabelText1 = m_ResourceManager.GetString("FreeRun");
            m_FreeRun.ButtonData = ListSequencerTriggerInput.FreeRun;
            m_FreeRun.KeyState = SoftKeyStates.Compatible;
            m_FreeRun.HelpContext = 35114;
            this.Add(m_FreeRun);
            
            //rf burst
            m_RfBurst = SoftKeyInfoFactory.CreateInstance(m_RfBurst);
            // AnnunciationText is used on the keys that also set SupplementalText, here and on
            // Video; the plain keys use Default.
            m_RfBurst.ButtonStyle = ImmediateActionStyle.AnnunciationText;
            m_RfBurst.BranchContext = ReturnToPrevious;
            m_RfBurst.LabelText1 = m_ResourceManager.GetString("RfBurst");
            m_RfBurst.SupplementalText = m_ResourceManager.GetString("Wideband");
            m_RfBurst.ButtonData = ListSequencerTriggerInput.RfBurst;
            m_RfBurst.KeyState = SoftKeyStates.Compatible;
            m_RfBurst.HelpContext = 35115;
            this.Add(m_RfBurst);

            //Video
            m_Video = SoftKeyInfoFactory.CreateInstance(m_Video);
            m_Video.ButtonStyle = ImmediateActionStyle.AnnunciationText;
            m_Video.BranchContext = ReturnToPrevious;
            m_Video.LabelText1 = m_ResourceManager.GetString("Video");
            m_Video.SupplementalText = m_ResourceManager.GetString("IFEnvelope");
            m_Video.ButtonData = ListSequencerTriggerInput.Video;
            m_Video.KeyState = SoftKeyStates.Compatible;
            m_Video.HelpContext = 35237;
            this.Add(m_Video);

            //Internal
            m_Internal = SoftKeyInfoFactory.CreateInstance(m_Internal);
            m_Internal.ButtonStyle = ImmediateActionStyle.Default;
            m_Internal.BranchContext = ReturnToPrevious;
            m_Internal.LabelText1 = m_ResourceManager.GetString("Internal");
            // The key labelled Internal selects ListSequencerTriggerInput.FrameStart, not a value
            // named Internal.
            m_Internal.ButtonData = ListSequencerTriggerInput.FrameStart;
            m_Internal.KeyState = SoftKeyStates.Compatible;
            m_Internal.HelpContext = 35116;
            this.Add(m_Internal);

            //External1
            m_External1 = SoftKeyInfoFactory.CreateInstance(m_External1);
            m_External1.ButtonStyle = ImmediateActionStyle.Default;
            m_External1.BranchContext = ReturnToPrevious;
            m_External1.LabelText1 = m_ResourceManager.GetString("External1");
            m_External1.ButtonData = ListSequencerTriggerInput.External1;
            m_External1.KeyState = SoftKeyStates.Compatible;
            // Visibility follows the platform flag. A hidden key is still added to the panel and
            // still sits in the one-of-N list.
            m_External1.Visible = externalTrigger1;
            m_External1.HelpContext = 35117;
            this.Add(m_External1);

            //External2
            m_External2 = SoftKeyInfoFactory.CreateInstance(m_External2);
            m_External2.ButtonStyle = ImmediateActionStyle.Default;
            m_External2.BranchContext = ReturnToPrevious;
            m_External2.LabelText1 = m_ResourceManager.GetString("External2");
            m_External2.ButtonData = ListSequencerTriggerInput.External2;
            m_External2.KeyState = SoftKeyStates.Compatible;
            m_External2.Visible = externalTrigger2;
            m_External2.HelpContext = 35118;
            this.Add(m_External2);
           	
            //External3
            m_External3 = SoftKeyInfoFactory.CreateInstance(m_External3);
            m_External3.ButtonStyle = ImmediateActionStyle.Default;
            m_External3.BranchContext = ReturnToPrevious;
            // The External 3 and External 4 labels are literal strings, unlike the other keys,
            // which look up their labels in the resources.
            m_External3.LabelText1 = "External 3";
            m_External3.ButtonData = ListSequencerTriggerInput.External3;
            m_External3.KeyState = SoftKeyStates.Compatible;
            m_External3.Enabled = true;
            // Driven by the same platform flags as External 1 and 2; Enabled is set explicitly
            // only on these last two keys.
            m_External3.Visible = externalTrigger3;
            m_External3.HelpContext = 37035;
            this.Add(m_External3);

            //External4
            m_External4 = SoftKeyInfoFactory.CreateInstance(m_External4);
            m_External4.ButtonStyle = ImmediateActionStyle.Default;
            m_External4.BranchContext = ReturnToPrevious;
            m_External4.LabelText1 = "External 4";
            m_External4.ButtonData = ListSequencerTriggerInput.External4;
            m_External4.KeyState = SoftKeyStates.Compatible;
            m_External4.Enabled = true;
            m_External4.Visible = externalTrigger4;
            m_External4.HelpContext = 37036;
            this.Add(m_External4);

            //Panel
            this.Name = "InputTriggerPanel";
            // Name is a fixed identifier, while the title is a resource string and so follows the
            // resource culture.
            this.Title = m_ResourceManager.GetString("InputTrigger");
            this.HelpContext = 35113;
        }//end InitializeSoftkeys

      #endregion //Methods
    }//end class
}//end namespace
