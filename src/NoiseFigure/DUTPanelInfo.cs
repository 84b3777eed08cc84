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
    /// DUTPanelInfo object. This object is registered with the framework to control 
    /// the placement and behavior of soft keys and soft panels.  See the documentation
    /// on Softkeys and SoftPanel in the IDE API documentation for more information.
    /// </summary>
    public class DUTPanelInfo : SoftPanelInfo
    {
        IBooleanParameter m_2FPLicensed;
        private IOneOfNSelectionSoftKeyInfo m_Button1;
        private IOneOfNSelectionSoftKeyInfo m_Button2;
        private IOneOfNSelectionSoftKeyInfo m_Button3;
        private IOneOfNSelectionSoftKeyInfo m_Button4;
        private IEnumParameter m_DUT;
        private SoftPanelContainer m_CurrentSoftPanelContainer;

        /// <summary>
        /// The license flag must be read before InitializeComponent, which uses it to decide
        /// whether the multi-stage key is added.
        /// </summary>
        public DUTPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            m_2FPLicensed = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.NF2FPLicense);
            // Create the SoftKeys that make up this panel
            InitializeComponent();

            // All four keys are always in the list, even when the multi-stage key is not added to
            // the panel because the license flag is false.
            OneOfNInfoList nFDUTOneOfNList = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] { 
                    m_Button1,
                    m_Button2, 
                    m_Button3,
                    m_Button4 });
            m_Button1.ButtonData = DUTTypes.Amplifier;
            m_Button2.ButtonData = DUTTypes.DownConverter;
            m_Button3.ButtonData = DUTTypes.UpConverter;
            m_Button4.ButtonData = DUTTypes.MultiStageConverter;

            m_DUT = _dataDictionary.SafeGet<IEnumParameter>("DUT");
            // The same parameter object is reused for the active function in ConnectEvents.
            nFDUTOneOfNList.BindParameter = m_DUT;
            // Add the OneOfN group to the panel.
            this.OneOfNInfoListCollection.Add(nFDUTOneOfNList);

        }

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
            afc.SelectedObject = m_DUT;


        }



        private void InitializeComponent()
        {
            // CREATE SOFTKEYS
            m_Button1 = SoftKeyInfoFactory.CreateInstance(m_Button1);
            m_Button2 = SoftKeyInfoFactory.CreateInstance(m_Button2);
            m_Button3 = SoftKeyInfoFactory.CreateInstance(m_Button3);
            m_Button4 = SoftKeyInfoFactory.CreateInstance(m_Button4);

            // **************
            // Amplifier
            // **************
            this.m_Button1.ButtonStyle = ImmediateActionStyle.Toggle;
            this.m_Button1.Enabled = true;
            this.m_Button1.HelpContext = -1;
            this.m_Button1.KeyState = SoftKeyStates.On;
            this.m_Button1.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Amplifier);
            this.m_Button1.Name = "m_button1";
            this.m_Button1.Position = 0;
            this.m_Button1.UserEnabled = false;
            this.m_Button1.Visible = true;
            this.m_Button1.HelpContext = HelpContexts.NFDUT;                        
            base.Add(m_Button1);

            // **************
            // DownConverter
            // **************
            this.m_Button2.ButtonStyle = ImmediateActionStyle.RadioButton;
            this.m_Button2.Enabled = true;
            this.m_Button2.HelpContext = -1;
            this.m_Button2.KeyState = SoftKeyStates.Off;
            this.m_Button2.SetMultilineLabels(ResourceCatalog.SoftpanelResources.DownConv);
            this.m_Button2.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.OneStage);
            this.m_Button2.Name = "m_button2";
            this.m_Button2.Position = 1;
            this.m_Button2.UserEnabled = false;
            this.m_Button2.Visible = true;
            this.m_Button2.HelpContext = HelpContexts.NFDUT;                        
            base.Add(m_Button2);

            // **************
            // UpConverter
            // **************
            this.m_Button3.ButtonStyle = ImmediateActionStyle.RadioButton;
            this.m_Button3.Enabled = true;
            this.m_Button3.HelpContext = -1;
            this.m_Button3.KeyState = SoftKeyStates.Off;
            this.m_Button3.SetMultilineLabels(ResourceCatalog.SoftpanelResources.UpConv);
            this.m_Button3.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.OneStage);

            this.m_Button3.Name = "m_button3";
            this.m_Button3.Position = 2;
            this.m_Button3.UserEnabled = false;
            this.m_Button3.Visible = true;
            this.m_Button3.HelpContext = HelpContexts.NFDUT;                        
            base.Add(m_Button3);

            // **************
            // MultistageConverter
            // **************
            this.m_Button4.ButtonStyle = ImmediateActionStyle.RadioButton;
            this.m_Button4.Enabled = true;
            this.m_Button4.HelpContext = -1;
            this.m_Button4.KeyState = SoftKeyStates.On;
            this.m_Button4.SetMultilineLabels(ResourceCatalog.SoftpanelResources.MutiStageConverter);
            this.m_Button4.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.MultiStage);
            this.m_Button4.Name = "m_button4";
            this.m_Button4.Position = 3;
            this.m_Button4.UserEnabled = false;
            this.m_Button4.Visible = true;
            if (m_2FPLicensed.Value == true)
                base.Add(m_Button4);


            // **************
            // Panel
            // **************
            this.Name = "DUT";
            this.Title = ResourceCatalog.SoftpanelResources.DutTitle;
            this.HelpContext = HelpContexts.NFDUT;            
        }

    }
}
