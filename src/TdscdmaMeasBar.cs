/*
 * Drives the TD-SCDMA measurement bar. It puts the standard text in cell E2, blanks the IF-gain
 * cell B3 when IF gain is turned off, and keeps cell F2 showing the analysed timeslot. The
 * constructors store the IF-gain and burst-type flags, look up the timeslot parameters in the data
 * dictionary, and fill the fixed cells. InitializeValueChangedEvents then hooks the timeslot
 * parameters to handlers that each send adjustTimeSlot through ControlsHelper.SafeBeginInvoke. It
 * also calls each handler once, so F2 matches the current values straight away.
 */
namespace Agilent.SA.Measurements
{
#pragma warning disable 1591

    using System;
    using System.Windows.Forms;
    using Agilent.SA.Application;
    using Agilent.SA.Utils;
    using Agilent.SA.SystemInternal;
    using Keysight.SA.Data;

    [System.ComponentModel.DesignerCategory("")]
    public class TdscdmaMeasBar : CommonMeasBar
    {

        #region Private Members...
        /// <summary>
        /// Display names indexed by the Analysis TimeSlot enum value; its nine entries limit that
        /// value to 0 through 8, e.g. value 1 gives "DwPTS".
        /// </summary>
        string[] m_strTimeSlot = new string[] { "TS0", "DwPTS", "UpPTS", "TS1", "TS2", "TS3", "TS4", "TS5", "TS6" };
        private System.ComponentModel.Container components = null;
        IMeasurement m_meas = null;
        /// <summary>
        /// False leaves cell B3 blank and takes the IF-gain parameters out of the event manager.
        /// </summary>
        private bool m_bIFGain = true;
        /// <summary>
        /// False keeps cell F2 empty whatever timeslot is chosen.
        /// </summary>
        private bool m_bBurstType = true;

        private Keysight.SA.Data.IEnumParameter m_analysisTimeslot;
        private Keysight.SA.Data.IBooleanParameter m_ifGain;
        private Keysight.SA.Data.IBooleanParameter m_ifGainAuto;
        private Keysight.SA.Data.IBooleanParameter m_measBarShowTimeSlot;
        private Keysight.SA.Data.IIntParameter m_diaplayTSCount;
        #endregion

        #region public member methods from EM Application type...
        /// <summary>
        /// Both flags default to true here; they are set before InitializeMeasBar runs because it
        /// reads m_bIFGain.
        /// </summary>
        public TdscdmaMeasBar(IMeasurement meas, bool radioStandard, bool useExtGainBtsMs, bool chFreq, bool radioDevice)
            : base(meas, radioStandard, useExtGainBtsMs, radioDevice, chFreq)
        {
            m_meas = meas;
            m_bIFGain = true;
            m_bBurstType = true;
            InitializeComponent();
            InitializeDataObjects();
            InitializeMeasBar();
        }

        /// <summary>
        /// Same as the first constructor, but the caller chooses whether the IF-gain cell is kept.
        /// </summary>
        public TdscdmaMeasBar(IMeasurement meas, bool radioStandard, bool useExtGainBtsMs, bool chFreq, 
            bool radioDevice, bool ifGain)
            : base(meas, radioStandard, useExtGainBtsMs, radioDevice, chFreq)
        {
            m_meas = meas;
            m_bIFGain = ifGain;
            m_bBurstType = true;
            InitializeComponent();
            InitializeDataObjects();
            InitializeMeasBar();
        }

        /// <summary>
        /// Also lets the caller turn off the timeslot text by passing burstType false.
        /// </summary>
        public TdscdmaMeasBar(IMeasurement meas, bool radioStandard, bool useExtGainBtsMs, bool chFreq, 
            bool radioDevice, bool ifGain, bool burstType)
            : base(meas, radioStandard, useExtGainBtsMs, radioDevice, chFreq)
        {
            m_meas = meas;
            m_bIFGain = ifGain;
            m_bBurstType = burstType;
            InitializeComponent();
            InitializeDataObjects();
            InitializeMeasBar();
        }

        // Required for designer support
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        private void InitializeMeasBar()
        {
            //-- Standard;
            CellE2 = NameStringMeasBar.RadioStandard + "TD-SCDMA";
            // Runs from the constructor and again at the end of InitializeValueChangedEvents, so
            // B3 is blanked again after the base wiring.
            if (!m_bIFGain)
            {
                CellB3 = "";
            }
        }

        #region common methods
        protected void InitializeDataObjects()
        {
            // The lookups run in order, so if one throws, the catch only logs the message and
            // every field after it stays null; the event wiring skips null fields.
            try
            {
                m_analysisTimeslot = DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Analysis TimeSlot");
                m_ifGain = DataDictionary.SafeGetIfExists<Keysight.SA.Data.IBooleanParameter>("IFGain");
                m_ifGainAuto = DataDictionary.SafeGetIfExists<Keysight.SA.Data.IBooleanParameter>("IFGainAuto");
                m_measBarShowTimeSlot = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("MeasBar Show TimeSlot");
                m_diaplayTSCount = DataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("DisplayTimeSlotCount");
            }
            catch (Exception objExcep)
            {
                MessageLogger.Instance.Publish("TdscdmaMeasBar.InitializeDataObject", System.Diagnostics.EventLogEntryType.Error, objExcep.Message.ToString());
            }
        }

        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);

            System.EventHandler eventHandler;

            //-- Analysis Timeslot;
            if (m_analysisTimeslot != null)
            {
                eventHandler = new System.EventHandler(this.OnAnalysisTimeslot_ValueChanged);
                eventConnectManager.Add(m_analysisTimeslot, eventHandler);
                // Calling the handler right after registering fills F2 from the current value
                // instead of waiting for the first change.
                OnAnalysisTimeslot_ValueChanged(m_analysisTimeslot, EventArgs.Empty);
            }
            // IF Gain
            if (!m_bIFGain)
            {
                // With IF gain off, whatever the manager holds for the IF-gain parameters after
                // the base call is removed, but only for parameters that were found.
                if (m_ifGain != null)
                    eventConnectManager.Remove(m_ifGain);
                if (m_ifGainAuto != null)
                    eventConnectManager.Remove(m_ifGainAuto);
            }
            if (m_measBarShowTimeSlot != null)
            {
                eventHandler = new System.EventHandler(this.OnMeasBarShowTimeSlot_ValueChanged);
                eventConnectManager.Add(m_measBarShowTimeSlot, eventHandler);
                OnMeasBarShowTimeSlot_ValueChanged(m_measBarShowTimeSlot, EventArgs.Empty);
            }

            if (m_diaplayTSCount != null)
            {
                eventHandler = new System.EventHandler(this.OnMeasBarShowTimeSlotCount_ValueChanged);
                eventConnectManager.Add(m_diaplayTSCount, eventHandler);
                OnMeasBarShowTimeSlotCount_ValueChanged(m_diaplayTSCount, EventArgs.Empty);
            }

            InitializeMeasBar();
        }

        /// <summary>
        /// All three handlers do the same work: they pass adjustTimeSlot to
        /// ControlsHelper.SafeBeginInvoke with this bar instead of writing F2 directly.
        /// </summary>
        private void OnAnalysisTimeslot_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                adjustTimeSlot();
            });
        }

        private void OnMeasBarShowTimeSlot_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                adjustTimeSlot();
            });
        }

        private void OnMeasBarShowTimeSlotCount_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                adjustTimeSlot();
            });
        }

        /// <summary>
        /// Chooses the F2 text. Without the MeasBar Show TimeSlot parameter, or for any measurement
        /// other than PST or Power vs time, burst type alone decides. For those two, the show flag
        /// must also be true, and a display count above 1 is added in brackets.
        /// </summary>
        private void adjustTimeSlot()
        {
            if (null == m_measBarShowTimeSlot)
            {
                if (m_bBurstType)
                {
                    // Example: an Analysis TimeSlot value of 3 indexes "TS1", giving "Timeslot:
                    // TS1".
                    CellF2 = "Timeslot: " + m_strTimeSlot[(int)m_analysisTimeslot.Value];
                }
                else
                {
                    CellF2 = "";
                }
            }
            else
            {
                if (m_meas.Name == "PST" || m_meas.Name == "Power vs time")
                {
                    if (m_measBarShowTimeSlot.Value)
                    {
                        if (m_bBurstType)
                        {
                            // Example: timeslot value 0 with a count of 4 gives "Timeslot:
                            // TS0(4)"; a count of 1 or less drops the bracket.
                            if (m_diaplayTSCount.Value > 1)
                            {
                                CellF2 = "Timeslot: " + m_strTimeSlot[(int)m_analysisTimeslot.Value] + "(" + m_diaplayTSCount.Value.ToString() + ")";
                            }
                            else
                            {
                                CellF2 = "Timeslot: " + m_strTimeSlot[(int)m_analysisTimeslot.Value];
                            }
                        }
                        else
                        {
                            CellF2 = "";
                        }
                    }
                    else
                    {
                        CellF2 = "";
                    }
                }
                else
                {
                    if (m_bBurstType)
                    {
                        CellF2 = "Timeslot: " + m_strTimeSlot[(int)m_analysisTimeslot.Value];
                    }
                    else
                    {
                        CellF2 = "";
                    }
                }
            }
        }
        #endregion
    }
#pragma warning restore 1591

}
