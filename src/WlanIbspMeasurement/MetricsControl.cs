/*
 * Shows the results of a WLAN adjacent-channel power measurement as formatted text in a child
 * ResultMetrics display. The constructor builds the display and then looks up each measurement
 * parameter by name in the data dictionary. UpdateResults locks DataObject.SyncRoot and works out
 * where the reference channel falls within the span. It then writes the reference power, the four
 * neighbour powers relative to it, the exception count and a per-channel band power list with
 * pass/fail flags. Dirty-marker changes are queued to the control's thread, and ConnectEvents and
 * DisconnectEvents attach and detach the layout and resize handlers as a pair.
 */
using System;
using System.Drawing;
using System.Windows.Media;
       
using Agilent.SA.Utils;
using Agilent.SA.Instrument;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Syncfusion.Windows.Forms;


using Keysight.SA.Data;
using System.Windows.Forms;


namespace Agilent.SA.Measurements.WlanIbspMeasurement
{
    /// <summary>
    /// This class defines the Result Metrics Control
    /// </summary>

    [System.ComponentModel.DesignerCategory("")]
    public class MetricsControl : Agilent.SA.Application.Controls.ResultControl
    {
        /// <summary>
        /// Source of every parameter; it is read only by InitializeDataObjects, so it must be set
        /// before that call.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Makes a second Dispose call return at once, so the child display is disposed only once.
        /// </summary>
        private bool m_isDisposed;
        
        #region DataObjects

        /// <summary>
        /// Its value sets whether the display's dirty marker is visible.
        /// </summary>
        private IBooleanParameter m_IsDirty;

        private IEnumParameter m_radioStd;
        private IIntParameter m_TxRefIndex;
        
        private IFrequencyParameter m_AclrCenterFrequency;
        private IFrequencyParameter m_Span;
        
        private IAmplitudeParameter m_TxRefPower;
        private IRelativeAmplitudeParameter m_Pos1TxPower;
        private IRelativeAmplitudeParameter m_Neg1TxPower;
        private IRelativeAmplitudeParameter m_Pos2TxPower;
        private IRelativeAmplitudeParameter m_Neg2TxPower;

        private IEnumParameter m_Pos1LimitTest;
        private IEnumParameter m_Neg1LimitTest;
        private IEnumParameter m_Pos2LimitTest;
        private IEnumParameter m_Neg2LimitTest;
        private IDoubleParameter m_tempPosTxPower;
        private IDoubleParameter m_tempNegTxPower;

        /// <summary>
        /// Per-channel band powers, read by index 0 up to the number of whole channels in the span.
        /// </summary>
        private SAListParameter<double> m_BandPower;
        private SAListParameter<float> m_LimitBandPower;
        /// <summary>
        /// Per-channel limit results; zero means pass and any other value after an int cast means
        /// fail.
        /// </summary>
        private SAListParameter<float> m_BandPowerLimitTest;

        private IIntParameter m_NumOfExceptions;

        /// <summary>
        /// Any change to this parameter switches the display to wide mode once ConnectEvents has
        /// run.
        /// </summary>
        private IEnumParameter m_ViewSelect;
        #endregion


        /// <summary>
        /// Gives the dirty-marker handler access to the child display.
        /// </summary>
        public ResultMetrics ResultMetrics
        {
            get {
                return m_resultsMetricsDisplay;
            }
        }


        /// <summary>
        /// MetricsControl constructor
        /// </summary>
        public MetricsControl(IDataDictionary dd)
        {
            m_data = dd;
            InitializeComponent();
            // Runs after m_data is assigned and InitializeComponent has created the display,
            // because both are needed here.
            InitializeDataObjects();

            // Assigned only after InitializeComponent, because m_resultsMetricsDisplay is still
            // null before that call.
            DefaultMetrics = m_resultsMetricsDisplay;

            //Register Event handler
            EventConnectionManager.Add(m_IsDirty,
                new EventHandler(DirtyMarker_ValueChanged));

        }

        private void InitializeDataObjects()
        {
            // Each lookup uses a direct cast, so an entry of another type throws
            // InvalidCastException while the control is being built.
            m_IsDirty = (IBooleanParameter)m_data.SafeGet("DirtyMarker");

            m_tempPosTxPower = new DoubleParameter();
            m_tempPosTxPower.FormatString = "{0:F2}";
            m_tempPosTxPower.FormattedValueSuffix = "dBc";
            m_tempNegTxPower = new DoubleParameter();
            m_tempNegTxPower.FormatString = "{0:F2}";
            m_tempNegTxPower.FormattedValueSuffix = "dBc";
            m_radioStd = (IEnumParameter)m_data.SafeGet("WLANRadioStd");
            m_TxRefIndex = (IIntParameter)m_data.SafeGet("TxRefIndex");
            m_AclrCenterFrequency = (IFrequencyParameter)m_data.SafeGet("ACLRCenterFrequency");
            m_Span = (IFrequencyParameter)m_data.SafeGet("Span");
            m_TxRefPower = (IAmplitudeParameter)m_data.SafeGet("TxRefPower");
            m_Pos1TxPower = (IRelativeAmplitudeParameter)m_data.SafeGet("Pos1TxPower");
            m_Neg1TxPower = (IRelativeAmplitudeParameter)m_data.SafeGet("Neg1TxPower");
            m_Pos2TxPower = (IRelativeAmplitudeParameter)m_data.SafeGet("Pos2TxPower");
            m_Neg2TxPower = (IRelativeAmplitudeParameter)m_data.SafeGet("Neg2TxPower");

            m_NumOfExceptions = (IIntParameter)m_data.SafeGet("NumOfExceptions");

            m_BandPower = (SAListParameter<double>)m_data.SafeGet("BandPowers");
            m_LimitBandPower = (SAListParameter<float>)m_data.SafeGet("LimitBandPowers");
            m_BandPowerLimitTest = (SAListParameter<float>)m_data.SafeGet("BandPowersLimitTest");

            m_Pos1LimitTest = (IEnumParameter)m_data.SafeGet("Pos1LimitTest");
            m_Neg1LimitTest = (IEnumParameter)m_data.SafeGet("Neg1LimitTest");
            m_Pos2LimitTest = (IEnumParameter)m_data.SafeGet("Pos2LimitTest");
            m_Neg2LimitTest = (IEnumParameter)m_data.SafeGet("Neg2LimitTest");

            m_ViewSelect = (IEnumParameter)m_data.SafeGet(SAMParameterNameString.ViewSelect);
        }

        /// <summary>
        /// This methods handles all the mechanisms for disposing the class data.
        /// </summary>
        /// <param name="disposing">
        /// specifyies wether or not to dispose data.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Repeated calls stop here.
            if (m_isDisposed)
                return;

            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                if (m_resultsMetricsDisplay != null)
                    m_resultsMetricsDisplay.Dispose();
            }

            // Cleared whether or not disposing is true; no member that uses
            // m_resultsMetricsDisplay may run after this point.
            components = null;
            m_resultsMetricsDisplay = null;

            //Always call base class 
            base.Dispose(disposing);
            m_isDisposed = true;
        }


        /// <summary>
        ///method called to update the results of the measurement
        ///</summary>
        public void UpdateResults()
        {
            //Update metrics display
            UpdateMetrics();
            // Repaints the display after UpdateMetrics has set all of its text.
            m_resultsMetricsDisplay.Invalidate();

        }

        private void UpdateMetrics()
        {
            string[] bandpowersstr;
            string[] limittestresults;
            int centerFrequencyOfInterest;
            int indexOffset = 0;
            // Defaults are a 470 MHz band start, a test channel interval of 21 and 8 MHz spacing.
            // AS923 changes these to 14 and 6 MHz. WSWLAN changes them to 527.25 MHz, 28 and 7
            // MHz.
            double startFreqb = 470e6;
            int testChInterval = 21;
            double channelFreqInterval = 8e6;

            // All reads happen under the shared lock, so code that holds the same lock cannot
            // change the values part-way through one update.
            lock (DataObject.SyncRoot)
            {
                if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.AS923)
                {
                    testChInterval = 14;
                    channelFreqInterval = 6e6;
                }
                else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WSWLAN)
                {
                    startFreqb = (527.25e6);
                    testChInterval = 28;
                    channelFreqInterval = 7e6;
                }

                // Left edge of the span. For example, a 478 MHz centre with a 48 MHz span gives
                // 454 MHz.
                double startFreq = m_AclrCenterFrequency.Value - m_Span.Value / 2;
                // Position of the reference channel counted from the span's left edge. With the
                // defaults and TxRefIndex 21: (470 MHz − 454 MHz) / 8 MHz = 2. The int cast
                // truncates toward zero, so −0.5 becomes 0 rather than −1.
                int indexOfInterestTxRef = (int)(((startFreqb + (m_TxRefIndex.Value - testChInterval) * channelFreqInterval) - startFreq) / channelFreqInterval);
                m_resultsMetricsDisplay.TxRefIndex = (m_TxRefIndex.Value).ToString();

                // Shows "---" when there is no reference power or the reference channel lies left
                // of the span.
                if (Double.IsNaN(m_TxRefPower.Value) || indexOfInterestTxRef < 0)
                    m_resultsMetricsDisplay.TxRefPower = "---";
                else
                    m_resultsMetricsDisplay.TxRefPower = (m_TxRefPower.FormattedValue);

                // Used here as the number of whole channels in the span; 48 MHz / 8 MHz gives 6.
                indexOffset = (int)(m_Span.Value / channelFreqInterval);

                // The upper neighbour is shown only while it falls inside the span. With index 2
                // and 6 channels, 3 < 6, so it is shown.
                if (Double.IsNaN(m_Pos1TxPower.Value) || (indexOfInterestTxRef + 1)  >= indexOffset)
                {
                    m_resultsMetricsDisplay.Pos1TxPower = "---";
                    m_resultsMetricsDisplay.Pos1LimitTest = (" ");
                }
                else
                {
                    // Subtracting the reference power gives the neighbour's level relative to the
                    // reference, printed with two decimals.
                    m_resultsMetricsDisplay.Pos1TxPower = String.Format("{0:F2} dBc", m_Pos1TxPower.Value - m_TxRefPower.Value);
                    if ((LimitTestResult)m_Pos1LimitTest.Value == LimitTestResult.Fail)
                        m_resultsMetricsDisplay.Pos1LimitTest = ("F");
                    else
                        m_resultsMetricsDisplay.Pos1LimitTest = ("");
                }

                // The lower neighbour needs a position of at least 0. Index 2 gives 1, so it is
                // shown.
                if (Double.IsNaN(m_Neg1TxPower.Value) || (indexOfInterestTxRef - 1) < 0)
                {
                    m_resultsMetricsDisplay.Neg1TxPower = "---";
                    m_resultsMetricsDisplay.Neg1LimitTest = (" ");
                }
                else
                {
                    m_resultsMetricsDisplay.Neg1TxPower = String.Format("{0:F2} dBc", m_Neg1TxPower.Value - m_TxRefPower.Value);
                    if ((LimitTestResult)m_Neg1LimitTest.Value == LimitTestResult.Fail)
                        m_resultsMetricsDisplay.Neg1LimitTest = ("F");
                    else
                        m_resultsMetricsDisplay.Neg1LimitTest = (" ");
                }

                // The second upper neighbour with the same example is at 4, which is less than 6,
                // so it is shown.
                if (Double.IsNaN(m_Pos2TxPower.Value) || (indexOfInterestTxRef + 2) >= indexOffset)
                {
                    m_resultsMetricsDisplay.Pos2TxPower = "---";
                    m_resultsMetricsDisplay.Pos2LimitTest = (" ");
                }
                else
                {
                    m_resultsMetricsDisplay.Pos2TxPower = String.Format("{0:F2} dBc", m_Pos2TxPower.Value - m_TxRefPower.Value);
                    if ((LimitTestResult)m_Pos2LimitTest.Value == LimitTestResult.Fail)
                        m_resultsMetricsDisplay.Pos2LimitTest = ("F");
                    else
                        m_resultsMetricsDisplay.Pos2LimitTest = (" ");
                }

                // The second lower neighbour with the same example is at 0, which is still inside
                // the span, so it is shown.
                if (Double.IsNaN(m_Neg2TxPower.Value) || (indexOfInterestTxRef - 2) < 0)
                {
                    m_resultsMetricsDisplay.Neg2TxPower = "---";
                    m_resultsMetricsDisplay.Neg2LimitTest = (" ");
                }
                else
                {
                    m_resultsMetricsDisplay.Neg2TxPower = String.Format("{0:F2} dBc", m_Neg2TxPower.Value - m_TxRefPower.Value);
                    if ((LimitTestResult)m_Neg2LimitTest.Value == LimitTestResult.Fail)
                        m_resultsMetricsDisplay.Neg2LimitTest = ("F");
                    else
                        m_resultsMetricsDisplay.Neg2LimitTest = (" ");
                }

                // A negative count is shown as "---".
                if (m_NumOfExceptions.Value < 0)
                    m_resultsMetricsDisplay.NumOfExceptions = "---";
                else
                    m_resultsMetricsDisplay.NumOfExceptions = (m_NumOfExceptions.FormattedValue);

                // A span narrower than one channel still passes one-entry arrays to
                // AddChannelPower.
                if (m_Span.Value < channelFreqInterval)
                {
                        bandpowersstr = new string[1];
                        limittestresults = new string[1];
                        bandpowersstr[0] = double.NaN.ToString();
                        limittestresults[0] = ("  ");

                 }
                    else
                    {
                        
                        // Whole channels in the span. Both band power lists must hold at least
                        // this many entries, or indexing them fails.
                        centerFrequencyOfInterest = (int)(m_Span.Value / channelFreqInterval);

                        bandpowersstr = new string[centerFrequencyOfInterest];
                        limittestresults = new string[centerFrequencyOfInterest];

                        for (int i = 0; i < centerFrequencyOfInterest; i++)
                        {
                            if (Double.IsNaN(m_BandPower.Value[i]))
                                bandpowersstr[i] = "---";
                            else
                                bandpowersstr[i] = String.Format("{0:F2} dBm", m_BandPower.Value[i]);

                            // The int cast truncates, so a stored value such as 0.5 counts as 0
                            // and is treated as a pass.
                            if ((int)m_BandPowerLimitTest.Value[i] == 0)
                            {
                                limittestresults[i] = ("  ");
                            }
                            else
                            {
                                limittestresults[i] = ("F");
                            }
                       
                        }
                
                }

                // indexOffset is reused here as the channel number at the centre frequency. With
                // the defaults: (478 MHz − 470 MHz) / 8 MHz = 1, plus 21 gives 22.
                indexOffset = (int)((m_AclrCenterFrequency.Value - startFreqb)/channelFreqInterval) + testChInterval;
                m_resultsMetricsDisplay.AddChannelPower(bandpowersstr, limittestresults, m_TxRefIndex.Value, indexOffset);  
            }


        }

        private void DirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The update is queued asynchronously onto the control's thread before any child
            // control is touched.
            this.SafeBeginInvoke(new MethodInvoker(delegate
                {
                    ResultMetrics.DirtyMarker.Visible = m_IsDirty.Value;
                    // Passing false repaints the display without also invalidating its child
                    // controls.
                    ResultMetrics.Invalidate(false);
                }
            ));
        }

        public void ConnectEvents()
        {
            // Call this only once per DisconnectEvents; each call adds both handlers again.
            m_ViewSelect.AfterValueChanged += new EventHandler(LayoutChanged);
            m_resultsMetricsDisplay.SizeChanged += new EventHandler(ResultDisplay_SizeChanged);
        }

        public void DisconnectEvents()
        {
            // A new delegate for the same method on this instance compares equal to the one that
            // was added, so this removes it.
            m_ViewSelect.AfterValueChanged -= new EventHandler(LayoutChanged);
            m_resultsMetricsDisplay.SizeChanged -= new EventHandler(ResultDisplay_SizeChanged);
        }

        private void ResultDisplay_SizeChanged(object sender, EventArgs e)
        {
            int width = m_resultsMetricsDisplay.ChannelPowerView.Width;
            int height = m_resultsMetricsDisplay.Size.Height;
            // Keeps the channel power view 90 px shorter than the display and leaves its width
            // unchanged; a height of 498 gives 408.
            m_resultsMetricsDisplay.ChannelPowerView.Size = new System.Drawing.Size(width, height - 90);

        }

        private void LayoutChanged(object sender, EventArgs e)
        {

            // Every view selection change forces wide mode, whatever the new value is.
            m_resultsMetricsDisplay.SetDisplayMode(ResultMetrics.DisplayModes.Wide);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created in InitializeComponent, and disposed and set to null in Dispose.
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
            this.m_resultsMetricsDisplay.Theme = Agilent.SA.Types.Themes.Display_Light;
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
