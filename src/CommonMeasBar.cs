/*
 * Builds and keeps current the annotation strip at the top of a measurement display, where each
 * cell holds a short text for one instrument setting, such as frequency, trigger, attenuation, IF
 * gain, external gain, preamp, radio standard or radio device. Construction first reads the needed
 * parameters from the measurement's data dictionary and then fills every cell with a starting
 * text. InitializeValueChangedEvents registers one handler per parameter with an
 * EventConnectionManager and calls each handler once, so the cells match current values. Most
 * handlers queue their cell writes through SafeBeginInvoke. Many also re-read InputPort, so BBIQ,
 * Aux and RF inputs get different texts.
 */
using System;
using System.Drawing;
using System.Text;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;

using Agilent.SA.Utils;

using Agilent.SA.Types;
using Agilent.SA.Application.Controls;
using Agilent.SA.SystemInternal;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentation.Common.MeasBar;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// An empty designer category stops the Windows Forms designer from opening this control class
    /// as a designable component.
    /// </summary>
    [DesignerCategory("")]
    public class CommonMeasBar : MeasurementBar
    {
        #region Constructors
        /// <summary>
        /// Chains with chFreq false, so the main constructor first builds cell E0 with the plain
        /// center-frequency label. The body then stores the caller's label and reruns
        /// InitializeCells, so E0 shows that label. The rerun also resets every other cell to its
        /// starting text.
        /// </summary>
        public CommonMeasBar(IMeasurement parentMeas, bool enableRadioStandard, bool useExtGainBtsMs, string centerFreqText, bool enableRadioDevice)
          : this(parentMeas, enableRadioStandard, useExtGainBtsMs, false, enableRadioDevice)
        {
            m_centerFreqText = centerFreqText;
            InitializeCells();
        }

        /// <summary>
        /// Same as the main constructor, with the active-trace indicator turned off.
        /// </summary>
        public CommonMeasBar(IMeasurement parentMeas, bool enableRadioStandard, bool useExtGainBtsMs, bool chFreq, bool enableRadioDevice, bool frequencyOffsetSupport)
          : this(parentMeas, enableRadioStandard, useExtGainBtsMs, chFreq, enableRadioDevice, frequencyOffsetSupport, false)
        {
        }

        /// <summary>
        /// Turns off frequency offset support, so the "Center Frequency" parameter is read instead
        /// of "Center Frequency UI".
        /// </summary>
        public CommonMeasBar(IMeasurement parentMeas, bool enableRadioStandard, bool useExtGainBtsMs, bool chFreq, bool enableRadioDevice)
          : this(parentMeas, enableRadioStandard, useExtGainBtsMs, chFreq, enableRadioDevice, false)
        {
        }

        // add ifGainAuto and ifGainState
        public CommonMeasBar(IMeasurement parentMeas, bool enableRadioStandard, bool useExtGainBtsMs, bool chFreq, bool enableRadioDevice, IEnumParameter ifGainState, IBooleanParameter ifGainAuto)
          : this(parentMeas, enableRadioStandard, useExtGainBtsMs, chFreq, enableRadioDevice, false)
        {
            // These assignments run after the chained constructor has already called
            // InitializeDataObject, so they replace the "IFGainAuto" parameter read there. A
            // non-null m_ifGainState later routes input-port refreshes to
            // OnIFGainWithAutoRange_ValueChanged.
            m_ifGainState = ifGainState;
            m_ifGainAuto = ifGainAuto;
        }

        /// <summary>
        /// The radio device annotation defaults to on for this overload.
        /// </summary>
        public CommonMeasBar(IMeasurement parentMeas, bool enableRadioStandard, bool useExtGainBtsMs, bool chFreq)
          : this(parentMeas, enableRadioStandard, useExtGainBtsMs, chFreq, true)
        {
        }

        /// <param name="frequencyOffsetSupport"></param>
        /// <param name="activeTraceIndicatorSupport">draw the active trace indicator if true</param>
        public CommonMeasBar(IMeasurement parentMeas, bool enableRadioStandard, bool useExtGainBtsMs, bool chFreq, bool enableRadioDevice, bool frequencyOffsetSupport, bool activeTraceIndicatorSupport)
        {
            // Both properties must be set before InitializeDataObject, which looks up every
            // parameter in this dictionary. parentMeas must be non-null because its DataDictionary
            // is read here.
            ParentMeasurement = parentMeas;
            DataDictionary = parentMeas.DataDictionary;
            m_enableRadioStandard = enableRadioStandard;
            m_useExtGainBtsMs = useExtGainBtsMs;
            m_enableRadioDevice = enableRadioDevice;
            m_frequencyOffsetSupport = frequencyOffsetSupport;
            m_activeTraceIndicatorSupport = activeTraceIndicatorSupport;

            // chFreq picks the E0 label used for RF inputs. On the BBIQ port,
            // UpdateCenterFrequencyAnnot uses the plain center-frequency label whatever is chosen
            // here.
            if (chFreq)
            {
                m_centerFreqText = NameStringMeasBar.ChannelFreq;
            }
            else
            {
                m_centerFreqText = NameStringMeasBar.CenterFreq;
            }
            // These are the default device texts for G2. The DeviceStrBs and DeviceStrMs setters
            // can replace them, and the change shows at the next UpdateG2.
            m_deviceStrBS = NameStringMeasBar.DeviceBTS;
            m_deviceStrMS = NameStringMeasBar.DeviceMS;
            // InitializeComponent creates _actTrace when the indicator flag is set, so it must run
            // before OnThemeChanged below, which applies the theme to that control.
            InitializeComponent();
            if (m_activeTraceIndicatorSupport)
            {
                this.DefaultMetrics = new Agilent.SA.Graph.MetricsDisplayBase();
                this.DefaultMetrics.OnThemeChanged += new Agilent.SA.Graph.MetricsDisplayBase.ThemeChangedHandler(this.OnThemeChanged);
                // Called once directly, with the new metrics object as sender, so the indicator
                // takes the current theme without waiting for a change event.
                this.OnThemeChanged(this.DefaultMetrics, null);
            }
            // Parameters must be read before InitializeCells, because InitializeCells reads
            // m_centerFrequency and m_extGainBts without null checks.
            InitializeDataObject();
            InitializeCells();
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the disposing path releases components and detaches from the parent
            // measurement's CounterSurpassed event.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (ParentMeasurement != null)
                {
                    // A new delegate for the same instance method compares equal to the one added
                    // in InitializeValueChangedEvents, so this removes that subscription. Removing
                    // a handler that was never added changes nothing.
                    ParentMeasurement.CounterSurpassed -= new EventHandler(AverageCounts_ValueChanged);
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Optional hook for the cell A3 annotation. When both parameters exist, only the state
        /// parameter is registered on the caller's manager, and A3 is seeded at once. The auto flag
        /// is read each time the handler runs.
        /// </summary>
        public void AddPhaseNoiseOpt(EventConnectionManager eventConnectionManager)
        {
            m_phaseNoiseOptState = DataDictionary["Phase Noise Opt"] as IIntParameter;
            m_phaseNoiseOptAuto = DataDictionary["Phase Noise Opt Auto"] as IBooleanParameter;

            if (m_phaseNoiseOptState != null
                && m_phaseNoiseOptAuto != null
                )
            {
                eventConnectionManager.Add(m_phaseNoiseOptState, OnPhaseNoiseOptState_AfterValueChanged);
                OnPhaseNoiseOptState_AfterValueChanged(m_phaseNoiseOptState, EventArgs.Empty);
            }
            else
            {
                // If either parameter is missing, no handler is registered and a debug assertion
                // reports it.
                AssertUtil.DebugAssert("PhaseNoiseOpt not added to CommonMeasBar. One or both data objects are null.");
            }
        }

        /// <summary>
        /// Switches the IF gain display to its enum-state form. Both parameters are registered with
        /// the same handler, so a change to either one rebuilds cell B3.
        /// </summary>
        public void AddIFGainState(IEnumParameter ifGainState, IBooleanParameter ifGainAuto, EventConnectionManager eventConnectManager)
        {
            m_ifGainState = ifGainState;
            m_ifGainAuto = ifGainAuto;

            // Checks that the boolean "IFGain" parameter read in InitializeDataObject is not
            // present as well, since both IF gain forms write cell B3.
            CheckIFGainState();

            eventConnectManager.Add(m_ifGainState, OnIFGainWithAutoRange_ValueChanged);
            eventConnectManager.Add(m_ifGainAuto, OnIFGainWithAutoRange_ValueChanged);

            // Seeds B3 once. The handler ignores its sender, so passing the auto parameter has no
            // special meaning.
            OnIFGainWithAutoRange_ValueChanged(m_ifGainAuto, EventArgs.Empty);
        }

        /// <summary>
        /// Gating is optional. Without a "GateState" parameter nothing is connected and cell A1
        /// keeps its current text.
        /// </summary>
        public void AddGateState(EventConnectionManager eventConnectionManager)
        {
            m_gateState = DataDictionary["GateState"] as IBooleanParameter;

            if (m_gateState != null)
            {
                eventConnectionManager.Add(m_gateState, OnGateStateChanged);
                OnGateStateChanged(m_gateState, EventArgs.Empty);
            }
        }


        #region Dictionary item access methods.

        /// <summary>
        /// Looks up every parameter the cells need. If any lookup throws, the exception is logged
        /// and the remaining lookups are skipped, so later fields keep their earlier values, which
        /// are null on the first call.
        /// </summary>
        protected virtual void InitializeDataObject()
        {
            try
            {
                m_platformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                // With frequency offset support, E0 follows "Center Frequency UI" instead of
                // "Center Frequency".
                if (m_frequencyOffsetSupport)
                {
                    m_centerFrequency = DataDictionary.SafeGet("Center Frequency UI") as IFrequencyParameter;
                }
                else
                {
                    m_centerFrequency = DataDictionary.SafeGet("Center Frequency") as IFrequencyParameter;
                }
                m_span = DataDictionary["Span"] as IFrequencyParameter;
                // Each `as` cast yields null when the entry is not of the expected type. The
                // handlers check these fields before wiring them.
                m_ifGain = DataDictionary["IFGain"] as IBooleanParameter;
                // This value is replaced later if the IF gain constructor or AddIFGainState
                // supplies an auto parameter.
                m_ifGainAuto = DataDictionary["IFGainAuto"] as IBooleanParameter;
                m_intPreamp = DataDictionary["Internal Preamp"] as IBooleanParameter;
                m_intPreampBand = DataDictionary["Internal Preamp Band"] as IEnumParameter;
                m_microwavePath = DataDictionary["Microwave Path Control"] as IEnumParameter;
                m_triggerSource = DataDictionary["TriggerSource"] as IEnumParameter;

                // In split mode, m_extGainBts and m_extGainMs hold two gains that UpdateG1 picks
                // between by radio device. Otherwise m_extGainBts holds the preamp external gain
                // and m_extGainMs stays null; UpdateG1 reads m_extGainMs only in split mode.
                if (m_useExtGainBtsMs)
                {
                    m_extGainBts = DataDictionary["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
                    m_extGainMs = DataDictionary["ExtGainMsDb"] as IRelativeAmplitudeParameter;
                }
                else
                {
                    m_extGainBts = DataDictionary["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
                    m_extGainMs = null;
                }

                m_bbiqExtIGain = DataDictionary["BBIQ ExtIGain"] as IRelativeAmplitudeParameter;
                m_bbiqExtQGain = DataDictionary["BBIQ ExtQGain"] as IRelativeAmplitudeParameter;

                m_radioDevice = DataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
                m_radioStandard = DataDictionary[Agilent.SA.Names.RadioStandard] as IEnumParameter;

                m_totalAtten = DataDictionary["TotalAtten"] as IRelativeAmplitudeParameter;
                m_elecAtten = DataDictionary["Electrical Atten"] as IRelativeAmplitudeParameter;
                m_enableElecAtten = DataDictionary["Electrical Atten State"] as IBooleanParameter;
                m_rfInputPowerRange = DataDictionary["RangeInDbm"] as IAmplitudeParameter;
                m_preAdjustAtten = DataDictionary["Pre-Adjust Atten"] as IEnumParameter;
                m_bbiqIRange = DataDictionary["BBIQ I Range"] as IEnumParameter;
                m_bbiqQRange = DataDictionary["BBIQ Q Range"] as IEnumParameter;
                m_bbiqRangeAuto = DataDictionary["BBIQ Range Auto"] as IOnOffParameter;

                // Read once here and passed through to the attenuation formatter on every
                // AttenChanged.
                m_singleAtten = m_platformDatabase.SafeGet<bool>("SingleAttenuator");

                m_nfe = DataDictionary["NoiseCorrections"] as IOnOffParameter;   // CommonSweep_help.htm#NoiseCorrection
                m_averageCounter = DataDictionary["Average Counter"] as IIntParameter;   // CommonSweep_help.htm#Counter
                m_averageNumber = DataDictionary["Average Number"] as IIntParameter;     // CommonSweep_help.htm#NumberofAverages
                m_averageState = DataDictionary["Average State"] as IBooleanParameter;   // CommonSweep_help.htm#Averaging

                // These are the input selectors. Each one that exists gets its own refresh handler
                // in InitializeValueChangedEvents.
                m_inputPort = DataDictionary.SafeGet<IEnumParameter>("Input Port");
                m_rfInput = DataDictionary.SafeGet<IEnumParameter>("RF Signal Input");
                m_bbiqInput = DataDictionary.SafeGet<IEnumParameter>("BBIQ SignalInput");
            }
            catch (Exception e)
            {
                // The exception is logged, not rethrown, so construction goes on to
                // InitializeCells with whatever fields were filled.
                MessageLogger.Instance.Publish("MeasCommonMeasBar.InitializeDataObject", System.Diagnostics.EventLogEntryType.Error, e.ToString());
            }
        }

        #endregion

        #region Initialization methods.

        /// <summary>
        /// This connection manager belongs to the bar and is filled by InitializeEvents. Callers
        /// can instead pass their own manager to InitializeValueChangedEvents.
        /// </summary>
        private readonly EventConnectionManager m_eventConnectionManager = new EventConnectionManager();

        /// <summary>
        /// Wires the bar's value-changed handlers on its own connection manager and connects them.
        /// </summary>
        protected void InitializeEvents()
        {
            // Registration comes before Connect. Each handler also runs once during registration,
            // so the cells are seeded before any change event can arrive.
            InitializeValueChangedEvents(m_eventConnectionManager);
            m_eventConnectionManager.Connect();
        }

        /// <summary>
        /// Uses the same pattern for each parameter: skip it when null, register its handler on the
        /// given manager, then call the handler once so its cell shows the current value. Several
        /// parameters share one handler, such as attenuation, external gain and averaging. Each
        /// shared handler rebuilds its whole cell from all related fields, so any one change is
        /// enough.
        /// </summary>
        public virtual void InitializeValueChangedEvents(EventConnectionManager eventConnectionManager)
        {
            if (m_centerFrequency != null)
            {
                eventConnectionManager.Add(m_centerFrequency, OnCenterFrequency_ValueChanged);
                OnCenterFrequency_ValueChanged(m_centerFrequency, EventArgs.Empty);
            }

            if (m_span != null)
            {
                eventConnectionManager.Add(m_span, UpdatePreampAndPath);
                // A span change also rebuilds cell B1, and the handler ignores its sender.
                UpdatePreampAndPath(this, EventArgs.Empty);
            }

            // The exclusivity check runs before the boolean IF gain wiring below, so a clash
            // between the two forms is reported first.
            CheckIFGainState();
            // Both parameters are required here because OnIFGain_ValueChanged reads m_ifGain
            // whenever the auto parameter exists.
            if (m_ifGain != null && m_ifGainAuto != null)
            {
                eventConnectionManager.Add(m_ifGain, OnIFGain_ValueChanged);
                eventConnectionManager.Add(m_ifGainAuto, OnIFGain_ValueChanged);
                OnIFGain_ValueChanged(m_ifGainAuto, EventArgs.Empty);
            }

            if (m_intPreampBand != null)
            {
                // The band change is not seeded on its own. The preamp and microwave path calls
                // below rebuild the same cell B1.
                eventConnectionManager.Add(m_intPreampBand, UpdatePreampAndPath);
            }
            if (m_intPreamp != null)
            {
                eventConnectionManager.Add(m_intPreamp, UpdatePreampAndPath);
                UpdatePreampAndPath(m_intPreamp, EventArgs.Empty);
            }
            if (m_microwavePath != null)
            {
                eventConnectionManager.Add(m_microwavePath, UpdatePreampAndPath);
                UpdatePreampAndPath(m_microwavePath, EventArgs.Empty);
            }

            if (m_triggerSource != null)
            {
                eventConnectionManager.Add(m_triggerSource, OnTriggerSource_ValueChanged);
                OnTriggerSource_ValueChanged(m_triggerSource, EventArgs.Empty);
            }

            // One delegate is shared by all four gain parameters. Any of them rebuilds G1, and the
            // input port decides which gains are shown.
            EventHandler extGainHandler = OnExtGain_ValueChanged;
            if (m_extGainMs != null)
            {
                eventConnectionManager.Add(m_extGainMs, extGainHandler);
                OnExtGain_ValueChanged(m_extGainMs, EventArgs.Empty);
            }
            if (m_extGainBts != null)
            {
                eventConnectionManager.Add(m_extGainBts, extGainHandler);
                OnExtGain_ValueChanged(m_extGainBts, EventArgs.Empty);
            }
            if (m_bbiqExtIGain != null)
            {
                eventConnectionManager.Add(m_bbiqExtIGain, extGainHandler);
                OnExtGain_ValueChanged(m_bbiqExtIGain, EventArgs.Empty);
            }
            if (m_bbiqExtQGain != null)
            {
                eventConnectionManager.Add(m_bbiqExtQGain, extGainHandler);
                OnExtGain_ValueChanged(m_bbiqExtQGain, EventArgs.Empty);
            }

            //737798: Keep CommonMeasBar generic to work properly in cal with signal in its SA view.
            if (m_inputPort != null)
            {
                // An input port change rebuilds every cell whose text depends on the port; see the
                // InputPortChanged override.
                eventConnectionManager.Add(m_inputPort, InputPortChanged);
                InputPortChanged(m_inputPort, EventArgs.Empty);
            }

            if (m_rfInput != null)
            {
                eventConnectionManager.Add(m_rfInput, RfInputChanged);
                RfInputChanged(m_rfInput, EventArgs.Empty);
            }

            if (m_bbiqInput != null)
            {
                eventConnectionManager.Add(m_bbiqInput, BbiqInputChanged);
                BbiqInputChanged(m_bbiqInput, EventArgs.Empty);
            }

            if (m_radioStandard != null)
            {
                eventConnectionManager.Add(m_radioStandard, OnRadioStandard_ValueChanged);
                OnRadioStandard_ValueChanged(m_radioStandard, EventArgs.Empty);
            }
            if (m_radioDevice != null)
            {
                eventConnectionManager.Add(m_radioDevice, OnRadioDevice_ValueChanged);
                OnRadioDevice_ValueChanged(m_radioDevice, EventArgs.Empty);
            }

            // Eight attenuation and range parameters all feed cell G0 through one handler.
            EventHandler attenHandler = AttenChanged;
            if (m_totalAtten != null)
            {
                eventConnectionManager.Add(m_totalAtten, attenHandler);
                AttenChanged(m_totalAtten, EventArgs.Empty);
            }
            if (m_elecAtten != null)
            {
                eventConnectionManager.Add(m_elecAtten, attenHandler);
                AttenChanged(m_elecAtten, EventArgs.Empty);
            }
            if (m_enableElecAtten != null)
            {
                eventConnectionManager.Add(m_enableElecAtten, attenHandler);
                AttenChanged(m_enableElecAtten, EventArgs.Empty);
            }
            if (m_rfInputPowerRange != null)
            {
                eventConnectionManager.Add(m_rfInputPowerRange, attenHandler);
                AttenChanged(m_rfInputPowerRange, EventArgs.Empty); // CommonSweep_help.htm#Input_Atten
            }
            if (m_preAdjustAtten != null)
            {
                eventConnectionManager.Add(m_preAdjustAtten, attenHandler);
                AttenChanged(m_preAdjustAtten, EventArgs.Empty);
            }
            if (m_bbiqIRange != null)
            {
                eventConnectionManager.Add(m_bbiqIRange, attenHandler);
                AttenChanged(m_bbiqIRange, EventArgs.Empty);
            }
            if (m_bbiqQRange != null)
            {
                eventConnectionManager.Add(m_bbiqQRange, attenHandler);
                AttenChanged(m_bbiqQRange, EventArgs.Empty);
            }
            if (m_bbiqRangeAuto != null)
            {
                eventConnectionManager.Add(m_bbiqRangeAuto, attenHandler);
                AttenChanged(m_bbiqRangeAuto, EventArgs.Empty);
            }

            // The averaging counter, number and state all rebuild cell F1 from the measurement's
            // current averaging annotation.
            EventHandler averageCountHandler = AverageCounts_ValueChanged;
            if (m_averageCounter != null)
            {
                eventConnectionManager.Add(m_averageCounter, averageCountHandler);
                AverageCounts_ValueChanged(m_averageCounter, EventArgs.Empty);
            }
            if (m_averageNumber != null)
            {
                eventConnectionManager.Add(m_averageNumber, averageCountHandler);
                AverageCounts_ValueChanged(m_averageNumber, EventArgs.Empty);
            }
            if (m_averageState != null)
            {
                eventConnectionManager.Add(m_averageState, averageCountHandler);
                AverageCounts_ValueChanged(m_averageState, EventArgs.Empty);
            }

            if (m_nfe != null)
            {
                eventConnectionManager.Add(m_nfe, OnNfeChanged);
                OnNfeChanged(m_nfe, EventArgs.Empty);
            }

            // This relies on InitializeComponent having created _actTrace, which happens only
            // under the same flag. The active-trace parameter is registered here without a null
            // check.
            if (this.m_activeTraceIndicatorSupport)
            {
                _curTrace = this.DataDictionary[VSA.NameStringTraces.ActiveTrace] as IIntParameter;
                eventConnectionManager.Add(this._curTrace, OnActiveTraceChanged);
                OnActiveTraceChanged(_curTrace, EventArgs.Empty);

                // The trace count from the dictionary replaces the indicator's initial NumTraces
                // of 6.
                int numTraces = (int)DataDictionary[VSA.NameStringTrace.NumTraces];
                _actTrace.NumTraces = numTraces;
            }

            // This subscribes directly on the measurement, not through the manager, so Connect
            // does not affect it. Each call adds one subscription, and Dispose removes one.
            ParentMeasurement.CounterSurpassed += averageCountHandler;
        }

        /// <summary>
        /// Sets the bold font and the starting text of every cell. E0 and G1 require
        /// m_centerFrequency and m_extGainBts to be non-null. Subclasses can override this to
        /// change the starting layout.
        /// </summary>
        protected virtual void InitializeCells()
        {
            this.CellA0Style = FontStyle.Bold;
            this.CellA1Style = FontStyle.Bold;
            this.CellA2Style = FontStyle.Bold;
            this.CellA3Style = FontStyle.Bold;
            this.CellB0Style = FontStyle.Bold;
            this.CellB1Style = FontStyle.Bold;
            this.CellB2Style = FontStyle.Bold;
            this.CellB3Style = FontStyle.Bold;
            this.CellE0Style = FontStyle.Bold;
            this.CellE1Style = FontStyle.Bold;
            this.CellE2Style = FontStyle.Bold;
            this.CellF0Style = FontStyle.Bold;
            this.CellF1Style = FontStyle.Bold;
            this.CellF2Style = FontStyle.Bold;
            this.CellG0Style = FontStyle.Bold;
            this.CellG1Style = FontStyle.Bold;
            this.CellG2Style = FontStyle.Bold;
            this.CellABStyle = FontStyle.Bold;

            this.CellVisible = false;

            this.CellA0 = "";
            this.CellA1 = "";
            this.CellA2 = String.Empty;
            this.CellA3 = "";

            this.UseCellAB = true;
            this.CellAB = "";
            this.CellB0 = "";
            this.CellB1 = "";
            this.CellB2 = "";
            this.CellB3 = "";

            // The starting text always uses m_centerFreqText. UpdateCenterFrequencyAnnot later
            // picks the label by input port.
            this.CellE0 = m_centerFreqText + this.m_centerFrequency.FormattedValue;
            this.CellE1 = "";
            if (m_enableRadioStandard)
            {
                this.CellE2 = NameStringMeasBar.RadioStandard + "None";
            }
            else
            {
                this.CellE2 = "";
            }
            // Free Run is shown until OnTriggerSource_ValueChanged runs during event wiring.
            this.CellF0 = NameStringMeasBar.Trigger + "Free Run";
            this.CellF1 = Averaging.GetAvgHoldAnnotation(ParentMeasurement);
            this.CellF2 = "";
            this.CellG0 = "";

            // Seeds G0 through the same queued code path that attenuation change events use.
            AttenChanged(this, EventArgs.Empty);

            // Uses the same rule as UpdateG1's fallback branch. A nonzero gain shows the ExtGain
            // label plus the formatted value; a gain of 0 leaves G1 blank.
            if (m_extGainBts.Value != 0)
            {
                this.CellG1 = NameStringMeasBar.ExtGain + m_extGainBts.FormattedValue;
            }
            else
            {
                this.CellG1 = "";
            }
            // Starts with the BS device text. UpdateG2 rewrites it once the radio device handler
            // runs.
            if (m_enableRadioDevice)
            {
                this.CellG2 = NameStringMeasBar.RadioDevice + m_deviceStrBS;
            }
            else
            {
                this.CellG2 = "";
            }
        }

        /// <summary>
        /// Lays out the bar docked at the top with a size of 856 by 58. With the indicator flag, it
        /// adds an ActiveTraceIndicator anchored top-right at x 729, and moves it and
        /// _activeFunction to the front of the z-order. ActiveTrace and NumTraces are later
        /// overwritten from the dictionary in InitializeValueChangedEvents.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this._activeFunction.Name = "_activeFunction";

            if (m_activeTraceIndicatorSupport)
            {
                this._actTrace = new Agilent.SA.Measurements.VSA.Display.ActiveTraceIndicator();
                this._actTrace.ActiveTrace = 1;
                this._actTrace.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
                this._actTrace.Location = new System.Drawing.Point(729, 0);
                this._actTrace.Name = "_actTrace";
                this._actTrace.NumTraces = 6;
                this._actTrace.Size = new System.Drawing.Size(127, 20);
                this._actTrace.TabIndex = 3;
                this.Controls.Add(this._actTrace);
                this.Name = "CommonMeasBar";
                this.Controls.SetChildIndex(this._activeFunction, 0);
                this.Controls.SetChildIndex(this._actTrace, 0);
            }

            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "CommonMeasBar";
            this.Dock = System.Windows.Forms.DockStyle.Top;
            this.Location = new System.Drawing.Point(0, 0);
            this.Size = new System.Drawing.Size(856, 58);

            this.ResumeLayout(false);
        }

        #endregion

        #region Event handling methods.

        /// <summary>
        /// Runs base.InputChanged, then rebuilds each cell whose text depends on the port: B3, E0,
        /// B1, G1, G0 and, when phase noise opt is wired, A3. Each rebuild is queued and reads
        /// InputPort when it runs.
        /// </summary>
        protected override void InputPortChanged(Object sender, EventArgs e)
        {
            base.InputChanged(sender, e);

            // modify the flow for showing "IFGain Low" and "IFGainHigh"
            if (m_ifGainState != null)
            {
                // The enum-state form is used whenever AddIFGainState or the IF gain constructor
                // supplied a state parameter.
                OnIFGainWithAutoRange_ValueChanged(m_ifGainState, EventArgs.Empty);
            }
            else
            {
                // m_ifGainAuto may be null here. The handler then shows "Low" with no "#" marker,
                // unless B3 is blanked for another reason.
                OnIFGain_ValueChanged(m_ifGainAuto, EventArgs.Empty);
            }

            UpdateCenterFrequencyAnnot();
            UpdatePreampAndPath(m_intPreamp, EventArgs.Empty);
            // OnExtGain_ValueChanged ignores its sender, so m_extGainBts being null or absent does
            // not matter here.
            OnExtGain_ValueChanged(m_extGainBts, EventArgs.Empty);
            AttenChanged(m_totalAtten, EventArgs.Empty);

            // A3 is rebuilt only when AddPhaseNoiseOpt found both parameters.
            if (m_phaseNoiseOptState != null &&
                m_phaseNoiseOptAuto != null)
            {
                OnPhaseNoiseOptState_AfterValueChanged(m_phaseNoiseOptState, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The BBIQ input selection decides whether I, Q or both ranges and gains are shown, so G0
        /// and G1 are rebuilt.
        /// </summary>
        protected override void BbiqInputChanged(Object sender, EventArgs e)
        {
            base.InputChanged(sender, e);

            AttenChanged(sender, e);
            OnExtGain_ValueChanged(sender, e);
        }

        /// <summary>
        /// Public so it can subscribe to CounterSurpassed. Every averaging parameter change and
        /// every counter event rebuilds F1 from the measurement.
        /// </summary>
        public virtual void AverageCounts_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker mi = delegate
            {
                this.CellF1 = Averaging.GetAvgHoldAnnotation(ParentMeasurement);
            };
            this.SafeBeginInvoke(mi);
        }
        /// <summary>
        /// The center frequency feeds both E0 and B1. UpdateCenterFrequencyAnnot queues its own
        /// delegate, so E0 is written in a second queued step.
        /// </summary>
        protected virtual void OnCenterFrequency_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker mi = delegate
            {
                UpdateCenterFrequencyAnnot();
                UpdatePreampAndPath(sender, e);
            };
            this.SafeBeginInvoke(mi);
        }

        /// <summary>
        /// For example, with chFreq true on an RF input, E0 reads the ChannelFreq label plus the
        /// value. On the BBIQ port it reads the CenterFreq label plus the same value.
        /// </summary>
        private void UpdateCenterFrequencyAnnot()
        {
            MethodInvoker mi = delegate
            {
                SignalInput signalInput = InputPort;

                #region SCR 500556 for proper CF annotation
                if (signalInput == SignalInput.BbiqPort)
                {
                    this.CellE0 = NameStringMeasBar.CenterFreq + this.m_centerFrequency.FormattedValue;
                }
                else
                {
                    this.CellE0 = m_centerFreqText + this.m_centerFrequency.FormattedValue;
                }
                #endregion
            };
            this.SafeBeginInvoke(mi);
        }
        /// <summary>
        /// Builds B3 as an optional "#", then the IfGain label, then High or Low. B3 is blank on
        /// the BBIQ port, when RF input power ranging is available, and when attenuation is not
        /// available. For example, auto off with m_ifGain true gives "#" plus the label plus
        /// "High".
        /// </summary>
        protected virtual void OnIFGain_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker mi = delegate
            {
                SignalInput signalInput = InputPort;

                if (signalInput == SignalInput.BbiqPort)
                {
                    CellB3 = "";
                }
                else
                {
                    if (IoUtils.RFInputPowerRangingAvailable)
                    {
                        CellB3 = "";
                    }
                    else if (IoUtils.AttenIsAvailable)
                    {
                        StringBuilder strBuilder = new StringBuilder();

                        string ifGainText = NameStringMeasBar.IfGain;
                        string marker = "";
                        string rangeStateText = "";
                        if (m_ifGainAuto != null)
                        {
                            // "#" marks a manual setting, that is, the auto flag is off.
                            marker = m_ifGainAuto.Value ? "" : "#";
                            // Requires m_ifGain to be non-null whenever m_ifGainAuto is, which the
                            // wiring in InitializeValueChangedEvents ensures.
                            rangeStateText = m_ifGain.Value ? "High" : "Low";
                        }
                        else
                        {
                            marker = "";
                            rangeStateText = "Low";
                        }

                        strBuilder.Append(marker);
                        strBuilder.Append(ifGainText);
                        strBuilder.Append(rangeStateText);
                        CellB3 = strBuilder.ToString();
                    }
                    else
                    {
                        CellB3 = "";    // "IFGain" has no meaning with E5080x. Subsequent Atten range annotation will be displayed.
                    }
                }
            };
            this.SafeBeginInvoke(mi);
        }

        /// <summary>
        /// Uses the same layout as OnIFGain_ValueChanged, but takes the state from the enum
        /// parameter and has no attenuation-availability check. High and Low are shown as such; any
        /// other state shows "Auto". For example, auto on with a state that is neither High nor Low
        /// gives the label plus "Auto".
        /// </summary>
        protected virtual void OnIFGainWithAutoRange_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker mi = delegate
            {
                SignalInput signalInput = InputPort;

                if (signalInput == SignalInput.BbiqPort)
                {
                    CellB3 = "";
                }
                else
                {
                    if (IoUtils.RFInputPowerRangingAvailable)
                    {
                        CellB3 = "";
                    }
                    else
                    {
                        StringBuilder strBuilder = new StringBuilder();

                        string ifGainText = NameStringMeasBar.IfGain;
                        string marker = "";
                        string rangeStateText = "";
                        if (m_ifGainAuto != null)
                        {
                            marker = m_ifGainAuto.Value ? "" : "#";
                            // Reads the raw value through IDataObject and casts it. This requires
                            // m_ifGainState to be non-null whenever m_ifGainAuto is.
                            AutoIfGainState autoIfGainState = (AutoIfGainState)(m_ifGainState as Keysight.SA.Data.IDataObject).Value;
                            if (autoIfGainState == AutoIfGainState.High)
                            {
                                rangeStateText = "High";
                            }
                            else if (autoIfGainState == AutoIfGainState.Low)
                            {
                                rangeStateText = "Low";
                            }
                            else
                            {
                                rangeStateText = "Auto";
                            }
                        }
                        else
                        {
                            marker = "";
                            rangeStateText = "Low";
                        }

                        strBuilder.Append(marker);
                        strBuilder.Append(ifGainText);
                        strBuilder.Append(rangeStateText);
                        CellB3 = strBuilder.ToString();
                    }
                }
            };
            this.SafeBeginInvoke(mi);
        }

        /// <summary>
        /// Builds B1. It is blank for BBIQ and Aux. Otherwise it shows the Lnp label when the
        /// microwave path exists and SetupLowBandSwitchBypass returns true, then the Preamp label
        /// when the internal preamp is on, else blank. The bypass check comes first, so it wins
        /// when both apply.
        /// </summary>
        protected void UpdatePreampAndPath(Object sender, EventArgs e)
        {
            MethodInvoker mi = delegate
            {
                // equipment as a 1-port device
                switch (InputPort)
                {
                    // If current input is BBIQ, do not show both Microwave Path bypass
                    // nor internal preamplifier state annotation.
                    case SignalInput.BbiqPort:
                    case SignalInput.Aux:
                        this.CellB1 = string.Empty;
                        break;
                    default:
                        {
                            // SetupLowBandSwitchBypass is called on every rebuild, and its result
                            // alone decides the Lnp text.
                            if (m_microwavePath != null && MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary))
                            {
                                this.CellB1 = NameStringMeasBar.Lnp;
                            }
                            else if (m_intPreamp != null && m_intPreamp.Value)
                            {
                                this.CellB1 = NameStringMeasBar.Preamp;
                            }
                            else
                            {
                                this.CellB1 = string.Empty;
                            }
                        }
                        break;
                }
            };
            this.SafeBeginInvoke(mi);
        }

        /// <summary>
        /// Fills A3 only when the platform flag "PhaseNoiseOptAvail" is true and the input is not
        /// BBIQ; otherwise A3 is blank. For example, auto off with state CLOSE gives "#PNO: Close";
        /// auto on with an unlisted state gives "PNO: Wide".
        /// </summary>
        protected virtual void OnPhaseNoiseOptState_AfterValueChanged(object sender, EventArgs e)
        {
            MethodInvoker mi = delegate
            {
                // The flag is read on each rebuild, inside the queued delegate.
                bool phaseNoiseOptAvail = m_platformDatabase.SafeGet<bool>("PhaseNoiseOptAvail");

                if (phaseNoiseOptAvail)
                {
                    SignalInput signalInput = InputPort;

                    if (signalInput == SignalInput.BbiqPort)
                    {
                        this.CellA3 = "";

                    }
                    else
                    {
                        StringBuilder strBuilder = new StringBuilder();

                        string PNOText = "PNO: ";
                        string marker = "";
                        string autoValue = "";
                        if (m_phaseNoiseOptAuto != null)
                        {
                            marker = m_phaseNoiseOptAuto.Value ? "" : "#";
                            // Any state not listed, including unexpected values, falls through to
                            // "Wide".
                            switch (m_phaseNoiseOptState.Value)
                            {
                                case PhaseNoiseOptMeasState.FAST:
                                    autoValue = "Fast";
                                    break;
                                case PhaseNoiseOptMeasState.CLOSE:
                                    autoValue = "Close";
                                    break;
                                case PhaseNoiseOptMeasState.BALANCED:
                                    autoValue = "Balanced";
                                    break;
                                case PhaseNoiseOptMeasState.BEST_SPURS:
                                    autoValue = "Best Spurs";
                                    break;
                                default:
                                    autoValue = "Wide";
                                    break;
                            }
                        }
                        else
                        {
                            marker = "";
                            autoValue = "";
                        }

                        strBuilder.Append(marker);
                        strBuilder.Append(PNOText);
                        strBuilder.Append(autoValue);

                        this.CellA3 = strBuilder.ToString();
                    }
                }
                else
                {
                    this.CellA3 = "";
                }
            };
            this.SafeBeginInvoke(mi);
        }

        /// <summary>
        /// Writes E2 and sometimes F2. When the standard is disabled or its parameter is missing,
        /// E2 is blanked and F2 is left unchanged.
        /// </summary>
        public void OnRadioStandard_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker mi = delegate
            {
                if (m_radioStandard != null && m_enableRadioStandard)
                {
                    string name = m_radioStandard.Members[(RadioStandard)m_radioStandard.Value].DisplayName;
                    // For these three display names, E2 shows the DVB-T label and F2 carries the
                    // full name.
                    if (name == "L/SECAM/NICAM"
                        || name == "G/PAL/NICAM"
                        || name == "I/PAL/NICAM")
                    {
                        this.CellE2 = NameStringMeasBar.RadioStandard + "DVB-T";
                        this.CellF2 = name;
                    }
                    else
                    {
                        // strip out standard description
                        int index = name.IndexOf(" ");
                        // Keeps the text before the first space, so "ABC rest" becomes "ABC". A
                        // name with no space, or one starting with a space, is kept whole.
                        if (index > 0) name = name.Substring(0, index);
                        this.CellE2 = NameStringMeasBar.RadioStandard + name;
                        this.CellF2 = "";
                    }
                }
                else
                {
                    this.CellE2 = "";
                }
            };
            this.SafeBeginInvoke(mi);
        }

        /// <summary>
        /// The radio device affects both the gain choice in G1 and the device text in G2. UpdateG1
        /// and UpdateG2 write cells directly, so they run here inside the queued delegate.
        /// </summary>
        protected virtual void OnRadioDevice_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker mi = delegate
            {
                this.UpdateG1();
                this.UpdateG2();
            };
            this.SafeBeginInvoke(mi);
        }

        // Whenever simulation state changes, redraw the G2 annotation of the Measurement Bar
        private void OnSimulationChanged(Object sender, EventArgs e)
        {
            // Rebuilds only G2; G1 is left unchanged.
            MethodInvoker mi = delegate
            {
                this.UpdateG2();
            };
            this.SafeBeginInvoke(mi);
        }

        /// <summary>
        /// Builds G0. BBIQ gets the I/Q range text and Aux is blank. RF gets the formatter's text
        /// when the total, electrical and enable parameters all exist and the hardware reports FE
        /// gain, RF power ranging or attenuation. A missing range parameter passes NaN and a
        /// missing pre-adjust parameter passes 0 as the enum.
        /// </summary>
        protected override void AttenChanged(Object sender, EventArgs e)
        {
            MethodInvoker mi = delegate
            {
                switch (InputPort)
                {
                    case SignalInput.BbiqPort:
                        this.CellG0 = GetIQRangeStringForMeasBar();
                        break;
                    case SignalInput.Aux:
                        this.CellG0 = "";
                        break;
                    default:
                        if (m_totalAtten != null &&
                            m_elecAtten != null &&
                            m_enableElecAtten != null)
                        {
                            if (IoUtils.FeGainAvailable() ||
                                IoUtils.RFInputPowerRangingAvailable ||
                                IoUtils.AttenIsAvailable)
                            {
                                this.CellG0 = MeasBarUtils.GetAttenRangeValueStringForMeasBar(m_totalAtten.Value,
                                                                                              m_elecAtten.Value,
                                                                                              m_enableElecAtten.Value,
                                                                                              (m_rfInputPowerRange != null) ? m_rfInputPowerRange.Value : Double.NaN,
                                                                                              (m_preAdjustAtten != null) ? (Agilent.SA.Types.PreAdjustAttenMethod)m_preAdjustAtten.Value : 0,
                                                                                              m_singleAtten,
                                                                                              IoUtils.RFInputPowerRangingAvailable);
                            }
                            else
                            {
                                this.CellG0 = "";
                            }
                        }
                        else
                        {
                            this.CellG0 = "";
                        }
                        break;
                }

                // Forces a repaint after G0 is written.
                Invalidate(); 
            };
            this.SafeBeginInvoke(mi);
        }

        /// <summary>
        /// Picks the external gain for G1. In split mode with a radio device, the gain follows the
        /// device: an Ms device with a nonzero MS gain shows that gain. A Bts device with a zero
        /// BTS gain leaves G1 blank even when the MS gain is nonzero. This runs on the caller's
        /// thread, so callers queue it.
        /// </summary>
        protected virtual void UpdateG1()
        {
            if (m_useExtGainBtsMs && m_radioDevice != null)
            {
                // set G1 annotation
                if ((m_radioDevice.Value == RadioDevice.Ms) && (m_extGainMs.Value != 0))
                {
                    this.CellG1 = NameStringMeasBar.ExtGain + m_extGainMs.FormattedValue;
                }
                else if ((m_radioDevice.Value == RadioDevice.Bts) && (m_extGainBts.Value != 0))
                {
                    this.CellG1 = NameStringMeasBar.ExtGain + m_extGainBts.FormattedValue;
                }
                else
                {
                    this.CellG1 = "";
                }
            }
            else
            {
                // Fallback when split mode is off or there is no device parameter. In that case
                // m_extGainBts holds whichever gain InitializeDataObject chose.
                if (m_extGainBts.Value != 0)
                {
                    this.CellG1 = NameStringMeasBar.ExtGain + m_extGainBts.FormattedValue;
                }
                else
                {
                    this.CellG1 = "";
                }
            }
        }

        /// <summary>
        /// Builds G2 as the RadioDevice label plus the MS text when the device is Ms, and the BS
        /// text for any other value. G2 is blank when the device parameter is missing or the flag
        /// is off.
        /// </summary>
        protected virtual void UpdateG2()
        {
            if (m_radioDevice != null && m_enableRadioDevice)
            {
                // set G2 annotation
                this.CellG2 = NameStringMeasBar.RadioDevice;
                if (m_radioDevice.Value == RadioDevice.Ms)
                {
                    this.CellG2 = this.CellG2 + m_deviceStrMS;
                }
                else
                {
                    this.CellG2 = this.CellG2 + m_deviceStrBS;
                }
            }
            else
            {
                this.CellG2 = "";
            }
        }

        /// <summary>
        /// Builds the BBIQ text for G0 as "#" when auto range is off, then the IqRange label, then
        /// the range. It is empty when any of the four parameters is missing. For example, Complex
        /// with I Zero and Q Two appends "1 V, 0.25 V", while equal ranges append I's full text
        /// once. An unlisted input yields only the marker and label.
        /// </summary>
        protected virtual string GetIQRangeStringForMeasBar()
        {
            if (m_bbiqInput == null
                || m_bbiqIRange == null
                || m_bbiqQRange == null
                || m_bbiqRangeAuto == null)
            {
                return "";
            }

            StringBuilder strBuilder = new StringBuilder();

            string ifRangeText = NameStringMeasBar.IqRange;
            string marker = (m_bbiqRangeAuto.Value == OnOffValue.On) ? "" : "#";

            strBuilder.Append(marker);
            strBuilder.Append(ifRangeText);

            switch ((BbiqSignalInput)m_bbiqInput.Value)
            {
                case BbiqSignalInput.IPlus:
                case BbiqSignalInput.IMinus:
                    strBuilder.Append(GetIQRangeEnumText(m_bbiqIRange, false));
                    break;
                case BbiqSignalInput.QPlus:
                    strBuilder.Append(GetIQRangeEnumText(m_bbiqQRange, false));
                    break;
                case BbiqSignalInput.Complex:
                    if (!object.Equals(m_bbiqIRange.Value, m_bbiqQRange.Value))
                    {
                        strBuilder.Append(GetIQRangeEnumText(m_bbiqIRange, true));
                        strBuilder.Append(", ");
                        strBuilder.Append(GetIQRangeEnumText(m_bbiqQRange, true));
                    }
                    else
                    {
                        strBuilder.Append(GetIQRangeEnumText(m_bbiqIRange, false));
                    }
                    break;
            }

            return strBuilder.ToString();
        }

        /// <summary>
        /// The full form is the parameter's FormattedValue. The short form is a fixed table that
        /// halves with each step from 1 V. Unlisted values, or a null parameter, give an empty
        /// string.
        /// </summary>
        protected virtual string GetIQRangeEnumText(IEnumParameter rangeParm, bool doShortText)
        {
            if (rangeParm == null)
            {
                return "";
            }
            if (doShortText == false)
            {
                return rangeParm.FormattedValue;
            }

            switch ((BbiqGainRange)rangeParm.Value)
            {
                case BbiqGainRange.Zero:
                    return "1 V";
                case BbiqGainRange.One:
                    return "0.5 V";
                case BbiqGainRange.Two:
                    return "0.25 V";
                case BbiqGainRange.Three:
                    return "0.125 V";
            }

            return "";
        }

        /// <summary>
        /// Builds F0 as the Trigger label plus the source name. An unlisted source throws inside
        /// the queued delegate, so F0 keeps its old text.
        /// </summary>
        protected virtual void OnTriggerSource_ValueChanged(object sender, EventArgs e)
        {
            MethodInvoker mi = delegate
            {
                if (m_triggerSource != null)
                {
                    string trigString = "Free Run";
                    switch ((TriggerSource)m_triggerSource.Value)
                    {
                        case TriggerSource.Ext2:
                            trigString = "External2";
                            break;
                        case TriggerSource.Ext1:
                            trigString = "External1";
                            break;
                        case TriggerSource.Ext3:
                            trigString = "External3";
                            break;
                        case TriggerSource.Ext4:
                            trigString = "External4";
                            break;
                        case TriggerSource.FreeRun:
                            trigString = "Free Run";
                            break;
                        case TriggerSource.Line:
                            trigString = "Line";
                            break;
                        // IfEnv and Video share the same text.
                        case TriggerSource.IfEnv:
                        case TriggerSource.Video:
                            trigString = "Video";
                            break;
                        case TriggerSource.TimerPeriodic:
                            trigString = "Periodic Timer";
                            break;
                        case TriggerSource.RfBurst:
                            trigString = "RF Burst";
                            break;
                        case TriggerSource.LanSweep:
                            trigString = "LXI LAN Event";
                            break;
                        case TriggerSource.Alarm:
                            trigString = "LXI Alarm";
                            break;
                        case TriggerSource.IqMag:
                            trigString = "I/Q Mag";
                            break;
                        case TriggerSource.I:
                            trigString = "I";
                            break;
                        case TriggerSource.Q:
                            trigString = "Q";
                            break;
                        case TriggerSource.InputI:
                            trigString = "Input I";
                            break;
                        case TriggerSource.InputQ:
                            trigString = "Input Q";
                            break;
                        case TriggerSource.AuxIqMag:
                            trigString = "Aux I/Q Mag";
                            break;
                        case TriggerSource.TV:
                            trigString = "TV";
                            break;
                        case TriggerSource.FMT:
                            trigString = "FMT";
                            break;
                        case TriggerSource.ProtEvent:
                            trigString = "Prot Event";
                            break;
                        case TriggerSource.ProtChanDetection:
                            trigString = "Prot Chan Detection";
                            break;
                        case TriggerSource.ProtFrameAligned:
                            trigString = "Prot Frame Aligned";
                            break;
                        case TriggerSource.PXI:
                            trigString = "PXI";
                            break;
                        case TriggerSource.Internal:
                            trigString = "Internal";
                            break;
                        default:
                            // The exception is raised when the queued delegate runs, not when the
                            // handler is called.
                            throw new Exception("MeasCommonMeasBar: Unspecified TriggerSource Member:" + m_triggerSource.Value.ToString());
                    }
                    this.CellF0 = NameStringMeasBar.Trigger + trigString;
                }
            };
            this.SafeBeginInvoke(mi);
        }

        /// <summary>
        /// Builds A1. Gating on gives "Gate: LO" when the LO can sweep and "Gate: FFT" when it
        /// cannot; gating off leaves A1 blank.
        /// </summary>
        private void OnGateStateChanged(Object sender, EventArgs e)
        {
            // Read once per event on the calling thread, before queuing, and captured by the
            // delegate.
            bool platformCanSweep = m_platformDatabase.SafeGet<bool>("LOCanSweep");    // comes from DataDictionary["PlatformDatabase"].

            MethodInvoker mi = delegate
            {
                if (m_gateState.Value == true)
                {
                    this.CellA1 = "Gate: LO";
                    if (platformCanSweep == false)
                    {
                        this.CellA1 = "Gate: FFT";
                    }
                }
                else
                {
                    this.CellA1 = "";
                }
            };
            this.SafeBeginInvoke(mi);
        }

        /// <summary>
        /// Unlike most handlers here, this writes A2 directly on the calling thread without
        /// SafeBeginInvoke.
        /// </summary>
        protected void OnNfeChanged(object sender, EventArgs e)
        {
            if (m_nfe == null)
                return;
            CellA2 = m_nfe.Value == OnOffValue.On ? NameStringMeasBar.Nfe : String.Empty;
        }

        /// <summary>
        /// Builds G1. On the BBIQ port it shows the I/Q external gain text; otherwise it uses
        /// UpdateG1's choice. The sender and event args are ignored.
        /// </summary>
        protected void OnExtGain_ValueChanged(Object sender, EventArgs e)
        {
            MethodInvoker mi = delegate
            {
                SignalInput signalInput = InputPort;

                if (signalInput == SignalInput.BbiqPort)
                {
                    CellG1 = GetIQExtGainStringForMeasBar(m_bbiqExtIGain, m_bbiqExtQGain);
                }
                else
                {
                    UpdateG1();
                }
            };
            this.SafeBeginInvoke(mi);
        }

        protected virtual string GetIQExtGainStringForMeasBar(IRelativeAmplitudeParameter iGain, IRelativeAmplitudeParameter qGain)
        {
            double iGainValue = (iGain == null) ? 0 : iGain.Value;
            double qGainValue = (qGain == null) ? 0 : qGain.Value;

            if (iGainValue == 0 && qGainValue == 0)
            {
                return "";
            }

            StringBuilder strBuilder = new StringBuilder();

            strBuilder.Append(NameStringMeasBar.ExtGain);
            switch ((BbiqSignalInput)m_bbiqInput.Value)
            {
                case BbiqSignalInput.IPlus:
                case BbiqSignalInput.IMinus:
                    strBuilder.Append((iGainValue == 0) ? "0 dB" : iGain.FormattedValue);
                    break;
                case BbiqSignalInput.QPlus:
                    strBuilder.Append((qGainValue == 0) ? "0 dB" : qGain.FormattedValue);
                    break;
                case BbiqSignalInput.Complex:
                    if (iGainValue != qGainValue)
                    {
                        strBuilder.Append((iGainValue == 0) ? "0 dB" : iGain.FormattedValue);
                        strBuilder.Append(", ");
                        strBuilder.Append((qGainValue == 0) ? "0 dB" : qGain.FormattedValue);
                    }
                    else
                    {
                        strBuilder.Append((iGainValue == 0) ? "0 dB" : iGain.FormattedValue);
                    }
                    break;
            }

            return strBuilder.ToString();
        }

        /// <summary>
        /// The sender must be the active-trace IIntParameter. Its value is copied into the
        /// indicator inside the queued delegate.
        /// </summary>
        private void OnActiveTraceChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                var intParam = sender as IIntParameter;
                _actTrace.ActiveTrace = intParam.Value;
            });
        }

        /// <summary>
        /// Applies the theme of the metrics object that raised the event to _actTrace. It is
        /// subscribed only when the indicator flag is set.
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e)
        {
            Agilent.SA.Graph.MetricsDisplayBase metrics = sender as Agilent.SA.Graph.MetricsDisplayBase;
            this._actTrace.ApplyTheme(metrics);
        }

        /// <summary>
        /// Empty hook that subclasses can override.
        /// </summary>
        public virtual void DrawCounts()
        {
        }

        #endregion

        #region Class members.

        /// <summary>
        /// Disposed with the bar when non-null.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Set once in the main constructor. Dispose uses it to detach from CounterSurpassed.
        /// </summary>
        protected IMeasurement ParentMeasurement { get; private set; }

        protected IDataDictionary DataDictionary { get; private set; }

        /// <summary>
        /// Platform capability table read from "PlatformDatabase". It is queried for the single
        /// attenuator, phase noise opt availability and LO sweep flags.
        /// </summary>
        protected Hashtable m_platformDatabase;
        /// <summary>
        /// Gates the E2 radio standard text.
        /// </summary>
        protected bool m_enableRadioStandard;
        /// <summary>
        /// Chooses between device-specific gains and the single preamp gain.
        /// </summary>
        protected bool m_useExtGainBtsMs;
        /// <summary>
        /// The initializer is overwritten by the main constructor, which every constructor reaches.
        /// </summary>
        protected bool m_enableRadioDevice = true;
        /// <summary>
        /// Chooses which center frequency parameter feeds E0.
        /// </summary>
        protected bool m_frequencyOffsetSupport;
        protected bool m_activeTraceIndicatorSupport;
        /// <summary>
        /// Label prefix for E0 on non-BBIQ inputs.
        /// </summary>
        protected string m_centerFreqText;
        protected string m_deviceStrBS;
        protected string m_deviceStrMS;
        /// <summary>center frequency.</summary>
        protected IFrequencyParameter m_centerFrequency;
        /// <summary>the measurement span.</summary>
        protected IFrequencyParameter m_span;
        /// <summary>
        /// The boolean IF gain form. CheckIFGainState asserts that it is not set together with
        /// m_ifGainState.
        /// </summary>
        private IBooleanParameter m_ifGain;

        /// <summary>
        /// The enum IF gain form, set by AddIFGainState or the IF gain constructor. When non-null,
        /// input port changes use the auto-range handler.
        /// </summary>
        private IEnumParameter m_ifGainState;
        private IBooleanParameter m_ifGainAuto;

        /// <summary>Internal Preamp state.</summary>
        private IBooleanParameter m_intPreamp;
        /// <summary>Internal Preamp band</summary>
        private IEnumParameter m_intPreampBand;
        /// <summary>Microwave Path control.</summary>
        private IEnumParameter m_microwavePath;
        /// <summary>Noise Floor Extension state.</summary>
        private IOnOffParameter m_nfe;
        /// <summary>
        /// Set only by AddPhaseNoiseOpt.
        /// </summary>
        private IIntParameter m_phaseNoiseOptState;
        private IBooleanParameter m_phaseNoiseOptAuto;
        private IEnumParameter m_triggerSource;
        private IBooleanParameter m_gateState;
        protected IRelativeAmplitudeParameter m_extGainMs;
        protected IRelativeAmplitudeParameter m_extGainBts;
        protected IRelativeAmplitudeParameter m_bbiqExtIGain;
        protected IRelativeAmplitudeParameter m_bbiqExtQGain;
        protected IEnumParameter<RadioDevice> m_radioDevice;
        private IEnumParameter m_radioStandard;
        private IRelativeAmplitudeParameter m_totalAtten;
        private IRelativeAmplitudeParameter m_elecAtten;
        private IBooleanParameter m_enableElecAtten;
        private IAmplitudeParameter m_rfInputPowerRange;
        private IEnumParameter m_preAdjustAtten;
        /// <summary>
        /// Read from the platform table in InitializeDataObject and passed to the attenuation
        /// formatter.
        /// </summary>
        private bool m_singleAtten;
        protected IEnumParameter m_bbiqIRange;
        protected IEnumParameter m_bbiqQRange;
        protected IOnOffParameter m_bbiqRangeAuto;
        private IIntParameter m_averageCounter;
        private IIntParameter m_averageNumber;
        private IBooleanParameter m_averageState;
        /// <summary>
        /// Created only when the indicator flag is set.
        /// </summary>
        private Agilent.SA.Measurements.VSA.Display.ActiveTraceIndicator _actTrace;
        /// <summary>
        /// The active-trace parameter, read only when the indicator flag is set.
        /// </summary>
        private IIntParameter _curTrace;

        /// <summary>
        /// The setter only assigns the field. Connections made earlier stay on the earlier object,
        /// though handlers read the new field when they run.
        /// </summary>
        public IBooleanParameter IFGain
        {
            get { return m_ifGain; }
            set { m_ifGain = value; }
        }

        /// <summary>
        /// Write-only. The new text shows at the next UpdateG2.
        /// </summary>
        public String DeviceStrBs
        {
            set { m_deviceStrBS = value; }
        }

        public String DeviceStrMs
        {
            set { m_deviceStrMS = value; }
        }
        #endregion

        /// <summary>
        /// result becomes false only when both IF gain forms are set, and only in that case is it
        /// passed to AssertUtil.DebugAssert.
        /// </summary>
        private void CheckIFGainState()
        {
            bool result = true;
            if (m_ifGainState != null && m_ifGain != null)
            {
                result = false;
                AssertUtil.DebugAssert("Cannot have m_ifGain and m_ifGainState at the same time!", result);
            }
        }
    }
}
