/*
 * Shows analog demodulation metrics for AM, FM, PM or stereo as two text tables: a label/value
 * list of carrier, modulation-rate and distortion figures, and a four-row detector grid with
 * current-or-average and max-hold columns. The constructor reads the result object from the data
 * dictionary and shapes both tables for the demod type once. Each call to DrawResults re-reads the
 * metrics snapshot and rewrites every cell through UpdateTable1 and UpdateTable2. It also asks for
 * a full repaint when the averaging state or the stereo reference deviation has changed, because
 * OnPaint draws headings that depend on them. OnResize places the tables for a wide or tall panel,
 * and SetThemes swaps the colors that OnPaint and the tables draw with.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ADemod
{
    [DesignerCategory("")]
    public class MetricsControl : ResultControl
    {
        /// <summary>
        /// Label/value list with one row per metric (carrier power, frequency error, modulation
        /// rate, SINAD, distortion, THD). The row set is fixed in the constructor, and later
        /// updates only rewrite cell text, including some labels.
        /// </summary>
        private TableDisplay tableDisplay1;
        /// <summary>
        /// Four-row detector grid. AM, FM and PM use three columns (label, current or average, max
        /// hold). Stereo uses five, where each reading takes a Hz cell followed by a dBFS cell.
        /// </summary>
        private TableDisplay tableDisplay2;
        /// <summary>
        /// Heading font for the non-stereo layout in OnPaint; the tables get their own font
        /// instances in the constructor, and only this one is disposed in Dispose.
        /// </summary>
        private Font m_font;
        /// <summary>
        /// Points at either table2NormalLabels or table2RatioLabels, reselected in every
        /// UpdateTable2 call from the detector state; it is never a separate copy.
        /// </summary>
        private string[] table2RowLabels;
        private string[] table2NormalLabels;
        private string[] table2RatioLabels;
        /// <summary>
        /// Source of the "Metrics" result and of the "View" and "YAxisUnit" parameters. "View" is
        /// fetched again at each stereo branch, so each test sees the view selection current at
        /// that moment.
        /// </summary>
        IDataDictionary m_data;
        DemodType m_demodType;
        /// <summary>
        /// Result object cast once in the constructor and kept for the control's lifetime;
        /// AverageState, unit choices and RefDeviation are read from it live on every update and
        /// paint.
        /// </summary>
        ADemodResults m_results;
        /// <summary>
        /// Metrics snapshot taken from m_results; DrawResults refreshes it before calling the table
        /// updates, so calling UpdateTable1 or UpdateTable2 on their own would show the previous
        /// snapshot.
        /// </summary>
        ADemodResults.MetricsType m_metrics;
        /// <summary>
        /// Averaging state last reflected in the painted headings; both OnPaint and DrawResults
        /// write it, and DrawResults compares against it to decide whether the headings need
        /// repainting.
        /// </summary>
        private bool _averageState;
        /// <summary>
        /// Placeholder shown for a NaN value, for a grid row the current detector does not measure,
        /// and for rates or distortion figures that are switched off.
        /// </summary>
        private const string NaNDisplay = "---";
        private readonly SynchronizationContext uiContext = null;
        /// <summary>
        /// Assigned only when the demod type is PM and left null otherwise, so every read of its
        /// Value in UpdateTable2 sits behind a PM test.
        /// </summary>
        private IEnumParameter m_yAxisUnitPM;
        /// <summary>
        /// Last stereo reference deviation seen by DrawResults; it starts at 0, so the first stereo
        /// result with a nonzero reference triggers a heading repaint.
        /// </summary>
        double _refDeviation;
        private Container components;

        //Constructor
        public MetricsControl(IDataDictionary data, DemodType demodType)
        {           
            // Get the user interface context from where this object is constructed.
            uiContext = SynchronizationContext.Current;

            // Must run before anything below, since it creates both TableDisplay instances that
            // the following lines give tables, column offsets and fonts; without it those
            // assignments hit null references.
            InitializeComponent();
            // Bold 15.75 pt heading font used by OnPaint for AM, FM and PM; the stereo headings
            // build their own 13 pt font at paint time.
            m_font = new Font("Arial", 15.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_data = data;
            m_demodType = demodType;
            // The direct cast throws InvalidCastException if the "Metrics" entry is not an
            // ADemodResults. Later code re-reads m_results.Metrics instead of the dictionary, so
            // it follows whatever that same object holds.
            m_results = (ADemodResults)m_data["Metrics"];
            m_metrics = m_results.Metrics;

            // YAxisUnit is fetched only for PM; this is the precondition for the degrees checks in
            // UpdateTable2, which only run on the PM path.
            if (m_demodType == DemodType.PM)
            {
                m_yAxisUnitPM = m_data.SafeGet<IEnumParameter>("YAxisUnit");
            }

            // AM has no carrier frequency error row, so it gets five rows. UpdateTable1 skips that
            // write for AM, keeping its running row index in step. AM rows are: 0 power, 1
            // modulation rate, 2 SINAD/SNR, 3 distortion, 4 THD.
            if (m_demodType == DemodType.AM)
            {
                tableDisplay1.Table =
                    new object[][] {   new object[] { "Carrier Power", null},
                                           new object[] { "Modulation Rate", null},
                                           new object[] { "SINAD/SNR", null},
                                           new object[] { "Distortion/Total Vrms", null},
                                           new object[] { "THD", null}};
            }
            else
            {
                // FM, PM and stereo use six rows with frequency error at row 1. UpdateTable1 may
                // later relabel the lower rows, for example to "SINAD" or to blank in some stereo
                // views.
                tableDisplay1.Table =
                   new object[][] {   new object[] { "Carrier Power", null},
                                           new object[] { "Carrier Frequency Error", null},
                                           new object[] { "Modulation Rate", null},
                                           new object[] { "SINAD/SNR", null},
                                           new object[] { "Distortion/Total Vrms", null},
                                           new object[] { "THD", null}};
            }

            // Column start offsets in pixels: labels at 0, values at 380.
            tableDisplay1.X = new int[] { 0, 380 };

            // Non-stereo grid is 4 rows by 3 columns whose cells stay null until UpdateTable2
            // fills them; writing column 3 or 4 into these rows would throw
            // IndexOutOfRangeException.
            if (m_demodType != DemodType.Stereo)
            {
                tableDisplay2.Table = new object[][] { new object[3],
                                                        new object[3],
                                                        new object[3],
                                                        new object[3]};
                // Offsets 0, 260 and 410 line up with the heading underlines that OnPaint draws
                // from x+155 to x+260 and from x+305 to x+410 relative to this table.
                tableDisplay2.X = new int[] { 0, 260, 410 };
                tableDisplay1.TableFont = tableDisplay2.TableFont = new Font("Arial", 15.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            }
            else
            {
                // Stereo grid is 4 rows by 5 columns: label, current Hz, current dBFS, max-hold
                // Hz, max-hold dBFS.
                tableDisplay2.Table = new object[][] { new object[5],
                                                        new object[5],
                                                        new object[5],
                                                        new object[5]};
                // Tighter offsets paired with the smaller 12 pt font below let five columns fit
                // where three columns used 15.75 pt.
                tableDisplay2.X = new int[] { 0, 160, 220, 330, 390 };
                // A single Font instance is shared by both tables in each branch, so changing one
                // table's font object affects both.
                tableDisplay1.TableFont = tableDisplay2.TableFont = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            }

            // Normal-mode rows match the detector writes in UpdateTable2: row 0 positive peak, row
            // 1 negative peak, row 2 the MidPeak values under "(Pk-Pk)/2", and row 3 RMS.
            table2NormalLabels =
                new string[] { "Peak+", "Peak-", "(Pk-Pk)/2", "RMS" };

            // Ratio-mode rows: current RMS, RMS ratio in dB, reference RMS, and a fourth row left
            // unlabeled, whose value cells UpdateTable2 blanks.
            table2RatioLabels =
                new string[] { "RMS", "RMS Ratio", "Ratio Ref", "" };

            // Dark background until SetThemes changes it; OnPaint draws in ForeColor over it.
            this.BackColor = Color.Black;
        }
        //--------------------------------end:  Constructor---------------------------------------------------------------

        void UpdateTable1(object o)
        {
            // Rewrites column 1 of every row by walking a cursor i down the rows built in the
            // constructor, so the writes must happen in the same order as that row layout.
            // Averaging switches dB and percent values to three decimals: 12.3456 shows as
            // "12.346" while averaging and "12.35" otherwise.
            string format = m_results.AverageState ? "f3" : "f2";
            // Suffix for the distortion and THD rows only; SINAD and SNR are always shown in dB.
            string distVsUnitMetrics = m_results.DistortionUnit == DistortionDisplay.dB ? " dB" : " %";
            // Each write with i++ consumes one row. Along these paths the count is five for AM and
            // six for the other types, which matches the table sizes set in the constructor.
            int i = 0;
            if (m_demodType != DemodType.Stereo)
            {
                // Non-stereo types honor the carrier power unit choice: dBm values use the decimal
                // format above, and the other unit is formatted by ChpGraph.DisplayString with 4
                // and a "W" suffix.
                if (m_results.CarrierPowerUnit == CarrierPowerDisplay.dBm)
                {
                    tableDisplay1.Table[i++][1] = m_metrics.CarrierPower.ToString(format) + " dBm";
                }
                else
                {
                    tableDisplay1.Table[i++][1] = ChpGraph.DisplayString(m_metrics.CarrierPower, 4) + "W";
                }
            }
            else
            {
                // Stereo always shows carrier power in dBm, whatever CarrierPowerUnit holds.
                tableDisplay1.Table[i++][1] = m_metrics.CarrierPower.ToString(format) + " dBm";
            }

            // Only layouts other than AM have a frequency error row, so skipping the write for AM
            // keeps i aligned with the AM table.
            if (m_demodType != DemodType.AM)
            {
                tableDisplay1.Table[i++][1] = ChpGraph.DisplayString(m_metrics.CarrierFreqError, 4) + "Hz";
            }
            // The label is restored here because the stereo MPX view blanks it, and a later update
            // in another view must not leave it empty.
            if (!m_metrics.ModulationRateState)
            {
                tableDisplay1.Table[i][0] = "Modulation Rate";
                // In stereo MPX view the whole row is emptied, label and value, instead of showing
                // the placeholder.
                if (m_demodType == DemodType.Stereo && ((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.MPX))
                {
                    tableDisplay1.Table[i][0] = "";
                    tableDisplay1.Table[i++][1] = "";
                }
                else
                {
                    tableDisplay1.Table[i++][1] = NaNDisplay;
                }
            }
            else if (m_demodType != DemodType.Stereo)
            {
                // Non-stereo modulation rate goes through DisplayString with 4 and gets a "Hz"
                // suffix.
                tableDisplay1.Table[i++][1] = ChpGraph.DisplayString(m_metrics.ModulationRate, 4) + "Hz";
            }
            else
            {
                // Stereo shows a per-view modulation frequency with 5 instead of 4 passed to
                // DisplayString. The label is restored first for the same reason as above.
                tableDisplay1.Table[i][0] = "Modulation Rate";
                if(((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.MPX))
                {
                    tableDisplay1.Table[i][0] = "";
                    tableDisplay1.Table[i++][1] = "";
                }
                else if(((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Mono))
                {
                    tableDisplay1.Table[i++][1] = ChpGraph.DisplayString(m_metrics.MonoModFreq, 5) + "Hz";
                }
                else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Stereo))
                {
                    tableDisplay1.Table[i++][1] = ChpGraph.DisplayString(m_metrics.StereoModFreq, 5) + "Hz";
                }
                else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Left))
                {
                    tableDisplay1.Table[i++][1] = ChpGraph.DisplayString(m_metrics.LeftModFreq, 5) + "Hz";
                }
                else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Right))
                {
                    tableDisplay1.Table[i++][1] = ChpGraph.DisplayString(m_metrics.RightModFreq, 5) + "Hz";
                }
            }

            // The three labels are rewritten at offsets i, i+1 and i+2 before the cursor moves,
            // because other branches blank them or rename the first one to "SINAD".
            if (!m_metrics.DistortionState)
            {
                tableDisplay1.Table[i][0] = "SINAD/SNR";
                tableDisplay1.Table[i + 1][0] = "Distortion/Total Vrms";
                tableDisplay1.Table[i + 2][0] = "THD";

                if (m_demodType == DemodType.Stereo)
                {
                    // MPX and Mono views show placeholders for SINAD and distortion but hide the
                    // THD row entirely.
                    if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.MPX)
                        || ((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Mono))
                    {
                        tableDisplay1.Table[i++][1] = NaNDisplay;
                        tableDisplay1.Table[i++][1] = NaNDisplay;
                        tableDisplay1.Table[i][0] = "";
                        tableDisplay1.Table[i++][1] = "";
                    }
                    else if(((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Stereo))
                    {
                        // The Stereo view blanks all three distortion rows, labels included.
                        tableDisplay1.Table[i][0] = "";
                        tableDisplay1.Table[i++][1] = "";
                        tableDisplay1.Table[i][0] = "";
                        tableDisplay1.Table[i++][1] = "";
                        tableDisplay1.Table[i][0] = "";
                        tableDisplay1.Table[i++][1] = "";
                    }
                    else
                    {
                        // The remaining stereo views, Left and Right, show all three rows as
                        // placeholders.
                        tableDisplay1.Table[i++][1] = NaNDisplay;
                        tableDisplay1.Table[i++][1] = NaNDisplay;
                        tableDisplay1.Table[i++][1] = NaNDisplay;
                    }
                }
                else
                {
                    // For AM, FM and PM with distortion off, all three rows keep their labels and
                    // show the placeholder.
                    tableDisplay1.Table[i++][1] = NaNDisplay;
                    tableDisplay1.Table[i++][1] = NaNDisplay;
                    tableDisplay1.Table[i++][1] = NaNDisplay;
                }
            }
            else if (m_demodType != DemodType.Stereo)
            {
                // SINAD and SNR share one cell. For example, SINAD 40.123 and SNR 41.5 without
                // averaging give "40.12 dB/41.50 dB".
                tableDisplay1.Table[i++][1] = m_metrics.SINAD.ToString(format) + " dB/"
                                              + m_metrics.SNR.ToString(format) + " dB";
                tableDisplay1.Table[i++][1] = m_metrics.DistortionOverTotalPower.ToString(format) + distVsUnitMetrics;
                // A NaN THD shows the placeholder instead of a number.
                tableDisplay1.Table[i++][1] = double.IsNaN(m_metrics.THD) ? NaNDisplay : m_metrics.THD.ToString(format) + distVsUnitMetrics;
            }
            else
            {
                // Stereo labels the first row "SINAD" alone, since no SNR is shown in any stereo
                // view, and restores the two labels below it.
                tableDisplay1.Table[i][0] = "SINAD";
                tableDisplay1.Table[i + 1][0] = "Distortion/Total Vrms";
                tableDisplay1.Table[i + 2][0] = "THD";

                // MPX and Mono fill SINAD and distortion from their own fields and hide the THD
                // row.
                if(((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.MPX))
                {
                    tableDisplay1.Table[i++][1] = m_metrics.MPXSINAD.ToString(format) + " dB";
                    tableDisplay1.Table[i++][1] = m_metrics.MPXDistortion.ToString(format) + distVsUnitMetrics;
                    tableDisplay1.Table[i][0] = "";
                    tableDisplay1.Table[i++][1] = "";
                }
                else if(((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Mono))
                {
                    tableDisplay1.Table[i++][1] = m_metrics.MonoSINAD.ToString(format) + " dB";
                    tableDisplay1.Table[i++][1] = m_metrics.MonoDistortion.ToString(format) + distVsUnitMetrics;
                    tableDisplay1.Table[i][0] = "";
                    tableDisplay1.Table[i++][1] = "";
                }
                else if(((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Stereo))
                {
                    // The Stereo view hides all three rows even when distortion is on.
                    tableDisplay1.Table[i][0] = "";
                    tableDisplay1.Table[i++][1] = "";
                    tableDisplay1.Table[i][0] = "";
                    tableDisplay1.Table[i++][1] = "";
                    tableDisplay1.Table[i][0] = "";
                    tableDisplay1.Table[i++][1] = "";
                }
                else if(((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Left))
                {
                    // Left and Right fill all three rows, each with its own THD, and show the
                    // placeholder when THD is NaN.
                    tableDisplay1.Table[i++][1] = m_metrics.LeftSINAD.ToString(format) + " dB";
                    tableDisplay1.Table[i++][1] = m_metrics.LeftDistortion.ToString(format) + distVsUnitMetrics;
                    tableDisplay1.Table[i++][1] = double.IsNaN(m_metrics.LeftTHD) ? NaNDisplay : m_metrics.LeftTHD.ToString(format) + distVsUnitMetrics;
                }
                else if(((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Right))
                {
                    tableDisplay1.Table[i++][1] = m_metrics.RightSINAD.ToString(format) + " dB";
                    tableDisplay1.Table[i++][1] = m_metrics.RightDistortion.ToString(format) + distVsUnitMetrics;
                    tableDisplay1.Table[i++][1] = double.IsNaN(m_metrics.RightTHD) ? NaNDisplay : m_metrics.RightTHD.ToString(format) + distVsUnitMetrics;
                }
            }
            // Requests a repaint of the list once every cell has been written, so the new text
            // appears together.
            tableDisplay1.Invalidate();
            
        }   // end UpdateTable

        /// <summary>
        /// Rebuilds the detector grid in three passes: labels chosen by detector state, every value
        /// cell reset to the placeholder, then only the rows that the detector measures are
        /// refilled. In Ratio mode, rows hold current RMS, ratio and reference. Otherwise each
        /// detector-driven row block writes the current (or average) value in column 1 and, while
        /// averaging, the max-hold value in column 2; stereo splits each value into Hz and dBFS
        /// cells.
        /// </summary>
        void UpdateTable2(object o)
        {
            // Same three-or-two decimal rule as the list, used for the dB ratio cells; dBFS cells
            // always use "F2" whatever the averaging state.
            string format = m_results.AverageState ? "f3" : "f2";
            if (m_metrics.DetectorState == DetectorMetricState.Ratio)
            {
                table2RowLabels = table2RatioLabels;
            }
            else
            {
                table2RowLabels = table2NormalLabels;
            }

            // Labels are rewritten on every update because the detector state, and with it the
            // label set, can differ between results.
            tableDisplay2.Table[0][0] = table2RowLabels[0];
            tableDisplay2.Table[1][0] = table2RowLabels[1];
            tableDisplay2.Table[2][0] = table2RowLabels[2];
            tableDisplay2.Table[3][0] = table2RowLabels[3];

            // Resetting every value cell first means that any cell the branches below do not reach
            // shows "---" instead of text left over from an earlier result.
            tableDisplay2.Table[0][1] = NaNDisplay;
            tableDisplay2.Table[1][1] = NaNDisplay;
            tableDisplay2.Table[2][1] = NaNDisplay;
            tableDisplay2.Table[3][1] = NaNDisplay;

            tableDisplay2.Table[0][2] = NaNDisplay;
            tableDisplay2.Table[1][2] = NaNDisplay;
            tableDisplay2.Table[2][2] = NaNDisplay;
            tableDisplay2.Table[3][2] = NaNDisplay;
            // Columns 3 and 4 exist only in the five-column stereo rows; the test keeps these
            // writes away from the three-element non-stereo rows.
            if(m_demodType == DemodType.Stereo)
            {
                tableDisplay2.Table[0][3] = NaNDisplay;
                tableDisplay2.Table[1][3] = NaNDisplay;
                tableDisplay2.Table[2][3] = NaNDisplay;
                tableDisplay2.Table[3][3] = NaNDisplay;

                tableDisplay2.Table[0][4] = NaNDisplay;
                tableDisplay2.Table[1][4] = NaNDisplay;
                tableDisplay2.Table[2][4] = NaNDisplay;
                tableDisplay2.Table[3][4] = NaNDisplay;
            }
            // Ratio mode layout: row 0 current RMS, row 1 RMS ratio in dB, row 2 reference RMS,
            // and row 3 blank.
            if (m_metrics.DetectorState == DetectorMetricState.Ratio)
            {
                if (m_demodType != DemodType.Stereo)
                {
                    // PM passes a flag telling whether the PM Y-axis unit is Degrees;
                    // m_yAxisUnitPM is read only on this PM path, which matches where the
                    // constructor assigns it.
                    tableDisplay2.Table[0][1] = m_demodType == DemodType.PM ? ChpGraph.DisplayString(m_demodType, false, (enumYAxisUnitPM)m_yAxisUnitPM.Value == enumYAxisUnitPM.Degrees, m_metrics.RMS, 4) : ChpGraph.DisplayString(m_demodType, m_metrics.RMS, 4);
                    // A NaN ratio shows the placeholder; otherwise the value is printed with the
                    // shared decimal format and " dB".
                    tableDisplay2.Table[1][1] = double.IsNaN(m_metrics.RMSRatio) ? NaNDisplay : m_metrics.RMSRatio.ToString(format) + " dB";
                    tableDisplay2.Table[2][1] = m_demodType == DemodType.PM ? ChpGraph.DisplayString(m_demodType, false, (enumYAxisUnitPM)m_yAxisUnitPM.Value == enumYAxisUnitPM.Degrees, m_metrics.RMSRef, 4) : ChpGraph.DisplayString(m_demodType, m_metrics.RMSRef, 4);
                    tableDisplay2.Table[3][1] = "";
                    // Max-hold values appear only while averaging, for the RMS and ratio rows; the
                    // reference row never has a max-hold value.
                    if (m_results.AverageState)
                    {
                        tableDisplay2.Table[0][2] = m_demodType == DemodType.PM ? ChpGraph.DisplayString(m_demodType, false, (enumYAxisUnitPM)m_yAxisUnitPM.Value == enumYAxisUnitPM.Degrees, m_metrics.RMSMaxhold, 4) : ChpGraph.DisplayString(m_demodType, m_metrics.RMSMaxhold, 4);
                        tableDisplay2.Table[1][2] = double.IsNaN(m_metrics.RMSRatioMaxHold) ? NaNDisplay : m_metrics.RMSRatioMaxHold.ToString(format) + " dB";
                        tableDisplay2.Table[2][2] = "";
                        tableDisplay2.Table[3][2] = "";
                    }
                    else
                    {
                        tableDisplay2.Table[0][2] = "";
                        tableDisplay2.Table[1][2] = "";
                        tableDisplay2.Table[2][2] = "";
                        tableDisplay2.Table[3][2] = "";
                    }
                }
                else
                {
                    // Stereo ratio mode takes its values from the channel family chosen by View.
                    // Row 0 shows RMS as Hz plus dBFS, row 1 puts the dB ratio in the dBFS column,
                    // and row 2 shows the reference as Hz plus dBFS. If View matches none of the
                    // five views, the reset placeholders remain.
                    if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.MPX))
                    {
                        // The "Hz" text is stripped from the formatted value because the stereo
                        // column headings already name Hz.
                        tableDisplay2.Table[0][1] = ChpGraph.DisplayString(m_demodType, m_metrics.MPXDevRMS, 4).Replace("Hz", "");
                        tableDisplay2.Table[1][1] = "";
                        tableDisplay2.Table[2][1] = ChpGraph.DisplayString(m_demodType, m_metrics.MPXDevRMSRef, 4).Replace("Hz", "");
                        tableDisplay2.Table[3][1] = "";
                        // dBFS cells always get two decimals and show the placeholder for NaN.
                        tableDisplay2.Table[0][2] = double.IsNaN(m_metrics.MPXDevRMS_dBFS) ? NaNDisplay : m_metrics.MPXDevRMS_dBFS.ToString("F2");
                        tableDisplay2.Table[1][2] = double.IsNaN(m_metrics.MPXDevRMSRatio) ? NaNDisplay : m_metrics.MPXDevRMSRatio.ToString(format) + " dB";
                        tableDisplay2.Table[2][2] = double.IsNaN(m_metrics.MPXDevRMSRef_dBFS) ? NaNDisplay : m_metrics.MPXDevRMSRef_dBFS.ToString("F2");
                        tableDisplay2.Table[3][2] = "";
                        // The max-hold pair (columns 3 and 4) is filled only while averaging; row
                        // 1 carries the max-hold ratio in the dBFS column.
                        if (m_results.AverageState)
                        {
                            tableDisplay2.Table[0][3] = ChpGraph.DisplayString(m_demodType, m_metrics.MPXDevRMSMaxhold, 4).Replace("Hz", "");
                            tableDisplay2.Table[1][3] = "";
                            tableDisplay2.Table[2][3] = "";
                            tableDisplay2.Table[3][3] = "";
                            tableDisplay2.Table[0][4] = double.IsNaN(m_metrics.MPXDevRMSMaxhold_dBFS) ? NaNDisplay : m_metrics.MPXDevRMSMaxhold_dBFS.ToString("F2");
                            tableDisplay2.Table[1][4] = double.IsNaN(m_metrics.MPXDevRMSRatioMaxhold) ? NaNDisplay : m_metrics.MPXDevRMSRatioMaxhold.ToString(format) + " dB";
                            tableDisplay2.Table[2][4] = "";
                            tableDisplay2.Table[3][4] = "";
                        }
                        else
                        {
                            tableDisplay2.Table[0][3] = "";
                            tableDisplay2.Table[1][3] = "";
                            tableDisplay2.Table[2][3] = "";
                            tableDisplay2.Table[3][3] = "";
                            tableDisplay2.Table[0][4] = "";
                            tableDisplay2.Table[1][4] = "";
                            tableDisplay2.Table[2][4] = "";
                            tableDisplay2.Table[3][4] = "";
                        }
                    }
                    else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Mono))
                    {
                        tableDisplay2.Table[0][1] = ChpGraph.DisplayString(m_demodType, m_metrics.MonoDevRMS, 4).Replace("Hz", "");
                        tableDisplay2.Table[1][1] = "";
                        tableDisplay2.Table[2][1] = ChpGraph.DisplayString(m_demodType, m_metrics.MonoDevRMSRef, 4).Replace("Hz", "");
                        tableDisplay2.Table[3][1] = "";
                        tableDisplay2.Table[0][2] = double.IsNaN(m_metrics.MonoDevRMS_dBFS) ? NaNDisplay : m_metrics.MonoDevRMS_dBFS.ToString("F2");
                        tableDisplay2.Table[1][2] = double.IsNaN(m_metrics.MonoDevRMSRatio) ? NaNDisplay : m_metrics.MonoDevRMSRatio.ToString(format) + " dB";
                        tableDisplay2.Table[2][2] = double.IsNaN(m_metrics.MonoDevRMSRef_dBFS) ? NaNDisplay : m_metrics.MonoDevRMSRef_dBFS.ToString("F2");
                        tableDisplay2.Table[3][2] = "";
                        if (m_results.AverageState)
                        {
                            tableDisplay2.Table[0][3] = ChpGraph.DisplayString(m_demodType, m_metrics.MonoDevRMSMaxhold, 4).Replace("Hz", "");
                            tableDisplay2.Table[1][3] = "";
                            tableDisplay2.Table[2][3] = "";
                            tableDisplay2.Table[3][3] = "";
                            tableDisplay2.Table[0][4] = double.IsNaN(m_metrics.MonoDevRMSMaxhold_dBFS) ? NaNDisplay : m_metrics.MonoDevRMSMaxhold_dBFS.ToString("F2");
                            tableDisplay2.Table[1][4] = double.IsNaN(m_metrics.MonoDevRMSRatioMaxhold) ? NaNDisplay : m_metrics.MonoDevRMSRatioMaxhold.ToString(format) + " dB";
                            tableDisplay2.Table[2][4] = "";
                            tableDisplay2.Table[3][4] = "";
                        }
                        else
                        {
                            tableDisplay2.Table[0][3] = "";
                            tableDisplay2.Table[1][3] = "";
                            tableDisplay2.Table[2][3] = "";
                            tableDisplay2.Table[3][3] = "";
                            tableDisplay2.Table[0][4] = "";
                            tableDisplay2.Table[1][4] = "";
                            tableDisplay2.Table[2][4] = "";
                            tableDisplay2.Table[3][4] = "";
                        }
                    }
                    else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Stereo))
                    {
                        tableDisplay2.Table[0][1] = ChpGraph.DisplayString(m_demodType, m_metrics.StereoDevRMS, 4).Replace("Hz", "");
                        tableDisplay2.Table[1][1] = "";
                        tableDisplay2.Table[2][1] = ChpGraph.DisplayString(m_demodType, m_metrics.StereoDevRMSRef, 4).Replace("Hz", "");
                        tableDisplay2.Table[3][1] = "";
                        tableDisplay2.Table[0][2] = double.IsNaN(m_metrics.StereoDevRMS_dBFS) ? NaNDisplay : m_metrics.StereoDevRMS_dBFS.ToString("F2");
                        tableDisplay2.Table[1][2] = double.IsNaN(m_metrics.StereoDevRMSRatio) ? NaNDisplay : m_metrics.StereoDevRMSRatio.ToString(format) + " dB";
                        tableDisplay2.Table[2][2] = double.IsNaN(m_metrics.StereoDevRMSRef_dBFS) ? NaNDisplay : m_metrics.StereoDevRMSRef_dBFS.ToString("F2");
                        tableDisplay2.Table[3][2] = "";
                        if (m_results.AverageState)
                        {
                            tableDisplay2.Table[0][3] = ChpGraph.DisplayString(m_demodType, m_metrics.StereoDevRMSMaxhold, 4).Replace("Hz", "");
                            tableDisplay2.Table[1][3] = "";
                            tableDisplay2.Table[2][3] = "";
                            tableDisplay2.Table[3][3] = "";
                            tableDisplay2.Table[0][4] = double.IsNaN(m_metrics.StereoDevRMSMaxhold_dBFS) ? NaNDisplay : m_metrics.StereoDevRMSMaxhold_dBFS.ToString("F2");
                            tableDisplay2.Table[1][4] = double.IsNaN(m_metrics.StereoDevRMSRatioMaxhold) ? NaNDisplay : m_metrics.StereoDevRMSRatioMaxhold.ToString(format) + " dB";
                            tableDisplay2.Table[2][4] = "";
                            tableDisplay2.Table[3][4] = "";
                        }
                        else
                        {
                            tableDisplay2.Table[0][3] = "";
                            tableDisplay2.Table[1][3] = "";
                            tableDisplay2.Table[2][3] = "";
                            tableDisplay2.Table[3][3] = "";
                            tableDisplay2.Table[0][4] = "";
                            tableDisplay2.Table[1][4] = "";
                            tableDisplay2.Table[2][4] = "";
                            tableDisplay2.Table[3][4] = "";
                        }
                    }
                    else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Left))
                    {
                        tableDisplay2.Table[0][1] = ChpGraph.DisplayString(m_demodType, m_metrics.LeftDevRMS, 4).Replace("Hz", "");
                        tableDisplay2.Table[1][1] = "";
                        tableDisplay2.Table[2][1] = ChpGraph.DisplayString(m_demodType, m_metrics.LeftDevRMSRef, 4).Replace("Hz", "");
                        tableDisplay2.Table[3][1] = "";
                        tableDisplay2.Table[0][2] = double.IsNaN(m_metrics.LeftDevRMS_dBFS) ? NaNDisplay : m_metrics.LeftDevRMS_dBFS.ToString("F2");
                        tableDisplay2.Table[1][2] = double.IsNaN(m_metrics.LeftDevRMSRatio) ? NaNDisplay : m_metrics.LeftDevRMSRatio.ToString(format) + " dB";
                        tableDisplay2.Table[2][2] = double.IsNaN(m_metrics.LeftDevRMSRef_dBFS) ? NaNDisplay : m_metrics.LeftDevRMSRef_dBFS.ToString("F2");
                        tableDisplay2.Table[3][2] = "";
                        if (m_results.AverageState)
                        {
                            tableDisplay2.Table[0][3] = ChpGraph.DisplayString(m_demodType, m_metrics.LeftDevRMSMaxhold, 4).Replace("Hz", "");
                            tableDisplay2.Table[1][3] = "";
                            tableDisplay2.Table[2][3] = "";
                            tableDisplay2.Table[3][3] = "";
                            tableDisplay2.Table[0][4] = double.IsNaN(m_metrics.LeftDevRMSMaxhold_dBFS) ? NaNDisplay : m_metrics.LeftDevRMSMaxhold_dBFS.ToString("F2");
                            tableDisplay2.Table[1][4] = double.IsNaN(m_metrics.LeftDevRMSRatioMaxhold) ? NaNDisplay : m_metrics.LeftDevRMSRatioMaxhold.ToString(format) + " dB";
                            tableDisplay2.Table[2][4] = "";
                            tableDisplay2.Table[3][4] = "";
                        }
                        else
                        {
                            tableDisplay2.Table[0][3] = "";
                            tableDisplay2.Table[1][3] = "";
                            tableDisplay2.Table[2][3] = "";
                            tableDisplay2.Table[3][3] = "";
                            tableDisplay2.Table[0][4] = "";
                            tableDisplay2.Table[1][4] = "";
                            tableDisplay2.Table[2][4] = "";
                            tableDisplay2.Table[3][4] = "";
                        }
                    }
                    else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Right))
                    {
                        tableDisplay2.Table[0][1] = ChpGraph.DisplayString(m_demodType, m_metrics.RightDevRMS, 4).Replace("Hz", "");
                        tableDisplay2.Table[1][1] = "";
                        tableDisplay2.Table[2][1] = ChpGraph.DisplayString(m_demodType, m_metrics.RightDevRMSRef, 4).Replace("Hz", "");
                        tableDisplay2.Table[3][1] = "";
                        tableDisplay2.Table[0][2] = double.IsNaN(m_metrics.RightDevRMS_dBFS) ? NaNDisplay : m_metrics.RightDevRMS_dBFS.ToString("F2");
                        tableDisplay2.Table[1][2] = double.IsNaN(m_metrics.RightDevRMSRatio) ? NaNDisplay : m_metrics.RightDevRMSRatio.ToString(format) + " dB";
                        tableDisplay2.Table[2][2] = double.IsNaN(m_metrics.RightDevRMSRef_dBFS) ? NaNDisplay : m_metrics.RightDevRMSRef_dBFS.ToString("F2");
                        tableDisplay2.Table[3][2] = "";
                        if (m_results.AverageState)
                        {
                            tableDisplay2.Table[0][3] = ChpGraph.DisplayString(m_demodType, m_metrics.RightDevRMSMaxhold, 4).Replace("Hz", "");
                            tableDisplay2.Table[1][3] = "";
                            tableDisplay2.Table[2][3] = "";
                            tableDisplay2.Table[3][3] = "";
                            tableDisplay2.Table[0][4] = double.IsNaN(m_metrics.RightDevRMSMaxhold_dBFS) ? NaNDisplay : m_metrics.RightDevRMSMaxhold_dBFS.ToString("F2");
                            tableDisplay2.Table[1][4] = double.IsNaN(m_metrics.RightDevRMSRatioMaxhold) ? NaNDisplay : m_metrics.RightDevRMSRatioMaxhold.ToString(format) + " dB";
                            tableDisplay2.Table[2][4] = "";
                            tableDisplay2.Table[3][4] = "";
                        }
                        else
                        {
                            tableDisplay2.Table[0][3] = "";
                            tableDisplay2.Table[1][3] = "";
                            tableDisplay2.Table[2][3] = "";
                            tableDisplay2.Table[3][3] = "";
                            tableDisplay2.Table[0][4] = "";
                            tableDisplay2.Table[1][4] = "";
                            tableDisplay2.Table[2][4] = "";
                            tableDisplay2.Table[3][4] = "";
                        }
                    }
                }
            }
            else
            {
                // Outside Ratio mode, four independent blocks each fill one row. Peak fills all
                // four rows, PosPeak only row 0, MidPeak only row 2 and RMS only row 3. For
                // example, with PosPeak selected, rows 1 to 3 keep "---", and a state matched by
                // none of the blocks leaves every row as placeholders.
                if (m_metrics.DetectorState == DetectorMetricState.Peak ||
                    m_metrics.DetectorState == DetectorMetricState.PosPeak)
                {
                    if (m_demodType != DemodType.Stereo)
                    {
                        // For non-stereo, column 1 gets the current positive peak, with PM passing
                        // its degrees flag.
                        tableDisplay2.Table[0][1] = m_demodType == DemodType.PM ? ChpGraph.DisplayString(m_demodType, false, (enumYAxisUnitPM)m_yAxisUnitPM.Value == enumYAxisUnitPM.Degrees, m_metrics.PosPeak, 4) : ChpGraph.DisplayString(m_demodType, m_metrics.PosPeak, 4);
                        // Column 2 shows the max-hold value while averaging and is blank
                        // otherwise, which hides the max-hold column when averaging is off.
                        if (m_results.AverageState)
                        {
                            tableDisplay2.Table[0][2] = m_demodType == DemodType.PM
                                ? ChpGraph.DisplayString(m_demodType, false, (enumYAxisUnitPM)m_yAxisUnitPM.Value == enumYAxisUnitPM.Degrees, m_metrics.PosPeakMaxhold, 4)
                                : ChpGraph.DisplayString(m_demodType, m_metrics.PosPeakMaxhold, 4);
                        }
                        else
                        {
                            tableDisplay2.Table[0][2] = "";
                        }
                    }
                    else
                    {
                        // For stereo, View picks which field family fills the Hz and dBFS cells;
                        // the max-hold Hz and dBFS go to columns 3 and 4 only while averaging.
                        if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.MPX))
                        {
                            tableDisplay2.Table[0][1] = ChpGraph.DisplayString(m_demodType, m_metrics.MPXDevPosPk, 4).Replace("Hz", "");

                            tableDisplay2.Table[0][2] = double.IsNaN(m_metrics.MPXDevPosPk_dBFS) ? NaNDisplay : m_metrics.MPXDevPosPk_dBFS.ToString("F2");
                            if (m_results.AverageState)
                            {
                                tableDisplay2.Table[0][3] = ChpGraph.DisplayString(m_demodType, m_metrics.MPXDevPosPkMaxhold, 4).Replace("Hz", "");
                                tableDisplay2.Table[0][4] = double.IsNaN(m_metrics.MPXDevPosPkMaxhold_dBFS) ? NaNDisplay : m_metrics.MPXDevPosPkMaxhold_dBFS.ToString("F2");
                            }
                            else
                            {
                                tableDisplay2.Table[0][3] = "";
                                tableDisplay2.Table[0][4] = "";
                            }
                        }
                        else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Mono))
                        {
                            tableDisplay2.Table[0][1] = ChpGraph.DisplayString(m_demodType, m_metrics.MonoDevPosPk, 4).Replace("Hz", "");

                            tableDisplay2.Table[0][2] = double.IsNaN(m_metrics.MonoDevPosPk_dBFS) ? NaNDisplay : m_metrics.MonoDevPosPk_dBFS.ToString("F2");
                            if (m_results.AverageState)
                            {
                                tableDisplay2.Table[0][3] = ChpGraph.DisplayString(m_demodType, m_metrics.MonoDevPosPkMaxhold, 4).Replace("Hz", "");
                                tableDisplay2.Table[0][4] = double.IsNaN(m_metrics.MonoDevPosPkMaxhold_dBFS) ? NaNDisplay : m_metrics.MonoDevPosPkMaxhold_dBFS.ToString("F2");
                            }
                            else
                            {
                                tableDisplay2.Table[0][3] = "";
                                tableDisplay2.Table[0][4] = "";
                            }
                        }
                        else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Stereo))
                        {
                            tableDisplay2.Table[0][1] = ChpGraph.DisplayString(m_demodType, m_metrics.StereoDevPosPk, 4).Replace("Hz", "");

                            tableDisplay2.Table[0][2] = double.IsNaN(m_metrics.StereoDevPosPk_dBFS) ? NaNDisplay : m_metrics.StereoDevPosPk_dBFS.ToString("F2");
                            if (m_results.AverageState)
                            {
                                tableDisplay2.Table[0][3] = ChpGraph.DisplayString(m_demodType, m_metrics.StereoDevPosPkMaxhold, 4).Replace("Hz", "");
                                tableDisplay2.Table[0][4] = double.IsNaN(m_metrics.StereoDevPosPkMaxhold_dBFS) ? NaNDisplay : m_metrics.StereoDevPosPkMaxhold_dBFS.ToString("F2");
                            }
                            else
                            {
                                tableDisplay2.Table[0][3] = "";
                                tableDisplay2.Table[0][4] = "";
                            }
                        }
                        else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Left))
                        {
                            tableDisplay2.Table[0][1] = ChpGraph.DisplayString(m_demodType, m_metrics.LeftDevPosPk, 4).Replace("Hz", "");

                            tableDisplay2.Table[0][2] = double.IsNaN(m_metrics.LeftDevPosPk_dBFS) ? NaNDisplay : m_metrics.LeftDevPosPk_dBFS.ToString("F2");
                            if (m_results.AverageState)
                            {
                                tableDisplay2.Table[0][3] = ChpGraph.DisplayString(m_demodType, m_metrics.LeftDevPosPkMaxhold, 4).Replace("Hz", "");
                                tableDisplay2.Table[0][4] = double.IsNaN(m_metrics.LeftDevPosPkMaxhold_dBFS) ? NaNDisplay : m_metrics.LeftDevPosPkMaxhold_dBFS.ToString("F2");
                            }
                            else
                            {
                                tableDisplay2.Table[0][3] = "";
                                tableDisplay2.Table[0][4] = "";
                            }
                        }
                        else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Right))
                        {
                            tableDisplay2.Table[0][1] = ChpGraph.DisplayString(m_demodType, m_metrics.RightDevPosPk, 4).Replace("Hz", "");

                            tableDisplay2.Table[0][2] = double.IsNaN(m_metrics.RightDevPosPk_dBFS) ? NaNDisplay : m_metrics.RightDevPosPk_dBFS.ToString("F2");
                            if (m_results.AverageState)
                            {
                                tableDisplay2.Table[0][3] = ChpGraph.DisplayString(m_demodType, m_metrics.RightDevPosPkMaxhold, 4).Replace("Hz", "");
                                tableDisplay2.Table[0][4] = double.IsNaN(m_metrics.RightDevPosPkMaxhold_dBFS) ? NaNDisplay : m_metrics.RightDevPosPkMaxhold_dBFS.ToString("F2");
                            }
                            else
                            {
                                tableDisplay2.Table[0][3] = "";
                                tableDisplay2.Table[0][4] = "";
                            }
                        }
                    }
                }

                // The negative peak row is filled only by the full Peak detector, not by PosPeak.
                if (m_metrics.DetectorState == DetectorMetricState.Peak)
                {
                    if (m_demodType != DemodType.Stereo)
                    {
                        tableDisplay2.Table[1][1] = m_demodType == DemodType.PM ? ChpGraph.DisplayString(m_demodType, false, (enumYAxisUnitPM)m_yAxisUnitPM.Value == enumYAxisUnitPM.Degrees, m_metrics.NegPeak, 4) : ChpGraph.DisplayString(m_demodType, m_metrics.NegPeak, 4);
                        if (m_results.AverageState)
                        {
                            tableDisplay2.Table[1][2] = m_demodType == DemodType.PM
                                ? ChpGraph.DisplayString(m_demodType, false, (enumYAxisUnitPM)m_yAxisUnitPM.Value == enumYAxisUnitPM.Degrees, m_metrics.NegPeakMaxhold, 4)
                                : ChpGraph.DisplayString(m_demodType, m_metrics.NegPeakMaxhold, 4);
                        }
                        else
                        {
                            tableDisplay2.Table[1][2] = "";
                        }
                    }
                    else
                    {
                        // The stereo negative peak follows the same view selection and column
                        // split as the positive peak row above.
                        if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.MPX))
                        {
                            tableDisplay2.Table[1][1] = ChpGraph.DisplayString(m_demodType, m_metrics.MPXDevNegPk, 4).Replace("Hz", "");

                            tableDisplay2.Table[1][2] = double.IsNaN(m_metrics.MPXDevNegPk_dBFS) ? NaNDisplay : m_metrics.MPXDevNegPk_dBFS.ToString("F2");
                            if (m_results.AverageState)
                            {
                                tableDisplay2.Table[1][3] = ChpGraph.DisplayString(m_demodType, m_metrics.MPXDevNegPkMaxhold, 4).Replace("Hz", "");
                                tableDisplay2.Table[1][4] = double.IsNaN(m_metrics.MPXDevNegPkMaxhold_dBFS) ? NaNDisplay : m_metrics.MPXDevNegPkMaxhold_dBFS.ToString("F2");
                            }
                            else
                            {
                                tableDisplay2.Table[1][3] = "";
                                tableDisplay2.Table[1][4] = "";
                            }
                        }
                        else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Mono))
                        {
                            tableDisplay2.Table[1][1] = ChpGraph.DisplayString(m_demodType, m_metrics.MonoDevNegPk, 4).Replace("Hz", "");

                            tableDisplay2.Table[1][2] = double.IsNaN(m_metrics.MonoDevNegPk_dBFS) ? NaNDisplay : m_metrics.MonoDevNegPk_dBFS.ToString("F2");
                            if (m_results.AverageState)
                            {
                                tableDisplay2.Table[1][3] = ChpGraph.DisplayString(m_demodType, m_metrics.MonoDevNegPkMaxhold, 4).Replace("Hz", "");
                                tableDisplay2.Table[1][4] = double.IsNaN(m_metrics.MonoDevNegPkMaxhold_dBFS) ? NaNDisplay : m_metrics.MonoDevNegPkMaxhold_dBFS.ToString("F2");
                            }
                            else
                            {
                                tableDisplay2.Table[1][3] = "";
                                tableDisplay2.Table[1][4] = "";
                            }

                        }
                        else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Stereo))
                        {
                            tableDisplay2.Table[1][1] = ChpGraph.DisplayString(m_demodType, m_metrics.StereoDevNegPk, 4).Replace("Hz", "");

                            tableDisplay2.Table[1][2] = double.IsNaN(m_metrics.StereoDevNegPk_dBFS) ? NaNDisplay : m_metrics.StereoDevNegPk_dBFS.ToString("F2");
                            if (m_results.AverageState)
                            {
                                tableDisplay2.Table[1][3] = ChpGraph.DisplayString(m_demodType, m_metrics.StereoDevNegPkMaxhold, 4).Replace("Hz", "");
                                tableDisplay2.Table[1][4] = double.IsNaN(m_metrics.StereoDevNegPkMaxhold_dBFS) ? NaNDisplay : m_metrics.StereoDevNegPkMaxhold_dBFS.ToString("F2");
                            }
                            else
                            {
                                tableDisplay2.Table[1][3] = "";
                                tableDisplay2.Table[1][4] = "";
                            }

                        }
                        else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Left))
                        {
                            tableDisplay2.Table[1][1] = ChpGraph.DisplayString(m_demodType, m_metrics.LeftDevNegPk, 4).Replace("Hz", "");

                            tableDisplay2.Table[1][2] = double.IsNaN(m_metrics.LeftDevNegPk_dBFS) ? NaNDisplay : m_metrics.LeftDevNegPk_dBFS.ToString("F2");
                            if (m_results.AverageState)
                            {
                                tableDisplay2.Table[1][3] = ChpGraph.DisplayString(m_demodType, m_metrics.LeftDevNegPkMaxhold, 4).Replace("Hz", "");
                                tableDisplay2.Table[1][4] = double.IsNaN(m_metrics.LeftDevNegPkMaxhold_dBFS) ? NaNDisplay : m_metrics.LeftDevNegPkMaxhold_dBFS.ToString("F2");
                            }
                            else
                            {
                                tableDisplay2.Table[1][3] = "";
                                tableDisplay2.Table[1][4] = "";
                            }

                        }
                        else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Right))
                        {
                            tableDisplay2.Table[1][1] = ChpGraph.DisplayString(m_demodType, m_metrics.RightDevNegPk, 4).Replace("Hz", "");

                            tableDisplay2.Table[1][2] = double.IsNaN(m_metrics.RightDevNegPk_dBFS) ? NaNDisplay : m_metrics.RightDevNegPk_dBFS.ToString("F2");
                            if (m_results.AverageState)
                            {
                                tableDisplay2.Table[1][3] = ChpGraph.DisplayString(m_demodType, m_metrics.RightDevNegPkMaxhold, 4).Replace("Hz", "");
                                tableDisplay2.Table[1][4] = double.IsNaN(m_metrics.RightDevNegPkMaxhold_dBFS) ? NaNDisplay : m_metrics.RightDevNegPkMaxhold_dBFS.ToString("F2");
                            }
                            else
                            {
                                tableDisplay2.Table[1][3] = "";
                                tableDisplay2.Table[1][4] = "";
                            }

                        }
                    }
                }
                // Row 2, labeled "(Pk-Pk)/2", is filled from the MidPeak values for the Peak and
                // MidPeak detectors.
                if (m_metrics.DetectorState == DetectorMetricState.Peak ||
                    m_metrics.DetectorState == DetectorMetricState.MidPeak)
                {
                    if (m_demodType != DemodType.Stereo)
                    {
                        tableDisplay2.Table[2][1] = m_demodType == DemodType.PM ? ChpGraph.DisplayString(m_demodType, false, (enumYAxisUnitPM)m_yAxisUnitPM.Value == enumYAxisUnitPM.Degrees, m_metrics.MidPeak, 4) : ChpGraph.DisplayString(m_demodType, m_metrics.MidPeak, 4);
                        if (m_results.AverageState)
                        {
                            tableDisplay2.Table[2][2] = m_demodType == DemodType.PM
                                ? ChpGraph.DisplayString(m_demodType, false, (enumYAxisUnitPM)m_yAxisUnitPM.Value == enumYAxisUnitPM.Degrees, m_metrics.MidPeakMaxhold, 4)
                                : ChpGraph.DisplayString(m_demodType, m_metrics.MidPeakMaxhold, 4);
                        }
                        else
                        {
                            tableDisplay2.Table[2][2] = "";
                        }
                    }
                    else
                    {
                        // The stereo MidPeak values follow the same view selection and Hz/dBFS
                        // split.
                        if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.MPX))
                        {
                            tableDisplay2.Table[2][1] = ChpGraph.DisplayString(m_demodType, m_metrics.MPXDevMidPk, 4).Replace("Hz", "");

                            tableDisplay2.Table[2][2] = double.IsNaN(m_metrics.MPXDevMidPk_dBFS) ? NaNDisplay : m_metrics.MPXDevMidPk_dBFS.ToString("F2");
                            if (m_results.AverageState)
                            {
                                tableDisplay2.Table[2][3] = ChpGraph.DisplayString(m_demodType, m_metrics.MPXDevMidPkMaxhold, 4).Replace("Hz", "");
                                tableDisplay2.Table[2][4] = double.IsNaN(m_metrics.MPXDevMidPkMaxhold_dBFS) ? NaNDisplay : m_metrics.MPXDevMidPkMaxhold_dBFS.ToString("F2");
                            }
                            else
                            {
                                tableDisplay2.Table[2][3] = "";
                                tableDisplay2.Table[2][4] = "";
                            }
                        }
                        else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Mono))
                        {
                            tableDisplay2.Table[2][1] = ChpGraph.DisplayString(m_demodType, m_metrics.MonoDevMidPk, 4).Replace("Hz", "");

                            tableDisplay2.Table[2][2] = double.IsNaN(m_metrics.MonoDevMidPk_dBFS) ? NaNDisplay : m_metrics.MonoDevMidPk_dBFS.ToString("F2");
                            if (m_results.AverageState)
                            {
                                tableDisplay2.Table[2][3] = ChpGraph.DisplayString(m_demodType, m_metrics.MonoDevMidPkMaxhold, 4).Replace("Hz", "");
                                tableDisplay2.Table[2][4] = double.IsNaN(m_metrics.MonoDevMidPkMaxhold_dBFS) ? NaNDisplay : m_metrics.MonoDevMidPkMaxhold_dBFS.ToString("F2");
                            }
                            else
                            {
                                tableDisplay2.Table[2][3] = "";
                                tableDisplay2.Table[2][4] = "";
                            }

                        }
                        else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Stereo))
                        {
                            tableDisplay2.Table[2][1] = ChpGraph.DisplayString(m_demodType, m_metrics.StereoDevMidPk, 4).Replace("Hz", "");

                            tableDisplay2.Table[2][2] = double.IsNaN(m_metrics.StereoDevMidPk_dBFS) ? NaNDisplay : m_metrics.StereoDevMidPk_dBFS.ToString("F2");
                            if (m_results.AverageState)
                            {
                                tableDisplay2.Table[2][3] = ChpGraph.DisplayString(m_demodType, m_metrics.StereoDevMidPkMaxhold, 4).Replace("Hz", "");
                                tableDisplay2.Table[2][4] = double.IsNaN(m_metrics.StereoDevMidPkMaxhold_dBFS) ? NaNDisplay : m_metrics.StereoDevMidPkMaxhold_dBFS.ToString("F2");
                            }
                            else
                            {
                                tableDisplay2.Table[2][3] = "";
                                tableDisplay2.Table[2][4] = "";
                            }

                        }
                        else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Left))
                        {
                            tableDisplay2.Table[2][1] = ChpGraph.DisplayString(m_demodType, m_metrics.LeftDevMidPk, 4).Replace("Hz", "");

                            tableDisplay2.Table[2][2] = double.IsNaN(m_metrics.LeftDevMidPk_dBFS) ? NaNDisplay : m_metrics.LeftDevMidPk_dBFS.ToString("F2");
                            if (m_results.AverageState)
                            {
                                tableDisplay2.Table[2][3] = ChpGraph.DisplayString(m_demodType, m_metrics.LeftDevMidPkMaxhold, 4).Replace("Hz", "");
                                tableDisplay2.Table[2][4] = double.IsNaN(m_metrics.LeftDevMidPkMaxhold_dBFS) ? NaNDisplay : m_metrics.LeftDevMidPkMaxhold_dBFS.ToString("F2");
                            }
                            else
                            {
                                tableDisplay2.Table[2][3] = "";
                                tableDisplay2.Table[2][4] = "";
                            }

                        }
                        else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Right))
                        {
                            tableDisplay2.Table[2][1] = ChpGraph.DisplayString(m_demodType, m_metrics.RightDevMidPk, 4).Replace("Hz", "");

                            tableDisplay2.Table[2][2] = double.IsNaN(m_metrics.RightDevMidPk_dBFS) ? NaNDisplay : m_metrics.RightDevMidPk_dBFS.ToString("F2");
                            if (m_results.AverageState)
                            {
                                tableDisplay2.Table[2][3] = ChpGraph.DisplayString(m_demodType, m_metrics.RightDevMidPkMaxhold, 4).Replace("Hz", "");
                                tableDisplay2.Table[2][4] = double.IsNaN(m_metrics.RightDevMidPkMaxhold_dBFS) ? NaNDisplay : m_metrics.RightDevMidPkMaxhold_dBFS.ToString("F2");
                            }
                            else
                            {
                                tableDisplay2.Table[2][3] = "";
                                tableDisplay2.Table[2][4] = "";
                            }

                        }
                    }
                }
                // Row 3 shows RMS for the Peak and RMS detectors; in Ratio mode the RMS value sits
                // in row 0 instead.
                if (m_metrics.DetectorState == DetectorMetricState.Peak ||
                    m_metrics.DetectorState == DetectorMetricState.RMS)
                {
                    if (m_demodType != DemodType.Stereo)
                    {
                        tableDisplay2.Table[3][1] = m_demodType == DemodType.PM ? ChpGraph.DisplayString(m_demodType, false, (enumYAxisUnitPM)m_yAxisUnitPM.Value == enumYAxisUnitPM.Degrees, m_metrics.RMS, 4) : ChpGraph.DisplayString(m_demodType, m_metrics.RMS, 4);
                        if (m_results.AverageState)
                        {
                            tableDisplay2.Table[3][2] = m_demodType == DemodType.PM
                                ? ChpGraph.DisplayString(m_demodType, false, (enumYAxisUnitPM)m_yAxisUnitPM.Value == enumYAxisUnitPM.Degrees, m_metrics.RMSMaxhold, 4)
                                : ChpGraph.DisplayString(m_demodType, m_metrics.RMSMaxhold, 4);
                        }
                        else
                        {
                            tableDisplay2.Table[3][2] = "";
                        }
                    }
                    else
                    {
                        // The stereo RMS row follows the same view selection and Hz/dBFS split.
                        if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.MPX))
                        {
                            tableDisplay2.Table[3][1] = ChpGraph.DisplayString(m_demodType, m_metrics.MPXDevRMS, 4).Replace("Hz", "");

                            tableDisplay2.Table[3][2] = double.IsNaN(m_metrics.MPXDevRMS_dBFS) ? NaNDisplay : m_metrics.MPXDevRMS_dBFS.ToString("F2");
                            if (m_results.AverageState)
                            {
                                tableDisplay2.Table[3][3] = ChpGraph.DisplayString(m_demodType, m_metrics.MPXDevRMSMaxhold, 4).Replace("Hz", "");
                                tableDisplay2.Table[3][4] = double.IsNaN(m_metrics.MPXDevRMSMaxhold_dBFS) ? NaNDisplay : m_metrics.MPXDevRMSMaxhold_dBFS.ToString("F2");
                            }
                            else
                            {
                                tableDisplay2.Table[3][3] = "";
                                tableDisplay2.Table[3][4] = "";
                            }
                        }
                        else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Mono))
                        {
                            tableDisplay2.Table[3][1] = ChpGraph.DisplayString(m_demodType, m_metrics.MonoDevRMS, 4).Replace("Hz", "");

                            tableDisplay2.Table[3][2] = double.IsNaN(m_metrics.MonoDevRMS_dBFS) ? NaNDisplay : m_metrics.MonoDevRMS_dBFS.ToString("F2");
                            if (m_results.AverageState)
                            {
                                tableDisplay2.Table[3][3] = ChpGraph.DisplayString(m_demodType, m_metrics.MonoDevRMSMaxhold, 4).Replace("Hz", "");
                                tableDisplay2.Table[3][4] = double.IsNaN(m_metrics.MonoDevRMSMaxhold_dBFS) ? NaNDisplay : m_metrics.MonoDevRMSMaxhold_dBFS.ToString("F2");
                            }
                            else
                            {
                                tableDisplay2.Table[3][3] = "";
                                tableDisplay2.Table[3][4] = "";
                            }

                        }
                        else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Stereo))
                        {
                            tableDisplay2.Table[3][1] = ChpGraph.DisplayString(m_demodType, m_metrics.StereoDevRMS, 4).Replace("Hz", "");

                            tableDisplay2.Table[3][2] = double.IsNaN(m_metrics.StereoDevRMS_dBFS) ? NaNDisplay : m_metrics.StereoDevRMS_dBFS.ToString("F2");
                            if (m_results.AverageState)
                            {
                                tableDisplay2.Table[3][3] = ChpGraph.DisplayString(m_demodType, m_metrics.StereoDevRMSMaxhold, 4).Replace("Hz", "");
                                tableDisplay2.Table[3][4] = double.IsNaN(m_metrics.StereoDevRMSMaxhold_dBFS) ? NaNDisplay : m_metrics.StereoDevRMSMaxhold_dBFS.ToString("F2");
                            }
                            else
                            {
                                tableDisplay2.Table[3][3] = "";
                                tableDisplay2.Table[3][4] = "";
                            }

                        }
                        else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Left))
                        {
                            tableDisplay2.Table[3][1] = ChpGraph.DisplayString(m_demodType, m_metrics.LeftDevRMS, 4).Replace("Hz", "");

                            tableDisplay2.Table[3][2] = double.IsNaN(m_metrics.LeftDevRMS_dBFS) ? NaNDisplay : m_metrics.LeftDevRMS_dBFS.ToString("F2");
                            if (m_results.AverageState)
                            {
                                tableDisplay2.Table[3][3] = ChpGraph.DisplayString(m_demodType, m_metrics.LeftDevRMSMaxhold, 4).Replace("Hz", "");
                                tableDisplay2.Table[3][4] = double.IsNaN(m_metrics.LeftDevRMSMaxhold_dBFS) ? NaNDisplay : m_metrics.LeftDevRMSMaxhold_dBFS.ToString("F2");
                            }
                            else
                            {
                                tableDisplay2.Table[3][3] = "";
                                tableDisplay2.Table[3][4] = "";
                            }

                        }
                        else if (((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value).Equals(ADemodViews_Stereo.Right))
                        {
                            tableDisplay2.Table[3][1] = ChpGraph.DisplayString(m_demodType, m_metrics.RightDevRMS, 4).Replace("Hz", "");

                            tableDisplay2.Table[3][2] = double.IsNaN(m_metrics.RightDevRMS_dBFS) ? NaNDisplay : m_metrics.RightDevRMS_dBFS.ToString("F2");
                            if (m_results.AverageState)
                            {
                                tableDisplay2.Table[3][3] = ChpGraph.DisplayString(m_demodType, m_metrics.RightDevRMSMaxhold, 4).Replace("Hz", "");
                                tableDisplay2.Table[3][4] = double.IsNaN(m_metrics.RightDevRMSMaxhold_dBFS) ? NaNDisplay : m_metrics.RightDevRMSMaxhold_dBFS.ToString("F2");
                            }
                            else
                            {
                                tableDisplay2.Table[3][3] = "";
                                tableDisplay2.Table[3][4] = "";
                            }

                        }
                    }
                }
            }
            // Requests a repaint of the grid after all cells are written.
            tableDisplay2.Invalidate();
        }
        /// <summary>
        /// Refreshes the metrics snapshot, rewrites both tables, and queues a repaint of the whole
        /// control when something in the painted headings has changed. The table updates run
        /// directly on the calling thread; only the heading repaint goes through
        /// ControlsHelper.SafeBeginInvoke.
        /// </summary>
        public void DrawResults()
        {
            // update metrics
            m_metrics = m_results.Metrics;

            // update tables
            UpdateTable1(null);
            UpdateTable2(null);
            
            // if Average setting changes, we need to repaint
            if (_averageState != m_results.AverageState)
            {
                _averageState = m_results.AverageState;
                // tableDisplay2 is only the target handed to the helper; the Invalidate inside the
                // delegate belongs to this control, so the headings around the tables repaint too.
                ControlsHelper.SafeBeginInvoke(tableDisplay2,
                                     new MethodInvoker(delegate
                                     {
                                         Invalidate();
                                     })
                );
            }

            if (m_demodType.Equals(DemodType.Stereo))
            {
                // The two comparisons together mean "not equal", except that a NaN reference
                // satisfies neither, so it never triggers a repaint. For example, _refDeviation 0
                // and a new reference of 75000 cause a repaint and store 75000.
                if (_refDeviation > m_results.RefDeviation.Value ||
                    _refDeviation < m_results.RefDeviation.Value)
                {
                    _refDeviation = m_results.RefDeviation.Value;
                    ControlsHelper.SafeBeginInvoke(tableDisplay2,
                                     new MethodInvoker(delegate
                                     {
                                         // The stereo title includes the reference deviation text,
                                         // so the control is repainted to redraw it.
                                         Invalidate();
                                     })
                );
                }

            }
                

        }

        /// <summary>
        /// Treats the panel as wide when its width exceeds 2.5 times its height. With the designer
        /// size of 754 by 400, 754 is below 1000, so the layout is tall; a 1200 by 300 panel is
        /// wide because 1200 is above 750.
        /// </summary>
        protected bool Horizontal()
        {
            return Width > 2.5 * Height;
        }

        protected override void OnResize(EventArgs e)
        {
            // The base class handles its own resize work first; then both tables are repositioned,
            // and OnPaint draws its headings relative to the new spot.
            base.OnResize(e);

            if (Horizontal())
            {
                // In the wide layout the list sits at the left and the grid starts at x 400, just
                // right of the divider OnPaint draws at x 390; stereo moves both tables down 20
                // pixels.
                if (m_demodType != DemodType.Stereo)
                {
                    tableDisplay1.Location = new Point(0, 0);
                    tableDisplay2.Location = new Point(400, 40);
                }
                else
                {
                    tableDisplay1.Location = new Point(0, 20);
                    tableDisplay2.Location = new Point(400, 60);
                }
            }
            else
            {
                // In the tall layout both tables are centered horizontally: at width 754, the list
                // lands at x (754-380)/2 = 187 and the grid at x (754-410)/2 = 172. The grid sits
                // at y 40, above the divider at y 148 and the list at y 155.
                tableDisplay1.Location = new Point((Width - tableDisplay1.Width) / 2, 155);
                tableDisplay2.Location = new Point((Width - tableDisplay2.Width) / 2, 40);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Brush and pen are made from ForeColor on every paint, so a color change from
            // SetThemes shows up on the next repaint.
            SolidBrush solidBrush = new SolidBrush(ForeColor);
            Pen pen = new Pen(ForeColor);

            base.OnPaint(e);

            Graphics g = e.Graphics;

            if (Horizontal())
            {
                // Divider between the tables: vertical at x 390 in the wide layout, horizontal at
                // y 148 in the tall one, matching the positions set in OnResize.
                g.DrawLine(pen, 390, 0, 390, Height);
            }
            else
            {
                g.DrawLine(pen, 0, 148, Width, 148);
            }

            int x, y;
            // All heading coordinates are relative to the grid's current location. In the tall
            // layout with the grid at y 40, the title is drawn at y 0, the column headings at y 10
            // and the underlines at y 39.
            x = tableDisplay2.Location.X;
            y = tableDisplay2.Location.Y;
            if (m_demodType != DemodType.Stereo)
            {
                // Underlines beneath the two value column headings; their right ends at x+260 and
                // x+410 match the grid's column offsets.
                g.DrawLine(pen, x + 155, y - 1, x + 260, y - 1);
                g.DrawLine(pen, x + 305, y - 1, x + 410, y - 1);

                string s;
                // The title names the quantity in the grid for each demod type; any other type
                // gets an empty title.
                switch (m_demodType)
                {
                    case DemodType.AM:
                        s = "AM Mod Depth";
                        break;
                    case DemodType.FM:
                        s = "FM Deviation";
                        break;
                    case DemodType.PM:
                        s = "ΦM radians";
                        break;
                    default:
                        s = "";
                        break;
                }
                g.DrawString(s, m_font, solidBrush, x, y - 40);

                // Records the averaging state being painted so that DrawResults can detect a later
                // change and repaint.
                _averageState = m_results.AverageState;
                s = m_results.AverageState ? "Average" : "Current";
                // Column headings: "Average" or "Current" over column 1 and "Max Hold" over column
                // 2, both 30 pixels above the grid.
                g.DrawString(s, m_font, solidBrush, x + 160, y - 30);
                g.DrawString("Max Hold", m_font, solidBrush, x + 310, y - 30);
            }
            else
            {
                // Stereo underlines span the Hz/dBFS pairs of the current columns and of the
                // max-hold columns.
                g.DrawLine(pen, x + 90, y - 1, x + 235, y - 1);
                g.DrawLine(pen, x + 255, y - 1, x + 420, y - 1);
                Font smallFont = new Font("Arial", 13f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                // The stereo title embeds the text of m_results.RefDeviation, which is why
                // DrawResults repaints when that value changes.
                string s = "Deviation (Ref Dev: " + m_results.RefDeviation.ToString() + ")";
                g.DrawString(s, smallFont, solidBrush, x, y - 40);
                _averageState = m_results.AverageState;
                // The stereo column headings name both units because each reading takes a Hz cell
                // and a dBFS cell in the five-column grid.
                s = m_results.AverageState ? "Avg (Hz  dBFS)" : "Current (Hz  dBFS)";
                smallFont = new Font("Arial", 13f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                g.DrawString(s, smallFont, solidBrush, x + 100, y - 20);
                g.DrawString("Max Hold (Hz  dBFS)", smallFont, solidBrush, x + 255, y - 20);
            }
        }
        /// <summary>
        /// Maps the theme parameter to one of two color pairs for this control and both tables:
        /// white on black for TdColor, Color and TdMonochrome, and black on white for FlatColor,
        /// PrintColor and FlatMonochrome. Any other value leaves the colors unchanged. ForeColor
        /// also feeds the pen and brush that OnPaint uses.
        /// </summary>
        public void SetThemes(IEnumParameter enmThemes)
        {
            switch ((Themes)enmThemes.Value)
            {
                case Themes.TdColor:
                case Themes.Color:
                    Console.WriteLine("Setting theme to TdColor");
                    this.BackColor = Color.Black;
                    this.ForeColor = Color.White;
                    this.tableDisplay1.BackColor = Color.Black;
                    this.tableDisplay1.ForeColor = Color.White;
                    this.tableDisplay2.BackColor = Color.Black;
                    this.tableDisplay2.ForeColor = Color.White;
                    break;
                case Themes.FlatColor:
                case Themes.PrintColor:
                    Console.WriteLine("Setting theme to FlatColor");
                    this.BackColor = Color.White;
                    this.ForeColor = Color.Black;
                    this.tableDisplay1.BackColor = Color.White;
                    this.tableDisplay1.ForeColor = Color.Black;
                    this.tableDisplay2.BackColor = Color.White;
                    this.tableDisplay2.ForeColor = Color.Black;
                    break;
                case Themes.TdMonochrome:
                    Console.WriteLine("Setting theme to TdMonochrome");
                    this.BackColor = Color.Black;
                    this.ForeColor = Color.White;
                    this.tableDisplay1.BackColor = Color.Black;
                    this.tableDisplay1.ForeColor = Color.White;
                    this.tableDisplay2.BackColor = Color.Black;
                    this.tableDisplay2.ForeColor = Color.White;
                    break;
                case Themes.FlatMonochrome:
                    Console.WriteLine("Setting theme to FlatMonochrome");
                    this.BackColor = Color.White;
                    this.ForeColor = Color.Black;
                    this.tableDisplay1.BackColor = Color.White;
                    this.tableDisplay1.ForeColor = Color.Black;
                    this.tableDisplay2.BackColor = Color.White;
                    this.tableDisplay2.ForeColor = Color.Black;
                    break;
            }
        }
    
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only when disposing is true; m_font is the only font
            // disposed here, and components is checked for null before its Dispose call.
            if (disposing)
            {
                m_font.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base class is disposed on both paths, whether or not disposing is true.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates both tables with designer sizes (list 380 by 165, grid 410 by 100) on a 754 by
        /// 400 panel. The starting locations are replaced by OnResize, and Table and X stay null
        /// until the constructor fills them. Each SetChildIndex call with 0 moves that control to
        /// the front, so the last call leaves _border frontmost, then tableDisplay2, then
        /// tableDisplay1.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableDisplay1 = new TableDisplay();
            this.tableDisplay2 = new TableDisplay();
            this.SuspendLayout();
            // 
            // MetricsControl
            // 
            this._border.Size = new System.Drawing.Size(754, 400);
            // 
            // tableDisplay1
            // 
            this.tableDisplay1.BackColor = System.Drawing.Color.Black;
            this.tableDisplay1.Location = new System.Drawing.Point(3, 180);
            this.tableDisplay1.Name = "tableDisplay1";
            this.tableDisplay1.Size = new System.Drawing.Size(380, 165);
            this.tableDisplay1.TabIndex = 1;
            this.tableDisplay1.Table = null;
            this.tableDisplay1.X = null;
            // 
            // tableDisplay2
            // 
            this.tableDisplay2.BackColor = System.Drawing.Color.Black;
            this.tableDisplay2.Location = new System.Drawing.Point(3, 52);
            this.tableDisplay2.Name = "tableDisplay2";
            this.tableDisplay2.Size = new System.Drawing.Size(410, 100);
            this.tableDisplay2.TabIndex = 2;
            this.tableDisplay2.Table = null;
            this.tableDisplay2.X = null;
            // 
            // MetricsControl
            // 
            this.Controls.Add(this.tableDisplay2);
            this.Controls.Add(this.tableDisplay1);
            this.Name = "MetricsControl";
            this.Size = new System.Drawing.Size(754, 400);
            this.Controls.SetChildIndex(this.tableDisplay1, 0);
            this.Controls.SetChildIndex(this.tableDisplay2, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
    }
}
