using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System;
using System.Resources;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// SoftPanelInfo class
    /// </summary>
    internal class BasicDiscretePAvTMeasurementTypeSoftPanelInfo : SoftPanelInfo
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
        private IOneOfNSelectionSoftKeyInfo m_Step;
        private IOneOfNSelectionSoftKeyInfo m_AmpPhase;
        private IOneOfNSelectionSoftKeyInfo m_Both;

        /// <summary>
        /// New instance of <see cref="BasicDiscretePAvTMeasurementTypeSoftPanelInfo"/> class.
        /// </summary>
        /// <param name="_dataDictionary">The dictionary of the data parameter</param>
        public BasicDiscretePAvTMeasurementTypeSoftPanelInfo(IDataDictionary _dataDictionary) : base(_dataDictionary)
        {
            // The dictionary key must match the stored parameter name exactly or the menu has
            // nothing to bind to.
            m_MeasType = _dataDictionary.SafeGet<IEnumParameter>("Basic Discrete PAvT Measurement Type");
            m_ResourceManager = new ResourceManager(typeof(FlexCapBasicMeasSetupPanelInfo));

            // Keys must exist before they are put into the OneOfN list below.
            InitializeSoftkeys();

            //
            // Put the references to the keys into the OneOfNInfoList collection;
            // this allows SoftPanel to handle the OneOfN selection automatically
            //
            OneOfNInfoList OneOfNInfo1 = new OneOfNInfoList();
            // Each key's ButtonData is matched against the bound enum value to decide which key
            // shows as selected.
            OneOfNInfo1.AddRange(new ISoftKeyInfo[] { m_Step,
                                                        m_AmpPhase,
                                                        m_Both
                                                      });
            // Connect the parameter data object; panel will keep it up to date and in sync with the menu
            OneOfNInfo1.BindParameter = m_MeasType;

            this.OneOfNInfoListCollection.Add(OneOfNInfo1);
        }

        private void InitializeSoftkeys()
        {
            m_Step = SoftKeyInfoFactory.CreateInstance(m_Step);
            m_Step.ButtonStyle = ImmediateActionStyle.StandardButton;
            m_Step.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_Step.LabelText1 = "Step";
            m_Step.ButtonData = ListSequencerBasicDiscretePAvTMeasType.Step;
            m_Step.KeyState = SoftKeyStates.Active;
            // Every key and the panel use -1 as the help context, unlike the other panels, which
            // use 0 or a topic number.
            m_Step.HelpContext = -1;
            
            // Add the items and commands into the list
            Add(m_Step);

            m_AmpPhase = SoftKeyInfoFactory.CreateInstance(m_AmpPhase);
            m_AmpPhase.ButtonStyle = ImmediateActionStyle.TwoLineButton;
            m_AmpPhase.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_AmpPhase.LabelText1 = "Amplitude";
            m_AmpPhase.LabelText2 = "and Phase";
            m_AmpPhase.ButtonData = ListSequencerBasicDiscretePAvTMeasType.AmpPhase;
            m_AmpPhase.KeyState = SoftKeyStates.Active;
            m_AmpPhase.HelpContext = -1;
                
            // Add the items and commands into the list
            Add(m_AmpPhase);

            m_Both = SoftKeyInfoFactory.CreateInstance(m_Both);
            // Three-line style although "Both" has only one label line.
            m_Both.ButtonStyle = ImmediateActionStyle.ThreeLineButton;
            m_Both.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_Both.LabelText1 = "Both";
            m_Both.ButtonData = ListSequencerBasicDiscretePAvTMeasType.Both;
            m_Both.KeyState = SoftKeyStates.Active;
            m_Both.HelpContext = -1;

            // Add the items and commands into the list
            Add(m_Both);

            // Name and title of this soft panel
            Name = "MeasType";
            Title = m_ResourceManager.GetString("MeasType");
            HelpContext = -1;
        }
        
    }  // CLASS BasicDiscretePAvTMeasurementTypeSoftPanelInfo
} // Namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
