/*
 * Builds a panel of RMS EVM limit keys and keeps each key bound to the limit-table parameter that
 * matches the current radio device and test condition. InitializePanel creates eight
 * active-function keys from resource strings and binds each one to a BTS normal-condition table in
 * the data dictionary. It adds one key in every case and the other seven only when the GSM license
 * check passes. ConnectEvents subscribes to changes of TestCondition, BTSType and Radio Device.
 * Each such change, and each ActiveContext callback, reruns SyncPanelToDataObjects, which rebinds
 * every key and hides the two SCPIR keys for devices other than BTS. DisconnectEvents removes the
 * same three handlers.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Windows.Forms;

using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AcpData;
using Agilent.SA.AcpPresentation;
using Agilent.SA.MeasCommon;
using Agilent.SA.Resources;
using Agilent.SA.Utils;
using Agilent.SA.IO;
using Agilent.SA.Dsp;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.Measurements;

using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.EdgeEvm
{
    /// <summary>
    /// Every key binding and every event subscription below is looked up by a string name in
    /// _dataDictionary, so a renamed parameter shows up only at run time. An entry of the wrong
    /// type turns into null through the as casts and leaves the key unbound.
    /// </summary>
    public class RmsEvmLimitsPanelInfo : SoftPanelInfo
    {
        IActiveFunctionSoftKeyInfo _nb8psk;
        IActiveFunctionSoftKeyInfo _hbQpsk;
        IActiveFunctionSoftKeyInfo _nb16Qam;
        IActiveFunctionSoftKeyInfo _nb32Qam;
        IActiveFunctionSoftKeyInfo _hb16Qam;
        IActiveFunctionSoftKeyInfo _hb32Qam;
        /// <summary>
        /// The two SCPIR keys are the only ones with the SingleOrMultiSelectButton style and the
        /// only ones placed after the page break. They are also the only ones
        /// SyncPanelToDataObjects hides and disables for devices other than BTS.
        /// </summary>
        IActiveFunctionSoftKeyInfo _nbAqpskScpirLow;
        IActiveFunctionSoftKeyInfo _nbAqpskScpirHigh;

        //------------------------------
        //
        //  Constructors
        //
        /// <summary>
        /// Constructs a RmsEvmLimitsPanelInfo instance.
        /// </summary>
        public RmsEvmLimitsPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // Populate the soft panel with SoftKeyInfo objects
            InitializePanel();
        }

        //------------------------------
        //
        //  Methods
        //
        void InitializePanel()
        {
            // The resource strings for all eight keys, and the panel Title, are read through this
            // manager, which resolves this base name against the executing assembly.
            ResourceManager resManager = new ResourceManager("Agilent.SA.MeasPresentation.Evm.EdgeEvm.Resources.RmsEvmLimitsPanelInfo", System.Reflection.Assembly.GetExecutingAssembly());

            // Each field is still null when it is passed in, and the returned instance replaces
            // it. These calls must therefore come before every SetPropertiesFromResource call and
            // property assignment below, or those would run on null.
            _nb8psk = SoftKeyInfoFactory.CreateInstance(_nb8psk);
            _hbQpsk = SoftKeyInfoFactory.CreateInstance(_hbQpsk);
            _nb16Qam = SoftKeyInfoFactory.CreateInstance(_nb16Qam);
            _nb32Qam = SoftKeyInfoFactory.CreateInstance(_nb32Qam);
            _hb16Qam = SoftKeyInfoFactory.CreateInstance(_hb16Qam);
            _hb32Qam = SoftKeyInfoFactory.CreateInstance(_hb32Qam);
            _nbAqpskScpirLow = SoftKeyInfoFactory.CreateInstance(_nbAqpskScpirLow);
            _nbAqpskScpirHigh = SoftKeyInfoFactory.CreateInstance(_nbAqpskScpirHigh);

            // Each key reads its resource entries under its own prefix. The property assignments
            // that follow run later, so any property the resource also sets ends up with the value
            // assigned in code.
            _nb8psk.SetPropertiesFromResource("RmsEvmLimits.NB8PSK.", resManager);
            _nb16Qam.SetPropertiesFromResource("RmsEvmLimits.NB16QAM.", resManager);
            _nb32Qam.SetPropertiesFromResource("RmsEvmLimits.NB32QAM.", resManager);
            _hbQpsk.SetPropertiesFromResource("RmsEvmLimits.HBQPSK.", resManager);
            _hb16Qam.SetPropertiesFromResource("RmsEvmLimits.HB16QAM.", resManager);
            _hb32Qam.SetPropertiesFromResource("RmsEvmLimits.HB32QAM.", resManager);
            _nbAqpskScpirLow.SetPropertiesFromResource("RmsEvmLimits.NbAqpskScpirLow.", resManager);
            _nbAqpskScpirHigh.SetPropertiesFromResource("RmsEvmLimits.NbAqpskScpirHigh.", resManager);

            // Each key starts enabled and visible, with UserEnabled false, and is bound to the BTS
            // normal-condition table. These first bindings hold until the first
            // SyncPanelToDataObjects call replaces them.
            _nb8psk.ButtonStyle = ActiveFunctionStyle.SingleSelectButton;
            _nb8psk.Enabled = true;
            _nb8psk.HelpContext = 10570;
            _nb8psk.KeyState = SoftKeyStates.Normal;
            // The Name here is _8psk rather than the field name, and _hbQpsk below uses _qpsk.
            // Code that finds these keys by Name must use these strings.
            _nb8psk.Name = "_8psk";
            _nb8psk.UserEnabled = false;
            _nb8psk.Visible = true;
            // The as cast yields null when the entry is not an IParameter, which leaves the key
            // with no bound parameter and no exception.
            _nb8psk.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsNormal"] as IParameter;

            _hbQpsk.ButtonStyle = ActiveFunctionStyle.SingleSelectButton;
            _hbQpsk.Enabled = true;
            _hbQpsk.HelpContext = 10573;
            _hbQpsk.KeyState = SoftKeyStates.Normal;
            _hbQpsk.Name = "_qpsk";
            _hbQpsk.UserEnabled = false;
            _hbQpsk.Visible = true;
            _hbQpsk.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsNormalHsrQpsk"] as IParameter;

            _nb16Qam.ButtonStyle = ActiveFunctionStyle.SingleSelectButton;
            _nb16Qam.Enabled = true;
            _nb16Qam.HelpContext = 10571;
            _nb16Qam.KeyState = SoftKeyStates.Normal;
            _nb16Qam.Name = "_nb16Qam";
            _nb16Qam.UserEnabled = false;
            _nb16Qam.Visible = true;
            _nb16Qam.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsNormalNsrQam16"] as IParameter;

            _nb32Qam.ButtonStyle = ActiveFunctionStyle.SingleSelectButton;
            _nb32Qam.Enabled = true;
            _nb32Qam.HelpContext = 10572;
            _nb32Qam.KeyState = SoftKeyStates.Normal;
            _nb32Qam.Name = "_nb32Qam";
            _nb32Qam.UserEnabled = false;
            _nb32Qam.Visible = true;
            _nb32Qam.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsNormalNsrQam32"] as IParameter;

            // The low-SCPIR key is styled differently from the six single-select keys above. Its
            // initial table is the BTS normal one, the same one SyncPanelToDataObjects picks for a
            // BTS device under the Normal condition.
            _nbAqpskScpirLow.ButtonStyle = ActiveFunctionStyle.SingleOrMultiSelectButton;
            _nbAqpskScpirLow.Enabled = true;
            _nbAqpskScpirLow.HelpContext = 10583;
            _nbAqpskScpirLow.KeyState = SoftKeyStates.Normal;
            _nbAqpskScpirLow.Name = "_nbAqpskScpirLow";
            _nbAqpskScpirLow.UserEnabled = false;
            _nbAqpskScpirLow.Visible = true;
            _nbAqpskScpirLow.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsNormalNsrAqpsk"] as IParameter;

            _nbAqpskScpirHigh.ButtonStyle = ActiveFunctionStyle.SingleOrMultiSelectButton;
            _nbAqpskScpirHigh.Enabled = true;
            _nbAqpskScpirHigh.HelpContext = 10586;
            _nbAqpskScpirHigh.KeyState = SoftKeyStates.Normal;
            _nbAqpskScpirHigh.Name = "_nbAqpskScpirHigh";
            _nbAqpskScpirHigh.UserEnabled = false;
            _nbAqpskScpirHigh.Visible = true;
            _nbAqpskScpirHigh.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsNormalNsrAqpskScpirHigh"] as IParameter;

            _hb16Qam.ButtonStyle = ActiveFunctionStyle.SingleSelectButton;
            _hb16Qam.Enabled = true;
            _hb16Qam.HelpContext = 10574;
            _hb16Qam.KeyState = SoftKeyStates.Normal;
            _hb16Qam.Name = "_hb16Qam";
            _hb16Qam.UserEnabled = false;
            _hb16Qam.Visible = true;
            _hb16Qam.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsNormalHsrQam16"] as IParameter;

            _hb32Qam.ButtonStyle = ActiveFunctionStyle.SingleSelectButton;
            _hb32Qam.Enabled = true;
            _hb32Qam.HelpContext = 10575;
            _hb32Qam.KeyState = SoftKeyStates.Normal;
            _hb32Qam.Name = "_hb32Qam";
            _hb32Qam.UserEnabled = false;
            _hb32Qam.Visible = true;
            _hb32Qam.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsNormalHsrQam32"] as IParameter;

            // _nb8psk is added whatever the license check returns, so an unlicensed instrument
            // shows a single key. The other seven are still created, configured and rebound by
            // SyncPanelToDataObjects, but they are never added to the panel.
            this.Add(_nb8psk);

            // only add these controls if licensed
            if (GsmCommonUtilities.IsLicensed(LogicalLicenseInterfaces.GSMType.GSM))
            {
                this.Add(_nb16Qam);
                this.Add(_nb32Qam);
                this.Add(_hbQpsk);
                this.Add(_hb16Qam);
                this.Add(_hb32Qam);
                // The page break places the two SCPIR keys after the five keys added above it, on
                // the panel's following page.
                this.AddPageBreak();
                this.Add(_nbAqpskScpirLow);
                this.Add(_nbAqpskScpirHigh);
            }

            Title = resManager.GetString("RmsEvmLimits.Title");
            Name = "RmsEvmLimitsPanel";
            // OnActiveContext reruns the full resync, so the key bindings are refreshed at that
            // point as well as on parameter changes.
            ActiveContext = new EventHandler(OnActiveContext);
            HelpContext = 10525;
        }


        /// <summary>
        /// Calls the base first, then subscribes to AfterValueChanged on the three parameters that
        /// select a limit table. A parameter missing from the dictionary is skipped; with any of
        /// the three missing, SyncPanelToDataObjects changes nothing.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            if (_dataDictionary != null)
            {
                IEnumParameter testCondition = _dataDictionary.SafeGet<IEnumParameter>("TestCondition");
                if (testCondition != null)
                    testCondition.AfterValueChanged += new EventHandler(OnTestConditionChanged);
                IEnumParameter BtsType = _dataDictionary.SafeGet<IEnumParameter>("BTSType");
                if (BtsType != null)
                    BtsType.AfterValueChanged += new EventHandler(OnBtsTypeChanged);
                // This dictionary key contains a space, unlike the other two. The same "Radio
                // Device" string is used in DisconnectEvents and SyncPanelToDataObjects, so all
                // three must change together.
                IEnumParameter<RadioDevice> RadioDevice = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
                if (RadioDevice != null)
                    RadioDevice.AfterValueChanged += new EventHandler(OnRadioDeviceChanged);
            }
        }

        /// <summary>
        /// Mirrors ConnectEvents but looks the parameters up through DicUtil.SafeBind. The -=
        /// removals work with newly created delegates because delegate equality compares the target
        /// object and method, not the delegate instance.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (_dataDictionary != null)
            {
                IEnumParameter testCondition = (IEnumParameter)DicUtil.SafeBind(_dataDictionary, "TestCondition", typeof(IEnumParameter));
                if (testCondition != null)
                    testCondition.AfterValueChanged -= new EventHandler(OnTestConditionChanged);
                IEnumParameter BtsType = (IEnumParameter)DicUtil.SafeBind(_dataDictionary, "BTSType", typeof(IEnumParameter));
                if (BtsType != null)
                    BtsType.AfterValueChanged -= new EventHandler(OnBtsTypeChanged);
                IEnumParameter<RadioDevice> RadioDevice = (IEnumParameter<RadioDevice>)DicUtil.SafeBind(_dataDictionary, "Radio Device", typeof(IEnumParameter<RadioDevice>));
                if (RadioDevice != null)
                    RadioDevice.AfterValueChanged -= new EventHandler(OnRadioDeviceChanged);
            }
        }

        /// <summary>
        /// All three change handlers ignore sender and event args and rerun the whole resync, so it
        /// makes no difference which parameter changed. The work goes to
        /// ControlsHelper.SafeBeginInvoke with ParentControl as the target instead of running
        /// inside the change notification itself.
        /// </summary>
        void OnTestConditionChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this.ParentControl, delegate() { SyncPanelToDataObjects(); });

        }

        void OnBtsTypeChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this.ParentControl, delegate() { SyncPanelToDataObjects(); });

        }

        void OnRadioDeviceChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this.ParentControl, delegate() { SyncPanelToDataObjects(); });

        }

        private delegate void syncPanelToDataObjectDelegate();

        /// <summary>
        /// Rebinds every key from two values. Radio Device picks Bts when it equals RadioDevice.BTS
        /// and Ms for any other value, and TestCondition picks Normal only for
        /// TestConditionType.Normal and Extreme for anything else. The table name is LimitEvmRms
        /// followed by the device, the condition and the key's suffix. For example, an MS device
        /// under a non-Normal condition binds _hb16Qam to LimitEvmRmsMsExtremeHsrQam16.
        /// </summary>
        void SyncPanelToDataObjects()
        {
            if (_dataDictionary != null)
            {
                IEnumParameter testCondition = _dataDictionary.SafeGet<IEnumParameter>("TestCondition");
                IEnumParameter BtsType = _dataDictionary.SafeGet<IEnumParameter>("BTSType");
                IEnumParameter<RadioDevice> RadioDevice = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
                // BTSType must be present, but its value is never read here. If any of the three
                // parameters is missing, every key keeps its previous binding.
                if (testCondition != null && BtsType != null && RadioDevice!=null)
                {
                    //update the IactivefunctionInfo representing the limit tables, based on the selection of RadioDevice and TestCondition
                    if (RadioDevice.Value == Agilent.SA.Types.RadioDevice.BTS)
                    {
                        // _nb8psk has no suffix, so its four tables are the bare names such as
                        // LimitEvmRmsBtsNormal and LimitEvmRmsMsExtreme.
                        if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
                            _nb8psk.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsNormal"] as IParameter;
                        else
                            _nb8psk.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsExtreme"] as IParameter;
                    }
                    else
                    {
                        if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
                            _nb8psk.SelectedDataParameter = _dataDictionary["LimitEvmRmsMsNormal"] as IParameter;
                        else
                            _nb8psk.SelectedDataParameter = _dataDictionary["LimitEvmRmsMsExtreme"] as IParameter;
                    }

                    if (RadioDevice.Value == Agilent.SA.Types.RadioDevice.BTS)
                    {
                        // The high-band keys use the Hsr suffixes and the narrow-band QAM keys use
                        // Nsr. A BTS device under the Normal condition gives
                        // LimitEvmRmsBtsNormalHsrQpsk, which is the same table InitializePanel
                        // bound first.
                        if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
                            _hbQpsk.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsNormalHsrQpsk"] as IParameter;
                        else
                            _hbQpsk.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsExtremeHsrQpsk"] as IParameter;
                    }
                    else
                    {
                        if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
                            _hbQpsk.SelectedDataParameter = _dataDictionary["LimitEvmRmsMsNormalHsrQpsk"] as IParameter;
                        else
                            _hbQpsk.SelectedDataParameter = _dataDictionary["LimitEvmRmsMsExtremeHsrQpsk"] as IParameter;
                    }

                    if (RadioDevice.Value == Agilent.SA.Types.RadioDevice.BTS)
                    {
                        if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
                            _nb16Qam.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsNormalNsrQam16"] as IParameter;
                        else
                            _nb16Qam.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsExtremeNsrQam16"] as IParameter;
                    }
                    else
                    {
                        if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
                            _nb16Qam.SelectedDataParameter = _dataDictionary["LimitEvmRmsMsNormalNsrQam16"] as IParameter;
                        else
                            _nb16Qam.SelectedDataParameter = _dataDictionary["LimitEvmRmsMsExtremeNsrQam16"] as IParameter;
                    }

                    if (RadioDevice.Value == Agilent.SA.Types.RadioDevice.BTS)
                    {
                        if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
                            _nb32Qam.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsNormalNsrQam32"] as IParameter;
                        else
                            _nb32Qam.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsExtremeNsrQam32"] as IParameter;
                    }
                    else
                    {
                        if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
                            _nb32Qam.SelectedDataParameter = _dataDictionary["LimitEvmRmsMsNormalNsrQam32"] as IParameter;
                        else
                            _nb32Qam.SelectedDataParameter = _dataDictionary["LimitEvmRmsMsExtremeNsrQam32"] as IParameter;
                    }

                    if (RadioDevice.Value == Agilent.SA.Types.RadioDevice.BTS)
                    {
                        if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
                            _hb16Qam.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsNormalHsrQam16"] as IParameter;
                        else
                            _hb16Qam.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsExtremeHsrQam16"] as IParameter;
                    }
                    else
                    {
                        if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
                            _hb16Qam.SelectedDataParameter = _dataDictionary["LimitEvmRmsMsNormalHsrQam16"] as IParameter;
                        else
                            _hb16Qam.SelectedDataParameter = _dataDictionary["LimitEvmRmsMsExtremeHsrQam16"] as IParameter;
                    }

                    if (RadioDevice.Value == Agilent.SA.Types.RadioDevice.BTS)
                    {
                        if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
                            _hb32Qam.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsNormalHsrQam32"] as IParameter;
                        else
                            _hb32Qam.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsExtremeHsrQam32"] as IParameter;
                    }
                    else
                    {
                        if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
                            _hb32Qam.SelectedDataParameter = _dataDictionary["LimitEvmRmsMsNormalHsrQam32"] as IParameter;
                        else
                            _hb32Qam.SelectedDataParameter = _dataDictionary["LimitEvmRmsMsExtremeHsrQam32"] as IParameter;
                    }

                    // Only BTS has SCPIR tables. For BTS the key is rebound and shown; for any
                    // other device it is disabled and hidden and keeps its last binding, which is
                    // the InitializePanel table or the one from the last BTS sync.
                    if (RadioDevice.Value == Agilent.SA.Types.RadioDevice.BTS)
                    {
                        if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
                            _nbAqpskScpirLow.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsNormalNsrAqpsk"] as IParameter;
                        else
                            _nbAqpskScpirLow.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsExtremeNsrAqpsk"] as IParameter;
                        _nbAqpskScpirLow.Enabled = true;
                        _nbAqpskScpirLow.Visible = true;
                    }
                    else
                    {
                        _nbAqpskScpirLow.Enabled = false;
                        _nbAqpskScpirLow.Visible = false;
                    }
                    // Follows the same rule for the high-SCPIR key, whose table names end in
                    // NsrAqpskScpirHigh.
                    if (RadioDevice.Value == Agilent.SA.Types.RadioDevice.BTS)
                    {
                        if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
                            _nbAqpskScpirHigh.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsNormalNsrAqpskScpirHigh"] as IParameter;
                        else
                            _nbAqpskScpirHigh.SelectedDataParameter = _dataDictionary["LimitEvmRmsBtsExtremeNsrAqpskScpirHigh"] as IParameter;
                        _nbAqpskScpirHigh.Enabled = true;
                        _nbAqpskScpirHigh.Visible = true;
                    }
                    else
                    {
                        _nbAqpskScpirHigh.Enabled = false;
                        _nbAqpskScpirHigh.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the resync directly in the ActiveContext callback, unlike the three
        /// parameter-change handlers, which go through SafeBeginInvoke.
        /// </summary>
        void OnActiveContext(object sender, EventArgs e)
        {
            SyncPanelToDataObjects();
        }


        /// <summary>
        /// Each accessor returns the key instance created in InitializePanel.
        /// SyncPanelToDataObjects rebinds those same objects, so a caller holding one sees binding
        /// changes without reading the property again.
        /// </summary>
        public IActiveFunctionSoftKeyInfo EPSK
        {
            get
            {
                return _nb8psk;
            }
        }

        public IActiveFunctionSoftKeyInfo HsrQPSK
        {
            get
            {
                return _hbQpsk;
            }
        }

        public IActiveFunctionSoftKeyInfo NormalQAM16
        {
            get
            {
                return _nb16Qam;
            }
        }
        public IActiveFunctionSoftKeyInfo NormalQAM32
        {
            get
            {
                return _nb32Qam;
            }
        }

        public IActiveFunctionSoftKeyInfo HsrQAM16
        {
            get
            {
                return _hb16Qam;
            }
        }
        public IActiveFunctionSoftKeyInfo HsrQAM32
        {
            get
            {
                return _hb32Qam;
            }
        }
    }
}
