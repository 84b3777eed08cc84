using System;
using System.Text;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Types;
using System.Resources;
using Agilent.SA.PlatformDatabase;
using MeasEVM;
using Agilent.SA.AppCommon;
using Agilent.SA.Vsa.DVB;
using Agilent.Vsa.StepsBuilder2.ImplBase;
using Agilent.SA.Vsa.LTE.UI.ObjectModel;
using Agilent.SA.Vsa.LTE.UI;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor;
using Keysight.SA.InstConfInterfaces;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    /// <summary>
    /// A Soft Panel Info for the View and Display panel of the digital video measurement.
    /// </summary>
    public class EVMViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        #region Private fields
        // The controls in the Front Panel Key Mode user interface
        // section
        private IOneOfNSelectionBranchSoftKeyInfo m_IQPolarConstView;
        private IOneOfNSelectionSoftKeyInfo m_IQErrorView;
        private IOneOfNSelectionBranchSoftKeyInfo m_FreqResponseView;
        private IOneOfNSelectionBranchSoftKeyInfo m_ImpulseRespView;
        private IOneOfNSelectionSoftKeyInfo m_TPSDecodingView;       
        private IOneOfNSelectionSoftKeyInfo m_MERvsTimeView;
        private IOneOfNSelectionSoftKeyInfo m_BERResultView;
        private IOneOfNSelectionSoftKeyInfo m_DVBNumericResultView;   
        #endregion Private fields

        #region Public constructor
        /// <summary>
        /// Constructor for the instance.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        /// <param name="args">The panel arguments.</param>
        /// <remarks>Initializes and binds the soft panel.</remarks>
        public EVMViewDisplayPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // The first page must be built before AddPageBreak and the second after it. Reordering
            // these calls moves the keys to the other page.
            InitializePanelInfo1();
            // Now add the group break for the second group below on the softkey
            AddPageBreak();

            // InitializePanelInfo2 sets ActiveContext to the same handler as InitializePanelInfo1.
            // The second assignment replaces the first.
            InitializePanelInfo2();

            // Set the HelpContext for Display menu (the Display softkey is the "Parent" of this soft panel)
            ((ISoftKeyInfo)Display).HelpContext = (uint)EVMElementHelpContext.EVMDig_Display_Context;
            // Set the HelpContext for View Menu (set to Menu's context for the View/Display menu panel).
            this.HelpContext = (uint)EVMElementHelpContext.EVMDig_ViewDisplayMenuHelpContext;

            // Bind the data
            BindData();
        } // EvmViewDisplayPanelInfo
        /// <summary>
        /// Creates and adds the first group of view softkeys.
        /// </summary>
        public void InitializePanelInfo1()
        {
            // Keys are looked up from resources keyed by this type, so the label and title names
            // used below must exist there.
            ResourceManager resourceManager = new ResourceManager(typeof(EVMViewDisplayPanelInfo));
            //Initialize soft keys
            m_IQPolarConstView = SoftKeyInfoFactory.CreateInstance(m_IQPolarConstView);
            m_IQErrorView = SoftKeyInfoFactory.CreateInstance(m_IQErrorView);
            m_FreqResponseView = SoftKeyInfoFactory.CreateInstance(m_FreqResponseView);
            m_ImpulseRespView = SoftKeyInfoFactory.CreateInstance(m_ImpulseRespView);
            m_TPSDecodingView = SoftKeyInfoFactory.CreateInstance(m_TPSDecodingView);
            

            // Set initial states etc.
            m_IQPolarConstView.ButtonStyle = BranchStyle.Screen;
            m_IQPolarConstView.LabelText1 = resourceManager.GetString("IQPolarConstLabelText1");
            m_IQPolarConstView.LabelText2 = resourceManager.GetString("IQPolarConstLabelText2");
            m_IQPolarConstView.UserEnabled = true;
            m_IQPolarConstView.Enabled = true;
            m_IQPolarConstView.KeyState = SoftKeyStates.Off;
            m_IQPolarConstView.SelectedKeyState = false; 
            m_IQPolarConstView.Name = "m_IQPolarButton";
            m_IQPolarConstView.Visible = true;
            // Pressing this key selects the I/Q polar view and opens the carrier-number settings
            // submenu as a branch.
            m_IQPolarConstView.BranchContext = new SoftPanelActivationInfo(typeof(CarrierNumSettingsPanelInfo));
            m_IQPolarConstView.Position = 1;
            // ButtonData is the enum value this key stands for in the "DispViewType" one-of-N list
            // bound in BindData.
            m_IQPolarConstView.ButtonData = ViewType.IQPolar;
            m_IQPolarConstView.HelpContext = (uint)EVMElementHelpContext.EVMDig_IQPolarView_Context;

            // Set initial states etc.
            m_IQErrorView.ButtonStyle = ImmediateActionStyle.ScreenSupplemental;
            m_IQErrorView.LabelText1 = resourceManager.GetString("IQErrorLabelText1");
            m_IQErrorView.SupplementalText = resourceManager.GetString("IQErrorSupplementalText");
            m_IQErrorView.UserEnabled = true;
            m_IQErrorView.Enabled = true;
            m_IQErrorView.KeyState = SoftKeyStates.Off;
            m_IQErrorView.SelectedKeyState = false;
            m_IQErrorView.Name = "m_IQErrorButton";
            m_IQErrorView.Visible = true;
            m_IQErrorView.Position = 2;
            m_IQErrorView.ButtonData = ViewType.IQError;
            m_IQErrorView.HelpContext = (uint)EVMElementHelpContext.EVMDig_IQErrorView_Context;

            // Set initial states etc.
            m_FreqResponseView.ButtonStyle = BranchStyle.FreqResponse;
            m_FreqResponseView.LabelText1 = resourceManager.GetString("FreqRespLabelText1");
            m_FreqResponseView.LabelText2 = resourceManager.GetString("FreqRespLabelText2");
            m_FreqResponseView.LabelText3 = resourceManager.GetString("FreqRespLabelText3");
            m_FreqResponseView.UserEnabled = true;
            m_FreqResponseView.Enabled = true;
            m_FreqResponseView.KeyState = SoftKeyStates.Off;
            m_FreqResponseView.SelectedKeyState = false;
            m_FreqResponseView.Name = "m_FreqRespButton";
            m_FreqResponseView.Visible = true;
            // The frequency-response key branches to its own settings panel as well as selecting
            // the view.
            m_FreqResponseView.BranchContext = new SoftPanelActivationInfo(typeof(CFRViewSettingPanelInfo));
            m_FreqResponseView.Position = 3;
            m_FreqResponseView.ButtonData = ViewType.FreqResp;
            m_FreqResponseView.HelpContext = (uint)EVMElementHelpContext.EVMDig_FreqResponseView_Context;

            // Set initial states etc.
            m_ImpulseRespView.ButtonStyle = BranchStyle.FreqResponse;
            m_ImpulseRespView.LabelText1 = resourceManager.GetString("ImpulseRespLabelText1");
            m_ImpulseRespView.LabelText2 = resourceManager.GetString("ImpulseRespLabelText2");
            m_ImpulseRespView.LabelText3 = resourceManager.GetString("ImpulseRespLabelText3");
            m_ImpulseRespView.UserEnabled = true;
            m_ImpulseRespView.Enabled = true;
            m_ImpulseRespView.KeyState = SoftKeyStates.Off;
            m_ImpulseRespView.SelectedKeyState = false;
            m_ImpulseRespView.Name = "m_ImpulseRespButton";
            m_ImpulseRespView.Visible = true;
            // The impulse-response key branches to the impulse-response settings panel.
            m_ImpulseRespView.BranchContext = new SoftPanelActivationInfo(typeof(CIRPanelInfo));
            m_ImpulseRespView.Position = 4;
            m_ImpulseRespView.ButtonData = ViewType.ImpulseResp;
            m_ImpulseRespView.HelpContext = (uint)EVMElementHelpContext.EVMDig_ImpulseResponseView_Context;

            // Set initial states etc.
            m_TPSDecodingView.ButtonStyle = ImmediateActionStyle.Screen;
            m_TPSDecodingView.LabelText1 = resourceManager.GetString("TPSDecodingLabelText1");           
            m_TPSDecodingView.UserEnabled = true;
            m_TPSDecodingView.Enabled = true;
            m_TPSDecodingView.KeyState = SoftKeyStates.Off;
            m_TPSDecodingView.SelectedKeyState = false;
            m_TPSDecodingView.Name = "m_TPSDecodingButton";
            m_TPSDecodingView.Visible = true;
            m_TPSDecodingView.Position = 5;            
            m_TPSDecodingView.ButtonData = ViewType.TPSDecoding;        
            m_TPSDecodingView.HelpContext = (uint)EVMElementHelpContext.EVMDig_TPSDecoding_Context;
            
            // Add the SoftKeyInfo objects to this softpanel
            this.Add(m_IQPolarConstView);
            this.Add(m_IQErrorView);
            this.Add(m_FreqResponseView);
            this.Add(m_ImpulseRespView);
            this.Add(m_TPSDecodingView);
            

            // Set the title of this display page panel.
            this.Title = resourceManager.GetString("Title");

            // Set the name of the panel
            this.Name = "View/Display";
            // OnActiveContext has an empty body, so activating the panel has no side effects here.
            this.ActiveContext = new EventHandler(OnActiveContext);
        }
        /// <summary>
        /// This continues the init.
        /// </summary>
        public void InitializePanelInfo2()
        {
            // A second ResourceManager is created because this method does not share local state
            // with InitializePanelInfo1.
            ResourceManager resourceManager = new ResourceManager(typeof(EVMViewDisplayPanelInfo));
            m_MERvsTimeView = SoftKeyInfoFactory.CreateInstance(m_MERvsTimeView);
            m_BERResultView = SoftKeyInfoFactory.CreateInstance(m_BERResultView);
            m_DVBNumericResultView = SoftKeyInfoFactory.CreateInstance(m_DVBNumericResultView);
            // Set initial states etc.
            m_BERResultView.ButtonStyle = ImmediateActionStyle.Screen;
            m_BERResultView.LabelText1 = resourceManager.GetString("BERResultLabelText1");
            m_BERResultView.UserEnabled = true;
            m_BERResultView.Enabled = true;
            m_BERResultView.KeyState = SoftKeyStates.Off;
            m_BERResultView.SelectedKeyState = false;
            m_BERResultView.Name ="m_BERResultView";
            m_BERResultView.Visible = true;
            // Position restarts at 0 because these keys sit on the second softkey page, after the
            // page break the constructor adds. Positions are page-relative: BER 0, MER vs Time 1,
            // Numeric 2.
            m_BERResultView.Position = 0;
            m_BERResultView.ButtonData = ViewType.BERView;
            m_BERResultView.HelpContext = (uint)EVMElementHelpContext.EVMDig_BERView_Context;

            // Position 2 places the numeric-results key last on the second page, after MER vs Time
            // at position 1.
            m_DVBNumericResultView.ButtonStyle = ImmediateActionStyle.Screen;
            m_DVBNumericResultView.LabelText1 = resourceManager.GetString("NumericResultLabelText1");
            m_DVBNumericResultView.UserEnabled = true;
            m_DVBNumericResultView.Enabled = true;
            m_DVBNumericResultView.KeyState = SoftKeyStates.Off;
            m_DVBNumericResultView.SelectedKeyState = false;
            m_DVBNumericResultView.Name ="m_DVBNumericResultButton";
            m_DVBNumericResultView.Visible = true;
            // Positions on this page must not collide: 0, 1 and 2 are in use.
            m_DVBNumericResultView.Position = 2; 
            m_DVBNumericResultView.ButtonData = ViewType.DVBNumericResult;
            m_DVBNumericResultView.HelpContext = (uint)EVMElementHelpContext.EVMDig_DVBNumericResult_Context;
           
            // Set initial states etc.
            m_MERvsTimeView.ButtonStyle = ImmediateActionStyle.Screen;
            m_MERvsTimeView.LabelText1 = resourceManager.GetString("MERvsTimeLabelText1");
            m_MERvsTimeView.KeyState = SoftKeyStates.Off;
            m_MERvsTimeView.SelectedKeyState = false;
            m_MERvsTimeView.Name = "m_MERvsTimeView";
            m_MERvsTimeView.UserEnabled = true;
            m_MERvsTimeView.Enabled = true;
            m_MERvsTimeView.Visible = true;
            m_MERvsTimeView.Position = 1;
            m_MERvsTimeView.ButtonData = ViewType.MERvsTimeView;
            m_MERvsTimeView.HelpContext = (uint)EVMElementHelpContext.EVMDig_MERvsTimeView_Context;

            // Add the SoftKeyInfo objects to this softpanel
            this.Add(m_BERResultView);
            // The keys are added in the order BER, MER, Numeric. Their on-screen order comes from
            // Position, not from the order of Add.
            this.Add(m_MERvsTimeView);
            this.Add(m_DVBNumericResultView);

            this.ActiveContext = new EventHandler(OnActiveContext);
        }
        #endregion Public Constructor

        #region Private Methods
        /// <summary>
        /// BindData
        /// </summary>
        private void BindData()
        {
            // BindData populates the controls on the user interface (SoftKeys) 
            // based on the current instrument state.
            // create and initizlize one-of-n selection info objects

            OneOfNInfoList ViewTypeSelectionList = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
                m_IQPolarConstView,
                m_IQErrorView,
                m_FreqResponseView,
                m_ImpulseRespView,
                m_TPSDecodingView,                            
                m_BERResultView,
                m_MERvsTimeView,
                m_DVBNumericResultView,});          
            // Selecting a key writes its ButtonData into "DispViewType", and the lit key follows
            // that parameter. Each view key therefore needs a ButtonData value that no other key
            // in this list uses.
            ViewTypeSelectionList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("DispViewType");
            OneOfNInfoListCollection.Add(ViewTypeSelectionList);
           
           
        }
        /// <summary>
        /// This handler is kept so that ActiveContext has a target. It does nothing when the panel
        /// becomes active.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
        }     
        #endregion Private Methods

        #region Public Methods and Properties
        /// <summary>
        /// Returns the IQPolarConstView Button information.
        /// </summary>      
        public IOneOfNSelectionBranchSoftKeyInfo IQPolarButton
        {
            // The accessor returns the instance created in InitializePanelInfo1. It is null until
            // the constructor has run.
            get { return m_IQPolarConstView; }
        }
        /// <summary>
        /// Returns the IQErrorView Button information.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo IQErrorButton
        {
            get { return m_IQErrorView; }
        }
        /// <summary>
        /// Returns the FrequencyResponseView Button information.
        /// </summary>       
        public IOneOfNSelectionBranchSoftKeyInfo FreqRespButton
        {
            get { return m_FreqResponseView; }
        }
        /// <summary>
        /// Returns the ImpulseResponseView Button information.
        /// </summary>
        public IOneOfNSelectionBranchSoftKeyInfo ImpulseRespView 
        {
            get { return m_ImpulseRespView; }
        }
        /// <summary>
        /// Returns the TPS Decoding Button information.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo TPSDecodingView
        {
            get { return m_TPSDecodingView; }
        }
        /// <summary>
        /// Returns the MER per Symbol Button information.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo MERvsTimeView
        {
            get { return m_MERvsTimeView; }
        }
        /// <summary>
        /// Returns the BER Results Button information.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo BERResultView
        {
            get { return m_BERResultView; }
        }
        /// <summary>
        /// Returns the DVB Numeric Results Button information.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo DVBNumericResultView
        {
            get { return m_DVBNumericResultView; }
        }
       

        #endregion
    }


    /// <summary>
    /// A Soft Panel Info for the Vector/Constellation Settings panel of the digital video measurement.
    /// </summary>
    public class VecConstlnPanelInfo : SoftPanelInfo
    {
        #region Private fields
        // The controls in the Front Panel Key Mode user interface
        // section
        private IImmediateActionSoftKeyInfo m_VecAndConstln;
        /// <summary>
        /// m_Vector and m_Constln are created in InitializeComponent and are read by the click
        /// handlers.
        /// </summary>
        private IImmediateActionSoftKeyInfo m_Vector;
        private IImmediateActionSoftKeyInfo m_Constln;
        #endregion Private fields

        #region Public constructor
        /// <summary>
        /// Constructor for the instance.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        /// <remarks>Initializes and binds the soft panel.</remarks>
        public VecConstlnPanelInfo(IDataDictionary data)
            : base(data)
        {
            // The keys must be created before BindData puts them into the one-of-N list. Calling
            // BindData first would register null entries.
            InitializeComponent();
            // Bind the data
            BindData();
        } // VecConstlnPanelInfo
        /// <summary>
        /// This initializes
        /// </summary>
        public void InitializeComponent()
        {
            ResourceManager resourceManager = new ResourceManager(typeof(VecConstlnPanelInfo));
            //Initialize soft keys
            m_VecAndConstln = SoftKeyInfoFactory.CreateInstance(m_VecAndConstln);
            m_Vector = SoftKeyInfoFactory.CreateInstance(m_Vector);
            m_Constln = SoftKeyInfoFactory.CreateInstance(m_Constln);

            // Set initial states etc.
            m_VecAndConstln.ButtonStyle = ImmediateActionStyle.ScreenMenuNoBinary;
            m_VecAndConstln.LabelText1 = resourceManager.GetString("VecAndConstlnLabelText1");
            m_VecAndConstln.LabelText2 = resourceManager.GetString("VecAndConstlnLabelText2");
            m_VecAndConstln.Enabled = true;
            m_VecAndConstln.KeyState = SoftKeyStates.Off;
            m_VecAndConstln.Name = "m_VecAndConstln";
            m_VecAndConstln.UserEnabled = false;
            m_VecAndConstln.Visible = true;
            m_VecAndConstln.Click += new EventHandler(VecAndConstln_Clicked);
            m_VecAndConstln.Position = 0;
            m_VecAndConstln.ButtonData = false;

            // Set initial states etc.
            m_Vector.ButtonStyle = ImmediateActionStyle.Screen;
            m_Vector.LabelText1 = resourceManager.GetString("VecLabelText1");
            m_Vector.Enabled = true;
            m_Vector.KeyState = SoftKeyStates.Off;
            m_Vector.Name = "m_Vector";
            m_Vector.UserEnabled = false;
            m_Vector.Visible = true;
            m_Vector.Click += new EventHandler(Vector_Clicked);
            m_Vector.Position = 1;
            m_Vector.ButtonData = false;

            // Set initial states etc.
            m_Constln.ButtonStyle = ImmediateActionStyle.Screen;
            m_Constln.LabelText1 = resourceManager.GetString("ConstlnLabelText1");
            m_Constln.Enabled = true;
            m_Constln.KeyState = SoftKeyStates.Off;
            m_Constln.Name = "m_Constln";
            m_Constln.UserEnabled = false;
            m_Constln.Visible = true;
            m_Constln.Click += new EventHandler(Constln_Clicked);            
            m_Constln.Position = 2;
            m_Constln.ButtonData = false;

            // Add the SoftKeyInfo objects to this softpanel
            this.Add(m_VecAndConstln);
            this.Add(m_Vector);
            this.Add(m_Constln);
            // Set the title of this display page panel.
            this.Title = "I/Q Polar";

            // Set the name of the panel
            this.Name = "VecConstlnPanelInfo";
        }
        #endregion Public Constructor

        #region Private Methods
        /// <summary>
        /// BindData
        /// </summary>
        private void BindData()
        {
            // BindData populates the controls on the user interface (SoftKeys) 
            // based on the current instrument state.
            // create and initizlize one-of-n selection info objects
            OneOfNInfoList VecConstlnSelectionList = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
                m_VecAndConstln,
                m_Vector,
                m_Constln });
            // The binding uses the same "VecAndConstln" parameter that the click handlers write.
            // The list and the handlers both drive the key states.
            VecConstlnSelectionList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("VecAndConstln");
            OneOfNInfoListCollection.Add(VecConstlnSelectionList);
        }

        #endregion Private Methods

        #region Public Methods and Properties
        /// <summary>
        /// Vector Button
        /// </summary>
        /// <returns></returns>
        public IImmediateActionSoftKeyInfo VectorButton
        {
            // The instance is created in InitializeComponent, so it is available after
            // construction.
            get { return m_Vector; }
        }
        /// <summary>
        /// Vector and Constellation Button
        /// </summary>
        public IImmediateActionSoftKeyInfo VecAndConstlnButton
        {
            get { return m_VecAndConstln; }
        }
        /// <summary>
        /// Constellation Button
        /// </summary>
        public IImmediateActionSoftKeyInfo ConstlnButton
        {
            get { return m_Constln; }
        }
       
        /// <summary>
        /// Vector and Constallation on Clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VecAndConstln_Clicked(object sender, EventArgs e)
        {
            _dataDictionary.SafeGet<IEnumParameter>("VecAndConstln").Value = VecConstlnEnum.VecAndConstln;
            // The click handler also sets the key states directly, so exactly one of the three
            // keys shows BranchSelected.
            m_VecAndConstln.KeyState = SoftKeyStates.BranchSelected;
            m_Vector.KeyState = SoftKeyStates.Off;
            m_Constln.KeyState = SoftKeyStates.Off;
            // After the parameter is written, Previous leaves this submenu and returns to the
            // panel that branched into it.
            Previous();
        }

        /// <summary>
        /// This follows the same pattern as VecAndConstln_Clicked: write the enum value, light only
        /// this key, then go back.
        /// </summary>
        private void Vector_Clicked(object sender, EventArgs e)
        {
            _dataDictionary.SafeGet<IEnumParameter>("VecAndConstln").Value = VecConstlnEnum.Vector;
            // Only m_Vector is marked BranchSelected, and the other two keys are cleared.
            m_VecAndConstln.KeyState = SoftKeyStates.Off;
            m_Vector.KeyState = SoftKeyStates.BranchSelected;
            m_Constln.KeyState = SoftKeyStates.Off;
            Previous();

        }
        /// <summary>
        /// This follows the same pattern for the constellation-only choice.
        /// </summary>
        private void Constln_Clicked(object sender, EventArgs e)
        {
            _dataDictionary.SafeGet<IEnumParameter>("VecAndConstln").Value = VecConstlnEnum.Constln;
            // Only m_Constln is marked BranchSelected, and the other two keys are cleared.
            m_VecAndConstln.KeyState = SoftKeyStates.Off;
            m_Vector.KeyState = SoftKeyStates.Off;
            m_Constln.KeyState = SoftKeyStates.BranchSelected;
            Previous();
        }
        #endregion
    }

    /// <summary>
    /// A Soft Panel Info for the View Settings menu of the digital video measurement.
    /// </summary>
    public class ViewSettingsPanelInfo : SoftPanelInfo
    {
        #region Private fields
        // The controls in the Front Panel Key Mode user interface
        // section
        private IOneOfNBranchSoftKeyInfo m_IqPolarVecConstln;
        #endregion Private fields

        #region Public constructor
        /// <summary>
        /// Constructor for the instance.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        /// <remarks>Initializes the soft panel.</remarks>
        public ViewSettingsPanelInfo(IDataDictionary data)
            : base(data)
        {
            // This panel has no BindData. Its one key reflects "VecAndConstln" through
            // SelectedDataParameter instead of a one-of-N list.
            InitializeComponent();
        } 
        #endregion Public Constructor

        #region Private Methods
        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resourceManager = new ResourceManager(typeof(ViewSettingsPanelInfo));
            //Initialize soft keys
            m_IqPolarVecConstln = SoftKeyInfoFactory.CreateInstance(m_IqPolarVecConstln);
            // Set initial states etc.
            m_IqPolarVecConstln.ButtonStyle = OneOfNBranchStyle.OneOfNBranchBinary;
            m_IqPolarVecConstln.LabelText1 = resourceManager.GetString("IqPolarVecConstlnLabelText1");
            m_IqPolarVecConstln.LabelText2 = resourceManager.GetString("IqPolarVecConstlnLabelText2");
            m_IqPolarVecConstln.BranchContext = new SoftPanelActivationInfo(typeof(VecConstlnPanelInfo));
            m_IqPolarVecConstln.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("VecAndConstln"); 
            m_IqPolarVecConstln.Position = 0;

            // Add the SoftKeyInfo objects to this softpanel
            this.Add(m_IqPolarVecConstln);

            // Set the title of this display page panel.
            this.Title = resourceManager.GetString("Title");

            // Set the name of the panel
            this.Name = "ViewSettings";
        }
        #endregion Private Methods

        #region Public Methods and Properties
        /// <summary>
        /// Returns the IqPolarVecConstln Button information.
        /// </summary>
        public IOneOfNBranchSoftKeyInfo IqPolarVecConstlnMenu
        {
            // The returned key branches to VecConstlnPanelInfo and shows the current
            // "VecAndConstln" value.
            get { return m_IqPolarVecConstln; }
        }
        #endregion Public Methods and Properties
    }

}
