/*
 * Builds a two-page soft-key menu for measurement setup and keeps its labels in step with
 * parameters held in the data dictionary. The constructor creates each key, configures it, binds
 * it to a named parameter and adds it in order, with a page break between the two pages.
 * ConnectEvents subscribes to four parameters. Each change handler reads the new value on the
 * thread that raised the event, then uses ParentControl to queue the key update on the UI thread.
 * When the panel becomes active, OnActiveContext calls SyncPanelToDataObjects, which refreshes the
 * burst sync text and the IF gain readback directly.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.EdgeEvm
{
    /// <summary>
    /// A soft panel whose keys are bound to data dictionary parameters and whose labels and enabled
    /// states follow those parameters.
    /// </summary>
    public class MeasSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Taken from the first constructor argument. Only OnMeasPresetClick uses it, and that
        /// method checks for null, so a null argument makes the preset key do nothing.
        /// </summary>
        private MeasurementBase _theMeas;

        // The constructor args are saved in an object array for later access.
        private object[] _formatPanelInfoArg;

        // Panel 1
        private IActiveFunctionSoftKeyInfo _avgBurst;
        private IRotarySoftKeyInfo _avgMode;
        /// <summary>
        /// Its enabled state follows the BurstType parameter. Its supplemental text follows the
        /// Burst Sync parameter.
        /// </summary>
        private IBranchSoftKeyInfo _burstSync;

        // Panel 2
        private IAutoOneOfNSoftKeyInfo _ifGain;
        private IBranchSoftKeyInfo _limit;
        private IRotarySoftKeyInfo _droopComp;
        private IRotarySoftKeyInfo _freqErrorTolRange;
        /// <summary>
        /// Enabled only while Burst Sync is Polar once ChangeBurstSync has run. Until then it keeps
        /// the true value set in InitializePanel2.
        /// </summary>
        private IRotarySoftKeyInfo _polarModAlign;
        /// <summary>
        /// Clicking this key calls Preset on the measurement through OnMeasPresetClick.
        /// </summary>
        private IGreenSoftKeyInfo _measPreset;

        #region Constructor

        /// <summary>
        /// constructorArgs[0] must be a MeasurementBase or null. Any other type makes the cast
        /// throw, and an empty array throws before any key is built. Both initializers index
        /// _dataDictionary directly, so it must already be usable when the base constructor
        /// returns.
        /// </summary>
        public MeasSetupPanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            #region theMeas
            _theMeas = (MeasurementBase)constructorArgs[0];
            #endregion

            // save constructors args for when Format panel/softkey is created
            _formatPanelInfoArg = constructorArgs;

            // The order of these three calls sets the page layout. Panel 1's six slots come first,
            // then the page break, then panel 2's six keys.
            InitializePanel1();
            AddPageBreak();
            InitializePanel2();
        }

        #endregion constructor

        #region DataDictionaryFunctions:

        /// <summary>
        /// Each parameter is looked up by name and cast with "as", so a parameter that is missing
        /// or of another type is simply not subscribed. Both IF gain parameters share
        /// OnIfGainChanged, because the readback depends on both of them.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            if (_dataDictionary != null)
            {
                IEnumParameter burstSyncParam = _dataDictionary.SafeBind("Burst Sync", typeof(IEnumParameter)) as IEnumParameter;
                if (burstSyncParam != null)
                {
                    burstSyncParam.AfterValueChanged += OnBurstSyncChanged;
                }

                IBooleanParameter ifAutoParam = _dataDictionary.SafeBind("IFGainAuto", typeof(IBooleanParameter)) as IBooleanParameter;
                if (ifAutoParam != null)
                {
                    ifAutoParam.AfterValueChanged += OnIfGainChanged;
                }

                IBooleanParameter ifHiGainParam = _dataDictionary.SafeBind("IFGain", typeof(IBooleanParameter)) as IBooleanParameter;
                if (ifHiGainParam != null)
                {
                    ifHiGainParam.AfterValueChanged += OnIfGainChanged;
                }

                IEnumParameter burstTypeParam = _dataDictionary.SafeBind("BurstType", typeof(IEnumParameter)) as IEnumParameter;
                if (burstTypeParam != null)
                {
                    burstTypeParam.AfterValueChanged += OnBurstTypeChanged;
                }
            }
        }

        /// <summary>
        /// Uses exactly the same names and handlers as ConnectEvents. The two methods must be
        /// changed together, or a handler subscribed there would stay attached after disconnect.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (_dataDictionary != null)
            {
                IEnumParameter burstSyncParam = _dataDictionary.SafeBind("Burst Sync", typeof(IEnumParameter)) as IEnumParameter;
                if (burstSyncParam != null)
                {
                    burstSyncParam.AfterValueChanged -= OnBurstSyncChanged;
                }

                IBooleanParameter ifAutoParam = _dataDictionary.SafeBind("IFGainAuto", typeof(IBooleanParameter)) as IBooleanParameter;
                if (ifAutoParam != null)
                {
                    ifAutoParam.AfterValueChanged -= OnIfGainChanged;
                }

                IBooleanParameter ifHiGainParam = _dataDictionary.SafeBind("IFGain", typeof(IBooleanParameter)) as IBooleanParameter;
                if (ifHiGainParam != null)
                {
                    ifHiGainParam.AfterValueChanged -= OnIfGainChanged;
                }

                IEnumParameter burstTypeParam = _dataDictionary.SafeBind("BurstType", typeof(IEnumParameter)) as IEnumParameter;
                if (burstTypeParam != null)
                {
                    burstTypeParam.AfterValueChanged -= OnBurstTypeChanged;
                }
            }
        }

        /// <summary>
        /// Handles a change to BurstSync param, will update available keys accordingly and update burst sync softkey text
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBurstSyncChanged(object sender, EventArgs e)
        {
            // The handler is attached only when this same bind returned a parameter in
            // ConnectEvents, so the value read that follows does not check for null.
            IEnumParameter burstSyncParam = _dataDictionary.SafeBind("Burst Sync", typeof(IEnumParameter)) as IEnumParameter;
            // The value is read here and captured in a local, so the UI-thread delegate uses this
            // snapshot instead of reading the parameter again later.
            GsmBurstSyncType burstSync = (GsmBurstSyncType)burstSyncParam.Value;

            // Key properties are changed only on the UI thread, by queuing the update on
            // ParentControl rather than setting it from the event's thread.
            ControlsHelper.SafeBeginInvoke(
               ParentControl,
               new MethodInvoker(delegate() { ChangeBurstSync(burstSync); }));
        }

        /// <summary>
        /// Called on the UI thread from OnBurstSyncChanged, and on the calling thread from
        /// SyncPanelToDataObjects. It updates both the polar alignment key and the burst sync
        /// label.
        /// </summary>
        private void ChangeBurstSync(GsmBurstSyncType val)
        {
            {
                // Only the Polar sync type makes polar modulation alignment available. Every other
                // value, including None, disables that key.
                if (val == GsmBurstSyncType.Polar)
                {
                    _polarModAlign.Enabled = true;
                }
                else
                {
                    _polarModAlign.Enabled = false;
                }

                switch (val)
                {
                    case GsmBurstSyncType.Tseq:
                        {
                            _burstSync.SupplementalText = "Training Seq";
                            break;
                        }
                    case GsmBurstSyncType.RfAmptd:
                        {
                            _burstSync.SupplementalText = "RF Amptd";
                            break;
                        }
                    case GsmBurstSyncType.None:
                        {
                            _burstSync.SupplementalText = "None";
                            break;
                        }
                    case GsmBurstSyncType.Polar:
                        {
                            _burstSync.SupplementalText = "Polar Modulation";
                            break;
                        }
                    // Any value not listed above shows the same text as Tseq.
                    default:
                        {
                            _burstSync.SupplementalText = "Training Seq";
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Handles a change to IfGainAuto and IfHiGain values, will update IF Gain softkey accordingly
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnIfGainChanged(object sender, EventArgs e)
        {
            // Both parameters are read whichever one raised the event, because the readback
            // combines them.
            IBooleanParameter autoParam = _dataDictionary.SafeBind("IFGainAuto", typeof(IBooleanParameter)) as IBooleanParameter;
            IBooleanParameter hiGainParam = _dataDictionary.SafeBind("IFGain", typeof(IBooleanParameter)) as IBooleanParameter;

            bool isAuto = autoParam.Value;
            bool isHighGain = hiGainParam.Value;

            ControlsHelper.SafeBeginInvoke(
               ParentControl,
               new MethodInvoker(delegate() { ChangeIfGain(isAuto, isHighGain); }));
        }

        /// <summary>
        /// Auto takes priority over the gain setting. For example, (true, true) shows "Auto",
        /// (false, true) shows "High Gain" and (false, false) shows "Low Gain".
        /// </summary>
        private void ChangeIfGain(bool isAuto, bool isHighGain)
        {
            if (isAuto)
            {
                _ifGain.Readback1 = "Auto";
            }
            else if (isHighGain)
            {
                _ifGain.Readback1 = "High Gain";
            }
            else
            {
                _ifGain.Readback1 = "Low Gain";
            }
        }

        /// <summary>
        /// Handles a change to BurstType param.  Will disable various features if value selected is "None"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBurstTypeChanged(object sender, EventArgs e)
        {
            IEnumParameter burstTypeParam = _dataDictionary.SafeBind("BurstType", typeof(IEnumParameter)) as IEnumParameter;
            // The burst type is captured here before being handed to the UI thread, as in the
            // other handlers.
            GsmBurstType burstTypeVal = (GsmBurstType)burstTypeParam.Value;

            // Disable burst sync so that the soft menu does not display when burst type is selected as None
            ControlsHelper.SafeBeginInvoke(
               ParentControl,
               new MethodInvoker(delegate() { SetBurstSyncState(burstTypeVal); }));
        }

        /// <summary>
        /// Burst type None disables the burst sync branch key, and any other type enables it. This
        /// uses the same rule as the initial check in InitializePanel1.
        /// </summary>
        private void SetBurstSyncState(GsmBurstType val)
        {
            {
                if (val == GsmBurstType.None)
                {
                    _burstSync.Enabled = false;
                }
                else
                {
                    _burstSync.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Wired to the preset key's Click in InitializePanel2. It does nothing when no measurement
        /// was passed in.
        /// </summary>
        protected void OnMeasPresetClick(object sender, EventArgs e)
        {
            if (_theMeas != null)
            {
                _theMeas.Preset();
            }
        }

        #endregion

        /// <summary>
        /// Set the GUI readbacks to what the data objects are
        /// </summary>
        private void SyncPanelToDataObjects()
        {
            // Refreshes only the burst sync text, the polar alignment enable state and the IF gain
            // readback. The burst sync key's enabled state is set elsewhere, in InitializePanel1
            // and OnBurstTypeChanged.
            if (_dataDictionary != null)
            {
                IEnumParameter burstSyncParam = _dataDictionary.SafeBind("Burst Sync", typeof(IEnumParameter)) as IEnumParameter;
                if (burstSyncParam != null)
                {
                    GsmBurstSyncType burstSync = (GsmBurstSyncType)burstSyncParam.Value;
                    // Called directly rather than through SafeBeginInvoke, so it runs on the
                    // thread that raised the activation.
                    ChangeBurstSync(burstSync);
                }

                IBooleanParameter ifAutoParam = _dataDictionary.SafeBind("IFGainAuto", typeof(IBooleanParameter)) as IBooleanParameter;
                IBooleanParameter ifHiGainParam = _dataDictionary.SafeBind("IFGain", typeof(IBooleanParameter)) as IBooleanParameter;
                // The readback needs both values, so nothing changes if either parameter cannot be
                // bound.
                if (ifAutoParam != null && ifHiGainParam != null)
                {
                    bool isAuto = ifAutoParam.Value;
                    bool isHighGain = ifHiGainParam.Value;

                    ChangeIfGain(isAuto, isHighGain);
                }
            }
        }

        /// <summary>
        /// Assigned as ActiveContext at the end of InitializePanel1, so each activation brings the
        /// readbacks up to date.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            {
                SyncPanelToDataObjects();
            }
        }
        #region Initialization

        /// <summary>
        /// Builds the first page: average count with its on/off toggle, average mode, three blank
        /// slots, and the burst sync branch.
        /// </summary>
        private void InitializePanel1()
        {
            #region Resource manager and memory allocations
            // Create a new resource manager to handle globalization.
            ResourceManager rm = new ResourceManager("Agilent.SA.MeasPresentation.Evm.EdgeEvm.Resources.MeasSetupPanelInfo", Assembly.GetExecutingAssembly());

            // The key objects must exist before the resource strings and properties below are
            // applied to them.
            _avgBurst = SoftKeyInfoFactory.CreateInstance(_avgBurst);
            _avgMode = SoftKeyInfoFactory.CreateInstance(_avgMode);
            _burstSync = SoftKeyInfoFactory.CreateInstance(_burstSync);

            // Set all to resource strings
            _avgBurst.SetPropertiesFromResource("MeasSetup.AvgBurst.", rm);
            _avgMode.SetPropertiesFromResource("MeasSetup.AvgMode.", rm);
            _burstSync.SetPropertiesFromResource("MeasSetup.BurstSync.", rm);

            #endregion

            #region AvgBurst

            _avgBurst.ButtonStyle = ActiveFunctionStyle.OnOffToggle;
            _avgBurst.Enabled = true;
            _avgBurst.HelpContext = 10517;
            _avgBurst.KeyState = SoftKeyStates.Standard;
            _avgBurst.Name = "_avgBurst";
            _avgBurst.UserEnabled = false;
            _avgBurst.Visible = true;

            // The numeric value and the on/off state of the averaging key come from two separate
            // parameters, "Average Number" and "Average State".
            _avgBurst.SelectedDataParameter = _dataDictionary["Average Number"] as INumericParameter;
            _avgBurst.SelectedBooleanParameter = _dataDictionary["Average State"] as IBooleanParameter;

            _avgBurst.BinaryLeftText = "On";
            _avgBurst.BinaryRightText = "Off";
            _avgBurst.BinaryVisible = true;
            _avgBurst.BinaryToggle = true;

            #endregion

            #region AvgMode

            // Initialize the rotary soft menu key
            _avgMode.ButtonStyle = RotaryStyle.TwoChoice;
            _avgMode.Enabled = true;
            _avgMode.HelpContext = 10518;
            _avgMode.KeyState = SoftKeyStates.Standard;
            _avgMode.Name = "_avgMode";
            _avgMode.UserEnabled = false;
            _avgMode.Visible = true;

            // Two elements, which matches the TwoChoice style set above.
            _avgMode.AddElement("Exp", ExpRepeatParameter.ExpRepeat.Exp);
            _avgMode.AddElement("Repeat", ExpRepeatParameter.ExpRepeat.Repeat);

            _avgMode.SelectedEnumParameter = _dataDictionary["Average Mode"] as IEnumParameter;

            #endregion

            #region BurstSync

            // Enable Burst Sync by default and update state based on burst type
            _burstSync.Enabled = true;
            // Sets the initial enabled state. BurstType None disables the key, and so does a
            // BurstType parameter that cannot be bound. Any other value leaves the key enabled.
            IEnumParameter burstTypeParam = _dataDictionary.SafeBind("BurstType", typeof(IEnumParameter)) as IEnumParameter;
            if (burstTypeParam != null)
            {
                GsmBurstType burstTypeVal = (GsmBurstType)burstTypeParam.Value;
                if (burstTypeVal == GsmBurstType.None)
                {
                    _burstSync.Enabled = false;
                }
            }
            else
            {
                _burstSync.Enabled = false;
            }

            // Initialize the branch soft menu key
            _burstSync.ButtonStyle = BranchStyle.TwoChoice;
            _burstSync.HelpContext = 10519;
            _burstSync.KeyState = SoftKeyStates.Standard;
            _burstSync.Name = "_burstSync";
            _burstSync.UserEnabled = false;
            _burstSync.Visible = true;

            // Branch context panel
            _burstSync.BranchContext = new SoftPanelActivationInfo(typeof(BurstSyncPanelInfo));

            #endregion

            // Add the complete status panel
            Add(_avgBurst);
            Add(_avgMode);
            // Three blank keys fill slots three to five, so the burst sync key ends up in the
            // sixth slot of the first page.
            AddBlankKey();
            AddBlankKey();
            AddBlankKey();
            Add(_burstSync);

            Title = rm.GetString("MeasSetup.Title");
            Name = "MeasSetupPanel";
            // Attaching OnActiveContext here makes the readbacks refresh each time the panel
            // becomes active.
            ActiveContext = new EventHandler(OnActiveContext);
            HelpContext = 10568;
        }

        /// <summary>
        /// Builds the second page: IF gain, limits, droop compensation, frequency error tolerance
        /// range, polar modulation alignment and the measurement preset key.
        /// </summary>
        private void InitializePanel2()
        {
            #region Resource manager and memory allocations
            // Create a new resource manager to handle globalization.
            ResourceManager rm = new ResourceManager("Agilent.SA.MeasPresentation.Evm.EdgeEvm.Resources.MeasSetupPanelInfo", Assembly.GetExecutingAssembly());

            _ifGain = SoftKeyInfoFactory.CreateInstance(_ifGain);
            _limit = SoftKeyInfoFactory.CreateInstance(_limit);
            _droopComp = SoftKeyInfoFactory.CreateInstance(_droopComp);
            _freqErrorTolRange = SoftKeyInfoFactory.CreateInstance(_freqErrorTolRange);
            _polarModAlign = SoftKeyInfoFactory.CreateInstance(_polarModAlign);
            _measPreset = SoftKeyInfoFactory.CreateInstance(_measPreset);

            // Set all to resource strings
            _ifGain.SetPropertiesFromResource("MeasSetup.IfGain.", rm);
            _limit.SetPropertiesFromResource("MeasSetup.Limits.", rm);
            _droopComp.SetPropertiesFromResource("MeasSetup.DroopComp.", rm);
            _freqErrorTolRange.SetPropertiesFromResource("MeasSetup.FreqErrTolRange.", rm);
            _polarModAlign.SetPropertiesFromResource("MeasSetup.PolarModAlign.", rm);
            _measPreset.SetPropertiesFromResource("MeasSetup.MeasPreset.", rm);

            #endregion

            #region IFGain

            // Enable IFGain button if this hardware supports it.  
            _ifGain.Readback1 = "Low Gain";
            _ifGain.Enabled = true;
            _ifGain.HelpContext = 10520;
            _ifGain.KeyState = SoftKeyStates.Standard;
            _ifGain.Name = "_ifGain";
            _ifGain.UserEnabled = false;
            // Visibility is read from IoUtils once, when the panel is built, and is not updated
            // afterwards.
            _ifGain.Visible = IoUtils.IFGainIsAvailable;

            // The key itself is bound to the auto flag only. The Auto, High Gain or Low Gain text
            // comes from ChangeIfGain.
            _ifGain.SelectedBooleanParameter = _dataDictionary["IFGainAuto"] as IBooleanParameter;
            // OnIfGainKey is passed as the submenu's constructor argument, so the submenu can have
            // its help contexts set when it is created.
            _ifGain.BranchContext = new SoftPanelActivationInfo(typeof(IfGainPanelInfo), new object[] { new EventHandler(OnIfGainKey) });

            #endregion

            #region Limits

            // Initialize the branch soft menu key
            _limit.ButtonStyle = BranchStyle.Standard;
            _limit.HelpContext = 10569;
            _limit.Enabled = true;
            _limit.KeyState = SoftKeyStates.Standard;
            _limit.Name = "_limit";
            _limit.UserEnabled = false;
            _limit.Visible = true;
            _limit.BranchContext = new SoftPanelActivationInfo(typeof(LimitsPanelInfo));

            #endregion

            #region DroopComp

            _droopComp.ButtonStyle = RotaryStyle.TwoChoice;
            _droopComp.Enabled = true;
            _droopComp.HelpContext = 10549;
            _droopComp.KeyState = SoftKeyStates.Standard;
            _droopComp.Name = "_droopComp";
            _droopComp.UserEnabled = false;
            _droopComp.Visible = true;

            // Maps the On and Off labels to the true and false values of the DroopComp boolean
            // parameter.
            _droopComp.AddElement("On", true);
            _droopComp.AddElement("Off", false);

            _droopComp.SelectedBooleanParameter = _dataDictionary["DroopComp"] as IBooleanParameter;

            #endregion

            #region FreqErrorTolRange

            _freqErrorTolRange.ButtonStyle = RotaryStyle.ThreeChoice;
            _freqErrorTolRange.Enabled = true;
            _freqErrorTolRange.HelpContext = 10582;
            _freqErrorTolRange.KeyState = SoftKeyStates.Standard;
            _freqErrorTolRange.Name = "_freqErrorTolRange";
            _freqErrorTolRange.UserEnabled = false;
            _freqErrorTolRange.Visible = true;

            _freqErrorTolRange.AddElement("Wide", Agilent.SA.Types.FreqErrorTolRange.Wide);
            // The label "Normal" selects the Narrow enum value.
            _freqErrorTolRange.AddElement("Normal", Agilent.SA.Types.FreqErrorTolRange.Narrow);

            _freqErrorTolRange.SelectedEnumParameter = _dataDictionary["FreqErrorTolRange"] as IEnumParameter;

            #endregion

            #region PolarModAlign

            // Enabled here at first. ChangeBurstSync later disables it unless Burst Sync is Polar.
            _polarModAlign.ButtonStyle = RotaryStyle.TwoChoice;
            _polarModAlign.Enabled = true;
            _polarModAlign.HelpContext = 10550;
            _polarModAlign.KeyState = SoftKeyStates.Standard;
            _polarModAlign.Name = "_polarModAlign";
            _polarModAlign.UserEnabled = false;
            _polarModAlign.Visible = true;

            _polarModAlign.AddElement("On", true);
            _polarModAlign.AddElement("Off", false);

            _polarModAlign.SelectedBooleanParameter = _dataDictionary["PolarModAlign"] as IBooleanParameter;

            #endregion

            #region MeasPreset

            _measPreset.ButtonStyle = GreenButtonStyle.Standard;
            _measPreset.Visible = true;
            _measPreset.Enabled = true;
            _measPreset.HelpContext = 10551;
            _measPreset.KeyState = SoftKeyStates.Standard;
            _measPreset.Name = "_measPreset";
            _measPreset.UserEnabled = false;
            _measPreset.Visible = true;
            // Attaches the preset handler, which calls Preset on the measurement.
            _measPreset.Click = new EventHandler(OnMeasPresetClick);

            #endregion

            #region Add Keys

            // Add the complete status panel
            Add(_ifGain);
            // The order of these Add calls sets each key's slot on the second page, with IF gain
            // in the first slot and preset in the sixth.
            Add(_limit);
            Add(_droopComp);
            Add(_freqErrorTolRange);
            Add(_polarModAlign);
            Add(_measPreset);

            #endregion

        }

        /// <summary>
        /// Runs when the IF gain submenu is built and sets help contexts on the submenu and its
        /// three keys. High Gain and Low Gain share one context. A sender of any other type is
        /// ignored.
        /// </summary>
        private void OnIfGainKey(object sender, System.EventArgs ea)
        {
            IfGainPanelInfo activationInfo = sender as IfGainPanelInfo;
            if (activationInfo != null)
            {
                activationInfo.HelpContext = 10520;
                activationInfo.IfGainAuto.HelpContext = 10521;
                activationInfo.HighGain.HelpContext = 10522;
                activationInfo.LowGain.HelpContext = 10522;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Read-only access to the key objects that the constructor creates.
        /// </summary>
        public IActiveFunctionSoftKeyInfo AvgBurst
        {
            get
            {
                return _avgBurst;
            }
        }

        public IRotarySoftKeyInfo AvgMode
        {
            get
            {
                return _avgMode;
            }
        }

        public IBranchSoftKeyInfo BurstSync
        {
            get
            {
                return _burstSync;
            }
        }

        public IAutoOneOfNSoftKeyInfo IfGain
        {
            get
            {
                return _ifGain;
            }
        }

        public IBranchSoftKeyInfo Limit
        {
            get
            {
                return _limit;
            }
        }

        public IRotarySoftKeyInfo DroopComp
        {
            get
            {
                return _droopComp;
            }
        }

        public IRotarySoftKeyInfo FreqErrorTolRange
        {
            get { return _freqErrorTolRange; }
        }

        public IRotarySoftKeyInfo PolarModAlign
        {
            get
            {
                return _polarModAlign;
            }
        }

        public IGreenSoftKeyInfo MeasPreset
        {
            get
            {
                return _measPreset;
            }
        }
        #endregion

        #region Delegates

        // Delegates to be invoked in the UI thread, for handling value changed events
        private delegate void burstSyncDelegate(GsmBurstSyncType val);
        /// <summary>
        /// UI-thread delegate signatures matching ChangeBurstSync, SetBurstSyncState and
        /// ChangeIfGain.
        /// </summary>
        private delegate void burstTypeDelegate(GsmBurstType val);
        private delegate void ifGainDelegate(bool isAuto, bool isHighGain);
        #endregion
    }
}
