using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System.Resources;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// SoftPanelInfo class
    /// </summary>
    internal class BasicEvmModulationFormatSoftPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Modulation format enum parameter data.
        /// </summary>
        private IEnumParameter modFormat;
        /// <summary>
        /// To get the string from the resource file according to the current CultureInfo.
        /// </summary>
        private ResourceManager m_ResourceManager;

        /// <summary>
        /// Softkeys
        /// </summary>
        
        private IOneOfNSelectionSoftKeyInfo m_OffsetQPSK;
        private IOneOfNSelectionSoftKeyInfo m_FSK2;

        /// <summary>
        /// New instance of <see cref="BasicEvmModulationFormatSoftPanelInfo"/> class.
        /// </summary>
        /// <param name="_dataDictionary">The dictionary of the data parameter</param>
        public BasicEvmModulationFormatSoftPanelInfo(IDataDictionary _dataDictionary) : base(_dataDictionary)
        {
            // The dictionary key must match the stored parameter name for the binding to take
            // effect.
            modFormat = _dataDictionary.SafeGet<IEnumParameter>("Basic Evm Modulation Format");

            m_ResourceManager = new ResourceManager(typeof(FlexCapBasicMeasSetupPanelInfo));

            // Keys are created first so the OneOfN list gets live references instead of nulls.
            InitializeSoftkeys();

            //
            // Put the references to the keys into the OneOfNInfoList collection;
            // this allows SoftPanel to handle the OneOfN selection automatically
            //
            OneOfNInfoList OneOfNInfo1 = new OneOfNInfoList();
            // Only two formats are offered; a stored value with no matching key leaves no key
            // selected.
            OneOfNInfo1.AddRange(new ISoftKeyInfo[] { m_OffsetQPSK,
                                                        m_FSK2
                                                      });
            // Connect the parameter data object; panel will keep it up to date and in sync with the menu
            OneOfNInfo1.BindParameter = modFormat;

            this.OneOfNInfoListCollection.Add(OneOfNInfo1);
        }

        private void InitializeSoftkeys()
        {
            m_OffsetQPSK = SoftKeyInfoFactory.CreateInstance(m_OffsetQPSK);
            m_OffsetQPSK.ButtonStyle = ImmediateActionStyle.StandardButton;
            m_OffsetQPSK.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_OffsetQPSK.LabelText1 = "Offset QPSK";
            m_OffsetQPSK.ButtonData = ListSequencerBasicEvmModulationFormat.OffsetQPSK;
            m_OffsetQPSK.KeyState = SoftKeyStates.Active;
            m_OffsetQPSK.HelpContext = 35260;
            
            // Add the items and commands into the list
            Add(m_OffsetQPSK);
           
            m_FSK2 = SoftKeyInfoFactory.CreateInstance(m_FSK2);
            m_FSK2.ButtonStyle = ImmediateActionStyle.StandardButton;
            m_FSK2.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_FSK2.LabelText1 = "FSK 2";
            // The key label reads "FSK 2" but it stores the TwoLevelFSK value.
            m_FSK2.ButtonData = ListSequencerBasicEvmModulationFormat.TwoLevelFSK;
            m_FSK2.KeyState = SoftKeyStates.Active;
            m_FSK2.HelpContext = 35260;
                
            // Add the items and commands into the list
            Add(m_FSK2);

            // Name and title of this soft panel
            Name = "ModulatonFormat";
            // The title comes from the shared softpanel resources instead of this panel's resource
            // file.
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ModulationFormat;
            HelpContext = 35260;
 
        }
        
    }  // CLASS BasicEvmModulationFormatSoftPanelInfo
} // Namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
