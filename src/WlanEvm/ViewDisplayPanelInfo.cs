/*
 * Builds the View/Display soft-key menu for the WLAN EVM measurement. It holds ten one-of-N view
 * keys bound to the ViewSelect parameter and a rotary Segment Num key bound to SegmentNumber. The
 * constructor runs InitializeComponent before InitDataObjects and the wiring. InitializeComponent
 * creates the keys and sets their visibility from license flags. OnRadioStdChanged then enables or
 * disables keys from the "WLANRadioStd" value, and a disabled key's click posts an advisory
 * message instead of changing the view.
 */
using System;
using System.Collections;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.LogicalLicenseInterfaces;
using Agilent.SA.PresAppCommon;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.Utility.Resources;
using Agilent.SA.Frequency;
using Agilent.SA.Measurements.WLANMeasUtil;

namespace Agilent.SA.Measurements.WlanEvm
{
   public class ViewDisplayPanelInfo : Agilent.SA.Application.ViewDisplayPanelInfo
   {
      #region fields
      private IOneOfNSelectionBranchSoftKeyInfo m_IQPolarBtn;
      private IOneOfNSelectionSoftKeyInfo m_IQErrorBtn;
      private IOneOfNSelectionBranchSoftKeyInfo m_OfdmEvmBtn;
      private IOneOfNSelectionBranchSoftKeyInfo m_DemodBitsBtn;
      private IOneOfNSelectionSoftKeyInfo m_NumericResultsBtn;
      private IOneOfNSelectionSoftKeyInfo m_BurstInfoBtn;
      private IOneOfNSelectionSoftKeyInfo m_OfdmPFEBtn;
      private IOneOfNSelectionSoftKeyInfo m_IQImpBtn;
      private IOneOfNSelectionSoftKeyInfo m_UserInfoSummaryBtn;
      private IOneOfNSelectionSoftKeyInfo m_UnusedToneErrorBtn;
      /// <summary>
      /// The rotary segment key is not put in the one-of-N list, so it is driven only by its own
      /// enum parameter.
      /// </summary>
      private IRotarySoftKeyInfo m_segmentNumBtn;
      private Agilent.SA.Application.Controls.MeasurementViewContainer m_viewContainer;

      /// <summary>
      /// Taken from args[3] and attached to the six navigation keys of the Demod Bits scroll panel.
      /// </summary>
      private EventHandler _clickEventHandler;

      /// <summary>
      /// Read by OnRadioStdChanged to decide which keys are enabled.
      /// </summary>
      private IEnumParameter m_RadioStd;
      #endregion

      #region constructor
      /// <summary>
      /// The args array must have at least four entries. args[0] may be null, and args[3] is cast
      /// directly, so anything other than an EventHandler or null there throws.
      /// </summary>
      public ViewDisplayPanelInfo(IDataDictionary dic, object[] args) : base (dic, args)
      {
         InitializeComponent();
         InitDataObjects();

         // Subscribed here rather than in ConnectEvents, so DisconnectEvents never removes it.
         ActiveContext += this.OnRadioStdChanged;
         // create list of one-of-n buttons that are either the WLAN 11n or WLAN EVM buttons
         OneOfNInfoList list = new OneOfNInfoList();
         list.Add(m_IQPolarBtn);
         list.Add(m_IQErrorBtn);
         list.Add(m_OfdmEvmBtn);
         list.Add(m_DemodBitsBtn);
         list.Add(m_NumericResultsBtn);
         list.Add(m_BurstInfoBtn);
         list.Add(m_OfdmPFEBtn);
         list.Add(m_IQImpBtn);
         list.Add(m_UserInfoSummaryBtn);
         list.Add(m_UnusedToneErrorBtn);

         // Each ButtonData pairs a key with the ViewSelect member it stands for inside the group
         // bound at 70.
         m_IQPolarBtn.ButtonData = ViewSelect.IqPolar;
         m_IQErrorBtn.ButtonData = ViewSelect.IqError;
         m_OfdmEvmBtn.ButtonData = ViewSelect.OFDMEVM;
         m_DemodBitsBtn.ButtonData = ViewSelect.DemodBits;
         m_NumericResultsBtn.ButtonData = ViewSelect.NumericResults;
         m_BurstInfoBtn.ButtonData = ViewSelect.BurstInfo;
         m_OfdmPFEBtn.ButtonData = ViewSelect.OFDMPFE;
         m_IQImpBtn.ButtonData = ViewSelect.IQImp;
         m_UserInfoSummaryBtn.ButtonData = ViewSelect.UserInfoSummaryView;
         m_UnusedToneErrorBtn.ButtonData = ViewSelect.UnusedToneErrorView;
        

         list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ViewSelect);

         // The as-cast leaves the container null when args[0] is some other type.
         if (args[0] != null)
         {
            m_viewContainer = args[0] as WlanEvmViewContainer;
         }

         // Stored before the branch contexts are built, because OnTableScrollMenuActivated reads
         // it when the scroll panel opens.
         _clickEventHandler = (EventHandler)args[3];
         // Pressing a branch key opens the named sub-panel. The Demod Bits panel also receives
         // OnTableScrollMenuActivated and a string argument.
         m_IQPolarBtn.BranchContext = new SoftPanelActivationInfo(typeof(ViewSettingIQPolarPanelInfo));

         m_OfdmEvmBtn.BranchContext = new SoftPanelActivationInfo(typeof(ViewSettingOFDMEVMPanelInfo));
         m_DemodBitsBtn.BranchContext = new SoftPanelActivationInfo(typeof(ScrollPanelInfo), new Object[] { new EventHandler(OnTableScrollMenuActivated), "CMMB" });


         // Registered last, after every key has its ButtonData and the list has its bound
         // parameter.
         OneOfNInfoListCollection.Add(list);
      }
      #endregion

      #region methods
      /// <summary>
      /// Creates each key through the factory and sets its style, label, help context and name,
      /// then adds the keys to the panel in display order. User Info Summary and Unused Tone Error
      /// are added only when the AX license check passes. Visibility comes from the
      /// "PlatformDatabase" table: each flag read must exist and hold a bool, since unboxing a
      /// missing entry throws. Segment Num shows only with the 11ac flag. The initial Enabled
      /// values are replaced by OnRadioStdChanged on each activation.
      /// </summary>
      void InitializeComponent()
      {
         m_IQPolarBtn = SoftKeyInfoFactory.CreateInstance(m_IQPolarBtn);
         m_IQErrorBtn = SoftKeyInfoFactory.CreateInstance(m_IQErrorBtn);
         m_OfdmEvmBtn = SoftKeyInfoFactory.CreateInstance(m_OfdmEvmBtn);
         m_DemodBitsBtn = SoftKeyInfoFactory.CreateInstance(m_DemodBitsBtn);
         m_NumericResultsBtn = SoftKeyInfoFactory.CreateInstance(m_NumericResultsBtn);
         m_BurstInfoBtn = SoftKeyInfoFactory.CreateInstance(m_BurstInfoBtn);
         m_OfdmPFEBtn = SoftKeyInfoFactory.CreateInstance(m_OfdmPFEBtn);
         m_IQImpBtn = SoftKeyInfoFactory.CreateInstance(m_IQImpBtn);
         m_UserInfoSummaryBtn = SoftKeyInfoFactory.CreateInstance(m_UserInfoSummaryBtn);
         m_UnusedToneErrorBtn = SoftKeyInfoFactory.CreateInstance(m_UnusedToneErrorBtn);
         
         m_IQPolarBtn.ButtonStyle = BranchStyle.Long;
         m_IQPolarBtn.HelpContext = 46417;
         m_IQPolarBtn.LabelText1 = "I/Q Measured";
         m_IQPolarBtn.LabelText2 = "Polar Graph";
         m_IQPolarBtn.Name = "m_IQPolarBtn";

         m_IQErrorBtn.ButtonStyle = ImmediateActionStyle.Standard;
         m_IQErrorBtn.HelpContext = 46423;
         m_IQErrorBtn.LabelText1 = "I/Q Error";
         m_IQErrorBtn.Name = "m_IQErrorBtn";
         m_IQErrorBtn.UserEnabled = true;
         m_IQErrorBtn.Enabled = false;
       
         m_OfdmEvmBtn.ButtonStyle = BranchStyle.Standard;
         m_OfdmEvmBtn.HelpContext = 46424;
         m_OfdmEvmBtn.LabelText1 = "OFDM EVM";
         m_OfdmEvmBtn.Name = "m_OfdmEvmBtn";
         m_OfdmEvmBtn.UserEnabled = true;
         m_OfdmEvmBtn.Enabled= true;

         m_DemodBitsBtn.ButtonStyle = BranchStyle.Standard;
         m_DemodBitsBtn.HelpContext = 46425;
         m_DemodBitsBtn.LabelText1 = "Demod Bits";
         m_DemodBitsBtn.Name = "m_DemodBitsBtn";

         m_NumericResultsBtn.ButtonStyle = ImmediateActionStyle.Long;
         m_NumericResultsBtn.HelpContext = 46426;
         m_NumericResultsBtn.LabelText1 = "Numeric";
         m_NumericResultsBtn.LabelText2 = "Results";
         m_NumericResultsBtn.Name = "m_NumericResultsBtn";

         m_BurstInfoBtn.ButtonStyle = ImmediateActionStyle.Long;
         m_BurstInfoBtn.HelpContext = 46427;
         m_BurstInfoBtn.LabelText1 = "Burst Info &&";
         m_BurstInfoBtn.LabelText2 = "HT-Sig Info";
         m_BurstInfoBtn.Name = "m_BurstInfoBtn";
         m_BurstInfoBtn.UserEnabled = true;
         m_BurstInfoBtn.Enabled = false;

         m_OfdmPFEBtn.ButtonStyle = ImmediateActionStyle.Long;
         m_OfdmPFEBtn.HelpContext = 46428;
         m_OfdmPFEBtn.LabelText1 = "Preamble";
         m_OfdmPFEBtn.LabelText2 = "Freq Error";
         m_OfdmPFEBtn.Name = "m_OfdmPFEBtn";
         m_OfdmPFEBtn.UserEnabled = true;
         m_OfdmPFEBtn.Enabled = true;

         m_IQImpBtn.ButtonStyle = ImmediateActionStyle.Standard;
         m_IQImpBtn.HelpContext = 46452;
         m_IQImpBtn.LabelText1 = "I/Q Impairments";
         m_IQImpBtn.Name = "m_IQImpBtn";
         m_IQImpBtn.UserEnabled = true;
         m_IQImpBtn.Enabled = false; 

         m_segmentNumBtn = SoftKeyInfoFactory.CreateInstance(m_segmentNumBtn);
         m_segmentNumBtn.ButtonStyle = RotaryStyle.Standard;
         m_segmentNumBtn.LabelText1 = "Segment Num";
         // Add element 'Segment1'
         m_segmentNumBtn.AddElement("Segm1", SegmentType.Segment1);
         // Add element 'Segment2'
         m_segmentNumBtn.AddElement("Segm2", SegmentType.Segment2);
         m_segmentNumBtn.Name = "m_segmentNumBtn";
         // Set the parameter bound with the rotary button
         m_segmentNumBtn.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SegmentNumber);
         // Do not modify the following code
         m_segmentNumBtn.UserEnabled = true;
         m_segmentNumBtn.Visible = true;

         m_segmentNumBtn.HelpContext = 46438;

         m_UserInfoSummaryBtn.ButtonStyle = ImmediateActionStyle.Long;
         m_UserInfoSummaryBtn.HelpContext = 46463;
         m_UserInfoSummaryBtn.LabelText1 = "User Info";
         m_UserInfoSummaryBtn.LabelText2 = "Summary";
         m_UserInfoSummaryBtn.Name = "m_UserInfoSummaryBtn";
         m_UserInfoSummaryBtn.UserEnabled = true;
         m_UserInfoSummaryBtn.Enabled = false;

         m_UnusedToneErrorBtn.ButtonStyle = ImmediateActionStyle.Long;
         m_UnusedToneErrorBtn.HelpContext = 46463;
         m_UnusedToneErrorBtn.LabelText1 = "Unused Tone";
         m_UnusedToneErrorBtn.LabelText2 = "Error";
         m_UnusedToneErrorBtn.Name = "m_UnusedToneErrorBtn";
         m_UnusedToneErrorBtn.UserEnabled = true;
         m_UnusedToneErrorBtn.Enabled = false;

         Add(m_IQPolarBtn);
         Add(m_IQErrorBtn);
         Add(m_OfdmEvmBtn);
         Add(m_DemodBitsBtn);
         Add(m_NumericResultsBtn);
         Add(m_BurstInfoBtn);
         Add(m_OfdmPFEBtn);
          
         Add(m_IQImpBtn);

         if (WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.AX))
         {
             Add(m_UserInfoSummaryBtn);
             Add(m_UnusedToneErrorBtn);
         }
               
        
         Add(m_segmentNumBtn);


         Hashtable platformData = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
         m_BurstInfoBtn.Visible = (bool)platformData["WLAN11nLicense"] || (bool)platformData["WLAN11ahLicense"] ||
                                                   (bool)platformData["WLAN11axLicense"] || (bool)platformData["WLAN11afLicense"];
         m_IQImpBtn.Visible = (bool)platformData["WLAN11nLicense"]|| (bool)platformData["WLAN11ahLicense"]|| (bool)platformData["WLAN11axLicense"];
         m_UserInfoSummaryBtn.Visible = (bool)platformData["WLAN11axLicense"] && WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.AX);
         m_UnusedToneErrorBtn.Visible = (bool)platformData["WLAN11axLicense"] && WLANMeasUtilities.CheckWLANLicense(LogicalLicenseInterfaces.WLANType.AX);
         m_segmentNumBtn.Visible = (bool)platformData["WLAN11acLicense"];

         this.HelpContext = 46416;
         this.Title = "View/Display";

         _display.InAllPages = true;

      }

      /// <summary>
      /// Runs when the Demod Bits scroll panel is activated. Any sender that is not a
      /// ScrollPanelInfo is ignored.
      /// </summary>
      private void OnTableScrollMenuActivated(object sender, EventArgs e)
      {

         ScrollPanelInfo commonPanel = sender as ScrollPanelInfo;
         if (commonPanel != null)
         {
            // Page, scroll, first-page and last-page keys all forward their clicks to the same
            // handler from args[3].
            IImmediateActionSoftKeyInfo prevBtn = commonPanel.PrevPage_Btn;
            prevBtn.Click += _clickEventHandler;
            IImmediateActionSoftKeyInfo nextBtn = commonPanel.NextPage_Btn;
            nextBtn.Click += _clickEventHandler;
            IImmediateActionSoftKeyInfo scrollUpBtn = commonPanel.ScrollUp_Btn;
            scrollUpBtn.Click += _clickEventHandler;
            IImmediateActionSoftKeyInfo scrollDownBtn = commonPanel.ScrollDown_Btn;
            scrollDownBtn.Click += _clickEventHandler;
            IImmediateActionSoftKeyInfo firstpageBtn = commonPanel.FirstPage_Btn;
            firstpageBtn.Click += _clickEventHandler;
            IImmediateActionSoftKeyInfo lastpageBtn = commonPanel.LastPage_Btn;
            lastpageBtn.Click += _clickEventHandler;

            // The panel and its six keys each get their own help context.
            commonPanel.HelpContext = 20763;
            commonPanel.PrevPage_Btn.HelpContext = 20710;
            commonPanel.NextPage_Btn.HelpContext = 20711;
            commonPanel.ScrollUp_Btn.HelpContext = 20712;
            commonPanel.ScrollDown_Btn.HelpContext = 20713;
            commonPanel.FirstPage_Btn.HelpContext = 20714;
            commonPanel.LastPage_Btn.HelpContext = 20715;
         }
      }

      /// <summary>
      /// Called from the constructor after InitializeComponent, so the key fields already exist
      /// when events are wired.
      /// </summary>
      private void InitDataObjects()
      {
         // This may return null; ConnectEvents, DisconnectEvents and OnRadioStdChanged guard
         // against that.
         m_RadioStd = _dataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");
      }

      /// <summary>
      /// Each subscription here is mirrored by a removal in DisconnectEvents. Adding a handler in
      /// one without the other leaves a handler attached or unbalanced.
      /// </summary>
      protected override void ConnectEvents()
      {
         base.ConnectEvents();
         if (m_RadioStd != null)
         {
            m_RadioStd.AfterValueChanged += OnRadioStdChanged;
         }
         // Every key whose Enabled state OnRadioStdChanged toggles gets a handler, so a press on a
         // disabled key explains why it is unavailable.
         m_IQErrorBtn.DisabledClick += IQErrorBtnDisabledClick;
         m_OfdmEvmBtn.DisabledClick += OfdmEvmBtnDisabledClick;
         m_BurstInfoBtn.DisabledClick += BurstInfoBtnDisabledClick;
         m_OfdmPFEBtn.DisabledClick += OfdmPFEBtnDisabledClick;
         m_IQImpBtn.DisabledClick += IQImpBtnDisabledClick;
         m_segmentNumBtn.DisabledClick += SegmentNumBtnDisabledClick;
         m_UserInfoSummaryBtn.DisabledClick += UserInfoSummaryBtnDisabledClick;
         m_UnusedToneErrorBtn.DisabledClick += UnusedToneErrorBtnDisabledClick;
      }

      protected override void DisconnectEvents()
      {
         // Runs base first, then removes exactly the handlers ConnectEvents added.
         base.DisconnectEvents();
         if (m_RadioStd != null)
         {
            m_RadioStd.AfterValueChanged -= OnRadioStdChanged;
         }
         m_IQErrorBtn.DisabledClick -= IQErrorBtnDisabledClick;
         m_OfdmEvmBtn.DisabledClick -= OfdmEvmBtnDisabledClick;
         m_BurstInfoBtn.DisabledClick -= BurstInfoBtnDisabledClick;
         m_OfdmPFEBtn.DisabledClick -= OfdmPFEBtnDisabledClick;
         m_IQImpBtn.DisabledClick -= IQImpBtnDisabledClick;
         m_segmentNumBtn.DisabledClick -=SegmentNumBtnDisabledClick;
         m_UserInfoSummaryBtn.DisabledClick -= UserInfoSummaryBtnDisabledClick;
         m_UnusedToneErrorBtn.DisabledClick -= UnusedToneErrorBtnDisabledClick;
      }

      /// <summary>
      /// Posts the advisory only when the message service can be obtained; otherwise the click is
      /// silently ignored. The disabled-click handlers below follow the same pattern.
      /// </summary>
      private void SegmentNumBtnDisabledClick(Object sender, EventArgs e)
      {
          IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();


          if (msg != null)
          {
              msg.PostAdvisoryMsg("Segment Number not available for current Radio Setting");

          }
      }

      private void IQErrorBtnDisabledClick(Object sender, EventArgs e)
      {
         IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();


         if (msg != null)
         {
            msg.PostAdvisoryMsg("I/Q Error is not available for current Radio Setting");
         }
      }

      private void OfdmEvmBtnDisabledClick(Object sender, EventArgs e)
      {
         IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
         if (msg != null)
         {
            msg.PostAdvisoryMsg("OFDM EVM is not available for current Radio Setting");
         }
      }

      private void BurstInfoBtnDisabledClick(Object sender, EventArgs e)
      {
         IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
         if (msg != null)
         {
            msg.PostAdvisoryMsg("Burst Info is not available for current Radio Setting");
         }
      }

      private void UserInfoSummaryBtnDisabledClick(Object sender, EventArgs e)
      {
          IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
          if (msg != null)
          {
              msg.PostAdvisoryMsg("User Info Summary is not available for current Radio Setting");
          }
      }

      private void UnusedToneErrorBtnDisabledClick(Object sender, EventArgs e)
      {
          IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
          if (msg != null)
          {
              msg.PostAdvisoryMsg("Unused Tone Error view is not available for current Radio Setting");
          }
      }

      private void OfdmPFEBtnDisabledClick(Object sender, EventArgs e)
      {
         IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
         if (msg != null)
         {
            msg.PostAdvisoryMsg("Preamble Freq Error vs. Time is not available for current Radio Setting");
         }
      }

      private void IQImpBtnDisabledClick(Object sender, EventArgs e)
      {
         IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
         if (msg != null)
         {
            msg.PostAdvisoryMsg("IQ Impairment vs. Carrier is not available for current Radio Setting");
         }
      }

      /// <summary>
      /// Does nothing when "WLANRadioStd" is absent from the dictionary. It also runs on
      /// ActiveContext, so the key states are refreshed each time the menu becomes active, not only
      /// on a standard change.
      /// </summary>
      protected void OnRadioStdChanged(Object sender, EventArgs e)
      {
         if (m_RadioStd == null)
         {
            return;
         }

         // DSSS enables I/Q Error and turns off both OFDM views.
         if((WLANRadioStandard)m_RadioStd.Value == WLANRadioStandard.Dsss0_22)
         {
            m_IQErrorBtn.Enabled = true;
            m_OfdmEvmBtn.Enabled = false;
            m_OfdmPFEBtn.Enabled = false;
         }
         else
         {
            // For any non-DSSS standard, OFDM EVM is on and I/Q Error is off. Preamble Freq Error
            // is on except for 11af.
            m_IQErrorBtn.Enabled = false; 
            m_OfdmEvmBtn.Enabled = true;
            if (Utilities.Is11af(m_RadioStd))
            {
                m_OfdmPFEBtn.Enabled = false;            
            }
            else
            {
                m_OfdmPFEBtn.Enabled = true;
            }
         }

         // Burst Info and I/Q Impairments are off for 11a/g OFDM, DSSS and 11ax. Otherwise Burst
         // Info is on and I/Q Impairments follows the 11af test.
         if (Utilities.Is11ag_OFDM(m_RadioStd) || (WLANRadioStandard)m_RadioStd.Value == WLANRadioStandard.Dsss0_22 ||Utilities.Is11ax(m_RadioStd))
         {
            m_BurstInfoBtn.Enabled = false;
            m_IQImpBtn.Enabled = false;
         }
         else
         {
            m_BurstInfoBtn.Enabled = true;

            if (Utilities.Is11af(m_RadioStd))
            {
                m_IQImpBtn.Enabled = false;                
            }
            else
            {
                m_IQImpBtn.Enabled = true;              
            }           
         }
         
         // Segment Num is enabled only for WLAN11ac_80 and WLAN11ac_160, the two members tested
         // here. Its visibility was fixed earlier by the 11ac license flag.
         if ((WLANRadioStandard)m_RadioStd.Value != WLANRadioStandard.WLAN11ac_160 && (WLANRadioStandard)m_RadioStd.Value != WLANRadioStandard.WLAN11ac_80)
         {
            m_segmentNumBtn.Enabled = false;

         }
         else
         {
            m_segmentNumBtn.Enabled = true;
         }
         // This block must stay after the one at 402, because it turns Burst Info back on for
         // 11ax. For 11ax the result is Burst Info on, I/Q Impairments off, and both AX views on.
         // For 11af it is Burst Info on, with I/Q Impairments and Preamble Freq Error off.
         if (Utilities.Is11ax(m_RadioStd))
         {
             m_UserInfoSummaryBtn.Enabled = true;
             m_UnusedToneErrorBtn.Enabled = true;
             m_BurstInfoBtn.Enabled = true;
         }
         else
         {
             m_UserInfoSummaryBtn.Enabled = false;
             m_UnusedToneErrorBtn.Enabled = false;
         }
 
      }
#endregion
   }

}
