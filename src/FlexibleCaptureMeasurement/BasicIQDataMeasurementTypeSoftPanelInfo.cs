using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System.Resources;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// IQ Measurement Type softpanel construction
    /// </summary>
    internal class BasicIQDataMeasurementTypeSoftPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Measurement type enum parameter data.
        /// </summary>
        private IEnumParameter m_MeasType;
        /// <summary>
        /// To get the string from the resource file according to the current CultureInfo.
        /// </summary>
        private ResourceManager m_ResourceManager;

        /// <summary>
        /// Softkeys
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_RawData;
        private IOneOfNSelectionSoftKeyInfo m_AmpPhase;

        /// <summary>
        /// New instance of <see cref="BasicIQDataMeasurementTypeSoftPanelInfo"/> class.
        /// </summary>
        /// <param name="_dataDictionary">The dictionary of the data parameter</param>
        public BasicIQDataMeasurementTypeSoftPanelInfo(IDataDictionary _dataDictionary) : base(_dataDictionary)
        {
            // The dictionary key must match the name under which the parameter is stored; a
            // mismatch leaves the menu unbound.
            m_MeasType = _dataDictionary.SafeGet<IEnumParameter>("Basic IQ Data Measurement Type");
            // Only the panel title comes from resources; the key labels below are fixed English
            // text.
            m_ResourceManager = new ResourceManager(typeof(FlexCapBasicMeasSetupPanelInfo));

            // Runs before the OneOfN list is built so that the key fields are no longer null when
            // they are added to it.
            InitializeSoftkeys();

            //
            // Put the references to the keys into the OneOfNInfoList collection;
            // this allows SoftPanel to handle the OneOfN selection automatically
            //
            OneOfNInfoList OneOfNInfo1 = new OneOfNInfoList();
            OneOfNInfo1.AddRange(new ISoftKeyInfo[] { m_RawData,
                                                        m_AmpPhase
                                                      });
            // Connect the parameter data object; panel will keep it up to date and in sync with the menu
            OneOfNInfo1.BindParameter = m_MeasType;

            // Registering the list is what lets the panel handle the one-of-N selection and keep
            // the bound parameter in sync.
            this.OneOfNInfoListCollection.Add(OneOfNInfo1);
        }

        private void InitializeSoftkeys()
        {
            m_RawData = SoftKeyInfoFactory.CreateInstance(m_RawData);
            m_RawData.ButtonStyle = ImmediateActionStyle.StandardButton;
            m_RawData.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_RawData.LabelText1 = "Raw IQ Data";
            m_RawData.ButtonData = ListSequencerBasicIQDataMeasType.RawIQ;
            m_RawData.KeyState = SoftKeyStates.Active;
            m_RawData.HelpContext = 35260;
            
            // Add the items and commands into the list
            Add(m_RawData);

            m_AmpPhase = SoftKeyInfoFactory.CreateInstance(m_AmpPhase);
            // Two-line style, since this key has a second label line.
            m_AmpPhase.ButtonStyle = ImmediateActionStyle.TwoLineButton;
            m_AmpPhase.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_AmpPhase.LabelText1 = "Amplitude";
            m_AmpPhase.LabelText2 = "and Phase";
            m_AmpPhase.ButtonData = ListSequencerBasicIQDataMeasType.AmpPhase;
            m_AmpPhase.KeyState = SoftKeyStates.Active;
            m_AmpPhase.HelpContext = 35260;
                
            // Add the items and commands into the list
            Add(m_AmpPhase);

            // Name and title of this soft panel
            Name = "MeasType";
            Title = m_ResourceManager.GetString("MeasType");
            // The panel and both keys share one help topic.
            HelpContext = 35260;
        }
        
    }  // CLASS BasicIQDataMeasurementTypeSoftPanelInfo
} // Namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
