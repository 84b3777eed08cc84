/*
 * Builds a two-key On/Off panel bound to the "SysDownConv" boolean parameter. Both keys form one
 * one-of-N group, in which On carries true and Off carries false. When events connect, the
 * parameter becomes the active function of the containing soft panel.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.NoiseFigure
{
    public class SysDownConvPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_Button1;
        private IOneOfNSelectionSoftKeyInfo m_Button2;

        private SoftPanelContainer m_CurrentSoftPanelContainer;
                
        public SysDownConvPanelInfo(IDataDictionary dd) : base(dd)
        {
            InitializeComponent();
            OneOfNInfoList enables = new OneOfNInfoList(m_Button1, m_Button2);
            enables.BindParameter = _dataDictionary.SafeGet<IBooleanParameter>("SysDownConv");
            OneOfNInfoListCollection.Add(enables);

            m_Button1.ButtonData = true;
            m_Button2.ButtonData = false;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // ParentControl is cast with as and then dereferenced, so the panel must sit in a
            // SoftPanelContainer when events connect.
            m_CurrentSoftPanelContainer = ParentControl as SoftPanelContainer;
            ActiveFunctionControl currentActiveFunction = m_CurrentSoftPanelContainer.ActiveFunction;
            currentActiveFunction.SelectedObject = _dataDictionary.SafeGet<IBooleanParameter>("SysDownConv");
        }

        private void InitializeComponent()
        {
            m_Button1 = SoftKeyInfoFactory.CreateInstance(m_Button1);
            m_Button2 = SoftKeyInfoFactory.CreateInstance(m_Button2);

            m_Button1.ButtonStyle = ImmediateActionStyle.Normal;
            m_Button1.Enabled = true;
            m_Button1.HelpContext = -1;
            m_Button1.KeyState = SoftKeyStates.ON;
            m_Button1.SetMultilineLabels(SoftpanelResources.On);
            m_Button1.Name = "m_button1";
            m_Button1.Position = 0;
            m_Button1.UserEnabled = false;
            m_Button1.Visible = true;
            m_Button1.HelpContext = 27394;
            this.Add(m_Button1);
            
			m_Button2.ButtonStyle = ImmediateActionStyle.Normal;
            m_Button2.Enabled = true;
            m_Button2.HelpContext = -1;
            m_Button2.KeyState = SoftKeyStates.OFF;
            m_Button2.SetMultilineLabels(SoftpanelResources.Off);
            m_Button2.Name = "m_button2";
            m_Button2.Position = 1;
            m_Button2.UserEnabled = false;
            m_Button2.Visible = true;
            m_Button2.HelpContext = 27394;
            this.Add(m_Button2);
            
            Name = "SysDownconv";
            Title = SoftpanelResources.SysDownConvTitle;
            HelpContext = 27394;
        }
    }
}
