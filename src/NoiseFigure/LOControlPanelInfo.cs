/*
 * Presents a two-key On/Off soft panel for a boolean LO control setting, bound either to the
 * system downconverter parameter or to "LOControlOnOff", depending on a flag passed in the
 * constructor's arguments. The constructor builds and styles the keys, groups them into a one-of-N
 * list bound to the chosen parameter, and gives the keys the values true and false. ConnectEvents
 * later points the parent container's active function at the same parameter.
 */
namespace Agilent.SA.Measurements.NoiseFigure
{
    using Keysight.SA.Data;
    using InstInterfaces = Agilent.SA.InstInterfaces;
    using SAUtilities = Agilent.SA.Utilities;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using System.Windows.Forms;
    using System.Runtime.CompilerServices;

    public class LOControlPanelInfo : SoftPanelInfo
    {
        private bool m_IsSysDownconv;
        private IOneOfNSelectionSoftKeyInfo m_Button1;
        private IOneOfNSelectionSoftKeyInfo m_Button2;
        private SoftPanelContainer m_CurrentSoftPanelContainer;

        public LOControlPanelInfo(InstInterfaces.IDataDictionary dd, object[] parameters) : base(dd, parameters)
        {
            // Only a one-element array sets the flag; any other length leaves it false, so the
            // non-system parameter is bound.
            if (parameters.Length == 1)
            {
                m_IsSysDownconv = (bool) parameters[0];
            }
            this.InitializeComponent();
            // The keys exist only after InitializeComponent has run, so the list must be built
            // after that call.
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { this.m_Button1, this.m_Button2 });
            if (m_IsSysDownconv == true)
            {
                list.BindParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SysLOControlOnOff);
            }
            else
            {
                list.BindParameter = _dataDictionary.SafeGet<IBooleanParameter>("LOControlOnOff");
            }
            base.OneOfNInfoListCollection.Add(list);
            this.m_Button1.ButtonData = true;
            this.m_Button2.ButtonData = false;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            this.m_CurrentSoftPanelContainer = base.ParentControl as SoftPanelContainer;
            ActiveFunctionControl activeFunction = this.m_CurrentSoftPanelContainer.ActiveFunction;
            activeFunction.SelectedObject = (this.m_IsSysDownconv == true) ? _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SysLOControlOnOff) : _dataDictionary.SafeGet<IBooleanParameter>("LOControlOnOff");
        }

        private void InitializeComponent()
        {
            this.m_Button1 = (IOneOfNSelectionSoftKeyInfo) SoftKeyInfoFactory.CreateInstance(this.m_Button1);
            this.m_Button2 = (IOneOfNSelectionSoftKeyInfo) SoftKeyInfoFactory.CreateInstance(this.m_Button2);
            this.m_Button1.ButtonStyle = ImmediateActionStyle.Fixed;
            this.m_Button1.Enabled = true;
            this.m_Button1.HelpContext = -1;
            this.m_Button1.KeyState = SoftKeyStates.Title | SoftKeyStates.Term;
            this.m_Button1.SetMultilineLabels(SoftpanelResources.On);
            this.m_Button1.Position = 0;
            this.m_Button1.UserEnabled = false;
            this.m_Button1.Visible = true;
            this.m_Button1.HelpContext = 0x6b0f;
            base.Add(this.m_Button1);
            this.m_Button2.ButtonStyle = ImmediateActionStyle.Fixed;
            this.m_Button2.Enabled = true;
            this.m_Button2.HelpContext = -1;
            this.m_Button2.KeyState = SoftKeyStates.Title;
            this.m_Button2.SetMultilineLabels(SoftpanelResources.Off);
            this.m_Button2.Name = "m_button2";
            this.m_Button2.Position = 1;
            this.m_Button2.UserEnabled = false;
            this.m_Button2.Visible = true;
            this.m_Button2.HelpContext = 0x6b0f;
            base.Add(this.m_Button2);
            if (m_IsSysDownconv == true)
            {
                base.Name = "Sys LO Control";
            }
            else
            {
                base.Name = "LO Control";
            }
            base.Title = SoftpanelResources.LOControlTitle;
            base.HelpContext = 0x6b0f;
        }
    }
}
