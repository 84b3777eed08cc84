/*
 * Builds a soft-key panel offering three mutually exclusive distribution choices, Rayleigh, Fixed
 * and Uniform, for one enum parameter. The caller supplies the parameter's dictionary key and the
 * help ID. The constructor creates the keys, gathers them into a one-of-N list bound to that
 * parameter, and tags each key with its enum value. When events are connected, the hosting
 * container's active-function display is pointed at the same parameter.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    internal class DistributionPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_RayleighKey;
        private IOneOfNSelectionSoftKeyInfo m_FixedKey;
        private IOneOfNSelectionSoftKeyInfo m_UniformKey;
        /// <summary>
        /// Dictionary key of the enum parameter, read from args[0]; ConnectEvents reads it again,
        /// after the constructor has run.
        /// </summary>
        string m_ParameterKey = string.Empty;
        public DistributionPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            Title = "Distribution";
            // args must hold at least two items, a string key and then an int help ID; a shorter
            // array or other types throw on this line or the next.
            m_ParameterKey = (string)args[0];
            int helpID = (int)args[1];
            // The keys have to be created before the list below is built, because the three fields
            // are null until CreateSoftKeys assigns them and the array would otherwise hold nulls.
            CreateSoftKeys(helpID);

            OneOfNInfoList displayModeOneOfList = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] 
                { 
                    m_RayleighKey, 
                    m_FixedKey,
                    m_UniformKey,
                });
            m_RayleighKey.ButtonData = NoiseFigureEnums.UncertCalcDistribution.Rayleigh;
            m_FixedKey.ButtonData = NoiseFigureEnums.UncertCalcDistribution.Fixed;
            m_UniformKey.ButtonData = NoiseFigureEnums.UncertCalcDistribution.Uniform;
            // Binds the group to the same parameter that ConnectEvents later shows, with each
            // key's ButtonData as its value.
            displayModeOneOfList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(m_ParameterKey);
            OneOfNInfoListCollection.Add(displayModeOneOfList);
            HelpContext = helpID;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            SoftPanel parentPanel = (SoftPanel)this.SoftPanel;
            SoftPanelContainer softPanelContainer = parentPanel.ParentControl as SoftPanelContainer;
            // The parent is fetched with 'as', so a panel that is not hosted in a
            // SoftPanelContainer skips this step instead of throwing; the cast on the line above
            // does throw if SoftPanel is of another type.
            if (softPanelContainer != null)
            {
                ActiveFunctionControl activeFunctionControl = softPanelContainer.ActiveFunction;
                activeFunctionControl.SelectedObject = _dataDictionary.SafeGet<IEnumParameter>(m_ParameterKey);
            }
        }
        /// <summary>
        /// Keys go in at positions 0 to 2, and only Rayleigh starts out depressed.
        /// </summary>
        private void CreateSoftKeys(int helpID)
        {
            m_RayleighKey = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_RayleighKey);
            m_RayleighKey.ButtonStyle = ImmediateActionStyle.PopRelease;
            m_RayleighKey.Enabled = true;
            m_RayleighKey.KeyState = SoftKeyStates.Depressed;
            m_RayleighKey.SetMultilineLabels("Rayleigh");
            m_RayleighKey.Name = "m_RayleighKey";
            m_RayleighKey.Position = 0;
            m_RayleighKey.UserEnabled = false;
            m_RayleighKey.Visible = true;
            m_RayleighKey.HelpContext = helpID;
            Add(m_RayleighKey);

            m_FixedKey = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_FixedKey);
            m_FixedKey.ButtonStyle = ImmediateActionStyle.PopRelease;
            m_FixedKey.Enabled = true;
            m_FixedKey.KeyState = SoftKeyStates.Normal;
            m_FixedKey.SetMultilineLabels("Fixed");
            m_FixedKey.Name = "m_FixedKey";
            m_FixedKey.Position = 1;
            m_FixedKey.UserEnabled = false;
            m_FixedKey.Visible = true;
            m_FixedKey.HelpContext = helpID;
            Add(m_FixedKey);

            m_UniformKey = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_UniformKey);
            m_UniformKey.Enabled = true;
            m_UniformKey.KeyState = SoftKeyStates.Normal;
            m_UniformKey.SetMultilineLabels("Uniform\nInside Circle");
            m_UniformKey.Name = "m_UniformKey";
            m_UniformKey.Position = 2;
            m_UniformKey.UserEnabled = false;
            m_UniformKey.Visible = true;
            m_UniformKey.HelpContext = helpID;
            Add(m_UniformKey);
        }
    }
}
