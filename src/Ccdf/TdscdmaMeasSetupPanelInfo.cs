/*
 * Builds the "Meas Setup" soft-key panel for a CCDF measurement: three active-function keys bound
 * to data-dictionary parameters, an IF Gain key that branches to IfGainPanelInfo, and a preset
 * key. The constructor takes the measurement from args[0] and then builds every key in
 * InitializePanel. ConnectEvents and DisconnectEvents attach and detach one handler on the
 * IFGainAuto and IFGain parameters, so the IF Gain readback is recomputed whenever either changes.
 * When the IF Gain sub-panel opens, its help contexts are replaced with this panel's own.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Measurements;

using Keysight.SA.Data;


namespace Agilent.SA.Measurements.Ccdf
{
    internal class TdscdmaMeasSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Cast from args[0]; a null entry leaves it null, and PresetClicked then does nothing.
        /// </summary>
        private readonly MeasurementBase m_theMeas;

        private IActiveFunctionSoftKeyInfo m_measCounts;
        private IActiveFunctionSoftKeyInfo m_measCycles;
        private IActiveFunctionSoftKeyInfo m_measInterval;
        private IAutoOneOfNSoftKeyInfo m_ifGain;
        private IGreenSoftKeyInfo m_preset;

        /// <summary>
        /// Initialize a new instance of the TdscdmaMeasSetupPanelInfo class
        /// </summary>
        /// <param name="data">The data dictionary</param>
        /// <param name="args">The arguments</param>
        public TdscdmaMeasSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // this is the measurement object which contains the Preset() method
            m_theMeas = (MeasurementBase)args[0];

            // m_theMeas is assigned before the keys are built, although the panel only reads it on
            // a preset click.
            InitializePanel();
        }

        private void InitializePanel()
        {
            HelpContext = 7529;

            // Each field is still null when it is passed here, so its declared type is all the
            // call can take from it.
            m_measCounts = SoftKeyInfoFactory.CreateInstance(m_measCounts);
            m_measCycles = SoftKeyInfoFactory.CreateInstance(m_measCycles);
            m_measInterval = SoftKeyInfoFactory.CreateInstance(m_measInterval);
            m_ifGain = SoftKeyInfoFactory.CreateInstance(m_ifGain);
            m_preset = SoftKeyInfoFactory.CreateInstance(m_preset);

            m_measCounts.ButtonStyle = ActiveFunctionStyle.ActiveInHeading;
            m_measCounts.HelpContext = 7506;
            m_measCounts.LabelText1 = "Counts";
            m_measCounts.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.TargetCounts);
            
            m_measCycles.ButtonStyle = ActiveFunctionStyle.ActiveInHeading;
            m_measCycles.HelpContext = 7507;
            m_measCycles.LabelText1 = "Meas Cycles";
            m_measCycles.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.MeasCycles);

            m_measInterval.ButtonStyle = ActiveFunctionStyle.ActiveInHeading;
            m_measInterval.HelpContext = 7508;
            m_measInterval.LabelText1 = "Meas Interval";
            // The Meas Interval key edits the SlotNum parameter.
            m_measInterval.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.SlotNum);

            m_ifGain.LabelText1 = "IF Gain";
            m_ifGain.HelpContext = 7530;
            // This sets only the starting readback; OnIfGainChanged keeps it current once
            // ConnectEvents has run.
            m_ifGain.Readback1 = IfGainPanelInfo.GetReadback(_dataDictionary);
            m_ifGain.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            // Opening the branch shows IfGainPanelInfo, and OnIfGainPanelActivated then sets that
            // panel's help contexts.
            m_ifGain.BranchContext = new SoftPanelActivationInfo(typeof(IfGainPanelInfo),
                                                                 new EventHandler(OnIfGainPanelActivated));
            // Visibility is decided once, when the panel is built.
            m_ifGain.Visible = IoUtils.IFGainIsAvailable;

            m_preset.ButtonStyle = GreenButtonStyle.Normal;
            m_preset.HelpContext = 7511;
            m_preset.LabelText1 = "Meas Preset";
            m_preset.Click = new EventHandler(PresetClicked);

            // The order of Add calls sets the key positions, and the blank keys separate IF Gain
            // and the preset key from the keys around them.
            Add(m_measCounts);
            Add(m_measCycles);
            Add(m_measInterval);
            AddBlankKey();
            Add(m_ifGain);
            AddBlankKey();
            Add(m_preset);

            Name = "TdscdmaMeasSetupPanelInfo";
            Title = "Meas Setup";
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Both parameters feed the readback, so both share one handler, and a parameter that
            // is missing from the dictionary is skipped.
            if (_dataDictionary != null)
            {
                IBooleanParameter param = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
                if (param != null)
                {
                    param.AfterValueChanged += OnIfGainChanged;
                }

                param = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
                if (param != null)
                {
                    param.AfterValueChanged += OnIfGainChanged;
                }
            }
        }

        /// <summary>
        /// This mirrors ConnectEvents so that every subscription made there is removed.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (_dataDictionary != null)
            {
                IBooleanParameter param = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
                if (param != null)
                {
                    param.AfterValueChanged -= OnIfGainChanged;
                }

                param = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
                if (param != null)
                {
                    param.AfterValueChanged -= OnIfGainChanged;
                }
            }
        }

        /// <summary>
        /// The readback update is posted through the SoftPanel rather than set inside the parameter
        /// event.
        /// </summary>
        private void OnIfGainChanged(object sender, EventArgs e)
        {
            MethodInvoker updateLabel = delegate
            {
                m_ifGain.Readback1 = IfGainPanelInfo.GetReadback(_dataDictionary);
            };

            ControlsHelper.SafeBeginInvoke(SoftPanel, updateLabel);
        }
        

        /// <summary>
        /// With no measurement nothing happens; otherwise the measurement's own Preset runs.
        /// </summary>
        private void PresetClicked(object sender, EventArgs e)
        {
            if (m_theMeas != null)
            {
                m_theMeas.Preset();
            }
        }

        /// <summary>
        /// Any sender that is not an IfGainPanelInfo is ignored, and the high and low gain keys
        /// share one help context.
        /// </summary>
        private static void OnIfGainPanelActivated(object sender, EventArgs ea)
        {
            var panel = sender as IfGainPanelInfo;
            if (panel != null)
            {
                panel.HelpContext = 7530;
                panel.IfGainAuto.HelpContext = 7509;
                panel.HighGain.HelpContext = 7510;
                panel.LowGain.HelpContext = 7510;
            }
        }
    }
}
