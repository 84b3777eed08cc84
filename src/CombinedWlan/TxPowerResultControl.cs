/*
 * Shows combined WLAN transmit power results for twelve chains, with output power and peak PSD per
 * chain plus their average and maximum, and marks each value that exceeds its limit.
 * InitializeParameters must run first: it stores the data dictionary, fetches the limit switch and
 * the two limits, and caches 28 elements of the OutputPwr array. UpdateResults then writes each
 * cached value into its text display, showing "---" for values at or below -999. When the limit
 * test is on, it also fills the m_trace flags, sets every fail indicator to match and repaints the
 * grid. PrepareResources and ReleaseResources allocate and drop the flag array around data
 * collection, and OnRefresh repaints on scalar refreshes. The remaining helpers format integers,
 * times and frequencies with unit suffixes or the same "---" placeholder.
 */
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Physics;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.CombinedWlan
{
    /// <summary>
    /// This measurement property control will allow to display all its data and controls.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class TxPowerResultControl : Agilent.SA.Application.Controls.ResultControl
    {
        /// <summary>
        /// The metrics grid holding every value display and fail indicator. InitializeComponent
        /// creates it, and MetricsOfTxPower exposes it.
        /// </summary>
        private Agilent.SA.Graph.CWlanTxPowerResultMetrics m_metricsOfTxPower;
        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Data Objects
        /// <summary>
        /// Stored by InitializeParameters. It is the source of the three limit parameters and of
        /// the OutputPwr result array.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// When its Value is false, UpdatePassFailFlags makes no comparison and hides all fail
        /// indicators.
        /// </summary>
        private IBooleanParameter m_limitTest;
        /// <summary>
        /// Limit for the even-indexed output power entries. Only a value strictly above it counts
        /// as a failure.
        /// </summary>
        private IDoubleParameter m_powerLimit;
        /// <summary>
        /// Limit for the odd-indexed peak PSD entries, compared in the same strict way.
        /// </summary>
        private IDoubleParameter m_peakPSDLimit;

        /// <summary>
        /// Output power elements of OutputPwr for chains 1 to 12, fetched once in
        /// InitializeResultObjects; the index layout is explained there.
        /// </summary>
        private IDoubleParameter m_OutPower1;
        private IDoubleParameter m_OutPower2;
        private IDoubleParameter m_OutPower3;
        private IDoubleParameter m_OutPower4;
        private IDoubleParameter m_OutPower5;
        private IDoubleParameter m_OutPower6;
        private IDoubleParameter m_OutPower7;
        private IDoubleParameter m_OutPower8;
        private IDoubleParameter m_OutPower9;
        private IDoubleParameter m_OutPower10;
        private IDoubleParameter m_OutPower11;
        private IDoubleParameter m_OutPower12;
        /// <summary>
        /// Summary output power entries: the average is read from index 72 and the maximum from 74.
        /// </summary>
        private IDoubleParameter m_AvgPower;
        private IDoubleParameter m_MaxPower;

        /// <summary>
        /// Peak PSD elements for chains 1 to 12, each read from the odd index right after that
        /// chain's output power.
        /// </summary>
        private IDoubleParameter m_PeakPsd1;
        private IDoubleParameter m_PeakPsd2;
        private IDoubleParameter m_PeakPsd3;
        private IDoubleParameter m_PeakPsd4;
        private IDoubleParameter m_PeakPsd5;
        private IDoubleParameter m_PeakPsd6;
        private IDoubleParameter m_PeakPsd7;
        private IDoubleParameter m_PeakPsd8;
        private IDoubleParameter m_PeakPsd9;
        private IDoubleParameter m_PeakPsd10;
        private IDoubleParameter m_PeakPsd11;
        private IDoubleParameter m_PeakPsd12;
        /// <summary>
        /// Summary peak PSD entries: the average is read from index 73 and the maximum from 75.
        /// </summary>
        private IDoubleParameter m_AvgPeakPsd;
        private IDoubleParameter m_MaxPeakPsd;
        #endregion

        /// <summary>
        /// The whole result array. UpdatePassFailFlags reads it directly by index instead of
        /// through the cached elements, so both routes must agree on the layout.
        /// </summary>
        private IDoubleParameterArray m_OutputPwr;

        /// <summary>
        /// Holds one flag per compared result, 1 when the value exceeds its limit and 0 otherwise.
        /// Indexes 0 to 23 correspond to the same indexes of m_OutputPwr, and 24 to 27 to the
        /// summary values at 72 to 75.
        /// </summary>
        private double[] m_trace;

        /// <summary>
        /// Code constructor of property gui control
        /// </summary>
        public TxPowerResultControl()
        {
            // Must run before DefaultMetrics is set, because this call is what creates
            // m_metricsOfTxPower; in the other order the base class would receive null.
            InitializeComponent();

            DefaultMetrics = m_metricsOfTxPower;
        }

                /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose call, not when called
            // from a finalizer.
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
        /// Local access for metrics data display
        /// </summary>
        public Agilent.SA.Graph.CWlanTxPowerResultMetrics MetricsOfTxPower
        {
            get
            {
                return this.m_metricsOfTxPower;
            }
        }

        /// <summary>
        /// This method initializes the parameters. 
        /// </summary>
        /// <param name="data"> The dictionary object</param>
        public void InitializeParameters(IDataDictionary data)
        {
            // Must be called before UpdateResults, which uses every object fetched here; the
            // dictionary has to be stored first because both initializers read m_data.
            m_data = data;
            InitializeParameterObjects();
            InitializeResultObjects();
        }

        /// <summary>
        /// This method initializes those measurement settings that affect results.
        /// </summary>
        private void InitializeParameterObjects()
        {
            // A null dictionary leaves the limit switch and both limits unset.
            if (m_data != null)
            {
                // Each entry is cast directly, so an entry of another type throws
                // InvalidCastException.
                m_limitTest = (IBooleanParameter)m_data.SafeGet("TxPowerLimitState");
                m_powerLimit = (IDoubleParameter)m_data.SafeGet("TxTotalPowerLimit");
                m_peakPSDLimit = (IDoubleParameter)m_data.SafeGet("TxPowerPSDLimit");
            }
        }

        /// <summary>
        /// This method initializes our result objects 
        /// </summary>
        private void InitializeResultObjects()
        {
            // OutputPwr interleaves per-chain pairs over indexes 0 to 23, with chain k's output
            // power at 2(k-1) and its peak PSD at 2(k-1)+1. For example, chain 5 reads 8 and 9,
            // and chain 12 reads 22 and 23. The four summary values follow at 72 to 75.
            m_OutputPwr = (IDoubleParameterArray)m_data.SafeGet("OutputPwr");
            // Base of the summary block: 72 holds average power, 73 average peak PSD, 74 maximum
            // power and 75 maximum peak PSD.
            int offsetRight = 72;
            m_OutPower1 = m_OutputPwr[0];
            m_OutPower2 = m_OutputPwr[2];
            m_OutPower3 = m_OutputPwr[4];
            m_OutPower4 = m_OutputPwr[6];
            m_OutPower5 = m_OutputPwr[8];
            m_OutPower6 = m_OutputPwr[10];
            m_OutPower7 = m_OutputPwr[12];
            m_OutPower8 = m_OutputPwr[14];
            m_OutPower9 = m_OutputPwr[16];
            m_OutPower10 = m_OutputPwr[18];
            m_OutPower11 = m_OutputPwr[20];
            m_OutPower12 = m_OutputPwr[22];

            m_AvgPower = m_OutputPwr[offsetRight];
            m_MaxPower = m_OutputPwr[offsetRight + 2];

            m_PeakPsd1 = m_OutputPwr[1];
            m_PeakPsd2 = m_OutputPwr[3];
            m_PeakPsd3 = m_OutputPwr[5];
            m_PeakPsd4 = m_OutputPwr[7];
            m_PeakPsd5 = m_OutputPwr[9];
            m_PeakPsd6 = m_OutputPwr[11];
            m_PeakPsd7 = m_OutputPwr[13];
            m_PeakPsd8 = m_OutputPwr[15];
            m_PeakPsd9 = m_OutputPwr[17];
            m_PeakPsd10 = m_OutputPwr[19];
            m_PeakPsd11 = m_OutputPwr[21];
            m_PeakPsd12 = m_OutputPwr[23];

            m_AvgPeakPsd = m_OutputPwr[offsetRight + 1];
            m_MaxPeakPsd = m_OutputPwr[offsetRight + 3];
        }

        /// <summary>
        /// The UpdateResults method updates the text boxes
        /// </summary>
        public void UpdateResults()
        {
            // Writes all values and fail indicators first, then repaints the grid once, so new
            // texts and flags appear in the same paint.
            UpdateMetrics();
            // Invalidate(false) marks only the grid itself for repainting, not its child controls.
            m_metricsOfTxPower.Invalidate(false);
        }

        /// <summary>
        /// This method updates the metrics
        /// </summary>
        private void UpdateMetrics()
        {
            // Every value is shown with two decimals through the -999 cutoff helper. For example,
            // 17.456 shows as "17.46", while -999 shows as "---".
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValueOut1, m_OutPower1.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValueOut2, m_OutPower2.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValueOut3, m_OutPower3.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValueOut4, m_OutPower4.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValueOut5, m_OutPower5.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValueOut6, m_OutPower6.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValueOut7, m_OutPower7.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValueOut8, m_OutPower8.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValueOut9, m_OutPower9.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValueOut10, m_OutPower10.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValueOut11, m_OutPower11.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValueOut12, m_OutPower12.Value, "F2");

            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValuePeak1, m_PeakPsd1.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValuePeak2, m_PeakPsd2.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValuePeak3, m_PeakPsd3.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValuePeak4, m_PeakPsd4.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValuePeak5, m_PeakPsd5.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValuePeak6, m_PeakPsd6.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValuePeak7, m_PeakPsd7.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValuePeak8, m_PeakPsd8.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValuePeak9, m_PeakPsd9.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValuePeak10, m_PeakPsd10.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValuePeak11, m_PeakPsd11.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValuePeak12, m_PeakPsd12.Value, "F2");

            // The summary displays come from indexes 72 to 75, pairing each average and maximum
            // for output power and for peak PSD.
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValueAvgOut, m_AvgPower.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValueAvgPeak, m_AvgPeakPsd.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValueMaxOut, m_MaxPower.Value, "F2");
            SetTextDisplayDoubleValue(m_metricsOfTxPower.ValueMaxPeak, m_MaxPeakPsd.Value, "F2");
            // Flags are updated after the values, so both reflect the same reading of the result
            // array.
            UpdatePassFailFlags();
        }

        private void UpdateTimeOffsetResults()
        {
        }

        /// <summary>
        /// This method updates the fail indicators against the power and peak PSD limits
        /// </summary>
        private void UpdatePassFailFlags()
        {
            // With the limit test off, no comparison is made and m_trace keeps whatever it held
            // before; the else branch hides all 28 indicators instead.
            if (m_limitTest.Value == true)
            {
                // The array is recreated here if ReleaseResources has dropped it, so an update
                // after release still has somewhere to store flags.
                if (m_trace == null)
                {
                    m_trace = new double[28];
                }

                // Covers all 28 flags: the 24 per-chain flags at n = 0 to 23, then the four
                // summary flags.
                for (int n = 0; n < m_trace.Length; n++)
                {
                    // The summary flags 24 to 27 read the values shown, at 72 to 75.
                    int index = n < 24 ? n : n + 48;
                    // Parity picks the limit for the summaries as well as the chains. For example,
                    // n = 26 maps to index 74, the maximum power, and is tested against the power
                    // limit, while n = 25 maps to 73, the average peak PSD, and is tested against
                    // the PSD limit.
                    if (n % 2 == 0) //output power
                    {
                        // The comparison is strict, so a value equal to the limit gives 0. For
                        // example, 20.5 against a power limit of 20 sets the flag to 1, and 20.0
                        // clears it.
                        if ((m_OutputPwr[index].Value) > m_powerLimit.Value)
                        {
                            m_trace[n] = 1;
                        }
                        else
                        {
                            m_trace[n] = 0;
                        }
                    }
                    else //peak psd
                    {
                        // Uses the same strict comparison against the peak PSD limit; every flag
                        // is written as either 1 or 0, so old results never linger.
                        if ((m_OutputPwr[index].Value) > m_peakPSDLimit.Value)
                        {
                            m_trace[n] = 1;
                        }
                        else
                        {
                            m_trace[n] = 0;
                        }
                    }


                }
                //1	OUTP PWR, CHAIN1
                if (m_trace[0] == 1)
                {
                    // Every indicator is set both ways, so an indicator shown for an earlier
                    // failure is hidden again once its flag returns to 0.
                    m_metricsOfTxPower.FailIndOut1.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndOut1.Visible = false;
                }
                //3	OUTP PWR, CHAIN2
                if (m_trace[2] == 1)
                {
                    m_metricsOfTxPower.FailIndOut2.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndOut2.Visible = false;
                }

                //5	OUTP PWR, CHAIN3
                if (m_trace[4] == 1)
                {
                    m_metricsOfTxPower.FailIndOut3.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndOut3.Visible = false;
                }
                //7	OUTP PWR, CHAIN4
                if (m_trace[6] == 1)
                {
                    m_metricsOfTxPower.FailIndOut4.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndOut4.Visible = false;
                }
                //9	OUTP PWR, CHAIN5
                if (m_trace[8] == 1)
                {
                    m_metricsOfTxPower.FailIndOut5.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndOut5.Visible = false;
                }

                //11 OUTP PWR, CHAIN6
                if (m_trace[10] == 1)
                {
                    m_metricsOfTxPower.FailIndOut6.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndOut6.Visible = false;
                }

                //13 OUTP PWR, CHAIN7
                if (m_trace[12] == 1)
                {
                    m_metricsOfTxPower.FailIndOut7.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndOut7.Visible = false;
                }

                //15 OUTP PWR, CHAIN8
                if (m_trace[14] == 1)
                {
                    m_metricsOfTxPower.FailIndOut8.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndOut8.Visible = false;
                }

                //17 OUTP PWR, CHAIN9
                if (m_trace[16] == 1)
                {
                    m_metricsOfTxPower.FailIndOut9.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndOut9.Visible = false;
                }

                //19 OUTP PWR, CHAIN10
                if (m_trace[18] == 1)
                {
                    m_metricsOfTxPower.FailIndOut10.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndOut10.Visible = false;
                }

                //21 OUTP PWR, CHAIN11
                if (m_trace[20] == 1)
                {
                    m_metricsOfTxPower.FailIndOut11.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndOut11.Visible = false;
                }
                //23 OUTP PWR, CHAIN12
                if (m_trace[22] == 1)
                {
                    m_metricsOfTxPower.FailIndOut12.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndOut12.Visible = false;
                }
                //25 OUTP PWR, AVG
                if (m_trace[24] == 1)
                {
                    // Flag 24 comes from index 72, the average output power; the next block uses
                    // flag 26, which comes from 74, the maximum.
                    m_metricsOfTxPower.FailIndAvgOut.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndAvgOut.Visible = false;
                }
                //27 OUTP PWR, MAX
                if (m_trace[26] == 1)
                {
                    m_metricsOfTxPower.FailIndMaxOut.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndMaxOut.Visible = false;
                }
                //2	PEAK PSD, CHAIN1
                if (m_trace[1] == 1)
                {
                    // Peak PSD indicators read the odd flags: 1 to 23 for chains 1 to 12, then 25
                    // and 27 for the average and maximum.
                    m_metricsOfTxPower.FailIndPeak1.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndPeak1.Visible = false;
                }

                //4	PEAK PSD, CHAIN2
                if (m_trace[3] == 1)
                {
                    m_metricsOfTxPower.FailIndPeak2.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndPeak2.Visible = false;
                }
                //6	PEAK PSD, CHAIN3
                if (m_trace[5] == 1)
                {
                    m_metricsOfTxPower.FailIndPeak3.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndPeak3.Visible = false;
                }
                //8	PEAK PSD, CHAIN4
                if (m_trace[7] == 1)
                {
                    m_metricsOfTxPower.FailIndPeak4.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndPeak4.Visible = false;
                }

                //10 PEAK PSD, CHAIN5
                if (m_trace[9] == 1)
                {
                    m_metricsOfTxPower.FailIndPeak5.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndPeak5.Visible = false;
                }

                //12 PEAK PSD, CHAIN6
                if (m_trace[11] == 1)
                {
                    m_metricsOfTxPower.FailIndPeak6.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndPeak6.Visible = false;
                }

                //14 PEAK PSD, CHAIN7
                if (m_trace[13] == 1)
                {
                    m_metricsOfTxPower.FailIndPeak7.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndPeak7.Visible = false;
                }

                //16 PEAK PSD, CHAIN8
                if (m_trace[15] == 1)
                {
                    m_metricsOfTxPower.FailIndPeak8.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndPeak8.Visible = false;
                }

                //18 PEAK PSD, CHAIN9
                if (m_trace[17] == 1)
                {
                    m_metricsOfTxPower.FailIndPeak9.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndPeak9.Visible = false;
                }
                //20 PEAK PSD, CHAIN10
                if (m_trace[19] == 1)
                {
                    m_metricsOfTxPower.FailIndPeak10.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndPeak10.Visible = false;
                }
                //22 PEAK PSD, CHAIN11
                if (m_trace[21] == 1)
                {
                    m_metricsOfTxPower.FailIndPeak11.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndPeak11.Visible = false;
                }
                //24 PEAK PSD, CHAIN12
                if (m_trace[23] == 1)
                {
                    m_metricsOfTxPower.FailIndPeak12.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndPeak12.Visible = false;
                }
                //26 PEAK PSD, AVG
                if (m_trace[25] == 1)
                {
                    m_metricsOfTxPower.FailIndAvgPeak.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndAvgPeak.Visible = false;
                }
                //28 PEAK PSD, MAX
                if (m_trace[27] == 1)
                {
                    m_metricsOfTxPower.FailIndMaxPeak.Visible = true;
                }
                else
                {
                    m_metricsOfTxPower.FailIndMaxPeak.Visible = false;
                }


            }
            else
            {
                // Hides the 24 per-chain indicators and the 4 summary indicators regardless of the
                // values, which clears any failure marks left from a run with the limit test on.
                m_metricsOfTxPower.FailIndOut1.Visible = false;
                m_metricsOfTxPower.FailIndPeak1.Visible = false;

                m_metricsOfTxPower.FailIndOut2.Visible = false;
                m_metricsOfTxPower.FailIndPeak2.Visible = false;

                m_metricsOfTxPower.FailIndOut3.Visible = false;
                m_metricsOfTxPower.FailIndPeak3.Visible = false;

                m_metricsOfTxPower.FailIndOut4.Visible = false;
                m_metricsOfTxPower.FailIndPeak4.Visible = false;

                m_metricsOfTxPower.FailIndOut5.Visible = false;
                m_metricsOfTxPower.FailIndPeak5.Visible = false;

                m_metricsOfTxPower.FailIndOut6.Visible = false;
                m_metricsOfTxPower.FailIndPeak6.Visible = false;

                m_metricsOfTxPower.FailIndOut7.Visible = false;
                m_metricsOfTxPower.FailIndPeak7.Visible = false;

                m_metricsOfTxPower.FailIndOut8.Visible = false;
                m_metricsOfTxPower.FailIndPeak8.Visible = false;

                m_metricsOfTxPower.FailIndOut9.Visible = false;
                m_metricsOfTxPower.FailIndPeak9.Visible = false;

                m_metricsOfTxPower.FailIndOut10.Visible = false;
                m_metricsOfTxPower.FailIndPeak10.Visible = false;

                m_metricsOfTxPower.FailIndOut11.Visible = false;
                m_metricsOfTxPower.FailIndPeak11.Visible = false;

                m_metricsOfTxPower.FailIndOut12.Visible = false;
                m_metricsOfTxPower.FailIndPeak12.Visible = false;

                m_metricsOfTxPower.FailIndAvgOut.Visible = false;
                m_metricsOfTxPower.FailIndAvgPeak.Visible = false;

                m_metricsOfTxPower.FailIndMaxOut.Visible = false;
                m_metricsOfTxPower.FailIndMaxPeak.Visible = false;
            }
        }

        /// <summary>
        /// This method is the event handler for the global refresh event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <c>RefreshEventArgs</c> that contains the event data.</param>
        /// <remarks>
        /// This method is generally called when a new acquistion results are available. 
        /// </remarks> 
        public void OnRefresh(object sender, EventArgs e)
        {
            // Direct cast, so event arguments of any other type throw InvalidCastException.
            RefreshEventArgs sa = (RefreshEventArgs)e;

            switch (sa.RefreshType)
            {
                // Only scalar refreshes repaint the grid. They do not re-read the values; that
                // happens only in UpdateResults. All other refresh types are ignored.
                case "ScalarResults":
                    {
                        m_metricsOfTxPower.Invalidate(false);
                        break;
                    }
                default:
                    {
                        break;
                    }

            }
        }
        /// <summary>
        /// Prepare the control for data collection
        /// </summary>
        public void PrepareResources()
        {
            // Starts each collection with a fresh array of 28 zero flags, one per fail indicator.
            m_trace = new double[28];
        }

        /// <summary>
        /// release the resources after no more data coming
        /// </summary>
        public void ReleaseResources()
        {
            // Dropped after collection; UpdatePassFailFlags allocates a new array if it runs
            // again.
            m_trace = null;
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_metricsOfTxPower = new Agilent.SA.Graph.CWlanTxPowerResultMetrics();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(850, 608);
            // 
            // m_metricsOfTxPower
            // 
            this.m_metricsOfTxPower.AnnotationOn = true;
            this.m_metricsOfTxPower.BackColor = System.Drawing.Color.Black;
            this.m_metricsOfTxPower.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_metricsOfTxPower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_metricsOfTxPower.Location = new System.Drawing.Point(0, 0);
            this.m_metricsOfTxPower.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_metricsOfTxPower.MetricsBackColor = System.Drawing.Color.Black;
            this.m_metricsOfTxPower.MetricsRedColor = System.Drawing.Color.Red;
            this.m_metricsOfTxPower.MetricsTextColor = System.Drawing.Color.White;
            this.m_metricsOfTxPower.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_metricsOfTxPower.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_metricsOfTxPower.Name = "m_metricsOfTxPower";
            this.m_metricsOfTxPower.Size = new System.Drawing.Size(850, 608);
            this.m_metricsOfTxPower.TabIndex = 1;
            this.m_metricsOfTxPower.Theme = Agilent.SA.Types.Themes.Dark;
            this.m_metricsOfTxPower.Load += new System.EventHandler(this.m_metricsOfTxPower_Load);
            // 
            // TxPowerResultControl
            // 
            this.Controls.Add(this.m_metricsOfTxPower);
            this.Name = "TxPowerResultControl";
            this.Size = new System.Drawing.Size(850, 608);
            this.Controls.SetChildIndex(this.m_metricsOfTxPower, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// This method is used to format the displays
        /// </summary>
        private void SetTextDisplayDoubleValue(Agilent.SA.Graph.TextDisplay tx, double txValue, string format)
        {
            // -999 marks an invalid result. Only values strictly above it are shown with the given
            // format, so -998.99 is displayed and -999 or lower becomes "---".
            if (txValue > -999)
            {
                // The external-format flag is set in both branches, so a display that showed "---"
                // goes back to numeric mode as soon as a valid value arrives.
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
        /// This method is used to format the displays with a different invalid threshold
        /// </summary>
        private void SetTextDisplayDoubleValue(Agilent.SA.Graph.TextDisplay tx, double txValue, string format, double threshold)
        {
            // Works like the -999 version but with the caller's cutoff; a value equal to threshold
            // is still treated as invalid.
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

        /// <summary>
        /// This method is used to format the displays
        /// </summary>
        private void SetTextDisplayIntValue(Agilent.SA.Graph.TextDisplay tx, int txValue)
        {
            // Integer variant with the same -999 cutoff. FormatType is not changed here, so the
            // display keeps whatever format it already had.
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

        /// <summary>
        /// This method is used to format the displays
        /// </summary>
        private void SetTextDisplayString(Agilent.SA.Graph.TextDisplay tx, string text)
        {
            // Shows the text exactly as given, with no validity check.
            tx.UseExternalFormat = true;
            tx.FormatedString = text;
        }

        /// <summary>
        /// This method is used to format the displays
        /// </summary>
        private void SetTextDisplayString(Agilent.SA.Graph.TextDisplay tx, string text, double theValue)
        {
            // The text is shown only when theValue, a separate number, is above -999; the text
            // itself is never checked.
            tx.UseExternalFormat = true;
            if (theValue > -999)
            {
                tx.FormatedString = text;
            }
            else
            {
                tx.FormatedString = "---";
            }
        }

        /// <summary>
        /// This method is used to format the displays with a Time suffix
        /// </summary>
        private void SetTextDisplayTimeValue(Agilent.SA.Graph.TextDisplay tx, double timeValue, string format)
        {
            // Picks the largest unit the magnitude reaches and scales the value to it. For
            // example, 0.0025 with "F1" gives "2.5 ms", and -3e-7 gives "-300.0 ns".
            if ((timeValue > -999))
            {
                // The unit is chosen from the magnitude, so a negative offset gets the same unit
                // as its positive counterpart while the sign stays in the printed number.
                double timeA = System.Math.Abs(timeValue);
                string tmp;
                if (timeA >= 1)
                {
                    tmp = timeValue.ToString(format) + " s";
                }
                else if (timeA >= 0.001)
                {
                    tmp = (timeValue * 1000).ToString(format) + " ms";
                }
                else if (timeA >= 0.000001)
                {
                    tmp = (timeValue * 1000000).ToString(format) + " µs";
                }
                else if (timeA >= 0.000000001)
                {
                    tmp = (timeValue * 1000000000).ToString(format) + " ns";
                }
                else if (timeA >= 0.000000000001)
                {
                    tmp = (timeValue * 1000000000000).ToString(format) + " ps";
                }
                else
                {
                    // Magnitudes below one picosecond, including exactly 0, fall back to unscaled
                    // seconds. For example, 0 with "F2" prints "0.00 s".
                    tmp = timeValue.ToString(format) + " s";
                }
                // The whole text, suffix included, is built here, so the display shows this string
                // rather than its own numeric format.
                tx.UseExternalFormat = true;
                tx.FormatedString = tmp;
            }
            else
            {
                tx.UseExternalFormat = true;
                tx.FormatedString = "---";
            }
        }
        /// <summary>
        /// This method is used to format the displays with a Freq suffix
        /// </summary>
        private void SetTextDisplayFreqValue(Agilent.SA.Graph.TextDisplay tx, double freqValue, string format, double threshold)
        {
            // The caller supplies the invalid cutoff; values at or below it show "---".
            if (freqValue > threshold)
            {
                // Units step in powers of 1000 on the magnitude. For example, 2.412e9 with "F3"
                // gives "2.412 GHz", and 999 stays "999.000 Hz".
                double fA = System.Math.Abs(freqValue);
                string tmp;
                if (fA >= 1000000000)
                {
                    tmp = (freqValue / 1000000000).ToString(format) + " GHz";
                }
                else if (fA >= 1000000)
                {
                    tmp = (freqValue / 1000000).ToString(format) + " MHz";
                }
                else if (fA >= 1000)
                {
                    tmp = (freqValue / (1000)).ToString(format) + " kHz";
                }
                else
                {
                    tmp = freqValue.ToString(format) + " Hz";
                }
                tx.UseExternalFormat = true;
                tx.FormatedString = tmp;
            }
            else
            {
                tx.UseExternalFormat = true;
                tx.FormatedString = "---";
            }
        }

        /// <summary>
        /// Returns the integer formatted with the given format string, or "---" for values at or
        /// below -999, using the same cutoff as the display helpers.
        /// </summary>
        private string GetStringValue(int intValue, string format)
        {
            string tmp;
            if (intValue > -999)
            {
                tmp = intValue.ToString(format);
            }
            else
            {
                tmp = "---";
            }
            return tmp;
        }
        private void m_metricsOfTxPower_Load(object sender, EventArgs e)
        {

        }
    }
}
