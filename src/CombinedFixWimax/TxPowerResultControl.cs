/*
 * Shows output power and peak power for twelve bursts, plus averages and maxima, in a
 * CWlanTxPowerResultMetrics child docked to fill the control. InitializeParameters stores the data
 * dictionary and caches its "TXP_OutputPwr" array. UpdateResults then copies 28 values from that
 * array into the child's text displays and invalidates it, while OnRefresh only invalidates it for
 * "ScalarResults" refreshes. Each copied value goes through a helper that shows "---" when the
 * value is at or below -999. The other helpers format ints, strings, times and frequencies, most
 * with a similar cutoff, and the time and frequency helpers also pick a unit by magnitude.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.InstInterfaces;

using Agilent.SA.Measurements;
using Agilent.SA.Graph;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Application;


namespace Agilent.SA.Measurements.CombinedFixWimax
{
    [DesignerCategory("")]
    public class TxPowerResultControl : ResultControl
    {
        /// <summary>
        /// Created in InitializeComponent, registered as DefaultMetrics by the constructor, and
        /// exposed read-only through MetricsAndDemodBits.
        /// </summary>
        private CWlanTxPowerResultMetrics m_metricsAndDemodBits;
        private IContainer components;

        IDataDictionary m_data;


        /// <summary>
        /// Looked up once from the dictionary by InitializeResultObjects. UpdateMetrics reads
        /// element values from this cached array on every update.
        /// </summary>
        IDoubleParameterArray m_OutputPwr;

        double[] m_trace;


        public TxPowerResultControl()
        {
            InitializeComponent();
            // InitializeComponent must run first, since it creates the object assigned here.
            DefaultMetrics = m_metricsAndDemodBits;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and the field is non-null.
            // base.Dispose runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        public CWlanTxPowerResultMetrics MetricsAndDemodBits
        {
            get
            {
                return m_metricsAndDemodBits;
            }
        }

        public void InitializeParameters(IDataDictionary data)
        {
            m_data = data;

            // m_data must be set before these calls, because InitializeResultObjects reads from
            // it.
            InitializeParameterObjects();
            InitializeResultObjects();
        }

        private void InitializeParameterObjects()
        {

        }

        private void InitializeResultObjects()
        {
            //scalars
            m_OutputPwr = (IDoubleParameterArray)m_data.SafeGet("TXP_OutputPwr");
        }



        public void UpdateResults()
        {
            // The values are written first and the child is invalidated afterwards, so the repaint
            // shows the new values.
            UpdateMetrics();
            m_metricsAndDemodBits.Invalidate();

        }

        private void UpdateMetrics()
        {
            // Layout of the 28-entry array: even indexes 0 to 22 are the output powers for
            // displays 1 to 12, and odd indexes 1 to 23 are the matching peaks. Indexes 24 to 27
            // hold average output, average peak, maximum output and maximum peak. Example: display
            // n = 5 reads index 2*(n-1) = 8 for output and 9 for peak.
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueOut1, ((IDoubleParameter)m_OutputPwr[0]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueOut2, ((IDoubleParameter)m_OutputPwr[2]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueOut3, ((IDoubleParameter)m_OutputPwr[4]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueOut4, ((IDoubleParameter)m_OutputPwr[6]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueOut5, ((IDoubleParameter)m_OutputPwr[8]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueOut6, ((IDoubleParameter)m_OutputPwr[10]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueOut7, ((IDoubleParameter)m_OutputPwr[12]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueOut8, ((IDoubleParameter)m_OutputPwr[14]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueOut9, ((IDoubleParameter)m_OutputPwr[16]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueOut10, ((IDoubleParameter)m_OutputPwr[18]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueOut11, ((IDoubleParameter)m_OutputPwr[20]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueOut12, ((IDoubleParameter)m_OutputPwr[22]).Value, "F2");

            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValuePeak1, ((IDoubleParameter)m_OutputPwr[1]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValuePeak2, ((IDoubleParameter)m_OutputPwr[3]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValuePeak3, ((IDoubleParameter)m_OutputPwr[5]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValuePeak4, ((IDoubleParameter)m_OutputPwr[7]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValuePeak5, ((IDoubleParameter)m_OutputPwr[9]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValuePeak6, ((IDoubleParameter)m_OutputPwr[11]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValuePeak7, ((IDoubleParameter)m_OutputPwr[13]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValuePeak8, ((IDoubleParameter)m_OutputPwr[15]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValuePeak9, ((IDoubleParameter)m_OutputPwr[17]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValuePeak10, ((IDoubleParameter)m_OutputPwr[19]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValuePeak11, ((IDoubleParameter)m_OutputPwr[21]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValuePeak12, ((IDoubleParameter)m_OutputPwr[23]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueAvgOut, ((IDoubleParameter)m_OutputPwr[24]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueAvgPeak, ((IDoubleParameter)m_OutputPwr[25]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueMaxOut, ((IDoubleParameter)m_OutputPwr[26]).Value, "F2");
            SetTextDisplayDoubleValue(m_metricsAndDemodBits.ValueMaxPeak, ((IDoubleParameter)m_OutputPwr[27]).Value, "F2");

        }

        private void UpdateTimeOffsetResults()
        {
        }

        public void OnRefresh(object sender, EventArgs e)
        {
            // This is a direct cast, so an EventArgs of any other type throws InvalidCastException
            // instead of being ignored.
            RefreshEventArgs refreshEventArgs = (RefreshEventArgs)e;

            // Only a scalar-results refresh repaints the child. Other refresh types pass through
            // without effect.
            if (refreshEventArgs.RefreshType == "ScalarResults")
            {
                m_metricsAndDemodBits.Invalidate();
            }
        }

        public void PrepareResources()
        {
            // Allocates a 13-element buffer. ReleaseResources drops the reference again.
            m_trace = new double[13];
        }

        public void ReleaseResources()
        {
            m_trace = null;

        }


        /// <summary>
        /// The border and the metrics child share the same size, and the child is docked to fill.
        /// Setting the child's index to 0 and then the border's index to 0 leaves the border at
        /// index 0, the top of the z-order, with the child just behind it. SuspendLayout and
        /// ResumeLayout(false) keep layout from running after each property change.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_metricsAndDemodBits = new Agilent.SA.Graph.CWlanTxPowerResultMetrics();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(850, 608);
            // 
            // m_metricsAndDemodBits
            // 
            this.m_metricsAndDemodBits.AnnotationOn = true;
            this.m_metricsAndDemodBits.BackColor = System.Drawing.Color.Black;
            this.m_metricsAndDemodBits.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_metricsAndDemodBits.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_metricsAndDemodBits.Location = new System.Drawing.Point(0, 0);
            this.m_metricsAndDemodBits.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_metricsAndDemodBits.MetricsBackColor = System.Drawing.Color.Black;
            this.m_metricsAndDemodBits.MetricsRedColor = System.Drawing.Color.Red;
            this.m_metricsAndDemodBits.MetricsTextColor = System.Drawing.Color.White;
            this.m_metricsAndDemodBits.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_metricsAndDemodBits.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_metricsAndDemodBits.Name = "m_metricsAndDemodBits";
            this.m_metricsAndDemodBits.Size = new System.Drawing.Size(850, 608);
            this.m_metricsAndDemodBits.TabIndex = 1;
            this.m_metricsAndDemodBits.Theme = Agilent.SA.Types.Themes.Agilent;
            // 
            // TxPowerResultControl
            // 
            this.Controls.Add(this.m_metricsAndDemodBits);
            this.Name = "TxPowerResultControl";
            this.Size = new System.Drawing.Size(850, 608);
            this.Controls.SetChildIndex(this.m_metricsAndDemodBits, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        //utilities

        private void SetTextDisplayDoubleValue(TextDisplay tx, double txValue, string format)
        {
            // -999 and anything below it count as no result, so the display switches to external
            // format and shows "---". Example: -999.0 shows "---", while -998.5 is passed on as a
            // value with format "F2".
            if (txValue > -999.0)
            {
                tx.UseExternalFormat = false;
                tx.FormatType = format;
                tx.Value = txValue;
            }
            else
            {
                tx.UseExternalFormat = true;
                tx.FormatedString = "---";
            }
        }
        /// <summary>
        /// Same rule as the overload above, but with a caller-chosen cutoff. A value exactly equal
        /// to threshold also shows "---".
        /// </summary>
        private void SetTextDisplayDoubleValue(TextDisplay tx, double txValue, string format, double threshold)
        {
            if (txValue > threshold)
            {
                tx.UseExternalFormat = false;
                tx.FormatType = format;
                tx.Value = txValue;
            }
            else
            {
                tx.UseExternalFormat = true;
                tx.FormatedString = "---";
            }
        }
        private void SetTextDisplayIntValue(TextDisplay tx, int txValue)
        {
            // Integer version of the -999 cutoff. No FormatType is set here.
            if (txValue > -999)
            {
                tx.UseExternalFormat = false;
                tx.Value = txValue;
            }
            else
            {
                tx.UseExternalFormat = true;
                tx.FormatedString = "---";
            }
        }

        private void SetTextDisplayString(TextDisplay tx, string text)
        {
            tx.UseExternalFormat = true;
            tx.FormatedString = text;
        }
        private void SetTextDisplayString(TextDisplay tx, string text, double theValue)
        {
            tx.UseExternalFormat = true;
            // The text is shown only when theValue is above -999. The value itself is never
            // displayed.
            if (theValue > -999.0)
            {
                tx.FormatedString = text;
            }
            else
            {
                tx.FormatedString = "---";
            }
        }

        private void SetTextDisplayTimeValue(TextDisplay tx, double timeValue, string format)
        {
            if (timeValue > -999.0)
            {
                string units;

                // The unit is chosen from the magnitude but the sign is kept, so -0.002 is scaled
                // to -2 in milliseconds. Example: 2.5e-4 with "F1" takes the microsecond branch
                // and shows "250.0 µs".
                double absTimeValue = Math.Abs(timeValue);
                if (absTimeValue >= 1.0)
                {
                    units = timeValue.ToString(format) + " s";
                }
                else if (absTimeValue >= 1e-3)
                {
                    timeValue = timeValue * (1e3);
                    units = timeValue.ToString(format) + " ms";
                }
                else if (absTimeValue >= 1e-6)
                {
                    timeValue = timeValue * (1e6);
                    units = timeValue.ToString(format) + " µs";
                }
                else if (absTimeValue >= 1e-9)
                {
                    timeValue = timeValue * (1e9);
                    units = timeValue.ToString(format) + " ns";
                }
                else if (absTimeValue >= 1e-12)
                {
                    timeValue = timeValue * (1e12);
                    units = timeValue.ToString(format) + " ps";
                }
                else
                {
                    // Magnitudes below 1e-12, zero included, stay unscaled in seconds. For
                    // example, 0 with "F2" gives "0.00 s".
                    units = timeValue.ToString(format) + " s";
                }

                tx.UseExternalFormat = true;
                tx.FormatedString = units;
            }
            else
            {
                tx.UseExternalFormat = true;
                tx.FormatedString = "---";
            }
        }

        private void SetTextDisplayFreqValue(TextDisplay tx, double freqValue, string format, double threshold)
        {
            // Values at or below the caller's threshold show "---". Example: 2.4e9 with "F2" takes
            // the first branch and shows "2.40 GHz", while 500 stays unscaled as "500.00 Hz".
            if (freqValue > threshold)
            {
                string units;

                double absfreqValue = Math.Abs(freqValue);
                if (absfreqValue >= 1e9)
                {
                    freqValue = freqValue / 1e9;
                    units = freqValue.ToString(format) + " GHz";
                }
                else if (absfreqValue >= 1e6)
                {
                    freqValue = freqValue / 1e6;
                    units = freqValue.ToString(format) + " MHz";
                }
                else if (absfreqValue >= 1e3)
                {
                    freqValue = freqValue / 1e3;
                    units = freqValue.ToString(format) + " kHz";
                }
                else
                {
                    units = freqValue.ToString(format) + " Hz";
                }

                tx.UseExternalFormat = true;
                tx.FormatedString = units;
            }
            else
            {
                tx.UseExternalFormat = true;
                tx.FormatedString = "---";
            }
        }


        private string GetStringValue(int intValue, string format)
        {
            string strValue_latched;
            // Returns the text instead of writing to a display. Values of -999 and below give
            // "---".
            if (intValue > -999)
            {
                strValue_latched = intValue.ToString(format);
            }
            else
            {
                strValue_latched = "---";
            }

            return strValue_latched;
        }

    }
}
