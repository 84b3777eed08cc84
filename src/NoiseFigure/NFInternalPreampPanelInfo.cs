/*
 * Builds the internal preamp soft panel from an Auto key bound to the "Internal Preamp Auto"
 * boolean and an On/Off one-of-N pair bound to the "Internal Preamp" boolean.
 */
namespace Agilent.SA.Measurements.NoiseFigure
{
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;
   
    public class NFInternalPreampPanelInfo : SoftPanelInfo
    {
        private IAutoSoftKeyInfo m_Auto;
        private IOneOfNSelectionSoftKeyInfo m_On;
        private IOneOfNSelectionSoftKeyInfo m_Off;

        public NFInternalPreampPanelInfo(IDataDictionary dic)
            :base(dic)
        {
            InitializeComponent();

            // Only On and Off belong to the group; Auto uses its own boolean binding.
            var oneOfNInfoList = new OneOfNInfoList(m_On, m_Off);
            oneOfNInfoList.BindParameter = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            OneOfNInfoListCollection.Add(oneOfNInfoList);

            // Choosing a key in the group corresponds to On for true and Off for false.
            m_On.ButtonData = true;
            m_Off.ButtonData = false;

            Name = "InternalPreampPanel";
            Title = ResourceCatalog.SoftpanelResources.InternalPreampTitle;
            HelpContext = 27544;
        }

        private void InitializeComponent()
        {
            this.m_Auto = SoftKeyInfoFactory.CreateInstance(m_Auto);
            this.m_On = SoftKeyInfoFactory.CreateInstance(m_On);
            this.m_Off = SoftKeyInfoFactory.CreateInstance(m_Off);
          
            // m_Auto
            this.m_Auto.ButtonStyle = ImmediateActionStyle.Normal;
            this.m_Auto.Enabled = true;
            this.m_Auto.HelpContext = 28078;
            this.m_Auto.KeyState = SoftKeyStates.Normal;
            this.m_Auto.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Auto);
            this.m_Auto.Name = "m_Auto";
            this.m_Auto.UserEnabled = false;
            this.m_Auto.Visible = true;
            this.m_Auto.Position = 0;
            m_Auto.SelectedBooleanParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Internal Preamp Auto");
            m_Auto.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Add(m_Auto);
            // m_On
            this.m_On.ButtonStyle = ImmediateActionStyle.Normal;
            this.m_On.Enabled = true;
            this.m_On.HelpContext = 28079;
            this.m_On.KeyState = SoftKeyStates.Selected;
            this.m_On.SetMultilineLabels(ResourceCatalog.SoftpanelResources.On);
            this.m_On.Name = "m_On";
            this.m_On.Position = 1;
            this.m_On.UserEnabled = false;
            this.m_On.BranchContext = SoftPanelInfo.ReturnToPrevious;
            this.m_On.Visible = true;
            Add(m_On);
            // m_Off
            this.m_Off.ButtonStyle = ImmediateActionStyle.Normal;
            this.m_Off.Enabled = true;
            this.m_Off.HelpContext = 28080;
            this.m_Off.KeyState = SoftKeyStates.Normal;
            this.m_Off.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Off);
            this.m_Off.Name = "m_Off";
            this.m_Off.Position = 2;
            this.m_Off.UserEnabled = false;
            this.m_Off.BranchContext = SoftPanelInfo.ReturnToPrevious;
            this.m_Off.Visible = true;
            Add(m_Off);
        }
    }
}
