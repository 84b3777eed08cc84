/*
 * Builds two soft-key menus for choosing and setting up the ORFS measurement method. The first is
 * a panel with three one-of-N branch keys (multi offset, single offset, swept) bound to the
 * "MeasMethod" parameter. The second is a swept sub-panel with a wideband noise on/off key. The
 * measurement mode passed in args[0] picks the help contexts and is handed on to the branch
 * panels. Key enable states follow "MeasType", and key indirect text mirrors
 * "MultiOffsetFreqList", "SingleOffsetFreq" and "WidebandNoise". That text is refreshed when a
 * panel becomes active and, after each value change, by posting to the SoftPanel control.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.Orfs;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Windows.Forms;
using Agilent.SA.Infrastructure;

namespace Agilent.SA.Measurements.Orfs
{
    /// <summary>
    /// Main method panel; ConnectEvents and DisconnectEvents must subscribe and unsubscribe the
    /// same handlers on the same parameters, so the two stay mirror images.
    /// </summary>
    public class PanelInfoMeasMethod : SoftPanelInfo
    {
        /// <summary>
        /// Branch keys created in InitializeMeasMethodPanel; they are null until it runs, so every
        /// later use depends on the constructor order.
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo m_multiOffsetButton;
        private IOneOfNSelectionBranchSoftKeyInfo m_singleOffsetButton;
        private IOneOfNSelectionBranchSoftKeyInfo m_sweptButton;
        private IEnumParameter m_measType;
        /// <summary>
        /// Mode handed to every branch panel and used to pick help contexts; falls back to Orfs
        /// when no mode is passed.
        /// </summary>
        private MeasMode m_measMode;

        public PanelInfoMeasMethod(IDataDictionary dic, object[] args) : base(dic, args)
        {
            //In cdma2k mode, we use the same orfs code, but don't want to display the orfs.
            //Initialize this class to have SA Mode context.
            if ((args != null) && (args[0] != null))
            {
                // When args is non-null it must have at least one element, and a non-null first
                // element must be a MeasMode or the cast throws.
                m_measMode = (MeasMode)args[0];
            }
            else
            {
                m_measMode = MeasMode.Orfs;
            }

            // Must run after m_measMode is set, because the branch contexts capture the mode, and
            // before the list below, which needs the created buttons.
            InitializeMeasMethodPanel();
            var oneOfNSelectionInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_multiOffsetButton, m_singleOffsetButton, m_sweptButton });
            // The one-of-N list marks the key whose ButtonData equals the MeasMethod value; the
            // "as" cast yields null when the entry is missing or not an IParameter.
            oneOfNSelectionInfoList.BindParameter = dic["MeasMethod"] as IParameter;
            OneOfNInfoListCollection.Add(oneOfNSelectionInfoList);

            // These values are what the bound list compares against MeasMethod, so each key must
            // get a distinct enum value.
            m_multiOffsetButton.ButtonData = MeasMethod.MultiOffset;
            m_singleOffsetButton.ButtonData = MeasMethod.SingleOffset;
            m_sweptButton.ButtonData = MeasMethod.Swept;
            // Used without a null check in ConnectEvents, DisconnectEvents and SwitchSoftKeyState,
            // so the dictionary must hold "MeasType" as an IEnumParameter.
            m_measType = dic["MeasType"] as IEnumParameter;
            ActiveContext = OnActiveContext;

            // Any other mode leaves the panel and key help contexts at their defaults.
            if (m_measMode == MeasMode.OrfsCdma)
            {
                //CDMA2k Help contexts.
                HelpContext = 14024;
                m_multiOffsetButton.HelpContext = 14073;
                m_singleOffsetButton.HelpContext = 14074;
                m_sweptButton.HelpContext = 14075;
            }
            else if (m_measMode == MeasMode.Orfs)
            {
                //SA Mode Help contexts.
                HelpContext = 11024;
                m_multiOffsetButton.HelpContext = 11073;
                m_singleOffsetButton.HelpContext = 11074;
                m_sweptButton.HelpContext = 11075;
            }
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_measType.AfterValueChanged += OnMeasTypeValueChanged;
            // The three text-source parameters are optional; SafeGet returns null when they are
            // absent and the handler is then simply not attached.
            var multiOffsFreqList = _dataDictionary.SafeGet<IEnumParameter>("MultiOffsetFreqList");
            if (multiOffsFreqList != null)
            {
                multiOffsFreqList.AfterValueChanged += OnMultiOffsFreqListValueChanged;
            }
            var singleOffsFreq = _dataDictionary.SafeGet<IFrequencyParameter>("SingleOffsetFreq");
            if (singleOffsFreq != null)
            {
                singleOffsFreq.AfterValueChanged += OnSingleOffsFreqValueChanged;
            }
            var wideBandNoise = _dataDictionary.SafeGet<IBooleanParameter>("WidebandNoise");
            if (wideBandNoise != null)
            {
                wideBandNoise.AfterValueChanged += OnWideBandNoiseValueChanged;
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_measType.AfterValueChanged -= OnMeasTypeValueChanged;
            // Looks the parameters up again rather than caching them, so it detaches from whatever
            // instance the dictionary holds now.
            var multiOffsFreqList = _dataDictionary.SafeGet<IEnumParameter>("MultiOffsetFreqList");
            if (multiOffsFreqList != null)
            {
                multiOffsFreqList.AfterValueChanged -= OnMultiOffsFreqListValueChanged;
            }
            var singleOffsFreq = _dataDictionary.SafeGet<IFrequencyParameter>("SingleOffsetFreq");
            if (singleOffsFreq != null)
            {
                singleOffsFreq.AfterValueChanged -= OnSingleOffsFreqValueChanged;
            }
            var wideBandNoise = _dataDictionary.SafeGet<IBooleanParameter>("WidebandNoise");
            if (wideBandNoise != null)
            {
                wideBandNoise.AfterValueChanged -= OnWideBandNoiseValueChanged;
            }
        }

        private void InitializeMeasMethodPanel()
        {
            // The field passed in is still null here; the factory call is what produces the usable
            // key object.
            m_multiOffsetButton = SoftKeyInfoFactory.CreateInstance(m_multiOffsetButton);
            m_singleOffsetButton = SoftKeyInfoFactory.CreateInstance(m_singleOffsetButton);
            m_sweptButton = SoftKeyInfoFactory.CreateInstance(m_sweptButton);

            m_multiOffsetButton.ButtonStyle = BranchStyle.RadioBranch;
            m_multiOffsetButton.KeyState = SoftKeyStates.Enabled;
            m_multiOffsetButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MultiOffset);
            m_multiOffsetButton.Name = m_multiOffsetButton.ToString();
            m_multiOffsetButton.UserEnabled = false;
            // Passing m_measMode lets the multi-offset sub-panel choose its own mode-specific
            // behaviour.
            m_multiOffsetButton.BranchContext = new SoftPanelActivationInfo(typeof(PanelInfoMultiOffsetFreqList), new object[] { m_measMode }, SoftPanelViewType.Menu);
            // Unlike the other two keys, single offset is a checkmark branch.
            m_singleOffsetButton.ButtonStyle = BranchStyle.CheckmarkBranch;
            m_singleOffsetButton.KeyState = SoftKeyStates.Enabled;
            m_singleOffsetButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.SingleOffset);
            m_singleOffsetButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Examine);
            m_singleOffsetButton.Name = m_singleOffsetButton.ToString();
            m_singleOffsetButton.UserEnabled = false;
            // Visibility is decided once at construction from the instrument's zero-span support
            // and is not rechecked later.
            m_singleOffsetButton.Visible = IoUtils.ZeroSpanAvailable();
            m_singleOffsetButton.BranchContext = new SoftPanelActivationInfo(typeof(PanelInfoSingleOffsetFreqList), new object[] { m_measMode }, SoftPanelViewType.Menu);
            m_sweptButton.ButtonStyle = BranchStyle.RadioBranch;
            m_sweptButton.KeyState = SoftKeyStates.Enabled;
            m_sweptButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Swept);
            m_sweptButton.Name = m_sweptButton.ToString();
            m_sweptButton.UserEnabled = false;
            //Need to pass in measMode so MeasMethodSwept knows to get the right context.
            m_sweptButton.BranchContext = new SoftPanelActivationInfo(typeof(MeasMethodSwept), new object[] { m_measMode });

            // add all the soft keys
            Add(m_multiOffsetButton);
            Add(m_singleOffsetButton);
            Add(m_sweptButton);
            Name = "MeasMethodPanel";
            Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MeasMethod);
        }

        /// <summary>
        /// Brings every key up to date on activation, since value changes made while the panel was
        /// inactive only reach it through posted callbacks.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            SwitchSoftKeyState();
            UpdateMultiOffsKeyText();
            UpdateSingleOffsKeyText();
            UpdateSweptKeyText();
        }

        private void OnMeasTypeValueChanged(object sender, EventArgs e)
        {
            SwitchSoftKeyState();
        }

        /// <summary>
        /// Maps the measurement type to key availability: SingleOffset enables only single offset,
        /// Swept only swept, BothOffset both and OffsetList neither. The multi-offset key is never
        /// touched here, and any other value leaves the current states as they are.
        /// </summary>
        private void SwitchSoftKeyState()
        {
            switch ((MeasType)m_measType.Value)
            {
                case MeasType.SingleOffset:
                    m_singleOffsetButton.Enabled = true;
                    m_sweptButton.Enabled = false;
                    break;
                case MeasType.BothOffset:
                    m_singleOffsetButton.Enabled = true;
                    m_sweptButton.Enabled = true;
                    break;
                case MeasType.Swept:
                    m_singleOffsetButton.Enabled = false;
                    m_sweptButton.Enabled = true;
                    break;
                case MeasType.OffsetList:
                    m_singleOffsetButton.Enabled = false;
                    m_sweptButton.Enabled = false;
                    break;
            }
        }

        private void OnMultiOffsFreqListValueChanged(object sender, EventArgs e)
        {
            // Parameter events may fire off the UI thread, so the text update is posted to the
            // SoftPanel control instead of running inline.
            MethodInvoker callback = () => UpdateMultiOffsKeyText();
            ControlsHelper.SafeBeginInvoke(SoftPanel, callback);         
        }

        private void UpdateMultiOffsKeyText()
        {
            var multiOffsFreqList = _dataDictionary.SafeGet<IEnumParameter>("MultiOffsetFreqList");
            if (multiOffsFreqList != null)
            {
                // Wraps the formatted list value in brackets, e.g. a formatted value of "ABC"
                // becomes "[ABC]" under the key label.
                m_multiOffsetButton.IndirectText = "[" + multiOffsFreqList.FormattedValue + "]";
            }               
        }

        private void OnSingleOffsFreqValueChanged(object sender, EventArgs e)
        {
            MethodInvoker callback = () => UpdateSingleOffsKeyText();
            ControlsHelper.SafeBeginInvoke(SoftPanel, callback);         
        }

        private void UpdateSingleOffsKeyText()
        {
            var singleOffsFreq = _dataDictionary.SafeGet<IFrequencyParameter>("SingleOffsetFreq");
            if (singleOffsFreq != null)
            {
                // Same bracket format as the multi-offset key, using the single offset frequency's
                // formatted text.
                m_singleOffsetButton.IndirectText = "[" + singleOffsFreq.FormattedValue + "]";
            }        
        }

        private void OnWideBandNoiseValueChanged(object sender, EventArgs e)
        {
            MethodInvoker callback = () => UpdateSweptKeyText();
            ControlsHelper.SafeBeginInvoke(SoftPanel, callback);
        }

        private void UpdateSweptKeyText()
        {
            var wideBandNoise = _dataDictionary.SafeGet<IBooleanParameter>("WidebandNoise");
            if (wideBandNoise != null)
            {
                // The swept key shows the wideband noise state as an on or off resource string
                // rather than a formatted value.
                if(wideBandNoise.Value)
                    m_sweptButton.IndirectText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.WBNoiseOn;
                else
                    m_sweptButton.IndirectText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.WBNoiseOff;
            }
        }
    }

    /// <summary>
    /// Swept method sub-panel reached from the swept branch key; its only key toggles the
    /// "WidebandNoise" boolean.
    /// </summary>
    public class MeasMethodSwept : SoftPanelInfo
    {
        protected IRotarySoftKeyInfo m_widebandNoiseButton;
        
        public MeasMethodSwept(IDataDictionary dic, object[] args) : base(dic, args)
        {
            InitializeMeasSetupPanel();
            // The enable state is re-evaluated each time this panel becomes active, not on
            // MeasType change events.
            ActiveContext = OnActiveContext;
            //In GSM, CDMA2k, and SA modes, we use the same orfs code, but need to do different things.
            if (args != null && args[0] != null)
            {
                // Unlike the parent panel there is no default mode here: null args or a mode other
                // than these two leaves help contexts unset.
                switch ((MeasMode)args[0])
                {
                    //CDMA2k Help contexts.
                    case MeasMode.OrfsCdma:
                        HelpContext = 14075;
                        m_widebandNoiseButton.HelpContext = 14027;
                        break;
                    //SA Mode Help contexts.
                    case MeasMode.Orfs:
                        HelpContext = 11075;
                        m_widebandNoiseButton.HelpContext = 11027;
                        break;
                }
            }
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            UpdateMeasMethodSweptKeyText();
        }


        private void InitializeMeasSetupPanel()
        {
            // As in the parent panel, the null field is replaced by the factory-created key before
            // any property is set.
            m_widebandNoiseButton = SoftKeyInfoFactory.CreateInstance(m_widebandNoiseButton);

            // setup soft key state
            m_widebandNoiseButton.ButtonStyle = RotaryStyle.OnOff;
            m_widebandNoiseButton.Enabled = true;
            m_widebandNoiseButton.KeyState = SoftKeyStates.Enabled;
            m_widebandNoiseButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Wideband);
            m_widebandNoiseButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Noise);
            m_widebandNoiseButton.Name = "m_widebandNoiseButton";
            m_widebandNoiseButton.UserEnabled = true;
            m_widebandNoiseButton.Visible = true;
            // add a "On" selector
            m_widebandNoiseButton.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.On), true);
            // add a "Off" selector
            m_widebandNoiseButton.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Off), false);
            // Binds the on/off elements to the parameter; SafeGet returns null if "WidebandNoise"
            // is absent, leaving the key unbound.
            m_widebandNoiseButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("WidebandNoise");

            // add all the soft keys
            Add(m_widebandNoiseButton);
            Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Swept);
            Name = "MeasMethodSweptPanel";
        }

        /// <summary>
        /// Enables the wideband noise key only when MeasType is exactly Swept. A missing MeasType
        /// or BothOffset disables it, even though the parent panel enables its swept branch for
        /// BothOffset.
        /// </summary>
        private void UpdateMeasMethodSweptKeyText()
        {
            var measType = _dataDictionary.SafeGet<IEnumParameter>("MeasType");
            if (measType != null && (MeasType)measType.Value == MeasType.Swept)
            {
                m_widebandNoiseButton.Enabled = true;
            }
            else
            {
                m_widebandNoiseButton.Enabled = false;
            }
        }
    }
}
