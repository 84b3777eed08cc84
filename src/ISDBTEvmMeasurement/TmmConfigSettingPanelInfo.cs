using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// TMM configuration settings panel
    /// </summary>
    public class TmmConfigSettingPanelInfo : SoftPanelInfo
    {
        private global::Agilent.SA.InstInterfaces.IDataDictionary m_data;

        /// <summary>
        /// The resource manager for this panel.
        /// </summary>
        private global::System.Resources.ResourceManager m_res;

        /// <summary>
        /// The super segment index key
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_superSegIndex;
       
        /// <summary>
        /// Initializes a new instance of the <see cref="TmmConfigSettingPanelInfo"/> class.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        public TmmConfigSettingPanelInfo(global::Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            m_data = data;
            // The labels and title are read from the EVMLayerSegPanelInfo resource table. The
            // resource keys used below must exist there.
            m_res = new global::System.Resources.ResourceManager(typeof(EVMLayerSegPanelInfo));
            this.InitializeLayerSegPanel();
        }

        /// <summary>
        /// Initializes the panel info.
        /// </summary>
        public void InitializeLayerSegPanel()
        {                        
            this.HelpContext = 40425;

            m_superSegIndex = Application.SoftKeyInfoFactory.CreateInstance(m_superSegIndex);
            m_superSegIndex.ButtonStyle = ActiveFunctionStyle.TwoLineOneRow;
            m_superSegIndex.LabelText1 = m_res.GetString("SuperSegLabelText1");
            m_superSegIndex.LabelText2 = m_res.GetString("IndexLabelText1");
            m_superSegIndex.UserEnabled = true; 
            m_superSegIndex.Position = 0;
            // The key edits the "TmmConfigSuperSegIndex" integer parameter directly. Its range and
            // default come from that parameter.
            m_superSegIndex.SelectedDataParameter = m_data.SafeGet<IIntParameter>("TmmConfigSuperSegIndex");
            m_superSegIndex.HelpContext = 40426;

            this.Add(m_superSegIndex);

            this.Name = "TmmConfigSettings";
            this.Title = m_res.GetString("TmmConfigSettingsTitle");

            if (m_superSegIndex != null)
            {
                // Making this key the active function means the super-segment index is ready for
                // numeric entry as soon as the panel opens.
                ActiveFunction = m_superSegIndex;
            }
        }
    }
}
