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
    /// DiagramPanelInfo object. This object is registered with the framework to control 
    /// the placement and behavior of soft keys and soft panels.  See the documentation
    /// on Softkeys and SoftPanel in the IDE API documentation for more information.
    /// </summary>
    public class DiagramPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_Button1;
        private IOneOfNSelectionSoftKeyInfo m_Button2;

        private SoftPanelContainer m_CurrentSoftPanelContainer;
        public DiagramPanelInfo(IDataDictionary dd)
            : base(dd)
        {

            // Create the SoftKeys that make up this panel
            InitializeComponent();
            
            // Only two keys, Measurement and Calibration, select the "Diagram" value; the list
            // order matches the ButtonData set below.
            OneOfNInfoList nFDiagramOneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[] 
                                                                        { 
                m_Button1,
                m_Button2 
            });

            nFDiagramOneOfNList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Diagram") as IParameter;

            // Add the OneOfN group to the panel.
            this.OneOfNInfoListCollection.Add(nFDiagramOneOfNList);

            // set the button data 
            m_Button1.ButtonData = Diagram.Measurement;
            // Set after InitializeComponent, which creates the keys.
            m_Button2.ButtonData = Diagram.Calibration;


        }

        /// <summary>
        /// Unlike the context panel, no enabled-state events are hooked here, so no
        /// DisconnectEvents override is needed.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Get the uppermost soft panel container to accesses its ActiveFunctionControl.  The
            // container is responsible for providing the active function power on highlighting and
            // for updating this property when the user navigates within the panel via the Down arrow. 
            // To make the highlighting work, you should bind the ActiveFunctionControl to the parameter
            // in ConnectEvents.  This will happen after DeclareForPush calls PushSoftPanel.          
            m_CurrentSoftPanelContainer = this.ParentControl as Agilent.SA.AppCommon.SoftPanelContainer;
            ActiveFunctionControl afc = m_CurrentSoftPanelContainer.ActiveFunction;
            // Binds the active function to the same parameter as the key list so the current
            // diagram is highlighted.
            afc.SelectedObject = _dataDictionary.SafeGet<IEnumParameter>("Diagram");

        }


        private void InitializeComponent()
        {
            // ****** CREATE SOFTKEYS *******
            m_Button1 = SoftKeyInfoFactory.CreateInstance(m_Button1);
            m_Button2 = SoftKeyInfoFactory.CreateInstance(m_Button2);

            this.m_Button1.ButtonStyle = ImmediateActionStyle.Toggle;
            this.m_Button1.Enabled = true;
            this.m_Button1.HelpContext = -1;
            this.m_Button1.KeyState = SoftKeyStates.On;
            this.m_Button1.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Measurement);
            this.m_Button1.Name = "m_button1";
            this.m_Button1.Position = 0;
            this.m_Button1.UserEnabled = false;
            this.m_Button1.Visible = true;
            this.m_Button1.HelpContext = HelpContexts.NFDiagram;
            base.Add(m_Button1);

            this.m_Button2.ButtonStyle = ImmediateActionStyle.Toggle;
            this.m_Button2.Enabled = true;
            this.m_Button2.HelpContext = -1;
            this.m_Button2.KeyState = SoftKeyStates.Off;
            this.m_Button2.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Calibration);
            this.m_Button2.Name = "m_button2";
            this.m_Button2.Position = 1;
            this.m_Button2.UserEnabled = false;
            this.m_Button2.Visible = true;
            this.m_Button2.HelpContext = HelpContexts.NFDiagram;
            base.Add(m_Button2);

            this.Name = "Diagram";
            this.Title = ResourceCatalog.SoftpanelResources.DiagramTitle;
            this.HelpContext = HelpContexts.NFDiagram;            

        }
    }
}
