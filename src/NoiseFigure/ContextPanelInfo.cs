using System;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Application;
using Agilent.SA.Measurement.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Context panel info.  This object is registered with the framework to control 
    /// the placement and behavior of soft keys and soft panels.  See the documentation
    /// on Softkeys and SoftPanel in the IDE API documentation for more information.
    /// </summary>
    public class ContextPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_Button1;
        private IOneOfNSelectionSoftKeyInfo m_Button2;
        private IOneOfNSelectionSoftKeyInfo m_Button3;
        private IEnumParameter m_FrequencyContext;
        private SoftPanelContainer m_CurrentSoftPanelContainer;
        /// <summary>
        /// Each button mirrors the enabled state of its matching member of the "Context" parameter,
        /// so the constructor syncs once and ConnectEvents keeps them in step afterwards.
        /// </summary>
        public ContextPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            // Cached here because the enabled-state sync at the end of the constructor and the
            // event hookups both read its members.
            m_FrequencyContext = _dataDictionary.SafeGet<IEnumParameter>("Context");
            // Create the SoftKeys that make up this panel
            InitializeComponent();

            // The list order and the ButtonData below pair each key with one enum value; the bound
            // parameter's value decides which key is lit.
            OneOfNInfoList nFContextOneOfNList = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] { m_Button1,
                                             m_Button2,
                                             m_Button3 });

            nFContextOneOfNList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Context") as IParameter;

            // Add the OneOfN group to the panel.
            this.OneOfNInfoListCollection.Add(nFContextOneOfNList);

            // set the button data
            m_Button1.ButtonData = FrequencyContext.RF;
            // ButtonData must be set after InitializeComponent, since the keys are created there.
            m_Button2.ButtonData = FrequencyContext.LO;
            m_Button3.ButtonData = FrequencyContext.IF;

            // Initialize Softkeys with the default context value
            ContextPanelInfo_EnabledChanged(this, new System.EventArgs());
        }


        /// <summary>
        /// Runs after the panel is pushed, so ParentControl is set and the active function can be
        /// bound here.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Every handler added here is removed in DisconnectEvents; adding a member here
            // without removing it there would leave the panel subscribed after it is popped.
            m_FrequencyContext.Members[FrequencyContext.RF].EnabledChanged +=
                new EventHandler(ContextPanelInfo_EnabledChanged);
            m_FrequencyContext.Members[FrequencyContext.LO].EnabledChanged +=
                new EventHandler(ContextPanelInfo_EnabledChanged);
            m_FrequencyContext.Members[FrequencyContext.IF].EnabledChanged +=
                new EventHandler(ContextPanelInfo_EnabledChanged);
            // Get the uppermost soft panel container to accesses its ActiveFunctionControl.  The
            // container is responsible for providing the active function power on highlighting and
            // for updating this property when the user navigates within the panel via the Down arrow. 
            // To make the highlighting work, you should bind the ActiveFunctionControl to the parameter
            // in ConnectEvents.  This will happen after DeclareForPush calls PushSoftPanel.

            m_CurrentSoftPanelContainer = this.ParentControl as Agilent.SA.AppCommon.SoftPanelContainer;
            ActiveFunctionControl afc = m_CurrentSoftPanelContainer.ActiveFunction;
            // Binding the active function to the same parameter as the OneOfN list gives the
            // power-on highlight on the current context.
            afc.SelectedObject = _dataDictionary.SafeGet<IEnumParameter>("Context");
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_FrequencyContext.Members[FrequencyContext.RF].EnabledChanged -=
               new EventHandler(ContextPanelInfo_EnabledChanged);
            m_FrequencyContext.Members[FrequencyContext.LO].EnabledChanged -=
                 new EventHandler(ContextPanelInfo_EnabledChanged);
            m_FrequencyContext.Members[FrequencyContext.IF].EnabledChanged -=
                 new EventHandler(ContextPanelInfo_EnabledChanged);
        }


        /// <summary>
        /// HelpContext is set to -1 and then overwritten with the panel help topic, so the second
        /// assignment is the one that holds.
        /// </summary>
        private void InitializeComponent()
        {

            // CREATE SOFTKEYS
            m_Button1 = SoftKeyInfoFactory.CreateInstance(m_Button1);
            m_Button2 = SoftKeyInfoFactory.CreateInstance(m_Button2);
            m_Button3 = SoftKeyInfoFactory.CreateInstance(m_Button3);

            // **************
            // RF
            // **************
            this.m_Button1.ButtonStyle = ImmediateActionStyle.Toggle;
            this.m_Button1.Enabled = true;
            this.m_Button1.HelpContext = -1;
            this.m_Button1.KeyState = SoftKeyStates.On;
            this.m_Button1.SetMultilineLabels(ResourceCatalog.SoftpanelResources.NFFreqContextRF);
            this.m_Button1.Name = "m_button1";
            this.m_Button1.Position = 0;
            this.m_Button1.UserEnabled = false;
            this.m_Button1.Visible = true;
            this.m_Button1.HelpContext = HelpContexts.NFFreqContext;            
            base.Add(m_Button1);

            // **************
            // LO
            // **************
            this.m_Button2.ButtonStyle = ImmediateActionStyle.Toggle;
            this.m_Button2.Enabled = true;
            this.m_Button2.HelpContext = -1;
            this.m_Button2.KeyState = SoftKeyStates.Off;
            this.m_Button2.SetMultilineLabels(ResourceCatalog.SoftpanelResources.NFFreqContextLO);
            this.m_Button2.Name = "m_button2";
            this.m_Button2.Position = 1;
            this.m_Button2.UserEnabled = false;
            this.m_Button2.Visible = true;
            this.m_Button2.HelpContext = HelpContexts.NFFreqContext;            
            base.Add(m_Button2);

            // **************
            // IF
            // **************
            this.m_Button3.ButtonStyle = ImmediateActionStyle.Toggle;
            this.m_Button3.Enabled = true;
            this.m_Button3.HelpContext = -1;
            this.m_Button3.KeyState = SoftKeyStates.Off;
            this.m_Button3.SetMultilineLabels(ResourceCatalog.SoftpanelResources.NFFreqContextIF);
            this.m_Button3.Name = "m_button3";
            this.m_Button3.Position = 2;
            this.m_Button3.UserEnabled = false;
            this.m_Button3.Visible = true;
            this.m_Button3.HelpContext = HelpContexts.NFFreqContext;            
            base.Add(m_Button3);

            // **************
            // Panel
            // **************
            this.Name = "Context";
            this.Title = ResourceCatalog.SoftpanelResources.ContextTitle;
            this.HelpContext = HelpContexts.NFFreqContext;            
        }


        /// <summary>
        /// Also called directly from the constructor, so it must not depend on sender or e.
        /// </summary>
        private void ContextPanelInfo_EnabledChanged(object sender, EventArgs e)
        {
            m_Button1.Enabled = m_FrequencyContext.Members[FrequencyContext.RF].Enabled;
            m_Button2.Enabled = m_FrequencyContext.Members[FrequencyContext.LO].Enabled;
            m_Button3.Enabled = m_FrequencyContext.Members[FrequencyContext.IF].Enabled;
        }

    }
}
