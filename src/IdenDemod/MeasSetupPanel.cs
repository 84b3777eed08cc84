/*
 * Builds the soft-key menus for setting up the demodulation measurement: a main setup panel plus
 * four sub-panels that it opens through branch keys (test selection, EVM, BER and advanced). Each
 * panel's InitializePanel sets a style and help context on each key, binds it to a named parameter
 * in the shared data dictionary, and adds it in on-screen order. The main panel also listens to
 * the three test-enable parameters and rewrites the test key's supplemental text whenever one
 * changes. The EVM panel enables or disables its carrier key from the current slot format each
 * time it becomes active. Every panel reads its label strings from the MeasSetupPanel resource
 * table.
 */
namespace Agilent.SA.Measurements.IdenDemod
{
	using System;
	using System.Windows.Forms;
	using System.Resources;
	using System.Text;

    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Measurements.Model.VSA;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.UI.VSA.Common;

    using Keysight.SA.Data;
    using Agilent.SA.Graph;
    using Agilent.SA.Measurements.VSA;
    using Agilent.SA.UI.Graph;
    using Agilent.SA.Types;
    using Agilent.SA.GpsaTypes;
    using Agilent.SAPhysics;
    using Agilent.SA.Dsp;
    using Keysight.SA.Data.Common;
    using Agilent.SA.Vsa.Preferences;
    using Agilent.SA.Vsa.MeasUi.AxisMarker;
    using Agilent.Vsa.DataLib.Interop;
    using Agilent.SA.Vsa.Utilities;
    using Agilent.SA.Vsa.Utilities.VisualTests;
    using UiLib.MeasDisplayCore;
    using UiLib.MeasDisplayCore.Trace;
    using UiLib.MeasDisplayCore.MeasFramework;

    using Agilent.SA.Vsa.CustomSoftKey;

    [CLSCompliant(true)]
    internal class MeasSetupPanel : Agilent.SA.UI.VSA.Common.MeasSetupPanel
    {
        /// <summary>
        /// The data dictionary passed in is the source of every parameter the keys bind to.
        /// </summary>
        public MeasSetupPanel(IDataDictionary data)
            : base(data)
        { 
        }

        //
        // Soft keys
        //
        private IBranchSoftKeyInfo _test;
        private IGreenSoftKeyInfo _preset;

        private IBranchSoftKeyInfo _evmSetup;
        private IBranchSoftKeyInfo _berSetup;
        private IActiveFunctionSoftKeyInfo _searchLen;
        private IActiveFunctionSoftKeyInfo _anSlot;
        private IRotarySoftKeyInfo _extLock;
        private IRotarySoftKeyInfo _iqNorm;
        private IBranchSoftKeyInfo _advanced;

        /// <summary>
        /// Adds the test-summary listener on top of the base class's event wiring.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            if (_dataDictionary != null)
            {
                // These three flags are the same ones OnTestsChanged reads, so a change to any of
                // them refreshes the summary text.
                string [] testNames = new string[] { NameStringDemodIden.TestEvm, NameStringDemodIden.TestPvt,NameStringDemodIden.TestBer};
                foreach (string name in testNames)
                {
                    IParameter p = _dataDictionary.SafeGet<IParameter>(name);
                    // Missing parameters are skipped here, so wiring does not fail when one of the
                    // three is absent.
                    if (p != null) 
                    {
                        p.AfterValueChanged += OnTestsChanged;
                    }
                }
                // Run once straight away so the test key shows the current selection before any
                // parameter changes.
                OnTestsChanged(null, null);
            }

        }

        /// <summary>
        /// Removes exactly the handlers ConnectEvents added, using the same three names, so the
        /// panel no longer updates after it is disconnected.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (_dataDictionary != null)
            {
                string [] testNames = new string[] { NameStringDemodIden.TestEvm, NameStringDemodIden.TestPvt, NameStringDemodIden.TestBer };
                foreach (string name in testNames)
                {
                    IParameter p = _dataDictionary.SafeGet<IParameter>(name);
                    if (p != null)
                    {
                        p.AfterValueChanged -= OnTestsChanged;
                    }
                }
            }
        }

        protected override void InitializePanel()
        {
            // The base initialization is run with an argument of false before the keys are added.
            InitializePanel(false);
            ResourceManager resMgr = ResourceMgr;

            HelpContext = 24720;

            _test.ButtonStyle = BranchStyle.SetColors;
            // Pressing this key opens TestSetupPanel, where the three tests are switched on and
            // off.
            _test.BranchContext = new SoftPanelActivationInfo(typeof(TestSetupPanel));
            _test.HelpContext = 24726;
            this.Add(_test);

            _preset.ButtonStyle = GreenButtonStyle.Instrument; 
            // The preset key runs OnPresetClick, which fires the dictionary's preset-to-standard
            // action.
            _preset.Click = new EventHandler(OnPresetClick);
            _preset.HelpContext = 24730;
            this.Add(_preset);


            _evmSetup.ButtonStyle = BranchStyle.Standard;
            _evmSetup.BranchContext = new SoftPanelActivationInfo(typeof(EVMSetupPanel));
            _evmSetup.HelpContext = 24731;
            this.Add(_evmSetup);

            _berSetup.ButtonStyle = BranchStyle.Standard;
            _berSetup.BranchContext = new SoftPanelActivationInfo(typeof(BERSetupPanel));
            _berSetup.HelpContext = 24735;
            this.Add(_berSetup);

            _searchLen.ButtonStyle = ActiveFunctionStyle.Standard;
            // Active-function keys edit the numeric parameter they are bound to.
            _searchLen.SelectedDataParameter = _dataDictionary[NameStringDemodIden.SearchLen] as INumericParameter;
            _searchLen.HelpContext = 24739;
            this.Add(_searchLen);

            _anSlot.ButtonStyle = ActiveFunctionStyle.Standard;
            _anSlot.SelectedDataParameter = _dataDictionary[NameStringDemodIden.Slot] as INumericParameter;
            _anSlot.HelpContext = 24737;
            this.Add(_anSlot);

            // The keys added after this point appear on the next page of the menu.
            this.AddPageBreak();

            //////////////
            // AVERAGE
            //////////////
            this.AddAverageButtons();

            //////////////
            // LOCK
            //////////////
            _extLock.ButtonStyle = RotaryStyle.Sticky2;
            // The two resource labels are the two states of the boolean parameter that this rotary
            // key toggles.
            _extLock.AddElement(ResString(resMgr,"_extLock_LeftLabel"), ResString(resMgr,"_extLock_RightLabel"));
            _extLock.SelectedBooleanParameter = 
                _dataDictionary[NameStringDemodIden.ExtFreqLockRange] as IBooleanParameter;
            _extLock.HelpContext = 24746;
            this.Add(_extLock);

            _iqNorm.ButtonStyle = RotaryStyle.Standard;
            _iqNorm.AddElement(ResString(resMgr,"_iqNorm_LeftLabel"), ResString(resMgr,"_iqNorm_RightLabel"));
            _iqNorm.SelectedBooleanParameter = _dataDictionary[NameStringDemodIden.Normalize] as IBooleanParameter;
            _iqNorm.HelpContext = 24747;
            this.Add(_iqNorm);

            _advanced.ButtonStyle = BranchStyle.Standard;
            _advanced.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedPanel));
            _advanced.HelpContext = 24748;
            this.Add(_advanced);
        } 

       
        /// <summary>
        /// Creates a new ResourceManager on each read, so methods read it once into a local and
        /// reuse it.
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            get
            {
                return new ResourceManager(typeof(MeasSetupPanel));
            }
        }

        /// <summary>
        /// Runs the preset action stored in the dictionary under the preset-to-standard name.
        /// </summary>
        private void OnPresetClick(object sender, EventArgs e)
        {
            VsaImmediateAction preset = _dataDictionary[NameStringDemodIden.PresetToStd] as VsaImmediateAction;
            preset.DoCallback();
        }

        //
        // Update test string
        //
        private void OnTestsChanged(object sender, EventArgs e)
        {
            // Builds a bracketed list of the enabled tests from resource labels. For example, with
            // EVM off and PvT and BER on the result is "[" + PvT label + ", " + BER label + "]".
            ResourceManager resMgr = ResourceMgr;
            StringBuilder tests = new StringBuilder("[");
            bool doEvm = _dataDictionary.SafeGet<IBooleanParameter>(NameStringDemodIden.TestEvm).Value;
            bool doPvt = _dataDictionary.SafeGet<IBooleanParameter>(NameStringDemodIden.TestPvt).Value;
            bool doBer = _dataDictionary.SafeGet<IBooleanParameter>(NameStringDemodIden.TestBer).Value;
            if (doEvm)
            {
                tests.Append(ResString(resMgr,"_evm_LabelText1"));
            }
            if (doPvt)
            {
                // The length is 1 while only "[" has been written, so a separator is added only
                // after an earlier label.
                if (tests.Length > 1)
                {
                    tests.Append(", ");
                }
                tests.Append(ResString(resMgr,"_pvt_LabelText1"));
            }
            if (doBer)
            {
                if (tests.Length > 1)
                {
                    tests.Append(", ");
                }
                tests.Append(ResString(resMgr,"_ber_LabelText1"));
            }
            // If no test is enabled, the "_none" label fills the brackets, so the text is never an
            // empty "[]".
            if (tests.Length == 1)
            {
                tests.Append(ResString(resMgr,"_none")); 
            }
            tests.Append("]");

            // The finished text is shown on the test branch key of the main panel.
            _test.SupplementalText = tests.ToString();
        } 

    }  // Class MeasSetupPanel


    /////////////////////////////////////////////////////////////////////////
    //
    // TestSetupPanel
    //
    /////////////////////////////////////////////////////////////////////////


    internal class TestSetupPanel : VsaPanelBase
    {
        /// <summary>
        /// Panel opened by the main panel's test key, with one on/off key for each test.
        /// </summary>
        public TestSetupPanel(IDataDictionary data)
            : base(data)
        { 
        }

        private IRotarySoftKeyInfo _evm;
        private IRotarySoftKeyInfo _pvt;
        private IRotarySoftKeyInfo _ber;

        protected override void InitializePanel()
        {
            base.InitializePanel();
            ResourceManager resMgr = ResourceMgr;

            HelpContext = 24726;

            _evm.ButtonStyle = RotaryStyle.Standard;
            // Each rotary key toggles one of the parameters that MeasSetupPanel listens to, so
            // changes made here update the main panel's test summary.
            _evm.SelectedBooleanParameter = _dataDictionary[NameStringDemodIden.TestEvm] as IBooleanParameter;
            _evm.AddElement(ResString(resMgr,"_evm_LeftLabel"), ResString(resMgr,"_evm_RightLabel"));
            _evm.HelpContext = 24727;
            this.Add(_evm); 

            _pvt.ButtonStyle = RotaryStyle.Standard;
            _pvt.SelectedBooleanParameter = _dataDictionary[NameStringDemodIden.TestPvt] as IBooleanParameter;
            _pvt.AddElement(ResString(resMgr,"_pvt_LeftLabel"), ResString(resMgr,"_pvt_RightLabel"));
            _pvt.HelpContext = 24728;
            this.Add(_pvt);  

            _ber.ButtonStyle = RotaryStyle.Standard;
            _ber.SelectedBooleanParameter = _dataDictionary[NameStringDemodIden.TestBer] as IBooleanParameter;
            _ber.AddElement(ResString(resMgr,"_ber_LeftLabel"), ResString(resMgr,"_ber_RightLabel"));
            _ber.HelpContext = 24729;
            this.Add(_ber);  
        }

        /// <summary>
        /// Loads MeasSetupPanel's resource table rather than this class's own, so the label keys
        /// come from that shared table.
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            get
            {
                return new ResourceManager(typeof(MeasSetupPanel));
            }
        }

    } // Class TestSetupPanel


    /////////////////////////////////////////////////////////////////////////
    //
    // EVMPanel
    //
    /////////////////////////////////////////////////////////////////////////

    internal class EVMSetupPanel : VsaPanelBase
    {
        public EVMSetupPanel(IDataDictionary data)
            : base(data)
        {
        }

        private IOneOfNMenuSoftKeyInfo _subchan;
        private IActiveFunctionSoftKeyInfo _carrier;
        private IActiveFunctionSoftKeyInfo _evmLimit;

        /// <summary>
        /// Sets up the EVM keys: a sub-menu for choosing the subchannel, a carrier number and an
        /// EVM limit.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();
            ResourceManager resMgr = ResourceMgr;

            HelpContext = 24731;
 
            _subchan.ButtonStyle = OneOfNBranchStyle.SubMenu;
            _subchan.Param = _dataDictionary[NameStringDemodIden.Subchan] as IEnumParameter;
            _subchan.MenuTitle = ResString(resMgr,"_subchan_MenuTitle");
            _subchan.HelpContext = 24732;
            // The four help contexts pair by position with the four labels below and with the
            // IdenSubchan members passed to AddOneOfNMembers.
            int[] helpIndex = { 24813,
                                  24814,
                                  24815,
                                  24816 }; 
            string[] labels = new string[] {"LO",
                                "LI",
                                "RI",
                                "RO"};
            AddOneOfNMembers(typeof(IdenSubchan), labels, helpIndex, 
                _subchan, resMgr);
            this.Add(_subchan); 

            _carrier.ButtonStyle = ActiveFunctionStyle.Standard;
            // The carrier key is bound as an integer parameter; whether it can be used is decided
            // in UpdateKey.
            _carrier.SelectedDataParameter = _dataDictionary[NameStringDemodIden.UIWCarrier] as IIntParameter;
            _carrier.HelpContext = 24733;
            this.Add(_carrier);

            _evmLimit.ButtonStyle = ActiveFunctionStyle.Standard;
            _evmLimit.SelectedDataParameter = _dataDictionary[NameStringDemodIden.MqualLimit] as INumericParameter;
            _evmLimit.HelpContext = 24734;
            this.Add(_evmLimit);
        }

        /// <summary>
        /// Re-checks the carrier key each time this panel becomes active, because the slot format
        /// may have changed while it was hidden.
        /// </summary>
        protected override void OnActiveContext(object sender, EventArgs e)
        {
            base.OnActiveContext(sender, e);
            UpdateKey();
        }
        
        /// <summary>
        /// Runs the same carrier-key check on a paint event.
        /// </summary>
        protected virtual void OnPaint(object sender, PaintEventArgs e)
        {
            UpdateKey();
        }
        
        /// <summary>
        /// Enables the carrier key only when the slot format is OverlaidPreamble or PreambleLoBank;
        /// every other format disables it.
        /// </summary>
        private void UpdateKey()
        {
            IEnumParameter slotFormat = _dataDictionary[NameStringSharedIden.SlotFormat] as IEnumParameter;
            // The enum parameter's Value is cast through object so that it can be unboxed as
            // IdenSlotFormat.
            IdenSlotFormat switchingMode = (IdenSlotFormat) (object) slotFormat.Value;
            if (switchingMode == IdenSlotFormat.OverlaidPreamble
                    || switchingMode == IdenSlotFormat.PreambleLoBank)
            {
                _carrier.Enabled = true;
            }
            else
            {
                _carrier.Enabled = false;
            }
        }
        
        protected ResourceManager ResourceMgr
        {
            get
            {
                return new ResourceManager(typeof(MeasSetupPanel));
            }
        }

    }  // Class EVMSetupPanel


    /////////////////////////////////////////////////////////////////////////
    //
    // BERPanel
    //
    /////////////////////////////////////////////////////////////////////////


    internal class BERSetupPanel : VsaPanelBase
    {
        public BERSetupPanel(IDataDictionary data)
            : base(data)
        { 
        }

        private IActiveFunctionSoftKeyInfo _berSlots;
        private IActiveFunctionSoftKeyInfo _berLimit;

        /// <summary>
        /// Sets up the BER keys: the number of slots (from the ResLen parameter) and the BER limit.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            HelpContext = 24735;

            _berSlots.ButtonStyle = ActiveFunctionStyle.Standard;
            _berSlots.SelectedDataParameter = _dataDictionary[NameStringDemodIden.ResLen] as INumericParameter;
            _berSlots.HelpContext = 24736;
            this.Add(_berSlots);

            _berLimit.ButtonStyle = ActiveFunctionStyle.Standard;
            _berLimit.SelectedDataParameter = _dataDictionary[NameStringDemodIden.BERLimit] as INumericParameter;
            _berLimit.HelpContext = 24738;
            this.Add(_berLimit);
        }

        protected ResourceManager ResourceMgr
        {
            get
            {
                return new ResourceManager(typeof(MeasSetupPanel));
            }
        }

    }  // Class BERSetupPanel


    /////////////////////////////////////////////////////////////////////////
    //
    // AdvancedPanel
    //
    /////////////////////////////////////////////////////////////////////////


    internal class AdvancedPanel : VsaPanelBase
    {
        public AdvancedPanel(IDataDictionary data)
            : base(data)
        {

        }

        private IActiveFunctionSoftKeyInfo _alpha;
        private IActiveFunctionSoftKeyInfo _timeScale;
        private IRotarySoftKeyInfo _syncPilot;
        private IRotarySoftKeyInfo _droop;
        private IRotarySoftKeyInfo _pilotTrack;

        /// <summary>
        /// Sets up the advanced keys: the filter alpha, the time-scale factor and three boolean
        /// options.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();
            ResourceManager resMgr = ResourceMgr;

            HelpContext = 24748;

            _alpha.ButtonStyle = ActiveFunctionStyle.Standard;
            _alpha.SelectedDataParameter = _dataDictionary[NameStringDemodIden.FilterAlpha] as INumericParameter;
            _alpha.HelpContext = 24749;
            this.Add(_alpha); 

            // Unlike the other numeric keys in this file, this one uses the Tinted style.
            _timeScale.ButtonStyle = ActiveFunctionStyle.Tinted;
            _timeScale.SelectedDataParameter = _dataDictionary[NameStringDemodIden.TimeScaleFactor] as INumericParameter;
            _timeScale.HelpContext = 24750;
            this.Add(_timeScale); 

            // Uses the same Sticky2 style as the external-lock key on the main panel.
            _syncPilot.ButtonStyle = RotaryStyle.Sticky2;
            _syncPilot.AddElement(ResString(resMgr,"_syncPilot_LeftLabel"), ResString(resMgr,"_syncPilot_RightLabel"));
            _syncPilot.SelectedBooleanParameter = _dataDictionary[NameStringDemodIden.InclSyncPilotSyms] as IBooleanParameter;
            _syncPilot.HelpContext = 24751;
            this.Add(_syncPilot);

            _droop.ButtonStyle = RotaryStyle.Standard;
            _droop.AddElement(ResString(resMgr,"_droop_LeftLabel"), ResString(resMgr,"_droop_RightLabel"));
            _droop.SelectedBooleanParameter = _dataDictionary[NameStringDemodIden.InclDroop] as IBooleanParameter;
            _droop.HelpContext = 24752;
            this.Add(_droop);

            _pilotTrack.ButtonStyle = RotaryStyle.Standard;
            _pilotTrack.AddElement(ResString(resMgr,"_pilotTrack_LeftLabel"), ResString(resMgr,"_pilotTrack_RightLabel"));
            _pilotTrack.SelectedBooleanParameter = _dataDictionary[NameStringDemodIden.PilotTrk] as IBooleanParameter;
            _pilotTrack.HelpContext = 24753;
            this.Add(_pilotTrack);
        }

        protected ResourceManager ResourceMgr
        {
            get
            {
                return new ResourceManager(typeof(MeasSetupPanel));
            }
        }

    }  // Class AdvancedPanel

} //namespace Agilent.SA.Measurements.IdenDemod
