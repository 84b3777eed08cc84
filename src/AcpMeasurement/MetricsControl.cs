/*
 * Fills a numeric ACP results panel from named parameters in a data dictionary and keeps the
 * panel's dirty marker, layout and channel table height in step with parameter and size events.
 * The constructor builds the child ResultMetrics display, looks up every parameter it reads, and
 * subscribes to the dirty marker. UpdateResults is the entry point after a new acquisition:
 * UpdateMetrics locks the shared data root, turns the parameters into display strings, and passes
 * a per-channel power table to the display, which is then invalidated. ConnectEvents and
 * DisconnectEvents are a pair that add and remove the view-select and size handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.AcpMeasurement;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.BtModeStateFactory;

namespace Agilent.SA.Measurements.AcpMeasurement
{
    /// <summary>
    /// The inner metrics display control.   This control displays the graphical
    /// numeric results display in the lower portion of the acp results area
    /// </summary>
    [DesignerCategory("")]
    public class MetricsControl : ResultControl
    {
        #region Fields

        /// <summary>
        /// Dictionary every parameter below is looked up from in InitializeDataObjects; it is kept
        /// only for that lookup.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Marker as to whether or not we have been disposed of
        /// </summary>
        private bool m_isDisposed;

        /// <summary>
        /// Its value sets whether the display's DirtyMarker is visible, and its change event drives
        /// DirtyMarker_ValueChanged.
        /// </summary>
        private IBooleanParameter m_IsDirty;

        /// <summary>
        /// Filled once in InitializeDataObjects and read by UpdateMetrics while holding
        /// DataObject.SyncRoot.
        /// </summary>
        private IDoubleParameter m_TxRefIndex;
        private IFrequencyParameter m_CenterFrequency;
        private IEnumParameter m_Geography;
        private IAmplitudeParameter m_TxRefPower;
        private IAmplitudeParameter m_Pos1MHzTxPower;
        private IAmplitudeParameter m_Neg1MHzTxPower;
        private SAListParameter<double> m_BandPower;
        private SAListParameter<float> m_LimitBandPower;
        private SAListParameter<float> m_BandPowerLimitTest;
        private IFrequencyParameter m_BandPowersStartFreq;
        private IFrequencyParameter m_BandPowersStopFreq;
        private IIntParameter m_NumOfExceptions;
        private IAmplitudeParameter m_TempPower;
        private IIntParameter m_CurrentBurst;
        private IEnumParameter m_ViewSelect;

        /// <summary>
        /// Text shown in a result field when its value is NaN, negative or otherwise out of range.
        /// </summary>
        private string m_nullValue = "NULL";

        /// <summary>
        /// The Required components for the control
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The result metrics display object
        /// </summary>
        private ResultMetrics m_resultsMetricsDisplay;

        /// <summary>
        /// Result display object.
        /// </summary>
        public ResultMetrics ResultMetrics { get { return m_resultsMetricsDisplay; } }

        #endregion Fields

        #region Constuction/Initialization

        /// <summary>
        /// Constructor initializes and contstructs various objects that make up
        /// the result metrics
        /// </summary>
        public MetricsControl(IDataDictionary dd)
        {
            m_data = dd;

            // Initialize the display views
            InitializeComponent();
            InitializeDataObjects();

            DefaultMetrics = m_resultsMetricsDisplay;

            // The subscription goes through the base class's connection manager rather than a
            // direct += on the parameter.
            base.EventConnectionManager.Add(m_IsDirty,
                new EventHandler(DirtyMarker_ValueChanged));

        }

        /// <summary>
        /// Initialize the data objects used by the metrics display control
        /// </summary>
        private void InitializeDataObjects()
        {
            m_IsDirty = (IBooleanParameter)m_data.SafeGet("DirtyMarker");

            m_TxRefIndex          = (IDoubleParameter)m_data.SafeGet("ChannelNum");
            m_CenterFrequency     = (IFrequencyParameter)m_data.SafeGet("Center Frequency");
            m_Geography           = (IEnumParameter)m_data.SafeGet("Geography");
            m_TxRefPower          = (IAmplitudeParameter)m_data.SafeGet("MaxTxRefPower");
            m_Pos1MHzTxPower      = (IAmplitudeParameter)m_data.SafeGet("MaxPos1MHzTxPower");
            m_Neg1MHzTxPower      = (IAmplitudeParameter)m_data.SafeGet("MaxNeg1MHzTxPower");
            m_NumOfExceptions = (IIntParameter)m_data.SafeGet("MaxNumOfExceptions");
            m_BandPower = (SAListParameter<double>)m_data.SafeGet("BandPowers");
            m_LimitBandPower = (SAListParameter<float>)m_data.SafeGet("LimitBandPowers");
            m_BandPowerLimitTest = (SAListParameter<float>)m_data.SafeGet("BandPowersLimitTest");           
            m_BandPowersStartFreq = (IFrequencyParameter)m_data["BandPowersStartFreq"];
            m_BandPowersStopFreq = (IFrequencyParameter)m_data["BandPowersStopFreq"];
            m_CurrentBurst        = m_data.SafeGet<IIntParameter>("CurrentBurst");
            m_ViewSelect = (IEnumParameter)m_data.SafeGet(
                 SAMParameterNameString.ViewSelect);

            m_TempPower = new AmplitudeParameter();	        // temporary power variable for adding to our band powers
            m_TempPower.Key = "TempPower";
            m_TempPower.FormatString = "{0:F2}dBm";
            m_TempPower.FormattedValue = "-40.0 dBm";

        }
        #endregion Constuction/Initialization

        #region Disposal code

        /// <summary>
        /// Dispose of the controls contents
        /// </summary>
        /// <param name="disposing">
        /// Whether or not the control is actually disposing
        /// </param>
        protected override void Dispose(bool disposing)
        {

            // Dispose if not already disposed
            if (!m_isDisposed)
            {

                // Child objects are disposed only on an explicit Dispose; on the finalizer path
                // only the references are cleared. The m_isDisposed guard makes any later call do
                // nothing.
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }

                    // Dispose of the display object only if it's still
                    // around
                    if( m_resultsMetricsDisplay != null)
                    {
                        m_resultsMetricsDisplay.Dispose();
                    }

                }

                components = null;
                m_resultsMetricsDisplay = null;
                base.Dispose(disposing);

                // We've now been disposed
                m_isDisposed = true;

            }

        }
        #endregion

        /// <summary>
        /// Update the measurement results based on the newly acquired data
        /// </summary>
        public void UpdateResults()
        {
            // UpdatePassFail has an empty body, so the visible change comes from UpdateMetrics
            // plus the Invalidate that follows.
            UpdateMetrics();
            UpdatePassFail();

            //Invalidate the metrics control
            this.ResultMetrics.Invalidate();
        }

        /// <summary>
        /// Update the measurement result metric results based on the newly acquired data
        /// </summary>
        private void UpdateMetrics()
        {
            // The whole read runs under DataObject.SyncRoot, so the values are consistent with any
            // writer that takes the same lock.
            lock (DataObject.SyncRoot)
            {
                int currentBurst = m_CurrentBurst.Value;

                //
                //  Tx Reference Channel label.
                //
                if (((Double.IsNaN(m_TxRefIndex.Value))) || (m_TxRefIndex.Value < 0))
                {
                    m_resultsMetricsDisplay.TxRefIndex = m_nullValue;
                }
                else
                {
                    // Rounds half up for the label: 3.5 floors to 3, the 0.5 remainder bumps it to
                    // 4, and 3.49 stays 3.
                    int tempInt = (int)Math.Floor(m_TxRefIndex.Value);
                    if ((m_TxRefIndex.Value - tempInt) >= 0.5)
                    {
                        tempInt++;
                    }
                    m_resultsMetricsDisplay.TxRefIndex = tempInt.ToString();

                }


                //
                //  Tx Reference Power
                //
                if ((Double.IsNaN(m_TxRefPower.Value)) || (m_TxRefIndex.Value < 0)|| (m_TxRefPower.Value < -998))
                {
                    m_resultsMetricsDisplay.TxRefPower = m_nullValue;
                }
                else
                {
                    m_resultsMetricsDisplay.TxRefPower =m_TxRefPower.FormattedValue;

                }

                // Whole MHz between the band start and stop, truncated; a 10 MHz span gives 10
                // channels. It is worked out here for the upper-neighbour test and again at 279
                // after the range check.
                int numberOfChannels = (int)((m_BandPowersStopFreq.Value - m_BandPowersStartFreq.Value) / 1e6);
                //
                //  To the Pos1MHz Channel
                //
                if ((Double.IsNaN(m_Pos1MHzTxPower.Value)) ||
                    (Double.IsNaN(m_TxRefPower.Value)) ||
                     m_TxRefIndex.Value < 0 ||
                    ( m_TxRefIndex.Value == (numberOfChannels - 1)) ||
                    (m_Pos1MHzTxPower.Value < -998))
                {

                    m_resultsMetricsDisplay.Pos1MHzTxPower = m_nullValue;

                }
                else
                {
                    m_resultsMetricsDisplay.Pos1MHzTxPower = m_Pos1MHzTxPower.FormattedValue;
                }

                //
                //  To the Neg1MHz Channel
                //
                if ((Double.IsNaN(m_Neg1MHzTxPower.Value)) ||
                    (Double.IsNaN(m_TxRefPower.Value)) ||
                    (m_TxRefIndex.Value <= 0) ||
                    (m_Neg1MHzTxPower.Value < -998))
                {
                    m_resultsMetricsDisplay.Neg1MHzTxPower = m_nullValue;
                }
                else
                {
                    m_resultsMetricsDisplay.Neg1MHzTxPower = m_Neg1MHzTxPower.FormattedValue;
                }

                // Update the Limit Test Value 
                m_resultsMetricsDisplay.Pos1MHzLimitTest = " ";
                // Both limit-test fields are always reset to a blank here; nothing else in this
                // method sets them.
                m_resultsMetricsDisplay.Neg1MHzLimitTest = " ";

                if (m_NumOfExceptions.Value < 0)
                {
                    m_resultsMetricsDisplay.NumOfExceptions = m_nullValue;
                }
                else
                {
                    m_resultsMetricsDisplay.NumOfExceptions = m_NumOfExceptions.FormattedValue;
                }

                // Initialize arrays
                string[] channelPower = { Double.NaN.ToString() };
                // If either return below is taken, these placeholders are dropped and
                // AddChannelPower is not called, so the display keeps the table it last received.
                string[] channelLimitPower = { Double.NaN.ToString() };
                string[] channelLimitPowerTest = { String.Empty };

                //To prevent crash if bandpowersstart or stop freq are out of range or NAN 
                if ((m_BandPowersStartFreq.Value > m_BandPowersStopFreq.Value) ||
                    (Double.IsNaN(m_BandPowersStartFreq.Value)) ||
                    (Double.IsNaN(m_BandPowersStopFreq.Value)))
                {
                    return;
                }

                numberOfChannels = (int)((m_BandPowersStopFreq.Value - m_BandPowersStartFreq.Value) / 1e6);

                // Builds the table only when the power, limit and pass/fail lists each hold at
                // least one entry per channel. This stops index overruns in the loop.
                if (numberOfChannels > m_BandPower.Value.Length 
                    || numberOfChannels > m_LimitBandPower.Value.Length
                    || numberOfChannels > m_BandPowerLimitTest.Value.Length )
                {
                    // Returns when any of the three lists holds fewer entries than there are
                    // channels, so the loop never indexes past the end of a list. Longer lists are
                    // allowed and their extra entries are ignored.
                    return;
                }

                channelPower =  new string[numberOfChannels];
                channelLimitPower = new string[numberOfChannels];
                channelLimitPowerTest = new string[numberOfChannels];

                if (m_BandPower.Value.Length >= numberOfChannels)
                {
                    for (var i = 0; i < numberOfChannels; i++)
                    {
                        m_TempPower.Value = m_BandPower.Value[i];
                        channelPower[i] = m_TempPower.FormattedValue;

                        // Limits are stored as float and widened to double so they share the band
                        // power's formatter.
                        m_TempPower.Value = (double)m_LimitBandPower.Value[i];
                        channelLimitPower[i] = m_TempPower.FormattedValue;

                        // A test value of 1 means pass and gives a blank cell; any other value,
                        // including 0, marks the channel "F".
                        if ((int)m_BandPowerLimitTest.Value[i] == 1) // pass check
                        {
                            channelLimitPowerTest[i] = "  ";
                        }
                        else
                        {
                            channelLimitPowerTest[i] = "F";
                        }
                    }
                }
                int ms = 39;

                // Works out the channel number of the center frequency in 1 MHz steps from a
                // geography-dependent base. BR_EDR counts from 2.402 GHz, so 2.441 GHz gives 39;
                // any other geography counts from 2.454 GHz. Both branches overwrite the initial
                // 39.
                if ((Geography)m_Geography.Value == Geography.BR_EDR)
                {
                    ms = (int)((m_CenterFrequency.Value - 2.402e+9) / 1e6);
                }
                else
                {
                    ms = (int)((m_CenterFrequency.Value - 2.454e+9) / 1E6);
                }
                // Here the reference index is truncated by the int cast, not rounded as for the
                // label, so 3.7 is passed as 3 while the label reads 4.
                m_resultsMetricsDisplay.AddChannelPower(channelPower, channelLimitPowerTest, channelLimitPower, (int)m_TxRefIndex.Value, ms);

                channelPower = null;
                channelLimitPowerTest = null;
                channelLimitPower = null;
            }

        }

        /// <summary>
        /// Update the measurement results based on the newly acquired data
        /// </summary>
        /// <param name="packetType"></param>
        private void UpdatedDisplayedResults(int packetType)
        {
        }

        /// <summary>
        /// Update the pass fail results based on what's been acquired
        /// </summary>
        private void UpdatePassFail()
        {
        }

        /// <summary>
        /// Handler for receiving dirty marker value changed events
        /// </summary>
        /// <param name="sender">Object requesting the action</param>
        /// <param name="e">Ignored</param>
        private void DirtyMarker_ValueChanged(Object sender,
            EventArgs e)
        {
            //Update the DirtyMarker
            this.SafeBeginInvoke(new MethodInvoker(delegate
            {
                
                // Display properties are changed only inside the delegate queued by
                // SafeBeginInvoke, not on the thread that raised the event.
                ResultMetrics.DirtyMarker.Visible = m_IsDirty.Value;
                ResultMetrics.Invalidate(false);
            }));

        }

        /// <summary>
        /// Must be paired with DisconnectEvents. Each call adds the handlers again, so calling it
        /// twice without disconnecting makes each handler run twice.
        /// </summary>
        public void ConnectEvents()
        {
            m_ViewSelect.AfterValueChanged += LayoutChanged; 
            this.m_resultsMetricsDisplay.SizeChanged += new System.EventHandler(this.ResultDisplay_SizeChanged);
        }

        public void DisconnectEvents()
        {
            m_ViewSelect.AfterValueChanged -= LayoutChanged;
            // Removing a newly made delegate works because delegates compare equal by target and
            // method.
            this.m_resultsMetricsDisplay.SizeChanged -= new System.EventHandler(this.ResultDisplay_SizeChanged);
        }


        private void ResultDisplay_SizeChanged(object sender, System.EventArgs e)
        {
            // Only update height of the History Display
            int w = this.m_resultsMetricsDisplay.ChannelPowerView.Width;
            int height = this.m_resultsMetricsDisplay.Size.Height;
            // Keeps the channel table's width and leaves 90 pixels of the display's height for the
            // rest of the panel; at the designer height of 498 the table becomes 408 high.
            this.m_resultsMetricsDisplay.ChannelPowerView.Size = new System.Drawing.Size(w, height - 90);

        }

        private void LayoutChanged(Object sender, EventArgs e)
        {
            // Any change to the view selection switches the display to Wide mode, whatever the new
            // value is.
            this.m_resultsMetricsDisplay.SetDisplayMode(ResultMetrics.DisplayModes.Wide);
        }

        /// <summary>
        /// Wired to the display's Load event in InitializeComponent; its body is empty.
        /// </summary>
        private void m_resultsMetricsDisplay_Load(object sender, EventArgs e)
        {
        }

        #region Component Designer generated code

        /// <summary>
        /// Initialize the component
        /// </summary>
        private void InitializeComponent()
        {
            this.m_resultsMetricsDisplay = new Agilent.SA.Measurements.AcpMeasurement.ResultMetrics();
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
            this.m_resultsMetricsDisplay.Theme = Types.Themes.IPhone;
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

        #endregion Component Designer generated code

    }
}
