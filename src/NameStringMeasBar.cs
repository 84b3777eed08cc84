/*
 * Builds the text shown in signal analyzer measurement bars: a table of label prefixes, a WLAN bar
 * and a digital video bar, both derived from CommonMeasBar. Each bar looks up its parameters by
 * name in the DataDictionary when it is constructed and writes default or current text into
 * lettered cells. InitializeValueChangedEvents then registers handlers with an
 * EventConnectionManager and calls each one once, so the cells match current values without
 * waiting for a change. Handlers queue their cell writes through ControlsHelper.SafeBeginInvoke.
 * The digital video bar also consults a channel plan table and shows a channel number only when
 * the center frequency exactly matches that channel's frequency.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ParamFactory;
using Agilent.SA.Application.UIFramework;
using Agilent.SA.SystemInternal;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements
{
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringMeasBar
    {
        public NameStringMeasBar() { }

        /// <summary>
        /// Used by the digital video bar as the start of cell E0, followed by the formatted
        /// frequency and the channel number.
        /// </summary>
        public static readonly string CenterFreq         = "Center Freq: ";
        public static readonly string ChannelFreq        = "CH Freq: ";
        public static readonly string CarrierFreq        = "Carrier Freq: ";
        public static readonly string Fundamental        = "Fundamental Freq: ";
        /// <summary>
        /// Prefix for cell E2 in both bars, followed by the name of the radio or television
        /// standard.
        /// </summary>
        public static readonly string RadioStandard      = "Radio Std: ";
        public static readonly string RadioDevice        = "Radio Device: ";
        public static readonly string Trigger            = "Trig: ";
        public static readonly string Atten              = "Atten: ";
        public static readonly string ExtGain            = "Ext Gain: "; 
        public static readonly string Gate               = "Gate: ";
        public static readonly string Preamp             = "PREAMP";
        public static readonly string Input              = "Input: ";
        public static readonly string SigTrk             = "SIG TRK";
        public static readonly string IfGain             = "IFGain:";
        public static readonly string Profile            = "Profile:";
        public static readonly string DeviceBTS          = "BTS";
        public static readonly string DeviceBS           = "BS";
        public static readonly string DeviceMS           = "MS";
        public static readonly string IqRange            = "Rng: ";
        public static readonly string Lnp                = "LNP" ;
        public static readonly string Nfe                = "NFE" ;

    }
    [System.ComponentModel.DesignerCategory("")]
    public class CWlanMeasBar : CommonMeasBar
    {
        private System.ComponentModel.Container components = null;
        IMeasurement m_meas;

        /// <summary>
        /// Each of these four fields stays null if its parameter cannot be fetched; every handler
        /// below checks for null before reading the value.
        /// </summary>
        IEnumParameter m_radioStd;
        IBooleanParameter m_semOn;
        IBooleanParameter m_demodOn;
        IEnumParameter m_measType;

        /// <summary>
        /// Private prefixes for cells F2, G2, F1 and, for the two 802.11g cases, E2. Callers add a
        /// leading space to the value, giving text such as "Method: FAST".
        /// </summary>
        private const string TxOutput   = "TxOutputSpec:";
        private const string Demod      = "Mod Accuracy:";
        private const string TestSetting = "Method:";
        private const string RadioStd   = "Radio Std:";

        public CWlanMeasBar(IMeasurement meas, bool radioStandard, bool radioDevice, bool chFreq)
            : base(meas, radioStandard, radioDevice, chFreq)
        {
            // InitializeComponent must run before Dispose can release the container, and the
            // parameter lookups are needed before InitializeValueChangedEvents registers any
            // handler.
            m_meas = meas;
            InitializeComponent();
            m_radioStd = DataDictionary.SafeGet<IEnumParameter>("RadioStd");
            m_semOn = DataDictionary.SafeGet<IBooleanParameter>("TxOutputSpecOn");
            m_demodOn = DataDictionary.SafeGet<IBooleanParameter>("ModAccuracyOn");
            m_measType = DataDictionary.SafeGet<IEnumParameter>("MeasOptimization");

            // Placeholder text shown until the handlers run; InitializeValueChangedEvents
            // overwrites E2, F1, F2 and G2 with the current parameter values.
            CellE2 = NameStringMeasBar.RadioStandard + "802.11a";
            CellF2 = TxOutput + " OFF";
            CellG2 = Demod + " OFF";

            CellF1 = TestSetting + " FAST";
            // Cell E0 is kept empty on this bar; OnCenterFrequency_ValueChanged clears it again
            // whenever the center frequency changes.
            CellE0 = String.Empty;
        }

        protected override void Dispose(bool disposing)
        {
            // The container is only disposed on an explicit Dispose call, not from a finalizer,
            // before the base class releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            // The base registrations come first; each block below then adds one parameter and
            // calls its handler once, so the cell reflects the current value at once.
            base.InitializeValueChangedEvents(eventConnectManager);

            if (m_radioStd != null)
            {
                eventConnectManager.Add(m_radioStd, new EventHandler(OnRadioStd_ValueChanged));
                OnRadioStd_ValueChanged(m_radioStd, EventArgs.Empty);
            }

            if (m_measType != null)
            {
                eventConnectManager.Add(m_measType, new EventHandler(OnMeasType_ValueChanged));
                OnMeasType_ValueChanged(m_measType, EventArgs.Empty);
            }

            if (m_semOn != null)
            {
                eventConnectManager.Add(m_semOn, new EventHandler(OnSemStatus_ValueChanged));
                OnSemStatus_ValueChanged(m_semOn, EventArgs.Empty);
            }

            if (m_demodOn != null)
            {
                eventConnectManager.Add(m_demodOn, new EventHandler(OnDemodStatus_ValueChanged));
                OnDemodStatus_ValueChanged(m_demodOn, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Maps the radio standard enum to text in cell E2, for example W11g_DSSS gives "Radio
        /// Std:W11g-DSSS". A value matched by no case leaves E2 unchanged.
        /// </summary>
        public void OnRadioStd_ValueChanged(object sender, EventArgs e)
        {
            // The cell write is queued through SafeBeginInvoke on this control rather than done on
            // the calling thread.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if (m_radioStd != null)
                {
                    switch ((WlanModeParamFactory.RadioStd)(m_radioStd.Value))
                    {
                        case WlanModeParamFactory.RadioStd.W11a:
                            this.CellE2 = NameStringMeasBar.RadioStandard + "W11a"; break;
                        case WlanModeParamFactory.RadioStd.W11b:
                            this.CellE2 = NameStringMeasBar.RadioStandard + "W11b"; break;
                        case WlanModeParamFactory.RadioStd.W11g_OFDM:
                            this.CellE2 = RadioStd + "W11g-OFDM"; break;
                        case WlanModeParamFactory.RadioStd.W11g_DSSS:
                            this.CellE2 = RadioStd + "W11g-DSSS"; break;
                        case WlanModeParamFactory.RadioStd.W11n:
                            this.CellE2 = NameStringMeasBar.RadioStandard + "W11n"; break;
                    }
                }
                else
                    this.CellE2 = String.Empty;
            });
        }

        /// <summary>
        /// Overrides the base handler so a center frequency change leaves cell E0 empty instead of
        /// showing a frequency.
        /// </summary>
        protected override void OnCenterFrequency_ValueChanged(object sender, EventArgs e)
        {
            this.CellE0 = String.Empty;
        }

        /// <summary>
        /// Shows the optimization setting in cell F1 as FAST, Balanced or Accuracy; any other enum
        /// value keeps the previous text, and a missing parameter blanks the cell.
        /// </summary>
        public void OnMeasType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if (m_measType != null)
                {
                    switch ((WlanModeParamFactory.MeasOptimization)(m_measType.Value))
                    {
                        case WlanModeParamFactory.MeasOptimization.Fast :
                            this.CellF1 = TestSetting + " FAST"; break;
                        case WlanModeParamFactory.MeasOptimization.Balanced:
                            this.CellF1 = TestSetting + " Balanced"; break;
                        case WlanModeParamFactory.MeasOptimization.Accuracy:
                            this.CellF1 = TestSetting + " Accuracy"; break;
                     }
                }
                else
                    this.CellF1 = String.Empty;
            });
        }

        /// <summary>
        /// Writes ON or OFF into cell F2; if the parameter is missing, nothing is written and the
        /// constructor's OFF text remains.
        /// </summary>
        public void OnSemStatus_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if (m_semOn != null)
                {
                    if (m_semOn.Value == true)
                        this.CellF2 = TxOutput + " ON";
                    else
                        this.CellF2 = TxOutput + " OFF";
                }
            });
        }

        /// <summary>
        /// Writes ON or OFF into cell G2 in the same way; a missing parameter leaves the
        /// constructor's OFF text in place.
        /// </summary>
        public void OnDemodStatus_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if (m_demodOn != null)
                {
                    if (m_demodOn.Value == true)
                        this.CellG2 = Demod + " ON";
                    else
                        this.CellG2 = Demod + " OFF";
                }
            });
        }

    }
    [System.ComponentModel.DesignerCategory("")]
    public class DigitalVideoCommonMeasBar : CommonMeasBar
    {
        private System.ComponentModel.Container components = null;
        IMeasurement m_meas;
        /// <summary>
        /// Standard name such as "DVB", "DTMB", "ISDB-T", "CMMB" or "DCTV"; InitializeDataObjects
        /// and the E2 wording compare against these exact strings.
        /// </summary>
        String m_dtvStd;
        /// <summary>
        /// When true, InitializeMeasBar writes the device type into cell G2; constructors that do
        /// not set it leave it false.
        /// </summary>
        Boolean m_usingDeviceType;
        /// <summary>
        /// When false, cell B3 is blanked and the IF gain parameters are removed from the event
        /// manager.
        /// </summary>
        Boolean m_bIFGain ;

        /// <summary>
        /// The IF gain fields stay null when the DataDictionary has no such entry.
        /// </summary>
        private IBooleanParameter m_ifGain          = null;                                              
        private IBooleanParameter m_ifGainAuto      = null;                                              
        private IEnumParameter m_radioStd           = null;
        private IEnumParameter m_modType            = null;
        private IEnumParameter m_deviceType         = null;
        /// <summary>
        /// The channel number, the center frequency and the seven channel table selectors together
        /// determine the channel number shown in cell E0.
        /// </summary>
        private IDoubleParameter m_ChanNum          = null;
        private IFrequencyParameter m_CF            = null;
        private IEnumParameter m_ChanTableName      = null;
        private IEnumParameter m_NTSCMTableName     = null;
        private IEnumParameter m_NTSCJTableName     = null;
        private IEnumParameter m_PALMTableName      = null;
        private IEnumParameter m_PALITableName      = null;
        private IEnumParameter m_PALBGTableName     = null;
        private IEnumParameter m_PALDKTableName     = null;
        /// <summary>
        /// Created at the end of InitializeDataObjects; if an exception is logged before that point
        /// it stays null.
        /// </summary>
        private DVBUtilities m_DVBUtilities         = null;

        /// <summary>
        /// Shows IF gain and hides the device type; all three full constructors run
        /// InitializeComponent, InitializeDataObjects and InitializeMeasBar in that order, because
        /// the cell text needs the fetched parameters.
        /// </summary>
        public DigitalVideoCommonMeasBar(IMeasurement meas, String dtvStd, bool radioStandard, bool useExtGainBtsMs, bool chFreq, bool radioDevice)
           : base(meas, radioStandard, useExtGainBtsMs, radioDevice, chFreq)
        {
            m_meas = meas;
            m_dtvStd = dtvStd;
            m_bIFGain = true;
            m_usingDeviceType = false;
            InitializeComponent();
            InitializeDataObjects();
            InitializeMeasBar();
        }

        /// <summary>
        /// As the IF gain constructor; the CMMB screens also ask for the cable loss unit and the
        /// tilt bandwidth, which this bar keeps but has no cells for. Callers name these two.
        /// </summary>
        public DigitalVideoCommonMeasBar(IMeasurement meas, String dtvStd, bool radioStandard, bool useExtGainBtsMs, bool chFreq, bool radioDevice, bool cableLossUnit, bool tiltBandwidth, bool ifGain = true)
            : this(meas, dtvStd, radioStandard, useExtGainBtsMs, chFreq, radioDevice, ifGain)
        {
            // These are only stored and exposed through the two read-only properties; no cell of
            // this bar uses them.
            CableLossUnit = cableLossUnit;
            TiltBandwidth = tiltBandwidth;
        }

        public bool CableLossUnit { get; private set; }
        public bool TiltBandwidth { get; private set; }

        /// <summary>
        /// Lets the caller hide the IF gain cell; m_usingDeviceType is not assigned here, so the
        /// device type cell stays empty in InitializeMeasBar.
        /// </summary>
        public DigitalVideoCommonMeasBar(IMeasurement meas, String dtvStd, bool radioStandard, bool useExtGainBtsMs, bool chFreq, bool radioDevice, bool ifGain)
            : base(meas, radioStandard, useExtGainBtsMs, radioDevice, chFreq)
        {
            m_meas = meas;
            m_dtvStd = dtvStd;
            m_bIFGain = ifGain;
            InitializeComponent();
            InitializeDataObjects();
            InitializeMeasBar();
        }

        /// <summary>
        /// The only constructor that can turn on the device type cell.
        /// </summary>
        public DigitalVideoCommonMeasBar(IMeasurement meas, String dtvStd, bool radioStandard, bool useExtGainBtsMs, bool chFreq, bool radioDevice, bool ifGain, bool deviceType)
            : base(meas, radioStandard, useExtGainBtsMs, radioDevice, chFreq)
        {
            m_meas = meas;
            m_dtvStd = dtvStd;
            m_bIFGain = ifGain;
            m_usingDeviceType = deviceType;
            InitializeComponent();
            InitializeDataObjects();
            InitializeMeasBar();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Writes the initial text of cells A3 style, E0, E2, F2, G2 and B3 from the current
        /// parameter values; it is called from the constructors and again at the end of
        /// InitializeValueChangedEvents.
        /// </summary>
        private void InitializeMeasBar()
        {
             
                this.CellA3Style = System.Drawing.FontStyle.Bold;
                // Gives text such as "CH Freq: " plus the formatted frequency, then "(CH Num: 5)"
                // or "(CH Num: ---)". Unlike UpdateCenterFrequencyAnnot, no digit grouping or
                // space is inserted before the channel part.
                CellE0 = NameStringMeasBar.ChannelFreq + m_centerFrequency.FormattedValue +
                         NameStringDVBMeasBar.CHAN + GetChanNumString() + ")";
                if (m_radioStd != null)
                {
                    // For DCTV the enum value is shown under a display name: J83A and any
                    // unmatched value as DVB-C, J83B as J.83/B, J83C as J.83/C. Other standards
                    // show the enum value as text.
                    if (m_dtvStd == "DCTV" && m_radioStd.Value.ToString() == "J83A")
                    {
                        CellE2 = NameStringMeasBar.RadioStandard + "DVB-C";
                    }
                    else if (m_dtvStd == "DCTV" && m_radioStd.Value.ToString() == "J83B")
                    {
                        CellE2 = NameStringMeasBar.RadioStandard + "J.83/B";
                    }
                    else if (m_dtvStd == "DCTV" && m_radioStd.Value.ToString() == "J83C")
                    {
                        CellE2 = NameStringMeasBar.RadioStandard + "J.83/C";
                    }
                    else if (m_dtvStd == "DCTV")
                    {
                        CellE2 = NameStringMeasBar.RadioStandard + "DVB-C";
                    }
                    else
                    {
                        CellE2 = NameStringMeasBar.RadioStandard + m_radioStd.Value.ToString();
                    }
                }
                else
                {
                    // Without a radio standard parameter, as for DTMB and CMMB, the standard name
                    // itself is shown, for example "Radio Std: CMMB".
                    CellE2 = NameStringMeasBar.RadioStandard + m_dtvStd;
                }
                if (null != m_modType)
                {
                    CellF2 = "Mod Format: " + m_modType.Value.ToString();
                }

                if (m_usingDeviceType== true)
                {

                    // Device Type
                    if (m_dtvStd != "CMMB" || m_meas.Name != "EVM")
                    {
                        CellG2 = "Device: " + m_deviceType.Value.ToString();
                    }
                }
                else
                {
                    CellG2 = string.Empty;
                }


                // With IF gain hidden, cell B3 is cleared; the matching event removal happens in
                // InitializeValueChangedEvents.
                if (false == m_bIFGain)
                {
                    CellB3 = "";
                }             
        }

        /// <summary>
        /// Fetches the parameters this bar reads. Any exception is logged and swallowed, so
        /// construction continues with whichever fields were assigned before the failure.
        /// </summary>
        protected void InitializeDataObjects()
        {
            try
            {
                if (DataDictionary.Contains("IFGain"))
                {
                    m_ifGain = DataDictionary.SafeGet<IBooleanParameter>("IFGain");
                }
                if (DataDictionary.Contains("IFGainAuto")) // Not available in ADS mode
                {
                    m_ifGainAuto = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
                }


                // Only the listed standards fetch standard-specific parameters; an unlisted name
                // fetches none and so shows its own name in cell E2.
                switch (m_dtvStd)
                {
                    case "DVB":
                        m_radioStd = DataDictionary.SafeGet<IEnumParameter>("Radio Std");
                        break;
                    case "DTMB":
                        m_modType = DataDictionary.SafeGet<IEnumParameter>("ModType");
                        m_deviceType = DataDictionary.SafeGet<IEnumParameter>("Device Type");
                        break;
                    case "ISDB-T":
                        m_radioStd = DataDictionary.SafeGet<IEnumParameter>("Radio Std");
                        break;
                    case "CMMB":
                        m_deviceType = DataDictionary.SafeGet<IEnumParameter>("Device Type");
                        break;
                    case "DCTV":
                        m_radioStd = DataDictionary.SafeGet<IEnumParameter>("Radio Std");
                        m_modType = DataDictionary.SafeGet<IEnumParameter>("Demod Type");
                        break;
                }

                // The channel plan parameters are fetched for every standard.
                m_ChanNum = DataDictionary.SafeGet<IDoubleParameter>("DVB Channel Number");
                m_CF = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
                m_ChanTableName = DataDictionary.SafeGet<IEnumParameter>("DVB Channel Table");
                m_NTSCMTableName = DataDictionary.SafeGet<IEnumParameter>("DVB NTSC-M Table");
                m_NTSCJTableName = DataDictionary.SafeGet<IEnumParameter>("DVB NTSC-J Table");
                m_PALMTableName = DataDictionary.SafeGet<IEnumParameter>("DVB Pal-M Table");
                m_PALITableName = DataDictionary.SafeGet<IEnumParameter>("DVB Pal-I Table");
                m_PALBGTableName = DataDictionary.SafeGet<IEnumParameter>("DVB Pal-B/G Table");
                m_PALDKTableName = DataDictionary.SafeGet<IEnumParameter>("DVB Pal-D/K Table");

                m_DVBUtilities = new DVBUtilities();

            }
            catch (Exception ex)
            {
                // Errors are published to the message log under this method's name instead of
                // being rethrown.
                MessageLogger.Instance.Publish("DigitalVideoCommonMeasBar.InitializeDataObject", EventLogEntryType.Error, ex.Message.ToString());
            }
        }
        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);

            // When IF gain is hidden, the IF gain parameters are detached from the manager after
            // the base class has connected its handlers.
            if (false == m_bIFGain)
            {
                if (m_ifGain != null)
                {
                    eventConnectManager.Remove(m_ifGain);
                }

                if (m_ifGainAuto != null)
                {
                    eventConnectManager.Remove(m_ifGainAuto);
                }
            }

            // Later changes go to OnRadioStd_ValueChanged, while the initial refresh calls
            // OnRadioStandard_ValueChanged.
            if (m_radioStd != null)
            {
                eventConnectManager.Add(m_radioStd, new EventHandler(OnRadioStd_ValueChanged));
                OnRadioStandard_ValueChanged(m_radioStd, EventArgs.Empty);

            }

            if (m_modType != null)
            {
                eventConnectManager.Add(m_modType, new EventHandler(OnModType_ValueChanged));
                OnModType_ValueChanged(m_modType, EventArgs.Empty);
            }

            if (m_deviceType != null)
            {
                eventConnectManager.Add(m_deviceType, new EventHandler(OnDeviceType_ValueChanged));
                OnDeviceType_ValueChanged(m_deviceType, EventArgs.Empty);
            }

            // All channel plan inputs share one handler, since any of them can change which
            // channel matches; they are only connected when the center frequency parameter exists.
            if (m_CF != null)
            {
                eventConnectManager.Add(m_CF, new EventHandler(OnCFChanTable_ValueChanged));
                eventConnectManager.Add(m_ChanTableName, new EventHandler(OnCFChanTable_ValueChanged));
                eventConnectManager.Add(m_NTSCMTableName, new EventHandler(OnCFChanTable_ValueChanged));
                eventConnectManager.Add(m_NTSCJTableName, new EventHandler(OnCFChanTable_ValueChanged));
                eventConnectManager.Add(m_PALMTableName, new EventHandler(OnCFChanTable_ValueChanged));
                eventConnectManager.Add(m_PALITableName, new EventHandler(OnCFChanTable_ValueChanged));
                eventConnectManager.Add(m_PALBGTableName, new EventHandler(OnCFChanTable_ValueChanged));
                eventConnectManager.Add(m_PALDKTableName, new EventHandler(OnCFChanTable_ValueChanged));
                eventConnectManager.Add(m_ChanNum, new EventHandler(OnCFChanTable_ValueChanged));
                OnCFChanTable_ValueChanged(m_CF, EventArgs.Empty);
            }
            // Rewrites the cells from the current values after all handlers are connected.
            InitializeMeasBar();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Load"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Applies the digit-grouped frequency and channel text once the control has loaded,
            // replacing the ungrouped E0 text from InitializeMeasBar.
            UpdateCenterFrequencyAnnot();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Paint"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Repeats the E2 wording of InitializeMeasBar for DCTV. For other standards the value is
        /// shown only when the parameter exists and the inherited m_enableRadioStandard flag is
        /// set; otherwise E2 is cleared.
        /// </summary>
        public void OnRadioStd_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if (m_dtvStd == "DCTV" && m_radioStd.Value.ToString() == "J83A")
                {
                    CellE2 = NameStringMeasBar.RadioStandard + "DVB-C";
                }
                else if (m_dtvStd == "DCTV" && m_radioStd.Value.ToString() == "J83B")
                {
                    CellE2 = NameStringMeasBar.RadioStandard + "J.83/B";
                }
                else if (m_dtvStd == "DCTV" && m_radioStd.Value.ToString() == "J83C")
                {
                    CellE2 = NameStringMeasBar.RadioStandard + "J.83/C";
                }
                else if (m_dtvStd == "DCTV")
                {
                    CellE2 = NameStringMeasBar.RadioStandard + "DVB-C";
                }
                else if (m_radioStd != null && m_enableRadioStandard == true)
                {
                    CellE2 = NameStringMeasBar.RadioStandard + m_radioStd.Value.ToString();
                }
                else
                {
                    CellE2 = String.Empty;
                }
            });
        }

        /// <summary>
        /// Shows the modulation or demodulation type in cell F2 as "Mod Format: " plus the value,
        /// or clears it when the parameter is missing.
        /// </summary>
        public void OnModType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if (m_modType != null)
                {
                    CellF2 = "Mod Format: " + m_modType.Value.ToString();
                }
                else
                {
                    CellF2 = String.Empty;
                }
            });
        }

        /// <summary>
        /// Keeps the CMMB EVM exclusion but, unlike InitializeMeasBar, does not check
        /// m_usingDeviceType, so once connected it fills G2 whenever the parameter exists.
        /// </summary>
        public void OnDeviceType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if (m_dtvStd != "CMMB" || m_meas.Name != "EVM")
                {
                    if (m_deviceType != null)
                    {
                        CellG2 = "Device: " + m_deviceType.Value.ToString();
                    }
                    else
                        CellG2 = String.Empty;
                }
            });
        }

        /// <summary>
        /// Handles changes to the center frequency, the channel number or any channel table by
        /// recomputing cell E0.
        /// </summary>
        protected void OnCFChanTable_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdateCenterFrequencyAnnot();
            });
        }

        /// <summary>
        /// Produces text such as "CH Freq: " plus the digit-grouped frequency, a space, "(CH Num:
        /// ", the channel string and ")".
        /// </summary>
        private void UpdateCenterFrequencyAnnot()
        {
            // CF
            string freqtempst = m_centerFrequency.FormattedValue;
            freqtempst = m_DVBUtilities.InsertSpaceEveryThreeDigit(freqtempst);
            CellE0 = NameStringMeasBar.ChannelFreq + freqtempst + " " + NameStringDVBMeasBar.CHAN + GetChanNumString() + ")";
        }

        /// <summary>
        /// Returns the channel number only when the current center frequency equals that channel's
        /// frequency in the active plan, "---" when it does not, and an empty string when there is
        /// no channel number parameter or the channel lies outside the plan.
        /// </summary>
        private string GetChanNumString()
        {
            string retstr = "";
            if (m_ChanNum != null)
            {
                Hashtable table = new Hashtable();
                string TableName = "";
                // DVBUtilities fills the table and the active table name; entries are keyed by the
                // table name followed by a dot and a field name or channel number.
                m_DVBUtilities.GetPlanTable(DataDictionary, ref table, ref TableName);
                // The channel number is rounded up, so 30.2 becomes 31.
                int chan = (int)Math.Ceiling(m_ChanNum.Value);
                if (table != null && table.ContainsKey(TableName + "." + DVBUtilities.Name_StartChan) && table.ContainsKey(TableName + "." + DVBUtilities.Name_ChanNum))
                {
                    int startChan = (int)table[TableName + "." + DVBUtilities.Name_StartChan];
                    // The upper bound is start plus count and the check below is inclusive: with
                    // start 21 and count 49, channels 21 to 70 pass, so 70 is also looked up.
                    int endChan = (int)table[TableName + "." + DVBUtilities.Name_StartChan] + (int)table[TableName + "." + DVBUtilities.Name_ChanNum];
                    if (chan >= startChan && chan <= endChan)
                    {
                        // The cast assumes each channel entry is itself a Hashtable; a missing
                        // entry gives null and leads to "---".
                        Hashtable planTable = (Hashtable)table[TableName + "." + chan.ToString()];
                        if (planTable == null || m_CF == null)
                        {
                            retstr = "---";
                        }
                        else if (planTable.ContainsKey(TableName + "." + chan.ToString() + "." + DVBUtilities.Name_ChanCF))
                        {
                            // Exact equality between the center frequency and the plan's channel
                            // frequency: 474000000 against 474000000 shows the channel, while any
                            // offset, even 1 Hz, shows "---".
                            if (m_CF.Value == (double)planTable[TableName + "." + chan.ToString() + "." + DVBUtilities.Name_ChanCF])
                            {
                                retstr = chan.ToString();
                            }
                            else
                            {
                                retstr = "---";
                            }
                        }
                        else
                        {
                            retstr = "---";
                        }
                    }
                }
                else
                {
                    // A missing start or count entry for the active table also yields "---", while
                    // a channel outside the range leaves the empty string.
                    retstr = "---";
                }
            }
            return retstr;
        }

        [System.ComponentModel.DesignerCategory("")]
        internal class NameStringDVBMeasBar
        {
            public NameStringDVBMeasBar() { }
            public static readonly string CHAN = "(CH Num: ";
         
        }
    }
}
