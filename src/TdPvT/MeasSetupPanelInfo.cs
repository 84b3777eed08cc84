/*
 * Builds the PvT Measure Setup soft panel with keys for average count and state, average mode,
 * average type, measurement interval, IF gain and measurement preset. The constructor takes the
 * measurement from args[0], and the Preset key calls its Preset method. The average-type and
 * IF-gain readbacks are refreshed in two ways. When the matching parameters change, handlers queue
 * the update through ControlsHelper.SafeBeginInvoke on ParentControl. When the panel becomes
 * active, OnActiveContext runs SyncPanelToDataObjects directly. ConnectEvents and DisconnectEvents
 * each look the parameters up again by name with SafeBind to attach or detach the same handlers.
 */
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using System;
using System.Windows.Forms;
using static Agilent.SA.Application.ResourceCatalog.SoftpanelResources;

namespace Agilent.SA.Measurements.TdPvT
{
    #region Setup Panel
    internal class MeasSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Held only so the Preset key can call Preset on it; the value stays null if args[0] is
        /// null.
        /// </summary>
        private readonly MeasurementBase m_theMeas;

        private IActiveFunctionSoftKeyInfo m_avgHoldNum;
        private IRotarySoftKeyInfo m_avgMode;
        private IOneOfNBranchSoftKeyInfo m_avgType;
        private IActiveFunctionSoftKeyInfo m_measInterval;
        private IAutoOneOfNSoftKeyInfo m_ifGain;
        private IGreenSoftKeyInfo m_preset;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="args"></param>
        public MeasSetupPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            // A direct cast, so an args[0] of another type throws here; a null args[0] is allowed,
            // and PresetClicked then does nothing.
            m_theMeas = (MeasurementBase)args[0];

            //initialize panel
            InitializePanel();

        }

        private void InitializePanel()
        {
            m_avgHoldNum = SoftKeyInfoFactory.CreateInstance(m_avgHoldNum);
            m_avgMode = SoftKeyInfoFactory.CreateInstance(m_avgMode);
            m_avgType = SoftKeyInfoFactory.CreateInstance(m_avgType);
            m_measInterval = SoftKeyInfoFactory.CreateInstance(m_measInterval);
            m_ifGain = SoftKeyInfoFactory.CreateInstance(m_ifGain);
            m_preset = SoftKeyInfoFactory.CreateInstance(m_preset);

            m_avgHoldNum.ButtonStyle = ActiveFunctionStyle.Continue;
            m_avgHoldNum.LabelText1 = AverageHoldNumber;
            m_avgHoldNum.BinaryLeftText = On;
            m_avgHoldNum.BinaryRightText = Off;
            // One key edits both the count ("Average Number") and the on/off state ("Average
            // State"), showing On and Off as its binary texts.
            m_avgHoldNum.SelectedDataParameter = _dataDictionary["Average Number"] as IParameter;
            m_avgHoldNum.SelectedBooleanParameter = _dataDictionary["Average State"] as IBooleanParameter;
            m_avgHoldNum.Position = 0;
            m_avgHoldNum.HelpContext = 26445;

            m_avgMode.ButtonStyle = RotaryStyle.OneButtonOnly;
            m_avgMode.LabelText1 = AverageMode;
            // The two rotary elements map to the Exp and Repeat values of the enum parameter bound
            // on the next line.
            m_avgMode.AddElement(Exp, Keysight.SA.Data.ExpRepeatParameter.ExpRepeat.Exp);
            m_avgMode.AddElement(Repeat, Keysight.SA.Data.ExpRepeatParameter.ExpRepeat.Repeat);
            m_avgMode.SelectedEnumParameter = _dataDictionary["Average Mode"] as IEnumParameter;
            m_avgMode.Position = 1;
            m_avgMode.HelpContext = 26446;

            m_avgType.ButtonStyle = OneOfNBranchStyle.OneOfTwoW_n;
            m_avgType.LabelText1 = Application.ResourceCatalog.SoftpanelResources.AverageType;
            // Branches to AvgTypePanelInfo; this key shows readbacks only, and ChangeAvgTypeValue
            // sets them.
            m_avgType.BranchContext = new SoftPanelActivationInfo(typeof(AvgTypePanelInfo));
            m_avgType.Position = 2;
            m_avgType.HelpContext = 26447;

            m_measInterval.ButtonStyle = ActiveFunctionStyle.OneButtonOnly;
            m_measInterval.LabelText1 = Application.ResourceCatalog.SoftpanelResources.MeasInterval;
            // The measurement-interval key edits the "PvT_SlotNum" parameter.
            m_measInterval.SelectedDataParameter = _dataDictionary["PvT_SlotNum"] as IParameter;
            m_measInterval.Position = 3;
            m_measInterval.HelpContext = 26448;

            m_ifGain.LabelText1 = IfGain;
            m_ifGain.Readback1 = LowGainReadback;
            m_ifGain.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            // Opens IfGainPanelInfo and passes InitializeIfGainPanel in its arguments as an
            // EventHandler, which sets help contexts on the panel it receives as sender.
            m_ifGain.BranchContext = new SoftPanelActivationInfo(typeof(IfGainPanelInfo), new object[] { new EventHandler(InitializeIfGainPanel) });
            // The key is shown only when IoUtils.IFGainIsAvailable is true.
            m_ifGain.Visible = IoUtils.IFGainIsAvailable;
            m_ifGain.Position = 4;
            m_ifGain.HelpContext = 26449;

            m_preset.ButtonStyle = GreenButtonStyle.OneButtonOnly;
            m_preset.LabelText1 = MeasPreset;
            m_preset.Click = PresetClicked;
            // Positions 0 to 4 go to the first five keys and AddBlankKey fills slot 5, so Preset
            // sits at position 6.
            m_preset.Position = 6;
            m_preset.HelpContext = 26452;

            this.Add(m_avgHoldNum);
            this.Add(m_avgMode);
            this.Add(m_avgType);
            this.Add(m_measInterval);
            this.Add(m_ifGain);
            this.AddBlankKey();
            this.Add(m_preset);

            Name = nameof(MeasSetupPanelInfo);
            Title = MeasSetupTitle;
            // When the panel becomes active, the readbacks are re-read from the dictionary because
            // the data may have changed while the panel was not shown.
            ActiveContext = OnActiveContext;

            this.HelpContext = 26444;
        }

        /// <summary>
        /// Connect Events
        /// </summary>
        protected override void ConnectEvents()
        {
            // Must call base class in order for the panel.Title to SetActive after
            // a preset.
            base.ConnectEvents();
            // SafeBind results are null-checked, so a missing parameter only skips that one
            // subscription.
            if(_dataDictionary != null)
            {
                var avgTypeValue = (IEnumParameter)_dataDictionary.SafeBind("Average Type PvT", typeof(IEnumParameter));
                if(avgTypeValue != null)
                {
                    avgTypeValue.AfterValueChanged += OnAvgTypeValueChanged;
                }

                var ifGainAuto = (IBooleanParameter)_dataDictionary.SafeBind("IFGainAuto", typeof(IBooleanParameter));
                if(ifGainAuto != null)
                {
                    ifGainAuto.AfterValueChanged += OnIfGainChanged;
                }

                // Both IFGainAuto and IFGain feed the same handler, because the readback is
                // rebuilt from the dictionary whichever one changes.
                var ifGain = (IBooleanParameter)_dataDictionary.SafeBind("IFGain", typeof(IBooleanParameter));
                if(ifGain != null)
                {
                    ifGain.AfterValueChanged += OnIfGainChanged;
                }
            }
        }

        /// <summary>
        /// Disconnect Events
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if(_dataDictionary != null)
            {
                // The parameters are bound again by name, so the handlers are removed from the
                // objects SafeBind returns now.
                var avgTypeValue = (IEnumParameter)_dataDictionary.SafeBind("Average Type PvT", typeof(IEnumParameter));
                if(avgTypeValue != null)
                {
                    avgTypeValue.AfterValueChanged -= OnAvgTypeValueChanged;
                }

                var ifGainAuto = (IBooleanParameter)_dataDictionary.SafeBind("IFGainAuto", typeof(IBooleanParameter));
                if(ifGainAuto != null)
                {
                    ifGainAuto.AfterValueChanged -= OnIfGainChanged;
                }

                var ifGain = (IBooleanParameter)_dataDictionary.SafeBind("IFGain", typeof(IBooleanParameter));
                if(ifGain != null)
                {
                    ifGain.AfterValueChanged -= OnIfGainChanged;
                }
            }
        }

        private void OnAvgTypeValueChanged(object sender, EventArgs e)
        {
            // The parameter is read inside the queued lambda, so the value used is the one current
            // when the call runs, not when the event fired.
            var avgTypeValue = (IEnumParameter)_dataDictionary.SafeBind("Average Type PvT", typeof(IEnumParameter));
            ControlsHelper.SafeBeginInvoke(this.ParentControl,
                new MethodInvoker(() => {
                    ChangeAvgTypeValue((AverageTypePvT)avgTypeValue.Value);
                }));
        }

        /// <summary>
        /// AverageTypePvT.PwrAvg gives the readbacks PwrAvg and Rms; every other value, LogPwrAvg
        /// included, gives LogPwrAvg and Video.
        /// </summary>
        private void ChangeAvgTypeValue(AverageTypePvT val)
        {
            // If Pwr Avg is selected on AvgTypePanel, Select Rms as readback
            if(val == AverageTypePvT.PwrAvg)
            {
                m_avgType.Readback1 = PwrAvg;
                m_avgType.Readback2 = Rms;
            }
            // If Log Pwr Avg is selected on Avgpanel, Select Video as readback
            else
            {
                m_avgType.Readback1 = LogPwrAvg;
                m_avgType.Readback2 = Application.ResourceCatalog.SoftpanelResources.Video;
            }
        }
        /// <summary>
        /// Using a generic event handler to catch changes in the ifGain settings.
        /// this will cause the readback to change accordingly
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnIfGainChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this.ParentControl, new MethodInvoker(ChangeIfGain));
        }

        private void ChangeIfGain()
        {
            // The text comes from IfGainPanelInfo.GetReadback, which reads the dictionary itself,
            // so this method needs no argument.
            m_ifGain.Readback1 = IfGainPanelInfo.GetReadback(_dataDictionary);
        }

        private void PresetClicked(object sender, EventArgs e)
        {
            // Guards against a null args[0] from the constructor.
            if(m_theMeas != null)
            {
                m_theMeas.Preset();
            }
        }

        /// <summary>
        /// Synchronize the IfGain value and the AverageType value with the panel
        /// that way if the user changes panels, the new panel will have a current readback
        /// </summary>
        private void SyncPanelToDataObjects()
        {
            //update the Average Type to be up-to-date
            if(_dataDictionary != null)
            {
                // Runs on the thread that raises ActiveContext, with no SafeBeginInvoke, unlike
                // the event handlers.
                var avgTypeValue = (IEnumParameter)_dataDictionary.SafeBind("Average Type PvT",typeof(IEnumParameter));
                if(avgTypeValue != null)
                {
                    AverageTypePvT itVal = (AverageTypePvT)avgTypeValue.Value;
                    ChangeAvgTypeValue(itVal);
                }

                //update the IfGain Readback to be up-to-date
                var ifGainAuto = (IBooleanParameter)_dataDictionary.SafeBind("IFGainAuto", typeof(IBooleanParameter));
                var ifgain = (IBooleanParameter)_dataDictionary.SafeBind("IFGain",typeof(IBooleanParameter));
                // The IF gain readback is refreshed only when both parameters exist, although
                // ChangeIfGain itself reads neither local.
                if(ifGainAuto != null && ifgain != null)
                {
                    ChangeIfGain();
                }
            }
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            SyncPanelToDataObjects();
        }

        /// <summary>
        /// Static because it uses only its sender; a sender that is not an IfGainPanelInfo is
        /// ignored. The high-gain and low-gain keys share help context 26451.
        /// </summary>
        private static void InitializeIfGainPanel(object sender, EventArgs e)
        {
            var ifGainPanel = sender as IfGainPanelInfo;
            if(ifGainPanel != null)
            {
                ifGainPanel.HelpContext = 26449;
                ifGainPanel.IfGainAuto.HelpContext = 26450;
                ifGainPanel.HighGain.HelpContext = 26451;
                ifGainPanel.LowGain.HelpContext = 26451;
            }
        }

        /// <summary>
        /// Read-only access to the keys created in InitializePanel; the accessors return null
        /// before that method runs.
        /// </summary>
        public IActiveFunctionSoftKeyInfo AvgHoldNum
        {
            get
            {
                return m_avgHoldNum;
            }
        }

        public IRotarySoftKeyInfo AvgMode
        {
            get
            {
                return m_avgMode;
            }
        }

        public IOneOfNBranchSoftKeyInfo AvgType
        {
            get
            {
                return m_avgType;
            }
        }

        public IActiveFunctionSoftKeyInfo MeasInterval
        {
            get
            {
                return m_measInterval;
            }
        }

        public IAutoOneOfNSoftKeyInfo IFGain
        {
            get
            {
                return m_ifGain;
            }
        }

    }
    #endregion
}
