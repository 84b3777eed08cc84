/*
 * Shows measurement results as text in a child ResultMetrics display, which is docked to fill the
 * control. The constructor builds that display, fetches each result parameter from the data
 * dictionary by key, and subscribes to the dirty-marker parameter. UpdateResults holds the data
 * object's SyncRoot lock while it formats the reference index, powers and exception count, and it
 * shows the null text for NaN, negative or below -998 values. It then builds one band-power, limit
 * and pass/fail string per 1 MHz row and passes them to the display. ConnectEvents and
 * DisconnectEvents are a pair that attach and detach the view-select and resize handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Keysight.SA.Data;

using Agilent.SA.UI.Xaml.Utils;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.Application.Controls ;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

using MeasPresCommon = Agilent.SA.Measurements.IbemMeasurement;

namespace Agilent.SA.Measurements.IbemMeasurement
{
	[DesignerCategory("")]
    public class MetricsControl : ResultControl
    {
        /// <summary>
        /// Source of every parameter fetched in InitializeDataObjects, so the constructor assigns
        /// it before that call.
        /// </summary>
        private IDataDictionary m_data;
        private ResultMetrics m_resultsMetricsDisplay;
        /// <summary>
        /// Gives the child display to the dirty-marker handler, which shows or hides its marker.
        /// </summary>
        public ResultMetrics ResultMetrics
        {
            get { return m_resultsMetricsDisplay; }
        }
        /// <summary>
        /// Text shown in place of any metric whose value is NaN, negative or below -998.
        /// </summary>
        private string m_nullValue = "NULL";


        /// <summary>
        /// Makes a second Dispose call return at once, so the child display is not disposed twice.
        /// </summary>
        private bool m_isDisposed;

        /// <summary>
        /// Private data members for Metrics and Channel Power Display
        /// </summary>
        private IBooleanParameter m_IsDirty;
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
        private IFrequencyParameter m_Span;
        private IIntParameter m_NumOfExceptions;
        /// <summary>
        /// Local formatting helper, not taken from the dictionary, that turns each band power and
        /// limit into text with two decimals and a dBm suffix.
        /// </summary>
        private IAmplitudeParameter m_TempPower;
        private IIntParameter m_CurrentBurst;
        
        private IEnumParameter m_ViewSelect;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Constructor for Metrics Control
        /// </summary>
        /// <param name="dd"> IDataDictionary for getting the measurement specific configs</param>
        public MetricsControl(IDataDictionary dd)
        {
            m_data = dd;
            // Creates m_resultsMetricsDisplay, so it must run before DefaultMetrics is assigned
            // and before any update touches the display.
            InitializeComponent();
            InitializeDataObjects();
            DefaultMetrics = m_resultsMetricsDisplay;

            // Depends on InitializeDataObjects having already fetched m_IsDirty.
            EventConnectionManager.Add((IParameter)m_IsDirty, new System.EventHandler(DirtyMarker_ValueChanged));
        }
        /// <summary>
        /// Initializes the listed parameters
        /// </summary>
        private void InitializeDataObjects()
        {
            #region Initialize Objects
            m_IsDirty = (IBooleanParameter)m_data.SafeGet("DirtyMarker");
            m_TxRefIndex = (IDoubleParameter)m_data.SafeGet("ChannelNum");
            m_CenterFrequency = (IFrequencyParameter)m_data.SafeGet("Center Frequency");
            m_Geography = (IEnumParameter)m_data.SafeGet("Geography");
            m_TxRefPower = (IAmplitudeParameter)m_data.SafeGet("MaxTxRefPower");
            m_Pos1MHzTxPower = (IAmplitudeParameter)m_data.SafeGet("MaxPos1MHzTxPower");
            m_Neg1MHzTxPower = (IAmplitudeParameter)m_data.SafeGet("MaxNeg1MHzTxPower");
            m_NumOfExceptions = (IIntParameter)m_data.SafeGet("MaxNumOfExceptions");
            m_BandPower = (SAListParameter<double>)m_data.SafeGet("BandPowers");
            m_LimitBandPower = (SAListParameter<float>)m_data.SafeGet("LimitBandPowers");
            m_BandPowerLimitTest = (SAListParameter<float>)m_data.SafeGet("BandPowersLimitTest");
            m_BandPowersStartFreq = (IFrequencyParameter)m_data["BandPowersStartFreq"];
            m_BandPowersStopFreq = (IFrequencyParameter)m_data["BandPowersStopFreq"];
            m_Span = (IFrequencyParameter)m_data.SafeGet("Span");
            m_CurrentBurst = m_data.SafeGet<IIntParameter>("CurrentBurst");


            m_ViewSelect = (IEnumParameter)m_data.SafeGet(Agilent.SA.Measurements.SAMParameterNameString.ViewSelect);


            // Gets a key, a format string and an initial value, and is then reused for every row
            // in UpdateMetrics.
            m_TempPower = new AmplitudeParameter();
            m_TempPower.Key = "TempPower";
            m_TempPower.FormatString = "{0:F2}dBm";
            m_TempPower.FormattedValue = "-40.0 dBm";

            #endregion

        }

        /// <summary>
        /// Called when the instance of this control is destroyed.
        /// </summary>
        /// <param name="disposing"> True if managed resources should be disposed; 
        /// otherwise, false. </param>
        protected override void Dispose(bool disposing)
        {
      

            if (m_isDisposed)
                return;

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (m_resultsMetricsDisplay != null)
                {
                    m_resultsMetricsDisplay.Dispose();
                }
                
            }

      
            // Both references are cleared whether or not disposing is true, after any disposal
            // above and before the base class disposes.
            components = null;
            m_resultsMetricsDisplay = null;
      
            base.Dispose(disposing);

            // Set only after base.Dispose returns.
            m_isDisposed = true;
        }



        
        /// <summary>
        /// Update all result data, then the pass/fail state, and repaint the metrics.
        /// </summary>
        public void UpdateResults()
        {
            // Text is updated first so that the Invalidate below repaints the new values.
            UpdateMetrics();
            UpdatePassFail();
            m_resultsMetricsDisplay.Invalidate();
        }

        /// <summary>
        /// This function updates the metrics values
        /// </summary>
        private void UpdateMetrics()
        {

            lock (DataObject.SyncRoot)
            {
                int burst = m_CurrentBurst.Value;
                if (double.IsNaN(m_TxRefIndex.Value) || m_TxRefIndex.Value < 0)
                {
                    m_resultsMetricsDisplay.TxRefIndex = m_nullValue; // "NULL";
                }
                else
                {
                    // Rounds half up. For example, 3.5 floors to 3 and its fraction of 0.5 makes
                    // it 4, while 3.4 stays 3.
                    int temp = (int)Math.Floor(m_TxRefIndex.Value);
                    if ((m_TxRefIndex.Value - temp) >= 0.5) temp++;
                    m_resultsMetricsDisplay.TxRefIndex = temp.ToString();
                }

                // A negative reference index also blanks the reference power, even when the power
                // itself is valid.
                if (double.IsNaN(m_TxRefPower.Value) || m_TxRefIndex.Value < 0 || m_TxRefPower.Value < -998)
                {
                    m_resultsMetricsDisplay.TxRefPower = m_nullValue;// "NULL";
                }
                else
                {
                    m_resultsMetricsDisplay.TxRefPower = m_TxRefPower.FormattedValue;

                }
                // Span in whole MHz, truncated, so 80e6 gives 80 and 79.9e6 gives 79.
                int span = (int)(m_Span.Value / 1e6);

                // Index equal to span - 1 is the last of the span rows. With an 80 MHz span, index
                // 79 has no row above it, so +1 MHz shows the null text.
                if (double.IsNaN(m_Pos1MHzTxPower.Value) || double.IsNaN(m_TxRefPower.Value) || m_TxRefIndex.Value < 0 || m_TxRefIndex.Value==span - 1 || m_Pos1MHzTxPower.Value < -998)
                {
                    m_resultsMetricsDisplay.Pos1MHzTxPower = m_nullValue;// "NULL";
                }
                else
                {
                    m_resultsMetricsDisplay.Pos1MHzTxPower = m_Pos1MHzTxPower.FormattedValue;

                }

                // Uses <= 0 rather than < 0 because index 0 is the first row and has no row below
                // it.
                if (double.IsNaN(m_Neg1MHzTxPower.Value) || double.IsNaN(m_TxRefPower.Value) || m_TxRefIndex.Value <= 0 || m_Neg1MHzTxPower.Value < -998)
                {
                    m_resultsMetricsDisplay.Neg1MHzTxPower = m_nullValue;//"NULL";
                }
                else
                {
                    m_resultsMetricsDisplay.Neg1MHzTxPower = m_Neg1MHzTxPower.FormattedValue;

                }

                // Both limit-test cells are always shown blank.
                m_resultsMetricsDisplay.Pos1MHzLimitTest = " ";
                m_resultsMetricsDisplay.Neg1MHzLimitTest = " ";

                if (m_NumOfExceptions.Value < 0)
                {
                    m_resultsMetricsDisplay.NumOfExceptions = m_nullValue;//"NULL";
                }
                else
                {
                    m_resultsMetricsDisplay.NumOfExceptions = m_NumOfExceptions.FormattedValue;

                }


                string[] data = { double.NaN.ToString() };
                string[] limit = { double.NaN.ToString() };
                string[] passFail = { string.Empty };
 
                // A reversed or NaN band range returns here, before AddChannelPower, so the table
                // keeps its previous contents. Leaving the lock block by return releases the lock.
                if ((m_BandPowersStartFreq.Value > m_BandPowersStopFreq.Value)
                    || double.IsNaN(m_BandPowersStartFreq.Value)
                    || double.IsNaN(m_BandPowersStopFreq.Value))
                {
                    return;
                }

                // One table row per whole MHz of span, for example 80 rows for 80e6.
                int RBWNum = (int)(m_Span.Value / 1e6);

                // If the power, limit or pass/fail list holds fewer entries than the row count, the
                // table is left unchanged rather than indexing past the end of an array.
                if (RBWNum > m_BandPower.Value.Length ||
                      RBWNum > m_LimitBandPower.Value.Length ||
                      RBWNum > m_BandPowerLimitTest.Value.Length)
                {
                    return;
                }

                data = new string[RBWNum];
                limit = new string[RBWNum];
                passFail = new string[RBWNum];

                for (int i = 0; i < RBWNum; i++)
                {
                    // The same helper formats both the power and the limit, and the float limit is
                    // widened to double first.
                    m_TempPower.Value = m_BandPower.Value[i];
                    data[i] = m_TempPower.FormattedValue;
                    m_TempPower.Value=(double)m_LimitBandPower.Value[i];
                    limit[i] = m_TempPower.FormattedValue;

                    // The test value is truncated to int, so 1.0 and 1.9 pass, while 0.0, 2.0 and
                    // NaN all give "F".
                    if ((int)m_BandPowerLimitTest.Value[i] == 1) //if pass
                    {
                        passFail[i] = "  ";
                    }
                    else
                    {
                        passFail[i] = "F";
                    }
                }

                int frequency = 41;
                // Converts the center frequency to a whole MHz channel offset from the region's
                // base. With USA_CHINA, 2441.7e6 gives (int)39.7 = 39, plus 2402, which is 2441.
                // Elsewhere, 2460.3e6 gives 6 + 2454 = 2460. The cast truncates toward zero, so
                // 2401.5e6 gives (int)-0.5 = 0, which is 2402.
                if((BtModeStateFactory.Geography) m_Geography.Value == BtModeStateFactory.Geography.USA_CHINA)
                {frequency = ((int)((m_CenterFrequency.Value - 2402e6) / 1e6) + 2402);}
                else
                {
                    frequency = ((int)((m_CenterFrequency.Value - 2454e6) / 1e6) + 2454);
                }
                // The index is truncated here, while the text at the top of this method rounds
                // half up, so 3.6 shows as "4" but is passed as 3.
                m_resultsMetricsDisplay.AddChannelPower(data, passFail, limit, (int)m_TxRefIndex.Value, frequency);
              
          
            }



        }

        private void UpdatedDisplayedResults(int packetType)
        {
        }
        
        private void UpdatePassFail()
        {
        }

    #region events

        private void DirtyMarker_ValueChanged(Object sender, EventArgs e)
        {
            // Both the visibility change and the repaint run inside the delegate handed to
            // SafeBeginInvoke. Invalidate(false) does not invalidate child controls.
            this.SafeBeginInvoke((MethodInvoker)(() =>
            {
                this.ResultMetrics.DirtyMarker.Visible = m_IsDirty.Value;
                this.ResultMetrics.Invalidate(false);
            }));
        }

        /// <summary>
        /// Connects events for the Metrics control (for when the control becomes active).
        /// </summary>
        public void ConnectEvents()
        {
            // listen for View Select Change
            m_ViewSelect.AfterValueChanged += LayoutChanged;
            // Each ConnectEvents call needs a matching DisconnectEvents call, because connecting
            // twice subscribes twice and each handler then runs twice per event.
            m_resultsMetricsDisplay.SizeChanged += ResultDisplay_SizeChanged;
        }

  

        /// <summary>
        /// Disconnects the events for the Metrics control (for when the control becomes inactive).
        /// </summary>
        public void DisconnectEvents()
        {
            // stop listening for View Select Change
            m_ViewSelect.AfterValueChanged -= LayoutChanged;
            m_resultsMetricsDisplay.SizeChanged -= ResultDisplay_SizeChanged;
        }

        private void ResultDisplay_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the channel-power view's current width and sets its height to 90 pixels less
            // than the display's. For example, a display height of 498 gives 408.
            var width = m_resultsMetricsDisplay.ChannelPowerView.Width;
            var height = m_resultsMetricsDisplay.Size.Height;

            m_resultsMetricsDisplay.ChannelPowerView.Size = new Size(width, height - 90);
        }
        /// <summary>
        /// Called when the view selection changes; switches the metrics to the wide display mode.
        /// </summary>
        private void LayoutChanged(object sender, EventArgs e)
        {
            // Every view-select change sets Wide mode, whatever the new selection is.
            m_resultsMetricsDisplay.SetDisplayMode(MeasPresCommon.ResultMetrics.DisplayModes.Wide);
        }

        #endregion


        private void m_resultsMetricsDisplay_Load(object sender, EventArgs e)
        {

        }



        #region Windows Form Designer generated code

        /// <summary>
        /// The control and the display both start at 837 by 498. The two SetChildIndex calls, made
        /// in this order, leave the metrics display in front of _border in the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_resultsMetricsDisplay = new ResultMetrics();
            this.SuspendLayout();
            this._border.Size = new System.Drawing.Size(837, 498);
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
            this.m_resultsMetricsDisplay.Theme = Agilent.SA.Types.Themes.Presentation;
            this.m_resultsMetricsDisplay.Load += new System.EventHandler(this.m_resultsMetricsDisplay_Load);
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
