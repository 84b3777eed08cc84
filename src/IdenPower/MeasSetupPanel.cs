/*
 * Builds the IdenPower measurement-setup soft-key menu and keeps the Test key's bracketed list of
 * enabled tests in step with the data dictionary. InitializePanel binds each key to a dictionary
 * parameter, a sub-panel or a click handler. ConnectEvents then subscribes OnTestsChanged to the
 * OBW and ACP test flags and runs it once, so the list is correct before any change arrives.
 * DisconnectEvents removes those subscriptions again. The OBW keys and the centroid action all use
 * trace slot ActiveTrcInx - 1, which is 0.
 */
namespace Agilent.SA.Measurements.IdenPower
{
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Graph.Drawing;
    using Agilent.SA.Measurements.VSA;
    using Agilent.SA.UI.VSA.Common;
    using System;
    using System.Resources;
    using System.Text;

    /// <summary>
    /// Soft panel for IdenPower.
    /// </summary>
    class MeasSetupPanel : Agilent.SA.UI.VSA.Common.MeasSetupPanel
    {
        /// <summary>
        /// The Test key opens TestSetupPanel, and OnTestsChanged rewrites its supplemental text.
        /// </summary>
        private IBranchSoftKeyInfo _test;
        private IGreenSoftKeyInfo _preset;
        private IOneOfNMenuSoftKeyInfo _powerCalc;
        private IBranchSoftKeyInfo _acpSetup;
        private IImmediateActionSoftKeyInfo _centroid;

        private IActiveFunctionSoftKeyInfo _pctPower;
        private IActiveFunctionSoftKeyInfo _obwLimit;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public MeasSetupPanel(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
        }

        /// <summary>
        /// Connect any events
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            if (_dataDictionary != null)
            {
                string[] pname = {NameStringPowerIden.TestObw, 
                                          NameStringPowerIden.TestAcp};

                foreach (string p in pname)
                {
                    // The SafeGet result is dereferenced directly, so both flags must exist in the
                    // dictionary at this point. Each connect adds one subscription per flag, and
                    // DisconnectEvents removes it again.
                    _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(p).AfterValueChanged += OnTestsChanged;
                }
                // Run once with null arguments so the Test key shows the current flags as soon as
                // the panel connects; OnTestsChanged never reads sender or args.
                OnTestsChanged(null, null);
            }
        }

        /// <summary>
        /// DisConnect any events
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (_dataDictionary != null)
            {
                string[] pname = {NameStringPowerIden.TestObw, 
                                          NameStringPowerIden.TestAcp};

                foreach (string p in pname)
                {
                    // A flag that is absent from the dictionary is skipped, and nothing is
                    // unsubscribed for it.
                    if (_dataDictionary[p] != null)
                    {
                        _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(p).AfterValueChanged -= OnTestsChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Initializes this soft panel's properties and adds its soft keys
        /// </summary>
        protected override void InitializePanel()
        {
            InitializePanel(false);

            ResourceManager rMgr = ResourceMgr;

            // Set up the panel properties.
            this.HelpContext = 24257;       // "IdenPower_tests.htm";

            // Create the test soft key.
            _test.ButtonStyle = BranchStyle.OneOfN;
            _test.BranchContext = new SoftPanelActivationInfo(typeof(TestSetupPanel));
            _test.HelpContext = 24258;      // "pwridPwr_MainSetup.htm#Test"; 
            this.Add(_test);

            // Create the default key.
            _preset.ButtonStyle = GreenButtonStyle.GreenWideButton;
            _preset.Click += OnPresetClick;
            _preset.HelpContext = 24226;    // "IdenPwr_PresetTo.htm";
            this.Add(_preset);

            // Create the power calculation method soft key.
            _powerCalc.ButtonStyle = OneOfNBranchStyle.WideButton;
            _powerCalc.Param = _dataDictionary[NameStringPowerIden.PowerFrom] as Keysight.SA.Data.IEnumParameter;
            _powerCalc.HelpContext = 24227; // "IdenPwr_PowrCalc.htm";
            // Two members of the PowerFrom enum become the menu choices. The name and help arrays
            // are paired by position, so Modulation gets 24259 and FullSignal gets 24260.
            AddOneOfNMembers(typeof(Agilent.SA.Measurements.VSA.PowerFrom),
                            new[] { "Modulation", "FullSignal" },
                            new[] { 24259, 24260 },
                            _powerCalc,
                            rMgr);
            this.Add(_powerCalc);

            // Create the acp setup key.
            _acpSetup.ButtonStyle = BranchStyle.Normal;
            _acpSetup.BranchContext = new SoftPanelActivationInfo(typeof(AcpSetupPanel));
            _acpSetup.HelpContext = 24261;      // "IdenPwr_ACPSetup.htm";
            this.Add(_acpSetup);

            // Create the set to center frequency soft key.
            _centroid.ButtonStyle = ImmediateActionStyle.Wide;
            _centroid.Click += OnCentroidToCfClick;
            _centroid.HelpContext = 24233; // "IdenPwr_SetToCF.htm";
            this.Add(_centroid);

            AddPageBreak();

            AddAverageButtons();

            // Create the percent power soft key.
            _pctPower.ButtonStyle = ActiveFunctionStyle.ButtonAndField;
            // ActiveTrcInx is 1, so this takes element 0 of the ObwPower key array; the OBW limit
            // key below uses the same slot.
            _pctPower.SelectedDataParameter = _dataDictionary[MeasUtil.KeyArray(NameStringTrace.ObwPower, ActiveTrcInx - 1)] as Keysight.SA.Data.INumericParameter;
            _pctPower.HelpContext = 24239; // "idenPowr_Setup_obw_percentPwr.htm";
            this.Add(_pctPower);

            // Create the OBW limit soft key.
            _obwLimit.ButtonStyle = ActiveFunctionStyle.FieldOffOnButton;
            _obwLimit.SelectedDataParameter = _dataDictionary[NameStringMeas.ObwThresholdArray[ActiveTrcInx - 1]] as Keysight.SA.Data.INumericParameter;
            _obwLimit.SelectedEnumParameter = (_dataDictionary[NameStringMeas.ObwThresholdOnArray[ActiveTrcInx - 1]]) as Keysight.SA.Data.IEnumParameter;
            _obwLimit.HelpContext = 24240; // "idenPowr_Setup_obw_limit.htm";
            this.Add(_obwLimit);
        }

        /// <summary>
        /// Get the resource manager for this panel's resources
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            get
            {
                return new ResourceManager(typeof(MeasSetupPanel));
            }
        }

        // property accessors

        private int ActiveTrcInx
        {
            // Fixed at 1; every caller subtracts 1 to index the zero-based per-trace arrays and
            // the Traces collection.
            get { return 1; }
        }

        private void OnCentroidToCfClick(object sender, EventArgs e)
        {
            Keysight.SA.Data.IFrequencyParameter cf = _dataDictionary[NameStringMeas.InputCenter] as Keysight.SA.Data.IFrequencyParameter;
            // The header value is unboxed straight to double, so trace 0 must hold a double under
            // "ObwCentroid". That value is written to the center frequency unchanged.
            double centroid = (double)Measurement.Traces[ActiveTrcInx - 1].HeaderValue("ObwCentroid");
            cf.Value = centroid;
        }

        private void OnPresetClick(object sender, EventArgs e)
        {
            // The reset is handed to the PresetToStd action in the dictionary; this panel changes
            // no parameters itself.
            VsaImmediateAction param = _dataDictionary[NameStringPowerIden.PresetToStd] as VsaImmediateAction;
            param.DoCallback();
        }

        private void OnTestsChanged(object sender, EventArgs e)
        {
            ResourceManager rMgr = ResourceMgr;

            // The builder starts with "[", so a length of 1 later means no test label has been
            // appended yet.
            StringBuilder text = new StringBuilder("[");
            bool testObw = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStringPowerIden.TestObw).Value;
            bool testAcp = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStringPowerIden.TestAcp).Value;

            if (testObw)
            {
                text.Append(ResString(rMgr, "_obw_LabelText1")); // OccBW;
            }
            if (testAcp)
            {
                // A length above 1 means the OBW label is already present, so a separator is
                // needed. Both flags on gives "[" + OBW label + ", " + ACP label + "]"; ACP alone
                // gives "[" + ACP label + "]".
                if (text.Length > 1)
                    text.Append(", ");
                text.Append(ResString(rMgr, "_acp_LabelText1"));//ACP
            }
            if (text.Length == 1)
            {
                // With neither test on, the "_none" resource string fills the brackets.
                text.Append(ResString(rMgr, "_none"));
            }
            text.Append("]");
            _test.SupplementalText = text.ToString();
        }
    }
}
