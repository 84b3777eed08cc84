/*
 * Reads Bluetooth transmit and band-power results from a shared data dictionary and turns them
 * into text for a ResultMetrics display. The constructor builds the display, fetches every
 * parameter once by key, then subscribes to the dirty-marker parameter. Each UpdateResults call
 * holds DataObject.SyncRoot while it formats the scalar results, shows "NULL" for NaN, negative or
 * sentinel values, and hands per-channel band-power strings to the display. ConnectEvents and
 * DisconnectEvents attach and detach the view-select and resize handlers as a pair, and
 * dirty-marker changes are posted to the control's thread before the display is touched.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Utils; // for ControlsHelper
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;


namespace Agilent.SA.Measurements.IbspMeasurement
{
    /// <summary>
    /// The control keeps references to parameters owned by the dictionary passed to the constructor
    /// and only reads them, apart from its own scratch parameters used for formatting.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class MetricsControl : ResultControl
    {
        #region Public Properties

        /// <summary>
        /// Source of every parameter reference; it is read only while InitializeDataObjects runs.
        /// </summary>
        IDataDictionary m_data;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public MetricsControl(IDataDictionary dd)
        {
            // Must be assigned before InitializeDataObjects, which looks up every parameter
            // through it.
            m_data = dd;

            // Initialize UI components
            InitializeComponent();
            // InitializeComponent runs first because it creates m_resultsMetricsDisplay, which the
            // next lines use. InitializeDataObjects must also run before the event hookup, since
            // it sets m_IsDirty.
            InitializeDataObjects();

            // Link DataDisplaySpecificResults component into a ResultControl
            DefaultMetrics = (MetricsDisplayBase)m_resultsMetricsDisplay;
            // Listen to value changed events to get dirty markers
            EventConnectionManager.Add(m_IsDirty, DirtyMarker_ValueChanged);

        }

        /// <summary>
        /// Looks each parameter up by key, mostly through SafeGet and in a few cases through the
        /// plain indexer. It also creates the local scratch parameters that only format derived
        /// values.
        /// </summary>
        private void InitializeDataObjects()
        {
            // Get reference to the single DirtyMarker object

            m_IsDirty = (IBooleanParameter)m_data.SafeGet("DirtyMarker");
            // Create measurement specific results


            m_tempPos500kHzTxPower = new DoubleParameter();
            // Holds the positive-offset power relative to the reference power so it shows with two
            // decimals and a "dBc" suffix.
            m_tempPos500kHzTxPower.FormatString = "{0:F2}";
            m_tempPos500kHzTxPower.FormattedValueSuffix = "dBc";
            m_tempNeg500kHzTxPower = new DoubleParameter();
            m_tempNeg500kHzTxPower.FormatString = "{0:F2}";
            m_tempNeg500kHzTxPower.FormattedValueSuffix = "dBc";
            // The channel index is read as a double and rounded for display in UpdateMetrics.
            m_TxRefIndex = (IDoubleParameter)m_data.SafeGet("ChannelNum");
            m_CenterFrequency = (IFrequencyParameter)m_data.SafeGet("Center Frequency");
            m_Geography = (IEnumParameter)m_data.SafeGet("Geography");
            m_TxRefPower = (IAmplitudeParameter)m_data.SafeGet("MaxTxRefPower");
            m_Pos500kHzTxPower = (IRelativeAmplitudeParameter)m_data.SafeGet("MaxPos500kHzTxPower");
            m_Neg500kHzTxPower = (IRelativeAmplitudeParameter)m_data.SafeGet("MaxNeg500kHzTxPower");
            m_NumOfExceptions = (IIntParameter)m_data.SafeGet("MaxNumOfExceptions");
            m_GuardPosition = (ITimeParameter)m_data.SafeGet("GuardPosition");
            m_TimeOffset = (ITimeParameter)m_data.SafeGet("TimeOffset");
            m_MeasTime = (ITimeParameter)m_data.SafeGet("MeasTime");
            //Bandpower items
            m_BandPower = (SAListParameter<double>)m_data.SafeGet("BandPowers");
            m_LimitBandPower = (SAListParameter<float>)m_data.SafeGet("LimitBandPowers");
            m_BandPowerLimitTest = (SAListParameter<float>)m_data.SafeGet("BandPowersLimitTest");
            // These two frequencies bound the band-power channel range, which UpdateMetrics
            // divides into 1 MHz channels.
            m_BandPowersStartFreq = (IFrequencyParameter)m_data["BandPowersStartFreq"];
            m_BandPowersStopFreq = (IFrequencyParameter)m_data["BandPowersStopFreq"];

            // UpdateMetrics checks these limit-test references for null before using them.
            m_Pos500kHzLimitTest = (IEnumParameter)m_data["Pos500kHzLimitTest"];
            m_Neg500kHzLimitTest = (IEnumParameter)m_data["Neg500kHzLimitTest"];
            m_CurrentBurst = m_data.SafeGet<IIntParameter>("CurrentBurst");
            m_ViewSelect = (IEnumParameter)m_data.SafeGet(SAMParameterNameString.ViewSelect);

            // A single scratch amplitude reused for every band-power and limit value, so each
            // number is formatted as "{0:F2}dBm".
            m_TempPower = new AmplitudeParameter();
            m_TempPower.Key = "TempPower";
            m_TempPower.FormatString = "{0:F2}dBm";
            m_TempPower.FormattedValue = "-40.0 dBm";
        }
        #region IDisposable Members

        // flag to know if Dispose has already been called
        bool m_isDisposed;
        protected override void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls harmless, because the display and components are
            // released only once.
            if (m_isDisposed) { return; }

            if (disposing)
            {
                // free managed resources
                if (components != null)
                {
                    components.Dispose();
                }
                if (m_resultsMetricsDisplay != null)
                {
                    m_resultsMetricsDisplay.Dispose();
                }

            }
            // These references are cleared on both the disposing and finalizer paths before the
            // base class is disposed.
            components = null;
            // Free global variables
            m_resultsMetricsDisplay = null;
            base.Dispose(disposing);

            // Set flag to know what has been disposed
            m_isDisposed = true;

        }
        #endregion

        #region IBspMeasurement Member Variables

        // References to Data Objects:
        IBooleanParameter m_IsDirty;

        // Display object references
        IDoubleParameter m_TxRefIndex;
        IFrequencyParameter m_CenterFrequency;
        IEnumParameter m_Geography;
        IAmplitudeParameter m_TxRefPower;
        IRelativeAmplitudeParameter m_Pos500kHzTxPower;
        IRelativeAmplitudeParameter m_Neg500kHzTxPower;
        IDoubleParameter m_tempPos500kHzTxPower;
        IDoubleParameter m_tempNeg500kHzTxPower;
        SAListParameter<double> m_BandPower;
        SAListParameter<float> m_LimitBandPower;
        SAListParameter<float> m_BandPowerLimitTest;
        IFrequencyParameter m_BandPowersStartFreq;
        IFrequencyParameter m_BandPowersStopFreq;
        IEnumParameter m_Pos500kHzLimitTest;
        IEnumParameter m_Neg500kHzLimitTest;
        IIntParameter m_NumOfExceptions;
        IAmplitudeParameter m_TempPower;
        ITimeParameter m_GuardPosition;
        ITimeParameter m_TimeOffset;
        ITimeParameter m_MeasTime;
        IIntParameter m_CurrentBurst;

        IEnumParameter m_ViewSelect;

        /// <summary>
        /// String used for "NULL" values
        /// </summary>
        string m_nullValue = "NULL";
        #endregion

        #region Update / Display

        #region Overrides of ResultControl


        /// <summary>
        /// Formats all metrics and then invalidates the display so the new strings are drawn;
        /// UpdatePassFail currently adds nothing.
        /// </summary>
        public void UpdateResults()
        {

            UpdateMetrics();
            UpdatePassFail();
            m_resultsMetricsDisplay.Invalidate();  // upper right graph needs update
        }

        void UpdateMetrics()
        {
            // Every parameter and list below is read while holding DataObject.SyncRoot, so one
            // update sees a consistent set of values.
            lock (DataObject.SyncRoot)
            {
                int packetType = m_CurrentBurst.Value;
                if (double.IsNaN(m_TxRefIndex.Value))
                {
                    m_resultsMetricsDisplay.TxRefIndex = m_nullValue;
                }
                else
                {
                    // Rounds half up. For example, 3.5 floors to 3 with a remainder of 0.5, giving
                    // 4, while 3.49 stays 3, and -0.5 floors to -1 and then becomes 0.
                    int refIndex = (int)Math.Floor(m_TxRefIndex.Value);
                    if (m_TxRefIndex.Value - refIndex >= 0.5)
                    {
                        refIndex++;
                    }
                    m_resultsMetricsDisplay.TxRefIndex = refIndex.ToString();
                }
                // A negative reference index, or a power below -998, is treated as no result and
                // shown as "NULL".
                if (double.IsNaN(m_TxRefPower.Value) || m_TxRefIndex.Value < 0 || m_TxRefPower.Value < -998)
                {
                    m_resultsMetricsDisplay.TxRefPower = m_nullValue;
                }
                else
                {
                    m_resultsMetricsDisplay.TxRefPower = m_TxRefPower.FormattedValue;
                }


                // Counts 1 MHz channels in the band-power range, with truncation. For example,
                // 2.400e9 to 2.410e9 gives 10, so the top index is 9.
                int numChans = (int)((m_BandPowersStopFreq.Value - m_BandPowersStartFreq.Value) / 1000000.0);

                // The positive offset is blank ("NULL") when the reference channel is the top
                // index numChans - 1 or is negative.
                if (double.IsNaN(m_Pos500kHzTxPower.Value) || double.IsNaN(m_TxRefPower.Value)
                    || m_TxRefIndex.Value < 0 || m_TxRefIndex.Value == (numChans - 1) || m_Pos500kHzTxPower.Value < -998)
                {
                    m_resultsMetricsDisplay.Pos500kHzTxPower = m_nullValue;
                }
                else
                {
                    // Expresses the offset power relative to the reference. For example, -30.5 -
                    // (-10.25) = -20.25, shown as -20.25 dBc.
                    m_tempPos500kHzTxPower.Value = (m_Pos500kHzTxPower.Value - m_TxRefPower.Value);
                    m_resultsMetricsDisplay.Pos500kHzTxPower = m_tempPos500kHzTxPower.FormattedValue;
                }
                // The negative offset uses <= 0, so the lowest channel index 0 also shows "NULL".
                if (double.IsNaN(m_Neg500kHzTxPower.Value) || double.IsNaN(m_TxRefPower.Value)
                    || m_TxRefIndex.Value <= 0 || m_Neg500kHzTxPower.Value < -998)
                {
                    m_resultsMetricsDisplay.Neg500kHzTxPower = m_nullValue;
                }
                else
                {
                    m_tempNeg500kHzTxPower.Value = (m_Neg500kHzTxPower.Value - m_TxRefPower.Value);

                    m_resultsMetricsDisplay.Neg500kHzTxPower = m_tempNeg500kHzTxPower.FormattedValue;
                }

                //taghold
                if (m_Pos500kHzLimitTest == null || m_TxRefIndex.Value == (numChans - 1))
                {
                    // The positive limit flag is blanked at the top channel, matching the "NULL"
                    // power shown there.
                    m_resultsMetricsDisplay.Pos500kHzLimitTest = " ";
                }
                else
                {
                    // Only a Fail result shows "F"; any other result value shows a blank.
                    if ((BluetoothEnums.LimitTestResult)m_Pos500kHzLimitTest.Value == BluetoothEnums.LimitTestResult.Fail)
                        m_resultsMetricsDisplay.Pos500kHzLimitTest = "F";
                    else
                        m_resultsMetricsDisplay.Pos500kHzLimitTest = " ";
                }

                // Blanked at channel 0, mirroring the negative-offset power rule.
                if (m_Neg500kHzLimitTest == null || m_TxRefIndex.Value == 0)
                {
                    m_resultsMetricsDisplay.Neg500kHzLimitTest = " ";
                }
                else
                {

                    if ((BluetoothEnums.LimitTestResult)m_Neg500kHzLimitTest.Value == BluetoothEnums.LimitTestResult.Fail)
                        m_resultsMetricsDisplay.Neg500kHzLimitTest = "F";
                    else
                        m_resultsMetricsDisplay.Neg500kHzLimitTest = " ";
                }


                // Negative counts are treated as no result.
                if (m_NumOfExceptions == null || m_NumOfExceptions.Value < 0)
                {
                    m_resultsMetricsDisplay.NumOfExceptions = m_nullValue;
                }
                else
                {
                    m_resultsMetricsDisplay.NumOfExceptions = m_NumOfExceptions.FormattedValue;
                }

                if (m_GuardPosition == null || m_GuardPosition.Value < 0)
                {
                    m_resultsMetricsDisplay.GuardPosition = m_nullValue;
                }
                else
                {
                    m_resultsMetricsDisplay.GuardPosition = m_GuardPosition.FormattedValue;
                }

                // TimeOffset uses the exact -999.0 sentinel instead of a sign test, so negative
                // offsets are still shown.
                if (m_TimeOffset == null || m_TimeOffset.Value == -999.0)
                {
                    m_resultsMetricsDisplay.TimeOffset = m_nullValue;
                }
                else
                {
                    m_resultsMetricsDisplay.TimeOffset = m_TimeOffset.FormattedValue;
                }

                if (m_MeasTime == null || m_MeasTime.Value < 0)
                {
                    m_resultsMetricsDisplay.MeasTime = m_nullValue;
                }
                else
                {
                    m_resultsMetricsDisplay.MeasTime = m_MeasTime.FormattedValue;
                }

                #region Bandpower Stop/Stop Freq

                // update bandpowers for Instantaneous BT II
                var retBandpowers = new string[] { double.NaN.ToString() };
                var retLimitBandpowers = new string[] { double.NaN.ToString() };
                var retBandpowerLimitTest = new string[] { string.Empty };

                // make sure we're getting the frequency range requested by ADS
                if (m_BandPowersStartFreq.Value > m_BandPowersStopFreq.Value ||
                    double.IsNaN(m_BandPowersStartFreq.Value) ||
                    double.IsNaN(m_BandPowersStopFreq.Value))
                {
                    // An inverted or NaN range returns before AddChannelPower, so the
                    // channel-power view keeps whatever it showed last.
                    return;
                }

                // Recomputed only after the range is known to be valid and ordered.
                numChans = (int)((m_BandPowersStopFreq.Value - m_BandPowersStartFreq.Value) / 1.0e6);
                // This guards the index below against a range wider than the lists delivered so
                // far.
                if (numChans > m_BandPower.Value.Length || numChans > m_LimitBandPower.Value.Length
                    || numChans > m_BandPowerLimitTest.Value.Length)
                {
                    // This early return also skips AddChannelPower, so a short list leaves the
                    // earlier channel data in place.
                    return;
                }

                retBandpowers = new string[numChans];
                retLimitBandpowers = new string[numChans];
                retBandpowerLimitTest = new string[numChans];

                // Element i of each list corresponds to the i-th 1 MHz channel above
                // BandPowersStartFreq.
                for (int i = 0; i < numChans; i++)
                {
                    // Note: do these calculations assuming channels are 1MHz spaced so chanNum passed into 
                    // each method can be used to access the correcponding arraay

                    m_TempPower.Value = m_BandPower.Value[i];
                    // FormattedValue is read right after each assignment because m_TempPower is
                    // overwritten for the limit value next.
                    retBandpowers[i] = m_TempPower.FormattedValue;
                    m_TempPower.Value = m_LimitBandPower.Value[i];
                    retLimitBandpowers[i] = m_TempPower.FormattedValue;

                    // 1 == pass
                    if ((int)m_BandPowerLimitTest.Value[i] == 1)
                        retBandpowerLimitTest[i] = string.Empty;
                    // 0 = fail
                    else
                        retBandpowerLimitTest[i] = "F";
                }

                #endregion

                // The initial 39 is always replaced by one of the two branches below.
                int firstChan = 39;  // Center BT channel
                if ((BtModeStateFactory.Geography)m_Geography.Value == BtModeStateFactory.Geography.Japan)
                {
                    // Japan measures offsets from 2.402e9 and other geographies from 2.454e9. For
                    // example, a centre of 2.441e9 gives 39 for Japan and (2.441e9 - 2.454e9) /
                    // 1e6 = -13 otherwise.
                    firstChan = (int)((m_CenterFrequency.Value - 2.402e9) / 1.0e6);
                }
                else
                {
                    firstChan = (int)((m_CenterFrequency.Value - 2.454e9) / 1.0e6);
                }

                // The cast truncates the reference index, whereas the index text shown above is
                // rounded.
                m_resultsMetricsDisplay.AddChannelPower(retBandpowers, retBandpowerLimitTest,
                            retLimitBandpowers, (int)m_TxRefIndex.Value, firstChan);
            }
        }

        /// <summary>
        /// Handles update display after Readback
        /// </summary>
        void UpdatedDisplayedResults(int packetType)
        {
        }
        void UpdatePassFail()
        {
        }

        #endregion

        /// <summary>
        /// The marker can change outside the UI thread, so the display update is queued through
        /// ControlsHelper.SafeBeginInvoke on this control.
        /// </summary>
        void DirtyMarker_ValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // show / hide dirty marker
                m_resultsMetricsDisplay.DirtyMarker.Visible = (m_IsDirty.Value == true);
                // only invalidate needed area so sweep isn't interrupted
                m_resultsMetricsDisplay.Invalidate(false);
            });
        }



        /// <summary>
        /// Connect events for IBSP logic
        /// </summary>
        public void ConnectEvents()
        {
            // Each call adds the handlers again, so it must be balanced by exactly one
            // DisconnectEvents to avoid duplicate handling.
            m_ViewSelect.AfterValueChanged += LayoutChanged;
            m_resultsMetricsDisplay.SizeChanged += ResultDisplay_SizeChanged;
        }
        /// <summary>
        /// Disconnect events for IBSP logic
        /// </summary>
        public void DisconnectEvents()
        {
            // Removes the same handlers ConnectEvents added; removing ones that were never added
            // has no effect.
            m_ViewSelect.AfterValueChanged -= LayoutChanged;
            m_resultsMetricsDisplay.SizeChanged -= ResultDisplay_SizeChanged;
        }

        /// <summary>
        /// Called when the ResultMetrics object is resized
        /// </summary>
        void ResultDisplay_SizeChanged(object sender, EventArgs e)
        {
            int width = m_resultsMetricsDisplay.ChannelPowerView.Width;
            int height = this.m_resultsMetricsDisplay.Size.Height;
            // Keeps the channel-power view's width and sets its height 90 pixels short of the
            // display. For example, a height of 498 gives 408.
            m_resultsMetricsDisplay.ChannelPowerView.Size = new System.Drawing.Size(width, height - 90);
        }

        /// <summary>
        /// Called when the view selection changes
        /// </summary>
        void LayoutChanged(object sender, EventArgs e)
        {
            // Any change of the view selection, whatever its new value, sets Wide mode.
            m_resultsMetricsDisplay.SetDisplayMode(ResultMetrics.DisplayModes.Wide);
        }




        private void m_resultsMetricsDisplay_Load(object sender, EventArgs e)
        {

        }

        #endregion

        /// <summary>
        /// Gives callers direct access to the display that this control fills and disposes.
        /// </summary>
        public ResultMetrics ResultMetrics
        {
            get
            {
                return m_resultsMetricsDisplay;
            }
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Designer container released in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Created in InitializeComponent and used by every update and event handler. Dispose sets
        /// it to null, after which those methods must not run.
        /// </summary>
        private ResultMetrics m_resultsMetricsDisplay;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_resultsMetricsDisplay = new ResultMetrics();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(837, 498);
            // 
            // m_resultsMetricsDisplay
            // 
            this.m_resultsMetricsDisplay.AnnotationOn = true;
            this.m_resultsMetricsDisplay.BackColor = System.Drawing.Color.Black;
            this.m_resultsMetricsDisplay.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_resultsMetricsDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_resultsMetricsDisplay.ForeColor = System.Drawing.Color.White;
            this.m_resultsMetricsDisplay.Location = new System.Drawing.Point(0, 0);
            this.m_resultsMetricsDisplay.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_resultsMetricsDisplay.MetricsBackColor = System.Drawing.Color.Black;
            this.m_resultsMetricsDisplay.MetricsRedColor = System.Drawing.Color.Red;
            this.m_resultsMetricsDisplay.MetricsTextColor = System.Drawing.Color.White;
            this.m_resultsMetricsDisplay.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_resultsMetricsDisplay.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_resultsMetricsDisplay.Name = "m_resultsMetricsDisplay";
            this.m_resultsMetricsDisplay.Size = new System.Drawing.Size(837, 498);
            this.m_resultsMetricsDisplay.TabIndex = 1;
            this.m_resultsMetricsDisplay.Theme = Agilent.SA.Types.Themes.AgilentDarkBlue;
            this.m_resultsMetricsDisplay.Load += new System.EventHandler(this.m_resultsMetricsDisplay_Load);
            // 
            // MetricsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.m_resultsMetricsDisplay);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "MetricsControl";
            this.Size = new System.Drawing.Size(837, 498);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_resultsMetricsDisplay, 0);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
