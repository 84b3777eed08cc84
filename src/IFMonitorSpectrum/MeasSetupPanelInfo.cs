/*
 * Builds the soft-key menus for this spectrum measurement's setup: a top panel with averaging,
 * signal selection, signal list, limits, tune-and-listen and preset keys, plus three sub-panels it
 * branches into. Each panel creates its key descriptors through SoftKeyInfoFactory, sets label,
 * style, position and help context, then adds them to itself. Keys are tied to named parameters in
 * the shared data dictionary in one of three ways: directly, by branching to another panel type
 * through SoftPanelActivationInfo, or as one-of-N groups bound to an enum parameter. The top panel
 * passes its view container, application and signal list table control on to the signal list
 * panel, and its view container to the limits panel.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;
using Agilent.SA.GPSA;
using Agilent.SA.Measurements;
using Agilent.SA.Application.ResourceCatalog;


namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
    /// <summary>
    /// Top-level setup menu; args are expected in the order view container, application, signal
    /// list table control.
    /// </summary>
    public class MeasSetupPanelInfo : SoftPanelInfo
    {
        private MeasurementViewContainer m_vc;
        private ApplicationBase m_app;
        private SignalListTableControl m_signalListTableControl;

        protected IActiveFunctionSoftKeyInfo m_AvgHoldNum;
        protected IBranchSoftKeyInfo m_AverageType;
        protected IActiveFunctionSoftKeyInfo m_selectSignal;
        protected IBranchSoftKeyInfo m_signalList;
        protected IBranchSoftKeyInfo m_limits;
        protected IOneOfNBranchSoftKeyInfo m_tuneListen;
        protected IGreenSoftKeyInfo m_measPreset;

        /// <summary>
        /// The three context fields are filled only when args has at least three entries; otherwise
        /// they stay null and the panel is still built, so the signal list and limits branches
        /// carry null entries. A wrong element type makes the cast throw.
        /// </summary>
        public MeasSetupPanelInfo(IDataDictionary data, Object[] args)
            : base(data, args)
        {
            this.HelpContext = 47526;

            // Unpack args
            if (args != null && args.Length >= 3)
            {
                m_vc = (MeasurementViewContainer)args[0];
                m_app = (ApplicationBase)args[1];
                m_signalListTableControl = (SignalListTableControl)args[2];
            }
            InitializePanel();
        }


        private void InitializePanel()
        {
            // All seven keys must be created before any configuration below touches them; each
            // field is still null when passed to the factory, and the returned instance replaces
            // it.
            m_AvgHoldNum = SoftKeyInfoFactory.CreateInstance(m_AvgHoldNum);
            m_AverageType = SoftKeyInfoFactory.CreateInstance(m_AverageType);
            m_selectSignal = SoftKeyInfoFactory.CreateInstance(m_selectSignal);
            m_signalList = SoftKeyInfoFactory.CreateInstance(m_signalList);
            m_limits = SoftKeyInfoFactory.CreateInstance(m_limits);
            m_tuneListen = SoftKeyInfoFactory.CreateInstance(m_tuneListen);
            m_measPreset = SoftKeyInfoFactory.CreateInstance(m_measPreset);

            m_AvgHoldNum.ButtonStyle = ActiveFunctionStyle.Normal;
            m_AvgHoldNum.SetMultilineLabels(SoftpanelResources.AverageHoldNumber);
            m_AvgHoldNum.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Average Number");
            m_AvgHoldNum.Position = 0;
            m_AvgHoldNum.HelpContext = 47637;


            m_AverageType.ButtonStyle = BranchStyle.Short;
            m_AverageType.SetMultilineLabels(SoftpanelResources.AverageType);
            // Shows the current average type as the key's second line; it is only a snapshot, so
            // OnActiveContext refreshes it after the sub-panel changes the parameter.
            m_AverageType.SetMultilineSupplemental(this.ConvertAverTypeToString((AverageType)_dataDictionary.SafeGet<IEnumParameter>("Average Type").Value));
            m_AverageType.BranchContext = new SoftPanelActivationInfo(typeof(AverageTypePanelInfo));
            m_AverageType.Position = 1;
            m_AverageType.HelpContext = 47638;

            m_selectSignal.ButtonStyle = ActiveFunctionStyle.Normal;
            m_selectSignal.SetMultilineLabels(SoftpanelResources.SelectSignal);
            m_selectSignal.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Selected Signal");
            // Limited access state for this key, which is also made the panel's active function at
            // the end of InitializePanel.
            m_selectSignal.KeyState = SoftKeyStates.StateAccessLimited;
            m_selectSignal.Position = 2;
            m_selectSignal.HelpContext = 47528;

            m_signalList.ButtonStyle = BranchStyle.Normal;
            m_signalList.SetMultilineLabels(SoftpanelResources.SignalList);
            // The same three objects unpacked in the constructor are forwarded to the signal list
            // panel, so both panels share one table control.
            m_signalList.BranchContext = new SoftPanelActivationInfo(typeof(SignalListPanelInfo), new object[] { m_vc, m_app, m_signalListTableControl });
            m_signalList.Position = 3;
            m_signalList.HelpContext = 47527;

            m_limits.ButtonStyle = BranchStyle.Normal;
            m_limits.SetMultilineLabels(SoftpanelResources.Limits);
            m_limits.BranchContext = new SoftPanelActivationInfo(typeof(LimitsPanelInfo), new object[] { m_vc });
            m_limits.Position = 4;
            m_limits.HelpContext = 47558;

            m_tuneListen.ButtonStyle = OneOfNBranchStyle.Light;
            m_tuneListen.SetMultilineLabels(SoftpanelResources.AnalogDemodTuneListen);
            m_tuneListen.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("DemodType");
            m_tuneListen.BranchContext = new SoftPanelActivationInfo(typeof(AnalogDemodTLPanelInfo));
            m_tuneListen.Position = 5;
            m_tuneListen.HelpContext = 47589;

            m_measPreset.ButtonStyle = GreenButtonStyle.Normal;
            m_measPreset.SetMultilineLabels(SoftpanelResources.MeasPreset);
            m_measPreset.Click += new EventHandler(OnMeasPresetClick);
            m_measPreset.Position = 6;
            m_measPreset.HelpContext = 47600;

            // Keys are added in the same order as their Position values, 0 through 6.
            Add(m_AvgHoldNum);
            Add(m_AverageType);
            Add(m_selectSignal);
            Add(m_signalList);
            Add(m_limits);
            Add(m_tuneListen);
            Add(m_measPreset);

            Name = "MeasSetupPanelInfo";
            Title = SoftpanelResources.MeasSetupTitle;
            ActiveContext = new EventHandler(OnActiveContext);
            // m_selectSignal was created above, so Select Signal becomes the active function
            // whenever this panel is built.
            if (m_selectSignal != null)
            {
                ActiveFunction = m_selectSignal;
            }
        }

        /// <summary>
        /// Runs the application-default preset. Nothing happens while AppHelpProvider.State is true
        /// or when no IStateManager service is available.
        /// </summary>
        private void OnMeasPresetClick(object sender, EventArgs e)
        {
            if (!AppHelpProvider.State)
            {
                IStateManager manager = InstrumentServiceProvider.GetService<IStateManager>();
                if (manager != null)
                {
                    manager.Preset(PresetType.AppDefault);
                }
            }
        }

        /// <summary>
        /// Called each time the panel becomes the active context, which includes returning from
        /// AverageTypePanelInfo.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            UpdateAverTypeReadback();
        }

        private void UpdateAverTypeReadback()
        {
            m_AverageType.SetMultilineSupplemental(this.ConvertAverTypeToString((AverageType)_dataDictionary.SafeGet<IEnumParameter>("Average Type").Value));
        }

        /// <summary>
        /// Maps the average type to the readback text. Log and any unlisted value give the same
        /// log-power label, so an unexpected value still shows text; Voltage uses the enum name
        /// itself rather than a resource string.
        /// </summary>
        private String ConvertAverTypeToString(AverageType averType)
        {
            switch (averType)
            {
                case AverageType.Log:
                    return EnumDisplayNames.AvgTypeLogPwrRB;
                case AverageType.Power:
                    return EnumDisplayNames.AvgTypeRmsPwrRB;
                case AverageType.Voltage:
                    return averType.ToString();
                default:
                    return EnumDisplayNames.AvgTypeLogPwrRB;
            }
        }
    }

    /// <summary>
    /// Sub-panel offering three mutually exclusive average types; each key's ButtonData holds the
    /// AverageType value it stands for.
    /// </summary>
    public class AverageTypePanelInfo : SoftPanelInfo
    {
        private IEnumParameter m_averageType;

        private IOneOfNSelectionSoftKeyInfo m_log;
        private IOneOfNSelectionSoftKeyInfo m_power;
        private IOneOfNSelectionSoftKeyInfo m_voltage;

        public AverageTypePanelInfo(IDataDictionary data)
            : base(data)
        {
            this.HelpContext = 47638;
            // Fetched before InitializePanel because the one-of-N list below binds to it.
            m_averageType = _dataDictionary.SafeGet<IEnumParameter>("Average Type");

            InitializePanel();
        }

        private void InitializePanel()
        {
            m_log = SoftKeyInfoFactory.CreateInstance(m_log);
            m_power = SoftKeyInfoFactory.CreateInstance(m_power);
            m_voltage = SoftKeyInfoFactory.CreateInstance(m_voltage);

            m_log.Name = "m_log";
            m_log.ButtonStyle = ImmediateActionStyle.Light;
            m_log.SetMultilineLabels(SoftpanelResources.LogPwrAvg);
            m_log.SetMultilineSupplemental(SoftpanelResources.Video);
            m_log.ButtonData = AverageType.Log;
            m_log.Click = OnClick;
            m_log.HelpContext = 47639;

            m_power.Name = "m_power";
            m_power.ButtonStyle = ImmediateActionStyle.Light;
            m_power.SetMultilineLabels(SoftpanelResources.PwrAvg);
            m_power.SetMultilineSupplemental(SoftpanelResources.Rms);
            m_power.ButtonData = AverageType.Power;
            m_power.Click = OnClick;
            m_power.HelpContext = 47640;

            m_voltage.Name = "m_voltage";
            m_voltage.ButtonStyle = ImmediateActionStyle.Normal;
            m_voltage.SetMultilineLabels(SoftpanelResources.VoltAvg);
            m_voltage.ButtonData = AverageType.Voltage;
            m_voltage.Click = OnClick;
            m_voltage.HelpContext = 47641;

            Add(m_log);
            Add(m_power);
            Add(m_voltage);
            // Groups the three keys and binds them to the Average Type parameter through their
            // ButtonData values, so the key matching the parameter's value shows as selected.
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_log, m_power, m_voltage });
            list.BindParameter = m_averageType;
            OneOfNInfoListCollection.Add(list);
            Title = SoftpanelResources.AverageTypeTitle;
        }

        /// <summary>
        /// Shared handler for all three keys: after a choice the menu goes back to the previous
        /// panel, where OnActiveContext updates the average type readback.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            Previous();
        }
    }

    /// <summary>
    /// Tune-and-listen demodulation menu with AM, FM and Off keys bound as a one-of-N group to the
    /// DemodType parameter.
    /// </summary>
    public class AnalogDemodTLPanelInfo : SoftPanelInfo
    {
        private IDataDictionary m_data;

        protected IOneOfNSelectionSoftKeyInfo m_am;
        protected IOneOfNSelectionBranchSoftKeyInfo m_fm;
        protected IOneOfNSelectionSoftKeyInfo m_off;

        public AnalogDemodTLPanelInfo(IDataDictionary data)
            : base(data)
        {
            this.HelpContext = 47589;

            m_data = data;

            InitializePanel();
            // BindData must follow InitializePanel, since it builds the list from the keys created
            // there.
            BindData();
        }

        private void InitializePanel()
        {
            m_am = SoftKeyInfoFactory.CreateInstance(m_am);
            m_fm = SoftKeyInfoFactory.CreateInstance(m_fm);
            m_off = SoftKeyInfoFactory.CreateInstance(m_off);


            m_am.ButtonStyle = ImmediateActionStyle.Normal;
            m_am.SetMultilineLabels(SoftpanelResources.AM);
            m_am.ButtonData = DemodType.AM;
            m_am.Position = 0;
            m_am.HelpContext = 47590;

            m_fm.ButtonStyle = BranchStyle.Normal;
            m_fm.SetMultilineLabels(SoftpanelResources.FM);
            // FM both carries a DemodType value for the one-of-N group and branches to the FM
            // settings panel.
            m_fm.BranchContext = new SoftPanelActivationInfo(typeof(FMDemodPanelInfo));
            m_fm.ButtonData = DemodType.FM;
            m_fm.Position = 1;
            m_fm.HelpContext = 47591;

            m_off.ButtonStyle = ImmediateActionStyle.Normal;
            m_off.SetMultilineLabels(SoftpanelResources.Off);
            m_off.ButtonData = DemodType.Off;
            m_off.Position = 2;
            m_off.HelpContext = 47599;

            Add(m_am);
            Add(m_fm);
            Add(m_off);

            Name = "AnalogDemodTLPanelInfo";
            Title = SoftpanelResources.AnalogDemodTitle;
        }

        private void BindData()
        {
            // Same DemodType parameter that the parent menu's tune-and-listen key shows as its
            // selection.
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_am, m_fm, m_off });
            list.BindParameter = m_data.SafeGet<IEnumParameter>("DemodType");
            OneOfNInfoListCollection.Add(list);
        }
    }

    /// <summary>
    /// FM settings panel holding a single one-of-N menu that chooses the de-emphasis setting.
    /// </summary>
    public class FMDemodPanelInfo : SoftPanelInfo
    {
        private IDataDictionary m_data;

        protected IOneOfNMenuSoftKeyInfo m_deEmphasis;

        public FMDemodPanelInfo(IDataDictionary data)
            : base(data)
        {
            this.HelpContext = 47591;

            m_data = data;
            InitializePanel();
        }

        private void InitializePanel()
        {
            m_deEmphasis = SoftKeyInfoFactory.CreateInstance(m_deEmphasis);

            m_deEmphasis.ButtonStyle = OneOfNBranchStyle.Normal;
            m_deEmphasis.SetMultilineLabels(SoftpanelResources.DeEmphasis);
            m_deEmphasis.MenuTitle = SoftpanelResources.DeEmphasis;
            // Bound as a general IParameter; the entries added below supply the choices this menu
            // offers.
            m_deEmphasis.Param = m_data.SafeGet<IParameter>("Deemphasis");
            // Each entry pairs a Deemphasis value with its label and help context; only Off uses a
            // resource string, the time-constant labels are literal text.
            m_deEmphasis.Add(Deemphasis.Off, SoftpanelResources.Off, 47593);
            m_deEmphasis.Add(Deemphasis.D25, "25 µs", 47594);
            m_deEmphasis.Add(Deemphasis.D50, "50 µs", 47595);
            m_deEmphasis.Add(Deemphasis.D75, "75 µs", 47596);
            m_deEmphasis.Add(Deemphasis.D750, "750 µs", 47597);
            m_deEmphasis.Position = 0;
            m_deEmphasis.HelpContext = 47592;

            Add(m_deEmphasis);

            Name = "FMDemodPanelInfo";
            Title = SoftpanelResources.FMDemodTitle;
        }
    }
}
