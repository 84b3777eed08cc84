using System;
using System.Text;
using System.Resources;
using System.ComponentModel;
using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.Vsa;
using Agilent.SA.Vsa.Layout;
using Agilent.SA.Vsa.GraphControl;
using Agilent.SA.AppCommon;
using Agilent.SA.License;
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.UI;
using Agilent.SA.Dsp;
using Agilent.SA.GpsaTypes;
using Agilent.SA.GpsaEngine;
using Agilent.SA.GpsaEngine.DSPNodes;
using Keysight.SA.Data;
using BT;
using Agilent.SA.Graph.ACP;
using Agilent.SAPhysics.Radiometry;
using FT = Agilent.SA.Types.FormattedText;
using Agilent.SA.PlatformDatabase.DbUtilities;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;

namespace Agilent.SA.Measurements.ChannelPower
{
    /// <summary>
    /// View/Display menu; the three view keys act as one radio group bound to the View Selection
    /// parameter.
    /// </summary>
    public class DTMBViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        // Softkeys
        protected IOneOfNSelectionBranchSoftKeyInfo m_RfSpectrumBtn;
        protected IOneOfNSelectionSoftKeyInfo m_ShoulderAttenBtn;
        protected IOneOfNSelectionBranchSoftKeyInfo m_SpectrumMaskBtn;


        /// <summary>
        /// InitializeComponent must run first: Initialize sets help topics on the keys it creates.
        /// </summary>
        public DTMBViewDisplayPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Initialize
            this.InitializeComponent();
            this.Initialize();
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // get the resource for the attribute products
            ResourceManager rs = new ResourceManager(typeof(DTMBViewDisplayPanelInfo));

            // Create the soft keys
            this.m_RfSpectrumBtn = SoftKeyInfoFactory.CreateInstance(this.m_RfSpectrumBtn);
            this.m_ShoulderAttenBtn = SoftKeyInfoFactory.CreateInstance(this.m_ShoulderAttenBtn);
            this.m_SpectrumMaskBtn = SoftKeyInfoFactory.CreateInstance(this.m_SpectrumMaskBtn); 
            
            #region SoftKeys Initialization

            // Initialize the RF Spectrum Branch key
            this.m_RfSpectrumBtn.ButtonStyle = BranchStyle.SoftKeyLabelText1;
            this.m_RfSpectrumBtn.LabelText1 = rs.GetString("RfSpectrumBtnLabelText1");
            this.m_RfSpectrumBtn.BranchContext = new SoftPanelActivationInfo(typeof(DTMBRFSpectrumPanelInfo));
            this.m_RfSpectrumBtn.Position = (int)DTMBViewDisplayPanel.SubPanelKeyLocation.PanelRFSpectrum;

            // Radio button
            this.m_RfSpectrumBtn.ButtonData = enumViewSelectDTMB.NormalSpectrum;
            this.m_RfSpectrumBtn.SelectedKeyState = false;
            this.m_RfSpectrumBtn.UserEnabled = false;

            // Initialize the Shoulder Attenuation key
            this.m_ShoulderAttenBtn.ButtonStyle = ImmediateActionStyle.HybridType;
            this.m_ShoulderAttenBtn.LabelText1 = rs.GetString("ShoulderAttenLabelText1"); 
            this.m_ShoulderAttenBtn.LabelText2 = rs.GetString("ShoulderAttenLabelText2");
            this.m_ShoulderAttenBtn.Position = (int)DTMBViewDisplayPanel.SubPanelKeyLocation.PanelShoulderAttenuation;

            // Radio button
            this.m_ShoulderAttenBtn.ButtonData = enumViewSelectDTMB.ShoulderAttenuation;
            this.m_ShoulderAttenBtn.SelectedKeyState = false;
            this.m_ShoulderAttenBtn.UserEnabled = false;
            this.m_ShoulderAttenBtn.BranchContext = null;

            //Initialize SpectrumMask Branch Key
            this.m_SpectrumMaskBtn.ButtonStyle = BranchStyle.ActiveFunctionHybrid;
            this.m_SpectrumMaskBtn.LabelText1 = rs.GetString("SpectrumMaskBtnLabelText1");
            this.m_SpectrumMaskBtn.LabelText2 = rs.GetString("SpectrumMaskBtnLabelText2");
            this.m_SpectrumMaskBtn.BranchContext = new SoftPanelActivationInfo(typeof(DTMBSpecWithMaskPanelInfo));
            this.m_SpectrumMaskBtn.Position = (int)DTMBViewDisplayPanel.SubPanelKeyLocation.PanelSpectrumMask;

            // Radio button
            this.m_SpectrumMaskBtn.ButtonData = enumViewSelectDTMB.SpectrumMask;
            this.m_SpectrumMaskBtn.SelectedKeyState = false;
            this.m_SpectrumMaskBtn.UserEnabled = false;
            #endregion

            // Put the soft keys into the SoftkeyInfoCollection of this Panel
            this.Add(this.m_RfSpectrumBtn);
            this.Add(this.m_ShoulderAttenBtn);
            this.Add(this.m_SpectrumMaskBtn);

            #region Panel Initialization

            //
            // PanelInfo - This is the menu structure of the soft panel
            //
            this.Title = rs.GetString("Title");
            this.Name = "View/Display";

            // Set the event handler for when this panel is activated
            this.ActiveContext = new EventHandler(OnActiveContext);
            
            // Initialize Radio Buttons
            OneOfNInfoList viewInfoList = new OneOfNInfoList();
            viewInfoList.Add(m_RfSpectrumBtn);
            viewInfoList.Add(m_ShoulderAttenBtn);
            viewInfoList.Add(m_SpectrumMaskBtn);
            viewInfoList.BindParameter = _dataDictionary["View Selection"] as Keysight.SA.Data.IParameter;
            this.OneOfNInfoListCollection.Add(viewInfoList);
            #endregion
        }
        #endregion

        #region Automation methods

        private void Initialize()
        {
            // Help Topics
            HelpContext = 6046;
            // _display comes from the base class and must exist by now.
            this._display.HelpContext = 6047;
            this.m_RfSpectrumBtn.HelpContext = 6022;
            this.m_ShoulderAttenBtn.HelpContext = 6027;
            this.m_SpectrumMaskBtn.HelpContext = 6063; 
        }



        #endregion

        #region Events

        /// <summary>
        /// Called when Active Context changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnActiveContext(object sender, EventArgs e)
        {
            UpdateKeyState();
        }
        #endregion

        #region Help Methods

        /// <summary>
        /// Method that updates the key state.   
        /// </summary>
        private void UpdateKeyState()
        {
            // Every key is first re-enabled, then the Shoulder Attenuation key is grayed out when it is
            // the current view; branch keys stay enabled so their submenus can still be opened.
            if (_dataDictionary != null)
            {
                IEnumParameter viewSelectionParameter = _dataDictionary.SafeGet<IEnumParameter>("View Selection");
                if (viewSelectionParameter != null)
                {
                    this.m_RfSpectrumBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
                    this.m_ShoulderAttenBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
                    this.m_SpectrumMaskBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;

                    // A value outside the three DTMB views leaves all three keys enabled.
                    switch ((enumViewSelectDTMB)viewSelectionParameter.Value)
                    {
                        case enumViewSelectDTMB.NormalSpectrum:
                            this.m_RfSpectrumBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
                            break;
                        case enumViewSelectDTMB.ShoulderAttenuation:
                            this.m_ShoulderAttenBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Grayedout;
                            break;
                        case enumViewSelectDTMB.SpectrumMask:
                            this.m_SpectrumMaskBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
                            break;
                    }
                }
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// This property gets the value for the m_RfSpectrumButton member object
        /// </summary>
        public IOneOfNSelectionBranchSoftKeyInfo RfSpectrumButton
        {
            get { return m_RfSpectrumBtn; }
        }

        /// <summary>
        /// This property gets the value for the ShoulderAttenButton member object
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo ShoulderAttenButton
        {
            get { return m_ShoulderAttenBtn; }
        }

        /// <summary>
        /// This property gets the value for the SpectrumMaskButton member object
        /// </summary>
        public IOneOfNSelectionBranchSoftKeyInfo SpectrumMaskButton
        {
            get { return m_SpectrumMaskBtn; }
        }
        #endregion
    }
}
