using Agilent.CommonUtilities.UI;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph;
using Agilent.SA.InstConfInterfaces;
using Agilent.SA.InstInterfaces;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Text;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// SoftPanelInfo class
    /// </summary>
    internal class BasicDiscretePAvTCommonFilterTypePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Filter type enum parameter data.
        /// </summary>
        private IEnumParameter m_FilterType;
        /// <summary>
        /// To get the string from the resource file according to the current CultureInfo.
        /// </summary>
        private ResourceManager m_ResourceManager;

        /// <summary>
        /// Softkeys
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_Gaussian;
        protected IOneOfNSelectionSoftKeyInfo m_FlatTop;

        protected IOneOfNSelectionSoftKeyInfo m_RRC;

        protected IOneOfNSelectionSoftKeyInfo m_ShortNyquist;

        /// <summary>
        /// New instance of <see cref="BasicDiscretePAvTCommonFilterTypePanelInfo"/> class.
        /// </summary>
        /// <param name="_dataDictionary">The dictionary of the data parameter</param>
        /// <param name="ConstructorArgs"> The IEnumParameter: FilterType</param>
        public BasicDiscretePAvTCommonFilterTypePanelInfo(IDataDictionary _dataDictionary, object[] ConstructorArgs) : base(_dataDictionary)
        {
            // The resource lookup uses the setup panel's type, so the "Gaussian", "FlatTop",
            // "RRC_Label1", "RRC_Label2", "ShortNyquist" and "FilterType" keys must exist in that
            // panel's resources; a missing key gives a null label rather than an error.
            m_ResourceManager = new ResourceManager(typeof(FlexCapBasicMeasSetupPanelInfo));

            // The caller must pass the filter type parameter as the first constructor argument,
            // since it is cast without a check; any other type there throws an
            // InvalidCastException.
            m_FilterType = (IEnumParameter)ConstructorArgs[0];

            // Keys are created before the OneOfN list is built, because the list takes the field
            // references as they stand at that moment and would otherwise hold nulls.
            InitializeSoftkeys();

            //
            // Put the references to the keys into the OneOfNInfoList collection;
            // this allows SoftPanel to handle the OneOfN selection automatically
            //
            OneOfNInfoList OneOfNInfo1 = new OneOfNInfoList();
            // Each key's ButtonData must be a value of the bound parameter's enum, so that the
            // panel can match the stored value to one key.
            OneOfNInfo1.AddRange(new ISoftKeyInfo[] { m_Gaussian, 
                                                      m_FlatTop, 
                                                      m_RRC,
                                                      m_ShortNyquist});

            // Connect the parameter data object; panel will keep it up to date and in sync with the menu
            OneOfNInfo1.BindParameter = m_FilterType;

            // Without this registration the keys are shown but the selection is neither
            // highlighted nor written back to the parameter.
            this.OneOfNInfoListCollection.Add(OneOfNInfo1);
        }

        /// <summary>
        /// Protected so a derived panel can rebuild the keys; the Add order here sets the order of
        /// the keys on the menu.
        /// </summary>
        protected void InitializeSoftkeys()
        {
            //Gaussian
            m_Gaussian = SoftKeyInfoFactory.CreateInstance(m_Gaussian);
            m_Gaussian.ButtonStyle = ImmediateActionStyle.StandardButton;
            m_Gaussian.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_Gaussian.LabelText1 = m_ResourceManager.GetString("Gaussian");
            m_Gaussian.ButtonData = ListSequencerBandwidthFilterType.Gaussian;
            m_Gaussian.KeyState = SoftKeyStates.Active;
            m_Gaussian.HelpContext = 0;

            // Add the items and commands into the list
            Add(m_Gaussian);

            //Flat Top
            m_FlatTop = SoftKeyInfoFactory.CreateInstance(m_FlatTop);
            m_FlatTop.ButtonStyle = ImmediateActionStyle.StandardButton;
            m_FlatTop.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_FlatTop.LabelText1 = m_ResourceManager.GetString("FlatTop");
            m_FlatTop.ButtonData = ListSequencerBandwidthFilterType.FlatTop;
            m_FlatTop.KeyState = SoftKeyStates.Active;
            m_FlatTop.HelpContext = 0;

            // Add the items and commands into the list
            Add(m_FlatTop);


            //RRC
            m_RRC = SoftKeyInfoFactory.CreateInstance(m_RRC);
            // Three-line style, since the RRC key carries two label lines.
            m_RRC.ButtonStyle = ImmediateActionStyle.ThreeLineButton;
            m_RRC.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_RRC.LabelText1 = m_ResourceManager.GetString("RRC_Label1");
            m_RRC.LabelText2 = m_ResourceManager.GetString("RRC_Label2");
            // RRC maps to RRCNotDefined, so picking RRC stores that value instead of an RRC value
            // with a defined setting.
            m_RRC.ButtonData = ListSequencerBandwidthFilterType.RRCNotDefined;
            m_RRC.KeyState = SoftKeyStates.Active;
            m_RRC.HelpContext = 0;

            // Add the items and commands into the list
            Add(m_RRC);

            //ShortNyquist
            m_ShortNyquist = SoftKeyInfoFactory.CreateInstance(m_ShortNyquist);
            m_ShortNyquist.ButtonStyle = ImmediateActionStyle.StandardButton;
            m_ShortNyquist.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_ShortNyquist.LabelText1 = m_ResourceManager.GetString("ShortNyquist");
            m_ShortNyquist.ButtonData = ListSequencerBandwidthFilterType.ShortNyquist;
            m_ShortNyquist.KeyState = SoftKeyStates.Active;
            m_ShortNyquist.HelpContext = 0;

            // Add the items and commands into the list
            Add(m_ShortNyquist);

            // Name and title of this soft panel
            Name = "FilterType";
            // The title is read from the same resource file and carries the same missing-key rule
            // as the labels.
            Title = m_ResourceManager.GetString("FilterType");
        }
        
    }  // CLASS BasicDiscretePAvTCommonFilterTypePanelInfo
} // Namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
