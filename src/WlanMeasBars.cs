/*
 * Builds the annotation cells of the measurement bar for four WLAN measurements: spectrum emission
 * mask, demodulation, EVM and in-band swept spurious. Each bar looks up its parameters in the data
 * dictionary when it is constructed. It then registers change handlers through an
 * EventConnectionManager and calls most of those handlers once straight away, so the cells show
 * current values. Every cell update is queued through ControlsHelper.SafeBeginInvoke so it runs on
 * the control's thread. The demodulation bar reads per-standard parameter arrays by the radio
 * standard's enum order, and the EVM bar adds dual-segment center frequency text and IF gain text
 * on top of it.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;

using Agilent.SA.Measurements.WLAN;
using Agilent.SA.Measurements.Sem;
using Agilent.SA.Measurements.WlanEvm;
using Agilent.SA.MAC.Sem;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// A measbar for the WLAN spectrum emission mask measurement
    /// </summary>
    [DesignerCategory("")]
    public class WlanSemMeasBar : WlanMeasBar
    {
        /// <summary>
        /// These are all set once in the constructor. Only m_limitState and m_limitStandard are
        /// checked for null before their handlers are wired.
        /// </summary>
        private IBooleanParameter m_averageState;
        private IIntParameter m_averageNumber;
        private IDoubleParameter m_averagePercentage;
        private IEnumParameter m_limitState;
        private IEnumParameter m_limitStandard;

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WlanSemMeasBar"/> class.
        /// </summary>
        /// <param name="meas">WLAN measurement</param>
        /// <param name="avgStateKey">Average State Key</param>
        /// <param name="avgNumberKey">Average Number Key</param>
        /// <param name="avgPcntKey">Average Percentage Key</param>
        /// <param name="limitKey">Standard to Apply Key</param>
        /// <param name="stdKey">Applicable Radio Standard Key</param>
        public WlanSemMeasBar(IMeasurement meas,
            string avgStateKey, string avgNumberKey, string avgPcntKey,
            string limitKey, string stdKey)
            : base(meas)
        {
            // The caller supplies the keys, so this bar works with any measurement however it
            // names its averaging and mask parameters.
            m_averageState = DataDictionary.SafeGet<IBooleanParameter>(avgStateKey);
            m_averageNumber = DataDictionary.SafeGet<IIntParameter>(avgNumberKey);
            m_averagePercentage = DataDictionary.SafeGet<IDoubleParameter>(avgPcntKey);
            m_limitState = DataDictionary.SafeGet<IEnumParameter>(limitKey);
            m_limitStandard = DataDictionary.SafeGet<IEnumParameter>(stdKey);
        }
        #endregion

        #region IAverageCounterMeasBar Members


        /// <summary>
        /// Draws the Counts.
        /// </summary>
        public override void DrawCounts()
        {
            // When averaging is on, F1 reads like "Avg: 50% of 10", built from the formatted
            // percentage and count. When averaging is off, F1 is cleared so an old count does not
            // stay on screen.
            if (m_averageState.Value)
            {
                CellF1 = "Avg: " + m_averagePercentage.FormattedValue + "% of " + m_averageNumber.FormattedValue;
            }
            else
            {
                CellF1 = "";
            }
        }
        #endregion

        /// <summary>
        /// Both the limit-state and the limit-standard parameters use this handler, so a change to
        /// either one rebuilds F2 and G2 together. G2 shows the standard's abbreviation only when
        /// the state is LimitStd and the standard parameter is enabled; otherwise G2 is blanked.
        /// </summary>
        void OnLimitStateValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate 
            { 
                CellF2 = "Mask State: " + ((LimitState)m_limitState.Value).GetGuiName();
                if ((LimitState)m_limitState.Value == LimitState.LimitStd && m_limitStandard.Enabled == true)
                {
                    CellG2 = "Mask Std: " + ((Measurements.Sem.WlanSemMeasurement.WLANLimitStandard)m_limitStandard.Value).GetGuiAbbreviation();
                }
                else
                {
                    CellG2 = String.Empty;
                }
            });
        }

        /// <summary>
        /// Initializes the specified WLAN parameter value changed events.
        /// </summary>
        /// <param name="eventConnectManager">Event connect manager</param>
        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            // Each handler is registered and then called once, so the cells are filled before any
            // change event arrives. If both parameters exist, the handler runs twice; each run
            // recomputes from current values, so the result is the same.
            if (m_limitState != null)
            {
                eventConnectManager.Add(m_limitState, OnLimitStateValueChanged);
                OnLimitStateValueChanged(m_limitState, EventArgs.Empty);
            }
            if (m_limitStandard != null)
            {
                eventConnectManager.Add(m_limitStandard, OnLimitStateValueChanged);
                OnLimitStateValueChanged(m_limitStandard, EventArgs.Empty);
            }  
            base.InitializeValueChangedEvents(eventConnectManager);
        }

        /// <summary>
        /// First the base text is refreshed, then G2 is overwritten. For the three 802.11p
        /// standards, G2 gets the full GUI name of the mask standard; for any other standard it is
        /// cleared. OnLimitStateValueChanged also writes G2, so whichever queued delegate runs last
        /// decides what G2 shows.
        /// </summary>
        protected override void OnMeasBarValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { base.OnMeasBarValueChanged(sender, e);

                if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Standard80211p_10MHz
                    || (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Standard80211p_20MHz
                    || (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Standard80211p_5MHz)
                {
                    CellG2 = "Mask Std: " + ((Measurements.Sem.WlanSemMeasurement.WLANLimitStandard)m_limitStandard.Value).GetGuiName(); 
                }
                else
                {
                    CellG2 = String.Empty;
                }
            });
        }
    }

    [DesignerCategory("")]
    public class WlanDemodMeasBar : WlanMeasBar
    {
        /// <summary>
        /// These three arrays are filled by InitializeWlanMeasBar through ref arguments.
        /// OnMeasBarValueChanged reads them at the radio standard's enum Order minus one.
        /// </summary>
        IEnumParameter[] m_modFormatArray;
        IEnumParameter[] m_guardIntvlArray;
        IDoubleParameter[] m_otherGuardIntvlArray;
        private readonly IMeasurement m_meas;

        public WlanDemodMeasBar(IMeasurement meas)
            : base(meas)
        {
            m_meas = meas;
            // The arrays are filled here, using m_radioStd from the base class, before any handler
            // is registered that reads them.
            WlanMeasBarUtility.InitializeWlanMeasBar(m_meas, m_radioStd, ref m_modFormatArray, ref m_guardIntvlArray, ref m_otherGuardIntvlArray);
        }

        /// <summary>
        /// Every mod-format entry is registered without a null check. Guard-interval entries may be
        /// null and are skipped.
        /// </summary>
        public override void InitializeWLANEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeWLANEvents(eventConnectManager);

            EventHandler changedEventHandler = this.OnMeasBarValueChanged;

            foreach (var par in m_modFormatArray)
            {
                eventConnectManager.Add(par, changedEventHandler);
            }
            foreach (var par in m_guardIntvlArray)
            {
                if (par != null)
                {
                    eventConnectManager.Add(par, changedEventHandler);
                }
            }
            foreach (var par in m_otherGuardIntvlArray)
            {
                if (par != null)
                {
                    eventConnectManager.Add(par, changedEventHandler);
                }
            }
        }

        protected override void OnMeasBarValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate 
            { 
                base.OnMeasBarValueChanged(sender, e);

                string modFormatDisplayStr;
                string guardIntvlDisplayStr;

                // Order is treated as one-based: a standard whose Order is 3 reads element 2 of
                // each array.
                EnumMemberInfo memberInfo = m_radioStd.GetEnumMemberInfo((WLANRadioStandard)m_radioStd.Value);
                int index = memberInfo.Order - 1;
                // 802.11b reads its modulation format as the 11b/g enum and shows no guard
                // interval.
                if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Standard80211b)
                {
                    modFormatDisplayStr = WlanMeasBarUtility.ModFormatString + WlanMeasBarUtility.GetModFormat11b((WLAN11bgModFormat)m_modFormatArray[index].Value);
                    guardIntvlDisplayStr = "";
                }
                else
                {
                    modFormatDisplayStr = WlanMeasBarUtility.ModFormatString + WlanMeasBarUtility.GetModFormat11agn((WLAN11agnModFormat)m_modFormatArray[index].Value);
                    // The 802.11ax variants get the HE guard-interval label and pass m_radioStd to
                    // GetGuardIntvl. Every other standard passes null instead.
                    if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Standard80211ax_160MHz ||
                        (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Standard80211ax_20MHz ||
                        (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Standard80211ax_40MHz ||
                        (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Standard80211ax_80MHz ||
                        (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Standard80211ax_80p80MHz)
                    {
                        guardIntvlDisplayStr = WlanMeasBarUtility.HEGuardIntvlString +
                            WlanMeasBarUtility.GetGuardIntvl((WLANGuardInterval)m_guardIntvlArray[index].Value, m_otherGuardIntvlArray[index], m_radioStd);
                    }
                    else
                    {
                        guardIntvlDisplayStr = WlanMeasBarUtility.GuardIntvlString +
                            WlanMeasBarUtility.GetGuardIntvl((WLANGuardInterval)m_guardIntvlArray[index].Value, m_otherGuardIntvlArray[index],null);
                    }
                }

                // Both cells are set inside the same delegate, right after the base refresh, so
                // the mod format and guard interval always change together.
                CellF2 = modFormatDisplayStr;
                CellG2 = guardIntvlDisplayStr;
            });
        }

    }



    [DesignerCategory("")]
    public class WlanEvmMeasBar : WlanDemodMeasBar
    {
        /// <summary>
        /// These are read with "as", so each is null if the key is missing or holds another
        /// parameter type. They are read only for 802.11ad and 802.11ax 80+80.
        /// </summary>
        private IFrequencyParameter m_cfSegment1 = null;
        private IFrequencyParameter m_cfSegment2 = null;
        /// <summary>
        /// These are local, display-only parameters with their own format string and accuracy.
        /// Segment values are copied into them so their FormattedValue can be shown in E0.
        /// </summary>
        private IFrequencyParameter m_cfSegment1Annot;
        private IFrequencyParameter m_cfSegment2Annot;
        private IEnumParameter m_ifGainState = null;
        private IBooleanParameter m_ifGainAuto = null;
        private IRelativeAmplitudeParameter m_ifGainValue = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="WlanEvmMeasBar"/> class.
        /// </summary>
        /// <param name="meas">WLAN measurement</param>
        public WlanEvmMeasBar(IMeasurement meas)
            : base(meas)
        {
            m_cfSegment1 = meas.DataDictionary["CarrierFreqSegment1"] as IFrequencyParameter;
            m_cfSegment2 = meas.DataDictionary["CarrierFreqSegment2"] as IFrequencyParameter;

            m_cfSegment1Annot = new FrequencyParameter();
            m_cfSegment1Annot.FormatString = "{0:A4}Hz";
            m_cfSegment1Annot.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12, 0);
            m_cfSegment1Annot.Value = 0;
            m_cfSegment2Annot = new FrequencyParameter();
            m_cfSegment2Annot.FormatString = "{0:A4}Hz";
            m_cfSegment2Annot.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12, 0);
            m_cfSegment2Annot.Value = 0;

            m_ifGainState = meas.DataDictionary.SafeGet<IEnumParameter>(WlanEvm.NameStrings.IfGainLevel);
            m_ifGainAuto = meas.DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            m_ifGainValue = meas.DataDictionary.SafeGet<IRelativeAmplitudeParameter>(WlanEvm.NameStrings.IfGainValue);

        }

        /// <summary>
        /// F1 starts with the burst-average text instead of the base's averaging text.
        /// </summary>
        protected override void InitializeCells()
        {
            base.InitializeCells();
            CellF1 = GetAvgBurstAnnotation();
        }

        /// <summary>
        /// The segment-frequency and IF-gain handlers are added after the base registrations. The
        /// final call forces one full refresh of F2, G2 and E0 for the current radio standard.
        /// </summary>
        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);
            if (m_cfSegment1 != null)
            {
                eventConnectManager.Add(m_cfSegment1, OnMeasBarValueChanged);
            }
            if (m_cfSegment2 != null)
            {
                eventConnectManager.Add(m_cfSegment2, OnMeasBarValueChanged);
            }
            if (m_ifGainValue != null)
            {
                eventConnectManager.Add(m_ifGainValue, OnIFGainWithAutoRange_ValueChanged);
            }
            OnMeasBarValueChanged(m_radioStd, EventArgs.Empty);
        }

        /// <summary>
        /// This replaces the base count display, so F1 always uses the burst-average text.
        /// </summary>
        public override void AverageCounts_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker methInvoker = delegate { CellF1 = GetAvgBurstAnnotation(); };
            ControlsHelper.SafeBeginInvoke(this, methInvoker);
        }

        /// <summary>
        /// A center-frequency change rebuilds E0 with segment-aware text.
        /// </summary>
        protected override void OnCenterFrequency_ValueChanged(object sender, EventArgs e)
         {
            MethodInvoker methInvoker = delegate { UpdateCenterFreqText((WLANRadioStandard)m_radioStd.Value); };
            ControlsHelper.SafeBeginInvoke(this, methInvoker);
        }

        /// <summary>
        /// Changing the standard can switch E0 between single and dual segment display, so E0 is
        /// recomputed after the base refresh of mod format and guard interval.
        /// </summary>
        protected override void OnMeasBarValueChanged(object sender, EventArgs e)
        {
            MethodInvoker methInvoker = delegate
            {
                base.OnMeasBarValueChanged(sender, e);
                UpdateCenterFreqText((WLANRadioStandard)m_radioStd.Value);
            };
            ControlsHelper.SafeBeginInvoke(this, methInvoker);
        }

        /// <summary>
        /// B3 is filled only for non-Direct inputs, and it is blanked when RF input power ranging
        /// is available. Otherwise it holds an optional "#" (shown when IF gain auto is off), then
        /// the IF gain label, then the state. The state is "High", "Low", or the whole-number part
        /// of the gain value. For example, auto off with a gain of 10.7 gives "#", the label, then
        /// "10".
        /// </summary>
        protected override void OnIFGainWithAutoRange_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker methInvoker = delegate{
                SignalInput input = InputPort;
                if (input != SignalInput.Direct)
                {
                    if (IoUtils.RFInputPowerRangingAvailable)
                    {
                        CellB3 = "";
                        return;
                    }

                    StringBuilder sb = new StringBuilder();

                    string gain = NameStringMeasBar.IfGain;
                    string isAuto = "";
                    string state = "";
                    if (m_ifGainAuto != null)
                    {
                        isAuto = m_ifGainAuto.Value == false ? "#" : "";
                        IfGainState gainstate = (IfGainState)m_ifGainState.Value;
                        if (gainstate == IfGainState.High)
                        {
                            state = "High";
                        }
                        else if (gainstate == IfGainState.Low)
                        {
                            state = "Low";
                        }
                        else
                        {
                            // The int cast drops the fractional part of the gain value.
                            state = ((int)m_ifGainValue.Value).ToString();
                        }
                    }
                    else
                    {
                        // Without an auto parameter, the text always shows "Low" with no "#"
                        // marker.
                        isAuto = "";
                        state = "Low";
                    }

                    sb.Append(isAuto);
                    sb.Append(gain);
                    sb.Append(state);

                    CellB3 = sb.ToString();
                }
                else //direct port
                {
                    CellB3 = "";
                }
            };
            ControlsHelper.SafeBeginInvoke(this, methInvoker);
        }


        /// <summary>
        /// For non-Direct inputs, 802.11ad and 802.11ax 80+80 show both segment frequencies as
        /// "first/second" after m_centerFreqText. Other standards show the single center frequency.
        /// The Direct port uses the NameStringMeasBar.CenterFreq label instead.
        /// </summary>
        private void UpdateCenterFreqText(WLANRadioStandard radiostd)
        {
            SignalInput input = InputPort;
            if (input != SignalInput.Direct)
            {
                if (radiostd == WLANRadioStandard.Standard80211ad || radiostd == WLANRadioStandard.Standard80211ax_80p80MHz)
                {
                    // The values are copied into the annotation parameters so they pick up that
                    // parameter's formatting.
                    m_cfSegment1Annot.Value = m_cfSegment1.Value;
                    m_cfSegment2Annot.Value = m_cfSegment2.Value;
                    CellE0 = m_centerFreqText + m_cfSegment1Annot.FormattedValue +
                       "/" + m_cfSegment2Annot.FormattedValue;
                }
                else
                {
                    CellE0 = m_centerFreqText + m_centerFrequency.FormattedValue;
                }
            }
            else
            {
                CellE0 = NameStringMeasBar.CenterFreq + m_centerFrequency.FormattedValue;
            }
        }

        /// <summary>
        /// Returns "" when averaging is off. When the counter is surpassed, the text reads like
        /// "Avg|Burst:&gt;10/10". A counter of 0 gives "Avg|Burst: --/10", and otherwise the text
        /// reads like "Avg|Burst: 3/10".
        /// </summary>
        string GetAvgBurstAnnotation()
        {
            if (ParentMeasurement.AverageState.Value == true)
            {
                if (ParentMeasurement.IsCounterSurpassed == true) //Value is locked
                {
                    return "Avg|Burst:>" + ParentMeasurement.AverageCounter.Value + "/" + ParentMeasurement.AverageNumber.Value;
                }
                else if (ParentMeasurement.AverageCounter.Value == 0)
                {
                    return "Avg|Burst: --" + "/" + ParentMeasurement.AverageNumber.Value;

                }
                else
                {
                    return "Avg|Burst: " + ParentMeasurement.AverageCounter.Value + "/" + ParentMeasurement.AverageNumber.Value;
                }
            }
            else 
            {
                return "";
            }
        }
    }


    /// <summary>
    /// This bar for the swept in-band spurious measurement derives from CommonMeasBar directly. Its
    /// radio standard key is fixed to "WLANRadioStd", and the caller passes in the other three
    /// keys.
    /// </summary>
    [DesignerCategory("")]
    public class WlanIBSpuriousSweptMeasBar : CommonMeasBar 
    {
        private IEnumParameter m_RadioStd;
        private IEnumParameter m_MeasMethod;
        private IIntParameter m_ChannelNum;
        private IFrequencyParameter m_ChanFreq;

        /// <summary>
        /// The container is created in the constructor and disposed only when Dispose is called
        /// with disposing true.
        /// </summary>
        private System.ComponentModel.Container components = null;


        public WlanIBSpuriousSweptMeasBar(IMeasurement meas,
                                          String measMethodStr, String chanNumStr, String chanFreq)
            : base(meas, true, false, true, false, false)
        {
            m_RadioStd = DataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");
            m_MeasMethod = DataDictionary.SafeGet<IEnumParameter>(measMethodStr);
            m_ChannelNum = DataDictionary.SafeGet<IIntParameter>(chanNumStr);
            m_ChanFreq = DataDictionary.SafeGet<IFrequencyParameter>(chanFreq);
            components = new System.ComponentModel.Container();
      
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each non-null parameter gets its own handler and one immediate call. E0 is refreshed
        /// only by frequency changes, not by radio standard changes, even though its text depends
        /// on the standard.
        /// </summary>
        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);

            if (m_RadioStd != null)
            {
                eventConnectManager.Add(m_RadioStd, OnMeasBarValueChanged);
                OnMeasBarValueChanged(m_RadioStd, EventArgs.Empty);
            }

            if (m_MeasMethod != null)
            {
                eventConnectManager.Add(m_MeasMethod, OnMeasMethodChanged);
                OnMeasMethodChanged(m_MeasMethod, EventArgs.Empty);
            }

            if (m_ChannelNum != null)
            {
                eventConnectManager.Add(m_ChannelNum, OnChannelNumChanged);
                OnChannelNumChanged(m_ChannelNum, EventArgs.Empty);
            }

            if (m_ChanFreq != null)
            {
                eventConnectManager.Add(m_ChanFreq, OnChanFreqChanged);
                OnChanFreqChanged(m_ChanFreq, EventArgs.Empty);
            }

        }

        /// <summary>
        /// E2 shows the radio standard, and F1 is set to a single space, which hides whatever F1
        /// held before.
        /// </summary>
        protected virtual void OnMeasBarValueChanged(object sender, EventArgs e)
        {
            MethodInvoker methInvoker = delegate { string radioStd = "Radio: " + WlanMeasBarUtility.GetRaidoStdString((WLANRadioStandard)m_RadioStd.Value);
                CellE2 = radioStd;
                CellF1 = " ";
            };
            ControlsHelper.SafeBeginInvoke(this, methInvoker);

        }

        private void OnMeasMethodChanged(object sender, EventArgs e)
        {
            MethodInvoker methInvoker = delegate { CellF2 = "Meas Method: " + m_MeasMethod.FormattedValue;
            };
            ControlsHelper.SafeBeginInvoke(this, methInvoker);

        }

        private void OnChannelNumChanged(object sender, EventArgs e)
        {
            MethodInvoker methInvoker = delegate { CellG2 = "Channel: " + m_ChannelNum.Value.ToString();
            };
            ControlsHelper.SafeBeginInvoke(this, methInvoker);
        }

        private void OnChanFreqChanged(object sender, EventArgs e)
        {
            // Only the 802.11ah 1, 2 and 4 MHz standards write E0. For other standards this
            // handler leaves E0 as it was.
            MethodInvoker methInvoker = delegate { if ((WLANRadioStandard)m_RadioStd.Value == WLANRadioStandard.Standard80211ah_1MHz
                || (WLANRadioStandard)m_RadioStd.Value == WLANRadioStandard.Standard80211ah_2MHz
                || (WLANRadioStandard)m_RadioStd.Value == WLANRadioStandard.Standard80211ah_4MHz)
                {
                    CellE0 = " Tx Freq: " + m_ChanFreq.FormattedValue;
                }
            };
            ControlsHelper.SafeBeginInvoke(this, methInvoker);
        }

    }
}
