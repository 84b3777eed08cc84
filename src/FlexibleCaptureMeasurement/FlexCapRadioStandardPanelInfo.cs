/*
 * Builds the radio-standard selection soft panel for flexible capture. It has one button per
 * ListSequencerRadioStandard value, grouped as a one-of-N list bound to the active radio standard
 * parameter. Branch buttons open a band panel for their standard, while None, WLAN and Bluetooth
 * act at once and return to the previous panel. A button is enabled only when three things hold:
 * its application was found in the application container, every analysis step of the active
 * acquisition supports the standard, and the cooperation type is single-carrier or intra-band.
 * Parameter and activation events recompute these conditions and the supplemental band text, and
 * clicking a disabled branch button posts an advisory explaining why it is disabled.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Vsa;
using Agilent.SA.FPA.BLMM;
using Agilent.SA.FPA.RFBLFM;
using Agilent.SA.FPA;
using Agilent.SA.Types;
using Agilent.SA.GpsaTypes;
using Agilent.SA.GpsaEngine;
namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Soft panel for choosing the list sequencer's active radio standard, and for showing which
    /// band is active for the chosen standard.
    /// </summary>
    class FlexCapRadioStandardPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Looks up the list sequencer parameters by name; an `as` cast leaves a field null if the
        /// entry is absent or of another type. The buttons must be created by InitialiseComponent
        /// before they are collected into m_btnList, because until then the button fields are null.
        /// ButtonData is set after creation so each button carries the enum value that
        /// PostDisabledMessage later compares against.
        /// </summary>
        public FlexCapRadioStandardPanelInfo(IDataDictionary dict) : base(dict)
        {

            m_ResourceManager = new ResourceManager(typeof(FlexCapRadioStandardPanelInfo));

            m_ActiveBand = _dataDictionary["List Seq Acq Active Band"] as IEnumParameter;
            m_AcqActive = _dataDictionary["List Seq Acq Active"] as IIntParameter;
            m_AnalysisStepMeasBitMap = _dataDictionary["List Seq Analysis Step Meas Bit Map"] as IIntParameterArray;
            m_NumberOfAnalysisSteps = _dataDictionary["List Seq Number of Analysis Steps"] as IIntParameterArray;
            m_ActiveAnalysisMeasBitMap = _dataDictionary["List Seq Analysis Step Active Meas Bit Map"] as IIntParameter;
            m_ActiveCooperationType = _dataDictionary["List Seq Active Cooperation type"] as IEnumParameter;
            m_ActiveRadioStandard = _dataDictionary["List Seq Active Radio Standard"] as IEnumParameter;

            InitialiseComponent();
            // The order of this array is the order the one-of-N list iterates in
            // UpdateSuplementText; binding it to m_ActiveRadioStandard ties the selected button to
            // that parameter's value.
            m_btnList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_noneBtn, m_gsmBtn, m_edgeBtn, m_wcdmaBtn, m_cdma2kBtn, m_1xevdoBtn, m_lteBtn, m_lteTddBtn, m_tdscdmaBtn, m_wlanBtn, m_BluetoothBtn });
            m_btnList.BindParameter = m_ActiveRadioStandard;
            OneOfNInfoListCollection.Add(m_btnList);
            m_noneBtn.ButtonData = ListSequencerRadioStandard.None;
            m_gsmBtn.ButtonData = ListSequencerRadioStandard.Gsm;
            m_edgeBtn.ButtonData = ListSequencerRadioStandard.Edge;
            m_wcdmaBtn.ButtonData = ListSequencerRadioStandard.Wcdma;
            m_cdma2kBtn.ButtonData = ListSequencerRadioStandard.Cdma2k;
            m_1xevdoBtn.ButtonData = ListSequencerRadioStandard.Cdma1xEvdo;
            m_lteBtn.ButtonData = ListSequencerRadioStandard.Lte;
            m_lteTddBtn.ButtonData = ListSequencerRadioStandard.LteTdd;
            m_tdscdmaBtn.ButtonData = ListSequencerRadioStandard.TdScdma;
            m_wlanBtn.ButtonData = ListSequencerRadioStandard.Wlan;
            m_BluetoothBtn.ButtonData = ListSequencerRadioStandard.Bluetooth;
        }

        /// <summary>
        /// Creates, labels and adds each button in display order and sets the panel title from
        /// resources. Labels come from the enum GUI names, so a button's text always matches the
        /// name used for the same standard elsewhere. Every button except None starts disabled;
        /// UpdateButtonState enables buttons later, once OnActiveContext has resolved the
        /// applications.
        /// </summary>
        public void InitialiseComponent()
        {
            Title = m_ResourceManager.GetString("RadioStandard");
            // None is an immediate-action key. Selecting it returns to the previous panel instead
            // of opening a band panel.
            this.m_noneBtn = SoftKeyInfoFactory.CreateInstance(this.m_noneBtn);
            this.m_noneBtn.ButtonStyle = ImmediateActionStyle.Standard;
            this.m_noneBtn.LabelText1 = EnumUtils.GetGuiName(ListSequencerRadioStandard.None, null);
            this.m_noneBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            this.m_noneBtn.HelpContext = 35034;
            Add(this.m_noneBtn);

            this.m_gsmBtn = SoftKeyInfoFactory.CreateInstance(this.m_gsmBtn);
            // Each branch button opens the band panel type for its standard via
            // SoftPanelActivationInfo.
            this.m_gsmBtn.ButtonStyle = BranchStyle.Menu | BranchStyle.SharpBox;
            this.m_gsmBtn.LabelText1 = EnumUtils.GetGuiName(ListSequencerRadioStandard.Gsm, null);
            this.m_gsmBtn.Name = "m_gsmBtn";
            this.m_gsmBtn.BranchContext = new SoftPanelActivationInfo(typeof(FlexCapGsmBandPanelInfo));
            // Only this branch button is given a Name; the others are identified through their
            // field and ButtonData.
            this.m_gsmBtn.Enabled = false;
            this.m_gsmBtn.HelpContext = 35035;
            Add(this.m_gsmBtn);

            this.m_edgeBtn = SoftKeyInfoFactory.CreateInstance(this.m_edgeBtn);
            this.m_edgeBtn.ButtonStyle = BranchStyle.Menu | BranchStyle.SharpBox;
            this.m_edgeBtn.LabelText1 = EnumUtils.GetGuiName(ListSequencerRadioStandard.Edge, null);
            this.m_edgeBtn.BranchContext = new SoftPanelActivationInfo(typeof(FlexCapEdgeBandPanelInfo));
            this.m_edgeBtn.Enabled = false;
            this.m_edgeBtn.HelpContext = 35046;
            Add(this.m_edgeBtn);

            this.m_wcdmaBtn = SoftKeyInfoFactory.CreateInstance(this.m_wcdmaBtn);
            this.m_wcdmaBtn.ButtonStyle = BranchStyle.Menu | BranchStyle.SharpBox;
            this.m_wcdmaBtn.LabelText1 = EnumUtils.GetGuiName(ListSequencerRadioStandard.Wcdma, null);
            this.m_wcdmaBtn.BranchContext = new SoftPanelActivationInfo(typeof(FlexCapWcdmaBandPanelInfo));
            this.m_wcdmaBtn.Enabled = false;
            this.m_wcdmaBtn.HelpContext = 35057;
            Add(this.m_wcdmaBtn);

            this.m_cdma2kBtn = SoftKeyInfoFactory.CreateInstance(this.m_cdma2kBtn);
            this.m_cdma2kBtn.ButtonStyle = BranchStyle.Menu | BranchStyle.SharpBox;
            this.m_cdma2kBtn.LabelText1 = EnumUtils.GetGuiName(ListSequencerRadioStandard.Cdma2k, null);
            this.m_cdma2kBtn.BranchContext = new SoftPanelActivationInfo(typeof(FlexCapCdma2KBandPanelInfo));
            this.m_cdma2kBtn.Enabled = false;
            this.m_cdma2kBtn.HelpContext = 35072;
            Add(this.m_cdma2kBtn);

            this.m_1xevdoBtn = SoftKeyInfoFactory.CreateInstance(this.m_cdma2kBtn);
            this.m_1xevdoBtn.ButtonStyle = BranchStyle.Menu | BranchStyle.SharpBox;
            this.m_1xevdoBtn.LabelText1 = EnumUtils.GetGuiName(ListSequencerRadioStandard.Cdma1xEvdo, null);
            this.m_1xevdoBtn.BranchContext = new SoftPanelActivationInfo(typeof(FlexCap1xEvdoBandPanelInfo));
            this.m_1xevdoBtn.Enabled = false;
            this.m_1xevdoBtn.HelpContext = 35089;
            Add(this.m_1xevdoBtn);

            this.m_lteBtn = SoftKeyInfoFactory.CreateInstance(this.m_lteBtn);
            this.m_lteBtn.ButtonStyle = BranchStyle.Menu | BranchStyle.SharpBox;
            this.m_lteBtn.LabelText1 = EnumUtils.GetGuiName(ListSequencerRadioStandard.Lte, null);
            this.m_lteBtn.BranchContext = new SoftPanelActivationInfo(typeof(FlexCapLteBandPanelInfo));
            this.m_lteBtn.Enabled = false;
            this.m_lteBtn.HelpContext = 35291;
            Add(this.m_lteBtn);

            this.m_lteTddBtn = SoftKeyInfoFactory.CreateInstance(this.m_lteTddBtn);
            this.m_lteTddBtn.ButtonStyle = BranchStyle.Menu | BranchStyle.SharpBox;
            this.m_lteTddBtn.LabelText1 = EnumUtils.GetGuiName(ListSequencerRadioStandard.LteTdd, null);
            this.m_lteTddBtn.BranchContext = new SoftPanelActivationInfo(typeof(FlexCapLteTddBandPanelInfo));
            this.m_lteTddBtn.Enabled = false;
            this.m_lteTddBtn.HelpContext = 37001;
            Add(this.m_lteTddBtn);

            this.m_tdscdmaBtn = SoftKeyInfoFactory.CreateInstance(this.m_tdscdmaBtn);
            this.m_tdscdmaBtn.ButtonStyle = BranchStyle.Menu | BranchStyle.SharpBox;
            this.m_tdscdmaBtn.LabelText1 = EnumUtils.GetGuiName(ListSequencerRadioStandard.TdScdma, null);
            this.m_tdscdmaBtn.BranchContext = new SoftPanelActivationInfo(typeof(FlexCapTdscdmaBandPanelInfo));
            this.m_tdscdmaBtn.Enabled = false;
            this.m_tdscdmaBtn.HelpContext = 37014;
            Add(this.m_tdscdmaBtn);

            // WLAN and Bluetooth are immediate-action keys like None. They open no band panel, and
            // UpdateSuplementText never gives them band text.
            this.m_wlanBtn = SoftKeyInfoFactory.CreateInstance(this.m_wlanBtn);
            this.m_wlanBtn.ButtonStyle = ImmediateActionStyle.Standard;
            this.m_wlanBtn.LabelText1 = EnumUtils.GetGuiName(ListSequencerRadioStandard.Wlan, null);
            this.m_wlanBtn.Enabled = false;
            this.m_wlanBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            this.m_wlanBtn.HelpContext = -1;
            Add(this.m_wlanBtn);

            this.m_BluetoothBtn = SoftKeyInfoFactory.CreateInstance(this.m_BluetoothBtn);
            this.m_BluetoothBtn.ButtonStyle = ImmediateActionStyle.Standard;
            this.m_BluetoothBtn.LabelText1 = EnumUtils.GetGuiName(ListSequencerRadioStandard.Bluetooth, null);
            this.m_BluetoothBtn.Enabled = false;
            this.m_BluetoothBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
            this.m_BluetoothBtn.HelpContext = -1;
            Add(this.m_BluetoothBtn);
            this.HelpContext = 35033;

        }

        /// <summary>
        /// Subscribes to parameter changes, disabled clicks and panel activation. Every
        /// subscription here has a matching removal in DisconnectEvents, so handlers stay attached
        /// only while the panel is connected.
        /// </summary>
        override protected void ConnectEvents()
        {
            base.ConnectEvents();
            m_ActiveAnalysisMeasBitMap.AfterValueChanged += OnActiveMeasBitMapChanged;
            m_ActiveBand.AfterValueChanged += OnActiveBandChanged;

            m_ActiveRadioStandard.AfterValueChanged += OnActiveRadioStandardChanged;

            // Only the eight branch buttons get a disabled-click handler; None, WLAN and Bluetooth
            // post no advisory when clicked while disabled.
            this.m_gsmBtn.DisabledClick += OnRadioStandardDisabledClick;
            this.m_edgeBtn.DisabledClick += OnRadioStandardDisabledClick;
            this.m_wcdmaBtn.DisabledClick += OnRadioStandardDisabledClick;
            this.m_cdma2kBtn.DisabledClick += OnRadioStandardDisabledClick;
            this.m_1xevdoBtn.DisabledClick += OnRadioStandardDisabledClick;
            this.m_lteBtn.DisabledClick += OnRadioStandardDisabledClick;
            this.m_lteTddBtn.DisabledClick += OnRadioStandardDisabledClick;
            this.m_tdscdmaBtn.DisabledClick += OnRadioStandardDisabledClick;
      
            m_ActiveCooperationType.AfterValueChanged += OnActiveCooperationType_ValueChanged;
            this.ActiveContext += OnActiveContext;
        }

        /// <summary>
        /// Mirror of ConnectEvents; a handler added there but not removed here would keep firing
        /// after disconnection.
        /// </summary>
        override protected void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_ActiveAnalysisMeasBitMap.AfterValueChanged -= OnActiveMeasBitMapChanged;
            m_ActiveBand.AfterValueChanged -= OnActiveBandChanged;
            m_ActiveRadioStandard.AfterValueChanged -= OnActiveRadioStandardChanged;

            this.m_gsmBtn.DisabledClick -= OnRadioStandardDisabledClick;
            this.m_edgeBtn.DisabledClick -= OnRadioStandardDisabledClick;
            this.m_wcdmaBtn.DisabledClick -= OnRadioStandardDisabledClick;
            this.m_cdma2kBtn.DisabledClick -= OnRadioStandardDisabledClick;
            this.m_1xevdoBtn.DisabledClick -= OnRadioStandardDisabledClick;
            this.m_lteBtn.DisabledClick -= OnRadioStandardDisabledClick;
            this.m_lteTddBtn.DisabledClick -= OnRadioStandardDisabledClick;
            this.m_tdscdmaBtn.DisabledClick -= OnRadioStandardDisabledClick;
           
            m_ActiveCooperationType.AfterValueChanged -= OnActiveCooperationType_ValueChanged;
            this.ActiveContext -= OnActiveContext;
        }

        /// <summary>
        /// Runs UpdateSuplementText directly in the event's context, not through SafeBeginInvoke.
        /// </summary>
        void OnActiveRadioStandardChanged(object sender, EventArgs e)
        {
            UpdateSuplementText();
        }

        /// <summary>
        /// Shows the active band as supplemental text on the branch button of the selected
        /// standard, and clears the branch style of every other branch button. For None, WLAN,
        /// Bluetooth or any unlisted value, activeBand stays null, so every branch button gets
        /// BranchStyle.None. Example: with the standard set to Lte, only m_lteBtn keeps Menu |
        /// SharpBox and shows the GUI name of the current band.
        /// </summary>
        void UpdateSuplementText()
        {
            ListSequencerRadioStandard radioStandard = (ListSequencerRadioStandard)m_ActiveRadioStandard.Value;
            // Edge maps to its own button here, even though UpdateButtonState enables it from the
            // GSM application and support flag.
            IBranchSoftKeyInfo activeBand = null;
            switch (radioStandard)
            {
                case ListSequencerRadioStandard.Gsm:
                    activeBand = m_gsmBtn;
                    break;
                case ListSequencerRadioStandard.Edge:
                    activeBand = m_edgeBtn;
                    break;
                case ListSequencerRadioStandard.Wcdma:
                    activeBand = m_wcdmaBtn;
                    break;
                case ListSequencerRadioStandard.Cdma2k:
                    activeBand = m_cdma2kBtn;
                    break;
                case ListSequencerRadioStandard.Cdma1xEvdo:
                    activeBand = m_1xevdoBtn;
                    break;
                case ListSequencerRadioStandard.Lte:
                    activeBand = m_lteBtn;
                    break;
                case ListSequencerRadioStandard.LteTdd:
                    activeBand = m_lteTddBtn;
                    break;
                case ListSequencerRadioStandard.TdScdma:
                    activeBand = m_tdscdmaBtn;
                    break;
            }

            // Items that are not IBranchSoftKeyInfo are skipped, so this loop leaves their style
            // and text as InitialiseComponent set them.
            foreach (var soft in m_btnList)
            {
                var branchSoft = soft as IBranchSoftKeyInfo;
                if (null != branchSoft)
                {
                    if (activeBand == branchSoft)
                    {
                        branchSoft.ButtonStyle = BranchStyle.Menu | BranchStyle.SharpBox;
                        // m_ActiveBand is read as a ListSequencerRadioBand, whichever standard is
                        // selected.
                        branchSoft.SupplementalText = EnumUtils.GetGuiName((ListSequencerRadioBand)m_ActiveBand.Value, null);
                    }
                    else
                    {
                        // Non-selected buttons only lose their style; SupplementalText set on an
                        // earlier pass is not cleared here.
                        branchSoft.ButtonStyle = BranchStyle.None;
                    }
                }
            }
        }

        /// <summary>
        /// A band change refreshes the text on the selected standard's button, again in the event's
        /// context.
        /// </summary>
        void OnActiveBandChanged(object sender, EventArgs e)
        {
            UpdateSuplementText();
        }
        /// <summary>
        /// Queues the work onto the soft panel's control through SafeBeginInvoke. Support flags are
        /// recomputed first, because UpdateButtonState reads them.
        /// </summary>
        void OnActiveMeasBitMapChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke((Control)SoftPanel, new MethodInvoker(() => { UpdateMeasBitMapSupport(); UpdateButtonState(); }));
        }
      
        /// <summary>
        /// A cooperation type change only affects the intra-band condition, so the support flags
        /// are not recomputed.
        /// </summary>
        void OnActiveCooperationType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke((Control)SoftPanel, new MethodInvoker(() => { UpdateButtonState(); }));
        }

        /// <summary>
        /// Recomputes, for each standard, whether every analysis step of the active acquisition
        /// allows it. Each flag starts true and is ANDed with CheckMeasBitsAndRadioStandard over
        /// the steps. Once a flag turns false it is not checked again for later steps. Example:
        /// with three steps whose bitmaps pass, fail and pass for Wcdma, m_WcdmaSupport ends false
        /// after the second step. With zero steps the loop body never runs and every flag stays
        /// true. No flag is computed for Edge; UpdateButtonState uses the GSM flag for it.
        /// </summary>
        void UpdateMeasBitMapSupport()
        {
            // The flags are static, so this reset and the results below are seen by every instance
            // of this panel.
            m_NoneSupport = true;
            m_GsmSupport = true;
            m_WcdmaSupport = true;
            m_Cdma2kSupport = true;
            m_XevdoSupport = true;
            m_LteSupport = true;
            m_LteTddSupport = true;
            m_TdscdmaSupport = true;
            m_WlanSupport = true;
            m_BluetoothSupport = true;

            int measBitmap = 1;
            // m_AcqActive is used as a 1-based acquisition number: it is passed as is to
            // ComputeAnalysisStepReference, and decremented to index m_NumberOfAnalysisSteps. The
            // returned reference is the index of the first step in m_AnalysisStepMeasBitMap, and
            // step i of the acquisition is read at reference + i.
            int analysisStepReference = FlexCapCommonFunctions.ComputeAnalysisStepReference(m_AcqActive.Value, 1);
            for (int i = 0; i < m_NumberOfAnalysisSteps[m_AcqActive.Value - 1].Value; i++)
            {
                measBitmap = m_AnalysisStepMeasBitMap[analysisStepReference + i].Value;

                if (m_NoneSupport)
                {
                    m_NoneSupport = FlexCapCommonFunctions.CheckMeasBitsAndRadioStandard(ListSequencerRadioStandard.None, measBitmap);
                }


                if (m_GsmSupport)
                {
                    m_GsmSupport = FlexCapCommonFunctions.CheckMeasBitsAndRadioStandard(ListSequencerRadioStandard.Gsm, measBitmap);
                }

                if (m_WcdmaSupport)
                {
                    m_WcdmaSupport = FlexCapCommonFunctions.CheckMeasBitsAndRadioStandard(ListSequencerRadioStandard.Wcdma, measBitmap);
                }

                if (m_Cdma2kSupport)
                {
                    m_Cdma2kSupport = FlexCapCommonFunctions.CheckMeasBitsAndRadioStandard(ListSequencerRadioStandard.Cdma2k, measBitmap);
                }

                if (m_XevdoSupport)
                {
                    m_XevdoSupport = FlexCapCommonFunctions.CheckMeasBitsAndRadioStandard(ListSequencerRadioStandard.Cdma1xEvdo, measBitmap);
                }

                if (m_LteSupport)
                {
                    m_LteSupport = FlexCapCommonFunctions.CheckMeasBitsAndRadioStandard(ListSequencerRadioStandard.Lte, measBitmap);
                }

                if (m_LteTddSupport)
                {
                    m_LteTddSupport = FlexCapCommonFunctions.CheckMeasBitsAndRadioStandard(ListSequencerRadioStandard.LteTdd, measBitmap);
                }

                if (m_TdscdmaSupport)
                {
                    m_TdscdmaSupport = FlexCapCommonFunctions.CheckMeasBitsAndRadioStandard(ListSequencerRadioStandard.TdScdma, measBitmap);
                }

                if (m_WlanSupport)
                {
                    m_WlanSupport = FlexCapCommonFunctions.CheckMeasBitsAndRadioStandard(ListSequencerRadioStandard.Wlan, measBitmap);
                }

                if (m_BluetoothSupport)
                {
                    m_BluetoothSupport = FlexCapCommonFunctions.CheckMeasBitsAndRadioStandard(ListSequencerRadioStandard.Bluetooth, measBitmap);
                }
            }
        }

        /// <summary>
        /// On panel activation, queued onto the panel's control, resolves any application still
        /// unresolved and then refreshes support flags, button enablement and supplemental text.
        /// Support must be computed before enablement.
        /// </summary>
        void OnActiveContext(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke((Control)SoftPanel, new MethodInvoker(() =>
            {
                // Each application is looked up only while its cached static field is null. A
                // found application is reused by all later activations and instances, while a
                // missing one is looked up again on each activation.
                var inst = InstrumentServiceProvider.GetService<IApplicationContainer>();
                if (m_gsmIa == null)
                {
                    // The lookup names are fixed strings, except LTE and LTE TDD, which come from
                    // NameStrings; a name that matches no application leaves its field null, and
                    // that standard's button stays disabled.
                    m_gsmIa = inst.GetApplication("GSM") as IApplication;
                }

                if (m_cdmaIa == null)
                {
                    m_cdmaIa = inst.GetApplication("Cdma2k") as IApplication;
                }

                if (m_evdoIa == null)
                {
                    m_evdoIa = inst.GetApplication("Cdma1xev") as IApplication;
                }

                if (m_wcdmaIa == null)
                {
                    m_wcdmaIa = inst.GetApplication("WCDMA") as IApplication;
                }

                if (m_LteIa == null)
                {
                    m_LteIa = inst.GetApplication(NameStrings.ModeLTE) as IApplication;
                }

                if (m_LteTddIa == null)
                {
                    m_LteTddIa = inst.GetApplication(NameStrings.ModeLTE_TDD) as IApplication;
                }

                if (m_TdscdmaIa == null)
                {
                    m_TdscdmaIa = inst.GetApplication("TD-SCDMA") as IApplication;
                }

                if (m_WlanIa == null)
                {
                    m_WlanIa = inst.GetApplication("WLAN") as IApplication;
                }

                if (m_BluetoothIa == null)
                {
                    m_BluetoothIa = inst.GetApplication("Bluetooth") as IApplication;
                }
               
                UpdateMeasBitMapSupport();
                UpdateButtonState();
                UpdateSuplementText();
            }));          
        }

        /// <summary>
        /// Sets each button's Enabled state as three conditions ANDed together: the application
        /// reference is non-null, the step support flag is true, and the cooperation type is
        /// SingleCarrier or IntraBand. Any other cooperation type disables every button, None
        /// included. None needs no application, only its support flag.
        /// </summary>
        void UpdateButtonState()
        {
            ListSequencerCooperationType cooperationType = (ListSequencerCooperationType)m_ActiveCooperationType.Value;
            bool intraBandSupport = (cooperationType == ListSequencerCooperationType.SingleCarrier || cooperationType == ListSequencerCooperationType.IntraBand);
            m_noneBtn.Enabled = m_NoneSupport && intraBandSupport;
            m_gsmBtn.Enabled = ((m_gsmIa != null) && m_GsmSupport) && intraBandSupport;
            // Edge has no application or support flag of its own; it is enabled exactly when GSM
            // is.
            m_edgeBtn.Enabled = ((m_gsmIa != null) && m_GsmSupport) && intraBandSupport;
            m_cdma2kBtn.Enabled = ((m_cdmaIa != null) && m_Cdma2kSupport) && intraBandSupport;
            m_1xevdoBtn.Enabled = ((m_evdoIa != null) && m_XevdoSupport) && intraBandSupport;
            m_wcdmaBtn.Enabled = ((m_wcdmaIa != null) && m_WcdmaSupport) && intraBandSupport;
            m_lteBtn.Enabled = ((m_LteIa != null) && m_LteSupport) && intraBandSupport;
            m_lteTddBtn.Enabled = ((m_LteTddIa != null) && m_LteTddSupport) && intraBandSupport;
            m_tdscdmaBtn.Enabled = ((m_TdscdmaIa != null) && m_TdscdmaSupport) && intraBandSupport;

            m_wlanBtn.Enabled = ((m_WlanIa != null) && m_WlanSupport) && intraBandSupport;
            m_BluetoothBtn.Enabled = ((m_BluetoothIa != null) && m_BluetoothSupport) && intraBandSupport;
        }

        /// <summary>
        /// Queues the advisory onto the panel's control; sender is expected to be the clicked
        /// BranchButtonBase, since its ButtonData and label are read.
        /// </summary>
        void OnRadioStandardDisabledClick(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke((Control)SoftPanel, new MethodInvoker(() =>
            {
                var button = sender as Agilent.SA.AppCommon.BranchButtonBase;
                PostDisabledMessage(button);
            }));
        }

        /// <summary>
        /// Picks one of two advisory texts for a disabled button. If the application for the
        /// button's standard has not been resolved, the message says the label is not loaded.
        /// Otherwise the button must be disabled because of step support or cooperation type, and
        /// the message says the measurement is not available. Edge checks the GSM application,
        /// matching UpdateButtonState. A ButtonData value matched by no branch, such as None,
        /// leaves the flag false and gives the not-available text.
        /// </summary>
        void PostDisabledMessage(Agilent.SA.AppCommon.BranchButtonBase button)
        {
            var msgService = InstrumentServiceProvider.GetService<IMessageService>();
            bool isApplicationMissingState = false;

            if (ListSequencerRadioStandard.Gsm == (ListSequencerRadioStandard)button.ButtonData)
            {
                if (m_gsmIa == null)
                {
                    isApplicationMissingState = true;
                }
            }
            else if (ListSequencerRadioStandard.Edge == (ListSequencerRadioStandard)button.ButtonData)
            {
                if (m_gsmIa == null)
                {
                    isApplicationMissingState = true;
                }
            }
            else if (ListSequencerRadioStandard.Wcdma == (ListSequencerRadioStandard)button.ButtonData)
            {
                if (m_wcdmaIa == null)
                {
                    isApplicationMissingState = true;
                }
            }
            else if (ListSequencerRadioStandard.Cdma2k == (ListSequencerRadioStandard)button.ButtonData)
            {
                if (m_cdmaIa == null)
                {
                    isApplicationMissingState = true;
                }
            }
            else if (ListSequencerRadioStandard.Cdma1xEvdo == (ListSequencerRadioStandard)button.ButtonData)
            {
                if (m_evdoIa == null)
                {
                    isApplicationMissingState = true;
                }
            }
            else if (ListSequencerRadioStandard.Lte == (ListSequencerRadioStandard)button.ButtonData)
            {
                if (m_LteIa == null)
                {
                    isApplicationMissingState = true;
                }
            }
            else if (ListSequencerRadioStandard.LteTdd == (ListSequencerRadioStandard)button.ButtonData)
            {
                if (m_LteTddIa == null)
                {
                    isApplicationMissingState = true;
                }
            }
            else if (ListSequencerRadioStandard.TdScdma == (ListSequencerRadioStandard)button.ButtonData)
            {
                if (m_TdscdmaIa == null)
                {
                    isApplicationMissingState = true;
                }
            }
            else if (ListSequencerRadioStandard.Wlan == (ListSequencerRadioStandard)button.ButtonData)
            {
                if (m_WlanIa == null)
                {
                    isApplicationMissingState = true;
                }
            }
            else if (ListSequencerRadioStandard.Bluetooth == (ListSequencerRadioStandard)button.ButtonData)
            {
                if (m_BluetoothIa == null)
                {
                    isApplicationMissingState = true;
                }
            }

            // The message is built from LabelText1, so it uses the same GUI name the button shows.
            string msg = "";
            if (isApplicationMissingState)
            {
                msg = button.LabelText1 + " is not loaded";
            }
            else
            {
                msg = "Measurement is not available in " + button.LabelText1;
            }
            msgService.PostAdvisoryMsg(msg);
        }
         
        #region private variables

        /// <summary>
        /// Per-standard results of UpdateMeasBitMapSupport. They start true and, being static, are
        /// shared by all instances of this panel.
        /// </summary>
        private static bool m_NoneSupport = true;
        private static bool m_GsmSupport = true;
        private static bool m_WcdmaSupport = true;
        private static bool m_Cdma2kSupport = true;
        private static bool m_XevdoSupport = true;
        private static bool m_LteSupport = true;
        private static bool m_LteTddSupport = true;
        private static bool m_TdscdmaSupport = true;
        private static bool m_WlanSupport = true;
        private static bool m_BluetoothSupport = true;

        /// <summary>
        /// Cached application handles from OnActiveContext. Null means not yet found; being static,
        /// a handle found once stays cached for the process.
        /// </summary>
        private static IApplication m_gsmIa = null;
        private static IApplication m_wcdmaIa = null;
        private static IApplication m_cdmaIa = null;
        private static IApplication m_evdoIa = null;
        private static IApplication m_LteIa = null;
        private static IApplication m_LteTddIa = null;      
        private static IApplication m_TdscdmaIa = null;
        private static IApplication m_WlanIa = null;
        private static IApplication m_BluetoothIa = null;



        #endregion

        private ResourceManager m_ResourceManager;
        /// <summary>
        /// Active band of the selected standard, shown as supplemental text by UpdateSuplementText.
        /// </summary>
        IEnumParameter m_ActiveBand;
        /// <summary>
        /// 1-based number of the active acquisition, used to pick its step count and its block of
        /// step bitmaps.
        /// </summary>
        private IIntParameter m_AcqActive;
        private IEnumParameter m_ActiveCooperationType;
        /// <summary>
        /// Measurement bitmap per analysis step, across all acquisitions, indexed from the
        /// reference computed in UpdateMeasBitMapSupport.
        /// </summary>
        private IIntParameterArray m_AnalysisStepMeasBitMap;
        /// <summary>
        /// Analysis step count per acquisition, indexed by acquisition number minus one.
        /// </summary>
        private IIntParameterArray m_NumberOfAnalysisSteps;
        /// <summary>
        /// Only its change event is used here, as the trigger for recomputing support and
        /// enablement.
        /// </summary>
        private IIntParameter m_ActiveAnalysisMeasBitMap;
        /// <summary>
        /// Selected radio standard; the one-of-N list is bound to it, and its changes refresh the
        /// supplemental text.
        /// </summary>
        IEnumParameter m_ActiveRadioStandard;
        IOneOfNSelectionSoftKeyInfo m_noneBtn;
        IOneOfNSelectionBranchSoftKeyInfo m_gsmBtn;
        IOneOfNSelectionBranchSoftKeyInfo m_edgeBtn;
        IOneOfNSelectionBranchSoftKeyInfo m_wcdmaBtn;
        IOneOfNSelectionBranchSoftKeyInfo m_cdma2kBtn;
        IOneOfNSelectionBranchSoftKeyInfo m_1xevdoBtn;
        IOneOfNSelectionBranchSoftKeyInfo m_lteBtn;
        IOneOfNSelectionBranchSoftKeyInfo m_lteTddBtn;
        IOneOfNSelectionBranchSoftKeyInfo m_tdscdmaBtn;
        IOneOfNSelectionSoftKeyInfo m_wlanBtn;
        IOneOfNSelectionSoftKeyInfo m_BluetoothBtn;

        /// <summary>
        /// One-of-N group of all eleven buttons, registered in OneOfNInfoListCollection and bound
        /// to m_ActiveRadioStandard.
        /// </summary>
        OneOfNInfoList m_btnList;
    }
}
