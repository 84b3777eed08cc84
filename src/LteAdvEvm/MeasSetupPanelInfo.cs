using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.LteAdvCommon;
using Agilent.SA.Measurements.VSA;
using Keysight.SA.Data;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;

namespace Agilent.SA.Measurements.LteAdvEvm
{
/// <summary>
/// Measurement setup soft panel for LTEAdv.
/// </summary>
    public class MeasSetupPanelInfo : SoftPanelInfo
    {
        #region Variables
        	/// <summary>
        	/// The selected-carrier key is added twice, at the start of page 1 and page 2, so both
        	/// pages show the same instance and its supplemental text.
        	/// </summary>
        	private IOneOfNMenuSoftKeyInfo m_selectedCCBtn; 	
		private IBranchSoftKeyInfo m_syncFormat; 	
		private IBranchSoftKeyInfo m_measTime; 	
		private IBranchSoftKeyInfo m_chanProfile; 	
		private IBranchSoftKeyInfo m_decode; 	
		private IBranchSoftKeyInfo  m_copyToBtn; 	
		private IActiveFunctionSoftKeyInfo m_avgHoldNumBtn;	 	
		protected IRotarySoftKeyInfo m_avgMode; 	
		protected IBranchSoftKeyInfo m_avgSetup; 	
		private IBranchSoftKeyInfo m_advanced; 	
		private IOneOfNMenuSoftKeyInfo m_autoRangeForCCBtn; 	
		private IOneOfNMenuSoftKeyInfo m_acquisitionModeBtn; 	
		private IGreenSoftKeyInfo m_measPresetBtn;
        	    
		private IEnumParameter m_selectedCC;
		private IEnumParameter m_autoRangeForCC;
		private IEnumParameter m_copyToParameterSet;
		private IEnumParameter m_direction;
        private IEnumParameter m_acquisitionMode;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor. Pass in your data dictionary.
        /// </summary>
        /// <param name="dic">IDatadictionary</param>
        /// <param name="args">Arguments to the constructor.</param>
        public MeasSetupPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            Name = SoftpanelResources.MeasSetup;
            Title = SoftpanelResources.MeasSetupTitle;
            HelpContext = 25933;

            // With no data dictionary the panel keeps only its name, title and help context; no
            // keys are built, so later members stay null.
            if (dic == null)
                return;

            // SafeGet lookups may yield null, and each key must tolerate an unbound parameter;
            // only m_selectedCC is null-checked before its handlers are wired.
            m_selectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            m_autoRangeForCC = _dataDictionary.SafeGet<IEnumParameter>("Auto Range For CC");
            m_copyToParameterSet = _dataDictionary.SafeGet<IEnumParameter>("EvmCopyToComponentCarrier");
            m_direction = _dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
            m_acquisitionMode = _dataDictionary.SafeGet<IEnumParameter>("LteAdvAcquisitionMode");

            // Select CC soft tab
            m_selectedCCBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNMenuSoftKeyInfo>(m_selectedCCBtn);
            m_selectedCCBtn.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.Default;
            m_selectedCCBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            m_selectedCCBtn.Param = m_selectedCC;
            m_selectedCCBtn.SetMultilineLabels(LteAdvResources.ComponentCarrier);
            // Every carrier entry shares help context 55001 with the key itself, so help is the
            // same whichever carrier is highlighted.
            m_selectedCCBtn.Add(LteAdvComponentCarrier.CC0, LteAdvResources.CC0, null, null,
                                55001, null);
            m_selectedCCBtn.Add(LteAdvComponentCarrier.CC1, LteAdvResources.CC1, null, null,
                                55001, null);
            m_selectedCCBtn.Add(LteAdvComponentCarrier.CC2, LteAdvResources.CC2, null, null,
                                55001, null);
            m_selectedCCBtn.Add(LteAdvComponentCarrier.CC3, LteAdvResources.CC3, null, null,
                                55001, null);
            m_selectedCCBtn.Add(LteAdvComponentCarrier.CC4, LteAdvResources.CC4, null, null,
                                55001, null);
            m_selectedCCBtn.MenuTitle = LteAdvResources.ComponentCarrierTitle;
            m_selectedCCBtn.HelpContext = 55001;
            base.Add(m_selectedCCBtn); // 1st soft tab on LTE Avd panel

            // Sync Format tab
            m_syncFormat = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(m_syncFormat);
            // No BranchContext is set here; ConnectEvents chooses the uplink or downlink sync
            // panel from the link type each time the panel connects.
            m_syncFormat.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.NoArrow;
            m_syncFormat.HelpContext = 929085;
            m_syncFormat.LabelText1 = Lte.LteResources.SyncFormat;
            m_syncFormat.LabelText2 = Lte.LteResources.Setup;
            //LinkType(uplink or downlink) is set when the panel is opened; need to be able to change back and forth based on measurement selection
            base.Add(m_syncFormat); // 2nd soft tab on LTE Avd panel

            // Meas Time tab
            m_measTime = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(m_measTime);
            m_measTime.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.NoArrow;
            m_measTime.BranchContext = new SoftPanelActivationInfo(typeof(MeasTimeSetupPanel));
            m_measTime.HelpContext = 929141;
            m_measTime.LabelText1 = Lte.LteResources.MeasTime;
            m_measTime.LabelText2 = Lte.LteResources.Setup;
            base.Add(m_measTime); // 3rd soft tab on LTE Avd panel

            // Chan Profile tab
            m_chanProfile = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(m_chanProfile);
            // BranchContext is also left unset here and assigned in ConnectEvents, where
            // ConstructorArgs are passed on to the channel profile panel.
            m_chanProfile.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.NoArrow;
            m_chanProfile.HelpContext = 929262;
            m_chanProfile.LabelText1 = Lte.LteResources.ChanProfile;
            m_chanProfile.LabelText2 = Lte.LteResources.Setup;
            //LinkType(uplink or downlink) is set when the panel is opened; need to be able to change back and forth based on measurement selection
            base.Add(m_chanProfile); // 4th soft tab on LTE Avd panel

            // Blank tab
            AddBlankKey();

            // Copy to tab
            m_copyToBtn = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(m_copyToBtn);
            m_copyToBtn.Name = "m_copyToBtn";
            m_copyToBtn.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Default;
            // This label starts as CC0 and is rewritten by OnSelectCCChanged to name the carrier
            // currently selected.
            m_copyToBtn.LabelText1 = "Copy CC0 to";
            // The single true argument is passed to CopyToPanelInfo's constructor when this branch
            // opens.
            m_copyToBtn.BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.LteAdvCommon.CopyToPanelInfo), new object[] { true});

            // Properties are applied before the help context is set and before the key is added to
            // the panel.
            m_copyToBtn.ApplyProperties();
            m_copyToBtn.HelpContext = 55002;
            base.Add(m_copyToBtn);

            // Add a listener to update the CC soft tab
            ActiveContext += new EventHandler(OnSelectCCChanged);

            // 5th soft tab on LTE Avd panel; all tabs following should go on page 2.
            AddPageBreak();

            // The same key objects are reused on later pages rather than copied, so a label change
            // on one shows on every page.
            base.Add(m_selectedCCBtn); // 1st soft tab on LTE Avd panel, page 2

            // Decode tab
            m_decode = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(m_decode);
            m_decode.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Default;
            m_decode.BranchContext = new SoftPanelActivationInfo(typeof(DecodeSetupPanel));
            m_decode.HelpContext = 929249;
            m_decode.LabelText1 = Lte.LteResources.Decode;
            base.Add(m_decode); // 2nd soft tab on LTE Avd panel, page 2

            // Blank tab
            AddBlankKey();

            // Advanced tab
            m_advanced = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(m_advanced);
            m_advanced.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Default;
            m_advanced.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedSetupPanel));
            m_advanced.HelpContext = 929232;
            m_advanced.LabelText1 = SoftpanelResources.Advanced;
            base.Add(m_advanced); // 3rd soft tab on LTE Avd panel, page 2
            
            // Blank tab
            AddBlankKey();
           
            // The copy key sits in the same slot on page 2 as on page 1.
            base.Add(m_copyToBtn); // 4th soft tab on LTE Avd panel, page 2

            // 1st soft tab on LTE Avd panel, page 3; all tabs following will be on page 3.
            AddPageBreak();

            // Average Number tab
            m_avgHoldNumBtn = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_avgHoldNumBtn);
            m_avgHoldNumBtn.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.FirstLettersOnOff;
            m_avgHoldNumBtn.BinaryLeftText = SoftpanelResources.On;
		    m_avgHoldNumBtn.BinaryRightText = SoftpanelResources.Off;
            m_avgHoldNumBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;	    
            m_avgHoldNumBtn.LabelText1 = SoftpanelResources.AverageNumber;
            m_avgHoldNumBtn.Name = "AvgHoldNumBtn";
            m_avgHoldNumBtn.HelpContext = 25781;
            m_avgHoldNumBtn.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("LteAdvEvmNumberOfAverages");
            m_avgHoldNumBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("LteAdvEvmAvgEnable");
            base.Add(m_avgHoldNumBtn); // 1st soft tab on LTE Avd panel, page 3
            
       	    // Average Mode tab
            m_avgMode = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(m_avgMode);
            m_avgMode.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Horizontal;
            m_avgMode.SetMultilineLabels(SoftpanelResources.AverageMode);
            m_avgMode.AddElement(SoftpanelResources.Exp, AvgMode.Exponential);
            m_avgMode.AddElement(SoftpanelResources.Repeat, AvgMode.Repeat);
            m_avgMode.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStringNewMeas.AvgMode); 
            m_avgMode.HelpContext = 25782;

			// Average Setup
            m_avgSetup = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(m_avgSetup);  
	        m_avgSetup.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Default;
	        m_avgSetup.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Default;
	        m_avgSetup.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
	        m_avgSetup.LabelText1 = Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.LteAdvResources.AvgSetupPanel_Title;
            m_avgSetup.SupplementalText = string.Empty;
	        m_avgSetup.Name = Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.LteAdvResources.AvgSetupPanel_Title;
	        m_avgSetup.HelpContext = 25899;
  	        m_avgSetup.BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.LteAdvEvm.AvgSetupPanel));
	        m_avgSetup.Visible = true;
	        base.Add(m_avgSetup); // 3rd soft tab on LTE Avd panel, page 3

            // Adj Att For tab
            m_autoRangeForCCBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNMenuSoftKeyInfo>(m_autoRangeForCCBtn);
            // OneOfNApplies style is used for the auto-range and acquisition keys, while the
            // carrier selector uses the Default style.
            m_autoRangeForCCBtn.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.OneOfNApplies;
            m_autoRangeForCCBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            m_autoRangeForCCBtn.Param = m_autoRangeForCC;
            m_autoRangeForCCBtn.SetMultilineLabels(LteAdvResources.AdjustAttFor);
            // All is the first choice; the individual carriers follow in the same order as the
            // carrier selector.
            m_autoRangeForCCBtn.Add(LteAdvExtendedCarrier.All, LteAdvResources.All, null, null,
                                55032, null);
            m_autoRangeForCCBtn.Add(LteAdvExtendedCarrier.CC0, LteAdvResources.CC0, null, null,
                                55032, null);
            m_autoRangeForCCBtn.Add(LteAdvExtendedCarrier.CC1, LteAdvResources.CC1, null, null,
                                55032, null);
            m_autoRangeForCCBtn.Add(LteAdvExtendedCarrier.CC2, LteAdvResources.CC2, null, null,
                                55032, null);
            m_autoRangeForCCBtn.Add(LteAdvExtendedCarrier.CC3, LteAdvResources.CC3, null, null,
                                55032, null);
            m_autoRangeForCCBtn.Add(LteAdvExtendedCarrier.CC4, LteAdvResources.CC4, null, null,
                                55032, null);
            m_autoRangeForCCBtn.MenuTitle = LteAdvResources.AdjustAttForMenuTitle;
            m_autoRangeForCCBtn.HelpContext = 55032;
            base.Add(m_autoRangeForCCBtn); // 4th soft tab on LTE Avd panel, page 3

            // Acquisition Mode tab
            m_acquisitionModeBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNMenuSoftKeyInfo>(m_acquisitionModeBtn);
            m_acquisitionModeBtn.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.OneOfNApplies;
            m_acquisitionModeBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            m_acquisitionModeBtn.Param = m_acquisitionMode;
            m_acquisitionModeBtn.SetMultilineLabels(LteAdvResources.AcquisitionMode);
            m_acquisitionModeBtn.Add(LteAdvAcquisitionMode.Sequenced, LteAdvResources.Sequenced, null, null,
                                55048, null);
            m_acquisitionModeBtn.Add(LteAdvAcquisitionMode.Synchronous, LteAdvResources.Synchronous, null, null,
                                55048, null);
            m_acquisitionModeBtn.MenuTitle = LteAdvResources.AcquisitionModeMenuTitle;
            m_acquisitionModeBtn.HelpContext = 55048;
            base.Add(m_acquisitionModeBtn); // 5th soft tab on LTE Avd panel, page 3

            // Meas Preset tab
            m_measPresetBtn = SoftKeyInfoFactory.CreateInstance<IGreenSoftKeyInfo>(m_measPresetBtn);
            m_measPresetBtn.ButtonStyle = Agilent.SA.AppCommon.GreenButtonStyle.Default;
            m_measPresetBtn.LabelText1 = "Meas Preset";
            m_measPresetBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            m_measPresetBtn.Name = "MeasPresetBtn";
            // Position 5 places the preset key in an explicit slot rather than appending it after
            // the acquisition mode key.
            m_measPresetBtn.UserEnabled = false;
            m_measPresetBtn.Visible = true;
            m_measPresetBtn.HelpContext = 929246;
		    m_measPresetBtn.Position = 5;
            m_measPresetBtn.Click = new EventHandler(OnMeasPresetClick);
            base.Add(m_measPresetBtn);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Event handler for Meas Preset Click
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">EventArgs</param>
        private void OnMeasPresetClick(object sender, EventArgs e)
        {
            // Disallow any preset if context sensitive help is active.
            if (AppCommon.AppHelpProvider.State)
            {
                return;
            }

            // If no state manager service is registered, the click does nothing.
            IStateManager stateManager = InstrumentServiceProvider.GetService<IStateManager>();
            if(stateManager != null)
            {
                stateManager.Preset(PresetType.MeasurementPreset);
            }
        }

        /// <summary>
        /// Handles panel click for the selected CC
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">EventArgs.</param>
        protected void OnSelectCCChanged(object sender, EventArgs e)
        {
            // c- cast needed because code generator doesn't know how to handle the anonymous
            //    type that is in Agilent.SA.MeasConfig.Lte.LteAdvCommon for LteAdvComponentCarrier
            if (m_selectedCC != null)
            {
                // The parameter value is cast to the carrier enum so its name, for example CC2,
                // appears instead of the raw value; label text "Copy CC2 to" follows.
                m_selectedCCBtn.SupplementalText = ((LteAdvComponentCarrier)m_selectedCC.Value).ToString();
                m_copyToBtn.LabelText1 = "Copy " + ((LteAdvComponentCarrier)m_selectedCC.Value).ToString() + " to";
            }
        }

        /// <summary>
        /// Connect events
        /// </summary>
        protected override void ConnectEvents()
        {
            // The base class connects its events first, before this panel adds its own handlers.
            base.ConnectEvents();
            if (m_selectedCC != null)
            {
                // This handler must be removed in DisconnectEvents with a matching subtraction, or
                // each reconnect adds another subscription.
                m_selectedCC.AfterValueChanged += new EventHandler(OnSelectCCChanged);
            }

            // One of these days, need to associate a menu of setup panels with the link type command key
            // instead of the sync format and chan profile command keys.  In the meantime, we use this command
            // to figure out which branch context to activate for synch format and chan profile.
            if ((Agilent.Vsa.LTE.LteLinkType)m_direction.Value == Agilent.Vsa.LTE.LteLinkType.Downlink)
            {
                // This sets up the branch for the SyncFormat command key to launch SyncFormatSetupPanel panel.
                m_syncFormat.BranchContext = new SoftPanelActivationInfo(typeof(SyncFormatSetupPanelDownlink));

                // This sets up the branch for the channel profiles to launch the channel profile panel.
                m_chanProfile.BranchContext = new SoftPanelActivationInfo(typeof(ChanProfileSetupPanelDownlink), ConstructorArgs);
            }
            else
            {
                // This sets up the branch for the SyncFormat command key to launch SyncFormatSetupPanel panel.
                m_syncFormat.BranchContext = new SoftPanelActivationInfo(typeof(SyncFormatSetupPanelUplink));

                // This sets up the branch for the channel profiles to launch the channel profile panel.
                m_chanProfile.BranchContext = new SoftPanelActivationInfo(typeof(ChanProfileSetupPanelUplink), ConstructorArgs);
            }
        }

        /// <summary>
        /// Disconnect from the events I'm listening to.
        /// </summary>
        protected override void DisconnectEvents()
        {
            // The base class disconnects first, then this class removes the handler it added in
            // ConnectEvents.
            base.DisconnectEvents();
            if (m_selectedCC != null)
            {
                m_selectedCC.AfterValueChanged -= new EventHandler(OnSelectCCChanged);
            }
        }
        #endregion
    } // public class MeasSetupPanelInfo : SoftPanelInfo
    
} // namespace Agilent.SA.Measurements.LteAdvEvm
