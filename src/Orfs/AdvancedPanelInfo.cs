/*
 * Builds a two-page soft-key panel and keeps its keys in step with measurement parameters held in
 * a data dictionary. The constructor reads a mode from its arguments and fetches parameters from
 * the dictionary. It then creates and configures nine keys across two pages split by a page break,
 * and assigns help numbers by mode. Branch keys open subpanels through SoftPanelActivationInfo
 * objects, whose argument arrays carry parameter names, help numbers and titles. Parameter change
 * events and panel activation drive three refresh routines: one enables or disables the bandwidth
 * and custom-offset keys, and the other two rewrite the phase-noise readback and the
 * limit-exception text through SafeBeginInvoke on the panel's control.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.Orfs
{
    /// <summary>
    /// Panel whose keys are created in InitializePanel1, laid out across two pages, and refreshed
    /// by parameter events wired in ConnectEvents and removed in DisconnectEvents.
    /// </summary>
    public class AdvancedPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Mode taken from the first constructor argument. It picks which set of help numbers every
        /// key and subpanel gets: EdgMod takes one set, and every other mode takes the other set
        /// during initialization.
        /// </summary>
        private MeasMode m_measMode;
        /// <summary>
        /// Parameters read by the refresh routines. The first four come through "as" casts, so a
        /// missing entry or one of another type leaves the field null.
        /// </summary>
        private IEnumParameter m_measMethod;
        private IEnumParameter m_measType;
        private IEnumParameter m_multiOffsetFreqList;
        private IIntParameter m_orderOfIntermodProducts;
        private IBooleanParameter m_limitExceptionState;
        private IEnumParameter m_limitExceptionRule;
        private IEnumParameter m_transRefPowerType;
        private IIntParameter m_orfsPhNoiseOptimization;
        private IFrequencyParameter m_multiCarrBandExtension;

        //Panel1
        protected IBranchSoftKeyInfo m_modMeasBwButton;
        /// <summary>
        /// Keys for the first page. Every key, including the second-page keys below, is created in
        /// InitializePanel1, so InitializePanel2 relies on that method having run first.
        /// </summary>
        protected IBranchSoftKeyInfo m_transMeasBwButton;
        protected IBranchSoftKeyInfo m_modCustomButton;
        protected IBranchSoftKeyInfo m_transCustomButton;
        protected IActiveFunctionSoftKeyInfo m_imProductOrderButton;
        protected IBranchSoftKeyInfo m_limitExceptionButton;

        //Panel2
        protected IOneOfNBranchSoftKeyInfo m_phNoiseOptButton;
        /// <summary>
        /// Second-page keys; they are created in InitializePanel1 but configured and added in
        /// InitializePanel2.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_multiCarrBandExtButton;
        protected IOneOfNBranchSoftKeyInfo m_transRefPowerTypeButton;

        /// <summary>
        /// args[0] is expected to be a MeasMode. When args is null or its first element is null,
        /// m_measMode keeps the enum's default value.
        /// </summary>
        public AdvancedPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            if (args != null && args[0] != null)
            {
                this.m_measMode = (MeasMode)args[0];
            }
            // These four parameters are subscribed to in ConnectEvents, so each must resolve to a
            // non-null object of the cast type before events are connected.
            m_measMethod = dic["MeasMethod"] as IEnumParameter;
            m_measType = dic["MeasType"] as IEnumParameter;
            m_multiOffsetFreqList = dic["MultiOffsetFreqList"] as IEnumParameter;
            m_orderOfIntermodProducts = dic["OrderOfIntermodProducts"] as IIntParameter;
            // The remaining parameters go through SafeGet on the base class's dictionary field
            // rather than through the dic indexer.
            m_limitExceptionState = _dataDictionary.SafeGet<IBooleanParameter>("MultiCarrierLimitException");
            m_limitExceptionRule = _dataDictionary.SafeGet<IEnumParameter>("TestLimitExceptionType");
            m_orfsPhNoiseOptimization = _dataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            m_multiCarrBandExtension = _dataDictionary.SafeGet<IFrequencyParameter>("BandExtensionForMC");
            m_transRefPowerType = _dataDictionary.SafeGet<IEnumParameter>("TransRefPowerType");

            // The order matters. InitializePanel1 creates all nine keys, and InitializePanel2 uses
            // three of them. The page break between the two calls puts the second group of keys on
            // a new page.
            InitializePanel1();
            this.AddPageBreak();
            InitializePanel2();
            // Runs after both initializers so every key exists. Only EdgMod and NR set help
            // numbers here; any other mode leaves the panel's HelpContext unchanged and the keys
            // with whatever the initializers gave them, for example 0 on the band-extension key.
            switch (m_measMode)
            {
                case MeasMode.EdgMod:
                    {
                        this.HelpContext = 14032;
                        this.m_modMeasBwButton.HelpContext = 14013;
                        this.m_transMeasBwButton.HelpContext = 14014;
                        this.m_modCustomButton.HelpContext = 14016;
                        this.m_transCustomButton.HelpContext = 14019;
                        this.m_imProductOrderButton.HelpContext = 14080;
                        this.m_limitExceptionButton.HelpContext = 14084;
                        this.m_phNoiseOptButton.HelpContext = 14081;
                        this.m_multiCarrBandExtButton.HelpContext = 14082;
                        this.m_transRefPowerTypeButton.HelpContext = 14083;
                        break;
                    }
                case MeasMode.NR:
                    {
                        this.HelpContext = 11032;
                        this.m_modMeasBwButton.HelpContext = 11013;
                        this.m_transMeasBwButton.HelpContext = 11014;
                        this.m_modCustomButton.HelpContext = 11016;
                        this.m_transCustomButton.HelpContext = 11019;
                        this.m_imProductOrderButton.HelpContext = 11081;
                        this.m_limitExceptionButton.HelpContext = 11085;
                        this.m_phNoiseOptButton.HelpContext = 11082;
                        this.m_multiCarrBandExtButton.HelpContext = 11083;
                        this.m_transRefPowerTypeButton.HelpContext = 11084;
                        break;
                    }
            }

            // Subscribed after the initializers, so on activation the handlers added in
            // InitializePanel1 and InitializePanel2 run first (delegates run in subscription
            // order), and then this one refreshes the enabled states.
            this.ActiveContext += new EventHandler(OnActiveContext);
            this.Name = "AdvancedPanel";           
            Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Advanced);
        }

        /// <summary>
        /// Called from the base constructor chain through this constructor. An override therefore
        /// runs before any derived constructor body, and it must still create every key, because
        /// InitializePanel2 and the constructor's help-number switch use them.
        /// </summary>
        protected virtual void InitializePanel1()
        {
            // Each field is still unassigned here, so its null value is passed to the factory and
            // the returned instance is stored back in the field.
            this.m_modMeasBwButton = SoftKeyInfoFactory.CreateInstance(m_modMeasBwButton);
            this.m_transMeasBwButton = SoftKeyInfoFactory.CreateInstance(m_transMeasBwButton);
            this.m_modCustomButton = SoftKeyInfoFactory.CreateInstance(m_modCustomButton);
            this.m_transCustomButton = SoftKeyInfoFactory.CreateInstance(m_transCustomButton);
            this.m_imProductOrderButton = SoftKeyInfoFactory.CreateInstance(m_imProductOrderButton);
            this.m_limitExceptionButton = SoftKeyInfoFactory.CreateInstance(m_limitExceptionButton);
            this.m_phNoiseOptButton = SoftKeyInfoFactory.CreateInstance(m_phNoiseOptButton);
            this.m_multiCarrBandExtButton = SoftKeyInfoFactory.CreateInstance(m_multiCarrBandExtButton);
            this.m_transRefPowerTypeButton = SoftKeyInfoFactory.CreateInstance(m_transRefPowerTypeButton);

            //MeasMod/MeasBw Button Initialization
            m_modMeasBwButton.ButtonStyle = BranchStyle.Indirect;
            // The bandwidth and custom keys start with UserEnabled false. Their Enabled state is
            // set later by SwitchSoftKeyState when the panel is activated or a parameter changes.
            this.m_modMeasBwButton.KeyState = SoftKeyStates.OnPanel;
            m_modMeasBwButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Modulation);
            m_modMeasBwButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MeasBw);
            this.m_modMeasBwButton.Name = "m_modMeasBwButton";
            this.m_modMeasBwButton.UserEnabled = false;
            this.m_modMeasBwButton.Visible = true;
            // Both branches build the same MeasBwPanelInfo arguments: five parameter names, an
            // array of help numbers and a title. Only the help-number array differs, and the else
            // branch serves every mode other than EdgMod.
            if (m_measMode == MeasMode.EdgMod)
            {
                int[] helpKeysForEDGE = new int[]
                    { 14013,
                      14033,
                      14034,
                      14035,
                      14078
                };

                // The argument order is parameter names, help numbers, then title. This order
                // differs from the CustomOffsetsPanelInfo arguments further down.
                m_modMeasBwButton.BranchContext = new SoftPanelActivationInfo(typeof(MeasBwPanelInfo),
                                     new object[] { 
                                                new string[] { "ModCarrierRbw" ,
                                                               "ModCloseOffsetRbw" ,
                                                               "ModFarOffsetRbw" ,
                                                               "ModCarrierRbwAuto" ,
                                                               "ModFar2OffsetRbw"},
                                                helpKeysForEDGE,
                                                ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.ModBw)});
            }
            else
            {
                int[] helpKeysForLTE = new int[]
                    { 11013,
                      11033,
                      11034,
                      11035,
                      11079
                };

                m_modMeasBwButton.BranchContext = new SoftPanelActivationInfo(typeof(MeasBwPanelInfo),
                                     new object[] { 
                                                new string[] { "ModCarrierRbw" ,
                                                               "ModCloseOffsetRbw" ,
                                                               "ModFarOffsetRbw" ,
                                                               "ModCarrierRbwAuto" ,
                                                               "ModFar2OffsetRbw"},
                                                helpKeysForLTE,
                                                ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.ModBw)});
            }
            
            //TransMeasBwButton Initialization
            m_transMeasBwButton.ButtonStyle = BranchStyle.Indirect;
            this.m_transMeasBwButton.KeyState = SoftKeyStates.OnPanel;
            m_transMeasBwButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Switching);
            m_transMeasBwButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MeasBw);
            this.m_transMeasBwButton.Name = "m_transMeasBwButton";
            this.m_transMeasBwButton.UserEnabled = false;
            this.m_transMeasBwButton.Visible = true;
            // The switching-bandwidth subpanel gets three parameter names and four help numbers,
            // again chosen by whether the mode is EdgMod.
            if (m_measMode == MeasMode.EdgMod)
            {
                int[] helpKeysForEDGE = new int[]
                    { 14014,
                      14036,
                      14037,
                      14038
                 };

                m_transMeasBwButton.BranchContext = new SoftPanelActivationInfo(typeof(MeasBwPanelInfo),
                                     new object[] { 
                                                new string[] { "TransCarrierRbw" ,
                                                               "TransCloseOffsetRbw" ,
                                                               "TransFarOffsetRbw"},
                                                helpKeysForEDGE,
                                                ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.SwitchBw)});
            }
            else
            {
                int[] helpKeysForLTE = new int[]
                    { 11014,
                      11036,
                      11037,
                      11038
                 };

                m_transMeasBwButton.BranchContext = new SoftPanelActivationInfo(typeof(MeasBwPanelInfo),
                                     new object[] { 
                                                new string[] { "TransCarrierRbw" ,
                                                               "TransCloseOffsetRbw" ,
                                                               "TransFarOffsetRbw"},
                                                helpKeysForLTE,
                                                ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.SwitchBw)});
            }

            //modCustomButton Initialization
            m_modCustomButton.ButtonStyle = BranchStyle.Direct;
            this.m_modCustomButton.KeyState = SoftKeyStates.OnPanel;
            m_modCustomButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Modulation);
            m_modCustomButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Custom);
            m_modCustomButton.LabelText3 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.OffsetAndLimits);
            this.m_modCustomButton.Name = "m_modCustomButton";
            this.m_modCustomButton.UserEnabled = false;
            this.m_modCustomButton.Visible = true;
            // The custom-offset subpanel arguments are ordered panel name, title, eleven parameter
            // names, then seven help numbers. The two branches differ only in the help numbers.
            if (m_measMode == MeasMode.EdgMod)
            {
                int[] helpKeysForEDGE = new int[]
                    { 14016,
                      14017,
                      14039,
                      14040,
                      14041,
                      14042,
                      14043
                    };

                m_modCustomButton.BranchContext = new SoftPanelActivationInfo(typeof(CustomOffsetsPanelInfo),
                                    new object[] { 
                                                "ModulationOffsetAndLimitsPanel", 
                                                ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.ModOffsAndLim),
                                                new string[] { "CustomModIndex", 
                                                               "CustomModFreqList", 
                                                               "CustomModStateList", 
                                                               "CustomModResBwList", 
                                                               "CustomModRelLimList", 
                                                               "CustomModAbsLimList", 
                                                               "CustomModApplyList" ,
                                                               "CustomModOffsetFreq", 
                                                               "CustomModResBw", 
                                                               "CustomModRelLimit",
                                                               "CustomModAbsLimit"},                                                
                                                helpKeysForEDGE});
            }
            else
            {
                int[] helpKeysForLTE = new int[]
                    { 11016,
                      11017,
                      11039,
                      11040,
                      11041,
                      11042,
                      11043
                    };

                m_modCustomButton.BranchContext = new SoftPanelActivationInfo(typeof(CustomOffsetsPanelInfo),
                                    new object[] { 
                                                "ModulationOffsetAndLimitsPanel", 
                                                ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.ModOffsAndLim),
                                                new string[] { "CustomModIndex", 
                                                               "CustomModFreqList", 
                                                               "CustomModStateList", 
                                                               "CustomModResBwList", 
                                                               "CustomModRelLimList", 
                                                               "CustomModAbsLimList", 
                                                               "CustomModApplyList" ,
                                                               "CustomModOffsetFreq", 
                                                               "CustomModResBw", 
                                                               "CustomModRelLimit",
                                                               "CustomModAbsLimit"},
                                                helpKeysForLTE});
            }
            

            //TransCustomButton Initialization
            m_transCustomButton.ButtonStyle = BranchStyle.Direct;
            this.m_transCustomButton.KeyState = SoftKeyStates.OnPanel;
            m_transCustomButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Switching);
            m_transCustomButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Custom);
            m_transCustomButton.LabelText3 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.OffsetAndLimits);
            this.m_transCustomButton.Name = "m_transCustomButton";
            this.m_transCustomButton.UserEnabled = false;
            this.m_transCustomButton.Visible = true;
            // Same layout as the modulation custom key, with the Trans parameter names and the
            // switching panel name and title.
            if (m_measMode == MeasMode.EdgMod)
            {
                int[] helpKeysForEDGE = new int[]
                    { 14019,
                      14017,
                      14044,
                      14045,
                      14046,
                      14047,
                      14048
                    };

                m_transCustomButton.BranchContext = new SoftPanelActivationInfo(typeof(CustomOffsetsPanelInfo),
                                    new object[] { 
                                                "SwitchingOffsetAndLimitsPanel", 
                                                ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.SwOffsAndLim),                                          
                                                new string[] { "CustomTransIndex", 
                                                               "CustomTransFreqList", 
                                                               "CustomTransStateList", 
                                                               "CustomTransResBwList", 
                                                               "CustomTransRelLimList",
                                                               "CustomTransAbsLimList",
                                                               "CustomTransApplyList" ,
                                                               "CustomTransOffsetFreq", 
                                                               "CustomTransResBw", 
                                                               "CustomTransRelLimit",
                                                               "CustomTransAbsLimit"},
                                                helpKeysForEDGE});               
            }
            else
            {
                int[] helpKeysForLTE = new int[]
                    { 11019,
                      11017,
                      11044,
                      11045,
                      11046,
                      11047,
                      11048
                    };

                m_transCustomButton.BranchContext = new SoftPanelActivationInfo(typeof(CustomOffsetsPanelInfo),
                                    new object[] { 
                                                "SwitchingOffsetAndLimitsPanel", 
                                                ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.SwOffsAndLim),                                          
                                                new string[] { "CustomTransIndex", 
                                                               "CustomTransFreqList", 
                                                               "CustomTransStateList", 
                                                               "CustomTransResBwList", 
                                                               "CustomTransRelLimList",
                                                               "CustomTransAbsLimList",
                                                               "CustomTransApplyList" ,
                                                               "CustomTransOffsetFreq", 
                                                               "CustomTransResBw", 
                                                               "CustomTransRelLimit",
                                                               "CustomTransAbsLimit"},
                                                helpKeysForLTE});
            }
            //m_imProductOrderButton Initialization
            m_imProductOrderButton.ButtonStyle = ActiveFunctionStyle.PreciseValue;
            // The intermod-order key edits m_orderOfIntermodProducts directly through
            // SelectedDataParameter rather than opening a subpanel. No KeyState is set for it
            // here.
            m_imProductOrderButton.Enabled = true;            
            m_imProductOrderButton.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.IMProduct;
            m_imProductOrderButton.LabelText2 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Order;
            m_imProductOrderButton.Name = "m_imProductOrderButton";
            m_imProductOrderButton.SelectedDataParameter = m_orderOfIntermodProducts;
            this.m_imProductOrderButton.UserEnabled = false;
            this.m_imProductOrderButton.Visible = true;

            // IndirectText style lets the key show a bracketed summary of the limit-exception
            // state and rule. SetIndirectTextLimitExceptionButton builds that summary.
            m_limitExceptionButton.ButtonStyle = BranchStyle.IndirectText;
            m_limitExceptionButton.Enabled = true;
            m_limitExceptionButton.KeyState = SoftKeyStates.OnPanel;
            m_limitExceptionButton.LabelText1 = ResourceCatalog.SoftpanelResources.Limit;
            m_limitExceptionButton.LabelText2 = ResourceCatalog.SoftpanelResources.Exception;
            m_limitExceptionButton.Name = "m_limitExceptionButton";
            // LimitExceptionPanelInfo receives three help numbers, chosen by whether the mode is
            // EdgMod.
            if (m_measMode == MeasMode.EdgMod)
            {
                m_limitExceptionButton.BranchContext = new SoftPanelActivationInfo(typeof(LimitExceptionPanelInfo),
                    new object[] { 14084,
                        14076,
                        14085});
            }
            else
            {
                m_limitExceptionButton.BranchContext = new SoftPanelActivationInfo(typeof(LimitExceptionPanelInfo),
                    new object[] { 11085,
                        11076,
                        11086});
            }

            // Sets the summary text once at build time so the key shows current values before any
            // change event or activation.
            SetIndirectTextLimitExceptionButton();

            // The keys appear on the page in the order they are added here.
            this.Add(m_modMeasBwButton);
            this.Add(m_transMeasBwButton);
            this.Add(m_modCustomButton);
            this.Add(m_transCustomButton);
            this.Add(m_imProductOrderButton);
            this.Add(m_limitExceptionButton);
            // On activation this queues a rebuild of the limit-exception text, so the key reflects
            // values that changed while the panel was not shown.
            ActiveContext += OnLimitExceptionStateAfterValueChanged;
        }

        /// <summary>
        /// Depends on InitializePanel1 having created m_phNoiseOptButton, m_multiCarrBandExtButton
        /// and m_transRefPowerTypeButton. Without that, every property set here would hit a null
        /// field.
        /// </summary>
        protected virtual void InitializePanel2()
        {
            // Two blank keys come before the three real keys on this page.
            AddBlankKey();
            AddBlankKey();

            //m_phNoiseOptButton Initialization
            m_phNoiseOptButton.ButtonStyle = OneOfNBranchStyle.Direct;
            m_phNoiseOptButton.Enabled = true;
            m_phNoiseOptButton.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.PhaseNoiseOptionTitle;
            this.m_phNoiseOptButton.KeyState = SoftKeyStates.OnPanel;
            this.m_phNoiseOptButton.Name = "m_phNoiseOptButton";
            this.m_phNoiseOptButton.UserEnabled = false;
            // Visibility is read once at construction; a later change in availability does not
            // update the key.
            this.m_phNoiseOptButton.Visible = LOModeUtilities.PhaseNoiseOptimizationIsAvailable;
            if (m_measMode == MeasMode.EdgMod)
            {
                // PhNoiseOptPanelInfo receives five copies of the same help number for the chosen
                // mode.
                m_phNoiseOptButton.BranchContext = new SoftPanelActivationInfo(typeof(PhNoiseOptPanelInfo),
                    new object[] { 14081,
                        14081,
                        14081,
                        14081,
                        14081});
            }
            else
            {
                m_phNoiseOptButton.BranchContext = new SoftPanelActivationInfo(typeof(PhNoiseOptPanelInfo),
                    new object[] { 11082,
                        11082,
                        11082,
                        11082,
                        11082});
            }
            // Fills the readback at build time; after that it is refreshed through
            // OnPhaseNoiseOpt_AfterValueChanged.
            SetReadbackPhNoiseOptButton();

            //m_multiCarrBandExtButton Initialization
            m_multiCarrBandExtButton.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Multicarrier;
            // The key edits m_multiCarrBandExtension directly. Its HelpContext of 0 is replaced by
            // the constructor's switch for EdgMod and NR and stays 0 for any other mode.
            m_multiCarrBandExtButton.LabelText2 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.BandExtension;
            m_multiCarrBandExtButton.SelectedDataParameter = m_multiCarrBandExtension;
            this.m_multiCarrBandExtButton.HelpContext = 0;
            m_multiCarrBandExtButton.ButtonStyle = ActiveFunctionStyle.PreciseValue;

            //m_transRefPowerTypeButton Initialization
            if (m_measMode == MeasMode.EdgMod)
            {
                // TransRefPowerTypePanelInfo receives three copies of one help number. The key's
                // readback is tied to m_transRefPowerType through SelectedEnumParameter.
                m_transRefPowerTypeButton.BranchContext = new SoftPanelActivationInfo(typeof(TransRefPowerTypePanelInfo),
                    new object[] { 14083,
                        14083,
                        14083});
            }
            else
            {
                m_transRefPowerTypeButton.BranchContext = new SoftPanelActivationInfo(typeof(TransRefPowerTypePanelInfo),
                    new object[] { 11084,
                        11084,
                        11084});
            }
            m_transRefPowerTypeButton.ButtonStyle = OneOfNBranchStyle.LaunchPanel;
            this.m_transRefPowerTypeButton.Enabled = true;
            this.m_transRefPowerTypeButton.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.SwitchingRef;
            this.m_transRefPowerTypeButton.LabelText2 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.PowerType;
            this.m_transRefPowerTypeButton.Name = "m_transRefPowerTypeButton";
            this.m_transRefPowerTypeButton.SelectedEnumParameter = m_transRefPowerType;
            this.m_transRefPowerTypeButton.UserEnabled = false;
            // Visibility depends on a license check made once at construction.
            if (GsmCommonUtilities.IsEnhancedALicensed())
            {
                this.m_transRefPowerTypeButton.Visible = true;
            }
            else
            {
                this.m_transRefPowerTypeButton.Visible = false;
            }
            this.Add(m_phNoiseOptButton);
            this.Add(m_multiCarrBandExtButton);
            this.Add(m_transRefPowerTypeButton);
            // On activation this queues a readback refresh. It is the same handler that
            // ConnectEvents attaches to the phase-noise parameter.
            ActiveContext += OnPhaseNoiseOpt_AfterValueChanged;
        }

        /// <summary>
        /// Attaches handlers for six parameters; m_transRefPowerType and m_multiCarrBandExtension
        /// get none here. Each handler added here must also be removed in DisconnectEvents, or it
        /// stays attached to the parameter after the panel disconnects.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // The first three parameters drive SwitchSoftKeyState, and the last three drive the
            // queued text refreshes.
            m_measMethod.AfterValueChanged += OnMeasMethodValueChanged;
            m_measType.AfterValueChanged += OnMeasTypeValueChanged;
            m_multiOffsetFreqList.AfterValueChanged += OnMultiOffsetFreqListValueChanged;
            m_orfsPhNoiseOptimization.AfterValueChanged += OnPhaseNoiseOpt_AfterValueChanged;
            m_limitExceptionState.AfterValueChanged += OnLimitExceptionStateAfterValueChanged;
            m_limitExceptionRule.AfterValueChanged += OnLimitExceptionRuleAfterValueChanged;
        }

        /// <summary>
        /// Mirrors ConnectEvents handler for handler, so the two methods must be changed together.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_measMethod.AfterValueChanged -= OnMeasMethodValueChanged;
            m_measType.AfterValueChanged -= OnMeasTypeValueChanged;
            m_multiOffsetFreqList.AfterValueChanged -= OnMultiOffsetFreqListValueChanged;
            m_orfsPhNoiseOptimization.AfterValueChanged -= OnPhaseNoiseOpt_AfterValueChanged;
            m_limitExceptionState.AfterValueChanged -= OnLimitExceptionStateAfterValueChanged;
            m_limitExceptionRule.AfterValueChanged -= OnLimitExceptionRuleAfterValueChanged;
        }

        /// <summary>
        /// Activation handler that refreshes the enabled states immediately, without going through
        /// SafeBeginInvoke.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            SwitchSoftKeyState();
        }

        private void OnMeasMethodValueChanged(object sender, EventArgs e)
        {
            SwitchSoftKeyState();
        }
        private void OnMeasTypeValueChanged(object sender, EventArgs e)
        {
            SwitchSoftKeyState();
        }
        private void OnMultiOffsetFreqListValueChanged(object sender, EventArgs e)
        {
            SwitchSoftKeyState();
        }
        /// <summary>
        /// Sets which of the four bandwidth and custom keys are enabled, from the current method,
        /// type and offset-list values. Swept with a CustomUserDefined offset list disables both
        /// bandwidth keys and enables custom keys by type. SwitchingPower disables all four keys.
        /// Any other case enables bandwidth keys by type and disables both custom keys.
        /// </summary>
        private void SwitchSoftKeyState()
        {
            // The enum parameter values are cast straight to the enum types, so their numeric
            // values must match those enums.
            MAC.Orfs.MeasMethod currentMeasMethod = (MAC.Orfs.MeasMethod)m_measMethod.Value;
            MAC.Orfs.MeasType currentMeasType = (MAC.Orfs.MeasType)m_measType.Value;
            MAC.Orfs.MultiOffsetFreqencyList offsetFreqList = (MAC.Orfs.MultiOffsetFreqencyList)m_multiOffsetFreqList.Value;
            // Example: Swept, CustomUserDefined and ModTrans give both bandwidth keys off and both
            // custom keys on. Swept with any other offset list falls through to the final else
            // branch.
            if (currentMeasMethod == MAC.Orfs.MeasMethod.Swept &&
                offsetFreqList == MAC.Orfs.MultiOffsetFreqencyList.CustomUserDefined)
            {
                m_modMeasBwButton.Enabled = false;
                m_transMeasBwButton.Enabled = false;
                // ModAndSwitchSplit1Into2 is handled like Mod. A type value not listed here leaves
                // both custom keys at their previous Enabled state.
                switch (currentMeasType)
                {
                    case MAC.Orfs.MeasType.Mod:
                        {
                            m_modCustomButton.Enabled = true;
                            m_transCustomButton.Enabled = false;
                            break;
                        }
                    case MAC.Orfs.MeasType.ModTrans:
                        {
                            m_modCustomButton.Enabled = true;
                            m_transCustomButton.Enabled = true;
                            break;
                        }
                    case MAC.Orfs.MeasType.Trans:
                        {
                            m_modCustomButton.Enabled = false;
                            m_transCustomButton.Enabled = true;
                            break;
                        }
                    case MAC.Orfs.MeasType.ModAndSwitchSplit1Into2:
                        {
                            m_modCustomButton.Enabled = true;
                            m_transCustomButton.Enabled = false;
                            break;
                        }
                }
            }
            else if (currentMeasMethod == MAC.Orfs.MeasMethod.SwitchingPower)
            {
                // SwitchingPower disables every key regardless of type or offset list.
                m_modMeasBwButton.Enabled = false;
                m_transMeasBwButton.Enabled = false;
                m_modCustomButton.Enabled = false;
                m_transCustomButton.Enabled = false;
            }
            else
            {
                // Same type mapping as the custom keys above, applied to the bandwidth keys. An
                // unlisted type leaves the bandwidth keys unchanged, while the custom keys below
                // are always turned off.
                switch (currentMeasType)
                {
                    case MAC.Orfs.MeasType.Mod:
                        {
                            m_modMeasBwButton.Enabled = true;
                            m_transMeasBwButton.Enabled = false;
                            break;
                        }
                    case MAC.Orfs.MeasType.ModTrans:
                        {
                            m_modMeasBwButton.Enabled = true;
                            m_transMeasBwButton.Enabled = true;
                            break;
                        }
                    case MAC.Orfs.MeasType.Trans:
                        {
                            m_modMeasBwButton.Enabled = false;
                            m_transMeasBwButton.Enabled = true;
                            break;
                        }
                    case MAC.Orfs.MeasType.ModAndSwitchSplit1Into2:
                        {
                            m_modMeasBwButton.Enabled = true;
                            m_transMeasBwButton.Enabled = false;
                            break;
                        }
                }
                m_modCustomButton.Enabled = false;
                m_transCustomButton.Enabled = false;
            }
        }

        /// <summary>
        /// Serves both as the parameter-change handler and as an activation handler. The update is
        /// queued with SafeBeginInvoke on SoftPanel, which must be a Control or the cast throws
        /// InvalidCastException. Because the call is queued, the readback changes after this
        /// handler returns.
        /// </summary>
        void OnPhaseNoiseOpt_AfterValueChanged(object sender, EventArgs e)
        {
            MethodInvoker invoker = () =>
                {
                    SetReadbackPhNoiseOptButton();
                };
            ((Control)SoftPanel).SafeBeginInvoke(invoker);
        }

        /// <summary>
        /// Maps the parameter's integer value to readback text. 2 shows the wide-offset text and 3
        /// shows fast tuning. Any other value, for example 0 or 1, also shows the wide-offset text.
        /// </summary>
        private void SetReadbackPhNoiseOptButton()
        {
            int phNoiseOptValue = m_orfsPhNoiseOptimization.Value;
            const int WIDE_OFFSET = 2;
            const int FAST_TUNING = 3;
            switch (phNoiseOptValue)
            {
                case WIDE_OFFSET:
                    {
                        m_phNoiseOptButton.Readback1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.PhNoiseOpt_WideOffset);
                        break;
                    }
                case FAST_TUNING:
                    {
                        m_phNoiseOptButton.Readback1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.PhNoiseOpt_FastTuning);
                        break;
                    }
                default:
                    {
                        m_phNoiseOptButton.Readback1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.PhNoiseOpt_WideOffset);
                        break;
                    }
            }
        }

        /// <summary>
        /// Queues SetIndirectTextLimitExceptionButton through the panel's control for a state
        /// change or an activation, using the same SafeBeginInvoke pattern as the phase-noise
        /// handler.
        /// </summary>
        private void OnLimitExceptionStateAfterValueChanged(object sender, EventArgs e)
        {
            MethodInvoker invoker = () =>
            {
                SetIndirectTextLimitExceptionButton();
            };
            ((Control)SoftPanel).SafeBeginInvoke(invoker);
        }

        /// <summary>
        /// Queues the same text rebuild when the rule changes. The rule only appears in the text
        /// while the state is on.
        /// </summary>
        private void OnLimitExceptionRuleAfterValueChanged(object sender, EventArgs e)
        {
            MethodInvoker invoker = () =>
            {
                SetIndirectTextLimitExceptionButton();
            };
            ((Control)SoftPanel).SafeBeginInvoke(invoker);
        }

        /// <summary>
        /// Rebuilds the limit-exception key's bracketed summary from both parameters. For example,
        /// state on with rule Fixed gives "[On, Fixed]" in localized words. State off gives "[Off,
        /// ---]" whatever the rule is.
        /// </summary>
        private void SetIndirectTextLimitExceptionButton()
        {
            if (m_limitExceptionState.Value)
            {
                string stateText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.On);
                string ruleText;
                // Auto2 maps to the Adaptive text and Auto1 to the Manual text. The rule value is
                // cast straight to the enum.
                switch ((MAC.Orfs.TestLimitExceptionType)m_limitExceptionRule.Value)
                {
                    case MAC.Orfs.TestLimitExceptionType.Auto2:
                        ruleText = ResourceCatalog.SoftpanelResources.Adaptive;
                        break;
                    case MAC.Orfs.TestLimitExceptionType.Auto1:
                        ruleText = ResourceCatalog.SoftpanelResources.Manual;
                        break;
                    case MAC.Orfs.TestLimitExceptionType.Custom:
                        ruleText = ResourceCatalog.SoftpanelResources.Custom;
                        break;
                    case MAC.Orfs.TestLimitExceptionType.Fixed:
                        ruleText = ResourceCatalog.SoftpanelResources.Fixed;
                        break;
                    // A rule outside the four listed values still produces a summary, with "---"
                    // in the rule slot.
                    default:
                        ruleText = "---";
                        break;
                }
                m_limitExceptionButton.IndirectText = string.Format("[{0}, {1}]", stateText, ruleText);
            }
            else
            {
                // When the state is off, the rule parameter is not read at all.
                string stateText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Off);
                m_limitExceptionButton.IndirectText = string.Format("[{0}, ---]", stateText);
            }
        }
    }
}
