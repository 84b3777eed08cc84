/*
 * Presents a Fixed/Swept soft panel for the LO frequency mode, bound to the system LO mode
 * parameter or to "LOFreqMode", as chosen by a required boolean in the constructor's first
 * argument. The constructor builds the keys, binds them as a one-of-N list and assigns ExtLOMode
 * values to them. ConnectEvents then selects the matching parameter in the parent container's
 * active function.
 */
namespace Agilent.SA.Measurements.NoiseFigure
{
    using Keysight.SA.Data;
    using Agilent.SA.Types;
    using InstInterfaces = Agilent.SA.InstInterfaces;
    using SAUtilities = Agilent.SA.Utilities;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using System.Runtime.CompilerServices;

    public class LOFreqModePanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_Button1;
        private IOneOfNSelectionSoftKeyInfo m_Button2;
        private SoftPanelContainer m_CurrentSoftPanelContainer;
        private bool m_IsSystem;

        public LOFreqModePanelInfo(InstInterfaces.IDataDictionary dd, object[] parameters) : base(dd, parameters)
        {
            // parameters[0] must exist and hold a bool, or this line throws.
            bool isSystem = (bool) parameters[0];
            this.m_IsSystem = isSystem;
            this.InitializeComponent();
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { this.m_Button1, this.m_Button2 });
            if (isSystem == true)
            {
                list.BindParameter = dd.SafeGet<IEnumParameter>(Agilent.SA.Names.NFSysLOFreqMode);
            }
            else
            {
                list.BindParameter = dd.SafeGet<IEnumParameter>("LOFreqMode");
            }
            base.OneOfNInfoListCollection.Add(list);
            this.m_Button1.ButtonData = ExtLOMode.Fixed;
            this.m_Button2.ButtonData = ExtLOMode.Swept;
            // InitializeComponent has already set the name to "LO Mode", so this override must
            // come after it; the non-system panel keeps that name.
            if(isSystem==true){
                base.Name = "Sys LO Mode";
            }
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            this.m_CurrentSoftPanelContainer = base.ParentControl as SoftPanelContainer;
            ActiveFunctionControl activeFunction = this.m_CurrentSoftPanelContainer.ActiveFunction;
            // Selects the same mode parameter the keys were bound to.
            activeFunction.SelectedObject = this.m_IsSystem ? _dataDictionary.SafeGet<IEnumParameter>(Agilent.SA.Names.NFSysLOFreqMode) : _dataDictionary.SafeGet<IEnumParameter>("LOFreqMode");
        }

        private void InitializeComponent()
        {
            this.m_Button1 = (IOneOfNSelectionSoftKeyInfo) SoftKeyInfoFactory.CreateInstance(this.m_Button1);
            this.m_Button2 = (IOneOfNSelectionSoftKeyInfo) SoftKeyInfoFactory.CreateInstance(this.m_Button2);
            this.m_Button1.ButtonStyle = ImmediateActionStyle.Fixed;
            this.m_Button1.Enabled = true;
            this.m_Button1.HelpContext = -1;
            this.m_Button1.KeyState = SoftKeyStates.Title | SoftKeyStates.Term;
            this.m_Button1.SetMultilineLabels(SoftpanelResources.Fixed);
            this.m_Button1.Name = "m_button1";
            this.m_Button1.Position = 0;
            this.m_Button1.UserEnabled = false;
            this.m_Button1.Visible = true;
            this.m_Button1.HelpContext = 0x6b03;
            base.Add(this.m_Button1);
            this.m_Button2.ButtonStyle = ImmediateActionStyle.Fixed;
            this.m_Button2.Enabled = true;
            this.m_Button2.HelpContext = -1;
            this.m_Button2.KeyState = SoftKeyStates.Title;
            this.m_Button2.SetMultilineLabels(SoftpanelResources.Swept);
            this.m_Button2.Name = "m_button2";
            this.m_Button2.Position = 1;
            this.m_Button2.UserEnabled = false;
            this.m_Button2.Visible = true;
            this.m_Button2.HelpContext = 0x6b03;
            base.Add(this.m_Button2);
            base.Name = "LO Mode";
            base.Title = SoftpanelResources.LOModeTitle;
            base.HelpContext = 0x6b03;
        }
    }
}
