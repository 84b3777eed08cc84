/*
 * Shows a combined WLAN transmit output spectrum table in a result control by turning values from
 * a shared data dictionary into twelve rows of display strings. InitializeParameters must be
 * called first. It stores the dictionary and allocates the row array. FormResultData then fills
 * that array, and UpdateResults passes it to the metrics window. When the spec test is off, every
 * row gets placeholder text. When it is on, rows outside the chosen burst range get placeholders
 * and the others are read from a flat power trace, with frequency offsets chosen by radio standard
 * and limits taken from five offset settings.
 */
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.CombinedWlan
{
    /// <summary>
    /// Summary description for TxOutputSpecResultControl.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")] //for inheritance to work with designer loaded form
    public class TxOutputSpecResultControl : Agilent.SA.Application.Controls.ResultControl
    {
        /// <summary>
        /// Created in InitializeComponent; it is both the docked child that draws the table and the
        /// control's DefaultMetrics.
        /// </summary>
        public Agilent.SA.Graph.CWlanTxOutputSpecResultMetric m_MetricsWindow;
        /// <summary>
        /// Set by InitializeParameters; every value read in FormResultData comes from this
        /// dictionary.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Twelve table rows, rewritten in place on each update and passed to the metrics window;
        /// null until InitializeParameters runs.
        /// </summary>
        private CWLanSemOffsetTableMember[] dataList;
        /// <summary>
        /// Read again from "OutputSemPwr" on each update; it holds 36 values per burst group, laid
        /// out as described at the extraction loop.
        /// </summary>
        private IDoubleParameterArray m_semPowerTrace;
        private bool m_semState;
        /// <summary>
        /// Designer container that may stay null, which Dispose checks before use.
        /// </summary>
        private System.ComponentModel.Container components;

        public TxOutputSpecResultControl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Must follow InitializeComponent, because m_MetricsWindow is created there and is
            // null before it.
            DefaultMetrics = this.m_MetricsWindow;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on explicit disposal; the base class runs for
            // both paths.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
       private void InitializeComponent()
        {
            this.m_MetricsWindow = new Agilent.SA.Graph.CWlanTxOutputSpecResultMetric();
            this.SuspendLayout();
            // 
            // m_border
            // 
            this._border.Size = new System.Drawing.Size(874, 330);
            // 
            // m_MetricsWindow
            // 
            this.m_MetricsWindow.AnnotationOn = true;
            this.m_MetricsWindow.BackColor = System.Drawing.Color.Black;
            this.m_MetricsWindow.CausesValidation = false;
            this.m_MetricsWindow.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_MetricsWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_MetricsWindow.Location = new System.Drawing.Point(0, 0);
            this.m_MetricsWindow.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_MetricsWindow.MetricsBackColor = System.Drawing.Color.Black;
            this.m_MetricsWindow.MetricsRedColor = System.Drawing.Color.Red;
            this.m_MetricsWindow.MetricsTextColor = System.Drawing.Color.White;
            this.m_MetricsWindow.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_MetricsWindow.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_MetricsWindow.Name = "m_MetricsWindow";
            this.m_MetricsWindow.Size = new System.Drawing.Size(874, 330);
            this.m_MetricsWindow.TabIndex = 0;
            this.m_MetricsWindow.Theme = Agilent.SA.Types.Themes.NormalTheme;
            // 
            // TxOutputSpecResultControl
            // 
            this.Controls.Add(this.m_MetricsWindow);
            this.Name = "TxOutputSpecResultControl";
            this.Size = new System.Drawing.Size(874, 330);
            this.Controls.SetChildIndex(this.m_MetricsWindow, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        public void InitializeParameters(IDataDictionary data)
        {
            // Only the reference is stored; values are read from it afresh at every UpdateResults.
            m_data = data;
            // Fixed at 12 rows; FormResultData indexes rows 0 to 11 directly and never checks this
            // length.
            dataList = new CWLanSemOffsetTableMember[12];
        }

        public void UpdateResults()
        {
            // Rows are rebuilt before sending, so the window gets the values read from the
            // dictionary at this call.
            FormResultData();
            m_MetricsWindow.AddOffsetPower(dataList);
        }

        /// <summary>
        /// Form the result data before update.
        /// </summary>
        private void FormResultData()
        {
            m_semState = DDUtil.ExtractBoolVal(m_data, "TxOutputSpecOn");
            // When the spec test is off, the else branch fills all twelve rows with placeholders
            // and no trace is read.
            if (m_semState == true)
            {
                // Ten limits, where entries 2k and 2k+1 are the start and stop limit of offset k.
                // So offset 0 runs A to B, 1 runs B to C, 2 runs C to D and 3 runs D to E; entries
                // 0 and 1 are never read.
                double[] semLimitTrace = {DDUtil.ExtractDoubleVal(m_data, "TxOutputOffsetALimit"),
                                                 DDUtil.ExtractDoubleVal(m_data, "TxOutputOffsetALimit"),
                                                 DDUtil.ExtractDoubleVal(m_data, "TxOutputOffsetALimit"),
                                                 DDUtil.ExtractDoubleVal(m_data, "TxOutputOffsetBLimit"),
                                                 DDUtil.ExtractDoubleVal(m_data, "TxOutputOffsetBLimit"),
                                                 DDUtil.ExtractDoubleVal(m_data, "TxOutputOffsetCLimit"),
                                                 DDUtil.ExtractDoubleVal(m_data, "TxOutputOffsetCLimit"),
                                                 DDUtil.ExtractDoubleVal(m_data, "TxOutputOffsetDLimit"),
                                                 DDUtil.ExtractDoubleVal(m_data, "TxOutputOffsetDLimit"),
                                                 DDUtil.ExtractDoubleVal(m_data, "TxOutputOffsetELimit")};
                
                //Fetch frequency offsets to draw the Result Table.
                //This is radiostandard dependent and should be changed if new standards are introduced.
                WlanModeParamFactory.RadioStd rstd = (WlanModeParamFactory.RadioStd)(DDUtil.ExtractEnumVal(m_data, "RadioStd"));
                // Uses the same pairing as the limits. In the 20 MHz table, offset 0 is 9 to 11
                // MHz, 1 is 11 to 20, 2 is 20 to 30 and 3 is 30 to 50. Only four offsets fit,
                // since k=3 already reads index 9.
                double[] freqOffset20MHz = { 0, 9, 9, 11, 11, 20, 20, 30, 30, 50 };
                double[] freqOffset40MHz = { 0, 11, 11, 22, 22, 33, 33, 44, 44, 55 };
                double[] freqArray = new double[10];
                // Only these two radio standards use the 20 MHz offsets; every other standard
                // falls to the 40 MHz table.
                if ((rstd == WlanModeParamFactory.RadioStd.EBTest_20MHz) || 
                    (rstd == WlanModeParamFactory.RadioStd.EBTest_80_80MHz))
                {
                    freqArray = freqOffset20MHz;
                }
                else
                {
                    freqArray = freqOffset40MHz;
                }
                m_semPowerTrace = (IDoubleParameterArray)m_data.SafeGet("OutputSemPwr");
                // The burst settings are one-based in the dictionary; subtracting 1 turns them
                // into zero-based row positions.
                int StartBurst = DDUtil.ExtractIntVal(m_data, "TxOutputStartBurst") - 1;
                int StopBurst = DDUtil.ExtractIntVal(m_data, "TxOutputToBurst") - 1;
                // NumOfOffset is both the step between bursts read and the divisor that maps a
                // burst to its group. NumOfRealOffset is how many rows each group fills. If the
                // loop runs with NumOfOffset at zero, the integer division throws
                // DivideByZeroException.
                int NumOfOffset = DDUtil.ExtractIntVal(m_data, "NumOfOffset");
                int NumOfRealOffset = DDUtil.ExtractIntVal(m_data, "NumOfRealOffset");
                // "-" marks the burst column of an unmeasured row, and "---" fills every other
                // cell.
                string noTestStr = "-", NAStr = "---";

                // Deal with unmeasured burst
                if (StartBurst > 0)
                {
                    // Blanks rows 0 up to StartBurst-1; when StartBurst is 0 the guard skips this.
                    for (int i = 0; i < StartBurst; i++)
                    {
                        dataList[i].RefBurstNo = noTestStr;
                        dataList[i].RefTotalPower = NAStr;
                        dataList[i].RefPeakPSD = NAStr;
                        dataList[i].StartFreq = NAStr;
                        dataList[i].StopFreq = NAStr;
                        dataList[i].LimitStart = NAStr;
                        dataList[i].LimitStop = NAStr;
                        dataList[i].Column4 = NAStr;
                        dataList[i].Column4_Margin = NAStr;
                        dataList[i].Column5 = NAStr;
                        dataList[i].Column6 = NAStr;
                        dataList[i].Column6_Margin = NAStr;
                        dataList[i].Column7 = NAStr;
                    }
                }
                if (StopBurst < 11)
                {
                    // Blanks rows StopBurst through 11; a StopBurst of 11 or more skips this. Any
                    // of these rows that the loop below writes again ends up with measured values.
                    for (int i = StopBurst; i < 12; i++)
                    {
                        dataList[i].RefBurstNo = noTestStr;
                        dataList[i].RefTotalPower = NAStr;
                        dataList[i].RefPeakPSD = NAStr;
                        dataList[i].StartFreq = NAStr;
                        dataList[i].StopFreq = NAStr;
                        dataList[i].LimitStart = NAStr;
                        dataList[i].LimitStop = NAStr;
                        dataList[i].Column4 = NAStr;
                        dataList[i].Column4_Margin = NAStr;
                        dataList[i].Column5 = NAStr;
                        dataList[i].Column6 = NAStr;
                        dataList[i].Column6_Margin = NAStr;
                        dataList[i].Column7 = NAStr;
                    }
                }
                // Extract Data
                int j = StartBurst;
                while (j <= StopBurst)
                {
                    // Integer division groups the bursts. Each group takes 36 trace values (4
                    // header values plus 8 per offset for four offsets) and NumOfRealOffset table
                    // rows. For example, j=5, NumOfOffset=4 and NumOfRealOffset=4 give group 1,
                    // traceIndexBase 36 and rows 4 to 7, all labelled burst 6.
                    int traceIndexBase = j/NumOfOffset * 36;
                    int dataIndex = j/NumOfOffset * NumOfRealOffset;
                    // Every row in a group repeats the group's total power and peak PSD from the
                    // first two header values; header values +2 and +3 are not read.
                    for (int k = 0; k < NumOfRealOffset; k++)
                    {
                        // refburst
                        dataList[dataIndex+k].RefBurstNo = (j+1).ToString();
                        // total power
                        dataList[dataIndex+k].RefTotalPower = 
                            (m_semPowerTrace[traceIndexBase]).Value.ToString("F2") + " dBm";
                        // peak psd
                        dataList[dataIndex+k].RefPeakPSD = 
                            (m_semPowerTrace[traceIndexBase+1]).Value.ToString("F2") + " dBm/100kHz";
                        // offset
                        dataList[dataIndex+k].StartFreq = 
                            freqArray[2*(k+1)].ToString() + "MHz";
                        dataList[dataIndex+k].StopFreq = 
                            freqArray[2*(k+1)+1].ToString() + "MHz";
                        // limit
                        dataList[dataIndex+k].LimitStart = 
                            semLimitTrace[2*(k+1)].ToString() + "dB";
                        dataList[dataIndex+k].LimitStop = 
                            semLimitTrace[2*(k+1)+1].ToString() + "dB";
                        // data
                        dataList[dataIndex+k].Column4 = 
                            (m_semPowerTrace[traceIndexBase+4+8*k]).Value.ToString("F2");
                        // Each offset's eight values start at traceIndexBase+4+8k. The columns
                        // take positions 0, 1, 2, 4, 5 and 6 of that block, so positions 3 and 7
                        // are not shown. With traceIndexBase 36 and k=2, the block starts at 56
                        // and this margin reads 57.
                        dataList[dataIndex+k].Column4_Margin =
                            (m_semPowerTrace[traceIndexBase+4+8*k+1]).Value.ToString("F2");
                        dataList[dataIndex+k].Column5 =
                            (m_semPowerTrace[traceIndexBase+4+8*k+2]).Value.ToString("F2");
                        dataList[dataIndex+k].Column6 =
                            (m_semPowerTrace[traceIndexBase+4+8*k+4]).Value.ToString("F2");
                        dataList[dataIndex+k].Column6_Margin =
                            (m_semPowerTrace[traceIndexBase+4+8*k+5]).Value.ToString("F2");
                        dataList[dataIndex+k].Column7 =
                            (m_semPowerTrace[traceIndexBase+4+8*k+6]).Value.ToString("F2");
                    }
                    // Moves to the next group; j/NumOfOffset grows by one each pass until j passes
                    // StopBurst.
                    j = j + NumOfOffset;
                }
            }//end of - if (m_semState == true)
            else
            {
                // Uses the same placeholders as unmeasured rows in the measured branch, here
                // applied to all twelve rows.
                string noTestStr = "-", dataNAStr = "---";
                for (int i = 0; i < 12; i++)
                {
                    dataList[i].RefBurstNo = noTestStr;
                    dataList[i].RefTotalPower = dataNAStr;
                    dataList[i].RefPeakPSD = dataNAStr;
                    dataList[i].StartFreq = dataNAStr;
                    dataList[i].StopFreq = dataNAStr;
                    dataList[i].LimitStart = dataNAStr;
                    dataList[i].LimitStop = dataNAStr;
                    dataList[i].Column4 = dataNAStr;
                    dataList[i].Column4_Margin = dataNAStr;
                    dataList[i].Column5 = dataNAStr;
                    dataList[i].Column6 = dataNAStr;
                    dataList[i].Column6_Margin = dataNAStr;
                    dataList[i].Column7 = dataNAStr;
                }
            }//end of else for - if (m_semState == true)
        }//end of - private void FormResultData()
    } // end of class TxOutputSpecResultControl
} // end of namespace
